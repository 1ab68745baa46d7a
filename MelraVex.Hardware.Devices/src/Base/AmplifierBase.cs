/*
 * Holds the shared part of an amplifier module: capability values fixed in the constructor, one
 * ChannelState per channel built from those capabilities, and the routing of monitoring data to a
 * user callback. A subclass starts the device in monitoringStart and calls onDataEvet for each
 * data block. onDataEvet hands the block to the callback through the SyncCancellationTokenSource
 * created by MonitoringStart. MonitoringStop cancels and waits on that source before calling
 * monitoringStop, so the callback is detached before the device stops. Module control,
 * configuration and impedance measurement are left abstract.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Общая часть усилителей: возможности, заданные при создании, каналы (ChannelState) и доставка данных
	/// мониторинга обработчику пользователя. Работа с прибором - в наследниках.
	/// </summary>
	public abstract class AmplifierBase<TSylaRix> : IAmplifier where TSylaRix : SylaRix
	{
		protected readonly TSylaRix device;
		protected readonly int moduleNumber;

		private readonly bool capIsChannelsIdentical;
		private readonly int capChannelsCount;
		private readonly int capElectrodesCount;
		private readonly bool capAdcAndImpedanceAtOneTime;
		private readonly ReadOnlyCollection<AdcModeDescription> capSupportedAdcMode;
		private readonly ReadOnlyCollection<float> capSupportedCalibrationFreq;
		private readonly double capImpedanceMeasureFreq;
		private readonly int capEventChannelsCount;
		private readonly ReadOnlyCollection<string> dbgAllImpedanceElectrodeNames;
		private readonly bool capImpIsComplex;
		private readonly ReadOnlyCollection<IChannel> channels;

		/// <summary>
		/// Not null exactly while monitoring runs, and MonitoringIsRun reports that. onDataEvet
		/// drops data blocks whenever it is null.
		/// </summary>
		private SyncCancellationTokenSource monitoringSync;
		/// <summary>
		/// Set by MonitoringStart and not cleared by MonitoringStop. Only the presence of
		/// monitoringSync decides whether it is called.
		/// </summary>
		private AsyncAction<AmplifierMonitoringDataOld> monitoringDataHandler;

		/// <summary>
		/// При capIsChannelsIdentical возможности всех каналов берутся из первых элементов массивов,
		/// иначе массивы содержат по элементу на канал.
		/// </summary>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		/// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
		protected AmplifierBase(
			TSylaRix device, int moduleNumber, bool capIsChannelsIdentical, int capChannelsCount, int capElectrodesCount,
			bool capAdcAndImpedanceAtOneTime, ReadOnlyCollection<AdcModeDescription> capSupportedAdcMode, ReadOnlyCollection<float> capSupportedCalibrationFreq, double capImpedanceMeasureFreq,
			ReadOnlyCollection<float>[] capChannelSupportedRanges, ReadOnlyCollection<float>[] capChannelSupportedLowFreqsPassBand, ReadOnlyCollection<float>[] capChannelSupportedHiFreqsPassBand,
			bool[] capChannelSupportedNulls, int capEventChannelsCount, ReadOnlyCollection<string> dbgAllImpedanceElectrodeNames, bool capImpIsComplex = false)
		{
			// dbgAllImpedanceElectrodeNames is not checked here and may be null.
			if (device == null || capSupportedAdcMode == null || capSupportedCalibrationFreq == null || capChannelSupportedRanges == null
				|| capChannelSupportedLowFreqsPassBand == null || capChannelSupportedHiFreqsPassBand == null || capChannelSupportedNulls == null)
				throw new ArgumentNullException();
			// At least one channel is required, while zero electrodes or zero event channels are
			// accepted.
			if (capChannelsCount < 1 || capElectrodesCount < 0 || capEventChannelsCount < 0) throw new ArgumentOutOfRangeException();
			// Sets how many per-channel entries each array must have. For example, with 8 channels
			// the arrays need 1 entry if the channels are identical and 8 otherwise. Longer arrays
			// pass the check, and the extra entries are ignored.
			int capsCount = capIsChannelsIdentical ? 1 : capChannelsCount;
			if (capChannelSupportedRanges.Length < capsCount || capChannelSupportedLowFreqsPassBand.Length < capsCount
				|| capChannelSupportedHiFreqsPassBand.Length < capsCount || capChannelSupportedNulls.Length < capsCount)
				throw new ArgumentException("Не заданы возможности всех каналов.");

			this.device = device;
			this.moduleNumber = moduleNumber;
			this.capIsChannelsIdentical = capIsChannelsIdentical;
			this.capChannelsCount = capChannelsCount;
			this.capElectrodesCount = capElectrodesCount;
			this.capAdcAndImpedanceAtOneTime = capAdcAndImpedanceAtOneTime;
			this.capSupportedAdcMode = capSupportedAdcMode;
			this.capSupportedCalibrationFreq = capSupportedCalibrationFreq;
			this.capImpedanceMeasureFreq = capImpedanceMeasureFreq;
			this.capEventChannelsCount = capEventChannelsCount;
			this.dbgAllImpedanceElectrodeNames = dbgAllImpedanceElectrodeNames;
			this.capImpIsComplex = capImpIsComplex;

			var channelsArr = new IChannel[capChannelsCount];
			for (int i = 0; i < capChannelsCount; i++)
			{
				// With identical channels every channel takes entry 0. Otherwise channel i takes
				// entry i, so channel 3 of 8 uses index 3.
				int k = capIsChannelsIdentical ? 0 : i;
				channelsArr[i] = new ChannelState(false, i, capChannelSupportedNulls[k], capChannelSupportedRanges[k],
					capChannelSupportedLowFreqsPassBand[k], capChannelSupportedHiFreqsPassBand[k]);
			}
			channels = new ReadOnlyCollection<IChannel>(channelsArr);
		}

		#region Мониторинг
		/// <summary>
		/// Запуск передачи данных прибором; данные передаются через onDataEvet.
		/// </summary>
		protected abstract void monitoringStart(int dataPeriodInMilliseconds, int bufferingInDataPeriodsCount);

		/// <summary>
		/// Остановка передачи данных прибором; вызывается после того, как обработчики пользователя отключены.
		/// </summary>
		protected virtual void monitoringStop() { }

		/// <summary>
		/// Передаёт блок данных обработчику пользователя (синхронно: буферы блока могут использоваться повторно
		/// после возврата).
		/// </summary>
		protected void onDataEvet(SamplesStimulsDataEventArgs args)
		{
			// Reads the field once into a local, so a MonitoringStop that sets it to null between
			// the check and the call cannot cause a null reference.
			var sync = monitoringSync;
			if (sync != null)
				sync.Invoke(monitoringDataHandler, new AmplifierMonitoringDataOld { Data = args });
		}

		public void MonitoringStart(AsyncAction<AmplifierMonitoringDataOld> callback, AsyncAction<DeviceErrorInfo> errorHandler, int dataPeriodInMilliseconds, int bufferingInDataPeriodsCount)
		{
			if (callback == null) throw new ArgumentNullException(nameof(callback));
			// Only one monitoring session at a time. A second start without a stop throws.
			if (monitoringSync != null) throw new InvalidOperationException();

			// The handler and the source are set before the device is started, so blocks delivered
			// as soon as monitoringStart runs already find them.
			monitoringDataHandler = callback;
			monitoringSync = new SyncCancellationTokenSource();
			try { monitoringStart(dataPeriodInMilliseconds, bufferingInDataPeriodsCount); }
			catch
			{
				// A failed start leaves no session behind, so MonitoringIsRun is false and a new
				// start is allowed. The original exception is rethrown.
				monitoringSync.Dispose();
				monitoringSync = null;
				throw;
			}
		}

		/// <summary>
		/// Сначала отключает обработчики пользователя (ожидая завершения уже начатых вызовов), затем
		/// останавливает прибор.
		/// </summary>
		public void MonitoringStop()
		{
			var sync = monitoringSync;
			// Stopping when not running does nothing.
			if (sync == null) return;
			// Waits for handler calls already in progress, so none is running when the device is
			// stopped below.
			sync.CancelAndWait();
			// The finally clears the session even if stopping the device throws, so
			// MonitoringIsRun still turns false.
			try { monitoringStop(); }
			finally
			{
				monitoringSync = null;
				sync.Dispose();
			}
		}

		public bool MonitoringIsRun { get { return monitoringSync != null; } }
		#endregion

		#region IModule, IModuleOnOff, IGrouping
		/// <summary>
		/// Exposes the typed device as its base SylaRix type.
		/// </summary>
		public SylaRix OwnerDevice { get { return device; } }
		public int Number { get { return moduleNumber; } }
		public virtual void DbgStatisticsText(StringBuilder sb) { }
		public abstract ModuleDescription ModuleDescription { get; }
		public abstract IUpdateModule[] GetUpdate();
		public abstract object InterfacePlus { get; }

		public abstract void ModuleOn(AsyncAction<DeviceErrorInfo> asyncErrorCallback);
		public abstract bool ModuleIsOn { get; }
		public abstract void ModuleOff();

		public abstract bool Group { get; set; }
		#endregion

		#region Возможности
		public bool CapIsChannelsIdentical { get { return capIsChannelsIdentical; } }
		public int CapChannelsCount { get { return capChannelsCount; } }
		public int CapElectrodesCount { get { return capElectrodesCount; } }
		public int CapEventChannelsCount { get { return capEventChannelsCount; } }
		public ReadOnlyCollection<AdcModeDescription> CapAdcModes { get { return capSupportedAdcMode; } }
		public ReadOnlyCollection<float> CapSupportedCalibrationFreq { get { return capSupportedCalibrationFreq; } }
		public double CapImpedanceMeasureFreq { get { return capImpedanceMeasureFreq; } }
		/// <summary>
		/// Reports capAdcAndImpedanceAtOneTime: whether monitoring and impedance measurement can
		/// run together.
		/// </summary>
		public bool CapMonitoringAndImpedanceSimultaneously { get { return capAdcAndImpedanceAtOneTime; } }
		public bool CapImpedanceComplex { get { return capImpIsComplex; } }
		public ReadOnlyCollection<string> DbgAllImpedanceElectrodeNames { get { return dbgAllImpedanceElectrodeNames; } }
		/// <summary>
		/// Fixed at construction and read-only as a collection. The channel objects inside are
		/// still changed through their own properties, as ChannelsControl does.
		/// </summary>
		public ReadOnlyCollection<IChannel> Channels { get { return channels; } }
		#endregion

		#region Конфигурация и импеданс (в наследниках)
		public abstract int AdcModeIndex { get; set; }
		public abstract void ActiveChannelsSelect(System.Collections.Generic.ICollection<int> activeChannels);
		public abstract int[] ActiveChannelsCreateArray();
		public abstract int ActiveChannelsCountMax { get; }
		public abstract bool IsCalibration { get; set; }
		public abstract int CalibrationFreqIndex { get; set; }

		public abstract void ImpedanceStart(IAmplifierImpedanceCfg cfg, AsyncAction<AmplifierImpedanceComplexData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler);
		public abstract void ImpedanceStart(IAmplifierImpedanceCfg cfg, AsyncAction<AmplifierImpedanceData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler);
		public abstract void ImpedanceStop();
		public abstract bool ImpedanceIsRun { get; }
		#endregion
	}
}

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Ambulatory monitor contract that joins amplifier monitoring, impedance, recording management
	/// and recorder contracts with battery and remote button handling.
	/// </summary>
	public interface IAmbulatoryMonitor : IAmplifierBase1, IAmplifierConfigurationFactory, IAmplifierBase0, IRecordingManager, IYearBound, IRecorderBase1, IRecorderBase0
	{
		/// <summary>
		/// Stops impedance measurement for the given exam number, alongside the parameterless stop
		/// inherited from IAmplifierBase0.
		/// </summary>
		void ImpedanceStop(int examNumber);

		bool CapExamImpedace { get ; }

		bool IsDeviceDisconnectFormNetworkAfterClose { get; set; }

		int CmdTransportTimeoutMilliseconds { get; set; }

        ///<summary>
        ///Указатель на обработчик кнопки прибора
        ///</summary>
        [System.Obsolete("Необходимо использовать ButtonEventAsyncHandler!")]
        AsyncCallback<AsyncCallbackArgs> ButtonEventHandler { get; set; }

        /// <summary>
        /// Обработчик событий от кнопок пульта
        /// </summary>
        AsyncAction ButtonEventAsyncHandler { get; set; }

        /// <summary>
        /// Обработчик событий от батареи питания
        /// </summary>
        AsyncAction<int> BatteryStateChangedAsyncHandler { get; set; }

        /// <summary>
        /// Получить информацию о заряде батареи
        /// </summary>
        int BatteryStateGet();

        /// <summary>
        /// Максимальный заряд батареи (100%)
        /// </summary>
        int CapBatteryStateMax { get; }

        /// <summary>
        /// Батарея отключена
        /// </summary>
        int CapBatteryStateDisable { get; }

        /// <summary>
        /// These report whether loading may run at the same time as monitoring or impedance;
        /// callers should check them before starting both.
        /// </summary>
        bool CapLoadingAndMonitoringSimultaneously { get; }
        bool CapLoadingAndImpedanceSimultaneously { get; }
	}
}

using System.Collections.Generic;
using System.Collections.ObjectModel;

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Amplifier module contract: channel set, ADC modes, active channel selection, calibration and
    /// the older monitoring entry point.
    /// </summary>
    public  interface IAmplifier: IModuleOnOff, IModule, IGrouping, IAmplifierBase0
    {
       #region Старое
        /// <summary>
        /// Older monitoring start that delivers AmplifierMonitoringDataOld; the data period and
        /// buffering count are given in milliseconds and in data periods.
        /// </summary>
        void MonitoringStart(AsyncAction<AmplifierMonitoringDataOld> callback, AsyncAction<DeviceErrorInfo> errorHandler, int dataPeriodInMilliseconds, int bufferingInDataPeriodsCount);

        ///<summary>
        ///Имена стимуляционных электродов для импенданса (для адаптера)
        ///</summary>
        ReadOnlyCollection<string> DbgAllImpedanceElectrodeNames { get; }
       #endregion
        #region Частоты опроса
        /// <summary>
        /// Capability counts and lists are fixed by the device; index properties such as
        /// AdcModeIndex are expected to point into the matching Cap collection.
        /// </summary>
        int CapEventChannelsCount { get; }
        bool CapIsChannelsIdentical { get; }
        int CapChannelsCount { get;}
        int CapElectrodesCount { get; }
        ReadOnlyCollection<AdcModeDescription> CapAdcModes { get; }
        /// <summary>
        /// Поддерживаемые частоты калибровочных сигналов (исключая нули и null)
        /// </summary>
        ReadOnlyCollection<float> CapSupportedCalibrationFreq { get; }

        /// <summary>
        ///Частота измерения импеданса
        ///</summary>
       double CapImpedanceMeasureFreq { get;}
        #endregion

        #region УСАНЬ
        #region Конфигурация
        /// <summary>
        /// Режим работы усилителя
        /// </summary>
        int AdcModeIndex { get; set; }


        /// <summary>
		/// Отметить активными каналы, индексы которых есть в коллекции
		/// </summary>
		/// <param name="activeChannels"></param>
		void ActiveChannelsSelect(ICollection<int> activeChannels);

		/// <summary>
		/// Создать массив индексов активных каналов
		/// </summary>
		/// <returns>массив объектов типа int, содержащих индексы активных каналов</returns>
		int[] ActiveChannelsCreateArray();

		/// <summary>
		/// Максимально допусимое число активных каналов
		/// </summary>
		int ActiveChannelsCountMax { get; }


        /// <summary>
        ///Режим калибровки
        ///</summary>
        bool IsCalibration { get; set; }

        /// <summary>
        ///Индекс частоты генератора калибровочного сигнала
        ///</summary>
        int CalibrationFreqIndex { get; set; }

        #endregion

        #region Получение параметров каналов
        /// <summary>
        /// Экземпляры каналов
        /// </summary>
        ReadOnlyCollection<IChannel> Channels { get; }

        #endregion
        #endregion
    }
}

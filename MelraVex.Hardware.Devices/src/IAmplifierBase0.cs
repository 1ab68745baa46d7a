/*
 * Two amplifier contracts: a base one for starting and stopping impedance measurement and stopping
 * monitoring, and an extended one that adds configuration-driven monitoring start and debug
 * factories. Results reach callers through AsyncAction callbacks, with errors delivered to a
 * separate DeviceErrorInfo handler. Because the extended contract also inherits
 * IAmplifierConfigurationFactory, a caller can get a monitoring configuration from the device,
 * pass it to MonitoringStart, and end with MonitoringStop from the base contract.
 */
using System.Collections.ObjectModel;

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
    public interface IAmplifierBase0
    {
        #region Старое

        void MonitoringStop();

        ///<summary>
        ///Мониторинг запущен и не прерван воспоследовавшей командой
        ///</summary>
        bool MonitoringIsRun { get; }


        bool CapImpedanceComplex { get; }
        /// <summary>
        /// The two overloads differ only in the data type given to the handler: complex impedance
        /// data here, plain impedance data below.
        /// </summary>
        void ImpedanceStart(IAmplifierImpedanceCfg cfg, AsyncAction<AmplifierImpedanceComplexData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler);

        void ImpedanceStart(IAmplifierImpedanceCfg cfg, AsyncAction<AmplifierImpedanceData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler);
        void ImpedanceStop();
        bool ImpedanceIsRun { get; }

        /// <summary>
        /// Возвращает поддержку одновременного снятия импеданса и мониторигна
        /// </summary>
        bool CapMonitoringAndImpedanceSimultaneously { get; }
        #endregion
    }
    public interface IAmplifierBase1: IAmplifierConfigurationFactory, IAmplifierBase0
    {
        IAmplifierImpedanceCfg Dbg_FactoryImpedanceCfg();

        MelraVex.Hardware.Devices.Controls.ImpedanceVisualizeBaseControl Dbg_FactoryImpedanceVisualizeControl();

        MelraVex.Hardware.Devices.Controls.InterfaceBaseControl Dbg_FactoryAdditionalControl();


        bool CapMonitoringOld { get; }



        /// <summary>
        /// With the defaults, data arrives every 25 ms and the buffer holds 80 periods, so 25 × 80
        /// = 2000 ms. The impedance handler may be left null.
        /// </summary>
        void MonitoringStart(IAmplifierMonitoringCfg cfg, AsyncAction<AmplifierMonitoringData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler, AsyncAction<MonitoringImpedanceData> impedanceHandler = null, int dataPeriodInMilliseconds = 25, int bufferingInDataPeriods = 80);

        void MonitoringStart(IAmplifierMonitoringCfg cfg, AsyncAction<AmplifierMonitoringDataOld> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler, AsyncAction<MonitoringImpedanceData> impedanceHandler = null, int dataPeriodInMilliseconds = 25, int bufferingInDataPeriods = 80);

        ReadOnlyCollection<string> Dbg_ImpedanceElectrodesName { get; }
    }
}

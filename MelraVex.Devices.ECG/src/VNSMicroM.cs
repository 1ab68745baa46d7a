/*
 * Describes a USB device model on top of PolySpectrum8MAncestor that repeats the channel logic of
 * VNSMicro: three monitoring modes, each with its own per-instance subtype table. Both
 * constructors run the base constructor and then Initialize, which sets PID_VNSMicroM, ECG mode
 * and the USB port. GetChannelsCount and GetChannelState both follow the current MonitoringMode,
 * so a mode change alters the count and the meaning of each index together.
 */
using MelraVex.Common;
using MelraVex.Devices.Bluetooth;
using MelraVex.Devices.Properties;
using InTheHand.Net;

namespace MelraVex.Devices
{
    /// <summary>
    /// Реализация устройсва ВНС-Микро-М
    /// </summary>
    public class VNSMicroM : PolySpectrum8MAncestor
    {
        /// <summary>
        /// Lists serial numbers of attached devices with PID_VNSMicroM, matching the PID that
        /// Initialize assigns.
        /// </summary>
        public static string[] GetSerialNumbers()
        {
            return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_VNSMicroM);
        }

        /// <summary>
        /// The standard layout has limb leads I, II, III, aVR, aVL and aVF, followed by R.
        /// </summary>
        private CurveSubType[] ECG_SubTypes = new[]
                                                    {
                                                      CurveSubType.ECG_I,
                                                      CurveSubType.ECG_II,
                                                      CurveSubType.ECG_III,
                                                      CurveSubType.ECG_aVR,
                                                      CurveSubType.ECG_aVL,
                                                      CurveSubType.ECG_aVF,
                                                      CurveSubType.R
                                                    };
        /// <summary>
        /// The Nehb layout has three leads followed by R.
        /// </summary>
        private CurveSubType[] Nehb_SubTypes = new[]
                                                    {
                                                      CurveSubType.ECG_Nader,
                                                      CurveSubType.ECG_Ant2Ant4,
                                                      CurveSubType.ECG_Ant4Ant3,
                                                      CurveSubType.R
                                                    };
        /// <summary>
        /// The Cabrera layout has the limb leads in the order aVL, I, -aVR, II, aVF and III,
        /// followed by R.
        /// </summary>
        private CurveSubType[] ECG_Cabrera_SubTypes = new[]
                                                         {
                                                           CurveSubType.ECG_aVL,
                                                           CurveSubType.ECG_I,
                                                           CurveSubType.ECG_minus_aVR,
                                                           CurveSubType.ECG_II,
                                                           CurveSubType.ECG_aVF,
                                                           CurveSubType.ECG_III,
                                                           CurveSubType.R
                                                         };

        /// <summary>
        /// Конструктор класса реализации ВНС-Микро-М
        /// </summary>
        public VNSMicroM()
            : base()
        {
            // Initialize runs after the base constructor, so its PID, mode and port override
            // anything the base constructor set on the same members.
            Initialize();
        }

        /// <summary>
        /// Конструктор класса реализации ВНС-Микро-М
        /// </summary>
        /// <param name="serialNo">Серийный номер устройства</param>
        public VNSMicroM(string serialNo)
            : base(serialNo)
        {
            Initialize();
        }

        /// <summary>
        /// Инициализация номера устройства и типа регистрации
        /// </summary>
        private void Initialize()
        {
            // Задаем идентификатор устройства
            PID = ECGDeviceUSBPIDs.PID_VNSMicroM;
            MonitoringMode = ECGDeviceMonitoringMode.ECG;

            Port = ECGDevicePort.USB;
        }

        /// <summary>
        /// Устанавливает режимы регистрации ЭКГ устроства
        /// </summary>
        protected override void SetMonitoringModes()
        {
            // Each mode listed here has a case in GetChannelsCount and GetChannelState, so a new
            // mode needs changes in all three places.
            monitoringModes = new[]
                              {
                                ECGDeviceMonitoringMode.ECG,
                                ECGDeviceMonitoringMode.ECG_Nehb,
                                ECGDeviceMonitoringMode.ECG_Cabrera
                              };
        }
        /// <summary>
        /// Возвращает строку с именем устройства
        /// </summary>
        /// <returns>Строка с именем устройства</returns>
        public override string GetName()
        {
            // Returns the same resource string as VNSMicro, so both models show the same name.
            return Resources.str_VNSMicro;
        }

        /// <summary>
        /// Возвращает количество каналов, передаваемых с устройства
        /// </summary>
        /// <returns>Количество каналов с устройства</returns>
        public override int GetChannelsCount()
        {
            // The counts match the table lengths: 7 channels for ECG and Cabrera and 4 for Nehb;
            // any other mode gives 0.
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    return 7;
                case ECGDeviceMonitoringMode.ECG_Nehb:
                    return 4;
            }
            return 0;
        }

        /// <summary>
        /// Получает отведения ЭКГ
        /// </summary>
        protected override void SetElectrodes()
        {
            // The same four electrodes, N, R, L and F, are used for every mode.
            electrodes = new[]
                         {
    	                   ECGElectrode.N,
                           ECGElectrode.R,
                           ECGElectrode.L,
                           ECGElectrode.F
                         };
        }

        /// <summary>
        /// Возвращает установки канала, полученного с устройства
        /// </summary>
        /// <param name="index">Индекс канала</param>
        /// <returns>Даннеы канала</returns>
        public override DeviceChannelState GetChannelState(int index)
        {
            // All channels use 2000 as the first argument rather than a property. An unknown mode
            // yields null, and an index at or past the active table's length throws
            // IndexOutOfRangeException.
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                    // Indices 0 to 5 are leads built with 0, 5e-2 and CurveType.Second; index 6 is
                    // R, built with 20 and CurveType.Third.
                    if (index < 6)
                        return new DeviceChannelState(2000, 0, 5e-2F, 0.6F, false, CurveType.Second,
                                                      ECG_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 5e-2F, 0.6F, false, CurveType.Third,
                                                      ECG_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Nehb:
                    // Nehb mode has only three leads, so R is index 3 and any higher index throws.
                    if (index < 3)
                        return new DeviceChannelState(2000, 0, 5e-2F, 0.6F, false, CurveType.Second,
                                                      Nehb_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 5e-2F, 0.6F, false, CurveType.Third,
                                                      Nehb_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    // Cabrera mode uses the same split as ECG mode, applied to the reordered
                    // Cabrera table.
                    if (index < 6)
                        return new DeviceChannelState(2000, 0, 5e-2F, 0.6F, false, CurveType.Second,
                                                      ECG_Cabrera_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 5e-2F, 0.6F, false, CurveType.Third,
                                                      ECG_Cabrera_SubTypes[index]);
            }
            return null;
        }
    }
}

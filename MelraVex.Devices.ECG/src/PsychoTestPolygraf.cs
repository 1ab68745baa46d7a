/*
 * Describes one USB device model on top of PolySpectrum8MAncestor. Both constructors run the base
 * constructor and then Initialize, which fixes the PID used to find the device, starts in ECG
 * monitoring mode and selects the USB port. The current MonitoringMode drives the channel layout,
 * choosing between an eight-channel table and a five-channel table in GetChannelsCount and
 * GetChannelState, so callers should read both again after any mode change. ResetFilters writes
 * two command bytes over USB.
 */
using MelraVex.Common;
using MelraVex.Devices.Properties;
using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Реализация полиграфа ПСИХОТЕСТ (ПолиСпектр 8/М)
    /// </summary>
    public class PsychoTestPolygraf : PolySpectrum8MAncestor
    {
        /// <summary>
        /// Lists serial numbers of attached devices whose USB PID is PID_Polygraph, the same PID
        /// that Initialize assigns.
        /// </summary>
        public static string[] GetSerialNumbers()
        {
            return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_Polygraph);
        }

        /// <summary>
        /// Конструктор класса реализации ПСИХОТЕСТ (ПолиСпектр 8/М)
        /// </summary>
        public PsychoTestPolygraf()
            : base()
        {
            // Runs after the base constructor, so the PID, mode and port set here override
            // anything the base constructor assigned to the same members.
            Initialize();
        }

        /// <summary>
        /// Конструктор класса реализации ПСИХОТЕСТ (ПолиСпектр 8/М)
        /// </summary>
        /// <param name="serialNo">Серийный номер устройства</param>
        public PsychoTestPolygraf(string serialNo)
            : base(serialNo)
        {
            Initialize();
        }

        /// <summary>
        /// Инициализация PID и Mode
        /// </summary>
        private void Initialize()
        {
            PID = ECGDeviceUSBPIDs.PID_Polygraph;
            MonitoringMode = ECGDeviceMonitoringMode.ECG;

            Port = ECGDevicePort.USB;
        }

        /// <summary>
        /// Устанавливает режимы регистрации ЭКГ устроства
        /// </summary>
        protected override void SetMonitoringModes()
        {
            // Only these two modes are offered, and GetChannelsCount and GetChannelState have
            // layouts for the ECG set and for the five-channel Nehb set.
            monitoringModes = new ECGDeviceMonitoringMode[]
            {
              ECGDeviceMonitoringMode.ECG,
              ECGDeviceMonitoringMode.ECG_Nehb
            };
        }

        /// <summary>
        /// Возвращает строку с именем устройства
        /// </summary>
        /// <returns>Строка с именем устройства</returns>
        public override string GetName()
        {
          return Resources.str_PsychoTestPolygraf;
        }

        /// <summary>
        /// Возвращает количество каналов, передаваемых с устройства
        /// </summary>
        /// <returns>Количество каналов с устройства</returns>
        public override int GetChannelsCount()
        {
            // Nehb gives three leads plus GSR and R, which is 5 channels; every other mode reports
            // the full 8: six limb leads, GSR and R.
            if (MonitoringMode == ECGDeviceMonitoringMode.ECG_Nehb)
                return 5;
            return 8;
        }

        /// <summary>
        /// Возвращает установки канала, полученного с устройства
        /// </summary>
        /// <param name="index">Индекс канала</param>
        /// <returns>Даннеы канала</returns>
        public override DeviceChannelState GetChannelState(int index)
        {
            var SubTypes = new[]
                               {
                                 CurveSubType.ECG_I,
                                 CurveSubType.ECG_II,
                                 CurveSubType.ECG_III,
                                 CurveSubType.ECG_aVR,
                                 CurveSubType.ECG_aVL,
                                 CurveSubType.ECG_aVF,
                                 CurveSubType.GSR,
                                 CurveSubType.R
                               };
            var SubTypesNehb = new[]
                               {
                                   CurveSubType.ECG_Ant2Ant4,
                                   CurveSubType.ECG_Nader,
                                   CurveSubType.ECG_Ant4Ant3,
                                   CurveSubType.GSR,
                                   CurveSubType.R
                               };
            // Only ECG mode uses the eight-entry table. Any other mode falls through to the Nehb
            // layout below, so an index above 4 then throws IndexOutOfRangeException.
            if (MonitoringMode == ECGDeviceMonitoringMode.ECG)
            {
                if (index < 6)
                    return new DeviceChannelState(SamplingFrequency, 0, 5e-2F, 0.6F, false,
                                                  CurveType.Second, SubTypes[index]);
                // Index 6 is GSR, built with 75 and 0 in place of the leads' 0 and 5e-2 and with
                // CurveType.First; index 7 falls to the R channel below.
                if (index == 6)
                    return new DeviceChannelState(SamplingFrequency, 75, 0, 0.6F, false,
                                                  CurveType.First, SubTypes[index]);
                return new DeviceChannelState(SamplingFrequency, 20, 5e-2F, 0.6F, false,
                                              CurveType.Third, SubTypes[index]);
            }
            // In the Nehb layout, indices 0 to 2 are the three leads, 3 is GSR and 4 is R, each
            // with the same arguments as its ECG-mode counterpart.
            if (index < 3)
                return new DeviceChannelState(SamplingFrequency, 0, 5e-2F, 0.6F, false, CurveType.Second,
                                              SubTypesNehb[index]);
            if (index == 3)
                return new DeviceChannelState(SamplingFrequency, 75, 0, 0.6F, false, CurveType.First,
                                              SubTypesNehb[index]);
            return new DeviceChannelState(SamplingFrequency, 20, 5e-2F, 0.6F, false, CurveType.Third,
                                          SubTypesNehb[index]);
        }

        /// <summary>
        /// Получает отведения ЭКГ
        /// </summary>
        protected override void SetElectrodes()
        {
            electrodes = new[]
                         {
    	                   ECGElectrode.N,
                           ECGElectrode.R,
                           ECGElectrode.L,
                           ECGElectrode.F
                         };
        }

        /// <summary>
        /// Перезагрузка фильтров
        /// </summary>
        public override void ResetFilters()
        {
            // Sends (i << 4) | 9 for i = 1 and then i = 2, that is 0x19 followed by 0x29, with a 2
            // ms pause after each byte.
            for (int i = 1; i < 3; i++)
            {
                USB.SendByte(Convert.ToByte(i<<4|9));
                System.Threading.Thread.Sleep(2);
            }
        }
    }
}

/*
 * Adapts the USB PolySpectrum-8 device to the ECG device framework: it fixes the product ID, the
 * USB port and ECG as the starting mode, and for each of eight monitoring modes supplies the
 * channel count, the electrode set and the per-channel states. The ancestor's DataReceived fills
 * output rows in the same order as the subtype arrays here, so for any mode GetChannelsCount, the
 * array length and the rows written must agree. In every mode the last channel is N, taken from
 * raw channel 8 and typed EMG.
 */
using MelraVex.Common;
using MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    /// Прибор, работающий по протоколу ДВУ USB Polyspectrum-8 (и его версии .MICRO)
    /// </summary>
    public class PolySpectrum8 : PolySpectrum8Ancestor
    {
        /// <summary>
        /// Получением серийных номером доступных приборов PolySpectrum-8
        /// </summary>
        /// <returns>массив серийных номеров</returns>
        public static string[] GetSerialNumbers()
        {
            // Uses the same product ID that Initialize assigns to PID.
            return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS8);
        }

        /// <summary>
        /// Indexed by channel number in GetChannelState: six limb leads, six chest leads, then N at
        /// index 12. Every array below follows the row order the ancestor writes for its mode, and
        /// its length equals what GetChannelsCount returns for that mode.
        /// </summary>
        private CurveSubType[] ECG_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.AVR, CurveSubType.AVL, CurveSubType.AVF, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6, CurveSubType.N };
        private CurveSubType[] Frank_SubTypes = new CurveSubType[] { CurveSubType.Frank_X, CurveSubType.Frank_Y, CurveSubType.Frank_Z, CurveSubType.N };
        private CurveSubType[] Nehb_SubTypes = new CurveSubType[] { CurveSubType.Nehb_Sag, CurveSubType.Nebh_Front, CurveSubType.Nehb_Diago, CurveSubType.N };
        /// <summary>
        /// Indices 6 to 9 are typed EEG in GetChannelState; the ancestor computes them as raw
        /// channels 2, 3, 5 and 6, each minus raw channel 7.
        /// </summary>
        private CurveSubType[] SPHG4_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.AVR, CurveSubType.AVL, CurveSubType.AVF, CurveSubType.SPHG4_C11, CurveSubType.SPHG4_C12, CurveSubType.SPHG4_C13, CurveSubType.SPHG4_C10, CurveSubType.N };
        /// <summary>
        /// The ancestor fills C7 with (I + II) / 2; the other limb leads use the same formulas as
        /// plain ECG mode.
        /// </summary>
        private CurveSubType[] ECG_Cabrera_SubTypes = new CurveSubType[] { CurveSubType.AVL, CurveSubType.I, CurveSubType.C7, CurveSubType.II, CurveSubType.AVF, CurveSubType.III, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6, CurveSubType.N };
        private CurveSubType[] ECG_SlopakPartilla_SubTypes = new CurveSubType[] { CurveSubType.SlopakPartilla_V1, CurveSubType.SlopakPartilla_V2, CurveSubType.SlopakPartilla_V3, CurveSubType.SlopakPartilla_V4, CurveSubType.N };
        private CurveSubType[] ECG_McFeeParungao_SubTypes = new CurveSubType[] { CurveSubType.McFeeParungao_V1, CurveSubType.McFeeParungao_V2, CurveSubType.McFeeParungao_V3, CurveSubType.N };
        private CurveSubType[] ECG_DirectChannels_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.D1, CurveSubType.D2, CurveSubType.D3, CurveSubType.R1, CurveSubType.R2, CurveSubType.R3, CurveSubType.N };

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PolySpectrum8()
        {
            // Both constructors end in Initialize, so every instance gets the same PID, mode and
            // port.
            Initialize();
        }
        /// <summary>
        /// Конструктор по указанному серийному номеру прибора.
        /// </summary>
        /// <param name="serialNo">серийный номер прибора</param>
        public PolySpectrum8(string serialNo)
            : base(serialNo)
        {
            Initialize();
        }

        /// <summary>
        /// Port must be USB or the ancestor's CheckPort fails.
        /// </summary>
        private void Initialize()
        {
            PID = ECGDeviceUSBPIDs.PID_PS8;
            MonitoringMode = ECGDeviceMonitoringMode.ECG;
            Port = ECGDevicePort.USB;
        }

        /// <summary>
        /// Each mode listed needs a branch in GetChannelsCount, SetElectrodes, GetChannelState and
        /// the ancestor's DataReceived; without them it reports 0 channels, keeps the previous
        /// electrode set and yields null channel states.
        /// </summary>
        protected override void SetMonitoringModes()
        {
            monitoringModes = new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG, ECGDeviceMonitoringMode.ECG_Frank, ECGDeviceMonitoringMode.ECG_Nehb, ECGDeviceMonitoringMode.ECG_SPHG4, ECGDeviceMonitoringMode.ECG_Cabrera, ECGDeviceMonitoringMode.ECG_SlopakPartilla, ECGDeviceMonitoringMode.ECG_McFeeParungao, ECGDeviceMonitoringMode.DirectChannels };
        }

        /// <summary>
        /// Получение названия прибора
        /// </summary>
        /// <returns>название прибора</returns>
        public override string GetName()
        {
            return Resources.str_PolySpectrum8;
        }

        /// <summary>
        /// Получение количества каналов прибора
        /// </summary>
        /// <returns>количество каналов</returns>
        public override int GetChannelsCount()
        {
            // For example, ECG has 12 leads plus N = 13, and SPHG4 has 6 + 4 + N = 11.
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    return 13;
                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    return 4;
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    return 11;
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    return 5;
                case ECGDeviceMonitoringMode.DirectChannels:
                    return 9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A mode with no case leaves electrodes unchanged.
        /// </summary>
        protected override void SetElectrodes()
        {
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                case ECGDeviceMonitoringMode.DirectChannels:
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F, ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
                    break;
                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F };
                    break;
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
                    break;
            }
        }

        /// <summary>
        /// Each mode has one index boundary: channels below it are ECG with 0 as the second
        /// argument, and channels at or above it are EMG with 20 (SPHG4 inserts an EEG band at
        /// indices 6 to 9 with 35). 20 and 35 are the cutoffs the ancestor's Init uses for EMG and
        /// EEG filters, and 2000 matches its SamplingFrequency. An index outside 0 to count−1
        /// throws IndexOutOfRangeException from the subtype array.
        /// </summary>
        public override DeviceChannelState GetChannelState(int index)
        {
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                    if (index < 12)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, ECG_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Frank:
                    if (index < 3)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, Frank_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, Frank_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Nehb:
                    if (index < 3)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, Nehb_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, Nehb_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    // For example, index 5 is aVF (ECG), 7 is SPHG4_C12 (EEG) and 10 is N (EMG).
                    if (index < 6)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, SPHG4_SubTypes[index]);
                    else if (index < 10)
                        return new DeviceChannelState(2000, 35, 0.05f, 0.6f, false, CurveType.EEG, SPHG4_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, SPHG4_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    if (index < 12)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, ECG_Cabrera_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    if (index < 4)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SlopakPartilla_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, ECG_SlopakPartilla_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    if (index < 3)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_McFeeParungao_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, ECG_McFeeParungao_SubTypes[index]);
                case ECGDeviceMonitoringMode.DirectChannels:
                    if (index < 8)
                        return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_DirectChannels_SubTypes[index]);
                    else
                        return new DeviceChannelState(2000, 20, 0.05f, 0.6f, false, CurveType.EMG, ECG_DirectChannels_SubTypes[index]);
                default:
                    return null;
            }
        }
    }
}

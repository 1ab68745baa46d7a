using System.Collections.Generic;

namespace MelraVex.Devices
{
    /// <summary>
    /// Bluetooth-кардиограф Accordix. Команды (AccordixCommand) и структуры ответов есть в коде,
    /// кадрирование потока - нет, поэтому данные не декодируются.
    /// </summary>
    public class Accordix : ECGDevice
    {
        /// <summary>
        /// Признак в имени Bluetooth-устройства. Значение в коде не указано; имена PolySpectrum8EX его
        /// содержат (поэтому они проверяются раньше, ECGDevice.EnumerateDevices).
        /// </summary>
        public static string DeviceNameSign = "PS-8";

        private static readonly List<float> Frequencies = new List<float> { 250, 500, 1000 };

        private AccordixFrequencyMode frequencyMode = AccordixFrequencyMode.F500;

        /// <summary>
        /// Серийный номер из имени Bluetooth-устройства, как у BTECGDeviceBase (формат в коде не указан).
        /// </summary>
        public static string ExtractSerial(string name)
        {
            return BTECGDeviceBase.ExtractSerial(name);
        }

        public Accordix()
        {
            Port = ECGDevicePort.Bluetooth;
        }

        public Accordix(string serialNo) : base(serialNo)
        {
            Port = ECGDevicePort.Bluetooth;
        }

        public override string GetName()
        {
            return Properties.Resources.str_Accordix;
        }

        protected override bool CheckPort()
        {
            return Port == ECGDevicePort.Bluetooth;
        }

        protected override void SetMonitoringModes()
        {
            monitoringModes = new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG };
        }

        protected override void SetElectrodes()
        {
        }

        public AccordixFrequencyMode FrequencyMode
        {
            get { return frequencyMode; }
            set { CheckNoActive(); frequencyMode = value; }
        }

        public override List<float> SamplingFrequencies { get { return Frequencies; } }

        public override float SamplingFrequency { get { return Frequencies[(int)frequencyMode]; } }

        public override void SetSamplingFrequencyIndex(int index)
        {
            FrequencyMode = (AccordixFrequencyMode)index;
        }
    }
}

using System.Collections.Generic;
using System.IO.Ports;

namespace MelraVex.Devices
{
    /// <summary>
    /// PolySpectrum-8, подключаемый через последовательный порт. Протокол обмена по порту в коде не
    /// указан: устройство открывает порт, но передачу не запускает; ScanDevices возвращает ранее
    /// найденные устройства (ECGDeviceStorage), чей порт есть в системе.
    /// </summary>
    public class PolySpectrum8Serial : PolySpectrum8
    {
        public PolySpectrum8Serial()
        {
            Port = ECGDevicePort.Serial;
        }

        public PolySpectrum8Serial(string serialNo) : base(serialNo)
        {
            Port = ECGDevicePort.Serial;
        }

        /// <summary>
        /// Заполняет параллельные списки серийных номеров и имён портов; true, если найдено хоть одно.
        /// </summary>
        public static bool ScanDevices(List<string> serialNumbers, List<string> portNames)
        {
            List<string> ports = new List<string>(SerialPort.GetPortNames());
            foreach (string serial in ECGDeviceStorage.FindDeviceSerialNumbers<PolySpectrum8Serial>(ECGDevicePort.Serial))
            {
                ECGDeviceDescriptor d = ECGDeviceStorage.FindDevice<PolySpectrum8Serial>(ECGDevicePort.Serial, serial);
                if (d != null && ports.Contains(d.SerialPortName))
                {
                    serialNumbers.Add(serial);
                    portNames.Add(d.SerialPortName);
                }
            }
            return serialNumbers.Count > 0;
        }

        protected override bool CheckPort()
        {
            return Port == ECGDevicePort.Serial;
        }

        protected override SerialDevice CreateSerialDevice()
        {
            return new SerialDevice();
        }

        public override bool BeginTransmit()
        {
            return false;
        }

        public override void StopTransmit()
        {
        }

        public override void ResetFilters()
        {
        }
    }
}

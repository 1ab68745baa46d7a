namespace MelraVex.Devices
{
    /// <summary>
    /// Найденное USB-устройство: PID и серийный номер
    /// </summary>
    public class NSUSB2DeviceInfo
    {
        public NSUSB2DeviceInfo(ushort pid, string serialNumber)
        {
            PID = pid;
            SerialNumber = serialNumber;
        }

        public ushort PID { get; private set; }

        public string SerialNumber { get; private set; }
    }
}

using System.Net;

namespace MelraVex.Devices
{
    /// <summary>
    /// Информация о сетевом устройстве: тип, серийный номер и адрес (null - устройство ищется широковещательным запросом)
    /// </summary>
    public class IPDeviceInformation
    {
        public IPDeviceInformation(ushort deviceType, string serialNumber, IPAddress address)
        {
            DeviceType = deviceType;
            SerialNumber = serialNumber;
            Address = address;
        }

        public ushort DeviceType { get; private set; }

        public string SerialNumber { get; private set; }

        public IPAddress Address { get; private set; }
    }
}

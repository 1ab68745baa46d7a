using System.Net;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    /// <summary>
    /// Bluetooth-сервер, ответивший на широковещательный запрос BTDeviceClient.FindServers.
    /// </summary>
    public class BTServerInfo
    {
        public BTServerInfo(IPEndPoint endPoint)
        {
            EndPoint = endPoint;
        }

        public IPEndPoint EndPoint { get; private set; }

        /// <summary>
        /// "адрес:порт" - в этом виде имя сервера принимает BTDeviceClient.Connect(string).
        /// </summary>
        public override string ToString()
        {
            return EndPoint.ToString();
        }
    }

    /// <summary>
    /// Запись об устройстве в ответе сервера на DiscoverDevices. Длина имени в коде не указана:
    /// записи по 20 байт (8 байт адреса и 12 байт имени), как говорит комментарий в BTDeviceClient.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct BTS_DeviceInfo
    {
        public long Address;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string Name;
    }
}

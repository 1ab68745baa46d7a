/*
 * Finds network devices and opens TCP connections to them, using one UDP request format for both
 * jobs. CreateRequest builds the packet. GetLocalAddress picks the local interface that routes to
 * the target, so the sockets can bind to it and its address can go into the packet. ConnectDevice
 * opens a TCP listener on a free port, writes that port into the request and resends the request
 * until the device connects back or the timeout ends. DiscoverDevices broadcasts one request with
 * port 0 and parses UDP replies laid out the same way, keeping one entry per type and serial pair.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MelraVex.Devices
{
    /// <summary>
    /// Поиск сетевых устройств и подключение к ним. Запрос (26 байт) уходит по UDP на порт 44234
    /// (широковещательно, если адрес устройства не задан); устройство подключается обратно по TCP
    /// к порту, указанному в запросе.
    /// </summary>
    public static class IPDeviceLocator
    {
        /// <summary>
        /// Requests go to this UDP port whether they are broadcast or sent to a known address.
        /// </summary>
        public const int DevicePort = 44234;

        /// <summary>
        /// Length of both requests and replies; DiscoverDevices skips any reply shorter than this.
        /// </summary>
        private const int PacketSize = 26;

        /// <summary>
        /// Longer serial numbers are cut to 12 ASCII bytes in requests. In replies, reading stops
        /// at the first zero byte or after 12 bytes.
        /// </summary>
        private const int SerialNumberMaxSize = 12;

        /// <summary>
        /// Запрос: преамбула "&lt;NS&gt;", тип | 0x8000 (LE), серийный номер (12 байт ASCII с нулями),
        /// порт TCP (LE), локальный IPv4-адрес задом наперёд, 0, контрольная сумма (байты 4..25 дают 0)
        /// </summary>
        private static byte[] CreateRequest(ushort deviceType, string serialNumber, int listenerPort, IPAddress localAddress)
        {
            byte[] packet = new byte[PacketSize];
            packet[0] = 0x3C;
            packet[1] = 0x4E;
            packet[2] = 0x53;
            packet[3] = 0x3E;
            // The top bit marks a request, and DiscoverDevices drops packets with it set, so
            // request-shaped packets are never taken as replies. Example: type 0x0012 becomes
            // 0x8012, stored as 0x12 then 0x80.
            ushort type = (ushort)(0x8000 | deviceType);
            packet[4] = (byte)type;
            packet[5] = (byte)(type >> 8);
            // Bytes 6..17 start as zero, so a short or missing serial leaves zero padding that
            // readers treat as the end of the text.
            if (!string.IsNullOrEmpty(serialNumber))
                Encoding.ASCII.GetBytes(serialNumber, 0, Math.Min(serialNumber.Length, SerialNumberMaxSize), packet, 6);
            packet[18] = (byte)listenerPort;
            packet[19] = (byte)(listenerPort >> 8);
            // GetLocalAddress uses an InterNetwork socket, so the address has the four bytes read
            // below.
            byte[] address = localAddress.GetAddressBytes();
            packet[20] = address[3];
            packet[21] = address[2];
            packet[22] = address[1];
            packet[23] = address[0];
            // Byte addition wraps modulo 256; byte 24 is never written and stays zero.
            byte sum = 0;
            for (int i = 4; i < 25; i++)
                sum += packet[i];
            // Example: if bytes 4..24 add up to 0x37, byte 25 becomes 0xC9, and 0x37 + 0xC9 =
            // 0x100, which is 0 in a byte.
            packet[25] = (byte)(-sum);
            return packet;
        }

        /// <summary>
        /// Локальный адрес интерфейса, через который идёт связь с указанным адресом
        /// </summary>
        private static IPAddress GetLocalAddress(IPAddress remoteAddress)
        {
            // Connecting a UDP socket sends nothing; it only makes the system choose a route and a
            // local address.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Without this, Connect to the broadcast address is refused.
                socket.EnableBroadcast = true;
                socket.Connect(new IPEndPoint(remoteAddress, DevicePort));
                return ((IPEndPoint)socket.LocalEndPoint).Address;
            }
        }

        /// <summary>
        /// Подключается к устройству: запрос повторяется каждую секунду, пока устройство не подключится
        /// или не истечёт тайм-аут (тогда возвращается null)
        /// </summary>
        public static TcpClient ConnectDevice(IPDeviceInformation deviceInformation, int timeoutMS)
        {
            IPEndPoint target = new IPEndPoint(deviceInformation.Address ?? IPAddress.Broadcast, DevicePort);
            IPAddress localAddress = GetLocalAddress(target.Address);

            // Binding to the chosen local address makes the request leave from the same interface
            // whose address and port it advertises.
            using (UdpClient udpClient = new UdpClient(new IPEndPoint(localAddress, 0)))
            {
                udpClient.EnableBroadcast = true;
                // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
                // after Start.
                TcpListener listener = new TcpListener(localAddress, 0);
                listener.Start();
                try
                {
                    byte[] packet = CreateRequest(deviceInformation.DeviceType, deviceInformation.SerialNumber,
                        ((IPEndPoint)listener.LocalEndpoint).Port, localAddress);
                    // A single accept is started before the loop and stays pending across every
                    // resend.
                    IAsyncResult accept = listener.BeginAcceptTcpClient(null, null);
                    DateTime end = DateTime.Now.AddMilliseconds(timeoutMS);
                    while (true)
                    {
                        // The send comes before the deadline check, so even a timeoutMS of zero or
                        // less sends one request before returning null.
                        udpClient.Send(packet, packet.Length, target);
                        int left = (int)(end - DateTime.Now).TotalMilliseconds;
                        if (left <= 0)
                            return null;
                        // Each wait lasts at most one second. Example: with timeoutMS 2500,
                        // requests go out at about 0, 1000, 2000 and 2500 ms, and the last round
                        // returns null.
                        if (accept.AsyncWaitHandle.WaitOne(Math.Min(left, 1000)))
                            return listener.EndAcceptTcpClient(accept);
                    }
                }
                finally
                {
                    // The listener is closed on success and on timeout alike. An accepted client
                    // is returned before this runs and stays open for the caller.
                    listener.Stop();
                }
            }
        }

        /// <summary>
        /// Рассылает запрос и собирает ответы устройств (в том же формате) за время поиска
        /// </summary>
        public static List<IPDeviceInformation> DiscoverDevices(ushort deviceType, string deviceSerial, int scanTimeMS)
        {
            List<IPDeviceInformation> devices = new List<IPDeviceInformation>();
            using (UdpClient udpClient = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                udpClient.EnableBroadcast = true;
                // Port 0 tells devices that no TCP connection is wanted; replies come back over
                // UDP to this client's port.
                byte[] packet = CreateRequest(deviceType, deviceSerial, 0, GetLocalAddress(IPAddress.Broadcast));
                udpClient.Send(packet, packet.Length, new IPEndPoint(IPAddress.Broadcast, DevicePort));

                DateTime end = DateTime.Now.AddMilliseconds(scanTimeMS);
                int left;
                while ((left = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
                {
                    // The timeout is reset to the remaining time on each round, so one blocking
                    // Receive cannot run past the scan end.
                    udpClient.Client.ReceiveTimeout = left;
                    IPEndPoint sender = null;
                    byte[] reply;
                    try
                    {
                        reply = udpClient.Receive(ref sender);
                    }
                    catch (SocketException e)
                    {
                        // A timeout ends the scan normally; any other socket error is rethrown.
                        if (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                            break;
                        throw;
                    }

                    if (reply.Length < PacketSize || reply[0] != 0x3C || reply[1] != 0x4E || reply[2] != 0x53 || reply[3] != 0x3E
                        || (reply[5] & 0x80) != 0)
                        continue;
                    ushort type = (ushort)(reply[4] | (reply[5] << 8));
                    int length = 0;
                    while (length < SerialNumberMaxSize && reply[6 + length] != 0)
                        length++;
                    string serial = Encoding.ASCII.GetString(reply, 6, length);
                    // A duplicate type and serial pair is ignored, so the first sender's address
                    // is kept.
                    if (!devices.Exists(d => d.DeviceType == type && d.SerialNumber == serial))
                        devices.Add(new IPDeviceInformation(type, serial, sender.Address));
                }
            }
            return devices;
        }
    }
}

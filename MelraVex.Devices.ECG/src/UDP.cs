/*
 * Sends ASCII strings as UDP datagrams and receives datagrams on a port. UDPTransmitter binds a
 * chosen local address and sends every message to one fixed remote endpoint; its static helpers
 * list local IPv4 addresses and resolve host names. UDPReceiver starts receiving in its
 * constructor and keeps a single receive pending: each completed datagram goes to the handler,
 * then the next receive is started. Dispose sets a flag and closes the socket, which ends that
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace MelraVex.Devices
{
    /// <summary>
    /// Обработчик датаграммы, принятой UDPReceiver.
    /// </summary>
    public delegate void UDPDataHandler(object sender, byte[] buffer, IPEndPoint endPoint);

    /// <summary>
    /// Отправка датаграмм с заданного локального адреса на удалённый адрес и порт.
    /// </summary>
    public class UDPTransmitter : IDisposable
    {
        private readonly UdpClient client;
        private readonly IPEndPoint remote;

        public UDPTransmitter(IPAddress localAddress, IPAddress remoteAddress, int port)
        {
            // Port 0 lets the system pick a free local port, so only the local address is fixed.
            // EnableBroadcast allows the remote address to be a broadcast address.
            client = new UdpClient(new IPEndPoint(localAddress, 0));
            client.EnableBroadcast = true;
            remote = new IPEndPoint(remoteAddress, port);
        }

        public void Send(string s)
        {
            // Encoding.ASCII replaces any character above 127 with '?'.
            byte[] data = Encoding.ASCII.GetBytes(s);
            client.Send(data, data.Length, remote);
        }

        public void Dispose()
        {
            client.Close();
        }

        /// <summary>
        /// IPv4-адреса работающих сетевых интерфейсов компьютера.
        /// </summary>
        public static List<IPAddress> GetLocalHostIPList()
        {
            List<IPAddress> list = new List<IPAddress>();
            // Only interfaces whose status is Up are used, and from them only IPv4 unicast
            // addresses.
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                if (ni.OperationalStatus == OperationalStatus.Up)
                    foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork)
                            list.Add(a.Address);
            return list;
        }

        /// <summary>
        /// IPv4-адрес по имени узла или адресу (допускается вид "адрес:порт", порт отбрасывается);
        /// IPAddress.None, если адрес не найден.
        /// </summary>
        public static IPAddress GetHostIP(string hostname)
        {
            if (string.IsNullOrEmpty(hostname))
                return IPAddress.None;
            // The last colon is used, so "host:5000" becomes "host". Requiring colon > 0 leaves a
            // string that starts with a colon unchanged.
            int colon = hostname.LastIndexOf(':');
            if (colon > 0)
                hostname = hostname.Substring(0, colon);
            IPAddress addr;
            if (IPAddress.TryParse(hostname, out addr))
                return addr;
            // Lookup errors are swallowed. The first IPv4 result wins; otherwise the method
            // returns IPAddress.None.
            try
            {
                foreach (IPAddress a in Dns.GetHostAddresses(hostname))
                    if (a.AddressFamily == AddressFamily.InterNetwork)
                        return a;
            }
            catch (Exception)
            {
            }
            return IPAddress.None;
        }
    }

    /// <summary>
    /// Приём датаграмм на заданном порту; каждая передаётся обработчику (sender - сам приёмник).
    /// </summary>
    public class UDPReceiver : IDisposable
    {
        private readonly UdpClient client;
        private readonly UDPDataHandler handler;
        private volatile bool disposed;

        public object Tag { get; set; }

        public UDPReceiver(int port, UDPDataHandler handler)
        {
            this.handler = handler;
            client = new UdpClient();
            // ReuseAddress must be set before Bind to take effect.
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            // The handler runs on a thread-pool thread, not on the thread that created the
            // receiver.
            client.BeginReceive(Received, null);
        }

        private void Received(IAsyncResult ar)
        {
            byte[] data;
            IPEndPoint ep = null;
            try
            {
                data = client.EndReceive(ar, ref ep);
            }
            catch (Exception)
            {
                // Returning without re-arming ends the receive loop, which is what happens once
                // Dispose has closed the socket.
                return;
            }
            if (disposed) return;
            if (handler != null) handler(this, data, ep);
            try
            {
                // Re-arming only after the handler returns means a slow handler delays the next
                // datagram.
                client.BeginReceive(Received, null);
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // The flag is set before Close, so a receive that completes during disposal is
            // dropped.
            disposed = true;
            client.Close();
        }
    }
}

using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>The network devices' UDP request port (44234) on 127.0.0.1, for a test that plays the device.</summary>
static class DevicePort
{
    // Two test projects play the device at the same time. Mono shares a port between sockets unless one asks
    // for it alone, and then one test would get the other's requests, so each waits until it holds the port.
    public static UdpClient Bind()
    {
        for (int i = 0; ; i++)
        {
            UdpClient udp = new UdpClient(AddressFamily.InterNetwork) { ExclusiveAddressUse = true };
            try
            {
                udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, 44234));
                return udp;
            }
            catch (SocketException) when (i < 200)
            {
                udp.Close();
                Thread.Sleep(100);
            }
        }
    }
}

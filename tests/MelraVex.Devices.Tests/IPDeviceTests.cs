/*
 * Tests RALDANOR against a device simulated on the UDP port DevicePort.Bind opens. The device
 * waits for a request datagram, then connects over TCP to the address and port the request names,
 * and that connection carries all data. The tests cover plain Write and Read, events in direct
 * mode, Close called from inside the Disconnected handler, and events posted to the dispatcher of
 * the thread that starts reading. DeviceConnectsBack runs on a pool thread so the device can
 * answer while Open is still running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using MelraVex.Devices;
using Xunit;
using static DispatcherPump;

public class IPDeviceTests
{
    /// <summary>
    /// Only a datagram beginning with these bytes counts as the request; DeviceConnectsBack keeps
    /// receiving past any other. The 'S','N','4','2' are the serial the tests pass to Open.
    /// </summary>
    static readonly byte[] RequestStart = { 0x3C, 0x4E, 0x53, 0x3E, 0x02, 0x80, (byte)'S', (byte)'N', (byte)'4', (byte)'2', 0 };

    // the device answers a request for its type and serial by connecting to the port and address it names
    static Task<(byte[] request, TcpClient tcp)> DeviceConnectsBack(UdpClient udp) => Task.Run(() =>
    {
        IPEndPoint from = null;
        byte[] request;
        do request = udp.Receive(ref from);
        while (!request.Take(RequestStart.Length).SequenceEqual(RequestStart));
        TcpClient tcp = new TcpClient();
        // The address sits in bytes 20 to 23 lowest byte first, so it is reversed into IPAddress
        // order; the port is byte 18 plus byte 19 times 256, e.g. 0x39, 0x30 gives 0x3039 = 12345.
        tcp.Connect(new IPAddress(new[] { request[23], request[22], request[21], request[20] }), request[18] | request[19] << 8);
        return (request, tcp);
    });

    // RALDANOR opened on the in-test device once it has connected back
    static (RALDANOR raldanor, TcpClient tcp) OpenOnDevice(UdpClient udp)
    {
        var device = DeviceConnectsBack(udp);
        RALDANOR raldanor = new RALDANOR();
        raldanor.Open(new IPDeviceInformation(2, "SN42", IPAddress.Loopback), 3000);
        // Result blocks until the device has connected back.
        return (raldanor, device.Result.tcp);
    }

    [Fact]
    public async Task RaldanorTalksToDeviceThatConnectsBack()
    {
        using (UdpClient udp = DevicePort.Bind())
        {
            var device = DeviceConnectsBack(udp);

            RALDANOR raldanor = new RALDANOR();
            raldanor.Open(new IPDeviceInformation(2, "SN42", IPAddress.Loopback), 3000);
            var (req, tcp) = await device;
            NetworkStream dev = tcp.GetStream();

            int sum = 0;
            // Bytes 4 to 25 must add up to a multiple of 256: if the others sum to 0x1F3, the
            // remaining byte is 0x0D, making 0x200.
            for (int i = 4; i < 26; i++) sum += req[i];
            Assert.Equal(0, sum & 0xFF);

            raldanor.Write(new byte[] { 1, 2, 3 });
            byte[] got = new byte[3];
            Assert.Equal(3, dev.Read(got, 0, 3));
            Assert.Equal(new byte[] { 1, 2, 3 }, got);

            dev.Write(new byte[] { 9, 8 }, 0, 2);
            byte[] read = new byte[16];
            Assert.Equal(2, raldanor.Read(read));

            var received = new BlockingCollection<byte[]>();
            var disconnected = new ManualResetEventSlim();
            // Set before StartAsyncReading; the handlers pass results through a BlockingCollection
            // and an event so this thread can wait on them with a timeout.
            raldanor.DirectDataTransmition = true;
            raldanor.DeviceData += (s, b) => received.Add(b);
            raldanor.Disconnected += (s, e) => disconnected.Set();
            raldanor.StartAsyncReading();
            dev.Write(new byte[] { 5, 6, 7 }, 0, 3);
            Assert.True(received.TryTake(out byte[] data, 5000));
            Assert.Equal(new byte[] { 5, 6, 7 }, data);

            tcp.Close();
            Assert.True(disconnected.Wait(5000));
            raldanor.Close();
            Assert.False(raldanor.IsActive);
        }
    }

    [Fact]
    public void RaldanorClosesFromItsOwnDisconnectedHandlerInDirectMode()
    {
        using (UdpClient udp = DevicePort.Bind())
        {
            var (raldanor, tcp) = OpenOnDevice(udp);

            var closed = new ManualResetEventSlim();
            raldanor.DirectDataTransmition = true;
            // closed is set only after Close returns inside the handler, so the wait times out if
            // Close cannot complete from there.
            raldanor.Disconnected += (s, e) => { raldanor.Close(); closed.Set(); };
            raldanor.StartAsyncReading();
            tcp.Close();
            Assert.True(closed.Wait(5000));
            Assert.False(raldanor.IsActive);
        }
    }

    [Fact]
    public void RaldanorPostsDataThroughTheDispatcherOfTheThreadThatStartsReading()
    {
        using (UdpClient udp = DevicePort.Bind())
        {
            var (raldanor, tcp) = OpenOnDevice(udp);

            var received = new List<byte[]>();
            bool disconnected = false;
            var threads = new List<Thread>();
            raldanor.DeviceData += (s, b) => { received.Add(b); threads.Add(Thread.CurrentThread); };
            raldanor.Disconnected += (s, e) => { disconnected = true; threads.Add(Thread.CurrentThread); };
            raldanor.StartAsyncReading();
            tcp.GetStream().Write(new byte[] { 5, 6, 7 }, 0, 3);
            // The events are posted to this thread's dispatcher and run only while PumpUntil pumps
            // it, which is why plain Lists and a bool are enough here.
            PumpUntil(() => received.Count > 0);
            Assert.Equal(new byte[] { 5, 6, 7 }, Assert.Single(received));

            tcp.Close();
            PumpUntil(() => disconnected);
            Assert.True(disconnected);
            Assert.All(threads, t => Assert.Same(Thread.CurrentThread, t));
            raldanor.Close();
        }
    }
}

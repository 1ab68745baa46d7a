/*
 * TestNetDevice is a minimal NetSylaRix opened by its type object from CreateType: Open sends a
 * UDP request naming the serial and returns once the device has connected back over TCP. The tests
 * check the request's layout, its repetition, and Open's cancellation, bind and argument failures.
 * RamMemory is a 64-byte IMemory that logs each Save, used to check how MemoryPageWriteAdapter
 * splits writes and how MemoryRegionAdapter shifts and bounds a window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using Xunit;

namespace MelraVex.Hardware.Devices.Tests
{
    class TestNetDevice : NetSylaRix
    {
        TestNetDevice(NetConstructorArgs args) : base(args) { }
        /// <summary>
        /// Exposes the protected workSocket so the test can see that Open left it connected.
        /// </summary>
        public Socket Socket => workSocket;

        public static INetSylaRixType CreateType() => new DeviceType();

        private class DeviceType : BaseNetDeviceType
        {
            /// <summary>
            /// 0x0012 is the type code that appears as 0x12 at byte 4 of the request.
            /// </summary>
            public DeviceType() : base(0x0012, "Net test device") { }
            protected override NetSylaRix constructor(NetConstructorArgs args) => new TestNetDevice(args);
            public override string DebugParseEnumDetail(ArraySegment<byte> data) => string.Empty;
        }
    }

    public class NetAndMemoryTests
    {
        [Fact]
        public async Task NetDeviceIsOpenedWhenItConnectsBack()
        {
            var requests = new List<byte[]>();
            using (var device = DevicePort.Bind())
            {
                // The in-test device ignores the first request and answers the repeated one.
                var answer = Task.Run(() =>
                {
                    IPEndPoint from = null;
                    while (requests.Count < 2) requests.Add(device.Receive(ref from));
                    var p = requests[1];
                    var tcp = new TcpClient();
                    // Same layout as RALDANOR's request: address bytes 0x14 to 0x17 reversed, port
                    // from bytes 18 and 19 low byte first.
                    tcp.Connect(new IPAddress(new[] { p[0x17], p[0x16], p[0x15], p[0x14] }), p[18] | p[19] << 8);
                    return tcp;
                });

                var net = (TestNetDevice)TestNetDevice.CreateType().Open("SN-7", IPAddress.Loopback, IPAddress.Loopback, CancellationToken.None, null);
                using (var tcp = await answer)
                {
                    Assert.True(net.Socket.Connected);
                    net.Close();
                }
            }
            var r = requests[0];
            Assert.Equal(26, r.Length);
            Assert.Equal("<NS>", System.Text.Encoding.ASCII.GetString(r, 0, 4));
            Assert.Equal(new byte[] { 0x12, 0x80 }, r.Skip(4).Take(2));
            // The 12-byte serial field is padded with zeros: "SN-7" plus 8 NULs.
            Assert.Equal("SN-7\0\0\0\0\0\0\0\0", System.Text.Encoding.ASCII.GetString(r, 6, 12));
            // Bytes 4 to 25 sum to a multiple of 256.
            Assert.Equal(0, r.Skip(4).Sum(b => b) & 0xFF);
            Assert.Equal(requests[0], requests[1]);
        }

        [Fact]
        public void NetOpenFailures()
        {
            var type = TestNetDevice.CreateType();
            // No device answers here, so the 300 ms token cancels Open.
            using (var cts = new CancellationTokenSource(300))
                Assert.Throws<OperationCanceledException>(() => type.Open("SN-7", IPAddress.Loopback, IPAddress.Loopback, cts.Token, null));
            // 192.0.2.1 (TEST-NET) is no address of this machine: binding to it fails.
            Assert.Throws<DeviceSocketErrorNsException>(() => type.Open("SN-7", IPAddress.Loopback, IPAddress.Parse("192.0.2.1"), CancellationToken.None, null));
            // 14 characters do not fit the 12-byte serial field.
            Assert.Throws<ArgumentException>(() => type.Open("SN-7-TOO-LONG-", IPAddress.Loopback, IPAddress.Loopback, CancellationToken.None, null));
        }

        class RamMemory : IMemory
        {
            public readonly byte[] Data = new byte[64];
            public readonly List<(int, int)> Saves = new List<(int, int)>();
            public int CapSize => Data.Length;
            public void Load(int address, ArraySegment<byte> buffer) => Array.Copy(Data, address, buffer.Array, buffer.Offset, buffer.Count);
            public void Save(int address, ArraySegment<byte> buffer)
            {
                Saves.Add((address, buffer.Count));
                Array.Copy(buffer.Array, buffer.Offset, Data, address, buffer.Count);
            }
        }

        [Fact]
        public void MemoryAdaptersSplitPagesAndShiftRegions()
        {
            var ram = new RamMemory();
            IMemory paged = new MemoryPageWriteAdapter(ram, 4);
            var bytes = Enumerable.Range(1, 30).Select(i => (byte)i).ToArray();
            paged.Save(10, new ArraySegment<byte>(bytes));
            // The 30 bytes at 10 are cut at 16-byte boundaries: 10 to 15 (6 bytes), 16 to 31 (16),
            // 32 to 39 (8).
            Assert.Equal(new[] { (10, 6), (16, 16), (32, 8) }, ram.Saves);
            Assert.Equal(bytes, ram.Data.Skip(10).Take(30));

            IMemory region = new MemoryRegionAdapter(ram, 40, 16);
            var buffer = new byte[4];
            region.Load(0, new ArraySegment<byte>(buffer));
            // The region starts at 40, so its address 0 reads RAM bytes 40 to 43.
            Assert.Equal(ram.Data.Skip(40).Take(4), buffer);
            Assert.Equal(16, region.CapSize);
            // 13 + 4 = 17 passes the region's 16 bytes; below, 60 + 8 = 68 passes the 64-byte RAM.
            Assert.Throws<ArgumentOutOfRangeException>(() => region.Save(13, new ArraySegment<byte>(buffer)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new MemoryRegionAdapter(ram, 60, 8));
        }
    }
}

/*
 * Drives BluetoothDevice against SimulatedRadio, whose ECG entry points at a loopback TcpListener,
 * so the test accepts the device's connection and talks to it over a real socket. The constructor
 * resets the radio and adds two devices: the ECG with pin 1234 and an endpoint, and a headset with
 * no endpoint. Dispose closes the device, stops the listener and resets the radio again. Because
 * the radio is static, the tests rely on xUnit running one class's tests one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using MelraVex.Devices.Bluetooth;
using Xunit;

namespace MelraVex.Devices.Bluetooth.Tests
{
    // The simulated radio is static, so these tests share one class (run one after another).
    public class BluetoothDeviceTests : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly SimulatedDevice ecg;
        readonly BluetoothDevice device = new BluetoothDevice();

        public BluetoothDeviceTests()
        {
            SimulatedRadio.Reset();
            SimulatedRadio.Present = true;
            listener.Start();
            // LocalEndpoint is read after Start, so it carries the actual port the OS picked for
            // port 0.
            ecg = SimulatedRadio.AddDevice("PS-8/EX 0042", 0x0011223344AA, "1234", (IPEndPoint)listener.LocalEndpoint);
            SimulatedRadio.AddDevice("Headset", 0x0011223344BB, "0000", null);
        }

        public void Dispose()
        {
            device.Dispose();
            listener.Stop();
            SimulatedRadio.Reset();
        }

        /// <summary>
        /// Open has to come before AcceptTcpClient, which blocks until the device's connection
        /// arrives.
        /// </summary>
        TcpClient OpenPeer()
        {
            device.Open(ecg.Address);
            return listener.AcceptTcpClient();
        }

        [Fact]
        public void DiscoverDevices_FiltersResolvedNamesCaseInsensitively()
        {
            // The filter "ps-8" matches "PS-8/EX 0042" regardless of case and leaves out the
            // headset; a null filter returns both devices.
            var found = BluetoothDevice.DiscoverDevices(10, true, true, true, false, "ps-8");
            Assert.Equal(new[] { "PS-8/EX 0042" }, found.Select(d => d.DeviceName));
            Assert.Equal(0x0011223344AA, found[0].DeviceAddress.ToInt64());
            Assert.Equal(2, BluetoothDevice.DiscoverDevices(10, true, true, true, false, null).Count);
        }

        [Fact]
        public void Open_NeedsRadioAndPin()
        {
            // A wrong pin fails authentication and leaves the device closed; with no radio Open
            // fails earlier with its own message; with the right pin the simulated device ends up
            // paired.
            device.PinCode = "9999";
            Assert.Equal("Device is not authenticated", Assert.Throws<Exception>(() => device.Open(ecg.Address)).Message);
            Assert.False(device.IsOpened);
            SimulatedRadio.Present = false;
            Assert.Equal("Bluetooth radio not found", Assert.Throws<Exception>(() => device.Open(ecg.Address)).Message);
            SimulatedRadio.Present = true;
            device.PinCode = "1234";
            using (OpenPeer())
                Assert.True(device.IsOpened);
            Assert.True(ecg.Paired);
        }

        [Fact]
        public void Open_FailedConnectLeavesTheDeviceClosed()
        {
            // The headset has no endpoint, so the connect throws SocketException, and IsOpened
            // must stay false afterwards.
            device.PinCode = "0000";
            Assert.Throws<SocketException>(() => device.Open(0x0011223344BB));
            Assert.False(device.IsOpened);
        }

        [Fact]
        public void ReadWrite_RoundTrip()
        {
            using (var peer = OpenPeer())
            {
                var s = peer.GetStream();
                device.Write(new byte[] { 1, 2, 3 }, 0, 3);
                // WriteString sends one byte per char: 'é' is outside ASCII and arrives as '?', so
                // "Aé" adds two bytes to the three already written.
                device.WriteString("Aé");
                var got = new byte[5];
                // The loop repeats because a socket read may return fewer bytes than it asked for.
                for (int n = 0; n < 5;) n += s.Read(got, n, 5 - n);
                Assert.Equal(new byte[] { 1, 2, 3, (byte)'A', (byte)'?' }, got);

                s.Write(new byte[] { 7, 8 }, 0, 2);
                var buf = new byte[2];
                // Read with count 1 returns 1, and the second byte comes through ReadByte.
                int r = device.Read(buf, 0, 1);
                byte b = 0;
                Assert.True(device.ReadByte(ref b));
                Assert.Equal(new byte[] { 7, 8 }, new[] { buf[0], b });
                Assert.Equal(1, r);
            }
            // Once the peer is disposed the connection is closed, so ReadByte returns false and
            // leaves its ref argument at 5.
            byte last = 5;
            Assert.False(device.ReadByte(ref last));
            Assert.Equal(5, last);
        }

        [Fact]
        public void AsyncReading_Direct_DeliversExactCopies()
        {
            using (var peer = OpenPeer())
            {
                var got = new List<byte>();
                var done = new ManualResetEventSlim();
                // With direct transmission the handler may run on another thread, hence the lock
                // and the event; the 300 bytes can arrive in several buffers but must join up to
                // exactly the data sent.
                device.DirectDataTransmition = true;
                device.DeviceData += (s, buffer) => { lock (got) { got.AddRange(buffer); if (got.Count >= 300) done.Set(); } };
                device.StartAsyncReading();
                var data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
                peer.GetStream().Write(data, 0, data.Length);
                Assert.True(done.Wait(5000));
                Assert.Equal(data, got);
                // While async reading runs, both a direct Read and a change of
                // DirectDataTransmition throw.
                Assert.Equal("Async reading in process", Assert.Throws<InvalidOperationException>(() => device.Read(new byte[1], 0, 1)).Message);
                Assert.Equal("Async reading in process", Assert.Throws<InvalidOperationException>(() => device.DirectDataTransmition = false).Message);
                device.StopAsyncReading();
                Assert.False(device.IsAsyncReading);
            }
        }

        [Fact]
        public void AsyncReading_ErrorEndsReadingAndFreesDirectReads()
        {
            using (var peer = OpenPeer())
            {
                device.DirectDataTransmition = true;
                // A handler that throws ends async reading; the loop polls up to 500 times at 10
                // ms, and a plain Read afterwards works again.
                device.DeviceData += (s, buffer) => throw new InvalidOperationException();
                device.StartAsyncReading();
                peer.GetStream().Write(new byte[] { 1, 2 }, 0, 2);
                for (int i = 0; i < 500 && device.IsAsyncReading; i++) Thread.Sleep(10);
                Assert.False(device.IsAsyncReading);
                peer.GetStream().Write(new byte[] { 3 }, 0, 1);
                Assert.Equal(1, device.Read(new byte[1], 0, 1));
            }
        }

        [Fact]
        public void AsyncReading_Marshalled_RunsOnStartingThreadWhilePumping()
        {
            using (var peer = OpenPeer())
            {
                int thread = -1;
                byte[] got = null;
                // Without direct transmission the data is marshalled to the thread that called
                // StartAsyncReading, and it is only delivered while that thread pumps messages
                // with Application.DoEvents.
                device.DeviceData += (s, buffer) => { got = buffer; thread = Thread.CurrentThread.ManagedThreadId; };
                device.StartAsyncReading();
                peer.GetStream().Write(new byte[] { 9, 9 }, 0, 2);
                for (int i = 0; i < 500 && got == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(new byte[] { 9, 9 }, got);
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
            }
        }

        [Fact]
        public void HIDMode_RefusesStreamAndCloseEndsIt()
        {
            // OpenHID enables the HumanInterfaceDevice service on the simulated device and refuses
            // stream reads; Close leaves HID mode and disables every service.
            var info = new BluetoothDeviceInfo(new BluetoothAddress(ecg.Address));
            device.OpenHID(info);
            Assert.True(device.IsOpened);
            Assert.Contains(BluetoothService.HumanInterfaceDevice, ecg.EnabledServices);
            Assert.Equal("Device opened like HID", Assert.Throws<InvalidOperationException>(() => device.Read(new byte[1], 0, 1)).Message);
            device.Close();
            Assert.False(device.IsHIDMode);
            Assert.Empty(ecg.EnabledServices);
        }
    }
}

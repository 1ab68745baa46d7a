/*
 * Runs BTDeviceClient against a loopback TCP server that plays the device-server side of its
 * command protocol. Serve runs on its own thread and accepts a single connection. It reads one
 * command byte at a time and answers with the acknowledgements and payloads the client expects for
 * that command. Bytes the client writes go into a list shared with the test thread. The first
 * ReadBuffer gets a reply and every later one gets a zero length. Each test starts the listener on
 * port 0, drives the client, and then joins the server thread; the listener is stopped in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    public class BTDeviceClientTests
    {
        /// <summary>
        /// The address the discovery reply reports, which OpenDevice must send back as 8 bytes.
        /// </summary>
        private const long Address = 0x0012345678AB;

        /// <summary>A Bluetooth server on 127.0.0.1 answering the client's commands, one client session.
        /// A given first read reply is sent in two segments with a pause between them.</summary>
        private static void Serve(TcpListener listener, List<byte> written, byte[] splitReply = null)
        {
            // Only one client is accepted, so the thread ends when this session ends and the
            // tests' Join can succeed.
            using (TcpClient c = listener.AcceptTcpClient())
            {
                NetworkStream s = c.GetStream();
                // Loops because a NetworkStream read may return fewer bytes than asked for; a read
                // of zero means the client closed, and the helper throws rather than returning a
                // short buffer.
                Func<int, byte[]> read = n =>
                {
                    var b = new byte[n];
                    for (int o = 0, r; o < n; o += r)
                        if ((r = s.Read(b, o, n - o)) == 0) throw new EndOfStreamException();
                    return b;
                };
                Action<byte[]> send = b => s.Write(b, 0, b.Length);
                byte[] ok = { 0 };
                int reads = 0;
                // ReadByte returns -1 at end of stream, which also ends the session; command bytes
                // not listed in the switch are ignored.
                for (int cmd; (cmd = s.ReadByte()) >= 0; )
                    switch ((BTServerCommand)cmd)
                    {
                        case BTServerCommand.Connect: send(ok); break;
                        case BTServerCommand.GetServerVersion: send(new byte[] { 7 }); break;
                        // Sends two bytes, waits for one byte from the client, and then sends a
                        // single serialized device record; the test expects the client to turn the
                        // name "PS-8/EX   7" into a PolySpectrum8EX with serial "7".
                        case BTServerCommand.DiscoverDevices:
                            send(new byte[] { 0, 1 });
                            read(1);
                            send(NSUtils.ObjectToBuffer(new BTS_DeviceInfo { Address = Address, Name = "PS-8/EX   7" }));
                            break;
                        // Acknowledges, checks the 8-byte address against Address, and
                        // acknowledges again.
                        case BTServerCommand.OpenDevice:
                            send(ok);
                            Assert.Equal(Address, BitConverter.ToInt64(read(8), 0));
                            send(ok);
                            break;
                        // Each step is acknowledged: the command, the 4-byte length n, and then n
                        // payload bytes. The lock guards the list that the test thread reads.
                        case BTServerCommand.WriteBuffer:
                            send(ok);
                            int n = BitConverter.ToInt32(read(4), 0);
                            send(ok);
                            lock (written) written.AddRange(read(n));
                            send(ok);
                            break;
                        case BTServerCommand.ReadBuffer:
                            // ?: binds looser than ??, so only the first read gets splitReply, or
                            // {1, 2, 3} when none is given; later reads get an empty array.
                            byte[] data = reads++ == 0 ? splitReply ?? new byte[] { 1, 2, 3 } : new byte[0];
                            // The length goes first, then the server waits for one byte from the
                            // client before sending the data; a zero length sends no data.
                            send(BitConverter.GetBytes(data.Length));
                            read(1);
                            // A reference check, so only the first reply is split: for 3000 bytes,
                            // 1500 are written, then 200 ms pass, then the last 1500.
                            if (splitReply != null && data == splitReply)
                            {
                                s.Write(data, 0, data.Length / 2);
                                Thread.Sleep(200);
                                s.Write(data, data.Length / 2, data.Length - data.Length / 2);
                            }
                            else if (data.Length > 0) send(data);
                            break;
                        case BTServerCommand.CloseDevice: send(ok); break;
                        case BTServerCommand.Disconnect: send(ok); return;
                    }
            }
        }

        [Fact]
        public void ClientDiscoversOpensWritesAndReadsThroughTheServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var written = new List<byte>();
            var server = new Thread(() => Serve(listener, written));
            server.Start();
            try
            {
                var received = new List<byte>();
                // With DirectDataTransmition set, the bytes read are expected through the
                // DeviceData event; the handler locks because it runs on the client's reading
                // thread.
                var client = new BTDeviceClient { DirectDataTransmition = true };
                client.DeviceData += (s, b) => { lock (received) received.AddRange(b); };
                var ep = (IPEndPoint)listener.LocalEndpoint;
                Assert.True(client.Connect(ep));
                Assert.Equal(7, client.GetServerVersion());

                ECGDeviceDescriptor d = Assert.Single(client.DiscoverDevices());
                Assert.Equal(typeof(PolySpectrum8EX).FullName, d.DeviceType);
                Assert.Equal("7", d.SerialNumber);
                Assert.Equal(Address, d.BTAddress);
                Assert.Equal(ECGDevicePort.BTClient, d.Port);
                // The server name is the endpoint's text, address and port.
                Assert.Equal(ep.ToString(), d.BTServerName);

                client.OpenDevice(Address);
                Assert.True(client.IsOpened);
                client.WriteString("\rEBX_OFF\r");
                client.StartAsyncReading();
                // Polls for at most 100 × 20 ms = 2 s until the async reader has delivered
                // something.
                for (int i = 0; i < 100 && received.Count == 0; i++) Thread.Sleep(20);
                client.Close();
                Assert.False(client.IsOpened);

                Assert.Equal(new byte[] { 1, 2, 3 }, received);
                Assert.Equal("\rEBX_OFF\r", System.Text.Encoding.ASCII.GetString(written.ToArray()));
                // The server returns on Disconnect or at end of stream, so the join passes only if
                // Close ends the session.
                Assert.True(server.Join(5000));
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void ReadDataCollectsAReplySplitAcrossSegments()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            byte[] reply = new byte[3000];
            // The cast wraps, so the bytes run 0..255 and start again, which lets misplaced chunks
            // show up in the comparison.
            for (int i = 0; i < reply.Length; i++) reply[i] = (byte)i;
            var server = new Thread(() => Serve(listener, new List<byte>(), reply));
            server.Start();
            try
            {
                var client = new BTDeviceClient();
                Assert.True(client.Connect((IPEndPoint)listener.LocalEndpoint));
                client.OpenDevice(Address);
                var buffer = new byte[65535];
                // ReadData must return all 3000 bytes, although they arrive in two writes 200 ms
                // apart.
                Assert.Equal(reply.Length, client.ReadData(buffer));
                Assert.Equal(reply, buffer.Take(reply.Length).ToArray());
                client.Close();
                Assert.True(server.Join(5000));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}

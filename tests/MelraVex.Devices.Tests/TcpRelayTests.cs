/*
 * Tests the float relay pair: DeviceDataTcpServer sends what DeviceChannelsData holds to a client
 * that connects, and DeviceDataTcpClient raises ReceiveEvent with the floats it read. A new
 * connection is made per batch, so the first test just reassigns DeviceChannelsData and waits for
 * the next non-empty batch. The second test plays the server with a TcpListener to split one batch
 * over two writes.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MelraVex.Devices;
using Xunit;

public class TcpRelayTests
{
    [Fact]
    public void ServerHandsEachBatchToOneClientConnection()
    {
        // The server listens on this machine's address as the code resolves it (GetCurrentHostAddress).
        TcpListener probe = new TcpListener(IPAddress.Any, 0);
        // Port 0 lets the system pick a free port; the probe stops at once so the server can bind
        // it.
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        DeviceDataTcpServer server = new DeviceDataTcpServer(port);
        server.StartReceiveData();
        // The client gives up when its connect is refused, so wait until the server listens. While nothing is
        // queued, the server closes the probe's connection with no bytes.
        IPAddress address = DeviceDataTcpServer.GetCurrentHostAddress();
        for (bool listening = false; !listening; )
        {
            using (TcpClient connection = new TcpClient())
            {
                try
                {
                    connection.Connect(address, port);
                    // Read returns only when the server writes or closes, so getting past it means
                    // the server took the connection.
                    connection.GetStream().Read(new byte[1], 0, 1);
                    listening = true;
                }
                catch (SocketException)
                {
                    Thread.Sleep(10);
                }
            }
        }
        server.DeviceChannelsData = new[] { 1.5f, -2f };
        DeviceDataTcpClient client = new DeviceDataTcpClient(address.ToString(), port);
        var batches = new BlockingCollection<float[]>();
        client.ReceiveEvent += data => batches.Add(data);
        client.StartReceiveData();
        try
        {
            Assert.Equal(new[] { 1.5f, -2f }, NextBatch(batches));
            // Empty batches from connections made before this assignment are skipped by NextBatch.
            server.DeviceChannelsData = new[] { 3.25f };
            Assert.Equal(new[] { 3.25f }, NextBatch(batches));
        }
        finally
        {
            client.StopReceiveData();
            server.StopReceiveData();
        }
    }

    [Fact]
    public void ClientTakesABatchThatArrivesInPieces()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        DeviceDataTcpClient client = new DeviceDataTcpClient("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
        var batches = new BlockingCollection<float[]>();
        client.ReceiveEvent += data => batches.Add(data);
        client.StartReceiveData();
        try
        {
            using (TcpClient connection = server.AcceptTcpClient())
            {
                NetworkStream stream = connection.GetStream();
                stream.Write(BitConverter.GetBytes(1.5f), 0, 4);
                // The pause makes the two 4-byte floats likely to arrive in separate reads, so the
                // client has to join them; closing the connection at the end of the using block
                // ends the batch.
                Thread.Sleep(200);
                stream.Write(BitConverter.GetBytes(-2f), 0, 4);
            }
            Assert.Equal(new[] { 1.5f, -2f }, NextBatch(batches));
        }
        finally
        {
            client.StopReceiveData();
            server.Stop();
        }
    }

    // A connection made while nothing is queued is closed with no bytes: an empty batch.
    static float[] NextBatch(BlockingCollection<float[]> batches)
    {
        float[] batch;
        // TryTake waits up to 20 s for each batch; a timeout fails the assertion.
        do Assert.True(batches.TryTake(out batch, 20000)); while (batch.Length == 0);
        return batch;
    }
}

using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MelraVex.Devices;
using Xunit;

public class TcpRelayTests
{
    [Fact]
    public async Task ClientReceivesOneBatchPerConnection()
    {
        // DeviceDataTcpServer listens on the host's resolved address (under Mono the network
        // interface, never loopback), so its side is played here on 127.0.0.1: one batch of floats
        // per accepted connection, then close.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        DeviceDataTcpClient client = new DeviceDataTcpClient("127.0.0.1", port);
        var batches = new BlockingCollection<float[]>();
        client.ReceiveEvent += data => batches.Add(data);
        client.StartReceiveData();
        try
        {
            foreach (float[] batch in new[] { new[] { 1.5f, -2f }, new[] { 3.25f } })
                using (TcpClient connection = await server.AcceptTcpClientAsync())
                {
                    byte[] bytes = new byte[batch.Length * 4 + 2];   // trailing bytes short of a float are dropped
                    System.Buffer.BlockCopy(batch, 0, bytes, 0, batch.Length * 4);
                    connection.GetStream().Write(bytes, 0, bytes.Length);
                }
            Assert.True(batches.TryTake(out float[] first, 5000));
            Assert.Equal(new[] { 1.5f, -2f }, first);
            Assert.True(batches.TryTake(out float[] second, 5000));
            Assert.Equal(new[] { 3.25f }, second);
        }
        finally
        {
            client.StopReceiveData();
            server.Stop();
        }
    }
}

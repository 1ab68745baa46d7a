/*
 * Acts as the sending end for DeviceDataTcpClient. A background thread listens on a local address
 * and port. For each accepted connection it writes out every float queued in DeviceChannelsData as
 * raw bytes, empties the queue and closes the connection. Other code fills DeviceChannelsData;
 * this thread locks it while reading and emptying it. StartReceiveData starts the thread, and
 * StopReceiveData aborts it and stops the listener.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using System.Net;

using MelraVex.WPFComponents.ScalableWindows;

namespace MelraVex.Devices
{
    /// <summary>
    /// Receive device data and Send data to TCP client
    /// </summary>
    public class DeviceDataTcpServer
    {
        private int serverPort = 8082;
        public int ServerPort
        {
            get { return serverPort; }
        }
        private Thread receiveThread = null;
        public Thread ReceiveThread
        {
            get { return receiveThread; }
        }
        private bool isReceivingData = false;
        public bool IsReceivingData
        {
            get { return this.isReceivingData; }
        }
        /// <summary>
        /// the server get device data from SylaRix EEG Device
        /// </summary>
        public float[] DeviceChannelsData = new float[0];
        /// <summary>
        /// Created by the thread and stopped either by the thread itself or by StopReceiveData.
        /// </summary>
        private TcpListener tcpListener = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverPort"></param>
        public DeviceDataTcpServer(int serverPort)
        {
            this.serverPort = serverPort;
        }
        /// <summary>
        /// Start Desktop Server Receive Data to Another Host via TCP
        /// </summary>
        public void StartReceiveData()
        {
            receiveThread = new Thread(new ThreadStart(ReceiveDataThread));
            isReceivingData = true;
            receiveThread.IsBackground = true;
            receiveThread.Start();
        }
        /// <summary>
        /// Stop Send EEG Data Thread
        /// </summary>
        public void StopReceiveData()
        {
            isReceivingData = false;
            if (receiveThread != null)
            {
                receiveThread.Abort();
                receiveThread = null;
            }
            // Stopping the listener closes its socket, so an AcceptTcpClient call still blocked on
            // it ends with a SocketException.
            if (this.tcpListener != null)
                this.tcpListener.Stop();
        }
        /// <summary>
        /// Index into the host's address list used for the listening address; it is static, so it
        /// applies to every server instance.
        /// </summary>
        public static int IPAdressNumber = 1;
        /// <summary>
        /// Get the Current Host IP Address
        /// </summary>
        /// <returns>IPAdress</returns>
        public static IPAddress GetCurrentHostAddress()
        {
            // Example: with addresses [A, B, C] and IPAdressNumber 1 the listener binds to B; with
            // only [A] it falls back to A; with none it binds to IPAddress.Any, meaning all local
            // interfaces.
            IPHostEntry iphe = Dns.GetHostEntry(Dns.GetHostName());
            if (IPAdressNumber < iphe.AddressList.Length)
                return iphe.AddressList[IPAdressNumber];
            else if (iphe.AddressList.Length > 0 && IPAdressNumber >= iphe.AddressList.Length)
                return iphe.AddressList[0];
            else
                return IPAddress.Any;
        }
        /// <summary>
        /// Send EEG Data Thread
        /// </summary>
        void ReceiveDataThread()
        {
            try
            {
                tcpListener = new TcpListener(GetCurrentHostAddress(), serverPort);
                tcpListener.Start();
                while (isReceivingData)
                {
                    // the EEG data has been arrived
                    if (DeviceChannelsData != null)
                    {
                        // Blocks until a client connects; clients are served one at a time.
                        TcpClient tcpClient = tcpListener.AcceptTcpClient();
                        Stream tcpClientNetWorkStream = tcpClient.GetStream();
                        // Holds the lock while the queued floats are copied out and the queue is
                        // reset.
                        lock (DeviceChannelsData)
                        {
                            if (DeviceChannelsData.Length > 0)
                            {
                                // Example: 250 queued floats give a 1000-byte buffer, copied byte
                                // for byte in the machine's float layout.
                                byte[] outBuffer = new byte[Buffer.ByteLength(DeviceChannelsData)];
                                Buffer.BlockCopy(DeviceChannelsData, 0, outBuffer, 0, outBuffer.Length);
                                // Resetting to an empty array means each batch goes to one
                                // connection only; a client that connects while the queue is empty
                                // gets no bytes before the close.
                                DeviceChannelsData = new float[0];
                                try
                                {
                                    tcpClientNetWorkStream.Write(outBuffer, 0, outBuffer.Length);
                                }
                                catch (IOException)
                                {
                                    // The client dropped the connection; keep serving others.
                                }
                            }
                        }
                        // The close marks the end of the batch for the client, whose read loop
                        // stops when the connection closes.
                        tcpClient.Close();
                    }
                }
                tcpListener.Stop();
            }
            catch (SocketException)
            {
                // Socket failures, including the one raised when StopReceiveData stops the
                // listener, end the loop and leave the server in the not-receiving state.
                isReceivingData = false;
                if (tcpListener != null)
                    tcpListener.Stop();
            }
        }

    }

}

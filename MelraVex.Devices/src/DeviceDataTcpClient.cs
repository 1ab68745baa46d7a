/*
 * Pulls batches of EEG samples from a TCP server on a background thread and hands each batch to
 * ReceiveEvent subscribers as a float array. StartReceiveData creates the thread, which loops
 * while isReceivingData is set. Each pass parses the server address, resolves it, connects, reads
 * until the server closes the connection, converts the bytes to floats, raises the event, and then
 * connects again for the next batch. Any failure shows one error box and ends the thread.
 * isErrorMessegeShown is shared between the thread and StartReceiveData, and is true only while an
 * error box is being shown.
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
    /// Receive EEG Data from device
    /// </summary>
    public class DeviceDataTcpClient
    {
        /// <summary>
        /// Must be a literal dotted address: ReceiveDataThread parses it with IPAddress.Parse and
        /// ends on anything else, so host names are not accepted.
        /// </summary>
        private string serverIP = "0.0.0.0";
        public string ServerIP
        {
            get { return serverIP; }
        }
        private int serverPort = 8082;
        public int ServerPort
        {
            get { return serverPort; }
        }
        /// <summary>
        /// Replaced on every StartReceiveData call; StopReceiveData aborts it and sets it back to
        /// null.
        /// </summary>
        private Thread receiveThread = null;
        public Thread ReceiveThread
        {
            get { return receiveThread; }
        }
        /// <summary>
        /// Loop condition of ReceiveDataThread, cleared by StopReceiveData; the error paths return
        /// without changing it.
        /// </summary>
        private bool isReceivingData = false;
        private IPAddress serverIPadress = null;
        private IPHostEntry remoteHost = null;
        /// <summary>
        /// Set just before an error box is shown and cleared right after the call returns, so it is
        /// true only during that call; it keeps the thread from stacking boxes and makes
        /// StartReceiveData stop instead of start.
        /// </summary>
        private bool isErrorMessegeShown = false;
        /// <summary>
        /// Holds one raw batch; 200000 bytes caps a batch at 50000 floats, and reading stops once
        /// the buffer is full.
        /// </summary>
        private byte[] inputBuffer = new byte[200000];
        /// <summary>
        /// Replaced by a new array for each batch, so each event call receives its own array.
        /// </summary>
        private float[] eegData = new float[0];

        /// <summary>
        /// Receive the EEG Data 
        /// </summary>
        /// <param name="data">EEG Data</param>
        public delegate void TcpClientEEGChannelEventArgs(float[] data);
        public event TcpClientEEGChannelEventArgs ReceiveEvent;
        /// <summary>
        /// Handlers run on the receive thread, not on the thread that called StartReceiveData.
        /// </summary>
        public void OnReceiveEvent(float[] data)
        {
            if (ReceiveEvent != null)
                ReceiveEvent(data);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverIp">Server IP Address</param>
        /// <param name="serverPort">Server TCP Port</param>
        public DeviceDataTcpClient(string serverIp, int serverPort)
        {
            this.serverIP = serverIp;
            this.serverPort = serverPort;
        }

        /// <summary>
        /// Start Receive Device EEG Data form the TCP Desktop Server
        /// </summary>
        public void StartReceiveData()
        {
            // While an error box from the thread is open, a start request stops the current thread
            // instead of starting a second one.
            if (isErrorMessegeShown)
                StopReceiveData();
            else
            {
                receiveThread = new Thread(new ThreadStart(ReceiveDataThread));
                isReceivingData = true;
                receiveThread.IsBackground = true;
                // A background thread does not keep the process alive when the application exits.
                receiveThread.Start();
            }
        }

        /// <summary>
        /// Stop Receive EEG Data Thread
        /// </summary>
        public void StopReceiveData()
        {
             
            // Clearing the flag alone would let the loop finish its current pass; the abort below
            // ends the thread without waiting for the next loop check.
            isReceivingData = false;
            if (receiveThread != null)
            {
                receiveThread.Abort();
                receiveThread = null;
            }
        }
        public bool IsErrorMessageShown { get { return isErrorMessegeShown; } }
        /// <summary>
        /// Receive Device EEG Data from TCP Desktop Server
        /// </summary>
        void ReceiveDataThread()
        {
            // Each pass handles exactly one connection and one batch: DeviceDataTcpServer writes
            // its pending data and closes, so the client connects again for the next batch.
            while (isReceivingData)
            {
                try
                {
                    serverIPadress = IPAddress.Parse(serverIP);
                }
                catch (FormatException)
                {
                    if (!isErrorMessegeShown)
                    {
                        isErrorMessegeShown = true;
                        NSMessageBox.Show("Invalid IP address entered - needs n.n.n.n, for example 192.168.0.103", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        isErrorMessegeShown = false;
                        
                    }

                    // Returning ends the thread; StartReceiveData must be called again to resume.
                    return;
                }
                try
                {
                    remoteHost = new IPHostEntry();
                    // Resolves the same string, so a failure here is reported as an unknown
                    // server; the connection below uses the address parsed above.
                    remoteHost.AddressList = Dns.GetHostAddresses(serverIP);
                }
                catch (SocketException ex)
                {
                    if (!isErrorMessegeShown)
                    {

                        isErrorMessegeShown = true;
                        // 11001 is the Windows Sockets host-not-found code and gets a short
                        // message; other codes show the exception text.
                        if (ex.ErrorCode == 11001)
                            NSMessageBox.Show(string.Format("Server {0} not known", serverIP), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        else
                            NSMessageBox.Show(string.Format("DNS lookup of {0} caused error: {1}", serverIP, ex.Message), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        isErrorMessegeShown = false;
                        
                    }

                    return;
                }
                
                TcpClient tcpClient = new TcpClient();
                try
                {
                    // Connects synchronously; a refused or unreachable server lands in the catch
                    // below and ends the thread.
                    tcpClient.Connect(new IPEndPoint(serverIPadress, serverPort));
                }
                catch
                {
                    if (!isErrorMessegeShown)
                    {
                        isErrorMessegeShown = true;

                        NSMessageBox.Show(string.Format("Cannot connect to server: {0}",serverIP), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        isErrorMessegeShown = false;
                        
                    }

                    return;
                }
                // the EEG data has been arrived
                Stream receiveServerNetWorkStream = null;
                try
                {
                    receiveServerNetWorkStream = tcpClient.GetStream();
                }
                catch(System.InvalidOperationException)
                {
                    if (!isErrorMessegeShown)
                    {
                        isErrorMessegeShown = true;
                        NSMessageBox.Show(string.Format("Cannot connect to server: {0}", serverIP), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        isErrorMessegeShown = false;
                    }
                    return;
                }
                catch (SocketException err)
                {
                        if (!isErrorMessegeShown)
                        {

                            isErrorMessegeShown = true;

                            NSMessageBox.Show(string.Format("Socket Error Code: " + err.ErrorCode, new object[] { }), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            isErrorMessegeShown = false;

                        }
                        return;
                }
                if (receiveServerNetWorkStream != null)
                {
                    try
                    {
                        // Reads until the server closes the connection or the buffer is full, so a
                        // batch that arrives in several TCP segments is taken whole.
                        int totalLength = 0;
                        int readLength;
                        // Example: a batch of 1000 floats arrives as 4000 bytes, perhaps in reads
                        // of 1460, 1460 and 1080; the loop sums these to 4000 and stops when Read
                        // returns 0 after the server closes.
                        while (totalLength < inputBuffer.Length &&
                               (readLength = receiveServerNetWorkStream.Read(inputBuffer, totalLength, inputBuffer.Length - totalLength)) > 0)
                            totalLength += readLength;
                        BinaryReader reader = new BinaryReader(receiveServerNetWorkStream);
                        // Integer division drops any trailing partial float: 4002 bytes give 1000
                        // floats, and only 4000 bytes are copied.
                        eegData = new float[totalLength / sizeof(float)];
                        System.Buffer.BlockCopy(inputBuffer, 0, eegData, 0, eegData.Length * sizeof(float));
                        // Raised even for an empty batch: a server that closes without sending
                        // yields a zero-length array.
                        OnReceiveEvent(eegData);
                    }
                    catch
                    {
                        if (!isErrorMessegeShown)
                        {
                            isErrorMessegeShown = true;
                            NSMessageBox.Show(string.Format("Cannot get data from server: {0}",serverIP), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            isErrorMessegeShown = false;
                        }
                        return;
                    }
                }
                // Closing before the next pass lets the loop open a fresh connection for the
                // following batch.
                tcpClient.Close();
            }
        }
     
    }

}

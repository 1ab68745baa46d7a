/*
 * Connects to a server that relays data between this machine and Bluetooth ECG devices. Servers
 * are found by UDP broadcast, then reached over TCP on port 14777 with a protocol of one command
 * byte answered by one status byte. After Connect, callers discover devices, open one by its
 * 64-bit address, and then either call ReadData and WriteData or start a background thread that
 * polls ReadData and raises DeviceData. A nonzero deviceAddress marks an open device. RWLatch
 * keeps each read or write exchange on the single socket in one piece, so the polling thread and
 * callers do not interleave bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MelraVex.Curves;
using System.Net;
using MelraVex.Common;
using MelraVex.Devices.Properties;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    public class BTDeviceClient : IDisposable
    {
        // Keep this lock for one operation only !
        object RWLatch = new object();

        IPEndPoint ep;
        /// <summary>
        /// volatile because the polling thread reads these fields while other threads start, stop
        /// or close.
        /// </summary>
        volatile TcpClient client;
        volatile bool asyncReadingInProcess;
        /// <summary>
        /// Cached version. Zero means it has not been fetched yet, so a server that reports 0 is
        /// asked again on every call.
        /// </summary>
        byte serverVersion;
        long deviceAddress;
        /// <summary>
        /// Created on the thread that calls StartAsyncReading, so BeginInvoke on it runs DeviceData
        /// handlers on that thread.
        /// </summary>
        Control control;
        Thread thread;
        bool directDataTransmition;

        public BTDeviceClient()
        {
        }

        /// <summary>
        /// Listens on UDP 14778 and broadcasts "?" to port 14779 from each local address. It then
        /// waits scanTime milliseconds and returns the replies that arrived in that time. With no
        /// local addresses it returns an empty list at once.
        /// </summary>
        public static List<BTServerInfo> FindServers(int scanTime = 1000)
        {
            List<BTServerInfo> rv = new List<BTServerInfo>();
            List<IPAddress> localHosts = UDPTransmitter.GetLocalHostIPList();
            if (localHosts.Count > 0)
            {
                using (UDPReceiver r = new UDPReceiver(14778, r_DataReceived))
                {
                    r.Tag = rv;
                    foreach (IPAddress localIP in localHosts)
                    {
                        using (UDPTransmitter t = new UDPTransmitter(localIP, IPAddress.Broadcast, 14779))
                            t.Send("?");
                    }
                    System.Threading.Thread.Sleep(scanTime);
                }
            }
            return rv;
        }

        /// <summary>
        /// Only two-byte replies count, and their content is not examined. Each such reply adds one
        /// entry, using the sender's address with TCP port 14777. The lock guards the list because
        /// the callback may run off the caller's thread.
        /// </summary>
        static void r_DataReceived(object sender, byte[] buffer, IPEndPoint endPoint)
        {
            List < BTServerInfo > rv = (sender as UDPReceiver).Tag as List<BTServerInfo>;
            if (buffer.Length == 2)
            {
                lock (rv)
                    rv.Add(new BTServerInfo(new IPEndPoint(endPoint.Address, 14777)));
            }
        }

        void Read(byte[] buffer)
        {
            Read(buffer, 0, buffer.Length);
        }
        void Read(byte[] buffer, int offset, int count)
        {
            // Receive is repeated until the whole message has arrived; a closed connection is
            // treated as an error.
            while (count > 0)
            {
                // The 3000 ms ReceiveTimeout set in Connect makes Receive throw if the server
                // stalls, instead of blocking forever.
                int n = client.Client.Receive(buffer, offset, count, SocketFlags.None);
                if (n <= 0)
                    throw new SocketException();
                offset += n;
                count -= n;
            }
        }
        byte ReadByte()
        {
            byte[] buffer = new byte[1];
            Read(buffer, 0, 1);
            return buffer[0];
        }
        void Write(byte[] buffer)
        {
            client.Client.Send(buffer, 0, buffer.Length, SocketFlags.None);
        }
        void Write(byte[] buffer, int offset, int count)
        {
            client.Client.Send(buffer, offset, count, SocketFlags.None);
        }
        void Write(byte b)
        {
            client.Client.Send(new byte[1] { b }, 0, 1, SocketFlags.None);
        }
        /// <summary>
        /// Every exception becomes Timeout, so callers see only a status. Pass readStatus false
        /// when the server answers with data instead of a status byte; OK then only means the byte
        /// was written.
        /// </summary>
        BTServerCommandStatus SendCommand(BTServerCommand cmd, bool readStatus = true)
        {
            try
            {
                Write((byte)cmd);
                if (readStatus)
                    return (BTServerCommandStatus)ReadByte();
                else
                    return BTServerCommandStatus.OK;
            }
            catch (Exception)
            {
                return BTServerCommandStatus.Timeout;
            }
        }
        BTServerCommandStatus SendCommandStatus(BTServerCommandStatus status)
        {
            try
            {
                Write((byte)status);
                return BTServerCommandStatus.OK;
            }
            catch (Exception)
            {
                return BTServerCommandStatus.Timeout;
            }
        }
        BTServerCommandStatus ReceiveCommandStatus()
        {
            try
            {
                return (BTServerCommandStatus)ReadByte();
            }
            catch (Exception)
            {
                return BTServerCommandStatus.Timeout;
            }
        }
        void CheckClient()
        {
            if (client == null)
                throw new InvalidOperationException(Resources.str_ClientNotConnected);
        }

        public bool Connect(string hostname)
        {
            IPAddress addr = UDPTransmitter.GetHostIP(hostname);
            if (addr != IPAddress.None)
                return Connect(new IPEndPoint(addr, 14777));
            else
                throw new ArgumentException(Resources.str_InvalidHostname);
        }        
        /// <summary>
        /// Uses 65535-byte socket buffers and 3-second timeouts, then sends Connect as a handshake.
        /// A rejected handshake or any exception closes the socket and returns false. The method
        /// throws only if a connection already exists.
        /// </summary>
        public bool Connect(IPEndPoint ep)
        {
            if (client != null)
                throw new InvalidOperationException(Resources.str_ConnectionExists);
            this.ep = ep;
            try
            {
                client = new TcpClient();
                client.Client.SendBufferSize = 65535;
                client.Client.ReceiveBufferSize = 65535;
                client.ReceiveTimeout = 3000;
                client.SendTimeout = 3000;
                client.Connect(ep);
                if (SendCommand(BTServerCommand.Connect) == BTServerCommandStatus.OK)
                    return true;
                Close();
                return false;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }
        /// <summary>
        /// Stops polling and closes any open device before Disconnect, so the server is told in
        /// order before the socket goes away.
        /// </summary>
        public void Close()
        {
            if (client != null)
            {
                CloseDevice();
                SendCommand(BTServerCommand.Disconnect);
                client.Close();
                client = null;
            }
        }

        public byte GetServerVersion()
        {
            CheckClient();
            if (serverVersion == 0)
            {
                SendCommand(BTServerCommand.GetServerVersion, false);
                serverVersion = ReadByte();
            }
            return serverVersion;
        }
        public BTServerCommandStatus AreYouHere()
        {
            return SendCommand(BTServerCommand.AreYouHere);
        }
        /// <summary>
        /// After an OK, the server sends a device count byte, which the client acknowledges. Then
        /// come count fixed-size BTS_DeviceInfo records; for count 3 and record size s, 3*s bytes
        /// are read and record i starts at s*i. The timeout is raised to 12 s because the server
        /// scans first, and the old value is restored in finally. Errors are swallowed, so what was
        /// parsed before a failure is returned.
        /// </summary>
        public List<ECGDeviceDescriptor> DiscoverDevices()
        {
            List<ECGDeviceDescriptor> devices = new List<ECGDeviceDescriptor>();
            if (IsOpened)
                throw new InvalidOperationException(Resources.str_DeviceIsActive);
            if (SendCommand(BTServerCommand.DiscoverDevices) == BTServerCommandStatus.OK)
            {
                int readTimeout = client.Client.ReceiveTimeout;
                client.Client.ReceiveTimeout = 12000;
                try
                {
                    byte count = ReadByte();
                    SendCommandStatus(BTServerCommandStatus.OK);
                    if (count > 0)
                    {
                        int s = Marshal.SizeOf(typeof(BTS_DeviceInfo));
                        byte[] buffer = new byte[s * count];
                        Read(buffer);
                        for (int i = 0; i < count; i++)
                        {
                            BTS_DeviceInfo di = NSUtils.BufferToObject<BTS_DeviceInfo>(buffer, s * i);
                            string serial = PolySpectrum8EX.ExtractSerial(di.Name);
                            // Records whose name yields no serial are skipped.
                            if (serial != "")
                                devices.Add(ECGDeviceDescriptor.CreateBTClientDeviceDescriptor<PolySpectrum8EX>(serial, di.Address, ep.ToString()));
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    client.Client.ReceiveTimeout = readTimeout;
                }
            }
            return devices;
        }
        /// <summary>
        /// Sends the address as 8 bytes in machine byte order and stores it only on an OK reply. If
        /// the OpenDevice command itself is refused, the method returns without opening or
        /// throwing.
        /// </summary>
        public void OpenDevice(long deviceAddress)
        {
            CheckClient();
            if (SendCommand(BTServerCommand.OpenDevice) == BTServerCommandStatus.OK)
            {
                Write(BitConverter.GetBytes(deviceAddress));
                if (ReceiveCommandStatus() == BTServerCommandStatus.OK)
                    this.deviceAddress = deviceAddress;
                else
                    throw new Exception(Resources.str_BTDeviceConnectionError);
            }
        }
        public void CloseDevice()
        {
            CheckClient();
            // Stops the polling thread first, so no ReadData exchange is under way when
            // CloseDevice is sent.
            StopAsyncReading();
            if (IsOpened)
            {
                SendCommand(BTServerCommand.CloseDevice);
                deviceAddress = 0;
            }
        }
        /// <summary>
        /// The caller must leave at least 65535 bytes free. For example, a 70000-byte buffer at
        /// offset 5000 leaves 65000 and throws. The exchange is ReadBuffer (no status byte), a
        /// 4-byte count, an OK acknowledgement, then count bytes. It returns 0 when the device had
        /// nothing buffered.
        /// </summary>
        public int ReadData(byte[] buffer, int offset = 0)
        {
            CheckClient();
            if (buffer.Length - offset < 65535)
                throw new InvalidOperationException("Buffer too small.");
            if (!IsOpened)
                throw new InvalidOperationException(Resources.str_DeviceIsNotActive);
            lock (RWLatch)
            {
                SendCommand(BTServerCommand.ReadBuffer, false);
                byte[] rbytes = new byte[4];
                Read(rbytes);
                int rcount = BitConverter.ToInt32(rbytes, 0);
                // A count larger than the remaining space is treated as a broken stream.
                if (rcount > buffer.Length - offset)
                    throw new SocketException();
                SendCommandStatus(BTServerCommandStatus.OK);
                if (rcount > 0)
                    Read(buffer, offset, rcount);
                return rcount;
            }
        }
        
        public bool WriteData(byte[] buffer)
        {
            return WriteData(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Characters outside ASCII are encoded as '?'. An empty string sends nothing.
        /// </summary>
        public void WriteString(string s)
        {
            byte[] data = Encoding.ASCII.GetBytes(s);
            if (data.Length != 0)
                WriteData(data, 0, data.Length);
        }

        /// <summary>
        /// The exchange is WriteBuffer, then a 4-byte length, then the payload, and each step must
        /// be answered OK. Any non-OK status returns false. Socket errors in the length or payload
        /// writes are not caught here.
        /// </summary>
        public bool WriteData(byte[] buffer, int offset, int count)
        {
            CheckClient();
            if (!IsOpened)
                throw new InvalidOperationException(Resources.str_DeviceIsNotActive);
            lock (RWLatch)
            {
                if (SendCommand(BTServerCommand.WriteBuffer) == BTServerCommandStatus.OK)
                {
                    Write(BitConverter.GetBytes(count));
                    if (ReceiveCommandStatus() == BTServerCommandStatus.OK)
                    {
                        Write(buffer, offset, count);
                        return ReceiveCommandStatus() == BTServerCommandStatus.OK;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Call this on a thread that pumps messages, since events are delivered to it through the
        /// control created here. A second call while polling does nothing.
        /// </summary>
        public void StartAsyncReading()
        {
            if (!asyncReadingInProcess)
            {
                asyncReadingInProcess = true;
                control = new System.Windows.Forms.Control();
                control.CreateControl();
                thread = new System.Threading.Thread(ThreadProc);
                thread.Priority = ThreadPriority.Highest;
                thread.Start();
            }
        }
        /// <summary>
        /// Join waits for the current loop pass to finish. That can take up to a full receive
        /// timeout plus 50 ms. Calling this from the polling thread itself, such as a direct-mode
        /// DeviceData handler, would wait on itself.
        /// </summary>
        public void StopAsyncReading()
        {
            if (asyncReadingInProcess)
            {
                asyncReadingInProcess = false;
                if (thread != null)
                {
                    thread.Join();
                    thread = null;
                }
                control.Dispose();
                control = null;
            }
        }

        void OnDeviceData(byte[] buffer)
        {
            if (DeviceData != null)
                DeviceData(this, buffer);
        }
        /// <summary>
        /// Polls about every 50 ms, also after errors, which are swallowed. Each result is copied
        /// into an array of exact length because the 65535-byte buffer is reused on the next pass.
        /// </summary>
        void ThreadProc()
        {
            byte[] buffer = new byte[65535];
            while (asyncReadingInProcess)
            {
                try
                {
                    int ret = ReadData(buffer);
                    if (ret > 0)
                    {
                        byte[] data = new byte[ret];
                        System.Buffer.BlockCopy(buffer, 0, data, 0, ret);
                        if (directDataTransmition)
                            OnDeviceData(data);
                        else
                            control.BeginInvoke(new Action<byte[]>(OnDeviceData), data);
                    }
                    System.Threading.Thread.Sleep(50);
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
        public bool IsOpened
        {
            get { return deviceAddress != 0; }
        }

        
        public bool AsyncReadingInProcess
        {
            get { return asyncReadingInProcess; }
        }

        
        /// <summary>
        /// Can change only while disconnected. When true, DeviceData runs on the polling thread
        /// instead of the thread that started reading.
        /// </summary>
        public bool DirectDataTransmition
        {
            get { return directDataTransmition; }
            set
            {
                if (client != null)
                    throw new InvalidOperationException(Resources.str_ClientIsConnected);
                directDataTransmition = value;
            }
        }

        public event BTDeviceDataHandler DeviceData;

        #region IDisposable Members

        /// <summary>
        /// Disposing closes the device and the connection the same way Close does.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }

        #endregion
    }
}

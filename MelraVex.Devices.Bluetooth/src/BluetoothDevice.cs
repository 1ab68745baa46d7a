/*
 * Wraps a classic Bluetooth connection made with the InTheHand library. Static helpers pick or
 * discover devices, and an instance pairs with one, connects to a service and exposes the
 * resulting network stream for reads and writes. A device can instead be opened in HID mode, which
 * only enables the HID service and blocks the stream operations. Incoming data can be polled by an
 * AsyncDataReader thread, which hands copies of each chunk back so DeviceData is raised either on
 * that thread or on the thread that started reading. Open must come first, and Close or Dispose
 * stops reading before releasing the stream.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using InTheHand.Windows.Forms;
using MelraVex.Devices.Bluetooth.Properties;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MelraVex.Devices.Bluetooth
{
    public delegate void BluetoothDataHandler(object sender, byte[] buffer);

    public class BluetoothDevice : IDisposable
    {
        public static BluetoothDeviceInfo SelectDevice()
        {
            using (var dialog = new SelectBluetoothDeviceDialog())
                return (dialog.ShowDialog() == DialogResult.OK) ? dialog.SelectedDevice : null;
        }
        /// <summary>
        /// Runs one inquiry, then re-reads up to ten times, one second apart, any device whose name
        /// still splits into six colon-separated parts, such as "00:11:22:33:44:55". The loop stops
        /// early once a pass finds none. Name filters match case-insensitively as substrings, so
        /// "abc" keeps "MyABC-1", and a device is added only once even if several filters match. A
        /// null or empty filter list keeps every device.
        /// </summary>
        public static List<BluetoothDeviceInfo> DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly, params string[] nameFilter)
        {
            var result = new List<BluetoothDeviceInfo>();
            var client = new BluetoothClient();
            var devices = client.DiscoverDevices(maxDevices, authenticated, remembered, unknown, discoverableOnly);
            for (int i = 0; i < 10; i++)
            {
                bool refresh_flag = false;
                foreach (var device in devices)
                    if (device.DeviceName.Split(':').Length == 6)
                    {
                        device.Refresh();
                        refresh_flag = true;
                    }
                if (refresh_flag)
                    System.Threading.Thread.Sleep(1000);
                else
                    break;
            }

            foreach (var dev in devices)
                if (nameFilter == null || nameFilter.Length == 0)
                    result.Add(dev);
                else
                    for (int i = 0; i < nameFilter.Length; i++)
                        if (dev.DeviceName.ToUpper().Contains(nameFilter[i].ToUpper()))
                        {
                            result.Add(dev);
                            break;
                        }

            return result;
        }
        private BluetoothDeviceInfo deviceInfo;
        /// <summary>
        /// These fields are volatile because the reader thread reads client and stream while the
        /// owning thread may set or clear them.
        /// </summary>
        internal volatile BluetoothClient client;
        internal volatile System.Net.Sockets.NetworkStream stream;
        private AsyncDataReader reader;
        /// <summary>
        /// A single lock covers both reads and writes, so stream calls from the reader thread and
        /// from callers never overlap.
        /// </summary>
        private object RWLatch = new object();
        private Control control;
        DeviceDataHandler onDeviceDataHandler;

        /// <summary>
        /// Used both for the pairing request and by the authentication callback. An empty value
        /// skips pairing in Open.
        /// </summary>
        public string PinCode { get; set; } = "1234";
        /// <summary>
        /// Does nothing if a client is already connected. When a connect fails, the new client is
        /// disposed and cleared before the exception is rethrown, so IsOpened stays false and Open
        /// can be retried.
        /// </summary>
        public void Open(BluetoothDeviceInfo info, Guid service, bool authenticateDevice = true, bool removeDeviceBeforeAuthentication = false)
        {
            CheckHIDMode();
            if (client == null)
            {
                deviceInfo = info;
                if (!BluetoothRadio.IsSupported) throw new Exception(Resources.str_NoBTRadio);
                if (authenticateDevice)
                {
                    if (removeDeviceBeforeAuthentication)
                        BluetoothSecurity.RemoveDevice(info.DeviceAddress);

                    // While this object is alive, Windows authentication prompts are answered by
                    // Win32AuthCallbackHandler with PinCode, so pairing and connecting both happen
                    // inside its scope.
                    using (new BluetoothWin32Authentication(Win32AuthCallbackHandler))
                    {
                        if (!string.IsNullOrEmpty(PinCode) && !BluetoothSecurity.PairRequest(info.DeviceAddress, PinCode))
                            throw new Exception(Resources.str_DeviceIsNotAutentificated);
                        info.Refresh();
                        client = new BluetoothClient();
                        try { client.Connect(info.DeviceAddress, service); }
                        catch { client.Dispose(); client = null; throw; }
                    }
                }
                else
                {
                    client = new BluetoothClient();
                    try { client.Connect(info.DeviceAddress, service); }
                    catch { client.Dispose(); client = null; throw; }

                }
                // Timeouts set before opening are kept in fields and applied to the new stream
                // here.
                stream = client.GetStream();
                stream.ReadTimeout = readTimeout;
                stream.WriteTimeout = writeTimeout;
            }
        }
        void Win32AuthCallbackHandler(Object sender, BluetoothWin32AuthenticationEventArgs e)
        {
            e.Pin = PinCode;
            e.Confirm = true;
        }

        public bool IsOpened => IsHIDMode | (client != null);

        /// <summary>
        /// Pairs with PinCode and turns on the HID service instead of opening a socket. Nothing is
        /// connected, and the public read, write and async-reading methods then throw through
        /// CheckHIDMode.
        /// </summary>
        public void OpenHID(BluetoothDeviceInfo info)
        {
            if (!IsHIDMode)
            {
                deviceInfo = info;
                if (!BluetoothSecurity.PairRequest(info.DeviceAddress, PinCode))
                    throw new Exception(Resources.str_DeviceIsNotAutentificated);
                info.Refresh();
                info.SetServiceState(BluetoothService.HumanInterfaceDevice, true);
                IsHIDMode = true;
            }
        }
        public bool IsHIDMode { get; private set; }

        public void Open(BluetoothDeviceInfo info) => Open(info, BluetoothService.RFCommProtocol);
        /// <summary>
        /// Builds device info from the raw address alone and connects over RFCOMM with the default
        /// authentication settings.
        /// </summary>
        public void Open(long address) => Open(new BluetoothDeviceInfo(new BluetoothAddress(address)), BluetoothService.RFCommProtocol);

       
        public void Open(InTheHand.Net.Sockets.BluetoothDeviceInfo info, System.Guid service) => Open(info, service, true, false);
        
        /// <summary>
        /// Async reading is stopped and its thread joined before the stream is disposed, so the
        /// reader never touches a disposed stream. HID mode is undone by switching the HID service
        /// off. A second call finds nothing left to release.
        /// </summary>
        public void Close()
        {
            if (client != null)
            {
                StopAsyncReading();
                if (stream != null)
                {
                    stream.Dispose();
                    stream = null;
                }
                client.Close();
                client.Dispose();
                client = null;
            }
            if (IsHIDMode)
            {
                deviceInfo.SetServiceState(BluetoothService.HumanInterfaceDevice, false);
                IsHIDMode = false;
            }
            deviceInfo = null;
        }


        private void CheckHIDMode()
        {
            if (IsHIDMode)
                throw new System.InvalidOperationException(Resources.str_DeviceOpenedAsHID);
        }
        private void CheckClient()
        {
            if (!IsOpened)
                throw new System.InvalidOperationException(Resources.str_DeviceIsNotOpened);
        }
        private void CheckAsyncReading()
        {
            if (IsAsyncReading)
                throw new System.InvalidOperationException(Resources.str_AsyncReadingInProcess);
        }
        public int Read(byte[] buffer, int offset, int count)
        {
            CheckHIDMode();
            CheckClient();
            CheckAsyncReading();
            return ReadStream(buffer, offset, count);
        }
        internal int ReadStream(byte[] buffer, int offset, int count)
        {
            lock (RWLatch)
                return stream.Read(buffer, offset, count);
        }
        /// <summary>
        /// Returns false at end of stream, when ReadByte gives -1, and leaves b unchanged.
        /// Otherwise it stores the byte and returns true.
        /// </summary>
        public bool ReadByte(ref byte b)
        {
            CheckHIDMode();
            CheckClient();
            CheckAsyncReading();
            int _b;
            lock (RWLatch)
                _b = stream.ReadByte();
            if (_b >= 0)
                b = (byte)_b;
            return _b >= 0;
        }

        bool directDataTransmition;
        /// <summary>
        /// Chooses whether DeviceData is raised on the reader thread (true) or posted to the thread
        /// that called StartAsyncReading (false). It can only change while no reader exists.
        /// </summary>
        public bool DirectDataTransmition
        {
            get => directDataTransmition;
            set
            {
                if (reader == null)
                    directDataTransmition = value;
                else
                    throw new System.InvalidOperationException(Resources.str_AsyncReadingInProcess);
            }
        }
        /// <summary>
        /// Turns false when the reader thread stops itself after an error, even though reader is
        /// still set. StopAsyncReading is therefore needed before StartAsyncReading can start a new
        /// reader.
        /// </summary>
        public bool IsAsyncReading => reader?.inProcess == true;
        public void StartAsyncReading()
        {
            CheckHIDMode();
            CheckClient();
            if (reader == null)
            {
                if (!directDataTransmition)
                {
                    onDeviceDataHandler = new DeviceDataHandler(OnDeviceData);
                    // CreateControl gives the control a handle on the calling thread, so
                    // BeginInvoke in NewDataBuffer runs the handler on this thread.
                    control = new Control();
                    control.CreateControl();
                }
                reader = new AsyncDataReader(this);
                reader.Start();
            }
        }
        public void StopAsyncReading()
        {
            CheckHIDMode();
            CheckClient();
            if (reader != null)
            {
                reader.Stop();
                reader = null;
            }
            if (control != null)
            {
                control.Dispose();
                control = null;
                onDeviceDataHandler = null;
            }
        }

        /// <summary>
        /// For NetworkStream, -1 means no timeout. The value is kept here so it can be applied once
        /// the stream exists.
        /// </summary>
        private int readTimeout = -1;
        public int ReadTimeout
        {
            get => readTimeout;
            set
            {
                if (readTimeout != value)
                {
                    readTimeout = value;
                    if (stream != null)
                        stream.ReadTimeout = value;
                }
            }
        }
        private int writeTimeout = -1;
        public int WriteTimeout
        {
            get => writeTimeout;
            set
            {
                if (writeTimeout != value)
                {
                    writeTimeout = value;
                    if (stream != null)
                        stream.WriteTimeout = value;
                }
            }
        }
        public void Write(byte[] buffer, int offset, int count)
        {
            CheckHIDMode();
            CheckClient();
            lock (RWLatch)
                stream.Write(buffer, offset, count);
        }
        public void WriteByte(byte b)
        {
            CheckHIDMode();
            CheckClient();
            lock (RWLatch)
                stream.WriteByte(b);
        }
        /// <summary>
        /// Encodes as ASCII, so characters outside that range are sent as '?'. An empty string
        /// writes nothing.
        /// </summary>
        public void WriteString(string s)
        {
            byte[] buf = Encoding.ASCII.GetBytes(s);
            if (buf.Length > 0)
                Write(buf, 0, buf.Length);
        }


        public event BluetoothDataHandler DeviceData;
        void OnDeviceData(byte[] buffer)
            => DeviceData?.Invoke(this, buffer);
        /// <summary>
        /// Called from the reader thread. The data is copied because the reader reuses its buffer
        /// for the next read, and a zero count raises no event.
        /// </summary>
        internal void NewDataBuffer(byte[] buffer, int count)
        {
            if (count == 0) return;
            byte[] copy = new byte[count];
            if (copy != null)
                Buffer.BlockCopy(buffer, 0, copy, 0, count);
            if (directDataTransmition)
                OnDeviceData(copy);
            else
                control.BeginInvoke(onDeviceDataHandler, copy);
        }
        public void Dispose()
        {
            Close();
        }
    }
    delegate void DeviceDataHandler(byte[] buffer);
    /// <summary>
    /// Polls the device's client on its own thread and passes each chunk it reads to
    /// BluetoothDevice.NewDataBuffer until Stop clears inProcess.
    /// </summary>
    class AsyncDataReader
    {
        BluetoothDevice device;
        internal Thread thread;
        internal volatile bool inProcess;
        byte[] buffer;
        internal AsyncDataReader(BluetoothDevice device)
        {
            this.device = device;
        }
        internal void Start()
        {
            // Starts at 0xFFF bytes and grows in ThreadProc whenever more bytes are waiting than
            // fit.
            buffer = new byte[0xFFF];
            thread = new Thread(ThreadProc) { Priority = ThreadPriority.Highest };
            inProcess = true;
            thread.Start();
        }
        /// <summary>
        /// Clearing the flag lets the loop finish its current pass. Join then waits for the thread
        /// to exit, including its sleep of up to 10 ms.
        /// </summary>
        internal void Stop()
        {
            inProcess = false;
            if (thread != null)
            {
                thread.Join();
                thread = null;
                buffer = null;
            }
        }
        private void ThreadProc()
        {
            try
            {
                while (inProcess)
                {
                    // Reads exactly the number of bytes reported as waiting, so the read has data
                    // ready. When nothing is waiting, the loop only sleeps 10 ms and polls again.
                    int available = device.client.Available;
                    if (available > 0)
                    {
                        if (buffer.Length < available)
                            Array.Resize(ref buffer, available);
                        int count = device.ReadStream(buffer, 0, available);
                        if (count > 0)
                            device.NewDataBuffer(buffer, count);
                    }
                    Thread.Sleep(10);
                }
            }
            // A read error (or a throwing handler) ends the reading: IsAsyncReading turns false, so
            // the caller sees it and direct Read calls report the stream's error.
            catch (Exception) { inProcess = false; };
        }
    }
}

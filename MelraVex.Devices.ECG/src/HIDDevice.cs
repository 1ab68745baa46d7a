/*
 * Finds HID devices by vendor and product ID, optionally matching a serial number, then reads
 * input reports on a background thread and raises DeviceData with each one. Open decides how
 * reports are delivered. By default it captures the opening thread's dispatcher and queues each
 * report there. If DirectDataTransmition is set before Open, the reader thread calls handlers
 * itself. Close clears the reading flag, closes the stream and waits up to one second for the
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using HidSharp;

namespace MelraVex.Devices
{
    /// <summary>
    /// Обработчик входного отчёта HID-устройства.
    /// </summary>
    public delegate void HIDDeviceDataHandler(object sender, byte[] buffer);

    /// <summary>
    /// Найденное HID-устройство.
    /// </summary>
    public class HIDDeviceInfo
    {
        internal readonly HidDevice Device;

        internal HIDDeviceInfo(HidDevice device)
        {
            Device = device;
        }
    }

    /// <summary>
    /// USB HID-устройство (HidSharp): входные отчёты читаются в отдельном потоке и передаются
    /// событием DeviceData - прямо из потока чтения (DirectDataTransmition) или через диспетчер
    /// потока, открывшего устройство.
    /// </summary>
    public class HIDDevice
    {
        private HidStream stream;
        private Thread thread;
        private volatile bool reading;
        private Dispatcher dispatcher;

        public bool DirectDataTransmition { get; set; }

        public event HIDDeviceDataHandler DeviceData;

        /// <summary>
        /// HID-устройства с данными VID и PID (пустой serial - любой серийный номер).
        /// </summary>
        public static List<HIDDeviceInfo> EnumerateHIDDevices(int vid, int pid, string serial)
        {
            List<HIDDeviceInfo> list = new List<HIDDeviceInfo>();
            foreach (HidDevice d in DeviceList.Local.GetHidDevices(vid, pid))
            {
                string sn;
                // A serial that cannot be read counts as empty, so that device matches only when
                // no serial filter is given.
                try { sn = d.GetSerialNumber(); }
                catch (Exception) { sn = ""; }
                if (string.IsNullOrEmpty(serial) || sn == serial)
                    list.Add(new HIDDeviceInfo(d));
            }
            return list;
        }

        public void Open(HIDDeviceInfo info)
        {
            stream = info.Device.Open();
            stream.ReadTimeout = Timeout.Infinite;
            // The property is read only here, so changing DirectDataTransmition after Open has no
            // effect until the next Open.
            dispatcher = DirectDataTransmition ? null : Dispatcher.CurrentDispatcher;
            reading = true;
            // The read buffer is sized to the device's largest input report, with a minimum of 1
            // byte.
            int length = Math.Max(1, info.Device.GetMaxInputReportLength());
            thread = new Thread(() => ReadProc(length)) { IsBackground = true, Priority = ThreadPriority.Highest };
            thread.Start();
        }

        private void ReadProc(int length)
        {
            byte[] buffer = new byte[length];
            while (reading)
            {
                int n;
                try { n = stream.Read(buffer, 0, buffer.Length); }
                catch (Exception) { break; }
                if (n <= 0) continue;
                // Each report gets its own array because the shared buffer is overwritten by the
                // next Read while a queued handler may still be pending.
                byte[] data = new byte[n];
                Buffer.BlockCopy(buffer, 0, data, 0, n);
                if (dispatcher == null) OnDeviceData(data);
                else dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnDeviceData(data)));
            }
        }

        private void OnDeviceData(byte[] data)
        {
            // Copying to a local keeps an unsubscribe between the null check and the call from
            // causing a null invocation.
            HIDDeviceDataHandler handler = DeviceData;
            if (handler != null) handler(this, data);
        }

        public void Close()
        {
            reading = false;
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            // Join is skipped when Close runs on the reader thread itself, as a direct-mode
            // handler would, since that thread cannot wait on itself.
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(1000);
            thread = null;
            dispatcher = null;
        }
    }
}

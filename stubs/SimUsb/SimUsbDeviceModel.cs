// Stand-in (stubs/SimUsb): the simulated USB device itself - descriptors as raw bytes, a vendor
// request handler, bulk/interrupt queues, an isochronous packet source, frame counter, speed and
// lock state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using MelraVex.Hardware.Usb;
using MelraVex.Hardware.Usb.Internal;

namespace SimUsb
{
    /// <summary>
    /// Handles a vendor request to the device (endpoint 0). For IN requests data is a zeroed
    /// buffer of wLength bytes, for OUT requests the data sent. Returns the reply (IN: at most
    /// wLength bytes are used; OUT: any non-null array), or null to stall the request.
    /// </summary>
    public delegate byte[] SimVendorRequestHandler(bool isIn, byte bRequest, ushort wValue, ushort wIndex, byte[] data);

    /// <summary>One isochronous IN packet: data, the length reported and the USBD status.</summary>
    public class SimIsoPacket
    {
        public byte[] Data;
        public int Length;
        public USBD_STATUS Status;

        public SimIsoPacket(byte[] data, USBD_STATUS status = USBD_STATUS.USBD_STATUS_SUCCESS)
        {
            Data = data ?? new byte[0];
            Length = Data.Length;
            Status = status;
        }
    }

    /// <summary>
    /// A simulated USB device. State (configuration, alternate settings, lock, queues) belongs to
    /// the device and outlives the device objects opened on it.
    /// </summary>
    public class SimUsbDeviceModel
    {
        /// <summary>18 bytes, as GET_DESCRIPTOR(DEVICE) returns them.</summary>
        public byte[] DeviceDescriptor;
        /// <summary>Full configuration descriptors (wTotalLength bytes each), by index.</summary>
        public readonly List<byte[]> ConfigurationDescriptors = new List<byte[]>();
        /// <summary>Raw string descriptors by (index, language id); index 0 is the language list.</summary>
        public readonly Dictionary<(byte, ushort), byte[]> StringDescriptors = new Dictionary<(byte, ushort), byte[]>();

        /// <summary>Vendor requests; null stalls every request.</summary>
        public SimVendorRequestHandler VendorRequestHandler;
        /// <summary>
        /// Bulk/interrupt OUT transfers (endpoint address, data); when null they are queued and
        /// read with <see cref="DequeueOut"/>.
        /// </summary>
        public Action<byte, byte[]> OutHandler;
        /// <summary>
        /// Isochronous IN packets (endpoint address, packet number since the stream start); null
        /// means the packet has not arrived yet.
        /// </summary>
        public Func<byte, long, SimIsoPacket> IsoInSource;
        /// <summary>Current USB frame number; devices on one bus share the counter.</summary>
        public Func<uint> FrameCounter;
        public UsbSpeed Speed = UsbSpeed.High;

        public volatile bool IsConnected = true;
        internal object LockOwner;
        internal byte ConfigurationValue;
        internal readonly Dictionary<byte, byte> AlternateSettings = new Dictionary<byte, byte>();
        private readonly Dictionary<byte, SimPipe> pipes = new Dictionary<byte, SimPipe>();

        public SimUsbDeviceModel(byte[] deviceDescriptor, params byte[][] configurationDescriptors)
        {
            DeviceDescriptor = deviceDescriptor;
            ConfigurationDescriptors.AddRange(configurationDescriptors);
            // Configured by the host at enumeration, as with the Windows drivers.
            if (configurationDescriptors.Length > 0) ConfigurationValue = configurationDescriptors[0][5];
            var clock = Stopwatch.StartNew();
            FrameCounter = () => (uint)clock.ElapsedMilliseconds;
        }

        /// <summary>Whether a device object holds the device lock.</summary>
        public bool IsLocked
        {
            get { return LockOwner != null; }
        }

        /// <summary>
        /// Sets string descriptor 'index' to text (UTF-16LE) and adds the language to string
        /// descriptor 0.
        /// </summary>
        public void SetString(byte index, string text, UsbLanguageId languageId = UsbLanguageId.EnglishUnitedStates)
        {
            byte[] body = Encoding.Unicode.GetBytes(text);
            var raw = new byte[2 + body.Length];
            raw[0] = (byte)raw.Length;
            raw[1] = (byte)UsbStandardDescriptorType.STRING;
            body.CopyTo(raw, 2);
            StringDescriptors[(index, (ushort)languageId)] = raw;

            byte[] langs;
            if (!StringDescriptors.TryGetValue((0, 0), out langs)) langs = new byte[] { 2, (byte)UsbStandardDescriptorType.STRING };
            for (int i = 2; i + 1 < langs.Length; i += 2)
                if ((langs[i] | langs[i + 1] << 8) == (ushort)languageId) return;
            Array.Resize(ref langs, langs.Length + 2);
            langs[0] = (byte)langs.Length;
            langs[langs.Length - 2] = (byte)languageId;
            langs[langs.Length - 1] = (byte)((ushort)languageId >> 8);
            StringDescriptors[(0, 0)] = langs;
        }

        /// <summary>Queues a bulk/interrupt IN transfer for the host.</summary>
        public void EnqueueIn(byte endpointAddress, byte[] data)
        {
            Pipe(endpointAddress).Enqueue(data);
        }

        /// <summary>Takes the next OUT transfer written by the host (null after timeoutMs).</summary>
        public byte[] DequeueOut(byte endpointAddress, int timeoutMs = 0)
        {
            return Pipe(endpointAddress).TryDequeue(timeoutMs);
        }

        internal SimPipe Pipe(byte endpointAddress)
        {
            lock (pipes)
            {
                SimPipe pipe;
                if (!pipes.TryGetValue(endpointAddress, out pipe)) pipes.Add(endpointAddress, pipe = new SimPipe());
                return pipe;
            }
        }
    }

    /// <summary>Transfers waiting on one endpoint.</summary>
    internal class SimPipe
    {
        private readonly Queue<byte[]> queue = new Queue<byte[]>();
        private int abortCount;

        public void Enqueue(byte[] data)
        {
            lock (this)
            {
                queue.Enqueue(data);
                Monitor.PulseAll(this);
            }
        }

        /// <summary>
        /// Waits up to timeoutMs (0: no wait, negative: forever) for a transfer; null on timeout.
        /// Throws ERROR_OPERATION_ABORTED when the pipe is aborted meanwhile.
        /// </summary>
        public byte[] TryDequeue(int timeoutMs)
        {
            lock (this)
            {
                int aborts = abortCount;
                var clock = Stopwatch.StartNew();
                while (queue.Count == 0)
                {
                    int left = timeoutMs < 0 ? Timeout.Infinite : timeoutMs - (int)clock.ElapsedMilliseconds;
                    if (timeoutMs >= 0 && left <= 0) return null;
                    Monitor.Wait(this, left);
                    if (aborts != abortCount) throw new UsbWin32ErrorNsException((int)MelraVex.Hardware.WinAPI.WinCommon.WinErrors.ERROR_OPERATION_ABORTED);
                }
                return queue.Dequeue();
            }
        }

        public void Abort()
        {
            lock (this)
            {
                abortCount++;
                Monitor.PulseAll(this);
            }
        }
    }
}

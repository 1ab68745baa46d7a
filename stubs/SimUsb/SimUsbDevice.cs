// Stand-in (stubs/SimUsb): the driver side of a simulated device - the operations MelraVex.Hardware.Usb's
// BaseUsbDevice2 asks of a driver, carried out on a SimUsbDeviceModel.
using System;
using System.Runtime.InteropServices;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;
using MelraVex.Hardware.Usb.Internal;

namespace SimUsb
{
    /// <summary>
    /// Runs the driver operations of BaseUsbDevice2 against a SimUsbDeviceModel in place of
    /// hardware. Every method ending in Throw first fails with device-not-connected when the model
    /// is disconnected. Descriptors are read from the model, and the configuration and alternate
    /// settings are kept in it. OUT transfers go to the model's OutHandler or else queue on a pipe.
    /// Bulk and interrupt IN reads dequeue from the pipe of their endpoint, and isochronous reads
    /// draw packets from IsoInSource. Errors appear as Win32 codes, with a stall reported as
    /// general failure.
    /// </summary>
    internal class SimUsbDevice : BaseUsbDevice2<SimUsbDevice>
    {
        private const int ERROR_GEN_FAILURE = 31;      // stall
        private const int ERROR_SEM_TIMEOUT = 121;
        private const int ERROR_DEVICE_NOT_CONNECTED = 1167;

        internal readonly SimUsbDeviceModel model;
        private int timeOut = 1000;

        public SimUsbDevice(SimUsbDriver driver, SimUsbDeviceModel model)
            : base(driver, parseDeviceDescriptor(model))
        {
            this.model = model;
        }

        private static UsbDeviceDescriptor parseDeviceDescriptor(SimUsbDeviceModel model)
        {
            byte[] raw = model.DeviceDescriptor;
            if (raw == null || raw.Length != UsbDeviceDescriptor.Marshal_SizeOf)
                throw new IncorrectNsException(new DeviceErrorDescriptor("SimUsb GET_DESCRIPTOR (DEVICE) incorrect result"));
            var descriptor = new UsbDeviceDescriptor();
            GCHandle h = GCHandle.Alloc(raw, GCHandleType.Pinned);
            try { Marshal.PtrToStructure(h.AddrOfPinnedObject(), descriptor); }
            finally { h.Free(); }
            return descriptor;
        }

        private void check()
        {
            if (!model.IsConnected) throw new UsbWin32ErrorNsException(ERROR_DEVICE_NOT_CONNECTED);
        }

        private static Exception stall()
        {
            return new UsbWin32ErrorNsException(ERROR_GEN_FAILURE);
        }

        /// <summary>Like GET_DESCRIPTOR: copies at most the buffer; a shorter reply is an error.</summary>
        private static void copyExact(byte[] raw, byte[] buffer, int count, string what)
        {
            if (raw == null) throw stall();
            int n = Math.Min(raw.Length, count);
            Array.Copy(raw, buffer, n);
            if (n != count) throw new IncorrectNsException(new DeviceErrorDescriptor("SimUsb GET_DESCRIPTOR (" + what + ") incorrect result"));
        }

        /// <summary>
        /// The timeout is read only by bulk and interrupt IN reads; control requests and OUT writes
        /// here complete at once and never time out.
        /// </summary>
        protected override int requestTimeOut
        {
            get { return timeOut; }
            set { timeOut = value; }
        }

        protected override UsbDeviceDescriptor getDeviceDescriptorThrow()
        {
            check();
            return parseDeviceDescriptor(model);
        }

        protected override void getConfigurationDescriptorThrow(byte descriptorIndex, byte[] buffer)
        {
            check();
            copyExact(descriptorIndex < model.ConfigurationDescriptors.Count ? model.ConfigurationDescriptors[descriptorIndex] : null, buffer, buffer.Length, "CONFIGURATION");
        }

        protected override void getStringDescriptorThrow(byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count)
        {
            check();
            byte[] raw;
            model.StringDescriptors.TryGetValue((descriptorIndex, descriptorIndex == 0 ? (ushort)0 : (ushort)languageId), out raw);
            copyExact(raw, buffer, count, "STRING");
        }

        protected override uint getFrameNumberThrow()
        {
            check();
            return model.FrameCounter();
        }

        protected override UsbSpeed getUsbSpeedThrow()
        {
            check();
            return model.Speed;
        }

        private byte[] vendorRequest(bool isIn, byte bRequest, ushort wValue, ushort wIndex, byte[] data)
        {
            check();
            var handler = model.VendorRequestHandler;
            byte[] reply = handler == null ? null : handler(isIn, bRequest, wValue, wIndex, data);
            if (reply == null) throw stall();
            return reply;
        }

        protected override void vendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            byte[] reply = vendorRequest(true, bRequest, wValue, wIndex, new byte[buffer.Count]);
            nBytes = Math.Min(reply.Length, buffer.Count);
            if (nBytes > 0) Array.Copy(reply, 0, buffer.Array, buffer.Offset, nBytes);
        }

        protected override void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            var data = new byte[buffer.Count];
            if (data.Length > 0) Array.Copy(buffer.Array, buffer.Offset, data, 0, data.Length);
            vendorRequest(false, bRequest, wValue, wIndex, data);
            nBytes = data.Length;
        }

        protected override void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex)
        {
            vendorRequest(false, bRequest, wValue, wIndex, new byte[0]);
        }

        /// <summary>A driver with the Locking restriction does not lock (always succeeds).</summary>
        protected override bool deviceLockThrow()
        {
            check();
            if ((Driver.DriverRestrictions & UsbDriverRestrictions.Locking) != 0) return true;
            lock (model)
            {
                if (model.LockOwner != null && model.LockOwner != this) return false;
                model.LockOwner = this;
                return true;
            }
        }

        protected override bool deviceUnlock()
        {
            if ((Driver.DriverRestrictions & UsbDriverRestrictions.Locking) != 0) return true;
            lock (model)
            {
                if (model.LockOwner != this) return false;
                model.LockOwner = null;
                return true;
            }
        }

        /// <summary>Closing the device releases its lock, as closing a driver handle does.</summary>
        protected override void dispose()
        {
            lock (model)
                if (model.LockOwner == this) model.LockOwner = null;
            base.dispose();
        }

        protected override byte getConfigurationThrow()
        {
            check();
            return model.ConfigurationValue;
        }

        protected override void setConfigurationThrow(byte bConfigurationValue)
        {
            check();
            if (bConfigurationValue != 0 && !configsList.Exists(c => c.usbConfigurationDescriptor.bConfigurationValue == bConfigurationValue))
                throw stall();
            lock (model)
            {
                model.ConfigurationValue = bConfigurationValue;
                model.AlternateSettings.Clear();
            }
        }

        protected override BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode)
        {
            return new SimConfiguration(this, index, usbConfigurationDescriptorNode);
        }

        private class SimConfiguration : BaseUsbConfiguration
        {
            public SimConfiguration(SimUsbDevice device, int index, UsbConfigurationDescriptorNode node) : base(device, index, node) { }

            protected override BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] nodes)
            {
                return new SimInterface(ownerDevice, parent, index, nodes);
            }
        }

        private class SimInterface : BaseUsbInterface
        {
            public SimInterface(SimUsbDevice device, IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] nodes) : base(device, parent, index, nodes) { }

            protected override BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode node)
            {
                return new SimAlternateSetting(ownerDevice, parent, index, node);
            }

            protected override void setAlternateSettingThrow(byte bAlternateSetting)
            {
                ownerDevice.check();
                lock (ownerDevice.model) ownerDevice.model.AlternateSettings[bInterfaceNumber] = bAlternateSetting;
            }

            protected override byte getAlternateSettingThrow()
            {
                ownerDevice.check();
                byte value;
                lock (ownerDevice.model) ownerDevice.model.AlternateSettings.TryGetValue(bInterfaceNumber, out value);
                return value;
            }
        }

        private class SimAlternateSetting : BaseUsbAlternateSetting
        {
            public SimAlternateSetting(SimUsbDevice device, IUsbInterface parent, int index, UsbInterfaceDescriptorNode node) : base(device, parent, index, node) { }

            protected override IUsbEndpointBulkOut createBulkOutEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new BulkOut(d, p, i, e); }
            protected override IUsbEndpointBulkIn createBulkInEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new BulkIn(d, p, i, e); }
            protected override IUsbEndpointInterruptOut createInterruptOutEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new InterruptOut(d, p, i, e); }
            protected override IUsbEndpointInterruptIn createInterruptInEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new InterruptIn(d, p, i, e); }
            protected override BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new IsoOut(d, p, i, e); }
            protected override BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) { return new IsoIn(d, p, i, e); }

            private SimPipe pipe(int epIndex)
            {
                return ownerDevice.model.Pipe(usbAltSetEndpoints[epIndex].usbEndpointDescriptor.bEndpointAddress);
            }

            protected override void resetPipeThrow(int EpIndex)
            {
                // Only the connection is checked; unlike a USB pipe reset, which clears a halt and
                // the data toggle, nothing about the pipe changes here.
                ownerDevice.check();
            }

            protected override void abortPipeThrow(int EpIndex)
            {
                ownerDevice.check();
                pipe(EpIndex).Abort();
            }
        }

        private class BulkOrInterruptIn : BaseUsbBulkOrInterruptInEndpoint
        {
            public BulkOrInterruptIn(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }

            /// <summary>Waits RequestTimeOut ms (0: forever) for a queued transfer; a longer transfer is cut to the buffer.</summary>
            protected override int readDataThrow(ArraySegment<byte> data)
            {
                ownerDevice.check();
                byte[] transfer = ownerDevice.model.Pipe(usbEndpointDescriptor.bEndpointAddress).TryDequeue(ownerDevice.timeOut == 0 ? -1 : ownerDevice.timeOut);
                if (transfer == null) throw new UsbWin32ErrorNsException(ERROR_SEM_TIMEOUT);
                int n = Math.Min(transfer.Length, data.Count);
                Array.Copy(transfer, 0, data.Array, data.Offset, n);
                return n;
            }
        }

        private class BulkOrInterruptOut : BaseUsbBulkOrInterruptOutEndpoint
        {
            public BulkOrInterruptOut(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }

            protected override int writeDataThrow(ArraySegment<byte> data)
            {
                ownerDevice.check();
                var transfer = new byte[data.Count];
                Array.Copy(data.Array, data.Offset, transfer, 0, transfer.Length);
                var handler = ownerDevice.model.OutHandler;
                if (handler != null) handler(usbEndpointDescriptor.bEndpointAddress, transfer);
                else ownerDevice.model.Pipe(usbEndpointDescriptor.bEndpointAddress).Enqueue(transfer);
                return transfer.Length;
            }
        }

        private class BulkIn : BulkOrInterruptIn, IUsbEndpointBulkIn
        {
            public BulkIn(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }
        }

        private class InterruptIn : BulkOrInterruptIn, IUsbEndpointInterruptIn
        {
            public InterruptIn(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }
        }

        private class BulkOut : BulkOrInterruptOut, IUsbEndpointBulkOut
        {
            public BulkOut(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }
        }

        private class InterruptOut : BulkOrInterruptOut, IUsbEndpointInterruptOut
        {
            public InterruptOut(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }
        }

        /// <summary>
        /// Each read takes the next PacketsInInquiry packets from the model's IsoInSource, packet
        /// i at offset i * MaxPacketSize; while a packet has not arrived the read is empty.
        /// </summary>
        private class IsoIn : BaseUsbIsochronousInEndpoint
        {
            private int packetsInInquiry;
            private long nextPacket;
            private readonly System.Collections.Generic.List<SimIsoPacket> pending = new System.Collections.Generic.List<SimIsoPacket>();

            public IsoIn(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }

            protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
            {
                ownerDevice.check();
                this.packetsInInquiry = packetsInInquiry;
                nextPacket = 0;
                pending.Clear();
            }

            protected override void stopDataStream()
            {
                pending.Clear();
            }

            protected override void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty)
            {
                ownerDevice.check();
                var source = ownerDevice.model.IsoInSource;
                while (pending.Count < packetsInInquiry)
                {
                    SimIsoPacket packet = source == null ? null : source(usbEndpointDescriptor.bEndpointAddress, nextPacket);
                    if (packet == null)
                    {
                        isEmpty = true;
                        return;
                    }
                    pending.Add(packet);
                    nextPacket++;
                }
                int stride = usbEndpointDescriptor.MaxPacketSize;
                for (int i = 0; i < packetsInInquiry; i++)
                {
                    var packet = pending[i];
                    Buffer.BlockCopy(packet.Data, 0, dataBuffer, i * stride, Math.Min(packet.Data.Length, stride));
                    descriptionBuffer[i].Length = packet.Length;
                    descriptionBuffer[i].Status = packet.Status;
                }
                pending.Clear();
                isEmpty = false;
            }
        }

        /// <summary>Each write queues PacketsInInquiry * MaxPacketSize bytes on the endpoint.</summary>
        private class IsoOut : BaseUsbIsochronousOutEndpoint
        {
            private int bytesInInquiry;

            public IsoOut(SimUsbDevice d, BaseUsbAlternateSetting p, int i, UsbEndpointDescriptor e) : base(d, p, i, e) { }

            protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
            {
                ownerDevice.check();
                bytesInInquiry = packetsInInquiry * usbEndpointDescriptor.MaxPacketSize;
            }

            protected override void stopDataStream()
            {
            }

            protected override void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset)
            {
                ownerDevice.check();
                var data = new byte[bytesInInquiry];
                Buffer.BlockCopy(DataBuffer, DataBufferOffset, data, 0, data.Length);
                var handler = ownerDevice.model.OutHandler;
                if (handler != null) handler(usbEndpointDescriptor.bEndpointAddress, data);
                else ownerDevice.model.Pipe(usbEndpointDescriptor.bEndpointAddress).Enqueue(data);
            }
        }
    }
}

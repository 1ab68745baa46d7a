/*
 * Adapts the library's generic USB device model to the Windows WinUSB API for one device interface
 * that has already been opened. WinUsbDriver enumerates the device paths for an interface GUID,
 * opens each one, obtains a WinUSB interface handle and wraps the pair in a WinUsbDevice.
 * Configuration, interface, alternate-setting and endpoint objects are nested factory products,
 * and all of them reach the same interface handle that the device owns. Control, descriptor, bulk
 * and interrupt calls go synchronously through that handle. Isochronous IN runs a dedicated thread
 * that keeps a ring of asynchronous reads queued and hands finished chunks to the caller through a
 * pair of index queues. Configuration switching, speed queries and isochronous OUT throw instead
 * of acting.
 */
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.WinAPI;
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using WinApi = MelraVex.Hardware.WinAPI.WinKernelAPI;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// WinUSB-backed device that owns both the file handle and the WinUSB interface handle; the
    /// nested types borrow the interface handle and never close it.
    /// </summary>
    internal class WinUsbDevice:BaseUsbDevice2<WinUsbDevice>
    {

        /// <summary>
        /// File handle opened with overlapped I/O by WinUsbDriver; the interface handle was created
        /// from it, so it has to stay open for as long as the interface handle is used.
        /// </summary>
        protected readonly SafeFileHandle deviceHandle;
        /// <summary>
        /// Interface handle returned by WinUsb_Initialize; every WinUSB call in this file,
        /// including those from the nested endpoint classes, goes through it.
        /// </summary>
        protected readonly WinUsbIfcSafeHandle interfaceHandle;

        /// <summary>
        /// Private so that only WinUsbDriver builds devices. The device descriptor is read through
        /// the static helper from the interfaceHandle parameter, because the base constructor needs
        /// it before this constructor's body has assigned the field.
        /// </summary>
        private WinUsbDevice(UsbDriver driver, SafeFileHandle deviceHandle, WinUsbIfcSafeHandle interfaceHandle)
            :base(driver, getDeviceDescriptorThrowS(interfaceHandle))
        {
            if (deviceHandle == null) throw new ArgumentNullException();
            if (deviceHandle.IsInvalid) throw new ArgumentException();
            this.deviceHandle = deviceHandle;

            if (interfaceHandle == null) throw new ArgumentNullException();
            this.interfaceHandle = interfaceHandle;
        }

        /// <summary>
        /// The interface handle is closed before the file handle it was created from, and the base
        /// cleanup runs last.
        /// </summary>
        protected override void dispose()
        {
            interfaceHandle.Close();
            deviceHandle.Close();
            base.dispose();
        }



        /// <summary>
        /// Reads and writes the WinUSB PIPE_TRANSFER_TIMEOUT policy, in milliseconds, on pipe 0,
        /// the default control pipe; other pipes keep their own policy.
        /// </summary>
        protected override int requestTimeOut
        {
            get
            {
                // dataLen goes in as the output buffer size and comes back as the number of bytes
                // the driver wrote; any answer other than 4 bytes is rejected.
                UInt32 dataLen = sizeof(UInt32);
                UInt32 value;
                if (!WinUsbApi.WinUsb_GetPipePolicyTimeout(interfaceHandle, 0, WinUsbApi.PIPE_POLICY_TYPE.PIPE_TRANSFER_TIMEOUT, ref dataLen, out value))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                // A policy value that is not exactly four bytes cannot be read as a UInt32, so it
                // throws a plain Exception.
                if (dataLen != sizeof(UInt32))
                    throw new System.Exception();
                return (int)value;
            }
            set
            {
                // Negative timeouts are rejected because the value is sent to the driver as an
                // unsigned 32-bit number.
                if (value < 0)
                    throw new ArgumentException();
                // The timeout itself is carried in dataLen and passed by reference, with
                // sizeof(UInt32) as its length.
                UInt32 dataLen = (UInt32)value;
                if (!WinUsbApi.WinUsb_SetPipePolicyTimeout(interfaceHandle, 0, WinUsbApi.PIPE_POLICY_TYPE.PIPE_TRANSFER_TIMEOUT, sizeof(UInt32), ref dataLen))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            }
        }



        /// <summary>
        /// WinUSB needs no extra locking here, so both lock and unlock report success without doing
        /// anything.
        /// </summary>
        protected override bool deviceLockThrow()
        {
            return true;
        }
        protected override bool deviceUnlock()
        {
            return true;
        }


        /// <summary>
        /// Always throws; this matches the ConfigurationSelection flag that WinUsbDriver reports in
        /// DriverRestrictions.
        /// </summary>
        protected override void setConfigurationThrow(byte bConfigurationValue)
        {
            throw new OperationNotSupportedNsException(new DeviceErrorDescriptor("Всегда установлена первая конфигурация. Сменить конфигурацию невозможно."));
        }
        /// <summary>
        /// Reads no value from the device: it returns bConfigurationValue of the first entry in
        /// configsList, so that list must already be filled in.
        /// </summary>
        protected override byte getConfigurationThrow()
        {
            return configsList[0].usbConfigurationDescriptor.bConfigurationValue;
        }


        /// <summary>
        /// Reads configuration descriptor descriptorIndex into buffer. The buffer length is both
        /// the number of bytes requested and the exact count required back, and a shorter result
        /// throws IncorrectNsException.
        /// </summary>
        protected override void getConfigurationDescriptorThrow(byte descriptorIndex, byte[] buffer)
        {
            UInt32 nbytes;
            if (!WinUsbApi.WinUsb_GetDescriptor(interfaceHandle, UsbStandardDescriptorType.CONFIGURATION, descriptorIndex, 0, buffer, (uint)buffer.Length, out nbytes))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            if (nbytes != buffer.Length)
                throw new IncorrectNsException(new DeviceErrorDescriptor("WinUsb_GetDescriptor (CONFIGURATION) operation incorrect result"));
        }



        /// <summary>
        /// Static so that it can run inside the constructor's base call. It asks
        /// WinUsb_GetDescriptor for the DEVICE descriptor at index 0 and language 0, and requires
        /// exactly Marshal_SizeOf bytes.
        /// </summary>
        private static UsbDeviceDescriptor getDeviceDescriptorThrowS(WinUsbIfcSafeHandle interfaceHandle)
        {
            UsbDeviceDescriptor d = new UsbDeviceDescriptor();
            UInt32 nbytes;
            if (!WinUsbApi.WinUsb_GetDescriptor(interfaceHandle, UsbStandardDescriptorType.DEVICE, 0, 0, d, (uint)UsbDeviceDescriptor.Marshal_SizeOf, out nbytes))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            if (nbytes != UsbDeviceDescriptor.Marshal_SizeOf)
                throw new IncorrectNsException(new DeviceErrorDescriptor("WinUsb_GetDescriptor (DEVICE) operation incorrect result"));
            return d;
        }
        /// <summary>
        /// Reads the device descriptor with a hand-built standard GET_DESCRIPTOR control transfer
        /// instead of WinUsb_GetDescriptor; the size check is the same as in the static variant.
        /// </summary>
        protected override UsbDeviceDescriptor getDeviceDescriptorThrow()
        {
            UsbDeviceDescriptor d = new UsbDeviceDescriptor();
            UInt32 nbytes;
            WinUsbApi.WINUSB_SETUP_PACKET SetupPaket = new WinUsbApi.WINUSB_SETUP_PACKET();
            SetupPaket.RequestType = USB_SETUP_PAKET_REQ_TYPE.DeviceToHost;
            SetupPaket.Request = (byte)UsbStandardRequestCode.GET_DESCRIPTOR;
            // Under the USB standard, the high byte of wValue is the descriptor type (1, DEVICE)
            // and the low byte is the index (0).
            SetupPaket.Value = 0x0100;
            SetupPaket.Index = 0x00;
            SetupPaket.Length = (UInt16)(UsbDeviceDescriptor.Marshal_SizeOf);
            if (!WinUsbApi.WinUsb_ControlTransferOut(interfaceHandle, SetupPaket, d, (uint)UsbDeviceDescriptor.Marshal_SizeOf, out nbytes, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            if (nbytes != UsbDeviceDescriptor.Marshal_SizeOf)
                throw new IncorrectNsException(new DeviceErrorDescriptor("WinUsb_ControlTransferOut operation incorrect result"));
            return d;
        }



        /// <summary>
        /// Fetches string descriptor descriptorIndex in the given language into the first count
        /// bytes of buffer; any byte count other than count is treated as an error.
        /// </summary>
        protected override void getStringDescriptorThrow(byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count)
        {
            UInt32 nbytes;
            if (!WinUsbApi.WinUsb_GetDescriptor(interfaceHandle, UsbStandardDescriptorType.STRING, descriptorIndex, languageId, buffer, (uint)count, out nbytes))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            if (nbytes != count)
                throw new IncorrectNsException(new DeviceErrorDescriptor("WinUsb_GetDescriptor (STRING) operation incorrect result"));
        }



        /// <summary>
        /// Returns the current bus frame number from WinUSB; the timestamp the call also delivers
        /// is discarded.
        /// </summary>
        protected override UInt32 getFrameNumberThrow()
        {
            uint number;
            ulong timeStamp;
            if (!WinUsbApi.WinUsb_GetCurrentFrameNumber(interfaceHandle, out number, out timeStamp))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            return number;
        }



        /// <summary>
        /// Always throws; this matches the UsbSpeed flag in DriverRestrictions.
        /// </summary>
        protected override UsbSpeed getUsbSpeedThrow()
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// Vendor-specific control request with an IN data stage. wLength is the segment size, and
        /// nBytes reports what the device actually returned, which may be less.
        /// </summary>
        protected override void vendorDeviceRequestInThrow(byte bRequest, UInt16 wValue, UInt16 wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            WinUsbApi.WINUSB_SETUP_PACKET SetupPaket = new WinUsbApi.WINUSB_SETUP_PACKET();
            // Direction bit set to device-to-host and type set to vendor; no recipient flag is
            // added.
            SetupPaket.RequestType = USB_SETUP_PAKET_REQ_TYPE.DeviceToHost | USB_SETUP_PAKET_REQ_TYPE.Type_Vendor;
            SetupPaket.Request = bRequest;
            SetupPaket.Value = wValue;
            SetupPaket.Index = wIndex;
            // The cast keeps only the low 16 bits, so a segment longer than 65535 bytes would
            // announce a shorter length than the buffer passed below.
            SetupPaket.Length = (ushort)buffer.Count;
            UInt32 recv_bytes;
            // With an empty segment no data stage is needed, so no array is pinned and a null
            // pointer of length 0 is passed.
            if (buffer.Count == 0)
            {
                if (!WinUsbApi.WinUsb_ControlTransfer(interfaceHandle, SetupPaket, IntPtr.Zero, 0, out recv_bytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            }
            else
            {
                // The array is pinned so the collector cannot move it while native code writes
                // into it; the address used starts at buffer.Offset, not at the start of the
                // array.
                GCHandle gch = GCHandle.Alloc(buffer.Array, GCHandleType.Pinned);
                try
                {
                    if (!WinUsbApi.WinUsb_ControlTransfer(interfaceHandle, SetupPaket, Marshal.UnsafeAddrOfPinnedArrayElement(buffer.Array, buffer.Offset), (uint)(buffer.Count), out recv_bytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }
                finally
                {
                    gch.Free();
                }
            }
            // recv_bytes is set by the control transfer on either path, and the narrowing cast to
            // int is safe because the length field is limited to 16 bits.
            nBytes = (int)recv_bytes;
        }


        /// <summary>
        /// Same as the IN variant except for direction: device data flows out of the segment, and
        /// nBytes reports how many bytes were sent.
        /// </summary>
        protected override void vendorDeviceRequestOutThrow(byte bRequest, UInt16 wValue, UInt16 wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            WinUsbApi.WINUSB_SETUP_PACKET SetupPaket = new WinUsbApi.WINUSB_SETUP_PACKET();
            // Only the vendor type flag is set, so the direction bit stays host-to-device.
            SetupPaket.RequestType = USB_SETUP_PAKET_REQ_TYPE.Type_Vendor;
            SetupPaket.Request = bRequest;
            SetupPaket.Value = wValue;
            SetupPaket.Index = wIndex;
            SetupPaket.Length = (ushort)buffer.Count;
            UInt32 recv_bytes;
            if (buffer.Count == 0)
            {
                if (!WinUsbApi.WinUsb_ControlTransfer(interfaceHandle, SetupPaket, IntPtr.Zero, 0, out recv_bytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            }
            else
            {
                GCHandle gch = GCHandle.Alloc(buffer.Array, GCHandleType.Pinned);
                try
                {
                    if (!WinUsbApi.WinUsb_ControlTransfer(interfaceHandle, SetupPaket, Marshal.UnsafeAddrOfPinnedArrayElement(buffer.Array, buffer.Offset), (uint)(buffer.Count), out recv_bytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }
                finally
                {
                    gch.Free();
                }
            }
            nBytes = (int)recv_bytes;
        }
        /// <summary>
        /// Vendor OUT request with no data stage; only the setup packet is sent, and the
        /// transferred-length output is passed as a null pointer because nothing is reported back.
        /// </summary>
        protected override void vendorDeviceRequestOutThrow(byte bRequest, UInt16 wValue, UInt16 wIndex)
        {
            WinUsbApi.WINUSB_SETUP_PACKET SetupPaket = new WinUsbApi.WINUSB_SETUP_PACKET();
            SetupPaket.RequestType = USB_SETUP_PAKET_REQ_TYPE.Type_Vendor;
            SetupPaket.Request = bRequest;
            SetupPaket.Value = wValue;
            SetupPaket.Index = wIndex;
            SetupPaket.Length = 0;
            if (!WinUsbApi.WinUsb_ControlTransfer(interfaceHandle, SetupPaket, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
        }



        /// <summary>
        /// Factory hook called by the base class for each configuration; all configurations get the
        /// WinUSB subclass.
        /// </summary>
        protected override BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode)
            => new WinUsbConfiguration(this, index, usbConfigurationDescriptorNode);

        /// <summary>
        /// A configuration whose only job is to produce WinUSB interface objects.
        /// </summary>
        private class WinUsbConfiguration : BaseUsbConfiguration
        {

            public WinUsbConfiguration(WinUsbDevice OwnerDevice, int Index, UsbConfigurationDescriptorNode UsbConfigurationDescriptorNode)
                : base(OwnerDevice, Index, UsbConfigurationDescriptorNode) { }

            /// <summary>
            /// ownerDevice comes from the base class and is passed on so the interface can borrow
            /// the device's WinUSB handle.
            /// </summary>
            protected override BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes)
                => new WinUsbInterface(ownerDevice, parent, index, usbInterfaceDescriptorNodes);

            /// <summary>
            /// Interface wrapper that controls alternate settings through the interface handle it
            /// borrows.
            /// </summary>
            private class WinUsbInterface : BaseUsbInterface
            {
                /// <summary>
                /// Borrowed from the owning device and never closed here; the device's dispose
                /// releases it.
                /// </summary>
                private readonly WinUsbIfcSafeHandle interfaceHandle;

                public WinUsbInterface(WinUsbDevice ownerDevice, IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes)
                    : base(ownerDevice, parent, index, usbInterfaceDescriptorNodes)
                {
                    // Only interface index 0 has a handle here, namely the one from
                    // WinUsb_Initialize; creating an interface object for any other index throws
                    // NotSupportedException.
                    switch (index)
                    {
                        case 0:
                            interfaceHandle = ownerDevice.interfaceHandle;
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                }


                protected override BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode)
                    => new WinUsbInterfaceAlternateSetting(ownerDevice, parent, index, usbInterfaceDescriptorNode);

                /// <summary>
                /// Asks WinUSB for the currently selected alternate setting number of this
                /// interface.
                /// </summary>
                protected override byte getAlternateSettingThrow()
                {
                    byte ret;
                    if (!WinUsbApi.WinUsb_GetCurrentAlternateSetting(interfaceHandle, out ret))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    return ret;
                }

                /// <summary>
                /// Switches the interface to alternate setting bAlternateSetting; a WinUSB failure
                /// becomes a device error exception.
                /// </summary>
                protected override void setAlternateSettingThrow(byte bAlternateSetting)
                {
                    if (!WinUsbApi.WinUsb_SetCurrentAlternateSetting(interfaceHandle, bAlternateSetting))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }


                private class WinUsbInterfaceAlternateSetting : BaseUsbAlternateSetting
                {
                    public WinUsbInterfaceAlternateSetting(WinUsbDevice OwnerDevice, IUsbInterface OwnerUsbInterface, int Index, UsbInterfaceDescriptorNode UsbInterfaceDescriptorNode)
                        : base(OwnerDevice, OwnerUsbInterface, Index, UsbInterfaceDescriptorNode) { }

                    /// <summary>
                    /// Cancels pending transfers on the endpoint at EpIndex among this alternate
                    /// setting's endpoints, identified to WinUSB by its bEndpointAddress.
                    /// </summary>
                    protected override void abortPipeThrow(int EpIndex)
                    {
                        if (!WinUsbApi.WinUsb_AbortPipe(((WinUsbInterface)ownerUsbInterface).interfaceHandle, usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }

                    /// <summary>
                    /// Resets the pipe of the endpoint at EpIndex, identified the same way by its
                    /// endpoint address.
                    /// </summary>
                    protected override void resetPipeThrow(int EpIndex)
                    {
                        if (!WinUsbApi.WinUsb_ResetPipe(((WinUsbInterface)ownerUsbInterface).interfaceHandle, usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }

                    protected override IUsbEndpointBulkOut createBulkOutEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                    {
                        WinUsbIfcSafeHandle interfaceHandle = ((WinUsbInterface)((WinUsbInterfaceAlternateSetting)parent).ownerUsbInterface).interfaceHandle;
                        // Bulk OUT and interrupt OUT endpoints differ only in the marker interface
                        // they implement; both write through WinUsbBulkOrInterruptOutEndpoint.
                        return new WinUsbBulkOutEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);
                    }

                    protected override IUsbEndpointInterruptOut createInterruptOutEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                    {
                        WinUsbIfcSafeHandle interfaceHandle = ((WinUsbInterface)((WinUsbInterfaceAlternateSetting)parent).ownerUsbInterface).interfaceHandle;
                        return new WinUsbInterruptOutEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);
                    }

                    /// <summary>
                    /// The IN factories mirror the OUT ones: bulk and interrupt IN share one read
                    /// implementation.
                    /// </summary>
                    protected override IUsbEndpointBulkIn createBulkInEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                        => new WinUsbBulkInEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);

                    protected override IUsbEndpointInterruptIn createInterruptInEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                        => new WinUsbInterruptInEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);

                    /// <summary>
                    /// Isochronous endpoints get their own classes because they stream data instead
                    /// of doing single blocking transfers.
                    /// </summary>
                    protected override BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                        => new WinUsbIsochronousInEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);

                    protected override BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(WinUsbDevice ownerDevice, BaseUsbAlternateSetting parent, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                        => new WinUsbIsochronousOutEndpoint(ownerDevice, parent, index, usbEndpointDescriptor);


                    /// <summary>
                    /// Marker subclass so that callers can hold the endpoint as
                    /// IUsbEndpointBulkOut.
                    /// </summary>
                    private class WinUsbBulkOutEndpoint : WinUsbBulkOrInterruptOutEndpoint, IUsbEndpointBulkOut
                    {
                        public WinUsbBulkOutEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary>
                    /// Marker subclass so that callers can hold the endpoint as
                    /// IUsbEndpointInterruptOut.
                    /// </summary>
                    private class WinUsbInterruptOutEndpoint : WinUsbBulkOrInterruptOutEndpoint, IUsbEndpointInterruptOut
                    {
                        public WinUsbInterruptOutEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary> WinUsb-абстракция <c>необработанной</c> Bulk или Interrupt конечной точки устройства на <c>выход</c>. </summary>
                    private class WinUsbBulkOrInterruptOutEndpoint : BaseUsbBulkOrInterruptOutEndpoint
                    {
                        public WinUsbBulkOrInterruptOutEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting OwnerUsbAltSet, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, OwnerUsbAltSet, Index, UsbEndpointDescriptor) { }



                        /// <summary>
                        /// Synchronous write to this endpoint's pipe; the return value is the byte
                        /// count WinUSB reports, which the caller can compare with data.Count.
                        /// </summary>
                        protected override int writeDataThrow(ArraySegment<byte> data)
                        {
                            // Walks from the owning alternate setting up to its interface to reach
                            // the shared WinUSB handle.
                            WinUsbIfcSafeHandle interfaceHandle = ((WinUsbInterface)((WinUsbInterfaceAlternateSetting)ownerUsbAltSet).ownerUsbInterface).interfaceHandle;
                            UInt32 wrote_bytes;
                            // A zero-length write is issued with a null pointer and no pinning.
                            if (data.Count == 0)
                            {
                                if (!WinUsbApi.WinUsb_WritePipe(interfaceHandle, usbEndpointDescriptor.bEndpointAddress, IntPtr.Zero, 0, out wrote_bytes, IntPtr.Zero))
                                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                            }
                            else
                            {
                                // Pinned only for the blocking call and released in finally, so
                                // the array is unpinned even when the error helper throws.
                                GCHandle gch = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                                try
                                {
                                    if (!WinUsbApi.WinUsb_WritePipe(interfaceHandle, usbEndpointDescriptor.bEndpointAddress, Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset), (uint)(data.Count), out wrote_bytes, IntPtr.Zero))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                }
                                finally
                                {
                                    gch.Free();
                                }
                            }
                            // wrote_bytes is set on both paths before the cast to int.
                            return (int)wrote_bytes;
                        }
                    }



                    /// <summary>
                    /// Marker subclass for bulk IN use.
                    /// </summary>
                    private class WinUsbBulkInEndpoint : WinUsbBulkOrInterruptInEndpoint, IUsbEndpointBulkIn
                    {
                        public WinUsbBulkInEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary>
                    /// Marker subclass for interrupt IN use.
                    /// </summary>
                    private class WinUsbInterruptInEndpoint : WinUsbBulkOrInterruptInEndpoint, IUsbEndpointInterruptIn
                    {
                        public WinUsbInterruptInEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary> WinUsb-абстракция <c>необработанной</c> Bulk или Interrupt конечной точки устройства на <c>вход</c>. </summary>
                    private class WinUsbBulkOrInterruptInEndpoint : BaseUsbBulkOrInterruptInEndpoint
                    {
                        public WinUsbBulkOrInterruptInEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting OwnerUsbAltSet, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, OwnerUsbAltSet, Index, UsbEndpointDescriptor) { }



                        /// <summary>
                        /// Blocking read from this endpoint's pipe into the segment; returns the
                        /// number of bytes received, which can be fewer than data.Count.
                        /// </summary>
                        protected override int readDataThrow(ArraySegment<byte> data)
                        {
                            WinUsbIfcSafeHandle interfaceHandle = ((WinUsbInterface)((WinUsbInterfaceAlternateSetting)ownerUsbAltSet).ownerUsbInterface).interfaceHandle;
                            UInt32 received_bytes;
                            // An empty segment still performs a zero-length read, with a null
                            // pointer instead of a pinned address.
                            if (data.Count == 0)
                            {
                                if (!WinUsbApi.WinUsb_ReadPipe(interfaceHandle, usbEndpointDescriptor.bEndpointAddress, IntPtr.Zero, 0, out received_bytes, IntPtr.Zero))
                                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                            }
                            else
                            {
                                GCHandle gch = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                                try
                                {
                                    if (!WinUsbApi.WinUsb_ReadPipe(interfaceHandle, usbEndpointDescriptor.bEndpointAddress, Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset), (uint)(data.Count), out received_bytes, IntPtr.Zero))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                }
                                finally
                                {
                                    gch.Free();
                                }
                            }
                            // received_bytes is set on both paths by WinUsb_ReadPipe.
                            return (int)received_bytes;
                        }
                    }



                    /// <summary>
                    /// Isochronous IN stream. While streaming, a processContext holds every buffer
                    /// and the reader thread, and is null otherwise.
                    /// </summary>
                    private class WinUsbIsochronousInEndpoint : BaseUsbIsochronousInEndpoint
                    {
                        /// <summary>
                        /// Created by startDataStreamThrow and cleared by stopDataStream;
                        /// readDataStreamThrow uses it without a null check, so it only works
                        /// between those two calls.
                        /// </summary>
                        private processContext context;


                        public WinUsbIsochronousInEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting OwnerUsbAltSet, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, OwnerUsbAltSet, Index, UsbEndpointDescriptor)
                        {
                        }



                        /// <summary>
                        /// Builds the buffers and thread for the requested geometry and starts the
                        /// thread; if Start throws, the context is disposed and the field is
                        /// cleared instead.
                        /// </summary>
                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
                        {
                            context = new processContext(this, inquirysInBuffer, packetsInInquiry, inquirysInPendingQueue);
                            try { context.Start(); }
                            catch { context.Dispose(); context = null; }
                        }
                        /// <summary>
                        /// Stop waits for the thread, and the finally block releases the buffers
                        /// even if Stop throws.
                        /// </summary>
                        protected override void stopDataStream()
                        {
                            try
                            {
                                context.Stop();
                            }
                            finally
                            {
                                context.Dispose();
                                context = null;
                            }
                        }

                        /// <summary>
                        /// Hands out at most one finished chunk per call; isEmpty tells the caller
                        /// whether anything was copied.
                        /// </summary>
                        protected override void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty)
                        {
                            context.ReadData(dataBuffer, descriptionBuffer, out isEmpty);
                        }



                        /// <summary>
                        /// Single producer, single consumer pipeline over a fixed set of chunk
                        /// slots. Each slot is one "inquiry" of packetsInInquiry packets, placed at
                        /// slot*bytesInInquiry in the data buffer and at slot*packetsInInquiry in
                        /// the descriptor array. At any moment a slot is either queued in the ring
                        /// of pending reads, waiting in received_queue for the caller, or idle in
                        /// free_queue.
                        /// </summary>
                        private class processContext : IDisposable
                        {
                            /// <summary>
                            /// Win32 error codes checked by the worker thread: 87 is handled as a
                            /// break in the isochronous stream, and 997 means an asynchronous read
                            /// was queued, not failed.
                            /// </summary>
                            private const int ERROR_INVALID_PARAMETER = 87;
                            private const int ERROR_IO_PENDING = 997;

                            #region

                            private readonly WinUsbIfcSafeHandle interfaceHandle;
                            private readonly WinUsbIsochronousInEndpoint endpoint;

                            /// <summary>
                            /// Packets per chunk, and bytesInInquiry below is that count times
                            /// wMaxPacketSize.
                            /// </summary>
                            private readonly int packetsInInquiry;
                            private readonly int bytesInInquiry;
                            private readonly int inquirysInBuffer;
                            /// <summary>
                            /// Number of reads kept queued with the driver at once, which is also
                            /// the number of slots the ring owns.
                            /// </summary>
                            private readonly int pendingRing_Size;

                            /// <summary>
                            /// Circular queue of slots with finished data, written by the worker
                            /// thread and read by ReadData.
                            /// </summary>
                            private readonly int[] received_queue;
                            /// <summary>
                            /// Circular queue of slots the caller has consumed, written by ReadData
                            /// and read by the worker thread.
                            /// </summary>
                            private readonly int[] free_queue;
                            /// <summary>
                            /// Maps each ring position to the slot its pending read fills; an entry
                            /// changes only when a finished slot is swapped for a free one.
                            /// </summary>
                            private readonly int[] pendingRingBuffer;
                            /// <summary>
                            /// The one counter both threads change, only through Interlocked.
                            /// Received slots equal inquirysInBuffer minus free_count, so a value
                            /// of inquirysInBuffer means nothing is ready.
                            /// </summary>
                            private volatile int free_count;

                            /// <summary>
                            /// Holds every slot's data contiguously; it stays pinned for its whole
                            /// life because WinUSB keeps its address after registration.
                            /// </summary>
                            private readonly byte[] packets_data_buffer;
                            private GCHandle packets_data_buffer_gch;
                            private readonly USBD_ISO_PACKET_DESCRIPTOR[] packets_descr_buffer;
                            private GCHandle packets_descr_buffer_gch;
                            /// <summary>
                            /// WinUSB registration of the pinned data buffer; reads address the
                            /// buffer through offsets relative to this handle.
                            /// </summary>
                            private readonly WinUsbIsochBufferSafeHandle winUsbBufferHandle;
                            /// <summary>
                            /// One overlapped structure per ring position, each signalled through
                            /// the matching event in pendingRing_Events.
                            /// </summary>
                            private readonly WinApi.SafeOverlapped[] pendingRing_Overlapped;
                            private readonly System.Threading.AutoResetEvent[] pendingRing_Events;

                            private readonly System.Threading.Thread thread;

                            /// <summary>
                            /// Error captured on the worker thread; ReadData rethrows it on the
                            /// caller's thread.
                            /// </summary>
                            private volatile DeviceErrorException thread_exception;
                            /// <summary>
                            /// Set once by Stop and polled by the worker at the top of each loop
                            /// iteration.
                            /// </summary>
                            private volatile bool isCancellationRequested;

                            #endregion

                            /// <summary>
                            /// Consumer-side cursors, touched only by ReadData; the producer's
                            /// cursors are locals of threadMethod.
                            /// </summary>
                            private int received_queue_pop;
                            private int free_queue_push;

                            /// <summary>
                            /// Allocates in dependency order, and each nested catch releases what
                            /// was acquired before it in reverse order, so a failure at any point
                            /// leaves nothing pinned or registered.
                            /// </summary>
                            public processContext(WinUsbIsochronousInEndpoint ep, int inquirysInBuffer_, int packetsInInquiry_, int? _inquirysInPendingQueue)
                            {
                                if (packets_descr_buffer_gch.IsAllocated)
                                    packets_descr_buffer_gch.Free();
                                if (winUsbBufferHandle != null)
                                    winUsbBufferHandle.Dispose();
                                if (packets_data_buffer_gch.IsAllocated)
                                    packets_data_buffer_gch.Free();
                                interfaceHandle = ep.ownerDevice.interfaceHandle;
                                endpoint = ep;
                                // Eight reads are kept queued when the caller gives no ring size.
                                pendingRing_Size = _inquirysInPendingQueue.HasValue ? _inquirysInPendingQueue.Value : 8;
                                int wMaxPacketSize = ep.usbEndpointDescriptor.MaxPacketSize;
                                // Slot count is caller buffer plus ring. For example, 8 packets
                                // per chunk, 4 buffered chunks and the default ring of 8 give 8 ×
                                // 12 = 96 packets; with a 192-byte wMaxPacketSize that is 18432
                                // bytes, and 1536 bytes per chunk.
                                int packetsInTransfer = packetsInInquiry_ * (inquirysInBuffer_ + pendingRing_Size);
                                int bytesInTransfer = wMaxPacketSize * packetsInTransfer;
                                packets_data_buffer = new byte[bytesInTransfer];
                                // Pinned before registration because the driver keeps using this
                                // address after the call returns.
                                packets_data_buffer_gch = GCHandle.Alloc(packets_data_buffer, GCHandleType.Pinned);
                                try
                                {
                                    // Registers the entire data buffer with WinUSB for this
                                    // endpoint; every later read names a slice of it by byte
                                    // offset.
                                    if (!WinUsbApi.WinUsb_RegisterIsochBuffer(interfaceHandle, ep.usbEndpointDescriptor.bEndpointAddress, packets_data_buffer_gch.AddrOfPinnedObject(), (uint)bytesInTransfer, out winUsbBufferHandle))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                    try
                                    {
                                        packetsInInquiry = packetsInInquiry_;
                                        bytesInInquiry = wMaxPacketSize * packetsInInquiry_;
                                        inquirysInBuffer = inquirysInBuffer_;

                                        received_queue = new int[inquirysInBuffer_];

                                        // Ring positions start out owning slots 0 to ring size
                                        // minus 1, which is where the thread's first reads land.
                                        pendingRingBuffer = new int[pendingRing_Size];
                                        for (int i = 0; i < pendingRing_Size; i++)
                                            pendingRingBuffer[i] = i;

                                        // The remaining slots, numbered from ring size upward,
                                        // start out free. With a ring of 8 and 4 buffered chunks,
                                        // free_queue holds 8, 9, 10 and 11.
                                        free_queue = new int[inquirysInBuffer_];
                                        for (int i = 0, Index2 = pendingRing_Size; i < inquirysInBuffer_; i++, Index2++)
                                            free_queue[i] = Index2;
                                        // Every caller-side slot starts free, so ReadData reports
                                        // empty until the first read completes.
                                        free_count = inquirysInBuffer_;

                                        // Created here but started only by Start, which checks
                                        // that it is still unstarted.
                                        thread = new System.Threading.Thread(new System.Threading.ThreadStart(threadMethod));

                                        // One packet descriptor per packet in every slot, pinned
                                        // because WinUSB writes packet lengths and statuses into
                                        // it asynchronously.
                                        packets_descr_buffer = new USBD_ISO_PACKET_DESCRIPTOR[packetsInTransfer];
                                        packets_descr_buffer_gch = GCHandle.Alloc(packets_descr_buffer, GCHandleType.Pinned);
                                        try
                                        {
                                            pendingRing_Overlapped = new WinApi.SafeOverlapped[pendingRing_Size];
                                            pendingRing_Events = new System.Threading.AutoResetEvent[pendingRing_Size];
                                            // Each ring position gets its own auto-reset event and
                                            // overlapped structure, so each pending read can be
                                            // waited on by itself.
                                            for (int i = 0; i < pendingRing_Size; i++)
                                            {
                                                var ev = new System.Threading.AutoResetEvent(false);
                                                pendingRing_Events[i] = ev;
                                                // The raw event handle stays valid because the event
                                                // object is kept in pendingRing_Events until
                                                // Dispose.
                                                pendingRing_Overlapped[i] = new WinApi.SafeOverlapped(ev.SafeWaitHandle.DangerousGetHandle());
                                            }
                                        }
                                        catch
                                        {
                                            // Undoes the descriptor pin when event or overlapped
                                            // creation fails.
                                            packets_descr_buffer_gch.Free();
                                            throw;
                                        }
                                    }
                                    catch
                                    {
                                        // Undoes the isochronous buffer registration when a later
                                        // step fails.
                                        winUsbBufferHandle.Dispose();
                                        throw;
                                    }
                                }
                                catch
                                {
                                    // Outermost rollback: unpins the data buffer when registration
                                    // or any later step fails.
                                    packets_data_buffer_gch.Free();
                                    throw;
                                }
                            }

                            /// <summary>
                            /// Worker loop. It fills the ring with reads, then repeatedly waits for
                            /// the oldest ring position, passes its slot to the caller when a free
                            /// slot exists, and queues a new read at that position, stopping on
                            /// cancellation or on an error it does not handle.
                            /// </summary>
                            private void threadMethod()
                            {
                                try
                                {
                                    int packets_data_pos = 0;
                                    int packets_descr_pos = 0;
                                    // Initial fill: ring position i reads into slot i, so data and
                                    // descriptor offsets simply advance by one chunk each time.
                                    for (int i = 0; i < pendingRing_Size; i++)
                                    {
                                        // Only the first read starts a new stream (ContinueStream
                                        // false); the rest continue it so that their packets
                                        // follow in consecutive frames.
                                        if (!WinUsbApi.WinUsb_ReadIsochPipeAsap(winUsbBufferHandle, (uint)(packets_data_pos), (uint)bytesInInquiry, i == 0 ? false : true, (uint)packetsInInquiry, Marshal.UnsafeAddrOfPinnedArrayElement(packets_descr_buffer, packets_descr_pos), pendingRing_Overlapped[i].GlobalOverlapped))
                                        {
                                            int win32_err = Marshal.GetLastWin32Error();
                                            if (win32_err != ERROR_IO_PENDING)
                                                throw new UsbWin32ErrorNsException(win32_err);
                                        }
                                        packets_data_pos += bytesInInquiry;
                                        packets_descr_pos += packetsInInquiry;
                                    }

                                    // Producer-side cursors, local because only this thread uses
                                    // them.
                                    int received_queue_push = 0;
                                    int free_queue_pop = 0;
                                    int next_pendingRingBuffer_index = 0;
                                    // Counts down the reads queued since the last stream break;
                                    // while it is above zero, further ERROR_INVALID_PARAMETER
                                    // results do not restart the countdown.
                                    int outOfRings = 0;
                                    while (true)
                                    {
                                        if (isCancellationRequested)
                                        {
                                            // Every ring slot has a read queued here; they are
                                            // aborted and awaited so the driver no longer uses
                                            // the buffers when they are released.
                                            WinUsbApi.WinUsb_AbortPipe(interfaceHandle, endpoint.usbEndpointDescriptor.bEndpointAddress);
                                            uint aborted_bytes;
                                            for (int i = 0; i < pendingRing_Size; i++)
                                                WinUsbApi.WinUsb_GetOverlappedResult(interfaceHandle, pendingRing_Overlapped[i].GlobalOverlapped, out aborted_bytes, true);
                                            break;
                                        }
                                        // Positions are awaited in the same circular order in
                                        // which their reads were queued, so chunks reach the
                                        // caller in order.
                                        int inquirynum = pendingRingBuffer[next_pendingRingBuffer_index];
                                        uint received_bytes;
                                        // Waits, blocking, for the oldest pending read. A
                                        // cancellation request is therefore noticed only after
                                        // this wait returns.
                                        if (WinUsbApi.WinUsb_GetOverlappedResult(interfaceHandle, pendingRing_Overlapped[next_pendingRingBuffer_index].GlobalOverlapped, out received_bytes, true))
                                        {
                                            // With no free slot the caller is behind: the finished
                                            // slot stays in the ring and is read into again, so
                                            // its data is overwritten and lost.
                                            if (free_count > 0)
                                            {
                                                // The slot is published before the Interlocked
                                                // decrement, whose full fence lets ReadData see the
                                                // entry once it observes the lower free_count.
                                                received_queue[received_queue_push] = inquirynum;
                                                inquirynum = free_queue[free_queue_pop];
                                                // From here inquirynum is the free slot taken from
                                                // free_queue, and the next read goes into it.
                                                System.Threading.Interlocked.Decrement(ref free_count);

                                                received_queue_push++;
                                                if (received_queue_push >= inquirysInBuffer)
                                                    received_queue_push = 0;
                                                free_queue_pop++;
                                                if (free_queue_pop >= inquirysInBuffer)
                                                    free_queue_pop = 0;

                                                // The ring position now owns the new slot; the
                                                // finished slot belongs to received_queue until
                                                // ReadData returns it.
                                                pendingRingBuffer[next_pendingRingBuffer_index] = inquirynum;
                                            }
                                        }
                                        else
                                        {
                                            // Only ERROR_INVALID_PARAMETER is tolerated, and it is
                                            // handled as a break in the stream; any other error
                                            // ends the thread through the catch below.
                                            int win32_err = Marshal.GetLastWin32Error();
                                            if (win32_err != ERROR_INVALID_PARAMETER)
                                                throw new UsbWin32ErrorNsException(win32_err);
                                            // Opens a recovery window as long as the ring. The
                                            // read below then starts a new stream, and the next
                                            // ring size minus 1 reads continue it.
                                            if (outOfRings == 0)
                                                outOfRings = pendingRing_Size;
                                        }
                                        // Requeues this ring position into slot inquirynum.
                                        // ContinueStream is false only right after a break, when
                                        // outOfRings still equals the ring size; for example, with
                                        // a ring of 8, a break gives one read with false and then
                                        // 7 with true while the counter falls to 0.
                                        if (!WinUsbApi.WinUsb_ReadIsochPipeAsap(winUsbBufferHandle, (uint)(inquirynum * bytesInInquiry), (uint)bytesInInquiry, outOfRings == pendingRing_Size ? false : true, (uint)packetsInInquiry, Marshal.UnsafeAddrOfPinnedArrayElement(packets_descr_buffer, inquirynum * packetsInInquiry), pendingRing_Overlapped[next_pendingRingBuffer_index].GlobalOverlapped))
                                        {
                                            int win32_err = Marshal.GetLastWin32Error();
                                            if (win32_err != ERROR_IO_PENDING)
                                                throw new UsbWin32ErrorNsException(win32_err);
                                        }
                                        // Shortens the recovery window by one queued read; at 0
                                        // the next ERROR_INVALID_PARAMETER opens a new window.
                                        if (outOfRings > 0)
                                            outOfRings--;
                                        // Advances to the next ring position, wrapping to 0 after
                                        // the last one.
                                        next_pendingRingBuffer_index++;
                                        if (next_pendingRingBuffer_index >= pendingRing_Size)
                                            next_pendingRingBuffer_index = 0;
                                    }
                                }
                                catch (DeviceErrorException ex)
                                {
                                    // Only DeviceErrorException is captured; the thread then ends
                                    // and ReadData rethrows the error.
                                    thread_exception = ex;
                                }
                            }
                            /// <summary>
                            /// Consumer side, meant for a single caller thread. It copies one whole
                            /// chunk, bytesInInquiry bytes at offset 0 of dataBuffer, plus
                            /// packetsInInquiry packet records, so both buffers must be at least
                            /// that large; dataBuffer must be a primitive-typed array for
                            /// Buffer.BlockCopy.
                            /// </summary>
                            public void ReadData(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty)
                            {
                                if (thread == null)
                                    throw new InvalidOperationException();
                                // An error from the worker is raised on every later call, so the
                                // stream must be stopped and restarted to recover.
                                if (thread_exception != null)
                                    throw thread_exception;
                                // All slots free means nothing is waiting; the out parameter is
                                // still set on this path.
                                if (free_count >= inquirysInBuffer)
                                    isEmpty = true;
                                else
                                {
                                    // Oldest finished slot; its data stays valid because the
                                    // worker cannot reuse the slot until it is pushed back to
                                    // free_queue below.
                                    int inquirynum = received_queue[received_queue_pop];


                                    Buffer.BlockCopy(packets_data_buffer, inquirynum * bytesInInquiry, dataBuffer, 0, bytesInInquiry);

                                    int des_pos = 0;
                                    int next_descr_pos = inquirynum * packetsInInquiry;
                                    // Copies only Length and Status from each native packet
                                    // descriptor, in packet order.
                                    for (int i = packetsInInquiry; i > 0; i--)
                                    {
                                        descriptionBuffer[des_pos].Length = packets_descr_buffer[next_descr_pos].Length;
                                        descriptionBuffer[des_pos].Status = packets_descr_buffer[next_descr_pos].Status;
                                        des_pos++;
                                        next_descr_pos++;
                                    }

                                    // The copy is finished before the slot is returned, so a read
                                    // queued into it later cannot overwrite data not yet copied.
                                    free_queue[free_queue_push] = inquirynum;
                                    // The Interlocked increment publishes the free_queue entry to
                                    // the worker, mirroring the decrement on the producer side.
                                    System.Threading.Interlocked.Increment(ref free_count);

                                    free_queue_push++;
                                    if (free_queue_push >= inquirysInBuffer)
                                        free_queue_push = 0;
                                    received_queue_pop++;
                                    if (received_queue_pop >= inquirysInBuffer)
                                        received_queue_pop = 0;
                                    isEmpty = false;
                                }
                            }
                            /// <summary>
                            /// Allowed once, before any Stop; a second call or a call after Stop
                            /// throws InvalidOperationException.
                            /// </summary>
                            public void Start()
                            {
                                if (isCancellationRequested || thread.ThreadState != System.Threading.ThreadState.Unstarted)
                                    throw new InvalidOperationException();
                                // Highest priority so that finished reads are requeued quickly and
                                // the ring of pending isochronous reads stays full.
                                thread.Priority = System.Threading.ThreadPriority.Highest;
                                thread.Start();
                            }
                            /// <summary>
                            /// Safe to call more than once: after the first call it returns at
                            /// once.
                            /// </summary>
                            public void Stop()
                            {
                                if (isCancellationRequested)
                                    return;
                                isCancellationRequested = true;
                                // Blocks until the worker leaves its loop, which it does only
                                // after aborting the pipe and waiting for every pending read.
                                thread.Join();
                            }
                            /// <summary>
                            /// Stop runs first so that no read is still using the buffers; the
                            /// finally block releases them even if Stop throws.
                            /// </summary>
                            public void Dispose()
                            {
                                try
                                {
                                    Stop();
                                }
                                finally
                                {
                                    // The registration is dropped before the buffers it refers to
                                    // are unpinned.
                                    winUsbBufferHandle.Dispose();
                                    packets_data_buffer_gch.Free();
                                    packets_descr_buffer_gch.Free();
                                    foreach (var ev in pendingRing_Events)
                                        ev.Dispose();
                                }
                            }
                        }
                    }



                    /// <summary>
                    /// Isochronous OUT endpoint whose streaming methods all throw
                    /// NotSupportedException.
                    /// </summary>
                    private class WinUsbIsochronousOutEndpoint : BaseUsbIsochronousOutEndpoint
                    {
                        public WinUsbIsochronousOutEndpoint(WinUsbDevice OwnerDevice, BaseUsbAlternateSetting OwnerUsbAltSet, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                            : base(OwnerDevice, OwnerUsbAltSet, Index, UsbEndpointDescriptor)
                        {
                        }

                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
                        {
                            throw new NotSupportedException();
                        }
                        protected override void stopDataStream()
                        {
                            throw new NotSupportedException();
                        }

                        protected override void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset)
                        {
                            throw new NotSupportedException();
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Finds devices exposing a given device interface GUID and opens each as a WinUsbDevice.
        /// </summary>
        internal class WinUsbDriver : UsbDriver
        {
            readonly Guid inferfaceGUID;

            public WinUsbDriver(Guid inferfaceGUID)
            {
                this.inferfaceGUID = inferfaceGUID;
            }

            /// <summary>
            /// Lazy enumeration: each device is opened only when the caller advances, and devices
            /// that cannot be opened or initialized are skipped instead of ending the sequence.
            /// </summary>
            public override IEnumerable<IUsbDevice> DevicesEnumerator
            {
                get
                {
                    foreach (var devicePath in UsbCommon.SetupDiDeviceInterfacesEnumerator(inferfaceGUID))
                    {
                        // Opened for read and write with shared access and overlapped I/O, which
                        // WinUSB requires and which the asynchronous isochronous reads depend on.
                        var deviceHandle = WinApi.CreateFile(devicePath,
                            WinApi.NativeFileAccess.GenericRead | WinApi.NativeFileAccess.GenericWrite,
                            WinApi.NativeFileShare.Read | WinApi.NativeFileShare.Write,
                            IntPtr.Zero,
                            WinApi.NativeFileMode.OpenExisting,
                            WinApi.NativeFileFlag.Overlapped | WinApi.NativeFileFlag.Normal,
                            IntPtr.Zero);
                        // A path that cannot be opened, for example because another process holds
                        // the device exclusively, is skipped.
                        if (deviceHandle.IsInvalid)
                            continue;

                        IUsbDevice device;
                        try
                        {
                            WinUsbIfcSafeHandle interfaceHandle;
                            // Creates the WinUSB interface handle for the device's first interface
                            // from the open file handle.
                            if (!WinUsbApi.WinUsb_Initialize(deviceHandle, out interfaceHandle))
                                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                            device = new WinUsbDevice(this, deviceHandle, interfaceHandle);
                            interfaceHandle = null;
                        }
                        catch (DeviceErrorException)
                        {
                            // On a device error the file handle is closed here, because no
                            // WinUsbDevice took ownership of it.
                            deviceHandle.Close();
                            device = null;
                        }

                        if (device != null)
                        {
                            // From here the yielded device owns both handles, and disposing it
                            // closes them.
                            yield return device;
                        }
                    }
                }
            }
            /// <summary>
            /// Matches the methods that throw in this driver: configuration selection and speed
            /// queries.
            /// </summary>
            public override UsbDriverRestrictions DriverRestrictions
                => UsbDriverRestrictions.ConfigurationSelection | UsbDriverRestrictions.UsbSpeed;
            public override string Name
                => "WinUsb";

            /// <summary>
            /// Read-only access to the GUID this driver enumerates.
            /// </summary>
            public Guid InterfaceGuid
            {
                get
                {
                    return inferfaceGUID;
                }
            }
        }
    }
}

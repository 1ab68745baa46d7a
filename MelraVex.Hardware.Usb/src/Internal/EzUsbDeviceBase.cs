/*
 * Exposes a device opened through an EZ-USB style Windows kernel driver as the library's tree of
 * device, configuration, interface, alternate-setting and endpoint objects, where each driver
 * operation is one DeviceIoControl call that passes no OVERLAPPED structure. A driver object opens
 * device paths built from a format pattern, reads the driver version from the new handle and picks
 * EzUsbDevice or NewEzUsbDevice by major version. Descriptor, frame-number, vendor-request and
 * interface calls go through deviceHandle, while pipe reset and abort, bulk and interrupt
 * transfers and the isochronous stream go through deviceHandleOverlapped. A failed call becomes an
 * exception via UsbCommon, and most queries with a fixed-size reply also check the returned byte
 * count. Only the first configuration and interface index 0 are supported, and timeout, speed and
 * isochronous output throw NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.WinAPI;
using System.Threading;

namespace MelraVex.Hardware.Usb.Internal {
    /// <summary>
    /// Implements the BaseUsbDevice hooks as EZ-USB IOCTLs and supplies nested configuration,
    /// interface, alternate-setting and endpoint classes that reach the device through their
    /// owner's two handles.
    /// </summary>
    internal abstract class EzUsbDeviceBase : BaseUsbDevice<EzUsbDeviceBase> {
        /// <summary>
        /// One shared driver instance for both device kinds; the kind is chosen separately for each
        /// opened handle in createUsbDevice.
        /// </summary>
        public static readonly UsbDriver BothDriver = new BothEzUsbDriver();

        /// <summary>
        /// Combined driver: it opens handles like any EzUsbDriverBase and only differs in which
        /// device class it builds, and its DriverRestrictions getter throws, so callers must not
        /// query restrictions on it.
        /// </summary>
        private class BothEzUsbDriver : EzUsbDriverBase {
            public override UsbDriverRestrictions DriverRestrictions { get { throw new NotSupportedException(); } }
            /// <summary>
            /// The version is read with the static helper because no device object exists yet.
            /// Major version 2 gives EzUsbDevice, while 3 or higher gives NewEzUsbDevice. If the
            /// version query throws, no device object is built.
            /// </summary>
            protected override IUsbDevice createUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped) {
                EZUSB_DRIVER_VERSION driverVersion = getDriverVersionThrowS(handle);
                if (driverVersion.MajorVersion < 3)
                    return new EzUsbDevice(handle, handleOverlapped);
                else
                    return new NewEzUsbDevice(handle, handleOverlapped);
            }
            public override string Name { get { return "EzUsb and NewEzUsb"; } }
        }

        protected abstract class EzUsbDriverBase : BaseEnumDriver {
            /// <summary>
            /// Passes read and write access, read and write sharing, open-existing mode, a device
            /// path pattern with one {0} placeholder and the number 100 to BaseEnumDriver, which
            /// interprets the last two.
            /// </summary>
            public EzUsbDriverBase() : base(WinKernelAPI.NativeFileAccess.GenericRead | WinKernelAPI.NativeFileAccess.GenericWrite, WinKernelAPI.NativeFileShare.Read | WinKernelAPI.NativeFileShare.Write, WinKernelAPI.NativeFileMode.Open, @"\\.\ezusb-{0}", 100) { }
        }

        /// <summary>
        /// Returns the raw handle after the disposed check. The SafeFileHandle still owns it, so
        /// the pointer stops being valid once the device is disposed and the caller must not close
        /// it.
        /// </summary>
        public IntPtr GetHandle() {
            throwIsDisposed();
            return deviceHandle.DangerousGetHandle();
        }

        public static uint GetFrameNumber(IntPtr ezUsbDeviceHandle) {
            // ownsHandle is false, so when this wrapper is finalized it does not close the
            // caller's handle; the caller keeps ownership of ezUsbDeviceHandle.
            var safeFileHandle = new SafeFileHandle(ezUsbDeviceHandle, false);
            uint result;
            int iBytesReturned;
            // Asks the driver for the current frame number as a 4-byte unsigned value written
            // straight into result.
            if (!WinKernelAPI.DeviceIoControl(safeFileHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CURRENT_FRAME_NUMBER, IntPtr.Zero, 0, out result, 4, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            return result;
        }

        /// <summary>
        /// The device descriptor is read through the static helper because the base constructor
        /// needs it as an argument, before the instance handle field can be used. A failure throws,
        /// so the object is never constructed.
        /// </summary>
        protected EzUsbDeviceBase(SafeFileHandle handle, SafeFileHandle handleOverlapped, UsbDriver driver)
            : base(handle, handleOverlapped, driver, getDeviceDescriptorS(handle)) {
        }

        /// <summary>
        /// This driver has no per-request timeout setting, so both reading and writing the property
        /// throw.
        /// </summary>
        protected override int requestTimeOut { 
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Every call sends a new IOCTL to the device.
        /// </summary>
        protected override UsbDeviceDescriptor getDeviceDescriptorThrow() {
            return getDeviceDescriptorS(deviceHandle);
        }

        /// <summary>
        /// Fills a new descriptor object with a single IOCTL that takes no input. A reply of any
        /// length other than UsbDeviceDescriptor.Marshal_SizeOf throws IncorrectNsException, so a
        /// partly filled descriptor is never returned.
        /// </summary>
        protected static UsbDeviceDescriptor getDeviceDescriptorS(SafeFileHandle deviceHandle) {
            UsbDeviceDescriptor deviceDescriptor = new UsbDeviceDescriptor();
            int iBytesReturned;
            if (!WinKernelAPI.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_DEVICE_DESCRIPTOR, null, 0, deviceDescriptor, UsbDeviceDescriptor.Marshal_SizeOf, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            if (iBytesReturned != UsbDeviceDescriptor.Marshal_SizeOf)
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB GET_DEVICE_DESCRIPTOR operation incorrect result"));
            
            return deviceDescriptor;
        }

        /// <summary>
        /// Only index 0 is accepted, because the IOCTL carries no index and always returns the
        /// first configuration.
        /// </summary>
        protected override void getConfigurationDescriptorThrow(byte descriptorIndex, byte[] buffer) {
            if (descriptorIndex != 0)
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB incorrect USB configuration descriptor index"));
           
            int iBytesReturned;
            // The buffer length alone sets how much is requested, and the reply must fill it
            // exactly. For example, a 64-byte buffer answered with 32 bytes throws, so callers
            // must size the buffer to the descriptor's total length.
            if (!WinKernelAPI.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONFIGURATION_DESCRIPTOR, null, 0,
                                              buffer, buffer.Length, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            if (iBytesReturned != buffer.Length)
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB GET_CONFIGURATION_DESCRIPTOR operation incorrect result"));
        }

        private static void getStringDescriptorThrowS(SafeFileHandle deviceHandle, byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count) {
            // The input structure carries the descriptor index and language id and is passed by
            // reference as the IOCTL input. The driver writes at most count bytes at the start of
            // buffer, and a reply of any other length than count throws.
            GET_STRING_DESCRIPTOR_IN input = new GET_STRING_DESCRIPTOR_IN();
            input.Index = descriptorIndex;
            input.LanguageId = languageId;

            int iBytesReturned;
            if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_STRING_DESCRIPTOR, ref input, GET_STRING_DESCRIPTOR_IN.Marshal_SizeOf, buffer, count, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            if (iBytesReturned != count)
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB GET_STRING_DESCRIPTOR operation incorrect result"));
        }

        /// <summary>
        /// Instance form of the static helper, bound to this device's main handle.
        /// </summary>
        protected override void getStringDescriptorThrow(byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count) {
            getStringDescriptorThrowS(deviceHandle, descriptorIndex, languageId, buffer, count);
        }

        /// <summary>
        /// Static so the driver object can call it on a freshly opened handle before deciding which
        /// device class to build. The reply must be exactly EZUSB_DRIVER_VERSION.Marshal_SizeOf
        /// bytes or the method throws.
        /// </summary>
        protected static EZUSB_DRIVER_VERSION getDriverVersionThrowS(SafeFileHandle handle) {
            EZUSB_DRIVER_VERSION driverVersion = new EZUSB_DRIVER_VERSION();
            int iBytesReturned;
            if (!WinKernelAPI.DeviceIoControl(handle, (uint)IOCTL.EZUSB_IOCTL_GET_DRIVER_VERSION, null, 0, driverVersion, EZUSB_DRIVER_VERSION.Marshal_SizeOf, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            if (iBytesReturned != EZUSB_DRIVER_VERSION.Marshal_SizeOf)
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB GET_DRIVER_VERSION operation incorrect result"));

            return driverVersion;
        }

        /// <summary>
        /// Reads the 32-bit frame number into a local, and any reply other than exactly 4 bytes
        /// throws.
        /// </summary>
        protected override uint getFrameNumberThrow() {
            uint frameNumber;
            int iBytesReturned;
            if (!WinKernelAPI.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CURRENT_FRAME_NUMBER, IntPtr.Zero, 0, out frameNumber, 4, out iBytesReturned, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                
            if (iBytesReturned != 4) 
                throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB GET_CURRENT_FRAME_NUMBER operation incorrect result"));

            return frameNumber;
        }

        /// <summary>
        /// The driver offers no speed query, so speed is not reported for these devices.
        /// </summary>
        protected override UsbSpeed getUsbSpeedThrow() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a vendor, device-to-host, device-recipient setup structure with the reserved
        /// request-type bits cleared. The same control-pipe IOCTL serves both directions, and only
        /// the direction field tells the driver which way data flows. nBytes receives the driver's
        /// count on every path.
        /// </summary>
        protected override void vendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes) {
            VENDOR_OR_CLASS_REQUEST_CONTROL input;
            input.direction = ControlTransferDirection.Device2Host;
            input.requestType = ControlTransferRequestType.Vendor;
            input.recipient = ControlTransferRecipient.Device;
            input.requestTypeReservedBits = 0;
            input.request = bRequest;
            input.value = wValue;
            input.index = wIndex;

            // A zero-length read passes a null output buffer of size 0, so buffer.Array is never
            // touched here and a default segment works.
            if (buffer.Count == 0) // Для EzUsb это распространённая комбинация
            {
                if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                      VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                     null, 0, out nBytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            }
            else
                if (buffer.Offset == 0)
                {
                    // The segment starts at element 0, so the whole array can be passed with
                    // buffer.Count as the length and the driver writes from its first element.
                    if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                          VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                         buffer.Array, buffer.Count, out nBytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }
                else {
                    // An interior pointer to element Offset is passed, so the array is pinned to
                    // keep the garbage collector from moving it during the call. For example,
                    // offset 16 and count 64 give a pointer to element 16 and a length of 64.
                    GCHandle pinnedArray = GCHandle.Alloc(buffer.Array, GCHandleType.Pinned);
                    try {
                        if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                              VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                             Marshal.UnsafeAddrOfPinnedArrayElement(buffer.Array, buffer.Offset), buffer.Count, out nBytes, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    } finally {
                        // Released in finally, so the pin is dropped even when the call fails and
                        // the error helper throws.
                        pinnedArray.Free();
                    }
                }
        }

        /// <summary>
        /// Same setup structure as the IN request but host-to-device. There is no separate
        /// zero-count branch, so an empty segment with offset 0 passes buffer.Array with length 0.
        /// </summary>
        protected override void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes) {
            VENDOR_OR_CLASS_REQUEST_CONTROL input;
            input.direction = ControlTransferDirection.Host2Device;
            input.requestType = ControlTransferRequestType.Vendor;
            input.recipient = ControlTransferRecipient.Device;
            input.requestTypeReservedBits = 0;
            input.request = bRequest;
            input.value = wValue;
            input.index = wIndex;

            if (buffer.Offset == 0) {
                if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                      VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                     buffer.Array, buffer.Count, out nBytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            }
            else {
                // Pinning is needed only for a non-zero offset, where the address of element
                // Offset is handed to the driver. The pin is freed in finally whatever the
                // outcome.
                GCHandle pinnedArray = GCHandle.Alloc(buffer.Array, GCHandleType.Pinned);
                try {
                    if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                          VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                         Marshal.UnsafeAddrOfPinnedArrayElement(buffer.Array, buffer.Offset), buffer.Count, out nBytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }
                finally {
                    pinnedArray.Free();
                }
            }
        }

        /// <summary>
        /// Vendor OUT request with no data stage, sent with a null buffer of length 0. A reported
        /// count other than 0 is treated as an error.
        /// </summary>
        protected override void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex) {
            VENDOR_OR_CLASS_REQUEST_CONTROL input;
            input.direction = ControlTransferDirection.Host2Device;
            input.requestType = ControlTransferRequestType.Vendor;
            input.recipient = ControlTransferRecipient.Device;
            input.requestTypeReservedBits = 0;
            input.request = bRequest;
            input.value = wValue;
            input.index = wIndex;
            int nBytes;
            if (!EzUsbInterop.DeviceIoControl(deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_CONTROL_PIPE, ref input,
                                  VENDOR_OR_CLASS_REQUEST_CONTROL.Marshal_SizeOf,
                                  IntPtr.Zero, 0, out nBytes, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            if (nBytes != 0)
                throw new Exception();
        }

        /// <summary>
        /// Factory hook the base uses to wrap each parsed configuration descriptor in the EZ-USB
        /// configuration class.
        /// </summary>
        protected override BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode) {
            return new EzUsbConfiguration(this, index, usbConfigurationDescriptorNode);
        }

        /// <summary>
        /// Nothing is asked of the device. The value comes from the first cached configuration
        /// descriptor, so at least one configuration must have been parsed.
        /// </summary>
        protected override byte getConfigurationThrow() {
            return configsList[0].usbConfigurationDescriptor.bConfigurationValue;
        }

        /// <summary>
        /// Always throws OperationNotSupportedNsException, because the first configuration stays
        /// selected for the whole life of the device.
        /// </summary>
        protected override void setConfigurationThrow(byte bConfigurationValue) {
            throw new OperationNotSupportedNsException(new DeviceErrorDescriptor("Всегда установлена первая конфигурация. Сменить конфигурацию невозможно."));
        }

        /// <summary>
        /// Only supplies the EZ-USB interface factory; all other configuration behaviour comes from
        /// BaseUsbConfiguration.
        /// </summary>
        private class EzUsbConfiguration : BaseUsbConfiguration {
            public EzUsbConfiguration(EzUsbDeviceBase OwnerDevice, int Index, UsbConfigurationDescriptorNode UsbConfigurationDescriptorNode)
                : base(OwnerDevice, Index, UsbConfigurationDescriptorNode) {
            }

            protected override BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes) {
                return new EzUsbInterface(ownerDevice, parent, index, usbInterfaceDescriptorNodes);
            }

            /// <summary>
            /// Interface wrapper whose alternate-setting calls work only for the interface at
            /// position 0 within the configuration.
            /// </summary>
            private class EzUsbInterface : BaseUsbInterface {
                public EzUsbInterface(EzUsbDeviceBase OwnerDevice, IUsbConfiguration Parent, int Index, UsbInterfaceDescriptorNode[] UsbInterfaceDescriptorNodes) :
                    base(OwnerDevice, Parent, Index, UsbInterfaceDescriptorNodes) {
                }

                protected override BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode) {
                    return new EzUsbInterfaceAlternateSetting(ownerDevice, parent, index, usbInterfaceDescriptorNode);
                }

                /// <summary>
                /// index is the interface's position in the configuration, and only position 0
                /// passes. The request itself carries bInterfaceNumber from the descriptor together
                /// with the requested alternate setting, and no output is expected.
                /// </summary>
                protected override void setAlternateSettingThrow(byte bAlternateSetting) {
                    if (index != 0) 
                        throw new OperationNotSupportedNsException(new DeviceErrorDescriptor("Драйвер позволяет работать только с USB интерфейсом имеющим индекс 0."));

                    SET_INTERFACE_IN input;
                    input.interfaceNum = bInterfaceNumber;
                    input.alternateSetting = bAlternateSetting;
                    int iBytesReturned;
                    if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandle, (uint)IOCTL.EZUSB_IOCTL_SET_INTERFACE, ref input, SET_INTERFACE_IN.Marshal_SizeOf, null, 0, out iBytesReturned, IntPtr.Zero))                
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }

                /// <summary>
                /// Only interface position 0 is served; any other position throws
                /// IncorrectNsException.
                /// </summary>
                protected override byte getAlternateSettingThrow() {
                    if (index != 0)
                        throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB incorrect USB interface alternate setting index"));

                    // The output buffer holds the interface header plus one pipe record per
                    // endpoint of alternate setting 0, using the 64-bit layout sizes. For example,
                    // with 2 endpoints the size is the header size plus twice the pipe record
                    // size.
                    int bNumEndpoints = usbAlternateSettings[0].usbInterfaceDescriptor.bNumEndpoints;
                    int size = USBD_INTERFACE_INFORMATION.Marshal_SizeOf_64 + bNumEndpoints * USBD_PIPE_INFORMATION.Marshal_SizeOf_64;
                    // Unmanaged memory is used for the reply and released in the finally block,
                    // including when the IOCTL fails.
                    IntPtr pBuffer = Marshal.AllocHGlobal(size);
                    try {
                        int iBytesReturned;
                        if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandle, (uint)IOCTL.EZUSB_IOCTL_GET_INTERFACE, null, 0, pBuffer, size, out iBytesReturned, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                        // Only the fixed header at the start of the buffer is marshalled, and only
                        // its AlternateSetting field is returned; the pipe records after it are
                        // not read.
                        USBD_INTERFACE_INFORMATION interfaceInfo = (USBD_INTERFACE_INFORMATION) Marshal.PtrToStructure(pBuffer, typeof (USBD_INTERFACE_INFORMATION));
                        return interfaceInfo.AlternateSetting;
                    } finally {
                        Marshal.FreeHGlobal(pBuffer);
                    }
                }

                /// <summary>
                /// Maps each endpoint type to its EZ-USB class and implements pipe reset and abort.
                /// The Index passed to each factory later becomes the pipe number sent to the
                /// driver.
                /// </summary>
                private class EzUsbInterfaceAlternateSetting : BaseUsbAlternateSetting {
                    public EzUsbInterfaceAlternateSetting(EzUsbDeviceBase OwnerDevice, IUsbInterface Parent, int Index, UsbInterfaceDescriptorNode UsbInterfaceDescriptorNode)
                        : base(OwnerDevice, Parent, Index, UsbInterfaceDescriptorNode) {
                    }

                    protected override IUsbEndpointBulkOut createBulkOutEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbBulkOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override IUsbEndpointBulkIn createBulkInEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbBulkInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override IUsbEndpointInterruptOut createInterruptOutEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbInterruptOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override IUsbEndpointInterruptIn createInterruptInEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbInterruptInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbIsochronousOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
                        return new EzUsbIsochronousInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    /// <summary>
                    /// The int itself is the 4-byte IOCTL input, passed by reference, and it names
                    /// the pipe by its index rather than its endpoint address. This goes through
                    /// the overlapped handle with no OVERLAPPED structure, and no output is
                    /// expected.
                    /// </summary>
                    protected override void resetPipeThrow(int EpIndex) {
                        int nBytes = 0;
                        if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped,
                                                          (uint)IOCTL.EZUSB_IOCTL_RESET_PIPE,
                                                          ref EpIndex, 4, null, 0, out nBytes, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }

                    /// <summary>
                    /// Same input layout as resetPipeThrow, using the abort IOCTL on the overlapped
                    /// handle.
                    /// </summary>
                    protected override void abortPipeThrow(int EpIndex) {
                        int nBytes = 0;
                        if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped,
                                                          (uint)IOCTL.EZUSB_IOCTL_ABORT_PIPE,
                                                          ref EpIndex, 4, null, 0, out nBytes, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }

                    /// <summary>
                    /// Shared read path for bulk and interrupt IN endpoints, which both use the
                    /// driver's bulk-in IOCTL.
                    /// </summary>
                    private class EzUsbBulkOrInterruptInEndpoint : BaseUsbBulkOrInterruptInEndpoint {
                        public EzUsbBulkOrInterruptInEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }

                        // Возвращает кол-во реально принятых байт, можно использовать синхронно и асинхронно, но в последнем случае распределенные пользователем буферы не должны портиться до окончания приёма.
                        protected override int readDataThrow(ArraySegment<byte> data) {
                            BULK_TRANSFER_CONTROL input;
                            // The pipe is named by the endpoint's index within its alternate
                            // setting, not by its endpoint address.
                            input.pipeNum = index;

                            // The whole array is pinned because a pointer to element Offset is
                            // passed. The pin is held only for the duration of the IOCTL and is
                            // freed in finally.
                            GCHandle pinnedArray = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                            try {
                                IntPtr pData = Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset);
                                int bytesRead;
                                if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_IN_BULK, ref input, BULK_TRANSFER_CONTROL.Marshal_SizeOf, pData, data.Count, out bytesRead, IntPtr.Zero))
                                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                // Returns the count the driver reports, which is not compared with
                                // data.Count.
                                return bytesRead;
                            } finally {
                                pinnedArray.Free();
                            }
                        }
                    }

                    /// <summary>
                    /// Shared write path for bulk and interrupt OUT endpoints, which both use the
                    /// driver's bulk-out IOCTL.
                    /// </summary>
                    private class EzUsbBulkOrInterruptOutEndpoint : BaseUsbBulkOrInterruptOutEndpoint {
                        public EzUsbBulkOrInterruptOutEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }

                        // Возвращает кол-во реально переданных байт, можно использовать синхронно и асинхронно, но в последнем случае распределенные пользователем буферы не должны портиться до окончания передачи.
                        // ВАЖНО! Для EZUSB данные Data.Count должно быть кратно wMaxPacketSize! Иначе последний неполный пакет не передастся! И EZUSB об этом не скажет! Достать данные тоже не получится!
                        // Правило - при недоборе данных можно досасывать их нулями до размера кратного wMaxPacketSize, но остаток ведущих нулей в принимающем буфере требуется убрать!
                        protected override int writeDataThrow(ArraySegment<byte> data) {
                            BULK_TRANSFER_CONTROL input;
                            // As with reads, the pipe is named by the endpoint's index within its
                            // alternate setting.
                            input.pipeNum = index;

                            int bytesTrans;
                            // An empty segment sends a null pointer with length 0 and pins
                            // nothing, so a default segment whose Array is null also works here.
                            if (data.Count == 0) {
                                if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_OUT_BULK, ref input, BULK_TRANSFER_CONTROL.Marshal_SizeOf, IntPtr.Zero, 0, out bytesTrans, IntPtr.Zero))
                                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                            } else {
                                // Pinned so that the address of element Offset stays valid during
                                // the call. For example, with wMaxPacketSize 64 and 100 bytes of
                                // payload, the padded count the comments above ask for is 128.
                                GCHandle pinnedArray = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                                try {
                                    if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_OUT_BULK, ref input, BULK_TRANSFER_CONTROL.Marshal_SizeOf, Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset), data.Count, out bytesTrans, IntPtr.Zero))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                } finally {
                                    pinnedArray.Free();
                                }
                            }
                            // The driver's reported count is returned as is.
                            return bytesTrans;
                        }
                    }

                    /// <summary>
                    /// Marker class that joins the shared OUT path to the bulk interface; interrupt
                    /// OUT below is built the same way.
                    /// </summary>
                    private class EzUsbBulkOutEndpoint : EzUsbBulkOrInterruptOutEndpoint, IUsbEndpointBulkOut {
                        public EzUsbBulkOutEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }
                    }

                    /// <summary>
                    /// Marker class that joins the shared IN path to the bulk interface; interrupt
                    /// IN below is built the same way.
                    /// </summary>
                    private class EzUsbBulkInEndpoint : EzUsbBulkOrInterruptInEndpoint, IUsbEndpointBulkIn {
                        public EzUsbBulkInEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }
                    }

                    private class EzUsbInterruptOutEndpoint : EzUsbBulkOrInterruptOutEndpoint, IUsbEndpointInterruptOut {
                        public EzUsbInterruptOutEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }
                    }

                    private class EzUsbInterruptInEndpoint : EzUsbBulkOrInterruptInEndpoint, IUsbEndpointInterruptIn {
                        public EzUsbInterruptInEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }
                    }

                    /// <summary>
                    /// Isochronous input works in two stages. startDataStreamThrow sets up a ring
                    /// of request buffers in the driver with START_ISO. After that, each
                    /// readDataStreamThrow pulls one inquiry of packetsPerSingleUrb packets into
                    /// totalBuffer and copies it out to the caller. stopDataStream sends STOP_ISO,
                    /// waits, and drops the buffer. The read methods depend on the fields set by
                    /// the start method, so start must come first.
                    /// </summary>
                    private class EzUsbIsochronousInEndpoint : BaseUsbIsochronousInEndpoint {
                        /// <summary>
                        /// packetsPerSingleUrb is the number of packets returned by one read.
                        /// _inquirysInPendingQueue is the BufferCount given to the driver. itc_ is
                        /// the control block reused for every read request.
                        /// </summary>
                        protected int packetsPerSingleUrb;
                        protected int _inquirysInPendingQueue;
                        protected ISO_TRANSFER_CONTROL itc_;
                        protected DateTime nextStartDateTime;

                        /// <summary>
                        /// Layout of totalBuffer: packetsPerSingleUrb × wMaxPacketSize data bytes,
                        /// followed by one packet descriptor per packet. It is allocated when the
                        /// stream starts and set to null on stop or on a failed start.
                        /// </summary>
                        protected byte[] totalBuffer;
                        protected int totalBufferSizeInBytes;
                        protected int dataBufferSizeInBytes;
                        protected int descriptionBufferSizeInBytes;

                        /// <summary>
                        /// The value serves twice: as the lower limit for inquirysInBuffer, and as
                        /// the pending-queue depth when the caller passes null.
                        /// </summary>
                        protected const int defaultInquirysInWaitQueue = 2;         // Малые значения вызывают исключение при старте. Значения < 2 некорректны для метода startDataStream() 2-го аргумента.
                                                                                    // Если значения близки близки к 8 или 16, возможны ошибки, потеря синхронизации пакетов, затупы драйвера и устройства и т.д. Значения из диапазона 32-128 работают стабильно, но на USB2 <=512FPS выдачи тоже порождает ошибки.
                                                                                    // Ошибки вероятно связаны с несостоявшимся пакетом и устранены через увеличение inquirysInPendingQueue, но вот для USB2 вероятность всё равно велика.
                                                                                    // Малые значения снижают надежность при USB2!

                        public EzUsbIsochronousInEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }

                        /// <summary>
                        /// Records the activation time as the earliest moment deactivate may
                        /// proceed.
                        /// </summary>
                        protected override void activate() {
                            base.activate();
                            nextStartDateTime = DateTime.Now;
                        }

                        /// <summary>
                        /// If nextStartDateTime is still in the future, sleeps for the time left
                        /// before handing over to the base deactivation; otherwise it continues at
                        /// once.
                        /// </summary>
                        protected override void deactivate() {
                            TimeSpan ts = nextStartDateTime.Subtract(DateTime.Now);

                            if (ts.TotalMilliseconds > 0)
                                Thread.Sleep(ts);

                            base.deactivate();
                        }

                        /// <summary>
                        /// Worked example: inquirysInBuffer 5, packetsInInquiry 8, queue null,
                        /// wMaxPacketSize 1024. The queue becomes 2 and 5 is rounded up to 6. The
                        /// driver then gets PacketCount 48, FramesPerBuffer 8 and BufferCount 2,
                        /// and each read returns 8192 data bytes followed by 8 descriptors.
                        /// </summary>
                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue) {
                            packetsPerSingleUrb = packetsInInquiry;
                            // An explicit queue depth is used as given and does not raise
                            // inquirysInBuffer to the minimum. It must be positive, because it is
                            // used as a divisor below.
                            if (inquirysInPendingQueue != null)
                                _inquirysInPendingQueue = (int) inquirysInPendingQueue;
                            else {
                                if (inquirysInBuffer < defaultInquirysInWaitQueue) inquirysInBuffer = defaultInquirysInWaitQueue;
                                _inquirysInPendingQueue = defaultInquirysInWaitQueue;
                            }

                            // The data size assumes every packet slot is a full wMaxPacketSize,
                            // and the descriptor area holds one descriptor per packet.
                            dataBufferSizeInBytes = packetsInInquiry * usbEndpointDescriptor.wMaxPacketSize;
                            descriptionBufferSizeInBytes = packetsInInquiry * USBD_ISO_PACKET_DESCRIPTOR.Marshal_SizeOf;
                            totalBufferSizeInBytes = dataBufferSizeInBytes + descriptionBufferSizeInBytes;
                            totalBuffer = new byte[totalBufferSizeInBytes];

                            // Read-request block: it names the pipe, the packet size and the
                            // number of packets per read, and sets FramesPerBuffer and BufferCount
                            // to zero for reads.
                            itc_.PipeNum = index;
                            itc_.PacketSize = usbEndpointDescriptor.wMaxPacketSize;
                            itc_.PacketCount = packetsPerSingleUrb;
                            itc_.FramesPerBuffer = 0;
                            itc_.BufferCount = 0;

                            // Rounds inquirysInBuffer up to a multiple of the queue depth. For
                            // example, (5 + 2 − 1) / 2 × 2 = 6, while 6 stays 6.
                            inquirysInBuffer = (inquirysInBuffer + _inquirysInPendingQueue - 1) / _inquirysInPendingQueue * _inquirysInPendingQueue;
                            // The start request sizes the driver's whole buffer as
                            // inquirysInBuffer × packetsInInquiry packets, split into parts of
                            // packetsInInquiry packets, with _inquirysInPendingQueue of them in
                            // flight.
                            ISO_TRANSFER_CONTROL startiso;
                            startiso.PipeNum = index;
                            startiso.PacketSize = usbEndpointDescriptor.wMaxPacketSize;
                            startiso.PacketCount = inquirysInBuffer * packetsInInquiry;
                            startiso.FramesPerBuffer = packetsInInquiry;
                            startiso.BufferCount = _inquirysInPendingQueue;
                            int nBytesReturned;
                            if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_START_ISO, ref startiso, ISO_TRANSFER_CONTROL.Marshal_SizeOf, null, 0, out nBytesReturned, IntPtr.Zero)) {
                                // The buffer is dropped before throwing, so a failed start leaves
                                // no buffer sized for a stream that never began.
                                totalBuffer = null;
                                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                            }
                        }

                        protected override void stopDataStream() {
                            int nBytesReturned;
                            // Sends STOP_ISO with no input or output.
                            bool ret = WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_STOP_ISO, null, 0, null, 0, out nBytesReturned, IntPtr.Zero);
                            // Waits _inquirysInPendingQueue × (packetsPerSingleUrb + 1)
                            // milliseconds before releasing the buffer. For example, a queue of 2
                            // with 8 packets gives 18 ms.
                            Thread.Sleep(_inquirysInPendingQueue*(packetsPerSingleUrb+1));
                            totalBuffer = null;
                        }

                        /// <summary>
                        /// One READ_ISO_BUFFER call fills totalBuffer. A reply of 0 bytes sets
                        /// isEmpty and leaves both output buffers untouched. Any other reply must
                        /// be exactly totalBufferSizeInBytes long.
                        /// </summary>
                        protected override unsafe void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty) {
                            int nBytesReturned;
                            if (!EzUsbInterop.DeviceIoControl(ownerDevice.deviceHandleOverlapped, (uint)IOCTL.EZUSB_IOCTL_READ_ISO_BUFFER, ref itc_, ISO_TRANSFER_CONTROL.Marshal_SizeOf, totalBuffer, totalBufferSizeInBytes, out nBytesReturned, IntPtr.Zero))
                                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

                            if (nBytesReturned == 0) // Буфер пустой
                                isEmpty = true;
                            else {
                                isEmpty = false;
                                if (nBytesReturned != totalBufferSizeInBytes)
                                    throw new IncorrectNsException(new DeviceErrorDescriptor("EzUSB READ_ISO_BUFFER operation incorrect result"));

                                // BlockCopy counts bytes, whatever dataBuffer's element type is,
                                // so dataBuffer must be a primitive array holding at least
                                // dataBufferSizeInBytes bytes. For example, 8192 bytes fill a
                                // ushort[4096].
                                Buffer.BlockCopy(totalBuffer, 0, dataBuffer, 0, dataBufferSizeInBytes);

                                fixed(byte* p = totalBuffer)
                                {
                                    // fixed pins totalBuffer, and the packet descriptors begin
                                    // right after the data region.
                                    USBD_ISO_PACKET_DESCRIPTOR* pp = (USBD_ISO_PACKET_DESCRIPTOR*)(p + dataBufferSizeInBytes);

                                    // Copies Status and Length for each of the packetsPerSingleUrb
                                    // packets, stepping the pointer by one descriptor each time,
                                    // so descriptionBuffer needs at least that many entries.
                                    for (int i = 0; i < packetsPerSingleUrb; i++) {
                                        descriptionBuffer[i].Status = pp->Status;
                                        descriptionBuffer[i].Length = pp->Length;
                                        ++pp;
                                    }
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Isochronous output is not offered by this driver wrapper: starting, writing
                    /// and stopping all throw NotSupportedException.
                    /// </summary>
                    private class EzUsbIsochronousOutEndpoint : BaseUsbIsochronousOutEndpoint {
                        public EzUsbIsochronousOutEndpoint(EzUsbDeviceBase OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) :
                            base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) {
                        }

                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue) {
                            throw new NotSupportedException();
                        }

                        protected override void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset) {
                            throw new NotSupportedException();
                        }

                        protected override void stopDataStream() {
                            throw new NotSupportedException();
                        }
                    }
                }
            }
        }
    }
}

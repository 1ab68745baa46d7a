/*
 * Drives USB devices through a vendor kernel driver on Windows by packing every request into a
 * header structure that is sent with DeviceIoControl. CyUsbDriver finds and opens the device and
 * creates a CyUsbDevice, whose constructor reads the device descriptor before the base object
 * exists. Control transfers on endpoint 0 copy a SINGLE_SETUP_TRANSFER header and the data stage
 * into one array and check the NTSTATUS the driver writes back. Nested classes build the
 * configuration, interface, alternate setting and endpoint tree. Bulk and interrupt endpoints do
 * overlapped transfers on a second handle, and isochronous endpoints run a high-priority thread
 * over a ring of request blocks.
 */
namespace MelraVex.Hardware.Usb.Internal
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Microsoft.Win32.SafeHandles;

    using Common;
    using WinAPI;
    using PInvoke = WinAPI.WinKernelAPI;


    internal partial class CyUsbDevice : BaseUsbDevice<CyUsbDevice>
    {
        #region Vars and Header

        /// <summary>
        /// One shared driver object for the type; every CyUsbDevice hands this same instance to its
        /// base constructor, and the driver's createUsbDevice is where new devices come from.
        /// </summary>
        public static readonly UsbDriver Driver = new CyUsbDriver();

        /// <summary>
        /// Bit 7 of bmRequestType is the direction (1 for device to host), bits 6 and 5 the request
        /// type (0 standard, 2 vendor) and bits 4 to 0 the recipient (0 device). So 0xC0 is IN,
        /// vendor, device.
        /// </summary>
        private const byte REQTYPE_IN_VENDOR_DEVICE = 0xC0;
        /// <summary>
        /// 0x40 has bit 7 clear for host to device and type bits 10 for vendor, with the device as
        /// recipient.
        /// </summary>
        private const byte REQTYPE_OUT_VENDOR_DEVICE = 0x40;
        /// <summary>
        /// 0x80 sets only the direction bit: an IN standard request to the device, as used for
        /// GET_DESCRIPTOR.
        /// </summary>
        private const byte REQTYPE_IN_STANDARD_DEVICE = 0x80;
        /// <summary>
        /// All bits zero: an OUT standard request addressed to the device.
        /// </summary>
        private const byte REQTYPE_OUT_STANDARD_DEVICE = 0x00;

        /// <summary>
        /// Set from the ISO header size and used as the header size for both ISO and non-EP0
        /// transfers.
        /// </summary>
        protected static readonly int SINGLE_XXX_TRANSFER_SIZE = Marshal.SizeOf(typeof(SINGLE_ISO_TRANSFER));
        /// <summary>
        /// Both headers begin with a 12-byte block (ISO_ADV_PARAMS or SETUP_PACKET), followed by
        /// the same sequence of field sizes. With Pack 1 the two therefore marshal to the same
        /// size, which is why either size fits as a header.
        /// </summary>
        protected static readonly int SINGLE_ISO_TRANSFER_SIZE = Marshal.SizeOf(typeof(SINGLE_ISO_TRANSFER));
        /// <summary>
        /// Header size for endpoint 0 control transfers and for the bulk and interrupt read path.
        /// </summary>
        protected static readonly int SINGLE_SETUP_TRANSFER_SIZE = Marshal.SizeOf(typeof(SINGLE_SETUP_TRANSFER));

        #endregion

        #region WinAPI Structure's

        #region Device IO Control Codes

        /// <summary>
        /// Codes follow the Windows CTL_CODE layout: device type 0x22 in the upper 16 bits, access
        /// 0 in bits 14 and 15, a function number in bits 2 to 13 and the transfer method in the
        /// low two bits.
        /// </summary>
        struct IOCTL_ADAPT_
        {
            /// <summary>
            /// Base function number; each code adds its own offset to it. GET_DRIVER_VERSION, with
            /// offset 0, comes out as 0x00220000.
            /// </summary>
            private const UInt32 IOCTL_ADAPT_INDEX = 0x00000000U;
            //	Adapter-specific device IO controls
            public const UInt32 GET_DRIVER_VERSION = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 0U) << 2) | (0U);
            /// <summary>
            /// Offset 1 shifted left by 2 adds 4, giving 0x00220004; each later code steps up by 4
            /// in the same way, with method 0.
            /// </summary>
            public const UInt32 GET_USBDI_VERSION = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 1U) << 2) | (0U);
            public const UInt32 GET_ALT_INTERFACE_SETTING = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 2U) << 2) | (0U);
            public const UInt32 SELECT_INTERFACE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 3U) << 2) | (0U);
            public const UInt32 GET_ADDRESS = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 4U) << 2) | (0U);
            public const UInt32 GET_NUMBER_ENDPOINTS = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 5U) << 2) | (0U);
            public const UInt32 GET_DEVICE_POWER_STATE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 6U) << 2) | (0U);
            public const UInt32 SET_DEVICE_POWER_STATE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 7U) << 2) | (0U);
            /// <summary>
            /// Function 8 gives 0x00220020; every endpoint 0 control request in this file goes
            /// through this code.
            /// </summary>
            public const UInt32 SEND_EP0_CONTROL_TRANSFER = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 8U) << 2) | (0U);
            /// <summary>
            /// Function 9 gives 0x00220024 with method 0, the buffered counterpart of the direct
            /// code below.
            /// </summary>
            public const UInt32 SEND_NON_EP0_TRANSFER = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 9U) << 2) | (0U);
            public const UInt32 CYCLE_PORT = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 10U) << 2) | (0U);
            public const UInt32 RESET_PIPE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 11U) << 2) | (0U);
            public const UInt32 RESET_PARENT_PORT = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 12U) << 2) | (0U);
            public const UInt32 GET_TRANSFER_SIZE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 13U) << 2) | (0U);
            public const UInt32 SET_TRANSFER_SIZE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 14U) << 2) | (0U);
            public const UInt32 GET_DEVICE_NAME = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 15U) << 2) | (0U);
            public const UInt32 GET_FRIENDLY_NAME = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 16U) << 2) | (0U);
            /// <summary>
            /// Function 17 gives 0x00220044; it is used by abortPipeThrow to cancel requests on one
            /// endpoint.
            /// </summary>
            public const UInt32 ABORT_PIPE = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 17U) << 2) | (0U);
            /// <summary>
            /// The only code using method 3, neither-buffered, so the driver works on the caller's
            /// data buffer directly; it must stay pinned until completion.
            /// </summary>
            public const UInt32 SEND_NON_EP0_DIRECT = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 18U) << 2) | (3U);
            /// <summary>
            /// Function 19 gives 0x0022004C; getUsbSpeedThrow reads a 4-byte speed code with it.
            /// </summary>
            public const UInt32 GET_DEVICE_SPEED = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 19U) << 2) | (0U);
            /// <summary>
            /// Function 20 gives 0x00220050; getFrameNumberThrow reads a 32-bit frame number with
            /// it.
            /// </summary>
            public const UInt32 GET_CURRENT_FRAME = (0x00000022U << 16) | (0 << 14) | ((IOCTL_ADAPT_INDEX + 20U) << 2) | (0U);
        }

        /// <summary>
        /// Several extern overloads bind the same kernel32 entry point, each marshalling a
        /// different buffer shape. This one sends a SET_TRANSFER_SIZE_INFO in and receives one
        /// back, for the transfer size get and set calls.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, UInt32 dwIoControlCode, [In] ref SET_TRANSFER_SIZE_INFO lpInBuffer, int nInBufferSize, out SET_TRANSFER_SIZE_INFO lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);
        /// <summary>
        /// Passes one header by reference as both input and output, so the driver's NtStatus and
        /// UsbdStatus land in the caller's struct; requestOutThrow uses it when there is no data
        /// stage.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, UInt32 dwIoControlCode, ref SINGLE_SETUP_TRANSFER lpInBuffer, int nInBufferSize, ref SINGLE_SETUP_TRANSFER lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);
        /// <summary>
        /// Raw pointers for both buffers, leaving pinning and lifetime entirely to the caller.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern unsafe bool DeviceIoControl(SafeFileHandle hDevice, UInt32 dwIoControlCode, void* lpInBuffer, int nInBufferSize, void* lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);
        /// <summary>
        /// Header by reference in, byte pointer out; the bulk and interrupt read path passes its
        /// pinned array plus offset here.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern unsafe bool DeviceIoControl(SafeFileHandle hDevice, UInt32 dwIoControlCode, ref SINGLE_SETUP_TRANSFER lpInBuffer, int nInBufferSize, Byte* lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);
        /// <summary>
        /// Header by reference in, address out; the write path passes the address of a pinned array
        /// element or IntPtr.Zero for a zero-length packet.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, UInt32 dwIoControlCode, ref SINGLE_SETUP_TRANSFER lpInBuffer, int nInBufferSize, IntPtr lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);

        #endregion

        #region Other Structure's

        /// <summary>
        /// With Pack 1 this is 5 bytes: one endpoint address byte followed directly by a 32-bit
        /// size. The same layout serves both the get and the set transfer size codes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SET_TRANSFER_SIZE_INFO
        {
            public byte EndpointAddress;
            public UInt32 TransferSize;
            /// <summary>
            /// Cached once so each call passes the same 5-byte length for input and output.
            /// </summary>
            public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(SET_TRANSFER_SIZE_INFO));
        }

        /// <summary>
        /// Marker value that the SINGLE_ISO_TRANSFER constructor stores in every iso header.
        /// </summary>
        enum USB_ISO_ID : UInt16 { USB_ISO_ID = 0x4945, }
        /// <summary>
        /// Command values for iso scheduling; the SINGLE_ISO_TRANSFER constructor always picks ASAP
        /// and zeroes both parameters.
        /// </summary>
        enum USB_ISO_CMD : UInt16
        {
            USB_ISO_CMD_ASAP = 0x8000,
            USB_ISO_CMD_CURRENT_FRAME = 0x8001,
            USB_ISO_CMD_SET_FRAME = 0x8002,
        }

        /// <summary>
        /// 12 bytes with Pack 1: two 16-bit enums and two 32-bit parameters, the same size as
        /// SETUP_PACKET.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ISO_ADV_PARAMS
        {
            internal USB_ISO_ID isoId;
            internal USB_ISO_CMD isoCmd;
            internal UInt32 ulParam1;
            internal UInt32 ulParam2;
        }

        /// <summary>
        /// Header placed at the start of each isochronous request block. IsoPacketOffset and
        /// IsoPacketLength locate the per-packet descriptors within the block, while BufferOffset
        /// and BufferLength describe the data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe struct SINGLE_ISO_TRANSFER
        {
            internal ISO_ADV_PARAMS IsoParams;

            internal byte WaitForever;
            internal byte ucEndpointAddress;

            internal WinAPI.WinCommon.NTSTATUS NtStatus;
            internal USBD_STATUS UsbdStatus;
            internal Int32 IsoPacketOffset;
            internal Int32 IsoPacketLength;

            internal Int32 BufferOffset;
            internal Int32 BufferLength;

            /// <summary>
            /// Builds a ready-to-send header with ASAP scheduling, a cleared status and the
            /// caller's offsets. writeDataStreamThrow calls it with IsoPacketOffset equal to the
            /// header size, so the packet descriptors sit right after the header.
            /// </summary>
            public SINGLE_ISO_TRANSFER(byte ucEndpointAddress, Int32 IsoPacketOffset, Int32 IsoPacketLength, Int32 BufferOffset, Int32 BufferLength) {
                IsoParams.isoId = USB_ISO_ID.USB_ISO_ID;
                IsoParams.isoCmd = USB_ISO_CMD.USB_ISO_CMD_ASAP;
                IsoParams.ulParam1 = 0U;
                IsoParams.ulParam2 = 0U;

                WaitForever = 0;
                this.ucEndpointAddress = ucEndpointAddress;

                NtStatus = 0;
                UsbdStatus = USBD_STATUS.USBD_STATUS_SUCCESS;
                this.IsoPacketOffset = IsoPacketOffset;
                this.IsoPacketLength = IsoPacketLength;

                this.BufferOffset = BufferOffset;
                this.BufferLength = BufferLength;
            }
        }

        /// <summary>
        /// The eight standard setup bytes (bmRequestType, bRequest, wValue, wIndex, wLength)
        /// followed by a 4-byte timeout in seconds, 12 bytes with Pack 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe struct SETUP_PACKET
        {
            internal byte bmReqType;
            internal byte bRequest;
            internal UInt16 wValue;
            internal UInt16 wIndex;
            internal UInt16 wLength;
            internal Int32 uiTimeOut;
        }

        /// <summary>
        /// Header for control and non-iso transfers. The caller fills the setup packet, endpoint
        /// address and buffer offsets, and after the call the driver has written NtStatus and
        /// UsbdStatus into the same struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe struct SINGLE_SETUP_TRANSFER
        {
            internal SETUP_PACKET SetupPacket;

            internal byte WaitForever;
            internal byte ucEndpointAddress;

            internal WinAPI.WinCommon.NTSTATUS NtStatus;
            internal USBD_STATUS UsbdStatus;
            internal UInt32 IsoPacketOffset;
            internal UInt32 IsoPacketLength;

            internal UInt32 BufferOffset;
            internal UInt32 BufferLength;
        }

        #endregion

        #endregion

        #region Конструкторы/Методы которым нужен конструктор

        /// <summary>
        /// Timeout in whole seconds; the property below converts to and from milliseconds. Each
        /// control request copies this value into uiTimeOut.
        /// </summary>
        protected int requestTimeOutValue = 10;

        /// <summary>
        /// getDeviceDescriptorThrowS runs while the base constructor's arguments are evaluated, so
        /// a failed descriptor read throws before any base state is built.
        /// </summary>
        private CyUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            : base(handle, handleOverlapped, Driver, getDeviceDescriptorThrowS(handle)) { }

        #endregion
        #region device

        protected override int requestTimeOut
        {
            get
            {
                // The stored value is in seconds; the getter returns milliseconds, so the default
                // 10 reads as 10000.
                return requestTimeOutValue * 1000;
            }
            set
            {
                // Milliseconds are rounded up to whole seconds so a nonzero timeout never becomes
                // 0; for example 1500 ms becomes 2 s and reads back as 2000 ms. Only 0 maps to 0.
                requestTimeOutValue = (value == 0) ? 0 : ((value + 999) / 1000);
            }
        }

        /// <summary>
        /// Instance form used after construction; it shares the static path and its fixed 10-second
        /// timeout.
        /// </summary>
        protected override UsbDeviceDescriptor getDeviceDescriptorThrow()
        {
            return getDeviceDescriptorThrowS(deviceHandle);
        }

        /// <summary>
        /// The wValue high byte is the descriptor type and the low byte the index, here 0. A type
        /// value of 1, for example, gives wValue 0x0100.
        /// </summary>
        private static UsbDeviceDescriptor getDeviceDescriptorThrowS(SafeFileHandle deviceHandle)
        {
            UsbDeviceDescriptor deviceDescriptor = new UsbDeviceDescriptor();
            // Runs from the constructor before the base object exists, so it uses the static path
            // with a fixed 10-second timeout instead of the instance field.
            requestInThrowS(deviceHandle, REQTYPE_IN_STANDARD_DEVICE, (Byte)UsbStandardRequestCode.GET_DESCRIPTOR, (UInt16)(((UInt32)UsbDescriptorType.DEVICE_DESCRIPTOR << 8) | 0), 0, deviceDescriptor, UsbDeviceDescriptor.Marshal_SizeOf, 10);
            return deviceDescriptor;
        }

        /// <summary>
        /// wValue carries the string type in its high byte and descriptorIndex in its low byte,
        /// with the language id in wIndex. Like the device descriptor read, it uses the Object
        /// overload, which requires exactly count bytes back.
        /// </summary>
        private static void getStringDescriptorThrowS(SafeFileHandle deviceHandle, Byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count)
        {
            requestInThrowS(deviceHandle, REQTYPE_IN_STANDARD_DEVICE, (Byte)UsbStandardRequestCode.GET_DESCRIPTOR, (UInt16)(((UInt32)UsbDescriptorType.STRING_DESCRIPTOR << 8) | descriptorIndex), (UInt16)languageId, buffer, count, 10);
        }
        /// <summary>
        /// The instance override goes through the static path too, so string reads use 10 seconds
        /// whatever requestTimeOut holds.
        /// </summary>
        protected override void getStringDescriptorThrow(Byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count)
        {
            getStringDescriptorThrowS(deviceHandle, descriptorIndex, languageId, buffer, count);
        }

        /// <summary>
        /// Reads through the IntPtr path, so the instance timeout applies and nBytes has already
        /// been reduced by the header size when compared to the buffer length.
        /// </summary>
        protected override void getConfigurationDescriptorThrow(Byte descriptorIndex, byte[] buffer)
        {
            int nBytes;
            standartRequestInThrow(UsbStandardRequestCode.GET_DESCRIPTOR, (UInt16)(((UInt32)UsbDescriptorType.CONFIGURATION_DESCRIPTOR << 8) | descriptorIndex), 0, buffer, out nBytes);
            // A configuration descriptor read must fill the caller's buffer exactly; a shorter
            // reply is treated as an error.
            if(nBytes != buffer.Length)
                throw new IncorrectNsException(new DeviceErrorDescriptor("CyUSB GET_DESCRIPTOR operation incorrect result"));
        }

        protected override UInt32 getFrameNumberThrow()
        {
            // One 4-byte variable serves as both input and output of the IOCTL; the driver
            // overwrites it with the current frame number.
            UInt32 dataBuffer = 0;
            Int32 nBytes;
            if (!PInvoke.DeviceIoControl(deviceHandle, IOCTL_ADAPT_.GET_CURRENT_FRAME, ref dataBuffer, 4, out dataBuffer, 4, out nBytes, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            return dataBuffer;
        }

        protected override UsbSpeed getUsbSpeedThrow()
        {
            // Same single-variable pattern as the frame number: 4 bytes in, up to 4 bytes out.
            UInt32 dataBuffer = 0;
            Int32 nBytes;
            if (!PInvoke.DeviceIoControl(deviceHandle, IOCTL_ADAPT_.GET_DEVICE_SPEED, ref dataBuffer, 4, out dataBuffer, 4, out nBytes, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            // Only a full 4-byte reply with values 1 or 2 maps to a speed; 0 and any other value
            // fall through to the exception.
            if(nBytes == 4)
                switch(dataBuffer)
                {
                    // A reply of 0 is not treated as a speed; break leaves the switch and reaches
                    // the throw below.
                    case 0x00000000: break;
                    case 0x00000001: return UsbSpeed.Full;
                    case 0x00000002: return UsbSpeed.High;
                }
            throw new IncorrectNsException(new DeviceErrorDescriptor("CyUSB GET_DEVICE_SPEED operation incorrect result"));
        }

        protected override bool deviceLockThrow()
        {
            // No device locking is done; lock and unlock always report success.
            return true;
        }
        /// <summary>
        /// Matches deviceLockThrow: there is nothing to release.
        /// </summary>
        protected override bool deviceUnlock()
        {
            return true;
        }

        protected override Byte getConfigurationThrow()
        {
            // The first configuration is reported whatever the device holds, since
            // setConfigurationThrow always refuses a change.
            return configsList[0].usbConfigurationDescriptor.bConfigurationValue;
        }
        protected override void setConfigurationThrow(Byte bConfigurationValue)
        {
            // The message says in Russian that the first configuration is always set and cannot be
            // changed.
            throw new OperationNotSupportedNsException(new DeviceErrorDescriptor(
                "Всегда установлена первая конфигурация. Сменить конфигурацию невозможно."
            ));
        }
        #endregion
        #region reques's

        protected override unsafe void vendorDeviceRequestInThrow(Byte bRequest, UInt16 wValue, UInt16 wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            // The whole array is pinned and the pointer moved by the segment offset, so only the
            // segment's Count bytes are transferred.
            fixed (Byte* pDataBuffer = buffer.Array)
            {
                requestInThrow(REQTYPE_IN_VENDOR_DEVICE, bRequest, wValue, wIndex, (IntPtr)(pDataBuffer + buffer.Offset), buffer.Count, out nBytes);
            }
        }
        /// <summary>
        /// Same pinning as the IN form: the pointer starts at buffer.Offset and exactly
        /// buffer.Count bytes are copied into the request.
        /// </summary>
        protected override unsafe void vendorDeviceRequestOutThrow(Byte bRequest, UInt16 wValue, UInt16 wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            fixed (Byte* pDataBuffer = buffer.Array)
            {
                requestOutThrow(REQTYPE_OUT_VENDOR_DEVICE, bRequest, wValue, wIndex, (IntPtr)(pDataBuffer + buffer.Offset), buffer.Count, out nBytes);
            }
        }
        /// <summary>
        /// A vendor OUT request without a data stage goes through the header-only overload with
        /// wLength 0.
        /// </summary>
        protected override void vendorDeviceRequestOutThrow(Byte bRequest, UInt16 wValue, UInt16 wIndex)
        {
            requestOutThrow(REQTYPE_OUT_VENDOR_DEVICE, bRequest, wValue, wIndex);
        }

        /// <summary>
        /// Uses the whole array, so the request's wLength and the expected data length are
        /// buffer.Length.
        /// </summary>
        private unsafe void standartRequestInThrow(UsbStandardRequestCode bRequest, UInt16 wValue, UInt16 wIndex, byte[] buffer, out int nBytes)
        {
            fixed (void* pDataBuffer = buffer)
            {
                requestInThrow(REQTYPE_IN_STANDARD_DEVICE, (Byte)bRequest, wValue, wIndex, (IntPtr)pDataBuffer, buffer.Length, out nBytes);
            }
        }
        /// <summary>
        /// OUT counterpart that sends the entire array as the data stage.
        /// </summary>
        private unsafe void standartRequestOutThrow(UsbStandardRequestCode bRequest, UInt16 wValue, UInt16 wIndex, byte[] buffer, out int nBytes)
        {
            fixed (void* pDataBuffer = buffer)
            {
                requestOutThrow(REQTYPE_OUT_STANDARD_DEVICE, (Byte)bRequest, wValue, wIndex, (IntPtr)pDataBuffer, buffer.Length, out nBytes);
            }
        }

        /// <summary>
        /// Sends only the first count bytes of the array, so the device sees wLength equal to
        /// count.
        /// </summary>
        private unsafe void StandartRequestOutThrow(UsbStandardRequestCode bRequest, UInt16 wValue, UInt16 wIndex, byte[] buffer, int count, out int nBytes)
        {
            // Guards the pinned buffer: count larger than the array would let the driver copy past
            // its end.
            if(count > buffer.Length)
                throw new IndexOutOfRangeException();

            fixed (void* pDataBuffer = buffer)
            {
                requestOutThrow(REQTYPE_OUT_STANDARD_DEVICE, (Byte)bRequest, wValue, wIndex, (IntPtr)pDataBuffer, count, out nBytes);
            }
        }
        /// <summary>
        /// The caller owns the memory behind buffer and must keep it valid for count bytes until
        /// the call returns.
        /// </summary>
        private void StandartRequestOutThrow(UsbStandardRequestCode bRequest, UInt16 wValue, UInt16 wIndex, IntPtr buffer, int count, out int nBytes)
        {
            requestOutThrow(REQTYPE_OUT_STANDARD_DEVICE, (Byte)bRequest, wValue, wIndex, buffer, count, out nBytes);
        }

        /// <summary>
        /// Standard OUT request with no data stage, for example a request whose parameters fit in
        /// wValue and wIndex.
        /// </summary>
        private void StandartRequestOutThrow(UsbStandardRequestCode bRequest, UInt16 wValue, UInt16 wIndex)
        {
            requestOutThrow(REQTYPE_OUT_STANDARD_DEVICE, (Byte)bRequest, wValue, wIndex);
        }

        #region Expert Request's

        /// <summary>
        /// Used by every instance-side control read that passes a raw destination. Unlike the
        /// static Object overload, it returns the actual data length in nBytes and does not insist
        /// on a full reply.
        /// </summary>
        private unsafe void requestInThrow(Byte bmRequestType, Byte bRequest, UInt16 wValue, UInt16 wIndex, IntPtr buffer, int count, out int nBytes)
        {
            // Computed per call; with Pack 1 it equals SINGLE_SETUP_TRANSFER_SIZE.
            int sizeOfSINGLE_SETUP_TRANSFER = Marshal.SizeOf(typeof(SINGLE_SETUP_TRANSFER));
            // The driver takes one contiguous buffer: a SINGLE_SETUP_TRANSFER header followed
            // directly by the data stage, so the same array serves as both input and output of the
            // IOCTL.
            Byte[] dataBuffer = new byte[sizeOfSINGLE_SETUP_TRANSFER + count];
            fixed (void* pDataBuffer = dataBuffer)
            {
                SINGLE_SETUP_TRANSFER* pSingleSetupTransfer = (SINGLE_SETUP_TRANSFER*)pDataBuffer;
                pSingleSetupTransfer->SetupPacket.bmReqType = bmRequestType;
                pSingleSetupTransfer->SetupPacket.bRequest = bRequest;
                pSingleSetupTransfer->SetupPacket.wValue = wValue;
                pSingleSetupTransfer->SetupPacket.wIndex = wIndex;
                // wLength is 16 bits; a count above 65535 wraps here while BufferLength keeps the
                // full value.
                pSingleSetupTransfer->SetupPacket.wLength = (UInt16)count;
                // The driver takes the timeout in whole seconds, the unit requestTimeOutValue is
                // kept in.
                pSingleSetupTransfer->SetupPacket.uiTimeOut = requestTimeOutValue;

                // Address 0 selects the default control pipe, as opposed to the bulk, interrupt
                // and iso endpoints below.
                pSingleSetupTransfer->ucEndpointAddress = 0x00;

                // Control transfers carry no iso packet descriptors.
                pSingleSetupTransfer->IsoPacketLength = 0;

                // BufferOffset tells the driver where the data stage starts inside the combined
                // buffer; it must equal the header size or the driver reads or writes the wrong
                // bytes.
                pSingleSetupTransfer->BufferOffset = (UInt32)sizeOfSINGLE_SETUP_TRANSFER;
                pSingleSetupTransfer->BufferLength = (UInt32)count;
                // The same array is input and output, so the driver reads the setup header and
                // data from it and writes back the status fields and, for IN, the data stage in
                // place.
                if (!PInvoke.DeviceIoControl(deviceHandle, IOCTL_ADAPT_.SEND_EP0_CONTROL_TRANSFER, dataBuffer, dataBuffer.Length, dataBuffer, dataBuffer.Length, out nBytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

                // The byte count returned by DeviceIoControl includes the header, so it is reduced
                // to the data-stage length; a short transfer can leave it below count.
                nBytes -= sizeOfSINGLE_SETUP_TRANSFER;
                // All count bytes are copied back even if the device returned fewer; the tail past
                // nBytes keeps the zeros the buffer was allocated with.
                if(count > 0)
                    Marshal.Copy(dataBuffer, sizeOfSINGLE_SETUP_TRANSFER, buffer, count);

                // Only NtStatus decides whether the request failed; the status is read after the
                // data copy, so the caller's buffer may already hold bytes when the exception is
                // thrown.
                WinAPI.WinCommon.NTSTATUS NtStatus = (*pSingleSetupTransfer).NtStatus;
                USBD_STATUS UsbdStatus = (*pSingleSetupTransfer).UsbdStatus;
                // A failed transfer can still complete the IOCTL successfully, so the NTSTATUS
                // written back into the header is checked after the copy.
                if(NtStatus != 0)
                    throw new NsUsbNtStatusErrorException(NtStatus);
            }
        }
        /// <summary>
        /// Instance wrapper that passes the object's own timeout into the static implementation.
        /// </summary>
        private void requestInThrow(Byte bmRequestType, Byte bRequest, UInt16 wValue, UInt16 wIndex, Object buffer, int count)
        {
            requestInThrowS(deviceHandle, bmRequestType, bRequest, wValue, wIndex, buffer, count, requestTimeOutValue);
        }
        /// <summary>
        /// Static so the constructor can call it before the instance exists. Here the destination
        /// is any object, such as a descriptor struct or a byte array, and not a raw pointer.
        /// </summary>
        unsafe private static void requestInThrowS(SafeFileHandle deviceHandle, Byte bmRequestType, Byte bRequest, UInt16 wValue, UInt16 wIndex, Object buffer, int count, int requestTimeOutValue)
        {
            int sizeOfSINGLE_SETUP_TRANSFER = Marshal.SizeOf(typeof(SINGLE_SETUP_TRANSFER));
            Byte[] dataBuffer = new byte[sizeOfSINGLE_SETUP_TRANSFER + count];
            fixed (void* pDataBuffer = dataBuffer)
            {
                SINGLE_SETUP_TRANSFER* pSingleSetupTransfer = (SINGLE_SETUP_TRANSFER*)pDataBuffer;
                pSingleSetupTransfer->SetupPacket.bmReqType = bmRequestType;
                pSingleSetupTransfer->SetupPacket.bRequest = bRequest;
                pSingleSetupTransfer->SetupPacket.wValue = wValue;
                pSingleSetupTransfer->SetupPacket.wIndex = wIndex;
                pSingleSetupTransfer->SetupPacket.wLength = (UInt16)count;
                pSingleSetupTransfer->SetupPacket.uiTimeOut = requestTimeOutValue;

                pSingleSetupTransfer->ucEndpointAddress = 0x00;

                pSingleSetupTransfer->IsoPacketLength = 0;

                pSingleSetupTransfer->BufferOffset = (UInt32)sizeOfSINGLE_SETUP_TRANSFER;
                pSingleSetupTransfer->BufferLength = (UInt32)count;

                int nBytes;
                if (!PInvoke.DeviceIoControl(deviceHandle, IOCTL_ADAPT_.SEND_EP0_CONTROL_TRANSFER, dataBuffer, dataBuffer.Length, dataBuffer, dataBuffer.Length, out nBytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                // Turns the IOCTL byte count into the data-stage length. For example, a header of
                // size H plus 18 returned bytes leaves nBytes at 18.
                nBytes -= sizeOfSINGLE_SETUP_TRANSFER;
                WinAPI.WinCommon.NTSTATUS NtStatus;
                USBD_STATUS UsbdStatus;
                if (count > 0)
                {
                    // The destination is an arbitrary object, so it is pinned only for the copy
                    // and released right after; it must be blittable for Alloc with Pinned to
                    // succeed.
                    GCHandle bufferGCHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    Marshal.Copy(dataBuffer, sizeOfSINGLE_SETUP_TRANSFER, bufferGCHandle.AddrOfPinnedObject(), count);
                    bufferGCHandle.Free();
                }
                NtStatus = (*pSingleSetupTransfer).NtStatus;
                UsbdStatus = (*pSingleSetupTransfer).UsbdStatus;
                if (NtStatus != 0)
                    throw new NsUsbNtStatusErrorException(NtStatus);
                // Unlike the IntPtr overload, this one requires the device to return exactly count
                // bytes, so descriptor reads fail on short replies.
                if(nBytes != count)
                    throw new IncorrectNsException(new DeviceErrorDescriptor("CyUSB SEND_EP0_CONTROL_TRANSFER operation incorrect result"));
            }
        }

        /// <summary>
        /// Sends count bytes from buffer as the data stage. It reports in nBytes the data count
        /// that the driver returned after the header, and throws on a nonzero NtStatus.
        /// </summary>
        private unsafe void requestOutThrow(Byte bmRequestType, Byte bRequest, UInt16 wValue, UInt16 wIndex, IntPtr buffer, int count, out int nBytes)
        {
            int sizeOfSINGLE_SETUP_TRANSFER = Marshal.SizeOf(typeof(SINGLE_SETUP_TRANSFER));
            Byte[] dataBuffer = new byte[sizeOfSINGLE_SETUP_TRANSFER + count];
            fixed (void* pDataBuffer = dataBuffer)
            {
                SINGLE_SETUP_TRANSFER* pSingleSetupTransfer = (SINGLE_SETUP_TRANSFER*)pDataBuffer;
                pSingleSetupTransfer->SetupPacket.bmReqType = bmRequestType;
                pSingleSetupTransfer->SetupPacket.bRequest = bRequest;
                pSingleSetupTransfer->SetupPacket.wValue = wValue;
                pSingleSetupTransfer->SetupPacket.wIndex = wIndex;
                pSingleSetupTransfer->SetupPacket.wLength = (UInt16)count;
                pSingleSetupTransfer->SetupPacket.uiTimeOut = requestTimeOutValue;

                pSingleSetupTransfer->ucEndpointAddress = 0x00;

                pSingleSetupTransfer->IsoPacketLength = 0;

                pSingleSetupTransfer->BufferOffset = (UInt32)sizeOfSINGLE_SETUP_TRANSFER;
                pSingleSetupTransfer->BufferLength = (UInt32)count;
                // For OUT requests the data stage is copied in before the call, so the driver
                // sends it after the setup packet.
                if(count > 0)
                    Marshal.Copy(buffer, dataBuffer, sizeOfSINGLE_SETUP_TRANSFER, count);
                // The driver reads the header and data from the array and writes its status back
                // into the header part.
                if (!PInvoke.DeviceIoControl(deviceHandle, IOCTL_ADAPT_.SEND_EP0_CONTROL_TRANSFER, dataBuffer, dataBuffer.Length, dataBuffer, dataBuffer.Length, out nBytes, IntPtr.Zero))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                // Same header subtraction as the IN path, so nBytes refers to the data stage only.
                nBytes -= sizeOfSINGLE_SETUP_TRANSFER;

                WinAPI.WinCommon.NTSTATUS NtStatus = (*pSingleSetupTransfer).NtStatus;
                USBD_STATUS UsbdStatus = (*pSingleSetupTransfer).UsbdStatus;
                if (NtStatus != 0)
                    throw new NsUsbNtStatusErrorException(NtStatus);
            }
        }
        private void requestOutThrow(Byte bmRequestType, Byte bRequest, UInt16 wValue, UInt16 wIndex)
        {
            // With no data stage the header alone is passed by reference, with BufferOffset
            // pointing just past it and BufferLength 0.
            int sizeOfSINGLE_SETUP_TRANSFER = Marshal.SizeOf(typeof(SINGLE_SETUP_TRANSFER));

            SINGLE_SETUP_TRANSFER SingleSetupTransfer = new SINGLE_SETUP_TRANSFER();
            SingleSetupTransfer.SetupPacket.bmReqType = bmRequestType;
            SingleSetupTransfer.SetupPacket.bRequest = bRequest;
            SingleSetupTransfer.SetupPacket.wValue = wValue;
            SingleSetupTransfer.SetupPacket.wIndex = wIndex;
            SingleSetupTransfer.SetupPacket.wLength = 0;
            SingleSetupTransfer.SetupPacket.uiTimeOut = requestTimeOutValue;

            SingleSetupTransfer.ucEndpointAddress = 0x00;

            SingleSetupTransfer.IsoPacketLength = 0;

            SingleSetupTransfer.BufferOffset = (UInt32)sizeOfSINGLE_SETUP_TRANSFER;
            SingleSetupTransfer.BufferLength = 0;
            int nBytes;
            // Uses the by-reference overload so that the driver's status lands directly in
            // SingleSetupTransfer.
            if (!DeviceIoControl(deviceHandle, IOCTL_ADAPT_.SEND_EP0_CONTROL_TRANSFER, ref SingleSetupTransfer, sizeOfSINGLE_SETUP_TRANSFER, ref SingleSetupTransfer, sizeOfSINGLE_SETUP_TRANSFER, out nBytes, IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();

            WinAPI.WinCommon.NTSTATUS NtStatus = SingleSetupTransfer.NtStatus;
            USBD_STATUS UsbdStatus = SingleSetupTransfer.UsbdStatus;
            if (NtStatus != 0)
                throw new NsUsbNtStatusErrorException(NtStatus);
        }
        #endregion
        #endregion

        /// <summary>
        /// Root of the object tree: each configuration creates CyUsbInterface objects, which create
        /// alternate settings, which create endpoint objects, so every level uses the Cy
        /// implementations.
        /// </summary>
        protected override BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode)
        {
            return new CyUsbConfiguration(this, index, usbConfigurationDescriptorNode);
        }

        partial class CyUsbConfiguration : BaseUsbConfiguration
        {
            /// <summary>
            /// Delegates everything to the base; only the factory below is specific to this driver.
            /// </summary>
            public CyUsbConfiguration(CyUsbDevice OwnerDevice, int Index, UsbConfigurationDescriptorNode UsbConfigurationDescriptorNode) : base(OwnerDevice, Index, UsbConfigurationDescriptorNode) { }

            /// <summary>
            /// Passes the owning device down so that interfaces can reach its handles for their
            /// IOCTLs.
            /// </summary>
            protected override BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes)
            {
                return new CyUsbInterface(ownerDevice, parent, index, usbInterfaceDescriptorNodes);
            }

            partial class CyUsbInterface : BaseUsbInterface
            {
                /// <summary>
                /// The interface keeps ownerDevice in order to send SELECT_INTERFACE and
                /// GET_ALT_INTERFACE_SETTING on its synchronous handle.
                /// </summary>
                public CyUsbInterface(CyUsbDevice OwnerDevice, IUsbConfiguration Parent, int Index, UsbInterfaceDescriptorNode[] UsbInterfaceDescriptorNodes) : base(OwnerDevice, Parent, Index, UsbInterfaceDescriptorNodes) { }

                /// <summary>
                /// Each alternate setting becomes a CyUsbInterfaceAlternateSetting; stopDataStream
                /// relies on this type when it casts its owning setting.
                /// </summary>
                protected override BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode)
                {
                    return new CyUsbInterfaceAlternateSetting(ownerDevice, parent, index, usbInterfaceDescriptorNode);
                }

                protected override void setAlternateSettingThrow(byte bAlternateSetting)
                {
                    // Only interface index 0 may change its alternate setting; other indices are
                    // rejected before any IOCTL.
                    if (index != 0)
                        throw new OperationNotSupportedNsException(new DeviceErrorDescriptor(
                            "Драйвер позволяет работать только с USB интерфейсом имеющим индекс 0."
                        ));
                    Int32 nBytes;
                    // Only the alternate setting byte is sent, with no interface number; the index
                    // 0 check above keeps the request on the first interface. The Russian message
                    // says that the driver works only with the USB interface at index 0.
                    if (!PInvoke.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.SELECT_INTERFACE, ref bAlternateSetting, 1, out bAlternateSetting, 1, out nBytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }

                /// <summary>
                /// Unlike the select call, this one sends the interface number as its input byte
                /// and expects exactly one byte back, the current alternate setting.
                /// </summary>
                protected override Byte getAlternateSettingThrow()
                {
                    Byte bNumInterface = bInterfaceNumber;
                    Byte bAlternateSetting;
                    Int32 nBytes;
                    if (!PInvoke.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.GET_ALT_INTERFACE_SETTING, ref bNumInterface, 1, out bAlternateSetting, 1, out nBytes, IntPtr.Zero))
                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    if(nBytes != 1)
                        throw new IncorrectNsException(new DeviceErrorDescriptor("CyUSB GET_ALT_INTERFACE_SETTING operation incorrect result"));
                    return bAlternateSetting;
                }


                partial class CyUsbInterfaceAlternateSetting : BaseUsbAlternateSetting
                {
                    /// <summary>
                    /// The alternate setting holds the endpoint list that resetPipeThrow and
                    /// abortPipeThrow index into.
                    /// </summary>
                    public CyUsbInterfaceAlternateSetting(CyUsbDevice OwnerDevice, IUsbInterface Parent, int Index, UsbInterfaceDescriptorNode UsbInterfaceDescriptorNode) : base(OwnerDevice, Parent, Index, UsbInterfaceDescriptorNode) { }

                    /// <summary>
                    /// Each factory maps one endpoint kind to its Cy class. Bulk and interrupt
                    /// endpoints of the same direction share one transfer implementation and differ
                    /// only in the interface they expose.
                    /// </summary>
                    protected override IUsbEndpointBulkOut createBulkOutEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbBulkOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }
                    protected override IUsbEndpointBulkIn createBulkInEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbBulkInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override IUsbEndpointInterruptOut createInterruptOutEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbInterruptOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }
                    protected override IUsbEndpointInterruptIn createInterruptInEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbInterruptInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbIsochronousOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }
                    protected override BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                    {
                        return new CyUsbIsochronousInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
                    }

                    protected override void resetPipeThrow(int EpIndex)
                    {
                        // The pipe is named to the driver by its endpoint address taken from the
                        // descriptor, not by the index.
                        Byte ucEndpointAddress = usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress;
                        Int32 nBytes;
                        if (!PInvoke.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.RESET_PIPE, ref ucEndpointAddress, 1, IntPtr.Zero, 0, out nBytes, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }
                    /// <summary>
                    /// Cancels the outstanding requests on one endpoint, found by its descriptor
                    /// address. The isochronous stopDataStream methods call it to release a stream
                    /// thread blocked in the driver.
                    /// </summary>
                    protected override void abortPipeThrow(int EpIndex)
                    {
                        Byte ucEndpointAddress = usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress;
                        Int32 nBytes;
                        if (!PInvoke.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.ABORT_PIPE, ref ucEndpointAddress, 1, IntPtr.Zero, 0, out nBytes, IntPtr.Zero))
                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                    }

                    /// <summary>
                    /// Write side shared by bulk and interrupt OUT endpoints. Transfers go through
                    /// the device's overlapped handle, and the thread waits on the endpoint's own
                    /// event.
                    /// </summary>
                    class CyUsbBulkOrInterruptOutEndpoint : BaseUsbBulkOrInterruptOutEndpoint
                    {
                        /// <summary>
                        /// Exists only between activate and deactivate; a write outside that window
                        /// has no event to wait on.
                        /// </summary>
                        protected System.Threading.AutoResetEvent eventHandle;
                        /// <summary>
                        /// The base is activated first and then the event is created; deactivate
                        /// undoes these in reverse order.
                        /// </summary>
                        protected override void activate()
                        {
                            base.activate();
                            eventHandle = new System.Threading.AutoResetEvent(false);
                        }
                        protected override void deactivate()
                        {
                            eventHandle.Close();
                            base.deactivate();
                        }
                        public CyUsbBulkOrInterruptOutEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

                        /// <summary>
                        /// The header carries only the endpoint address; the data is passed as the
                        /// second buffer of SEND_NON_EP0_DIRECT. The result is the byte count the
                        /// driver reports, from the call itself or from GetOverlappedResult.
                        /// </summary>
                        protected override Int32 writeDataThrow(ArraySegment<byte> data)
                        {
                            SINGLE_SETUP_TRANSFER SingleSetupTransfer = new SINGLE_SETUP_TRANSFER();
                            SingleSetupTransfer.ucEndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            WinAPI.WinKernelAPI.SafeOverlapped safeOverlapped = new WinAPI.WinKernelAPI.SafeOverlapped();
                            // Each write reuses the endpoint's event in a fresh overlapped
                            // structure; the event is auto-reset, so one completion releases one
                            // waiter.
                            safeOverlapped.ClearAndSetEvent(eventHandle.SafeWaitHandle.DangerousGetHandle());

                            Int32 nBytes;
                            if (data.Count == 0)
                            {
                                // A zero-length write passes no data buffer, which sends a
                                // zero-length packet on the endpoint.
                                if (!CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandleOverlapped, IOCTL_ADAPT_.SEND_NON_EP0_DIRECT, ref SingleSetupTransfer, SINGLE_XXX_TRANSFER_SIZE, IntPtr.Zero, 0, out nBytes, safeOverlapped.GlobalOverlapped))
                                {
                                    // Must be read right after the failed call, before any other
                                    // API call can change the thread's last error.
                                    Int32 Win32Error = Marshal.GetLastWin32Error();
                                    // ERROR_IO_PENDING: the request was queued and
                                    // completes later; any other error fails at once.
                                    if (Win32Error != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING) throw new UsbWin32ErrorNsException(Win32Error);

                                    // Blocks with no timeout; stopping a stuck write depends on
                                    // completion of the request or on the pipe being aborted.
                                    eventHandle.WaitOne();
                                    // The request has completed by this point, so this call
                                    // collects the transferred byte count and the final status.
                                    if (!PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, safeOverlapped.GlobalOverlapped, out nBytes, true))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                }
                            }
                            else
                            {
                                // The array stays pinned until the overlapped request finishes,
                                // because the driver writes or reads it asynchronously; the
                                // finally frees it even on an exception.
                                GCHandle gcHandleDataBuffer = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                                try
                                {
                                    // UnsafeAddrOfPinnedArrayElement points at element
                                    // data.Offset, so exactly data.Count bytes starting at the
                                    // segment are written.
                                    if (!CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandleOverlapped, IOCTL_ADAPT_.SEND_NON_EP0_DIRECT, ref SingleSetupTransfer, SINGLE_XXX_TRANSFER_SIZE, Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset), data.Count, out nBytes, safeOverlapped.GlobalOverlapped))
                                    {
                                        Int32 Win32Error = Marshal.GetLastWin32Error();
                                        if (Win32Error != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING) throw new UsbWin32ErrorNsException(Win32Error);

                                        eventHandle.WaitOne();
                                        if (!PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, safeOverlapped.GlobalOverlapped, out nBytes, true))
                                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                    }
                                }
                                finally
                                {
                                    gcHandleDataBuffer.Free();
                                }
                            }
                            // If DeviceIoControl finished synchronously, nBytes comes from that
                            // call; otherwise it comes from GetOverlappedResult.
                            return nBytes;
                        }
                    }
                    /// <summary>
                    /// Read side shared by bulk and interrupt IN endpoints, built the same way as
                    /// the OUT class with its own event.
                    /// </summary>
                    class CyUsbBulkOrInterruptInEndpoint : BaseUsbBulkOrInterruptInEndpoint
                    {
                        protected System.Threading.AutoResetEvent eventHandle;
                        protected override void activate()
                        {
                            base.activate();
                            eventHandle = new System.Threading.AutoResetEvent(false);
                        }
                        protected override void deactivate()
                        {
                            eventHandle.Close();
                            base.deactivate();
                        }
                        public CyUsbBulkOrInterruptInEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

                        /// <summary>
                        /// Reads up to data.Count bytes into the segment and returns the count the
                        /// driver reports, which can be lower than data.Count on a short packet.
                        /// </summary>
                        unsafe protected override Int32 readDataThrow(ArraySegment<byte> data)
                        {
                            SINGLE_SETUP_TRANSFER SingleSetupTransfer = new SINGLE_SETUP_TRANSFER();
                            SingleSetupTransfer.ucEndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            // Here the event handle is given to the overlapped structure's
                            // constructor, whereas the write path sets it with ClearAndSetEvent.
                            WinAPI.WinKernelAPI.SafeOverlapped safeOverlapped = new WinAPI.WinKernelAPI.SafeOverlapped(eventHandle.SafeWaitHandle.DangerousGetHandle());

                            Int32 nBytes;
                            // fixed keeps the array pinned for the whole call including the wait
                            // in GetOverlappedResult, which blocks until the read completes.
                            fixed (Byte* pData = data.Array)
                            {
                                // The header size passed is SINGLE_SETUP_TRANSFER_SIZE, which
                                // equals SINGLE_XXX_TRANSFER_SIZE because the two structures have
                                // the same layout size.
                                if (!CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandleOverlapped, IOCTL_ADAPT_.SEND_NON_EP0_DIRECT, ref SingleSetupTransfer, SINGLE_SETUP_TRANSFER_SIZE, pData + data.Offset, data.Count, out nBytes, safeOverlapped.GlobalOverlapped))
                                {
                                    // As in the write path, a pending result is the only failure
                                    // that leads to waiting instead of an exception.
                                    Int32 Win32Error = Marshal.GetLastWin32Error();
                                    if (Win32Error != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING) throw new UsbWin32ErrorNsException(Win32Error);

                                    // Waits with bWait set, so the read returns only when the
                                    // driver completes or the pipe is aborted.
                                    if (!PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, safeOverlapped.GlobalOverlapped, out nBytes, true))
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                }
                            }
                            // Only the first nBytes of the segment hold new data; the remaining
                            // bytes keep whatever they held before.
                            return nBytes;
                        }
                    }

                    /// <summary>
                    /// Adds only the bulk OUT marker interface; all transfer logic is inherited.
                    /// </summary>
                    class CyUsbBulkOutEndpoint : CyUsbBulkOrInterruptOutEndpoint, IUsbEndpointBulkOut
                    {
                        public CyUsbBulkOutEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary>
                    /// Adds the bulk IN marker interface to the shared read implementation.
                    /// </summary>
                    class CyUsbBulkInEndpoint : CyUsbBulkOrInterruptInEndpoint, IUsbEndpointBulkIn
                    {
                        public CyUsbBulkInEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }

                    /// <summary>
                    /// Interrupt OUT uses the same overlapped write as bulk OUT.
                    /// </summary>
                    class CyUsbInterruptOutEndpoint : CyUsbBulkOrInterruptOutEndpoint, IUsbEndpointInterruptOut
                    {
                        public CyUsbInterruptOutEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }
                    /// <summary>
                    /// Interrupt IN uses the same overlapped read as bulk IN.
                    /// </summary>
                    class CyUsbInterruptInEndpoint : CyUsbBulkOrInterruptInEndpoint, IUsbEndpointInterruptIn
                    {
                        public CyUsbInterruptInEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
                    }



                    partial class CyUsbIsochronousInEndpoint : BaseUsbIsochronousInEndpoint
                    {
                        /// <summary>
                        /// Asks the driver to use TransferSize bytes per request on this endpoint
                        /// and returns whether the IOCTL succeeded. startDataStreamThrow passes the
                        /// data part of one block.
                        /// </summary>
                        protected bool setTransferSize(UInt32 TransferSize)
                        {
                            SET_TRANSFER_SIZE_INFO SetTransferSizeInfo = new SET_TRANSFER_SIZE_INFO();
                            SetTransferSizeInfo.EndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            SetTransferSizeInfo.TransferSize = TransferSize;
                            int nBytes;
                            return CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.SET_TRANSFER_SIZE, ref SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out nBytes, IntPtr.Zero);
                        }
                        /// <summary>
                        /// Success requires both a successful IOCTL and a full 5-byte reply.
                        /// TransferSize is assigned whichever way the call goes, so it is
                        /// meaningful only when true is returned.
                        /// </summary>
                        protected bool getTransferSize(out UInt32 TransferSize)
                        {
                            SET_TRANSFER_SIZE_INFO SetTransferSizeInfo = new SET_TRANSFER_SIZE_INFO();
                            SetTransferSizeInfo.EndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            int nBytes;
                            bool succeeded = CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.GET_TRANSFER_SIZE, ref SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out nBytes, IntPtr.Zero) && nBytes == SET_TRANSFER_SIZE_INFO.Marshal_SizeOf;
                            TransferSize = SetTransferSizeInfo.TransferSize;
                            return succeeded;
                        }




                        /// <summary>
                        /// Created in activate and closed in deactivate, like the event of the bulk
                        /// endpoints.
                        /// </summary>
                        protected System.Threading.AutoResetEvent eventHandle;
                        /// <summary>
                        /// Set when a stream starts; IsDataStream returns it only while the
                        /// endpoint is active.
                        /// </summary>
                        protected bool isDataStream;


                        /// <summary>
                        /// The reading thread started by startDataStreamThrow; stopDataStream waits
                        /// for it and then clears the reference.
                        /// </summary>
                        protected System.Threading.Thread dataStreamThread;
                        /// <summary>
                        /// Set by stopDataStream and cleared before each start; the stream thread
                        /// uses it as its signal to end.
                        /// </summary>
                        protected bool dataStreamStopRequest;
                        /// <summary>
                        /// Number of iso packets in one request block, so one block carries this
                        /// many times MaxPacketSize bytes of data.
                        /// </summary>
                        protected int PacketsInInquiry;
                        /// <summary>
                        /// Number of requests to keep pending in the driver, either given by the
                        /// caller or the default of 16.
                        /// </summary>
                        protected int _inquirysInPendingQueue;
                        /// <summary>
                        /// These four sizes describe one block. Descriptions is packets times the
                        /// packet info size, header plus descriptions is the offset where data
                        /// begins, and total is the stride between blocks in QueueBuffer.
                        /// </summary>
                        protected int UrbBlockPacketsDescriptionSize;
                        protected int UrbBlockHeaderAndPacketsDescriptonSize;
                        protected int UrbBlockPacketsDataSize;
                        protected int UrbBlockTotalSize;
                        /// <summary>
                        /// Backing storage for every block, InquirysInBuffer blocks back to back,
                        /// each UrbBlockTotalSize bytes.
                        /// </summary>
                        protected Byte[] QueueBuffer;
                        protected int InquirysInBuffer;
                        /// <summary>
                        /// Begin and End bound the ring inside QueueBuffer, and pointer arithmetic
                        /// on them is valid only while that array stays at a fixed address.
                        /// </summary>
                        protected unsafe Byte* QueueBufferBegin;
                        protected unsafe Byte* QueueBufferEnd;


                        protected const int defaultInquirysInWaitQueue = 16;    // Количество запросов в очереди по умолчанию

                        /// <summary>
                        /// Count of blocks not yet holding data; startDataStreamThrow sets it to
                        /// the full block count.
                        /// </summary>
                        private int QueueBufferUrbsCountEmpty;
                        /// <summary>
                        /// Read position in the ring, the counterpart of QueueBufferHead on the OUT
                        /// endpoint.
                        /// </summary>
                        protected unsafe Byte* QueueBufferTail;
                        protected override void activate()
                        {
                            base.activate();
                            eventHandle = new System.Threading.AutoResetEvent(false);
                        }
                        protected override void deactivate()
                        {
                            eventHandle.Close();
                            base.deactivate();
                        }


                        public CyUsbIsochronousInEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

                        /// <summary>
                        /// Throws through throwIfNotActive when the endpoint is not active, instead
                        /// of returning a stale flag.
                        /// </summary>
                        public bool IsDataStream
                        {
                            get
                            {
                                throwIfNotActive();
                                return isDataStream;
                            }
                        }

                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
                        {
                            // If a pending count is given, inquirysInBuffer is kept as passed. If
                            // none is given, the buffer is raised to at least 16 blocks and 16
                            // requests are kept pending. For example, (4, null) gives 16 blocks
                            // and 16 pending requests, while (4, 2) keeps 4 blocks with 2 pending.
                            PacketsInInquiry = packetsInInquiry;
                            if (inquirysInPendingQueue.HasValue) this._inquirysInPendingQueue = inquirysInPendingQueue.Value;
                            else { if (inquirysInBuffer < defaultInquirysInWaitQueue) inquirysInBuffer = defaultInquirysInWaitQueue; _inquirysInPendingQueue = defaultInquirysInWaitQueue; }

                            // Each request block is laid out as header, then one packet descriptor
                            // per packet, then packetsInInquiry packets of MaxPacketSize data. For
                            // 8 packets of 1024 bytes the data part is 8192 bytes.
                            UrbBlockPacketsDescriptionSize = packetsInInquiry * UsbIsoPacketInfo.Marshal_SizeOf;
                            UrbBlockHeaderAndPacketsDescriptonSize = SINGLE_XXX_TRANSFER_SIZE + UrbBlockPacketsDescriptionSize;
                            UrbBlockPacketsDataSize = packetsInInquiry * usbEndpointDescriptor.MaxPacketSize;
                            UrbBlockTotalSize = UrbBlockHeaderAndPacketsDescriptonSize + UrbBlockPacketsDataSize;
                            // Records the block count after the possible raise to 16, so the
                            // fields and QueueBuffer agree.
                            InquirysInBuffer = inquirysInBuffer;

                            QueueBufferUrbsCountEmpty = inquirysInBuffer;
                            // The queue buffer holds inquirysInBuffer whole blocks back to back;
                            // wrapping at QueueBufferEnd depends on the total being an exact
                            // multiple of UrbBlockTotalSize.
                            QueueBuffer = new byte[inquirysInBuffer * UrbBlockTotalSize];
                            // The driver transfer size is set to the data part of one block so
                            // each request carries exactly one block of packets.
                            bool succeeded = setTransferSize((UInt32)UrbBlockPacketsDataSize);

                            // The stop flag is cleared before the thread starts so a stale request
                            // from an earlier stream cannot end the new one at once.
                            dataStreamStopRequest = false;
                            isDataStream = true;
                            // All the fields above are written before Start, so the new thread
                            // sees the final sizes and buffer once it begins.
                            dataStreamThread = new System.Threading.Thread(isoReadThreadFunction);
                            // Highest priority so the thread can keep requests queued on time for
                            // the isochronous schedule.
                            dataStreamThread.Priority = System.Threading.ThreadPriority.Highest;
                            dataStreamThread.Start();
                        }


                        protected override void stopDataStream()
                        {
                            // The flag alone may not end the thread if it is blocked in the
                            // driver, so the loop below aborts the pipe until the thread exits.
                            dataStreamStopRequest = true;
                            // Ждем завершения потока
                            while(!dataStreamThread.Join(1000))
                                ((CyUsbInterfaceAlternateSetting)ownerUsbAltSet).abortPipeThrow(index);
                            // Cleared so that a later start creates a fresh thread.
                            dataStreamThread = null;
                        }
                    }

                    partial class CyUsbIsochronousOutEndpoint : BaseUsbIsochronousOutEndpoint
                    {
                        /// <summary>
                        /// Same transfer size request as on the IN endpoint, here for the OUT
                        /// endpoint's address.
                        /// </summary>
                        protected bool setTransferSize(UInt32 TransferSize)
                        {
                            SET_TRANSFER_SIZE_INFO SetTransferSizeInfo = new SET_TRANSFER_SIZE_INFO();
                            SetTransferSizeInfo.EndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            SetTransferSizeInfo.TransferSize = TransferSize;
                            int nBytes;
                            return CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.SET_TRANSFER_SIZE, ref SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out nBytes, IntPtr.Zero);
                        }
                        /// <summary>
                        /// Same rule as on the IN endpoint: true only with a full 5-byte reply.
                        /// </summary>
                        protected bool getTransferSize(out UInt32 TransferSize)
                        {
                            SET_TRANSFER_SIZE_INFO SetTransferSizeInfo = new SET_TRANSFER_SIZE_INFO();
                            SetTransferSizeInfo.EndpointAddress = usbEndpointDescriptor.bEndpointAddress;
                            int nBytes;
                            bool succeeded = CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandle, IOCTL_ADAPT_.GET_TRANSFER_SIZE, ref SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out SetTransferSizeInfo, SET_TRANSFER_SIZE_INFO.Marshal_SizeOf, out nBytes, IntPtr.Zero) && nBytes == SET_TRANSFER_SIZE_INFO.Marshal_SizeOf;
                            TransferSize = SetTransferSizeInfo.TransferSize;
                            return succeeded;
                        }




                        /// <summary>
                        /// Per-endpoint event with the same activate and deactivate lifetime as on
                        /// the other endpoint classes.
                        /// </summary>
                        protected System.Threading.AutoResetEvent eventHandle;
                        protected bool isDataStream;


                        protected System.Threading.Thread dataStreamThread;
                        protected bool dataStreamStopRequest;
                        /// <summary>
                        /// The stream fields match those of the IN endpoint, with the same block
                        /// layout and sizes.
                        /// </summary>
                        protected int PacketsInInquiry;
                        protected int _inquirysInPendingQueue;
                        protected int UrbBlockPacketsDescriptionSize;
                        protected int UrbBlockHeaderAndPacketsDescriptonSize;
                        protected int UrbBlockPacketsDataSize;
                        protected int UrbBlockTotalSize;
                        protected Byte[] QueueBuffer;
                        protected int InquirysInBuffer;
                        protected unsafe Byte* QueueBufferBegin;
                        protected unsafe Byte* QueueBufferEnd;


                        protected const int defaultInquirysInWaitQueue = 16;    // Количество запросов в очереди по умолчанию

                        /// <summary>
                        /// Write position in the ring: writeDataStreamThrow fills the block at the
                        /// head and then advances it by one block, wrapping at QueueBufferEnd.
                        /// </summary>
                        protected unsafe Byte* QueueBufferHead;
                        /// <summary>
                        /// Counts filled blocks waiting for the stream thread; writeDataStreamThrow
                        /// releases it once per block.
                        /// </summary>
                        private System.Threading.Semaphore QueueBufferRequestUrbsSemaphore;
                        /// <summary>
                        /// Counts free blocks that callers may fill; writeDataStreamThrow waits on
                        /// it before writing.
                        /// </summary>
                        private System.Threading.Semaphore QueueBufferEmptyUrbsSemaphore;
                        protected override void activate()
                        {
                            base.activate();
                            eventHandle = new System.Threading.AutoResetEvent(false);
                        }
                        protected override void deactivate()
                        {
                            eventHandle.Close();
                            base.deactivate();
                        }


                        public CyUsbIsochronousOutEndpoint(CyUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

                        public bool IsDataStream
                        {
                            get
                            {
                                throwIfNotActive();
                                return isDataStream;
                            }
                        }

                        /// <summary>
                        /// Computes the same block layout as the IN endpoint, including the default
                        /// of 16 when no pending count is given, and then starts the writing
                        /// thread.
                        /// </summary>
                        protected override void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue)
                        {
                            PacketsInInquiry = packetsInInquiry;
                            if (inquirysInPendingQueue.HasValue) this._inquirysInPendingQueue = inquirysInPendingQueue.Value;
                            else { if (inquirysInBuffer < defaultInquirysInWaitQueue) inquirysInBuffer = defaultInquirysInWaitQueue; _inquirysInPendingQueue = defaultInquirysInWaitQueue; }

                            UrbBlockPacketsDescriptionSize = packetsInInquiry * UsbIsoPacketInfo.Marshal_SizeOf;
                            UrbBlockHeaderAndPacketsDescriptonSize = SINGLE_XXX_TRANSFER_SIZE + UrbBlockPacketsDescriptionSize;
                            UrbBlockPacketsDataSize = packetsInInquiry * usbEndpointDescriptor.MaxPacketSize;
                            UrbBlockTotalSize = UrbBlockHeaderAndPacketsDescriptonSize + UrbBlockPacketsDataSize;
                            InquirysInBuffer = inquirysInBuffer;

                            // One ring of inquirysInBuffer blocks; for example, 16 blocks of total
                            // size T take 16 times T bytes.
                            QueueBuffer = new byte[inquirysInBuffer * UrbBlockTotalSize];

                            // Both semaphores start at 0 with room for one more than the block
                            // count, leaving a spare slot for the extra release made on stop.
                            QueueBufferRequestUrbsSemaphore = new System.Threading.Semaphore(0, inquirysInBuffer + 1);
                            QueueBufferEmptyUrbsSemaphore = new System.Threading.Semaphore(0, inquirysInBuffer + 1);


                            dataStreamStopRequest = false;
                            isDataStream = true;
                            // The thread runs isoWriteThreadFunction after the semaphores and
                            // buffer exist, so writers never see them missing while the stream
                            // runs.
                            dataStreamThread = new System.Threading.Thread(isoWriteThreadFunction);
                            dataStreamThread.Priority = System.Threading.ThreadPriority.Highest;
                            dataStreamThread.Start();
                        }


                        /// <summary>
                        /// Queues one block of data for the stream thread. Each call consumes
                        /// exactly UrbBlockPacketsDataSize bytes from DataBuffer, and
                        /// Buffer.BlockCopy counts offsets in bytes even when DataBuffer has wider
                        /// elements.
                        /// </summary>
                        unsafe protected override void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset)
                        {
                            // Blocks until the stream thread reports a free block; the check after
                            // the wait turns a release made by stop into an error instead of a
                            // write.
                            QueueBufferEmptyUrbsSemaphore.WaitOne();
                            if (!isDataStream || dataStreamStopRequest)
                                throw new InvalidOperationNsException();
                            *((SINGLE_ISO_TRANSFER*)QueueBufferHead) = new SINGLE_ISO_TRANSFER(usbEndpointDescriptor.bEndpointAddress, SINGLE_XXX_TRANSFER_SIZE, UrbBlockPacketsDescriptionSize, 0, 0);
                            // The head now marks where the data part of this block begins.
                            QueueBufferHead += UrbBlockHeaderAndPacketsDescriptonSize;
                            // The caller must supply at least UrbBlockPacketsDataSize bytes from
                            // DataBufferOffset; BlockCopy copies exactly that many.
                            System.Buffer.BlockCopy(DataBuffer, DataBufferOffset, QueueBuffer, (int)(QueueBufferHead - QueueBufferBegin), UrbBlockPacketsDataSize);
                            // The head moves past the data to the start of the next block, one
                            // UrbBlockTotalSize after where this call began.
                            QueueBufferHead += UrbBlockPacketsDataSize;
                            // Blocks fill the buffer in order and the head returns to the start
                            // after the last one, forming a ring.
                            if (QueueBufferHead >= QueueBufferEnd)
                                QueueBufferHead = QueueBufferBegin;

                            // Hands the filled block to the stream thread.
                            QueueBufferRequestUrbsSemaphore.Release();
                        }

                        /// <summary>
                        /// Stops the stream by raising the flag, waking both sides, waiting for the
                        /// thread, and only then discarding the semaphores.
                        /// </summary>
                        protected override void stopDataStream()
                        {
                            dataStreamStopRequest = true;
                            // The extra releases wake a stream thread waiting for a filled block
                            // and a writer waiting for a free block so both can see the stop flag.
                            QueueBufferRequestUrbsSemaphore.Release();
                            QueueBufferEmptyUrbsSemaphore.Release();
                            // Ждем завершения потока
                            while (!dataStreamThread.Join(1000))
                                ((CyUsbInterfaceAlternateSetting)ownerUsbAltSet).abortPipeThrow(index);
                            dataStreamThread = null;
                            // Semaphores are dropped after the thread has ended so nothing still
                            // waits on them.
                            QueueBufferRequestUrbsSemaphore = null;
                            QueueBufferEmptyUrbsSemaphore = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Driver descriptor that BaseSetupDiDriver uses to find and open devices; it also reports
        /// the driver's name and the limits on what it can do.
        /// </summary>
        class CyUsbDriver : BaseSetupDiDriver
        {
            /// <summary>
            /// The driver is opened for read and write with shared access, and found through its
            /// device interface class GUID.
            /// </summary>
            public CyUsbDriver() : base(WinAPI.WinKernelAPI.NativeFileAccess.Write | WinAPI.WinKernelAPI.NativeFileAccess.Read, WinAPI.WinKernelAPI.NativeFileShare.Read | WinAPI.WinKernelAPI.NativeFileShare.Write, WinAPI.WinKernelAPI.NativeFileMode.Open, new Guid("{DE5A6939-41C8-47d4-91D6-258888B8724B}")) { }
            /// <summary>
            /// Receives both handles from the base: the plain one for control IOCTLs and the
            /// overlapped one for bulk, interrupt and iso data.
            /// </summary>
            protected override IUsbDevice createUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            {
                return new CyUsbDevice(handle, handleOverlapped);
            }

            /// <summary>
            /// Fixed display name for this driver.
            /// </summary>
            public override string Name
            {
                get { return "CyUsb"; }
            }
            public override UsbDriverRestrictions DriverRestrictions
            {
                // Flags the features this driver restricts: several interfaces, locking and
                // configuration selection, matching the refusals in the shown code.
                get { return (UsbDriverRestrictions.MultipleInterfaces | UsbDriverRestrictions.Locking | UsbDriverRestrictions.ConfigurationSelection); }
            }
        }
    }
}

/*
 * Declares the EZ-USB driver interop types: the IOCTL names and the sequential structures passed
 * to DeviceIoControl as input or output. Most structures cache Marshal_SizeOf, which callers pass
 * as nInBufferSize. The two USBD information structures instead carry a fixed 64-bit size. Field
 * order and types define the marshalled layout, so reordering or retyping a field changes what the
 * driver reads.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Коды запросов драйвера EZ-USB под именами, которыми пользуется EzUsbDeviceBase.
    /// </summary>
    internal enum IOCTL : uint
    {
        /// <summary>
        /// The name and the code differ here: the value sent is IOCTL_EZUSB.GET_PIPE_INFO.
        /// </summary>
        EZUSB_IOCTL_GET_INTERFACE = IOCTL_EZUSB.GET_PIPE_INFO,
        EZUSB_IOCTL_GET_DEVICE_DESCRIPTOR = IOCTL_EZUSB.GET_DEVICE_DESCRIPTOR,
        EZUSB_IOCTL_GET_CONFIGURATION_DESCRIPTOR = IOCTL_EZUSB.GET_CONFIGURATION_DESCRIPTOR,
        EZUSB_IOCTL_RESET_PIPE = IOCTL_EZUSB.RESETPIPE,
        EZUSB_IOCTL_ABORT_PIPE = IOCTL_EZUSB.ABORTPIPE,
        EZUSB_IOCTL_SET_INTERFACE = IOCTL_EZUSB.SETINTERFACE,
        EZUSB_IOCTL_GET_STRING_DESCRIPTOR = IOCTL_EZUSB.GET_STRING_DESCRIPTOR,
        EZUSB_IOCTL_IN_BULK = IOCTL_EZUSB.BULK_READ,
        EZUSB_IOCTL_OUT_BULK = IOCTL_EZUSB.BULK_WRITE,
        EZUSB_IOCTL_GET_CURRENT_FRAME_NUMBER = IOCTL_EZUSB.GET_CURRENT_FRAME_NUMBER,
        /// <summary>
        /// The name and the code differ here as well: the value sent is
        /// IOCTL_EZUSB.VENDOR_OR_CLASS_REQUEST.
        /// </summary>
        EZUSB_IOCTL_GET_CONTROL_PIPE = IOCTL_EZUSB.VENDOR_OR_CLASS_REQUEST,
        EZUSB_IOCTL_START_ISO = IOCTL_EZUSB.START_ISO_STREAM,
        EZUSB_IOCTL_STOP_ISO = IOCTL_EZUSB.STOP_ISO_STREAM,
        EZUSB_IOCTL_READ_ISO_BUFFER = IOCTL_EZUSB.READ_ISO_BUFFER,
        EZUSB_IOCTL_GET_DRIVER_VERSION = IOCTL_EZUSB.GET_DRIVER_VERSION,
    }

    /// <summary>Запрос VENDOR/CLASS по точке 0 (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VENDOR_OR_CLASS_REQUEST_CONTROL
    {
        /// <summary>
        /// Computed once, when the type is initialized; its value depends on the underlying types
        /// of the three control-transfer enums.
        /// </summary>
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(VENDOR_OR_CLASS_REQUEST_CONTROL));

        public ControlTransferDirection direction;
        public ControlTransferRequestType requestType;
        public ControlTransferRecipient recipient;
        public byte requestTypeReservedBits;
        public byte request;
        /// <summary>
        /// These are the wValue and wIndex fields of the setup packet.
        /// </summary>
        public ushort value;
        public ushort index;
    }

    /// <summary>Bulk-передача по номеру канала (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BULK_TRANSFER_CONTROL
    {
        /// <summary>
        /// One int, so the marshalled size is 4 bytes.
        /// </summary>
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(BULK_TRANSFER_CONTROL));

        public int pipeNum;
    }

    /// <summary>Параметры изохронного потока (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ISO_TRANSFER_CONTROL
    {
        /// <summary>
        /// Five ints, so the marshalled size is 20 bytes.
        /// </summary>
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(ISO_TRANSFER_CONTROL));

        public int PipeNum;
        public int PacketSize;
        public int PacketCount;
        public int FramesPerBuffer;
        public int BufferCount;
    }

    /// <summary>Выбор настройки интерфейса (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SET_INTERFACE_IN
    {
        /// <summary>
        /// Two bytes with no padding, so the marshalled size is 2 bytes.
        /// </summary>
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(SET_INTERFACE_IN));

        public byte interfaceNum;
        public byte alternateSetting;
    }

    /// <summary>Запрос строкового дескриптора (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GET_STRING_DESCRIPTOR_IN
    {
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(GET_STRING_DESCRIPTOR_IN));

        public byte Index;
        public UsbLanguageId LanguageId;
    }

    /// <summary>Версия драйвера EZ-USB (ezusbsys.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class EZUSB_DRIVER_VERSION
    {
        /// <summary>
        /// Declared as a class, so it is passed by reference; three ushorts give a marshalled size
        /// of 6 bytes.
        /// </summary>
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(EZUSB_DRIVER_VERSION));

        public ushort MajorVersion;
        public ushort MinorVersion;
        public ushort BuildVersion;
    }

    /// <summary>Описатель изохронного пакета (usb.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct USBD_ISO_PACKET_DESCRIPTOR
    {
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(USBD_ISO_PACKET_DESCRIPTOR));

        public int Offset;
        public int Length;
        public USBD_STATUS Status;
    }

    /// <summary>Сведения об интерфейсе без массива каналов (usb.h); размер - для 64-битного драйвера.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct USBD_INTERFACE_INFORMATION
    {
        /// <summary>
        /// Fixed rather than computed, because IntPtr follows the bitness of the calling process.
        /// In the 64-bit layout the six bytes and the ushort take 8 bytes, the handle ends at 16,
        /// NumberOfPipes ends at 20, and 8-byte alignment pads the total to 24.
        /// </summary>
        public const int Marshal_SizeOf_64 = 24;

        public ushort Length;
        public byte InterfaceNumber;
        public byte AlternateSetting;
        public byte Class;
        public byte SubClass;
        public byte Protocol;
        public byte Reserved;
        public IntPtr InterfaceHandle;
        public uint NumberOfPipes;
    }

    /// <summary>Сведения о канале (usb.h); размер - для 64-битного драйвера.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct USBD_PIPE_INFORMATION
    {
        /// <summary>
        /// In the 64-bit layout the ushort and two bytes end at 4, PipeType ends at 8, the handle
        /// at 16, and the two uints at 24.
        /// </summary>
        public const int Marshal_SizeOf_64 = 24;

        public ushort MaximumPacketSize;
        public byte EndpointAddress;
        public byte Interval;
        public int PipeType;
        public IntPtr PipeHandle;
        public uint MaximumTransferSize;
        public uint PipeFlags;
    }

    /// <summary>Получатель стандартного запроса (USB 2.0, 9.3.1).</summary>
    internal enum UsbRequestRecipient : byte
    {
        /// <summary>
        /// This is the recipient value in the low bits of bmRequestType.
        /// </summary>
        Device = 0,
    }
}

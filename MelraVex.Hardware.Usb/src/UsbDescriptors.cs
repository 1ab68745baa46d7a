using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Дескриптор USB устройства (USB 2.0, 9.6.1). Класс, чтобы драйверы заполняли его как выходной буфер.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class UsbDeviceDescriptor
    {
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(UsbDeviceDescriptor));

        public byte bLength;
        public byte bDescriptorType;
        public ushort bcdUSB;
        public byte bDeviceClass;
        public byte bDeviceSubClass;
        public byte bDeviceProtocol;
        public byte bMaxPacketSize0;
        public ushort idVendor;
        public ushort idProduct;
        public ushort bcdDevice;
        public byte iManufacturer;
        public byte iProduct;
        public byte iSerialNumber;
        public byte bNumConfigurations;
    }

    /// <summary>
    /// Дескриптор конфигурации (USB 2.0, 9.6.3).
    /// </summary>
    public class UsbConfigurationDescriptor
    {
        public byte bLength;
        public byte bDescriptorType;
        public ushort wTotalLength;
        public byte bNumInterfaces;
        public byte bConfigurationValue;
        public byte iConfiguration;
        public byte bmAttributes;
        public byte MaxPower;
    }

    /// <summary>
    /// Дескриптор настройки интерфейса (USB 2.0, 9.6.5).
    /// </summary>
    public class UsbInterfaceDescriptor
    {
        public byte bLength;
        public byte bDescriptorType;
        public byte bInterfaceNumber;
        public byte bAlternateSetting;
        public byte bNumEndpoints;
        public byte bInterfaceClass;
        public byte bInterfaceSubClass;
        public byte bInterfaceProtocol;
        public byte iInterface;
    }

    /// <summary>
    /// Дескриптор точки доступа (USB 2.0, 9.6.6).
    /// </summary>
    public class UsbEndpointDescriptor
    {
        public byte bLength;
        public byte bDescriptorType;
        public byte bEndpointAddress;
        public byte bmAttributes;
        public ushort wMaxPacketSize;
        public byte bInterval;

        /// <summary>
        /// Bytes per (micro)frame: bits 10..0 are the packet size, bits 12..11 the number of
        /// additional transactions of a high-bandwidth endpoint (1024 | 2 &lt;&lt; 11 gives 3072).
        /// </summary>
        public int MaxPacketSize
        {
            get { return (wMaxPacketSize & 0x7FF) * (1 + ((wMaxPacketSize >> 11) & 3)); }
        }
    }

    /// <summary>
    /// Результат приема одного изохронного пакета.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UsbIsoPacketInfo
    {
        public static readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(UsbIsoPacketInfo));

        public int Length;
        public USBD_STATUS Status;
    }
}

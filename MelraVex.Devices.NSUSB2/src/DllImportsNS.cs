/*
 * Declares the Windows native calls used to find and query USB devices. Configuration Manager
 * functions walk the device tree and read node properties, and kernel32 functions open a device by
 * symbolic name and send it I/O control requests. USBDevice wraps two requests: one fills a
 * USB_DEVICE_DESCRIPTOR directly, and the other reads a string descriptor into a 256-byte buffer
 * and decodes its text. The descriptor methods take a handle that CreateFile returns and
 * CloseHandle releases.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MelraVex.DllImportsNS
{
    /// <summary>
    /// Функции Configuration Manager (дерево устройств Windows)
    /// </summary>
    public static class CfgMgr32
    {
        /// <summary>
        /// These values are passed as ulProperty to CM_Get_DevNode_Registry_Property. That
        /// parameter is an int, so callers cast.
        /// </summary>
        public enum DevRegProperty : uint
        {
            DeviceDescription = 0x01,   // CM_DRP_DEVICEDESC
            HardwareId = 0x02,          // CM_DRP_HARDWAREID
            ClassGuid = 0x09,           // CM_DRP_CLASSGUID
            FriendlyName = 0x0D,        // CM_DRP_FRIENDLYNAME
            LocationInfo = 0x0E,        // CM_DRP_LOCATION_INFORMATION
            EnumeratorName = 0x17       // CM_DRP_ENUMERATOR_NAME
        }

        /// <summary>
        /// The W entry point matches CharSet.Unicode. A null pDeviceID with flags 0 locates the
        /// root node of the device tree. Like the other CM functions, it returns 0 on success.
        /// </summary>
        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode, EntryPoint = "CM_Locate_DevNodeW")]
        public static extern int CM_Locate_DevNode(out IntPtr pdnDevInst, string pDeviceID, int ulFlags);

        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Get_Device_ID_Size(out int pulLen, IntPtr dnDevInst, uint ulFlags);

        [DllImport("cfgmgr32.dll", EntryPoint = "CM_Get_Device_IDW")]
        public static extern int CM_Get_Device_ID(IntPtr dnDevInst, IntPtr buffer, int bufferLen, int ulFlags);

        /// <summary>
        /// The A entry point writes ANSI text into buffer. pulLength goes in as the buffer size in
        /// bytes and comes back as the size needed or written.
        /// </summary>
        [DllImport("cfgmgr32.dll", EntryPoint = "CM_Get_DevNode_Registry_PropertyA")]
        public static extern int CM_Get_DevNode_Registry_Property(IntPtr dnDevInst, int ulProperty, IntPtr pulRegDataType,
            IntPtr buffer, ref uint pulLength, int ulFlags);

        /// <summary>
        /// Child and sibling lookups are combined to walk the tree node by node; a nonzero result
        /// means there is no such node or the call failed.
        /// </summary>
        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Get_Child(ref IntPtr pdnDevInst, IntPtr dnDevInst, uint ulFlags);

        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Get_Sibling(ref IntPtr pdnDevInst, IntPtr dnDevInst, uint ulFlags);
    }

    public static class SetupAPI
    {
        /// <summary>
        /// CreateFile returns this value on failure, so compare its result with this before using
        /// the handle.
        /// </summary>
        public static readonly IntPtr InvalidHandleValue = new IntPtr(-1);
    }

    /// <summary>
    /// Стандартный дескриптор USB-устройства (18 байт)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_DEVICE_DESCRIPTOR
    {
        /// <summary>
        /// With Pack = 1, these fields in this order marshal to exactly 18 bytes. Changing a type
        /// or the order changes Marshal.SizeOf, and GetDeviceDescriptor then rejects every answer.
        /// </summary>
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
    /// Доступ к USB-устройству по символическому имени через драйвер EZ-USB
    /// </summary>
    public static class USBDevice
    {
        private const uint IOCTL_Ezusb_GET_DEVICE_DESCRIPTOR = 0x222004;
        private const uint IOCTL_Ezusb_GET_STRING_DESCRIPTOR = 0x222044;

        /// <summary>
        /// Pack = 1 makes this 3 bytes, the index followed by a 2-byte language id. That size is
        /// sent as inBufferSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct GET_STRING_DESCRIPTOR_IN
        {
            public byte Index;
            public ushort LanguageId;
        }

        /// <summary>
        /// SetLastError lets a caller read the failure code with Marshal.GetLastWin32Error after an
        /// invalid handle comes back.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFile(string fileName, FileAccess fileAccess, FileShare fileShare, IntPtr securityAttributes,
            FileMode creationDisposition, FileAttributes flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The two overloads differ only in how the buffers are marshalled: a struct passed by ref
        /// for the device descriptor, and a 3-byte request in with a byte array out for strings.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, int inBufferSize,
            ref USB_DEVICE_DESCRIPTOR outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, ref GET_STRING_DESCRIPTOR_IN inBuffer, int inBufferSize,
            byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

        public static bool GetDeviceDescriptor(IntPtr handle, ref USB_DEVICE_DESCRIPTOR descriptor)
        {
            int returned;
            // Success needs both the driver call and a full 18-byte answer; a shorter answer
            // counts as failure even when the call itself succeeded.
            return DeviceIoControl(handle, IOCTL_Ezusb_GET_DEVICE_DESCRIPTOR, IntPtr.Zero, 0, ref descriptor,
                Marshal.SizeOf(typeof(USB_DEVICE_DESCRIPTOR)), out returned, IntPtr.Zero)
                && returned == Marshal.SizeOf(typeof(USB_DEVICE_DESCRIPTOR));
        }

        /// <summary>
        /// Строковый дескриптор: bLength, bDescriptorType, далее текст в UTF-16LE
        /// </summary>
        public static bool GetStringDescriptor(IntPtr handle, byte index, ref string value, ushort languageId)
        {
            GET_STRING_DESCRIPTOR_IN request = new GET_STRING_DESCRIPTOR_IN { Index = index, LanguageId = languageId };
            // A string descriptor's length byte is at most 255, so 256 bytes hold any of them.
            byte[] buffer = new byte[256];
            int returned;
            if (!DeviceIoControl(handle, IOCTL_Ezusb_GET_STRING_DESCRIPTOR, ref request, Marshal.SizeOf(typeof(GET_STRING_DESCRIPTOR_IN)),
                buffer, buffer.Length, out returned, IntPtr.Zero) || returned < 2)
                return false;
            // bLength counts the 2 header bytes plus the text, and the limit by returned keeps
            // decoding within what the driver wrote. Example: bLength 10 with 10 returned gives 8
            // bytes, which is 4 UTF-16 characters. bLength 1 gives Max(0, -1) = 0, an empty
            // string. On failure value is left unchanged.
            int length = Math.Min(buffer[0], returned);
            value = Encoding.Unicode.GetString(buffer, 2, Math.Max(0, length - 2));
            return true;
        }
    }
}

/*
 * Declares the user32 pieces for device arrival and removal notices. RegisterDeviceNotification
 * takes a window and a DEV_BROADCAST_DEVICEINTERFACE filter built from an interface class GUID,
 * and the system then sends that window WM_DEVICECHANGE messages. Each message's wParam is a
 * WM_DEVICECHANGE_WPARAM code. For arrival and removal, lParam points to a block starting with
 * DEV_BROADCAST_HDR, whose device type tells which layout follows. The returned SafeNotifyHandle
 * unregisters when released.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.WinAPI
{
    public static class WinUserAPI
    {
        public const int WM_DEVICECHANGE = 0x0219;

        #region HDR HEADER

        /// <summary>
        /// A class with sequential layout is marshaled by reference, so the native call receives a
        /// pointer to a copy of these three 4-byte fields, 12 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DEV_BROADCAST_HDR
        {
            public static uint Marshal_SizeOf = (uint)Marshal.SizeOf(typeof(DEV_BROADCAST_HDR));

            public UInt32 dbcc_size;
            public DBT_DEVTYP_ dbcc_devicetype;
            public UInt32 dbcc_reserved;
            public DEV_BROADCAST_HDR() { }
        }

        /// <summary>
        /// Fields continue after the base class: the 16-byte GUID sits at offset 12 and dbcc_name
        /// at 28. dbcc_name is the first character of a name that received blocks carry in full
        /// from that offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DEV_BROADCAST_DEVICEINTERFACE : DEV_BROADCAST_HDR
        {
            public static uint Marshal_SizeOf = (uint)Marshal.SizeOf(typeof(DEV_BROADCAST_DEVICEINTERFACE));
            public static IntPtr Marshal_OffsetOf_dbcc_name = Marshal.OffsetOf(typeof(DEV_BROADCAST_DEVICEINTERFACE), "dbcc_name");

            public Guid dbcc_classguid;
            public Byte dbcc_name;
            public DEV_BROADCAST_DEVICEINTERFACE() { }
            /// <summary>
            /// Fills size and type so the system accepts the block as a filter; the name is left
            /// empty.
            /// </summary>
            public DEV_BROADCAST_DEVICEINTERFACE(Guid DriverGuind)
            {
                dbcc_size = Marshal_SizeOf;
                dbcc_devicetype = DBT_DEVTYP_.DEVICEINTERFACE;
                dbcc_name = 0;
                dbcc_classguid = DriverGuind;
            }
        }
        #endregion

        public enum WM_DEVICECHANGE_WPARAM : Int32
        {
            DBT_CONFIGCHANGECANCELED = 0x0019,
            DBT_CONFIGCHANGED = 0x0018,
            DBT_CUSTOMEVENT = 0x8006,
            DBT_DEVICEARRIVAL = 0x8000,
            DBT_DEVICEQUERYREMOVE = 0x8001,
            DBT_DEVICEQUERYREMOVEFAILED = 0x8002,
            DBT_DEVICEREMOVECOMPLETE = 0x8004,
            DBT_DEVICEREMOVEPENDING = 0x8003,
            DBT_DEVICETYPESPECIFIC = 0x8005,
            DBT_DEVNODES_CHANGED = 0x0007,
            DBT_QUERYCHANGECONFIG = 0x0017,
            DBT_USERDEFINED = 0xFFFF,
        }
        /// <summary>
        /// Value of dbcc_devicetype; only DEVICEINTERFACE matches the layout of
        /// DEV_BROADCAST_DEVICEINTERFACE.
        /// </summary>
        public enum DBT_DEVTYP_ : uint
        {
            DEVICEINTERFACE = 0x00000005,
            HANDLE = 0x00000006,
            OEM = 0x00000000,
            PORT = 0x00000003,
            VOLUME = 0x00000002,
            DEVICE_INTERFACE = DEVICEINTERFACE,
            DBT_DEVTYP_DEVICEINTERFACE = DEVICEINTERFACE,
        }

        /// <summary>
        /// WINDOW_HANDLE, value 0, means hRecipient is a window; ALL_INTERFACE_CLASSES makes the
        /// system ignore the filter's class GUID.
        /// </summary>
        [Flags]
        public enum DEVICE_NOTIFY_ : uint
        {
            WINDOW_HANDLE = 0x00,
            SERVICE_HANDLE = 0x00000001,

            ALL_INTERFACE_CLASSES = 0x00000004,
            DEVICE_NOTIFY_WINDOW_HANDLE = WINDOW_HANDLE,
        }

        [DllImport("user32.dll", EntryPoint = "RegisterDeviceNotification", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern SafeNotifyHandle RegisterDeviceNotification
            (IntPtr hRecipient,
            [In] DEV_BROADCAST_DEVICEINTERFACE NotificationFilter,
            DEVICE_NOTIFY_ Flags);

        /// <summary>
        /// The private constructor lets the marshaler create the instance for the return value.
        /// ownsHandle true makes release call UnregisterDeviceNotification, and a zero handle
        /// counts as invalid, so nothing is released.
        /// </summary>
        public class SafeNotifyHandle : SafeHandle
        {
            [DllImport("user32.dll", EntryPoint = "UnregisterDeviceNotification", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern bool UnregisterDeviceNotification(
                IntPtr Handle);

            SafeNotifyHandle() : base(IntPtr.Zero, true) { }


            public override bool IsInvalid
            {
                get
                {
                    return handle == IntPtr.Zero;
                }
            }

            protected override bool ReleaseHandle()
            {
                return UnregisterDeviceNotification(handle);
            }

        }
    }
}

/*
 * Wraps kernel32 functions for talking to a device driver: CreateFile opens the device,
 * DeviceIoControl sends control codes, and overlapped completion is tracked through an event and
 * an unmanaged OVERLAPPED block. SafeOverlapped owns that block; its GlobalOverlapped address goes
 * into lpOverlapped, and an event from CreateEvent goes into its EventHandle. A caller starts the
 * request, then waits with WaitForSingleObject or GetOverlappedResult. Before reusing the block
 * with the same event, ClearExceptEvent clears the status and offsets. The enums hold the flag
 * values the native calls take.
 */
using System;

using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Threading;

namespace MelraVex.Hardware.WinAPI
{
    public static class WinKernelAPI
    {
        /// <summary>
        /// Pass as the milliseconds of WaitForSingleObject to wait with no time limit; it has the
        /// same numeric value as WaitStatus.WAIT_FAILED, but the two mean different things.
        /// </summary>
        public const UInt32 WAIT_INFINITE = 0xFFFFFFFF;

        #region Overlapped

        /// <summary>
        /// Keeps an OVERLAPPED in unmanaged memory so its address stays fixed while the system
        /// writes status into it; the garbage collector may move managed objects.
        /// </summary>
        public class SafeOverlapped
        {
            /// <summary>
            /// Owned by this instance and freed only by the finalizer.
            /// </summary>
            private IntPtr mPtrOverlapped = IntPtr.Zero;

            /// <summary>
            /// Offsets come from NativeOverlapped's marshaled layout, so they follow the pointer
            /// size: on 64-bit the two IntPtr fields take 8 bytes each and OffsetLow lands at 16,
            /// on 32-bit at 8.
            /// </summary>
            private static readonly int FieldOffsetEventHandle = Marshal.OffsetOf(typeof(NativeOverlapped), "EventHandle").ToInt32();
            private static readonly int FieldOffsetInternalHigh = Marshal.OffsetOf(typeof(NativeOverlapped), "InternalHigh").ToInt32();
            private static readonly int FieldOffsetInternalLow = Marshal.OffsetOf(typeof(NativeOverlapped), "InternalLow").ToInt32();
            private static readonly int FieldOffsetOffsetHigh = Marshal.OffsetOf(typeof(NativeOverlapped), "OffsetHigh").ToInt32();
            private static readonly int FieldOffsetOffsetLow = Marshal.OffsetOf(typeof(NativeOverlapped), "OffsetLow").ToInt32();

            public SafeOverlapped()
            {
                // AllocHGlobal does not zero the memory, so after this constructor alone every
                // field holds leftover bytes until ClearAndSetEvent runs.
                mPtrOverlapped = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeOverlapped)));
            }

            /// <summary>
            /// this() allocates the block first, so ClearAndSetEvent has memory to write into.
            /// </summary>
            public SafeOverlapped(IntPtr hEventOverlapped)
                : this()
            {
                ClearAndSetEvent(hEventOverlapped);
            }

            /// <summary>
            /// Each property reads or writes the unmanaged block directly, with no cached copy, so
            /// values the system stores there during a pending request are seen at once.
            /// InternalLow holds the request status and InternalHigh the bytes transferred.
            /// </summary>
            public IntPtr InternalLow
            {
                get { return Marshal.ReadIntPtr(mPtrOverlapped, FieldOffsetInternalLow); }
                set { Marshal.WriteIntPtr(mPtrOverlapped, FieldOffsetInternalLow, value); }
            }

            public IntPtr InternalHigh
            {
                get { return Marshal.ReadIntPtr(mPtrOverlapped, FieldOffsetInternalHigh); }
                set { Marshal.WriteIntPtr(mPtrOverlapped, FieldOffsetInternalHigh, value); }
            }

            /// <summary>
            /// A 64-bit file position is split over OffsetLow and OffsetHigh: position 0x100000010
            /// becomes OffsetHigh 1 and OffsetLow 0x10.
            /// </summary>
            public int OffsetLow
            {
                get { return Marshal.ReadInt32(mPtrOverlapped, FieldOffsetOffsetLow); }
                set { Marshal.WriteInt32(mPtrOverlapped, FieldOffsetOffsetLow, value); }
            }

            public int OffsetHigh
            {
                get { return Marshal.ReadInt32(mPtrOverlapped, FieldOffsetOffsetHigh); }
                set { Marshal.WriteInt32(mPtrOverlapped, FieldOffsetOffsetHigh, value); }
            }

            /// <summary>
            /// Event the system signals when the request finishes; wait on it with
            /// WaitForSingleObject.
            /// </summary>
            public IntPtr EventHandle
            {
                get { return Marshal.ReadIntPtr(mPtrOverlapped, FieldOffsetEventHandle); }
                set { Marshal.WriteIntPtr(mPtrOverlapped, FieldOffsetEventHandle, value); }
            }

            /// <summary>
            /// Address to pass as lpOverlapped. The finalizer frees it, so the SafeOverlapped must
            /// stay reachable until the request has finished, for example with GC.KeepAlive after
            /// the wait.
            /// </summary>
            public IntPtr GlobalOverlapped
            {
                get { return mPtrOverlapped; }
            }

            /// <summary>
            /// Sets the event and zeroes the other four fields, the state a new request needs.
            /// </summary>
            public void ClearAndSetEvent(IntPtr hEventOverlapped)
            {
                EventHandle = hEventOverlapped;
                InternalLow = IntPtr.Zero;
                InternalHigh = IntPtr.Zero;
                OffsetLow = 0;
                OffsetHigh = 0;
            }

            /// <summary>
            /// Zeroes status and offsets but keeps the event, for reusing the block on the next
            /// request.
            /// </summary>
            public void ClearExceptEvent()
            {
                InternalLow = IntPtr.Zero;
                InternalHigh = IntPtr.Zero;
                OffsetLow = 0;
                OffsetHigh = 0;
            }

            /// <summary>
            /// Frees the block once; zeroing the pointer after FreeHGlobal keeps a second run from
            /// freeing it again. There is no Dispose, so the memory lives until the garbage
            /// collector finalizes the object.
            /// </summary>
            ~SafeOverlapped()
            {
                if (mPtrOverlapped != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(mPtrOverlapped);
                    mPtrOverlapped = IntPtr.Zero;
                }
            }
        }
        #endregion

        #region Kernel32.dll

        /// <summary>
        /// Pass GlobalOverlapped as lpOverlapped. With bWait true the call blocks until the request
        /// completes; with false it returns false at once while the request is pending, and
        /// Marshal.GetLastWin32Error then gives ERROR_IO_INCOMPLETE.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetOverlappedResult", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool GetOverlappedResult([In] SafeFileHandle hDevice, IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait);

        /// <summary>
        /// Access rights for CreateFile. STANDARD_RIGHTS_READ, WRITE and EXECUTE all equal
        /// READ_CONTROL. Traced through the ORs, FILE_GENERIC_READ is 0x20000|0x1|0x80|0x8|0x100000
        /// = 0x120089 and FILE_GENERIC_WRITE is 0x120116.
        /// </summary>
        [Flags]
        public enum NativeFileAccess : uint
        {
            DELETE = 0x00010000,
            READ_CONTROL = 0x00020000,
            WRITE_DAC = 0x00040000,
            WRITE_OWNER = 0x00080000,
            SYNCHRONIZE = 0x00100000,

            STANDARD_RIGHTS_REQUIRED = 0x000F0000,
            STANDARD_RIGHTS_READ = 0x00020000,
            STANDARD_RIGHTS_WRITE = 0x00020000,
            STANDARD_RIGHTS_EXECUTE = 0x00020000,
            STANDARD_RIGHTS_ALL = 0x001F0000,
            SPECIFIC_RIGHTS_ALL = 0x0000FFFF,
            ACCESS_SYSTEM_SECURITY = 0x01000000,
            MAXIMUM_ALLOWED = 0x02000000,
            GENERIC_READ = 0x80000000,
            GENERIC_WRITE = 0x40000000,
            GENERIC_EXECUTE = 0x20000000,
            GENERIC_ALL = 0x10000000,
            SPECIAL = 0x0,
            FILE_SPECIAL = 0x0,

            FILE_READ_DATA = (0x0001),		// file & pipe
            FILE_WRITE_DATA = (0x0002),		// file & pipe
            FILE_APPEND_DATA = (0x0004),	// file
            FILE_READ_EA = (0x0008),		// file & directory
            FILE_WRITE_EA = (0x0010),		// file & directory
            FILE_READ_ATTRIBUTES = (0x0080),	// all
            FILE_WRITE_ATTRIBUTES = (0x0100),	// all

            FILE_GENERIC_READ =
                    STANDARD_RIGHTS_READ |
                    FILE_READ_DATA |
                    FILE_READ_ATTRIBUTES |
                    FILE_READ_EA |
                    SYNCHRONIZE,

            FILE_GENERIC_WRITE =
                    STANDARD_RIGHTS_WRITE |
                    FILE_WRITE_DATA |
                    FILE_WRITE_ATTRIBUTES |
                    FILE_WRITE_EA |
                    FILE_APPEND_DATA |
                    SYNCHRONIZE,

            // Names used by the USB drivers.
            GenericRead = GENERIC_READ,
            GenericWrite = GENERIC_WRITE,
            Read = GENERIC_READ,
            Write = GENERIC_WRITE,
        }

        /// <summary>
        /// NONE opens the handle exclusively, so other opens of the same device fail while it stays
        /// open.
        /// </summary>
        [Flags]
        public enum NativeFileShare : uint
        {
            NONE = 0x00000000,
            FILE_SHARE_READ = 0x00000001,
            FILE_SHARE_WRITE = 0x00000002,
            FILE_SHARE_DEELETE = 0x00000004,
            Read = FILE_SHARE_READ,
            Write = FILE_SHARE_WRITE,
        }

        /// <summary>
        /// Not a flag set: a call takes exactly one of these values. Open and OpenExisting are
        /// aliases of OPEN_EXISTING, the mode devices require.
        /// </summary>
        public enum NativeFileMode : uint
        {
            CREATE_NEW = 0x00000001,
            CREATE_ALWAYS = 0x00000002,
            OPEN_EXISTING = 0x00000003,
            OPEN_ALWAYS = 0x00000004,
            TRUNCATE_EXISTING = 0x00000005,
            Open = OPEN_EXISTING,
            OpenExisting = OPEN_EXISTING,
        }

        /// <summary>
        /// Attributes fill the low bits and FILE_FLAG values the high bits of one dword, so both
        /// kinds can be ORed together. The handle must be opened with Overlapped for SafeOverlapped
        /// requests to run asynchronously; without it, calls block until done.
        /// </summary>
        [Flags]
        public enum NativeFileFlag : uint
        {
            FILE_ATTRIBUTE_READONLY = 0x00000001,
            FILE_ATTRIBUTE_HIDDEN = 0x00000002,
            FILE_ATTRIBUTE_SYSTEM = 0x00000004,
            FILE_ATTRIBUTE_DIRECTORY = 0x00000010,
            FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
            FILE_ATTRIBUTE_DEVICE = 0x00000040,
            FILE_ATTRIBUTE_NORMAL = 0x00000080,
            FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
            FILE_ATTRIBUTE_SPARSE_FILE = 0x00000200,
            FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400,
            FILE_ATTRIBUTE_COMPRESSED = 0x00000800,
            FILE_ATTRIBUTE_OFFLINE = 0x00001000,
            FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000,
            FILE_ATTRIBUTE_ENCRYPTED = 0x00004000,

            FILE_FLAG_WRITE_THROUGH = 0x80000000,
            FILE_FLAG_OVERLAPPED = 0x40000000,
            FILE_FLAG_NO_BUFFERING = 0x20000000,
            FILE_FLAG_RANDOM_ACCESS = 0x10000000,
            FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000,
            FILE_FLAG_DELETE_ON_CLOSE = 0x04000000,
            FILE_FLAG_BACKUP_SEMANTICS = 0x02000000,
            FILE_FLAG_POSIX_SEMANTICS = 0x01000000,
            FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000,
            FILE_FLAG_OPEN_NO_RECALL = 0x00100000,
            FILE_FLAG_FIRST_PIPE_INSTANCE = 0x00080000,
            Overlapped = FILE_FLAG_OVERLAPPED,
            Normal = FILE_ATTRIBUTE_NORMAL,
        }

        /// <summary>
        /// CharSet.Auto binds CreateFileW on current Windows. On failure the returned
        /// SafeFileHandle has IsInvalid true and Marshal.GetLastWin32Error gives the reason. Pass
        /// IntPtr.Zero for securityAttributes and templateFile when unused.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern SafeFileHandle CreateFile(
            string fileName,
            NativeFileAccess desiredAccess,
            NativeFileShare shareMode,
            IntPtr securityAttributes,
            NativeFileMode creationDisposition,
            NativeFileFlag flagsAndAttributes,
            IntPtr templateFile);

        /// <summary>
        /// Every DeviceIoControl overload binds to the same native function and differs only in how
        /// buffers are marshaled. AsAny marshals the object by its runtime type, such as an array
        /// or a blittable struct; the sizes are in bytes and are passed as given, not taken from
        /// the objects.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool DeviceIoControl(
            SafeFileHandle hDevice,
            UInt32 IoControlCode,
            [In, MarshalAs(UnmanagedType.AsAny)] object InBuffer,
            int nInBufferSize,
            [Out, MarshalAs(UnmanagedType.AsAny)] object OutBuffer,
            int nOutBufferSize,
            out int pBytesReturned,
            IntPtr lpOverlapped
            );

        /// <summary>
        /// The output is raw unmanaged memory owned by the caller, for example from AllocHGlobal;
        /// it has to stay allocated until an overlapped request completes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool DeviceIoControl(
            SafeFileHandle hDevice,
            UInt32 IoControlCode,
            [In, MarshalAs(UnmanagedType.AsAny)] object InBuffer,
            int nInBufferSize,
            IntPtr OutBuffer,
            int nOutBufferSize,
            out int pBytesReturned,
            IntPtr lpOverlapped
            );

        /// <summary>
        /// SizeParamIndex counts parameters from zero, so 6 names pBytesReturned.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool DeviceIoControl(
            SafeFileHandle hDevice,
            UInt32 IoControlCode,
            [In, MarshalAs(UnmanagedType.AsAny)] object InBuffer,
            int nInBufferSize,
            [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] byte[] OutBuffer,
            int nOutBufferSize,
            out int pBytesReturned,
            IntPtr lpOverlapped
            );

        /// <summary>
        /// Byte arrays are pinned only while the call runs; a null array goes in as a null pointer,
        /// for codes without input or output.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                Byte[] lpInBuffer,
                Int32 nInBufferSize,
                Byte[] lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
				IntPtr lpOverlapped
            );
        /// <summary>
        /// Exchanges one 4-byte value each way; both size arguments are then 4.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                [In] ref UInt32 lpInBuffer,
                Int32 nInBufferSize,
                out UInt32 lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
                IntPtr lpOverlapped
                );
        /// <summary>
        /// Sends one 4-byte integer and receives into a byte array sized by nOutBufferSize.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                [In] ref Int32 lpInBuffer,
                Int32 nInBufferSize,
                Byte[] lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
                IntPtr lpOverlapped
                );
        /// <summary>
        /// Input is an unmanaged pointer, IntPtr.Zero with size 0 when the code takes none; output
        /// is one 4-byte value.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                [In] IntPtr lpInBuffer,
                Int32 nInBufferSize,
                out UInt32 lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
                IntPtr lpOverlapped
                );
        /// <summary>
        /// Single-byte input and output, so both sizes are 1.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                [In] ref Byte lpInBuffer,
                Int32 nInBufferSize,
                out Byte lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
                IntPtr lpOverlapped
                );
        /// <summary>
        /// One input byte, with output into caller-owned unmanaged memory.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(
                SafeFileHandle hDevice,
                UInt32 dwIoControlCode,
                [In] ref Byte lpInBuffer,
                Int32 nInBufferSize,
                IntPtr lpOutBuffer,
                Int32 nOutBufferSize,
                out Int32 lpBytesReturned,
                IntPtr lpOverlapped
                );

        /// <summary>
        /// Returned as a SafeFileHandle, so releasing it closes the event with CloseHandle. With
        /// bManualReset true the event stays signaled after a wait until ResetEvent runs; a null
        /// lpName makes it unnamed.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateEvent", SetLastError = true)]
        public static extern SafeFileHandle CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
        [DllImport("kernel32.dll", EntryPoint = "ResetEvent", SetLastError = true)]
        public static extern bool ResetEvent(SafeFileHandle hEvent);
        [DllImport("kernel32.dll", EntryPoint = "SetEvent", SetLastError = true)]
        public static extern bool SetEvent(SafeFileHandle hEvent);

        /// <summary>
        /// Result codes of WaitForSingleObject: WAIT_OBJECT_0 means the object was signaled,
        /// WAIT_TIMEOUT that the time ran out first, and WAIT_FAILED that the call itself failed.
        /// </summary>
        public enum WaitStatus : uint
        {
            WAIT_ABANDONED = 0x00000080,
            WAIT_OBJECT_0 = 0x00000000,
            WAIT_TIMEOUT = 0x00000102,
            WAIT_FAILED = 0xFFFFFFFF,
        }

        /// <summary>
        /// A milliseconds value of 0 only tests the state and returns at once; WAIT_INFINITE waits
        /// without limit.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        public static extern WaitStatus WaitForSingleObject(SafeFileHandle handle, UInt32 milliseconds);


        #endregion
    }
}

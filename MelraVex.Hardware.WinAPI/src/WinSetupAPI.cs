namespace MelraVex.Hardware.WinAPI
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    ///  Class for working with WinAPI Setup SecriptAPI
    /// </summary>
    public static class WinSetupAPI
    {
        /// <summary>
        ///  Marshal required structures correctly
        ///  C++ size of struct can not be more than its "length in bytes / gratest element size" with overfill
        ///  But .NET will allocate exactly what you specified, so all bytes "overfill" should be removed
        /// </summary>
        private const string STRUCT_END_MARK = "STRUCT_END_MARK";

        #region .NET Related P/Invoke methods

        /// <summary>
        ///  Returns a handle to a device information set that contains requested device information elements for a local computer.
        /// </summary>
        /// <param name="ClassGuid">[In] GUID for a device setup class or a device interface class. This pointer is optional and can be NULL.</param>
        /// <param name="Enumerator">[In] NULL-terminated string that specifies: .</param>
        /// <param name="hwndParent">[In] Optional, top-level window handle of a dialog box that a subsequent class installer or co-installer can use.</param>
        /// <param name="Flags">[In] Flags for device information set creation.</param>
        /// <returns>SafeSetupDiHandle Hadle to a device information list</returns>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevsA", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern SafeSetupDiHandle SetupDiGetClassDevs(
                                                ref Guid ClassGuid,
                                                [In, MarshalAs(UnmanagedType.LPStr)] string Enumerator,
                                                IntPtr hwndParent,
                                                DICFG_ Flags);

        /// <summary>
        ///  Returns a handle to a device information set that contains requested device information elements for a local computer.
        /// </summary>
        /// <param name="ClassGuid">[In] GUID for a device setup class or a device interface class. This pointer is optional and can be NULL.</param>
        /// <param name="Enumerator">[In] NULL-terminated string that specifies: .</param>
        /// <param name="hwndParent">[In] Optional, top-level window handle of a dialog box that a subsequent class installer or co-installer can use.</param>
        /// <param name="Flags">[In] Flags for device information set creation.</param>
        /// <returns>SafeSetupDiHandle Hadle to a device information list</returns>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevsA", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern SafeSetupDiHandle SetupDiGetClassDevs(
                                                IntPtr ClassGuid,
                                                [In, MarshalAs(UnmanagedType.LPStr)] string Enumerator,
                                                IntPtr hwndParent,
                                                DICFG_ Flags);

        /// <summary>
        ///  Returns information about a device interface.
        /// </summary>
        /// <param name="DeviceInfoSet">[In] Handle to a device information set that contains the interface.</param>
        /// <param name="DeviceInfoData">[In, Optional] Pointer to an SP_DEVINFO_DATA structure that specifies a device information element in DeviceInfoSet.
        /// This parameter is optional and can be NULL. If an SP_DEVINFO_DATA structure is specified, the function restricts its search for
        /// a matching interface to that device information element. If this parameter is NULL, the function searches all device information
        /// elements in DeviceInfoSet for a matching interface.</param>
        /// <param name="InterfaceClassGuid">[In] Pointer to a GUID that specifies the device interface class.</param>
        /// <param name="MemberIndex">[In] Value that specifies the zero-based index of the device interface to be retrieved from the device information set.</param>
        /// <param name="DeviceInterfaceData">[Out] Pointer to a caller-allocated buffer that contains the requested SP_DEVICE_INTERFACE_DATA
        /// structure identifying a device interface.</param>
        /// <returns>If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero. To get extended error information, call GetLastError.</returns>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiEnumDeviceInterfaces(
                                        [In] SafeSetupDiHandle DeviceInfoSet,
                                        [In] ref SP_DEVINFO_DATA DeviceInfoData,
                                        [In] ref Guid InterfaceClassGuid,
                                        int MemberIndex,
                                        ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData);

        /// <summary>
        ///  Returns information about a device interface.
        /// </summary>
        /// <param name="DeviceInfoSet">[In] Handle to a device information set that contains the interface.</param>
        /// <param name="DeviceInfoData">[In, Optional] Pointer to an SP_DEVINFO_DATA structure that specifies a device information element in DeviceInfoSet.
        /// This parameter is optional and can be NULL. If an SP_DEVINFO_DATA structure is specified, the function restricts its search for
        /// a matching interface to that device information element. If this parameter is NULL, the function searches all device information
        /// elements in DeviceInfoSet for a matching interface.</param>
        /// <param name="InterfaceClassGuid">[In] Pointer to a GUID that specifies the device interface class.</param>
        /// <param name="MemberIndex">[In] Value that specifies the zero-based index of the device interface to be retrieved from the device information set.</param>
        /// <param name="DeviceInterfaceData">[Out] Pointer to a caller-allocated buffer that contains the requested SP_DEVICE_INTERFACE_DATA
        /// structure identifying a device interface.</param>
        /// <returns>If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero. To get extended error information, call GetLastError.</returns>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiEnumDeviceInterfaces(
                                        [In] SafeSetupDiHandle DeviceInfoSet,
                                        [In, MarshalAs(UnmanagedType.AsAny)] object DeviceInfoData,
                                        [In] ref Guid InterfaceClassGuid,
                                        int MemberIndex,
                                        ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData);

        /// <summary>
        ///  Returns details about a device interface(Windows XP and later).
        /// </summary>
        /// <param name="DeviceInfoSet">[In] Type: HDEVINFO Handle to the device information set that contains the interface for which to retrieve details.</param>
        /// <param name="DeviceInterfaceData">[In] Pointer to an SP_DEVICE_INTERFACE_DATA structure that specifies the interface for which to retrieve details.
        /// This parameter must be specified.</param>
        /// <param name="DeviceInterfaceDetailData">[Out] Pointer to an SP_DEVICE_INTERFACE_DETAIL_DATA structure to receive information about the specified
        /// interface. This parameter must be NULL if DeviceInterfaceDetailSize is zero. This parameter is optional and can be NULL.</param>
        /// <param name="deviceInterfaceDetailDataSize">[In] Size of the DeviceInterfaceDetailData buffer. The caller must set this parameter to (sizeof(SP_DEVICE_INTERFACE_DETAIL_DATA) + size of the device path CHAR array)</param>
        /// <param name="RequiredSize">[Out, optional] Pointer to a variable that receives the required size of the DeviceInterfaceDetailData buffer.
        /// The buffer size must be at least (offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA, DevicePath) + sizeof(TCHAR) ) bytes.
        /// This parameter is optional and can be NULL.</param>
        /// <param name="DeviceInfoData">[Out, optional] Pointer to a buffer to receive information about the device that supports the requested interface.
        /// The caller must set DeviceInfoData.cbSize to sizeof(SP_DEVINFO_DATA). This parameter is optional and can be NULL.</param>
        /// <returns>Returns TRUE if the function completed without error, or FALSE otherwise.</returns>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiGetDeviceInterfaceDetail(
                                        SafeSetupDiHandle DeviceInfoSet,
                                        ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
                                        IntPtr DeviceInterfaceDetailData,
                                        int deviceInterfaceDetailDataSize,
                                        out int RequiredSize,
                                        [MarshalAs(UnmanagedType.AsAny)] object DeviceInfoData);

        /// <summary>
        ///  Returns details about a device interface(Windows XP and later).
        /// </summary>
        /// <param name="DeviceInfoSet">[In] Type: HDEVINFO Handle to the device information set that contains the interface for which to retrieve details.</param>
        /// <param name="DeviceInterfaceData">[In] Pointer to an SP_DEVICE_INTERFACE_DATA structure that specifies the interface for which to retrieve details.
        /// This parameter must be specified.</param>
        /// <param name="DeviceInterfaceDetailData">[Out, Optional] Pointer to an SP_DEVICE_INTERFACE_DETAIL_DATA structure to receive information about the specified
        /// interface. This parameter must be NULL if DeviceInterfaceDetailSize is zero. This parameter is optional and can be NULL.</param>
        /// <param name="DeviceInterfaceDetailDataSize">[In] Size of the DeviceInterfaceDetailData buffer. The caller must set this parameter to (sizeof(SP_DEVICE_INTERFACE_DETAIL_DATA) + size of the device path CHAR array)</param>
        /// <param name="RequiredSize">[Out, Optional] Pointer to a variable that receives the required size of the DeviceInterfaceDetailData buffer.
        /// The buffer size must be at least (offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA, DevicePath) + sizeof(TCHAR) ) bytes.
        /// This parameter is optional and can be NULL.</param>
        /// <param name="DeviceInfoData">[Out, Optional] Pointer to a buffer to receive information about the device that supports the requested interface.
        /// The caller must set DeviceInfoData.cbSize to sizeof(SP_DEVINFO_DATA). This parameter is optional and can be NULL.</param>
        /// <returns>Returns TRUE if the function completed without error, or FALSE otherwise.</returns>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiGetDeviceInterfaceDetail(
                                        SafeSetupDiHandle DeviceInfoSet,
                                        ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
                                        byte[] DeviceInterfaceDetailData,
                                        int DeviceInterfaceDetailDataSize,
                                        out int RequiredSize,
                                        IntPtr DeviceInfoData);

        #endregion .NET Related P/Invoke methods
        #region Internal calculation methods

        /// <summary>
        ///  Get native structure size. Used internly for calling unmanaged code
        /// </summary>
        /// <param name="type">Type of structure to clculate size</param>
        /// <returns>Native structure size</returns>
        private static int GetSetupApiSize(Type type)
        {
            int size;
            // Looks up the private instance field named by STRUCT_END_MARK. The field in the
            // struct must have exactly this name. Otherwise the lookup returns null and the size
            // falls back to Marshal.SizeOf, which for SP_DEVINFO_DATA reports its declared Size of
            // 40 in both 32-bit and 64-bit processes.
            FieldInfo field = type.GetField(STRUCT_END_MARK, BindingFlags.Instance | BindingFlags.NonPublic);

            // The marker's offset is the length of the fields before it, without the padding added
            // by an explicit StructLayout Size. For SP_DEVINFO_DATA with Pack = 1 this is 4 + 16 +
            // 4 + 4 = 28 in a 32-bit process and 4 + 16 + 4 + 8 = 32 in a 64-bit one.
            if (field != null)
            {
                // struct is used by P/invoke
                size = (int)Marshal.OffsetOf(type, STRUCT_END_MARK);
            }
            else
            {
                // Structures without the marker use their full marshalled size. With Pack = 1,
                // SP_DEVICE_INTERFACE_DATA gives 4 + 16 + 4 + 4 = 28 in a 32-bit process and 4 +
                // 16 + 4 + 8 = 32 in a 64-bit one.
                size = Marshal.SizeOf(type);
            }

            // trim holds the padding bytes added to reach the next multiple of 8. It stays 0 in
            // 32-bit processes.
            int trim = 0;
            // Only 64-bit processes round up to a multiple of 8, so sizes there line up on pointer
            // width. 32-bit sizes are returned as measured.
            if (IntPtr.Size == 8)
            {
                int remainder;
                Math.DivRem(size, 8, out remainder);
                // A remainder of zero leaves the size unchanged. For example, SP_DEVINFO_DATA
                // and SP_DEVICE_INTERFACE_DATA both give 32, remainder 0, and stay 32.
                if (remainder > 0)
                    trim = 8 - remainder;
            }
            size = size + trim;
            return size;
        }

        #endregion Internal calculation methods
        #region .NET Related Structures&Enumerations

        /// <summary>
        ///  Named constants for the Flags parameters that is used in the SetupDiGetClassDevs
        /// </summary>
        [Flags]
        public enum DICFG_
        {
            /// <summary>
            ///  Return information for the device's current configuration.
            /// </summary>
            DEFAULT = 0x00000001,
            /// <summary>
            ///  Return only devices that are currently present in a system.
            /// </summary>
            PRESENT = 0x00000002,
            /// <summary>
            ///  Return a list of installed devices for all device setup classes or all device interface classes.
            /// </summary>
            ALLCLASSES = 0x00000004,
            /// <summary>
            ///  Return only devices that are a part of the current hardware profile.
            /// </summary>
            PROFILE = 0x00000008,
            /// <summary>
            ///  Return devices that support device interfaces for the specified device interface classes.
            /// </summary>
            DEVICEINTERFACE = 0x00000010
        }

        /// <summary>
        ///  Must be placed in the SP_DEVICE_INTERFACE_DATA structure to create
        /// </summary>
        [Flags]
        public enum DeviceInterfaceDataFlags
        {
            /// <summary>
            ///  The interface is active, On Windows Vista and later always 1.
            /// </summary>
            SPINT_ACTIVE = 0x00000001,

            /// <summary>
            ///  The interface is the device's default interface.
            /// </summary>
            SPINT_DEFAULT = 0x00000002,

            /// <summary>
            ///  The interface is removed.
            /// </summary>
            SPINT_REMOVED = 0x00000004
        }

        /// <summary>
        ///  Like the GUID, each interface is identified by SP_DEVICE_INTERFACE_DATA structure.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct SP_DEVICE_INTERFACE_DATA
        {
            /// <summary>
            ///  Size of the object
            /// </summary>
            public readonly int cbSize;

            /// <summary>
            ///  Device interface GUID.
            /// </summary>
            public Guid InterfaceClassGuid;

            /// <summary>
            ///  Flags.
            /// </summary>
            public DeviceInterfaceDataFlags Flags;

            /// <summary>
            ///  Reserved. Do not use.
            /// </summary>
            private IntPtr Reserved;

            /// <summary>
            ///  Creates a new instance of SP_DEVICE_INTERFACE_DATA object
            /// </summary>
            /// <param name="size">size of SP_DEVICE_INTERFACE_DATA object</param>
            private SP_DEVICE_INTERFACE_DATA(int size)
            {
                // A struct constructor has to assign every field before it returns, which is why
                // each field is set here, including Reserved.
                this.Reserved = IntPtr.Zero;
                this.Flags = 0;
                this.InterfaceClassGuid = Guid.Empty;
                // cbSize is readonly, so only this constructor can set it, and a default instance
                // has cbSize 0. The setup functions require the caller to fill in cbSize, so
                // instances passed to them should start as copies of Empty.
                this.cbSize = size;
            }

            /// <summary>
            ///  Gets empty (initialized to 0) SP_DEVICE_INTERFACE_DATA object
            /// </summary>
            public static readonly SP_DEVICE_INTERFACE_DATA Empty = new SP_DEVICE_INTERFACE_DATA(GetSetupApiSize(typeof(SP_DEVICE_INTERFACE_DATA)));
        }

        /// <summary>
        ///  A SP_DEVINFO_DATA structure defines a device instance that is a member of a device information set.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, Size = 40)]
        public struct SP_DEVINFO_DATA
        {
            /// <summary>
            ///  Size of the object
            /// </summary>
            public readonly int cbSize;

            /// <summary>
            ///  GUID of the device's setup class.
            /// </summary>
            public Guid ClassGuid;

            /// <summary>
            ///  Device instance handle.
            /// </summary>
            public int DevInst;

            /// <summary>
            ///  Reserved.
            /// </summary>
            public IntPtr Reserved;

            /// <summary>
            ///  Must not be removed for structure to function correctly.
            /// </summary>
            #pragma warning disable 169, 414
            private byte STRUCT_END_MARK;
            #pragma warning restore 169, 414

            /// <summary>
            ///  Creates a new instance of SP_DEVINFO_DATA object
            /// </summary>
            /// <param name="size">Size of SP_DEVINFO_DATA object</param>
            private SP_DEVINFO_DATA(int size)
            {
                // As with SP_DEVICE_INTERFACE_DATA, this constructor is the only place the
                // readonly cbSize is set, and it receives the value from GetSetupApiSize through
                // Empty.
                this.cbSize = size;
                this.ClassGuid = Guid.Empty;
                this.DevInst = 0;
                this.Reserved = IntPtr.Zero;
                // The marker byte is assigned only to satisfy the struct constructor rule. Its
                // value is never read; only its offset is used by GetSetupApiSize.
                STRUCT_END_MARK = 0;
            }

            /// <summary>
            ///  Gets empty (initialized to 0) SP_DEVINFO_DATA object
            /// </summary>
            public static readonly SP_DEVINFO_DATA Empty = new SP_DEVINFO_DATA(GetSetupApiSize(typeof(SP_DEVINFO_DATA)));
        }

        /// <summary>
        ///  Handle to device information list elements
        /// </summary>
        public class SafeSetupDiHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            ///  Deletes a device information set and frees all associated memory.
            /// </summary>
            /// <param name="hDevInfo">It is a handle to the device information set to delete.</param>
            /// <returns>returns TRUE if the function succeeds. Otherwise, the function returns FALSE and the logged error can be retrieved with a call to GetLastError.</returns>
            [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern bool SetupDiDestroyDeviceInfoList(IntPtr hDevInfo);

            /// <summary>
            ///  Constructor. Private to prevent client instantiation.
            /// </summary>
            private SafeSetupDiHandle() : base(true)
            {
            }

            /// <summary>
            ///  Release handle resources
            /// </summary>
            /// <returns>Returns true if handle was released successfully</returns>
            protected override bool ReleaseHandle()
            {
                // SafeHandle calls this at most once, and only when the handle is neither 0 nor
                // -1. A SetupDiGetClassDevs call that returns an invalid handle therefore never
                // reaches this method.
                return SetupDiDestroyDeviceInfoList(this.handle);
            }
        }

        #endregion .NET Related Structures&Enumerations
    }
}

/*
 * P/Invoke declarations for winusb.dll on one USB interface: WinUsb_Initialize turns a device file
 * handle into an interface handle, which every other import except the two release functions
 * takes, directly or through an isochronous buffer registered on it. SetLastError lets
 * Marshal.GetLastWin32Error report the cause after a false return. With a native OVERLAPPED
 * instead of IntPtr.Zero, calls may return false with ERROR_IO_PENDING and finish via
 * WinUsb_GetOverlappedResult.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Объявления функций winusb.dll (winusb.h).
    /// </summary>
    internal static class WinUsbApi
    {
        private const string dll = "winusb.dll";

        internal enum PIPE_POLICY_TYPE : uint
        {
            /// <summary>
            /// Policy number 3 selects the pipe transfer timeout, a 4-byte ULONG in milliseconds
            /// where 0 means no timeout.
            /// </summary>
            PIPE_TRANSFER_TIMEOUT = 3,
        }

        /// <summary>
        /// Pack = 1 lays the fields out as 1+1+2+2+2 bytes, the 8-byte setup packet, provided
        /// RequestType is one byte; the 16-bit Length caps a control transfer at 65535 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct WINUSB_SETUP_PACKET
        {
            public USB_SETUP_PAKET_REQ_TYPE RequestType;
            public byte Request;
            public ushort Value;
            public ushort Index;
            public ushort Length;
        }

        /// <summary>
        /// WinUSB requires the device handle to be opened for overlapped I/O; the interface handle
        /// it returns is released with WinUsb_Free.
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_Initialize(SafeFileHandle DeviceHandle, out WinUsbIfcSafeHandle InterfaceHandle);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_Free(IntPtr InterfaceHandle);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_GetDescriptor(WinUsbIfcSafeHandle InterfaceHandle, UsbStandardDescriptorType DescriptorType, byte Index, UsbLanguageId LanguageID,
            byte[] Buffer, uint BufferLength, out uint LengthTransferred);

        /// <summary>
        /// Marshalling the UsbDeviceDescriptor class as [Out] copies the 18 packed bytes back into
        /// its fields; the same holds for WinUsb_ControlTransferOut.
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_GetDescriptor(WinUsbIfcSafeHandle InterfaceHandle, UsbStandardDescriptorType DescriptorType, byte Index, ushort LanguageID,
            [Out] UsbDeviceDescriptor Buffer, uint BufferLength, out uint LengthTransferred);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_ControlTransfer(WinUsbIfcSafeHandle InterfaceHandle, WINUSB_SETUP_PACKET SetupPacket, IntPtr Buffer, uint BufferLength,
            out uint LengthTransferred, IntPtr Overlapped);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_ControlTransfer(WinUsbIfcSafeHandle InterfaceHandle, WINUSB_SETUP_PACKET SetupPacket, IntPtr Buffer, uint BufferLength,
            IntPtr LengthTransferred, IntPtr Overlapped);

        [DllImport(dll, EntryPoint = "WinUsb_ControlTransfer", SetLastError = true)]
        internal static extern bool WinUsb_ControlTransferOut(WinUsbIfcSafeHandle InterfaceHandle, WINUSB_SETUP_PACKET SetupPacket, [Out] UsbDeviceDescriptor Buffer, uint BufferLength,
            out uint LengthTransferred, IntPtr Overlapped);

        [DllImport(dll, EntryPoint = "WinUsb_GetPipePolicy", SetLastError = true)]
        internal static extern bool WinUsb_GetPipePolicyTimeout(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID, PIPE_POLICY_TYPE PolicyType, ref uint ValueLength, out uint Value);

        [DllImport(dll, EntryPoint = "WinUsb_SetPipePolicy", SetLastError = true)]
        internal static extern bool WinUsb_SetPipePolicyTimeout(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID, PIPE_POLICY_TYPE PolicyType, uint ValueLength, ref uint Value);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_GetCurrentFrameNumber(WinUsbIfcSafeHandle InterfaceHandle, out uint CurrentFrameNumber, out ulong TimeStamp);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_GetCurrentAlternateSetting(WinUsbIfcSafeHandle InterfaceHandle, out byte SettingNumber);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_SetCurrentAlternateSetting(WinUsbIfcSafeHandle InterfaceHandle, byte SettingNumber);

        /// <summary>
        /// PipeID is the endpoint address, with bit 7 set for IN endpoints (0x81 is IN endpoint 1).
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_AbortPipe(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_ResetPipe(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID);

        /// <summary>
        /// Buffer must not move until the transfer completes, which for an overlapped call is later
        /// than the return; SubArray.Alloc plus GetIntPtr gives a pinned address.
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_WritePipe(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID, IntPtr Buffer, uint BufferLength, out uint LengthTransferred, IntPtr Overlapped);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_ReadPipe(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID, IntPtr Buffer, uint BufferLength, out uint LengthTransferred, IntPtr Overlapped);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_RegisterIsochBuffer(WinUsbIfcSafeHandle InterfaceHandle, byte PipeID, IntPtr Buffer, uint BufferLength, out WinUsbIsochBufferSafeHandle IsochBufferHandle);

        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_UnregisterIsochBuffer(IntPtr IsochBufferHandle);

        /// <summary>
        /// Offset and Length pick a region of the registered buffer; IsoPacketDescriptors points to
        /// NumberOfPackets native descriptors that receive each packet's length and status.
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_ReadIsochPipeAsap(WinUsbIsochBufferSafeHandle BufferHandle, uint Offset, uint Length, bool ContinueStream, uint NumberOfPackets,
            IntPtr IsoPacketDescriptors, IntPtr Overlapped);

        /// <summary>
        /// With bWait true this blocks until the operation ends; with false it returns false and
        /// ERROR_IO_INCOMPLETE while the operation is still running.
        /// </summary>
        [DllImport(dll, SetLastError = true)]
        internal static extern bool WinUsb_GetOverlappedResult(WinUsbIfcSafeHandle InterfaceHandle, IntPtr lpOverlapped, out uint lpNumberOfBytesTransferred, bool bWait);
    }
}

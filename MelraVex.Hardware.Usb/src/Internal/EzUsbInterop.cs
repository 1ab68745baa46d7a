/*
 * Declares kernel32 DeviceIoControl overloads that each send one driver request on an open device
 * handle. They differ only in the input structure type and in whether output goes to a managed
 * byte array or a raw pointer. The caller supplies an IOCTL_EZUSB code and sizes that match its
 * buffers. After a false return, the caller reads the Win32 error, which SetLastError keeps.
 */
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Usb.Internal
{
    internal static class EzUsbInterop
    {
        /// <summary>
        /// The marshaller keeps the SafeFileHandle referenced for the whole call, and
        /// lpBytesReturned reports how many bytes the driver wrote into lpOutBuffer.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref GET_STRING_DESCRIPTOR_IN sd,
                                                  int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);


        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref BULK_TRANSFER_CONTROL btc,
                                                  int nInBufferSize, nint lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref VENDOR_OR_CLASS_REQUEST_CONTROL request,
                                                  int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);

        /// <summary>
        /// The nint output buffer must stay valid for at least nOutBufferSize bytes until the call
        /// returns; a zero pointer with zero size means no output is expected.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref VENDOR_OR_CLASS_REQUEST_CONTROL request,
                                                  int nInBufferSize, nint lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref ISO_TRANSFER_CONTROL itc,
                                                  int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, [In] ref SET_INTERFACE_IN input,
                                                  int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, nint lpOverlapped);
    }
}

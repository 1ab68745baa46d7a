/*
 * Safe handles that own a WinUSB interface handle and an isochronous buffer registration. Zero and
 * -1 count as invalid, so release runs only for a real value.
 */
using Microsoft.Win32.SafeHandles;

namespace MelraVex.Hardware.Usb.Internal
{
    #region WinUsb safe handles
    internal class WinUsbIfcSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public WinUsbIfcSafeHandle() : base(true) { }
        protected override bool ReleaseHandle()
        {
            return WinUsbApi.WinUsb_Free(handle);
        }
    }

    internal class WinUsbIsochBufferSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public WinUsbIsochBufferSafeHandle() : base(true) { }
        protected override bool ReleaseHandle()
        {
            return WinUsbApi.WinUsb_UnregisterIsochBuffer(handle);
        }
    }
    #endregion
}

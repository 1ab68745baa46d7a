/*
 * Wraps a USB device around two open Win32 file handles and passes the driver and device
 * descriptor to the base class. The constructor accepts only non-null, valid handles, and dispose
 * closes both before base cleanup runs.
 */
using System;
using System.Runtime.ExceptionServices;
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using static MelraVex.Hardware.WinAPI.WinCommon;


namespace MelraVex.Hardware.Usb.Internal
{
    internal abstract class BaseUsbDevice<TDevice> : BaseUsbDevice2<TDevice>
        where TDevice : BaseUsbDevice2<TDevice>
    {
        #region Fields

        protected readonly SafeFileHandle deviceHandle;
        protected readonly SafeFileHandle deviceHandleOverlapped;

        #endregion Fields


        #region Instance constructors

        public BaseUsbDevice(SafeFileHandle deviceHandle, SafeFileHandle deviceHandleOverlapped,
            UsbDriver driver, UsbDeviceDescriptor usbDeviceDescriptor) : base(driver, usbDeviceDescriptor)
        {
            // The null check must come first, because reading IsInvalid on a null handle would
            // throw NullReferenceException instead of ArgumentNullException.
            if (deviceHandle == null || deviceHandleOverlapped == null) throw new ArgumentNullException();
            if (deviceHandle.IsInvalid || deviceHandleOverlapped.IsInvalid) throw new ArgumentException();

            this.deviceHandle = deviceHandle;
            this.deviceHandleOverlapped = deviceHandleOverlapped;
        }

        #endregion Instance constructors

        #region Instance methods

        protected override void dispose()
        {
            // Both handles are closed here before base.dispose runs.
            deviceHandle.Close();
            deviceHandleOverlapped.Close();
            base.dispose();
        }

        #endregion Instance methods
    }
}

/*
 * Registers a USB driver named EzUsb that wraps a plain and an overlapped file handle in an
 * EzUsbDevice, but only when the driver reports a major version below 3. Its lock and unlock
 * overrides succeed without sending anything to the device.
 */
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.WinAPI;

namespace MelraVex.Hardware.Usb.Internal
{
    #region EzUsbDevice

    internal class EzUsbDevice : EzUsbDeviceBase
    {
        // implement UsbDriver.
        public static readonly UsbDriver Driver = new EzUsbDriver();
        private class EzUsbDriver : EzUsbDeviceBase.EzUsbDriverBase
        {
            /// <summary>
            /// This flag set differs from the NewEzUsb one only by Locking.
            /// </summary>
            public override UsbDriverRestrictions DriverRestrictions { get { return
                  UsbDriverRestrictions.IsoTransferFrameNumber
                | UsbDriverRestrictions.ConfigurationSelection
                | UsbDriverRestrictions.MultipleInterfaces
                | UsbDriverRestrictions.IsoTransferMultiple
                | UsbDriverRestrictions.IsoTransferOut
                | UsbDriverRestrictions.DefaultEndpointRequestTimeOut
                | UsbDriverRestrictions.Locking
                | UsbDriverRestrictions.UsbSpeed; } }
            
            protected override IUsbDevice createUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            {
                // Version gate: major 2 yields a device, and major 3 or above yields null. This is
                // the exact complement of NewEzUsbDriver's test.
                var vDriverVersion = getDriverVersionThrowS(handle);
                if (!(vDriverVersion.MajorVersion < 3))
                    return null;

                return new EzUsbDevice(handle, handleOverlapped);
            }

            public override string Name { get { return "EzUsb"; } }
        }

        internal EzUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            : base(handle, handleOverlapped, Driver)
        { }
        // § IV. locking/unlocking
        protected override bool deviceLockThrow()
        {
            // Returns success without any I/O, so locking always appears granted for this driver.
            return true;
        }
        protected override bool deviceUnlock()
        {
            return true;
        }
    }
    #endregion
}

/*
 * Registers a USB driver named NewEzUsb that creates NewEzUsbDevice objects from a plain and an
 * overlapped file handle when the driver reports major version 3 or later. Locking and unlocking
 * are done through DeviceIoControl requests on the device handle. Lock throws when the request
 * fails, while unlock reports failure only through its return value.
 */
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.WinAPI;
using System;

namespace MelraVex.Hardware.Usb.Internal
{
    #region NewEzUsbDevice

    internal class NewEzUsbDevice : EzUsbDeviceBase
    {
        // implement UsbDriver.
        public static readonly UsbDriver Driver = new NewEzUsbDriver();
        private class NewEzUsbDriver : EzUsbDeviceBase.EzUsbDriverBase
        {
            public override UsbDriverRestrictions DriverRestrictions { get { return
                  UsbDriverRestrictions.IsoTransferFrameNumber
                | UsbDriverRestrictions.ConfigurationSelection
                | UsbDriverRestrictions.MultipleInterfaces
                | UsbDriverRestrictions.IsoTransferMultiple
                | UsbDriverRestrictions.IsoTransferOut
                | UsbDriverRestrictions.DefaultEndpointRequestTimeOut
                | UsbDriverRestrictions.UsbSpeed; } }
            
            protected override IUsbDevice createUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            {
                var vDriverVersion = getDriverVersionThrowS(handle);
                // Major 2 returns null, and major 3 and above get a device, the opposite split
                // from EzUsbDriver.
                if (vDriverVersion.MajorVersion < 3)
                    return null;
                
                return new NewEzUsbDevice(handle, handleOverlapped);
            }

            public override string Name { get { return "NewEzUsb"; } }
        }
        
        internal NewEzUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped)
            : base(handle, handleOverlapped, Driver)
        { }

        // § IV. locking/unlocking
        protected override bool deviceLockThrow()
        {
            // The output buffer is one boxed byte initialised to 0, and the request sends no
            // input.
            object vResult = (byte)0;
            int vOutSize;
            if (!WinKernelAPI.DeviceIoControl(
                    deviceHandle,
                    0x2220A0u,
                    (object)null, 0,
                    vResult, 1, out vOutSize,
                    IntPtr.Zero))
                UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
            
            // Anything other than exactly one returned byte is treated as a malformed reply, even
            // when the call itself succeeded.
            if (vOutSize != 1)
                throw new IncorrectNsException(new DeviceErrorDescriptor("NewEzUsb LOCK operation incorrect result"));

            // The lock counts as granted only when the byte is 1, and 0 or any other value returns
            // false.
            return ((byte)vResult == 1);
        }
        protected override bool deviceUnlock()
        {
            int lpBytesReturned;
            // A failed call returns false instead of throwing. A successful call counts only if no
            // bytes came back.
            if (WinKernelAPI.DeviceIoControl(
                deviceHandle,
                0x2220A4u,
                (byte[])null, 0,
                (byte[])null, 0, out lpBytesReturned,
                IntPtr.Zero))
                return (lpBytesReturned == 0);
            else
                return false;

        }
    }
    #endregion
}

/*
 * Locks with vendor request 0xB2 and value 0, and unlocks with value 1. Each result is judged by
 * re-reading the device descriptor: a zero manufacturer string index means the device is locked.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;

namespace MelraVex.Hardware.Devices.Base
{
	public abstract class RomanovUsbSylaRix: UsbSylaRix
	{
		protected RomanovUsbSylaRix(UsbConstructorArgs args): base(args) { }

		protected sealed override bool deviceLockUnlock(bool isLock)
		{
			var deviceDescriptor = usbDeviceInterface.GetDeviceDescriptor();
			if (isLock)
			{
				if (deviceDescriptor.iManufacturer != 0)
				{
					usbDeviceInterface.VendorDeviceRequestOutThrow(0xB2, 0, 0);
					deviceDescriptor = usbDeviceInterface.GetDeviceDescriptor();
					return deviceDescriptor.iManufacturer == 0;
				}
				// A device that is already locked makes the lock report failure, while unlocking
				// an already unlocked device reports success.
				return false;
			}
			if (deviceDescriptor.iManufacturer != 0) return true;
			usbDeviceInterface.VendorDeviceRequestOutThrow(0xB2, 0, 1);
			deviceDescriptor = usbDeviceInterface.GetDeviceDescriptor();
			return deviceDescriptor.iManufacturer != 0;
		}
	}
}

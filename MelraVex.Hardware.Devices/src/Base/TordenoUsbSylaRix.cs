/*
 * Locks or unlocks through a vendor IN request that returns one byte. The lock succeeds when the
 * device answers 1, and the unlock succeeds when it answers 0.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;

namespace MelraVex.Hardware.Devices.Base
{
	public abstract class TordenoUsbSylaRix: UsbSylaRix
	{
		protected TordenoUsbSylaRix(UsbConstructorArgs args): base(args) { }

		protected override bool deviceLockUnlock(bool isLock)
		{
			if (isLock)
				return UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)kManagementDeviceLockUnlock.kDeviceLock, 0, 0) == 1;
			return UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)kManagementDeviceLockUnlock.kDeviceUnlock, 0, 0) == 0;
		}
	}
}

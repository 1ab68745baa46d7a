/*
 * Reads the device's USB speed once, during construction. If that request throws
 * DeviceErrorException, deviceClose is called before the exception is rethrown.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;


namespace MelraVex.Hardware.Devices.Base
{
	public abstract class TordenoUsbSylaRixExt: TordenoUsbSylaRix
	{
		protected readonly UsbSpeed usbDeviceSpeed;

		protected TordenoUsbSylaRixExt(UsbConstructorArgs args): base(args)
		{
			try { usbDeviceSpeed = (UsbSpeed)UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)kManagementGetDeviceSpeed.kGetDeviceSpeed, 0, 0); }
			catch (DeviceErrorException)
			{
				deviceClose();
				throw;
			}
		}
	}
}

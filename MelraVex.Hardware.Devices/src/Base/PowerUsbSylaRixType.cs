/*
 * Finds, across all devices on every given driver, a main USB device whose serial string equals
 * the requested one, and a companion power unit whose own serial lists this type's VID, its PID
 * and that main serial. Both interfaces go to the device creator, and devices that are not kept
 * are disposed. If no power unit is found, opening fails unless debug is set.
 */
using System.Collections.Generic;
using System.Globalization;

using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;


namespace MelraVex.Hardware.Devices.Base
{
	public class PowerUsbSylaRixType: BaseUsbSylaRixType
	{
		public PowerUsbSylaRixType(IEnumerable<UsbDriver> drivers, ushort device_VID, ushort device_PID, string deviceTypeName, DeviceCreatorDelegate deviceCreator = null)
		: base(drivers, device_VID, device_PID, deviceTypeName, deviceCreator) { }

		/// <summary>
		/// Accepts a power serial of the form "VVVV:PPPP,PPPP,...:" followed by the main serial,
		/// where all fields are hex, VVVV must equal device_VID and at least one PPPP must equal
		/// device_PID. Example: main "AB12" and power "1234:5678,9ABC:AB12" give index 15 and a ':'
		/// at 14; "9ABC" is read at 10, then after the ',' at 9 "5678" is read at 5, where the walk
		/// stops.
		/// </summary>
		private bool checkPowerSerialNumber(string mainSerialNumber, string powerSerialNumber)
		{
			int index = powerSerialNumber.Length - mainSerialNumber.Length;
			// Ten is the length of the shortest valid prefix, "VVVV:PPPP:", which holds a single
			// PID.
			if (index < 10 || string.Compare(powerSerialNumber, index, mainSerialNumber, 0, mainSerialNumber.Length) != 0
				|| powerSerialNumber[4] != ':') return false;
			--index;
			if (powerSerialNumber[index] != ':') return false;
			ushort vidPower;
			if (!ushort.TryParse(powerSerialNumber.Substring(0, 4), NumberStyles.HexNumber, null, out vidPower) 
				|| vidPower != device_VID) return false;
			index -= 4;
			bool result = false;
			for(;;)
			{
				ushort pidPower;
				if (!ushort.TryParse(powerSerialNumber.Substring(index, 4), NumberStyles.HexNumber, null, out pidPower)) return false;
				if (pidPower == device_PID) result = true;
				// Index 5 is the first PID, directly after "VVVV:", so reaching it means every
				// listed PID has been checked.
				if (index == 5) break;
				--index;
				if (powerSerialNumber[index] != ',') return false;
				index -= 4;
				if (index < 5) return false;
			}
			return result;
		}

		protected override SylaRix open(string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
		{
			IUsbDevice mainDeviceInterface = null, powerDeviceInterface = null;
			// Only the first match of each kind is kept, and `continue` skips its Dispose. A
			// duplicate, a non-matching device or one whose descriptor read throws
			// DeviceErrorException falls through to Dispose. The goto leaves both loops once both
			// devices are held.
			foreach (var driver in drivers)
				foreach (var device in driver.DevicesEnumerator)
				{
					try
					{
						var deviceDescriptor = device.DeviceDescriptor;
						if (deviceDescriptor.idVendor == device_VID && deviceDescriptor.idProduct == device_PID)
						{
							if (mainDeviceInterface == null && deviceDescriptor.iSerialNumber != 0
								&& serialNumber == device.GetStringDescriptor(deviceDescriptor.iSerialNumber, UsbLanguageId.EnglishUnitedStates))
							{
								mainDeviceInterface = device;
								if (powerDeviceInterface != null) goto deviceFound;
								continue;
							}
						}
						else if (deviceDescriptor.idVendor == 0xACCA && deviceDescriptor.idProduct == 0x8000)
						{
							if (powerDeviceInterface == null && deviceDescriptor.iSerialNumber != 0 && checkPowerSerialNumber(serialNumber,
								device.GetStringDescriptor(deviceDescriptor.iSerialNumber, UsbLanguageId.EnglishUnitedStates)))
							{
								powerDeviceInterface = device;
								if (mainDeviceInterface != null) goto deviceFound;
								continue;
							}
						}
					}
					catch (DeviceErrorException) { }
					device.Dispose();
				}
		deviceFound:;
			if (mainDeviceInterface == null)
			{
				if(powerDeviceInterface != null) powerDeviceInterface.Dispose();
				return null;
			}			
			if (powerDeviceInterface == null && !debug)
			{
				mainDeviceInterface.Dispose();
				throw new MalfunctionNsException(new DeviceErrorDescriptor(0x02000013, Resource1.OpenError_PowerUnitNotFound));
			}
			// If the creator throws, both interfaces are disposed before rethrowing, because no
			// caller has received them.
			try { return deviceCreator(new UsbSylaRix.UsbConstructorArgs(mainDeviceInterface, powerDeviceInterface, serialNumber, asyncErrorHandler, debug)); }
			catch
			{
				mainDeviceInterface.Dispose();
				if (powerDeviceInterface != null) powerDeviceInterface.Dispose();
				throw;
			}
		}
	}
}

/*
 * Finds USB devices by vendor and product ID, reads their serial strings, and opens one through a
 * factory delegate. UsbSylaRixTypeS scans the driver's device enumeration and hands each chosen
 * device, with its serial, to the factory as DeviceOpenerSArgs. TordenoUsbSylaRixExtS is a device
 * class such a factory can construct. Its constructor locks the interface, locks the device by
 * vendor request, reads the speed and sets the configuration, and Close undoes these steps in
 * reverse order.
 */
using System;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
	#region DeviceOpenerSArgs

	/// <summary>
	/// Argument bundle for the opener delegate. Both values are required, and a null for either
	/// throws ArgumentNullException with no parameter name.
	/// </summary>
	public class DeviceOpenerSArgs
	{
		public readonly string serialNumber;
		public readonly Usb.IUsbDevice usbDeviceInterface;

		public DeviceOpenerSArgs(string serialNumber, Usb.IUsbDevice usbDeviceInterface)
		{
			if (serialNumber == null)
				throw new ArgumentNullException();
			if (usbDeviceInterface == null)
				throw new ArgumentNullException();

			this.serialNumber = serialNumber;
			this.usbDeviceInterface = usbDeviceInterface;
		}
	}

	#endregion

	public class UsbSylaRixTypeS<T> where T : class
	{
		public readonly ushort Device_VID;
		public readonly ushort Device_PID;

		public delegate T DeviceOpenerDelegate(DeviceOpenerSArgs args);
		private readonly DeviceOpenerDelegate deviceOpener;

		public UsbSylaRixTypeS(ushort device_VID, ushort device_PID, DeviceOpenerDelegate deviceOpener)
		{
			if (deviceOpener == null)
				throw new ArgumentNullException();

			this.Device_VID = device_VID;
			this.Device_PID = device_PID;
			this.deviceOpener = deviceOpener;
		}

		/// <summary>
		/// Each enumerated device is disposed after it is inspected. A DeviceErrorException from
		/// one device is swallowed so the scan moves on. Only devices that match both IDs and have
		/// a non-zero serial-string index are counted, and the serial is read as a US English
		/// string descriptor. Returns an empty array when nothing matches.
		/// </summary>
		public string[] GetSerialNumbers()
		{
			var res = new System.Collections.Generic.List<string>();

			foreach (Usb.IUsbDevice iusbDeviceInterface in Usb.UsbCommon.EzUsbDriver.DevicesEnumerator)
				using (iusbDeviceInterface)
					try
					{
						Usb.UsbDeviceDescriptor deviceDescriptor = iusbDeviceInterface.DeviceDescriptor;
						if (deviceDescriptor.idVendor == Device_VID && deviceDescriptor.idProduct == Device_PID && deviceDescriptor.iSerialNumber != 0)
							res.Add(iusbDeviceInterface.GetStringDescriptor(deviceDescriptor.iSerialNumber, Usb.UsbLanguageId.EnglishUnitedStates));
					}
					catch (MelraVex.Hardware.Common.DeviceErrorException) { }

			return res.ToArray();
		}

		/// <summary>
		/// With a null serial, returns the first matching device the opener accepts and skips
		/// devices that fail with DeviceErrorException. With a serial, only the device whose string
		/// matches is opened, and its DeviceErrorException is rethrown. The returned object keeps
		/// the device interface, which is not disposed here. Null is returned when no device
		/// qualifies.
		/// </summary>
		public T OpenDevice(string serialNumber)
		{
			foreach (Usb.IUsbDevice iusbDeviceInterface in Usb.UsbCommon.EzUsbDriver.DevicesEnumerator)
			{
				Usb.UsbDeviceDescriptor deviceDescriptor = iusbDeviceInterface.DeviceDescriptor;
				if (deviceDescriptor.idVendor == Device_VID && deviceDescriptor.idProduct == Device_PID && deviceDescriptor.iSerialNumber != 0)
				{
					if (serialNumber == null)
					{
						try
						{
							T res = deviceOpener(new DeviceOpenerSArgs(iusbDeviceInterface.GetStringDescriptor(deviceDescriptor.iSerialNumber, Usb.UsbLanguageId.EnglishUnitedStates), iusbDeviceInterface));
							// A null from the opener counts as a failure. The plain Exception is
							// not a DeviceErrorException, so it escapes the scan.
							if (res == null)
								throw new Exception();
							return res;
						}
						catch (MelraVex.Hardware.Common.DeviceErrorException) { }
					}
					else
					{
						if (serialNumber == iusbDeviceInterface.GetStringDescriptor(deviceDescriptor.iSerialNumber, Usb.UsbLanguageId.EnglishUnitedStates))
						{
							try
							{
								T res = deviceOpener(new DeviceOpenerSArgs(serialNumber, iusbDeviceInterface));
								if (res == null)
									throw new Exception();
								return res;
							}
							catch (MelraVex.Hardware.Common.DeviceErrorException)
							{
								iusbDeviceInterface.Dispose();
								throw;
							}
						}
					}
					iusbDeviceInterface.Dispose();
				}
			}

			return default(T);
		}
	}

	public class TordenoUsbSylaRixExtS : IDisposable
	{
		private bool isDisposed = false;

		public readonly string SerialNumber;
		protected readonly Usb.UsbSpeed usbDeviceSpeed;
		protected readonly Usb.IUsbDevice usbDeviceInterface;

		protected void ThrowIfDeviceClosed() { if (isDisposed) throw new ObjectDisposedException(GetType().FullName); }

		/// <summary>
		/// Sends the lock or unlock vendor request. Success means the device answered 1 for lock or
		/// 0 for unlock.
		/// </summary>
		private bool deviceLockUnlock(bool isLock)
		{
			if (isLock)
				return (byte)1 == Usb.UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)Usb.kManagementDeviceLockUnlock.kDeviceLock,
					(ushort)0, (ushort)0);
			else
				return (byte)0 == Usb.UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)Usb.kManagementDeviceLockUnlock.kDeviceUnlock,
					(ushort)0, (ushort)0);
		}

		/// <summary>
		/// Resources are taken in a fixed order: interface lock, device lock, then the speed read
		/// and configuration. Any failure releases what was already taken, in reverse order, and
		/// rethrows. A refused lock at either level throws DeviceIsLockedNsException.
		/// </summary>
		public TordenoUsbSylaRixExtS(DeviceOpenerSArgs args)
		{
			SerialNumber = args.serialNumber;
			usbDeviceInterface = args.usbDeviceInterface;

			if (!usbDeviceInterface.Lock())
				throw new DeviceIsLockedNsException();
			try
			{
				if (!deviceLockUnlock(true))
					throw new DeviceIsLockedNsException();
				try
				{
					usbDeviceSpeed = (Usb.UsbSpeed)Usb.UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, (byte)Usb.kManagementGetDeviceSpeed.kGetDeviceSpeed,
						(ushort)0, (ushort)0);
					Usb.UsbHelper.SetConfigurationIfSupportedElseGetConfiguration(usbDeviceInterface, 0);
				}
				catch
				{
					try
					{
						deviceLockUnlock(false);
					}
					catch (DeviceErrorException) { } // не обратабываем ошибки в случае обработки другого исключения, а то проверять нечего будет.
					throw;
				}
			}
			catch
			{
				usbDeviceInterface.Unlock();
				throw;
			}
		}

		/// <summary>
		/// Undoes the constructor in reverse: unconfigure, unlock the device with errors ignored,
		/// unlock the interface, then dispose. Overrides must call this base method, because it is
		/// what sets isDisposed.
		/// </summary>
		protected virtual void deviceClose()
		{
			Usb.UsbHelper.UnconfigureIfSupported(usbDeviceInterface);

			try { deviceLockUnlock(false); }
			catch (DeviceErrorException) { }
			usbDeviceInterface.Unlock();

			usbDeviceInterface.Dispose();

			isDisposed = true;
		}

		#region Члены IDisposable

		/// <summary>
		/// Repeated calls return at once. If an override of deviceClose skips the base call,
		/// isDisposed stays false and this throws.
		/// </summary>
		public void Close()
		{
			if (isDisposed)
				return;

			deviceClose();

			if (!isDisposed)
				throw new Exception("Переопределённый метод deviceClose не выполнил вызов базового метода.");
		}
		void IDisposable.Dispose() { Close(); }

		#endregion
	}
}

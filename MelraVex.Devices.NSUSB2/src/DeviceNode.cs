/*
 * Builds a tree of Windows device nodes from Configuration Manager calls. Constructing a node
 * reads its device instance ID, parses the USB vendor ID, product ID and serial from it, then
 * constructs a child node for each child devnode. Because each child's constructor does the same,
 * building one node eagerly enumerates its whole subtree depth-first. Registry-backed properties
 * are not cached and are re-queried on every access. For the vendor's own devices, a serial that
 * is not a real one is replaced with the descriptor serial string, bcdDevice, or the revision from
 * the hardware ID.
 */
using Microsoft.Win32;
using MelraVex.DllImportsNS;
using MelraVex.Hardware.Usb;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
	public class DeviceNode : IDisposable
	{
		private IntPtr deviceHandle;
		private DeviceNode parentDevice;
		private List<DeviceNode> children;
		private string deviceID;
		private ushort vid;
		private ushort pid;
		private string serialNumber;
		public DeviceNode ParentDevice
		{
			get
			{
				return parentDevice;
			}
		}
		public List<DeviceNode> Children
		{
			get
			{
				return children;
			}
		}
		public Guid ClassGuid
		{
			get
			{
				// A missing or malformed value yields Guid.Empty. Strings shorter than 32
				// characters skip parsing, and Guid format errors are swallowed.
				string property = GetProperty(CfgMgr32.DevRegProperty.ClassGuid);
				Guid result = default(Guid);
				if (property.Length >= 32)
				{
					try
					{
						result = new Guid(property);
					}
					catch
					{
						result = default(Guid);
					}
				}
				return result;
			}
		}
		public string Description
		{
			get
			{
				return GetProperty(CfgMgr32.DevRegProperty.DeviceDescription);
			}
		}
		public string FriendlyName
		{
			get
			{
				return GetProperty(CfgMgr32.DevRegProperty.FriendlyName);
			}
		}
		public string EnumeratorName
		{
			get
			{
				return GetProperty(CfgMgr32.DevRegProperty.EnumeratorName);
			}
		}
		public string LocationInfo
		{
			get
			{
				return GetProperty(CfgMgr32.DevRegProperty.LocationInfo);
			}
		}
		public string DeviceID
		{
			get
			{
				return deviceID;
			}
		}
		public ushort VID
		{
			get
			{
				return vid;
			}
		}
		public ushort PID
		{
			get
			{
				return pid;
			}
		}
		public string SerialNumber
		{
			get
			{
				return serialNumber;
			}
		}
		private static string GetDeviceID(IntPtr dnDevInst)
		{
			int idLength;
            // A failed size query or a zero length returns the empty string. ParseDeviceID then
            // leaves VID, PID and serial unset.
            if (CfgMgr32.CM_Get_Device_ID_Size(out idLength, dnDevInst, 0U) == 0 && idLength > 0)
			{
				IntPtr buffer = Marshal.AllocHGlobal(1024);
				try
				{
					if (CfgMgr32.CM_Get_Device_ID(dnDevInst, buffer, idLength, 0) == 0)
					{
						char[] chars = new char[idLength];
						Marshal.Copy(buffer, chars, 0, idLength);
						return new string(chars);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(buffer);
				}
			}
			return "";
		}
		internal DeviceNode(IntPtr deviceHandle, DeviceNode parentDevice)
		{
			children = new List<DeviceNode>();
			this.deviceHandle = deviceHandle;
			this.parentDevice = parentDevice;
			deviceID = DeviceNode.GetDeviceID(deviceHandle);
			ParseDeviceID();
			EnumerateChildren();
		}
		private void ParseDeviceID()
		{
			// Example: "USB\VID_ACCA&PID_0001\ABC123" splits into "USB", "VID_ACCA&PID_0001" and
			// "ABC123". That gives vid 0xACCA, pid 0x0001 and serial "ABC123". IDs from non-USB
			// enumerators, or with fewer than three parts, leave all three unset.
			if (deviceID != "")
			{
				string[] idParts = deviceID.Split(new char[]
				{
					'\\'
				});
				if (idParts.Length > 2 && idParts[0].ToUpper() == "USB")
				{
					string[] vidPid = idParts[1].ToUpper().Split(new char[]
					{
						'&'
					});
					if (vidPid.Length == 2)
					{
						if (vidPid[0].StartsWith("VID_"))
						{
							// TryParse writes 0 to vid on bad hex, so a malformed ID behaves like
							// a non-matching vendor.
							ushort.TryParse(vidPid[0].Remove(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vid);
						}
						if (vidPid[1].StartsWith("PID_"))
						{
							ushort.TryParse(vidPid[1].Remove(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pid);
						}
						serialNumber = idParts[2];
						// Melravex_VID is 0xACCA, the VID written into the registry path below, so
						// only that vendor's devices get the serial lookups.
						if (vid == NSUSB2.Melravex_VID)
						{
							// A serial part containing '&' or '_' is treated as not a real serial.
							// The device is then opened through the SymbolicName stored under its
							// registry key so its descriptors can be read.
							if (serialNumber.Contains('&') || serialNumber.Contains('_'))
							{
								string name = string.Format("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_ACCA&{0}\\{1}\\Device Parameters", vidPid[1], serialNumber);
								object value = Registry.GetValue(name, "SymbolicName", "");
								string symbolicName = (value == null) ? "" : value.ToString();
								if (symbolicName != "")
								{
									IntPtr handle = USBDevice.CreateFile(symbolicName, FileAccess.Write, FileShare.Write, IntPtr.Zero, FileMode.Open, (FileAttributes)0, IntPtr.Zero);
									if (handle != SetupAPI.InvalidHandleValue)
									{
										try
										{
											USB_DEVICE_DESCRIPTOR descriptor = default(USB_DEVICE_DESCRIPTOR);
											if (USBDevice.GetDeviceDescriptor(handle, ref descriptor))
											{
												if (descriptor.iSerialNumber > 0)
												{
													// serialNumber is passed by ref, so the string
													// descriptor overwrites it directly. If
													// iSerialNumber is zero, the decimal form of
													// bcdDevice is used instead.
													USBDevice.GetStringDescriptor(handle, descriptor.iSerialNumber, ref this.serialNumber, (ushort)UsbLanguageId.EnglishUnitedStates);
												}
												else
												{
													this.serialNumber = descriptor.bcdDevice.ToString();
												}
											}
										}
										finally
										{
											// The handle is closed even when a descriptor read
											// throws.
											USBDevice.CloseHandle(handle);
										}
									}
								}
							}
							// Fallback when the serial still contains '&', for example because the
							// registry value or device open failed. It takes the REV_ field of the
							// first hardware ID instead.
							if (serialNumber.Contains('&'))
							{
								idParts = this.GetProperty(CfgMgr32.DevRegProperty.HardwareId).Split(new char[]
								{
									'\\'
								});
								if (idParts.Length > 1)
								{
									string[] hardwareIdFields = idParts[1].Split(new char[]
									{
										'&'
									});
									if (hardwareIdFields.Length > 2 && hardwareIdFields[2].ToUpper().StartsWith("REV_"))
									{
										// Characters ':' through '?' follow '9' in ASCII and are
										// mapped to the hex digits A through F. Example:
										// "REV_01:0" becomes "010A", which parses to 266, so the
										// serial becomes "266".
										char[] revisionDigits = hardwareIdFields[2].Remove(0, 4).ToCharArray();
										for (int i = 0; i < revisionDigits.Length; i++)
										{
											char c = revisionDigits[i];
											switch (c)
											{
											case ':':
												revisionDigits[i] = 'A';
												break;
											case ';':
												revisionDigits[i] = 'B';
												break;
											case '<':
												revisionDigits[i] = 'C';
												break;
											case '=':
												revisionDigits[i] = 'D';
												break;
											case '>':
												revisionDigits[i] = 'E';
												break;
											case '?':
												revisionDigits[i] = 'F';
												break;
											}
										}
										ushort revision;
										if (ushort.TryParse(new string(revisionDigits), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out revision))
										{
											serialNumber = revision.ToString();
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Each call allocates a fixed 2048-byte buffer and frees it before returning. Any
		/// non-success result, including a property the device lacks, yields an empty string. For
		/// multi-string properties such as HardwareId, only the first string is returned.
		/// </summary>
		private string GetProperty(CfgMgr32.DevRegProperty devRegProperty)
        {
            uint bufferLength = 2048;
            IntPtr buffer = Marshal.AllocHGlobal((int)bufferLength);
            try
            {
                bool ok = CfgMgr32.CM_Get_DevNode_Registry_Property(
                              deviceHandle,
                              (int)devRegProperty,
                              IntPtr.Zero,
                              buffer,
                              ref bufferLength,
                              0) == 0; // CR_SUCCESS

                return ok
                       ? Marshal.PtrToStringAnsi(buffer)
                       : string.Empty;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

		/// <summary>
		/// Walks the first child and then its siblings until CM_Get_Sibling fails. Each new
		/// DeviceNode recursively enumerates its own children before the next sibling is visited. A
		/// node with no children leaves the list empty.
		/// </summary>
		private void EnumerateChildren()
		{
			IntPtr dnDevInst = IntPtr.Zero;
			if (CfgMgr32.CM_Get_Child(ref dnDevInst, deviceHandle, 0U) == 0)
			{
				IntPtr current = dnDevInst;
				for (; ; )
				{
					DeviceNode item = new DeviceNode(current, this);
					children.Add(item);
					IntPtr sibling = IntPtr.Zero;
					if (CfgMgr32.CM_Get_Sibling(ref sibling, current, 0U) != 0)
					{
						break;
					}
					current = sibling;
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only the managed child list is cleared. No Configuration Manager handle is released
		/// here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				children.Clear();
			}
		}
		public override string ToString()
		{
			return DeviceID;
		}
	}
}

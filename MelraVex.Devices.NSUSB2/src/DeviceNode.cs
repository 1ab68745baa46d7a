using Microsoft.Win32;
using MelraVex.DllImportsNS;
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
				string property = GetProperty(CfgMgr32.DevRegProperty.ClassGuid);
				Guid result = default(Guid);
				// A GUID string has at least 32 hex digits. Shorter or unparsable values give
				// Guid.Empty.
				bool flag = property.Length >= 32;
				if (flag)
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
			int num;
            if (CfgMgr32.CM_Get_Device_ID_Size(out num, dnDevInst, 0U) == 0 && num > 0)
			{
				IntPtr intPtr = Marshal.AllocHGlobal(1024);
				try
				{
					bool flag = CfgMgr32.CM_Get_Device_ID(dnDevInst, intPtr, num, 0) == 0;
					if (flag)
					{
						char[] array = new char[num];
						Marshal.Copy(intPtr, array, 0, num);
						return new string(array);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(intPtr);
				}
			}
			return "";
		}
		internal DeviceNode(IntPtr deviceHandle, DeviceNode parentDevice)
		{
			children = new List<DeviceNode>();
			this.deviceHandle = deviceHandle;
			this.parentDevice = parentDevice;
			// The ID must be set before parsing, and building the children here makes constructing
			// one node walk its whole subtree.
			deviceID = DeviceNode.GetDeviceID(deviceHandle);
			ParseDeviceID();
			EnumerateChildren();
		}
		private void ParseDeviceID()
		{
			bool flag = deviceID != "";
			if (flag)
			{
				string[] array = deviceID.Split(new char[]
				{
					'\\'
				});
				// Only IDs shaped like USB\VID_xxxx&PID_xxxx\instance are parsed. Otherwise vid
				// and pid stay 0 and serialNumber stays null.
				bool flag2 = array.Length > 2 && array[0].ToUpper() == "USB";
				if (flag2)
				{
					string[] array2 = array[1].ToUpper().Split(new char[]
					{
						'&'
					});
					bool flag3 = array2.Length == 2;
					if (flag3)
					{
						bool flag4 = array2[0].StartsWith("VID_");
						if (flag4)
						{
							// A failed parse leaves the value at 0.
							ushort.TryParse(array2[0].Remove(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vid);
						}
						bool flag5 = array2[1].StartsWith("PID_");
						if (flag5)
						{
							ushort.TryParse(array2[1].Remove(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pid);
						}
						serialNumber = array[2];
						// 44234 is 0xACCA, the VID written into the registry path below, so only
						// that vendor's devices get the serial lookups.
						bool flag6 = vid == 44234;
						if (flag6)
						{
							// An instance ID with '&' or '_' is not treated as the device's own
							// serial, so the device is opened to read it.
							bool flag7 = serialNumber.Contains('&') || serialNumber.Contains('_');
							if (flag7)
							{
								string name = string.Format("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_ACCA&{0}\\{1}\\Device Parameters", array2[1], serialNumber);
								object value = Registry.GetValue(name, "SymbolicName", "");
								string text = (value == null) ? "" : value.ToString();
								bool flag8 = text != "";
								if (flag8)
								{
									IntPtr intPtr = USBDevice.CreateFile(text, FileAccess.Write, FileShare.Write, IntPtr.Zero, FileMode.Open, (FileAttributes)0, IntPtr.Zero);
									bool flag9 = intPtr != SetupAPI.InvalidHandleValue;
									if (flag9)
									{
										try
										{
											USB_DEVICE_DESCRIPTOR uSB_DEVICE_DESCRIPTOR = default(USB_DEVICE_DESCRIPTOR);
											bool flag10 = USBDevice.GetDeviceDescriptor(intPtr, ref uSB_DEVICE_DESCRIPTOR);
											if (flag10)
											{
												bool flag11 = (int)uSB_DEVICE_DESCRIPTOR.iSerialNumber > 0;
												if (flag11)
												{
													// 1033 is the US English language ID for the string
													// descriptor.
													USBDevice.GetStringDescriptor(intPtr, uSB_DEVICE_DESCRIPTOR.iSerialNumber, ref this.serialNumber, 1033);
												}
												else
												{
													// With no serial string index, the decimal value of
													// bcdDevice stands in for the serial.
													this.serialNumber = uSB_DEVICE_DESCRIPTOR.bcdDevice.ToString();
												}
											}
										}
										finally
										{
											USBDevice.CloseHandle(intPtr);
										}
									}
								}
							}
							// Still holding '&' means the device read failed or was skipped, so
							// the revision code from the hardware ID is used instead. If that does
							// not parse, the instance ID is kept.
							bool flag12 = serialNumber.Contains('&');
							if (flag12)
							{
								array = this.GetProperty(CfgMgr32.DevRegProperty.HardwareId).Split(new char[]
								{
									'\\'
								});
								bool flag13 = array.Length > 1;
								if (flag13)
								{
									string[] array3 = array[1].Split(new char[]
									{
										'&'
									});
									bool flag14 = array3.Length > 2 && array3[2].ToUpper().StartsWith("REV_");
									if (flag14)
									{
										// Digits past '9' are written as ':' to '?', the next
										// ASCII characters, so they are mapped to 'A' to 'F'
										// before parsing as hex. For example "1:0?" becomes
										// "1A0F", which gives 6671.
										char[] array4 = array3[2].Remove(0, 4).ToCharArray();
										for (int i = 0; i < array4.Length; i++)
										{
											char c = array4[i];
											switch (c)
											{
											case ':':
												array4[i] = 'A';
												break;
											case ';':
												array4[i] = 'B';
												break;
											case '<':
												array4[i] = 'C';
												break;
											case '=':
												array4[i] = 'D';
												break;
											case '>':
												array4[i] = 'E';
												break;
											case '?':
												array4[i] = 'F';
												break;
											}
										}
										ushort num;
										bool flag15 = ushort.TryParse(new string(array4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num);
										if (flag15)
										{
											serialNumber = num.ToString();
										}
									}
								}
							}
						}
					}
				}
			}
		}
		private string GetProperty(CfgMgr32.DevRegProperty devRegProperty)
        {
            uint bufferLength = 2048;
            IntPtr buffer = Marshal.AllocHGlobal((int)bufferLength);
            try
            {
                bool ok = CfgMgr32.CM_Get_DevNode_Registry_Property(
                              deviceHandle,
                              (int)(uint)devRegProperty,
                              IntPtr.Zero,
                              buffer,
                              ref bufferLength,
                              0) == 0; // CR_SUCCESS

                // Any failure, including an absent property, gives an empty string rather than
                // null.
                return ok
                       ? Marshal.PtrToStringAnsi(buffer)
                       : string.Empty;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

		private void EnumerateChildren()
		{
			IntPtr dnDevInst = IntPtr.Zero;
			// A nonzero result means there are no children. The loop then adds siblings until
			// CM_Get_Sibling fails.
			bool flag = CfgMgr32.CM_Get_Child(ref dnDevInst, deviceHandle, 0U) != 0;
			if (!flag)
			{
				IntPtr intPtr = dnDevInst;
				for (; ; )
				{
					DeviceNode item = new DeviceNode(intPtr, this);
					children.Add(item);
					IntPtr dnDevInst2 = IntPtr.Zero;
					bool flag2 = CfgMgr32.CM_Get_Sibling(ref dnDevInst2, intPtr, 0U) != 0;
					if (flag2)
					{
						break;
					}
					intPtr = dnDevInst2;
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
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

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb.Internal;
using MelraVex.Hardware.WinAPI;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Общие средства USB драйверов.
    /// </summary>
    public static class UsbCommon
    {
        public static class Win32ErrorCode
        {
            public const int ERROR_IO_PENDING = 997;
        }

        /// <summary>
        /// Драйвер EZ-USB (старые и новые версии драйвера).
        /// </summary>
        public static UsbDriver EzUsbDriver
        {
            get { return EzUsbDeviceBase.BothDriver; }
        }

        public static void GetLastWin32ErrorAndThrowUsbDeviceErrorException()
        {
            throw new UsbWin32ErrorNsException(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Пути устройств, поддерживающих интерфейс с указанным GUID.
        /// </summary>
        public static IEnumerable<string> SetupDiDeviceInterfacesEnumerator(Guid interfaceGuid)
        {
            using (var devInfo = WinSetupAPI.SetupDiGetClassDevs(ref interfaceGuid, null, IntPtr.Zero,
                WinSetupAPI.DICFG_.PRESENT | WinSetupAPI.DICFG_.DEVICEINTERFACE))
            {
                if (devInfo.IsInvalid) yield break;
                for (int i = 0; ; i++)
                {
                    var interfaceData = WinSetupAPI.SP_DEVICE_INTERFACE_DATA.Empty;
                    if (!WinSetupAPI.SetupDiEnumDeviceInterfaces(devInfo, null, ref interfaceGuid, i, ref interfaceData))
                        yield break;
                    int requiredSize;
                    WinSetupAPI.SetupDiGetDeviceInterfaceDetail(devInfo, ref interfaceData, IntPtr.Zero, 0, out requiredSize, null);
                    if (requiredSize <= 4) continue;
                    // SP_DEVICE_INTERFACE_DETAIL_DATA_W: cbSize (8 on x64, 6 on x86), then the path.
                    var detail = new byte[requiredSize];
                    BitConverter.GetBytes(IntPtr.Size == 8 ? 8 : 6).CopyTo(detail, 0);
                    if (!WinSetupAPI.SetupDiGetDeviceInterfaceDetail(devInfo, ref interfaceData, detail, detail.Length, out requiredSize, IntPtr.Zero))
                        continue;
                    yield return Encoding.Unicode.GetString(detail, 4, detail.Length - 4).TrimEnd('\0');
                }
            }
        }

        /// <summary>
        /// Определяет, подключены ли устройства к одной шине USB: номера кадров, прочитанные подряд, совпадают.
        /// </summary>
        /// <returns>false, если номер кадра прочитать не удалось.</returns>
        public static bool CheckEquivalenceUsbFrameNumbers(IUsbDevice usbDevice1, IUsbDevice usbDevice2, out bool equivalence)
        {
            return checkEquivalence(usbDevice1.GetFrameNumber, usbDevice2.GetFrameNumber, out equivalence);
        }

        public static bool CheckEquivalenceUsbFrameNumbers(IUsbDevice usbDevice1, IntPtr ezUsbDeviceHandle2, out bool equivalence)
        {
            return checkEquivalence(usbDevice1.GetFrameNumber, () => EzUsbDeviceBase.GetFrameNumber(ezUsbDeviceHandle2), out equivalence);
        }

        /// <summary>
        /// Reads 1, 2, 1: on one bus the second number equals one of the other two even if a frame
        /// boundary falls between the reads.
        /// </summary>
        private static bool checkEquivalence(Func<uint> frame1, Func<uint> frame2, out bool equivalence)
        {
            try
            {
                uint a = frame1();
                uint b = frame2();
                uint c = frame1();
                equivalence = b == a || b == c;
                return true;
            }
            catch (DeviceErrorException)
            {
                equivalence = false;
                return false;
            }
        }
    }
}

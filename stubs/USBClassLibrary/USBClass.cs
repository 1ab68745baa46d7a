// Stand-in for USBClassLibrary (not served here): the members the CalviTec plug-in calls. No USB
// device is ever found here (GetUSBDevice empties the list and returns false); WM_DEVICECHANGE
// arrival/removal messages handed to ProcessWindowsMessage raise USBDeviceAttached/USBDeviceRemoved.
using System;
using System.Collections.Generic;

namespace USBClassLibrary
{
    public class USBClass
    {
        private const int WmDeviceChange = 0x0219;
        private const int DbtDeviceArrival = 0x8000;
        private const int DbtDeviceRemoveComplete = 0x8004;

        public struct DeviceProperties
        {
            public string COMPort;
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public delegate void USBDeviceEventHandler(object sender, USBDeviceEventArgs e);

        public event USBDeviceEventHandler USBDeviceAttached;
        public event USBDeviceEventHandler USBDeviceRemoved;

        public bool RegisterForDeviceChange(bool register, IntPtr windowHandle)
        {
            return windowHandle != IntPtr.Zero;
        }

        public void ProcessWindowsMessage(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WmDeviceChange)
                return;
            if (wParam.ToInt32() == DbtDeviceArrival)
                USBDeviceAttached?.Invoke(this, new USBDeviceEventArgs());
            else if (wParam.ToInt32() == DbtDeviceRemoveComplete)
                USBDeviceRemoved?.Invoke(this, new USBDeviceEventArgs());
        }

        public static bool GetUSBDevice(uint vid, uint pid, ref List<DeviceProperties> listDevicesProperties, bool getComPort, uint? mi = null)
        {
            listDevicesProperties.Clear();
            return false;
        }
    }
}

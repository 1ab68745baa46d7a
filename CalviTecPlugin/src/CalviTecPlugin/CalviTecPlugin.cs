/*
 * Keeps Devices in step with attached units, found as USB serial ports matching configured VID/PID
 * pairs and as Bluetooth ports reported by BluetoothManager. The constructor reads the pairs from
 * an XML list, wires the USB and Bluetooth events, and gives USBClass a window handle whose
 * messages reach it through WndProc. It then runs an initial scan. USB devices carry their VID/PID
 * and Bluetooth ones carry 0/0, which is how the removal handlers tell them apart. Additions go
 * through AddDevice and raise DeviceConnected only when it returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Interop;
using System.Xml.Serialization;
using CommonPlugin;
using USBClassLibrary;

namespace CalviTecPlugin
{
    public class CalviTecPlugin : APlugin
    {
        #region Private
        private List<ConnectorId> _devicesToSearch;
        private List<USBClass.DeviceProperties> _deviceVault;
        private USBClass _usbManager;
        private BluetoothManager _btManager;
        #endregion

        #region Public


        #region Constructor

        public CalviTecPlugin()
        {
            _deviceVault = new List<USBClass.DeviceProperties>();
            // The config must be loaded before UpdateDeviceList iterates _devicesToSearch; a
            // missing file makes StreamReader throw out of the constructor.
            LoadDevicesConfig();

            _usbManager = new USBClass();
            _usbManager.USBDeviceAttached += UsbManager_USBDeviceAttached;
            _usbManager.USBDeviceRemoved += UsbManager_USBDeviceRemoved;

            _btManager = new BluetoothManager();
            _btManager.BtDeviceAttached += BtManager_BTDeviceAttached;
            _btManager.BtDeviceRemoved += BtManager_BTDeviceRemoved;

            // The window's handle is registered for device-change notifications, and its hook
            // passes every message to the USB manager.
            HwndSource source = new HwndSource(new HwndSourceParameters());
            source.AddHook(WndProc);
            _usbManager.RegisterForDeviceChange(true, source.Handle);

            // Devices is created after the handlers are attached and just before the scan that
            // clears and fills it.
            Devices = new List<IDevice>();
            UpdateDeviceList();
        }

        private void UsbManager_USBDeviceRemoved(object sender, USBClass.USBDeviceEventArgs e)
        {
            // A device is removed when its COM port is no longer found for its VID/PID pair;
            // Bluetooth devices have 0/0 and are left to the Bluetooth handler.
            foreach (var dev in Devices.Where(x =>
            {
                var c = x as CalviTecDevice;
                return c != null && (c.VID != 0 || c.PID != 0)
                    && !(USBClass.GetUSBDevice(c.VID, c.PID, ref _deviceVault, true) && _deviceVault.Any(v => v.COMPort == c.ComPort));
            }).ToArray())
            {
                Devices.Remove(dev);
                DeviceDisconnected?.Invoke(this, DeviceType.Usb, dev.SerialNumber);
            }

        }

        private void UsbManager_USBDeviceAttached(object sender, USBClass.USBDeviceEventArgs e)
        {
            foreach (var cId in _devicesToSearch)
            {
                // A pair is added only when it is present and no listed CalviTecDevice has the
                // same VID and PID, using the first vault entry's port, so this handler adds at
                // most one device per pair.
                if (USBClass.GetUSBDevice(cId.VID, cId.PID, ref _deviceVault, true) && !Devices.Any(x => (x as CalviTecDevice)?.VID == cId.VID && (x as CalviTecDevice)?.PID == cId.PID))
                {
                    if (AddDevice(new CalviTecDevice(cId.VID, cId.PID, _deviceVault.First().COMPort, DeviceType.Usb)))
                    {
                        // The serial number reported is that of the last element in Devices.
                        DeviceConnected?.Invoke(this, DeviceType.Usb, Devices.Last().SerialNumber);
                    }
                }
            }
        }

        private void BtManager_BTDeviceAttached(object sender, string cPort)
        {
            // The connected event carries the COM port rather than a serial number, since every
            // Bluetooth device has VID and PID 0.
            if (AddDevice(new CalviTecDevice(0, 0, cPort, DeviceType.Bluetooth)))
            {
                DeviceConnected?.Invoke(sender, DeviceType.Bluetooth, cPort);
            }
        }

        private void BtManager_BTDeviceRemoved(object sender, string cPort)
        {
            // Every listed device on that port is removed and reported; ToArray snapshots the
            // matches so removal does not disturb the enumeration.
            foreach (var dev in Devices.Where(c => (c as CalviTecDevice)?.ComPort == cPort).ToArray())
            {
                Devices.Remove(dev);
                DeviceDisconnected?.Invoke(sender, DeviceType.Bluetooth, cPort);
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Unlike the attach handler, this scan adds one device per vault entry, so several ports
        /// with the same pair all appear. Bluetooth ports arrive later through BtDeviceAttached,
        /// because UpdateDevices works on a background task.
        /// </summary>
        private void UpdateDeviceList()
        {
            Devices.Clear();
            foreach (var cId in _devicesToSearch)
            {
                if (USBClass.GetUSBDevice(cId.VID, cId.PID, ref _deviceVault, true))
                {
                    foreach (var vault in _deviceVault)
                    {
                        AddDevice(new CalviTecDevice(cId.VID, cId.PID, vault.COMPort, DeviceType.Usb));
                    }
                }
            }
            _btManager.UpdateDevices();
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Always returns zero; whether the message counts as handled is set by
            // ProcessWindowsMessage through handled.
            _usbManager.ProcessWindowsMessage(msg, wParam, lParam, ref handled);
            return IntPtr.Zero;
        }

        private void LoadDevicesConfig()
        {
            var s = new XmlSerializer(typeof(List<ConnectorId>));
            using (var reader = new System.IO.StreamReader(DevicesConfig))
            {
                _devicesToSearch = (List<ConnectorId>)s.Deserialize(reader);
            }
        }


        /// <summary>
        /// Only the event subscriptions are undone before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_usbManager != null)
            {
                _usbManager.USBDeviceAttached -= UsbManager_USBDeviceAttached;
                _usbManager.USBDeviceRemoved -= UsbManager_USBDeviceRemoved;
            }

            if (_btManager != null)
            {
                _btManager.BtDeviceAttached -= BtManager_BTDeviceAttached;
                _btManager.BtDeviceRemoved -= BtManager_BTDeviceRemoved;
            }

            base.Dispose(disposing);   
        }

        #endregion Methods
        #endregion Public
        #region APlugin
        public override event DeviceConnectedEventHandler DeviceConnected;
        public override event DeviceDisconnectedEventHandler DeviceDisconnected;
        public override ICollection<IDevice> Devices { get; }
        #endregion APlugin

        /// <summary>
        /// A relative path, so StreamReader resolves it against the process's current directory.
        /// </summary>
        private static readonly string DevicesConfig = "Plugins\\sv_cfg.xml";

        /// <summary>
        /// Public fields and the implicit parameterless constructor let XmlSerializer fill each
        /// VID/PID pair.
        /// </summary>
        public class ConnectorId
        {
            public uint VID;
            public uint PID;
        }
    }
}

/*
 * Reports serial ports that belong to paired Bluetooth devices as they appear and disappear. The
 * constructor takes a snapshot of the COM port names and starts a WMI watcher. Every device-change
 * event compares the current names with _comPorts. Each new name triggers UpdateDevices, which on
 * a background task matches paired devices with a fixed name against Win32_SerialPort entries
 * whose PnP ID contains BTHENUM and that device's address, then records the port and raises
 * BtDeviceAttached. A vanished name raises BtDeviceRemoved only if it was recorded in _btPorts.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using InTheHand.Net.Sockets;

namespace CalviTecPlugin
{
    public delegate void BTDeviceEventHandler(object sender, string comPort);
    public class BluetoothManager
    {
        public event BTDeviceEventHandler BtDeviceAttached;
        public event BTDeviceEventHandler BtDeviceRemoved;

        /// <summary>
        /// _comPorts is touched only by the constructor and the watcher callback, but _btPorts is
        /// also written by the UpdateDevices task, so every access to it is under lock (_btPorts).
        /// </summary>
        private BluetoothClient _bClient;
        private List<string> _comPorts;
        private List<string> _btPorts;


        public BluetoothManager()
        {
            _bClient = new BluetoothClient();
            _comPorts = SerialPort.GetPortNames().ToList();
            _btPorts = new List<string>();

            // Win32_DeviceChangeEvent fires for any device change, so each event re-reads the
            // whole port list rather than using what changed.
            var watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent"));
            watcher.EventArrived += (sender, eventArgs) =>
            {
                var portNames = SerialPort.GetPortNames();
                foreach (var item in portNames)
                {
                    if (!_comPorts.Contains(item))
                    {
                        _comPorts.Add(item);
                        UpdateDevices();
                    }
                }
                for (var i = 0; i < _comPorts.Count; i++)
                {
                    if (!portNames.Contains(_comPorts[i]))
                    {
                        bool wasBt;
                        lock (_btPorts)
                        {
                            wasBt = _btPorts.Remove(_comPorts[i]);
                        }
                        if (wasBt)
                        {
                            BtDeviceRemoved?.Invoke(this, _comPorts[i]);
                        }
                        _comPorts.RemoveAt(i);
                        // Stepping i back after RemoveAt keeps the element that shifted into slot
                        // i from being skipped.
                        i--;
                    }
                }
            };
            watcher.Start();
        }

        public void UpdateDevices()
        {
            var searcher = new ManagementObjectSearcher("root\\CIMV2",
                "SELECT * FROM Win32_SerialPort");
            var deviceQuery = from s in searcher.Get().Cast<ManagementObject>()
                              select new { Name = s["Name"], DeviceID = s["DeviceID"], PNPDeviceID = s["PNPDeviceID"] };
            Task.Factory.StartNew(() =>
            {
                foreach (var dev in _bClient.PairedDevices)
                {
                    if (dev.DeviceName.Equals("BT04-A"))
                    {
                        var bAddr = dev.DeviceAddress.ToString();
                        foreach (var item in deviceQuery)
                        {
                            if (item.PNPDeviceID.ToString().Contains("BTHENUM"))
                            {
                                var device = item.PNPDeviceID.ToString();
                                // The fifth '&'-separated segment of the PnP ID, cut at the first
                                // '_', must equal the address's ToString form; an ID with fewer
                                // than five segments makes the indexer throw inside the task.
                                var devMac = device.Split('&')[4].Split('_')[0];
                                if (bAddr.Equals(devMac))
                                {
                                    bool isNew;
                                    lock (_btPorts)
                                    {
                                        // The check and the add share one lock, so two overlapping
                                        // scans cannot both report the same port; the event is
                                        // raised outside the lock.
                                        isNew = !_btPorts.Contains(item.DeviceID.ToString());
                                        if (isNew)
                                            _btPorts.Add(item.DeviceID.ToString());
                                    }
                                    if (isNew)
                                    {
                                        BtDeviceAttached?.Invoke(this, item.DeviceID.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            });
        }

        public void Dispose()
        {
            _bClient.Dispose();
        }
    }
}

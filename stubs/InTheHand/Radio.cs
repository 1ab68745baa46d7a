// Stand-in for the Bluetooth radio behind 32feet.NET (InTheHand.Net.Personal), which is not served here.
// There is no radio until a test or example switches one on and registers simulated devices: each has a
// name, an address, a PIN and a 127.0.0.1 endpoint that the test listens on; a connection to the device is
// a TCP connection to that endpoint.
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace InTheHand.Net.Bluetooth
{
    public static class SimulatedRadio
    {
        static readonly List<SimulatedDevice> devices = new List<SimulatedDevice>();

        /// <summary>Whether a radio is present (false by default).</summary>
        public static bool Present { get; set; }

        public static SimulatedDevice AddDevice(string name, long address, string pin, IPEndPoint endPoint)
        {
            var device = new SimulatedDevice(name, address, pin, endPoint);
            lock (devices)
                devices.Add(device);
            return device;
        }

        /// <summary>Removes the radio and every device.</summary>
        public static void Reset()
        {
            lock (devices)
                devices.Clear();
            Present = false;
        }

        internal static SimulatedDevice[] Devices
        {
            get { lock (devices) return devices.ToArray(); }
        }

        internal static SimulatedDevice Find(BluetoothAddress address)
            => Devices.FirstOrDefault(d => d.Address == address.ToInt64());
    }

    public class SimulatedDevice
    {
        internal SimulatedDevice(string name, long address, string pin, IPEndPoint endPoint)
        {
            Name = name; Address = address; Pin = pin; EndPoint = endPoint;
        }
        public string Name { get; }
        public long Address { get; }
        public string Pin { get; }
        public IPEndPoint EndPoint { get; }
        public bool Paired { get; set; }
        /// <summary>Set once a BluetoothDeviceInfo.Refresh has read the device's name.</summary>
        public bool NameResolved { get; set; }
        /// <summary>Services enabled through BluetoothDeviceInfo.SetServiceState.</summary>
        public HashSet<System.Guid> EnabledServices { get; } = new HashSet<System.Guid>();
    }
}

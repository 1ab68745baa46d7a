// Stand-in for 32feet.NET 3.x (assembly InTheHand.Net.Personal): the members that MelraVex.Devices.Bluetooth, MelraVex.Devices.ECG and CalviTecPlugin call,
// working on the simulated radio of Radio.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        readonly long address;
        public BluetoothAddress(long address) { this.address = address; }
        public long ToInt64() => address;
        /// <summary>12 upper-case hex digits.</summary>
        public override string ToString() => address.ToString("X12");
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothRadio
    {
        public static bool IsSupported => SimulatedRadio.Present;
    }

    public static class BluetoothService
    {
        public static readonly Guid RFCommProtocol = new Guid("00000003-0000-1000-8000-00805F9B34FB");
        public static readonly Guid HumanInterfaceDevice = new Guid("00001124-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>Pairs when the device is in range and the PIN is its own.</summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            var d = SimulatedRadio.Present ? SimulatedRadio.Find(device) : null;
            if (d == null || d.Pin != pin)
                return false;
            d.Paired = true;
            return true;
        }

        public static bool RemoveDevice(BluetoothAddress device)
        {
            var d = SimulatedRadio.Find(device);
            if (d == null || !d.Paired)
                return false;
            d.Paired = false;
            return true;
        }
    }

    public class BluetoothWin32AuthenticationEventArgs : EventArgs
    {
        public string Pin { get; set; }
        public bool? Confirm { get; set; }
    }

    /// <summary>Answers PIN requests while it lives; the simulated radio never raises one.</summary>
    public sealed class BluetoothWin32Authentication : IDisposable
    {
        public BluetoothWin32Authentication(EventHandler<BluetoothWin32AuthenticationEventArgs> handler) { }
        public void Dispose() { }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address) { DeviceAddress = address; }

        public BluetoothAddress DeviceAddress { get; }

        /// <summary>The colon-separated address until Refresh has read the name.</summary>
        public string DeviceName
        {
            get
            {
                var d = SimulatedRadio.Find(DeviceAddress);
                if (d != null && d.NameResolved)
                    return d.Name;
                string hex = DeviceAddress.ToString();
                return string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2)));
            }
        }

        public void Refresh()
        {
            var d = SimulatedRadio.Present ? SimulatedRadio.Find(DeviceAddress) : null;
            if (d != null)
                d.NameResolved = true;
        }

        public void SetServiceState(Guid service, bool state)
        {
            var d = SimulatedRadio.Find(DeviceAddress);
            if (d == null)
                throw new SocketException((int)SocketError.HostNotFound);
            if (state)
                d.EnabledServices.Add(service);
            else
                d.EnabledServices.Remove(service);
        }
    }

    public class BluetoothClient : IDisposable
    {
        TcpClient tcp;

        /// <summary>Throws PlatformNotSupportedException without a radio, as 32feet does.</summary>
        public BluetoothClient()
        {
            if (!SimulatedRadio.Present)
                throw new PlatformNotSupportedException("No supported Bluetooth protocol stack found.");
        }

        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly)
            => SimulatedRadio.Devices
                .Where(d => d.Paired ? (authenticated || remembered) : unknown)
                .Take(maxDevices)
                .Select(d => new BluetoothDeviceInfo(new BluetoothAddress(d.Address)))
                .ToArray();

        public IEnumerable<BluetoothDeviceInfo> PairedDevices
            => DiscoverDevices(255, true, true, false, false);

        /// <summary>
        /// Unlike 32feet, which opens an RFCOMM connection to the given service, this stub ignores
        /// the service Guid. It opens a TCP connection to the endpoint of the simulated device.
        /// </summary>
        public void Connect(BluetoothAddress address, Guid service)
        {
            var d = SimulatedRadio.Find(address);
            if (d == null || d.EndPoint == null)
                throw new SocketException((int)SocketError.HostNotFound);
            var c = new TcpClient();
            c.Connect(d.EndPoint);
            tcp = c;
        }

        public NetworkStream GetStream()
        {
            if (tcp == null)
                throw new InvalidOperationException("Not connected.");
            return tcp.GetStream();
        }

        public int Available => tcp?.Available ?? 0;

        public void Close() => Dispose();

        public void Dispose()
        {
            tcp?.Close();
            tcp = null;
        }
    }
}

namespace InTheHand.Windows.Forms
{
    /// <summary>A plain list of the discovered devices.</summary>
    public class SelectBluetoothDeviceDialog : IDisposable
    {
        public BluetoothDeviceInfo SelectedDevice { get; private set; }

        /// <summary>
        /// Unlike 32feet's dialog, which shows the Windows device picker, this one lists the
        /// simulated devices in a plain form. Only a double-click on a row gives OK; any other
        /// close gives Cancel and a null SelectedDevice.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (var form = new Form { Text = "Select Bluetooth Device" })
            using (var list = new ListBox { Dock = DockStyle.Fill })
            {
                var devices = new BluetoothClient().DiscoverDevices(255, true, true, true, false);
                foreach (var d in devices)
                    list.Items.Add(d.DeviceName);
                list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) form.DialogResult = DialogResult.OK; };
                form.Controls.Add(list);
                var result = form.ShowDialog();
                SelectedDevice = result == DialogResult.OK && list.SelectedIndex >= 0 ? devices[list.SelectedIndex] : null;
                return SelectedDevice != null ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        public void Dispose() { }
    }
}

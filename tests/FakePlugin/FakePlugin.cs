// Test helper: a device plug-in for the PluginManager tests. At construction it reports as many devices
// as the environment variable FAKE_PLUGIN_DEVICES says (DeviceIDs HW1, HW2, ...).
using System;
using System.Collections.Generic;
using CommonPlugin;

[assembly: AttributePluginName("FakePlugin.FakePlugin")]

namespace FakePlugin
{
    /// <summary>
    /// Within this class, devices are added at construction and by Connect, which is the only place
    /// that raises DeviceConnected.
    /// </summary>
    public class FakePlugin : APlugin
    {
        public override ICollection<IDevice> Devices { get; } = new List<IDevice>();
        public override event DeviceConnectedEventHandler DeviceConnected;
        public override event DeviceDisconnectedEventHandler DeviceDisconnected;

        public FakePlugin()
        {
            // A missing or non-numeric value leaves count at 0, so no devices are added; a value
            // of 2 gives HW1 and HW2.
            int.TryParse(Environment.GetEnvironmentVariable("FAKE_PLUGIN_DEVICES"), out var count);
            for (var i = 1; i <= count; i++)
                AddDevice(new FakeDevice("HW" + i, true));
        }

        public bool Connect(FakeDevice device)
        {
            // A device that AddDevice refuses is neither announced nor reported as connected.
            if (!AddDevice(device))
                return false;
            DeviceConnected?.Invoke(this, device.Type, device.SerialNumber);
            return true;
        }
    }

    public class FakeDevice : ADevice
    {
        public FakeDevice(string id, bool valid) : base(DeviceType.Usb)
        {
            Id = id;
            IsValid = valid;
        }

        public string Id { get; set; }
        public bool Disposed => IsDisposed;
        /// <summary>
        /// Both identifiers come from Id: Id HW1 gives serial SN-HW1 and DeviceID HW1.
        /// </summary>
        public override string SerialNumber => "SN-" + Id;
        public override string DeviceID => Id;
        /// <summary>
        /// Starting only replaces TotalResearch, and cancelling acts on whichever research is
        /// current, if there is one.
        /// </summary>
        public override void StartResearchAsync(int duration) => TotalResearch = new Research(duration);
        public override void CancelResearchAsync() => TotalResearch?.Cancel();
        protected override void StopDevice() { }
    }
}

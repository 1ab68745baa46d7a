/*
 * Checks that a DeviceManager's current device, chosen by type name and serial, and a state
 * written under the depository's "Devices" section both come back after the file is saved and
 * reopened by a fresh manager. TwoUnitAmp lists two serials and keeps its AmpState in a public
 * field, so the test can see which serial and which Gain CreateDevice gave the rebuilt device. The
 * restored manager registers the type again before LoadSettings, mirroring the first half.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using MelraVex.Common;
using MelraVex.Components.Depository;
using MelraVex.Devices;
using Xunit;

// Mono 6.8 now and then dies (SIGSEGV) when the test classes start at once and load their assemblies in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DeviceManagerTests
{
    [Serializable]
    public class AmpState : AmplifierState
    {
        [Serialize]
        public int Gain;
        public AmpState() { }
        protected AmpState(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>Device type with two connected units, found by the manager through its static GetSerialNumbers.</summary>
    public class TwoUnitAmp : SylaRix
    {
        public AmpState State = new AmpState { DeviceName = "TwoUnitAmp" };
        public TwoUnitAmp() { }
        public TwoUnitAmp(string serialNo) : base(serialNo) { }
        /// <summary>
        /// new hides the base class's static GetSerialNumbers; static members are not virtual, so
        /// only calls bound to TwoUnitAmp itself reach this one.
        /// </summary>
        public static new string[] GetSerialNumbers() => new[] { "7", "8" };
        public override SylaRixState GetDeviceState() => State;
        public override bool SetDeviceState(SylaRixState state) { State = (AmpState)state; return true; }
    }

    [Fact]
    public void CurrentDeviceAndItsStatePersistThroughTheDepository()
    {
        string file = Path.Combine(Path.GetTempPath(), "dm-" + Guid.NewGuid().ToString("N") + ".NSConfig");
        Depository.SettingsBackupActive = false;
        Depository.CurrentDepository = new Depository(file, "");

        DeviceManager manager = new DeviceManager(Depository.CurrentDepository);
        manager.RegisterDevice("ECG", typeof(TwoUnitAmp));
        manager.SetCurrentDevice("TwoUnitAmp", "8");
        manager.SaveSettings();
        Depository.CurrentDepository.Write("Devices", "TwoUnitAmp", new AmpState { DeviceName = "TwoUnitAmp", Gain = 5 });
        Depository.CurrentDepository.Save();

        // A new Depository on the same file holds only what Save wrote, so the rest checks the
        // file, not memory.
        Depository.CurrentDepository = new Depository(file, "");
        DeviceManager restored = new DeviceManager(Depository.CurrentDepository);
        restored.RegisterDevice("ECG", typeof(TwoUnitAmp));
        restored.LoadSettings();
        Assert.Equal("8", restored.CurrentSerialNumber);

        TwoUnitAmp device = Assert.IsType<TwoUnitAmp>(restored.CreateDevice());
        Assert.Equal("8", device.SerialNo);
        Assert.Equal(5, device.State.Gain);
        // "9" is not among the two serials GetSerialNumbers returns, and CreateDevice answers null
        // for it.
        Assert.Null(restored.CreateDevice(typeof(TwoUnitAmp), "9"));
    }
}

using System.Collections.Generic;
using System.Threading;
using SimEcgRecorder;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    /// <summary>MelravexPlugin over the simulated recorder; Plugins/dv_cfg.xml asks for 1000 Hz.</summary>
    public class MelravexPluginTests : SimRecorder
    {
        private static void WaitFor(System.Func<bool> condition, int ms)
        {
            for (int t = 0; t < ms && !condition(); t += 50) Thread.Sleep(50);
        }

        [Fact]
        public void AttachedAndRemovedRecorderIsReportedOnceEach()
        {
            using (var plugin = new MelravexPlugin.MelravexPlugin())
            {
                var connected = new List<string>();
                var disconnected = new List<string>();
                plugin.DeviceConnected += (s, t, sn) => connected.Add(sn);
                plugin.DeviceDisconnected += (s, t, sn) => disconnected.Add(sn);
                var second = new SimPolySpectrum8M("8M-0043", RR);
                // The polling task takes its first list after the constructor's: a device plugged in
                // before that counts as present from the start.
                Thread.Sleep(1000);

                Driver.Add(second.Model);
                WaitFor(() => connected.Count > 0, 3000);
                Thread.Sleep(600);
                Assert.Equal(new[] { "8M-0043" }, connected);
                Assert.Equal(2, plugin.Devices.Count);

                Driver.Remove(second.Model);
                WaitFor(() => disconnected.Count > 0, 3000);
                Thread.Sleep(600);
                Assert.Equal(new[] { "8M-0043" }, disconnected);
                Assert.Equal(new[] { "8M-0043" }, connected);
                Assert.Equal("8M-0042", Assert.Single(plugin.Devices).SerialNumber);
            }
        }

        [Fact]
        public void RecorderWithoutTheConfiguredRateIsInvalid()
        {
            // PolySpectrum-8 offers 2000 Hz only: the device is not opened.
            var device = new MelravexPlugin.MelravexDevice(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8>("8-0001", false));
            Assert.False(device.IsValid);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommonPlugin;
using SimEcgRecorder;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    /// <summary>MelravexPlugin (027) over the simulated recorder; Plugins/dv_cfg.xml asks for 1000 Hz.</summary>
    public class MelravexPluginTests : SimRecorder
    {
        private static void WaitFor(System.Func<bool> condition, int ms)
        {
            for (int t = 0; t < ms && !condition(); t += 50) Thread.Sleep(50);
        }

        [Fact]
        public void StudyHoldsTheRecordersRRIntervalsAndStopsTheRecorder()
        {
            using (var plugin = new MelravexPlugin.MelravexPlugin())
            {
                IDevice device = Assert.Single(plugin.Devices);
                Assert.Equal("8M-0042", device.SerialNumber);
                Assert.True(device.IsValid);
                int progress = 0;
                var completed = new ManualResetEventSlim();
                device.ResearchProgressChanged += (s, r) =>
                {
                    progress++;
                    if (r.Status == ResearchStatus.Completed) completed.Set();
                };

                device.StartResearchAsync(5000);
                Assert.True(completed.Wait(30000));
                WaitFor(() => Sim.Rate == 0, 3000);
                Assert.Equal(0, Sim.Rate);
                Assert.True(progress > 100);

                IResearch research = device.GetLastResearch();
                Assert.Equal(ResearchStatus.Completed, research.Status);
                List<int> intervals = research.RRD.Where((v, i) => i % 2 == 0).ToList();
                List<int> changes = research.RRD.Where((v, i) => i % 2 == 1).ToList();
                AssertFollowsRR(intervals);
                for (int k = 1; k < intervals.Count; k++)
                    Assert.Equal(intervals[k] - intervals[k - 1], changes[k]);
                Assert.Equal(60000.0 / intervals.Last(), research.CurHeartBeat, 3);
            }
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

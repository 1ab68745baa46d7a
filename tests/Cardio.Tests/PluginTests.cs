/*
 * Tests for heart-rate detection, the research state machine, fake device handling and the plugin
 * manager. Ecg builds a synthetic 1000-Hz signal with known RR intervals, which goes through
 * SampleFilter into RRCalculator and is compared with the intervals used to build it. Manager
 * copies the fake plugin assembly into a new folder and uses an environment variable to choose how
 * many devices it reports, so the plugin and server tests share this variable. Test
 * parallelization is turned off for the assembly because of that variable and because some tests
 * use real time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cardio.Model;
using CommonPlugin;
using FakePlugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    /// <summary>
    /// Unnormalized Gaussian with peak 1 at d = 0 and width s.
    /// </summary>
    static double G(double d, double s) => Math.Exp(-d * d / (2 * s * s));

    /// <summary>1000-Hz ECG: P, QRS, T waves on a wandering baseline with a DC offset; beats 300 ms in, then rr apart.</summary>
    public static double[] Ecg(int[] rr)
    {
        // Beat positions in samples: the first at 300, and each next one is the previous plus the
        // next rr value.
        var beats = new List<int> { 300 };
        foreach (var r in rr)
            beats.Add(beats.Last() + r);
        // The signal goes on for 1000 samples past the last beat so its T wave and the detector
        // have room.
        var x = new double[beats.Last() + 1000];
        for (var n = 0; n < x.Length; n++)
        {
            // Baseline of 1000 plus a 0.3-Hz sine of amplitude 0.5.
            x[n] = 1000 + 0.5 * Math.Sin(2 * Math.PI * 0.3 * n / 1000);
            // Each beat affects samples from 300 before it to 500 after it; it adds a P wave at
            // -160, Q at -15, R at 0, S at +15 and T at +250 samples.
            foreach (var d in beats.Select(b => n - b).Where(d => d > -300 && d < 500))
                x[n] += 0.15 * G(d + 160, 20) - 0.1 * G(d + 15, 6) + G(d, 8) - 0.25 * G(d - 15, 6) + 0.3 * G(d - 250, 40);
        }
        return x;
    }

    [Fact]
    public void RrCalculatorFindsTheIntervalsOfAFilteredEcg()
    {
        var rr = new[] { 800, 760, 840, 900, 700, 820, 780, 860, 800, 750, 810, 790 };
        var filter = new SampleFilter();
        var calculator = new RRCalculator();
        var found = new List<double>();
        foreach (var sample in Ecg(rr))
            if (calculator.Calculate(filter.PutGet(sample)) && calculator.PulsePeriod > 0)
                found.Add(calculator.PulsePeriod);

        // The detector needs a few beats to start, so only 8 to 10 of the 12 intervals are
        // expected.
        Assert.InRange(found.Count, 8, 10);
        // The intervals found are matched with the last rr values, so the missed ones must be at
        // the start.
        var expected = rr.Skip(rr.Length - found.Count).ToArray();
        for (var i = 0; i < found.Count; i++)
            Assert.InRange(found[i], expected[i] - 3, expected[i] + 3);

        var dc = new SampleFilter();
        var idle = new RRCalculator();
        // A constant input is taken out by the filter completely, so its output is exactly 0.
        Assert.All(Enumerable.Range(0, 5000).Select(_ => dc.PutGet(512)), v => Assert.Equal(0, v));
        // With zero input the calculator must never report a beat.
        Assert.DoesNotContain(Enumerable.Range(0, 5000), _ => idle.Calculate(dc.PutGet(512)));
    }

    [Fact]
    public void ResearchGoesThroughItsStates()
    {
        var research = new Research(1000, 1);
        Assert.Equal(ResearchStatus.NotReady, research.Status);
        // Update without data gives NoData.
        research.Update();
        Assert.Equal(ResearchStatus.NoData, research.Status);

        research.HasData = true;
        research.Restart();
        research.Update();
        Assert.Equal(ResearchStatus.NotReady, research.Status);
        // After Restart with data the study waits through a countdown of 1 before it starts.
        Assert.Equal(1, research.CountDown);

        // Sleeping 1.1 s ends the countdown.
        Thread.Sleep(1100);
        research.Pulse.AddRange(new[] { 60.0, 90.0, 75.0 });
        research.RRD.AddRange(new[] { 1000, 0 });
        research.Update();
        Assert.Equal(ResearchStatus.InProgress, research.Status);
        Assert.Equal(0, research.CountDown);
        Assert.InRange(research.RemainingTime, 1, 1000);
        // Max, min and average come from Pulse (60, 90, 75), and the current value is the last
        // entry.
        Assert.Equal(new[] { 90.0, 60.0, 75.0, 75.0 },
            new[] { research.MaxHeartBeat, research.MinHeartBeat, research.AvgHeartBeat, research.CurHeartBeat });

        // The copy is a snapshot: later changes to research must not reach it.
        var copy = research.GetCopy();
        Thread.Sleep(1000);
        research.RRD.Add(5);
        research.Update();
        // About another second later the study is Completed with no time left.
        Assert.Equal(ResearchStatus.Completed, research.Status);
        Assert.Equal(0, research.RemainingTime);
        Assert.Equal(ResearchStatus.InProgress, copy.Status);
        Assert.Equal(2, copy.RRD.Count);

        research.Cancel();
        // Cancel does not change a completed study.
        Assert.Equal(ResearchStatus.Completed, research.Status);
        copy.Cancel();
        // A cancelled study shows Aborted only after the next Update.
        copy.Update();
        Assert.Equal(ResearchStatus.Aborted, copy.Status);
    }

    [Fact]
    public void AddDeviceRefusesAnInvalidDevice()
    {
        // Clearing the variable keeps FakePlugin from adding devices at construction, so Devices
        // starts empty.
        Environment.SetEnvironmentVariable("FAKE_PLUGIN_DEVICES", null);
        var plugin = new FakePlugin.FakePlugin();
        string error = null;
        plugin.ErrorOccured += (s, e) => error = e;
        var invalid = new FakeDevice("X", false);

        // A device that is not valid is refused, disposed and reported through ErrorOccured.
        Assert.False(plugin.Connect(invalid));
        Assert.True(invalid.Disposed);
        Assert.NotNull(error);
        Assert.Empty(plugin.Devices);

        var device = new FakeDevice("Y", true);
        Assert.False(device.IsResearchOngoing);
        device.StartResearchAsync(1000);
        Assert.True(device.IsResearchOngoing);
        device.CancelResearchAsync();
        Assert.False(device.IsResearchOngoing);
        // Cancelling a running study leaves the last research in the Aborted state.
        Assert.Equal(ResearchStatus.Aborted, device.GetLastResearch().Status);
    }

    internal static PluginManager Manager(int devices, out string folder)
    {
        // Each call makes a new folder so earlier runs cannot add plugin files.
        folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(typeof(FakeDevice).Assembly.Location, Path.Combine(folder, "FakePlugin.dll"));
        // The fake plugin reads this process-wide variable to decide how many devices to create.
        Environment.SetEnvironmentVariable("FAKE_PLUGIN_DEVICES", devices.ToString());
        // The caller owns the returned manager and must dispose it.
        return new PluginManager(folder);
    }

    [Fact]
    public void PluginManagerLoadsPluginsAndChoosesTheSingleDevice()
    {
        using (var none = new PluginManager(Path.Combine(Path.GetTempPath(), "no-such-folder")))
            Assert.Equal("Нет плагинов", none.SetCurrentDevice());
        using (var empty = Manager(0, out _))
            Assert.StartsWith("Устройство не подключено", empty.SetCurrentDevice());
        using (var two = Manager(2, out _))
            Assert.Equal("Подключенно более 1 устроства", two.SetCurrentDevice());

        using (var one = Manager(1, out _))
        {
            Assert.Single(one.Plugins);
            // With exactly one device, SetCurrentDevice returns an empty string and picks that
            // device.
            Assert.Equal("", one.SetCurrentDevice());
            Assert.Equal("HW1", one.CurrentDevice.DeviceID);

            var ids = new List<string>();
            one.DeviceIdChanged += (s, id) => { lock (ids) ids.Add(id); };
            var connected = 0;
            one.DeviceConnected += (s, type, serial) => connected++;
            var plugin = one.Plugins[0];
            // The plugin comes from the copied assembly, so the device is built from that same
            // assembly and Connect is called by reflection to make the argument type match.
            plugin.GetType().GetMethod("Connect").Invoke(plugin,
                new[] { Activator.CreateInstance(plugin.GetType().Assembly.GetType("FakePlugin.FakeDevice"), "HW9", true) });
            // Connecting a second valid device raises DeviceConnected once and adds it to the
            // manager.
            Assert.Equal(1, connected);
            Assert.Equal(2, one.Devices.Count);
            // The id list is locked in the handler and here because the event may be raised on
            // another thread.
            lock (ids) Assert.Contains("HW1", ids);
        }
    }
}

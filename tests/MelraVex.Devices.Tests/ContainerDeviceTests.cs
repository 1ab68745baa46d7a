using System.Collections.Generic;
using System.Linq;
using MelraVex.Common;
using MelraVex.Devices;
using Xunit;

public class ContainerDeviceTests
{
    /// <summary>One-channel amplifier (1000 Hz unless given) whose packets the test sends.</summary>
    class Amp : SylaRix
    {
        readonly string name;
        readonly float frequency;
        readonly bool channelEnabled;
        public Amp(string name, float frequency = 1000, bool channelEnabled = true) { this.name = name; this.frequency = frequency; this.channelEnabled = channelEnabled; }
        protected override string GetDeviceName() => name;
        public override int GetChannelsCount() => 1;
        public override DeviceChannelState GetChannelState(int index) => new DeviceChannelState { SampleFrequency = frequency, Enabled = channelEnabled };
        public override bool Open() { active = true; return true; }
        public void Send(float first, int sync, CurvePoints points = null) =>
            OnReceiveData(new ReceiveDataArgs(new[] { Enumerable.Range(0, 100).Select(i => first + i).ToArray() }, points, sync));
    }

    [Fact]
    public void MergesDevicesBySyncValue()
    {
        Amp a = new Amp("A"), b = new Amp("B");
        ContainerDevice container = new ContainerDevice();
        container.AddDevice(a);
        container.AddDevice(b);
        var ch0 = new List<float>();
        var ch1 = new List<float>();
        var points = new List<CurvePoint>();
        container.ReceiveData += (s, e) =>
        {
            ch0.AddRange(e.Data[0]);
            ch1.AddRange(e.Data[1]);
            points.AddRange(e.Points);
        };
        Assert.True(container.Open());
        Assert.True(container.BeginTransmit());

        a.Send(0, 0);
        b.Send(1000, 0);
        a.Send(100, 100);
        a.Send(200, 200);
        // B's packet at sync 100 is lost: the gap is held at its last value
        var mark = new CurvePoint(CurvePointType.Unknown, 0.05) { HardwareChannel = 0 };
        var mark2 = new CurvePoint(CurvePointType.Unknown, 0.06) { HardwareChannel = 0 };
        b.Send(1200, 200, new CurvePoints { mark, mark2 });

        Assert.Equal(Enumerable.Range(0, 300).Select(i => (float)i), ch0);
        Assert.Equal(Enumerable.Range(0, 100).Select(i => 1000f + i)
            .Concat(Enumerable.Repeat(1099f, 100))
            .Concat(Enumerable.Range(0, 100).Select(i => 1200f + i)), ch1);
        // B's points (50 and 60 ms after sync 200) land 150 and 160 ms into the packet that starts at sync 100, on container channel 1
        Assert.Equal(new[] { mark, mark2 }, points);
        Assert.Equal(0.15, mark.Time, 6);
        Assert.Equal(0.16, mark2.Time, 6);
        Assert.Equal(1, mark.HardwareChannel);
        container.Close();
    }

    [Fact]
    public void DataDelayCountsTheDataDevicesSecondsAtItsOwnRate()
    {
        // A's only channel (10 Hz) is off, so B (second in the container, 1000 Hz, 0.1 s packets)
        // is the only data device; 0.25 s of its data are held back.
        Amp a = new Amp("A", 10, false), b = new Amp("B");
        ContainerDevice container = new ContainerDevice { DataDelay = 0.25f };
        container.AddDevice(a);
        container.AddDevice(b);
        var ch1 = new List<float>();
        container.ReceiveData += (s, e) => ch1.AddRange(e.Data[1]);
        Assert.True(container.Open());
        Assert.True(container.BeginTransmit());

        b.Send(0, 0);
        b.Send(100, 100);
        Assert.Empty(ch1);
        b.Send(200, 200);
        Assert.Equal(Enumerable.Range(0, 100).Select(i => (float)i), ch1);
        container.Close();
    }
}

/*
 * Checks DeviceChannelInfo and the common channel of DeviceControlWPFViewModel. Device values snap
 * down to the allowed settings. The common channel shows a value where every channel agrees and
 * null where they differ. Setting the common channel writes to every channel.
 */
using System.Collections.Generic;
using MelraVex.Devices;
using Xunit;

public class ChannelSettingsTests
{
    static DeviceChannelInfo Channel(int index, float hiPass, bool band200)
    {
        // Input range 0.003, high-pass 0.07 and low-pass 40 are values that must snap down, to
        // 0.002, 0.05 and 35.
        var state = new DeviceChannelState { SampleFrequency = 1000, InputRange = 0.003f, FilterLo = hiPass, FilterHi = 40, FilterReEnabled = true };
        var hiRejector = new HightHarmonicsRejectorDescriptor { Enabled = true, Enabled200Hz240Hz = band200 };
        return new DeviceChannelInfo(state, index, RejectorFilterType.Unknown, hiRejector);
    }

    [Fact]
    public void ChannelValuesSnapAndCommonSettingsAggregate()
    {
        DeviceChannelInfo ch0 = Channel(0, 0.07f, true), ch1 = Channel(1, 0.5f, false);
        // device values snap down to the allowed lists
        Assert.Equal(0.002f, ch0.InputRange);
        Assert.Equal(0.05f, ch0.HFF);
        Assert.Equal(35f, ch0.LFF);
        // An Unknown rejector type becomes Recursive.
        Assert.Equal(RejectorFilterType.Recursive, ch0.RejectorType);

        var model = new DeviceControlWPFViewModel(new List<DeviceChannelInfo> { ch0, ch1 }, 10, 20);
        DeviceChannelInfo common = model.CommonChannelInfo;
        Assert.Equal(0.002f, common.InputRange);
        Assert.Null(common.HFF);
        Assert.True(common.Rejector);
        // The 150–180 Hz band is never set in Channel, so both channels share one value; the
        // 200–240 Hz band differs and gives null.
        Assert.True(common.HiRejector.Enabled150Hz180Hz);
        Assert.Null(common.HiRejector.Enabled200Hz240Hz);

        common.HFF = 1;
        Assert.Equal(1f, ch0.HFF);
        Assert.Equal(1f, ch1.HFF);
        // One channel changing makes the common value null again.
        ch1.InputRange = 0.01f;
        Assert.Null(common.InputRange);
        // Sample frequency is shared, so setting it on one channel changes the other and the
        // common channel.
        ch0.SampleFreq = 500;
        Assert.Equal(500f, ch1.SampleFreq);
        Assert.Equal(500f, common.SampleFreq);
    }
}

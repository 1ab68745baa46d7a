using System;
using System.Linq;
using MelraVex.MathLib.Common;
using MelraVex.MathLib.Filters;
using Xunit;

public class FilterTests
{
    static float[] Sine(int n, double f, double fs) =>
        Enumerable.Range(0, n).Select(i => (float)Math.Sin(2 * Math.PI * f * i / fs)).ToArray();

    static float MaxAbs(float[] x, int from, int to) => x.Skip(from).Take(to - from).Max(v => Math.Abs(v));

    [Fact]
    public void ButterworthLowPassAttenuatesAboveTheCutOffAndPassesBelow()
    {
        double[][] coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, 4, 1, 1000, 50);
        var high = new float[2000];
        new IIRFilter(coeffs).DoFilter(Sine(2000, 200, 1000), high);
        Assert.True(MaxAbs(high, 1000, 2000) < 0.01);

        var low = new float[2000];
        new IIRFilter(coeffs).DoFilter(Sine(2000, 5, 1000), low);
        Assert.InRange(MaxAbs(low, 1000, 2000), 0.99, 1.01);
    }

    [Fact]
    public void OnlineFirFilterStreamsAKnownSignalInBlocks()
    {
        float[] ramp = Enumerable.Range(0, 12).Select(i => (float)i).ToArray();
        var filter = new OnlineFIRFilter_Float(new[] { 1 / 3.0, 1 / 3.0, 1 / 3.0 }, 1);
        var y = new float[12];
        filter.DoFilter(ramp, y, 0, 0, 5);
        filter.DoFilter(ramp, y, 5, 5, 7);
        // history starts at x[0] = 0; from n = 2 on the average of a ramp is x[n - 1]
        Assert.Equal(1 / 3f, y[1], 5);
        for (int n = 2; n < 12; n++)
            Assert.Equal(n - 1, y[n], 4);
    }

    [Fact]
    public void DoublePassButterworthKeepsConstantsAndSymmetry()
    {
        var filter = new DoublePassButterworthIIRFilter_Float(20, 1000, 2, FilterType.LF);
        float[] constant = Enumerable.Repeat(0.7f, 1000).ToArray();
        var y = new float[1000];
        filter.DoFilter(constant, y);
        Assert.All(y.Skip(200).Take(600), v => Assert.Equal(0.7f, v, 4));

        float[] pulse = new float[1001];
        for (int i = 490; i <= 510; i++)
            pulse[i] = 1;
        y = new float[1001];
        filter.DoFilter(pulse, y);
        for (int d = 1; d < 300; d++)
            Assert.Equal(y[500 - d], y[500 + d], 4);
        Assert.True(y[500] > 0.1);
    }

    [Fact]
    public void LinearResamplerPicksOddSamplesAcrossBlocks()
    {
        float[] x = Enumerable.Range(0, 10).Select(i => (float)(i * i)).ToArray();
        var resampler = new RudimentaryLinearResampler_Float((Rational)2, (Rational)1);
        var y = new float[resampler.GetSufficientDstLength(10)];
        int n = resampler.DoFilter(x, y, 0, 0, 3);
        n += resampler.DoFilter(x, y, 3, n, 7);
        Assert.Equal(new[] { 1f, 9, 25, 49, 81 }, y.Take(n));

        Assert.Throws<ArgumentException>(() => new RudimentaryLinearResampler_Float((Rational)2, (Rational)(-1)));
        Assert.Throws<ArgumentException>(() => new RudimentaryLinearResampler_Float((Rational)2, (Rational)2));
    }

    [Fact]
    public void LinearResamplerKeepsOutputsAfterAMutedBlock()
    {
        float[] x = Enumerable.Range(0, 10).Select(i => (float)(i * i)).ToArray();
        var resampler = new RudimentaryLinearResampler_Float((Rational)2, (Rational)1);
        resampler.DoMuteFilter(x, 0, 3);
        var y = new float[resampler.GetSufficientDstLength(7)];
        int n = resampler.DoFilter(x, y, 3, 0, 7);
        // the muted block covers output time 1 only; times 3, 5, 7 and 9 follow
        Assert.Equal(new[] { 9f, 25, 49, 81 }, y.Take(n));
    }

    [Fact]
    public void IirFilterWithZeroDcDenominatorStartsFromZeroHistory()
    {
        // y[n] = x[n] + y[n - 1], an integrator: sum(a) = 0
        var integrator = new RudimentaryIIRFilter_Float(new[] { 1.0 }, new[] { 1.0, -1.0 });
        var y = new float[4];
        integrator.DoFilter(new[] { 1f, 1, 1, 1 }, y, 0, 0, 4);
        Assert.Equal(new[] { 1f, 2, 3, 4 }, y);
    }

    [Fact]
    public void InactiveDecimatingIirFilterPassesABlockAtAnOffsetAndLeavesTheInput()
    {
        double[][] coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, 2, 1, 1000, 50);
        float[] src = Enumerable.Repeat(100f, 10).Concat(Enumerable.Range(0, 40).Select(i => (float)i)).ToArray();
        float[] original = (float[])src.Clone();
        var filter = new IIRFilter(coeffs) { Active = false, DownFactor = 2 };
        var y = new float[20];
        int n = filter.DoFilter(src, y, 10, 0, 40);
        // delayed by the order (2) and decimated: the predicted 0, then x[0], x[2], ..., x[36]
        Assert.Equal(new[] { 0f, 0 }.Concat(Enumerable.Range(1, 18).Select(i => 2f * i)), y.Take(n));
        Assert.Equal(original, src);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.MathLib.Common;
using Xunit;

public class CommonTests
{
    static HalfOpenIntervalSet<int> Set(params int[] bounds)
    {
        var list = new List<IInterval<int>>();
        for (int i = 0; i < bounds.Length; i += 2)
            list.Add(new Interval<int>(bounds[i], bounds[i + 1]));
        return new HalfOpenIntervalSet<int>(list);
    }

    static int[] Bounds(HalfOpenIntervalSet<int> set) => set.SelectMany(i => new[] { i.Begin, i.End }).ToArray();

    [Fact]
    public void IntervalSetAlgebra()
    {
        Assert.Equal(new[] { 0, 2 }, Bounds(Set(0, 1) + Set(1, 2)));
        Assert.Equal(new[] { 0, 3, 5, 10 }, Bounds(Set(0, 10) - Set(3, 5)));
        Assert.Empty(Set(0, 2, 5, 6) * Set(2, 5));
        Assert.Equal(new[] { 1, 2, 4, 5 }, Bounds(Set(0, 2, 4, 8) * Set(1, 5)));
        Assert.Equal(new[] { 1, 2, 4, 5 }, Bounds(Set(0, 2, 4, 8) * new Interval<int>(1, 5)));
    }

    [Fact]
    public void RearrangementMergesOverlapsAndCyclicBufferReadsAcrossTheWrap()
    {
        var periods = TimePeriod.Rearrangement(new List<TimePeriod> { new TimePeriod(5, 6), new TimePeriod(0, 2), new TimePeriod(1, 3) });
        Assert.Equal(new[] { 0f, 3f, 5f, 6f }, periods.SelectMany(p => new[] { p.begin, p.end }));

        var buffer = new CyclicBuffer<int>(2);
        buffer.Append(new[] { 1, 2, 3, 4, 5, 6 }, 0, 6);
        var read = new int[4];
        buffer.Read(2, read, 0, 4);
        Assert.Equal(new[] { 3, 4, 5, 6 }, read);
    }

    [Fact]
    public void RegionEndingAtAnIntervalBeginLeavesThatIntervalOut()
    {
        var found = Set(0, 2, 5, 8).GetIntervalsPartiallyLyingInRegion(new Interval<int>(1, 5));
        Assert.Equal(new[] { 0, 2 }, found.SelectMany(i => new[] { i.Begin, i.End }));
    }

    [Fact]
    public void FirstValueExtrapolatorSkipsAnEmptyFirstSegment()
    {
        var left = new LeftExtrapolator_FirstValue<int>();
        left.SetSequence(new ArraySegment<int>(new[] { 9 }, 0, 0), new ArraySegment<int>(new[] { 4, 5 }));
        var dst = new int[1];
        left.ReadExtension(-1, dst, 0, 1);
        Assert.Equal(4, dst[0]);
    }

    [Fact]
    public void LastValueExtrapolatorSkipsAnEmptyLastSegment()
    {
        var right = new RightExtrapolator_LastValue<int>();
        right.SetSequence(new ArraySegment<int>(new[] { 4, 5 }), new ArraySegment<int>(new[] { 9 }, 1, 0));
        var dst = new int[1];
        right.ReadExtension(0, dst, 0, 1);
        Assert.Equal(5, dst[0]);
    }
}

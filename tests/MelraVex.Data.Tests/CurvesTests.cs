/*
 * Tests the curve data model. It covers a binder that maps old assembly and type names, and
 * CheckupDataList storing item names and relinking them through fixups after loading. It also
 * covers CurveSet's routing of online buffers, its lookups by type and subtype, multi-curve
 * indexing and cloning. NewCurve makes a 10 Hz curve in the given set, so n written samples move
 * its Time by n/10 s, and the time checks below rest on this.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelraVex.Common;
using MelraVex.Curves;
using MelraVex.Prototype.DataModel;
using Xunit;

public class CurvesTests
{
    /// <summary>
    /// Exists only to be stored under its own name, which the binder maps back to CheckupDataList.
    /// </summary>
    [Serializable]
    public class OldList : CheckupDataList
    {
        public OldList() { }
    }

    [Fact]
    public void BinderPicksFirstFullyMatchingKey()
    {
        var binder = new DataSerializationBinder(new Dictionary<string, Type>
        {
            { "OldAsm + Old.Type", typeof(Curve) },
            { "OldAsm + Other", typeof(CurveSet) },
        });
        // Matches need not be whole names: Old.Types.Curve matches the part Old.Type, and
        // Some.Other matches Other. An assembly name with a version suffix still matches too.
        Assert.Equal(typeof(Curve), binder.BindToType("OldAsm, Version=1.0.0.0", "Old.Types.Curve"));
        Assert.Equal(typeof(CurveSet), binder.BindToType("OldAsm", "Some.Other"));
        // the assembly matches but no type part does: left to Type.GetType
        Assert.Null(binder.BindToType("OldAsm", "Nothing.Here"));
        Assert.Equal(typeof(string), new DataSerializationBinder(null).BindToType("mscorlib", "System.String"));
    }

    [Fact]
    public void CheckupDataListStoresNamesAndRelinksThemThroughFixups()
    {
        var a = new CheckupData(null) { Name = "a" };
        var b = new CheckupData(null) { Name = "b" };
        var list = new OldList { a, null, b };
        var binder = new DataSerializationBinder(new Dictionary<string, Type>
        {
            { typeof(OldList).Assembly.GetName().Name + "+OldList", typeof(CheckupDataList) },
        });
        var context = new DataModelLoadContext();

        // The load context travels as the streaming context, so item names read from the stream
        // wait there as fixups.
        var read = CommonTests.RoundTrip<CheckupDataList>(list, binder, context);
        Assert.Equal(typeof(CheckupDataList), read.GetType());
        Assert.Equal(3, read.Count);
        // Before fixups are resolved, the slots are still empty.
        Assert.Null(read[0]);

        var a2 = new CheckupData(null) { Name = "a" };
        var b2 = new CheckupData(null) { Name = "b" };
        // The resolver maps each stored name to an object, and the null slot stays null.
        context.ResolveFixups(n => n == "a" ? a2 : n == "b" ? b2 : null);
        Assert.Same(a2, read[0]);
        Assert.Null(read[1]);
        Assert.Same(b2, read[2]);
    }

    static Curve NewCurve(CurveSet set, CurveType type, CurveSubType subType, int channel)
    {
        var c = new Curve(set) { Type = type, SubType = subType, HardwareChannel = channel, Frequency = 10 };
        set.Add(c);
        return c;
    }

    [Fact]
    public void WriteOnlineRoutesBuffersByChannelAndShiftsUnboundPoints()
    {
        var set = new CurveSet(null);
        Curve ecg = NewCurve(set, CurveType.ECG, CurveSubType.ecgI, 1);
        Curve pg = NewCurve(set, CurveType.PG, CurveSubType.PG, 0);
        Curve missing = NewCurve(set, CurveType.ECG, CurveSubType.ecgII, 5);
        Curve computed = NewCurve(set, CurveType.ECG, CurveSubType.ecgIII, 0);
        computed.Mode = CurveMode.Virtual;
        ecg.Write(new float[20]);                    // 2 s written before: curves time is 2

        double seenTime = -1;
        // The recorded time shows that the event is raised after the buffers are written.
        set.OnlineData += (s, buf, pts, t0, t1, mode) => seenTime = ecg.Time;

        var points = new CurvePoints();
        points.Add(new CurvePoint(CurvePointType.eventComment, 5.5));
        points.Add(new CurvePoint(CurvePointType.eventComment, 2.5));   // 2 + 2.5 - 5 < 0: dropped
        var bound = new CurvePoint(CurvePointType.eventComment, 5.2) { HardwareChannel = 1 };
        points.Add(bound);
        // Buffer index is the hardware channel: channel 0 gets {1,2}, channel 1 gets {3,4,5},
        // channel 5 gets nothing and the virtual curve is skipped. Unbound points move to curve
        // time 2 + (t - 5), so 5.5 becomes 2.5, while 2.5 would become -0.5 and is dropped. The
        // channel-bound point does not enter set.Points.
        set.WriteOnline(new[] { new float[] { 1, 2 }, new float[] { 3, 4, 5 } }, points, 5, 6, CurveWriteMode.Writing);

        // 2 s already written plus three samples at 10 Hz.
        Assert.Equal(2.3, ecg.Time, 6);
        var buffer = new float[3];
        Assert.Equal(3, ecg.Read(20, buffer, 3));
        Assert.Equal(new float[] { 3, 4, 5 }, buffer);
        Assert.Equal(0.2, pg.Time, 6);
        Assert.Equal(0, missing.Time);
        Assert.Equal(0, computed.Time);
        Assert.Equal(2.3, seenTime, 6);
        Assert.Single(set.Points);
        Assert.Equal(2.5, set.Points[0].Time, 6);

        // trimmed to [start, end]; monitoring stores nothing
        set.WriteOnline(null, points, 5.6, 6, CurveWriteMode.Writing, true);
        Assert.Single(set.Points);
        set.WriteOnline(new[] { new float[] { 1 } }, points, 5, 6, CurveWriteMode.Monitoring);
        Assert.Single(set.Points);
        Assert.Equal(0.2, pg.Time, 6);
    }

    [Fact]
    public void FindCurvesMatchesTypeAndOptionalSubtypes()
    {
        var set = new CurveSet(null);
        Curve i = NewCurve(set, CurveType.ECG, CurveSubType.ecgI, 0);
        Curve ii = NewCurve(set, CurveType.ECG, CurveSubType.ecgII, 1);
        NewCurve(set, CurveType.PG, CurveSubType.PG, 2);

        Assert.Equal(new[] { i, ii }, set.FindCurvesAsList(CurveType.ECG));
        // Only the listed subtypes are kept; ecgV1 matches nothing and adds nothing.
        Assert.Equal(new[] { ii }, set.FindCurves(CurveType.ECG, CurveSubType.ecgII, CurveSubType.ecgV1));
        Assert.Same(ii, set.FindCurve(CurveType.ECG, CurveSubType.ecgII));
        // No curve of the type gives null rather than an exception.
        Assert.Null(set.FindCurve(CurveType.EEG, CurveSubType.EEG));
        Assert.Equal(3, set.ToList().Count);
        Assert.Same(set, CurveSet.OfCurve(ii));
    }

    [Fact]
    public void FindCurvesSkipsAMultiCurveItem()
    {
        var set = new CurveSet(null);
        // A MultiCurve placed ahead of the curve is passed over by the type lookups.
        set.Add(new MultiCurve(set));
        Curve ecg = NewCurve(set, CurveType.ECG, CurveSubType.ecgI, 1);

        Assert.Equal(new[] { ecg }, set.FindCurvesAsList(CurveType.ECG));
        Assert.Same(ecg, set.FindCurve(CurveType.ECG, CurveSubType.ecgI));
    }

    [Fact]
    public void MultiCurveIndexersAndOwnerLookup()
    {
        var set = new CurveSet(null);
        var multi = new MultiCurve(set);
        var first = new Curve(null);
        multi.Add(first);
        multi.Add(new Curve(null));
        set.Add(multi);
        set.Add(new MultiCurve(set));

        Assert.True(set.IsMultiCurve(0));
        Assert.Same(multi, set.MultiCurve(0));
        // The two-index form reaches a curve inside a MultiCurve, and set[0] gives its first
        // curve. set[1] throws because that MultiCurve is empty.
        Assert.Same(first, set[0]);
        Assert.Same(multi[1], set[0, 1]);
        Assert.Throws<ArgumentOutOfRangeException>(() => set[1]);
        Assert.True(first.IsMultiCurveItem);
        // A curve made with no set still finds the outer set through its MultiCurve.
        Assert.Same(set, CurveSet.OfCurve(first));
    }

    [Fact]
    public void CloneCopiesCurvesAndDropsHandlers()
    {
        var set = new CurveSet(null);
        Curve c = NewCurve(set, CurveType.ECG, CurveSubType.ecgI, 0);
        c.Write(new float[] { 1, 2 });
        int calls = 0;
        set.OnlineData += (s, buf, pts, t0, t1, mode) => calls++;

        // The clone has its own curves and no handlers. One written sample moves only the copy to
        // 0.3 s, while the original stays at 0.2 and the counter stays 0.
        var copy = (CurveSet)set.Clone();
        copy.WriteOnline(new[] { new float[] { 3 } }, null, CurveWriteMode.Writing);
        Assert.Equal(0, calls);
        Assert.Equal(0.2, c.Time, 6);
        Assert.Equal(0.3, copy[0].Time, 6);
        Assert.Same(copy, CurveSet.OfCurve(copy[0]));
    }
}

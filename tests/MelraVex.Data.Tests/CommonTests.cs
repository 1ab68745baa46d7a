/*
 * Tests the serialization base classes. Members marked Serialize, private ones included, are
 * written by BinaryFormatter and restored through each type's protected serialization constructor,
 * which chains to its base. A binder can map a stored type to a subclass; members absent from the
 * stream keep their initial values, and the Deserialized hook runs after reading. RoundTrip, which
 * the curves tests share, serializes to memory and reads back with an optional binder and context
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MelraVex.Common;
using Xunit;

public class CommonTests
{
    [Serializable]
    public class BaseData : SimpleSerializedData
    {
        [Serialize] private int hidden;
        public BaseData() { }
        protected BaseData(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public int Hidden { get { return hidden; } set { hidden = value; } }
    }

    [Serializable]
    public class OldData : BaseData
    {
        [Serialize] public string Field;
        [Serialize] public double Prop { get; set; }
        public OldData() { }
        protected OldData(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NewData : OldData
    {
        /// <summary>
        /// An OldData stream holds no value for Added, so a redirected read leaves it at its
        /// initial value.
        /// </summary>
        [Serialize] public string Added = "default";
        public bool DeserializedRan;
        public NewData() { }
        protected NewData(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected override void Deserialized() { DeserializedRan = true; }
    }

    [Serializable]
    public class Holder : SimpleSerializedData
    {
        [Serialize] public SerializedList<string> List = new SerializedList<string>();
        public int Completed;
        public Holder() { }
        protected Holder(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The handler is attached in Deserialized, after the list has been read, yet the test
        /// expects the completion event to reach it once.
        /// </summary>
        protected override void Deserialized() { List.ListDeserializationComplete += () => Completed++; }
    }

    class Redirect : SerializationBinder
    {
        /// <summary>
        /// Only the OldData name is mapped to NewData; every other name is resolved from its type
        /// and assembly name as written.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) =>
            typeName == typeof(OldData).FullName ? typeof(NewData) : Type.GetType(typeName + ", " + assemblyName);
    }

    internal static T RoundTrip<T>(object o, SerializationBinder binder = null, object context = null)
    {
        // The caller's object becomes the streaming context's Context, which the curves tests use
        // to hand a load context to deserialization.
        var f = new BinaryFormatter { Binder = binder, Context = new StreamingContext(StreamingContextStates.All, context) };
        using (var ms = new MemoryStream())
        {
            f.Serialize(ms, o);
            ms.Position = 0;
            return (T)f.Deserialize(ms);
        }
    }

    [Fact]
    public void SerializeMembersRoundTripAndMissingNamesKeepDefaults()
    {
        var old = new OldData { Field = "f", Prop = 2.5, Hidden = 7 };
        NewData read = RoundTrip<NewData>(old, new Redirect());
        Assert.Equal("f", read.Field);
        Assert.Equal(2.5, read.Prop);
        Assert.Equal(7, read.Hidden);
        Assert.Equal("default", read.Added);
        Assert.True(read.DeserializedRan);

        // Clone yields an equal object, and changing only the private Hidden then breaks equality,
        // so equality compares that member too.
        var copy = (OldData)old.Clone();
        Assert.Equal(old, copy);
        copy.Hidden = 8;
        Assert.NotEqual(old, copy);
    }

    [Fact]
    public void SerializedListRoundTripRaisesCompletionForLateHandler()
    {
        var h = new Holder();
        h.List.Add("b");
        h.List.Insert(0, "a");
        Holder read = RoundTrip<Holder>(h);
        Assert.Equal(new[] { "a", "b" }, read.List);
        Assert.Equal(1, read.Completed);
    }

    [Fact]
    public void SerializedListCloneClonesItemsUnlessByRef()
    {
        var list = new SerializedList<BaseData> { new BaseData { Hidden = 1 } };
        var copy = (SerializedList<BaseData>)list.Clone();
        // Items are cloned rather than shared, and the lists are separate: adding to the copy
        // still leaves one item in the source.
        Assert.NotSame(list[0], copy[0]);
        Assert.Equal(1, copy[0].Hidden);
        copy.Add(new BaseData());
        Assert.Single(list);
    }

    [Fact]
    public void CurvePointsSortFindAndAppend()
    {
        var source = new CurvePoints();
        var late = new CurvePoint(CurvePointType.eventComment, 2);
        source.Add(late);
        source.Add(new EventCurvePoint(CurvePointType.eventComment, 1, "note", null, 0.5));
        source.Add(new CurvePoint(CurvePointType.CSTick, 1));
        source.Sort();
        // Sorting by Time puts both time-1 points first, with the event point carrying its text
        // ahead of the tick.
        Assert.Equal(new[] { 1.0, 1.0, 2.0 }, new List<CurvePoint>(source).ConvertAll(p => p.Time));
        Assert.Equal("note", source[0].ToString());
        // FindPoints matches by type, so the plain comment point and the event point both count.
        Assert.Equal(2, source.FindPoints(CurvePointType.eventComment).Length);

        // a point added elsewhere stays where it was (MelraVex.Devices ContainerDevice removes it itself)
        var target = new CurvePoints();
        // With false, the point is not taken from source, so both lists hold the same object.
        target.Add(late, false);
        Assert.Equal(3, source.Count);
        Assert.Same(late, target[0]);
    }
}

using System;
using System.Runtime.Serialization;

namespace MelraVex.Common
{
    /// <summary>
    /// A mark on a curve: its type and time (seconds). A point bound to a device channel carries
    /// the channel's number in <see cref="HardwareChannel"/>; -1 means unbound.
    /// </summary>
    [Serializable]
    public class CurvePoint : SimpleSerializedData
    {
        [Serialize]
        private CurvePointType type;

        [Serialize]
        private double time;

        [Serialize]
        private int hardwareChannel = -1;

        public CurvePoint(CurvePointType type, double time)
        {
            this.type = type;
            this.time = time;
        }

        protected CurvePoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public CurvePointType Type
        {
            get { return type; }
        }

        public double Time
        {
            get { return time; }
            set { time = value; }
        }

        public int HardwareChannel
        {
            get { return hardwareChannel; }
            set { hardwareChannel = value; }
        }

        public override string ToString()
        {
            return type.ToString();
        }
    }

    /// <summary>
    /// A point with a text, an optional tag and a duration (seconds), e.g. an EDF+ annotation.
    /// </summary>
    [Serializable]
    public class EventCurvePoint : CurvePoint
    {
        [Serialize]
        private string text;

        [Serialize]
        private double duration;

        private object tag;

        public EventCurvePoint(CurvePointType type, double time, string text, object tag, double duration)
            : base(type, time)
        {
            this.text = text;
            this.tag = tag;
            this.duration = duration;
        }

        protected EventCurvePoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string Text
        {
            get { return text; }
        }

        public object Tag
        {
            get { return tag; }
        }

        public double Duration
        {
            get { return duration; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelraVex.Common
{
    /// <summary>
    /// A list of curve points.
    /// </summary>
    [Serializable]
    public class CurvePoints : SimpleSerializedData, IEnumerable<CurvePoint>
    {
        [Serialize]
        private List<CurvePoint> points = new List<CurvePoint>();

        public CurvePoints()
        {
        }

        protected CurvePoints(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public int Count
        {
            get { return points.Count; }
        }

        public CurvePoint this[int index]
        {
            get { return points[index]; }
        }

        /// <summary>
        /// Appends the point, or with <paramref name="sorted"/> inserts it after the points whose
        /// time is not greater than its own.
        /// </summary>
        public void Add(CurvePoint point, bool sorted = false)
        {
            int index = points.Count;
            if (sorted)
                while (index > 0 && points[index - 1].Time > point.Time)
                    index--;
            points.Insert(index, point);
        }

        public bool Remove(CurvePoint point)
        {
            return points.Remove(point);
        }

        public void RemoveAt(int index)
        {
            points.RemoveAt(index);
        }

        public void Clear()
        {
            points.Clear();
        }

        /// <summary>
        /// Orders the points by time; points of equal time keep their order.
        /// </summary>
        public void Sort()
        {
            points = points.OrderBy(p => p.Time).ToList();
        }

        /// <summary>
        /// The points of the given types, in list order.
        /// </summary>
        public CurvePoint[] FindPoints(params CurvePointType[] types)
        {
            List<CurvePoint> found = new List<CurvePoint>();
            foreach (CurvePoint p in points)
                if (types != null && Array.IndexOf(types, p.Type) >= 0)
                    found.Add(p);
            return found.ToArray();
        }

        public override object Clone()
        {
            CurvePoints copy = (CurvePoints)base.Clone();
            copy.points = new List<CurvePoint>(points.Count);
            foreach (CurvePoint p in points)
                copy.points.Add((CurvePoint)p.Clone());
            return copy;
        }

        public IEnumerator<CurvePoint> GetEnumerator()
        {
            return points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return points.GetEnumerator();
        }
    }
}

/*
 * A read-only list of Interval<T> whose T is comparable and default-constructible, with lookups
 * for points, borders, contained intervals and intersecting intervals.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Common
{
    public interface IReadOnlyHalfOpenIntervalSet<T> : IReadOnlyList<Interval<T>> where T: IComparable, new()
    {
        int IndexOf(Interval<T> item);
        int GetIntervalIndex(T point, out bool within);
        bool ContainsAsBorder(T point);
        bool ContainsPoint(T point);
        bool ContainsInterval(Interval<T> interval);

        int CheckIntervalIntersection(Interval<T> interval);
        List<Interval<T>> GetIntervalsPartiallyLyingInRegion(Interval<T> interval);
    }
}

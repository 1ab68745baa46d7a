using System.Collections.Generic;

namespace MelraVex.MathLib.Common
{
	public partial class HalfOpenIntervalSet<T>
	{
		/// <summary>
		/// Строит множество из точек, для которых f от принадлежности точки каждому из множеств истинна
		/// </summary>
		/// <param name="f">Правило принадлежности: f(в sets[0], в sets[1], ...)</param>
		/// <param name="sets">Исходные множества</param>
		public static HalfOpenIntervalSet<T> ApplySetOperation(BoolFunction f, params HalfOpenIntervalSet<T>[] sets)
		{
			IList<Interval<T>>[] lists = new IList<Interval<T>>[sets.Length];
			for (int k = 0; k < sets.Length; k++)
				lists[k] = sets[k].intervals;
			List<T> points = GetPoints(lists);

			// Membership is constant on each segment [points[i], points[i+1]); true runs are joined.
			HalfOpenIntervalSet<T> result = new HalfOpenIntervalSet<T>();
			bool[] vector = new bool[sets.Length];
			bool open = false;
			T begin = default(T);
			for (int i = 0; i < points.Count; i++)
			{
				bool inside = false;
				if (i + 1 < points.Count)
				{
					for (int k = 0; k < lists.Length; k++)
						vector[k] = PointInSet(points[i], lists[k]);
					inside = f(vector);
				}
				if (inside && !open)
					begin = points[i];
				else if (!inside && open)
					result.intervals.Add(new Interval<T>(begin, points[i]));
				open = inside;
			}
			return result;
		}
	}
}

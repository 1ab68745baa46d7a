using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Множество непересекающихся интервалов с концами со "строгим" сравнением
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public partial class HalfOpenIntervalSet<T> : IReadOnlyHalfOpenIntervalSet<T>, IReadOnlyList<Interval<T>>, ICollection<Interval<T>>
		where T : IComparable, new()
	{
		List<Interval<T>> intervals;

		private const int IntersectionOutside = 0;
		private const int IntersectionPartial = 1;
		private const int IntersectionInside = 2;

		#region Private static methods for operations

		#region GetIntervalIndex

		/// <summary>
		/// Проверяет, находится ли заданная точка внутри одного из интервалов набора.
		/// </summary>
		/// <param name="point">Точка, для которой определяется местоположение.</param>
		/// <param name="set">Набор непересекающихся интервалов, упорядоченный по времени начала.</param>
		/// <returns>true, если точка находится внутри интервала (включая левую границу), иначе false</returns>
		private static bool PointInSet(T point, IList<Interval<T>> set)
		{
			// Same binary search as GetIntervalIndex, but over any list. The list must be sorted
			// by Begin with no overlaps.
			int len = set.Count;
			bool within = false;

			if (len == 0) return false;

			// left - left boundary: first unsuitable candidate (i.e intervals[left].Begin > point holds, if left<len)			
			// right - right boundary: first suitable candidate (i.e. intervals[right].Begin <= point holds, if 0<=right<len)
			int left = -1, right = len, current = 0, intervalIndex = -1;
			while (left + 1 < right)
			{
				// Invariant: set[left].Begin <= point < set[right].Begin. The loop ends when they
				// are adjacent.
				current = (left + right) >> 1;
				int compVal = point.CompareTo(set[current].Begin);
				if (compVal >= 0) left = current;
				if (compVal <= 0) right = current;
			}
			intervalIndex = left; // == right - 1
			if (intervalIndex >= 0)
				within = point.CompareTo(set[intervalIndex].End) < 0;
			return within;
		}
		#endregion GetIntervalIndex

		#region GetPoints		
		private static List<T> GetPoints(params IList<Interval<T>>[] sets)
		{
			List<T> result = new List<T>();
			foreach (var set in sets)
			{
				foreach (var interval in set)
				{
					result.Add(interval.Begin);
					result.Add(interval.End);
				}
			}
			// Sorting then dropping adjacent equal values leaves each boundary point once, in
			// ascending order.
			result.Sort();
			for (int index = result.Count - 1; index > 0; index--)
				if (result[index].Equals(result[index - 1]))
					result.RemoveAt(index);
			return result;
		}

		private static List<int[]> GetUnion(IList<List<T>> lists)
		{
			List<int[]> result = new List<int[]>();
			int nmb = lists.Count;

			#region Initialize selected lists

			// Arrays of data: values, lengths, indexes
			List<List<T>> selectedLists = new List<List<T>>();
			List<int> selectedLength = new List<int>();
			List<int> selectedNumber = new List<int>();
			List<int> selectedIndex = new List<int>();

			// Initialize arrays with data: select non-empty lists
			for (int i = 0; i < nmb; i++)
				if (lists[i].Count > 0)
				{
					selectedLists.Add(lists[i]);
					selectedLength.Add(lists[i].Count);
					selectedNumber.Add(i);
					selectedIndex.Add(0);
				}

			#endregion Initialize selected lists

			#region Walk through lists

			int selectedCount = selectedLists.Count;
			while (selectedCount > 0)
			{
				// Choose list with min value in selected lists
				int selectedMin = 0;
				T min = selectedLists[selectedMin][selectedIndex[selectedMin]];
				// Check all other selected lists
				for (int jSelected = 1; jSelected < selectedCount; jSelected++)
				{
					T temp = selectedLists[jSelected][selectedIndex[jSelected]];
					// Strict less keeps ties on the earlier list, so equal values come out in list
					// order.
					if (temp.CompareTo(min) < 0)
					{
						selectedMin = jSelected;
						min = temp;
					}
				}

				result.Add(new int[] { selectedNumber[selectedMin], selectedIndex[selectedMin] });

				#region Update info for nonempty lists

				// Move to next value in list with value-min
				selectedIndex[selectedMin]++;
				// Check, is index value valid?
				if (selectedIndex[selectedMin] == selectedLength[selectedMin])
				{
					// End of iterating in chosen list: remove it from counters				
					selectedLists.RemoveAt(selectedMin);
					selectedLength.RemoveAt(selectedMin);
					selectedNumber.RemoveAt(selectedMin);
					selectedIndex.RemoveAt(selectedMin);

					// Decrease counter
					selectedCount--;
				}

				#endregion Update info for nonempty lists

			}

			#endregion Walk through lists

			return result;
		}
		#endregion GetUnion
		#endregion Private static methods for operations

		#region Constructors

		/// <summary>
		/// Инициализирует пустое множество
		/// </summary>
		public HalfOpenIntervalSet()
		{
			intervals = new List<Interval<T>>();
		}

		/// <summary>
		/// Инициализирует множество по входному набору интервалов с использованием произвольного порядка
		/// </summary>
		/// <param name="intervals">Набор интервалов</param>
		public HalfOpenIntervalSet(IReadOnlyCollection<IInterval<T>> intervals)
		{
			// Init merged list
			List<KeyValuePair<T, int>> merged = new List<KeyValuePair<T, int>>(2 * intervals.Count);
			foreach (IInterval<T> interval in intervals)
			{
				merged.Add(new KeyValuePair<T, int>(interval.Begin, 1));
				merged.Add(new KeyValuePair<T, int>(interval.End, -1));
			}
			// Sort merged list		
			merged.Sort((x, y) =>
			{
				int result = x.Key.CompareTo(y.Key);
				return result == 0 ? -x.Value.CompareTo(y.Value) : result;
			});

			// Scan list, merge overlapping intervals
			List<Interval<T>> setList = new List<Interval<T>>();
			int curCount = 0;
			if (merged.Count > 0)
			{
				T begin = merged[0].Key;
				foreach (KeyValuePair<T, int> pair in merged)
				{
					// Counter zero means a new merged run starts here.
					if (curCount == 0)
						begin = pair.Key;
					curCount += pair.Value;
					// The counter returns to zero only after every open interval has closed. For
					// example, [1,4),[2,3),[6,7) give [1,4),[6,7).
					if (curCount == 0)
						setList.Add(new Interval<T>(begin, pair.Key));
				}
			}

			// Initialize sorted list
			this.intervals = setList;
		}
		#endregion Constructors

		#region Public methods

		#region Implementation of IList interface
		public int Count
		{
			get { return intervals.Count; }
		}

		/// <summary>
		/// Добавляет интервал, объединяя его с пересекающимися интервалами множества.
		/// </summary>
		public void Add(Interval<T> item)
		{
			// Rebuilt through union, so the list stays sorted and non-overlapping.
			intervals = (this + item).intervals;
		}

		public void Clear()
		{
			intervals.Clear();
		}

		public bool Contains(Interval<T> item)
		{
			return intervals.Contains(item);
		}

		public void CopyTo(Interval<T>[] array, int arrayIndex)
		{
			intervals.CopyTo(array, arrayIndex);
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(Interval<T> item)
		{
			// Removes only an element equal to item. Interval does not override Equals, so only
			// the same instance matches.
			return intervals.Remove(item);
		}

		public IEnumerator<Interval<T>> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return intervals[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return intervals[i];
		}

		public Interval<T> this[int index]
		{
			get { return intervals[index]; }
			set
			{
				// Writing by index is rejected because it could break ordering.
				throw new Exception();
			}
		}

		public int IndexOf(Interval<T> item)
		{
			return intervals.IndexOf(item);
		}

		public void RemoveAt(int index)
		{
			// Removing an element leaves the rest sorted and disjoint.
			intervals.RemoveAt(index);
		}

		#endregion Implementation of IList interface

		#region Private methods for operations
		/// <summary>
		/// Возвращает индекс интервала, в котором находится заданная точка.
		/// </summary>
		/// <param name="point">Точка, для которой определяется местоположение.</param>
		/// <param name="within">Возвращает true, если точка находится внутри интервала (включая левую границу), иначе false.</param>
		/// <returns>Индекс интервала: >= 0, если есть, либо (-1) в случае, если расположена левее первого интервала или множество пусто</returns>
		public int GetIntervalIndex(T point, out bool within)
		{
			int len = intervals.Count;
			within = false;

			if (len == 0)
				return -1;

			// leftIndex - left boundary: first unsuitable candidate (i.e myIntervals[leftIndex].Begin > point holds, if leftIndex<len)			
			// rightIndex - right boundary: first suitable candidate (i.e. myIntervals[rightIndex].Begin <= point holds, if 0<=rightIndex<len)
			int leftIndex = -1, rightIndex = len, currentIndex = 0, intervalIndex = -1;
			while (leftIndex + 1 < rightIndex)
			{
				// Invariant: intervals[leftIndex].Begin <= point < intervals[rightIndex].Begin,
				// with -1 and len as sentinels.
				currentIndex = (leftIndex + rightIndex) >> 1;
				int compVal = point.CompareTo(intervals[currentIndex].Begin);
				if (compVal >= 0)
					leftIndex = currentIndex;
				if (compVal <= 0)
					rightIndex = currentIndex;
			}
			intervalIndex = leftIndex; // == right - 1
			if (intervalIndex >= 0)
				within = point.CompareTo(intervals[intervalIndex].End) < 0;
			// Returns the last interval whose Begin <= point, whether or not it contains the
			// point. For example, with [0,2),[5,8), point 3 gives 0 with within false.
			return intervalIndex;

		}

		#endregion Private methods for operations

		public bool ContainsAsBorder(T point)
		{
			bool within;
			int index = GetIntervalIndex(point, out within);
			if (index < 0)
				return false;
			// Inside an interval, only its Begin can equal the point. Outside, only the End of the
			// preceding interval can.
			if (within)
				return intervals[index].Begin.CompareTo(point) == 0;
			return intervals[index].End.CompareTo(point) == 0;
		}

		public bool ContainsPoint(T point)
		{
			bool within;
			int index = GetIntervalIndex(point, out within);
			return index >= 0 && within;
		}

		public bool ContainsInterval(Interval<T> interval)
		{
			bool within;
			int index = GetIntervalIndex(interval.Begin, out within);
			if (!within)
				return false;
			// The interval fits if it starts inside one element and ends no later than that
			// element's End.
			return interval.End.CompareTo(intervals[index].End) <= 0;
		}

		public int CheckIntervalIntersection(Interval<T> interval)
		{
			bool within;
			int index = GetIntervalIndex(interval.Begin, out within);
			if (within)
				return interval.End.CompareTo(intervals[index].End) <= 0 ? IntersectionInside : IntersectionPartial;

			// Begin lies in a gap, so only the next interval can be reached, and only if End goes
			// past its Begin.
			index++;
			if (index >= intervals.Count)
				return IntersectionOutside;
			return interval.End.CompareTo(intervals[index].Begin) > 0 ? IntersectionPartial : IntersectionOutside;
		}

		/// <summary>
		/// Возвращает интервалы множества, хотя бы частично попавшие в заданную область
		/// </summary>
		/// <param name="interval">Интервал, задающий область.</param>
		/// <returns>Набор интервалов, удовлетворяющих условию.</returns>
		public List<Interval<T>> GetIntervalsPartiallyLyingInRegion(Interval<T> interval)
		{
			int leftIndex, rightIndex;
			bool within;
			leftIndex = GetIntervalIndex(interval.Begin, out within);
			// A Begin in a gap belongs to no interval, so the range starts at the next one.
			if (!within)
				leftIndex++;
			// Upper bound is exclusive. It includes the interval holding End unless End equals
			// that interval's Begin.
			rightIndex = GetIntervalIndex(interval.End, out within) + 1;
			if (rightIndex > 0 && intervals[rightIndex - 1].Begin.CompareTo(interval.End) == 0)
				rightIndex--;

			List<Interval<T>> result = new List<Interval<T>>(rightIndex - leftIndex);
			for (int i = leftIndex; i < rightIndex; i++)
				result.Add(intervals[i]);

			return result;
		}


		public override bool Equals(object other)
		{
			bool result = other is HalfOpenIntervalSet<T>;
			if (!result)
				return false;
			HalfOpenIntervalSet<T> set2 = (HalfOpenIntervalSet<T>)other;
			int count = this.Count;
			if (set2.Count != count)
				return false;
			for (int i = 0; i < count && result; i++)
				result = result && this.intervals[i].Equals(set2[i]);
			return result;
		}

		public override int GetHashCode()
		{
			int sum = 0;
			foreach (var interval in this.intervals)
				sum += interval.GetHashCode();
			return sum;
		}

		public delegate bool BoolFunction(params bool[] vector);

		#endregion Public methods

		#region Public static methods

		#region Overridden binary operators
		public static implicit operator HalfOpenIntervalSet<T>(Interval<T> interval)
		{
			HalfOpenIntervalSet<T> result = new HalfOpenIntervalSet<T>();
			// Wrapped as given, with no check on Begin and End.
			result.intervals.Add(interval);
			return result;
		}

		/// <summary>
		/// Возвращает объединение двух множеств интервалов
		/// </summary>
		/// <param name="intervalSet1">Первое множество интервалов</param>
		/// <param name="intervalSet2">Второе множество интервалов</param>
		/// <returns>Объединение двух множеств интервалов</returns>
		public static HalfOpenIntervalSet<T> operator +(HalfOpenIntervalSet<T> intervalSet1, HalfOpenIntervalSet<T> intervalSet2)
		{
			// Membership rule per point: in the first set or in the second.
			return ApplySetOperation((v) => v[0] || v[1], intervalSet1, intervalSet2);
		}
		/// <summary>
		/// Возвращает множество интервалов, полученное вычитанием второго множества из первого
		/// </summary>
		/// <param name="intervalSet1">Первое множество интервалов</param>
		/// <param name="intervalSet2">Второе множество интервалов</param>
		/// <returns>Множество интервалов, полученное вычитанием второго множества из первого</returns>
		public static HalfOpenIntervalSet<T> operator -(HalfOpenIntervalSet<T> intervalSet1, HalfOpenIntervalSet<T> intervalSet2)
		{
			// Membership rule per point: in the first set and not in the second.
			return ApplySetOperation((v) => v[0] && !v[1], intervalSet1, intervalSet2);
		}

		/// <summary>
		/// Возвращает пересечение двух множеств интервалов
		/// </summary>
		/// <param name="intervalSet1">Первое множество интервалов</param>
		/// <param name="intervalSet2">Второе множество интервалов</param>
		/// <returns>Пересечение двух множеств интервалов</returns>
		public static HalfOpenIntervalSet<T> operator *(HalfOpenIntervalSet<T> intervalSet1, HalfOpenIntervalSet<T> intervalSet2)
		{
			return ApplySetOperation((v) => v[0] && v[1], intervalSet1, intervalSet2);
		}

		/// <summary>
		/// Возвращает пересечение множества интервалов и интервала
		/// </summary>
		/// <param name="intervalSet">Множество интервалов</param>
		/// <param name="interval">Интервал</param>
		/// <returns>Пересечение множества интервалов и интервала</returns>
		public static HalfOpenIntervalSet<T> operator *(HalfOpenIntervalSet<T> intervalSet, Interval<T> interval)
		{
			var result = new HalfOpenIntervalSet<T>();
			if (interval == null || intervalSet == null || intervalSet.Count == 0)
				return result;

			bool foundBegin, foundEnd;
			int beginI = intervalSet.GetIntervalIndex(interval.Begin, out foundBegin);
			int endI = intervalSet.GetIntervalIndex(interval.End, out foundEnd);

			// Both ends fall after the same interval's Begin, so at most that one interval is cut.
			if (beginI == endI)
			{
				if (foundBegin)
				{
					// Попадает в один интервал целиком
					if (foundEnd)
						result.intervals.Add(new Interval<T>(interval.Begin, interval.End));
					else
						result.intervals.Add(new Interval<T>(interval.Begin, intervalSet[beginI].End));
				}
				// Если точка между интервалами - результат пуст
			}
			else
			{
				// Начальная точка попадает внутрь интервала,
				// - добавить его
				if (foundBegin)
				{
					// The start is clipped to interval.Begin. An interval lying wholly before is
					// not added.
					result.intervals.Add(new Interval<T>(interval.Begin, intervalSet[beginI].End));
				}

				// Добавить интервалы, попавшие целиком
				for (int i = beginI + 1; i < endI; i++)
					result.intervals.Add(new Interval<T>(intervalSet[i].Begin, intervalSet[i].End));

				// Конечная точка попадает внутрь интервала,
				// - добавить часть зоны
				if (!foundEnd)
					result.intervals.Add(new Interval<T>(intervalSet[endI].Begin, intervalSet[endI].End));
				else
					if (intervalSet[endI].Begin.CompareTo(interval.End) < 0)
					result.intervals.Add(new Interval<T>(intervalSet[endI].Begin, interval.End));
			}

			return result;
		}

		public static HalfOpenIntervalSet<T> operator *(Interval<T> interval, HalfOpenIntervalSet<T> intervalSet)
		{
			return intervalSet * interval;
		}


		public static bool operator ==(HalfOpenIntervalSet<T> set1, HalfOpenIntervalSet<T> set2)
		{
			bool setIsNull1 = ReferenceEquals(set1, null), setIsNull2 = ReferenceEquals(set2, null);
			if (setIsNull1 || setIsNull2)
				return setIsNull1 && setIsNull2;

			return set1.Equals(set2);
		}

		public static bool operator !=(HalfOpenIntervalSet<T> set1, HalfOpenIntervalSet<T> set2)
		{
			bool setIsNull1 = ReferenceEquals(set1, null), setIsNull2 = ReferenceEquals(set2, null);
			if (setIsNull1 || setIsNull2)
				return !(setIsNull1 && setIsNull2);
			return !set1.Equals(set2);
		}

		#endregion
		#endregion Public static methods
	}
}

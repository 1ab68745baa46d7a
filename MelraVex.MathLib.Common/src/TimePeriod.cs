/*
 * Holds a time span in seconds as two float fields and keeps lists of such spans sorted by begin
 * and free of overlap. AddInto merges one period into a list that is already sorted. Rearrangement
 * sorts a whole list with CompareTwoTimePeriodsFromMinToMax and folds overlapping runs into a new
 * list. Both methods treat spans that only touch at an endpoint as overlapping.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Единица выделения времени, непрерывный интервал времени.
	/// В секундах.
	/// </summary>
	[Serializable]
	public class TimePeriod
	{
		public float begin;
		public float end;

		/// <summary>
		/// Инициализация интервала.
		/// </summary>
		/// <param name="begin">Время начала интервала отсчета.</param>
		/// <param name="end">Время окончания интервала отсчета.</param>
		public TimePeriod(float begin, float end)
		{
			this.begin = begin;
			this.end = end;
		}

		/// <summary>
		/// Инициализация интервала. На основе временных интервалов <see cref="TimeSpan"/>.
		/// </summary>
		/// <param name="begin">Время начала интервала отсчета.</param>
		/// <param name="end">Время окончания интервала отсчета.</param>
		public TimePeriod(TimeSpan begin, TimeSpan end)
		{
			this.begin = (float)begin.TotalSeconds;
			this.end = (float)end.TotalSeconds;
		}

		// Добавление интервала в отсортированный список отрезков времени
		public static void AddInto(TimePeriod period, List<TimePeriod> TimePeriodSequence)
		{
			if (TimePeriodSequence == null)
			{
				return;
			}

			if (TimePeriodSequence.Count == 0)
			{
				TimePeriodSequence.Add(period);
			}

			int i = 0, imin;
			float begin, end;
			int maxRangeIndex = -1;

			imin = -1;
			begin = period.begin;
			end = period.end;

			while (i < TimePeriodSequence.Count)
			{
				// An entry whose end equals period.begin is not skipped, so touching spans merge.
				if (TimePeriodSequence[i].end < period.begin) { i++; continue; }
				if (TimePeriodSequence[i].begin > period.end) { break; }

				if (imin < 0)
				{
					imin = i;
				}

				// Example: the list [1,3],[4,6],[8,9] with period [2,5] gives imin 0 and
				// maxRangeIndex 1, so the result is [1,6],[8,9].
				maxRangeIndex = i;

				if (TimePeriodSequence[i].begin < begin)
				{
					begin = TimePeriodSequence[i].begin;
				}
				if (TimePeriodSequence[i].end > end)
				{
					end = TimePeriodSequence[i].end;
				}

				i++;
			}

			if (imin < 0)
			{
				// With no overlap, i is the first entry that starts after period.end, so inserting
				// there keeps the list sorted.
				TimePeriodSequence.Insert(i, period);
				return;
			}

			TimePeriodSequence[imin] = new TimePeriod(begin, end);

			if (maxRangeIndex > imin)
			{
				TimePeriodSequence.RemoveRange(imin + 1, maxRangeIndex - imin);
			}
		}

		// Упорядочивание временных интервалов в списке. Перекрывающиеся объединяются.
		public static List<TimePeriod> Rearrangement(List<TimePeriod> TimePeriodSequence)
		{
			if (TimePeriodSequence == null)
			{
				return null;
			}
			if (TimePeriodSequence.Count == 0)
			{
				return new List<TimePeriod>();
			}
			// Sorts the caller's list in place, and begins closer than 1E-10 compare as equal.
			TimePeriodSequence.Sort(CompareTwoTimePeriodsFromMinToMax);

			List<TimePeriod> resultSequence = new List<TimePeriod>(TimePeriodSequence.Count);
			float begin;
			float end;
			for (int i = 0; i < TimePeriodSequence.Count; i++)
			{
				begin = TimePeriodSequence[i].begin;
				end = TimePeriodSequence[i].end;

				int j = i + 1;
				while ((j < TimePeriodSequence.Count) && (end >= TimePeriodSequence[j].begin))
				{
					end = Math.Max(end, TimePeriodSequence[j].end);
					j++;
				}
				if (j == i + 1)
				{
					// A period that merges with nothing is added as the same object, not a copy.
					resultSequence.Add(TimePeriodSequence[i]);
				}
				else
				{
					resultSequence.Add(new TimePeriod(begin, end));
				}
				// Moves i past the merged periods, and the loop's i++ then lands on j.
				i = j - 1;
			}

			return resultSequence;
		}	

		private static int CompareTwoTimePeriodsFromMinToMax(TimePeriod a, TimePeriod b)
		{
			if (Math.Abs(a.begin - b.begin) < 1E-10)
			{
				return 0;
			}
			else if (a.begin > b.begin)
			{
				return 1;
			}
			else
				return -1;
		}
	}
}

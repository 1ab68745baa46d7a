/*
 * Finds alternating peaks and troughs in a sampled signal that arrives in chunks, keeping only
 * swings larger than thr. FindAllMaxMinWithThr_Online carries its last samples, a tick count and a
 * pending peak/trough pair between DoSearch calls, so consecutive chunks act as one series.
 * Complete flushes that pending pair at the end. FindPeaksOR_Online.Complete takes the detector's
 * flushed points, puts its own prevMax/prevMin in front, and has CheckPeaks merge neighbours whose
 * swing is below thr.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
	public static partial class Basic
	{






		public partial class FindPeaksOR_Online
		{
			/// <summary>
			/// Edits both lists in place. The first pass drops a maximum lying within thr of a
			/// neighbouring trough, together with the higher of those troughs. The second pass
			/// drops a minimum lying within thr of a neighbouring peak, together with the lower of
			/// those peaks. After a removal, i-- tests the same index again against its new
			/// neighbours.
			/// </summary>
			private void CheckPeaks(List<ExtremumPoint> min, List<ExtremumPoint> max, bool IsRemoveFirstMin)
			{

				if (min == null || max == null || min.Count == 0 || max.Count == 0) return;

				// When the first minimum comes before the first maximum, min[i] is the trough left
				// of max[i]; otherwise the pairing starts at index 1 and min[i - l1] sits just
				// before max[i].
				int l1 = 1; if (min[0].Tick < max[0].Tick) l1 = 0;
				int l2 = max.Count - 1;
				for (int i = l1; i < l2; i++)
				{
					// Example with thr 2: max 5 between troughs 4 and 1 gives |5 - 4| = 1 < 2, so
					// trough 4 and max 5 go and trough 1 stays.
					if (Math.Abs(max[i].Value - min[i - l1].Value) < thr || Math.Abs(max[i].Value - min[i + 1 - l1].Value) < thr)
					{
						if (min[i - l1].Value < min[i + 1 - l1].Value)
							min.RemoveAt(i + 1 - l1);
						else
							min.RemoveAt(i - l1);

						max.RemoveAt(i);
						l2--;
						i--;
					}
				}

				if (max.Count == 0) return;

				// Second pass works from the minima's side: min[i] lies between max[i-l1] and
				// max[i+1-l1], where l1 is 0 when the first maximum comes before the first minimum,
				// and the higher of those two maxima survives.
				l1 = 1; if (max[0].Tick < min[0].Tick) l1 = 0;
				l2 = min.Count - 1;
				// The last minimum is tested only when a maximum follows it, since max[i + 1 - l1]
				// must exist to its right.
				if (min[min.Count - 1].Tick <= max[max.Count - 1].Tick) l2 = min.Count;
				for (int i = l1; i < l2; i++)
				{
					if (Math.Abs(max[i - l1].Value - min[i].Value) < thr || Math.Abs(max[i + 1 - l1].Value - min[i].Value) < thr)
					{
						if (max[i - l1].Value < max[i + 1 - l1].Value)
							max.RemoveAt(i - l1);
						else
							max.RemoveAt(i + 1 - l1);

						min.RemoveAt(i);
						l2--;
						i--;
					}
				}

				if (max.Count == 0) return;

				// The first trough is dropped only when a maximum survived both passes; otherwise
				// Complete clears the minima anyway.
				if (IsRemoveFirstMin) min.RemoveAt(0);

			}


			public void Complete(out List<ExtremumPoint> max, out List<ExtremumPoint> min)
			{
				detector.Complete(out max, out min);

				if (prevMax != null)
				{
					max.Insert(0, prevMax);
					min.Insert(0, prevMin);
				}

				CheckPeaks(min, max, IsRemoveFirstMin);

				if (max.Count == 0) min.Clear();

			}

		}




		/// <summary>
		/// Mutable tick/value pair. The detector replaces its pending points with new instances
		/// instead of editing them, so points already added to an output list keep their values.
		/// </summary>
		public class ExtremumPoint
		{
			public int Tick;
			public float Value;

			public ExtremumPoint(int Tick, float Value)
			{
				this.Tick = Tick;
				this.Value = Value;
			}

		}





		public class FindAllMaxMinWithThr_Online
		{
			private float thr;
			private ExtremumSearchType type;

			private bool checkends;


			/// <summary>
			/// prevMax is the last accepted peak and prevMin the trough before it. Starting at
			/// float.MinValue and float.MaxValue keeps their difference below any finite thr, so no
			/// pair is emitted before a real peak is found.
			/// </summary>
			ExtremumPoint prevMax = new ExtremumPoint(0, float.MinValue);
			ExtremumPoint prevMin = new ExtremumPoint(0, float.MaxValue);
			ExtremumPoint currMin = new ExtremumPoint(0, float.MaxValue);
			/// <summary>
			/// Global index of the next chunk's first sample; every point's Tick is tick + i -
			/// index.
			/// </summary>
			int tick = 0;
			float prevVal = 0;
			float val = 0;

			public FindAllMaxMinWithThr_Online(float thr, ExtremumSearchType type, bool checkends)
			{
				this.thr = thr;
				this.type = type;

				this.checkends = checkends;
			}

			public void DoSearch(float[] Source, out List<ExtremumPoint> min, out List<ExtremumPoint> max)
			{
				DoSearch(Source, 0, Source.Length, out min, out max);
			}

			public void DoSearch(float[] Source, int index, int count, out List<ExtremumPoint> min, out List<ExtremumPoint> max)
			{
				if (Source == null || Source.Length < 2 || count < 2)
				{
					min = new List<ExtremumPoint>(); max = new List<ExtremumPoint>(); return;
				}

				if (index < 0 || index >= Source.Length) throw new Exception("Начальный индекс выходит за границы массива!");

				if (count > Source.Length - index) count = Source.Length - index;
				if (count < 2)
				{
					min = new List<ExtremumPoint>(); max = new List<ExtremumPoint>(); return;
				}

				if (tick == 0)
				{
					val = Source[index];
					prevVal = Source[index];
				}

				int capacity = (int)(0.05 * count) + 1;

				max = new List<ExtremumPoint>(capacity);
				min = new List<ExtremumPoint>(capacity);
				// The loop stops one sample short because each step reads Source[i + 1]. That last
				// sample stays in val and is judged when the next chunk arrives.
				int l = index + count - 1;

				bool IsMax = false;

				int k = index;
				// On later chunks the loop starts one step before index, so the carried sample
				// (tick - 1) gets Source[index] as its right neighbour.
				if (tick > 0) k--;

				for (int i = k; i < l; i++)
				{
					float next = Source[i + 1];

					if (val < currMin.Value) currMin = new ExtremumPoint(tick + i - index, val);

					IsMax = false;

					if (type == ExtremumSearchType.NonStrict)
						IsMax = (val >= prevVal && val > next) ||
							(val > prevVal && val >= next);
					else
						IsMax = (val > prevVal && val > next);

					if (IsMax)
					{
						// A peak that rose more than thr above the trough since the previous peak
						// confirms that previous peak. Example, thr 1, samples 0, 3, 1, 4, 0: at 4
						// the rise over trough 1 is 3, and the pair 3/0 spans 3 ≥ 1, so peak 3 is
						// emitted. Trough 0 is emitted only with checkends, since its tick is 0.
						if (val - currMin.Value > thr)
						{// если есть экстремум ямы размахом более thr и макс.
							bool IsAdd = true;
							if (prevMax.Value - prevMin.Value < thr) IsAdd = false;

							if (IsAdd)
							{
								max.Add(prevMax);

								if (checkends || prevMin.Tick != 0)
									min.Add(prevMin);

								prevMin = new ExtremumPoint(currMin.Tick, currMin.Value);
							}
						}
						else
						{//-------- если ямы размахом < thr
							// A shallow dip followed by a lower peak is ignored. A higher peak
							// replaces prevMax below, and the lower of the two troughs is kept.
							if (val < prevMax.Value)
							{
								prevVal = val;
								val = next;
								continue;
							}
						}

						if (prevMin.Value > currMin.Value)
							prevMin = new ExtremumPoint(currMin.Tick, currMin.Value);

						currMin = new ExtremumPoint(tick + i - index, val);
						prevMax = new ExtremumPoint(tick + i - index, val);

					}

					prevVal = val;
					val = next;
				}

				tick += count;

			}



			/// <summary>
			/// The sample history is left as it was; the pending pair, currMin and the tick
			/// counter restart.
			/// </summary>
			public void Reset()
			{
				prevMax = new ExtremumPoint(0, float.MinValue);
				prevMin = new ExtremumPoint(0, float.MaxValue);
				currMin = new ExtremumPoint(0, float.MaxValue);
				// With tick at 0, the next DoSearch reloads val and prevVal from its first sample.
				tick = 0;
			}


			public void Complete(out List<ExtremumPoint> max, out List<ExtremumPoint> min)
			{
				max = new List<ExtremumPoint>(1);
				min = new List<ExtremumPoint>(2);

				// Tick 0 counts as no pending peak. The trailing currMin is added unless it sits
				// at tick, or always with checkends.
				if (prevMax.Tick != 0)
				{
					max.Add(prevMax);

					min.Add(prevMin);

					if (currMin.Tick != tick) min.Add(currMin);
					else if (checkends) min.Add(currMin);
				}
			}


		}








	}
}

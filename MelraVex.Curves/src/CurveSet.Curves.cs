/*
 * Groups curves under one parent and feeds them live acquisition data. Every WriteOnline overload
 * ends in the six-argument form. That form first copies points with no hardware channel into the
 * set's own Points, shifting their times onto the curves' timeline. It then hands each
 * hardware-bound curve its channel's buffer, and finally raises OnlineData with the original
 * arguments.
 */
using System;
using MelraVex.Common;
using MelraVex.Prototype.DataModel;

namespace MelraVex.Curves
{
	public delegate void CurveSetOnlineDataHandler(CurveSet sender, float[][] buffers, CurvePoints points, double startTime, double endTime, CurveWriteMode mode);

	[Serializable]
	public partial class CurveSet : CurvesAncestor
	{
		private DateTime timestamp;

		public event CurveSetOnlineDataHandler OnlineData;

		/// <summary>
		/// Curves that are multi-curve items sit one level deeper, so their set is the grandparent;
		/// any other parent chain gives null.
		/// </summary>
		public static CurveSet OfCurve(Curve curve)
		{
			if (curve == null)
				return null;

			if (curve.IsMultiCurveItem)
			{
				if (curve.Parent?.Parent is CurveSet)
					return (CurveSet)curve.Parent.Parent;
			}
			else
			{
				if (curve.Parent is CurveSet set)
					return set;
			}

			return null;
		}

		protected CurveSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		public CurveSet(CheckupData parent)
			: base(parent)
		{
			timestamp = DateTime.Now;
		}

		public override Object Clone()
		{
			CurveSet ret = base.Clone() as CurveSet;
			// The clone starts with no OnlineData subscribers.
			ret.OnlineData = null;
			return ret;
		}

		public void WriteOnline(CurvePoint point, CurveWriteMode mode)
		{
			CurvePoints points = new CurvePoints();
			points.Add(point, false);
			// Goes through the overload with startTime 0 and endTime 1000.
			WriteOnline(null, points, mode);
		}

		public void WriteOnline(CurvePoints points, CurveWriteMode mode)
		{
			WriteOnline(null, points, mode);
		}

        public void WriteOnline(float[][] buffers, CurvePoints points, double startTime, double endTime, CurveWriteMode mode)
		{
			WriteOnline(buffers, points, startTime, endTime, mode, false);
		}
		
		/// <summary>
		/// Returns the time of the first curve whose time is not zero.
		/// </summary>
		/// <returns>The returned time value.</returns>
		public double GetCurvesTime()
		{
			double ret = 0;

			if (Count > 0)
			{
				ret = this[0].Time;
				int i = 1;
				// Example: curve times 0, 0, 2.5 give 2.5; an empty set or all-zero times give 0.
				while (ret == 0.0 && i < Count)
				{
					ret = this[i].Time;
					i++;
				}
			}

			return ret;
		}

        public void WriteOnline(float[][] buffers, CurvePoints points, double startTime, double endTime, CurveWriteMode mode, bool trimPoints)
		{
			if (mode == CurveWriteMode.Writing && points != null)
			{
				for (int i = 0; i < points.Count; i++)
				{
					// Points tied to a hardware channel are not stored here.
					if (points[i].HardwareChannel > -1)
						continue;

					if (trimPoints && (points[i].Time < startTime || points[i].Time > endTime))
						continue;

					CurvePoint tempPoint = points[i].Clone() as CurvePoint;
					// Shifts the point onto the curves' timeline: time 12 with GetCurvesTime 2 and
					// startTime 10 becomes 4; results below 0 are dropped.
					tempPoint.Time = tempPoint.Time + GetCurvesTime() - startTime;

                    if (tempPoint.Time >= 0)
                    {
                        Points.Add(tempPoint, false);
                    }
				}
			}

			for (int i = 0; i < Count; i++)
			{
				if (this[i] == null || this[i].Mode == CurveMode.Virtual)
					continue;

				int hwChannel = this[i].HardwareChannel;
				if (hwChannel == -1)
					continue;

				// A missing buffer array or a channel past its end still lets the curve process
				// the points, with a null buffer.
				if (buffers == null || hwChannel >= buffers.Length)
					this[i].WriteOnline(null, points, startTime, endTime, mode);
				else
					this[i].WriteOnline(buffers[hwChannel], points, startTime, endTime, mode);
			}

            // Raised only after the curves have been written.
            OnlineData?.Invoke(this, buffers, points, startTime, endTime, mode);
        }

		public void WriteOnline(float[][] buffers, CurvePoints points, CurveWriteMode mode)
		{
			WriteOnline(buffers, points, 0, 1000, mode);
		}

		public void WriteOnline(float[][] buffers, CurvePoints points, double startTime, CurveWriteMode mode)
		{
			WriteOnline(buffers, points, startTime, 1000.0, mode);
		}
	}
}

/*
 * Adds typed lookups over the set's items, treating each as a Curve or a MultiCurve, and a
 * change-notifying Timestamp. The single-index indexer flattens a MultiCurve to its first curve,
 * while the two-index form reaches any curve inside one. The Find methods consider only plain
 * Curve items.
 */
using System;
using System.Collections.Generic;
using MelraVex.Common;
using MelraVex.Prototype.DataModel;

namespace MelraVex.Curves
{
    public partial class CurveSet : CurvesAncestor
    {
		[Serialize]
		public DateTime Timestamp
		{
			get { return timestamp; }
			set
			{
				// Notifications fire only when the value actually changes.
				if (timestamp != value)
				{
					timestamp = value;
					OnChanged(DataNotification.DataChanged, null);
					OnPropertyChanged("Timestamp");
				}
			}
		}

		public MultiCurve MultiCurve(int index)
		{
			CheckupData item = base[index];
			// A plain Curve at this index yields null.
			if (item is MultiCurve multiCurve)
				return multiCurve;
			return null;
		}

		public bool IsMultiCurve(int index)
		{
			return base[index] is MultiCurve _;
		}

		/// <summary>
		/// Returns the first match in item order, or null.
		/// </summary>
		public Curve FindCurve(CurveType cType, CurveSubType sType)
		{
			// Items that are not a Curve (a MultiCurve) are skipped.
			foreach (CheckupData obj in this)
			{
				Curve c = obj as Curve;
				if (c != null && c.Type == cType && c.SubType == sType)
					return c;
			}
			return null;
		}

		public List<Curve> FindCurvesAsList(CurveType cType, params CurveSubType[] sTypes)
		{
			List<Curve> curves = new List<Curve>();

			foreach (CheckupData obj in this)
			{
				Curve c = obj as Curve;
				if (c == null)
					continue;

				if (c.Type == cType)
				{
					// A null or empty subtype list matches every subtype of cType.
					if (sTypes == null || sTypes.Length == 0)
					{
						curves.Add(c);
					}
					else
					{
						for (int j = 0; j < sTypes.Length; j++)
						{
							if (c.SubType == sTypes[j])
							{
								curves.Add(c);
								// The break keeps a curve from being added twice when sTypes
								// repeats a subtype.
								break;
							}
						}
					}
				}
			}

			return curves;
		}

		public List<Curve> ToList()
		{
			List<Curve> curves = new List<Curve>(Count);

			foreach (CheckupData obj in this)
			{
				// Assumes every item is a plain Curve; a MultiCurve item makes this cast throw.
				Curve c = (Curve)obj;

				curves.Add(c);
			}

			return curves;
		}

		public Curve[] FindCurves(CurveType cType, params CurveSubType[] sTypes)
		{
			return FindCurvesAsList(cType, sTypes).ToArray();
        }


        public Curve this[int index]
        {
            get
            {
                CheckupData obj = base[index];
                if (obj is Curve curve) return curve;
                if (obj is MultiCurve mCurve)
                {
                    // An empty MultiCurve throws rather than returning null.
                    if (mCurve.Count > 0)
                        return mCurve[0];
                    else
                        throw new ArgumentOutOfRangeException();
                }
                throw new InvalidCastException("Unknown object");
            }
        }

        public Curve this[int index, int subindex]
        {
            get
            {
                CheckupData obj = base[index];
                if (obj is Curve curve)
                {
                    // A plain curve only answers subindex 0; a MultiCurve is indexed by subindex
                    // directly.
                    if (subindex == 0)
                        return curve;
                    else
                        throw new ArgumentOutOfRangeException();
                }
                else if (obj is MultiCurve mCurve)
                    return mCurve[subindex];
                throw new InvalidCastException("Unknown object");
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelraVex.Common;
using MelraVex.Prototype.DataModel;

namespace MelraVex.Curves
{
	/// <summary>
	/// Container of curves (or curve sets) with its own list of unbound points.
	/// </summary>
	[Serializable]
	public class CurvesAncestor : CheckupData, IEnumerable
	{
		[Serialize]
		private List<CheckupData> items = new List<CheckupData>();

		[Serialize]
		private CurvePoints points = new CurvePoints();

		public CurvesAncestor(CheckupData parent)
			: base(parent)
		{
		}

		protected CurvesAncestor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public CheckupData this[int index]
		{
			get { return items[index]; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public CurvePoints Points
		{
			get { return points; }
		}

		/// <summary>
		/// Appends the item and makes this container its parent.
		/// </summary>
		public void Add(CheckupData item)
		{
			if (item != null)
				item.Parent = this;
			items.Add(item);
			OnChanged(DataNotification.ItemAdded, item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		protected override void Deserialized()
		{
			base.Deserialized();
			foreach (CheckupData item in items)
				if (item != null)
					item.Parent = this;
		}

		/// <summary>
		/// Copies the items and the points; the copied items belong to the copy.
		/// </summary>
		public override object Clone()
		{
			CurvesAncestor copy = (CurvesAncestor)base.Clone();
			copy.points = (CurvePoints)points.Clone();
			copy.items = new List<CheckupData>(items.Count);
			foreach (CheckupData item in items)
			{
				CheckupData c = item != null ? (CheckupData)item.Clone() : null;
				if (c != null)
					c.Parent = copy;
				copy.items.Add(c);
			}
			return copy;
		}
	}
}

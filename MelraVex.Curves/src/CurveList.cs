/*
 * Lists curve sets under a parent CheckupData; its indexer casts each item to CurveSet, giving
 * null for items of other types.
 */
using System;
using MelraVex.Common;
using MelraVex.Prototype.DataModel;

namespace MelraVex.Curves
{
	[Serializable]
	public sealed class CurveList : CurvesAncestor
	{
		private CurveList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		public CurveList(CheckupData parent)
			: base(parent)
		{
		}

		public CurveSet this[int index]
		{
			get { return base[index] as CurveSet; }
		}
	}
}

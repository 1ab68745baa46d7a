namespace MelraVex.MathLib.Filters {
	/// <summary>
	/// Helpers that warm a rudimentary filter up before a block and feed it past the block's right
	/// edge, so edge transients fall outside the real output.
	/// </summary>
	public static class FilteringHelper {
		/// <param name="transientZoneLength">Length of the transient zone to be muted.</param>
		/// <param name="lengthOfTrueData_Left">Length of the left extrapolation to be muted.</param>
		/// <param name="lengthOfTrueData_Right">Length of the right extrapolation to be muted.</param>
		/// <param name="buffer">Buffer for internal calculations.</param>
		/// <param name="data">Source data.</param>
		/// <param name="index">Source data index.</param>
		/// <param name="count">Length of the source data length.</param>
		public static void MuteFilteringOfTransientZone<TSrcVal, TDstVal>(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, Common.ILeftExtrapolator<TSrcVal> leftExtrapolator,
			int transientZoneLength, int lengthOfTrueData_Left, int lengthOfTrueData_Right, TSrcVal[] buffer, TSrcVal[] data, int index, int count) {
			// ls is how much real data left of index is both present in the array and allowed to
			// be used; it is never more than index, so the read stays in bounds.
			int ls = System.Math.Min(index, lengthOfTrueData_Left);
			// rs is the real data right of the block that may be used, limited by what remains in
			// the array.
			int rs = System.Math.Min(data.Length - (index + count), lengthOfTrueData_Right);
			int m = 0;
			// Real data covers the transient zone first; m is only the shortfall that must be
			// extrapolated. When the zone is short, ls is clipped to it.
			if (transientZoneLength > ls)
				m = transientZoneLength - ls;
			else
				ls = transientZoneLength;
			if (m > 0) {
				int bufferLength = buffer.Length;
				// The extrapolator sees the whole usable span, left context plus block plus right
				// context, so its estimate rests on real samples.
				leftExtrapolator.SetSequence(data, index - ls, ls + count + rs);
				// The shared buffer is reused when it is large enough; otherwise a temporary array
				// of length m is allocated.
				TSrcVal[] buf = bufferLength >= m ? buffer : new TSrcVal[m];
				// Negative start reads the m points just before the sequence, in time order, so
				// the filter state ends next to the first real sample.
				leftExtrapolator.ReadExtension(-m, buf, 0, m);
				// Extrapolated points run first, then real left context, matching their order in
				// time.
				rudimentaryFilter.DoMuteFilter(buf, 0, m);
			}
			if (ls > 0)
				rudimentaryFilter.DoMuteFilter(data, index - ls, ls);
		}

		/// <param name="transientZoneLength">Length of the transient zone to be muted.</param>
		/// <param name="lengthOfTrueData_Left">Length of the left extrapolation to be muted.</param>
		/// <param name="lengthOfTrueData_Right">Length of the right extrapolation to be muted.</param>
		/// <param name="buffer">Buffer for internal calculations.</param>
		/// <param name="data">Function for getting source data.</param>
		/// <param name="index">Source data index.</param>
		/// <param name="count">Length of the source data length.</param>
		public static void MuteFilteringOfTransientZone<TSrcVal, TDstVal>(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, Common.ILeftExtrapolator<TSrcVal> leftExtrapolator,
			int transientZoneLength, int lengthOfTrueData_Left, int lengthOfTrueData_Right, TSrcVal[] buffer, Common.ReadDelegate<TSrcVal> data, long index, int count) {
			// Same as the array version, but index is a long; the comparison keeps the cast to int
			// in range.
			int ls = index < lengthOfTrueData_Left ? (int)index : lengthOfTrueData_Left;
			// rs here is the number of source points read for the extrapolator, limited by how
			// many it can use.
			int rs = System.Math.Min(leftExtrapolator.CountOfSignificantItems, ls + count + lengthOfTrueData_Right);
			int m = 0;
			if (transientZoneLength > ls)
				m = transientZoneLength - ls;
			else
				ls = transientZoneLength;
			int bufferLength = buffer.Length;
			// One buffer serves the extrapolator input, the extension and the real left context,
			// so it is sized for the largest of the three.
			int bufLen = System.Math.Max(m > rs ? m : rs, ls);
			TSrcVal[] dataSubArray = bufferLength >= bufLen ? buffer : new TSrcVal[bufLen];
			if (m > 0) {
				// The delegate may return fewer points than asked; rs is replaced by the count
				// actually read.
				rs = data(index - ls, dataSubArray, 0, rs);
				leftExtrapolator.SetSequence(dataSubArray, 0, rs);
				leftExtrapolator.ReadExtension(-m, dataSubArray, 0, m);
				rudimentaryFilter.DoMuteFilter(dataSubArray, 0, m);
			}
			if (ls > 0) {
				// Re-reading is needed because the extension overwrote the start of the buffer.
				data(index - ls, dataSubArray, 0, ls);
				rudimentaryFilter.DoMuteFilter(dataSubArray, 0, ls);
			}
		}

		/// <param name="rightExtrapolator">Right extrapolator.</param>
		/// <param name="lengthOfTrueData_Left">Length of the left extrapolation to be muted.</param>
		/// <param name="lengthOfTrueData_Right">Length of the right extrapolation to be muted.</param>
		/// <param name="buffer">Buffer for internal calculations.</param>
		/// <param name="srcData">Source data.</param>
		/// <param name="srcIndex">Source data index.</param>
		/// <param name="srcCount">Source data length.</param>
		/// <param name="dstData">Destination data.</param>
		/// <param name="dstIndex">Destination data index.</param>
		/// <param name="extrLength">Length of the right extrapolation.</param>
		public static void FilteringOfRightExtrapolation<TSrcVal, TDstVal>(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, Common.IRightExtrapolator<TSrcVal> rightExtrapolator,
			int lengthOfTrueData_Left, int lengthOfTrueData_Right, TSrcVal[] buffer, TSrcVal[] srcData, int srcIndex, int srcCount, TDstVal[] dstData, int dstIndex, int extrLength) {
			// ls and rs mirror MuteFilteringOfTransientZone: real context on each side, bounded by
			// the array.
			int ls = System.Math.Min(srcIndex, lengthOfTrueData_Left);
			int rs = System.Math.Min(srcData.Length - (srcIndex + srcCount), lengthOfTrueData_Right);

			int m = 0;
			// Real right-hand data is fed first; m counts the points that still have to be
			// extrapolated.
			if (extrLength > rs)
				m = extrLength - rs;
			else
				rs = extrLength;
			// Output for these points lands directly after the block's output at dstIndex.
			if (rs > 0)
				rudimentaryFilter.DoFilter(srcData, dstData, srcIndex + srcCount, dstIndex, rs);
			if (m > 0) {
				int bufferLength = buffer.Length;
				// The extension continues from the block's right edge, so the sequence ends at
				// srcIndex + srcCount + rs.
				rightExtrapolator.SetSequence(srcData, srcIndex - ls, ls + srcCount + rs);
				TSrcVal[] buf = bufferLength >= m ? buffer : new TSrcVal[m];
				rightExtrapolator.ReadExtension(0, buf, 0, m);
				// Extrapolated output follows the rs real-context outputs.
				rudimentaryFilter.DoFilter(buf, dstData, 0, dstIndex + rs, m);
			}
		}

		/// <param name="rightExtrapolator">Right extrapolator.</param>
		/// <param name="lengthOfTrueData_Left">Length of the left extrapolation to be muted.</param>
		/// <param name="lengthOfTrueData_Right">Length of the right extrapolation to be muted.</param>
		/// <param name="buffer">Buffer for internal calculations.</param>
		/// <param name="srcData">Function for getting source data.</param>
		/// <param name="srcIndex">Source data index.</param>
		/// <param name="srcCount">Source data length.</param>
		/// <param name="dstData">Destination data.</param>
		/// <param name="dstIndex">Destination data index.</param>
		/// <param name="extrLength">Length of the right extrapolation.</param>
		public static void FilteringOfRightExtrapolation<TSrcVal, TDstVal>(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, Common.IRightExtrapolator<TSrcVal> rightExtrapolator,
			int lengthOfTrueData_Left, int lengthOfTrueData_Right, TSrcVal[] buffer, Common.ReadDelegate<TSrcVal> srcData, long srcIndex, int srcCount, TDstVal[] dstData, int dstIndex, int extrLength) {
		}
	}
}

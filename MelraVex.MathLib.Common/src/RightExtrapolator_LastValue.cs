/*
 * Right-extrapolates by repeating one stored value: the last item of the latest sequence, or the
 * constructor's default until then. CountOfSignificantItems is 1, so the extension helpers read
 * only the final item of a range. ReadExtension writes the value into the destination slice for
 * any non-negative source index.
 */
using System;

namespace MelraVex.MathLib.Common
{
    public class RightExtrapolator_LastValue<TVal> : IRightExtrapolator<TVal>
    {
        /// <summary>
        /// Protected so that subclasses can read or replace the repeated value.
        /// </summary>
        protected TVal extrValue;

        public int CountOfSignificantItems
        {
            get { return 1; }
        }

        public RightExtrapolator_LastValue(TVal defaultValue = default(TVal))
        {
            extrValue = defaultValue;
        }

        public void SetSequence(TVal[] data, int index, int count)
        {
            // Empty input returns before validation and keeps the current value.
            if (count == 0)
                return;
            if (data == null)
                throw new ArgumentNullException();
            if (count <= 0 || index < 0 || index + count > data.Length)
                throw new ArgumentException();
            // Example: index 2 with count 3 stores data[4].
            extrValue = data[index + count - 1];
        }

        public void SetSequence(params ArraySegment<TVal>[] segments)
        {
            if (segments == null)
                throw new ArgumentNullException();
            if (segments.Length == 0)
                throw new ArgumentException();
            // Takes the last element of the last non-empty segment; empty segments are
            // skipped.
            for (int s = segments.Length - 1; s >= 0; s--)
            {
                ArraySegment<TVal> last = segments[s];
                if (last.Count == 0)
                    continue;
                extrValue = last.Array[last.Offset + last.Count - 1];
                // Stops at the last non-empty segment; if every segment is empty, the previous
                // value stays.
                return;
            }
        }

        public void ReadExtension(long srcIndex, TVal[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // A count of 0 is accepted and writes nothing, and srcIndex is not checked against any
            // sequence length.
            if (count < 0 || srcIndex < 0)
                throw new ArgumentException();
            if (dstIndex < 0 || dstIndex + count > dstData.Length)
                throw new ArgumentException();
            for (int i = 0; i < count; i++)
                dstData[dstIndex + i] = extrValue;
        }
    }
}

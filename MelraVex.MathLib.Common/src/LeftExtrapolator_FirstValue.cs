/*
 * Left-extrapolates by repeating one stored value: the first item of the latest sequence, or the
 * constructor's default until then. CountOfSignificantItems is fixed at 1, so the extension
 * helpers read only a range's first item. ReadExtension writes the value only for source ranges
 * that end at or before index 0.
 */
using System;

namespace MelraVex.MathLib.Common
{
    public class LeftExtrapolator_FirstValue<TVal> : ILeftExtrapolator<TVal>
    {
        /// <summary>
        /// Protected so that subclasses can read or replace the value that ReadExtension writes.
        /// </summary>
        protected TVal extrValue;

        public int CountOfSignificantItems
        {
            get { return 1; }
        }

        public LeftExtrapolator_FirstValue(TVal defaultValue = default(TVal))
        {
            extrValue = defaultValue;
        }

        public void SetSequence(TVal[] data, int index, int count)
        {
            // Empty input returns early, before validation, and the current value is kept.
            if (count == 0)
                return;
            if (data == null)
                throw new ArgumentNullException();
            if (count < 0 || index < 0 || index + count > data.Length)
                throw new ArgumentException();
            extrValue = data[index];
        }

        public void SetSequence(params ArraySegment<TVal>[] segments)
        {
            if (segments == null)
                throw new ArgumentNullException();
            if (segments.Length == 0)
                throw new ArgumentException();
            // Takes the first element of the first non-empty segment; empty segments are
            // skipped.
            foreach (ArraySegment<TVal> first in segments)
            {
                if (first.Count == 0)
                    continue;
                extrValue = first.Array[first.Offset];
                // Stops at the first non-empty segment; if every segment is empty, the previous
                // value stays.
                return;
            }
        }

        public void ReadExtension(long srcIndex, TVal[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // A count of 0 passes whenever srcIndex is negative and writes nothing; srcIndex -2
            // with count 2 also passes.
            if (count < 0 || srcIndex >= 0 || srcIndex + count > 0)
                throw new ArgumentException();
            if (dstIndex < 0 || dstIndex + count > dstData.Length)
                throw new ArgumentException();
            for (int i = 0; i < count; i++)
                dstData[dstIndex + i] = extrValue;
        }
    }
}

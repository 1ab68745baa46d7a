/*
 * Right-extrapolates a float sequence with the mean of its last countOfSignificantItems values.
 * Both SetSequence overloads walk backwards from the end to rebuild the stored average.
 * ReadExtension copies that average into the requested slots for any non-negative source index.
 * The average is 0 before the first SetSequence call.
 */
using System;
using System.Linq;

namespace MelraVex.MathLib.Common
{
    public class RightExtrapolator_Average_Float : IRightExtrapolator<float>
    {
        public int CountOfSignificantItems
        {
            get { return countOfSignificantItems; }
        }

        private int countOfSignificantItems = 0;
        private float average = 0f;

        public RightExtrapolator_Average_Float(int countOfSignificantItems)
        {
            if (countOfSignificantItems < 0)
                throw new ArgumentException();
            this.countOfSignificantItems = countOfSignificantItems;
        }

        public void SetSequence(float[] data, int index, int count)
        {
            if (count == 0)
                return;
            if (data == null)
                throw new ArgumentNullException();
            // Zero was already handled above, so the count check here rejects only negative
            // counts.
            if (count <= 0 || index < 0 || index + count > data.Length)
                throw new ArgumentException();
            int used = Math.Min(countOfSignificantItems, count);
            average = 0f;
            if (used > 0)
            {
                // Sums backwards from the last item: for data 1,2,3,4,5 with 2 significant items,
                // the average is (5+4)/2 = 4.5.
                int position = index + count - 1;
                for (int i = 0; i < used; i++, position--)
                    average += data[position];
                average /= used;
            }
        }

        public void SetSequence(params ArraySegment<float>[] segments)
        {
            if (segments == null)
                throw new ArgumentNullException();
            if (segments.Length == 0)
                throw new ArgumentException();
            average = 0f;
            int used = 0;
            // Segments and their items are visited last to first, so only the trailing values
            // count even across segments; segments [1,2] and [3] with 2 significant items average
            // 3 and 2 to 2.5.
            for (int s = segments.Length - 1; s >= 0 && used < countOfSignificantItems; s--)
            {
                ArraySegment<float> segment = segments[s];
                float[] array = segment.Array;
                int offset = segment.Offset;
                for (int i = segment.Count - 1; i >= 0 && used < countOfSignificantItems; i--)
                {
                    average += array[offset + i];
                    used++;
                }
            }
            // If every segment is empty, or there are zero significant items, the average stays 0.
            if (used > 0)
                average /= used;
        }

        public void ReadExtension(long srcIndex, float[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // Only srcIndex must be non-negative; the range is not checked against any sequence
            // length.
            if (count <= 0 || srcIndex < 0)
                throw new ArgumentException();
            if (dstIndex < 0 || dstIndex + count > dstData.Length)
                throw new ArgumentException();
            for (int i = 0; i < count; i++)
                dstData[dstIndex + i] = average;
        }
    }
}

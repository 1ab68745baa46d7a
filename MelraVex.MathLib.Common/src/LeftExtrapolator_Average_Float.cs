/*
 * Left-extrapolates a float sequence with one constant, the mean of its first
 * countOfSignificantItems values. Either SetSequence overload recomputes the stored average.
 * ReadExtension copies that average into every requested slot, and it accepts only source ranges
 * that lie wholly before index 0. Until SetSequence is called, the average is 0.
 */
using System;
using System.Linq;

namespace MelraVex.MathLib.Common
{
    public class LeftExtrapolator_Average_Float : ILeftExtrapolator<float>
    {
        public int CountOfSignificantItems
        {
            get { return countOfSignificantItems; }
        }

        private int countOfSignificantItems = 0;
        private float average = 0f;

        public LeftExtrapolator_Average_Float(int countOfSignificantItems)
        {
            // Zero is allowed, and then SetSequence always leaves the average at 0.
            if (countOfSignificantItems < 0)
                throw new ArgumentException();
            this.countOfSignificantItems = countOfSignificantItems;
        }

        public void SetSequence(float[] data, int index, int count)
        {
            // An empty sequence returns before any validation, so the previous average is kept
            // even when data is null.
            if (count == 0)
                return;
            if (data == null)
                throw new ArgumentNullException();
            if (count < 0 || index < 0 || index + count > data.Length)
                throw new ArgumentException();
            // Example: with count 5, countOfSignificantItems 3 and data from index equal to
            // 2,4,6,8,10, the average is (2+4+6)/3 = 4.
            int used = Math.Min(countOfSignificantItems, count);
            average = 0f;
            if (used > 0)
            {
                for (int i = 0; i < used; i++)
                    average += data[index + i];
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
            // Both loops stop once countOfSignificantItems values have been summed, so leading
            // values spread across several segments are still counted in order.
            for (int s = 0; s < segments.Length && used < countOfSignificantItems; s++)
            {
                ArraySegment<float> segment = segments[s];
                float[] array = segment.Array;
                int offset = segment.Offset;
                int length = segment.Count;
                for (int i = 0; i < length && used < countOfSignificantItems; i++)
                {
                    average += array[offset + i];
                    used++;
                }
            }
            // If every segment is empty, or countOfSignificantItems is 0, the average stays 0 and
            // no division by zero happens.
            if (used > 0)
                average /= used;
        }

        public void ReadExtension(long srcIndex, float[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // The range [srcIndex, srcIndex+count) must lie wholly left of index 0. For example,
            // srcIndex -3 with count 3 passes, while count 4 throws because -3+4 > 0; count 0 also
            // throws.
            if (count <= 0 || srcIndex >= 0 || srcIndex + count > 0)
                throw new ArgumentException();
            if (dstIndex < 0 || dstIndex + count > dstData.Length)
                throw new ArgumentException();
            for (int i = 0; i < count; i++)
                dstData[dstIndex + i] = average;
        }
    }
}

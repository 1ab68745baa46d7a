/*
 * Builds the right-hand extension of a sequence of length M by point reflection about its last
 * sample x[M - 1]. SetSequence caches up to K - 1 reflected values. ReadExtension serves index M +
 * srcIndex from that cache and repeats the outermost value past it. The segment overload first
 * gathers the trailing K samples across several arrays. Until SetSequence stores samples, every
 * read returns 0.
 */
using System;

namespace MelraVex.MathLib.Common
{
    // An antisymmetric reflection output of the inner part is shifted by c = 2 * x[M - 1],
    // i.e.rasters y[M], y[M + 1], ..., y[M + N - 1] correspond to elements c - x[M - 2], c - x[M - 3], ...,
    // c - x[M - N - 1], where N = (K < M ? K : M) - 1.
    public class RightExtrapolator_AntisymmetricReflection_Float : IRightExtrapolator<float>
    {
        /// <summary>
        /// N, the number of cached reflected values; it is 0 when fewer than two samples are
        /// significant.
        /// </summary>
        private int reflectionLength;
        /// <summary>
        /// Holds c - x[M - 2], ..., c - x[M - N - 1], so index k serves y[M + k].
        /// </summary>
        private float[] reflection;
        private int countOfSignificantItems = 0;
        /// <summary>
        /// Returned for srcIndex &gt;= N: c - x[M - N - 1], or x[M - 1] when only one sample
        /// counts, or 0 when none does.
        /// </summary>
        private float rightValue = 0;

        public int CountOfSignificantItems
        {
            get { return countOfSignificantItems; }
        }

        public RightExtrapolator_AntisymmetricReflection_Float(int countOfSignificantItems)
        {
            if (countOfSignificantItems < 0)
                throw new ArgumentException();
            this.countOfSignificantItems = countOfSignificantItems;
        }

        public void SetSequence(float[] data, int index, int count)
        {
            if (count == 0)  // leaving rightValue unchanged
                return;
            if (data == null)
                throw new ArgumentNullException();
            int length = data.Length;
            if (count < 0 || index < 0 || index + count > length)
                throw new ArgumentException();
            // Only the last min(K, count) samples shape the extension.
            int minCount = Math.Min(countOfSignificantItems, count);
            if (minCount <= 1)
            {
                reflectionLength = 0;
                reflection = new float[0];
                rightValue = minCount == 1 ? data[index + count - 1] : 0;
            }
            else
            {
                reflectionLength = minCount - 1;
                reflection = new float[reflectionLength];
                // Copies x[M - minCount]..x[M - 2], the samples just before the last one, then
                // reverses them; e.g. K = 3 and data {1, 2, 4} give {2, 1}, and with c = 8 the
                // loop yields {6, 7}.
                Array.Copy(data, index + count - minCount, reflection, 0, reflectionLength);
                Array.Reverse(reflection);
                float cc = 2 * data[index + count - 1];
                for (int i = 0; i < reflectionLength; ++i)  // O(N)
                    reflection[i] = cc - reflection[i];
                // The farthest reflection, 7 in that example, becomes the fill value.
                rightValue = reflection[reflectionLength - 1];
            }
        }

        public void SetSequence(params ArraySegment<float>[] segments)
        {
            if (segments == null)
                throw new ArgumentNullException();
            if (segments.Length == 0)
                throw new ArgumentException();
            // Gathers the last K samples across the segments, then reflects them as one array.
            int k = countOfSignificantItems;
            float[] tail = new float[k];
            int used = 0;
            // Walks the segments from the last one backward and fills tail from its end, so the
            // samples keep their order.
            for (int s = segments.Length - 1; s >= 0 && used < k; s--)
            {
                int n = Math.Min(segments[s].Count, k - used);
                // Takes the last n items of segment s; e.g. K = 3 with segments {1, 2} and {4}
                // first puts 4 at tail[2], then 1 and 2 at tail[0..1].
                Array.Copy(segments[s].Array, segments[s].Offset + segments[s].Count - n, tail, k - used - n, n);
                used += n;
            }
            // Passes only the filled suffix; if nothing was gathered, count is 0 and the previous
            // state is kept.
            SetSequence(tail, k - used, used);
        }

        public void ReadExtension(long srcIndex, float[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // srcIndex is an offset past the end, so 0 stands for y[M].
            if (count <= 0 || srcIndex < 0)
                throw new ArgumentException();
            int length = dstData.Length;
            if (dstIndex < 0 || dstIndex + count > length)
                throw new ArgumentException();

            long j = srcIndex;
            for (int i = 0; i < count; ++i)
            {
                // In the example, srcIndex = 0 and count = 3 give j = 0, 1, 2 and write 6, 7, 7.
                dstData[dstIndex + i] = j >= reflectionLength ? rightValue : reflection[j];
                j++;
            }
        }
    }
}

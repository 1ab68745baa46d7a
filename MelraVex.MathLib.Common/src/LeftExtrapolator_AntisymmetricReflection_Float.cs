/*
 * Builds the left-hand extension of a sequence by point reflection about its first sample.
 * SetSequence precomputes up to K - 1 reflected values. ReadExtension then fills any run of
 * negative indices from that cache and repeats the outermost reflected value farther out. The
 * segment overload first gathers the leading K samples from several arrays into one buffer. Until
 * SetSequence stores samples, every read returns 0.
 */
using System;

namespace MelraVex.MathLib.Common
{
    // An antisymmetric reflection output of the inner part is shifted by c = 2 * x[0],
    // i.e.rasters y[-1], y[-2], ..., y[-N] correspond to elements c - x[1], c - x[2], ..., c - x[N],
    // where N = (K < M ? K : M) - 1.
    public class LeftExtrapolator_AntisymmetricReflection_Float : ILeftExtrapolator<float>
    {
        /// <summary>
        /// N, the number of cached reflected values; it is 0 when fewer than two samples are
        /// significant.
        /// </summary>
        private int reflectionLength;
        /// <summary>
        /// Holds c - x[N], ..., c - x[1] in that order, so index N - k serves y[-k].
        /// </summary>
        private float[] reflection;
        private int countOfSignificantItems = 0;
        /// <summary>
        /// Returned for every index left of -N: c - x[N], or x[0] when only one sample counts, or 0
        /// when none does.
        /// </summary>
        private float leftValue = 0;

        public int CountOfSignificantItems
        {
            get { return countOfSignificantItems; }
        }

        public LeftExtrapolator_AntisymmetricReflection_Float(int countOfSignificantItems)
        {
            // K = 0 is accepted and makes every extension value 0.
            if (countOfSignificantItems < 0)
                throw new ArgumentException();
            this.countOfSignificantItems = countOfSignificantItems;
        }

        public void SetSequence(float[] data, int index, int count)
        {
            if (count == 0)  // leaving leftValue unchanged
                return;
            if (data == null)
                throw new ArgumentNullException();
            int length = data.Length;
            if (count < 0 || index < 0 || index + count > length)
                throw new ArgumentException();
            // Only the first min(K, count) samples shape the extension.
            int minCount = Math.Min(countOfSignificantItems, count);
            if (minCount <= 1)
            {
                reflectionLength = 0;
                reflection = new float[0];
                leftValue = minCount == 1 ? data[index] : 0;
            }
            else
            {
                reflectionLength = minCount - 1;
                reflection = new float[reflectionLength];
                // Copies x[1]..x[N] and reverses them so the farthest sample comes first; e.g. K =
                // 3 and data {1, 2, 4} give {4, 2}, and with c = 2 the loop yields {-2, 0}.
                Array.Copy(data, index + 1, reflection, 0, reflectionLength);
                Array.Reverse(reflection);
                float cc = 2 * data[index];
                for (int i = 0; i < reflectionLength; ++i)  // O(N)
                    reflection[i] = cc - reflection[i];
                // In that example leftValue is -2, so y[-3], y[-4], ... repeat the outermost
                // reflection.
                leftValue = reflection[0];
            }
        }

        public void SetSequence(params ArraySegment<float>[] segments)
        {
            if (segments == null)
                throw new ArgumentNullException();
            if (segments.Length == 0)
                throw new ArgumentException();
            // Gathers the first K samples across the segments, then reflects them as one array.
            float[] head = new float[countOfSignificantItems];
            int used = 0;
            // Stops once K samples are gathered; later segments are not read.
            for (int s = 0; s < segments.Length && used < countOfSignificantItems; s++)
            {
                int n = Math.Min(segments[s].Count, countOfSignificantItems - used);
                Array.Copy(segments[s].Array, segments[s].Offset, head, used, n);
                used += n;
            }
            // If no sample was gathered, count is 0 and the previous state is kept.
            SetSequence(head, 0, used);
        }

        public void ReadExtension(long srcIndex, float[] dstData, int dstIndex, int count)
        {
            if (dstData == null)
                throw new ArgumentNullException();
            // The whole requested run must lie at negative indices, i.e. srcIndex + count - 1 <=
            // -1.
            if (count <= 0 || srcIndex >= 0 || srcIndex + count > 0)
                throw new ArgumentException();
            int length = dstData.Length;
            if (dstIndex < 0 || dstIndex + count > length)
                throw new ArgumentException();

            long j = srcIndex + reflectionLength;  // srcIndex <= i <= srcIndex + count - 1 <= -1
                                                   // j <= reflectionLength - 1 <= N - 1 = (K < M ? K : M) - 2
            for (int i = 0; i < count; ++i)
            {
                // In the example above, srcIndex = -3 and count = 3 give j = -1, 0, 1 and write
                // -2, -2, 0.
                dstData[dstIndex + i] = j < 0 ? leftValue : reflection[j];
                j++;
            }
        }
    }
}

/*
 * Decodes 32-bit integers from bytes in machine byte order and passes them through stateful
 * filters. Because both filter fields keep state, calls on one instance form a single stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cardio.Model
{
    public class ByteConverter
    {
        private readonly BiquadManager _bq;
        private readonly SampleFilter _sf;

        public ByteConverter()
        {
            _bq = new BiquadManager();
            _sf = new SampleFilter();
        }

        public double? Result(byte[] array, int startIndex)
        {
            // Needs four bytes starting at startIndex, e.g. length 8 allows indices 0 to 4;
            // otherwise it returns null.
            if (startIndex > array.Length - 4 || startIndex < 0 || array.Length < 4)
            {
                return null;
            }
            return _bq.GetFloats(BitConverter.ToInt32(array.Skip(startIndex).Take(4).ToArray(), 0));
        }

        public double[] ResultArray(ICollection<byte> array)
        {
            if (array.Count < 4)
            {
                return null;
            }

            // Trailing bytes are dropped: 10 bytes yield 2 values.
            var result = new double[array.Count / 4];

            for (int i = 0; i < result.Length; i++)
            {
                // This path uses _sf and not the biquad chain used by Result.
                result[i] = _sf.PutGet(BitConverter.ToInt32(array.Skip(i * 4).Take(4).ToArray(), 0));
            }
            return result;
        }
    }
}

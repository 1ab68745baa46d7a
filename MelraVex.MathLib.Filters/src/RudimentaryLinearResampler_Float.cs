/*
 * Resamples a float stream by linear interpolation: output k lies at source time shift +
 * k·dstStep, counted in source samples. Times are kept as integer numerators over one common
 * denominator so steps add up without rounding drift. srcTime and lastSrc carry across calls,
 * letting an output that falls between two blocks interpolate from the previous block's last
 * sample; DoMuteFilter moves both clocks on without writing output.
 */
using System.Numerics;
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib.Filters {
	public class RudimentaryLinearResampler_Float : IRudimentaryOnlineFilterWithResampling<float, float> {
		protected long dstStepNumerator;
		protected long shiftNumerator;
		protected long denominator;
		protected int srcTime;
		protected long dstTimeNumerator;
		protected float lastSrc = 0;

		public double DstStep => (double)dstStepNumerator / (double)denominator;
		public double Shift => (double)shiftNumerator / (double)denominator;

		public RudimentaryLinearResampler_Float(Rational dstStep, Rational shift) {
			if (shift < (Rational)0 || shift >= dstStep)
				throw new System.ArgumentException();
			// Least common denominator: dstStep 3/2 and shift 1/3 give 6, so the step numerator is
			// 9 and the shift numerator 2.
			BigInteger denominator = dstStep.Denominator * shift.Denominator / BigInteger.GreatestCommonDivisor(dstStep.Denominator, shift.Denominator);
			if (denominator > int.MaxValue)
				throw new System.ArgumentException();
			BigInteger numerator_shift = (shift * (Rational)denominator).Numerator;
			BigInteger numerator_dstStep = (dstStep * (Rational)denominator).Numerator;
			if (numerator_shift > int.MaxValue || numerator_dstStep > int.MaxValue)
				throw new System.ArgumentException();
			dstStepNumerator = (long)numerator_dstStep;
			shiftNumerator = (long)numerator_shift;
			this.denominator = (long)denominator;
			srcTime = 0;
			dstTimeNumerator = shiftNumerator;
		}// RudimentaryLinearResampler_Float

		public RudimentaryLinearResampler_Float(Rational dstStep) : this(dstStep, (Rational)0) { }

		public void Reset() {
			srcTime = 0;
			dstTimeNumerator = shiftNumerator;
		}

		public void DoMuteFilter(float[] srcData, int srcIndex, int count) {
			if (srcData == null)
				throw new System.ArgumentNullException();
			if (srcIndex < 0 || count < 0 || srcIndex + count > srcData.Length)
				throw new System.ArgumentException();
			long endTime = denominator * ((long)srcTime + count - 1);
			while (dstTimeNumerator <= endTime)
				dstTimeNumerator += dstStepNumerator;
			srcTime += count;
			if (count > 0)
				lastSrc = srcData[srcIndex + count - 1];
		}

		public int DoFilter(float[] srcData, float[] dstData, int srcIndex, int dstIndex, int count) {
			if (srcData == null || dstData == null)
				throw new System.ArgumentNullException();
			if (srcIndex < 0 || dstIndex < 0 || count < 0 || srcIndex + count > srcData.Length)
				throw new System.ArgumentException();
			int dstI = dstIndex;
			int lastSourceTimeIndex = srcTime + count - 1;
			long endTime = denominator * lastSourceTimeIndex;
			// Emits every output at or before the last source sample of the block; with that
			// example and a first block of 4 samples, endTime is 18, outputs at 2, 11 and 18 are
			// written, and 27 waits for the next block.
			while (dstTimeNumerator <= endTime) {
				long srcTimeIndex = dstTimeNumerator / denominator;
				double t = (double)(dstTimeNumerator - srcTimeIndex * denominator) / denominator;
				// An output before srcTime lies between the previous block and this one, so it
				// starts from lastSrc and ends at srcData[srcIndex].
				float a = srcTimeIndex < srcTime ? lastSrc : srcData[srcTimeIndex - srcTime + srcIndex];
				float b = srcTimeIndex >= lastSourceTimeIndex ? a : srcData[srcTimeIndex - srcTime + srcIndex + 1];
				dstData[dstI] = (float)(a + t * (b - a));
				dstTimeNumerator += dstStepNumerator;
				++dstI;
			}
			srcTime += count;
			if (count > 0)
				lastSrc = srcData[srcIndex + count - 1];
			return dstI - dstIndex;
		}

		/// <summary>
		/// Estimate of outputs for a block: 4 samples at step 1.5 give (int)(4 / 1.5 + 1) = 3.
		/// </summary>
		public int GetSufficientDstLength(int srcLength) => (int)(srcLength / DstStep + 1);
	}
}

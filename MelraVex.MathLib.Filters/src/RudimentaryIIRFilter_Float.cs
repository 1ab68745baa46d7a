/*
 * Runs a direct-form IIR recurrence over float arrays, one sample at a time, with sums kept in
 * double. Init checks and normalises the coefficients, sizes power-of-two circular histories and
 * calls Reset. Reset clears the histories and raises a flag. The next processing call then seeds
 * the histories from its first input sample. The three processing methods share one recurrence and
 * one buffer position, so consecutive blocks are filtered as a single continuous stream.
 */
using System.Linq;

namespace MelraVex.MathLib.Filters {
	/// <summary>
	/// Direct-form IIR filter with circular x and y histories sized to the longer coefficient set.
	/// </summary>
	public class RudimentaryIIRFilter_Float : IRudimentaryOnlineFilter<float>, IRudimentaryOnlineFilter<float, float> {
		protected double[] coeffsB;
		protected int lengthB;
		protected double[] coeffsA;
		protected int lengthA;
		protected double[] xBuffer;
		protected double[] yBuffer;
		protected int bufferLength;
		protected int bufferMask;
		protected int bufferPos;
		protected bool resetFlag;

		protected void Init(double[] coeffsB, double[] coeffsA) {
			if (coeffsB == null || coeffsA == null)
				throw new System.ArgumentNullException();
			lengthB = coeffsB.Length;
			lengthA = coeffsA.Length;
			// a[0] is the divisor for normalisation, so zero is rejected.
			if (lengthB == 0 || lengthA == 0 || coeffsA[0] == 0)
				throw new System.ArgumentException();
			// Normalisation works on these clones, so the caller's arrays stay unchanged.
			double[] cb = (double[])coeffsB.Clone();
			double[] ca = (double[])coeffsA.Clone();

			double b = coeffsA[0];
			// Normalises so a[0] = 1: a = {2, 1}, b = {4} become {1, 0.5} and {2}.
			if (b != 1) {
				ca[0] = 1;
				for (int i = 1; i < lengthA; ++i)
					ca[i] /= b;
				for (int i = 0; i < lengthB; ++i)
					cb[i] /= b;
			}
			this.coeffsB = cb;
			this.coeffsA = ca;

			// The histories span the longer set, rounded up to a power of two, so offsets up to
			// l-1 never reach the slot being written: lengths 3 and 5 give 8, mask 7.
			int l = System.Math.Max(lengthB, lengthA);
			bufferLength = 1;
			while (bufferLength < l)
				bufferLength <<= 1;
			bufferMask = bufferLength - 1;

			Reset();
		}// Init

		protected void Init(double[][] coeffs) {
			if (coeffs == null)
				throw new System.ArgumentNullException();
			if (coeffs.Length != 2)
				throw new System.ArgumentException();
			// Any failure of the two-array overload, including a null array or a zero a[0], is
			// rethrown as a plain ArgumentException with no inner exception.
			try { Init(coeffs[0], coeffs[1]); }
			catch (System.Exception) { throw new System.ArgumentException(); }
		}// Init

		/// <summary>
		/// Fills the slots just before position 0, where Reset leaves bufferPos, so the first
		/// output sees a constant past equal to the first sample.
		/// </summary>
		protected void InitBuffers(double xValue) {
			for (int l = 1; l < lengthB; ++l)
				xBuffer[-l & bufferMask] = xValue;
			// The DC gain sum(b)/sum(a) seeds y so the filter starts at steady state for constant
			// input; when sum(a) is zero there is no finite gain, so y is seeded with zero.
			double sumA = coeffsA.Sum();
			// With b = {2}, a = {1, 0.5} and a first sample of 3, scale is 2/1.5 and y is seeded
			// with 4; the recurrence then gives 2*3 - 0.5*4 = 4 again.
			double scale = sumA != 0 ? coeffsB.Sum() / sumA : 0;
			double yValue = xValue * scale;
			for (int l = 1; l < lengthA; ++l)
				yBuffer[-l & bufferMask] = yValue;
		}// InitBuffers

		#region Constructors

		public RudimentaryIIRFilter_Float(double[] coeffsB, double[] coeffsA) {
			Init(coeffsB, coeffsA);
		}//RudimentaryIIRFilter_Float

		public RudimentaryIIRFilter_Float(double[][] coeffs) {
			Init(coeffs);
		}//RudimentaryIIRFilter_Float

		#endregion

		#region IOnlineFilter<float,float> Members

		/// <summary>
		/// The new histories start zeroed, and seeding waits until the first processed block
		/// supplies a sample.
		/// </summary>
		public void Reset() {
			resetFlag = true;
			bufferPos = 0;
			xBuffer = new double[bufferLength];
			yBuffer = new double[bufferLength];
		}

		/// <summary>
		/// Advances both histories exactly as DoFilter does, but writes no output.
		/// </summary>
		public void DoMuteFilter(float[] srcData, int srcIndex, int count) {
			if (resetFlag) {
				InitBuffers(srcData[srcIndex]);
				resetFlag = false;
			}

			int srcI = srcIndex;
			for (int i = 0; i < count; ++i) {
				xBuffer[bufferPos] = srcData[srcI];
				double x = 0;
				// Computes y[n] = sum of b[k]x[n-k] minus the sum for k >= 1 of a[k]y[n-k];
				// negative offsets wrap through the mask: bufferPos 1, k 3 gives 6 with mask 7.
				for (int k = 0; k < lengthB; ++k)
					x += coeffsB[k] * xBuffer[(bufferPos - k) & bufferMask];
				for (int k = 1; k < lengthA; ++k)
					x -= coeffsA[k] * yBuffer[(bufferPos - k) & bufferMask];
				// y is stored unrounded in double, so the feedback never sees the float cast of
				// the output.
				yBuffer[bufferPos] = x;
				++srcI;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		public void DoFilter(float[] srcData, float[] dstData, int srcIndex, int dstIndex, int count) {
			if (resetFlag) {
				InitBuffers(srcData[srcIndex]);
				resetFlag = false;
			}

			int srcI = srcIndex;
			int dstI = dstIndex;
			for (int n = 0; n < count; ++n) {
				xBuffer[bufferPos] = srcData[srcI];
				double x = 0;
				for (int k = 0; k < lengthB; ++k)
					x += coeffsB[k] * xBuffer[(bufferPos - k) & bufferMask];
				for (int k = 1; k < lengthA; ++k)
					x -= coeffsA[k] * yBuffer[(bufferPos - k) & bufferMask];
				yBuffer[bufferPos] = x;
				dstData[dstI] = (float)x;
				++srcI;
				++dstI;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		public void DoFilterInPlace(float[] data, int index, int count) {
			if (resetFlag) {
				InitBuffers(data[index]);
				resetFlag = false;
			}

			int i = index;
			for (int n = 0; n < count; ++n) {
				// The sample is copied into xBuffer before its array slot is overwritten, so
				// in-place filtering matches DoFilter.
				xBuffer[bufferPos] = data[i];
				double x = 0;
				for (int k = 0; k < lengthB; ++k)
					x += coeffsB[k] * xBuffer[(bufferPos - k) & bufferMask];
				for (int k = 1; k < lengthA; ++k)
					x -= coeffsA[k] * yBuffer[(bufferPos - k) & bufferMask];
				yBuffer[bufferPos] = x;
				data[i] = (float)x;
				++i;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		#endregion

	}
}

/*
 * Direct-form FIR filter for float samples with double coefficients and accumulation, y[n] = sum
 * of b[k]·x[n-k]. Past inputs sit in a circular buffer whose power-of-two size lets indices wrap
 * with a mask. After Reset, the first sample handled fills the history, so output starts as if the
 * input had always held that value; DoMuteFilter only pushes samples into history.
 */
namespace MelraVex.MathLib.Filters {
	public class RudimentaryFIRFilter_Float : IRudimentaryOnlineFilter<float>, IRudimentaryOnlineFilter<float, float> {
		protected double[] coeffsB;
		protected int lengthB;
		protected double[] xBuffer;
		protected int bufferLength;
		protected int bufferMask;
		protected int bufferPos;
		protected bool resetFlag;

		protected void Init(double[] coeffs) {
			if (coeffs == null)
				throw new System.ArgumentNullException();
			lengthB = coeffs.Length;
			if (lengthB == 0)
				throw new System.ArgumentException();
			coeffsB = (double[])coeffs.Clone();

			// Smallest power of two not below the coefficient count: 5 coefficients give size 8
			// and mask 7.
			bufferLength = 1;
			while (bufferLength < lengthB)
				bufferLength <<= 1;
			bufferMask = bufferLength - 1;

			Reset();
		}// Init

		protected void InitBuffer(double xValue) {
			// Fills the lengthB - 1 slots before position 0, slots 7, 6, 5 and 4 in that example;
			// this holds because Reset sets bufferPos to 0 together with the flag.
			for (int l = 1; l < lengthB; ++l)
				xBuffer[-l & bufferMask] = xValue;
		}// InitBuffer

		#region Constructors

		public RudimentaryFIRFilter_Float(double[] coeffs) {
			Init(coeffs);
		}//RudimentaryFIRFilter_Float

		#endregion

		#region IOnlineFilter<float,float> Members

		public void Reset() {
			resetFlag = true;
			bufferPos = 0;
			xBuffer = new double[bufferLength];
		}

		public void DoMuteFilter(float[] srcData, int srcIndex, int count) {
			if (resetFlag) {
				// Reads srcData[srcIndex] even when count is 0, so that index must be valid on the
				// first call after Reset.
				InitBuffer(srcData[srcIndex]);
				resetFlag = false;
			}

			int srcI = srcIndex;
			for (int i = 0; i < count; ++i) {
				xBuffer[bufferPos] = srcData[srcI];
				++srcI;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		public void DoFilter(float[] srcData, float[] dstData, int srcIndex, int dstIndex, int count) {
			if (resetFlag) {
				InitBuffer(srcData[srcIndex]);
				resetFlag = false;
			}

			int srcI = srcIndex;
			int dstI = dstIndex;
			for (int n = 0; n < count; ++n) {
				xBuffer[bufferPos] = srcData[srcI];
				double x = 0;
				for (int k = 0; k < lengthB; ++k)
					x += coeffsB[k] * xBuffer[(bufferPos - k) & bufferMask];
				dstData[dstI] = (float)x;
				++srcI;
				++dstI;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		public void DoFilterInPlace(float[] data, int index, int count) {
			if (resetFlag) {
				InitBuffer(data[index]);
				resetFlag = false;
			}

			int i = index;
			for (int n = 0; n < count; ++n) {
				xBuffer[bufferPos] = data[i];
				double x = 0;
				for (int k = 0; k < lengthB; ++k)
					x += coeffsB[k] * xBuffer[(bufferPos - k) & bufferMask];
				data[i] = (float)x;
				++i;
				++bufferPos;
				bufferPos &= bufferMask;
			}
		}

		#endregion

	}
}

/*
 * Designs Butterworth coefficients of the given type and order from the cutoff and sampling rate,
 * and wraps them for double-pass filtering with averaging edge extrapolators.
 */
namespace MelraVex.MathLib.Filters {
	public class DoublePassButterworthIIRFilter_Float : DoublePassIIRFilter_Float {
		public DoublePassButterworthIIRFilter_Float(float cutoffFrequency, float samplingRate, int order, FilterType filterType) {
			double[][] coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(filterType, order, 1, samplingRate, cutoffFrequency);
			Init(new RudimentaryIIRFilter_Float(coeffs), 0, new Common.LeftExtrapolator_Average_Float(1), new Common.RightExtrapolator_Average_Float(1));
		}
	}
}

/*
 * Chains nine biquad sections in a fixed order, and each value passes through all of them in turn.
 * The output of one section is the input of the next. Every section keeps state, so one instance
 * should see one signal's samples in sequence.
 */
namespace Cardio.Model
{
    public class BiquadManager
    {
        private readonly BiquadFilter[] _bq;

        public BiquadManager()
        {
            // The cutoffs are written as frequency times 0.001, that is, frequency divided by
            // 1000. Doubling the 50 and 100 notches deepens each notch, and the four identical
            // lowpass sections give a steeper roll-off.
            _bq = new BiquadFilter[9];

            int currentPosition = 0;
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Highpass, 0.00005);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Notch, 50 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Notch, 50 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Notch, 100 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Notch, 100 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Lowpass, 90 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Lowpass, 90 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Lowpass, 90 * 0.001);
            _bq[currentPosition++] = new BiquadFilter(BiquadFilterType.Lowpass, 90 * 0.001);
        }

        /// <summary>
        /// Widens the int and does the same work as the double overload, sharing the same filter
        /// state.
        /// </summary>
        public double GetFloats(int value)
        {
            double input = value;
            foreach (BiquadFilter bqFilter in _bq)
            {
                input = bqFilter.Process(input);
            }
            return input;
        }

        public double GetFloats(double value)
        {
            double input = value;
            foreach (BiquadFilter bqFilter in _bq)
            {
                input = bqFilter.Process(input);
            }
            return input;
        }
    }
}

/*
 * Implements one second-order IIR (biquad) filter section whose coefficients come from a
 * bilinear-transform design with a fixed Q. Init turns a filter type and a normalized cutoff into
 * five coefficients, reading PeakGain for the peak and shelf types. Process then filters one
 * sample per call, carrying two state values between calls. Samples of one signal must go through
 * one instance in order. Changing PeakGain has no effect until Init runs again.
 */
using System;

namespace Cardio.Model
{
    /// <summary>
    /// Selects which coefficient formula Init applies.
    /// </summary>
    public enum BiquadFilterType
    {
        Lowpass, Highpass, 
        Bandpass, Notch, 
        Peak, 
        Lowshelf, Highshelf
    }

    public class BiquadFilter
    {
        /// <summary>
        /// _a0.._a2 are the feed-forward (input) coefficients, _b1 and _b2 the feedback (output)
        /// coefficients, and _z1 and _z2 the running state; the state is zeroed only by the
        /// constructor and is not cleared by Init.
        /// </summary>
        private double _a0, _a1, _a2, _b1, _b2, _z1, _z2;
        /// <summary>
        /// Gain in decibels, used only by the Peak, Lowshelf and Highshelf types; its sign chooses
        /// the boost or cut formula.
        /// </summary>
        public double PeakGain;

        public BiquadFilter()
        {
            // Unity pass-through coefficients: Process returns its input unchanged until Init
            // runs.
            _a0 = 1.0; _a1 = _a2 = _b1 = _b2 = 0.0;
            _z1 = _z2 = 0.0;
            PeakGain = 0.0;
        }

        /// <summary>
        /// Runs after this(), so PeakGain is still 0 here and peak or shelf types built this way
        /// get a linear gain of 1.
        /// </summary>
        public BiquadFilter(BiquadFilterType biquadFilterType, double normalizedFc) : this()
        {
            Init(biquadFilterType, normalizedFc);
        }

        /// <summary>
        /// normalizedFc is the cutoff divided by the sample rate; tan(pi*fc) grows without bound at
        /// 0.5, so values must stay between 0 and 0.5.
        /// </summary>
        public void Init(BiquadFilterType biquadFilterType, double normalizedFc)
        {
            // 0.707 is about 1/sqrt(2), the Butterworth Q that gives a maximally flat passband.
            const double q = 0.707;
            // s is the pre-warped cutoff, and gainexp turns |PeakGain| dB into linear amplitude,
            // e.g. 6 dB gives about 1.995.
            double s = Math.Tan(Math.PI * normalizedFc),
                    gainexp = Math.Pow(10.0, Math.Abs(PeakGain) / 20.0), c, sq;

            // No default branch: an unlisted enum value leaves the previous coefficients in place.
            switch (biquadFilterType)
            {
                case BiquadFilterType.Lowpass:
                    // Example fc=0.25: s=1, c=1/3.414≈0.2929, a0=a2≈0.2929, a1≈0.5858, b1=0,
                    // b2≈0.1716; the numerator sum 1.1716 equals 1+b1+b2, so the DC gain is 1.
                    c = 1.0 / (1.0 + s / q + s * s);
                    _a0 = s * s * c;
                    _a1 = 2.0 * _a0;
                    _a2 = _a0;
                    _b1 = 2.0 * (s * s - 1.0) * c;
                    _b2 = (1.0 - s / q + s * s) * c;
                    break;

                case BiquadFilterType.Highpass:
                    c = 1.0 / (1.0 + s / q + s * s);
                    _a0 = 1.0 * c;
                    _a1 = -2.0 * _a0;
                    _a2 = _a0;
                    _b1 = 2.0 * (s * s - 1.0) * c;
                    _b2 = (1.0 - s / q + s * s) * c;
                    break;

                case BiquadFilterType.Bandpass:
                    c = 1.0 / (1.0 + s / q + s * s);
                    _a0 = s / q * c;
                    _a1 = 0.0;
                    _a2 = -_a0;
                    _b1 = 2.0 * (s * s - 1.0) * c;
                    _b2 = (1.0 - s / q + s * s) * c;
                    break;

                case BiquadFilterType.Notch:
                    c = 1.0 / (1.0 + s / q + s * s);
                    _a0 = (1.0 + s * s) * c;
                    _a1 = 2.0 * (s * s - 1.0) * c;
                    _a2 = _a0;
                    _b1 = _a1;
                    _b2 = (1.0 - s / q + s * s) * c;
                    break;

                    case BiquadFilterType.Peak:
                        // With PeakGain 0, gainexp is 1, so the numerator equals the denominator
                        // and the section passes the signal unchanged.
                        if (PeakGain >= 0.0) // boost
                        {
                            c = 1.0 / (1.0 + 1.0 / q * s + s * s);
                            _a0 = (1.0 + gainexp / q * s + s * s) * c;
                            _a1 = 2.0 * (s * s - 1.0) * c;
                            _a2 = (1.0 - gainexp / q * s + s * s) * c;
                            _b1 = _a1;
                            _b2 = (1.0 - 1.0 / q * s + s * s) * c;
                        }
                        else // cut
                        {
                            // The cut branch swaps the numerator and denominator of the boost
                            // formula, so a cut of -g dB is the exact inverse of a +g dB boost.
                            c = 1.0 / (1.0 + gainexp / q * s + s * s);
                            _a0 = (1.0 + 1.0 / q * s + s * s) * c;
                            _a1 = 2.0 * (s * s - 1.0) * c;
                            _a2 = (1.0 - 1.0 / q * s + s * s) * c;
                            _b1 = _a1;
                            _b2 = (1.0 - gainexp / q * s + s * s) * c;
                        }
                        break;

                case BiquadFilterType.Lowshelf:
                    if (PeakGain >= 0.0)  // boost
                    {
                        // The shelves use sqrt(2) in place of 1/q, which is about the same value.
                        c = 1.0 / (1.0 + Math.Sqrt(2.0) * s + s * s);
                        _a0 = (1.0 + Math.Sqrt(2.0 * gainexp) * s + gainexp * s * s) * c;
                        _a1 = 2.0 * (gainexp * s * s - 1.0) * c;
                        _a2 = (1.0 - Math.Sqrt(2.0 * gainexp) * s + gainexp * s * s) * c;
                        _b1 = 2.0 * (s * s - 1.0) * c;
                        _b2 = (1.0 - Math.Sqrt(2.0) * s + s * s) * c;
                    }
                    else  // cut
                    {
                        c = 1.0 / (1.0 + Math.Sqrt(2.0 * gainexp) * s + gainexp * s * s);
                        _a0 = (1.0 + Math.Sqrt(2.0) * s + s * s) * c;
                        _a1 = 2.0 * (s * s - 1.0) * c;
                        _a2 = (1.0 - Math.Sqrt(2.0) * s + s * s) * c;
                        _b1 = 2.0 * (gainexp * s * s - 1.0) * c;
                        _b2 = (1.0 - Math.Sqrt(2.0 * gainexp) * s + gainexp * s * s) * c;
                    }
                    break;

                case BiquadFilterType.Highshelf:
                    if (PeakGain >= 0.0)  //boost
                    {
                        c = 1.0 / (1.0 + Math.Sqrt(2.0) * s + s * s);
                        _a0 = (gainexp + Math.Sqrt(2.0 * gainexp) * s + s * s) * c;
                        _a1 = 2.0 * (s * s - gainexp) * c;
                        _a2 = (gainexp - Math.Sqrt(2.0 * gainexp) * s + s * s) * c;
                        _b1 = 2.0 * (s * s - 1.0) * c;
                        _b2 = (1.0 - Math.Sqrt(2.0) * s + s * s) * c;
                    }
                    else  // cut
                    {
                        c = 1.0 / (gainexp + Math.Sqrt(2.0 * gainexp) * s + s * s);
                        _a0 = (1.0 + Math.Sqrt(2.0) * s + s * s) * c;
                        _a1 = 2.0 * (s * s - 1.0) * c;
                        _a2 = (1.0 - Math.Sqrt(2.0) * s + s * s) * c;
                        _b1 = 2.0 * (s * s - gainexp) * c;
                        _b2 = (gainexp - Math.Sqrt(2.0 * gainexp) * s + s * s) * c;
                    }
                    break;
            }
        }

        /// <summary>
        /// Transposed direct form II: y = a0*x + z1, and the states hold the delayed terms, so y[n]
        /// = a0x[n] + a1x[n-1] + a2x[n-2] - b1y[n-1] - b2y[n-2].
        /// </summary>
        public double Process(double input)
        {
            double result = input * _a0 + _z1;
            _z1 = input * _a1 + _z2 - _b1 * result;
            _z2 = input * _a2 - _b2 * result;
            return result;
        }
    }
}

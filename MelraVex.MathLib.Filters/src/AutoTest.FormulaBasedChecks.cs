/*
 * Self-checks for the filter and sequence-predictor classes. Each one compares a class's output
 * with values computed here from closed formulas: direct convolution, a double-precision
 * difference equation over the class's own taps, DC gain from tap sums, bilinear first-order
 * coefficients and prewarped band centres. Each public test method appends a "test called" line
 * and an overload count to the result list passed by ref, then runs its cases in separate try
 * blocks. A failing case adds one line naming the overload and test number, and the remaining
 * cases still run. The private Formula helpers build inputs and expected sequences, and they throw
 * on a mismatch or a missing exception. Each test returns the overload count it announces.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        // The checks below compare with values derived from formulas (difference equations,
        // bilinear first-order sections, filter gains), not with recorded outputs. The tolerance
        // is absolute, on unit-amplitude data.
        private const double formulaError = 1E-5;

        /// <summary>
        /// Test signal 0.3 + 0.6 sin(0.9 n + shift), within unit amplitude.
        /// </summary>
        private static float[] FormulaSignal(int length, double shift)
        {
            // The values run from -0.3 to 0.9, so the signal has a nonzero mean. Its first sample
            // is 0.3 + 0.6 sin(shift): the shifts 0, 0.4 and 2 used below give about 0.3, 0.53 and
            // 0.85.
            float[] x = new float[length];
            for (int n = 0; n < length; n++)
                x[n] = (float)(0.3 + 0.6 * Math.Sin(0.9 * n + shift));
            return x;
        }

        /// <summary>
        /// Sine of the given frequency (or a constant, for frequency 0) sampled at fs.
        /// </summary>
        private static float[] FormulaSine(int length, double freq, double fs, double amplitude)
        {
            // With freq 0 every sample equals amplitude, which is how the SimpleFilters tests
            // build a constant input. Otherwise sample n is amplitude sin(2 pi freq n / fs), so
            // freq 100 at fs 1000 repeats every 10 samples.
            float[] x = new float[length];
            for (int n = 0; n < length; n++)
                x[n] = (float)(freq == 0 ? amplitude : amplitude * Math.Sin(2 * Math.PI * freq * n / fs));
            return x;
        }

        /// <summary>
        /// Difference equation of taps {B0..BN, A0..AN} in double, with x[n] = x0 and y[n] = y0 for n &lt; 0.
        /// </summary>
        private static double[] FormulaIIR(double[] taps, float[] x, double x0, double y0)
        {
            // The taps hold equal-length B and A halves, so 8 taps give order 3, with A0 at index
            // order + 1 = 4.
            int order = taps.Length / 2 - 1;
            double[] y = new double[x.Length];
            for (int n = 0; n < x.Length; n++)
            {
                double acc = 0;
                // This is the feed-forward sum. Inputs before index 0 read as x0, so x0 = 0 gives
                // plain convolution from rest.
                for (int k = 0; k <= order; k++)
                    acc += taps[k] * (n - k < 0 ? x0 : x[n - k]);
                // The feedback sum starts at k = 1 because A0 is applied by the division below.
                // Outputs before index 0 read as y0.
                for (int k = 1; k <= order; k++)
                    acc -= taps[order + 1 + k] * (n - k < 0 ? y0 : y[n - k]);
                // Dividing by A0 normalises taps whose A0 is not 1. Earlier y values are already
                // normalised, so the recursion stays consistent.
                y[n] = acc / taps[order + 1];
            }
            return y;
        }

        /// <summary>
        /// Steady-state gain H(0) = sum(B) / sum(A).
        /// </summary>
        private static double FormulaGain0(double[] taps)
        {
            // The first half of the taps is summed as B and the second as A. For example,
            // first-order low-pass taps {b, b, 1, a1} with b = K/(1+K) and a1 = (K-1)/(K+1) give
            // 2K/(1+K) over 2K/(1+K), a gain of 1. The high-pass B half {b, -b} sums to 0, so its
            // gain is 0. Leading or trailing zero taps leave both sums unchanged.
            int half = taps.Length / 2;
            double b = 0, a = 0;
            for (int k = 0; k < half; k++)
            {
                b += taps[k];
                a += taps[half + k];
            }
            // A zero A sum gives infinity or NaN in double, not an exception.
            return b / a;
        }

        /// <summary>
        /// Stops at the first index in [from, to) whose absolute difference exceeds error; an error
        /// of 0 demands exact equality. The float actual value is widened to double before
        /// subtracting.
        /// </summary>
        private static void FormulaCompare(float[] actual, double[] expected, int from, int to, double error)
        {
            for (int i = from; i < to; i++)
                if (Math.Abs(actual[i] - expected[i]) > error)
                    throw new Exception("Error in calculations!");
        }

        /// <summary>
        /// This variant compares two float arrays, used where the reference is another filter run
        /// or the raw input. The difference is taken in float and then compared with the double
        /// tolerance.
        /// </summary>
        private static void FormulaCompare(float[] actual, float[] expected, int from, int to, double error)
        {
            for (int i = from; i < to; i++)
                if (Math.Abs(actual[i] - expected[i]) > error)
                    throw new Exception("Error in calculations!");
        }

        /// <summary>
        /// Peak absolute value over [from, to). Starting from 0 means an empty range returns 0. The
        /// tests use it to bound what a filter leaves of a signal it should remove.
        /// </summary>
        private static double FormulaMaxAbs(float[] x, int from, int to)
        {
            double max = 0;
            for (int i = from; i < to; i++)
                max = Math.Max(max, Math.Abs(x[i]));
            return max;
        }

        private static void FormulaThrows(Action action)
        {
            bool thrown = false;
            // Any exception type counts as the expected failure.
            try { action(); }
            catch (Exception) { thrown = true; }
            // This throw sits outside the try, so it is not swallowed here and reaches the calling
            // test's catch.
            if (!thrown)
                throw new Exception("No exception!");
        }

        /// <summary>
        /// Digital centre of a band edge pair after the bilinear prewarping:
        /// tan(pi f0 / fs) = sqrt(tan(pi l / fs) * tan(pi h / fs)).
        /// </summary>
        private static double FormulaCentre(double l, double h, double fs)
        {
            // Example: l = 10, h = 40 and fs = 1000 give tan values of about 0.0314 and 0.1263.
            // The root of their product is about 0.0630, which maps back to about 20.03 Hz,
            // slightly above the plain geometric mean of 20. For 40 and 60 the centre is about 49
            // Hz.
            return fs / Math.PI * Math.Atan(Math.Sqrt(Math.Tan(Math.PI * l / fs) * Math.Tan(Math.PI * h / fs)));
        }

        /// <summary>
        /// FIRFilter(h, Simple) with SequencePredictorZero equals y[n] = sum h[k] x[n-k] with zero
        /// history, whatever the block split and the overload.
        /// </summary>
        public static int testDoFilter__FIRFilter(ref List<string> autoTestResult)
        {
            // The second line announces how many overloads the test covers, which matches its
            // return value.
            autoTestResult.Add("DoFilter__FIRFilter test called");
            autoTestResult.Add("DoFilter__FIRFilter 3 overloads");

            // The expected output is built by direct convolution. The k <= n bound stops at the
            // start of the signal, which is the zero history that SequencePredictorZero should
            // give. For example, expected[1] = 0.5 x[1] + 0.3 x[0].
            double[] h = { 0.5, 0.3, -0.2, 0.1 };
            float[] x = FormulaSignal(20, 0);
            double[] expected = new double[x.Length];
            for (int n = 0; n < x.Length; n++)
                for (int k = 0; k < h.Length && k <= n; k++)
                    expected[n] += h[k] * x[n - k];

            // test #1, #2: blocks of 6 and of 5
            int[] blocks = { 6, 5 };
            // Blocks of 6 split the 20 samples as 6, 6, 6, 2, and blocks of 5 as four equal
            // blocks; Math.Min trims the last block. Both splits match only if the filter carries
            // its delay line across calls.
            for (int t = 0; t < blocks.Length; t++)
            {
                try
                {
                    // A new filter per split keeps the state left by one run out of the next.
                    FIRFilter fir = new FIRFilter(h, FIRKind.Simple);
                    fir.Predictor = new SequencePredictorZero();
                    float[] y = new float[x.Length];
                    for (int i = 0; i < x.Length; i += blocks[t])
                        fir.DoFilter(x, y, i, i, Math.Min(blocks[t], x.Length - i));
                    FormulaCompare(y, expected, 0, x.Length, formulaError);
                }
                catch (Exception e)
                {
                    // The message uses t + 1, so a failure with blocks of 5 is reported as test
                    // #2.
                    autoTestResult.Add(string.Format("DoFilter__FIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", t + 1, e.Message));
                }
            }

            try
            {
                FIRFilter fir = new FIRFilter(h, FIRKind.Simple);
                fir.Predictor = new SequencePredictorZero();
                float[] y = new float[x.Length];
                // This overload writes from index 0 of the destination. Each block of up to 6
                // outputs therefore lands in a scratch array and is copied to its place in y.
                float[] block = new float[6];
                for (int i = 0; i < x.Length; i += 6)
                {
                    // The returned count decides how many outputs are copied; a short count leaves
                    // zeros in y for the comparison to catch.
                    int c = fir.DoFilter(x, block, i, Math.Min(6, x.Length - i));
                    Array.Copy(block, 0, y, i, c);
                }
                FormulaCompare(y, expected, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__FIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                FIRFilter fir = new FIRFilter(h, FIRKind.Simple);
                fir.Predictor = new SequencePredictorZero();
                float[] y = new float[x.Length];
                // The two-array overload filters the whole signal in one call.
                fir.DoFilter(x, y);
                FormulaCompare(y, expected, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__FIRFilter(float[] sourceData, float[] destinationData) in test #1 ({0})", e.Message));
            }

            // Counts overloads, not cases: the loop above runs two cases for one overload.
            return 3;
        }

        /// <summary>
        /// IIRFilterButterworth starts in the steady state of x[0] (history x = x[0], y = H(0)x[0])
        /// and then follows the difference equation of GetTaps(), whatever the block split.
        /// </summary>
        public static int testDoFilter__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilter__IIRFilterButterworth test called");
            autoTestResult.Add("DoFilter__IIRFilterButterworth 3 overloads");

            // Shift 0.4 gives a first sample of about 0.53, so priming on x[0] differs visibly
            // from starting at zero.
            float[] x = FormulaSignal(20, 0.4);
            IIRFilterButterworth reference = new IIRFilterButterworth(1.5f, 10f, 3, FilterType.LF);
            // This filter is used only for its taps; its own filtering state is never touched.
            double[] taps = reference.GetTaps();
            // The history x = x[0], y = H(0) x[0] is the steady state a constant input x[0] would
            // reach. The filter is expected to start from that state.
            double[] expected = FormulaIIR(taps, x, x[0], FormulaGain0(taps) * x[0]);

            try
            {
                IIRFilterButterworth filter = new IIRFilterButterworth(1.5f, 10f, 3, FilterType.LF);
                float[] y = new float[x.Length];
                // The five-argument overload must also report that it processed all 20 samples.
                if (filter.DoFilter(x, y, 0, 0, x.Length) != x.Length)
                    throw new Exception("Wrong count!");
                FormulaCompare(y, expected, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                IIRFilterButterworth filter = new IIRFilterButterworth(1.5f, 10f, 3, FilterType.LF);
                float[] y = new float[x.Length];
                float[] block = new float[6];
                // The blocks are 6, 6, 6 and 2, copied out by the returned count.
                for (int i = 0; i < x.Length; i += 6)
                {
                    int c = filter.DoFilter(x, block, i, Math.Min(6, x.Length - i));
                    Array.Copy(block, 0, y, i, c);
                }
                FormulaCompare(y, expected, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                IIRFilterButterworth filter = new IIRFilterButterworth(1.5f, 10f, 3, FilterType.LF);
                float[] y = new float[x.Length];
                // 20 is a multiple of 5, so there are exactly four blocks; the fixed length 5 in
                // both Array.Copy calls relies on that.
                for (int i = 0; i < x.Length; i += 5)
                {
                    // Each call gets new arrays, so the only link between calls is the filter's
                    // own state. The comparison holds only if the filter primes on the first block
                    // alone and continues from it afterwards.
                    float[] src = new float[5], dst = new float[5];
                    Array.Copy(x, i, src, 0, 5);
                    filter.DoFilter(src, dst);
                    Array.Copy(dst, 0, y, i, 5);
                }
                FormulaCompare(y, expected, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterButterworth(float[] sourceData, float[] destinationData) in test #1 ({0})", e.Message));
            }

            return 3;
        }

        /// <summary>
        /// Sample by sample filtering equals one DoFilter block on a fresh filter.
        /// </summary>
        public static int testDoFilterOne__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterOne__IIRFilterButterworth test called");
            autoTestResult.Add("DoFilterOne__IIRFilterButterworth 1 overloads");

            try
            {
                // This case uses the high-pass type, while the DoFilter tests above use the
                // low-pass.
                float[] x = FormulaSignal(20, 0.4);
                float[] block = new float[x.Length];
                // The reference is one block from a separate new filter with the same settings.
                new IIRFilterButterworth(1.5f, 10f, 3, FilterType.HF).DoFilter(x, block);

                IIRFilterButterworth filter = new IIRFilterButterworth(1.5f, 10f, 3, FilterType.HF);
                float[] y = new float[x.Length];
                // DoFilterOne must return true from the very first sample, so it may not hold back
                // outputs while starting up. A false return fails the case at once.
                for (int i = 0; i < x.Length; i++)
                    if (!filter.DoFilterOne(x[i], ref y[i]))
                        throw new Exception("No output!");
                FormulaCompare(y, block, 0, x.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilterOne__IIRFilterButterworth(float sourceData, ref float destinationData) in test #1 ({0})", e.Message));
            }

            return 1;
        }

        /// <summary>
        /// Complete returns Index to 0, so the next block is primed again and repeats the first.
        /// </summary>
        public static int testComplete__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Complete__IIRFilterFirstOrder test called");
            autoTestResult.Add("Complete__IIRFilterFirstOrder 1 overloads");

            try
            {
                // The same signal is filtered twice by one filter, with Complete between the runs.
                float[] a = FormulaSignal(20, 0);
                float[] y1 = new float[a.Length], y2 = new float[a.Length];
                IIRFilterFirstOrder filter = new IIRFilterFirstOrder(2f, 5f, FilterType.LF);
                filter.DoFilter(a, y1);
                filter.Complete();
                // Complete must leave Index at 0; this is checked before the second run.
                if (filter.Index != 0)
                    throw new Exception("Index is not 0!");
                // With Index back at 0 this run primes on a[0] again, so y2 must repeat y1. State
                // carried over from the first run would change its start.
                filter.DoFilter(a, y2);
                FormulaCompare(y2, y1, 0, a.Length, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Complete__IIRFilterFirstOrder() in test #1 ({0})", e.Message));
            }

            return 1;
        }

        /// <summary>
        /// After Reset the next block is primed on its own data, as on a fresh filter; without
        /// Reset it continues from the previous block.
        /// </summary>
        public static int testReset__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Reset__IIRFilterFirstOrder test called");
            autoTestResult.Add("Reset__IIRFilterFirstOrder 1 overloads");

            try
            {
                float[] a = FormulaSignal(20, 0);
                // a starts at 0.3 and ends near -0.29. After the 0.5 shift below, b starts near
                // 0.35, so the state a leaves behind differs from b's own priming level; the final
                // check relies on that gap.
                float[] b = FormulaSignal(20, 2);
                for (int i = 0; i < b.Length; i++)
                    b[i] -= 0.5f;
                float[] fresh = new float[b.Length], reset = new float[b.Length], cont = new float[b.Length], tmp = new float[a.Length];
                // This is the reference: b on a new filter.
                new IIRFilterFirstOrder(2f, 5f, FilterType.LF).DoFilter(b, fresh);

                IIRFilterFirstOrder filter = new IIRFilterFirstOrder(2f, 5f, FilterType.LF);
                // The tmp output is discarded; only the state left in the filter matters.
                filter.DoFilter(a, tmp);
                filter.Reset();
                // After Reset, b must be primed on b[0] exactly as on a new filter.
                filter.DoFilter(b, reset);
                FormulaCompare(reset, fresh, 0, b.Length, formulaError);

                // A second new filter runs a and then b with no Reset in between.
                filter = new IIRFilterFirstOrder(2f, 5f, FilterType.LF);
                filter.DoFilter(a, tmp);
                filter.DoFilter(b, cont);
                // Here the tolerance works the other way: a first sample equal to the reference
                // means the state left by a had no effect, and that is reported as a failure.
                if (Math.Abs(cont[0] - fresh[0]) <= formulaError)
                    throw new Exception("No difference without Reset!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Reset__IIRFilterFirstOrder() in test #1 ({0})", e.Message));
            }

            return 1;
        }

        /// <summary>
        /// SolveDelayLine gives the settling input r (r[1] = c): run from zero state over r, c, c...
        /// the filter outputs H(0)c from index 1 on.
        /// </summary>
        public static int testSolveDelayLine__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SolveDelayLine__IIRFilterFirstOrder test called");
            autoTestResult.Add("SolveDelayLine__IIRFilterFirstOrder 1 overloads");

            // Both types go through the same check; a failure names test #1 or #2 by position.
            FilterType[] types = { FilterType.LF, FilterType.HF };
            for (int t = 0; t < types.Length; t++)
            {
                try
                {
                    const float c = 0.8f;
                    IIRFilterFirstOrder filter = new IIRFilterFirstOrder(2f, 5f, types[t]);
                    double[] taps = filter.GetTaps();
                    // Asks for order 1 and a single target value c. Two samples must come back:
                    // the settling input at r[0] and c itself at r[1].
                    float[] r = filter.SolveDelayLine(taps, 1, new float[] { c });
                    if (r.Length != 2 || r[1] != c)
                        throw new Exception("Wrong sequence!");

                    float[] u = new float[10];
                    // The input sequence is r[0] followed by nine copies of c.
                    for (int i = 0; i < u.Length; i++)
                        u[i] = i == 0 ? r[0] : c;
                    // Zero history here matches the zero initial state that SolveDelayLine is
                    // checked against.
                    double[] v = FormulaIIR(taps, u, 0, 0);
                    // With gain 1 for LF the target is 0.8, and with gain 0 for HF it is 0.
                    double steady = FormulaGain0(taps) * c;
                    // Index 0 is the first response from zero state and is not required to be
                    // steady; every later output must be.
                    for (int i = 1; i < v.Length; i++)
                        if (Math.Abs(v[i] - steady) > formulaError)
                            throw new Exception("Error in calculations!");
                }
                catch (Exception e)
                {
                    autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #{0} ({1})", t + 1, e.Message));
                }
            }

            return 1;
        }

        /// <summary>
        /// GetTaps of a first-order section with CustomDelay 2 is {0, 0, b0, b1, 1, a1, 0, 0}, with
        /// K = tan(pi fc / fs), a1 = (K - 1) / (K + 1); LF: b0 = b1 = K / (1 + K); HF: b0 = -b1 = 1 / (1 + K).
        /// </summary>
        public static int testGetTaps__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetTaps__IIRFilterFirstOrder test called");
            autoTestResult.Add("GetTaps__IIRFilterFirstOrder 1 overloads");

            // K = tan(2 pi / 5) is about 3.0777 and a1 about 0.5095.
            double K = Math.Tan(Math.PI * 2 / 5);
            double a1 = (K - 1) / (K + 1);
            FilterType[] types = { FilterType.LF, FilterType.HF };
            // The LF numerators are about 0.7548 each, and the HF numerators about +0.2452 and
            // -0.2452. The LF sums give gain 1.5096 / 1.5095, about 1.
            double[][] expected =
            {
                new double[] { 0, 0, K / (1 + K), K / (1 + K), 1, a1, 0, 0 },
                new double[] { 0, 0, 1 / (1 + K), -1 / (1 + K), 1, a1, 0, 0 }
            };
            for (int t = 0; t < types.Length; t++)
            {
                try
                {
                    IIRFilterFirstOrder filter = new IIRFilterFirstOrder(2f, 5f, types[t]);
                    // With CustomDelay 2 the expected taps gain two leading zeros in B and two
                    // trailing zeros in A. The section is then delayed by two samples with the
                    // same tap sums and so the same gain.
                    filter.CustomDelay = 2;
                    double[] taps = filter.GetTaps();
                    // The length is checked first so the loop below cannot index past either
                    // array.
                    if (taps.Length != expected[t].Length)
                        throw new Exception("Wrong length!");
                    for (int i = 0; i < taps.Length; i++)
                        if (Math.Abs(taps[i] - expected[t][i]) > formulaError)
                            throw new Exception("Error in calculations!");
                }
                catch (Exception e)
                {
                    autoTestResult.Add(string.Format("GetTaps() in test #{0} ({1})", t + 1, e.Message));
                }
            }

            return 1;
        }

        /// <summary>
        /// A valid range is read back by Extrapolate; a null list or a range outside it throws.
        /// </summary>
        public static int testSetSequence__SequencePredictorZero(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SetSequence__SequencePredictorZero test called");
            autoTestResult.Add("SetSequence__SequencePredictorZero 1 overloads");

            float[] data = { 1, 2, 3, 4, 5 };
            try
            {
                SequencePredictorZero p = new SequencePredictorZero();
                // Index 1 and count 3 select the elements 2, 3, 4.
                p.SetSequence(data, 1, 3);
                float[] dst = new float[3];
                // Extrapolate's index 0 is the first element of the set range, not of data.
                p.Extrapolate(0, dst, 0, 3);
                if (dst[0] != 2 || dst[1] != 3 || dst[2] != 4)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("SetSequence__SequencePredictorZero(IList<float> sourceData, int index, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                SequencePredictorZero p = new SequencePredictorZero();
                // A null list must throw even with count 0.
                FormulaThrows(() => p.SetSequence(null, 0, 0));
                // 3 + 3 = 6 exceeds the 5 elements.
                FormulaThrows(() => p.SetSequence(data, 3, 3));
                // A negative index must throw, as must a negative count below. Each call is
                // checked on its own, so one missing exception ends the case.
                FormulaThrows(() => p.SetSequence(data, -1, 2));
                FormulaThrows(() => p.SetSequence(data, 0, -1));
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("SetSequence__SequencePredictorZero(IList<float> sourceData, int index, int count) in test #2 ({0})", e.Message));
            }

            return 1;
        }

        /// <summary>
        /// Extrapolate(-3, dst, 1, count + 6) writes 0 outside the data and the data inside,
        /// starting at dst[1].
        /// </summary>
        public static int testExtrapolate__SequencePredictorZero(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Extrapolate__SequencePredictorZero test called");
            autoTestResult.Add("Extrapolate__SequencePredictorZero 2 overloads");

            // The 9 lies outside the range set below, so its absence from the output shows that
            // only the set range is read.
            float[] data = { 9, 1, 2, 3, 4 };
            // The layout is the untouched sentinel, three zeros for indices -3 to -1, the data 1
            // to 4, and three zeros for indices 4 to 6.
            double[] expected = { -7, 0, 0, 0, 1, 2, 3, 4, 0, 0, 0 };
            try
            {
                SequencePredictorZero p = new SequencePredictorZero();
                p.SetSequence(data, 1, 4);
                float[] dst = new float[expected.Length];
                // The sentinel -7 shows that nothing before destinationIndex is written, and the
                // filler 5 shows that every zero is actually written.
                dst[0] = -7;
                for (int i = 1; i < dst.Length; i++)
                    dst[i] = 5;
                // The count 10 is 4 data points plus 3 on each side, written to dst[1] through
                // dst[10].
                p.Extrapolate(-3, dst, 1, 4 + 6);
                // Tolerance 0: the values must match exactly.
                FormulaCompare(dst, expected, 0, dst.Length, 0);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Extrapolate__SequencePredictorZero(int sourceIndex, IList<float> destinationData, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                SequencePredictorZero p = new SequencePredictorZero();
                p.SetSequence(data, 1, 4);
                // The same check runs through the double-list overload.
                double[] dst = new double[expected.Length];
                dst[0] = -7;
                for (int i = 1; i < dst.Length; i++)
                    dst[i] = 5;
                p.Extrapolate(-3, dst, 1, 4 + 6);
                for (int i = 0; i < dst.Length; i++)
                    if (dst[i] != expected[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Extrapolate__SequencePredictorZero(int sourceIndex, IList<double> destinationData, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }

            return 2;
        }

        /// <summary>
        /// Edges take the mean of countOfPoints edge samples (all of them when fewer), and a new
        /// sequence gives new means.
        /// </summary>
        public static int testExtrapolate__SequencePredictorAverage(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Extrapolate__SequencePredictorAverage test called");
            autoTestResult.Add("Extrapolate__SequencePredictorAverage 2 overloads");

            float[] data = { 2, 4, 6, 8 };
            try
            {
                // Each edge uses the mean of up to 3 points.
                SequencePredictorAverage p = new SequencePredictorAverage(3);
                p.SetSequence(data, 0, 4);
                float[] dst = new float[8];
                // Positions -2 to 5 are written. The left edge is (2+4+6)/3 = 4 and the right edge
                // (4+6+8)/3 = 6, giving 4, 4, 2, 4, 6, 8, 6, 6.
                p.Extrapolate(-2, dst, 0, 8);
                FormulaCompare(dst, new double[] { 4, 4, 2, 4, 6, 8, 6, 6 }, 0, 8, formulaError);

                // A new sequence shorter than countOfPoints: both edges are the mean of all of it.
                p.SetSequence(data, 2, 2);
                // The sequence is now {6, 8}, so both edges are 7 and positions -1 to 2 give 7, 6,
                // 8, 7. dst[4] to dst[7] keep their earlier values and are not compared.
                p.Extrapolate(-1, dst, 0, 4);
                FormulaCompare(dst, new double[] { 7, 6, 8, 7 }, 0, 4, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Extrapolate__SequencePredictorAverage(int sourceIndex, IList<float> destinationData, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }

            try
            {
                SequencePredictorAverage p = new SequencePredictorAverage(3);
                p.SetSequence(data, 0, 4);
                double[] dst = new double[8];
                // Same numbers as the float case, written to a double array.
                p.Extrapolate(-2, dst, 0, 8);
                double[] expected = { 4, 4, 2, 4, 6, 8, 6, 6 };
                for (int i = 0; i < dst.Length; i++)
                    if (Math.Abs(dst[i] - expected[i]) > formulaError)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Extrapolate__SequencePredictorAverage(int sourceIndex, IList<double> destinationData, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }

            return 2;
        }

        // SimpleFilters: 2000 samples at fs 1000; only the middle half is checked, because each
        // filtering pass starts from a short warm-up.
        private const int simpleLength = 2000, simpleFrom = 500, simpleTo = 1500;
        /// <summary>
        /// fs is a float, so simpleFs / 2 below is exactly 500.
        /// </summary>
        private const float simpleFs = 1000;

        /// <summary>
        /// Double-pass Butterworth low-pass of order 2.
        /// </summary>
        public static int testFiltration1LF__SimpleFilters(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Filtration1LF__SimpleFilters test called");
            autoTestResult.Add("Filtration1LF__SimpleFilters 4 overloads");

            // The inputs are a constant of 1 and a 100 Hz sine, which has ten samples per period
            // at this rate.
            float[] constant = FormulaSine(simpleLength, 0, simpleFs, 1);
            float[] sine = FormulaSine(simpleLength, 100, simpleFs, 1);
            try
            {
                // A constant is unchanged; a sine at 10 times the cut is reduced below 1 %.
                float[] y = new float[simpleLength];
                // Cut 10 Hz and order 2; y is reused and overwritten by the sine run.
                SimpleFilters.Filtration1LF(constant, y, 10, simpleFs, 2);
                // Only the middle region, samples 500 to 1499, is compared.
                FormulaCompare(y, constant, simpleFrom, simpleTo, formulaError);
                SimpleFilters.Filtration1LF(sine, y, 10, simpleFs, 2);
                if (FormulaMaxAbs(y, simpleFrom, simpleTo) > 0.01)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1LF(float[] source, float[] dest, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // A cut at or above fs / 2 copies the input.
                float[] y = new float[simpleLength + 5];
                // Source index 0 and destination index 5 put the output at y[5] through y[2004].
                // Exact equality is required, so the copy must be bit for bit.
                SimpleFilters.Filtration1LF(sine, 0, y, 5, simpleLength, simpleFs / 2, simpleFs, 2);
                for (int i = 0; i < simpleLength; i++)
                    if (y[i + 5] != sine[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1LF(float[] source, int index1, float[] dest, int index2, int count, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // In place equals source/dest.
                float[] expected = new float[simpleLength];
                // The reference is the source/dest overload at cut 150.
                SimpleFilters.Filtration1LF(sine, expected, 150, simpleFs, 2);
                // Cloning keeps sine unchanged for the cases after this one.
                float[] y = (float[])sine.Clone();
                SimpleFilters.Filtration1LF(ref y, 150, simpleFs, 2);
                FormulaCompare(y, expected, 0, simpleLength, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1LF(ref float[] srcDst, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // A sampling rate of 0 or below throws.
                float[] y = (float[])sine.Clone();
                // The arguments are index 0, the full count, cut 10, sampling rate 0 and order 2.
                FormulaThrows(() => SimpleFilters.Filtration1LF(ref y, 0, simpleLength, 10, 0, 2));
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1LF(ref float[] srcDst, int index, int count, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            return 4;
        }

        /// <summary>
        /// Double-pass Butterworth high-pass.
        /// </summary>
        public static int testFiltration1HF__SimpleFilters(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Filtration1HF__SimpleFilters test called");
            autoTestResult.Add("Filtration1HF__SimpleFilters 4 overloads");

            float[] constant = FormulaSine(simpleLength, 0, simpleFs, 1);
            float[] sine = FormulaSine(simpleLength, 100, simpleFs, 1);
            try
            {
                // A constant goes to 0; a sine at 20 times the cut stays within 1 % of its amplitude.
                float[] y = new float[simpleLength];
                // Cut 5 Hz, so the 100 Hz sine is at 20 times the cut.
                SimpleFilters.Filtration1HF(constant, y, 5, simpleFs, 2);
                if (FormulaMaxAbs(y, simpleFrom, simpleTo) > formulaError)
                    throw new Exception("Error in calculations!");
                SimpleFilters.Filtration1HF(sine, y, 5, simpleFs, 2);
                // The passed sine may differ from the input by at most 0.01 per sample.
                FormulaCompare(y, sine, simpleFrom, simpleTo, 0.01);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1HF(float[] source, float[] dest, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            // If the null-source call throws, the catch reports it as test #2.
            try
            {
                // A null source returns silently.
                SimpleFilters.Filtration1HF(null, new float[1], 5, simpleFs, 2);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1HF(float[] source, float[] dest, float cutFreq, float freq, int order) in test #2 ({0})", e.Message));
            }

            try
            {
                // A cut above fs / 2 throws.
                float[] y = new float[simpleLength];
                // The cut here is 501 Hz, just above fs / 2.
                FormulaThrows(() => SimpleFilters.Filtration1HF(sine, 0, y, 0, simpleLength, simpleFs / 2 + 1, simpleFs, 2));
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1HF(float[] source, int index1, float[] dest, int index2, int count, float cutFreq, float freq, int order) in test #1 ({0})", e.Message));
            }

            return 4;
        }

        /// <summary>
        /// Double-pass Butterworth band-pass.
        /// </summary>
        public static int testFiltration1Band__SimpleFilters(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Filtration1Band__SimpleFilters test called");
            autoTestResult.Add("Filtration1Band__SimpleFilters 4 overloads");

            float[] constant = FormulaSine(simpleLength, 0, simpleFs, 1);
            // The sine sits at the prewarped centre of 10 and 40 Hz, about 20.03 Hz.
            float[] sine = FormulaSine(simpleLength, FormulaCentre(10, 40, simpleFs), simpleFs, 1);
            // passed is filled in the first case and read in the second, so the second depends on
            // the first having run.
            float[] passed = new float[simpleLength];
            try
            {
                // A sine at the centre passes within 1 %; a constant goes to 0.
                float[] y = new float[simpleLength];
                // The edges are 10 and 40 Hz at order 2.
                SimpleFilters.Filtration1Band(constant, y, 10, 40, simpleFs, 2);
                if (FormulaMaxAbs(y, simpleFrom, simpleTo) > formulaError)
                    throw new Exception("Error in calculations!");
                SimpleFilters.Filtration1Band(sine, passed, 10, 40, simpleFs, 2);
                FormulaCompare(passed, sine, simpleFrom, simpleTo, 0.01);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Band(float[] source, float[] dest, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // Swapped edges give the same output.
                float[] y = new float[simpleLength];
                // The edges are swapped to 40 and 10, and the output is compared over the full
                // range, so the warm-up must match as well.
                SimpleFilters.Filtration1Band(sine, 0, y, 0, simpleLength, 40, 10, simpleFs, 2);
                FormulaCompare(y, passed, 0, simpleLength, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Band(float[] source, int index1, float[] dest, int index2, int count, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // An upper edge at or above fs / 2 makes it the high-pass of the lower edge, order 2.
                float[] expected = new float[simpleLength];
                // The reference is the high-pass at the lower edge of 10 Hz, order 2.
                SimpleFilters.Filtration1HF(sine, expected, 10, simpleFs, 2);
                float[] y = (float[])sine.Clone();
                // The upper edge equals fs / 2, which is 500.
                SimpleFilters.Filtration1Band(ref y, 10, simpleFs / 2, simpleFs, 2);
                FormulaCompare(y, expected, 0, simpleLength, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Band(ref float[] srcDst, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            return 4;
        }

        /// <summary>
        /// Double-pass Butterworth band-reject.
        /// </summary>
        public static int testFiltration1Reject__SimpleFilters(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Filtration1Reject__SimpleFilters test called");
            autoTestResult.Add("Filtration1Reject__SimpleFilters 3 overloads");

            try
            {
                // A sine at the reject centre drops below 1 %.
                float[] y = FormulaSine(simpleLength, FormulaCentre(40, 60, simpleFs), simpleFs, 1);
                // This overload filters the array in place and takes it without ref. The sine is
                // at the prewarped centre of 40 and 60 Hz, about 49 Hz.
                SimpleFilters.Filtration1Reject(y, 40, 60, simpleFs, 2);
                if (FormulaMaxAbs(y, simpleFrom, simpleTo) > 0.01)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Reject(float[] srcDst, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // A constant passes.
                float[] constant = FormulaSine(simpleLength, 0, simpleFs, 1);
                float[] y = new float[simpleLength];
                // A constant must pass within 1e-5 in the middle region.
                SimpleFilters.Filtration1Reject(constant, y, 40, 60, simpleFs, 2);
                FormulaCompare(y, constant, simpleFrom, simpleTo, formulaError);
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Reject(float[] source, float[] dest, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            try
            {
                // An edge above fs / 2 throws.
                float[] x = new float[simpleLength], y = new float[simpleLength];
                // The upper edge here is 501 Hz, just above fs / 2.
                FormulaThrows(() => SimpleFilters.Filtration1Reject(x, 0, y, 0, simpleLength, 40, simpleFs / 2 + 1, simpleFs, 2));
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("Filtration1Reject(float[] source, int index1, float[] dest, int index2, int count, float lch, float hch, float freq, int order) in test #1 ({0})", e.Message));
            }

            return 3;
        }
    }
}

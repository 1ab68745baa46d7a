/*
 * Automated checks for filter classes, each appending messages to the shared autoTestResult list
 * and always returning 1, so a failure shows up only as an added message. The StageFilter test
 * builds IIR filters from Butterworth and Chebyshev coefficient sets, chains them, and feeds a
 * fixed signal one sample at a time through DoFilterOne. The IIRFilterButterworth tests check
 * GetTaps and SolveDelayLine against stored values. Every numeric check compares relative error,
 * in percent, against a tolerance, and reports the first mismatch by throwing an exception that
 * the surrounding catch turns into a logged line.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    { 
        
        /// <summary>
        /// Method represents testing of StageFilter.DoFilterOne(float sourceData, ref float destinationData)
        /// </summary>
        /// <param name="autoTestResult">String with test results</param>
        /// <returns>Error code (1 - all right)</returns>
        public static int testDoFilterOne__StageFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterOne__StageFilter test called"); ;
            autoTestResult.Add("DoFilterOne__StageFilter 1 overloads");

            // The tolerance is in percent, not a fraction, because the error below is multiplied
            // by 100. For an expected 0.5, a result of 0.500004 gives 0.0008 and passes, while
            // 0.500006 gives 0.0012 and fails.
            double procError = 1E-3;

            float[] sourceSignal = { 0.951056544f, -0.587785244f, -0.587785244f, 0.951056544f, 0.0f, -0.951056544f, 0.587785244f, 0.587785244f, -0.951056544f, -1E-15F, 0.951056544f, -0.587785244f, -0.587785244f, 0.951056544f, 1E-15F, -0.951056544f, 0.587785244f, 0.587785244f, -0.951056544f, 1E-15F };

            float[] inputSignal = { 0.102267385f, 0.381009549f, 0.216518462f, -0.540628433f, -0.150309503f, 0.808450639f, -0.311941981f, -0.773964703f, 0.927545905f, 0.167637897f, -1.099423528f, 0.622322917f, 0.629607499f, -0.99089563f, 0.0259780977f, 0.899279416f, -0.514392793f, -0.611013353f, 0.876385152f, 0.116685174f };

            #region Coefs
            // The six arguments follow the same order as the named variables in the GetTaps test
            // (type, order, sections, sampling rate, cutoff, a); 1/√2 is about 0.7071.
            double[][] coefsBW1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            double[][] coefsBW2 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            #endregion

            float[] expOutput2 = { 0.055967253f, 0.18394515f, -0.012929377f, -0.48131573f, 0.009306465f, 0.68871933f, -0.38989902f, -0.62974393f, 0.9179057f, 0.052849088f, -1.0457184f, 0.7128613f, 0.5344662f, -1.0500826f, 0.18112595f, 0.8556548f, -0.6542058f, -0.45847264f, 0.900535f, -0.04039786f };

            #region Coefs2
            // These use the same arguments as coefsBW1 and coefsBW2, so the first two stages of
            // test #2 match the whole cascade of test #1.
            double[][] coefsBW3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            double[][] coefsBW4 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            // Unlike the other calls, this Chebyshev call passes two frequencies (0.8 and 2.2) for
            // the Band type, so its argument list is one longer.
            double[][] coefsBW5 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
            #endregion

            /*testing*/
            try
            {
                // Each stage is appended in order with Add, so DoFilterOne passes a sample through
                // iirFrel1 first and then through iirFrel2.
                StageFilter stFrel = new StageFilter();

                IIRFilter iirFrel1 = new IIRFilter(coefsBW1);
                IIRFilter iirFrel2 = new IIRFilter(coefsBW2);

                // Each IIRFilter gets a SequencePredictorZero, so the expected outputs depend on
                // this predictor choice.
                iirFrel1.Predictor = new SequencePredictorZero();
                iirFrel2.Predictor = new SequencePredictorZero();

                stFrel.Add(iirFrel1);
                stFrel.Add(iirFrel2);

                float[] resSignal = new float[sourceSignal.Length];

                // Samples go in one call at a time, so the filter's internal state carries over
                // between calls; reordering or restarting the loop would change every later
                // output.
                for (int i = 0; i < sourceSignal.Length; i++)
                    stFrel.DoFilterOne(sourceSignal[i], ref resSignal[i]);

                // inputSignal acts as the expected output of the two-stage cascade here. Entries
                // with magnitude at or below 1E-14 are skipped, so the relative error never
                // divides by a near-zero value.
                for (int i = 0; i < inputSignal.Length; i++)
                    if (Math.Abs(inputSignal[i]) > 1E-14)
                        if (Math.Abs((resSignal[i] - inputSignal[i]) / inputSignal[i]) * 100 > procError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The exception is caught and only logged with its test number, so test #2 still
                // runs after a failure in test #1.
                autoTestResult.Add(string.Format("DoFilterOne__StageFilter(float sourceData, ref float destinationData) in test #1 ({0})", e.Message));
            }

            /*testing*/
            try
            {
                StageFilter stFrel = new StageFilter();

                IIRFilter iirFrel1 = new IIRFilter(coefsBW3);
                IIRFilter iirFrel2 = new IIRFilter(coefsBW4);
                IIRFilter iirFrel3 = new IIRFilter(coefsBW5);

                iirFrel1.Predictor = new SequencePredictorZero();
                iirFrel2.Predictor = new SequencePredictorZero();
                iirFrel3.Predictor = new SequencePredictorZero();

                stFrel.Add(iirFrel1);
                stFrel.Add(iirFrel2);
                stFrel.Add(iirFrel3);

                float[] resSignal = new float[sourceSignal.Length];

                for (int i = 0; i < sourceSignal.Length; i++)
                    stFrel.DoFilterOne(sourceSignal[i], ref resSignal[i]);

                // Unlike the SolveDelayLine checks, this loop skips near-zero expected values
                // before dividing by them.
                for (int i = 0; i < expOutput2.Length; i++)
                    if (Math.Abs(expOutput2[i]) > 1E-14)
                        if (Math.Abs((resSignal[i] - expOutput2[i]) / expOutput2[i]) * 100 > procError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilterOne__StageFilter(float sourceData, ref float destinationData) in test #2 ({0})", e.Message));
            }

            // The return value is fixed at 1 whether or not either test logged a failure.
            return 1;
        }
        
        /// <summary>
        /// Method represents testing of IIRFilterButterworth.Complete()
        /// </summary>
        /// <param name="autoTestResult">String with test results</param>
        /// <returns>Error code (1 - all right)</returns>
        public static int testComplete__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            // Only the call and overload count are logged; Complete itself is never called.
            autoTestResult.Add("Complete__IIRFilterButterworth test called"); ;
            autoTestResult.Add("Complete__IIRFilterButterworth 1 overloads");
            return 1;
        }
        
        /// <summary>
        /// Method represents testing of IIRFilterButterworth.Reset()
        /// </summary>
        /// <param name="autoTestResult">String with test results</param>
        /// <returns>Error code (1 - all right)</returns>
        public static int testReset__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Reset__IIRFilterButterworth test called"); ;
            autoTestResult.Add("Reset__IIRFilterButterworth 1 overloads");
            return 1;
        }
        /// <summary>
        /// Checks IIRFilterButterworth.SolveDelayLine by feeding it the filter's own taps. One
        /// order-3 low-pass case and one order-2 high-pass case are run, both at a sampling rate of
        /// 10000 with a cutoff of 3000 and CustomDelay set to 2.
        /// </summary>
        public static int testSolveDelayLine__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SolveDelayLine__IIRFilterButterworth test called"); ;
            autoTestResult.Add("SolveDelayLine__IIRFilterButterworth 1 overloads");

            double procError = 1E-5;

            FilterType ft = FilterType.LF;
            int order = 3;
            float fsr = 10000;
            float fc = 3000;

            IIRFilterButterworth filter = new IIRFilterButterworth(fc, fsr, order, ft);
            // CustomDelay is set before GetTaps is called, so the taps and the delay-line result
            // used below are taken with this delay.
            filter.CustomDelay = 2;
            float[] inSignal = new float[] { 0.213615149f, 1.51341784f, 0.125636727f, 1.42761612f, 0.165561613f, 1.12789404f };

            // The last three expected values equal the first three input samples, rounded to
            // float.
            float[] expResultSignal = new float[] { -0.220526f, 1.2289147f, 0.7810044f, 0.21361515f, 1.5134178f, 0.12563673f };

            FilterType ft2 = FilterType.HF;
            int order2 = 2;
            float fsr2 = 10000;
            float fc2 = 3000;

            IIRFilterButterworth filter2 = new IIRFilterButterworth(fc2, fsr2, order2, ft2);
            filter2.CustomDelay = 2;
            float[] inSignal2 = new float[] { 0.213615149f, 1.51341784f, 0.125636727f, 1.42761612f, 0.165561613f, 1.12789404f };

            // Only four expected values are stored. If SolveDelayLine returns more than four, the
            // indexing in the check below throws, and that is logged as a test #2 failure.
            float[] expResultSignal2 = new float[] { 0.0f, 0.0f, 0.213615149f, 1.51341784f };

            try
            {
              double[] taps = filter.GetTaps();
              float[] resSignal = filter.SolveDelayLine(taps, order, inSignal);

              // This check has no zero guard. For an expected 0, a result of 0 gives 0/0 = NaN,
              // and NaN > procError is false, so that element passes; any nonzero result gives
              // infinity and fails.
              for (int i = 0; i < resSignal.Length; i++)
                if (Math.Abs((resSignal[i] - expResultSignal[i]) / expResultSignal[i]) * 100 > procError)
                  throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
              autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #1 ({0})", e.Message));
            }

            try
            {
              double[] taps = filter2.GetTaps();
              float[] resSignal = filter2.SolveDelayLine(taps, order2, inSignal2);

              for (int i = 0; i < resSignal.Length; i++)
                if (Math.Abs((resSignal[i] - expResultSignal2[i]) / expResultSignal2[i]) * 100 > procError)
                  throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
              autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #2 ({0})", e.Message));
            }

            return 1;
        }
        
        /// <summary>
        /// Method represents testing of IIRFilterButterworth.GetTaps()
        /// </summary>
        /// <param name="autoTestResult">String with test results</param>
        /// <returns>Error code (1 - all right)</returns>
        public static int testGetTaps__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetTaps__IIRFilterButterworth test called"); ;
            autoTestResult.Add("GetTaps__IIRFilterButterworth 1 overloads");

            double procError = 1E-5;

            // 1/√2 is passed as the last design argument, matching the a value used by the other
            // coefficient calls.
            double a = 1 / Math.Sqrt(2);

            FilterType ft = FilterType.LF;
            int order = 3;
            int nSections = 1;
            float fsr = 10000;
            float fc = 3000;

            double[][] coefsBW = ButterworthIIRF_Designing.GetCoefficients_1(ft, order, nSections, fsr, fc, a);

            IIRFilterButterworth filter = new IIRFilterButterworth(fc, fsr, order, ft);
            // With CustomDelay 2, the expected tap arrays below begin and end with two zeros.
            filter.CustomDelay = 2;

            // Twelve values: two zeros, four numerator taps, 1.0, three denominator taps, and two
            // zeros. The numerator follows the 1,3,3,1 pattern (0.2569156 × 3 = 0.7707468). Both
            // the numerator and denominator sums come to about 2.0553248, giving a gain of 1 at
            // zero frequency.
            float[] expTaps = new float[] {0, 0, 0.2569156f,0.7707468f,0.7707468f,0.2569156f,1.0f, 0.5772405f, 0.42178705f, 0.056297235f, 0.0f, 0.0f};

            FilterType ft2 = FilterType.HF;
            int order2 = 2;
            int nSections2 = 1;
            float fsr2 = 10000;
            float fc2 = 3000;

            double[][] coefsBW2 = ButterworthIIRF_Designing.GetCoefficients_1(ft2, order2, nSections2, fsr2, fc2, a);

            IIRFilterButterworth filter2 = new IIRFilterButterworth(fc2, fsr2, order2, ft2);
            filter2.CustomDelay = 2;

            // Ten values: two zeros, numerator 0.206572086 × (1, −2, 1), 1, two denominator taps,
            // and two zeros. The alternating sums are 0.826288344 and 1 − 0.36952737 + 0.195815712
            // ≈ 0.826288342, giving a gain of 1 at the highest frequency.
            float[] expTaps2 = new float[] { 0,0,0.206572086f, -0.413144171f, 0.206572086f, 1f, 0.369527370f, 0.195815712f, 0f, 0f};

            try
            {
              double[] taps = filter.GetTaps();
              // An element is compared only when both the actual and expected values exceed 1E-15
              // in magnitude, so the padding zeros are never divided by.
              for (int i = 0; i < taps.Length; i++)
                if (Math.Abs(taps[i]) > 1E-15 && Math.Abs(expTaps[i]) > 1E-15)
                  if (Math.Abs((taps[i] - expTaps[i]) / expTaps[i]) * 100 > procError)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
              autoTestResult.Add(string.Format("GetTaps() in test #1 ({0})", e.Message));
            }

            try
            {
              double[] taps = filter2.GetTaps();
              for (int i = 0; i < taps.Length; i++)
                if (Math.Abs(taps[i]) > 1E-15 && Math.Abs(expTaps2[i]) > 1E-15)
                  if (Math.Abs((taps[i] - expTaps2[i]) / expTaps2[i]) * 100 > procError)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
              autoTestResult.Add(string.Format("GetTaps() in test #2 ({0})", e.Message));
            }

            // As in the other tests, 1 is returned even when a failure was logged.
            return 1;
        }
        
    }//class
}//namespace

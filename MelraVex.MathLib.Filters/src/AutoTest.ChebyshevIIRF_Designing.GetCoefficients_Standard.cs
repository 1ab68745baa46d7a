/*
 * Checks the coefficient arrays returned by ChebyshevIIRF_Designing against hard-coded reference
 * arrays. Each test method passes fixed parameter sets to one design method and compares every
 * reference entry with the matching computed entry by relative error in percent. Each case runs in
 * its own try block, so a mismatch or any exception from the designer is caught, turned into one
 * message in the shared autoTestResult list, and the next case still runs. A passing case adds
 * nothing, so when every case passes the list holds only each method's two header messages. Each
 * method returns the number of designer overloads it exercised, the same count its second header
 * message states.
 */
using System;
using System.Collections.Generic;


namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Provides autotesting methods for all library components.
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Performs autotest of '<seealso cref = "ChebyshevIIRF_Designing.GetCoefficients_1_Standard">GetCoefficients_1_Standard</seealso>' methods.
        /// </summary>
        /// <param name = "autoTestResult">The list of test messages; a failed test adds the signature of the method,
        /// the test number and the text of the exception.</param>
        /// <returns>Returns number of tested overloads.</returns>
        /// <include file='Comments.xml' path='Comments/AutoTest/Method[@name="GetCoefficients_1_Standard__ChebyshevIIRF_Designing"]'/>
        public static int testGetCoefficients_1_Standard__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // This start marker is added outside any try block, so a null list throws straight to
            // the caller instead of being logged.
            autoTestResult.Add("GetCoefficients_1_Standard__ChebyshevIIRF_Designing test called");

            #region initialization
            // The count stated here is two overloads: one taking a single cutoffFrequency and one
            // taking cutoffFrequencyL and cutoffFrequencyH. It must match the value this method
            // returns, so change both together.
            autoTestResult.Add("GetCoefficients_1_Standard__ChebyshevIIRF_Designing 2 overloads");

            // The tolerance is in percent, not a fraction: each check multiplies the relative
            // difference by 100 before comparing, so 0.00001 percent allows a relative error of
            // 1e-7. For a reference of 0.5791922201622677 that is an absolute slack of about
            // 5.8e-8.
            const double error = 0.00001d;

            // 1 test
            int kind = 1;
            // Cases 1 to 8 vary kind (1 or 2), type (LF or HF) and order (1 or 3). They keep one
            // pass, a 10000 sampling rate and a 3000 cutoff, so each failing case points at one
            // combination.
            FilterType filterType = FilterType.LF;
            int countOfPasses = 1;
            int order = 1;
            // For kind 1 the ripple argument is 1 - 1/√2 ≈ 0.29289. The kind 2 cases use 1/√2 ≈
            // 0.70711, so the two values sum to exactly 1 in exact arithmetic.
            double rippleSwing = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate = 10000d;
            double cutoffFrequency = 3000d;

            // The reference has two rows of order + 1 entries each, two here for order 1, and the
            // second row starts with exactly 1. Only as many entries as these rows hold are
            // checked, so any extra computed entries are ignored.
            double[][] trueCoefficients = {
                new double[] { 0.5791922201622677, 0.5791922201622677 },
                new double[] { 1.000000000000000, 0.15838444032453527 }
            };

            // 2 test
            int kind2 = 1;
            // Apart from HF this case matches case 1. Its second reference row agrees with case
            // 1's to about 14 digits, while its first row becomes ±0.4208077798377314 with
            // alternating sign.
            FilterType filterType2 = FilterType.HF;
            int countOfPasses2 = 1;
            int order2 = 1;
            double rippleSwing2 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate2 = 10000d;
            double cutoffFrequency2 = 3000d;

            double[][] trueCoefficients2 = {
                new double[] { 0.4208077798377314, -0.4208077798377314 },
                new double[] { 1.000000000000000, 0.15838444032453716 }
            };

            // 3 test
            int kind3 = 1;
            FilterType filterType3 = FilterType.LF;
            int countOfPasses3 = 1;
            // Order 3 makes each reference row four entries long. The design call must return rows
            // of at least four entries, or the indexing throws and the case is logged as failed.
            int order3 = 3;
            double rippleSwing3 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate3 = 10000d;
            double cutoffFrequency3 = 3000d;

            double[][] trueCoefficients3 = {
                new double[] { 0.15411757647966184, 0.46235272943898553, 0.46235272943898553, 0.15411757647966184 },
                new double[] { 1.000000000000000, -0.025407290543600247, 0.5621744145383452, -0.30382651215744994 }
            };

            // 4 test
            int kind4 = 1;
            // This case's second row equals case 7's second row to about 14 digits, and case 3's
            // second row likewise equals case 8's.
            FilterType filterType4 = FilterType.HF;
            int countOfPasses4 = 1;
            int order4 = 3;
            double rippleSwing4 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate4 = 10000d;
            double cutoffFrequency4 = 3000d;

            double[][] trueCoefficients4 = {
                new double[] { 0.047497171645606844, -0.14249151493682052, 0.14249151493682052, -0.047497171645606844 },
                new double[] { 1.000000000000000, 1.3156296052340757, 1.171536744517756, 0.47592976611882537 }
            };

            // 5 test
            int kind5 = 2;
            // Case 5 uses kind 2 with the complementary ripple value, yet expects exactly the same
            // arrays as case 1. Case 6 likewise repeats case 2's arrays digit for digit.
            FilterType filterType5 = FilterType.LF;
            int countOfPasses5 = 1;
            int order5 = 1;
            double rippleSwing5 = 1 / System.Math.Sqrt(2);
            double samplingRate5 = 10000d;
            double cutoffFrequency5 = 3000d;

            double[][] trueCoefficients5 = {
                new double[] { 0.5791922201622677, 0.5791922201622677 },
                new double[] { 1.000000000000000, 0.15838444032453527 }
            };

            // 6 test
            int kind6 = 2;
            FilterType filterType6 = FilterType.HF;
            int countOfPasses6 = 1;
            int order6 = 1;
            double rippleSwing6 = 1 / System.Math.Sqrt(2);
            double samplingRate6 = 10000d;
            double cutoffFrequency6 = 3000d;

            double[][] trueCoefficients6 = {
                new double[] { 0.4208077798377314, -0.4208077798377314 },
                new double[] { 1.000000000000000, 0.15838444032453716 }
            };

            // 7 test
            int kind7 = 2;
            FilterType filterType7 = FilterType.LF;
            int countOfPasses7 = 1;
            // Unlike the order-1 pairs, the kind 2, order 3 cases expect first rows that differ
            // from the kind 1 ones: 0.6915097594634196 here versus 0.15411757647966184 in case 3
            // at index 0.
            int order7 = 3;
            double rippleSwing7 = 1 / System.Math.Sqrt(2);
            double samplingRate7 = 10000d;
            double cutoffFrequency7 = 3000d;

            double[][] trueCoefficients7 = {
                new double[] { 0.6915097594634196, 1.2900382984719068, 1.2900382984719068, 0.6915097594634196 },
                new double[] { 1.000000000000000, 1.3156296052340744, 1.1715367445177542, 0.47592976611882415 }
            };

            // 8 test
            int kind8 = 2;
            FilterType filterType8 = FilterType.HF;
            int countOfPasses8 = 1;
            int order8 = 3;
            double rippleSwing8 = 1 / System.Math.Sqrt(2);
            double samplingRate8 = 10000d;
            double cutoffFrequency8 = 3000d;

            double[][] trueCoefficients8 = {
                new double[] { 0.5723449480317033, -0.3733591605879927, 0.3733591605879927, -0.5723449480317033 },
                new double[] { 1.000000000000000, -0.025407290543598637, 0.5621744145383447, -0.30382651215744866 }
            };

            

            #endregion

            #region LF_kind1_order1_passes1
            // Each case is isolated in its own try block. An exception ends only this case,
            // whether it comes from the designer, from indexing past a shorter computed row, from
            // a null result or from the mismatch check.
            try
            {
                // The arguments go in the order kind, type, order, countOfPasses, ripple, sampling
                // rate, cutoff. In the two-edge calls further down, countOfPasses comes before
                // order.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind, filterType, order, countOfPasses,
                    rippleSwing, samplingRate, cutoffFrequency);

                // Rows and entries are walked in order and the first mismatch throws, so each case
                // reports at most one failure and the entries after it stay unchecked.
                for (int i = 0; i < trueCoefficients.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients[i].Length; ++j)
                    {
                        // Worked example for case 1, entry [1][1]: a computed 0.158384450 against
                        // 0.15838444032453527 gives about 6.1e-8 relative, or 6.1e-6 percent. That
                        // is under 0.00001, so the entry passes. No zero guard is used in cases 1
                        // to 8, and none of their references holds a zero. A zero reference would
                        // divide by zero and give Infinity or NaN rather than an exception.
                        if ((System.Math.Abs((trueCoefficients[i][j] - coefficients[i][j]) / trueCoefficients[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The message names the seven-argument overload and the case number, followed by
                // the exception text in parentheses. For a mismatch that text is "Error in
                // calculations!".
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #1 ({0})", e.Message));
            }
            #endregion LF_kind1_order1_passes1

            #region HF_kind1_order1_passes1
            try
            {
                // Case 2 takes the same path as case 1, with HF in place of LF.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind2, filterType2, order2, countOfPasses2,
                    rippleSwing2, samplingRate2, cutoffFrequency2);

                for (int i = 0; i < trueCoefficients2.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients2[i].Length; ++j)
                    {
                        // The sign of the negative first-row entry does not matter here. Math.Abs
                        // wraps the whole quotient, so the percentage is non-negative whichever
                        // side of the reference the computed value falls.
                        if ((System.Math.Abs((trueCoefficients2[i][j] - coefficients[i][j]) / trueCoefficients2[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #2 ({0})", e.Message));
            }
            #endregion HF_kind1_order1_passes1

            #region LF_kind1_order3_passes1
            try
            {
                // All eight reference entries of this LF, order 3 case are non-zero, so each goes
                // through the relative check. That includes small ones such as
                // -0.025407290543600247, whose absolute slack is only about 2.5e-9.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind3, filterType3, order3, countOfPasses3,
                    rippleSwing3, samplingRate3, cutoffFrequency3);

                for (int i = 0; i < trueCoefficients3.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients3[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients3[i][j] - coefficients[i][j]) / trueCoefficients3[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #3 ({0})", e.Message));
            }
            #endregion LF_kind1_order3_passes1

            #region HF_kind1_order3_passes1
            try
            {
                // Case 4 expects a first row that alternates in sign and is symmetric in
                // magnitude: 0.0475, 0.1425, 0.1425, 0.0475 to four places.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind4, filterType4, order4, countOfPasses4,
                    rippleSwing4, samplingRate4, cutoffFrequency4);

                for (int i = 0; i < trueCoefficients4.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients4[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients4[i][j] - coefficients[i][j]) / trueCoefficients4[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #4 ({0})", e.Message));
            }
            #endregion HF_kind1_order3_passes1

            #region LF_kind2_order1_passes1
            try
            {
                // Passing both case 1 and case 5 confirms two inputs give the same order-1 LF
                // arrays: kind 1 with ripple 1 - 1/√2, and kind 2 with ripple 1/√2.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind5, filterType5, order5, countOfPasses5,
                    rippleSwing5, samplingRate5, cutoffFrequency5);

                for (int i = 0; i < trueCoefficients5.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients5[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients5[i][j] - coefficients[i][j]) / trueCoefficients5[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #5 ({0})", e.Message));
            }
            #endregion LF_kind2_order1_passes1

            #region HF_kind2_order1_passes1
            try
            {
                // Case 6 pairs with case 2 in the same way, comparing HF with kind 2 against the
                // same reference digits.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind6, filterType6, order6, countOfPasses6,
                    rippleSwing6, samplingRate6, cutoffFrequency6);

                for (int i = 0; i < trueCoefficients6.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients6[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients6[i][j] - coefficients[i][j]) / trueCoefficients6[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #6 ({0})", e.Message));
            }
            #endregion HF_kind2_order1_passes1

            #region LF_kind2_order3_passes1
            try
            {
                // Case 7's second row equals case 4's second row to about 14 digits, so both cases
                // check the computed rows against nearly the same values.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind7, filterType7, order7, countOfPasses7,
                    rippleSwing7, samplingRate7, cutoffFrequency7);

                for (int i = 0; i < trueCoefficients7.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients7[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients7[i][j] - coefficients[i][j]) / trueCoefficients7[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #7 ({0})", e.Message));
            }
            #endregion LF_kind2_order3_passes1

            #region HF_kind2_order3_passes1
            try
            {
                // Case 8 closes the single-cutoff group, and its second row mirrors case 3's.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind8, filterType8, order8, countOfPasses8,
                    rippleSwing8, samplingRate8, cutoffFrequency8);

                for (int i = 0; i < trueCoefficients8.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients8[i].Length; ++j)
                    {
                        if ((System.Math.Abs((trueCoefficients8[i][j] - coefficients[i][j]) / trueCoefficients8[i][j]) * 100d > error))
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // After this catch the variables of cases 1 to 8 are reassigned for the two-edge
                // overload, so nothing below depends on their earlier values.
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency) in test #8 ({0})", e.Message));
            }
            #endregion HF_kind2_order3_passes1

            #region init
            // The two-edge cases overwrite everything except the kind values, so kind stays 1 for
            // cases 1 to 4 and 2 for cases 5 to 8. The single cutoffFrequency variables are not
            // used again. Order is 1 in every case, and countOfPasses is 2 or 4.
            filterType = FilterType.Band;
            countOfPasses = 2;
            order = 1;
            rippleSwing = 1 - 1 / System.Math.Sqrt(2);
            samplingRate = 10000d;
            // The band edges are 1000 and 4000 at a 10000 sampling rate. The centre-and-width
            // method below expects the same arrays for centre 2500 = (1000 + 4000) / 2 and width
            // 3000 = 4000 - 1000.
            double cutoffFrequencyL = 1000d;
            double cutoffFrequencyH = 4000d;

            // With countOfPasses 2 the rows hold three entries, and with 4 they hold five, so row
            // length here follows the pass count while order stays 1. Zeros and residues such as
            // -8.767503074033517E-17 are skipped by the guard in the loop.
            trueCoefficients = new double[2][] {
                new double[] {0.5791922201622681, 0, -0.5791922201622681},
                new double[] {1, -8.767503074033517E-17, -0.15838444032453622}
            };

            // In this Reject case the first row is symmetric: 0.4208..., a residue, then 0.4208...
            // again. Its second row equals the Band case's second row exactly.
            filterType2 = FilterType.Reject;
            countOfPasses2 = 2;
            order2 = 1;
            rippleSwing2 = 1 - 1 / System.Math.Sqrt(2);
            samplingRate2 = 10000d;
            double cutoffFrequencyL2 = 1000d;
            double cutoffFrequencyH2 = 4000d;

            trueCoefficients2 = new double[][] {
                new double[] {0.4208077798377319, -8.767503074033517E-17, 0.4208077798377319},
                new double[] {1, -8.767503074033517E-17, -0.15838444032453622}
            };

            filterType3 = FilterType.Band;
            // Four passes give five-entry rows. The middle first-row entry, -0.5873475626033006,
            // is exactly -2 times the outer 0.2936737813016503.
            countOfPasses3 = 4;
            order3 = 1;
            rippleSwing3 = 1 - 1 / System.Math.Sqrt(2);
            samplingRate3 = 10000d;
            double cutoffFrequencyL3 = 1000d;
            double cutoffFrequencyH3 = 4000d;

            trueCoefficients3 = new double[][] {
                new double[] {0.2936737813016503, 0, -0.5873475626033006, 0, 0.2936737813016503},
                new double[] {1, -4.440892098500626E-16, -0.21055556842653445, -4.440892098500626E-16, 0.4507142092942022}
            };

            filterType4 = FilterType.Reject;
            countOfPasses4 = 4;
            order4 = 1;
            rippleSwing4 = 1 - 1 / System.Math.Sqrt(2);
            samplingRate4 = 10000d;
            double cutoffFrequencyL4 = 1000d;
            double cutoffFrequencyH4 = 4000d;

            // The second-row value 1.7763568394002505E-15 is above the 1e-15 threshold, so it is
            // compared whenever the computed value is also above it. The other residues in this
            // array fall below the threshold and are skipped.
            trueCoefficients4 = new double[][] {
                new double[] {0.1433747064579388, -5.974405606727894E-17, 0.2867494129158776, -5.974405606727894E-17, 0.1433747064579388},
                new double[] {1, 1.7763568394002505E-15, -0.680926860914047, -4.440892098500626E-16, 0.4919766784103607}
            };

            // Case 5's arrays equal case 1's to about 15 digits, mirroring the match between the
            // LF cases 1 and 5 above.
            filterType5 = FilterType.Band;
            countOfPasses5 = 2;
            order5 = 1;
            rippleSwing5 =  1 / System.Math.Sqrt(2);
            samplingRate5 = 10000d;
            double cutoffFrequencyL5 = 1000d;
            double cutoffFrequencyH5 = 4000d;

            trueCoefficients5 = new double[][] {
                new double[] {0.5791922201622677, 0, -0.5791922201622677},
                new double[] {1, -8.767503074033527E-17, -0.15838444032453527}
            };

            filterType6 = FilterType.Reject;
            countOfPasses6 = 2;
            order6 = 1;
            rippleSwing6 = 1 / System.Math.Sqrt(2);
            samplingRate6 = 10000d;
            double cutoffFrequencyL6 = 1000d;
            double cutoffFrequencyH6 = 4000d;

            trueCoefficients6 = new double[][] {
                new double[] {0.4208077798377314, -8.767503074033506E-17, 0.4208077798377314},
                new double[] {1, -8.767503074033506E-17, -0.15838444032453716}
            };

            filterType7 = FilterType.Band;
            countOfPasses7 = 4;
            order7 = 1;
            rippleSwing7 = 1 / System.Math.Sqrt(2);
            samplingRate7 = 10000d;
            double cutoffFrequencyL7 = 1000d;
            double cutoffFrequencyH7 = 4000d;

            // Case 7's second row matches case 4's to about 14 digits, and case 8's matches case
            // 3's. This is the same cross-pairing seen among the single-cutoff cases.
            trueCoefficients7 = new double[][] {
                new double[] {0.6866005912890397, -2.220446049250313E-16, -0.7997023567463241, -2.220446049250313E-16, 0.6866005912890397},
                new double[] {1, 6.661338147750939E-16, -0.680926860914045, -2.220446049250313E-16, 0.49197667841036014}
            };

            filterType8 = FilterType.Reject;
            countOfPasses8 = 4;
            order8 = 1;
            rippleSwing8 = 1 / System.Math.Sqrt(2);
            samplingRate8 = 10000d;
            double cutoffFrequencyL8 = 1000d;
            double cutoffFrequencyH8 = 4000d;

            // The value 1.5543122344752192E-15 in case 8's second row clears the guard's
            // threshold. It is therefore compared like a real coefficient whenever the computed
            // value is also above 1e-15.
            trueCoefficients8 = new double[][] {
                new double[] {0.6037134415185665, 0, 0.03273175783053128, 0, 0.6037134415185665},
                new double[] {1, 1.5543122344752192E-15, -0.21055556842653667, 1.1102230246251565E-16, 0.4507142092942004}
            };
            #endregion init

            #region Band_kind1_order1_passes2
            try
            {
                // In this overload countOfPasses is the third argument and order the fourth, the
                // reverse of the single-cutoff calls above; the lower and upper edges follow.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind, filterType, countOfPasses, order,
                    rippleSwing, samplingRate, cutoffFrequencyL, cutoffFrequencyH);

                // The loop bounds again come from the reference arrays. A computed row of three
                // entries against a five-entry reference throws IndexOutOfRangeException, which
                // the catch turns into a failure message.
                for (int i = 0; i < trueCoefficients.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients[i].Length; ++j)
                    {
                        // Only entries whose reference magnitude is above 1e-15 and whose computed
                        // magnitude is above 1e-15 go through the relative check. The reference rows
                        // hold exact zeros and rounding residues such as -8.77E-17 in the odd
                        // positions, and dividing by those would make the percentage meaningless.
                        // Entries that fail this guard are not compared at all.
                        if (Math.Abs(trueCoefficients[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients[i][j] - coefficients[i][j]) / trueCoefficients[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // Numbering restarts at 1 here. The signature text naming cutoffFrequencyL and
                // cutoffFrequencyH is what separates these failures from the single-cutoff cases
                // with the same numbers.
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #1 ({0})", e.Message));
            }
            #endregion Band_kind1_order1_passes2

            #region Reject_kind1_order1_passes2
            try
            {
                // In this two-pass Reject case the guard skips both -8.767503074033517E-17
                // residues, leaving two entries per row to compare.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind2, filterType2, countOfPasses2, order2,
                    rippleSwing2, samplingRate2, cutoffFrequencyL2, cutoffFrequencyH2);

                for (int i = 0; i < trueCoefficients2.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients2[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients2[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients2[i][j] - coefficients[i][j]) / trueCoefficients2[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #2 ({0})", e.Message));
            }
            #endregion Reject_kind1_order1_passes2

            #region Band_kind1_order1_passes4
            try
            {
                // In this four-pass Band case the guard skips the two zeros and the two -4.44E-16
                // residues out of ten reference entries, so six entries are compared.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind3, filterType3, countOfPasses3, order3,
                    rippleSwing3, samplingRate3, cutoffFrequencyL3, cutoffFrequencyH3);

                for (int i = 0; i < trueCoefficients3.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients3[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients3[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients3[i][j] - coefficients[i][j]) / trueCoefficients3[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #3 ({0})", e.Message));
            }
            #endregion Band_kind1_order1_passes4

            #region Reject_kind1_order1_passes4
            try
            {
                // In this four-pass Reject case six entries are clearly above the threshold. The
                // 1.78E-15 residue is also compared whenever its computed counterpart clears
                // 1e-15.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind4, filterType4, countOfPasses4, order4,
                    rippleSwing4, samplingRate4, cutoffFrequencyL4, cutoffFrequencyH4);

                for (int i = 0; i < trueCoefficients4.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients4[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients4[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients4[i][j] - coefficients[i][j]) / trueCoefficients4[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #4 ({0})", e.Message));
            }
            #endregion Reject_kind1_order1_passes4

            #region Band_kind2_order1_passes2
            try
            {
                // Kind 2 Band with two passes expects the same three-entry rows as case 1 of this
                // group, within the tolerance.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind5, filterType5, countOfPasses5, order5,
                    rippleSwing5, samplingRate5, cutoffFrequencyL5, cutoffFrequencyH5);

                for (int i = 0; i < trueCoefficients5.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients5[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients5[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients5[i][j] - coefficients[i][j]) / trueCoefficients5[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #5 ({0})", e.Message));
            }
            #endregion Band_kind2_order1_passes2

            #region Reject_kind2_order1_passes2
            try
            {
                // In kind 2 Reject with two passes, the non-residue reference entries differ from
                // case 2's only in the last two or three digits.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind6, filterType6, countOfPasses6, order6,
                    rippleSwing6, samplingRate6, cutoffFrequencyL6, cutoffFrequencyH6);

                for (int i = 0; i < trueCoefficients6.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients6[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients6[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients6[i][j] - coefficients[i][j]) / trueCoefficients6[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #6 ({0})", e.Message));
            }
            #endregion Reject_kind2_order1_passes2

            #region Band_kind2_order1_passes4
            try
            {
                // In kind 2 Band with four passes, the first row (0.6866..., -0.7997...,
                // 0.6866...) differs from case 3's, so at four passes the expected result depends
                // on kind.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind7, filterType7, countOfPasses7, order7,
                    rippleSwing7, samplingRate7, cutoffFrequencyL7, cutoffFrequencyH7);

                for (int i = 0; i < trueCoefficients7.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients7[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients7[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients7[i][j] - coefficients[i][j]) / trueCoefficients7[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #7 ({0})", e.Message));
            }
            #endregion Band_kind2_order1_passes4

            #region Reject_kind2_order1_passes4
            try
            {
                // In the last two-edge case, 0.03273175783053128 in the middle of the first row is
                // small but far above 1e-15. It gets the full relative check, with an absolute
                // slack of about 3.3e-9.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_1_Standard(kind8, filterType8, countOfPasses8, order8,
                    rippleSwing8, samplingRate8, cutoffFrequencyL8, cutoffFrequencyH8);

                for (int i = 0; i < trueCoefficients8.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients8[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients8[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients8[i][j] - coefficients[i][j]) / trueCoefficients8[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_1_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #8 ({0})", e.Message));
            }
            #endregion Reject_kind2_order1_passes4

            // This value must equal the overload count in the second header message. It counts
            // overloads, not cases or failures.
            return 2; // numbers of functions included in the testing
        }

        /// <summary>
        /// Performs autotest of '<seealso cref = "ChebyshevIIRF_Designing.GetCoefficients_2_Standard">GetCoefficients_2_Standard</seealso>' methods.
        /// </summary>
        /// <param name = "autoTestResult">The list of test messages; a failed test adds the signature of the method,
        /// the test number and the text of the exception.</param>
        /// <returns>Returns number of tested overloads.</returns>
        /// <include file='Comments.xml' path='Comments/AutoTest/Method[@name="GetCoefficients_2_Standard__ChebyshevIIRF_Designing"]'/>
        public static int testGetCoefficients_2_Standard__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // This method follows the same pattern as the one above: a start marker and a header
            // with the overload count, both added outside any try block.
            autoTestResult.Add("GetCoefficients_2_Standard__ChebyshevIIRF_Designing test called");

            #region initialization
            // One overload is exercised here, matching the value returned at the end.
            autoTestResult.Add("GetCoefficients_2_Standard__ChebyshevIIRF_Designing 1 overloads");

            // The tolerance is the same percentage as above. A computed entry passes while its
            // relative error stays at or below 1e-7, because only a larger value throws.
            const double error = 0.00001d;

            // 1 test
            int kind = 1;
            // Each case mirrors the same-numbered two-edge case of the previous method and copies
            // its reference arrays digit for digit. The band is given by centre and width instead
            // of lower and upper edges.
            FilterType filterType = FilterType.Band;
            int countOfPasses = 2;
            int order = 1;
            // The ripple values follow the same scheme: 1 - 1/√2 for kind 1 and 1/√2 for kind 2.
            double rippleSwing = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate = 10000d;
            // A centre of 2500 and width of 3000 correspond to the edges used earlier: 2500 -
            // 3000/2 = 1000 and 2500 + 3000/2 = 4000.
            double centerFrequency = 2500d;
            double bandWidth = 3000d;

            // Two passes give two three-entry rows. The zero and the residue in the middle are
            // skipped by the guard in the loop.
            double[][] trueCoefficients = {
                new double[] {0.5791922201622681, 0, -0.5791922201622681},
                new double[] {1, -8.767503074033517E-17, -0.15838444032453622}
            };

            // 2 test
            int kind2 = 1;
            // This Reject case uses the same centre and width as case 1, with a symmetric first
            // row.
            FilterType filterType2 = FilterType.Reject;
            int countOfPasses2 = 2;
            int order2 = 1;
            double rippleSwing2 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate2 = 10000d;
            double centerFrequency2 = 2500d;
            double bandWidth2 = 3000d;

            double[][] trueCoefficients2 = new double[][] {
                new double[] {0.4208077798377319, -8.767503074033517E-17, 0.4208077798377319},
                new double[] {1, -8.767503074033517E-17, -0.15838444032453622}
            };

            // 3 test
            int kind3 = 1;
            FilterType filterType3 = FilterType.Band;
            // Four passes give five-entry rows here too, as in the matching two-edge case.
            int countOfPasses3 = 4;
            int order3 = 1;
            double rippleSwing3 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate3 = 10000d;
            double centerFrequency3 = 2500d;
            double bandWidth3 = 3000d;

            double[][] trueCoefficients3 = new double[][] {
                new double[] {0.2936737813016503, 0, -0.5873475626033006, 0, 0.2936737813016503},
                new double[] {1, -4.440892098500626E-16, -0.21055556842653445, -4.440892098500626E-16, 0.4507142092942022}
            };

            // 4 test
            int kind4 = 1;
            FilterType filterType4 = FilterType.Reject;
            int countOfPasses4 = 4;
            int order4 = 1;
            double rippleSwing4 = 1 - 1 / System.Math.Sqrt(2);
            double samplingRate4 = 10000d;
            double centerFrequency4 = 2500d;
            double bandWidth4 = 3000d;

            double[][] trueCoefficients4 = new double[][] {
                new double[] {0.1433747064579388, -5.974405606727894E-17, 0.2867494129158776, -5.974405606727894E-17, 0.1433747064579388},
                new double[] {1, 1.7763568394002505E-15, -0.680926860914047, -4.440892098500626E-16, 0.4919766784103607}
            };

            // 5 test
            int kind5 = 2;
            // Cases 5 to 8 switch to kind 2 with ripple 1/√2 and otherwise repeat cases 1 to 4.
            FilterType filterType5 = FilterType.Band;
            int countOfPasses5 = 2;
            int order5 = 1;
            double rippleSwing5 = 1 / System.Math.Sqrt(2);
            double samplingRate5 = 10000d;
            double centerFrequency5 = 2500d;
            double bandWidth5 = 3000d;

            double[][] trueCoefficients5 = new double[][] {
                new double[] {0.5791922201622677, 0, -0.5791922201622677},
                new double[] {1, -8.767503074033527E-17, -0.15838444032453527}
            };

            // 6 test
            int kind6 = 2;
            FilterType filterType6 = FilterType.Reject;
            int countOfPasses6 = 2;
            int order6 = 1;
            double rippleSwing6 = 1 / System.Math.Sqrt(2);
            double samplingRate6 = 10000d;
            double centerFrequency6 = 2500d;
            double bandWidth6 = 3000d;

            double[][] trueCoefficients6 = new double[][] {
                new double[] {0.4208077798377314, -8.767503074033506E-17, 0.4208077798377314},
                new double[] {1, -8.767503074033506E-17, -0.15838444032453716}
            };

            // 7 test
            int kind7 = 2;
            FilterType filterType7 = FilterType.Band;
            // Four passes with kind 2 expect a first row different from case 3's, just as in the
            // two-edge group.
            int countOfPasses7 = 4;
            int order7 = 1;
            double rippleSwing7 = 1 / System.Math.Sqrt(2);
            double samplingRate7 = 10000d;
            double centerFrequency7 = 2500d;
            double bandWidth7 = 3000d;

            double[][] trueCoefficients7 = new double[][] {
                new double[] {0.6866005912890397, -2.220446049250313E-16, -0.7997023567463241, -2.220446049250313E-16, 0.6866005912890397},
                new double[] {1, 6.661338147750939E-16, -0.680926860914045, -2.220446049250313E-16, 0.49197667841036014}
            };

            // 8 test
            int kind8 = 2;
            FilterType filterType8 = FilterType.Reject;
            int countOfPasses8 = 4;
            int order8 = 1;
            double rippleSwing8 = 1 / System.Math.Sqrt(2);
            double samplingRate8 = 10000d;
            double centerFrequency8 = 2500d;
            double bandWidth8 = 3000d;

            double[][] trueCoefficients8 = new double[][] {
                new double[] {0.6037134415185665, 0, 0.03273175783053128, 0, 0.6037134415185665},
                new double[] {1, 1.5543122344752192E-15, -0.21055556842653667, 1.1102230246251565E-16, 0.4507142092942004}
            };
            #endregion init

            #region Band_kind1_order1_passes2
            try
            {
                // The argument order for this overload is kind, type, countOfPasses, order,
                // ripple, sampling rate, centre frequency and bandwidth.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind, filterType, countOfPasses, order,
                    rippleSwing, samplingRate, centerFrequency, bandWidth);

                // As before, the loop bounds come from the reference rows, so a shorter computed
                // row throws and is logged.
                for (int i = 0; i < trueCoefficients.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients[i].Length; ++j)
                    {
                        // Same guard as in the edge-based cases: reference entries with magnitude
                        // up to 1e-15, and computed magnitudes up to 1e-15, are not compared.
                        if (Math.Abs(trueCoefficients[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients[i][j] - coefficients[i][j]) / trueCoefficients[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The message names the centre-and-width overload, so these failures stay distinct
                // from the edge-based ones with the same case numbers.
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #1 ({0})", e.Message));
            }
            #endregion Band_kind1_order1_passes2

            #region Reject_kind1_order1_passes2
            try
            {
                // Case 2 is Reject with two passes; four of its six reference entries clear the
                // guard.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind2, filterType2, countOfPasses2, order2,
                    rippleSwing2, samplingRate2, centerFrequency2, bandWidth2);

                for (int i = 0; i < trueCoefficients2.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients2[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients2[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients2[i][j] - coefficients[i][j]) / trueCoefficients2[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #2 ({0})", e.Message));
            }
            #endregion Reject_kind1_order1_passes2

            #region Band_kind1_order1_passes4
            try
            {
                // Case 3 is Band with four passes; six of its ten reference entries clear the
                // guard.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind3, filterType3, countOfPasses3, order3,
                    rippleSwing3, samplingRate3, centerFrequency3, bandWidth3);

                for (int i = 0; i < trueCoefficients3.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients3[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients3[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients3[i][j] - coefficients[i][j]) / trueCoefficients3[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #3 ({0})", e.Message));
            }
            #endregion Band_kind1_order1_passes4

            #region Reject_kind1_order1_passes4
            try
            {
                // In case 4 the 1.78E-15 residue in the second row clears the threshold, as in the
                // edge-based case 4.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind4, filterType4, countOfPasses4, order4,
                    rippleSwing4, samplingRate4, centerFrequency4, bandWidth4);

                for (int i = 0; i < trueCoefficients4.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients4[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients4[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients4[i][j] - coefficients[i][j]) / trueCoefficients4[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #4 ({0})", e.Message));
            }
            #endregion Reject_kind1_order1_passes4

            #region Band_kind2_order1_passes2
            try
            {
                // Case 5 is kind 2 Band with two passes, checked against the same digits as case 5
                // of the edge-based group.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind5, filterType5, countOfPasses5, order5,
                    rippleSwing5, samplingRate5, centerFrequency5, bandWidth5);

                for (int i = 0; i < trueCoefficients5.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients5[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients5[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients5[i][j] - coefficients[i][j]) / trueCoefficients5[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #5 ({0})", e.Message));
            }
            #endregion Band_kind2_order1_passes2

            #region Reject_kind2_order1_passes2
            try
            {
                // Case 6 is kind 2 Reject with two passes.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind6, filterType6, countOfPasses6, order6,
                    rippleSwing6, samplingRate6, centerFrequency6, bandWidth6);

                for (int i = 0; i < trueCoefficients6.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients6[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients6[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients6[i][j] - coefficients[i][j]) / trueCoefficients6[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #6 ({0})", e.Message));
            }
            #endregion Reject_kind2_order1_passes2

            #region Band_kind2_order1_passes4
            try
            {
                // In case 7, kind 2 Band with four passes, the second row matches case 4's to
                // about 14 digits.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind7, filterType7, countOfPasses7, order7,
                    rippleSwing7, samplingRate7, centerFrequency7, bandWidth7);

                for (int i = 0; i < trueCoefficients7.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients7[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients7[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients7[i][j] - coefficients[i][j]) / trueCoefficients7[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #7 ({0})", e.Message));
            }
            #endregion Band_kind2_order1_passes4

            #region Reject_kind2_order1_passes4
            try
            {
                // In case 8, kind 2 Reject with four passes, the 1.55E-15 residue clears the
                // threshold, and the small middle value 0.0327... gets the full check.
                double[][] coefficients = ChebyshevIIRF_Designing.
                GetCoefficients_2_Standard(kind8, filterType8, countOfPasses8, order8,
                    rippleSwing8, samplingRate8, centerFrequency8, bandWidth8);

                for (int i = 0; i < trueCoefficients8.Length; ++i)
                {
                    for (int j = 0; j < trueCoefficients8[i].Length; ++j)
                    {
                        if (Math.Abs(trueCoefficients8[i][j]) > 1e-15 && Math.Abs(coefficients[i][j]) > 1e-15)
                            if ((System.Math.Abs((trueCoefficients8[i][j] - coefficients[i][j]) / trueCoefficients8[i][j]) * 100d > error))
                                throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // This is the last possible failure message. Whatever it holds, the method still
                // returns the overload count below.
                autoTestResult.Add(string.Format("GetCoefficients_2_Standard(int kind, FilterType type, int order, " +
                    "int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth) in test #8 ({0})", e.Message));
            }
            #endregion Reject_kind2_order1_passes4

            // This must equal the count in the second header message of this method.
            return 1; // numbers of functions included in the testing
        }
    }
}

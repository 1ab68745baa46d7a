/*
 * Checks both overloads of ChebyshevIIRF_Designing.GetParams_1 against fixed coefficient tables,
 * and records each failure as a line in the caller's list. The method runs two blocks of eight
 * cases. The first block covers low- and high-pass designs of order 1 and 3. The second block
 * reuses the same local variables for band and reject designs of order 2 and 4. Every case builds
 * a parameter object, passes it to ChebyshevIIRF_Designing.GetCoefficients, and compares the
 * returned jagged array element by element against the expected table. Each case sits in its own
 * try block, so one failure is reported and the remaining cases still run.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Results travel only through autoTestResult: two header lines come first, then one line
        /// for each case that throws or mismatches. A clean run therefore leaves exactly two new
        /// entries. The list is only appended to, never reassigned. A null list throws at the first
        /// Add, which sits outside every try block, so that exception reaches the caller.
        /// </summary>
        public static int testGetParams_1__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // Added unconditionally before any calculation, so the caller sees this line even if
            // every case later fails.
            autoTestResult.Add("GetParams_1__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("GetParams_1__ChebyshevIIRF_Designing 2 overloads");

            // Tolerance in percent of relative error: a case fails when |expected - calc| /
            // |expected| * 100 > 1e-5, i.e. a relative error above 1e-7. For the expected value
            // 0.4112904481506228, a difference larger than about 4.1e-8 fails.
            double eps = 1e-5;

            // #1
            int kind_1 = 1;
            // The kind_N values set in this block (1 for cases #1 to #4, 2 for #5 to #8) are never
            // reassigned later, so the second block inherits them.
            FilterType type_1 = FilterType.LF;
            int order_1 = 1;
            int countOfPasses_1 = 1;
            double rippleSwing_1 = 10000;
            // Every case in both blocks uses this same sampling rate. Only kind, type, order and
            // the cutoff value vary between cases.
            double samplingRate_1 = 0.45261611671;
            // For the kind-1 cases the cutoff is derived from the sampling rate: 1 - 0.45261611671
            // = 0.54738388329.
            double cutoffFrequency_1 = 1 - samplingRate_1;
            double cutoffGain_1 = 3000;
            // Each expected table has two rows of order + 1 entries, and the second row begins
            // with 1. For this order-1 low-pass case, the first row holds two equal values.
            double[][] expected_expr_1 = new[] { new[] { 0.4112904481506228, 0.4112904481506228 }, new[] { 1, -0.17741910369875438 } };
            // #2
            int kind_2 = 1;
            FilterType type_2 = FilterType.HF;
            int order_2 = 1;
            int countOfPasses_2 = 1;
            double rippleSwing_2 = 10000;
            double samplingRate_2 = 0.45261611671;
            double cutoffFrequency_2 = 1 - samplingRate_2;
            double cutoffGain_2 = 3000;
            // In this high-pass case, the first row's two entries are equal in magnitude and
            // opposite in sign, unlike the equal pair in the low-pass case #1.
            double[][] expected_expr_2 = new[] { new[] { 0.26942343084486775, -0.26942343084486775 }, new[] { 1, 0.4611531383102644 } };
            // #3
            int kind_3 = 1;
            FilterType type_3 = FilterType.LF;
            int order_3 = 3;
            int countOfPasses_3 = 1;
            double rippleSwing_3 = 10000;
            double samplingRate_3 = 0.45261611671;
            double cutoffFrequency_3 = 1 - samplingRate_3;
            double cutoffGain_3 = 3000;
            // Order 3 gives four entries per row. The first row is symmetric: 0.1002, 0.3006,
            // 0.3006, 0.1002.
            double[][] expected_expr_3 = new[] { new[] { 0.10018718813527192, 0.3005615644058157, 0.3005615644058157, 0.10018718813527192 }, new[] { 1, -0.28316104942487924, 0.6119232303657375, -0.5272646758586826 } };
            // #4
            int kind_4 = 1;
            FilterType type_4 = FilterType.HF;
            int order_4 = 3;
            int countOfPasses_4 = 1;
            double rippleSwing_4 = 10000;
            double samplingRate_4 = 0.45261611671;
            double cutoffFrequency_4 = 1 - samplingRate_4;
            double cutoffGain_4 = 3000;
            // The first row alternates sign with mirrored magnitudes, the same pattern as the
            // order-1 high-pass case but with four entries.
            double[][] expected_expr_4 = new[] { new[] { 0.028457541519584684, -0.08537262455875405, 0.08537262455875405, -0.028457541519584684 }, new[] { 1, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524 } };
            // #5
            int kind_5 = 2;
            FilterType type_5 = FilterType.LF;
            int order_5 = 1;
            int countOfPasses_5 = 1;
            double rippleSwing_5 = 10000;
            double samplingRate_5 = 0.45261611671;
            // For the kind-2 cases the cutoff is the sampling rate itself, 0.45261611671, rather
            // than 1 minus it.
            double cutoffFrequency_5 = samplingRate_5;
            double cutoffGain_5 = 3000;
            // This table is identical to case #1. At order 1, kind 2 with cutoff 0.45261611671 is
            // expected to give the same coefficients as kind 1 with cutoff 0.54738388329.
            double[][] expected_expr_5 = new[] { new[] { 0.4112904481506228, 0.4112904481506228 }, new[] { 1, -0.17741910369875438 } };
            // #6
            int kind_6 = 2;
            FilterType type_6 = FilterType.HF;
            int order_6 = 1;
            int countOfPasses_6 = 1;
            double rippleSwing_6 = 10000;
            double samplingRate_6 = 0.45261611671;
            double cutoffFrequency_6 = samplingRate_6;
            double cutoffGain_6 = 3000;
            // This table is identical to case #2, mirroring the equality between #5 and #1.
            double[][] expected_expr_6 = new[] { new[] { 0.26942343084486775, -0.26942343084486775 }, new[] { 1, 0.4611531383102644 } };
            // #7
            int kind_7 = 2;
            FilterType type_7 = FilterType.LF;
            int order_7 = 3;
            int countOfPasses_7 = 1;
            double rippleSwing_7 = 10000;
            double samplingRate_7 = 0.45261611671;
            double cutoffFrequency_7 = samplingRate_7;
            double cutoffGain_7 = 3000;
            // Unlike order 1, this order-3 table differs from case #3, so here the kind and cutoff
            // choice is expected to change the result.
            double[][] expected_expr_7 = new[] { new[] { 0.5446912698253252, 1.0161427070287585, 1.0161427070287585, 0.5446912698253252 }, new[] { 1, 0.9747484631398343, 0.8556636963635341, 0.2912557942047989 } };
            // #8
            int kind_8 = 2;
            FilterType type_8 = FilterType.HF;
            int order_8 = 3;
            int countOfPasses_8 = 1;
            double rippleSwing_8 = 10000;
            double samplingRate_8 = 0.45261611671;
            double cutoffFrequency_8 = samplingRate_8;
            double cutoffGain_8 = 3000;
            double[][] expected_expr_8 = new[] { new[] { 0.4037385368750083, -0.26337173367751593, 0.26337173367751593, -0.4037385368750083 }, new[] { 1, 0.30675383900172665, 0.5238441306372861, -0.11713024946948891 } };
            // A separate try per case means an exception in one case, whether a mismatch or a
            // failure inside the library calls, is logged and control moves on to the next case.
            try
            {
                #region #1 calculations
                // Arguments are passed positionally in the order kind, type, order, countOfPasses,
                // cutoffFrequency, rippleSwing, cutoffGain, samplingRate. Reordering the local
                // variables here changes which value lands in which parameter.
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_1, type_1, order_1, countOfPasses_1, cutoffFrequency_1, rippleSwing_1, cutoffGain_1, samplingRate_1);
                // The returned array is read only at the indices present in the expected table.
                double[][] calc_1 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #1 asserting
                // The loop bounds come from the expected table. A shorter result row throws
                // IndexOutOfRangeException, which is caught and logged. Extra entries in the
                // result are never examined. No expected value in this block is zero: a zero would
                // make the quotient infinite (a failure), or NaN if calc were also zero, and a NaN
                // comparison is false, so that entry would pass.
                for (int i = 0; i < expected_expr_1.Length; i++)
                    for (int j = 0; j < expected_expr_1[i].Length; j++)
                        if (Math.Abs((expected_expr_1[i][j] - calc_1[i][j]) / expected_expr_1[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                // Every mismatch produces the same message, so the log identifies the overload and
                // case number but not which coefficient differed. The parenthesised signature text
                // is only a label.
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #1 ({0})", e.Message));
            }
            try
            {
                #region #2 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_2, type_2, order_2, countOfPasses_2, cutoffFrequency_2, rippleSwing_2, cutoffGain_2, samplingRate_2);
                double[][] calc_2 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #2 asserting
                for (int i = 0; i < expected_expr_2.Length; i++)
                    for (int j = 0; j < expected_expr_2[i].Length; j++)
                        if (Math.Abs((expected_expr_2[i][j] - calc_2[i][j]) / expected_expr_2[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #2 ({0})", e.Message));
            }
            try
            {
                #region #3 calculations
                // Same flow as the earlier cases, now with order 3, so eight coefficients are
                // compared.
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_3, type_3, order_3, countOfPasses_3, cutoffFrequency_3, rippleSwing_3, cutoffGain_3, samplingRate_3);
                double[][] calc_3 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #3 asserting
                // All four entries in each row are nonzero, so the unguarded relative check is
                // well defined for every element.
                for (int i = 0; i < expected_expr_3.Length; i++)
                    for (int j = 0; j < expected_expr_3[i].Length; j++)
                        if (Math.Abs((expected_expr_3[i][j] - calc_3[i][j]) / expected_expr_3[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #3 ({0})", e.Message));
            }
            try
            {
                #region #4 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_4, type_4, order_4, countOfPasses_4, cutoffFrequency_4, rippleSwing_4, cutoffGain_4, samplingRate_4);
                double[][] calc_4 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #4 asserting
                for (int i = 0; i < expected_expr_4.Length; i++)
                    for (int j = 0; j < expected_expr_4[i].Length; j++)
                        if (Math.Abs((expected_expr_4[i][j] - calc_4[i][j]) / expected_expr_4[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #4 ({0})", e.Message));
            }
            try
            {
                #region #5 calculations
                // The first of the kind-2 cases; it reuses the kind-1 comparison flow unchanged.
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_5, type_5, order_5, countOfPasses_5, cutoffFrequency_5, rippleSwing_5, cutoffGain_5, samplingRate_5);
                double[][] calc_5 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #5 asserting
                for (int i = 0; i < expected_expr_5.Length; i++)
                    for (int j = 0; j < expected_expr_5[i].Length; j++)
                        if (Math.Abs((expected_expr_5[i][j] - calc_5[i][j]) / expected_expr_5[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #5 ({0})", e.Message));
            }
            try
            {
                #region #6 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_6, type_6, order_6, countOfPasses_6, cutoffFrequency_6, rippleSwing_6, cutoffGain_6, samplingRate_6);
                double[][] calc_6 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #6 asserting
                for (int i = 0; i < expected_expr_6.Length; i++)
                    for (int j = 0; j < expected_expr_6[i].Length; j++)
                        if (Math.Abs((expected_expr_6[i][j] - calc_6[i][j]) / expected_expr_6[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #6 ({0})", e.Message));
            }
            try
            {
                #region #7 calculations
                // For kind 2 at order 3, a pass shows that the kind-dependent result differs from
                // case #3 as the table expects.
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_7, type_7, order_7, countOfPasses_7, cutoffFrequency_7, rippleSwing_7, cutoffGain_7, samplingRate_7);
                double[][] calc_7 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #7 asserting
                for (int i = 0; i < expected_expr_7.Length; i++)
                    for (int j = 0; j < expected_expr_7[i].Length; j++)
                        if (Math.Abs((expected_expr_7[i][j] - calc_7[i][j]) / expected_expr_7[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #7 ({0})", e.Message));
            }
            try
            {
                #region #8 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_8, type_8, order_8, countOfPasses_8, cutoffFrequency_8, rippleSwing_8, cutoffGain_8, samplingRate_8);
                double[][] calc_8 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #8 asserting
                // Relative error is taken against each expected entry. Small-magnitude entries
                // such as -0.117 therefore tolerate a proportionally smaller absolute difference,
                // about 1.2e-8 here.
                for (int i = 0; i < expected_expr_8.Length; i++)
                    for (int j = 0; j < expected_expr_8[i].Length; j++)
                        if (Math.Abs((expected_expr_8[i][j] - calc_8[i][j]) / expected_expr_8[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                // Last case of the first block. Control reaches the second block whether or not
                // any case above failed.
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) in test #8 ({0})", e.Message));
            }
            // #1
            type_1 = FilterType.Band;
            // The second block reassigns only type, order, passes, ripple, sampling rate and
            // cutoff. kind_N keeps its first-block value, and cutoffGain_N is not passed to this
            // overload. Changing kind_N above therefore also changes these cases.
            order_1 = 2;
            countOfPasses_1 = 1;
            rippleSwing_1 = 10000;
            samplingRate_1 = 0.45261611671;
            cutoffFrequency_1 = 1 - samplingRate_1;
            // The band edges are the same 1000 and 4000 in every second-block case.
            double cutoffFrequencyL_1 = 1000;
            double cutoffFrequencyH_1 = 4000;
            // Order 2 gives three entries per row. The nonzero values equal in magnitude those of
            // the order-1 low-pass case. The middle entries are an exact 0 and a value of about
            // 1.2e-16, and the zero guard below skips both.
            expected_expr_1 = new[] { new[] { 0.4112904481506228, 0, -0.4112904481506228 }, new[] { 1, -1.226572571339495E-16, 0.17741910369875438 } };
            // #2
            type_2 = FilterType.Reject;
            order_2 = 2;
            countOfPasses_2 = 1;
            rippleSwing_2 = 10000;
            samplingRate_2 = 0.45261611671;
            cutoffFrequency_2 = 1 - samplingRate_2;
            double cutoffFrequencyL_2 = 1000;
            double cutoffFrequencyH_2 = 4000;
            // The magnitudes match the order-1 high-pass case #2. The middle entries of about
            // 5.6e-17 fall below the 1e-15 guard and are not checked.
            expected_expr_2 = new[] { new[] { 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775 }, new[] { 1, -5.613419882731051E-17, -0.4611531383102644 } };
            // #3
            type_3 = FilterType.Band;
            order_3 = 4;
            countOfPasses_3 = 1;
            rippleSwing_3 = 10000;
            samplingRate_3 = 0.45261611671;
            cutoffFrequency_3 = 1 - samplingRate_3;
            double cutoffFrequencyL_3 = 1000;
            double cutoffFrequencyH_3 = 4000;
            // Order 4 gives five entries per row. The value -3.33e-15 exceeds the 1e-15 guard, so
            // it is still compared by relative error unless the computed value drops to 1e-15 or
            // below.
            expected_expr_3 = new[]
            {
                new[]
                {0.18914585035343637, 0, -0.37829170070687274, 0, 0.18914585035343637},
                new[]
                {1, -3.3306690738754696E-15, -0.04897849239665275, 1.5543122344752192E-15, 0.6226000782323383}
            };
            // #4
            type_4 = FilterType.Reject;
            order_4 = 4;
            countOfPasses_4 = 1;
            rippleSwing_4 = 10000;
            samplingRate_4 = 0.45261611671;
            cutoffFrequency_4 = 1 - samplingRate_4;
            double cutoffFrequencyL_4 = 1000;
            double cutoffFrequencyH_4 = 4000;
            // The first and last entries of the first row are equal and the centre one is doubled
            // (0.0865, 0.1730, 0.0865). The odd-position entries are rounding-sized values.
            expected_expr_4 = new[]
            {
                new[] {0.08647664997932251, -3.60347089979275E-17, 0.17295329995864503, -3.60347089979275E-17, 0.08647664997932251},
                new[]
                {1, -1.1102230246251565E-15, -0.9088865941303775, 8.881784197001252E-16, 0.6731249567225767}
            };
            // #5
            type_5 = FilterType.Band;
            order_5 = 2;
            countOfPasses_5 = 1;
            rippleSwing_5 = 10000;
            samplingRate_5 = 0.45261611671;
            cutoffFrequency_5 = samplingRate_5;
            double cutoffFrequencyL_5 = 1000;
            double cutoffFrequencyH_5 = 4000;
            // Identical to second-block case #1, mirroring the order-1 equality seen between the
            // first block's cases #1 and #5.
            expected_expr_5 = new[] { new[] { 0.4112904481506228, 0, -0.4112904481506228 }, new[] { 1, -1.226572571339495E-16, 0.17741910369875438 } };
            // #6
            type_6 = FilterType.Reject;
            order_6 = 2;
            countOfPasses_6 = 1;
            rippleSwing_6 = 10000;
            samplingRate_6 = 0.45261611671;
            cutoffFrequency_6 = samplingRate_6;
            double cutoffFrequencyL_6 = 1000;
            double cutoffFrequencyH_6 = 4000;
            expected_expr_6 = new[] { new[] { 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775 }, new[] { 1, -5.613419882731051E-17, -0.4611531383102644 } };
            // #7
            type_7 = FilterType.Band;
            order_7 = 4;
            countOfPasses_7 = 1;
            rippleSwing_7 = 10000;
            samplingRate_7 = 0.45261611671;
            cutoffFrequency_7 = samplingRate_7;
            double cutoffFrequencyL_7 = 1000;
            double cutoffFrequencyH_7 = 4000;
            // Unlike order 2, this order-4 table differs from case #3, just as order 3 did in the
            // first block.
            expected_expr_7 = new[]
            {
                new[]
                {0.5305919544926774, -2.220446049250313E-16, -0.6179948602750438, -2.220446049250313E-16, 0.5305919544926774},
                new[]
                {1, -1.3322676295501878E-15, -0.3500033620071129, 1.1102230246251565E-16, 0.32917540725328615}
            };
            // #8
            type_8 = FilterType.Reject;
            order_8 = 4;
            countOfPasses_8 = 1;
            rippleSwing_8 = 10000;
            samplingRate_8 = 0.45261611671;
            cutoffFrequency_8 = samplingRate_8;
            double cutoffFrequencyL_8 = 1000;
            double cutoffFrequencyH_8 = 4000;
            // The first row has exact zeros at the odd positions. Those entries are skipped by the
            // guard rather than divided by.
            expected_expr_8 = new[]
            {
                new[] {0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295},
                new[]
                {1, 1.5543122344752192E-15, -0.47445146187030374, -7.771561172376096E-16, 0.3428116434243846}
            };

            // Same one-try-per-case isolation as the first block.
            try
            {
                #region #1 calculations
                // The nine-argument overload takes kind, type, order, countOfPasses,
                // cutoffFrequency, rippleSwing, cutoffFrequencyL, cutoffFrequencyH, samplingRate
                // in that positional order.
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_1, type_1, order_1, countOfPasses_1, cutoffFrequency_1, rippleSwing_1, cutoffFrequencyL_1, cutoffFrequencyH_1, samplingRate_1);
                double[][] calc_1 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #1 asserting
                // An element is compared only when both the expected and computed magnitudes
                // exceed 1e-15; otherwise it is skipped, which avoids dividing by an expected 0.
                // For example, expected -1.2266e-16 is never checked, and a computed 1e-16 against
                // an expected 0.41 also passes silently. Passing elements use the same 1e-7
                // relative tolerance.
                for (int i = 0; i < expected_expr_1.Length; i++)
                    for (int j = 0; j < expected_expr_1[i].Length; j++)
                        if ((Math.Abs(expected_expr_1[i][j]) > 1e-15 && Math.Abs(calc_1[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_1[i][j] - calc_1[i][j]) / expected_expr_1[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                // The label lists cutoffFrequencyL and cutoffFrequencyH, which is what separates
                // these second-block entries in the log from the first block's entries with the
                // same case number.
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #1 ({0})", e.Message));
            }
            try
            {
                #region #2 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_2, type_2, order_2, countOfPasses_2, cutoffFrequency_2, rippleSwing_2, cutoffFrequencyL_2, cutoffFrequencyH_2, samplingRate_2);
                double[][] calc_2 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #2 asserting
                // With the guard, only the four entries of magnitude 0.269 or 0.461 can fail this
                // case.
                for (int i = 0; i < expected_expr_2.Length; i++)
                    for (int j = 0; j < expected_expr_2[i].Length; j++)
                        if ((Math.Abs(expected_expr_2[i][j]) > 1e-15 && Math.Abs(calc_2[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_2[i][j] - calc_2[i][j]) / expected_expr_2[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #2 ({0})", e.Message));
            }
            try
            {
                #region #3 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_3, type_3, order_3, countOfPasses_3, cutoffFrequency_3, rippleSwing_3, cutoffFrequencyL_3, cutoffFrequencyH_3, samplingRate_3);
                double[][] calc_3 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #3 asserting
                // Besides the large coefficients, the -3.33e-15 and 1.55e-15 entries pass the
                // guard whenever the computed values also exceed 1e-15, and are then held to the
                // 1e-7 relative tolerance.
                for (int i = 0; i < expected_expr_3.Length; i++)
                    for (int j = 0; j < expected_expr_3[i].Length; j++)
                        if ((Math.Abs(expected_expr_3[i][j]) > 1e-15 && Math.Abs(calc_3[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_3[i][j] - calc_3[i][j]) / expected_expr_3[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #3 ({0})", e.Message));
            }
            try
            {
                #region #4 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_4, type_4, order_4, countOfPasses_4, cutoffFrequency_4, rippleSwing_4, cutoffFrequencyL_4, cutoffFrequencyH_4, samplingRate_4);
                double[][] calc_4 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #4 asserting
                // Here the -3.6e-17 first-row entries are skipped, while the -1.11e-15 and
                // 8.88e-15 second-row entries are large enough to be checked.
                for (int i = 0; i < expected_expr_4.Length; i++)
                    for (int j = 0; j < expected_expr_4[i].Length; j++)
                        if ((Math.Abs(expected_expr_4[i][j]) > 1e-15 && Math.Abs(calc_4[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_4[i][j] - calc_4[i][j]) / expected_expr_4[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #4 ({0})", e.Message));
            }
            try
            {
                #region #5 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_5, type_5, order_5, countOfPasses_5, cutoffFrequency_5, rippleSwing_5, cutoffFrequencyL_5, cutoffFrequencyH_5, samplingRate_5);
                double[][] calc_5 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #5 asserting
                // Kind 2 with cutoff equal to the sampling rate is expected to reproduce case #1
                // of this block exactly.
                for (int i = 0; i < expected_expr_5.Length; i++)
                    for (int j = 0; j < expected_expr_5[i].Length; j++)
                        if ((Math.Abs(expected_expr_5[i][j]) > 1e-15 && Math.Abs(calc_5[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_5[i][j] - calc_5[i][j]) / expected_expr_5[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #5 ({0})", e.Message));
            }
            try
            {
                #region #6 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_6, type_6, order_6, countOfPasses_6, cutoffFrequency_6, rippleSwing_6, cutoffFrequencyL_6, cutoffFrequencyH_6, samplingRate_6);
                double[][] calc_6 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #6 asserting
                // Expected to match case #2 of this block, just as case #5 matched case #1.
                for (int i = 0; i < expected_expr_6.Length; i++)
                    for (int j = 0; j < expected_expr_6[i].Length; j++)
                        if ((Math.Abs(expected_expr_6[i][j]) > 1e-15 && Math.Abs(calc_6[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_6[i][j] - calc_6[i][j]) / expected_expr_6[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #6 ({0})", e.Message));
            }
            try
            {
                #region #7 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_7, type_7, order_7, countOfPasses_7, cutoffFrequency_7, rippleSwing_7, cutoffFrequencyL_7, cutoffFrequencyH_7, samplingRate_7);
                double[][] calc_7 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #7 asserting
                // Of the small entries, -2.22e-16 and 1.11e-16 are skipped, while -1.33e-15 is
                // checked whenever the computed value also exceeds the guard.
                for (int i = 0; i < expected_expr_7.Length; i++)
                    for (int j = 0; j < expected_expr_7[i].Length; j++)
                        if ((Math.Abs(expected_expr_7[i][j]) > 1e-15 && Math.Abs(calc_7[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_7[i][j] - calc_7[i][j]) / expected_expr_7[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #7 ({0})", e.Message));
            }
            try
            {
                #region #8 calculations
                ChebyshevIIRF_Params chebyshevIIRF_Params = ChebyshevIIRF_Designing.GetParams_1(
                    kind_8, type_8, order_8, countOfPasses_8, cutoffFrequency_8, rippleSwing_8, cutoffFrequencyL_8, cutoffFrequencyH_8, samplingRate_8);
                double[][] calc_8 = ChebyshevIIRF_Designing.GetCoefficients(chebyshevIIRF_Params);
                #endregion

                #region #8 asserting
                // The exact zeros and the -7.77e-16 entry are skipped; 1.55e-15 is checked when
                // the computed magnitude also exceeds 1e-15.
                for (int i = 0; i < expected_expr_8.Length; i++)
                    for (int j = 0; j < expected_expr_8[i].Length; j++)
                        if ((Math.Abs(expected_expr_8[i][j]) > 1e-15 && Math.Abs(calc_8[i][j]) > 1e-15) &&
                            Math.Abs((expected_expr_8[i][j] - calc_8[i][j]) / expected_expr_8[i][j]) * 100 > eps)
                            throw new System.Exception("Error in calculations!");
                #endregion
            }
            catch (System.Exception e)
            {
                // Last logged failure point. Nothing after it depends on whether any case passed.
                autoTestResult.Add(string.Format("GetParams_1(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain) in test #8 ({0})", e.Message));
            }
            // Returns 2 regardless of results, matching the two overloads announced in the header
            // message. Pass or fail must be read from the list.
            return 2;
        }
    }
}

/*
 * Checks the Chebyshev IIR filter designer's z-transform against stored reference coefficients and
 * appends one text line per failing case to a list the caller supplies. Sixteen parameter sets are
 * built first with ChebyshevIIRF_Designing.GetParams_1. They cover low-pass, high-pass, band and
 * reject filters of orders 1 to 4, each under two values of its first argument. Each case then
 * calls ZTransform, reads the numerator and denominator coefficients of the returned
 * FractionallyRationalFunction, and compares them entry by entry within a relative tolerance. A
 * mismatch or an exception inside a case becomes one list entry carrying the test number, and the
 * next case still runs.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Entries are appended to the list the caller passes in; the method never assigns a new
        /// list to it. Besides the two header lines added at the start, only failing cases add
        /// entries, so a run in which every case passes adds exactly those two lines.
        /// </summary>
        public static int testZTransform__ChebyshevIIRF_Designing(
            ref List<string> autoTestResult)
        {
            // This call is outside every try block, so a null list makes the method throw here
            // before any test runs.
            autoTestResult.Add(
                "ZTransform__ChebyshevIIRF_Designing test called");

            //
            // 1 overloads
            //

            autoTestResult.Add(
                "ZTransform__ChebyshevIIRF_Designing 1 overloads");

            // Tolerance in percent: a coefficient fails when |expected − actual| / |expected| ×
            // 100 exceeds 1e-5, which is a relative error above 1e-7. For test 1's expected
            // 0.4112904481506228, that allows an absolute deviation of about 4.1e-8.
            double criterion = 1e-5;

            #region ZTransform(ChebyshevIIRF_Params filterParams)

            //
            // Test 1
            //

            // LowFrequency, FilterOrder = 1, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_1 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.LF, 
                1, 1, 1 - 0.45261611671, 10000, 3000,
                0.45261611671);

            // Row 0 holds the expected numerator and row 1 the denominator, matching how actResult
            // is filled from Numerator and Denominator below; each row has order + 1 entries. The
            // numerator sums to 0.8225808963012456 and the denominator to 1 − 0.17741910369875438
            // = 0.8225808963012456, so the reference has unit gain at z = 1.
            double[][] expResult_ZT_1 = { 
                new double[] { 0.4112904481506228, 0.4112904481506228 },
                new double[] { 1, -0.17741910369875438 } };


            //
            // Test 2
            //

            // HighFrequency, FilterOrder = 1, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_2 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.HF,
                1, 1, 1 - 0.45261611671, 10000, 3000,
                0.45261611671);

            // The numerator entries are equal and opposite, so they cancel at z = 1. Alternating
            // the signs gives a numerator magnitude of 0.5388468616897355 and a denominator
            // magnitude of 1 − 0.4611531383102644 = 0.5388468616897356, which is a unit gain at
            // half the sampling frequency.
            double[][] expResult_ZT_2 = { 
                new double[] { 0.26942343084486775, -0.26942343084486775 },
                new double[] { 1, 0.4611531383102644 } };


            //
            // Test 3
            //

            // LowFrequency, FilterOrder = 3, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_3 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.LF,
                3, 1, 1 - 0.45261611671, 10000, 3000,
                0.45261611671);

            // The numerator follows the ratio 1:3:3:1 (0.10018718813527192 × 3 =
            // 0.3005615644058157). Both rows sum to about 0.80149750508218, so the gain at z = 1
            // is again 1.
            double[][] expResult_ZT_3 = { 
                new double[] { 0.10018718813527192, 0.3005615644058157, 
                    0.3005615644058157, 0.10018718813527192 },
                new double[] { 1, -0.28316104942487924, 0.6119232303657375, 
                    -0.5272646758586826 } };


            //
            // Test 4
            //

            // HighFrequency, FilterOrder = 3, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_4 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.HF,
                3, 1, 1 - 0.45261611671, 10000, 3000,
                0.45261611671);

            // The numerator follows 1:−3:3:−1 (0.028457541519584684 × 3 = 0.08537262455875405), so
            // its entries cancel at z = 1, as in test 2.
            double[][] expResult_ZT_4 = { 
                new double[] { 0.028457541519584684, -0.08537262455875405, 
                    0.08537262455875405, -0.028457541519584684 },
                new double[] { 1, 1.5597027786362716, 1.4528055800857014, 
                    0.6654424692927524 } };


            //
            // Test 5
            //

            // LowFrequency, FilterOrder = 1, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_5 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.LF,
                1, 1, 0.45261611671, 10000, 3000,
                0.45261611671);

            // Same filter description as test 1, but with 2 as GetParams_1's first argument and K
            // itself, not 1 − K, as its fifth. The expected coefficients are identical to test 1's
            // for this first-order low-pass case.
            double[][] expResult_ZT_5 = { 
                new double[] { 0.4112904481506228, 0.4112904481506228 },
                new double[] { 1, -0.17741910369875438 } };


            //
            // Test 6
            //

            // HighFrequency, FilterOrder = 1, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_6 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.HF,
                1, 1, 0.45261611671, 10000, 3000,
                0.45261611671);

            // The expected values equal test 2's, so for first order the two GetParams_1 argument
            // sets must yield the same high-pass coefficients.
            double[][] expResult_ZT_6 = { 
                new double[] { 0.26942343084486775, -0.26942343084486775 },
                new double[] { 1, 0.4611531383102644 } };


            //
            // Test 7
            //

            // LowFrequency, FilterOrder = 3, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_7 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.LF,
                3, 1, 0.45261611671, 10000, 3000,
                0.45261611671);

            // Unlike the first-order pairs, this third-order variant-2 result differs from test 3.
            // The numerator is still symmetric, with 0.5446912698253252 at both ends and
            // 1.0161427070287585 in the middle. Both rows sum to about 3.12166795370817, so the
            // gain at z = 1 is still 1.
            double[][] expResult_ZT_7 = { 
                new double[] { 0.5446912698253252, 1.0161427070287585, 
                    1.0161427070287585, 0.5446912698253252 },
                new double[] { 1, 0.9747484631398343, 0.8556636963635341, 
                    0.2912557942047989 } };


            //
            // Test 8
            //

            // HighFrequency, FilterOrder = 3, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency = 3000, K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_8 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.HF,
                3, 1, 0.45261611671, 10000, 3000,
                0.45261611671);

            // Reversing the numerator negates it, so it sums to zero at z = 1; its middle-to-end
            // ratio is not 1:3 as in test 4. With alternating signs, both rows come to magnitude
            // 1.3342205411050484, a unit gain at half the sampling frequency.
            double[][] expResult_ZT_8 = { 
                new double[] { 0.4037385368750083, -0.26337173367751593, 
                    0.26337173367751593, -0.4037385368750083 },
                new double[] { 1, 0.30675383900172665, 0.5238441306372861, 
                    -0.11713024946948891 } };


            //
            // Test 9
            //

            // BandFrequency, FilterOrder = 2, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_9 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.Band,
                2, 1, 1 - 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Order-2 band case with three entries per row. The nonzero numerator values are test
            // 1's, placed two positions apart with the second negated. The last denominator entry
            // is test 1's −0.17741910369875438 with its sign flipped, and the middle entries are
            // zero or −1.2e-16 residue.
            double[][] expResult_ZT_9 = { 
                new double[] { 0.4112904481506228, 0, -0.4112904481506228 },
                new double[] { 1, -1.226572571339495e-16, 0.17741910369875438 } };


            //
            // Test 10
            //

            // RejectFrequency, FilterOrder = 2, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_10 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.Reject,
                2, 1, 1 - 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Reject counterpart built the same way from test 2's values. The numerator ends both
            // equal 0.26942343084486775, and the denominator end −0.4611531383102644 is test 2's
            // term negated.
            double[][] expResult_ZT_10 = { 
                new double[] { 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new double[] { 1, -5.613419882731051e-17, -0.4611531383102644 } };


            //
            // Test 11
            //

            // BandFrequency, FilterOrder = 4, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_11 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.Band,
                4, 1, 1 - 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Order-4 band case with five entries per row. The numerator has the pattern a, 0,
            // −2a, 0, a (2 × 0.18914585035343637 = 0.37829170070687274), so it sums to zero at z =
            // 1.
            double[][] expResult_ZT_11 = { 
                new double[] { 0.18914585035343637, 0, -0.37829170070687274, 
                    0, 0.18914585035343637 },
                new double[] { 1, -3.3306690738754696e-15, -0.04897849239665275,
                    1.5543122344752192e-15, 0.6226000782323383 } };


            //
            // Test 12
            //

            // RejectFrequency, FilterOrder = 4, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_12 =
                ChebyshevIIRF_Designing.GetParams_1(1, FilterType.Reject,
                4, 1, 1 - 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Order-4 reject case. The numerator's even-index entries follow a, 2a, a (2 ×
            // 0.08647664997932251 ≈ 0.17295329995864503), with −3.6e-17 residue between them.
            double[][] expResult_ZT_12 = { 
                new double[] { 0.08647664997932251, -3.60347089979275e-17, 
                    0.17295329995864503, -3.60347089979275e-17, 0.08647664997932251 },
                new double[] { 1, -1.1102230246251565e-15, -0.9088865941303775, 
                    8.881784197001252e-16, 0.6731249567225767 } };


            //
            // Test 13
            //

            // BandFrequency, FilterOrder = 2, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_13 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.Band,
                2, 1, 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // The expected values are identical to test 9's, so in the order-2 band case the two
            // GetParams_1 argument sets must agree.
            double[][] expResult_ZT_13 = { 
                new double[] { 0.4112904481506228, 0, -0.4112904481506228 },
                new double[] { 1, -1.226572571339495e-16, 0.17741910369875438 } };


            //
            // Test 14
            //

            // RejectFrequency, FilterOrder = 2, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_14 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.Reject,
                2, 1, 0.45261611671, 10000, 1000, 4000, 0.45261611671);

            // Identical to test 10's expected values for the order-2 reject case.
            double[][] expResult_ZT_14 = { 
                new double[] { 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new double[] { 1, -5.613419882731051e-17, -0.4611531383102644 } };


            //
            // Test 15
            //

            // BandFrequency, FilterOrder = 4, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_15 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.Band,
                4, 1, 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Variant-2 order-4 band case, whose expected values differ from test 11's. The
            // numerator is symmetric (0.5305919544926774 at both ends, −0.6179948602750438 in the
            // middle), with −2.2e-16 residue at odd positions.
            double[][] expResult_ZT_15 = { 
                new double[] { 0.5305919544926774, -2.220446049250313e-16, 
                    -0.6179948602750438, -2.220446049250313e-16, 0.5305919544926774 },
                new double[] { 1, -1.3322676295501878e-15, -0.3500033620071129, 
                    1.1102230246251565e-16, 0.32917540725328615 } };


            //
            // Test 16
            //

            // RejectFrequency, FilterOrder = 4, RippleAttentuation = 1, 
            // SamplingFrequency = 10000, CriticalFrequency_1 = 1000, CriticalFrequency_2 = 4000,
            // K = 0,45261611671 
            ChebyshevIIRF_Params inPar_ZT_16 =
                ChebyshevIIRF_Designing.GetParams_1(2, FilterType.Reject,
                4, 1, 0.45261611671, 10000, 1000,
                4000, 0.45261611671);

            // Variant-2 order-4 reject case. The numerator holds exact zeros at its odd positions,
            // which the comparison loop must skip because a relative error cannot be formed
            // against an expected 0.
            double[][] expResult_ZT_16 = { 
                new double[] { 0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295 },
                new double[] { 1, 1.5543122344752192e-15, -0.47445146187030374,
                    -7.771561172376096e-16, 0.3428116434243846 } };

            #endregion

            //
            // Test execution
            //

            #region Execute Tests of ZTransform(ChebyshevIIRF_Params filterParams)

            #region Test 1

            try
            {
                // Two rows mirror the expected layout. Each case declares its own array inside its
                // own try block, so nothing from one case carries over to the next.
                double[][] actResult = new double[2][];
                // An exception thrown by ZTransform lands in this case's catch and is recorded
                // under test #1; the remaining cases still run.
                FractionallyRationalFunction frf_out_ZT_1 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_1);

                // If GetCoeffs returns fewer entries than the expected row, the indexing below
                // throws IndexOutOfRangeException, which the catch reports as this test's failure.
                // Entries beyond the expected length are not examined.
                actResult[0] = frf_out_ZT_1.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_1.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_1.Length; i++)
                {
                    // Looping over the expected row's length, not the actual row's, fixes how many
                    // coefficients are checked.
                    for (int j = 0; j < expResult_ZT_1[i].Length; j++)
                    {
                        // There is no zero guard here. Every expected entry in tests 1 to 8 is
                        // nonzero, so the division by the expected value is always defined. The
                        // first failing entry throws at once, so later coefficients of the same
                        // case go unchecked.
                        if (Math.Abs(
                            (expResult_ZT_1[i][j] - actResult[i][j]) /
                            expResult_ZT_1[i][j]) * 100 > criterion)
                        {
                            // This message is what the catch writes into the result line, so a
                            // numeric mismatch appears as "... in test #1 (Error in
                            // calculations!)".
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // One line per failed case. The test number is written by hand in each copy of
                // this block, so it must be edited together with the region when cases are copied
                // or renumbered.
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #1 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 2

            // Same pattern as test 1, applied to the first-order high-pass parameters.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_2 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_2);

                actResult[0] = frf_out_ZT_2.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_2.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_2.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_2[i].Length; j++)
                    {
                        // Both expected numerator entries have magnitude 0.26942343084486775, so a
                        // deviation above about 2.7e-8 in either of them fails.
                        if (Math.Abs(
                            (expResult_ZT_2[i][j] - actResult[i][j]) /
                            expResult_ZT_2[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #2 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 3

            // Third-order low-pass check, comparing four coefficients per row.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_3 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_3);

                actResult[0] = frf_out_ZT_3.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_3.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_3.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_3[i].Length; j++)
                    {
                        // The smallest expected magnitude here is 0.10018718813527192, which
                        // allows an absolute deviation of about 1.0e-8.
                        if (Math.Abs(
                            (expResult_ZT_3[i][j] - actResult[i][j]) /
                            expResult_ZT_3[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #3 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 4

            // Third-order high-pass check against the 1:−3:3:−1 reference numerator.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_4 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_4);

                actResult[0] = frf_out_ZT_4.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_4.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_4.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_4[i].Length; j++)
                    {
                        // The entry 0.028457541519584684 gets the tightest absolute band in tests
                        // 1 to 8, about 2.8e-9, because the tolerance scales with the expected
                        // value.
                        if (Math.Abs(
                            (expResult_ZT_4[i][j] - actResult[i][j]) /
                            expResult_ZT_4[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #4 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 5

            // First of the variant-2 cases. Its expected values are copied from test 1, so a
            // failure here that does not also occur in test 1 isolates the difference between the
            // two GetParams_1 argument sets.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_5 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_5);

                actResult[0] = frf_out_ZT_5.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_5.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_5.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_5[i].Length; j++)
                    {
                        if (Math.Abs(
                            (expResult_ZT_5[i][j] - actResult[i][j]) /
                            expResult_ZT_5[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #5 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 6

            // Variant-2 first-order high-pass, compared against test 2's values.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_6 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_6);

                actResult[0] = frf_out_ZT_6.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_6.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_6.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_6[i].Length; j++)
                    {
                        if (Math.Abs(
                            (expResult_ZT_6[i][j] - actResult[i][j]) /
                            expResult_ZT_6[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #6 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 7

            // Variant-2 third-order low-pass, whose reference differs from test 3's.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_7 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_7);

                actResult[0] = frf_out_ZT_7.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_7.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_7.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_7[i].Length; j++)
                    {
                        // The largest expected entry is 1.0161427070287585, which allows about
                        // 1.0e-7 of absolute deviation.
                        if (Math.Abs(
                            (expResult_ZT_7[i][j] - actResult[i][j]) /
                            expResult_ZT_7[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #7 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 8

            // Variant-2 third-order high-pass, the last case without a magnitude guard.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_8 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_8);

                actResult[0] = frf_out_ZT_8.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_8.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_8.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_8[i].Length; j++)
                    {
                        // Negative expected entries such as −0.26337173367751593 are handled the
                        // same way, because Math.Abs is applied to the whole ratio.
                        if (Math.Abs(
                            (expResult_ZT_8[i][j] - actResult[i][j]) /
                            expResult_ZT_8[i][j]) * 100 > criterion)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #8 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 9

            // From this case on, every comparison adds a magnitude guard before the relative
            // check, because the band and reject references contain exact zeros and rounding
            // residue.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_9 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_9);

                actResult[0] = frf_out_ZT_9.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_9.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_9.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_9[i].Length; j++)
                    {
                        // A coefficient is compared only when the expected magnitude exceeds 1e-15
                        // and the actual magnitude is above 1e-15. Both values are tested with
                        // Math.Abs, so negative coefficients are compared as well. Zero and
                        // residue terms such as -1.2e-16 are skipped this way.
                        if (Math.Abs(expResult_ZT_9[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_9[i][j] - actResult[i][j]) /
                                expResult_ZT_9[i][j]) * 100 > criterion)
                            {
                                // Reached only for entries that passed both magnitude checks.
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #9 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 10

            // Order-2 reject case, guarded the same way as test 9.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_10 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_10);

                actResult[0] = frf_out_ZT_10.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_10.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_10.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_10[i].Length; j++)
                    {
                        // Same guard as in test 9. Here the expected residue terms of -5.6e-17 are
                        // excluded from the comparison, while the negative denominator term is
                        // compared.
                        if (Math.Abs(expResult_ZT_10[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_10[i][j] - actResult[i][j]) /
                                expResult_ZT_10[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #10 ({0})",
                    e.Message));
            }

            #endregion


            #region Test 11

            // Order-4 band case, with five coefficients per row.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_11 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_11);

                // The expected denominator residues −3.3306690738754696e-15 and
                // 1.5543122344752192e-15 exceed 1e-15. When the computed values do too, they must
                // match within a relative 1e-7, an absolute band of about 3.3e-22 for the first.
                actResult[0] = frf_out_ZT_11.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_11.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_11.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_11[i].Length; j++)
                    {
                        // Same guard as in test 9. In this fourth-order band case the odd-index
                        // terms are residue near 1e-15, and the negative terms are compared as
                        // well.
                        if (Math.Abs(expResult_ZT_11[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_11[i][j] - actResult[i][j]) /
                                expResult_ZT_11[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #11 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 12

            // Order-4 reject case.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_12 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_12);

                // The expected denominator residues −1.1102230246251565e-15 and
                // 8.881784197001252e-16 fall on opposite sides of 1e-15. The first can be
                // compared; the second is always skipped.
                actResult[0] = frf_out_ZT_12.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_12.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_12.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_12[i].Length; j++)
                    {
                        // Same guard as in test 9. The residue terms up to about 1.1e-15 in
                        // magnitude lie just above the threshold whatever their sign.
                        if (Math.Abs(expResult_ZT_12[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_12[i][j] - actResult[i][j]) /
                                expResult_ZT_12[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #12 ({0})",
                    e.Message));
            }

            #endregion


            #region Test 13

            // Variant-2 order-2 band case.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_13 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_13);

                actResult[0] = frf_out_ZT_13.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_13.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_13.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_13[i].Length; j++)
                    {
                        // The expected rows match test 9's, so the same entries drop out of the
                        // comparison: the numerator's exact 0 and the denominator's
                        // −1.226572571339495e-16.
                        if (Math.Abs(expResult_ZT_13[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_13[i][j] - actResult[i][j]) /
                                expResult_ZT_13[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #13 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 14

            // Variant-2 order-2 reject case.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_14 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_14);

                actResult[0] = frf_out_ZT_14.Numerator.GetCoeffs();
                actResult[1] = frf_out_ZT_14.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_14.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_14[i].Length; j++)
                    {
                        // As in test 10, both −5.613419882731051e-17 entries fall below 1e-15 and
                        // are skipped, while the negative denominator end −0.4611531383102644 is
                        // still compared.
                        if (Math.Abs(expResult_ZT_14[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_14[i][j] - actResult[i][j]) /
                                expResult_ZT_14[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #14 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 15

            // Variant-2 order-4 band case.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_15 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_15);

                actResult[0] = frf_out_ZT_15.Numerator.GetCoeffs();
                // The denominator residue −1.3322676295501878e-15 exceeds 1e-15 and is compared
                // when the actual value does too, while 1.1102230246251565e-16 is always skipped.
                actResult[1] = frf_out_ZT_15.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_15.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_15[i].Length; j++)
                    {
                        // Same guard as in test 9. Expected residue of -2.2e-16 is left out; the
                        // negative middle terms are compared.
                        if (Math.Abs(expResult_ZT_15[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_15[i][j] - actResult[i][j]) /
                                expResult_ZT_15[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #15 ({0})",
                    e.Message));
            }

            #endregion

            #region Test 16

            // Variant-2 order-4 reject case, the last of the sixteen.
            try
            {
                double[][] actResult = new double[2][];
                FractionallyRationalFunction frf_out_ZT_16 =
                    ChebyshevIIRF_Designing.ZTransform(
                    inPar_ZT_16);

                actResult[0] = frf_out_ZT_16.Numerator.GetCoeffs();
                // At most eight of the ten coefficients can be compared here: the numerator's two
                // exact zeros and the denominator's −7.771561172376096e-16 never pass the guard.
                // The numerator entry 0.022918805897621852 allows only about 2.3e-9 of absolute
                // deviation.
                actResult[1] = frf_out_ZT_16.Denominator.GetCoeffs();

                // Analyze results
                for (int i = 0; i < expResult_ZT_16.Length; i++)
                {
                    for (int j = 0; j < expResult_ZT_16[i].Length; j++)
                    {
                        // Same guard as in test 9. The positive residue 1.55e-15 in the
                        // denominator exceeds 1e-15 in magnitude, so it is compared if the actual
                        // value also exceeds 1e-15 in magnitude.
                        if (Math.Abs(expResult_ZT_16[i][j]) > 1e-15 &&
                            Math.Abs(actResult[i][j]) > 1e-15)
                            if (Math.Abs(
                                (expResult_ZT_16[i][j] - actResult[i][j]) /
                                expResult_ZT_16[i][j]) * 100 > criterion)
                            {
                                throw new Exception("Error in calculations!");
                            }
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(
                    String.Format(
                    "ZTransform(ChebyshevIIRF_Params filterParams) in test #16 ({0})",
                    e.Message));
            }

            #endregion

            #endregion

            // Returns 1 on every path that reaches this line, pass or fail. Callers learn the
            // outcome only from the lines added to autoTestResult.
            return 1;
        }
    }
}

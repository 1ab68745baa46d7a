/*
 * Checks Filter_Designing.ZTramsformToCoefficients against stored coefficient tables for sixteen
 * filter designs. All designs are built first: Butterworth parameters for tests 1 to 8 and
 * Chebyshev parameters for tests 9 to 16, each passed through the matching ZTransform to get a
 * FractionallyRationalFunction. Each function is then converted to a jagged double array, and
 * every entry is compared with its expected table by relative error in percent. Each comparison
 * runs in its own try block, so a failure is written to the shared result list and the next test
 * still runs; the setup calls sit outside those blocks.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Adds two fixed lines and then one line per failing test to autoTestResult, so the list
        /// must already exist; the ref parameter is never reassigned here. An exception thrown by
        /// GetParams_1 or ZTransform during setup is not caught and leaves the method without
        /// reaching its return.
        /// </summary>
        public static int testZTramsformToCoefficients__Filter_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("ZTramsformToCoefficients__Filter_Designing test called");

            // One overload of ZTramsformToCoefficients is exercised; every check below calls it
            // with a single FractionallyRationalFunction.
            autoTestResult.Add("ZTramsformToCoefficients__Filter_Designing 1 overloads");

            // The limit is in percent, because the checks multiply relative error by 100 before
            // comparing, so 0.00001 percent allows a relative error of 1e-7. For the expected
            // 0.256915601248463 in test #1 that is a deviation of about 2.6e-8.
            double accuracy;

            accuracy = 0.00001;

            #region test #1
            // Test #1 designs a Butterworth filter of type LF with ring 3, scale 1, discretisation
            // frequency 10000 and interference frequency 3000.
            double test1_passBandRipple;
            FilterType test1_filterType;
            int test1_bilinearTransformScale;
            double test1_interferenceFrequency;
            double test1_discretisationFrequency;
            int test1_filterRing;
            ButterworthIIRF_Params test1_p;
            FractionallyRationalFunction test1_a;
            // Indexed as [row][position] so that it lines up with the jagged array
            // ZTramsformToCoefficients returns.
            double[][] test1_r;

            // 1/√2 is about 0.7071; every test uses this same passBandRipple.
            test1_passBandRipple = 1.0 / Math.Sqrt(2);

            test1_filterType = FilterType.LF;
            test1_bilinearTransformScale = 1;
            // The interference frequency is 3000/10000 = 0.3 of the discretisation frequency for
            // tests 1 to 4 and 9 to 12.
            test1_discretisationFrequency = 10000;
            test1_interferenceFrequency = 3000;
            test1_filterRing = 3;

            // The Butterworth GetParams_1 takes the filter type first, while the Chebyshev
            // overloads below take filterOrder before it, so argument order differs between the
            // two designer classes.
            test1_p = ButterworthIIRF_Designing.GetParams_1(test1_filterType, test1_filterRing, test1_bilinearTransformScale, test1_discretisationFrequency, test1_interferenceFrequency, test1_passBandRipple);

            // The resulting function is kept until the check section, where it is the only input
            // to ZTramsformToCoefficients.
            test1_a = ButterworthIIRF_Designing.ZTransform(test1_p);

            // Two rows of four values each for ring 3. The second row starts with 1, and the first
            // row is symmetric (0.2569..., 0.7707..., 0.7707..., 0.2569...).
            test1_r = new double[][] {new double[] {0.256915601248463,0.770746803745390,0.770746803745390,0.256915601248463} , new double[] {1, 0.577240524806302, 0.421787048689562, 0.0562972364918426} };
            #endregion

            #region test #2
            // Test #2 repeats test #1's settings with type HF, so any difference in the result
            // comes from the filter type alone.
            double test2_passBandRipple;
            FilterType test2_filterType;
            int test2_bilinearTransformScale;
            double test2_interferenceFrequency;
            double test2_discretisationFrequency;
            int test2_filterRing;
            ButterworthIIRF_Params test2_p;
            FractionallyRationalFunction test2_a;
            double[][] test2_r;

            test2_passBandRipple = 1.0 / Math.Sqrt(2);

            test2_filterType = FilterType.HF;
            test2_bilinearTransformScale = 1;
            test2_discretisationFrequency = 10000;
            test2_interferenceFrequency = 3000;
            test2_filterRing = 3;

            test2_p = ButterworthIIRF_Designing.GetParams_1(test2_filterType, test2_filterRing, test2_bilinearTransformScale, test2_discretisationFrequency, test2_interferenceFrequency, test2_passBandRipple);

            test2_a = ButterworthIIRF_Designing.ZTransform(test2_p);

            // The second row is identical to test #1's; only the first row changes, with
            // alternating signs and mirrored magnitudes (0.0985..., -0.2955..., 0.2955...,
            // -0.0985...).
            test2_r = new double[][] {new double[] {0.0985311609239271,-0.295593482771781,0.295593482771781,-0.0985311609239271} , new double[] {1, 0.577240524806302, 0.421787048689562, 0.0562972364918426} };
            #endregion

            #region test #3
            // Test #3 raises the ring to 7 and keeps test #1's LF settings.
            double test3_passBandRipple;
            FilterType test3_filterType;
            int test3_bilinearTransformScale;
            double test3_interferenceFrequency;
            double test3_discretisationFrequency;
            int test3_filterRing;
            ButterworthIIRF_Params test3_p;
            FractionallyRationalFunction test3_a;
            double[][] test3_r;

            test3_passBandRipple = 1.0 / Math.Sqrt(2);

            test3_filterType = FilterType.LF;
            test3_bilinearTransformScale = 1;
            test3_discretisationFrequency = 10000;
            test3_interferenceFrequency = 3000;
            test3_filterRing = 7;

            test3_p = ButterworthIIRF_Designing.GetParams_1(test3_filterType, test3_filterRing, test3_bilinearTransformScale, test3_discretisationFrequency, test3_interferenceFrequency, test3_passBandRipple);

            test3_a = ButterworthIIRF_Designing.ZTransform(test3_p);

            // With ring 7 each row holds eight values. Small trailing entries such as
            // 0.00202968024924352 are still compared because they exceed the 1e-15 floor, and
            // their allowed deviation is about 2e-10.
            test3_r = new double[][] {new double[] {0.0453114370687427,0.317180059481199,0.951540178443597,1.58590029740599,1.58590029740599,0.951540178443597,0.317180059481199,0.0453114370687427} , new double[] {1, 1.38928014715714, 1.67502361752883, 1.05389731637546, 0.508551510935084, 0.144829453299512, 0.0262522192538094, 0.00202968024924352} };
            #endregion

            #region test #4
            // Test #4 is test #3 with type HF.
            double test4_passBandRipple;
            FilterType test4_filterType;
            int test4_bilinearTransformScale;
            double test4_interferenceFrequency;
            double test4_discretisationFrequency;
            int test4_filterRing;
            ButterworthIIRF_Params test4_p;
            FractionallyRationalFunction test4_a;
            double[][] test4_r;

            test4_passBandRipple = 1.0 / Math.Sqrt(2);

            test4_filterType = FilterType.HF;
            test4_bilinearTransformScale = 1;
            test4_discretisationFrequency = 10000;
            test4_interferenceFrequency = 3000;
            test4_filterRing = 7;

            test4_p = ButterworthIIRF_Designing.GetParams_1(test4_filterType, test4_filterRing, test4_bilinearTransformScale, test4_discretisationFrequency, test4_interferenceFrequency, test4_passBandRipple);

            test4_a = ButterworthIIRF_Designing.ZTransform(test4_p);

            // The second row matches test #3's again. The first row alternates sign, and its
            // smallest entries of 0.00484... leave an absolute tolerance near 4.8e-10.
            test4_r = new double[][] {new double[] {0.00484211523934666,-0.0338948066754266,0.101684420026280,-0.169474033377133,0.169474033377133,-0.101684420026280,0.0338948066754266,-0.00484211523934666} , new double[] {1, 1.38928014715714, 1.67502361752883, 1.05389731637546, 0.508551510935084, 0.144829453299512, 0.0262522192538094, 0.00202968024924352} };
            #endregion

            #region test #5
            // Test #5 is the first two-frequency case: type Band with edges 1000 and 4000, hence
            // the extra test5_interferenceFrequency2 variable.
            double test5_passBandRipple;
            FilterType test5_filterType;
            int test5_bilinearTransformScale;
            double test5_interferenceFrequency;
            double test5_interferenceFrequency2;
            double test5_discretisationFrequency;
            int test5_filterRing;
            ButterworthIIRF_Params test5_p;
            FractionallyRationalFunction test5_a;
            double[][] test5_r;

            test5_passBandRipple = 1.0 / Math.Sqrt(2);

            test5_filterType = FilterType.Band;
            test5_bilinearTransformScale = 1;
            test5_discretisationFrequency = 10000;
            test5_interferenceFrequency = 1000;
            test5_interferenceFrequency2 = 4000;
            test5_filterRing = 4;

            // This GetParams_1 overload takes the second frequency right after the first and
            // before passBandRipple.
            test5_p = ButterworthIIRF_Designing.GetParams_1(test5_filterType, test5_filterRing, test5_bilinearTransformScale, test5_discretisationFrequency, test5_interferenceFrequency, test5_interferenceFrequency2, test5_passBandRipple);

            test5_a = ButterworthIIRF_Designing.ZTransform(test5_p);

            // Both rows have zeros at odd positions. The check skips any position whose expected
            // magnitude is at most 1e-15, so the values computed there are not examined.
            test5_r = new double[][] {new double[] {0.391335772501769,0,-0.782671545003537,0,0.391335772501769} , new double[] {1, 0, -0.369527377351241, 0, 0.195815712655833} };
            #endregion

            #region test #6
            // Test #6 uses type Reject with the same edges as test #5, but ring 3 instead of 4.
            double test6_passBandRipple;
            FilterType test6_filterType;
            int test6_bilinearTransformScale;
            double test6_interferenceFrequency;
            double test6_interferenceFrequency2;
            double test6_discretisationFrequency;
            int test6_filterRing;
            ButterworthIIRF_Params test6_p;
            FractionallyRationalFunction test6_a;
            double[][] test6_r;

            test6_passBandRipple = 1.0 / Math.Sqrt(2);

            test6_filterType = FilterType.Reject;
            test6_bilinearTransformScale = 1;
            test6_discretisationFrequency = 10000;
            test6_interferenceFrequency = 1000;
            test6_interferenceFrequency2 = 4000;
            test6_filterRing = 3;

            test6_p = ButterworthIIRF_Designing.GetParams_1(test6_filterType, test6_filterRing, test6_bilinearTransformScale, test6_discretisationFrequency, test6_interferenceFrequency, test6_interferenceFrequency2, test6_passBandRipple);

            test6_a = ButterworthIIRF_Designing.ZTransform(test6_p);

            // The second row equals test #5's apart from floating-point residue such as
            // 1.5543122344752192e-15 and -1.6653345369377348e-16. The second is under 1e-15 and
            // skipped. The first is above it, so it is compared only if the computed value also
            // exceeds 1e-15, and then within a relative 1e-7.
            test6_r = new double[][] {new double[] {0.206572083826148,0,0.413144167652296,0,0.206572083826148} , new double[] {1, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322} };
            #endregion

            #region test #7
            // Test #7 is type Band with ring 8, double test #5's ring.
            double test7_passBandRipple;
            FilterType test7_filterType;
            int test7_bilinearTransformScale;
            double test7_interferenceFrequency;
            double test7_interferenceFrequency2;
            double test7_discretisationFrequency;
            int test7_filterRing;
            ButterworthIIRF_Params test7_p;
            FractionallyRationalFunction test7_a;
            double[][] test7_r;

            test7_passBandRipple = 1.0 / Math.Sqrt(2);

            test7_filterType = FilterType.Band;
            test7_bilinearTransformScale = 1;
            test7_discretisationFrequency = 10000;
            test7_interferenceFrequency = 1000;
            test7_interferenceFrequency2 = 4000;
            test7_filterRing = 8;

            test7_p = ButterworthIIRF_Designing.GetParams_1(test7_filterType, test7_filterRing, test7_bilinearTransformScale, test7_discretisationFrequency, test7_interferenceFrequency, test7_interferenceFrequency2, test7_passBandRipple);

            test7_a = ButterworthIIRF_Designing.ZTransform(test7_p);

            // Nine values per row, with zeros at every odd index that the check skips.
            test7_r = new double[][] {new double[] {0.167179268608490,0,-0.668717074433960,0,1.00307561165094,0,-0.668717074433960,0,0.167179268608490} , new double[] {1, 0, -0.782095198023336, 0, 0.679978526916297, 0, -0.182675697753031, 0, 0.0301188750431691} };
            #endregion

            #region test #8
            // Test #8 is type Reject with ring 8, the counterpart of test #7.
            double test8_passBandRipple;
            FilterType test8_filterType;
            int test8_bilinearTransformScale;
            double test8_interferenceFrequency;
            double test8_interferenceFrequency2;
            double test8_discretisationFrequency;
            int test8_filterRing;
            ButterworthIIRF_Params test8_p;
            FractionallyRationalFunction test8_a;
            double[][] test8_r;

            test8_passBandRipple = 1.0 / Math.Sqrt(2);

            test8_filterType = FilterType.Reject;
            test8_bilinearTransformScale = 1;
            test8_discretisationFrequency = 10000;
            test8_interferenceFrequency = 1000;
            test8_interferenceFrequency2 = 4000;
            test8_filterRing = 8;

            test8_p = ButterworthIIRF_Designing.GetParams_1(test8_filterType, test8_filterRing, test8_bilinearTransformScale, test8_discretisationFrequency, test8_interferenceFrequency, test8_interferenceFrequency2, test8_passBandRipple);

            test8_a = ButterworthIIRF_Designing.ZTransform(test8_p);

            // Shares its second row with test #7. The first row has only nonnegative entries and
            // is symmetric about the middle value 0.279497439818662.
            test8_r = new double[][] {new double[] {0.0465829066364437,0,0.186331626545775,0,0.279497439818662,0,0.186331626545775,0,0.0465829066364437} , new double[] {1, 0, -0.782095198023336, 0, 0.679978526916297, 0, -0.182675697753031, 0, 0.0301188750431691} };
            #endregion

            #region test #9
            // Test #9 switches to ChebyshevIIRF_Designing, which adds filterOrder and n to the
            // inputs. Its ChebyshevIIRF_Params goes through the Chebyshev ZTransform but the same
            // ZTramsformToCoefficients.
            int test9_filterOrder;
            double test9_passBandRipple;
            FilterType test9_filterType;
            int test9_bilinearTransformScale;
            double test9_interferenceFrequency;
            double test9_discretisationFrequency;
            double test9_n;
            int test9_filterRing;
            ChebyshevIIRF_Params test9_p;
            FractionallyRationalFunction test9_a;
            double[][] test9_r;

            test9_filterOrder = 1;
            test9_passBandRipple = 1.0 / Math.Sqrt(2);

            test9_filterType = FilterType.LF;
            test9_bilinearTransformScale = 1;
            test9_discretisationFrequency = 10000;
            test9_interferenceFrequency = 3000;
            test9_filterRing = 3;
            // n is derived from the ripple as 1.0 - 0.7071... = 0.2929.... Tests 9, 10, 13 and 14
            // use this form, while 11, 12, 15 and 16 pass the ripple itself.
            test9_n = 1.0 - test9_passBandRipple;

            // Argument order is filterOrder, type, ring, scale, n, discretisation frequency,
            // interference frequency, ripple.
            test9_p = ChebyshevIIRF_Designing.GetParams_1(test9_filterOrder, test9_filterType, test9_filterRing, test9_bilinearTransformScale, test9_n, test9_discretisationFrequency, test9_interferenceFrequency, test9_passBandRipple);

            test9_a = ChebyshevIIRF_Designing.ZTransform(test9_p);

            // These expected values carry up to 17 significant digits, but the tolerance is still
            // a relative 1e-7.
            test9_r = new double[][] {new double[] {0.15411757647966201,0.46235272943898609,0.46235272943898609,0.15411757647966201} , new double[] {1, -0.025407290543599248, 0.56217441453834498, -0.30382651215744933} };
            #endregion

            #region test #10
            // Test #10 mirrors test #9 with type HF.
            int test10_filterOrder;
            double test10_passBandRipple;
            FilterType test10_filterType;
            int test10_bilinearTransformScale;
            double test10_interferenceFrequency;
            double test10_discretisationFrequency;
            double test10_n;
            int test10_filterRing;
            ChebyshevIIRF_Params test10_p;
            FractionallyRationalFunction test10_a;
            double[][] test10_r;

            test10_filterOrder = 1;
            test10_passBandRipple = 1.0 / Math.Sqrt(2);

            test10_filterType = FilterType.HF;
            test10_bilinearTransformScale = 1;
            test10_discretisationFrequency = 10000;
            test10_interferenceFrequency = 3000;
            test10_filterRing = 3;
            test10_n = 1.0 - test10_passBandRipple;

            test10_p = ChebyshevIIRF_Designing.GetParams_1(test10_filterOrder, test10_filterType, test10_filterRing, test10_bilinearTransformScale, test10_n, test10_discretisationFrequency, test10_interferenceFrequency, test10_passBandRipple);

            test10_a = ChebyshevIIRF_Designing.ZTransform(test10_p);

            // Unlike the Butterworth LF/HF pairs, this second row differs from test #9's, so both
            // rows depend on the filter type here.
            test10_r = new double[][] {new double[] {0.0474971716456069,-0.142491514936821,0.142491514936821,-0.0474971716456069} , new double[] {1, 1.31562960523407, 1.17153674451776, 0.475929766118825} };
            #endregion

            #region test #11
            // Test #11 uses filterOrder 2 and ring 5, with n set to the ripple itself, about
            // 0.7071.
            int test11_filterOrder;
            double test11_passBandRipple;
            FilterType test11_filterType;
            int test11_bilinearTransformScale;
            double test11_interferenceFrequency;
            double test11_discretisationFrequency;
            double test11_n;
            int test11_filterRing;
            ChebyshevIIRF_Params test11_p;
            FractionallyRationalFunction test11_a;
            double[][] test11_r;

            test11_filterOrder = 2;
            test11_passBandRipple = 1.0 / Math.Sqrt(2);

            test11_filterType = FilterType.LF;
            test11_bilinearTransformScale = 1;
            test11_discretisationFrequency = 10000;
            test11_interferenceFrequency = 3000;
            test11_filterRing = 5;
            test11_n = test11_passBandRipple;

            test11_p = ChebyshevIIRF_Designing.GetParams_1(test11_filterOrder, test11_filterType, test11_filterRing, test11_bilinearTransformScale, test11_n, test11_discretisationFrequency, test11_interferenceFrequency, test11_passBandRipple);

            test11_a = ChebyshevIIRF_Designing.ZTransform(test11_p);

            // Six values per row for ring 5; row 0 is symmetric.
            test11_r = new double[][] {new double[] {0.698900724682579,2.15987032266127,3.54249881830969,3.54249881830969,2.15987032266127,0.698900724682579} , new double[] {1, 2.55344353568481, 3.71013274477090, 3.27839600985679, 1.77213084296639, 0.488436598028175} };
            #endregion

            #region test #12
            // Test #12 is test #11 with type HF.
            int test12_filterOrder;
            double test12_passBandRipple;
            FilterType test12_filterType;
            int test12_bilinearTransformScale;
            double test12_interferenceFrequency;
            double test12_discretisationFrequency;
            double test12_n;
            int test12_filterRing;
            ChebyshevIIRF_Params test12_p;
            FractionallyRationalFunction test12_a;
            double[][] test12_r;

            test12_filterOrder = 2;
            test12_passBandRipple = 1.0 / Math.Sqrt(2);

            test12_filterType = FilterType.HF;
            test12_bilinearTransformScale = 1;
            test12_discretisationFrequency = 10000;
            test12_interferenceFrequency = 3000;
            test12_filterRing = 5;
            test12_n = test12_passBandRipple;

            test12_p = ChebyshevIIRF_Designing.GetParams_1(test12_filterOrder, test12_filterType, test12_filterRing, test12_bilinearTransformScale, test12_n, test12_discretisationFrequency, test12_interferenceFrequency, test12_passBandRipple);

            test12_a = ChebyshevIIRF_Designing.ZTransform(test12_p);

            // Row 0 is antisymmetric, each entry being the negative of its mirror, for example
            // 0.585456913810480 and -0.585456913810480. Signs matter in the check, since the
            // signed difference is divided by the signed expected value before Math.Abs.
            test12_r = new double[][] {new double[] {0.585456913810480,-0.522071542070908,0.978940916262325,-0.978940916262325,0.522071542070908,-0.585456913810480} , new double[] {1, -0.350378231284202, 1.22263782663573,-0.750802430802924,0.507981273542827,-0.341138982021744} };
            #endregion

            #region test #13
            // Test #13 is a Chebyshev Band design with filterOrder 1, edges 1000 and 4000, and
            // ring 4.
            int test13_filterOrder;
            double test13_passBandRipple;
            FilterType test13_filterType;
            int test13_bilinearTransformScale;
            double test13_interferenceFrequency;
            double test13_interferenceFrequency2;
            double test13_discretisationFrequency;
            double test13_n;
            int test13_filterRing;
            ChebyshevIIRF_Params test13_p;
            FractionallyRationalFunction test13_a;
            double[][] test13_r;

            test13_filterOrder = 1;
            test13_passBandRipple = 1.0 / Math.Sqrt(2);

            test13_filterType = FilterType.Band;
            test13_bilinearTransformScale = 1;
            test13_discretisationFrequency = 10000;
            test13_interferenceFrequency = 1000;
            test13_interferenceFrequency2 = 4000;
            test13_filterRing = 4;
            test13_n = 1.0 - test13_passBandRipple;
            
            // The two-frequency Chebyshev overload takes interferenceFrequency2 between the first
            // frequency and the ripple.
            test13_p = ChebyshevIIRF_Designing.GetParams_1(test13_filterOrder, test13_filterType, test13_filterRing, test13_bilinearTransformScale, test13_n, test13_discretisationFrequency, test13_interferenceFrequency, test13_interferenceFrequency2, test13_passBandRipple);

            test13_a = ChebyshevIIRF_Designing.ZTransform(test13_p);

            // -8.881784197001252e-16 falls under the 1e-15 floor and is skipped, while
            // 1.2212453270876722e-15 is compared. If the computed value there were 1.23e-15, the
            // relative error would be about 0.7 percent and the test would fail.
            test13_r = new double[][] {new double[] {0.293673781301651,0.000000000000000,-0.587347562603301,0.000000000000000,0.293673781301651} , new double[] {1, -8.881784197001252e-16, -0.2105555684265371, 1.2212453270876722e-15, 0.4507142092942015} };
            #endregion

            #region test #14
            // Test #14 is the Reject counterpart of test #13.
            int test14_filterOrder;
            double test14_passBandRipple;
            FilterType test14_filterType;
            int test14_bilinearTransformScale;
            double test14_interferenceFrequency;
            double test14_interferenceFrequency2;
            double test14_discretisationFrequency;
            double test14_n;
            int test14_filterRing;
            ChebyshevIIRF_Params test14_p;
            FractionallyRationalFunction test14_a;
            double[][] test14_r;

            test14_filterOrder = 1;
            test14_passBandRipple = 1.0 / Math.Sqrt(2);

            test14_filterType = FilterType.Reject;
            test14_bilinearTransformScale = 1;
            test14_discretisationFrequency = 10000;
            test14_interferenceFrequency = 1000;
            test14_interferenceFrequency2 = 4000;
            test14_filterRing = 4;
            test14_n = 1.0 - test14_passBandRipple;

            test14_p = ChebyshevIIRF_Designing.GetParams_1(test14_filterOrder, test14_filterType, test14_filterRing, test14_bilinearTransformScale, test14_n, test14_discretisationFrequency, test14_interferenceFrequency, test14_interferenceFrequency2, test14_passBandRipple);

            test14_a = ChebyshevIIRF_Designing.ZTransform(test14_p);

            // The -0.000000000000000 entries have magnitude 0, so Math.Abs puts them under the
            // floor and they are skipped like plain zeros.
            test14_r = new double[][] {new double[] {0.143374706457937,-0.000000000000000,0.286749412915877,-0.000000000000000,0.143374706457937} , new double[] {1, -4.440892098500626e-16, -0.6809268609140456, 0, 0.49197667841035947} };
            #endregion

            #region test #15
            // Test #15 is type Band with filterOrder 2, ring 8 and n equal to the ripple.
            int test15_filterOrder;
            double test15_passBandRipple;
            FilterType test15_filterType;
            int test15_bilinearTransformScale;
            double test15_interferenceFrequency;
            double test15_interferenceFrequency2;
            double test15_discretisationFrequency;
            double test15_n;
            int test15_filterRing;
            ChebyshevIIRF_Params test15_p;
            FractionallyRationalFunction test15_a;
            double[][] test15_r;

            test15_filterOrder = 2;
            test15_passBandRipple = 1.0 / Math.Sqrt(2);

            test15_filterType = FilterType.Band;
            test15_bilinearTransformScale = 1;
            test15_discretisationFrequency = 10000;
            test15_interferenceFrequency = 1000;
            test15_interferenceFrequency2 = 4000;
            test15_filterRing = 8;
            test15_n = test15_passBandRipple;

            test15_p = ChebyshevIIRF_Designing.GetParams_1(test15_filterOrder, test15_filterType, test15_filterRing, test15_bilinearTransformScale, test15_n, test15_discretisationFrequency, test15_interferenceFrequency, test15_interferenceFrequency2, test15_passBandRipple);

            test15_a = ChebyshevIIRF_Designing.ZTransform(test15_p);

            // The odd-index entries of the second row range from about 1.8e-15 to 6.7e-15, all
            // above 1e-15. Each one is compared whenever its computed counterpart is also above
            // 1e-15.
            test15_r = new double[][] {new double[] {0.696802213112944,-0.000000000000000,-1.72146948605325,0.000000000000000,2.29782499845261,0.000000000000000,-1.72146948605325,0.000000000000000,0.696802213112944} , new double[] {1, -3.9968028886505635e-15, -1.9336984991442374, 6.661338147750939e-15, 2.257118957075697, -5.551115123125783e-15, -1.4577764151744943, 1.7763568394002505e-15, 0.4857745253905786} };
            #endregion

            #region test #16
            // Test #16 is type Reject with filterOrder 2, ring 8 and n equal to the ripple.
            int test16_filterOrder;
            double test16_passBandRipple;
            FilterType test16_filterType;
            int test16_bilinearTransformScale;
            double test16_interferenceFrequency;
            double test16_interferenceFrequency2;
            double test16_discretisationFrequency;
            double test16_n;
            int test16_filterRing;
            ChebyshevIIRF_Params test16_p;
            FractionallyRationalFunction test16_a;
            double[][] test16_r;

            test16_filterOrder = 2;
            test16_passBandRipple = 1.0 / Math.Sqrt(2);

            test16_filterType = FilterType.Reject;
            test16_bilinearTransformScale = 1;
            test16_discretisationFrequency = 10000;
            test16_interferenceFrequency = 1000;
            test16_interferenceFrequency2 = 4000;
            test16_filterRing = 8;
            test16_n = test16_passBandRipple;

            test16_p = ChebyshevIIRF_Designing.GetParams_1(test16_filterOrder, test16_filterType, test16_filterRing, test16_bilinearTransformScale, test16_n, test16_discretisationFrequency, test16_interferenceFrequency, test16_interferenceFrequency2, test16_passBandRipple);

            test16_a = ChebyshevIIRF_Designing.ZTransform(test16_p);

            // Odd indices of the second row hold values near 1e-15. 9.992007221626409e-16 and
            // 6.106226635438361e-16 are skipped, while -1.9984014443252818e-15 and
            // -1.609823385706477e-15 are compared.
            test16_r = new double[][] {new double[] {0.586496229784081,-0.000000000000000,0.386941963900449,-0.000000000000000,0.860136556000493,0.000000000000000,0.386941963900449,-0.000000000000000,0.586496229784081} , new double[] {1, -1.9984014443252818e-15, 0.16736549820044144, 9.992007221626409e-16, 0.943755251311408, -1.609823385706477e-15, 0.34572023274790364, 6.106226635438361e-16, 0.3501719611097974} };
            #endregion

            #region Tests
            #region test #1
            // The call sits inside try so that any exception, including the one thrown on a
            // mismatch, is caught and logged, and later tests still run.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test1_a);

                // Loops follow the computed array's shape and index the expected table with the
                // same i and j. If the result has more rows or a longer row than the table, the
                // IndexOutOfRangeException is caught and logged like a mismatch. An entry is
                // compared only when both magnitudes exceed 1e-15, and then by |(computed -
                // expected) / expected| * 100 against accuracy.
                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test1_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test1_r[i][j]) / test1_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The appended line includes the exception message, so a mismatch shows "Error in
                // calculations!" and other failures show their own text.
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #1 ({0})", e.Message));
            }
            #endregion

            #region test #2
            // For mixed-sign values the signed difference is divided by the signed expected value
            // before taking Math.Abs. A computed -x against an expected x therefore gives (-x - x)
            // / x = -2, which is a 200 percent error.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test2_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test2_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test2_r[i][j]) / test2_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #2 ({0})", e.Message));
            }
            #endregion

            #region test #3
            // Each row of the result must line up index by index with the ring-7 table, since
            // nothing reorders or normalises the values before comparing.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test3_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test3_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test3_r[i][j]) / test3_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #3 ({0})", e.Message));
            }
            #endregion

            #region test #4
            // The smallest expected value is 0.00484211523934666, still well above 1e-15, so all
            // sixteen entries are compared.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test4_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test4_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test4_r[i][j]) / test4_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #4 ({0})", e.Message));
            }
            #endregion

            #region test #5
            // Only the nonzero even positions are compared here, six of the ten entries.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test5_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test5_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test5_r[i][j]) / test5_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #5 ({0})", e.Message));
            }
            #endregion

            #region test #6
            // A computed value of exactly 0 where the expected value is 1.55e-15 is skipped by the
            // first condition, since both sides must exceed 1e-15 to be compared.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test6_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test6_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test6_r[i][j]) / test6_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #6 ({0})", e.Message));
            }
            #endregion

            #region test #7
            // The odd-index zeros in both nine-value rows are skipped, leaving ten compared
            // values.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test7_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test7_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test7_r[i][j]) / test7_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #7 ({0})", e.Message));
            }
            #endregion

            #region test #8
            // Compared against the same second row as test #7, so an error confined to that row
            // shows in both tests.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test8_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test8_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test8_r[i][j]) / test8_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #8 ({0})", e.Message));
            }
            #endregion

            #region test #9
            // First check on a Chebyshev design. The comparison code is unchanged; only the input
            // function and the expected table differ.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test9_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test9_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test9_r[i][j]) / test9_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #9 ({0})", e.Message));
            }
            #endregion

            #region test #10
            // For the expected 0.475929766118825 the allowed deviation is about 4.8e-8.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test10_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test10_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test10_r[i][j]) / test10_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #10 ({0})", e.Message));
            }
            #endregion

            #region test #11
            // The tolerance scales with each expected entry, so the largest value 3.71013274477090
            // allows an absolute deviation of roughly 3.7e-7.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test11_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test11_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test11_r[i][j]) / test11_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #11 ({0})", e.Message));
            }
            #endregion

            #region test #12
            // The first failing entry throws out of both loops, so at most one message is added
            // for this test however many entries differ.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test12_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test12_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test12_r[i][j]) / test12_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #12 ({0})", e.Message));
            }
            #endregion

            #region test #13
            // A Band result from the Chebyshev designer goes through the same conversion and
            // tolerance as the Butterworth ones.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test13_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test13_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test13_r[i][j]) / test13_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #13 ({0})", e.Message));
            }
            #endregion

            #region test #14
            // The expected 0 at index 3 of the second row and the -0 entries in the first row are
            // all skipped.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test14_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test14_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test14_r[i][j]) / test14_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #14 ({0})", e.Message));
            }
            #endregion

            #region test #15
            // The largest expected magnitude, 2.29782499845261, allows an absolute deviation of
            // about 2.3e-7.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test15_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test15_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test15_r[i][j]) / test15_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #15 ({0})", e.Message));
            }
            #endregion

            #region test #16
            // In this last check a failure adds one line, and control still reaches the return
            // below.
            try
            {
                double[][] ac;

                ac = Filter_Designing.ZTramsformToCoefficients(test16_a);

                for (int i = 0; i < ac.Length; i++)
                    for (int j = 0; j < ac[i].Length; j++)
                        if (Math.Abs(ac[i][j]) > 1e-15 && Math.Abs(test16_r[i][j]) > 1e-15)
                            if (Math.Abs((ac[i][j] - test16_r[i][j]) / test16_r[i][j]) * 100.0 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format("ZTramsformToCoefficients(FractionallyRationalFunction zTransform) in test #16 ({0})", e.Message));
            }
            #endregion

            #endregion
            // Returns 1 unconditionally after the checks; pass or fail can only be read from the
            // lines added to autoTestResult.
            return 1;
        }
    }
}

/*
 * Checks the four GetAFC overloads of Filter_Designing against stored reference values, using one
 * hand-written block per case and no loop. Each block assigns the shared locals (coeffs or
 * coeffsFlat, samplingRate, frequency, countOfPasses, expectedResult), calls one overload and
 * compares the returned value with expectedResult by relative error. The blocks run in a fixed
 * order: sixteen jagged-array cases through the ref overload, the same sixteen through the plain
 * overload, then four flat-array cases through each of the two flat overloads, forty calls in all.
 * Each block overwrites the locals before its call, so a case sees only what it assigns; only eps
 * holds for the whole run. Any exception in a block, whether raised by GetAFC or thrown on a
 * mismatch, is caught in that block and becomes one line in autoTestResult, so a failing case does
 * not stop the cases after it.
 */
using System;
using System.Collections.Generic;

using MelraVex.MathLib;
using MelraVex.MathLib.Filters;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Runs every stored case against each of the four GetAFC variants and returns the variant
        /// count, not the number of failures. Callers read pass or fail from autoTestResult: the
        /// two header lines are always added, and each failing case adds one more line, so a clean
        /// run leaves exactly two entries.
        /// </summary>
        public static int testGetAFC__Filter_Designing(ref List<string> autoTestResult)
        {
            // This value is reported in the header line and is also the method's return value. It
            // is not derived from the number of blocks below, so adding or removing a block means
            // updating it by hand.
            int numberOfOverloads = 4;

            // autoTestResult is passed by ref, yet only Add is called on it, so the caller's list
            // is appended to and never replaced. If the list is null, this first Add throws
            // outside every try block, and the exception reaches the caller before any case runs.
            autoTestResult.Add("GetAFC__Filter_Designing test called");
            // With numberOfOverloads at 4 this line reads "GetAFC__Filter_Designing 4 overloads".
            // Together with the line above it forms the fixed two-line header that comes before
            // any failure lines.
            autoTestResult.Add("GetAFC__Filter_Designing " + numberOfOverloads.ToString() + " overloads");

            // The tolerance is a relative error expressed in per cent, so 0.00001 % equals a
            // relative error of 1e-7. For an expected value of 0.5 the result may differ by at
            // most 5e-8.
            double eps = 0.00001; // per cent
            // coeffs gets a freshly built two-row table in each jagged case, so nothing a call
            // does to the arrays it received can carry over into the next case.
            double[][] coeffs;
            // Set to 1 before each of the forty calls in this method, so no other pass count is
            // exercised here.
            int countOfPasses;
            // Reassigned to 10000.0 in each case although the value never changes, so each block
            // states all of its own inputs and can be read or moved on its own.
            double samplingRate;
            // Across all cases the ratio frequency / samplingRate stays between about 0.105
            // (1047.97 Hz in the last flat case) and 0.407 (4066.16 Hz in case #7).
            double frequency;
            // arg is declared without a value, and C# requires a ref argument to be definitely
            // assigned, so the arg = 0.0 before each ref call is also what allows the first ref
            // call to compile.
            double arg;
            // Every stored expected value lies between about 0.119 and 1.107 and none is zero,
            // which keeps the relative-error division finite in all forty checks.
            double expectedResult;
            // result is assigned only inside the try blocks and read only on the following line
            // there. If a call throws, the value left from the previous case is never used.
            double result;


            //1
            countOfPasses = 1;
            // All cases sample at 10000 Hz, so the test frequencies have to stay below 5000 Hz,
            // the Nyquist limit. The highest one used here is 4066.16 Hz in case #7.
            samplingRate = 10000.0;
            // The test frequencies are multiples of 10000/8192 Hz, which lets them be written
            // exactly as doubles. For example, 1372.0703125 = 1124 × 1.220703125.
            frequency = 1372.0703125;
            // Row 0 holds the numerator coefficients and row 1 the denominator, whose first entry
            // is 1.0. Both rows have the same length in every case of this table.
            coeffs = new double[][]
            {
                new double[2] { 0.5791922201622681, 0.5791922201622681 },
                new double[2] { 1.0, 0.15838444032453622 }
            };
            // The allowed deviation for this value is 0.94845631097116 × 1e-7 ≈ 9.5e-8. A result
            // of 0.94845640 passes (relative error × 100 ≈ 9.4e-6), while 0.94845650 fails (≈
            // 2.0e-5, which exceeds 1e-5).
            expectedResult = 0.94845631097116;

            // A failed comparison is thrown as an exception so that it lands in the same catch as
            // any exception raised inside GetAFC. Each case then records one line and the
            // remaining cases still run.
            try
            {
                // arg is reset before each call so that nothing left over from an earlier case can
                // reach this one through the ref parameter. Only the amplitude is checked here;
                // the value written back to arg is never compared.
                arg = 0.0;
                // Inside this try, only the GetAFC call and the deliberate throw on the next line
                // can raise an exception, so the catch below reports either a fault inside the
                // call or a value outside tolerance.
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                // The error is divided by expectedResult, so every stored reference value must be
                // non-zero; a zero would give infinity or NaN. A NaN result compares false against
                // eps and would not be reported as a failure.
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Each failure line is the overload's signature, then " in test #1 (", then the
                // exception text and a closing parenthesis. A tolerance miss therefore ends in
                // "(Error in calculations!)".
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #1 (" + e.Message + ")");
            }

            //2
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2801.513671875 = 2295 × 1.220703125, on the same grid as case #1.
            frequency = 2801.513671875;
            // The denominator row is the same as in case #1. The two numerator entries are equal
            // in size and opposite in sign, whereas case #1 has two equal entries.
            coeffs = new double[][]
            {
                new double[2] { 0.4208077798377319, -0.4208077798377319 },
                new double[2] { 1.0, 0.15838444032453622 }
            };
            // The allowed deviation here is 0.660242574393285 × 1e-7 ≈ 6.6e-8.
            expectedResult = 0.660242574393285;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                // Math.Abs makes the check symmetric, so a result above or below expectedResult by
                // the same amount is judged alike. A result of opposite sign gives a relative
                // error near 200 % and fails.
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Because e.Message is copied into the line, an exception thrown inside GetAFC
                // shows its own text here in place of "Error in calculations!".
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #2 (" + e.Message + ")");
            }

            //3

            countOfPasses = 1;
            samplingRate = 10000.0;
            // 3437.5 = 2816 × 1.220703125.
            frequency = 3437.5;
            // Four-entry rows. The numerator follows a 1 : 3 : 3 : 1 pattern (0.25691560124846335
            // × 3 ≈ 0.7707468037453901) and reads the same backwards.
            coeffs = new double[][]
            {
                new double[4] { 0.25691560124846335, 0.7707468037453901, 0.7707468037453901, 0.25691560124846335 },
                new double[4] { 1.0, 0.5772405248063023, 0.42178704868956174, 0.056297236491842616}
            };
            // The allowed deviation here is 0.369938225430472 × 1e-7 ≈ 3.7e-8.
            expectedResult = 0.369938225430472;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #3 (" + e.Message + ")");
            }

            //4

            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2870.4833984375 is not a whole multiple of 1.220703125. It is 4703 × 0.6103515625,
            // half that step, and is still exact as a double.
            frequency = 2870.4833984375;
            // The denominator matches case #3 apart from the last digits of its third and fourth
            // entries. The numerator follows 1 : −3 : 3 : −1 (0.09853116092392711 × 3 ≈
            // 0.2955934827717813), so read backwards it equals its own negative.
            coeffs = new double[][]
            {
                new double[4] { 0.09853116092392711, -0.2955934827717813, 0.2955934827717813, -0.09853116092392711 },
                new double[4] { 1.0, 0.5772405248063023, 0.4217870486895618, 0.05629723649184262}
            };
            // The allowed deviation here is 0.613052281632957 × 1e-7 ≈ 6.1e-8.
            expectedResult = 0.613052281632957;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #4 (" + e.Message + ")");
            }

            //5
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 1259.765625 = 1032 × 1.220703125, the lowest frequency among the jagged cases.
            frequency = 1259.765625;
            // Three-entry rows with an exact 0.0 in the middle of the numerator. The denominator's
            // middle entry is about −8.8e-17, not zero, and GetAFC receives it exactly as written.
            coeffs = new double[][]
            {
                new double[3] { 0.5791922201622681, 0.0, -0.5791922201622681 },
                new double[3] { 1.0, -8.767503074033517e-17, -0.15838444032453622 }
            };
            // The allowed deviation here is 0.812426849837388 × 1e-7 ≈ 8.1e-8.
            expectedResult = 0.812426849837388;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #5 (" + e.Message + ")");
            }

            //6
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 3185.4248046875 = 5219 × 0.6103515625, another half-step frequency.
            frequency = 3185.4248046875;
            // Same denominator as case #5. The numerator now has the tiny value in its middle
            // between two equal outer entries, where case #5 had 0.0 between entries of opposite
            // sign.
            coeffs = new double[][]
            {
                new double[3] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                new double[3] { 1.0, -8.767503074033517e-17, -0.15838444032453622 }
            };
            // The allowed deviation here is 0.316619918842568 × 1e-7 ≈ 3.2e-8.
            expectedResult = 0.316619918842568;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #6 (" + e.Message + ")");
            }

            //7
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 4066.162109375 = 3331 × 1.220703125, which is 0.4066162109375 of samplingRate.
            frequency = 4066.162109375;
            // Five-entry rows. The numerator follows 1 : 0 : −2 : 0 : 1 (0.39133577250176865 × 2 =
            // 0.7826715450035373), and the denominator's second and fourth entries are of order
            // 1e-16.
            coeffs = new double[][]
            {
                new double[5] { 0.39133577250176865, 0.0, -0.7826715450035373, 0.0, 0.39133577250176865 },
                new double[5] { 1.0, -2.220446049250313e-16, -0.3695273773512411, 3.3306690738754696e-16, 0.19581571265583333}
            };
            // The allowed deviation here is 0.642022137534009 × 1e-7 ≈ 6.4e-8.
            expectedResult = 0.642022137534009;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #7 (" + e.Message + ")");
            }

            //8
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 1384.27734375 = 1134 × 1.220703125, exactly ten grid steps (12.20703125 Hz) above
            // case #1, but with a different coefficient table.
            frequency = 1384.27734375;
            // The numerator's outer and middle entries follow 1 : 2 : 1 (0.206572083826148 × 2 =
            // 0.413144167652296), with values of about −8.6e-17 between them. The denominator is
            // close to case #7's but differs in its tiny entries and last digits.
            coeffs = new double[][]
            {
                new double[5] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                new double[5] { 1.0, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322}
            };
            // The allowed deviation here is 0.351993540080247 × 1e-7 ≈ 3.5e-8.
            expectedResult = 0.351993540080247;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #8 (" + e.Message + ")");
            }

            //9
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2213.134765625 = 1813 × 1.220703125.
            frequency = 2213.134765625;
            // Two-entry rows again, with equal numerator entries. Unlike cases #1 and #2, the
            // denominator's second entry is negative here.
            coeffs = new double[][]
            {
                new double[2] { 0.4112904481506228, 0.4112904481506228 },
                new double[2] { 1.0, -0.17741910369875438 }
            };
            // The allowed deviation here is 0.642040277275728 × 1e-7 ≈ 6.4e-8.
            expectedResult = 0.642040277275728;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #9 (" + e.Message + ")");
            }

            //10
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2836.3037109375 = 4647 × 0.6103515625.
            frequency = 2836.3037109375;
            // As in case #2, the numerator entries are opposite in sign, but the denominator
            // differs.
            coeffs = new double[][]
            {
                new double[2] { 0.26942343084486775, -0.26942343084486775 },
                new double[2] { 1.0, 0.4611531383102644 }
            };
            // The allowed deviation here is 0.415108600625270 × 1e-7 ≈ 4.2e-8.
            expectedResult = 0.415108600625270;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #10 (" + e.Message + ")");
            }

            //11
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2548.2177734375 = 4175 × 0.6103515625.
            frequency = 2548.2177734375;
            // The numerator follows 1 : 3 : 3 : 1 as in case #3 (0.10018718813527192 × 3 ≈
            // 0.3005615644058157). The denominator's entries alternate in sign, ending at about
            // −0.527.
            coeffs = new double[][]
            {
                new double[4] { 0.10018718813527192, 0.3005615644058157, 0.3005615644058157, 0.10018718813527192 },
                new double[4] { 1.0, -0.28316104942487924, 0.6119232303657375, -0.5272646758586826}
            };
            // Written with a trailing zero that the other values lack; the extra digit does not
            // change the double. The allowed deviation is about 6.7e-8.
            expectedResult = 0.6672291556356900;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #11 (" + e.Message + ")");
            }

            //12
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 3066.40625 = 2512 × 1.220703125.
            frequency = 3066.40625;
            // The numerator follows 1 : −3 : 3 : −1 (0.028457541519584684 × 3 ≈
            // 0.08537262455875405). All denominator entries are positive, and the second and third
            // are greater than 1.
            coeffs = new double[][]
            {
                new double[4] { 0.028457541519584684, -0.08537262455875405, 0.08537262455875405, -0.028457541519584684 },
                new double[4] { 1.0, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524}
            };
            // The allowed deviation here is 0.625529891446372 × 1e-7 ≈ 6.3e-8.
            expectedResult = 0.625529891446372;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #12 (" + e.Message + ")");
            }

            //13
            countOfPasses = 1;
            // Cases #13 and #14 reuse the coefficients of #9 and #10 at different frequencies.
            // This checks that the result depends on the frequency and is not cached per
            // coefficient set.
            samplingRate = 10000.0;
            // 2155.76171875 = 1766 × 1.220703125, exactly 47 grid steps below case #9's
            // 2213.134765625.
            frequency = 2155.76171875;
            coeffs = new double[][]
            {
                new double[2] { 0.4112904481506228, 0.4112904481506228 },
                new double[2] { 1.0, -0.17741910369875438 }
            };
            // Slightly above case #9's 0.642040277275728, at the lower frequency. The allowed
            // deviation is about 6.6e-8, far smaller than the gap between the two values.
            expectedResult = 0.65585223981963;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #13 (" + e.Message + ")");
            }

            //14
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 3228.1494140625 = 5289 × 0.6103515625, which is 642 half-steps (391.845703125 Hz)
            // above case #10.
            frequency = 3228.1494140625;
            coeffs = new double[][]
            {
                new double[2] { 0.26942343084486775, -0.26942343084486775 },
                new double[2] { 1.0, 0.4611531383102644 }
            };
            // Larger than case #10's 0.415108600625270 at this higher frequency. The allowed
            // deviation is about 5.1e-8.
            expectedResult = 0.509824392234816;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #14 (" + e.Message + ")");
            }


            //15
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 3283.69140625 = 2690 × 1.220703125.
            frequency = 3283.69140625;
            // The numerator reads the same backwards, but its entries are not in a 1 : 3 : 3 : 1
            // ratio. All denominator entries are positive.
            coeffs = new double[][]
            {
                new double[4] { 0.5446912698253252, 1.0161427070287585, 1.0161427070287585, 0.5446912698253252 },
                new double[4] { 1.0, 0.9747484631398343, 0.8556636963635341, 0.2912557942047989}
            };
            // This is the smallest expected value in the method, so its absolute allowance is also
            // the smallest: 0.119175561838939 × 1e-7 ≈ 1.2e-8.
            expectedResult = 0.119175561838939;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #15 (" + e.Message + ")");
            }

            //16
            countOfPasses = 1;
            samplingRate = 10000.0;
            // 2432.861328125 = 1993 × 1.220703125.
            frequency = 2432.861328125;
            // Read backwards, the numerator equals its own negative, with unequal inner and outer
            // magnitudes. The denominator's last entry is negative.
            coeffs = new double[][]
            {
                new double[4] { 0.4037385368750083, -0.26337173367751593, 0.26337173367751593, -0.4037385368750083 },
                new double[4] { 1.0, 0.30675383900172665, 0.5238441306372861, -0.11713024946948891}
            };
            // The allowed deviation here is 0.350757132871988 × 1e-7 ≈ 3.5e-8.
            expectedResult = 0.350757132871988;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #16 (" + e.Message + ")");
            }

            //1
            countOfPasses = 1;
            // The second block repeats the same sixteen cases and expected values against the
            // overload without the ref parameter. The two overloads must therefore give identical
            // amplitudes for identical input.
            samplingRate = 10000.0;
            // Every input and expected value in this block is a copy of the matching case above.
            // Editing one copy without the other makes the two overloads appear to disagree.
            frequency = 1372.0703125;
            coeffs = new double[][]
            {
                new double[2] { 0.5791922201622681, 0.5791922201622681 },
                new double[2] { 1.0, 0.15838444032453622 }
            };
            expectedResult = 0.94845631097116;

            try
            {                
                // This overload takes no arg, so there is nothing to reset before the call.
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                // This uses the same eps and the same relative formula as the ref block, so for
                // identical input both overloads pass or fail on exactly the same threshold.
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Failure lines from this block lack ", ref double arg" in the signature. That is
                // the only text that tells them apart from the ref block's lines with the same
                // case number.
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #1 (" + e.Message + ")");
            }

            //2
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2801.513671875;
            coeffs = new double[][]
            {
                new double[2] { 0.4208077798377319, -0.4208077798377319 },
                new double[2] { 1.0, 0.15838444032453622 }
            };
            // Same as ref-block case #2. If either copy of 0.660242574393285 is changed alone,
            // only one of the two overloads will report a failure.
            expectedResult = 0.660242574393285;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #2 (" + e.Message + ")");
            }

            //3

            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 3437.5;
            coeffs = new double[][]
            {
                new double[4] { 0.25691560124846335, 0.7707468037453901, 0.7707468037453901, 0.25691560124846335 },
                new double[4] { 1.0, 0.5772405248063023, 0.42178704868956174, 0.056297236491842616}
            };
            // The four-entry rows are rebuilt here rather than shared with the ref block, so an
            // edit to case #3 above does not reach this call.
            expectedResult = 0.369938225430472;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #3 (" + e.Message + ")");
            }

            //4

            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2870.4833984375;
            coeffs = new double[][]
            {
                new double[4] { 0.09853116092392711, -0.2955934827717813, 0.2955934827717813, -0.09853116092392711 },
                new double[4] { 1.0, 0.5772405248063023, 0.4217870486895618, 0.05629723649184262}
            };
            // The denominator keeps the same slightly different last digits as ref-block case #4,
            // so both overloads receive identical doubles.
            expectedResult = 0.613052281632957;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #4 (" + e.Message + ")");
            }

            //5
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 1259.765625;
            coeffs = new double[][]
            {
                new double[3] { 0.5791922201622681, 0.0, -0.5791922201622681 },
                new double[3] { 1.0, -8.767503074033517e-17, -0.15838444032453622 }
            };
            // The near-zero middle denominator entry is passed here too. The expected value is
            // 0.812426849837388, with an allowed deviation of about 8.1e-8.
            expectedResult = 0.812426849837388;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #5 (" + e.Message + ")");
            }

            //6
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 3185.4248046875;
            coeffs = new double[][]
            {
                new double[3] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                new double[3] { 1.0, -8.767503074033517e-17, -0.15838444032453622 }
            };
            // Matches ref-block case #6, including the −8.77e-17 middle numerator entry.
            expectedResult = 0.316619918842568;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #6 (" + e.Message + ")");
            }

            //7
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 4066.162109375;
            coeffs = new double[][]
            {
                new double[5] { 0.39133577250176865, 0.0, -0.7826715450035373, 0.0, 0.39133577250176865 },
                new double[5] { 1.0, -2.220446049250313e-16, -0.3695273773512411, 3.3306690738754696e-16, 0.19581571265583333}
            };
            // The highest frequency in this block, again with denominator entries of order 1e-16.
            // The allowed deviation is about 6.4e-8.
            expectedResult = 0.642022137534009;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #7 (" + e.Message + ")");
            }

            //8
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 1384.27734375;
            coeffs = new double[][]
            {
                new double[5] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                new double[5] { 1.0, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322}
            };
            // Case #8 sits ten grid steps above case #1's frequency, and its expected value is
            // roughly a third of case #1's.
            expectedResult = 0.351993540080247;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #8 (" + e.Message + ")");
            }

            //9
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2213.134765625;
            coeffs = new double[][]
            {
                new double[2] { 0.4112904481506228, 0.4112904481506228 },
                new double[2] { 1.0, -0.17741910369875438 }
            };
            // Case #9's coefficient table reappears in case #13 below at 2155.76171875 Hz.
            expectedResult = 0.642040277275728;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #9 (" + e.Message + ")");
            }

            //10
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2836.3037109375;
            coeffs = new double[][]
            {
                new double[2] { 0.26942343084486775, -0.26942343084486775 },
                new double[2] { 1.0, 0.4611531383102644 }
            };
            // Case #10's coefficient table reappears in case #14 below at 3228.1494140625 Hz.
            expectedResult = 0.415108600625270;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #10 (" + e.Message + ")");
            }

            //11
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2548.2177734375;
            coeffs = new double[][]
            {
                new double[4] { 0.10018718813527192, 0.3005615644058157, 0.3005615644058157, 0.10018718813527192 },
                new double[4] { 1.0, -0.28316104942487924, 0.6119232303657375, -0.5272646758586826}
            };
            // Same trailing-zero spelling as ref-block case #11; the stored double is identical.
            expectedResult = 0.6672291556356900;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #11 (" + e.Message + ")");
            }

            //12
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 3066.40625;
            coeffs = new double[][]
            {
                new double[4] { 0.028457541519584684, -0.08537262455875405, 0.08537262455875405, -0.028457541519584684 },
                new double[4] { 1.0, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524}
            };
            // The allowed deviation here is about 6.3e-8, the same as in ref-block case #12.
            expectedResult = 0.625529891446372;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #12 (" + e.Message + ")");
            }

            //13
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2155.76171875;
            coeffs = new double[][]
            {
                new double[2] { 0.4112904481506228, 0.4112904481506228 },
                new double[2] { 1.0, -0.17741910369875438 }
            };
            // Must match ref-block case #13, 0.65585223981963, which is slightly above case #9's
            // value at a lower frequency.
            expectedResult = 0.65585223981963;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #13 (" + e.Message + ")");
            }

            //14
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 3228.1494140625;
            coeffs = new double[][]
            {
                new double[2] { 0.26942343084486775, -0.26942343084486775 },
                new double[2] { 1.0, 0.4611531383102644 }
            };
            // Must match ref-block case #14, 0.509824392234816.
            expectedResult = 0.509824392234816;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message text here differs from its neighbours, so anything that parses
                // failure lines by exact prefix must allow for this entry.
                autoTestResult.Add("GetAFCGetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #14 (" + e.Message + ")");
            }


            //15
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 3283.69140625;
            coeffs = new double[][]
            {
                new double[4] { 0.5446912698253252, 1.0161427070287585, 1.0161427070287585, 0.5446912698253252 },
                new double[4] { 1.0, 0.9747484631398343, 0.8556636963635341, 0.2912557942047989}
            };
            // The smallest expected value, with an absolute allowance of about 1.2e-8, is repeated
            // here for the plain overload.
            expectedResult = 0.119175561838939;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #15 (" + e.Message + ")");
            }

            //16
            countOfPasses = 1;
            samplingRate = 10000.0;
            frequency = 2432.861328125;
            coeffs = new double[][]
            {
                new double[4] { 0.4037385368750083, -0.26337173367751593, 0.26337173367751593, -0.4037385368750083 },
                new double[4] { 1.0, 0.30675383900172665, 0.5238441306372861, -0.11713024946948891}
            };
            // The last jagged case. After it, coeffs is not used again, and the flat-array
            // overloads take coeffsFlat.
            expectedResult = 0.350757132871988;

            try
            {                
                result = Filter_Designing.GetAFC(coeffs, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the last line the jagged blocks can add. Up to this point, at most
                // thirty-two failure lines can follow the header.
                autoTestResult.Add("GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses) in test #16 (" + e.Message + ")");
            }

            //1
            samplingRate = 10000.0;
            // 1605.224609375 = 1315 × 1.220703125.
            frequency = 1605.224609375;
            countOfPasses = 1;
            // coeffsFlat is declared on first use and reassigned in every case that follows. The
            // arrays are 4 or 6 taps long, and each is a mirror image of itself.
            double[] coeffsFlat = { 0.06744813561626954, 0.6277290029205719, 0.6277290029205719, 0.06744813561626954};
            // Each flat array is a single row of taps, with no second row and no leading 1.0 like
            // the jagged denominators. This expected value is above 1, with an allowed deviation
            // of about 1.1e-7.
            expectedResult = 1.106979203895439;

            try
            {
                // Here too the reset keeps arg from carrying a value between flat ref cases.
                arg = 0.0;
                // The same arg reset rule applies to the flat ref overload, and here too the value
                // it returns through arg is not checked.
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses, ref arg);
                // The check is identical to the jagged blocks, so the same example applies: a
                // result 1.1e-7 away from 1.106979203895439 sits right at the limit.
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The signature text names double[] coeffs, which separates flat-array failures
                // from jagged-array failures with the same case number.
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #1 (" + e.Message + ")");
            }

            //2
            samplingRate = 10000.0;
            // 1636.3525390625 = 2681 × 0.6103515625, which is 51 half-steps (31.1279296875 Hz)
            // above case #1 of this block.
            frequency = 1636.3525390625;
            countOfPasses = 1;
            // Same four-tap layout as case #1, but the outer taps are negative.
            coeffsFlat= new double[] { -0.03613611545384367, 0.565585437723475, 0.565585437723475, -0.03613611545384367};
            // Below 1, where case #1 is above it. The allowed deviation is about 9.8e-8.
            expectedResult = 0.982899976470396;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #2 (" + e.Message + ")");
            }

            //3
            samplingRate = 10000.0;
            // 2547.607421875 = 2087 × 1.220703125.
            frequency = 2547.607421875;
            countOfPasses = 1;
            // Six taps that read the same backwards, with both outer pairs negative.
            coeffsFlat = new double[] {
                -0.10148187911291366, -0.07008488732357179, 0.5779061922073738,
                0.5779061922073738, -0.07008488732357179, -0.10148187911291366
            };
            // The allowed deviation here is 1.040822737118906 × 1e-7 ≈ 1.04e-7.
            expectedResult = 1.040822737118906;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #3 (" + e.Message + ")");
            }

            //4
            samplingRate = 10000.0;
            // 1047.9736328125 = 1717 × 0.6103515625, the lowest frequency used anywhere in this
            // method.
            frequency = 1047.9736328125;
            countOfPasses = 1;
            // Six symmetric taps with negative outer pairs, like case #3, but with smaller
            // magnitudes.
            coeffsFlat = new double[] {
                -0.06885476354345121, -0.030692491698005107, 0.5619724039888897,
                0.5619724039888897, -0.030692491698005107, -0.06885476354345121
            }; 
            // Differs from case #3's 1.040822737118906 by about 6.8e-4, a relative gap thousands
            // of times larger than the tolerance.
            expectedResult = 1.040147127966284;

            try
            {
                arg = 0.0;
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses, ref arg);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg) in test #4 (" + e.Message + ")");
            }

            //1
            samplingRate = 10000.0;
            // From here on, the four flat cases repeat against the overload without arg, using the
            // same frequencies and expected values as the ref cases above.
            frequency = 1605.224609375;
            countOfPasses = 1;
            // Built as a new array because coeffsFlat was last left holding case #4's six taps.
            // Without this line, case #1 would run on the wrong input.
            coeffsFlat = new double[] { 0.06744813561626954, 0.6277290029205719, 0.6277290029205719, 0.06744813561626954 };
            // Must equal flat ref case #1, 1.106979203895439.
            expectedResult = 1.106979203895439;

            try
            {
                
                // C# picks this overload from the static type double[] of coeffsFlat and the
                // absence of a ref argument.
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Failure lines from this block lack both the jagged signature and ", ref double
                // arg".
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses) in test #1 (" + e.Message + ")");
            }

            //2
            samplingRate = 10000.0;
            frequency = 1636.3525390625;
            countOfPasses = 1;
            // Four taps with negative outer values, copied from flat ref case #2.
            coeffsFlat = new double[] { -0.03613611545384367, 0.565585437723475, 0.565585437723475, -0.03613611545384367 };
            expectedResult = 0.982899976470396;

            try
            {
                
                // The same relative check applies here, with an allowance of about 9.8e-8 for
                // 0.982899976470396.
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses) in test #2 (" + e.Message + ")");
            }

            //3
            samplingRate = 10000.0;
            frequency = 2547.607421875;
            countOfPasses = 1;
            // Six taps copied from flat ref case #3; an edit to only one copy would split the two
            // overloads' results.
            coeffsFlat = new double[] {
                -0.10148187911291366, -0.07008488732357179, 0.5779061922073738,
                0.5779061922073738, -0.07008488732357179, -0.10148187911291366
            };
            expectedResult = 1.040822737118906;

            try
            {
                
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses) in test #3 (" + e.Message + ")");
            }

            //4
            samplingRate = 10000.0;
            frequency = 1047.9736328125;
            countOfPasses = 1;
            // Six taps copied from flat ref case #4, at the lowest frequency in the method.
            coeffsFlat = new double[] {
                -0.06885476354345121, -0.030692491698005107, 0.5619724039888897,
                0.5619724039888897, -0.030692491698005107, -0.06885476354345121
            };
            // Must equal flat ref case #4, 1.040147127966284.
            expectedResult = 1.040147127966284;

            try
            {
                
                result = Filter_Designing.GetAFC(coeffsFlat, samplingRate, frequency, countOfPasses);
                if (Math.Abs((result - expectedResult) / expectedResult) * 100.0 > eps) throw new System.Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the final failure line the method can add. A run where every case fails
                // leaves forty failure lines after the two header lines.
                autoTestResult.Add("GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses) in test #4 (" + e.Message + ")");
            }

            // This returns the constant 4 whatever the outcome. It must be kept in step with
            // numberOfOverloads if a variant is added or removed.
            return numberOfOverloads;
        }
    }
}

/*
 * Checks the Chebyshev coefficient designers in ChebyshevIIRF_Designing against fixed expected
 * tables and records failures as text in the caller's list. Each of the two static methods writes
 * two header lines, then runs its cases in a fixed order. Every case sets all inputs, calls
 * GetCoefficients_1 or GetCoefficients_2, and walks the returned jagged array beside an answer
 * table, measuring relative error in percent. A case that throws or misses the tolerance adds one
 * failure line, and the next case still runs. The list is the only state shared with the caller,
 * and each method's return value is fixed, whatever the outcomes.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Runs sixteen fixed cases against the edge-frequency overloads of GetCoefficients_1 and
        /// appends a line to autoTestResult for each case that fails. Cases that pass add nothing.
        /// The list is only appended to and is never reassigned.
        /// </summary>
        public static int testGetCoefficients_1__ChebyshevIIRF_Designing(ref List<String> autoTestResult)
        {
            // These two header lines are always written first, whatever the outcome, so a reader
            // can tell which suite produced the failure lines that follow.
            autoTestResult.Add("GetCoefficients_1__ChebyshevIIRF_Designing test called");
            // Neither header Add is inside a try block, so a null autoTestResult makes the first
            // Add throw a NullReferenceException out of the method instead of being recorded.
            autoTestResult.Add("GetCoefficients_1__ChebyshevIIRF_Designing 2 overloads");
            // PermissibleError is in percent, because the checks below multiply the relative error
            // by 100. The limit of 1.0E-5 percent is a relative error of 1.0E-7. For an answer of
            // 0.4112904481506228, a result that differs by about 4.1E-8 is at the limit.
            Double PermissibleError = 1.0E-5; Double dError;
            // Every case reuses these variables and sets all of them again, so no value carries
            // over from one case to the next.
            Int32 kind; FilterType type; Int32 order; Int32 countOfPasses; Double samplingRate; Double rippleSwing;
            // cutoffFrequency is read only by tests 1 to 8. The band cases from test 9 on ignore
            // it and read the edge pair declared next, so its last value of 3000 just stays unused
            // there.
            Double cutoffFrequency; Double cutoffGain;
            // These two are assigned only from test 9 onward, always as 1000 and 4000. That is a
            // band 3000 wide, lying under 5000, which is half of the 10000 sampling rate.
            Double cutoffFrequencyL, cutoffFrequencyH;
            // result receives whatever the designer returns and is read as result[i][j]. answer is
            // the expected table, and its row count and row lengths alone decide which positions
            // get compared.
            Double[][] result; Double[][] answer;

            #region Test 1

            // Kind 1 cases pass cutoffGain as 1 - rippleSwing, which is 1 - 0.45261611671 =
            // 0.54738388329. Kind 2 cases pass rippleSwing itself.
            kind = 1;
            // LF and HF are the only filter types in tests 1 to 8, which call the single-frequency
            // overload. Band and Reject appear only with the edge-pair and centre-width overloads.
            type = FilterType.LF;
            // Order 1 pairs with two-value rows here. Tests 3, 4, 7 and 8 raise it to 3 and expect
            // four values per row.
            order = 1;
            // countOfPasses is 1 in every case of both suites, so no case here exercises any other
            // value of it.
            countOfPasses = 1;
            // samplingRate is 10000 in every case of both suites. That puts the 3000 cutoff at 0.3
            // of the sampling rate, below the 5000 half-rate limit.
            samplingRate = 10000;
            // rippleSwing has this same value in every case of both suites. Only the rule that
            // derives cutoffGain from it changes with kind.
            rippleSwing = 0.45261611671;
            // This is the kind 1 rule for cutoffGain. Tests 5 to 8 use cutoffGain = rippleSwing
            // instead.
            cutoffGain = 1 - rippleSwing;
            // 3000 is the only single cutoff used, so tests 1 to 8 differ from one another just in
            // kind, type and order.
            cutoffFrequency = 3000;
            // A first-order design expects two rows of two values, and the second row starts with
            // 1.0. Each row's length is order + 1.
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228, 0.4112904481506228 },
                new Double[]{ 1.0, -0.17741910369875438 }
            };
            // Any exception inside this block lands in the catch below and is logged as this
            // case's failure. That covers a mismatch, and also an exception thrown by the designer
            // or an index past the end of a short result. The first bad coefficient ends the case,
            // and the remaining cases still run.
            try
            {
                // The arguments go in the order cutoffGain, samplingRate, frequency, rippleSwing.
                // This differs from the parameter order printed in the failure message.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                // The loop bounds come from answer, so any values in result beyond answer's shape
                // are not checked.
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    // Row 0 is walked completely before row 1. The leading 1.0 of row 1 is
                    // compared only after every row-0 value has passed, and it gets no special
                    // treatment there.
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Dividing by the answer is safe in these low-pass and high-pass cases
                        // because none of their expected values is zero.
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        // Math.Abs makes the sign of the error irrelevant. For test 1's expected
                        // 0.4112904481506228, a result of 0.41129048 gives about 7.7e-6 percent
                        // and passes, while 0.4112905 gives about 1.26e-5 percent and throws. The
                        // test is a strict greater-than, so an error exactly at the limit passes,
                        // and a NaN dError compares false and is not reported.
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure line names the overload and the case number, followed by the
                // exception message.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #1 (" + ex.Message + ")");
            }

            #endregion

            #region Test 2

            // Test 2 keeps every input of test 1 except the filter type. With test 1 passing, a
            // failure here is confined to the HF side of the first-order design.
            kind = 1;
            // For HF the expected first row holds one magnitude with opposite signs,
            // 0.26942343084486775 and -0.26942343084486775, where LF expected two equal positive
            // values.
            type = FilterType.HF;
            order = 1;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequency = 3000;
            // The second-row value 0.4611531383102644 reappears negated as the last second-row
            // value of the band-stop tables, in tests 10 and 14 and in tests 2 and 6 of the second
            // suite.
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -0.26942343084486775 },
                new Double[]{ 1.0, 0.4611531383102644 }
            };
            // The try covers the call and the comparison together. An exception from the designer
            // and a tolerance failure are therefore logged in the same format and told apart only
            // by the message.
            try
            {
                // If the designer returns null, indexing result[i] throws a NullReferenceException
                // inside this try. The case is then logged with that exception's own message
                // rather than Error in calculations!.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // The smallest expected magnitude is 0.26942343084486775, so the result
                        // must stay within about 2.7e-8 of it, that is 0.26942343084486775 times
                        // 1.0E-7.
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                // A tolerance failure here is logged as the long overload text followed by in test
                // #2 (Error in calculations!). The caught message is the only detail recorded,
                // with no position or value.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #2 (" + ex.Message + ")");
            }

            #endregion

            #region Test 3

            // Test 3 repeats test 1 with the order raised to 3, so a failure here while test 1
            // passes is tied to the higher order.
            kind = 1;
            type = FilterType.LF;
            // Four values per row are now expected. A result whose rows still had two values would
            // fail at result[0][2] with an IndexOutOfRangeException, logged as this case's
            // message.
            order = 3;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequency = 3000;
            // The first row keeps the ratio 1:3:3:1, since 0.3005615644058157 is three times
            // 0.10018718813527192. The outer value of about 0.1 therefore sets the tightest
            // absolute limit, near 1.0e-8.
            answer = new Double[][]
            {
                new Double[]{ 0.10018718813527192, 0.3005615644058157, 0.3005615644058157, 0.10018718813527192 },
                new Double[]{ 1.0, -0.28316104942487924, 0.6119232303657375, -0.5272646758586826 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Every expected value in this table is nonzero, so all eight positions
                        // are compared: the four of row 0 and then the four of row 1.
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #3 (" + ex.Message + ")");
            }

            #endregion

            #region Test 4

            // Test 4 is test 3 with HF, paired the same way tests 1 and 2 are.
            kind = 1;
            type = FilterType.HF;
            order = 3;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequency = 3000;
            // The first row alternates in sign but keeps the 1:3:3:1 magnitudes, since
            // 0.08537262455875405 is three times 0.028457541519584684. Every second-row value past
            // the leading 1.0 is positive.
            answer = new Double[][]
            {
                new Double[]{ 0.028457541519584684, -0.08537262455875405, 0.08537262455875405, -0.028457541519584684 },
                new Double[]{ 1.0, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524 }
            };
            try
            {
                // Tests 3 and 4 together cover both single-edge types at order 3 for kind 1.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // The smallest expected magnitude, 0.028457541519584684, allows a
                        // deviation of only about 2.8e-9 before this check throws.
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #4 (" + ex.Message + ")");
            }

            #endregion

            #region Test 5

            // Tests 1 and 5 expect identical first-order coefficients for kind 1 and kind 2, even
            // though their cutoffGain values differ. Tests 2 and 6 do the same.
            kind = 2;
            type = FilterType.LF;
            order = 1;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            // This is the kind 2 rule: cutoffGain equals rippleSwing, here 0.45261611671.
            cutoffGain = rippleSwing;
            // Order, type and the 3000 cutoff match test 1, leaving kind and cutoffGain as the
            // only inputs that differ between the two cases.
            cutoffFrequency = 3000;
            // The values are the same as test 1's table. A change in how kind 2 handles order 1
            // would fail here even while test 1 still passes.
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228, 0.4112904481506228 },
                new Double[]{ 1.0, -0.17741910369875438 }
            };
            try
            {
                // The call has the same form as in the kind 1 cases: kind is the first argument,
                // and cutoffGain still sits in fifth place, before samplingRate.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure lines carry only the case number, so #5 is the way to tell this kind 2
                // low-pass case apart from test 1, whose table is identical.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #5 (" + ex.Message + ")");
            }

            #endregion

            #region Test 6

            // Test 6 is test 2 with kind 2. Like test 5 against test 1, it expects the unchanged
            // first-order table.
            kind = 2;
            type = FilterType.HF;
            order = 1;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            // cutoffGain is 0.45261611671 here against 0.54738388329 in test 2, yet the expected
            // coefficients are identical.
            cutoffGain = rippleSwing;
            cutoffFrequency = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -0.26942343084486775 },
                new Double[]{ 1.0, 0.4611531383102644 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #6 (" + ex.Message + ")");
            }

            #endregion

            #region Test 7

            // Test 7 is the kind 2 counterpart of test 3.
            kind = 2;
            type = FilterType.LF;
            order = 3;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            cutoffFrequency = 3000;
            // At third order, kind 1 and kind 2 expect different coefficients, so tests 7 and 8
            // are where the two kinds diverge.
            answer = new Double[][]
            {
                new Double[]{ 0.5446912698253252, 1.0161427070287585, 1.0161427070287585, 0.5446912698253252 },
                new Double[]{ 1.0, 0.9747484631398343, 0.8556636963635341, 0.2912557942047989 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Unlike test 3, this first row is not in a 1:3:3:1 ratio, as
                        // 1.0161427070287585 is about 1.87 times 0.5446912698253252. Its smallest
                        // expected magnitude, 0.2912557942047989, allows about 2.9e-8.
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #7 (" + ex.Message + ")");
            }

            #endregion

            #region Test 8

            // Test 8 is the kind 2 counterpart of test 4 and closes the single-frequency half.
            kind = 2;
            type = FilterType.HF;
            order = 3;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            cutoffFrequency = 3000;
            // The last second-row value is negative, -0.11713024946948891. Because dError divides
            // by the expected value, a result of +0.11713024946948891 there gives dError = 2, or
            // 200 percent, and fails.
            answer = new Double[][]
            {
                new Double[]{ 0.4037385368750083, -0.26337173367751593, 0.26337173367751593, -0.4037385368750083 },
                new Double[]{ 1.0, 0.30675383900172665, 0.5238441306372861, -0.11713024946948891 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequency, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        dError = (answer[i][j] - result[i][j]) / answer[i][j];
                        if (Math.Abs(dError) * 100 > PermissibleError)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain) " +
                    "in test #8 (" + ex.Message + ")");
            }

            #endregion

            #region Test 9

            // The band-pass and band-stop cases from here on call the overload that takes two edge
            // frequencies. Edges of 1000 and 4000 at a sampling rate of 10000 are the same band as
            // a centre of 2500 and a width of 3000, which GetCoefficients_2 is checked with below.
            kind = 1;
            // Test 9 has the same kind, sampling rate, rippleSwing and cutoffGain as test 1. Only
            // the type, order and frequency inputs change.
            type = FilterType.Band;
            // For band-pass and band-stop, order 2 expects 3 values per row and order 4 expects 5.
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            // The edges of 1000 and 4000 sit at 0.1 and 0.4 of the sampling rate.
            cutoffFrequencyL = 1000;
            // The outer values of the table below match test 1's first-order low-pass numbers. Row
            // 0 holds 0.4112904481506228 with opposite signs, and [1][2] holds
            // 0.17741910369875438, which is test 1's -0.17741910369875438 negated.
            cutoffFrequencyH = 4000;
            // Several expected values are exact zeros or round-off sized, such as
            // -1.226572571339495e-16. The guard below keeps those out of the relative-error
            // division.
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228 , 0, -0.4112904481506228 },
                new Double[]{ 1.0, -1.226572571339495e-16, 0.17741910369875438 }
            };
            // The same rules apply as in the single-frequency cases: the first mismatch or
            // exception ends this case only.
            try
            {
                // This is the two-edge overload. It has the same argument order, with the lower
                // edge passed before the upper.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // A coefficient is compared only when the expected magnitude and the result
                        // magnitude are both above 1.0E-15. Any other position
                        // is passed over without a check. This also prevents dividing by an
                        // expected value of 0.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            // In this table answer[0][1] is 0 and answer[1][1] is
                            // -1.226572571339495e-16, both at or below 1.0E-15. Only [0][0],
                            // [0][2], [1][0] and [1][2] are compared, whatever the result holds at
                            // the middle positions.
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // In this half, the case numbers in failure lines restart at #1 and follow the
                // edge-frequency overload. The overload's signature in the message tells them
                // apart from tests 1 to 8.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #1 (" + ex.Message + ")");
            }

            #endregion

            #region Test 10

            kind = 1;
            // Test 10 repeats test 9 with Reject in place of Band.
            type = FilterType.Reject;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // The outer first-row value 0.26942343084486775 equals test 2's high-pass magnitude,
            // and the last second-row value is test 2's 0.4611531383102644 negated.
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new Double[]{ 1.0, -5.613419882731051e-17, -0.4611531383102644 }
            };
            try
            {
                // This is the edge-pair overload again. Swapping cutoffFrequencyL and
                // cutoffFrequencyH in this call would pass 4000 as the lower edge.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Both middle entries here are -5.613419882731051e-17, well below 1.0E-15
                        // in magnitude. Those positions pass unchecked, and four of the six values
                        // are compared.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // In this half the logged number is the region number minus 8, so #2 here is the
                // case in the Test 10 region.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #2 (" + ex.Message + ")");
            }

            #endregion

            #region Test 11

            kind = 1;
            type = FilterType.Band;
            // Order 4 doubles the order of test 9. The first row 0.18914585035343637, 0,
            // -0.37829170070687274, 0, 0.18914585035343637 has its middle value at exactly -2
            // times the outer one.
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // Not every small entry is skipped here. -3.3306690738754696e-15 and
            // 1.5543122344752192e-15 in the second row exceed 1.0E-15 in magnitude, so each is
            // compared by the relative rule whenever the result there also exceeds 1.0E-15.
            answer = new Double[][]
            {
                new Double[]{ 0.18914585035343637, 0, -0.37829170070687274, 0, 0.18914585035343637 },
                new Double[]{ 1.0, -3.3306690738754696e-15, -0.04897849239665275, 1.5543122344752192e-15, 0.6226000782323383 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Traced for [1][1]: a result of -3.0e-15 gives dError =
                        // (-3.3306690738754696e-15 + 3.0e-15) / -3.3306690738754696e-15, about
                        // 0.099, or 9.9 percent. This case throws even though both numbers are
                        // round-off sized.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #3 (" + ex.Message + ")");
            }

            #endregion

            #region Test 12

            // Test 12 is test 11 with Reject, as test 10 is test 9 with Reject.
            kind = 1;
            type = FilterType.Reject;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // In the first row, 0.17295329995864503 is twice 0.08647664997932251, which appears at
            // both ends. The two -3.60347089979275e-17 entries are under the guard's threshold.
            answer = new Double[][]
            {
                new Double[]{ 0.08647664997932251, -3.60347089979275e-17, 0.17295329995864503,
                    -3.60347089979275e-17, 0.08647664997932251 },
                new Double[]{ 1.0, -1.1102230246251565e-15, -0.9088865941303775, 8.881784197001252e-16,
                    0.6731249567225767 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // The second row splits the round-off entries. -1.1102230246251565e-15
                        // exceeds 1.0E-15 and is compared when the result there does too, while
                        // 8.881784197001252e-16 does not and is always passed over.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #4 (" + ex.Message + ")");
            }

            #endregion

            #region Test 13

            // Tests 9 and 13 expect the same coefficients for kind 1 and kind 2, and so do tests
            // 10 and 14. Only the fourth-order band cases separate the two kinds.
            kind = 2;
            // Test 13 reruns test 9 with kind 2.
            type = FilterType.Band;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            // cutoffGain becomes 0.45261611671, while every other input stays as in test 9.
            cutoffGain = rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // This is the same table as test 9, so a difference between kind 1 and kind 2 at this
            // order would show up as a failure here alone.
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228 , 0, -0.4112904481506228 },
                new Double[]{ 1.0, -1.226572571339495e-16, 0.17741910369875438 }
            };
            try
            {
                // The call is unchanged from test 9 apart from the values of kind and cutoffGain.
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #5 (" + ex.Message + ")");
            }

            #endregion

            #region Test 14

            // Test 14 reruns test 10 with kind 2 and expects test 10's table unchanged.
            kind = 2;
            type = FilterType.Reject;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new Double[]{ 1.0, -5.613419882731051e-17, -0.4611531383102644 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // As in test 10, only the four outer positions are compared, because both
                        // middle entries are about 5.6e-17.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #6 (" + ex.Message + ")");
            }

            #endregion

            #region Test 15

            // Test 15 reruns test 11 with kind 2. It is the first edge-pair case whose expected
            // table differs from its kind 1 counterpart.
            kind = 2;
            type = FilterType.Band;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // Both first-row middle entries, -2.220446049250313e-16, and the second-row
            // 1.1102230246251565e-16 are skipped. The second-row -1.3322676295501878e-15 is above
            // 1.0E-15 and is compared when the result is too. Unlike test 11, -0.6179948602750438
            // is not -2 times 0.5305919544926774.
            answer = new Double[][]
            {
                new Double[]{ 0.5305919544926774, -2.220446049250313e-16, -0.6179948602750438,
                    -2.220446049250313e-16, 0.5305919544926774 },
                new Double[]{ 1.0, -1.3322676295501878e-15, -0.3500033620071129, 1.1102230246251565e-16,
                    0.32917540725328615 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Up to seven of the ten positions are compared here. Three are skipped by
                        // their expected values, and [1][1] also drops out if the result there is
                        // at or below 1.0E-15.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #7 (" + ex.Message + ")");
            }

            #endregion

            #region Test 16

            // Test 16 reruns test 12 with kind 2 and is the last case of this suite.
            kind = 2;
            type = FilterType.Reject;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            cutoffFrequencyL = 1000;
            cutoffFrequencyH = 4000;
            // The first-row middle value 0.022918805897621852 is small but well above the guard's
            // threshold, so it is compared and allows a deviation of only about 2.3e-9.
            answer = new Double[][]
            {
                new Double[]{ 0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295 },
                new Double[]{ 1.0, 1.5543122344752192e-15, -0.47445146187030374, -7.771561172376096e-16,
                    0.3428116434243846 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_1(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, cutoffFrequencyL, cutoffFrequencyH, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // In the second row, 1.5543122344752192e-15 exceeds 1.0E-15 and is
                        // compared when the result does too, while -7.771561172376096e-16 falls
                        // under it. The two first-row zeros are always skipped.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // #8 in this message is the Test 16 region, the last line this method can add
                // before it returns.
                autoTestResult.Add("GetCoefficients_1(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                    "double cutoffGain) in test #8 (" + ex.Message + ")");
            }

            #endregion

            // The return value matches the count of overloads announced in the header line.
            return 2;
        }

        /// <summary>
        /// Runs eight cases against GetCoefficients_2, which takes a centre frequency and a
        /// bandwidth. Each case mirrors tests 9 to 16 of the first suite and expects the same
        /// coefficients, because 2500 ± 1500 gives the edges 1000 and 4000.
        /// </summary>
        public static int testGetCoefficients_2__ChebyshevIIRF_Designing(ref List<String> autoTestResult)
        {
            // This suite has no single-edge cases, so all eight of its calls go through the
            // guarded comparison.
            autoTestResult.Add("GetCoefficients_2__ChebyshevIIRF_Designing test called");
            // The header announces one overload, matching GetCoefficients_2, the single method
            // every case below calls.
            autoTestResult.Add("GetCoefficients_2__ChebyshevIIRF_Designing 1 overloads");
            // The tolerance is the same as in the first suite: 1.0E-5 percent, applied to the
            // relative error times 100.
            Double PermissibleError = 1.0E-5; Double dError;
            Int32 kind; FilterType type; Int32 order; Int32 countOfPasses; Double samplingRate; Double rippleSwing;
            // centerFrequency and bandWidth replace the edge pair of the first suite. No single
            // cutoff is declared, since every case is Band or Reject.
            Double centerFrequency, bandWidth, cutoffGain;
            // result and answer play the same roles as in the first suite and are reassigned by
            // every case.
            Double[][] result; Double[][] answer;

            #region Test 1

            // The kind, type and order of these eight cases follow tests 9 to 16 of the first
            // suite one for one.
            kind = 1;
            type = FilterType.Band;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            // A centre of 2500 and a width of 3000 put the edges at 2500 - 1500 = 1000 and 2500 +
            // 1500 = 4000.
            centerFrequency = 2500;
            // Both values are the same in all eight cases, so only kind, type and order vary
            // within this suite.
            bandWidth = 3000;
            // This table is the same, value for value, as in tests 9 and 13 of the first suite and
            // test 5 here. A change to it must be made in all four places to keep the suites
            // consistent.
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228 , 0, -0.4112904481506228 },
                new Double[]{ 1.0, -1.226572571339495e-16, 0.17741910369875438 }
            };
            try
            {
                // The centre and width take the place of the two edges. The other arguments are in
                // the same order as GetCoefficients_1.
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // The guard works as in the first suite. Positions where the expected
                        // value or the result is not above 1.0E-15 in magnitude are not compared.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            // For [1][2], the expected 0.17741910369875438 leaves room for about
                            // 1.8e-8 of deviation. [0][1] and [1][1] are skipped because their
                            // expected values are 0 and about 1.2e-16.
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Case numbers in these failure lines are local to this suite, running #1 to #8.
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #1 (" + ex.Message + ")");
            }

            #endregion

            #region Test 2

            // Test 2 here corresponds to test 10 of the first suite.
            kind = 1;
            type = FilterType.Reject;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            // These are the same values as tests 10 and 14 of the first suite and test 6 here, and
            // both middle entries are under the guard's threshold.
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new Double[]{ 1.0, -5.613419882731051e-17, -0.4611531383102644 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #2 (" + ex.Message + ")");
            }

            #endregion

            #region Test 3

            // Test 3 here corresponds to test 11 of the first suite.
            kind = 1;
            type = FilterType.Band;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.18914585035343637, 0, -0.37829170070687274, 0, 0.18914585035343637 },
                new Double[]{ 1.0, -3.3306690738754696e-15, -0.04897849239665275, 1.5543122344752192e-15, 0.6226000782323383 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        // Apart from the guarded round-off entries, the smallest expected
                        // magnitude in this table is 0.04897849239665275 at [1][2], which allows a
                        // deviation of only about 4.9e-9.
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #3 (" + ex.Message + ")");
            }

            #endregion

            #region Test 4

            // Test 4 here corresponds to test 12 of the first suite.
            kind = 1;
            type = FilterType.Reject;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = 1 - rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.08647664997932251, -3.60347089979275e-17, 0.17295329995864503,
                    -3.60347089979275e-17, 0.08647664997932251 },
                new Double[]{ 1.0, -1.1102230246251565e-15, -0.9088865941303775, 8.881784197001252e-16,
                    0.6731249567225767 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            // The largest non-leading expected magnitude here, 0.9088865941303775
                            // at [1][2], gives the widest absolute allowance in this table, about
                            // 9.1e-8.
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #4 (" + ex.Message + ")");
            }

            #endregion

            #region Test 5

            // Test 5 here corresponds to test 13 of the first suite and expects the same table as
            // test 1 above.
            kind = 2;
            type = FilterType.Band;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            // For kind 2, cutoffGain equals rippleSwing, the same as in the first suite.
            cutoffGain = rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.4112904481506228 , 0, -0.4112904481506228 },
                new Double[]{ 1.0, -1.226572571339495e-16, 0.17741910369875438 }
            };
            try
            {
                // Kind 2 cases pass rippleSwing both as cutoffGain and as the last argument, so
                // the same number enters the call twice.
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #5 (" + ex.Message + ")");
            }

            #endregion

            #region Test 6

            // Test 6 here corresponds to test 14 of the first suite and reuses the table of test 2
            // above.
            kind = 2;
            type = FilterType.Reject;
            order = 2;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.26942343084486775, -5.613419882731051e-17, 0.26942343084486775 },
                new Double[]{ 1.0, -5.613419882731051e-17, -0.4611531383102644 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #6 (" + ex.Message + ")");
            }

            #endregion

            #region Test 7

            // Test 7 here corresponds to test 15 of the first suite, the band case where kind 2
            // expects different values from kind 1.
            kind = 2;
            type = FilterType.Band;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.5305919544926774, -2.220446049250313e-16, -0.6179948602750438,
                    -2.220446049250313e-16, 0.5305919544926774 },
                new Double[]{ 1.0, -1.3322676295501878e-15, -0.3500033620071129, 1.1102230246251565e-16,
                    0.32917540725328615 }
            };
            try
            {
                // This call differs from test 15's in the method name and in passing centre 2500
                // and width 3000 where that case passed edges of 1000 and 4000.
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            // As in test 15, position [1][1], with expected
                            // -1.3322676295501878e-15, is compared when the result there is also
                            // above 1.0E-15, while the other middle entries are skipped.
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #7 (" + ex.Message + ")");
            }

            #endregion

            #region Test 8

            // Test 8 here corresponds to test 16 of the first suite and is the last case. Its
            // failure line is the last this method can add.
            kind = 2;
            type = FilterType.Reject;
            order = 4;
            countOfPasses = 1;
            samplingRate = 10000;
            rippleSwing = 0.45261611671;
            cutoffGain = rippleSwing;
            centerFrequency = 2500;
            bandWidth = 3000;
            answer = new Double[][]
            {
                new Double[]{ 0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295 },
                new Double[]{ 1.0, 1.5543122344752192e-15, -0.47445146187030374, -7.771561172376096e-16,
                    0.3428116434243846 }
            };
            try
            {
                result = ChebyshevIIRF_Designing.GetCoefficients_2(kind, type, order, countOfPasses,
                    cutoffGain, samplingRate, centerFrequency, bandWidth, rippleSwing);
                for (Int32 i = 0; i < answer.Length; i++)
                {
                    for (Int32 j = 0; j < answer[i].Length; j++)
                    {
                        if (Math.Abs(answer[i][j]) > 1.0E-15 && Math.Abs(result[i][j]) > 1.0E-15)
                        {
                            // The first-row middle value 0.022918805897621852 must be matched
                            // within about 2.3e-9. The zeros at [0][1] and [0][3] are never
                            // compared.
                            dError = (answer[i][j] - result[i][j]) / answer[i][j];
                            if (Math.Abs(dError) * 100 > PermissibleError)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure lines from this suite name GetCoefficients_2 and the centre-width
                // parameters. That separates them from the first suite's lines, which share case
                // numbers #1 to #8.
                autoTestResult.Add("GetCoefficients_2(int kind, FilterType type, int order, int countOfPasses, " +
                    "double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, " +
                    "double cutoffGain) in test #8 (" + ex.Message + ")");
            }

            #endregion

            // This returns 1 to match the single overload announced in the header.
            return 1;
        }
    }
}

/*
 * Checks the + and − operators of EntireRationalFunction and FractionallyRationalFunction against
 * hand-worked expected coefficients, and writes only failures into the caller's list.
 * testop_Addition and testop_Subtraction follow the same pattern. Each builds operand polynomials
 * from coefficient arrays, runs five polynomial cases and five fraction cases, and compares each
 * result coefficient with an expected array by relative error in percent. Every case has its own
 * try/catch. A mismatch, or any exception from a constructor, operator, accessor or array index,
 * becomes one list entry naming the case, and the remaining cases still run. Both methods return
 * the constant 2 whatever the outcome.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>Функція оператора += для класу <c>EntireRationalFunctions</c></summary>
        /// <returns><c>int</c> - Кількість перевірених перевантажень. </returns>
        public static int testop_Addition(ref List<string> autoTestResult)
        {
            // autoTestResult must not be null, because this Add runs outside every try block: a
            // null list throws out of the method before any case runs. The method only appends to
            // the list and never reassigns it, even though it is passed by ref.
            autoTestResult.Add("op_Addition test called");

            // When every case passes, the list gets only these two entries. Each failed case adds
            // exactly one more, so one call adds between 2 and 12 entries.
            autoTestResult.Add("op_Addition 2 overloads");

            // maximal relative error of calculations of result of functions in percentes
            double maximalRelativeError = 0.00001;

            // function #1
            double[] coeffs1 = { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            // Polynomial inputs and expected polynomial results use the same array order. Entries
            // are matched index by index from 0, so coeffs3[0] = 6.215515 + 4.5136116 =
            // 10.7291266.
            EntireRationalFunction function1 = new EntireRationalFunction(coeffs1);

            // function #2
            double[] coeffs2 = { 4.5136116, 4.161631261, 3.51616616 };
            // function2 has three coefficients against five in function1. The sum must therefore
            // carry function1's last two entries, 6.4151677 and 1.1562361, into coeffs3 unchanged.
            EntireRationalFunction function2 = new EntireRationalFunction(coeffs2);

            // function #3
            double[] coeffs3 = { 10.7291266, 7.677802861, 7.031782160000001, 6.4151677, 1.1562361 };

            // function #4
            double[] coeffs4 = { 3, 5, 4 };
            // Case 2 inputs: {3,5,4} + {3,2} aligned from index 0 gives {6,7,4}, with the final 4
            // carried over from function4.
            EntireRationalFunction function4 = new EntireRationalFunction(coeffs4);

            // function #5
            double[] coeffs5 = { 3, 2 };
            EntireRationalFunction function5 = new EntireRationalFunction(coeffs5);

            // function #6
            double[] coeffs6 = { 6, 7, 4 };

            // function #7
            double[] coeffs7 = { 4 };
            // Case 3 adds two constants, 4 + 2 = 6, which is the single entry of coeffs9.
            EntireRationalFunction function7 = new EntireRationalFunction(coeffs7);

            // function #8
            double[] coeffs8 = { 2 };
            EntireRationalFunction function8 = new EntireRationalFunction(coeffs8);

            // function #9
            double[] coeffs9 = { 6 };

            // function #10
            double[] coeffs10 = { 0 };
            // Case 4 adds zero to zero. The zero filter in the comparison means an all-zero result
            // of any length passes, because the expected array is then never read.
            EntireRationalFunction function10 = new EntireRationalFunction(coeffs10);

            // function #11
            double[] coeffs11 = { 0 };
            EntireRationalFunction function11 = new EntireRationalFunction(coeffs11);

            // function #12
            double[] coeffs12 = { 0 };

            // function #13
            double[] coeffs13 = { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            EntireRationalFunction function13 = new EntireRationalFunction(coeffs13);

            // function #14
            double[] coeffs14 = { -6.215515, -3.5161716, -3.515616, -6.4151677, -1.1562361 };
            // function14 is the entrywise negation of function13, so case 5 expects every
            // coefficient of the sum to cancel to the zeros in coeffs15.
            EntireRationalFunction function14 = new EntireRationalFunction(coeffs14);

            // function #15
            double[] coeffs15 = { 0, 0, 0, 0, 0 };


            // test #1
            try
            {
                // This default-constructed value is replaced by the operator result in the next
                // statement; only the operator's output is inspected.
                EntireRationalFunction functionSum = new EntireRationalFunction();

                // (1) side
                functionSum = function1 + function2;
                // GetCoeffs is read once, and its entry at each index is checked against coeffs3
                // at the same index, with no reversal.
                double[] coeffFunctionSum = functionSum.GetCoeffs();

                // The walk runs from the highest index down to 0 and throws on the first mismatch,
                // so the entry does not say which coefficient was wrong or how many were. If the
                // result is longer than coeffs3 and an extra entry is nonzero, reading
                // coeffs3[elemIdx] throws IndexOutOfRangeException, which the catch records.
                // Expected entries beyond the result's length are never checked.
                for (int elemIdx = coeffFunctionSum.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    // A pair is compared only when both the result and the expected coefficient
                    // exceed 1e-15 in magnitude. The && short-circuits, so when the result
                    // coefficient is zero the expected array is not read at all. A zero expected
                    // coefficient imposes no check, since dividing by it would give no relative
                    // error.
                    if ((Math.Abs(coeffFunctionSum[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs3[elemIdx]) > 0.000000000000001))
                    {
                        // The relative error in percent, |(actual − expected) / expected| × 100,
                        // must stay at or below 0.00001, which is a relative error of 1e-7. With
                        // expected 6, an actual value of 6.0000001 gives about 1.7e-6 percent and
                        // passes, while 6.000001 gives about 1.7e-5 percent and fails. Math.Abs
                        // makes the test work the same for negative expected values.
                        if (Math.Abs(((coeffFunctionSum[elemIdx] - coeffs3[elemIdx]) / coeffs3[elemIdx]) * 100) > maximalRelativeError)
                        {
                            // The throw stays inside the try so the catch below turns it into a
                            // list entry. Every mismatch carries the same message, so only the
                            // test number in the entry identifies the case.
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch takes every exception type. A failure in the constructor, the +
                // operator or GetCoeffs is reported in the same format, with that exception's own
                // message in parentheses.
                autoTestResult.Add("op_Addition(EntireRationalFunction function1, EntireRationalFunction function2) in test #1 (" + ex.Message + ")");
            }

            // test #2
            try
            {
                EntireRationalFunction functionSum2 = new EntireRationalFunction();

                // (3) side
                functionSum2 = function4 + function5;
                double[] coeffFunctionSum2 = functionSum2.GetCoeffs();

                // coeffs6 has three entries. A longer result with a nonzero fourth coefficient
                // therefore fails through IndexOutOfRangeException rather than through the
                // tolerance test.
                for (int elemIdx = coeffFunctionSum2.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSum2[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs6[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSum2[elemIdx] - coeffs6[elemIdx]) / coeffs6[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(EntireRationalFunction function1, EntireRationalFunction function2) in test #2 (" + ex.Message + ")");
            }

            // test #3
            try
            {
                EntireRationalFunction functionSum3 = new EntireRationalFunction();

                // (5) side
                functionSum3 = function7 + function8;
                // Constants give a single comparison: result[0] against coeffs9[0] = 6, which
                // passes only within 6 × 1e-7 = 6e-7.
                double[] coeffFunctionSum3 = functionSum3.GetCoeffs();

                for (int elemIdx = coeffFunctionSum3.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSum3[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs9[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSum3[elemIdx] - coeffs9[elemIdx]) / coeffs9[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(EntireRationalFunction function1, EntireRationalFunction function2) in test #3 (" + ex.Message + ")");
            }

            // test #4
            try
            {
                EntireRationalFunction functionSum4 = new EntireRationalFunction();

                // (7) side
                functionSum4 = function10 + function11;
                // coeffs12 holds a single 0, so the filter skips every pair it could form and this
                // case passes on an all-zero result.
                double[] coeffFunctionSum4 = functionSum4.GetCoeffs();

                for (int elemIdx = coeffFunctionSum4.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSum4[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs12[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSum4[elemIdx] - coeffs12[elemIdx]) / coeffs12[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(EntireRationalFunction function1, EntireRationalFunction function2) in test #4 (" + ex.Message + ")");
            }

            // test #5
            try
            {
                EntireRationalFunction functionSum5 = new EntireRationalFunction();

                // (9) side
                functionSum5 = function13 + function14;
                // Each pair cancels exactly in real arithmetic, for example 6.215515 + (−6.215515)
                // = 0, so every expected entry is zero and filtered as in case 4.
                double[] coeffFunctionSum5 = functionSum5.GetCoeffs();

                for (int elemIdx = coeffFunctionSum5.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSum5[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs15[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSum5[elemIdx] - coeffs15[elemIdx]) / coeffs15[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // All five polynomial entries name the same (function1, function2) signature; only
                // the test number tells them apart.
                autoTestResult.Add("op_Addition(EntireRationalFunction function1, EntireRationalFunction function2) in test #5 (" + ex.Message + ")");
            }


            // FractionallyRationalFunctions test

            // functions for test #1
            double[] coeffs46 = { 4, 6, 2, 3 };
            // Fraction cases: each FractionallyRationalFunction takes a numerator then a
            // denominator, both built from arrays in the same order as the polynomial inputs
            // above.
            EntireRationalFunction function46 = new EntireRationalFunction(coeffs46);

            double[] coeffs47 = { 11, 9, 7, 4, 4, 15 };
            // function47 has six coefficients and function49 four, so their product has 6 + 4 − 1
            // = 9 entries, the length of coeffs51.
            EntireRationalFunction function47 = new EntireRationalFunction(coeffs47);

            double[] coeffs48 = { 3, 12, 7, 4, 5 };
            EntireRationalFunction function48 = new EntireRationalFunction(coeffs48);

            double[] coeffs49 = { 21, 7, 8, 3 };
            EntireRationalFunction function49 = new EntireRationalFunction(coeffs49);

            // The expected sum numerator for N1/D1 + N2/D2 is N1·D2 + N2·D1, listed in reverse of
            // the input order. coeffs50[9] = 4·21 + 3·11 = 117 uses the first entries of all four
            // inputs. coeffs50[0] = 5·15 = 75 is the only product that reaches the top degree: the
            // last entry of function48 times the last entry of function47.
            double[] coeffs50 = { 75, 80, 141, 268, 224, 255, 340, 322, 313, 117 };
            // The expected denominator is the plain product D1·D2, also reversed: coeffs51[8] =
            // 11·21 = 231 and coeffs51[0] = 15·3 = 45.
            double[] coeffs51 = { 45, 132, 149, 396, 195, 238, 298, 266, 231 };

            // functions for test #2
            double[] coeffs52 = { 2, 3 };
            EntireRationalFunction function52 = new EntireRationalFunction(coeffs52);

            double[] coeffs53 = { 1 };
            EntireRationalFunction function53 = new EntireRationalFunction(coeffs53);

            double[] coeffs54 = { 1 };
            EntireRationalFunction function54 = new EntireRationalFunction(coeffs54);

            double[] coeffs55 = { 5, 7, 3 };
            EntireRationalFunction function55 = new EntireRationalFunction(coeffs55);

            // Case 2 is {2,3}/{1} + {1}/{5,7,3}. N1·D2 = {10,29,27,9}; adding N2·D1 = {1} gives
            // {11,29,27,9}, which reversed is coeffs56. The denominator 1·{5,7,3} reversed is
            // coeffs57.
            double[] coeffs56 = { 9, 27, 29, 11 };
            double[] coeffs57 = { 3, 7, 5 };

            // function for test #3
            double[] coeffs58 = { 0 };
            // Case 3 puts zero numerators over nonzero denominators, so the sum's numerator should
            // be zero whatever function59 and function61 are.
            EntireRationalFunction function58 = new EntireRationalFunction(coeffs58);

            double[] coeffs59 = { 3.21551, 5.15672867, 5.7274576, 8.62351354 };
            EntireRationalFunction function59 = new EntireRationalFunction(coeffs59);

            double[] coeffs60 = { 0 };
            EntireRationalFunction function60 = new EntireRationalFunction(coeffs60);

            double[] coeffs61 = { 3.1516721, 7.213616, 16.315616, 3.161361 };
            EntireRationalFunction function61 = new EntireRationalFunction(coeffs61);

            // Only coeffs62 is compared in case 3; the result's denominator is not checked there.
            double[] coeffs62 = { 0 };
            double[] coeffs63 = { 0 };

            // function for test #4
            double[] coeffs64 = { 5 };
            EntireRationalFunction function64 = new EntireRationalFunction(coeffs64);

            double[] coeffs65 = { 7 };
            EntireRationalFunction function65 = new EntireRationalFunction(coeffs65);

            double[] coeffs66 = { -7 };
            EntireRationalFunction function66 = new EntireRationalFunction(coeffs66);

            double[] coeffs67 = { 5 };
            EntireRationalFunction function67 = new EntireRationalFunction(coeffs67);

            // Case 4 with constants: 5/7 + (−7)/5 = (5·5 + (−7)·7)/(7·5) = −24/35.
            double[] coeffs68 = { -24 };
            double[] coeffs69 = { 35 };

            // function for test #5
            double[] coeffs70 = { 5 };
            EntireRationalFunction function70 = new EntireRationalFunction(coeffs70);

            double[] coeffs71 = { 7 };
            EntireRationalFunction function71 = new EntireRationalFunction(coeffs71);

            double[] coeffs72 = { -5 };
            EntireRationalFunction function72 = new EntireRationalFunction(coeffs72);

            double[] coeffs73 = { 7 };
            EntireRationalFunction function73 = new EntireRationalFunction(coeffs73);

            // Case 5: 5/7 + (−5)/7 = (5·7 − 5·7)/(7·7) = 0/49. Only the numerator is compared in
            // that case.
            double[] coeffs74 = { 0 };
            double[] coeffs75 = { 35 };


            // test #1
            try
            {
                // The fractions are constructed inside the try, so an exception from the
                // FractionallyRationalFunction constructor is also reported under this test
                // number.
                FractionallyRationalFunction fractionallyRationalFunction1 = new FractionallyRationalFunction(function46, function47);
                FractionallyRationalFunction fractionallyRationalFunction2 = new FractionallyRationalFunction(function48, function49);
                FractionallyRationalFunction fractionallyRationalSummation = fractionallyRationalFunction1 + fractionallyRationalFunction2;

                // Numerator and Denominator are taken from the sum. Each GetCoeffs array is
                // checked against its own expected array.
                double[] coeffNumerator = fractionallyRationalSummation.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalSummation.Denominator.GetCoeffs();

                // Unlike the polynomial cases, the result is read mirrored: coeffNumerator[Length
                // − 1 − elemIdx] is paired with coeffs50[elemIdx]. For a 10-entry result, elemIdx
                // 9 compares coeffNumerator[0] with 117, and elemIdx 0 compares coeffNumerator[9]
                // with 75. The bound comes from the result's length, so a shorter result changes
                // which entries meet and leaves higher expected entries unchecked.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs50[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs50[elemIdx]) / coeffs50[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                // The denominator uses the same mirrored pairing: with nine entries,
                // coeffDenominator[0] meets coeffs51[8] = 231.
                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs51[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs51[elemIdx]) / coeffs51[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Each failed case gives one entry. If the numerator already failed, the
                // denominator loop does not run, so a wrong denominator can go unreported behind
                // it.
                autoTestResult.Add("op_Addition(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #1 (" + ex.Message + ")");
            }

            // test #2
            try
            {
                FractionallyRationalFunction fractionallyRationalFunction3 = new FractionallyRationalFunction(function52, function53);
                FractionallyRationalFunction fractionallyRationalFunction4 = new FractionallyRationalFunction(function54, function55);
                FractionallyRationalFunction fractionallyRationalSummation2 = fractionallyRationalFunction3 + fractionallyRationalFunction4;

                double[] coeffNumerator = fractionallyRationalSummation2.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalSummation2.Denominator.GetCoeffs();

                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs56[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs56[elemIdx]) / coeffs56[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                // coeffs57 = {3,7,5} is {5,7,3} reversed, so this check expects D1·D2 = 1·{5,7,3}
                // in mirrored order.
                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs57[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs57[elemIdx]) / coeffs57[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #2 (" + ex.Message + ")");
            }

            // test #3
            try
            {
                // Both numerators are zero, so the expected sum numerator is zero regardless of
                // the two denominators.
                FractionallyRationalFunction fractionallyRationalFunction5 = new FractionallyRationalFunction(function58, function59);
                FractionallyRationalFunction fractionallyRationalFunction6 = new FractionallyRationalFunction(function60, function61);
                FractionallyRationalFunction fractionallyRationalSummation3 = fractionallyRationalFunction5 + fractionallyRationalFunction6;

                double[] coeffNumerator = fractionallyRationalSummation3.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalSummation3.Denominator.GetCoeffs();

                // With an expected value of 0, relative error is undefined, so this loop has no
                // tolerance branch and throws as soon as the 1e-15 filter lets a pair through.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs62[elemIdx]) > 0.000000000000001))
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #3 (" + ex.Message + ")");
            }


            // test #4
            try
            {
                // function64/function65 is 5/7 and function66/function67 is −7/5.
                FractionallyRationalFunction fractionallyRationalFunction7 = new FractionallyRationalFunction(function64, function65);
                FractionallyRationalFunction fractionallyRationalFunction8 = new FractionallyRationalFunction(function66, function67);
                FractionallyRationalFunction fractionallyRationalSummation4 = fractionallyRationalFunction7 + fractionallyRationalFunction8;

                double[] coeffNumerator = fractionallyRationalSummation4.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalSummation4.Denominator.GetCoeffs();

                // One-element results are compared directly, because Length − 1 − 0 = 0:
                // coeffNumerator[0] against −24, and in the next loop coeffDenominator[0] against
                // 35.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs68[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs68[elemIdx]) / coeffs68[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                // The expected denominator is the product of the two denominators, 7·5 = 35.
                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs69[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs69[elemIdx]) / coeffs69[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #4 (" + ex.Message + ")");
            }

            // test #5
            try
            {
                // The two numerators cross-multiply to 5·7 + (−5)·7, which cancels to 0.
                FractionallyRationalFunction fractionallyRationalFunction9 = new FractionallyRationalFunction(function70, function71);
                FractionallyRationalFunction fractionallyRationalFunction10 = new FractionallyRationalFunction(function72, function73);
                FractionallyRationalFunction fractionallyRationalSummation5 = fractionallyRationalFunction9 + fractionallyRationalFunction10;

                double[] coeffNumerator = fractionallyRationalSummation5.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalSummation5.Denominator.GetCoeffs();

                // coeffs74 holds a single 0, so the filter skips the only pair when the result
                // numerator is zero, and this loop passes when the sum cancels.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs74[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs74[elemIdx]) / coeffs74[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Addition(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #5 (" + ex.Message + ")");
            }

            // This is the number of overloads checked, matching the "2 overloads" entry. It is the
            // same whether or not any case failed, so callers find failures only in
            // autoTestResult.
            return 2;
        }

        /// <summary>Функція оператора -= для класу <c>EntireRationalFunctions</c></summary>
        /// <returns><c>int</c> - Кількість перевірених перевантажень. </returns>
        public static int testop_Subtraction(ref List<string> autoTestResult)
        {
            // This method has the same structure, inputs, tolerance rule and one-entry-per-failure
            // reporting as testop_Addition; only the operator and the expected arrays differ.
            autoTestResult.Add("op_Subtraction test called");

            autoTestResult.Add("op_Subtraction 2 overloads");

            // maximal relative error of calculations of result of functions in percentes
            double maximalRelativeError = 0.00001;

            // function #1
            double[] coeffs1 = { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            // Expected coeffs3 holds entrywise differences: 6.215515 − 4.5136116 = 1.7019034 and
            // 3.5161716 − 4.161631261 = −0.645459661. function1's last two entries carry over
            // because nothing is subtracted from them.
            EntireRationalFunction function1 = new EntireRationalFunction(coeffs1);

            // function #2
            double[] coeffs2 = { 4.5136116, 4.161631261, 3.51616616 };
            // The third difference, 3.515616 − 3.51616616, is small, about −5.5e-4, but still far
            // above the 1e-15 filter, so it is compared by relative error. A rounding error of
            // order 1e-16 at that size stays far below the 1e-7 relative limit.
            EntireRationalFunction function2 = new EntireRationalFunction(coeffs2);

            // function #3
            double[] coeffs3 = { 1.7019034, -0.645459661, -0.0005501599999999662, 6.4151677, 1.1562361 };

            // function #4
            double[] coeffs4 = { 3, 5, 4 };
            EntireRationalFunction function4 = new EntireRationalFunction(coeffs4);

            // function #5
            double[] coeffs5 = { 3, 2 };
            // Case 2: {3,5,4} − {3,2} = {0,3,4}. The 0 at index 0 is skipped by the filter, so
            // only indices 1 and 2 are compared by tolerance.
            EntireRationalFunction function5 = new EntireRationalFunction(coeffs5);

            // function #6
            double[] coeffs6 = { 0, 3, 4 };

            // function #7
            double[] coeffs7 = { 4 };
            EntireRationalFunction function7 = new EntireRationalFunction(coeffs7);

            // function #8
            double[] coeffs8 = { 2 };
            // Case 3: 4 − 2 = 2, a single entry in coeffs9.
            EntireRationalFunction function8 = new EntireRationalFunction(coeffs8);

            // function #9
            double[] coeffs9 = { 2 };

            // function #10
            double[] coeffs10 = { 0 };
            EntireRationalFunction function10 = new EntireRationalFunction(coeffs10);

            // function #11
            double[] coeffs11 = { 0 };
            // Case 4: 0 − 0 = 0, which passes through the zero filter in the same way as the
            // addition case.
            EntireRationalFunction function11 = new EntireRationalFunction(coeffs11);

            // function #12
            double[] coeffs12 = { 0 };

            // function #13
            double[] coeffs13 = { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            EntireRationalFunction function13 = new EntireRationalFunction(coeffs13);

            // function #14
            double[] coeffs14 = { -6.215515, -3.5161716, -3.515616, -6.4151677, -1.1562361 };
            // Subtracting the negation doubles every entry: 6.215515 − (−6.215515) = 12.43103,
            // which is coeffs15[0].
            EntireRationalFunction function14 = new EntireRationalFunction(coeffs14);

            // function #15
            double[] coeffs15 = { 12.43103, 7.0323432, 7.031232, 12.8303354, 2.3124722 };


            // test #1
            try
            {
                EntireRationalFunction functionSub = new EntireRationalFunction();

                // (11) side
                functionSub = function1 - function2;
                // The result is read in the same order as the inputs, as in the addition cases:
                // result index i is checked against coeffs3[i].
                double[] coeffFunctionSub = functionSub.GetCoeffs();

                for (int elemIdx = coeffFunctionSub.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSub[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs3[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSub[elemIdx] - coeffs3[elemIdx]) / coeffs3[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(EntireRationalFunction function1, EntireRationalFunction function2) in test #1 (" + ex.Message + ")");
            }

            // test #2
            try
            {
                EntireRationalFunction functionSub2 = new EntireRationalFunction();

                // (13) side
                functionSub2 = function4 - function5;
                double[] coeffFunctionSub2 = functionSub2.GetCoeffs();

                for (int elemIdx = coeffFunctionSub2.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSub2[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs6[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSub2[elemIdx] - coeffs6[elemIdx]) / coeffs6[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(EntireRationalFunction function1, EntireRationalFunction function2) in test #2 (" + ex.Message + ")");
            }

            // test #3
            try
            {
                EntireRationalFunction functionSub3 = new EntireRationalFunction();

                // (15) side
                functionSub3 = function7 - function8;
                // A single comparison against 2, which passes only within 2 × 1e-7 = 2e-7.
                double[] coeffFunctionSub3 = functionSub3.GetCoeffs();

                for (int elemIdx = coeffFunctionSub3.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSub3[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs9[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSub3[elemIdx] - coeffs9[elemIdx]) / coeffs9[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(EntireRationalFunction function1, EntireRationalFunction function2) in test #3 (" + ex.Message + ")");
            }

            // test #4
            try
            {
                EntireRationalFunction functionSub4 = new EntireRationalFunction();

                // (17) side
                functionSub4 = function10 - function11;
                double[] coeffFunctionSub4 = functionSub4.GetCoeffs();

                for (int elemIdx = coeffFunctionSub4.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSub4[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs12[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSub4[elemIdx] - coeffs12[elemIdx]) / coeffs12[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(EntireRationalFunction function1, EntireRationalFunction function2) in test #4 (" + ex.Message + ")");
            }

            // test #5
            try
            {
                EntireRationalFunction functionSub5 = new EntireRationalFunction();

                // (19) side
                functionSub5 = function13 - function14;
                // The expected values are exactly twice function13's entries, so any sign slip in
                // the operator shows up as a failure at the highest nonzero index.
                double[] coeffFunctionSub5 = functionSub5.GetCoeffs();

                for (int elemIdx = coeffFunctionSub5.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffFunctionSub5[elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs15[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffFunctionSub5[elemIdx] - coeffs15[elemIdx]) / coeffs15[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(EntireRationalFunction function1, EntireRationalFunction function2) in test #5 (" + ex.Message + ")");
            }


            // FractionallyRationalFunctions test

            // functions for test #1
            double[] coeffs46 = { 4, 6, 2, 3 };
            // The fraction operands are the same as in testop_Addition; only the sign of the cross
            // term N2·D1 changes.
            EntireRationalFunction function46 = new EntireRationalFunction(coeffs46);

            double[] coeffs47 = { 11, 9, 7, 4, 4, 15 };
            EntireRationalFunction function47 = new EntireRationalFunction(coeffs47);

            double[] coeffs48 = { 3, 12, 7, 4, 5 };
            EntireRationalFunction function48 = new EntireRationalFunction(coeffs48);

            double[] coeffs49 = { 21, 7, 8, 3 };
            EntireRationalFunction function49 = new EntireRationalFunction(coeffs49);

            // The expected numerator is N1·D2 − N2·D1, reversed as before: coeffs50[9] = 4·21 −
            // 3·11 = 51 and coeffs50[0] = −5·15 = −75.
            double[] coeffs50 = { -75, -80, -141, -250, -164, -145, -66, -90, -5, 51 };
            // The denominator D1·D2 does not depend on the sign, so coeffs51 is identical to the
            // addition case.
            double[] coeffs51 = { 45, 132, 149, 396, 195, 238, 298, 266, 231 };

            // functions for test #2
            double[] coeffs52 = { 2, 3 };
            EntireRationalFunction function52 = new EntireRationalFunction(coeffs52);

            double[] coeffs53 = { 1 };
            EntireRationalFunction function53 = new EntireRationalFunction(coeffs53);

            double[] coeffs54 = { 1 };
            EntireRationalFunction function54 = new EntireRationalFunction(coeffs54);

            double[] coeffs55 = { 5, 7, 3 };
            EntireRationalFunction function55 = new EntireRationalFunction(coeffs55);

            // Case 2 difference: {10,29,27,9} − {1} = {9,29,27,9}, reversed to {9,27,29,9}. The
            // denominator stays {5,7,3}, reversed.
            double[] coeffs56 = { 9, 27, 29, 9 };
            double[] coeffs57 = { 3, 7, 5 };

            // function for test #3
            double[] coeffs58 = { 0 };
            EntireRationalFunction function58 = new EntireRationalFunction(coeffs58);

            double[] coeffs59 = { 3.21551, 5.15672867, 5.7274576, 8.62351354 };
            EntireRationalFunction function59 = new EntireRationalFunction(coeffs59);

            double[] coeffs60 = { 0 };
            EntireRationalFunction function60 = new EntireRationalFunction(coeffs60);

            double[] coeffs61 = { 3.1516721, 7.213616, 16.315616, 3.161361 };
            EntireRationalFunction function61 = new EntireRationalFunction(coeffs61);

            // As in the addition method, case 3 compares only the zero numerator.
            double[] coeffs62 = { 0 };
            double[] coeffs63 = { 0 };

            // function for test #4
            double[] coeffs64 = { 5 };
            EntireRationalFunction function64 = new EntireRationalFunction(coeffs64);

            double[] coeffs65 = { 7 };
            EntireRationalFunction function65 = new EntireRationalFunction(coeffs65);

            double[] coeffs66 = { -7 };
            EntireRationalFunction function66 = new EntireRationalFunction(coeffs66);

            double[] coeffs67 = { 5 };
            EntireRationalFunction function67 = new EntireRationalFunction(coeffs67);

            // Case 4: 5/7 − (−7/5) = (25 + 49)/35 = 74/35.
            double[] coeffs68 = { 74 };
            double[] coeffs69 = { 35 };

            // function for test #5
            double[] coeffs70 = { 5 };
            EntireRationalFunction function70 = new EntireRationalFunction(coeffs70);

            double[] coeffs71 = { 7 };
            EntireRationalFunction function71 = new EntireRationalFunction(coeffs71);

            double[] coeffs72 = { -5 };
            EntireRationalFunction function72 = new EntireRationalFunction(coeffs72);

            double[] coeffs73 = { 7 };
            EntireRationalFunction function73 = new EntireRationalFunction(coeffs73);

            // Case 5: 5/7 − (−5/7) = (35 + 35)/49 = 70/49. This case checks both the numerator and
            // the denominator, the latter against 7·7 = 49.
            double[] coeffs74 = { 70 };
            double[] coeffs75 = { 49 };


            // test #1
            try
            {
                FractionallyRationalFunction fractionallyRationalFunction1 = new FractionallyRationalFunction(function46, function47);
                FractionallyRationalFunction fractionallyRationalFunction2 = new FractionallyRationalFunction(function48, function49);
                FractionallyRationalFunction fractionallyRationalDiff = fractionallyRationalFunction1 - fractionallyRationalFunction2;

                double[] coeffNumerator = fractionallyRationalDiff.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalDiff.Denominator.GetCoeffs();

                // Mirrored pairing as in the addition cases: coeffNumerator[0] is expected to be
                // 51 and coeffNumerator[9] to be −75. Math.Abs in the tolerance makes the negative
                // expected entries behave like positive ones.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs50[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs50[elemIdx]) / coeffs50[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs51[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs51[elemIdx]) / coeffs51[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #1 (" + ex.Message + ")");
            }

            // test #2
            try
            {
                FractionallyRationalFunction fractionallyRationalFunction3 = new FractionallyRationalFunction(function52, function53);
                FractionallyRationalFunction fractionallyRationalFunction4 = new FractionallyRationalFunction(function54, function55);
                FractionallyRationalFunction fractionallyRationalDiff2 = fractionallyRationalFunction3 - fractionallyRationalFunction4;

                double[] coeffNumerator = fractionallyRationalDiff2.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalDiff2.Denominator.GetCoeffs();

                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs56[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs56[elemIdx]) / coeffs56[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                // The denominator check is identical to the addition case 2, since subtraction
                // leaves the product of denominators unchanged.
                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs57[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs57[elemIdx]) / coeffs57[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #2 (" + ex.Message + ")");
            }

            // test #3
            try
            {
                // Zero minus zero in the numerator; the denominators do not affect the expected
                // result.
                FractionallyRationalFunction fractionallyRationalFunction5 = new FractionallyRationalFunction(function58, function59);
                FractionallyRationalFunction fractionallyRationalFunction6 = new FractionallyRationalFunction(function60, function61);
                FractionallyRationalFunction fractionallyRationalDiff3 = fractionallyRationalFunction5 - fractionallyRationalFunction6;

                double[] coeffNumerator = fractionallyRationalDiff3.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalDiff3.Denominator.GetCoeffs();

                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs62[elemIdx]) > 0.000000000000001))
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #3 (" + ex.Message + ")");
            }


            // test #4
            try
            {
                // The constant fractions are the same as in addition case 4, but the expected
                // numerator changes from −24 to 74.
                FractionallyRationalFunction fractionallyRationalFunction7 = new FractionallyRationalFunction(function64, function65);
                FractionallyRationalFunction fractionallyRationalFunction8 = new FractionallyRationalFunction(function66, function67);
                FractionallyRationalFunction fractionallyRationalDiff4 = fractionallyRationalFunction7 - fractionallyRationalFunction8;

                double[] coeffNumerator = fractionallyRationalDiff4.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalDiff4.Denominator.GetCoeffs();

                // Relative error against 74: a result within 74 × 1e-7 = 7.4e-6 passes.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs68[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs68[elemIdx]) / coeffs68[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs69[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs69[elemIdx]) / coeffs69[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #4 (" + ex.Message + ")");
            }

            //test #5
            try
            {
                // The operands are the same as in addition case 5; here the numerators add instead
                // of cancelling.
                FractionallyRationalFunction fractionallyRationalFunction9 = new FractionallyRationalFunction(function70, function71);
                FractionallyRationalFunction fractionallyRationalFunction10 = new FractionallyRationalFunction(function72, function73);
                FractionallyRationalFunction fractionallyRationalDiff5 = fractionallyRationalFunction9 - fractionallyRationalFunction10;

                double[] coeffNumerator = fractionallyRationalDiff5.Numerator.GetCoeffs();
                double[] coeffDenominator = fractionallyRationalDiff5.Denominator.GetCoeffs();

                // Expected numerator 70: a result of 70.00001 would fail, since 1e-5/70 × 100 ≈
                // 1.4e-5 percent exceeds 0.00001.
                for (int elemIdx = coeffNumerator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffNumerator[coeffNumerator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs74[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffNumerator[coeffNumerator.Length - 1 - elemIdx] - coeffs74[elemIdx]) / coeffs74[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }

                // The expected denominator is 49 = 7·7, the product of both denominators even
                // though they are equal. A result reduced to a single 7 would fail here with an
                // error of about 86 percent.
                for (int elemIdx = coeffDenominator.Length - 1; elemIdx >= 0; elemIdx--)
                {
                    if ((Math.Abs(coeffDenominator[coeffDenominator.Length - 1 - elemIdx]) > 0.000000000000001) && (Math.Abs(coeffs75[elemIdx]) > 0.000000000000001))
                    {
                        if (Math.Abs(((coeffDenominator[coeffDenominator.Length - 1 - elemIdx] - coeffs75[elemIdx]) / coeffs75[elemIdx]) * 100) > maximalRelativeError)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("op_Subraction(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #5 (" + ex.Message + ")");
            }

            // Returns the same constant as testop_Addition, whatever the outcome of the ten cases.
            return 2;
        }
    }
}

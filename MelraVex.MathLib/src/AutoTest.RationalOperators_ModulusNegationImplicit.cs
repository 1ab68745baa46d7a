/*
 * Checks the polynomial remainder operator, unary negation and the implicit conversions among
 * double, EntireRationalFunction and FractionallyRationalFunction. Each runs on fixed coefficient
 * arrays, and the coefficients read back through GetCoeffs, Numerator and Denominator are compared
 * with expected arrays. Each of the three methods first appends a "called" line and an
 * overload-count line to the caller's list, then runs every case in its own try block, so a
 * failing case is recorded and the later cases still run. A passing case adds nothing; a mismatch
 * or any exception adds one line naming the operator, the case number and the exception message.
 * The methods share no state, can be called in any order, and each returns the overload count
 * announced in its second header line.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Provides methods for autotesting.
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Overload: operator % (EntireRationalFunction function1, EntireRationalFunction function2)
        /// </summary>
        public static int testop_Modulus(ref List<string> autoTestResult)
        {
            // Runs four remainder cases on EntireRationalFunction pairs and returns 1. The list
            // must not be null: these first Add calls sit outside any try block, so a null list
            // throws to the caller instead of being recorded as a failure.
            autoTestResult.Add("op_Modulus test called");
            autoTestResult.Add("op_Modulus 1 overloads");
            // Tolerance in percent: a coefficient fails when |got - expected| / |expected| * 100
            // exceeds it, i.e. a relative error above 1e-7. For an expected 4.5 that allows an
            // absolute drift of about 4.5e-7.
            double epsilon = 0.00001;
            #region For test cases
            #region Variables for overload #1
            // Case 1 operands are a five-coefficient dividend and a three-coefficient divisor; the
            // expected remainder has two coefficients, one fewer than the divisor.
            double[] oo1tp1 = new double[] { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            EntireRationalFunction oo1tf1 = new EntireRationalFunction(oo1tp1);
            double[] oo1tp2 = new double[] { 4.5136116, 4.161631261, 3.51616616 };
            EntireRationalFunction oo1tf2 = new EntireRationalFunction(oo1tp2);
            double[] oo1tres = new double[] { 1.703179776064479, 11.275396003334597 };
            // Case 2 divides a three-coefficient polynomial by a two-coefficient one, so the
            // remainder is a single constant, expected to be 4.5.
            double[] oo1tp3 = new double[] { 3, 5, 4 };
            EntireRationalFunction oo1tf3 = new EntireRationalFunction(oo1tp3);
            double[] oo1tp4 = new double[] { 3, 2 };
            EntireRationalFunction oo1tf4 = new EntireRationalFunction(oo1tp4);
            double[] oo1tres2 = new double[] { 4.5 };
            // Case 3 divides the constant 4 by the constant 2; division by a nonzero constant is
            // exact, so the expected remainder is 0.
            double[] oo1tp5 = new double[] { 4 };
            EntireRationalFunction oo1tf5 = new EntireRationalFunction(oo1tp5);
            double[] oo1tp6 = new double[] { 2 };
            EntireRationalFunction oo1tf6 = new EntireRationalFunction(oo1tp6);
            // With an expected coefficient of 0 the relative check divides by zero: a result of
            // exactly 0 gives 0/0 = NaN, which never compares greater than epsilon and so passes.
            // Any nonzero result gives infinity and fails.
            double[] oo1tres3 = new double[] { 0 };
            // Case 4 divides the zero polynomial by 2, again expecting a remainder of 0.
            double[] oo1tp7 = new double[] { 0 };
            EntireRationalFunction oo1tf7 = new EntireRationalFunction(oo1tp7);
            double[] oo1tp8 = new double[] { 2 };
            EntireRationalFunction oo1tf8 = new EntireRationalFunction(oo1tp8);
            double[] oo1tres4 = new double[] { 0 };
            #endregion
            #endregion
            #region Overload #1
            // Each case is wrapped separately, so an exception from the operator, from GetCoeffs,
            // from an out-of-range index or from the mismatch throw is caught and logged without
            // stopping the later cases.
            try
            {
                // Computes the remainder of the five-coefficient dividend by the three-coefficient
                // divisor; an exception raised inside the operator goes straight to the catch
                // below.
                EntireRationalFunction oo1res1 = oo1tf1 % oo1tf2;
                double[] oo1res1_coeffs = oo1res1.GetCoeffs();
                // The result is walked from its last index down to 0, and its element at Length -
                // 1 - i is matched with expected[i], so the expected arrays here are stored in the
                // reverse order of what GetCoeffs returns. If the result is longer than the
                // expected array, expected[i] throws IndexOutOfRangeException, and the catch
                // records that as a failure.
                for (int i = oo1res1_coeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((oo1res1_coeffs[oo1res1_coeffs.Length - 1 - i] - oo1tres[i]) / oo1tres[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Only failures reach the list. The message carries the case number and the
                // exception text, for example "Error in calculations!" for a value mismatch or the
                // runtime's text for an index error.
                autoTestResult.Add(String.Format("op_Modulus(EntireRationalFunction function1, EntireRationalFunction function2) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Case 2: the operands (3, 5, 4) and (3, 2), checked against the single value 4.5
                // with the same reversed indexing.
                EntireRationalFunction oo1res2 = oo1tf3 % oo1tf4;
                double[] oo1res2_coeffs = oo1res2.GetCoeffs();
                for (int i = oo1res2_coeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((oo1res2_coeffs[oo1res2_coeffs.Length - 1 - i] - oo1tres2[i]) / oo1tres2[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Modulus(EntireRationalFunction function1, EntireRationalFunction function2) in test #2 ({0})", ex.Message));
            }
            try
            {
                // Case 3: 4 % 2 with expected 0, which passes only if the returned coefficient is
                // exactly zero, because of the zero-divisor rule of the check.
                EntireRationalFunction oo1res3 = oo1tf5 % oo1tf6;
                double[] oo1res3_coeffs = oo1res3.GetCoeffs();
                for (int i = oo1res3_coeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((oo1res3_coeffs[oo1res3_coeffs.Length - 1 - i] - oo1tres3[i]) / oo1tres3[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Modulus(EntireRationalFunction function1, EntireRationalFunction function2) in test #3 ({0})", ex.Message));
            }
            try
            {
                // Case 4: the zero polynomial % 2. A zero result meets the zero expected value in
                // a 0/0 that yields NaN, so the case passes.
                EntireRationalFunction oo1res4 = oo1tf7 % oo1tf8;
                double[] oo1res4_coeffs = oo1res4.GetCoeffs();
                for (int i = oo1res4_coeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((oo1res4_coeffs[oo1res4_coeffs.Length - 1 - i] - oo1tres4[i]) / oo1tres4[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Modulus(EntireRationalFunction function1, EntireRationalFunction function2) in test #4 ({0})", ex.Message));
            }
            #endregion
            // Returns the overload count, not a pass or fail flag; pass or fail is only visible
            // through the lines added to the list.
            return 1; 
        }

        /// <summary>
        /// Overloads: operator - (EntireRationalFunction function) and operator - (FractionallyRationalFunction function)
        /// </summary>
        public static int testop_UnaryNegation(ref List<string> autoTestResult)
        {
            // Tests negation on four EntireRationalFunction values and five
            // FractionallyRationalFunction values, returning 2 for the two overloads. Expected
            // arrays hold the input with every sign flipped; for fractions only the numerator is
            // flipped and the denominator is expected unchanged.
            autoTestResult.Add("op_UnaryNegation test called");
            autoTestResult.Add("op_UnaryNegation 2 overloads");
            double epsilon = 0.00001;
            #region For test cases
            #region Variables for overload #1
            // The input alternates signs so that negation must flip both positive and negative
            // coefficients; oo1tres1 is its element-wise negation.
            double[] oo1tp1 = new double[] { 6.215515, -3.5161716, 3.515616, -6.4151677, 1.1562361};
            EntireRationalFunction oo1tf1 = new EntireRationalFunction(oo1tp1);
            double[] oo1tres1 = new double[] { -6.215515, 3.5161716, -3.515616, 6.4151677, -1.1562361 };
            double[] oo1tp2 = new double[] { 3, -5, 4 };
            EntireRationalFunction oo1tf2 = new EntireRationalFunction(oo1tp2);
            double[] oo1tres2 = new double[] { -3, 5, -4 };
            double[] oo1tp3 = new double[] { 4 };
            EntireRationalFunction oo1tf3 = new EntireRationalFunction(oo1tp3);
            double[] oo1tres3 = new double[] { -4 };
            // Zero polynomial case: a negated coefficient of -0.0 equals 0 and gives 0/0 = NaN in
            // the check, so it passes, while any nonzero coefficient gives infinity and fails.
            double[] oo1tp4 = new double[] { 0 };
            EntireRationalFunction oo1tf4 = new EntireRationalFunction(oo1tp4);
            double[] oo1tres4 = new double[] { 0 };
            #endregion
            #region Variables for overload #2
            // Numerator and denominator for fraction case 1; the trailing comments read each array
            // with its first element as the highest-degree coefficient.
            double[] oo2tp1 = new double[] { 4.125616, -6.735151, 2.615153, -3.2625151 };	// 4.125616*x^3-6.735151*x^2+2.615153*x-3.2625151
            EntireRationalFunction oo2tp1c = new EntireRationalFunction(oo2tp1);
            double[] oo2tp2 = new double[] { 11.762625, 9.737755, 7.51555, 4.666252, 4.615153, 15.735151 };	// 11.762625*x^5+9.737755*x^4+7.51555*x^3+4.666252*x^2+4.615153*x+15.735151
            EntireRationalFunction oo2tp2c = new EntireRationalFunction(oo2tp2);
            // Expected result of case 1: the numerator negated term by term and the denominator
            // identical to oo2tp2, so the sign is carried by the numerator only.
            double[] oo2tpc1 = new double[] { -4.125616, 6.735151, -2.615153, 3.2625151 };	// -4.125616*x^3+6.735151*x^2-2.615153*x+3.2625151
            double[] oo2tpc2 = new double[] { 11.762625, 9.737755, 7.51555, 4.666252, 4.615153, 15.735151 };      // 11.762625*x^5+9.737755*x^4+7.51555*x^3+4.666252*x^2+4.615153*x+15.735151
            double[] oo2tp3 = new double[] { 2, -3 };	// 2*x-3
            EntireRationalFunction oo2tp3c = new EntireRationalFunction(oo2tp3);
            double[] oo2tp4 = new double[] { 1 };	// 1
            EntireRationalFunction oo2tp4c = new EntireRationalFunction(oo2tp4);
            double[] oo2tpc3 = new double[] { -2, 3 };	// -2*x+3
            double[] oo2tpc4 = new double[] { 1 };      // 1
            // Case 3 pairs a zero numerator with the oo2tp6 denominator; oo2tpc6 is the expected
            // zero numerator, and oo2tp7, holding the same values as oo2tp6, is the expected
            // denominator.
            double[] oo2tp5 = new double[] { 0 };	// 0
            EntireRationalFunction oo2tp5c = new EntireRationalFunction(oo2tp5);
            double[] oo2tp6 = new double[] { 3.21551, 5.15672867, 5.7274576, 8.62351354 };
            EntireRationalFunction oo2tp6c = new EntireRationalFunction(oo2tp6);
            double[] oo2tpc6 = new double[] { 0 };
            double[] oo2tp7 = new double[] { 3.21551, 5.15672867, 5.7274576, 8.62351354 };
            // Cases 4 and 5 are constant fractions: 5/7 must become -5/7 and -15/7 must become
            // 15/7, with the denominator 7 left positive in both.
            double[] oo2tp8 = new double[] { 5 };
            EntireRationalFunction oo2tp8c = new EntireRationalFunction(oo2tp8);
            double[] oo2tp9 = new double[] { 7 };
            EntireRationalFunction oo2tp9c = new EntireRationalFunction(oo2tp9);
            double[] oo2tpc7 = new double[] { -5 };
            double[] oo2tpc8 = new double[] { 7 };
            double[] oo2tp10 = new double[] { -15 };
            EntireRationalFunction oo2tp10c = new EntireRationalFunction(oo2tp10);
            double[] oo2tp11 = new double[] { 7 };
            EntireRationalFunction oo2tp11c = new EntireRationalFunction(oo2tp11);
            double[] oo2tpc9 = new double[] { 15 };
            double[] oo2tpc10 = new double[] { 7 };            
            #endregion
            #endregion 
            #region Overload #1
            try
            {
                EntireRationalFunction oo1res1 = (-oo1tf1);
                double[] oo1res1_coeffs = oo1res1.GetCoeffs();
                // Unlike the remainder test, results and expected arrays are matched index for
                // index, so for these cases to pass GetCoeffs must return the coefficients in the
                // order the constructor received them.
                for (int i = 0; i < oo1res1_coeffs.Length; i++)
                    if (Math.Abs((oo1res1_coeffs[i] - oo1tres1[i]) / oo1tres1[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Unary_Negotion(EntireRationalFunction function) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Case 2: (3, -5, 4) negated must read (-3, 5, -4) at the same positions.
                EntireRationalFunction oo1res2 = (-oo1tf2);
                double[] oo1res2_coeffs = oo1res2.GetCoeffs();
                for (int i = 0; i < oo1res2_coeffs.Length; i++)
                    if (Math.Abs((oo1res2_coeffs[i] - oo1tres2[i]) / oo1tres2[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Unary_Negotion(EntireRationalFunction function) in test #2 ({0})", ex.Message));
            }
            try
            {
                // Case 3: the single constant 4 must become -4; a result with more than one
                // coefficient fails on the out-of-range index into oo1tres3.
                EntireRationalFunction oo1res3 = (-oo1tf3);
                double[] oo1res3_coeffs = oo1res3.GetCoeffs();
                for (int i = 0; i < oo1res3_coeffs.Length; i++)
                    if (Math.Abs((oo1res3_coeffs[i] - oo1tres3[i]) / oo1tres3[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Unary_Negotion(EntireRationalFunction function) in test #3 ({0})", ex.Message));
            }
            try
            {
                EntireRationalFunction oo1res4 = -oo1tf4;
                double[] oo1res4_coeffs = oo1res4.GetCoeffs();
                for (int i = 0; i < oo1res4_coeffs.Length; i++)
                    if (Math.Abs((oo1res4_coeffs[i] - oo1tres4[i]) / oo1tres4[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Unary_Negotion(EntireRationalFunction function) in test #4 ({0})", ex.Message));
            }
            #endregion
            #region Overload #2
            try
            {
                // The fraction is built inside the try, so an exception from the constructor
                // itself is also caught and logged as a failure of this case.
                FractionallyRationalFunction oo2tf1 = new FractionallyRationalFunction(oo2tp1c, oo2tp2c);
                FractionallyRationalFunction oo2res1 = (-oo2tf1);
                #region Saving results
                // Both Numerator and Denominator are read after negation, so the denominator is
                // checked as well as the sign-carrying numerator.
                double[] oo2res1_coeff_numerator = oo2res1.Numerator.GetCoeffs();
                double[] oo2res1_coeff_denominator = oo2res1.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                // Expected numerator entries at or below 1E-15 in magnitude are skipped, which
                // keeps the relative check from dividing by zero; nonzero entries use the same
                // 1e-7 relative tolerance. Index i runs over the result, so a result longer than
                // the expected array throws IndexOutOfRangeException and is logged.
                for (int i = 0; i < oo2res1_coeff_numerator.Length; i++)
                    if (Math.Abs(oo2tpc1[i]) > 1E-15)
                        if (Math.Abs((oo2res1_coeff_numerator[i] - oo2tpc1[i]) / oo2tpc1[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                // The denominator is checked against oo2tpc2, which equals the input denominator,
                // so for this case to pass negation must leave every denominator coefficient
                // untouched.
                for (int i = 0; i < oo2res1_coeff_denominator.Length; i++)
                    if (Math.Abs(oo2tpc2[i]) > 1E-15)
                        if (Math.Abs((oo2res1_coeff_denominator[i] - oo2tpc2[i]) / oo2tpc2[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_UnaryNegation(FractionallyRationalFunction function) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Case 2: (2x - 3)/1 negated is expected as (-2x + 3)/1.
                FractionallyRationalFunction oo2tf2 = new FractionallyRationalFunction(oo2tp3c, oo2tp4c);
                FractionallyRationalFunction oo2res2 = (-oo2tf2);
                #region Saving results
                double[] oo2res2_coeff_numerator = oo2res2.Numerator.GetCoeffs();
                double[] oo2res2_coeff_denominator = oo2res2.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oo2res2_coeff_numerator.Length; i++)
                    if (Math.Abs(oo2tpc3[i]) > 1E-15)
                        if (Math.Abs((oo2res2_coeff_numerator[i] - oo2tpc3[i]) / oo2tpc3[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oo2res2_coeff_denominator.Length; i++)
                    if (Math.Abs(oo2tpc4[i]) > 1E-15)
                        if (Math.Abs((oo2res2_coeff_denominator[i] - oo2tpc4[i]) / oo2tpc4[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_UnaryNegation(FractionallyRationalFunction function) in test #2 ({0})", ex.Message));
            }
            try
            {
                FractionallyRationalFunction oo2tf3 = new FractionallyRationalFunction(oo2tp5c, oo2tp6c);
                FractionallyRationalFunction oo2res3 = (-oo2tf3);
                #region Saving results
                double[] oo2res3_coeff_numerator = oo2res3.Numerator.GetCoeffs();
                double[] oo2res3_coeff_denominator = oo2res3.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                // oo2tpc6 holds only a zero, so the single numerator entry it covers is skipped
                // and the case in effect checks just the denominator. A numerator returned with
                // more than one coefficient still fails through the out-of-range index.
                for (int i = 0; i < oo2res3_coeff_numerator.Length; i++)
                    if (Math.Abs(oo2tpc6[i]) > 1E-15)
                        if (Math.Abs((oo2res3_coeff_numerator[i] - oo2tpc6[i]) / oo2tpc6[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                // The denominator is compared with oo2tp7, which holds the same four values as the
                // input denominator.
                for (int i = 0; i < oo2res3_coeff_denominator.Length; i++)
                    if (Math.Abs(oo2tp7[i]) > 1E-15)
                        if (Math.Abs((oo2res3_coeff_denominator[i] - oo2tp7[i]) / oo2tp7[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_UnaryNegation(FractionallyRationalFunction function) in test #3 ({0})", ex.Message));
            }
            try
            {
                FractionallyRationalFunction oo2tf4 = new FractionallyRationalFunction(oo2tp8c, oo2tp9c);
                // Negating 5/7 must put the sign on the numerator, -5 over 7. The denominator is
                // compared with +7, and a result of -7 would give |(-7 - 7) / 7| * 100 = 200
                // percent and fail.
                FractionallyRationalFunction oo2res4 = (-oo2tf4);
                #region Saving results
                double[] oo2res4_coeff_numerator = oo2res4.Numerator.GetCoeffs();
                double[] oo2res4_coeff_denominator = oo2res4.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oo2res4_coeff_numerator.Length; i++)
                    if (Math.Abs(oo2tpc7[i]) > 1E-15)
                        if (Math.Abs((oo2res4_coeff_numerator[i] - oo2tpc7[i]) / oo2tpc7[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oo2res4_coeff_denominator.Length; i++)
                    if (Math.Abs(oo2tpc8[i]) > 1E-15)
                        if (Math.Abs((oo2res4_coeff_denominator[i] - oo2tpc8[i]) / oo2tpc8[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_UnaryNegation(FractionallyRationalFunction function) in test #4 ({0})", ex.Message));
            }
            try
            {
                FractionallyRationalFunction oo2tf5 = new FractionallyRationalFunction(oo2tp10c, oo2tp11c);
                // Case 5 starts from the negative numerator -15 and expects 15/7; a numerator left
                // at -15 gives a relative error of 200 percent.
                FractionallyRationalFunction oo2res5 = (-oo2tf5);
                #region Saving results
                double[] oo2res5_coeff_numerator = oo2res5.Numerator.GetCoeffs();
                double[] oo2res5_coeff_denominator = oo2res5.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oo2res5_coeff_numerator.Length; i++)
                    if (Math.Abs(oo2tpc9[i]) > 1E-15)
                        if (Math.Abs((oo2res5_coeff_numerator[i] - oo2tpc9[i]) / oo2tpc9[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oo2res5_coeff_denominator.Length; i++)
                    if (Math.Abs(oo2tpc10[i]) > 1E-15)
                        if (Math.Abs((oo2res5_coeff_denominator[i] - oo2tpc10[i]) / oo2tpc10[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_UnaryNegation(FractionallyRationalFunction function) in test #5 ({0})", ex.Message));
            }
            #endregion
            // Returns 2, the overload count announced in the header line.
            return 2; 
        }

        /// <summary>
        /// Overloads: implicit operator EntireRationalFunction(double value), implicit operator FractionallyRationalFunction(double value)
        /// and implicit operator FractionallyRationalFunction(EntireRationalFunction polynom)
        /// </summary>
        public static int testop_Implicit(ref List<string> autoTestResult)
        {
            // Tests three conversions and returns 3: double to EntireRationalFunction, double to
            // FractionallyRationalFunction, and EntireRationalFunction to
            // FractionallyRationalFunction. Each expects the value to arrive unchanged in the
            // coefficients, or in the numerator for fractions, and a fraction's denominator to
            // have every coefficient equal to 1.
            autoTestResult.Add("op_Implicit test called");
            autoTestResult.Add("op_Implicit 3 overloads");
            double epsilon = 0.00001;
            #region For test cases
            #region Variables for overload #1
            // Three doubles (positive, larger and negative), each reused by overloads 1 and 2; the
            // expected arrays wrap each one as a single coefficient.
            double oi1tp1 = 3.515616116;
            double[] oi1tres1 = new double[] { oi1tp1 };
            double oi1tp2 = 125.515616116;
            double[] oi1tres2 = new double[] { oi1tp2 };
            double oi1tp3 = -0.515616116;
            double[] oi1tres3 = new double[] { oi1tp3 };
            #endregion
            #region Variables for overload #3
            // Polynomials for overload 3: the expected numerator is the very array each one was
            // built from, and the expected denominator is all ones.
            double[] oi2tp4 = new double[] { 6.215515, -3.5161716, 3.515616, -6.4151677, 1.1562361 };
            EntireRationalFunction oi2tp4c = new EntireRationalFunction(oi2tp4);
            double[] oi2tp5 = new double[] { 3, -5, 4 };
            EntireRationalFunction oi2tp5c = new EntireRationalFunction(oi2tp5);
            double[] oi2tp6 = new double[] { 4 };
            EntireRationalFunction oi2tp6c = new EntireRationalFunction(oi2tp6);
            double[] oi2tp7 = new double[1];
            EntireRationalFunction oi2tp7c = new EntireRationalFunction(oi2tp7);
            #endregion
            #endregion
            #region Overload #1
            try
            {
                // The cast syntax still resolves to the user-defined implicit operator, because C#
                // lets a cast expression use an implicit conversion; the cast only makes the
                // tested conversion visible.
                EntireRationalFunction oi1res1 = (EntireRationalFunction)oi1tp1;
                double[] oi1res1_coeffs = oi1res1.GetCoeffs();
                // A constant must come back as one coefficient equal to the input; a longer array
                // fails through the out-of-range index on oi1tres1.
                for (int i = 0; i < oi1res1_coeffs.Length; i++)
                    if (Math.Abs((oi1res1_coeffs[i] - oi1tres1[i]) / oi1tres1[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("EntireRationalFunction op_Implicit(double value) in test #1 ({0})", ex.Message));
            }
            try
            {
                EntireRationalFunction oi1res2 = (EntireRationalFunction)oi1tp2;
                double[] oi1res2_coeffs = oi1res2.GetCoeffs();
                for (int i = 0; i < oi1res2_coeffs.Length; i++)
                    if (Math.Abs((oi1res2_coeffs[i] - oi1tres2[i]) / oi1tres2[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("EntireRationalFunction op_Implicit(double value) in test #2 ({0})", ex.Message));
            }
            try
            {
                EntireRationalFunction oi1res3 = (EntireRationalFunction)oi1tp3;
                double[] oi1res3_coeffs = oi1res3.GetCoeffs();
                for (int i = 0; i < oi1res3_coeffs.Length; i++)
                    if (Math.Abs((oi1res3_coeffs[i] - oi1tres3[i]) / oi1tres3[i]) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("EntireRationalFunction op_Implicit(double value) in test #3 ({0})", ex.Message));
            }
            #endregion
            #region Overload #2
            try
            {
                // Double to fraction: the numerator is expected to hold the value, and the
                // denominator to be the constant 1.
                FractionallyRationalFunction oi2res1 = (FractionallyRationalFunction)oi1tp1;
                #region Saving results
                double[] oi2res1_coeff_numerator = oi2res1.Numerator.GetCoeffs();
                double[] oi2res1_coeff_denominator = oi2res1.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                // A numerator entry is compared only when both the produced and the expected
                // coefficient exceed 1E-15 in magnitude. Because && short-circuits, a near-zero
                // produced entry also skips the read of oi1tres1[i], so that entry cannot raise
                // the out-of-range error.
                for (int i = 0; i < oi2res1_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res1_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi1tres1[i]) > 1E-15))
                        if (Math.Abs((oi2res1_coeff_numerator[i] - oi1tres1[i]) / oi1tres1[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                // The denominator check is absolute, not relative: |d - 1| * 100 must not exceed
                // 1e-5, so each coefficient must lie within 1e-7 of 1. A coefficient of 1.0000002
                // already fails.
                for (int i = 0; i < oi2res1_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res1_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("FractionallyRationalFunction op_Implicit(double value) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Case 2 uses the larger value 125.515616116; at a relative error of 1e-7 this
                // allows about 1.26e-5 of absolute drift in the numerator.
                FractionallyRationalFunction oi2res2 = (FractionallyRationalFunction)oi1tp2;
                #region Saving results
                double[] oi2res2_coeff_numerator = oi2res2.Numerator.GetCoeffs();
                double[] oi2res2_coeff_denominator = oi2res2.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oi2res2_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res2_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi1tres2[i]) > 1E-15))
                        if (Math.Abs((oi2res2_coeff_numerator[i] - oi1tres2[i]) / oi1tres2[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oi2res2_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res2_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("FractionallyRationalFunction op_Implicit(double value) in test #2 ({0})", ex.Message));
            }
            try
            {
                // Case 3 uses the negative value. The relative check divides by the negative
                // expected number but then takes the absolute value, so the sign does not change
                // the tolerance.
                FractionallyRationalFunction oi2res3 = (FractionallyRationalFunction)oi1tp3;
                #region Saving results
                double[] oi2res3_coeff_numerator = oi2res3.Numerator.GetCoeffs();
                double[] oi2res3_coeff_denominator = oi2res3.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oi2res3_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res3_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi1tres3[i]) > 1E-15))
                        if (Math.Abs((oi2res3_coeff_numerator[i] - oi1tres3[i]) / oi1tres3[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oi2res3_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res3_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("FractionallyRationalFunction op_Implicit(double value) in test #3 ({0})", ex.Message));
            }
            #endregion
            #region Overload #3
            try
            {
                // Polynomial to fraction: the numerator must keep the polynomial's coefficients in
                // the same order, because it is checked index by index against oi2tp4, the array
                // the polynomial was built from.
                FractionallyRationalFunction oi2res4 = (FractionallyRationalFunction)oi2tp4c;
                #region Saving results
                double[] oi2res4_coeff_numerator = oi2res4.Numerator.GetCoeffs();
                double[] oi2res4_coeff_denominator = oi2res4.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oi2res4_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res4_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi2tp4[i]) > 1E-15))
                        if (Math.Abs((oi2res4_coeff_numerator[i] - oi2tp4[i]) / oi2tp4[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                // Every denominator coefficient is held to 1 however many the denominator returns,
                // so a denominator such as (1, 0) would fail on its second entry with an error of
                // 100.
                for (int i = 0; i < oi2res4_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res4_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Implicit(EntireRationalFunction polynom) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Case 2 converts the three-coefficient polynomial (3, -5, 4), whose mixed signs
                // must pass through to the numerator unchanged.
                FractionallyRationalFunction oi2res5 = (FractionallyRationalFunction)oi2tp5c;
                #region Saving results
                double[] oi2res5_coeff_numerator = oi2res5.Numerator.GetCoeffs();
                double[] oi2res5_coeff_denominator = oi2res5.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oi2res5_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res5_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi2tp5[i]) > 1E-15))
                        if (Math.Abs((oi2res5_coeff_numerator[i] - oi2tp5[i]) / oi2tp5[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oi2res5_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res5_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Implicit(EntireRationalFunction polynom) in test #2 ({0})", ex.Message));
            }
            try
            {
                // Case 3 converts the constant polynomial 4 and expects 4 over 1.
                FractionallyRationalFunction oi2res6 = (FractionallyRationalFunction)oi2tp6c;
                #region Saving results
                double[] oi2res6_coeff_numerator = oi2res6.Numerator.GetCoeffs();
                double[] oi2res6_coeff_denominator = oi2res6.Denominator.GetCoeffs();
                #endregion
                #region Assert of results
                for (int i = 0; i < oi2res6_coeff_numerator.Length; i++)
                    if ((Math.Abs(oi2res6_coeff_numerator[i]) > 1E-15) && (Math.Abs(oi2tp6[i]) > 1E-15))
                        if (Math.Abs((oi2res6_coeff_numerator[i] - oi2tp6[i]) / oi2tp6[i]) * 100 > epsilon)
                            throw new Exception("Error in calculations!");
                for (int i = 0; i < oi2res6_coeff_denominator.Length; i++)
                    if (Math.Abs(oi2res6_coeff_denominator[i] - 1) * 100 > epsilon)
                        throw new Exception("Error in calculations!");
                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("op_Implicit(EntireRationalFunction polynom) in test #3 ({0})", ex.Message));
            }
            #endregion
            // Returns 3, matching the three overloads named in the header line.
            return 3;
        }
    }
}

/*
 * Checks Substitute, which puts one polynomial or polynomial fraction in place of another's
 * variable, against hand-computed coefficient tables, and adds a message to the caller's list for
 * each case that fails. Two scoped blocks run five EntireRationalFunction cases and then five
 * FractionallyRationalFunction cases. Each case builds its operands from coefficient arrays, calls
 * Substitute, reads the result back with GetCoeffs and compares it entry by entry. A case signals
 * failure by throwing, and its own catch turns the exception message into a numbered list entry,
 * so later cases still run. Passing cases add nothing, so a run with no failures leaves only the
 * two header lines.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib.IPPLibrary;
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// The list is only appended to, never replaced. The method returns 2 whatever the outcome,
        /// so failures show up only as list entries after the two headers.
        /// </summary>
        public static int testSubstitute(ref List<string> autoTestResult)
        {
            // Tolerance in percent: a coefficient fails when |got − expected| / |expected| × 100
            // exceeds 1E-5, which is a relative error above 1E-7.
            double percErrDef = 1E-5;
            autoTestResult.Add("Substitute test called");

            autoTestResult.Add("Substitute 2 overloads");

            {
                // The expected values fit reading operand arrays lowest degree first. So p =
                // 1.1562361 + 3.5161716x + 6.215515x² and it receives q = 4.161631261 +
                // 4.5136116x.
                double[] coef = new double[3] { 1.1562361, 3.5161716, 6.215515 };
                EntireRationalFunction function = new EntireRationalFunction(coef);
                double[] arg = new double[2] { 4.161631261, 4.5136116 };
                EntireRationalFunction argument = new EntireRationalFunction(arg);
                // Expected coefficients of p(q), highest degree first: 126.6267582693761 =
                // 6.215515 × 4.5136116², and 123.4368362115871 = p(4.161631261).
                double[] objectCoef =
                {
                    126.6267582693761, 249.374940510832, 123.4368362115871
                };
                // A degree 1 function takes a degree 2 argument, so the result has q's degree 2
                // and three coefficients.
                double[] coefA = new double[2] { 3.144125, 5.7237625 };
                EntireRationalFunction functionA = new EntireRationalFunction(coefA);
                double[] arg2 = new double[3] { 3.23516162, 2.727652515, 9.2645215255 };
                EntireRationalFunction argument2 = new EntireRationalFunction(arg2);
                // Highest first: 5.7237625 × 9.2645215255 ≈ 53.028, 5.7237625 × 2.727652515 ≈
                // 15.612, and 3.144125 + 5.7237625 × 3.23516162 ≈ 21.661.
                double[] objectCoef2 =
                {
                    53.02792088809969, 15.612435178387688, 21.66142176199525
                };

                // Constant case: putting any argument into the constant 4 leaves 4, so the result
                // must have a single coefficient.
                double[] coefB = new double[1] { 4 };
                EntireRationalFunction functionB = new EntireRationalFunction(coefB);
                double[] argB = new double[1] { 2 };
                EntireRationalFunction argumentB = new EntireRationalFunction(argB);
                double[] objectCoefB =
                {
                    4
                };

                // Zero case: the expected 0 is under the 1E-15 floor, so no value is compared. The
                // case fails only if a call throws or the result has more than one coefficient.
                double[] coefF = new double[1] { 0 };
                EntireRationalFunction functionF = new EntireRationalFunction(coefF);
                double[] argF = new double[1] { 0 };
                EntireRationalFunction argumentF = new EntireRationalFunction(argF);
                double[] objectCoefF =
                {
                    0
                };

                // A degree 4 function takes a degree 4 argument made of its own coefficients
                // negated, giving degree 16 and 17 expected coefficients.
                double[] coef2 = new double[5] { 1.1562361, 6.4151677, 3.515616, 3.5161716, 6.215515 };
                EntireRationalFunction function2 = new EntireRationalFunction(coef2);
                double[] arg3 = new double[5] { -1.1562361, -6.4151677, -3.515616, -3.5161716, -6.215515 };
                EntireRationalFunction argument3 = new EntireRationalFunction(arg3);
                // The leading entry is 6.215515 × (−6.215515)⁴ ≈ 9276.53; the even power makes it
                // positive.
                double[] objectCoef3 =
                {
                    9276.530875716013, 20991.2610052205, 38800.3560729498, 80634.98768492742, 109961.88255785193, 
                    135983.83886437578, 168262.39045311842, 159924.4948788388, 139711.75328216766, 117985.58647157287,
                    76819.80249141899, 44332.02301815882, 24006.628807945657, 8609.947595847372, 1786.109350744709,
                    167.07043918291188, 4.112324315195339
                };

                // Each case has its own try, so one failing case is recorded and the others still
                // run.
                try
                {
                    EntireRationalFunction objTmp = function.Substitute(argument);
                    double[] tmp1 = objTmp.GetCoeffs();
                    // i walks the expected table from its last entry down while tmp1 is read from
                    // its first, matching a lowest-first result to a highest-first table. With
                    // three coefficients, i = 2 pairs tmp1[0] with objectCoef[2]. The loop length
                    // comes from the result. A longer result indexes past the table, and that
                    // exception is reported like a mismatch. A shorter result leaves the table's
                    // first entries uncompared.
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {
                        // A pair is skipped when either side is at most 1E-15 in magnitude, which
                        // also keeps a zero expected value out of the divisor. A zero in a table
                        // therefore accepts any computed value in that place.
                        if ((Math.Abs(tmp1[tmp1.Length - 1 - i]) > 1.0E-15) && (Math.Abs(objectCoef[i]) > 1.0E-15))
                            if (Math.Abs((tmp1[tmp1.Length - 1 - i] - objectCoef[i]) / objectCoef[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    // Only failed cases reach the list, tagged with the case number and the
                    // exception message.
                    autoTestResult.Add(String.Format("Substitute(EntireRationalFunction function) in test #1 ({0})", e.Message));
                }
                try
                {
                    EntireRationalFunction objTmp = functionA.Substitute(argument2);
                    double[] tmp1 = objTmp.GetCoeffs();
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(tmp1[tmp1.Length - 1 - i]) > 1.0E-15) && (Math.Abs(objectCoef2[i]) > 1.0E-15))
                            if (Math.Abs((tmp1[tmp1.Length - 1 - i] - objectCoef2[i]) / objectCoef2[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(EntireRationalFunction function) in test #2 ({0})", e.Message));
                }
                try
                {
                    EntireRationalFunction objTmp = functionB.Substitute(argumentB);
                    double[] tmp1 = objTmp.GetCoeffs();
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(tmp1[tmp1.Length - 1 - i]) > 1.0E-15) && (Math.Abs(objectCoefB[i]) > 1.0E-15))
                            if (Math.Abs((tmp1[tmp1.Length - 1 - i] - objectCoefB[i]) / objectCoefB[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(EntireRationalFunction function) in test #3 ({0})", e.Message));
                }
                try
                {
                    EntireRationalFunction objTmp = functionF.Substitute(argumentF);
                    double[] tmp1 = objTmp.GetCoeffs();
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(tmp1[tmp1.Length - 1 - i]) > 1.0E-15) && (Math.Abs(objectCoefF[i]) > 1.0E-15))
                            if (Math.Abs((tmp1[tmp1.Length - 1 - i] - objectCoefF[i]) / objectCoefF[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(EntireRationalFunction function) in test #4 ({0})", e.Message));
                }
                try
                {
                    EntireRationalFunction objTmp = function2.Substitute(argument3);
                    double[] tmp1 = objTmp.GetCoeffs();
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(tmp1[tmp1.Length - 1 - i]) > 1.0E-15) && (Math.Abs(objectCoef3[i]) > 1.0E-15))
                            if (Math.Abs((tmp1[tmp1.Length - 1 - i] - objectCoef3[i]) / objectCoef3[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(EntireRationalFunction function) in test #5 ({0})", e.Message));
                }
            }
            {
                // Fraction cases. Putting a/b into (n0 + n1x)/(d0 + d1x) and clearing b gives
                // (n0·b + n1·a)/(d0·b + d1·a). In case 1, a = 3.4315161 and b = 21.1615161.
                double[] coef = new double[2] { 3.4315161, 4.51351351 };
                EntireRationalFunction numerator = new EntireRationalFunction(coef);
                double[] coefDen = new double[2] { 15.51354151, 9.51351415 };
                EntireRationalFunction denomenator = new EntireRationalFunction(coefDen);
                double[] coefA = new double[1] { 3.4315161 };
                EntireRationalFunction numeratorA = new EntireRationalFunction(coefA);
                double[] coefDenA = new double[1] { 21.1615161 };
                EntireRationalFunction denomenatorA = new EntireRationalFunction(coefDenA);

                // 3.4315161 × 21.1615161 + 4.51351351 × 3.4315161 ≈ 88.104, and 15.51354151 ×
                // 21.1615161 + 9.51351415 × 3.4315161 ≈ 360.936. Both stay constants because the
                // argument is constant.
                double[] coefTmp1 = new double[1] { 88.10427747469171 };
                double[] coefTmp2 = new double[1] { 360.93583540518614 };

                // Case 2: (2 + 3x)/1 with x replaced by 1/(5 + 7x + 3x²).
                double[] coef2 = new double[] { 2, 3 };
                EntireRationalFunction numerator2 = new EntireRationalFunction(coef2);
                double[] coefB = new double[] { 1 };
                EntireRationalFunction numeratorB = new EntireRationalFunction(coefB);
                double[] coefDen2 = new double[] { 1 };
                EntireRationalFunction denomenator2 = new EntireRationalFunction(coefDen2);
                double[] coefDenB = new double[] { 5, 7, 3 };
                EntireRationalFunction denomenatorB = new EntireRationalFunction(coefDenB);


                // With q = 5 + 7x + 3x², 2 + 3/q = (2q + 3)/q = (13 + 14x + 6x²)/q, written
                // highest first.
                double[] coefTmp2B = new double[] { 6, 14, 13 };

                // The expected denominator is q itself, highest first.
                double[] coefTmp3B = new double[] { 3, 7, 5 };


                // Case 3: zero over a cubic, with a zero fraction over another cubic as the
                // argument.
                double[] coef3 = new double[1] { 0 };
                EntireRationalFunction numerator3 = new EntireRationalFunction(coef3);
                double[] coefC = new double[] { 3.21551, 5.15672867, 5.7274576, 8.62351354 };
                EntireRationalFunction numeratorC = new EntireRationalFunction(coefC);
                double[] coefDen3 = new double[1] { 0 };
                EntireRationalFunction denomenator3 = new EntireRationalFunction(coefDen3);
                double[] coefDenC = new double[] { 3.1516721, 7.213616, 16.315616, 3.161361 };
                EntireRationalFunction denomenatorC = new EntireRationalFunction(coefDenC);


                // Zero-filled expected numerator. Its entry is skipped by the 1E-15 floor, so this
                // case passes unless a call throws or the numerator has more than one coefficient.
                double[] coefTmp1C = new double[1];
                double[] coefTmp2C = new double[1];

                // Case 4: (2 + 5x)/7 at the constant argument −7/5.
                double[] coef4 = new double[] { 2, 5 };
                EntireRationalFunction numerator4 = new EntireRationalFunction(coef4);
                double[] coefD = new double[] { 7 };
                EntireRationalFunction numeratorD = new EntireRationalFunction(coefD);
                double[] coefDen4 = new double[] { -7 };
                EntireRationalFunction denomenator4 = new EntireRationalFunction(coefDen4);
                double[] coefDenD = new double[] { 5 };
                EntireRationalFunction denomeronatorD = new EntireRationalFunction(coefDenD);

                // (2·5 + 5·(−7))/(7·5) = −25/35. The table holds this unreduced form, so a result
                // reduced to −5/7 would fail the check.
                double[] coefTmp1D = new double[] { -25 };
                double[] coefTmp2D = new double[] { 35 };

                // Case 5: 5/(7 + 2x) at x = −5/7.
                double[] coef5 = new double[] { 5 };
                EntireRationalFunction numerator5 = new EntireRationalFunction(coef5);
                double[] coefDen5 = new double[] { 7, 2 };
                EntireRationalFunction denomenator5 = new EntireRationalFunction(coefDen5);

                double[] coefE = new double[] { -5 };
                EntireRationalFunction numeratorE = new EntireRationalFunction(coefE);
                double[] coefF = new double[] { 7 };
                EntireRationalFunction numeratorF = new EntireRationalFunction(coefF);
                // Clearing the 7 gives 5·7/(7·7 + 2·(−5)) = 35/39.
                double[] coefTmp1E = new double[] { 35 };
                double[] coefTmp3E = new double[] { 39 };

                try
                {
                    // test1FR is the outer function and test2FR is put in place of its variable.
                    FractionallyRationalFunction test1FR = new FractionallyRationalFunction(numerator, denomenator);
                    FractionallyRationalFunction test2FR = new FractionallyRationalFunction(numeratorA, denomenatorA);
                    FractionallyRationalFunction substResObj1 = test1FR.Substitute(test2FR);

                    double[] resCoefN = substResObj1.Numerator.GetCoeffs();
                    double[] resCoefD = substResObj1.Denominator.GetCoeffs();
                    // Numerator and denominator are checked one after the other, with the same
                    // reversed indexing, floor and tolerance as the polynomial cases.
                    for (int i = resCoefN.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefN[resCoefN.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp1[i]) > 1.0E-15))
                            if (Math.Abs((resCoefN[resCoefN.Length - 1 - i] - coefTmp1[i]) / coefTmp1[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                    for (int i = resCoefD.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefD[resCoefD.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp2[i]) > 1.0E-15))
                            if (Math.Abs((resCoefD[resCoefD.Length - 1 - i] - coefTmp2[i]) / coefTmp2[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(FractionallyRationalFunction function) in test #1 ({0})", e.Message));
                }
                try
                {
                    // numeratorB is the outer denominator and denomenator2 the argument's
                    // numerator, giving (2 + 3x)/1 and 1/(5 + 7x + 3x²).
                    FractionallyRationalFunction test1FR = new FractionallyRationalFunction(numerator2, numeratorB);
                    FractionallyRationalFunction test2FR = new FractionallyRationalFunction(denomenator2, denomenatorB);
                    FractionallyRationalFunction substResObj2 = test1FR.Substitute(test2FR);

                    double[] resCoefN = substResObj2.Numerator.GetCoeffs();
                    double[] resCoefD = substResObj2.Denominator.GetCoeffs();
                    for (int i = resCoefN.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefN[resCoefN.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp2B[i]) > 1.0E-15))
                            if (Math.Abs((resCoefN[resCoefN.Length - 1 - i] - coefTmp2B[i]) / coefTmp2B[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                    for (int i = resCoefD.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefD[resCoefD.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp3B[i]) > 1.0E-15))
                            if (Math.Abs((resCoefD[resCoefD.Length - 1 - i] - coefTmp3B[i]) / coefTmp3B[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(FractionallyRationalFunction function) in test #2 ({0})", e.Message));
                }
                try
                {
                    // Only the numerator is compared in this case; the denominator is read but not
                    // checked.
                    FractionallyRationalFunction test1FR = new FractionallyRationalFunction(numerator3, numeratorC);
                    FractionallyRationalFunction test2FR = new FractionallyRationalFunction(denomenator3, denomenatorC);
                    FractionallyRationalFunction substResObj3 = test1FR.Substitute(test2FR);

                    double[] resCoefN = substResObj3.Numerator.GetCoeffs();
                    double[] resCoefD = substResObj3.Denominator.GetCoeffs();
                    for (int i = resCoefN.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefN[resCoefN.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp1C[i]) > 1.0E-15))
                            if (Math.Abs((resCoefN[resCoefN.Length - 1 - i] - coefTmp1C[i]) / coefTmp1C[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(FractionallyRationalFunction function) in test #3 ({0})", e.Message));
                }
                try
                {
                    // numeratorD is the outer denominator and denomenator4 the argument's
                    // numerator, giving (2 + 5x)/7 and −7/5.
                    FractionallyRationalFunction test1FR = new FractionallyRationalFunction(numerator4, numeratorD);
                    FractionallyRationalFunction test2FR = new FractionallyRationalFunction(denomenator4, denomeronatorD);
                    FractionallyRationalFunction substResObj4 = test1FR.Substitute(test2FR);

                    double[] resCoefN = substResObj4.Numerator.GetCoeffs();
                    double[] resCoefD = substResObj4.Denominator.GetCoeffs();
                    for (int i = resCoefN.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefN[resCoefN.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp1D[i]) > 1.0E-15))
                            if (Math.Abs((resCoefN[resCoefN.Length - 1 - i] - coefTmp1D[i]) / coefTmp1D[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                    for (int i = resCoefD.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefD[resCoefD.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp2D[i]) > 1.0E-15))
                            if (Math.Abs((resCoefD[resCoefD.Length - 1 - i] - coefTmp2D[i]) / coefTmp2D[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(FractionallyRationalFunction function) in test #4 ({0})", e.Message));
                }
                try
                {
                    // The argument −5/7 is built from numeratorE over numeratorF.
                    FractionallyRationalFunction test1FR = new FractionallyRationalFunction(numerator5, denomenator5);
                    FractionallyRationalFunction test2FR = new FractionallyRationalFunction(numeratorE, numeratorF);
                    FractionallyRationalFunction substResObj5 = test1FR.Substitute(test2FR);

                    double[] resCoefN = substResObj5.Numerator.GetCoeffs();
                    double[] resCoefD = substResObj5.Denominator.GetCoeffs();
                    for (int i = resCoefN.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefN[resCoefN.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp1E[i]) > 1.0E-15))
                            if (Math.Abs((resCoefN[resCoefN.Length - 1 - i] - coefTmp1E[i]) / coefTmp1E[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                    for (int i = resCoefD.Length - 1; i >= 0; i--)
                    {
                        if ((Math.Abs(resCoefD[resCoefD.Length - 1 - i]) > 1.0E-15) && (Math.Abs(coefTmp3E[i]) > 1.0E-15))
                            if (Math.Abs((resCoefD[resCoefD.Length - 1 - i] - coefTmp3E[i]) / coefTmp3E[i]) * 100.0 > percErrDef)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception e)
                {
                    autoTestResult.Add(String.Format("Substitute(FractionallyRationalFunction function) in test #5 ({0})", e.Message));
                }
            }

            // Constant return, the same however many cases failed.
            return 2;
        }
    }
}

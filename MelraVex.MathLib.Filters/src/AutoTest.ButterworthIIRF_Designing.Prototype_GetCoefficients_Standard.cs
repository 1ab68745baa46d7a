/*
 * Checks the Butterworth design entry points of ButterworthIIRF_Designing against fixed reference
 * coefficients. The flow is the same in each test method: it declares the case inputs and expected
 * arrays as locals, runs each case in its own try block, and turns a failed comparison into an
 * exception whose message is appended to the caller's list. The prototype and ZTransform cases
 * read coefficients through Numerator.GetCoeffs and Denominator.GetCoeffs of the returned
 * FractionallyRationalFunction, while the GetCoefficients_* routines return a two-row array
 * directly. The same reference sets recur across the ZTransform, GetCoefficients_1,
 * GetCoefficients_2 and GetCoefficients_3 tests, so together they check that these entry points
 * agree with one another. The methods read no fields and share only the list passed in, so they
 * can be called in any order.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Static self-check for the Butterworth IIR design routines. Each public method runs one
    /// design function on fixed inputs and compares the output with hard-coded reference values. It
    /// appends a line to the caller's list for every mismatch or exception. A method that finds no
    /// fault adds only its two header lines.
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Checks Prototype_AFC_Arg on two (n, level) pairs, each against a single scalar
        /// reference. The ref modifier makes the caller pass an assignable variable. The method
        /// never assigns a new list to it, so after the call the caller's variable still refers to
        /// the same list, now longer by two header lines plus one line per failed case.
        /// </summary>
        public static int testPrototype_AFC_Arg__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // The list is written to outside any try block. A null list therefore throws
            // NullReferenceException straight to the caller rather than being recorded. The list
            // is changed in place, and earlier entries are kept.
            autoTestResult.Add("Prototype_AFC_Arg__ButterworthIIRF_Designing test called");
            // The number in this header line matches the value the method returns, the count of
            // overloads it exercises.
            autoTestResult.Add("Prototype_AFC_Arg__ButterworthIIRF_Designing 1 overloads");
            // accuracy is a percentage, not an absolute tolerance. See the comparison below for
            // what 0.00001 allows.
            double accuracy = 0.00001;

            // 1.
            int Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_n = 3;
            // Case 1 inputs are n = 3 and level = 0.5, and the reference below is the scalar the
            // function must reproduce for them.
            double Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_level = 0.5;
            // A relative tolerance of 1e-7 means this case passes for any return value between
            // about 1.20093683508 and 1.20093707527, a band of roughly ±1.2e-7 around the
            // reference.
            double Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_res = 1.20093695517600270;

            // 2.
            int Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_n = 5;
            // Case 2 changes both inputs together, to n = 5 and level 0.3, so a failure here alone
            // does not show which argument the function mishandles.
            double Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_level = 0.3;
            // At 1e-7 relative this reference allows about ±1.26e-7, so accepted results lie
            // between roughly 1.26031714657 and 1.26031739863.
            double Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_res = 1.26031727260138780;

            // Each case has its own try block, so a failure or exception in one case is recorded
            // and the next case still runs. The catch also takes exceptions thrown inside the
            // design function itself. Those arrive with their own message instead of "Error in
            // calculations!".
            try
            {
                // The result is a local of this try block only. The second case declares a
                // variable with the same name in its own block, which is legal because the scopes
                // do not overlap.
                double architecture_AFC_value = ButterworthIIRF_Designing.Prototype_AFC_Arg(
                    Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_n, Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_level);
                // The check is a relative error in percent: |(ref - actual) / ref| * 100 must not
                // exceed accuracy. With accuracy 0.00001 the allowed relative deviation is 1e-7.
                // For ref 1.2009369551760027, any result within about 1.2e-7 of it passes. A
                // result of 1.2009372 gives about 2.1e-5 percent and fails. The reference sits in
                // the denominator, so it must not be zero.
                if (((Math.Abs((Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_res - architecture_AFC_value) / Prototype_AFC_Arg__ButterworthIIRF_Designing__test1_res)) * 100 > accuracy))
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // A failed comparison yields an entry such as "Prototype_AFC_Arg(int n, double
                // level) in test #1 (Error in calculations!)". An exception from inside the design
                // function keeps the same prefix but carries its own message in the parentheses.
                autoTestResult.Add("Prototype_AFC_Arg(int n, double level) in test #1 " +
                    "(" + e.Message + ")");
            }

            // This case runs whether case 1 passed, failed or threw, because the catch above
            // absorbs every exception type.
            try
            {
                // The same function is called with the case 2 inputs. No state carries over from
                // the first call.
                double architecture_AFC_value = ButterworthIIRF_Designing.Prototype_AFC_Arg(
                    Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_n, Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_level);
                // Here the check is worked through with the case 2 numbers. A return of 1.2603174
                // differs by about 1.27e-7, which is about 1.01e-5 percent, just over 0.00001, so
                // it fails. A return of 1.2603173 gives about 2.2e-6 percent and passes.
                if (((Math.Abs((Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_res - architecture_AFC_value) / Prototype_AFC_Arg__ButterworthIIRF_Designing__test2_res)) * 100 > accuracy))
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The case number in the text is what tells the two entries apart, since both use
                // the same signature prefix.
                autoTestResult.Add("Prototype_AFC_Arg(int n, double level) in test #2 " +
                    "(" + e.Message + ")");
            }

            // Returns the overload count announced in the header line, not a pass/fail flag.
            // Failures show up only as extra entries in the list.
            return 1;
        }

        /// <summary>
        /// Checks the analog prototype transfer function for orders 3 and 7. The numerator and
        /// denominator coefficient arrays are compared entry by entry against the references.
        /// </summary>
        public static int testPrototype_TransferFunction__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // The entry written here is a header line and is added even when every case passes, so
            // a clean run of this method still lengthens the list by two.
            autoTestResult.Add("Prototype_TransferFunction__ButterworthIIRF_Designing test called");
            // The count in this header agrees with the value returned at the end of the method.
            // Both must change if an overload is added here.
            autoTestResult.Add("Prototype_TransferFunction__ButterworthIIRF_Designing 1 overloads");
            // The tolerance has the same percentage meaning as in the previous method: a relative
            // deviation above 1e-7 fails.
            double accuracy = 0.00001;

            // 1.
            int Prototype_TransferFunction__ButterworthIIRF_Designing__test1_n = 3;
            // For order n the denominator has n + 1 coefficients and the numerator is the constant
            // 1. The order-3 denominator 1, 2, 2, 1 is the expansion of (s + 1)(s^2 + s + 1). The
            // 1.9999999999999996 entries are those 2s after double rounding, and they pass the
            // relative check.
            double[][] Prototype_TransferFunction__ButterworthIIRF_Designing__test1_res = new double[][] {
                new double[] { 1 },
                new double[] { 1, 1.9999999999999996, 1.9999999999999996, 1 }
            };

            // 2.
            int Prototype_TransferFunction__ButterworthIIRF_Designing__test2_n = 7;
            // The order-7 reference has 8 coefficients and reads the same from both ends. A result
            // with the right values in reverse coefficient order would also match.
            double[][] Prototype_TransferFunction__ButterworthIIRF_Designing__test2_res = new double[][] {
                new double[] { 1 },
                new double[] { 1, 4.493959207434933500, 10.09783467904461, 14.591793886479543, 14.591793886479543, 10.09783467904461, 4.493959207434933500, 1 }
            };

            // Case 1 covers order 3. The computation and the comparison are both inside the try,
            // so a throw from either becomes a list entry for this case only.
            try
            {
                // Row 0 holds the numerator coefficients and row 1 the denominator coefficients,
                // in the order GetCoeffs returns them.
                double[][] architecture_TransferFunction_value = new double[2][];
                // Prototype_TransferFunction takes only the order. The coefficients are read from
                // the Numerator and Denominator of the returned rational function, not from an
                // array return as in the GetCoefficients routines.
                FractionallyRationalFunction transferFunction = ButterworthIIRF_Designing.Prototype_TransferFunction(
                    Prototype_TransferFunction__ButterworthIIRF_Designing__test1_n);
                // The numerator reference is the single value 1, so only index 0 of the numerator
                // is compared. A relative check against 1 allows any value from 0.9999999 to
                // 1.0000001.
                architecture_TransferFunction_value[0] = transferFunction.Numerator.GetCoeffs();
                // The denominator is compared for all four reference entries. For the
                // 1.9999999999999996 entries, an exact 2 differs by 4e-16, which is 2e-14 percent
                // and far below the limit, so either value passes.
                architecture_TransferFunction_value[1] = transferFunction.Denominator.GetCoeffs();
                // Loop bounds come from the reference arrays. Extra trailing coefficients in the
                // computed result are never looked at. A shorter result throws
                // IndexOutOfRangeException, which the catch records as a failure.
                for (int i = 0; i < Prototype_TransferFunction__ButterworthIIRF_Designing__test1_res.Length; i++)
                    for (int j = 0; j < Prototype_TransferFunction__ButterworthIIRF_Designing__test1_res[i].Length; j++)
                        if (((Math.Abs((Prototype_TransferFunction__ButterworthIIRF_Designing__test1_res[i][j] - architecture_TransferFunction_value[i][j]) / Prototype_TransferFunction__ButterworthIIRF_Designing__test1_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // A shorter coefficient array also lands here, with the runtime's
                // index-out-of-range message in the parentheses.
                autoTestResult.Add("Prototype_TransferFunction(int n) in test #1 " +
                    "(" + e.Message + ")");
            }

            // Case 2 covers order 7 and runs independently of the outcome of case 1.
            try
            {
                // A fresh two-row holder is allocated for this case, so nothing from case 1's
                // arrays can be compared by mistake.
                double[][] architecture_TransferFunction_value = new double[2][];
                // Order 7 is odd, like order 3 in case 1, so both prototype cases use odd orders.
                FractionallyRationalFunction transferFunction = ButterworthIIRF_Designing.Prototype_TransferFunction(
                    Prototype_TransferFunction__ButterworthIIRF_Designing__test2_n);
                // The numerator again has the single reference entry 1, so only index 0 is read.
                architecture_TransferFunction_value[0] = transferFunction.Numerator.GetCoeffs();
                architecture_TransferFunction_value[1] = transferFunction.Denominator.GetCoeffs();
                // This loop makes nine comparisons, one numerator entry and eight denominator
                // entries. The largest reference, 14.591793886479543, allows an absolute slack of
                // about 1.46e-6, while the end entries of 1 allow only 1e-7.
                for (int i = 0; i < Prototype_TransferFunction__ButterworthIIRF_Designing__test2_res.Length; i++)
                    for (int j = 0; j < Prototype_TransferFunction__ButterworthIIRF_Designing__test2_res[i].Length; j++)
                        if (((Math.Abs((Prototype_TransferFunction__ButterworthIIRF_Designing__test2_res[i][j] - architecture_TransferFunction_value[i][j]) / Prototype_TransferFunction__ButterworthIIRF_Designing__test2_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The entry names the one-argument signature, matching the single overload counted
                // in the header.
                autoTestResult.Add("Prototype_TransferFunction(int n) in test #2 " +
                    "(" + e.Message + ")");
            }

            // The return value is a count of overloads and is the same whether the two cases
            // passed or failed.
            return 1;
        }

        /// <summary>
        /// Checks the digital transfer function produced by ZTransform for eight parameter sets.
        /// These cover low-pass and high-pass of orders 1 and 3 at cutoff 3000, and band and reject
        /// of orders 2 and 4 between 1000 and 4000. All use a sampling rate of 10000.
        /// </summary>
        public static int testZTransform__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // The header and count lines follow the same pattern as the other test methods, so a
            // report reader can pair each header with the failure lines that follow it.
            autoTestResult.Add("ZTransform__ButterworthIIRF_Designing test called");
            // Exactly one ZTransform overload is exercised, and the return value at the end agrees
            // with this count.
            autoTestResult.Add("ZTransform__ButterworthIIRF_Designing 1 overloads");
            // Every ZTransform case is compared against this tolerance. The zero-guarded cases
            // further down also use the 1e-15 magnitude gate.
            double accuracy = 0.00001;

            // 1.
            double ZTransform__ButterworthIIRF_Designing__test1__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // The first five arguments match GetCoefficients_1_Standard case 1 (LF, 1, 1, 10000,
            // 3000). The sixth is 1/√2, about 0.70710678, which has no counterpart in that call.
            // The parameters are built here, outside any try block, so an exception from
            // GetParams_1 leaves this method instead of being recorded.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test1_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.LF, 1, 1, 10000, 3000, ZTransform__ButterworthIIRF_Designing__test1__sqrt2_d2);
            // These references are identical to those for the same inputs in
            // testGetCoefficients_1_Standard, so a change to one set must be mirrored in the
            // other.
            double[][] ZTransform__ButterworthIIRF_Designing__test1_res = new double[][] {
                    new double[] { 0.5791922201622681, 0.5791922201622681 },
                    new double[] { 1, 0.15838444032453622 }
                };

            // 2.
            double ZTransform__ButterworthIIRF_Designing__test2__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Same arguments as case 1 except the type HF. The two order-1 numerators add up:
            // 0.5791922201622681 + 0.4208077798377319 = 1, and their difference 0.1583844403245362
            // equals the shared denominator entry.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test2_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.HF, 1, 1, 10000, 3000, ZTransform__ButterworthIIRF_Designing__test2__sqrt2_d2);
            // The high-pass numerator has opposite-signed entries summing to zero, while its
            // denominator equals the low-pass one above. The shared denominator 1,
            // 0.15838444032453622 is what ties the two order-1 designs together.
            double[][] ZTransform__ButterworthIIRF_Designing__test2_res = new double[][] {
                    new double[] { 0.4208077798377319, -0.4208077798377319 },
                    new double[] { 1, 0.15838444032453622 }
                };

            // 3.
            double ZTransform__ButterworthIIRF_Designing__test3__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Case 3 is low-pass order 3. The numerator reference follows the pattern 1, 3, 3, 1
            // scaled by 0.25691560124846335, since three times that gives 0.7707468037453901.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test3_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.LF, 3, 1, 10000, 3000, ZTransform__ButterworthIIRF_Designing__test3__sqrt2_d2);
            // As a check when these numbers are replaced, both rows sum to about
            // 2.0553248099877069 (numerator 2 × 1.02766240499385345, denominator 1 +
            // 0.5772405248063023 + 0.42178704868956174 + 0.056297236491842616). The ratio at z = 1
            // is therefore 1, and the same holds for the order-1 low-pass pair.
            double[][] ZTransform__ButterworthIIRF_Designing__test3_res = new double[][] {
                    new double[] { 0.25691560124846335, 0.7707468037453901, 0.7707468037453901, 0.25691560124846335 },
                    new double[] { 1, 0.5772405248063023, 0.42178704868956174, 0.056297236491842616 }
                };

            // 4.
            double ZTransform__ButterworthIIRF_Designing__test4__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Case 4 is high-pass order 3. Its numerator is 0.09853116092392711 times 1, -3, 3,
            // -1. Alternating sums of both rows come to about 0.7882492873914168, so the response
            // at z = -1 has magnitude 1.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test4_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.HF, 3, 1, 10000, 3000, ZTransform__ButterworthIIRF_Designing__test4__sqrt2_d2);
            // The last two denominator entries differ from test 3 only in the final digits, for
            // example 0.42178704868956174 against 0.4217870486895618. That difference lies far
            // inside the 1e-7 relative tolerance.
            double[][] ZTransform__ButterworthIIRF_Designing__test4_res = new double[][] {
                    new double[] { 0.09853116092392711, -0.2955934827717813, 0.2955934827717813, -0.09853116092392711 },
                    new double[] { 1, 0.5772405248063023, 0.4217870486895618, 0.05629723649184262 }
                };

            // 5.
            double ZTransform__ButterworthIIRF_Designing__test5__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // For band and reject types the order argument sets the full degree. Order 2 yields
            // three coefficients per row and order 4 yields five.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test5_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.Band, 2, 1, 10000, 1000, 4000, ZTransform__ButterworthIIRF_Designing__test5__sqrt2_d2);
            // Entries such as 0 and -8.767503074033517e-17 are rounding residue around zero. The
            // band cases therefore use the guarded comparison below instead of dividing by them.
            // The nonzero entries equal the order-1 low-pass values for cutoff 3000, with
            // alternate powers left out.
            double[][] ZTransform__ButterworthIIRF_Designing__test5_res = new double[][] {
                    new double[] { 0.5791922201622681, 0, -0.5791922201622681 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 6.
            double ZTransform__ButterworthIIRF_Designing__test6__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Case 6 is the order-2 reject design. Evaluated at z² = -1, which is a quarter of the
            // sampling rate and matches the 2500 midpoint of 1000 and 4000, the numerator
            // 0.4208077798377319 - 0.4208077798377319 cancels to 0. At z = 1 both rows give
            // 0.8416155596754638.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test6_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.Reject, 2, 1, 10000, 1000, 4000, ZTransform__ButterworthIIRF_Designing__test6__sqrt2_d2);
            // The reject numerator is the order-1 high-pass magnitude 0.4208077798377319 placed at
            // both ends. The denominator matches the band case of the same order.
            double[][] ZTransform__ButterworthIIRF_Designing__test6_res = new double[][] {
                    new double[] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 7.
            double ZTransform__ButterworthIIRF_Designing__test7__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Case 7 is band order 4 with the same edges 1000 and 4000. Order 4 here gives five
            // coefficients per row, as the reference arrays below show.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test7_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.Band, 4, 1, 10000, 1000, 4000, ZTransform__ButterworthIIRF_Designing__test7__sqrt2_d2);
            // The numerator is 0.39133577250176865 times 1, 0, -2, 0, 1. At z² = -1 the numerator
            // gives 0.3913 + 0.7827 + 0.3913 ≈ 1.5653430900070746 and the denominator gives 1 +
            // 0.3695273773512411 + 0.19581571265583333, the same value, so the gain there is 1.
            double[][] ZTransform__ButterworthIIRF_Designing__test7_res = new double[][] {
                    new double[] { 0.39133577250176865, 0, -0.7826715450035373, 0, 0.39133577250176865 },
                    new double[] { 1, -2.220446049250313e-16, -0.3695273773512411, 3.3306690738754696e-16, 0.19581571265583333 }
                };

            // 8.
            double ZTransform__ButterworthIIRF_Designing__test8__sqrt2_d2 = 1d / Math.Sqrt(2d);
            // Case 8 is reject order 4. Its numerator is 0.206572083826148 times 1, 0, 2, 0, 1,
            // and at z = 1 both rows sum to about 0.8262883353045922.
            ButterworthIIRF_Params ZTransform__ButterworthIIRF_Designing__test8_param =
                ButterworthIIRF_Designing.GetParams_1(FilterType.Reject, 4, 1, 10000, 1000, 4000, ZTransform__ButterworthIIRF_Designing__test8__sqrt2_d2);
            // Several entries here are on the order of 1e-15 to 1e-16. They come from
            // floating-point cancellation, not from the filter design. Only entries the guard
            // accepts are compared.
            double[][] ZTransform__ButterworthIIRF_Designing__test8_res = new double[][] {
                    new double[] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                    new double[] { 1, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322 }
                };

            // Cases 1 to 8 each get their own try block in order. A failure in one never stops the
            // later ones, and each records at most one entry.
            try
            {
                // Two rows are enough because every reference here has exactly two rows, numerator
                // then denominator. The loop bound comes from the reference, so it never reaches
                // past index 1.
                double[][] architecture_ZTransform_value = new double[2][];
                // ZTransform receives only the parameter object built above. The filter type,
                // order and frequencies reach it solely through GetParams_1.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test1_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // Cases 1 to 4 contain no zero references, so the plain relative check is used
                // without a zero guard.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test1_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test1_res[i].Length; j++)
                        if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test1_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test1_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The entry names ZTransform's single parameter. Only the case number
                // distinguishes the eight possible entries.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #1 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 2 feeds the high-pass parameters through the same path as case 1.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test2_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // Negative references such as -0.4208077798377319 work with the relative check
                // because Math.Abs is applied to the quotient. A computed +0.4208077798377319
                // would give a 200 percent deviation and fail.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test2_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test2_res[i].Length; j++)
                        if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test2_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test2_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // At most one entry is recorded per case, because the first failing coefficient
                // throws and ends that case's loop.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #2 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 3 is the order-3 low-pass, whose references are the 1, 3, 3, 1 numerator
                // checked by the sum identity above.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test3_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // This case makes eight unguarded comparisons, four per row, and every reference
                // is nonzero, so none of the divisions is by zero.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test3_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test3_res[i].Length; j++)
                        if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test3_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test3_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Any exception text, including one raised inside ZTransform, is wrapped in
                // parentheses after the case label.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #3 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 4 pairs the high-pass type with order 3. Its denominator reference agrees
                // with case 3 to within the tolerance.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test4_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // The signs alternate in the numerator reference. A result with a flipped sign on
                // any entry fails, because the relative deviation would be 200 percent.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test4_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test4_res[i].Length; j++)
                        if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test4_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test4_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Only a nonempty message distinguishes an exception from a plain mismatch, which
                // always reads "Error in calculations!".
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #4 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 5 is the first two-edge design. From here on, each case uses the guarded
                // loop instead of the plain one.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test5_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                // After the guard, case 5 makes four comparisons: 0.5791922201622681 and
                // -0.5791922201622681 in the numerator, and 1 and -0.15838444032453622 in the
                // denominator. The middle entry of each row is not compared.
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // An entry is compared only when the reference and the computed value both exceed
                // 1e-15 in magnitude. Reference entries that are zero or
                // rounding residue, such as -8.767503074033517e-17, are skipped, which avoids
                // dividing by them.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test5_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test5_res[i].Length; j++)
                        if ((Math.Abs(ZTransform__ButterworthIIRF_Designing__test5_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_ZTransform_value[i][j]) > 1e-15))
                            if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test5_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test5_res[i][j])) * 100 > accuracy))
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Entries for cases 5 to 8 use the same label text as cases 1 to 4, differing only
                // in the number.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #5 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 6 is the order-2 reject design built by GetParams_1 with the two edges.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test6_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // Four entries pass the guard here: both 0.4208077798377319 ends of the numerator,
                // and 1 and -0.15838444032453622 of the denominator. The -8.767503074033517e-17
                // entries fall below 1e-15 and are skipped.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test6_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test6_res[i].Length; j++)
                        if ((Math.Abs(ZTransform__ButterworthIIRF_Designing__test6_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_ZTransform_value[i][j]) > 1e-15))
                            if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test6_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test6_res[i][j])) * 100 > accuracy))
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #6 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 7, band order 4, is the first case with five coefficients per row.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test7_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // Six entries are compared: 0.39133577250176865, -0.7826715450035373 and
                // 0.39133577250176865 in the numerator, and 1, -0.3695273773512411 and
                // 0.19581571265583333 in the denominator. The 0, -2.22e-16 and 3.33e-16 entries
                // fall below 1e-15.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test7_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test7_res[i].Length; j++)
                        if ((Math.Abs(ZTransform__ButterworthIIRF_Designing__test7_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_ZTransform_value[i][j]) > 1e-15))
                            if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test7_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test7_res[i][j])) * 100 > accuracy))
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The label uses the same ZTransform signature text as the other seven cases.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #7 " +
                    "(" + e.Message + ")");
            }

            try
            {
                double[][] architecture_ZTransform_value = new double[2][];
                // Case 8, reject order 4, is the last ZTransform case.
                FractionallyRationalFunction DigitalFilterTransFunc = ButterworthIIRF_Designing.ZTransform(ZTransform__ButterworthIIRF_Designing__test8_param);
                architecture_ZTransform_value[0] = DigitalFilterTransFunc.Numerator.GetCoeffs();
                architecture_ZTransform_value[1] = DigitalFilterTransFunc.Denominator.GetCoeffs();
                // Denominator entry 1.5543122344752192e-15 is above 1e-15, so it passes the
                // reference side of the guard. It is compared whenever the computed value also
                // exceeds 1e-15. At 1e-7 relative the allowed slack for it is about 1.6e-22, so
                // only a computed value at or below 1e-15 in magnitude, or one almost identical to
                // it, gets through.
                for (int i = 0; i < ZTransform__ButterworthIIRF_Designing__test8_res.Length; i++)
                    for (int j = 0; j < ZTransform__ButterworthIIRF_Designing__test8_res[i].Length; j++)
                        if ((Math.Abs(ZTransform__ButterworthIIRF_Designing__test8_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_ZTransform_value[i][j]) > 1e-15))
                            if (((Math.Abs((ZTransform__ButterworthIIRF_Designing__test8_res[i][j] - architecture_ZTransform_value[i][j]) / ZTransform__ButterworthIIRF_Designing__test8_res[i][j])) * 100 > accuracy))
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The last ZTransform case records its failure the same way, and the method then
                // returns regardless of how many entries were added.
                autoTestResult.Add("ZTransform(ButterworthIIRF_Params filterParams) in test #8 " +
                    "(" + e.Message + ")");
            }

            // The return value is one, matching the "1 overloads" header and not the eight cases.
            return 1;
        }

        /// <summary>
        /// Checks both GetCoefficients_1_Standard overloads. Cases 1 to 4 use the single-cutoff
        /// overload for low-pass and high-pass. Cases 5 to 8 use the two-cutoff overload for band
        /// and reject. The returned array is compared row by row, numerator first and then
        /// denominator.
        /// </summary>
        public static int testGetCoefficients_1_Standard__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // This method covers two overloads and writes a single pair of header lines for both.
            autoTestResult.Add("GetCoefficients_1_Standard__ButterworthIIRF_Designing test called");
            // The count here is 2 because both the five-argument and the six-argument
            // GetCoefficients_1_Standard are called, and the final return agrees.
            autoTestResult.Add("GetCoefficients_1_Standard__ButterworthIIRF_Designing 2 overloads");
            // This tolerance is shared by the guarded and the unguarded loops in this method.
            double accuracy = 0.00001;


            // 1.
            FilterType GetCoefficients_1_Standard__test1_filterType = FilterType.LF;
            // Every case in this method passes countOfPasses 1, so only that value is exercised
            // here.
            int GetCoefficients_1_Standard__test1_order = 1,
                GetCoefficients_1_Standard__test1_countOfPasses = 1;
            // Sampling rate 10000 and cutoff 3000 match ZTransform cases 1 to 4, which lets the
            // two routines be compared through identical references.
            double GetCoefficients_1_Standard__test1_samplingRate = 10000,
                GetCoefficients_1_Standard__test1_cutoffFrequency = 3000;
            // Same inputs and references as ZTransform case 1. The two functions must agree for
            // these parameters.
            double[][] GetCoefficients_1_Standard__test1_res = new double[][] {
                    new double[] { 0.5791922201622681, 0.5791922201622681 },
                    new double[] { 1, 0.15838444032453622 }
                };

            // 2.
            FilterType GetCoefficients_1_Standard__test2_filterType = FilterType.HF;
            // Case 2 differs from case 1 only in the filter type.
            int GetCoefficients_1_Standard__test2_order = 1,
                GetCoefficients_1_Standard__test2_countOfPasses = 1;
            double GetCoefficients_1_Standard__test2_samplingRate = 10000,
                GetCoefficients_1_Standard__test2_cutoffFrequency = 3000;
            // The references are the order-1 high-pass values also used in ZTransform case 2. The
            // numerator halves are opposite in sign, and the denominator matches case 1.
            double[][] GetCoefficients_1_Standard__test2_res = new double[][] {
                    new double[] { 0.4208077798377319, -0.4208077798377319 },
                    new double[] { 1, 0.15838444032453622 }
                };

            // 3.
            FilterType GetCoefficients_1_Standard__test3_filterType = FilterType.LF;
            // Case 3 raises the order to 3 for the low-pass type.
            int GetCoefficients_1_Standard__test3_order = 3,
                GetCoefficients_1_Standard__test3_countOfPasses = 1;
            double GetCoefficients_1_Standard__test3_samplingRate = 10000,
                GetCoefficients_1_Standard__test3_cutoffFrequency = 3000;
            // These references repeat ZTransform case 3, including the rows whose sums are equal.
            double[][] GetCoefficients_1_Standard__test3_res = new double[][] {
                    new double[] { 0.25691560124846335, 0.7707468037453901, 0.7707468037453901, 0.25691560124846335 },
                    new double[] { 1, 0.5772405248063023, 0.42178704868956174, 0.056297236491842616 }
                };

            // 4.
            FilterType GetCoefficients_1_Standard__test4_filterType = FilterType.HF;
            // Case 4 combines the high-pass type with order 3.
            int GetCoefficients_1_Standard__test4_order = 3,
                GetCoefficients_1_Standard__test4_countOfPasses = 1;
            double GetCoefficients_1_Standard__test4_samplingRate = 10000,
                GetCoefficients_1_Standard__test4_cutoffFrequency = 3000;
            // These references repeat ZTransform case 4 digit for digit, including the
            // 0.4217870486895618 entry that differs from case 3 only in the last places.
            double[][] GetCoefficients_1_Standard__test4_res = new double[][] {
                    new double[] { 0.09853116092392711, -0.2955934827717813, 0.2955934827717813, -0.09853116092392711 },
                    new double[] { 1, 0.5772405248063023, 0.4217870486895618, 0.05629723649184262 }
                };

            // The four single-cutoff cases run first. Their failure labels use the five-parameter
            // signature text.
            try
            {
                // Five arguments select the single-cutoff overload. The call returns the
                // coefficient rows directly, so indexing [i][j] relies on row 0 being the
                // numerator and row 1 the denominator.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test1_filterType, GetCoefficients_1_Standard__test1_order,
                    GetCoefficients_1_Standard__test1_countOfPasses, GetCoefficients_1_Standard__test1_samplingRate,
                    GetCoefficients_1_Standard__test1_cutoffFrequency);
                // The single-cutoff cases have no zero references, so every entry is divided by
                // its reference without a guard.
                for (int i = 0; i < GetCoefficients_1_Standard__test1_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test1_res[i].Length; j++)
                        if (((Math.Abs((GetCoefficients_1_Standard__test1_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test1_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The parameter list in this label is fixed text. Renaming the overload's
                // parameters would not change what is written to the list.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency" +
                    ") in test #1 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Same overload, high-pass type, cutoff 3000.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test2_filterType, GetCoefficients_1_Standard__test2_order,
                    GetCoefficients_1_Standard__test2_countOfPasses, GetCoefficients_1_Standard__test2_samplingRate,
                    GetCoefficients_1_Standard__test2_cutoffFrequency);
                // Four unguarded comparisons are made, and the two numerator references differ
                // only in sign.
                for (int i = 0; i < GetCoefficients_1_Standard__test2_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test2_res[i].Length; j++)
                        if (((Math.Abs((GetCoefficients_1_Standard__test2_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test2_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The label repeats the five-parameter signature with case number 2.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency" +
                    ") in test #2 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 3 calls the single-cutoff overload with order 3, so four coefficients per
                // row are expected.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test3_filterType, GetCoefficients_1_Standard__test3_order,
                    GetCoefficients_1_Standard__test3_countOfPasses, GetCoefficients_1_Standard__test3_samplingRate,
                    GetCoefficients_1_Standard__test3_cutoffFrequency);
                // Eight comparisons are made in all. The smallest reference, 0.056297236491842616,
                // allows an absolute slack of only about 5.6e-9.
                for (int i = 0; i < GetCoefficients_1_Standard__test3_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test3_res[i].Length; j++)
                        if (((Math.Abs((GetCoefficients_1_Standard__test3_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test3_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Case 3's label again uses the five-parameter text.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency" +
                    ") in test #3 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 4 is the last single-cutoff call.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test4_filterType, GetCoefficients_1_Standard__test4_order,
                    GetCoefficients_1_Standard__test4_countOfPasses, GetCoefficients_1_Standard__test4_samplingRate,
                    GetCoefficients_1_Standard__test4_cutoffFrequency);
                // The smallest reference here, 0.05629723649184262, again limits the absolute
                // slack to about 5.6e-9.
                for (int i = 0; i < GetCoefficients_1_Standard__test4_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test4_res[i].Length; j++)
                        if (((Math.Abs((GetCoefficients_1_Standard__test4_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test4_res[i][j])) * 100 > accuracy))
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the final label for the single-cutoff overload.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency" +
                    ") in test #4 " +
                    "(" + e.Message + ")");
            }

            // 5.
            FilterType GetCoefficients_1_Standard__test5_filterType = FilterType.Band;
            // The two-cutoff cases are declared only after the first four have run. Their locals
            // are independent of the earlier ones.
            int GetCoefficients_1_Standard__test5_order = 2,
                GetCoefficients_1_Standard__test5_countOfPasses = 1;
            // With six numeric inputs in the call below, the two-cutoff overload is chosen. The
            // lower edge is 1000 and the upper edge is 4000.
            double GetCoefficients_1_Standard__test5_samplingRate = 10000,
                GetCoefficients_1_Standard__test5_cutoffFrequencyL = 1000,
                GetCoefficients_1_Standard__test5_cutoffFrequencyH = 4000;
            // References are identical to ZTransform cases 5 to 8. Lower edge 1000 and upper edge
            // 4000 span 3000, the same width as the low-pass cutoff used above.
            double[][] GetCoefficients_1_Standard__test5_res = new double[][] {
                    new double[] { 0.5791922201622681, 0, -0.5791922201622681 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 6.
            FilterType GetCoefficients_1_Standard__test6_filterType = FilterType.Reject;
            // Case 6 switches to the reject type at order 2, with the same edges.
            int GetCoefficients_1_Standard__test6_order = 2,
                GetCoefficients_1_Standard__test6_countOfPasses = 1;
            // The edges, 1000 and 4000, are the same as in case 5, so the two cases differ only in
            // filter type.
            double GetCoefficients_1_Standard__test6_samplingRate = 10000,
                GetCoefficients_1_Standard__test6_cutoffFrequencyL = 1000,
                GetCoefficients_1_Standard__test6_cutoffFrequencyH = 4000;
            // These references repeat ZTransform case 6. The numerator's middle entry is residue
            // that the guard skips.
            double[][] GetCoefficients_1_Standard__test6_res = new double[][] {
                    new double[] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 7.
            FilterType GetCoefficients_1_Standard__test7_filterType = FilterType.Band;
            // Case 7 raises the band design to order 4.
            int GetCoefficients_1_Standard__test7_order = 4,
                GetCoefficients_1_Standard__test7_countOfPasses = 1;
            double GetCoefficients_1_Standard__test7_samplingRate = 10000,
                GetCoefficients_1_Standard__test7_cutoffFrequencyL = 1000,
                GetCoefficients_1_Standard__test7_cutoffFrequencyH = 4000;
            // These references repeat ZTransform case 7, with the 1, 0, -2, 0, 1 numerator
            // pattern.
            double[][] GetCoefficients_1_Standard__test7_res = new double[][] {
                    new double[] { 0.39133577250176865, 0, -0.7826715450035373, 0, 0.39133577250176865 },
                    new double[] { 1, -2.220446049250313e-16, -0.3695273773512411, 3.3306690738754696e-16, 0.19581571265583333 }
                };

            // 8.
            FilterType GetCoefficients_1_Standard__test8_filterType = FilterType.Reject;
            // Case 8 is reject order 4, the last two-cutoff case.
            int GetCoefficients_1_Standard__test8_order = 4,
                GetCoefficients_1_Standard__test8_countOfPasses = 1;
            double GetCoefficients_1_Standard__test8_samplingRate = 10000,
                GetCoefficients_1_Standard__test8_cutoffFrequencyL = 1000,
                GetCoefficients_1_Standard__test8_cutoffFrequencyH = 4000;
            // These references repeat ZTransform case 8, including the 1.5543122344752192e-15
            // entry that is large enough to pass the reference side of the guard.
            double[][] GetCoefficients_1_Standard__test8_res = new double[][] {
                    new double[] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                    new double[] { 1, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322 }
                };

            try
            {
                // Six arguments reach the two-cutoff overload. The last two are the lower and
                // upper edges in that order.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test5_filterType, GetCoefficients_1_Standard__test5_order,
                    GetCoefficients_1_Standard__test5_countOfPasses, GetCoefficients_1_Standard__test5_samplingRate,
                    GetCoefficients_1_Standard__test5_cutoffFrequencyL, GetCoefficients_1_Standard__test5_cutoffFrequencyH);
                // This uses the same zero guard as the ZTransform band cases. Entries whose
                // reference magnitude is 1e-15 or less are skipped, as are entries whose computed
                // magnitude is not above 1e-15.
                for (int i = 0; i < GetCoefficients_1_Standard__test5_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test5_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_1_Standard__test5_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_1_Standard__test5_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test5_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the two-cutoff parameter list. This tells the reader which
                // overload the case number refers to.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH" +
                    ") in test #1 " +
                    "(" + e.Message + ")");
            }

            // The label counter for this overload starts again, so "test #2" below refers to case
            // 6.
            try
            {
                // The reject type with order 2 goes through the two-cutoff overload.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test6_filterType, GetCoefficients_1_Standard__test6_order,
                    GetCoefficients_1_Standard__test6_countOfPasses, GetCoefficients_1_Standard__test6_samplingRate,
                    GetCoefficients_1_Standard__test6_cutoffFrequencyL, GetCoefficients_1_Standard__test6_cutoffFrequencyH);
                // Four entries are compared here, the two numerator ends and the denominator
                // entries 1 and -0.15838444032453622.
                for (int i = 0; i < GetCoefficients_1_Standard__test6_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test6_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_1_Standard__test6_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_1_Standard__test6_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test6_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This label reads test #2 but corresponds to the sixth case declared in the
                // method.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH" +
                    ") in test #2 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 7 passes order 4 with the same edges as cases 5 and 6.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test7_filterType, GetCoefficients_1_Standard__test7_order,
                    GetCoefficients_1_Standard__test7_countOfPasses, GetCoefficients_1_Standard__test7_samplingRate,
                    GetCoefficients_1_Standard__test7_cutoffFrequencyL, GetCoefficients_1_Standard__test7_cutoffFrequencyH);
                // Six entries pass the guard, as in ZTransform case 7. The 0 and ±e-16 positions
                // are not compared.
                for (int i = 0; i < GetCoefficients_1_Standard__test7_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test7_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_1_Standard__test7_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_1_Standard__test7_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test7_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // "test #3" here corresponds to the seventh case declared in this method.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH" +
                    ") in test #3 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 8 passes the reject type with order 4.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_1_Standard(
                    GetCoefficients_1_Standard__test8_filterType, GetCoefficients_1_Standard__test8_order,
                    GetCoefficients_1_Standard__test8_countOfPasses, GetCoefficients_1_Standard__test8_samplingRate,
                    GetCoefficients_1_Standard__test8_cutoffFrequencyL, GetCoefficients_1_Standard__test8_cutoffFrequencyH);
                // Besides the three numerator entries, 1, -0.36952737735124097 and
                // 0.19581571265583322 are compared. The 1.5543122344752192e-15 entry is compared
                // as well whenever the computed value also exceeds 1e-15.
                for (int i = 0; i < GetCoefficients_1_Standard__test8_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_1_Standard__test8_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_1_Standard__test8_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_1_Standard__test8_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_1_Standard__test8_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the last entry this method can add, labelled test #4 for the eighth
                // case.
                autoTestResult.Add("GetCoefficients_1_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH" +
                    ") in test #4 " +
                    "(" + e.Message + ")");
            }

            // Two overloads are exercised here, so this method returns 2.
            return 2;
        }

        /// <summary>
        /// Checks the band and reject designs given by centre frequency and bandwidth instead of
        /// two edges. Centre 2500 and width 3000 are expected to give exactly the coefficients of
        /// edges 1000 and 4000. The references below are copies of the two-cutoff cases.
        /// </summary>
        public static int testGetCoefficients_2_Standard__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // This method has four cases and, like the others, starts with two header lines.
            autoTestResult.Add("GetCoefficients_2_Standard__ButterworthIIRF_Designing test called");
            // One overload is counted, and the return value at the end agrees.
            autoTestResult.Add("GetCoefficients_2_Standard__ButterworthIIRF_Designing 1 overloads");
            // The same percentage tolerance applies, together with the 1e-15 guard in every case.
            double accuracy = 0.00001;


            // 1.
            FilterType GetCoefficients_2_Standard__test1_filterType = FilterType.Band;
            // All four cases are band or reject designs. No low-pass or high-pass case goes
            // through this routine here.
            int GetCoefficients_2_Standard__test1_order = 2,
                GetCoefficients_2_Standard__test1_countOfPasses = 1;
            // Centre 2500 is the midpoint (1000 + 4000) / 2 and width 3000 is 4000 - 1000. These
            // inputs therefore describe the same band as the two-edge cases.
            double GetCoefficients_2_Standard__test1_samplingRate = 10000,
                GetCoefficients_2_Standard__test1_centerFrequency = 2500,
                GetCoefficients_2_Standard__test1_bandWidth = 3000;
            // Centre 2500 is a quarter of the 10000 sampling rate. This is where odd-power
            // coefficients fall to zero or rounding residue.
            double[][] GetCoefficients_2_Standard__test1_res = new double[][] {
                    new double[] { 0.5791922201622681, 0, -0.5791922201622681 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 2.
            FilterType GetCoefficients_2_Standard__test2_filterType = FilterType.Reject;
            // Case 2 uses the reject type with the same centre and width.
            int GetCoefficients_2_Standard__test2_order = 2,
                GetCoefficients_2_Standard__test2_countOfPasses = 1;
            double GetCoefficients_2_Standard__test2_samplingRate = 10000,
                GetCoefficients_2_Standard__test2_centerFrequency = 2500,
                GetCoefficients_2_Standard__test2_bandWidth = 3000;
            // The reference is copied from the order-2 reject cases elsewhere in this file. A
            // change in one place needs the same change in the others.
            double[][] GetCoefficients_2_Standard__test2_res = new double[][] {
                    new double[] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 3.
            FilterType GetCoefficients_2_Standard__test3_filterType = FilterType.Band;
            // Case 3 raises the order to 4 for the band type.
            int GetCoefficients_2_Standard__test3_order = 4,
                GetCoefficients_2_Standard__test3_countOfPasses = 1;
            double GetCoefficients_2_Standard__test3_samplingRate = 10000,
                GetCoefficients_2_Standard__test3_centerFrequency = 2500,
                GetCoefficients_2_Standard__test3_bandWidth = 3000;
            // Six of these ten entries are large enough to be compared. The rest are 0 or at most
            // 3.3e-16 in magnitude.
            double[][] GetCoefficients_2_Standard__test3_res = new double[][] {
                    new double[] { 0.39133577250176865, 0, -0.7826715450035373, 0, 0.39133577250176865 },
                    new double[] { 1, -2.220446049250313e-16, -0.3695273773512411, 3.3306690738754696e-16, 0.19581571265583333 }
                };

            // 4.
            FilterType GetCoefficients_2_Standard__test4_filterType = FilterType.Reject;
            // Case 4 is the order-4 reject design by centre and width.
            int GetCoefficients_2_Standard__test4_order = 4,
                GetCoefficients_2_Standard__test4_countOfPasses = 1;
            double GetCoefficients_2_Standard__test4_samplingRate = 10000,
                GetCoefficients_2_Standard__test4_centerFrequency = 2500,
                GetCoefficients_2_Standard__test4_bandWidth = 3000;
            // The 1.5543122344752192e-15 entry exceeds the 1e-15 gate and so can be compared,
            // unlike the other tiny entries.
            double[][] GetCoefficients_2_Standard__test4_res = new double[][] {
                    new double[] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                    new double[] { 1, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322 }
                };

            try
            {
                // The last two arguments are centre frequency and bandwidth, where
                // GetCoefficients_1_Standard takes two edges. The other four arguments are in the
                // same order.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_2_Standard(
                    GetCoefficients_2_Standard__test1_filterType, GetCoefficients_2_Standard__test1_order,
                    GetCoefficients_2_Standard__test1_countOfPasses, GetCoefficients_2_Standard__test1_samplingRate,
                    GetCoefficients_2_Standard__test1_centerFrequency, GetCoefficients_2_Standard__test1_bandWidth);
                // The zero guard applies here too. The 0 and e-16/e-17 entries are not divided by,
                // and only entries that pass both 1e-15 conditions are compared.
                for (int i = 0; i < GetCoefficients_2_Standard__test1_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_2_Standard__test1_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_2_Standard__test1_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_2_Standard__test1_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_2_Standard__test1_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The label names the centre-and-width parameter list, which tells these entries
                // apart from those of GetCoefficients_1_Standard.
                autoTestResult.Add("GetCoefficients_2_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth" +
                    ") in test #1 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // The reject type goes through the same centre-and-width overload.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_2_Standard(
                    GetCoefficients_2_Standard__test2_filterType, GetCoefficients_2_Standard__test2_order,
                    GetCoefficients_2_Standard__test2_countOfPasses, GetCoefficients_2_Standard__test2_samplingRate,
                    GetCoefficients_2_Standard__test2_centerFrequency, GetCoefficients_2_Standard__test2_bandWidth);
                // Four comparisons remain after the guard, the same entries as in the order-2
                // reject cases elsewhere.
                for (int i = 0; i < GetCoefficients_2_Standard__test2_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_2_Standard__test2_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_2_Standard__test2_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_2_Standard__test2_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_2_Standard__test2_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The case number 2 in this label matches the declaration order in this method.
                autoTestResult.Add("GetCoefficients_2_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth" +
                    ") in test #2 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 3 passes order 4 with centre 2500 and width 3000.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_2_Standard(
                    GetCoefficients_2_Standard__test3_filterType, GetCoefficients_2_Standard__test3_order,
                    GetCoefficients_2_Standard__test3_countOfPasses, GetCoefficients_2_Standard__test3_samplingRate,
                    GetCoefficients_2_Standard__test3_centerFrequency, GetCoefficients_2_Standard__test3_bandWidth);
                for (int i = 0; i < GetCoefficients_2_Standard__test3_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_2_Standard__test3_res[i].Length; j++)
                    {
                        // The same guarded comparison as the other cases. The braces around this
                        // body do not change what is checked.
                        if ((Math.Abs(GetCoefficients_2_Standard__test3_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_2_Standard__test3_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_2_Standard__test3_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
                    }
            }
            catch (Exception e)
            {
                // Label for the order-4 band case.
                autoTestResult.Add("GetCoefficients_2_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth" +
                    ") in test #3 " +
                    "(" + e.Message + ")");
            }

            try
            {
                // Case 4 passes the reject type with order 4.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_2_Standard(
                    GetCoefficients_2_Standard__test4_filterType, GetCoefficients_2_Standard__test4_order,
                    GetCoefficients_2_Standard__test4_countOfPasses, GetCoefficients_2_Standard__test4_samplingRate,
                    GetCoefficients_2_Standard__test4_centerFrequency, GetCoefficients_2_Standard__test4_bandWidth);
                // As in the other order-4 reject comparisons, the 1.55e-15 denominator entry is
                // compared whenever the computed value also exceeds 1e-15.
                for (int i = 0; i < GetCoefficients_2_Standard__test4_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_2_Standard__test4_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_2_Standard__test4_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_2_Standard__test4_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_2_Standard__test4_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the final possible entry from this method.
                autoTestResult.Add("GetCoefficients_2_Standard(" +
                    "FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth" +
                    ") in test #4 " +
                    "(" + e.Message + ")");
            }

            // Only one overload is exercised, so this method returns 1.
            return 1;
        }

        /// <summary>
        /// Checks GetCoefficients_3_Reject_Standard, the reject design that also takes a gain at
        /// the centre frequency. With gain 0 the expected coefficients are the same as the plain
        /// reject cases for centre 2500 and width 3000.
        /// </summary>
        public static int testGetCoefficients_3_Reject_Standard__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // The two header lines are written first, before either case runs.
            autoTestResult.Add("GetCoefficients_3_Reject_Standard__ButterworthIIRF_Designing test called");
            // One overload is counted, and the method returns 1.
            autoTestResult.Add("GetCoefficients_3_Reject_Standard__ButterworthIIRF_Designing 1 overloads");
            // Both cases are judged against the same percentage tolerance and the 1e-15 guard.
            double accuracy = 0.00001;


            // 1.
            int GetCoefficients_3_Reject_Standard__test1_order = 2,
                GetCoefficients_3_Reject_Standard__test1_countOfPasses = 1;
            // Both cases pass 0 for centerFrequencyGain, so only that value is exercised. They
            // keep centre 2500, width 3000 and sampling rate 10000.
            double GetCoefficients_3_Reject_Standard__test1_samplingRate = 10000,
                GetCoefficients_3_Reject_Standard__test1_centerFrequency = 2500,
                GetCoefficients_3_Reject_Standard__test1_centerFrequencyGain = 0,
                GetCoefficients_3_Reject_Standard__test1_bandWidth = 3000;
            // Copies of the order-2 reject references used in the other tests. Keep them in step
            // if the reject design changes.
            double[][] GetCoefficients_3_Reject_Standard__test1_res = new double[][] {
                    new double[] { 0.4208077798377319, -8.767503074033517e-17, 0.4208077798377319 },
                    new double[] { 1, -8.767503074033517e-17, -0.15838444032453622 }
                };

            // 2.
            int GetCoefficients_3_Reject_Standard__test2_order = 4,
                GetCoefficients_3_Reject_Standard__test2_countOfPasses = 1;
            // Case 2 keeps every input of case 1 except the order, which rises to 4.
            double GetCoefficients_3_Reject_Standard__test2_samplingRate = 10000,
                GetCoefficients_3_Reject_Standard__test2_centerFrequency = 2500,
                GetCoefficients_3_Reject_Standard__test2_centerFrequencyGain = 0,
                GetCoefficients_3_Reject_Standard__test2_bandWidth = 3000;
            // Copies of the order-4 reject references. The e-15 to e-17 entries are rounding
            // residue and are skipped by the guard.
            double[][] GetCoefficients_3_Reject_Standard__test2_res = new double[][] {
                    new double[] { 0.206572083826148, -8.607832206208974e-17, 0.413144167652296, -8.607832206208974e-17, 0.206572083826148 },
                    new double[] { 1, 1.5543122344752192e-15, -0.36952737735124097, -1.6653345369377348e-16, 0.19581571265583322 }
                };

            // Each case again has its own try block, so case 2 runs even when case 1 throws.
            try
            {
                // This overload takes no filter type argument, and the order comes first. The
                // argument order differs from the GetCoefficients_1 and GetCoefficients_2 calls.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_3_Reject_Standard(
                    GetCoefficients_3_Reject_Standard__test1_order,
                    GetCoefficients_3_Reject_Standard__test1_countOfPasses, GetCoefficients_3_Reject_Standard__test1_samplingRate,
                    GetCoefficients_3_Reject_Standard__test1_centerFrequency, GetCoefficients_3_Reject_Standard__test1_centerFrequencyGain,
                    GetCoefficients_3_Reject_Standard__test1_bandWidth);
                // This uses the same zero-guarded relative check as the other reject cases. Only
                // entries above 1e-15 in both reference and computed magnitude are compared.
                for (int i = 0; i < GetCoefficients_3_Reject_Standard__test1_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_3_Reject_Standard__test1_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_3_Reject_Standard__test1_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_3_Reject_Standard__test1_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_3_Reject_Standard__test1_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The label spells out the six parameters in the call order, with the gain between
                // centre frequency and bandwidth.
                autoTestResult.Add("GetCoefficients_3_Reject_Standard(" +
                    "int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth" +
                    ") in test #1 " +
                    "(" + e.Message + ")");
            }

            // Case 2 is the order-4 reject design with gain 0.
            try
            {
                // The arguments follow the same order as in case 1: order, countOfPasses,
                // samplingRate, centerFrequency, centerFrequencyGain, bandWidth.
                double[][] architecture_Standard_value = ButterworthIIRF_Designing.GetCoefficients_3_Reject_Standard(
                    GetCoefficients_3_Reject_Standard__test2_order,
                    GetCoefficients_3_Reject_Standard__test2_countOfPasses, GetCoefficients_3_Reject_Standard__test2_samplingRate,
                    GetCoefficients_3_Reject_Standard__test2_centerFrequency, GetCoefficients_3_Reject_Standard__test2_centerFrequencyGain,
                    GetCoefficients_3_Reject_Standard__test2_bandWidth);
                // The same guarded loop is used. The three numerator entries and the denominator
                // entries 1, -0.36952737735124097 and 0.19581571265583322 are always compared, and
                // the 1.55e-15 entry is compared whenever the computed value also exceeds 1e-15.
                for (int i = 0; i < GetCoefficients_3_Reject_Standard__test2_res.Length; i++)
                    for (int j = 0; j < GetCoefficients_3_Reject_Standard__test2_res[i].Length; j++)
                        if ((Math.Abs(GetCoefficients_3_Reject_Standard__test2_res[i][j]) > 1e-15)
                            &&
                            (Math.Abs(architecture_Standard_value[i][j]) > 1e-15))
                            if ((Math.Abs((GetCoefficients_3_Reject_Standard__test2_res[i][j] - architecture_Standard_value[i][j]) / GetCoefficients_3_Reject_Standard__test2_res[i][j])) * 100 > accuracy)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // This is the last entry this method can add. It is labelled test #2 and keeps the
                // call-order parameter text.
                autoTestResult.Add("GetCoefficients_3_Reject_Standard(" +
                    "int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth" +
                    ") in test #2 " +
                    "(" + e.Message + ")");
            }

            // Only one overload is exercised, so this method returns 1.
            return 1;
        }

    }
}

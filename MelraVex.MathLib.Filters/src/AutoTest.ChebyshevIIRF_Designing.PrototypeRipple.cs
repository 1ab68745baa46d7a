/*
 * Self-checks for the Chebyshev prototype helpers in ChebyshevIIRF_Designing. Each public method
 * drives one helper, or all of its overloads, through fixed inputs and compares the results with
 * stored expected values. The caller passes one shared string list. Each method appends a "test
 * called" line and an overload-count line, then one line for each failing case naming the
 * signature, case number and exception message, and finally returns the overload count it
 * announced. Cases are independent: each sits in its own try/catch, so a mismatch or thrown
 * exception is logged and the next case still runs. The epsilon-to-ripple and ripple-to-epsilon
 * methods reuse the same number pairs, so together they check both directions.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Checks the one-argument squared-response conversion from epsilon to ripple swing at two
        /// points. The expected values agree with 1 − 1/(1 + ε²): for ε = 0.12512616, ε² ≈
        /// 0.0156565 and 1/1.0156565 ≈ 0.984585, leaving ≈ 0.015415.
        /// </summary>
        public static int testPrototype_SqrAFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // These two header lines are written whether or not any case fails, so the log shows
            // that the test ran even when every case passes.
            autoTestResult.Add("Prototype_SqrAFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_SqrAFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing 1 overloads");
            // The tolerance is in percent. A relative error above 0.00001 %, that is 1e-7, fails,
            // so for the expected 0.0154152 the result may stray by only about 1.5e-9.
            double e = 0.000010;
            double epsilon, result;
            double rippleSwing;
            //Test. #1. double
            epsilon = 0.12512616000;
            rippleSwing = 0.015415206868053755000;
            try
            {
                // The call sits inside the try, so an exception thrown by the helper itself is
                // caught and logged exactly like a numeric mismatch.
                result = ChebyshevIIRF_Designing.Prototype_SqrAFC_EpsilonToRippleSwing(epsilon);
                // The expected value is the divisor of the relative error, so this form only works
                // for nonzero expectations, which holds for every ripple swing in this file.
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // The logged text is either the mismatch message thrown just above or the message
                // of whatever the helper threw.
                autoTestResult.Add("Prototype_SqrAFC_EpsilonToRippleSwing(double epsilon) in test #1 (" + ex.Message + ")");
            }
            //Test. #2. double
            epsilon = 0.82512616000;
            // At ε = 0.82512616, ε² ≈ 0.680833 and 1/1.680833 ≈ 0.594943, so the expected swing is
            // ≈ 0.405057.
            rippleSwing = 0.40505696106631495000;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_SqrAFC_EpsilonToRippleSwing(epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_SqrAFC_EpsilonToRippleSwing(double epsilon) in test #2 (" + ex.Message + ")");
            }
            // Returns 1, the overload count written in the header.
            return 1;
        }

        /// <summary>
        /// Checks both overloads of the amplitude-response conversion at ε = 0.12512616 and
        /// 0.82512616: (kind, epsilon) in four cases and (kind, countOfPasses, epsilon) in eight.
        /// Kinds 1 and 2 give different swings for a single pass, and the pass count compounds
        /// them.
        /// </summary>
        public static int testPrototype_AFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing 2 overloads");
            double e = 0.000010;
            // countOfPasses is used only by the three-argument overload cases.
            int kind, countOfPasses; 
            double epsilon, result;
            double rippleSwing;
            //Test#1. int, double
            kind = 1;
            epsilon = 0.12512616;
            // For kind 1 the expected swing agrees with 1 − 1/√(1 + ε²): √1.0156565 ≈ 1.007798,
            // giving ≈ 0.0077375. That is about half the squared-response value 0.0154152.
            rippleSwing = 0.0077375381825904865;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #1 (" + ex.Message + ")");
            }
            //Test#2. int, double
            kind = 1;
            epsilon = 0.82512616;
            // The same relation at ε = 0.82512616: √1.680833 ≈ 1.296469 and 1 − 1/1.296469 ≈
            // 0.228675.
            rippleSwing = 0.22867449223192093;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #2 (" + ex.Message + ")");
            }
            //Test#3. int, double
            kind = 2;
            epsilon = 0.12512616;
            // For kind 2 the expected swing agrees with ε/√(1 + ε²): 0.12512616/1.007798 ≈
            // 0.124158.
            rippleSwing = 0.12415799155935857;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #3 (" + ex.Message + ")");
            }
            //Test#4. int, double
            kind = 2;
            epsilon = 0.82512616;
            // 0.82512616/1.296469 ≈ 0.636441, again matching ε/√(1 + ε²).
            rippleSwing = 0.6364408543347252;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #4 (" + ex.Message + ")");
            }
            //Test#1. int, int, double
            kind = 1;
            countOfPasses = 2;
            epsilon = 0.12512616;
            // With two passes, kind 1 expects exactly the squared-response value checked in the
            // first test: 1 − 1/(1 + ε²) = 0.0154152.
            rippleSwing = 0.015415206868053755;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #1 (" + ex.Message + ")");
            }
            //Test#2. int, int, double
            kind = 1;
            countOfPasses = 2;
            epsilon = 0.82512616;
            rippleSwing = 0.40505696106631495;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #2 (" + ex.Message + ")");
            }
            //Test#3. int, int, double
            kind = 2;
            countOfPasses = 2;
            epsilon = 0.12512616;
            // With two passes, kind 2 expects the same number as kind 1, because (ε/√(1 + ε²))² =
            // ε²/(1 + ε²) = 1 − 1/(1 + ε²). Cases #3 and #4 therefore repeat #1 and #2 with only
            // the kind changed.
            rippleSwing = 0.015415206868053755;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #3 (" + ex.Message + ")");
            }
            //Test#4. int, int, double
            kind = 2;
            countOfPasses = 2;
            epsilon = 0.82512616;
            rippleSwing = 0.40505696106631495;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #4 (" + ex.Message + ")");
            }

            //Test#5. int, int, double
            kind = 1;
            countOfPasses = 5;
            epsilon = 0.12512616;
            // Kind 1 with five passes agrees with 1 − (1 + ε²)^(−5/2): (1.0156565)^(−2.5) ≈
            // 0.961907, leaving ≈ 0.038093.
            rippleSwing = 0.03809361047283222;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #5 (" + ex.Message + ")");
            }
            //Test#6. int, int, double
            kind = 1;
            countOfPasses = 5;
            epsilon = 0.82512616;
            // (1.680833)^(−2.5) ≈ 0.273016, so the expected swing is ≈ 0.726984. With more passes
            // the kind 1 swing grows, from 0.229 at one pass to 0.405 at two and 0.727 at five.
            rippleSwing = 0.7269837678826356;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #6 (" + ex.Message + ")");
            }
            //Test#7. int, int, double
            kind = 2;
            countOfPasses = 5;
            epsilon = 0.12512616;
            // Kind 2 with five passes gives 0.124158^5 ≈ 2.95e-5, the smallest expected value in
            // the file. Because the check is relative, the allowed absolute deviation shrinks with
            // it to about 3e-12.
            rippleSwing = 0.000029503490058828748;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #7 (" + ex.Message + ")");
            }
            //Test#8. int, int, double
            kind = 2;
            countOfPasses = 5;
            epsilon = 0.82512616;
            // 0.636441^5 ≈ 0.104422. With large epsilon the kind 2 swing falls as passes increase
            // (0.636, 0.405, 0.104) while the kind 1 swing rises.
            rippleSwing = 0.10442157760049034;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(kind, countOfPasses, epsilon);
                if (Math.Abs((rippleSwing - result) / rippleSwing) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon) in test #8 (" + ex.Message + ")");
            }
            // Returns 2, the overload count written in the header.
            return 2;
        }

        /// <summary>
        /// Inverse of the first test. It feeds each expected ripple swing back in and expects the
        /// epsilon it came from, using the same two pairs, so the two tests together check a round
        /// trip.
        /// </summary>
        public static int testPrototype_SqrAFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Prototype_SqrAFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_SqrAFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing 1 overloads");
            double e = 0.000010;
            double epsilon, result;
            double rippleSwing;
            //Test. #1. double
            epsilon = 0.12512616000;
            rippleSwing = 0.015415206868053755000;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_SqrAFC_RippleSwingToEpsilon(rippleSwing);
                // Here epsilon is the expected value and rippleSwing the input, so the relative
                // error divides by epsilon instead.
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_SqrAFC_RippleSwingToEpsilon(double rippleSwing) in test #1 (" + ex.Message + ")");
            }
            //Test. #2. double
            epsilon = 0.82512616000;
            rippleSwing = 0.40505696106631495000;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_SqrAFC_RippleSwingToEpsilon(rippleSwing);
                // For this pair, solving 1 − 1/(1 + ε²) = 0.405057 gives 1 + ε² = 1/0.594943 ≈
                // 1.680833, and so ε ≈ 0.825126.
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_SqrAFC_RippleSwingToEpsilon(double rippleSwing) in test #2 (" + ex.Message + ")");
            }
            // Returns 1, matching the header.
            return 1;
        }

        /// <summary>
        /// Round-trip counterpart of the amplitude-response test. It uses the same kind, pass count
        /// and number pairs, with ripple swing as input and epsilon as expected output.
        /// </summary>
        public static int testPrototype_AFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing 2 overloads");
            double e = 0.000010;
            int kind, countOfPasses;
            double epsilon, result;
            double rippleSwing;
            //Test#1. int, double
            kind = 1;
            epsilon = 0.12512616;
            rippleSwing = 0.0077375381825904865;
            try
            {
                // For kind 1 with one pass, ε = √(1/(1 − s)² − 1). Here 1 − 0.0077375 = 0.9922625,
                // its square is 0.984585, and 1/0.984585 − 1 ≈ 0.015656, whose root is ≈ 0.125126.
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, double rippleSwing) in test #1 (" + ex.Message + ")");
            }
            //Test#2. int, double
            kind = 1;
            epsilon = 0.82512616;
            rippleSwing = 0.22867449223192093;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, double rippleSwing) in test #2 (" + ex.Message + ")");
            }
            //Test#3. int, double
            kind = 2;
            epsilon = 0.12512616;
            rippleSwing = 0.12415799155935857;
            try
            {
                // For kind 2, inverting ε/√(1 + ε²) = s gives ε = s/√(1 − s²): 0.124158/√(1 −
                // 0.015415) ≈ 0.124158/0.992263 ≈ 0.125126.
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, double rippleSwing) in test #3 (" + ex.Message + ")");
            }
            //Test#4. int, double
            kind = 2;
            epsilon = 0.82512616;
            rippleSwing = 0.6364408543347252;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, double rippleSwing) in test #4 (" + ex.Message + ")");
            }
            //Test#1. int, int, double
            kind = 1;
            countOfPasses = 2;
            epsilon = 0.12512616;
            rippleSwing = 0.015415206868053755;
            try
            {
                // These are the three-argument inverse cases, each mirroring the forward case with
                // the same number.
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #1 (" + ex.Message + ")");
            }
            //Test#2. int, int, double
            kind = 1;
            countOfPasses = 2;
            epsilon = 0.82512616;
            rippleSwing = 0.40505696106631495;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #2 (" + ex.Message + ")");
            }
            //Test#3. int, int, double
            kind = 2;
            countOfPasses = 2;
            epsilon = 0.12512616;
            // The swing 0.0154152 with two passes must give the same ε for kind 2 as for kind 1,
            // since the forward values coincide.
            rippleSwing = 0.015415206868053755;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #3 (" + ex.Message + ")");
            }
            //Test#4. int, int, double
            kind = 2;
            countOfPasses = 2;
            epsilon = 0.82512616;
            rippleSwing = 0.40505696106631495;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #4 (" + ex.Message + ")");
            }

            //Test#5. int, int, double
            kind = 1;
            countOfPasses = 5;
            epsilon = 0.12512616;
            // For kind 1 with five passes, ε = √((1 − s)^(−2/5) − 1). Here 0.961906^(−0.4) ≈
            // 1.015656, giving ε ≈ 0.125126.
            rippleSwing = 0.03809361047283222;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #5 (" + ex.Message + ")");
            }
            //Test#6. int, int, double
            kind = 1;
            countOfPasses = 5;
            epsilon = 0.82512616;
            rippleSwing = 0.7269837678826356;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #6 (" + ex.Message + ")");
            }
            //Test#7. int, int, double
            kind = 2;
            countOfPasses = 5;
            epsilon = 0.12512616;
            // Recovering ε from a swing as small as 2.95e-5 over five passes starts from its fifth
            // root, ≈ 0.124158. The relative tolerance on ε stays at 1e-7.
            rippleSwing = 0.000029503490058828748;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #7 (" + ex.Message + ")");
            }
            //Test#8. int, int, double
            kind = 2;
            countOfPasses = 5;
            epsilon = 0.82512616;
            rippleSwing = 0.10442157760049034;
            try
            {
                result = ChebyshevIIRF_Designing.Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
                if (Math.Abs((epsilon - result) / epsilon) * 100.0 > e)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleSwingToEpsilon(int kind, int countOfPasses, double rippleSwing) in test #8 (" + ex.Message + ")");
            }
            // Returns 2, matching the two overloads named in the header.
            return 2;
        }

        /// <summary>
        /// Checks the routine that fills a caller-supplied array with ripple-maximum arguments and
        /// returns how many it wrote. Each case sizes the array to the expected count, compares the
        /// returned count with it, then compares every entry. For kind 1 the expected points are
        /// cos((2k + 1)π/(2n)) in ascending order. For kind 2 they are the reciprocals of the
        /// nonzero kind 1 ripple-minimum points.
        /// </summary>
        public static int testPrototype_AFC_RippleArgMax__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Prototype_AFC_RippleArgMax__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_AFC_RippleArgMax__ChebyshevIIRF_Designing 1 overloads");
            double e = 0.000010;
            // n is the order. size is both the count a case expects and the length of the array
            // handed to the method.
            int kind, n, size;
            int resultSize;
            double epsilon;
            double [] args;
            //Test. #1.  
            kind = 1;
            n = 1;
            // Every case uses ε = 0.152121255, and none of the expected values contains an epsilon
            // term, so only kind and n change the expectation.
            epsilon = 0.152121255;
            // For odd n, kind 1 expects (n + 1)/2 points: n = 1 gives 1 and n = 5 gives 3.
            size = (n + 1) / 2;
            // The array has exactly the expected length. A write past its end would throw
            // IndexOutOfRangeException inside the try and be logged for this case.
            args = new double[size];     
            // cos(π/2) = 0 is the single point for n = 1.
            double []args1 = {0};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                // The count is compared first. Once it equals size, the loop below cannot read
                // past either array, because both arrays have that length.
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                // Where the expected value is 0, the check uses the absolute value of the result,
                // because the relative form would divide by zero. A deviation up to 1e-7 is then
                // accepted.
                for (int i = 0; i < resultSize; i++)
                    if ((args1[i] == 0 ? Math.Abs(args[i]) : Math.Abs((args[i] - args1[i]) / args1[i])) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #1 (" + ex.Message + ")");
            }
            //Test. #2. 
            kind = 1;
            n = 5;
            epsilon = 0.152121255;
            size = (n + 1) / 2;
            args = new double[size];
            // For n = 5 the points are cos(5π/10) = 0, cos(3π/10) ≈ 0.587785 and cos(π/10) ≈
            // 0.951057, listed smallest first.
            double[] args2 = { 0, 0.5877852522924731, 0.9510565162951535};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if ((args2[i] == 0 ? Math.Abs(args[i]) : Math.Abs((args[i] - args2[i]) / args2[i])) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #2 (" + ex.Message + ")");
            }
            //Test. #3. 
            kind = 1;
            n = 6;
            epsilon = 0.152121255;
            // Even n gives n/2 points, so 3 for n = 6.
            size = n /2;
            args = new double[size];
            // The points are cos(5π/12), cos(3π/12) and cos(π/12). None is zero, so this loop uses
            // the plain relative check.
            double[] args3 = { 0.25881904510252074, 0.7071067811865476, 0.9659258262890683};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args3[i]) / args3[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #3 (" + ex.Message + ")");
            }
            //Test. #4. 
            kind = 2;
            n = 5;
            epsilon = 0.152121255;
            // For odd n with kind 2 the expected count is (n - 1) / 2. For n = 5 that gives 2, and
            // for n = 7 it gives 3.
            size = (n - 1) / 2;
            args = new double[size];
            // For kind 2 with n = 5: 1/cos(π/5) ≈ 1/0.809017 ≈ 1.236068 and 1/cos(2π/5) ≈
            // 1/0.309017 ≈ 3.236068, in ascending order.
            double[] args4 = { 1.2360679774997896, 3.2360679774997894 };
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args4[i]) / args4[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #4 (" + ex.Message + ")");
            }
            //Test. #5. 
            kind = 2;
            n = 7;
            epsilon = 0.152121255;
            size = (n - 1) / 2;
            args = new double[size];  
            // These are 1/cos(π/7), 1/cos(2π/7) and 1/cos(3π/7), ascending.
            double[] args5 = {1.1099162641747424, 1.6038754716096764, 4.4939592074349335};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args5[i]) / args5[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #5 (" + ex.Message + ")");
            }
            //Test. #6. 
            kind = 2;
            n = 6;
            epsilon = 0.152121255;
            // For even n, kind 2 expects (n − 2)/2 points. With n = 6 the candidate 1/cos(π/2) is
            // unbounded and drops out, leaving 1/cos(π/6) ≈ 1.154701 and 1/cos(π/3) = 2. The
            // stored 1.9999999999999996 is well inside tolerance.
            size = (n - 2) / 2;
            args = new double[size];
            double[] args6 = { 1.1547005383792515, 1.9999999999999996 };
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args6[i]) / args6[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args) in test #6 (" + ex.Message + ")");
            }
            // Returns 1, the overload count in the header.
            return 1;
        }

        /// <summary>
        /// Follows the same array-filling pattern for ripple-minimum arguments. Kind 1 expects
        /// cos(kπ/n) for k = 1 … ⌊n/2⌋, in ascending order. Kind 2 expects the reciprocals of the
        /// nonzero kind 1 ripple-maximum points, 1/cos((2k + 1)π/(2n)).
        /// </summary>
        public static int testPrototype_AFC_RippleArgMin__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Prototype_AFC_RippleArgMin__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_AFC_RippleArgMin__ChebyshevIIRF_Designing 1 overloads");
            double e = 0.000010;
            int kind, n, size;
            int resultSize;
            double epsilon;
            double[] args;
            //Test. #1.  
            kind = 1;
            n = 3;
            epsilon = 0.152121255;
            // For odd n there are (n − 1)/2 points, so n = 3 expects one point, cos(π/3) = 0.5.
            size = (n - 1) / 2;
            args = new double[size];
            double[] args1 = { 0.5000000000000001};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args1[i]) / args1[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #1 (" + ex.Message + ")");
            }
            //Test. #2. 
            kind = 1;
            n = 5;
            epsilon = 0.152121255;
            size = (n - 1) / 2;
            args = new double[size];
            // The points are cos(2π/5) ≈ 0.309017 and cos(π/5) ≈ 0.809017.
            double[] args2 = { 0.30901699437494745, 0.8090169943749475 };
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args2[i]) / args2[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #2 (" + ex.Message + ")");
            }
            //Test. #3. 
            kind = 1;
            n = 6;
            epsilon = 0.152121255;
            // For even n, kind 1 expects n/2 points including cos(π/2) = 0. That is why this case
            // alone in the method uses the zero-aware check.
            size = n / 2;
            args = new double[size];
            double[] args3 = { 0, 0.5000000000000001, 0.8660254037844387 };
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if ((args3[i] == 0 ? Math.Abs(args[i]) : Math.Abs((args[i] - args3[i]) / args3[i])) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #3 (" + ex.Message + ")");
            }
            //Test. #4. 
            kind = 2;
            n = 5;
            epsilon = 0.152121255;
            size = (n - 1) / 2;
            args = new double[size];
            // The points are 1/cos(π/10) ≈ 1.051462 and 1/cos(3π/10) ≈ 1.701302. The next
            // candidate, 1/cos(π/2), is unbounded, so odd n keeps (n − 1)/2 points.
            double[] args4 = { 1.0514622242382672, 1.7013016167040798};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args4[i]) / args4[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #4 (" + ex.Message + ")");
            }
            //Test. #5. 
            kind = 2;
            n = 7;
            epsilon = 0.152121255;
            size = (n - 1) / 2;
            args = new double[size];
            // The points are 1/cos(π/14), 1/cos(3π/14) and 1/cos(5π/14), which are ≈ 1.025717,
            // 1.279048 and 2.304765.
            double[] args5 = { 1.025716863272554, 1.2790480076899327 , 2.304764870962486};
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args5[i]) / args5[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #5 (" + ex.Message + ")");
            }
            //Test. #6. 
            kind = 2;
            n = 6;
            epsilon = 0.152121255;
            // For even n with kind 2 the expected count is n / 2. The values are 1 /
            // cos(π/12), 1 / cos(π/4) = √2 and 1 / cos(5π/12).
            size = n / 2;
            args = new double[size];
            double[] args6 = { 1.035276180410083, 1.414213562373095, 3.8637033051562737 };
            try
            {
                resultSize = ChebyshevIIRF_Designing.Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                if (resultSize != size)
                    throw new Exception("Error in calculations!");
                for (int i = 0; i < resultSize; i++)
                    if (Math.Abs((args[i] - args6[i]) / args6[i]) * 100.0 > e)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args) in test #6 (" + ex.Message + ")");
            }
            // Returns 1, the announced overload count.
            return 1;
        }
    }
}

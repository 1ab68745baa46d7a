/*
 * Runs fixed input cases through four static methods of ChebyshevIIRF_Designing and compares what
 * they return, or write into caller-supplied arrays, against stored expected values. Each test
 * method first appends two header lines to the caller's list. It then runs its numbered cases in
 * separate blocks, so the same local names are reused without clashing. A mismatch or any
 * exception from the called method is caught per case, so later cases still run, and it is logged
 * as one line naming the case number and the exception message. Every method returns 1 regardless
 * of the outcome, so failures are visible only as extra list entries beyond the headers.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Предоставляет набор методов для самотестирования.
    /// </summary>
    public static partial class AutoTest
    {
        #region [Public] Methods

        #region ChebyshevIIRF_Designing

        /// <summary>
        /// Компонент самотестирования. Тестирует метод Prototype_SqrAFC_Args() класса ChebyshevIIRF_Designing.
        /// </summary>
        /// <param name="autoTestResult">Ссылка на список, в который будет записан результат самотестирования.</param>
        /// <returns>Результат выполнения: 1 - метод выполнен успешно.</returns>
        public static int testPrototype_SqrAFC_Args__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // These Add calls sit outside every try block, so a null list throws at this point and
            // no case runs.
            autoTestResult.Add("Prototype_SqrAFC_Args__ChebyshevIIRF_Designing test called");
            // The string concatenation turns the integer into text, giving a header that ends with
            // "1 overloads".
            autoTestResult.Add("Prototype_SqrAFC_Args__ChebyshevIIRF_Designing " + 1 + " overloads");
            // The tolerance is a percentage, so a value fails once its relative deviation exceeds
            // 1e-7. For the expected 12.431418959356115 of case 1, that allows an absolute
            // deviation of about 1.24e-6.
            double percentError = 1e-05;

            {//1
                // Case 1 uses order 1 with the first kind. The same epsilon is used in every case
                // of this method and the next.
                int kind = 1, n = 1;
                double epsilon = 0.152121255, levelSqr = 0.218522151;
                // The output buffer has n slots. n is also the largest count any case expects:
                // case 7 returns 5 arguments for n = 5.
                double[] args = new double[n];

                // These are reference values stored to full double precision. The comparison below
                // is relative, so each value must be non-zero to be usable.
                double[] rightArguments = new double[] { 12.431418959356115 };
                // The returned count is checked first. A wrong count throws before any argument is
                // compared.
                int rightR1 = 1;

                // The try block covers both the call and the checks. An exception thrown inside
                // the method under test is therefore reported the same way as a numeric mismatch.
                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    // Only the first R1 slots are compared, where R1 is the count the method
                    // returned. Slots past it may hold anything. Example: a result of 12.4314202
                    // differs from 12.431418959356115 by about 1.0e-7 relative, which is 1.0e-5
                    // percent, and is right at the limit.
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    // The case is logged as failed with its number and the exception text. This
                    // line is the only trace a failure leaves, since the method still returns 1.
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 1, ex.Message));
                }
            }
            {//2
                // Case 2 uses the same level as case 1 but order 5, and expects a single argument
                // rather than five.
                int kind = 1, n = 5;
                double epsilon = 0.152121255, levelSqr = 0.218522151;
                double[] args = new double[n];

                // The trailing zeros only pad the array to length n. Because R1 is 1, the loop
                // never reaches them, so they are never divided by.
                double[] rightArguments = new double[] { 1.213499152515227, 0, 0, 0, 0 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 2, ex.Message));
                }
            }
            {//3
                int kind = 1, n = 5;
                // A zero level with the first kind is expected to yield no arguments at all.
                double epsilon = 0.152121255, levelSqr = 0;
                double[] args = new double[n];

                double[] rightArguments = new double[5];
                // Because the expected count is 0, the loop below never runs and the test checks
                // only the returned count.
                int rightR1 = 0;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    // With R1 = 0 this loop has no iterations. Any values the method writes into
                    // args go unchecked here.
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 3, ex.Message));
                }
            }
            {//4
                // Cases 4 to 7 switch to the second kind. They use a larger level than cases 1 and
                // 2.
                int kind = 2, n = 1;
                double epsilon = 0.152121255, levelSqr = 0.67832585671;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 0.10475597182472104 }; 
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 4, ex.Message));
                }
            }
            {//5
                // Case 5 uses order 5 with the same level as case 4 and again expects exactly one
                // argument.
                int kind = 2, n = 5;
                double epsilon = 0.152121255, levelSqr = 0.67832585671;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 0.8483760915295492, 0, 0, 0, 0 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 5, ex.Message));
                }
            }
            {//6
                // With a zero level, kind 2 is expected to return three arguments for n = 6, whereas
                // kind 1 returned none in case 3.
                int kind = 2, n = 6;
                double epsilon = 0.152121255, levelSqr = 0;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 1.035276180410083, 1.414213562373095, 3.8637033051562737, 0, 0, 0};
                // Only the first three of the six slots are compared. The three trailing zeros are
                // never used as divisors.
                int rightR1 = 3;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 6, ex.Message));
                }
            }
            {//7
                int kind = 2, n = 5;
                // The level is computed from epsilon rather than written as a constant. With
                // epsilon² ≈ 0.0231409, 1 − 1/(1 + epsilon²) equals epsilon²/(1 + epsilon²) ≈
                // 0.02262.
                double epsilon = 0.152121255, levelSqr = 1 - 1.0/(1 + epsilon * epsilon);
                double[] args = new double[n];

                // All five slots are expected to be filled. The list contains two near-equal pairs
                // that differ by about 2e-8. Each entry is still matched to its own reference
                // value in order, so a method that returns them in a different order fails.
                double[] rightArguments = new double[] { 1.0000000000000002, 1.236067967134078, 1.2360679878655016, 3.236067862542288, 3.2360680924572987 };
                // The expected count equals n here, unlike the earlier second-kind cases with n =
                // 5, which return one argument.
                int rightR1 = 5;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_SqrAFC_Args(kind, n, epsilon, levelSqr, args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 7, ex.Message));
                }
            }
            // The method returns 1 whether or not any case failed. Callers must inspect the list
            // to learn the outcome.
            return 1;
        }
        /// <summary>
        /// Компонент самотестирования. Тестирует метод Prototype_AFC_Args() класса ChebyshevIIRF_Designing.
        /// </summary>
        /// <param name="autoTestResult">Ссылка на список, в который будет записан результат самотестирования.</param>
        /// <returns>Результат выполнения: 1 - метод выполнен успешно.</returns>
        public static int testPrototype_AFC_Args__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // This method repeats the seven cases of the previous one with identical expected
            // values. The difference is that each call passes the square root of the level. The
            // two methods are therefore required to agree when given a level and its root
            // respectively.
            autoTestResult.Add("Prototype_AFC_Args__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_AFC_Args__ChebyshevIIRF_Designing " + 1 + " overloads");
            // The tolerance is the same 1e-5 percent as above, a relative limit of 1e-7.
            double percentError = 1e-05;

            {//1
                int kind = 1, n = 1;
                // The local variable stores the squared level. The call below passes
                // Math.Sqrt(level) ≈ 0.46746, and the result must match case 1 of the previous
                // method.
                double epsilon = 0.152121255, level = 0.218522151;
                double[] args = new double[n];

                // This is the same reference value as case 1 of the previous method. Changing one
                // without the other breaks the correspondence between the two methods.
                double[] rightArguments = new double[] { 12.431418959356115 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 1, ex.Message));
                }
            }
            {//2
                int kind = 1, n = 5;
                double epsilon = 0.152121255, level = 0.218522151;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 1.213499152515227, 0, 0, 0, 0 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 2, ex.Message));
                }
            }
            {//3
                int kind = 1, n = 5;
                // Math.Sqrt(0) is 0, so this case and the previous method's case 3 both run with a
                // zero level and expect zero arguments.
                double epsilon = 0.152121255, level = 0;
                double[] args = new double[n];

                double[] rightArguments = new double[5];
                int rightR1 = 0;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 3, ex.Message));
                }
            }
            {//4
                int kind = 2, n = 1;
                // Here the call receives Math.Sqrt(0.67832585671) ≈ 0.82361 while the previous
                // method received the squared value. Both must produce 0.10475597182472104.
                double epsilon = 0.152121255, level = 0.67832585671;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 0.10475597182472104 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 4, ex.Message));
                }
            }
            {//5
                int kind = 2, n = 5;
                double epsilon = 0.152121255, level = 0.67832585671;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 0.8483760915295492, 0, 0, 0, 0 };
                int rightR1 = 1;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 5, ex.Message));
                }
            }
            {//6
                int kind = 2, n = 6;
                // A zero level with the second kind and n = 6 must again yield three arguments.
                // This matches the previous method's case 6.
                double epsilon = 0.152121255, level = 0;
                double[] args = new double[n];

                double[] rightArguments = new double[] { 1.035276180410083, 1.414213562373095, 3.8637033051562737, 0, 0, 0 };
                int rightR1 = 3;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 6, ex.Message));
                }
            }
            {//7
                int kind = 2, n = 5;
                // The call receives the square root of epsilon²/(1 + epsilon²), which is
                // epsilon/√(1 + epsilon²) ≈ 0.15039.
                double epsilon = 0.152121255, level = 1 - 1.0 / (1 + epsilon * epsilon);
                double[] args = new double[n];

                double[] rightArguments = new double[] { 1.0000000000000002, 1.236067967134078, 1.2360679878655016, 3.236067862542288, 3.2360680924572987 };
                int rightR1 = 5;

                try
                {
                    //////////////////////////////////
                    int R1 = ChebyshevIIRF_Designing.Prototype_AFC_Args(kind, n, epsilon, Math.Sqrt(level), args);
                    //////////////////////////////////
                    if (R1 != rightR1) throw new Exception("Error in calculations!");
                    for (int i = 0; i < R1; i++)
                        if (Math.Abs((args[i] - rightArguments[i]) / rightArguments[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args) in test #{0} ({1})", 7, ex.Message));
                }
            }
            // The method returns 1 even when cases failed, as in the previous method.
            return 1;
        }

        /// <summary>
        /// Компонент самотестирования. Тестирует метод Prototype_FirstKind_Poles() класса ChebyshevIIRF_Designing.
        /// </summary>
        /// <param name="autoTestResult">Ссылка на список, в который будет записан результат самотестирования.</param>
        /// <returns>Результат выполнения: 1 - метод выполнен успешно.</returns>
        public static int testPrototype_FirstKind_Poles__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // This method tests the method that fills the real parts x and imaginary parts y of n
            // values for a given epsilon, through caller-supplied arrays. It returns no count, so
            // every slot up to n is compared.
            autoTestResult.Add("Prototype_FirstKind_Poles__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_FirstKind_Poles__ChebyshevIIRF_Designing " + 1 + " overloads");
            // The tolerance is again 1e-5 percent, a relative limit of 1e-7 on each part.
            double percentError = 1e-05;

            {//1
                int n = 1;
                double epsilon = 0.2516677613;
                // Both output buffers have exactly n slots. The method under test is expected to
                // fill all of them.
                double[] x = new double[n], y = new double[n];

                double[] rightX = new double[] { -3.9734926509238195 };
                // The expected imaginary part is a tiny non-zero value rather than 0. In this case
                // and case 2, y is compared relatively with no guard, so a computed exact 0 would
                // differ by 100 percent and fail.
                double[] rightY = new double[] { 2.508847830674732e-16 };

                // In cases 1 and 2 a single condition covers both parts. A zero reference value in
                // this comparison would make the division produce infinity or NaN.
                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_FirstKind_Poles(n, epsilon, x, y);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError ||
                            Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_FirstKind_Poles(int n, double epsilon, double[] polesRe, double[] polesIm) in test #{0} ({1})", 1, ex.Message));
                }
            }
            {//2
                int n = 3;
                double epsilon = 0.62516677613;
                double[] x = new double[n], y = new double[n];

                // The three expected values form a mirrored set. The first and last share a real
                // part of −0.21419 and have opposite imaginary parts of ±0.94214. The middle value
                // has twice that real part and a near-zero imaginary part.
                double[] rightX = new double[] { -0.2141886638188882, -0.4283773276377765, -0.2141886638188882 };
                double[] rightY = new double[] { 0.9421413647248285, 6.6611920181506E-17, -0.9421413647248285 };

                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_FirstKind_Poles(n, epsilon, x, y);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError ||
                            Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_FirstKind_Poles(int n, double epsilon, double[] polesRe, double[] polesIm) in test #{0} ({1})", 2, ex.Message));
                }
            }
            {//3
                // Case 3 uses order 8. The expected real parts are symmetric about the middle,
                // pairing slot i with slot 7 − i.
                int n = 8;
                double epsilon = 0.86516677613;
                double[] x = new double[n], y = new double[n];

                double[] rightX = new double[] { -0.024140130530749367, -0.0687452755497697, -0.10288457554381228, 
                    -0.12136063156230921, -0.12136063156230921, -0.1028845755438123, -0.0687452755497697, -0.02414013053074941 };
                // Every expected imaginary part is left at 0. The guard below therefore skips
                // every y check, and only the real parts are tested in this case.
                double[] rightY = new double[8];

                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_FirstKind_Poles(n, epsilon, x, y);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                    {
                        // Real parts are always compared relatively. All eight reference values
                        // are non-zero, so the division is defined.
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        // The relative check on y runs only when both the computed and expected
                        // magnitudes exceed 1e-15. This avoids dividing by a zero or tiny
                        // reference value.
                        if (Math.Abs(y[i]) > 1e-15 && Math.Abs(rightY[i]) > 1e-15)
                            if (Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_FirstKind_Poles(int n, double epsilon, double[] polesRe, double[] polesIm) in test #{0} ({1})", 3, ex.Message));
                }
            }
            // The method returns 1 regardless of the results logged above.
            return 1;
        }
        /// <summary>
        /// Компонент самотестирования. Тестирует метод Prototype_SecondKind_PolesAndZeroes() класса ChebyshevIIRF_Designing.
        /// </summary>
        /// <param name="autoTestResult">Ссылка на список, в который будет записан результат самотестирования.</param>
        /// <returns>Результат выполнения: 1 - метод выполнен успешно.</returns>
        public static int testPrototype_SecondKind_PolesAndZeroes__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // This method tests the method that fills three arrays of n entries each: real and
            // imaginary parts into x and y, and values into z. It applies the 1e-15 guard to y and
            // z in all three cases.
            autoTestResult.Add("Prototype_SecondKind_PolesAndZeroes__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("Prototype_SecondKind_PolesAndZeroes__ChebyshevIIRF_Designing " + 1 + " overloads");
            double percentError = 1e-05;

            {//1
                int n = 1;
                double epsilon = 0.2516677613;
                // There are three output buffers, each with n slots, written by the method under
                // test.
                double[] x = new double[n], y = new double[n], z = new double[n];

                // The single expected real part equals −epsilon exactly, −0.2516677613 for epsilon
                // = 0.2516677613.
                double[] rightX = new double[] { -0.2516677613 };
                double[] rightY = new double[] { -1.589020472559511E-17 };
                // The expected z is 0, and the expected y of about −1.6e-17 is below 1e-15. The
                // guards below therefore skip both, and only x is actually checked in this case.
                double[] rightZ = new double[] { 0 };

                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_SecondKind_PolesAndZeroes(n, epsilon, x, y, z);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                    {
                        // x is compared with no guard, so every expected x value must be non-zero.
                        // This holds for all three cases.
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        // The y check is skipped if either the computed or the expected value has
                        // a magnitude of at most 1e-15. In case 2, the middle reference of
                        // −3.6e-16 is skipped this way.
                        if (Math.Abs(y[i]) > 1e-15 && Math.Abs(rightY[i]) > 1e-15)
                            if (Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        // The same guard applies to z. Slots expected to be 0 are never compared,
                        // even if the method writes something non-zero there.
                        if (Math.Abs(z[i]) > 1e-15 && Math.Abs(rightZ[i]) > 1e-15)
                            if (Math.Abs((z[i] - rightZ[i]) / rightZ[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SecondKind_PolesAndZeroes(int n, double epsilon, double[] polesRe, double[] polesIm, double[] zeroesIm) in test #{0} ({1})", 1, ex.Message));
                }
            }
            {//2
                int n = 3;
                double epsilon = 0.62516677613;
                double[] x = new double[n], y = new double[n], z = new double[n];

                // The expected values mirror each other: the outer two share a real part of
                // −0.22945 with imaginary parts of ∓1.00925, and the middle one is real at about
                // −2.33439.
                double[] rightX = new double[] { -0.22944512776215373, -2.334390583914308, -0.22944512776215373 };
                double[] rightY = new double[] { -1.0092492382420626, -3.6299362551615686E-16, 1.0092492382420626 };
                // For n = 3 the first two entries hold the zeros. The last slot stays 0 and is
                // skipped by the guard.
                double[] rightZ = new double[] { 1.1547005383792515, -1.1547005383792515, 0 };

                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_SecondKind_PolesAndZeroes(n, epsilon, x, y, z);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                    {
                        // With n = 3 all three real parts are non-zero, so each one is compared.
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        if (Math.Abs(y[i]) > 1e-15 && Math.Abs(rightY[i]) > 1e-15)
                            if (Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        if (Math.Abs(z[i]) > 1e-15 && Math.Abs(rightZ[i]) > 1e-15)
                            if (Math.Abs((z[i] - rightZ[i]) / rightZ[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SecondKind_PolesAndZeroes(int n, double epsilon, double[] polesRe, double[] polesIm, double[] zeroesIm) in test #{0} ({1})", 2, ex.Message));
                }
            }
            {//3
                int n = 8;
                double epsilon = 0.86516677613;
                double[] x = new double[n], y = new double[n], z = new double[n];

                // The expected real parts are symmetric, pairing slot i with slot 7 − i, with the
                // largest magnitudes of about −2.2739 in the middle two slots.
                double[] rightX = new double[] { -0.024702080252841044, -0.09728295030959853, -0.3175749474698413, -2.2738895975246907,
                    -2.2738895975246924, -0.3175749474698418, -0.0972829503095985, -0.024702080252841086 };
                // The imaginary parts run from −1.01127 to −3.68321 in the first half and then
                // mirror with positive signs. This makes every reference magnitude large enough
                // for the guard to let it through.
                double[] rightY = new double[] { -1.0112707156023946, -1.1856044894959377, -1.7279632860193377, -3.6832131299463144,
                    3.6832131299463153, 1.7279632860193388, 1.1856044894959377, 1.0112707156023946 };
                // All eight z slots are filled as ± pairs. The positive values come first,
                // opposite in sign to the matching y entries, so every z value is compared.
                double[] rightZ = new double[] { 1.0195911582083184, 1.2026897738700906, 1.7999524462728311, 5.125830895483011,
                    -5.1258308954830145, -1.7999524462728322, -1.2026897738700904, -1.0195911582083184 };

                try
                {
                    //////////////////////////////////
                    ChebyshevIIRF_Designing.Prototype_SecondKind_PolesAndZeroes(n, epsilon, x, y, z);
                    //////////////////////////////////
                    for (int i = 0; i < n; i++)
                    {
                        if (Math.Abs((x[i] - rightX[i]) / rightX[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        if (Math.Abs(y[i]) > 1e-15 && Math.Abs(rightY[i]) > 1e-15)
                            if (Math.Abs((y[i] - rightY[i]) / rightY[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                        // Here neither the computed nor the expected z is below 1e-15 in any slot,
                        // so the relative check runs for all eight entries.
                        if (Math.Abs(z[i]) > 1e-15 && Math.Abs(rightZ[i]) > 1e-15)
                            if (Math.Abs((z[i] - rightZ[i]) / rightZ[i]) * 100 > percentError) throw new Exception("Error in calculations!");
                    }
                }
                catch (Exception ex)
                {
                    autoTestResult.Add(String.Format("Prototype_SecondKind_PolesAndZeroes(int n, double epsilon, double[] polesRe, double[] polesIm, double[] zeroesIm) in test #{0} ({1})", 3, ex.Message));
                }
            }
            // The method returns 1 whether or not any case added a failure line.
            return 1;
        }
        #endregion

        #endregion
    }
}

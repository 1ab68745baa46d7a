/*
 * Runs self-checks of the Basic statistics routines on small arrays: masked standard deviation,
 * variance with and without the mean, running variance, masked variance and normalized
 * correlation. The correlation checks use random data; the others use fixed arrays. Each method
 * takes the shared result list by ref and first appends a "test called" line and an overload-count
 * line. It then runs each case in its own try block, so an exception only marks that case as
 * failed. A failed case appends its signature and case number, a passing case appends nothing, and
 * the int returned is the overload count, not a failure count, so callers must read the list to
 * learn the outcome.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Absolute tolerance used by most comparisons; it does not scale with the value. Near 99.7
        /// adjacent float values are 2^-17 (about 7.6e-6) apart, so the float variance checks
        /// against d1 leave little more than one rounding step of slack. Most correlation checks
        /// use a separate literal 1e-06 instead.
        /// </summary>
        private const double ACCURACY = 1e-5;

        /// <summary>
        /// Checks both StdDevWithMask overloads against fixed data. Each failed case adds its own
        /// message to autoTestResult. The return value matches the overload count in the "2
        /// overloads" line.
        /// </summary>
        public static int testStdDevWithMask(ref List<string> autoTestResult)
        {
            // Shared by every case in this method. Each case resets it to true. A false return
            // from the routine, a comparison outside tolerance or any exception sets it to false.
            bool isSuccess = true;

            // Under the mask below, mas1 group 0 is -0.3, 1.5, 6.1, 10.36 (sum 17.66, mean 4.415),
            // group 1 is -4.2, 8.49, 6.45 (sum 10.74, mean 3.58) and group 2 is 1.19, 10.1, -23.3.
            float[] mas1 = { -0.3f, 1.5f, 6.1f, 10.36f, -4.2f, 8.49f, 6.45f, 1.19f, 10.1f, -23.3f};
            // mas3 holds small values of both signs. Its whole sum is 0.2707, which gives the mean
            // 0.02707 used as m2 in testDispersion_IPP.
            float[] mas3 = { 0.0000f, 0.3164f, -0.3460f, 0.6460f, -0.1661f, 0.4640f, -0.6490f, 0.4664f, 0.4800f, -0.9410f };
            // mask groups the ten samples as indices 0-3 = 0, 4-6 = 1 and 7-9 = 2. The "used"
            // argument picks which group enters the statistic.
            byte[] mask = { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };

            // These two header lines are appended on every call, before any failure message, so
            // the list always grows by at least two entries.
            autoTestResult.Add("StdDevWithMask test called");

            #region Test 1

            autoTestResult.Add("StdDevWithMask 2 overloads");

            #region test 1

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // The expected value uses the n-1 divisor. The squared deviations of group 0 from
                // 4.415 are 22.231 + 8.497 + 2.839 + 35.343 = 68.91, and sqrt(68.91 / 3) =
                // sqrt(22.970) ≈ 4.7927. A false return fails the case even if the value matches.
                if (!Basic.StdDevWithMask(mas1, mask, 0, out stdDevRes)
                    || Math.Abs(stdDevRes - 4.792727129) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            // The message is the overload signature plus a case number, so each failure points to
            // one exact call.
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, byte[] mask, byte used, out float StdDev); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // Group 1 of mas1 has mean 3.58 and squared deviations 60.528 + 24.108 + 8.237 =
                // 92.873, so sqrt(92.873 / 2) ≈ 6.8145.
                if (!Basic.StdDevWithMask(mas1, mask, 1, out stdDevRes)
                    || Math.Abs(stdDevRes - 6.814447887) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, byte[] mask, byte used, out float StdDev); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // Group 0 of mas3 (0, 0.3164, -0.346, 0.646) has mean 0.1541. Its squared
                // deviations sum to about 0.5422, so sqrt(0.5422 / 3) ≈ 0.4251.
                if (!Basic.StdDevWithMask(mas3, mask, 0, out stdDevRes)
                    || Math.Abs(stdDevRes - 0.425109288) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, byte[] mask, byte used, out float StdDev); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // Group 2 of mas3 (0.4664, 0.48, -0.941) has mean 0.0018. Its squared deviations
                // are 0.2159 + 0.2287 + 0.8889 ≈ 1.3334, so sqrt(1.3334 / 2) ≈ 0.8165.
                if (!Basic.StdDevWithMask(mas3, mask, 2, out stdDevRes)
                    || Math.Abs(stdDevRes - 0.816517067) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, byte[] mask, byte used, out float StdDev); test #4");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // With a single selected sample the expected deviation is 0, not a division by
                // zero from the n-1 divisor.
                if (!Basic.StdDevWithMask(new float[1] { 3 }, new byte[1] { 2 }, 2, out stdDevRes)
                    || Math.Abs(stdDevRes) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, byte[] mask, byte used, out float StdDev); test #5");

            #endregion

            #endregion

            #region Test 2

            #region test 1

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // Index 0 with count mas1.Length covers the whole array, so the ranged overload
                // must give the first overload's test #1 value. Test #4 below does the same for
                // group 2 of mas3.
                if (!Basic.StdDevWithMask(mas1, 0, mas1.Length, mask, 0, out stdDevRes)
                    || Math.Abs(stdDevRes - 4.792727129) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, int index, int count, byte[] mask, byte used, out float StdDev); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // The range 2..8 holds every mask-1 element (indices 4-6), so the result must
                // equal the whole-array result 6.814447887.
                if (!Basic.StdDevWithMask(mas1, 2, 7, mask, 1, out stdDevRes)
                    || Math.Abs(stdDevRes - 6.814447887) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, int index, int count, byte[] mask, byte used, out float StdDev); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // The range 0..5 covers all of group 0 (indices 0-3), so it must give the same
                // value as test #3 of the first overload.
                if (!Basic.StdDevWithMask(mas3, 0, 6, mask, 0, out stdDevRes)
                    || Math.Abs(stdDevRes - 0.425109288) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, int index, int count, byte[] mask, byte used, out float StdDev); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                if (!Basic.StdDevWithMask(mas3, 0, mas3.Length, mask, 2, out stdDevRes)
                    || Math.Abs(stdDevRes - 0.816517067) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, int index, int count, byte[] mask, byte used, out float StdDev); test #4");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                float stdDevRes = 0;
                // Only index 0 falls in the range, so one sample is selected and the deviation is
                // 0.
                if (!Basic.StdDevWithMask(mas3, 0, 1, mask, 0, out stdDevRes)
                    || Math.Abs(stdDevRes) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }
            if (!isSuccess) autoTestResult.Add("StdDevWithMask(float[] source, int index, int count, byte[] mask, byte used, out float StdDev); test #5");

            #endregion

            #endregion

            // Returns the overload count from the "2 overloads" header, whatever the number of
            // failed cases.
            return 2;
        }

        /// <summary>
        /// Checks the Dispersion_IPP overloads (float and double, whole array or range, with or
        /// without the mean). Expected variances are population values computed with the n divisor.
        /// </summary>
        public static int testDispersion_IPP(ref List<string> autoTestResult)
        {
            bool isSuccess = true;
            // The float and double arrays hold the same literals, so the float and double
            // overloads are checked against the same statistics, up to the rounding of the float
            // copies.
            float[] mas1 = { -0.3f, 1.5f, 6.1f, 10.36f, -4.2f, 8.49f, 6.45f, 1.19f, 10.1f, -23.3f };
            float[] mas3 = { 0.0000f, 0.3164f, -0.3460f, 0.6460f, -0.1661f, 0.4640f, -0.6490f, 0.4664f, 0.4800f, -0.9410f };
            double[] mas1d = { -0.3, 1.5, 6.1, 10.36, -4.2, 8.49, 6.45, 1.19, 10.1, -23.3 };
            double[] mas3d = { 0.0000, 0.3164, -0.3460, 0.6460, -0.1661, 0.4640, -0.6490, 0.4664, 0.4800, -0.9410 };
            // m1 and m2 are the array means, for example 16.39 / 10 = 1.639 for mas1. d1/d2 and
            // d1d/d2d are the matching variances in float and double precision.
            float m1 = 1.639f, m2 = 0.02707f, d1 = 99.739456f, d2 = 0.29192325f;
            // These variances divide the sum of squared deviations by n-1. For mas1 the sum of
            // squares is 924.5183; subtracting 10 · 1.639² = 26.8632 leaves 897.6551, and 897.6551
            // / 9 ≈ 99.73945. d1 is the float form of the same number.
            double d1d = 99.73945444, d2d = 0.291923253;

            // Like every test method here, it appends a "test called" line and an overload-count
            // line before any case runs.
            autoTestResult.Add("Dispersion_IPP test called");

            #region Test 1

            #region test 1

            autoTestResult.Add("Dispersion_IPP 5 overloads");

            isSuccess = true;
            try
            {
                // Whole-array float overload. It must reproduce d1, with the ACCURACY slack of
                // about one float step at this size.
                float expectedResult1 = Basic.Dispersion_IPP(mas1);

                if (Math.Abs(expectedResult1 - d1) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] data); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                // Whole-array float overload on mas3. The result must be within 1e-5 of d2, about
                // 0.2919.
                float expectedResult1 = Basic.Dispersion_IPP(mas3);

                if (Math.Abs(expectedResult1 - d2) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] data); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                // A one-element input must give variance 0.
                float expectedResult1 = Basic.Dispersion_IPP(new float[] { 0.65f });

                if (Math.Abs(expectedResult1) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] data); test #3");

            #endregion

            #endregion

            #region Test 2

            #region test 1

            isSuccess = true;
            try
            {
                // Index 0 with the full length must match the whole-array overload's test #1.
                float expectedResult1 = Basic.Dispersion_IPP(mas1, 0, mas1.Length);

                if (Math.Abs(expectedResult1 - d1) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float expectedResult1 = Basic.Dispersion_IPP(mas3, 0, mas3.Length);

                if (Math.Abs(expectedResult1 - d2) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                // This is the variance of the slice mas1[3..7]. The same expected value is reused
                // for the double overload in test 8.
                float expectedResult1 = Basic.Dispersion_IPP(mas1, 3, 5);

                // The slice 10.36, -4.2, 8.49, 6.45, 1.19 has mean 4.458. Its squared deviations
                // 34.8336 + 74.9610 + 16.2570 + 3.9681 + 10.6798 sum to 140.69948, and 140.69948 /
                // 4 = 35.17487, again an n-1 divisor.
                if (Math.Abs(expectedResult1 - 35.17487) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                // Index 1 with count 7 takes mas3[1..7], from 0.3164 to 0.4664. It skips the
                // leading 0 and the last two values, 0.48 and -0.941.
                float expectedResult1 = Basic.Dispersion_IPP(mas3, 1, 7);

                if (Math.Abs(expectedResult1 - 0.240378762) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count); test #4");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                // A count of 1 must give variance 0 whatever the element value.
                float expectedResult1 = Basic.Dispersion_IPP(mas3, 1, 1);

                if (Math.Abs(expectedResult1) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count); test #5");

            #endregion

            #region test 6

            isSuccess = true;
            try
            {
                // The double overloads are compared with d1d and d2d at the same absolute
                // ACCURACY. At this precision that leaves far more slack than in the float cases.
                double expectedResult1 = Basic.Dispersion_IPP(mas1d, 0, mas1d.Length);

                if (Math.Abs(expectedResult1 - d1d) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(double[] source, int index, int count); test #1");

            #endregion

            #region test 7

            isSuccess = true;
            try
            {
                double expectedResult1 = Basic.Dispersion_IPP(mas3d, 0, mas3d.Length);

                if (Math.Abs(expectedResult1 - d2d) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(double[] source, int index, int count); test #2");

            #endregion

            #region test 8

            isSuccess = true;
            try
            {
                double expectedResult1 = Basic.Dispersion_IPP(mas1d, 3, 5);

                if (Math.Abs(expectedResult1 - 35.17487) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(double[] source, int index, int count); test #3");

            #endregion

            #region test 9

            isSuccess = true;
            try
            {
                double expectedResult1 = Basic.Dispersion_IPP(mas3d, 1, 7);

                if (Math.Abs(expectedResult1 - 0.240378762) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(double[] source, int index, int count); test #4");

            #endregion

            #region test 10

            isSuccess = true;
            try
            {
                // Count 1 at index 1 selects only 0.3164, so the double overload must also return
                // 0 for a single element.
                double expectedResult1 = Basic.Dispersion_IPP(mas3d, 1, 1);

                if (Math.Abs(expectedResult1) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(double[] source, int index, int count); test #5");

            #endregion

            #endregion

            #region Test 3

            #region test 1

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                // Any value this overload returns is ignored. The case passes only if both out
                // values are close: the variance to d1 and the mean to m1 = 16.39 / 10 = 1.639.
                Basic.Dispersion_IPP(mas1, out mean, out disp);

                if (Math.Abs(disp - d1) > ACCURACY || Math.Abs(mean - m1) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, out float mean, out float disp); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                Basic.Dispersion_IPP(mas3, out mean, out disp);

                if (Math.Abs(disp - d2) > ACCURACY || Math.Abs(mean - m2) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, out float mean, out float disp); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                // For one element the mean must equal the element. It is compared with the double
                // literal 0.156, and the float rounding of 0.156f is well inside ACCURACY. The
                // variance must be 0.
                Basic.Dispersion_IPP(new float[] { 0.156f}, out mean, out disp);

                if (Math.Abs(disp) > ACCURACY || Math.Abs(mean - 0.156) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, out float mean, out float disp); test #3");

            #endregion

            #endregion

            #region Test 4

            #region test 1

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                // The ranged form with index 0 and the full length must give the same mean and
                // variance as the whole-array form in test #1.
                Basic.Dispersion_IPP(mas1, 0, mas1.Length, out mean, out disp);

                if (Math.Abs(disp - d1) > ACCURACY || Math.Abs(mean - m1) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count, out float mean, out float disp); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                Basic.Dispersion_IPP(mas3, 0, mas3.Length, out mean, out disp);

                if (Math.Abs(disp - d2) > ACCURACY || Math.Abs(mean - m2) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count, out float mean, out float disp); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                // The slice mas1[1..7] sums to 29.89, so the mean is 29.89 / 7 = 4.27.
                Basic.Dispersion_IPP(mas1, 1, 7, out mean, out disp);

                // The slice's sum of squares is 279.5283. Subtracting 7 · 4.27² = 127.6303 leaves
                // 151.898, and 151.898 / 6 ≈ 25.31633, the n-1 variance.
                if (Math.Abs(disp - 25.31633333) > ACCURACY || Math.Abs(mean - 4.27) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count, out float mean, out float disp); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                // Index 4 with count 6 covers mas3[4..9]. Those values sum to -0.3457, so the
                // expected mean is -0.3457 / 6 ≈ -0.0576167.
                Basic.Dispersion_IPP(mas3, 4, 6, out mean, out disp);

                if (Math.Abs(disp - 0.395515618) > ACCURACY || Math.Abs(mean - (-0.057616667)) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count, out float mean, out float disp); test #4");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                float mean = 0, disp = 0;
                Basic.Dispersion_IPP(mas3, 4, 1, out mean, out disp);

                // For a single element the mean must equal that element and the variance must be
                // 0.
                if (Math.Abs(disp) > ACCURACY || Math.Abs(mean - mas3[4]) > ACCURACY)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_IPP(float[] source, int index, int count, out float mean, out float disp); test #5");

            #endregion

            #endregion

            // The five overloads counted here are float[]; float[], int, int; double[], int, int;
            // float[] with two outs; and float[], int, int with two outs.
            return 5;
        }

        /// <summary>
        /// Checks the running variance. N, mx2 and mx carry state between calls and must start at
        /// zero. Each call adds samples and returns the population variance of everything seen so
        /// far.
        /// </summary>
        public static int testDispersion_Accum(ref List<string> autoTestResult)
        {
            bool isSuccess = true;
            float[] mas1 = { -0.3f, 1.5f, 6.1f, 10.36f, -4.2f, 8.49f, 6.45f, 1.19f, 10.1f, -23.3f };
            float[] mas3 = { 0.0000f, 0.3164f, -0.3460f, 0.6460f, -0.1661f, 0.4640f, -0.6490f, 0.4664f, 0.4800f, -0.9410f };
            byte[] mask = { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };

            autoTestResult.Add("Dispersion_Accum test called");

            #region Test 1
            autoTestResult.Add("Dispersion_Accum 2 overloads");

            #region test 1

            isSuccess = true;
            try
            {
                // N, mx and mx2 are the running state and go to every call by ref so the routine
                // can update them. Starting all three at 0 makes the first call see no earlier
                // samples. Reusing values left from another stream would merge the two streams.
                int N = 0;
                float mx = 0, mx2 = 0;

                float valuesForTest = 4;

                double expextedResult; float result;
                
                // After the single sample 4 the variance is 0.
                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);

                // The expected values here divide by the sample count n, unlike the n-1 values in
                // testDispersion_IPP and testStdDevWithMask.
                if (Math.Abs(result) > ACCURACY)
                    isSuccess = false;

                valuesForTest = -3;

                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);
                // The samples are now 4 and -3, with mean 0.5. (3.5² + 3.5²) / 2 = 12.25.
                expextedResult = 12.25;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;

                valuesForTest = 2;

                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);
                // The samples are now 4, -3 and 2, with mean 1. (9 + 16 + 1) / 3 = 8.666...
                expextedResult = 8.666666;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;

                valuesForTest = 5;

                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);
                // Adding 5 gives samples 4, -3, 2, 5 with mean 2. The deviations 2, -5, 0, 3
                // square to 4 + 25 + 0 + 9 = 38, and 38 / 4 = 9.5.
                expextedResult = 9.5;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;

                valuesForTest = 4;

                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);
                // Adding 4 gives five samples with mean 12 / 5 = 2.4. The squared deviations are
                // 2.56 + 29.16 + 0.16 + 6.76 + 2.56 = 41.2, and 41.2 / 5 = 8.24.
                expextedResult = 8.24;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;

                valuesForTest = -4;

                result = Basic.Dispersion_Accum(valuesForTest, ref N, ref mx2, ref mx);
                // After 4, -3, 2, 5, 4 and -4 the mean is 8/6, and the population variance is
                // 12.5556.
                expextedResult = 12.55555;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            // All six steps share one flag, so one message is written whichever step failed, and
            // it does not say which.
            if (!isSuccess) autoTestResult.Add("Dispersion_Accum(float x, ref int N, ref float Mx2, ref float Mx); test #1");

            #endregion
            #region test 2

            isSuccess = true;
            try
            {
                //test array

                int N = 0;
                float mx = 0, mx2 = 0;

                // A one-element array read at index 0 with count 1 adds the single sample 4, the
                // same first step as test #1.
                float[] valuesForTest = { 4 };

                double expextedResult; float result;

                // The array overload must build the same sample stream as test #1: 4, then -3 and
                // 2, then 5, 4 and -4. So the expected values repeat those at the matching sample
                // counts. The state is carried across calls through the same ref variables, so
                // these calls must stay in this order.
                result = Basic.Dispersion_Accum(valuesForTest, 0, 1, ref N, ref mx2, ref mx);

                if (Math.Abs(result) > ACCURACY)
                    isSuccess = false;

                float[] valuesForTest2 = { 4, -3, 2, 14 };

                // Indices 1..2 of this array add -3 and 2. The 14 lies outside the range and must
                // be ignored.
                result = Basic.Dispersion_Accum(valuesForTest2, 1, 2, ref N, ref mx2, ref mx);
                // After this call the stream holds 4, -3 and 2, so the result must equal the third
                // step of test #1.
                expextedResult = 8.666666;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;

                float[] valuesForTest3 = { 12, 34, 4, 2, 5, 4, -4 };

                // Indices 4..6 add 5, 4 and -4. The earlier elements 12, 34, 4 and 2 must not
                // count.
                result = Basic.Dispersion_Accum(valuesForTest3, 4, 3, ref N, ref mx2, ref mx);
                // This makes six samples, so the result must equal the last step of test #1,
                // 12.55555. It is only right if the routine adds these three samples to the N, mx2
                // and mx left by the two earlier calls.
                expextedResult = 12.55555;

                if (Math.Abs(result - expextedResult) > ACCURACY)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            // The ranged overload has only this one case. Its message says test #1 although it
            // sits in the region named test 2.
            if (!isSuccess) autoTestResult.Add("Dispersion_Accum(float[] source, int index, int count, ref int N, ref float Mx2, ref float Mx); test #1");

            #endregion

            #endregion

            // Returns 2 for the two overloads, the single-value and the ranged array form,
            // whatever the number of failures.
            return 2;
        }

        /// <summary>
        /// Checks Dispersion_Mask, which returns the population variance (disp) and mean (aver) of
        /// the masked elements. The bool result must be true.
        /// </summary>
        public static int testDispersion_Mask(ref List<string> autoTestResult)
        {
            bool isSuccess = true;

            // These are the same data and grouping as in testStdDevWithMask, so the groups can be
            // compared directly. Here the variance divides by n: group 0 of mas1 gives 68.9107 / 4
            // = 17.227675. The deviation test took the root of 68.9107 / 3.
            float[] mas1 = { -0.3f, 1.5f, 6.1f, 10.36f, -4.2f, 8.49f, 6.45f, 1.19f, 10.1f, -23.3f };
            float[] mas3 = { 0.0000f, 0.3164f, -0.3460f, 0.6460f, -0.1661f, 0.4640f, -0.6490f, 0.4664f, 0.4800f, -0.9410f };
            byte[] mask = { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };

            autoTestResult.Add("Dispersion_Mask test called");

            #region Test 1

            autoTestResult.Add("Dispersion_Mask 2 overloads");

            #region test 1

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // The out arguments arrive as disp first, then aver. So result2 is the variance
                // and expectedResult1 is the mean. Group 0 of mas1 has mean 4.415 and variance
                // 68.9107 / 4 = 17.227675.
                bool result = Basic.Dispersion_Mask(mas1, mask, 0, out result2, out expectedResult1);

                // The bool result must also be true. A false return fails the case even when both
                // numbers match.
                if (Math.Abs(expectedResult1 - 4.415) > ACCURACY || Math.Abs(result2 - 17.227675) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, byte passed, out float disp, out float aver); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // Group 1 of mas3 (-0.1661, 0.464, -0.649) sums to -0.3511, so the mean is
                // -0.117033. Its sum of squares 0.664086 minus 3 · 0.117033² = 0.041090 leaves
                // 0.622996, and 0.622996 / 3 ≈ 0.207665.
                bool result = Basic.Dispersion_Mask(mas3, mask, 1, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - (-0.117033333)) > ACCURACY || Math.Abs(result2 - 0.207665269) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, byte passed, out float disp, out float aver); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // Only index 0 is marked 0, so the mean equals mas3[0] and the variance is 0.
                bool result = Basic.Dispersion_Mask(mas3, new byte[]{0, 1, 1, 1, 1, 1, 1, 1, 1, 1}, 0, out result2, out expectedResult1);

                // mas3[0] is 0, so this case checks a zero mean and a zero variance together.
                if (Math.Abs(expectedResult1 - mas3[0]) > ACCURACY || Math.Abs(result2 ) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, byte passed, out float disp, out float aver); test #3");

            #endregion

            #endregion

            #region Test 2

            #region test 1

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // The range 0..6 contains all of group 0, so the values match test #1.
                bool result = Basic.Dispersion_Mask(mas1, mask, 0, 7, 0, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - 4.415) > ACCURACY || Math.Abs(result2 - 17.227675) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float disp, out float aver); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // Index 1 with count 8 covers indices 1..8, which still hold all of group 1
                // (indices 4-6). The values must therefore equal test #2 of the first overload.
                bool result = Basic.Dispersion_Mask(mas3, mask, 1, 8, 1, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - (-0.117033333)) > ACCURACY || Math.Abs(result2 - 0.207665269) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float disp, out float aver); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // The range 2..3 with mask 0 selects 6.1 and 10.36, giving mean 8.23. The variance
                // is 2.13² = 4.5369.
                bool result = Basic.Dispersion_Mask(mas1, mask, 2, 2, 0, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - 8.23) > ACCURACY || Math.Abs(result2 - 4.5369) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float disp, out float aver); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // The range 5..8 with mask 1 selects only indices 5 and 6 (0.464 and -0.649). That
                // gives mean -0.0925 and variance 0.5565² = 0.30969225.
                bool result = Basic.Dispersion_Mask(mas3, mask, 5, 4, 1, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - (-0.0925)) > ACCURACY || Math.Abs(result2 - 0.30969225) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float disp, out float aver); test #4");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                float expectedResult1, result2;

                // Count 1 at index 5 keeps only mas3[5] = 0.464, which is marked 1. So the mean
                // must be 0.464 and the variance 0.
                bool result = Basic.Dispersion_Mask(mas3, mask, 5, 1, 1, out result2, out expectedResult1);

                if (Math.Abs(expectedResult1 - mas3[5]) > ACCURACY || Math.Abs(result2 ) > ACCURACY || !result)
                    isSuccess = false;
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Dispersion_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float disp, out float aver); test #5");

            #endregion

            #endregion

            // Returns 2 for the whole-array and the ranged Dispersion_Mask overloads.
            return 2;
        }

        /// <summary>
        /// Checks Correlation_IPP against sum(x*y) / sqrt(sum x²) / sqrt(sum y²). No mean is
        /// subtracted. The inputs are random, so they differ on every run.
        /// </summary>
        public static int testCorrelation_IPP(ref List<string> autoTestResult)
        {
            bool isSuccess = true;

            // Random is built without a fixed seed, so the inputs and the reference values change
            // on every run. A failure seen once may not come back on the next run.
            Random rnd = new Random();

            float[] f1 = { -0.3f, 1.5f, 6.1f, 10.36f, -4.2f, 8.49f, 6.45f, 1.19f, 10.1f, -23.3f };
            float[] f2 = { 0.0000f, 0.3164f, -0.3460f, 0.6460f, -0.1661f, 0.4640f, -0.6490f, 0.4664f, 0.4800f, -0.9410f };
            double[] d1 = { -0.3, 1.5, 6.1, 10.36, -4.2, 8.49, 6.45, 1.19, 10.1, -23.3 };
            double[] d2 = { 0.0000, 0.3164, -0.3460, 0.6460, -0.1661, 0.4640, -0.6490, 0.4664, 0.4800, -0.9410 };
            // Double accumulators filled in the loop below. The first collects the squares of d1,
            // the second the squares of d2 and the third their pairwise products.
            double dSumXAbs = 0;
            double dSumY2 = 0;
            double dSumMult = 0;
            // Float accumulators for f1 and f2, summed in single precision in the same loop. They
            // feed fr, the reference for both float checks on the random data.
            float fSumX2 = 0;
            float fSumY2 = 0;
            float fSumMult = 0;
            // The literal initial values of f1, f2, d1 and d2 are overwritten here. Only the
            // random values are used in the correlation tests.
            for (int i = 0; i < f1.Length; i++)
            {
                // NextDouble returns values in [0, 1). Every square and product is therefore
                // non-negative, and the reference correlations lie between 0 and 1.
                f1[i] = (float)rnd.NextDouble();
                f2[i] = (float)rnd.NextDouble();
                d1[i] = rnd.NextDouble();
                d2[i] = rnd.NextDouble();

                fSumX2 += f1[i] * f1[i];
                fSumY2 += f2[i] * f2[i];
                fSumMult += f1[i] * f2[i];
                dSumXAbs += d1[i] * d1[i];
                dSumY2 += d2[i] * d2[i];
                dSumMult += d1[i] * d2[i];
            }
            // The double reference divides the sum of products by the square roots of both sums of
            // squares, which is the cosine of the angle between d1 and d2.
            double dr = dSumMult / Math.Sqrt(dSumXAbs) / Math.Sqrt(dSumY2);
            // The float reference is accumulated in float precision, so it can differ from the
            // library by rounding. Test #1 therefore compares relative error.
            float fr = (float)(fSumMult / Math.Sqrt((double)fSumX2) / Math.Sqrt((double)fSumY2));

            autoTestResult.Add("Correlation_IPP test called");

            #region Test 1
            autoTestResult.Add("Correlation_IPP 3 overloads");

            #region test 1

            isSuccess = true;
            try
            {
                float val = Basic.Correlation_IPP(f1, f2);
                // This is a relative error, because the difference is divided by the library's own
                // result val. Near 1, 1e-06 is about eight float steps.
                if (Math.Abs((val - fr) / val) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, float[] x2); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                // With one element the formula gives 1*3 / 1 / 3 = 1. Any single nonzero pair must
                // give 1.
                float val = Basic.Correlation_IPP(new float[] { 1 }, new float[] { 3 });
                if (Math.Abs(val - 1) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, float[] x2); test #2");

            #endregion

            #region test 3

            isSuccess = true;
            try
            {
                // An empty input is expected to return 1, not NaN from 0/0.
                float val = Basic.Correlation_IPP(new float[0], new float[0]);
                if (Math.Abs(val - 1) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, float[] x2); test #3");

            #endregion

            #region test 4

            isSuccess = true;
            try
            {
                // The double result is compared with dr at an absolute 1e-06, computed over the
                // same random d1 and d2.
                double val = Basic.Correlation_IPP(d1, d2);
                if (Math.Abs(val - dr) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(double[] x1, double[] x2); test #1");

            #endregion

            #region test 5

            isSuccess = true;
            try
            {
                // A single double pair gives 1·3 / 1 / 3 = 1, as in the float case.
                double val = Basic.Correlation_IPP(new double[] { 1 }, new double[] { 3 });
                if (Math.Abs(val - 1) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(double[] x1, double[] x2); test #2");

            #endregion

            #region test 6

            isSuccess = true;
            try
            {
                // Empty double arrays must also return 1, as in the float empty case.
                double val = Basic.Correlation_IPP(new double[0], new double[0]);
                if (Math.Abs(val - 1) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(double[] x1, double[] x2); test #3");

            #endregion



            #endregion


            #region Test 2

            #region test 1

            isSuccess = true;
            try
            {
                // This uses the same f1, f2 and fr as test #1, but compares with the absolute
                // ACCURACY of 1e-5. Near 1 that is looser than test #1's relative 1e-06.
                float val = Basic.Correlation_IPP(f1, 0, f2, 0, f1.Length);
                if (Math.Abs(val - fr) > ACCURACY)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, int index1, float[] x2, int index2, int count); test #1");

            #endregion

            #region test 2

            isSuccess = true;
            try
            {
                // Count 0 on empty arrays must return 1, the same as the whole-array overload on
                // empty input.
                float val = Basic.Correlation_IPP(new float[0], 0, new float[0], 0, 0);
                if (Math.Abs(val - 1) > 1e-06)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, int index1, float[] x2, int index2, int count); test #2");

            #endregion

            #region test3 
            isSuccess = true;
            try
            {
                // Small integer arrays, so the expected correlations can be written in closed form
                // with square roots.
                float[] f1s = { 1, 4, 7, 2, 7, 3 };
                float[] f2s = { 3, 3, 4, 2, -4, 2 };

                // The two offsets differ (2 into f1s, 1 into f2s), which checks that each array is
                // read from its own index.
                float val = Basic.Correlation_IPP(f1s, 2, f2s, 1, 4);
                // The slices are {7,2,7,3} and {3,4,2,-4}. Sum of products = 31, sum x² = 111, sum
                // y² = 45. 31 / sqrt(4995) equals 31·√5·√111 / 1665 ≈ 0.4386.
                float valToExpect = (float)(31.0 * Math.Sqrt(5) * Math.Sqrt(111) / 1665.0);
                if (Math.Abs(valToExpect - val) > 1e-06)
                { isSuccess = false; }
                val = Basic.Correlation_IPP(f1s, 0, f2s, 1, 4);
                // The slices are {1,4,7,2} and {3,4,2,-4}. Sum of products = 25, sum x² = 70, sum
                // y² = 45. 25 / sqrt(3150) ≈ 0.4454.
                valToExpect = (float)(Math.Sqrt(5) * Math.Sqrt(70) / 42.0);

                if (Math.Abs(valToExpect - val) > 1e-06)
                { isSuccess = false; }
                // Count 1 pairs f1s[0] = 1 with f2s[1] = 3, giving 3 / 1 / 3 = 1.
                val = Basic.Correlation_IPP(f1s, 0, f2s, 1, 1);

                if (Math.Abs(val - 1) > 1e-06)
                { isSuccess = false; }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, int index1, float[] x2, int index2, int count); test #3");

            #endregion

            #region TEST 4

            isSuccess = true;
            try
            {
                // Two overlapping slices of the same array (indices 2-6 and 4-8) must be read
                // independently.
                float val = Basic.Correlation_IPP(f1, 2, f1, 4, 5);
                // The reference sums are kept in float. Math.Sqrt then widens them to double, and
                // the result is compared with ACCURACY, not the 1e-06 of the other cases.
                float sumX1 = 0;
                float sumX2 = 0;
                float sumMult = 0;
                // Applies the correlation formula directly to the two windows, f1[2..6] against
                // f1[4..8], one pair per step.
                for (int i = 0; i < 5; i++)
                {
                    sumX1 += f1[i + 2] * f1[i + 2];
                    sumX2 += f1[i + 4] * f1[i + 4];
                    sumMult += f1[i + 2] * f1[i + 4];
                }
                if (Math.Abs(val - sumMult / Math.Sqrt(sumX1) / Math.Sqrt(sumX2)) > ACCURACY)
                {
                    isSuccess = false;
                }
            }
            catch { isSuccess = false; }

            if (!isSuccess) autoTestResult.Add("Correlation_IPP(float[] x1, int index1, float[] x2, int index2, int count); test #4");

            #endregion

            #endregion

            // The three overloads counted here are the whole-array float pair, the whole-array
            // double pair and the ranged float form with two indices and a count.
            return 3;
        }
    }
}

/*
 * Checks the Basic routines for RMS, mean power, energy, energy of a difference, peak-to-peak
 * amplitude and min/max search. Each check works the same way: it computes the expected value with
 * a plain loop over fixed or random arrays, then compares the library result within a tolerance.
 * Each method receives the caller's result list by ref and adds a "test called" line and an
 * overload-count line. After that it adds one line only for each case that fails, where failing
 * means a mismatch or any exception, so passing cases leave no trace. Random arrays come from an
 * unseeded Random and differ between runs, but every expected value is derived from the same array
 * that is passed to the library. The methods share no state except the list, and each returns the
 * overload count it reports.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс запуска автотестов.
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Tests four RMS overloads: whole float array, whole double array, and windowed (index,
        /// count) versions of both. Each overload gets three cases: integer samples, signed
        /// fractional samples and random samples in [0, 1). The expected value is the square root
        /// of the mean of squares, computed locally.
        /// </summary>
        public static int testRMSValue_IPP(ref List<string> autoTestResult)
        {
            bool testFlag = true;

            // The integer samples give an exact expected value: squares 1+36+9+4+0+9 = 59, and
            // sqrt(59 / 6) ≈ 3.136. The double arrays hold the same numbers, so float and double
            // results can be compared against matching references.
            float[] sourceFloat1 = new float[6] { 1f, 6f, 3f, -2f, 0, -3f };
            float[] sourceFloat2 = new float[10] { 1.45f, 3.484f, -5.97f, 1.11f, -2.64f, 7.464f, -5.49f, 4.564f, 4.54f, -0.15f };
            // The second loop fills this array at random, and that loop runs over
            // sourceFloat2.Length. Both arrays must therefore keep the same length of 10, or the
            // loop will index past the end.
            float[] sourceFloat = new float[10];
            float meanValueRMSFloat1 = 0f, meanValueRMSFloat2 = 0f, meanValueRMSFloat = 0f, rmsFloat = 0f, rmsFloat1 = 0f, rmsFloat2 = 0f;

            double[] sourceDouble1 = new double[6] { 1, 6, 3, -2, 0, -3 };
            double[] sourceDouble2 = new double[10] { 1.45, 3.484, -5.97, 1.11, -2.64, 7.464, -5.49, 4.564, 4.54, -0.15 };
            double[] sourceDouble = new double[10];
            double meanValueRMSDouble1 = 0, meanValueRMSDouble2 = 0, meanValueRMSDouble = 0, rmsDouble = 0, rmsDouble1 = 0, rmsDouble2 = 0;

            Random rnd = new Random();
            // The first loop indexes the six-element float and double arrays with one counter, so
            // the two pairs must stay the same length. The float squares are summed in float, so
            // the reference reflects single-precision accumulation rather than a double-precision
            // sum.
            for (int i = 0; i < sourceFloat1.Length; i++)
            {
                meanValueRMSFloat1 += Math.Abs(sourceFloat1[i]);
                meanValueRMSDouble1 += Math.Abs(sourceDouble1[i]);
                rmsFloat1 += sourceFloat1[i] * sourceFloat1[i];
                rmsDouble1 += sourceDouble1[i] * sourceDouble1[i];
            }
            for (int i = 0; i < sourceFloat2.Length; i++)
            {
                // NextDouble returns values in [0, 1). The float array gets a rounded copy of a
                // separate draw, so the float and double random arrays do not hold the same
                // values.
                sourceFloat[i] = (float)rnd.NextDouble();
                sourceDouble[i] = rnd.NextDouble();

                meanValueRMSFloat2 += Math.Abs(sourceFloat2[i]);
                meanValueRMSDouble2 += Math.Abs(sourceDouble2[i]);
                meanValueRMSFloat += Math.Abs(sourceFloat[i]);
                meanValueRMSDouble += Math.Abs(sourceDouble[i]);
                rmsFloat2 += sourceFloat2[i] * sourceFloat2[i];
                rmsDouble2 += sourceDouble2[i] * sourceDouble2[i];
                rmsFloat += sourceFloat[i] * sourceFloat[i];
                rmsDouble += sourceDouble[i] * sourceDouble[i];
            }
            meanValueRMSFloat1 = meanValueRMSFloat1 / sourceFloat1.Length;
            meanValueRMSDouble1 = meanValueRMSDouble1 / sourceDouble1.Length;
            meanValueRMSFloat2 = meanValueRMSFloat2 / sourceFloat2.Length;
            meanValueRMSDouble2 = meanValueRMSDouble2 / sourceDouble2.Length;
            meanValueRMSFloat = meanValueRMSFloat / sourceFloat.Length;
            meanValueRMSDouble = meanValueRMSDouble / sourceDouble.Length;
            // RMS is sqrt(sum of squares / N), and the float results are cast back from the double
            // that Math.Sqrt returns. The mean absolute values divided above are not part of this
            // formula.
            rmsFloat1 = (float)Math.Sqrt(rmsFloat1 / sourceFloat1.Length);
            rmsDouble1 = Math.Sqrt(rmsDouble1 / sourceDouble1.Length);
            rmsFloat2 = (float)Math.Sqrt(rmsFloat2 / sourceFloat2.Length);
            rmsDouble2 = Math.Sqrt(rmsDouble2 / sourceDouble2.Length);
            rmsFloat = (float)Math.Sqrt(rmsFloat / sourceFloat.Length);
            rmsDouble = Math.Sqrt(rmsDouble / sourceDouble.Length);

            // These two header lines are added before any case runs. The count in the second line
            // matches the value the method returns.
            autoTestResult.Add("RMSValue_IPP test called");
            autoTestResult.Add("RMSValue_IPP 4 overloads");

            // Every case resets the flag first, so one failure never carries into the next case.
            // The bare catch turns any exception from the library into a failure line for that
            // case alone.
            testFlag = true;
            try
            {
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat1);
                // The absolute tolerance of 1e-5 is used for all RMS comparisons. It holds even
                // for the random data, whose RMS lies below 1.
                if (Math.Abs(RMS - rmsFloat1) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source); test #1");

            testFlag = true;
            try
            {
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat2);
                if (Math.Abs(RMS - rmsFloat2) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source); test #2");

            testFlag = true;
            try
            {
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat);
                if (Math.Abs(RMS - rmsFloat) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source); test #3");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble1);
                if (Math.Abs(RMS - rmsDouble1) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source); test #1");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble2);
                if (Math.Abs(RMS - rmsDouble2) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source); test #2");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble);
                if (Math.Abs(RMS - rmsDouble) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source); test #3");

            testFlag = true;
            try
            {
                // A window covering the whole array, index 0 and count Length, must give the same
                // value as the whole-array overload.
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat1, 0, sourceFloat1.Length);
                if (Math.Abs(RMS - rmsFloat1) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat2, 2, 3);
                // Dividing the root of the sum by sqrt(3) equals the root of the mean of the three
                // squares. For elements 2..4 (-5.97, 1.11, -2.64): the squares sum to 43.8426,
                // 43.8426 / 3 = 14.6142, and sqrt(14.6142) ≈ 3.823.
                double rmsTest = (Math.Sqrt((sourceFloat2[2] * sourceFloat2[2]) + (sourceFloat2[3] * sourceFloat2[3]) + (sourceFloat2[4] * sourceFloat2[4]))) / Math.Sqrt(3);
                if (Math.Abs(RMS - rmsTest) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source, int index, int count); test #2");
            
            testFlag = true;
            try
            {
                float RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceFloat, 1, 1);
                // With a one-element window the mean of squares is x², so the RMS must equal |x|
                // of element 1.
                if (Math.Abs(RMS - Math.Abs(sourceFloat[1])) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(float[] source, int index, int count); test #3");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble1, 0, sourceDouble1.Length);
                if (Math.Abs(RMS - rmsDouble1) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble2, 2, 3);
                double rmsTest = (Math.Sqrt((sourceDouble2[2] * sourceDouble2[2]) + (sourceDouble2[3] * sourceDouble2[3]) + (sourceDouble2[4] * sourceDouble2[4]))) / Math.Sqrt(3);
                if (Math.Abs(RMS - rmsTest) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                double RMS = MelraVex.MathLib.Basic.RMSValue_IPP(sourceDouble, 1, 1);
                if (Math.Abs(RMS - Math.Abs(sourceDouble[1])) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("RMSValue_IPP(double[] source, int index, int count); test #3");

            // The return value is the overload count announced in the header line, not a failure
            // count. Failures are reported only through the list.
            return 4;
        }

        /// <summary>
        /// Tests two power overloads, whole array and windowed. Power is expected to be the mean of
        /// squares, that is, the energy divided by the number of samples used.
        /// </summary>
        public static int testPower_IPP(ref List<string> autoTestResult)
        {
            float[] sourceFloat = new float[] { 1.45f, 3.484f, 5.97f, 1.11f, 2.64f, 7.464f };
            float meanValuePower = 0, powerFloat = 0;

            for (int i = 0; i < sourceFloat.Length; i++)
            {
                powerFloat += sourceFloat[i] * sourceFloat[i];
            }
            // For these six samples the squares sum to 113.794652, so the expected mean power is
            // 113.794652 / 6 = 18.965775.
            meanValuePower = powerFloat / sourceFloat.Length;

            float power = 0f;
            autoTestResult.Add("Power_IPP test called");
            autoTestResult.Add("Power_IPP 2 overloads");
            bool testFlag = true;
            try
            {
                // The empty-array case passes as long as no exception is thrown. Its result is
                // stored but never compared.
                power = Basic.Power_IPP(new float[0]);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Power_IPP(float[] source); test #1");

            testFlag = true;
            try
            {
                power = Basic.Power_IPP(sourceFloat);
                // This case uses a relative tolerance, the difference divided by the returned
                // power, rather than an absolute one. The bound is 1e-5 of about 18.97.
                if (Math.Abs(power - meanValuePower) / power > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Power_IPP(float[] source); test #2");

            testFlag = true;
            try
            {
                // A window of index 0 and count Length must reproduce the whole-array mean power,
                // using the same relative tolerance.
                power = Basic.Power_IPP(sourceFloat, 0, sourceFloat.Length);
                if (Math.Abs(power - meanValuePower) / power > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Power_IPP(float[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                power = Basic.Power_IPP(sourceFloat, 2, 3);
                // Elements 2..4 square to 35.6409 + 1.2321 + 6.9696 = 43.8426. Divided by the
                // count of 3, that gives 14.6142, which is checked with an absolute tolerance.
                float powerTest = ((sourceFloat[2] * sourceFloat[2])
                    + (sourceFloat[3] * sourceFloat[3])
                    + (sourceFloat[4] * sourceFloat[4])) / 3f;
                if (Math.Abs(power - powerTest) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Power_IPP(float[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                power = Basic.Power_IPP(sourceFloat, 4, 1);
                // With a count of 1 the mean of squares is the single square, so element 4 (2.64)
                // must give 6.9696.
                float powerTest = sourceFloat[4] * sourceFloat[4];
                if (Math.Abs(power - powerTest) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Power_IPP(float[] source, int index, int count); test #3");

            return 2;
        }

        /// <summary>
        /// Tests three energy overloads: whole float array, windowed float and windowed double.
        /// Energy is expected to be the plain sum of squares, without dividing by the count, over
        /// the same samples as the power test.
        /// </summary>
        public static int testEnergy_IPP(ref List<string> autoTestResult)
        {
            bool testFlag = true;

            float[] sourceFloat = new float[] { 1.45f, 3.484f, 5.97f, 1.11f, 2.64f, 7.464f };
            float meanValueEnergyFloat = 0f, energyFloat = 0f;

            double[] sourceDouble = new double[] { 1.45, 3.484, 5.97, 1.11, 2.64, 7.464 };
            double meanValueEnergyDouble = 0, energyDouble = 0;

            for (int i = 0; i < sourceFloat.Length; i++)
            {
                energyFloat += sourceFloat[i] * sourceFloat[i];
                energyDouble += sourceDouble[i] * sourceDouble[i];
            }
            meanValueEnergyFloat = energyFloat / sourceFloat.Length;
            meanValueEnergyDouble = energyDouble / sourceDouble.Length;


            float energy = 0f;
            double energyD = 0d;
            autoTestResult.Add("Energy_IPP test called");
            autoTestResult.Add("Energy_IPP 3 overloads");

            testFlag = true;
            try
            {
                // Empty input passes as long as no exception is thrown; the value is not checked.
                energy = Basic.Energy_IPP(new float[0]);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(float[] source); test #1");

            testFlag = true;
            try
            {
                energy = Basic.Energy_IPP(sourceFloat);
                // The whole-array float energy must match the locally accumulated float sum of
                // about 113.79 within 1e-7. That bound is far tighter than the 1e-5 used by the
                // windowed cases below.
                if (Math.Abs(energy - energyFloat) > 0.0000001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(float[] source); test #2");

            testFlag = true;
            try
            {
                energy = Basic.Energy_IPP(sourceFloat, 0, sourceFloat.Length);
                if (Math.Abs(energy - energyFloat) > 0.0000001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(float[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                energy = Basic.Energy_IPP(sourceFloat, 2, 3);
                // The window of elements 2..4 must give 43.8426. That is the same sum as in the
                // power test, here left undivided.
                float energyTest = sourceFloat[2] * sourceFloat[2]
                    + sourceFloat[3] * sourceFloat[3]
                    + sourceFloat[4] * sourceFloat[4];
                if (Math.Abs(energy - energyTest) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(float[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                energy = Basic.Energy_IPP(sourceFloat, 4, 1);
                // A one-sample window must return exactly that sample's square, 2.64² = 6.9696.
                float energyTest = sourceFloat[4] * sourceFloat[4];
                if (Math.Abs(energy - energyTest) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(float[] source, int index, int count); test #3");

            testFlag = true;
            try
            {
                // The double overload is checked only in its windowed form. A full-length window
                // must match the sum of squares accumulated in double precision.
                energyD = Basic.Energy_IPP(sourceDouble, 0, sourceDouble.Length);
                if (Math.Abs(energyD - energyDouble) > 0.0000001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(double[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                energyD = Basic.Energy_IPP(sourceDouble, 2, 3);
                double energyTest = sourceDouble[2] * sourceDouble[2]
                    + sourceDouble[3] * sourceDouble[3]
                    + sourceDouble[4] * sourceDouble[4];
                if (Math.Abs(energyD - energyTest) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(double[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                energyD = Basic.Energy_IPP(sourceDouble, 4, 1);
                double energyTest = sourceDouble[4] * sourceDouble[4];
                if (Math.Abs(energyD - energyTest) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Energy_IPP(double[] source, int index, int count); test #3");

            return 3;
        }

        /// <summary>
        /// Tests three overloads that sum squared element-wise differences of two arrays: whole
        /// float arrays, windowed float and windowed double. The windowed form takes its own start
        /// index for each array plus a shared count.
        /// </summary>
        public static int testEnergyDiff_IPP(ref List<string> autoTestResult)
        {
            bool testFlag = true;

            float[] sourceFloat1 = new float[] { 1.45f, 3.484f, 5.97f, 1.11f, 2.64f, 7.464f };
            float[] sourceFloat2 = new float[] { 0.65f, 2.649f, 4.64f, 5.151f, 9.451f, 4.465f };
            double[] sourceDouble1 = new double[] { 1.45, 3.484, 5.97, 1.11, 2.64, 7.464 };
            double[] sourceDouble2 = new double[] { 0.65, 2.649, 4.64, 5.151, 9.451, 4.465 };
            float meanValueEnergyDiffFloat = 0f, energyDiffFloat = 0f;
            double meanValueEnergyDiffDouble = 0, energyDiffDouble = 0;

            for (int i = 0; i < sourceFloat1.Length; i++)
            {
                // Each pair contributes (a − b)². For example, the first pair gives (1.45 − 0.65)²
                // = 0.64. The result is summed and not averaged, so the divided values below are
                // not used as expectations.
                energyDiffFloat += (sourceFloat1[i] - sourceFloat2[i]) * (sourceFloat1[i] - sourceFloat2[i]);
                energyDiffDouble += (sourceDouble1[i] - sourceDouble2[i]) * (sourceDouble1[i] - sourceDouble2[i]);
            }
            meanValueEnergyDiffFloat = energyDiffFloat / sourceFloat1.Length;
            meanValueEnergyDiffDouble = energyDiffDouble / sourceDouble1.Length;


            float energyDiff = 0f;
            double energyDiffDouble2 = 0d;
            autoTestResult.Add("EnergyDiff_IPP test called");
            autoTestResult.Add("EnergyDiff_IPP 3 overloads");

            testFlag = true;
            try
            {
                // Two empty arrays must not raise an exception; the result is not compared.
                energyDiff = Basic.EnergyDiff_IPP(new float[0], new float[0]);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, float[] source2); test #1");

            testFlag = true;
            try
            {
                energyDiff = Basic.EnergyDiff_IPP(sourceFloat1, sourceFloat2);
                if (Math.Abs(energyDiff - energyDiffFloat) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, float[] source2); test #2");

            testFlag = true;
            try
            {
                // Single-element case with a known answer: (1.65 − 3.48)² = (−1.83)² = 3.3489. The
                // float inputs make the tolerance necessary.
                energyDiff = Basic.EnergyDiff_IPP(new float[] { 1.65f }, new float[] { 3.48f });
                if (Math.Abs(energyDiff - 3.3489) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, float[] source2); test #3");

            testFlag = true;
            try
            {
                // A count of 0 with empty arrays must not throw; only the absence of an exception
                // is checked.
                energyDiff = Basic.EnergyDiff_IPP(new float[0], 0, new float[0], 0, 0);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, int index1, float[] source2, int index2, int count); test #1");

            testFlag = true;
            try
            {
                // The arrays are passed in the opposite order from the reference loop. Squaring
                // makes the difference symmetric, so the expected sum is unchanged.
                energyDiff = Basic.EnergyDiff_IPP(sourceFloat2, 0, sourceFloat1, 0, sourceFloat1.Length);
                if (Math.Abs(energyDiff - energyDiffFloat) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, int index1, float[] source2, int index2, int count); test #2");

            testFlag = true;
            try
            {
                // The same array at the same start gives zero differences, so the result must be
                // 0. A count of Length − 2 = 4 covers elements 2..5, up to the array's end.
                energyDiff = Basic.EnergyDiff_IPP(sourceFloat1, 2, sourceFloat1, 2, sourceFloat1.Length - 2);
                if (Math.Abs(energyDiff) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, int index1, float[] source2, int index2, int count); test #3");

            testFlag = true;
            try
            {
                // The two start indices differ, which checks that each array uses its own offset.
                // Element 0 of the first array (1.45) against the last element of the second
                // (4.465) gives (−3.015)² = 9.090225.
                energyDiff = Basic.EnergyDiff_IPP(sourceFloat1, 0, sourceFloat2, sourceFloat2.Length - 1, 1);
                if (Math.Abs(energyDiff -
                    (sourceFloat1[0] - sourceFloat2[sourceFloat2.Length - 1]) * (sourceFloat1[0] - sourceFloat2[sourceFloat2.Length - 1]))
                    > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(float[] source1, int index1, float[] source2, int index2, int count); test #4");

            testFlag = true;
            try
            {
                // The double windowed overload gets the same four cases as the float version:
                // empty, swapped full-length, self-difference and offset.
                energyDiffDouble2 = Basic.EnergyDiff_IPP(new double[0], 0, new double[0], 0, 0);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(double[] source1, int index1, double[] source2, int index2, int count); test #1");

            testFlag = true;
            try
            {
                energyDiffDouble2 = Basic.EnergyDiff_IPP(sourceDouble2, 0, sourceDouble1, 0, sourceDouble1.Length);
                if (Math.Abs(energyDiffDouble2 - energyDiffDouble) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(double[] source1, int index1, double[] source2, int index2, int count); test #2");

            testFlag = true;
            try
            {
                energyDiffDouble2 = Basic.EnergyDiff_IPP(sourceDouble1, 2, sourceDouble1, 2, sourceDouble1.Length - 2);
                if (Math.Abs(energyDiffDouble2) > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(double[] source1, int index1, double[] source2, int index2, int count); test #3");

            testFlag = true;
            try
            {
                energyDiffDouble2 = Basic.EnergyDiff_IPP(sourceDouble1, 0, sourceDouble2, sourceDouble2.Length - 1, 1);
                if (Math.Abs(energyDiffDouble2 -
                    (sourceDouble1[0] - sourceDouble2[sourceDouble2.Length - 1]) * (sourceDouble1[0] - sourceDouble2[sourceDouble2.Length - 1]))
                    > 0.00001)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("EnergyDiff_IPP(double[] source1, int index1, double[] source2, int index2, int count); test #4");

            return 3;
        }
        
        /// <summary>
        /// Tests four amplitude overloads, whole and windowed, for float and double. Amplitude is
        /// expected to be max − min of the samples used, so it is zero for a single sample and
        /// never negative.
        /// </summary>
        public static int testAmplitude_IPP(ref List<string> autoTestResult)
        {
            bool testFlag = true;

            float[] sourceFloat1 = new float[] { 1.45f, 3.484f, -5.97f, 1.11f, -2.64f, 7.464f, -5.49f, 4.564f, 4.54f, -0.15f };
            float[] sourceFloat2 = new float[10];
            double[] sourceDouble1 = new double[] { 1.45, 3.484, -5.97, 1.11, -2.64, 7.464, -5.49, 4.564, 4.54, -0.15 };
            double[] sourceDouble2 = new double[10];

            float amplitudeFloat = 0f, minFloat = 0f, maxFloat = 0f;
            float minFloat2 = 0f, maxFloat2 = 0f, amplitudeFloat2 = 0f;
            double amplitudeDouble = 0, minDouble = 0, maxDouble = 0;
            double minDouble2 = 0, maxDouble2 = 0, amplitudeDouble2 = 0;

            Random rnd = new Random();
            // On the first pass, min and max are seeded from element 0; later passes only widen
            // them. The amplitudes are recomputed on every pass, so their values after the last
            // pass cover all ten elements. For the fixed data: 7.464 − (−5.97) = 13.434.
            for (int i = 0; i < sourceFloat1.Length; i++)
            {
                // The random samples lie in [0, 1), so their expected amplitude is below 1. The
                // float array is a separate draw, not a copy of the double one.
                sourceFloat2[i] = (float)rnd.NextDouble();
                sourceDouble2[i] = rnd.NextDouble();

                if (i == 0)
                {
                    minDouble = sourceDouble1[0];
                    maxDouble = minDouble;

                    minFloat = sourceFloat1[0];
                    maxFloat = minFloat;

                    minDouble2 = sourceDouble2[0];
                    maxDouble2 = minDouble2;

                    minFloat2 = sourceFloat2[0];
                    maxFloat2 = minFloat2;
                }
                else
                {
                    if (sourceFloat1[i] < minFloat) minFloat = sourceFloat1[i];
                    if (sourceFloat1[i] > maxFloat) maxFloat = sourceFloat1[i];

                    if (sourceDouble1[i] < minDouble) minDouble = sourceDouble1[i];
                    if (sourceDouble1[i] > maxDouble) maxDouble = sourceDouble1[i];

                    if (sourceFloat2[i] < minFloat2) minFloat2 = sourceFloat2[i];
                    if (sourceFloat2[i] > maxFloat2) maxFloat2 = sourceFloat2[i];

                    if (sourceDouble2[i] < minDouble2) minDouble2 = sourceDouble2[i];
                    if (sourceDouble2[i] > maxDouble2) maxDouble2 = sourceDouble2[i];
                }
                amplitudeFloat = maxFloat - minFloat;
                amplitudeFloat2 = maxFloat2 - minFloat2;

                amplitudeDouble = maxDouble - minDouble;
                amplitudeDouble2 = maxDouble2 - minDouble2;
            }

            autoTestResult.Add("Amplitude_IPP test called");
            autoTestResult.Add("Amplitude_IPP 4 overloads");

            testFlag = true;
            try
            {
                float Amplitude = Basic.Amplitude_IPP(sourceFloat1);
                if (Math.Abs(Amplitude - amplitudeFloat) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source); test #1");

            testFlag = true;
            try
            {
                float Amplitude = Basic.Amplitude_IPP(sourceFloat2);
                if (Math.Abs(Amplitude - amplitudeFloat2) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source); test #2");

            testFlag = true;
            try
            {
                // A one-element array has equal min and max, so the amplitude must be 0.
                float Amplitude = Basic.Amplitude_IPP(new float[] { 1.5f });
                if (Math.Abs(Amplitude) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source); test #3");

            testFlag = true;
            try
            {
                // Empty input must not throw. The returned value is ignored.
                float Amplitude = Basic.Amplitude_IPP(new float[0]);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source); test #4");

            //double

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(sourceDouble1);
                if (Math.Abs(Amplitude - amplitudeDouble) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source); test #1");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(sourceDouble2);
                if (Math.Abs(Amplitude - amplitudeDouble2) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source); test #2");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(new double[] { 1.5 });
                if (Math.Abs(Amplitude) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source); test #3");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(new double[0]);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source); test #4");

            testFlag = true;
            try
            {
                // A full-length window must equal the whole-array amplitude of 13.434 for the
                // fixed data.
                float Amplitude = Basic.Amplitude_IPP(sourceFloat1, 0, sourceFloat1.Length);
                if (Math.Abs(Amplitude - amplitudeFloat) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                // With two elements, max − min equals the absolute difference of elements 3 and 4,
                // whichever of the two is larger.
                float Amplitude = Basic.Amplitude_IPP(sourceFloat2, 3, 2);
                if (Math.Abs(Amplitude - (Math.Abs((sourceFloat2[3]) - (sourceFloat2[4])))) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                float Amplitude = Basic.Amplitude_IPP(new float[] { 1.5f }, 0, 1);
                if (Math.Abs(Amplitude) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source, int index, int count); test #3");

            testFlag = true;
            try
            {
                // An empty array with count 0 must not throw; nothing is compared.
                float Amplitude = Basic.Amplitude_IPP(new float[0], 0, 0);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(float[] source, int index, int count); test #4");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(sourceDouble1, 0, sourceDouble1.Length);
                if (Math.Abs(Amplitude - amplitudeDouble) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source, int index, int count); test #1");

            testFlag = true;
            try
            {
                // Double windowed cases repeat the float ones: full length, two random elements, a
                // single element, and empty.
                double Amplitude = Basic.Amplitude_IPP(sourceDouble2, 3, 2);
                if (Math.Abs(Amplitude - (Math.Abs((sourceDouble2[3]) - (sourceDouble2[4])))) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source, int index, int count); test #2");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(new double[] { 1.5 }, 0, 1);
                if (Math.Abs(Amplitude) > 0.00001) testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source, int index, int count); test #3");

            testFlag = true;
            try
            {
                double Amplitude = Basic.Amplitude_IPP(new double[0], 0, 0);
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("Amplitude_IPP(double[] source, int index, int count); test #4");

            return 4;
        }

        /// <summary>
        /// Checks Amplitude_Accum against CalcMinMax_IPP run on the same data. The case passes if
        /// the returned amplitude matches and the two ref arguments come back as the reference min
        /// and max indices.
        /// </summary>
        public static int testAmplitude_Accum(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Amplitude_Accum test called");
            autoTestResult.Add("Amplitude_Accum 1 overloads");

            float[] sourceFloat1 = new float[] { 1.45f, 3.484f, -5.97f, 1.11f, -2.64f, 7.464f, -5.49f, 4.564f, 4.54f, -0.15f };
            float[] sourceFloat2 = new float[10];
            // 200 random samples, of which only the windows around positions 87..95 are read.
            float[] sourceFloat3 = new float[200];

            float amplitudeFloat = 0f, amplitudeFloat2 = 0f, amplitudeFloat3 = 0f, amplitudeFloat4 = 0f, amplitudeFloat5 = 0f, amplitudeFloat6 = 0f;
            int minFloatInd = 0, maxFloatInd = 0;
            int minFloat2Ind = 0, maxFloat2Ind = 0;
            int minFloat3Ind = 0, maxFloat3Ind = 0;
            int minFloat4Ind = 0, maxFloat4Ind = 0;
            int minFloat5Ind = 0, maxFloat5Ind = 0;
            int minFloat6Ind = 0, maxFloat6Ind = 0;

            Random rnd = new Random();
            for (int i = 0; i < sourceFloat1.Length; i++)
                sourceFloat2[i] = (float)rnd.NextDouble();
            for (int i = 0; i < sourceFloat3.Length; i++)
                sourceFloat3[i] = (float)rnd.NextDouble();

            // Each pair of start and end values is passed unchanged to Amplitude_Accum. The
            // reference call shifts the start by +1 when IsLeft is false and by −1 when IsLeft is
            // true.
            int beg1_1 = 2, end1_1 = 8;
            int beg1_2 = 4, end1_2 = 7;
            int beg2_1 = 2, end2_1 = 8;
            int beg2_2 = 4, end2_2 = 7;
            int beg3_1 = 87, end3_1 = 95;
            int beg3_2 = 87, end3_2 = 95;


            // Example: for beg1_1 = 2 and end1_1 = 8 the reference is CalcMinMax_IPP(sourceFloat1,
            // 3, 8). These reference calls sit outside any try, so an exception from them leaves
            // the method without adding any case lines.
            Basic.CalcMinMax_IPP(sourceFloat1, beg1_1 + 1, end1_1, out minFloatInd, out maxFloatInd);
            // The expected amplitude is taken from the values at the returned indices, so it is
            // the peak-to-peak value of the span the reference searched.
            amplitudeFloat = sourceFloat1[maxFloatInd] - sourceFloat1[minFloatInd];

            Basic.CalcMinMax_IPP(sourceFloat1, beg1_2 - 1, end1_2, out minFloat2Ind, out maxFloat2Ind);
            amplitudeFloat2 = sourceFloat1[maxFloat2Ind] - sourceFloat1[minFloat2Ind];

            Basic.CalcMinMax_IPP(sourceFloat2, beg2_1 + 1, end2_1, out minFloat3Ind, out maxFloat3Ind);
            amplitudeFloat3 = sourceFloat2[maxFloat3Ind] - sourceFloat2[minFloat3Ind];

            Basic.CalcMinMax_IPP(sourceFloat2, beg2_2 - 1, end2_2, out minFloat4Ind, out maxFloat4Ind);
            amplitudeFloat4 = sourceFloat2[maxFloat4Ind] - sourceFloat2[minFloat4Ind];

            Basic.CalcMinMax_IPP(sourceFloat3, beg3_1 + 1, end3_1, out minFloat5Ind, out maxFloat5Ind);
            amplitudeFloat5 = sourceFloat3[maxFloat5Ind] - sourceFloat3[minFloat5Ind];

            Basic.CalcMinMax_IPP(sourceFloat3, beg3_2 - 1, end3_2, out minFloat6Ind, out maxFloat6Ind);
            amplitudeFloat6 = sourceFloat3[maxFloat6Ind] - sourceFloat3[minFloat6Ind];
            
            // A mismatch is raised as an Exception so that the same catch records it. The failure
            // line then carries either "Error in calculations!" or the library's own exception
            // message.
            try
            {//1
                // Both ref values start at −1. Amplitude_Accum must overwrite them with the min
                // index (beg) and max index (end) to pass.
                int beg = -1, end = -1;
                float amplitude = Basic.Amplitude_Accum(sourceFloat1, beg1_1, end1_1, false, ref beg, ref end);
                // Three conditions must all hold: the amplitude is within 1e-5, beg equals the
                // reference min index, and end equals the reference max index.
                if (Math.Abs(amplitude - amplitudeFloat) > 0.00001 || beg != minFloatInd || end != maxFloatInd)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #1 (" + ex.Message + ")");
            }

            try
            {//2
                int beg = -1, end = -1;
                // IsLeft true: the reference for this case started one position earlier, at beg1_2
                // − 1 = 3.
                float amplitude = Basic.Amplitude_Accum(sourceFloat1, beg1_2, end1_2, true, ref beg, ref end);
                if (Math.Abs(amplitude - amplitudeFloat2) > 0.00001 || beg != minFloat2Ind || end != maxFloat2Ind)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #2 (" + ex.Message + ")");
            }

            try
            {//3
                int beg = -1, end = -1;
                // The random ten-element array uses the same start and end values as the fixed
                // one, so these cases check the index handling on data whose extremes change
                // between runs.
                float amplitude = Basic.Amplitude_Accum(sourceFloat2, beg2_1, end2_1, false, ref beg, ref end);
                if (Math.Abs(amplitude - amplitudeFloat3) > 0.00001 || beg != minFloat3Ind || end != maxFloat3Ind)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #3 (" + ex.Message + ")");
            }

            try
            {//4
                int beg = -1, end = -1;
                float amplitude = Basic.Amplitude_Accum(sourceFloat2, beg2_2, end2_2, true, ref beg, ref end);
                if (Math.Abs(amplitude - amplitudeFloat4) > 0.00001 || beg != minFloat4Ind || end != maxFloat4Ind)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #4 (" + ex.Message + ")");
            }

            try
            {//5
                int beg = -1, end = -1;
                // The 200-element cases use a start far from 0, so a start index that is handled
                // wrongly would show up as index mismatches.
                float amplitude = Basic.Amplitude_Accum(sourceFloat3, beg3_1, end3_1, false, ref beg, ref end);
                if (Math.Abs(amplitude - amplitudeFloat5) > 0.00001 || beg != minFloat5Ind || end != maxFloat5Ind)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #5 (" + ex.Message + ")");
            }

            try
            {//6
                int beg = -1, end = -1;
                float amplitude = Basic.Amplitude_Accum(sourceFloat3, beg3_2, end3_2, true, ref beg, ref end);
                if (Math.Abs(amplitude - amplitudeFloat6) > 0.00001 || beg != minFloat6Ind || end != maxFloat6Ind)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Amplitude_Accum(float[] source, int index, int count, bool IsLeft, ref int tmin, ref int tmax) in test #6 (" + ex.Message + ")");
            }

            // Returns 1, the overload count announced in the header line.
            return 1;
        }

        /// <summary>
        /// Tests the List&lt;float&gt; overload of CalcMinMax, which reports the positions of the
        /// minimum and maximum through out parameters. Two lists check an interior extreme and
        /// extremes at both ends.
        /// </summary>
        public static int testCalcMinMax(ref List<string> autoTestResult)
        {
            bool testFlag = true;

            int[][] sourceInt = new int[2][];
            sourceInt[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            sourceInt[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };

            List<float>[] sourceFloat1 = new List<float>[2];
            // The minimum is −5.11 at index 8 and the maximum is 8.7 at index 4. The repeated
            // values −3.4 and 4.4 are not extremes, so ties do not affect the expected indices.
            sourceFloat1[0] = new List<float>() { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            // The minimum −9.99 is at index 0 and the maximum 11.75 is at index 9, so the search
            // must include both the first and the last element.
            sourceFloat1[1] = new List<float>() { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };

            float[][] sourceFloat = new float[2][];
            sourceFloat[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            sourceFloat[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };

            double[][] sourceDouble = new double[2][];
            sourceDouble[0] = new double[] { Math.PI, Math.E, 0d, 1.2d, -2.9d, -3.1d, 5.48d, 6.07d, -5.04d, 0.000001d };
            sourceDouble[1] = new double[] { -6.4d, 2.1d, -3.999d, 4.1d, Math.PI, -1.25d, Math.E, 6.25d, -5.4d, 1.11d };
            byte[] desirePeak = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("CalcMinMax test called");
            autoTestResult.Add("CalcMinMax 1 overloads");

            testFlag = true;
            try
            {
                int tmin, tmax;
                Basic.CalcMinMax(sourceFloat1[0], out tmin, out tmax);
                // Indices are compared exactly: tmin must be 8 and tmax must be 4.
                if (tmin != 8 || tmax != 4)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("CalcMinMax(List<float> source, out int tmin, out int tmax); test #1");

            testFlag = true;
            try
            {
                int tmin, tmax;
                Basic.CalcMinMax(sourceFloat1[1], out tmin, out tmax);
                // For the second list the expected indices are 0 for the minimum and 9 for the
                // maximum.
                if (tmin != 0 || tmax != 9)
                    testFlag = false;
            }
            catch
            {
                testFlag = false;
            }
            if (!testFlag) autoTestResult.Add("CalcMinMax(List<float> source, out int tmin, out int tmax); test #2");
            
            // Returns 1, matching the single overload reported in the header line.
            return 1;
        }
    }
}

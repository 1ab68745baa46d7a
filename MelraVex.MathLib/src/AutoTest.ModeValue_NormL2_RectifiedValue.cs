/*
 * Runs self-checks on the Basic routines for mode value, L2 norm, L2 norm of a difference and
 * rectified value, writing failures into the caller's list. Each test method builds its input
 * signals from fixed literals, a seeded generator or an unseeded one. It gets expected values
 * either as literals or from a plain C# reference loop written here. It calls each Basic overload
 * inside try/catch and appends a descriptive line only when the result misses the expectation by
 * more than 1e-5, an exact check fails, or an exception occurs. The methods share no state except
 * that list, and each returns a constant overload count.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Represents class for autotesting basic mathematical procedures.
    /// <para>Представляет класс для автотестирования базовых математических процедур.</para>
    /// </summary>
    public static partial class AutoTest
    {
        #region Auto test of basic functions
        //tested functions: _ModeValue_1_, _ModeValue_2_, _ModeValue_3_
        /// <summary>
        /// Automatically testings the procedures ModeValue.
        /// <para>Автоматически тестирует процедуры ModeValue.</para>
        /// </summary>
        /// <returns>The number of successfully tested procedures <para>Число успешно протестированных процедур.</para></returns>
        public static int testModeValue(ref List<string> autoTestResult)
        {
            // testPassed is true while a check passes and is cleared on a mismatch or any exception,
            // so "!testPassed" means the check failed. Each test resets it to true first, so one
            // failure does not carry into the next test.
            bool testPassed = true;
            //простой тестовый сигнал
            float[] source = new float[] { -0.20f, 0.21f, 0.23f, 0.25f, 0.27f, 0.29f, 0.31f, 0.33f, 0.35f, 0.37f };

            // Two header lines go first: one marks that the ModeValue checks ran and one gives the
            // overload count. Failure lines follow them. All eight fixed-source checks below share
            // the source array: one value below zero, then a ramp from 0.21 to 0.37 in steps of
            // 0.02. Each is compared with a fixed literal.
            autoTestResult.Add("ModeValue test called");
            autoTestResult.Add("ModeValue 3 overloads"); 
            //ModeValue 1
            #region ModeValue 1
            //test #1
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                // With slices of width 0.1 starting at 0, five samples (0.21 to 0.29) fall in
                // [0.2, 0.3) and four (0.31 to 0.37) in [0.3, 0.4). The value -0.20 lies below
                // min. The expected 0.25 is the midpoint of the fuller slice.
                Basic.ModeValue(source, 0, 0.38f, 0.1f, out tMeanValue);
                // The comparison runs in double: tMeanValue is widened and the literal is a
                // double, so the 1e-5 tolerance absorbs float rounding of the result.
                if ((Math.Abs(tMeanValue - 0.25) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false;  }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal); test #1");

            //test #2
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                // min -0.25 is just below the only negative sample, so -0.20 is the sole value in
                // the lowest 0.15-wide slice [-0.25, -0.10). The check expects exactly that sample
                // value back.
                Basic.ModeValue(source, -0.25f, 0.27f, 0.15f, out tMeanValue);
                if ((Math.Abs(tMeanValue - (-0.2)) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal); test #2");            

            //test #3
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                // min 0.25 excludes -0.20, 0.21 and 0.23, leaving the seven samples from 0.25 to
                // 0.37 inside [0.25, 0.41].
                Basic.ModeValue(source, 0.25f, 0.41f, 0.1f, out tMeanValue);
                if ((Math.Abs(tMeanValue - 0.29) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal); test #3");  
            
            //test #4
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                // Degenerate range with min equal to max. The check expects 0 rather than an
                // exception, and any exception is recorded as a failure.
                Basic.ModeValue(source, 0.0f, 0.0f, 0.2f, out tMeanValue);
                if ((Math.Abs(tMeanValue - 0.0) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal); test #4"); 
            #endregion
            //ModeValue 2
            #region ModeValue 2
            //test #1
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                float tSpread = 0.0f;
                // The two-output overload also returns spread. With min 0.1 and max 0.331 only the
                // samples from 0.21 to 0.33 are inside the range, and both outputs are compared
                // with fixed literals.
                Basic.ModeValue(source, 0.1f, 0.331f, 0.15f, out tMeanValue, out tSpread);
                if ((Math.Abs(tMeanValue - 0.22) > 0.00001)
                    || (Math.Abs(tSpread - 0.2) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread); test #1");

            //test #2
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                float tSpread = 0.0f;
                // The range -0.25 to 0.39 takes in every sample of source, including the negative
                // one.
                Basic.ModeValue(source, -0.25f, 0.39f, 0.15f, out tMeanValue, out tSpread);
                if ((Math.Abs(tMeanValue - 0.27) > 0.00001)
                    || (Math.Abs(tSpread - 0.7) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread); test #2");

            //test #3
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                float tSpread = 0.0f;
                // A step of 0.08 over [0.2, 0.34] gives narrower slices; 0.35 and 0.37 lie above
                // max and -0.20 below min.
                Basic.ModeValue(source, 0.2f, 0.34f, 0.08f, out tMeanValue, out tSpread);
                if ((Math.Abs(tMeanValue - 0.24) > 0.00001)
                    || (Math.Abs(tSpread - 0.4) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread); test #3");  
            
            //test #4
            testPassed = true;
            try
            {
                float tMeanValue = 0.0f;
                float tSpread = 0.0f;
                // Same degenerate range as test #4 of the first overload; both outputs are
                // expected to be zero.
                Basic.ModeValue(source, 0.0f, 0.0f, 0.2f, out tMeanValue, out tSpread);
                if ((Math.Abs(tMeanValue - 0.0) > 0.00001)
                    || (Math.Abs(tSpread - 0.0) > 0.00001)) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread); test #4");
            #endregion

            //ModeValue 3
            #region ModeValue 3
            //test #1
            int count = 300;
            float[] signal = new float[count];
            // Random(0) is seeded, so the ramp noise and the four expected results below are the
            // same on every run. The other test methods in this class use unseeded generators.
            Random rnd = new Random(0);
            // Each sample is i - 150 plus a fraction in [0, 1), so index i lands in the unit
            // interval starting at i - 150. Here count / 2 is integer division.
            for (int i = 0; i < count; i++) signal[i] = (float)rnd.NextDouble() + (i - count / 2);
            // The overwrites move 30 samples that sat near -120 to -91 up to 30. The next line
            // moves 60 samples from the upper half to -55. The samples at 155 to 164 stay in the
            // same 75-wide slice when set to 30.
            for (int i = 30; i < 60; i++) signal[i] = 30.0f;
            for (int i = 210; i < 270; i++) signal[i] = -55.0f;
            for (int i = 155; i < 165; i++) signal[i] = 30.0f;
            // min -150, max 150 and step 75.0 split the range into four 75-wide slices. count /
            // 4.0 is floating division, while -count / 2 is integer division and exact for 300.
            float min11 = -count / 2, max11 = count / 2, step11 = (float)(count / 4.0);
            int[] counts11 = null;
            int modePos11 = 1;
            // The expected share 0.45 = (60 + 75) / 300. The slice [-75, 0) holds the 75 ramp
            // samples with i from 75 to 149 plus the 60 samples set to -55, 135 of 300. That beats
            // the other three slices, which hold 45, 90 and 30. The check compares this value with
            // the spread output and expects position 1.
            float meanVal11 = (60 + count / 4) / (float)count;

            float[] signal2 = new float[count];
            // signal2 continues the same seeded sequence, so its noise depends on the draws
            // already taken for signal.
            for (int i = 0; i < count; i++) signal2[i] = (float)rnd.NextDouble() + i;
            for (int i = 30; i < 60; i++) signal2[i] = 30.0f;
            for (int i = 130; i < 180; i++) signal2[i] = 100.0f;
            // Range [0, 260] with step 130 gives two slices; ramp samples with i from 260 upward
            // lie above max.
            float min12 = 0, max12 = count - 40, step12 = (float)((count - 40.0) / 2.0);
            int[] counts12 = null;
            int modePos12 = 0;
            // Expected 180 / 300 = 0.6. The slice [0, 130) holds the 130 ramp samples with i below
            // 130 (the plateau at 30 stays inside it) plus the 50 samples set to 100. The upper
            // slice keeps only the 80 ramp samples from i = 180 to 259.
            float meanVal12 = (float)(180.0 / count);

            float[] signal3 = new float[count];
            // signal3 is 150 samples at 160 followed by 150 at 140, with no noise.
            for (int i = 0; i < count / 2; i++) signal3[i] = (float)(count / 2 + 10.0);
            for (int i = count / 2; i < count; i++) signal3[i] = (float)(count / 2 - 10.0);
            // Two 150-wide slices over [0, 300] receive 150 samples each, an equal split. The test
            // expects position 1 and a share of 0.5.
            float min13 = 0, max13 = count, step13 = (float)(count / 2.0);
            int[] counts13 = null;
            int modePos13 = 1;
            float meanVal13 = 0.5f;

            float[] signal4 = new float[count];
            // signal4 holds only -150 and 150, exactly the min and max of the range below. Step
            // 150 gives slices [-150, 0) and [0, 150). The test expects position 2 with share 0.5,
            // so the half lying exactly at max is expected in the slot after those two.
            for (int i = 0; i < count / 2; i++) signal4[i] = -count / 2;
            for (int i = count / 2; i < count; i++) signal4[i] = count / 2;
            float min14 = -count / 2, max14 = count / 2, step14 = count / 2;
            int[] counts14 = null;
            int modePos14 = 2;
            float meanVal14 = 0.5f;
            // Unlike the earlier checks, a mismatch throws, so the catch writes one entry per
            // test. The entry holds either this message or the message of an exception from
            // ModeValue. Comparisons use exact float equality, so the expected shares must match
            // the computed ones bit for bit.
            try
            {
                // counts11 and modePos11 are out arguments, so their initial values above are
                // overwritten and play no part in the check.
                Basic.ModeValue(signal, min11, max11, step11, out var tMeanVal11, out var tSpread11, out counts11, out modePos11);
                if ((modePos11 != 1) || (tSpread11 != meanVal11))
                    throw (new Exception("Error in calculations!"));
            }
            catch (Exception e)
            { autoTestResult.Add(string.Format("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread, out int[] counts, out int modePos) in test #1 ({0})", e.Message)); }
            try
            {
                Basic.ModeValue(signal2, min12, max12, step12, out var tMeanVal12, out var tSpread12, out counts12, out modePos12);
                if ((modePos12 != 0) || (tSpread12 != meanVal12))
                    throw (new Exception("Error in calculations!"));
            }
            catch (Exception e)
            { autoTestResult.Add(string.Format("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread, out int[] counts, out int modePos) in test #2 ({0})", e.Message)); }
            try
            {
                Basic.ModeValue(signal3, min13, max13, step13, out var tMeanVal13, out var tSpread13, out counts13, out modePos13);
                if ((modePos13 != 1) || (tSpread13 != meanVal13))
                    throw (new Exception("Error in calculations!"));
            }
            catch (Exception e)
            { autoTestResult.Add(string.Format("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread, out int[] counts, out int modePos) in test #3 ({0})", e.Message)); }
            try
            {
                Basic.ModeValue(signal4, min14, max14, step14, out var tMeanVal14, out var tSpread14, out counts14, out modePos14);
                if ((modePos14 != 2) || (tSpread14 != meanVal14))
                    throw (new Exception("Error in calculations!"));
            }
            catch (Exception e)
            { autoTestResult.Add(string.Format("ModeValue(float[] source, float min, float max, float step, out float meanVal, out float spread, out int[] counts, out int modePos) in test #4 ({0})", e.Message)); }
            #endregion
            // The returned count is a constant; failures show only as entries in autoTestResult.
            return 3; //число версий перегрузки успешно протестированной функции
        }


        //tested functions: _NormL2_Prc (2,4 и т.д.)
        /// <summary>
        /// Automatically testings the procedures NormL2_Prc.
        /// <para>Автоматически тестирует процедуры NormL2_Prc.</para>
        /// </summary>
        /// <returns>The number of successfully tested procedures <para>Число успешно протестированных процедур.</para></returns>
        public static int testNormL2_Prc(ref List<string> autoTestResult)
        {
            // len is fixed at 15 here. The signal comes from an unseeded Random, so values in [-5,
            // 5) differ on every run.
            int len = 15;
            bool testPassed = true;

            // -------------------------------------------
            // Test NormL2_Prc: calculate in C# for reference

            var signal = new float[len];
            var random = new Random();
            for (var i = 0; i < len; i++)
            {
                signal[i] = (float)(random.NextDouble() * 10 - 5);
            }

            // Через NormL2_Prc посчитаем на с#
            var autoTest = new double[len, len + 1];
            // autoTest[i, j] is the L2 norm of the window that starts at i with length j, cut at
            // the array end: count = i + j is an end index clamped to the array length. For len
            // 15, autoTest[13, 15] covers only signal[13] and signal[14], and any j of 0 gives 0.
            for (var i = 0; i < len; i++)
            {
                for (var j = 0; j < (len + 1); j++)
                {
                    var count = i + j;
                    if (count > signal.Length) count = signal.Length;
                    for (var c = i; c < count; c++)
                    {
                        var cur = signal[c];
                        // cur * cur is a float product added to the double cell, so the reference
                        // carries the float rounding of each square.
                        autoTest[i, j] += cur * cur;
                    }
                    autoTest[i, j] = Math.Sqrt(autoTest[i, j]);
                }
            }



            autoTestResult.Add("NormL2_Prc test called");
            autoTestResult.Add("NormL2_Prc 1 overloads");
            //test #1
            testPassed = true;
            try
            {
                // Index 0 with count len covers the whole signal and is compared with autoTest[0,
                // len].
                var result = Basic.NormL2_Prc(signal, 0, len);
                if (Math.Abs(result - autoTest[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_Prc(float[] source, int index, int count); test #1 (len = " + len.ToString() + ")");
            //test #2
            testPassed = true;
            try
            {
                // An empty array with index and count 0 is expected to give exactly 0 rather than
                // throw.
                var result = Basic.NormL2_Prc(new float[0], 0, 0);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_Prc(float[] source, int index, int count); test #2 (len = " + len.ToString() + ")");
            //test #3
            testPassed = true;
            try
            {
                // Here count is the start index passed to NormL2_Prc; 0.3 * 15 becomes 4. With the
                // count argument still len, the window runs past the end. The reference clips to
                // signal[4..14], so the routine is expected to give the clipped result.
                int count = Convert.ToInt32(0.3 * len);
                var result = Basic.NormL2_Prc(signal, count, len);
                if (Math.Abs(result - autoTest[count, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_Prc(float[] source, int index, int count); test #3 (len = " + len.ToString() + ")");
            //test #4
            testPassed = true;
            try
            {
                int count = 2;
                // Start index 2 with count 15 again runs past the end; the reference autoTest[2,
                // 15] covers signal[2..14].
                var result = Basic.NormL2_Prc(signal, count, len);
                if (Math.Abs(result - autoTest[count, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_Prc(float[] source, int index, int count); test #4 (len = " + len.ToString() + ")");
            // Constant count of checked overloads, independent of the outcome above.
            return 1; //число версий перегрузки успешно протестированной функции
        }


        /// <summary>
        /// Automatically testings the procedures NormL2_IPP.
        /// <para>Автоматически тестирует процедуры NormL2_IPP.</para>
        /// </summary>
        /// <returns>The number of successfully tested procedures <para>Число успешно протестированных процедур.</para></returns>
        public static int testNormL2_IPP(ref List<string> autoTestResult, int len)
        {
            bool testPassed = true;

            // -------------------------------------------
            // Test NormL2_IPP: calculate in C# for reference

            var signal = new float[len];
            // signal and signal_d are drawn separately from one unseeded Random, so the double
            // data is not a widened copy of the float data. Each overload family is checked
            // against its own table.
            var signal_d = new double[len];
            var random = new Random();
            for (var i = 0; i < len; i++)
            {
                signal[i] = (float)(random.NextDouble() * 10 - 5);
            }
            for (var i = 0; i < len; i++)
            {
                signal_d[i] = random.NextDouble() * 10 - 5;
            }

            // Через NormL2_Prc посчитаем на с#
            var autoTest = new float[len, len + 1];
            // autoTest sums squares in float and stores the root back as float, while autoTest_d
            // stays in double. Cells mean the same as in testNormL2_Prc: start i, length j,
            // clipped at len.
            var autoTest_d = new double[len, len + 1];
            for (var i = 0; i < len; i++)
            {
                for (var j = 0; j < (len + 1); j++)
                {
                    var count = i + j;
                    if (count > signal.Length) count = signal.Length;
                    for (var c = i; c < count; c++)
                    {
                        autoTest[i, j] += signal[c] * signal[c];
                        autoTest_d[i, j] += signal_d[c] * signal_d[c];
                    }
                    autoTest[i, j] = (float)Math.Sqrt(autoTest[i, j]);
                    autoTest_d[i, j] = Math.Sqrt(autoTest_d[i, j]);
                }
            }



            autoTestResult.Add("NormL2_IPP test called");
            autoTestResult.Add("NormL2_IPP 6 overloads"); 
            #region NormL2_IPP #1
            testPassed = true;
            try
            {
                // The whole-array float overload is compared with the full-length window
                // autoTest[0, len].
                var result = Basic.NormL2_IPP(signal);
                if (Math.Abs(result - autoTest[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                // Empty input is expected to give exactly 0.
                var result = Basic.NormL2_IPP(new float[0]);
                if (result != 0.0f) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source); test #2  (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                // A zero-filled array of length len is expected to give 0 within tolerance.
                var result = Basic.NormL2_IPP(new float[len]);
                if (Math.Abs(result - 0.0f) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source); test #3 (len = " + len.ToString() + ")");
            #endregion

            #region NormL2_IPP #1 double
            testPassed = true;
            try
            {
                // The double overload is checked against the double table, which was built from
                // signal_d only.
                var result = Basic.NormL2_IPP(signal_d);
                if (Math.Abs(result - autoTest_d[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new double[0]);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source); test #2 (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new double[len]);
                if (Math.Abs(result - 0.0) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source); test #3 (len = " + len.ToString() + ")");
            #endregion

            #region NormL2_IPP #2
            testPassed = true;
            try
            {
                // The count overload with count len must agree with the whole-array result.
                var result = Basic.NormL2_IPP(signal, len);
                if (Math.Abs(result - autoTest[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int count); test #1  (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new float[0], 0);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int count); test #2  (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                // Count len - 2 covers the first len - 2 elements, matching autoTest[0, len - 2].
                var result = Basic.NormL2_IPP(signal, len - 2);
                if (Math.Abs(result - autoTest[0, len - 2]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int count); test #3 (len = " + len.ToString() + ")");
            #endregion

            #region NormL2_IPP #2 double
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(signal_d, len);
                if (Math.Abs(result - autoTest_d[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int count); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new double[0], 0);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int count); test #2  (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(signal_d, len - 2);
                if (Math.Abs(result - autoTest_d[0, len - 2]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int count); test #3  (len = " + len.ToString() + ")");
            #endregion

            #region NormL2_IPP #3
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(signal, 0, len);
                if (Math.Abs(result - autoTest[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int index, int count); test #1  (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new float[0], 0, 0);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                // Convert.ToInt32 rounds to the nearest integer, so for len 10 the index is 3. The
                // count stays len, so the expected value is the window clipped at the end,
                // autoTest[index, len].
                int index = Convert.ToInt32(0.3 * len);
                var result = Basic.NormL2_IPP(signal, index, len);
                if (Math.Abs(result - autoTest[index, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int index, int count); test #3 (len = " + len.ToString() + ")");

            //test #4
            testPassed = true;
            try
            {
                int index = 2;
                // index and the literal 2 passed to the call are equal, so the call and the
                // reference read the same window signal[2..len-1].
                var result = Basic.NormL2_IPP(signal, 2, len);
                if (Math.Abs(result - autoTest[index, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(float[] source, int index, int count); test #4 (len = " + len.ToString() + ")");
            #endregion

            #region NormL2_IPP #3 double
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(signal_d, 0, len);
                if (Math.Abs(result - autoTest_d[0, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.NormL2_IPP(new double[0], 0, 0);
                if (result != 0.0) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

            //test #3
            testPassed = true;
            try
            {
                int index = Convert.ToInt32(0.3 * len);
                // The double family repeats the clipped-window check against autoTest_d with the
                // same rounded start index.
                var result = Basic.NormL2_IPP(signal_d, index, len);
                if (Math.Abs(result - autoTest_d[index, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int index, int count); test #3 (len = " + len.ToString() + ")");

            //test #4
            testPassed = true;
            try
            {
                int index = 2;
                var result = Basic.NormL2_IPP(signal_d, index, len);
                if (Math.Abs(result - autoTest_d[index, len]) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2_IPP(double[] source, int index, int count); test #4 (len = " + len.ToString() + ")");
            #endregion
            // Constant count of checked overloads, independent of the outcome above.
            return 6; //число версий перегрузки успешно протестированной функции
        }



        /// <summary>
        /// Automatically testings the procedures NormL2Diff_IPP.
        /// <para>Автоматически тестирует процедуры NormL2Diff_IPP.</para>
        /// </summary>
        /// <returns>The number of successfully tested procedures <para>Число успешно протестированных процедур.</para></returns>
        public static int testNormL2Diff_IPP(ref List<string> autoTestResult, int len)
        {
            bool testPassed = true;

            // -------------------------------------------
            // Test NormL2Diff_IPP: calculate in C# for reference

            var signal1 = new float[len];
            var signal2 = new float[len];
            var signal1_d = new double[len];
            var signal2_d = new double[len];
            // Four random arrays with values in [-5, 5); the float pair and the double pair are
            // unrelated draws from one unseeded generator.
            var random = new Random();
            for (var i = 0; i < len; i++)
            {
                signal1[i] = (float)(random.NextDouble() * 10 - 5);
                signal2[i] = (float)(random.NextDouble() * 10 - 5);
            }
            for (var i = 0; i < len; i++)
            {
                signal1_d[i] = random.NextDouble() * 10 - 5;
                signal2_d[i] = random.NextDouble() * 10 - 5;
            }

            // Через NormL2_Prc посчитаем на с#
            var autoTest = new float[len, len, len + 1];
            // autoTest[i, j, k] is the L2 norm of signal1[i + c] - signal2[j + c] for c below k,
            // with k cut so that neither window passes its array end.
            var autoTest_d = new double[len, len, len + 1];
            for (var i = 0; i < len; i++)
            {
                for (var j = 0; j < len; j++)
                {
                    for (var k = 0; k < (len + 1); k++)
                    {
                        var count = k;
                        // The two clamps apply in turn and the second can only shorten count
                        // further. For len 10, i = 7, j = 2, k = 5: the first clamp gives 3 (10 -
                        // 7), and j + 3 = 5 fits, so three differences are summed.
                        if (i + count > signal1.Length) count = signal1.Length - i;
                        if (j + count > signal2.Length) count = signal2.Length - j;
                        // The four nested loops take up to len * len * (len + 1) * len steps, so
                        // building the tables grows with the fourth power of len.
                        for (var c = 0; c < count; c++)
                        {
                            var z = signal1[i + c] - signal2[j + c];
                            autoTest[i, j, k] += z * z;
                            var z_d = signal1_d[i + c] - signal2_d[j + c];
                            autoTest_d[i, j, k] += z_d * z_d;
                        }
                        autoTest[i, j, k] = (float)Math.Sqrt(autoTest[i, j, k]);
                        autoTest_d[i, j, k] = Math.Sqrt(autoTest_d[i, j, k]);
                    }
                }
            }



            autoTestResult.Add("NormL2Diff_IPP test called");
            autoTestResult.Add("NormL2Diff_IPP 4 overloads"); 
            #region NormL2Diff_IPP #1
            testPassed = true;
            try
            {
                // Whole equal-length arrays compare with the full window autoTest[0, 0, len].
                var result = Basic.NormL2Diff_IPP(signal1, signal2);
                if (Math.Abs(autoTest[0, 0, len] - result) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2Diff_IPP(float[] x, float[] y); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                // Arrays of different lengths, one of them empty; the check expects 0.
                var result = Basic.NormL2Diff_IPP(new float[len], new float[0]);
                if (Math.Abs(0.0f - result)  > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2Diff_IPP(float[] x, float[] y); test #2 (len = " + len.ToString() + ")");
            #endregion
            #region NormL2Diff_IPP #1 double
            testPassed = true;
            try
            {
                var result = Basic.NormL2Diff_IPP(signal1_d, signal2_d);
                if (Math.Abs(autoTest_d[0, 0, len] - result) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2Diff_IPP(double[] x, double[] y); test #1 (len = " + len.ToString() + ")");

            //test #2
            testPassed = true;
            try
            {
                // The first array holds random data here, so 0 is expected only if the empty
                // second array leaves no pairs to compare.
                var result = Basic.NormL2Diff_IPP(signal1_d, new double[0]);
                if (Math.Abs(0.0 - result) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("NormL2Diff_IPP(double[] x, double[] y); test #2 (len = " + len.ToString() + ")");
            #endregion

            #region NormL2Diff_IPP #2
            testPassed = true;
            // Sweeps every start pair and every count below len; count equal to len is not
            // reached. The first failing combination is recorded with its coordinates and the
            // sweep ends, so each sweep adds at most one entry.
            for (int bX = 0; bX < len; bX++)
            {
                for (int bY = 0; bY < len; bY++)
                {
                    for (var count = 0; count < len; count++)
                    {
                        try
                        {
                            var result = Basic.NormL2Diff_IPP(signal1, bX, signal2, bY, count);
                            // Counts that run past either array end are compared with the clipped
                            // reference, so the routine is expected to shorten the count the same
                            // way.
                            if (Math.Abs(autoTest[bX, bY, count] - result) > 0.00001) testPassed = false;
                        }
                        catch { testPassed = false; }
                        if (!testPassed)
                        {
                            autoTestResult.Add("NormL2Diff_IPP(float[] x, int index1, float[] y, int index2, int count); test #1" +
                                "  bX = " + bX.ToString() + ", bY = " + bY.ToString() + ", count = " + count.ToString());
                            break;
                        }
                    }
                    // The flag is checked again at each loop level because break leaves only the
                    // innermost loop.
                    if (!testPassed) break;
                }
                if (!testPassed) break;
            }
            #endregion

            #region NormL2Diff_IPP #2 double
            // The reset lets the double sweep run even after the float sweep failed.
            testPassed = true;
            for (int bX = 0; bX < len; bX++)
            {
                for (int bY = 0; bY < len; bY++)
                {
                    for (var count = 0; count < len; count++)
                    {
                        try
                        {
                            var result = Basic.NormL2Diff_IPP(signal1_d, bX, signal2_d, bY, count);
                            if (Math.Abs(autoTest_d[bX, bY, count] - result) > 0.00001) testPassed = false;
                        }
                        catch { testPassed = false; }
                        if (!testPassed)
                        {
                            autoTestResult.Add("NormL2Diff_IPP(double[] x, int index1, double[] y, int index2, int count); test #1" +
                                "  bX = " + bX.ToString() + ", bY = " + bY.ToString() + ", count = " + count.ToString());
                            break;
                        }
                    }
                    if (!testPassed) break;
                }
                if (!testPassed) break;
            }
            #endregion
            // Constant count of checked overloads, independent of the outcome above.
            return 4; //число версий перегрузки успешно протестированной функции
        }


        //tested functions: _RectifiedValue_1_, _RectifiedValue_2_
        /// <summary>
        /// Automatically testings the procedures RectifiedValue.
        /// <para>Автоматически тестирует процедуры RectifiedValue.</para>
        /// </summary>
        /// <returns>The number of successfully tested procedures <para>Число успешно протестированных процедур.</para></returns>
        public static int testRectifiedValue(ref List<string> autoTestResult)
        {
            // Expected values are means of absolute values. For signal1 that is (1 + 6 + 3 + 2 + 0
            // + 3) / 6 = 15 / 6 = 2.5.
            bool testPassed = true;
            #region for float
            //signals
            float[] signal1 = new float[] { 1, 6, 3, -2, 0, -3 };
            float[] signal2 = new float[] { 1.45f, 3.484f, -5.97f, 1.11f, -2.64f, 7.464f, -5.49f, 4.564f, 4.54f, -0.15f };
            float[] signal3 = new float[10];
            //calculated values
            float RectifiedVal1 = 0.0f;
            float RectifiedVal2 = 0.0f;
            float RectifiedVal3 = 0.0f;
            //random value generator
            Random random = new Random();
            for (int i = 0; i < signal1.Length; i++)
            {
                RectifiedVal1 += Math.Abs(signal1[i]);
            }
            for (int i = 0; i < signal2.Length; i++)
            {
                // signal3 is filled in the loop over signal2 because both hold 10 elements.
                // NextDouble lies in [0, 1), so these samples are non-negative.
                signal3[i] = (float)random.NextDouble();
                RectifiedVal2 += Math.Abs(signal2[i]);
                RectifiedVal3 += Math.Abs(signal3[i]);
            }
            RectifiedVal1 /= signal1.Length;
            RectifiedVal2 /= signal2.Length;
            // Dividing by signal2.Length gives the mean for signal3 because both arrays are 10
            // long.
            RectifiedVal3 /= signal2.Length;
            //testing
            autoTestResult.Add("RectifiedValue test called");
            autoTestResult.Add("RectifiedValue 2 overloads"); 
            //test #1
            testPassed = true;
            try
            {
                // The one-argument overload is compared with the mean absolute value summed above
                // in float.
                var result = Basic.RectifiedValue(signal1);
                if (Math.Abs(result - RectifiedVal1) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source); test #1");

            //test #2
            testPassed = true;
            try
            {
                var result = Basic.RectifiedValue(signal2);
                if (Math.Abs(result - RectifiedVal2) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source); test #2");

            //test #3
            testPassed = true;
            try
            {
                var result = Basic.RectifiedValue(signal3);
                if (Math.Abs(result - RectifiedVal3) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source); test #3");

            //test #4
            testPassed = true;
            try
            {
                // A single -5 is expected to give 5.
                var result = Basic.RectifiedValue(new float[] { -5.0f });
                if (Math.Abs(result - 5.0f) > 0.00001) testPassed = false;
                // The result of the empty-array call is discarded. This step only checks that the
                // call does not throw, since any exception fails test #4.
                result = Basic.RectifiedValue(new float[0]);
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source); test #4");

            //test #5
            testPassed = true;
            try
            {
                // The index overload over the full length must match the one-argument result for
                // signal1.
                var result = Basic.RectifiedValue(signal1, 0, signal1.Length);
                if (Math.Abs(result - RectifiedVal1) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source, int index, int count); test #1");

            //test #6
            testPassed = true;
            try
            {
                var result = Basic.RectifiedValue(signal2, 0, 5);
                float RectifiedVal4 = 0.0f;
                // The reference for the first five samples is computed in place, summing in float
                // and dividing by 5.
                for (int i = 0; i < 5; i++) RectifiedVal4 += Math.Abs(signal2[i]);
                RectifiedVal4 /= 5.0f;
                if (Math.Abs(result - RectifiedVal4) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source, int index, int count); test #2");

            //test #7
            testPassed = true;
            try
            {
                // A one-element window at index 3 must equal the absolute value of that sample.
                var result = Basic.RectifiedValue(signal3, 3, 1);
                if (Math.Abs(result - Math.Abs(signal3[3])) > 0.00001) testPassed = false;
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source, int index, int count); test #3");

            //test #8
            testPassed = true;
            try
            {
                var result = Basic.RectifiedValue(new float[] { -5.0f }, 0, 1);
                if (Math.Abs(result - 5.0f) > 0.00001) testPassed = false;
                // This follow-up call uses the one-argument overload on an empty array, as in test
                // #4; only the absence of an exception counts.
                result = Basic.RectifiedValue(new float[0]);
            }
            catch { testPassed = false; }
            if (!testPassed) autoTestResult.Add("RectifiedValue(float[] source, int index, int count); test #4");
            #endregion
            // Constant count of checked overloads, independent of the outcome above.
            return 2; //число версий перегрузки успешно протестированной функции
        }
        #endregion
    }
}

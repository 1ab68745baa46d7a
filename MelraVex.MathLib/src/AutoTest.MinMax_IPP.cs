/*
 * Runs self-checks on Basic's min/max routines as three static methods of the partial AutoTest
 * class: one for the index-returning min/max search, one for the maximum-value search and one for
 * the minimum-value search. Each method appends two header lines to the list the caller passes in,
 * then runs a series of checks. A check that gives a wrong result or throws appends one message
 * naming the overload and the test number; the last two methods also add the array length. A
 * passing check appends nothing, so any line after the two headers marks a failure. Each method
 * returns the number of overloads named in its header line. Inputs are either fixed literals or
 * random data with planted extremes that lie outside the random range, so every expected answer is
 * known in advance.
 */
using System;
using System.Collections.Generic;

using MelraVex.MathLib;

namespace MelraVex.MathLib
{
    //----------------------------------------------------------------------------
    public static partial class AutoTest
    {
        #region testCalcMinMax_IPP
        //--------------------------------------------------------
        public static int testCalcMinMax_IPP(ref List<string> autoTestResult)
        {

            // CalcMinMax_IPP reports positions, not values: tmin and tmax receive the indices of
            // the smallest and largest element. This flag is set back to true before each numbered
            // check. It turns false on a wrong index or on any exception, and a false flag appends
            // one failure line.
            bool testRes = true;

            // Row 0 puts the extremes inside the array: -5 at index 8 and 8 at index 4. Row 1 puts
            // them at the two ends: -9 at index 0 and 11 at index 9. Together they check interior
            // and edge positions.
            int[][] src_int = new int[][]
            {
                new int[]{0, 2, -3, 4, 8, -3, 4, 6, -5, 1},          
                new int[]{-9, 2, -3, 4, 8, -3, 4, 6, -5, 11},
            };

            // Same layout as the int rows. Row 0 has -5.11 at 8 and 8.7 at 4, and row 1 has -9.99
            // at 0 and 11.75 at 9. Row 0 repeats -3.4 (at 2 and 5) and 4.4 (at 3 and 6), and the
            // ranged checks below use it.
            float[][] src_flt = new float[][]
            {
                new float[]{0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f},          
                new float[]{-9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f},
            };

            // Row 0 has its minimum -5.04 at 8 and its maximum 6.07 at 7. Row 1 has -6.4 at 0 and
            // 6.25 at 7, and 6.25 is above both Math.PI (index 4) and Math.E (index 6).
            double[][] src_dbl = new double[][]
            {
                new double[]{3.141592653589793, 2.718281828459045, 0, 1.2,  -2.9,  -3.1,  5.48, 6.07, -5.04, 0.000001},          
                new double[]{-6.4, 2.1,-3.999,  4.1,  Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11},
            };

            autoTestResult.Add("CalcMinMax_IPP test called");
            autoTestResult.Add("CalcMinMax_IPP 6 overloads");

            #region CalcMinMax_IPP

            // (int[] source, out int tmin, out int tmax):
            //-------------------------------
            // 00
            testRes = true;
            // These two variables are shared by every call in the method, and each call overwrites
            // both through its out parameters.
            int tmin = 0, tmax = 0;
            try
            {
                // The int row 0 contains 0, 2, -3, 4, 8, -3, 4, 6, -5, 1, so the expected minimum
                // index is 8 (-5) and the expected maximum index is 4 (8).
                Basic.CalcMinMax_IPP(src_int[0], out tmin, out tmax);

                if (tmin != 8 || tmax != 4) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(int[] source, out int tmin, out int tmax); test #1 (<30)");

            //-------------------------------
            // 01
            testRes = true;
            try
            {
                // Expected indices are 0 and 9, which checks that the search reaches both the
                // first and the last slot.
                Basic.CalcMinMax_IPP(src_int[1], out tmin, out tmax);

                if (tmin != 0 || tmax != 9) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(int[] source, out int tmin, out int tmax); test #2 (<30)");


            // (float[] source, out int tmin, out int tmax)
            //-------------------------------
            // 10
            testRes = true;
            try
            {
                // The float overload must find the same positions as the int one: -5.11 at 8 and
                // 8.7 at 4.
                Basic.CalcMinMax_IPP(src_flt[0], out tmin, out tmax);

                if (tmin != 8 || tmax != 4) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(float[] source, out int tmin, out int tmax); test #1 (<30)");

            //-------------------------------
            // 11
            testRes = true;
            try
            {
                // -9.99 is at index 0 and 11.75 at index 9.
                Basic.CalcMinMax_IPP(src_flt[1], out tmin, out tmax);

                if (tmin != 0 || tmax != 9) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(float[] source, out int tmin, out int tmax); test #2 (<30)");


            // (float[] source, int index, int count, out int tmin, out int tmax)
            //-------------------------------
            // 20
            testRes = true;
            try
            {
                // A zero-length range only has to return without throwing. tmin and tmax are not
                // compared because there is no element to point at.
                Basic.CalcMinMax_IPP(src_flt[0], 0, 0, out tmin, out tmax);
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #1 (<30)");

            //-------------------------------
            // 21
            testRes = true;
            try
            {
                // A one-element range starting at 3 must report index 3 for both the minimum and
                // the maximum.
                Basic.CalcMinMax_IPP(src_flt[0], 3, 1, out tmin, out tmax);

                if (tmin != 3 || tmax != 3) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #2 (<30)");

            //-------------------------------
            // 22
            testRes = true;
            try
            {
                // Elements 0 to 4 are 0.1, 2.67, -3.4, 4.4 and 8.7, so the expected minimum index
                // is 2 and the maximum index is 4.
                Basic.CalcMinMax_IPP(src_flt[0], 0, 5, out tmin, out tmax);

                if (tmin != 2 || tmax != 4) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #3 (<30)");

            //-------------------------------
            // 23
            testRes = true;
            try
            {
                // Elements 3 to 6 are 4.4, 8.7, -3.4 and 4.4, giving a minimum at 5 and a maximum
                // at 4. The range starts at 3, yet the expected results are 5 and 4 rather than 2
                // and 1. This shows the results are positions in the whole array, not offsets from
                // index.
                Basic.CalcMinMax_IPP(src_flt[0], 3, 4, out tmin, out tmax);

                if (tmin != 5 || tmax != 4) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #4 (<30)");

            //-------------------------------
            // 24
            testRes = true;
            try
            {
                // Elements 5 and 6 are -3.4 and 4.4, so the expected answers are 5 and 6. The
                // global extremes at 8 and 4 lie outside the range and must not be picked.
                Basic.CalcMinMax_IPP(src_flt[0], 5, 2, out tmin, out tmax);


                if (tmin != 5 || tmax != 6) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #5 (<30)");


            // (double[] source, out int tmin, out int tmax)
            //-------------------------------
            // 30
            testRes = true;
            try
            {
                // The row is π, e, 0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 0.000001. Its minimum
                // -5.04 is at index 8 and its maximum 6.07 at index 7.
                Basic.CalcMinMax_IPP(src_dbl[0], out tmin, out tmax);

                if (tmin != 8 || tmax != 7) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(double[] source, out int tmin, out int tmax); test #1 (<30)");

            //-------------------------------
            // 31
            testRes = true;
            try
            {
                // The minimum -6.4 is the first element, and the maximum 6.25 is at index 7.
                Basic.CalcMinMax_IPP(src_dbl[1], out tmin, out tmax);

                if (tmin != 0 || tmax != 7) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(double[] source, out int tmin, out int tmax); test #2 (<30)");


            // (double[] source, int index, int count, out int tmin, out int tmax)
            //-------------------------------
            // 40
            testRes = true;
            try
            {
                // A zero-length range is only checked for not throwing.
                Basic.CalcMinMax_IPP(src_dbl[0], 0, 0, out tmin, out tmax);
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #1 (<30)");

            //-------------------------------
            // 41
            testRes = true;
            try
            {
                // A single element at index 3 must come back as both the minimum and the maximum.
                Basic.CalcMinMax_IPP(src_dbl[0], 3, 1, out tmin, out tmax);

                if (tmin != 3 || tmax != 3) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #2 (<30)");

            //-------------------------------
            // 42
            testRes = true;
            try
            {
                // Elements 0 to 4 are π, e, 0, 1.2 and -2.9. The maximum is the first element of
                // the range (index 0) and the minimum is its last (index 4), which checks both
                // ends of a range.
                Basic.CalcMinMax_IPP(src_dbl[0], 0, 5, out tmin, out tmax);

                if (tmin != 4 || tmax != 0) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #3 (<30)");

            //-------------------------------
            // 43
            testRes = true;
            try
            {
                // Elements 3 to 6 are 1.2, -2.9, -3.1 and 5.48, so the minimum is at 5 and the
                // maximum at 6. The whole-row extremes at 7 and 8 are outside the range.
                Basic.CalcMinMax_IPP(src_dbl[0], 3, 4, out tmin, out tmax);

                if (tmin != 5 || tmax != 6) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #4 (<30)");

            //-------------------------------
            // 44
            testRes = true;
            try
            {
                // Elements 5 and 6 are -3.1 and 5.48, giving 5 and 6.
                Basic.CalcMinMax_IPP(src_dbl[0], 5, 2, out tmin, out tmax);

                if (tmin != 5 || tmax != 6) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #5 (<30)");

            // 50
            int len = 25;
            // A 25-element byte array tests the ranged byte overload, which is the only byte form
            // tested.
            byte[] src_byt = new byte[len];
            // Seed 0 makes the filler repeat from run to run. Next(100) yields 0 to 99, so every
            // filler byte is in 10 to 109.
            Random rnd = new Random(0);
            for (int ii = 0; ii < len; ii++) src_byt[ii] = (byte)(10 + rnd.Next(100));
            // The planted bytes lie outside the filler range. 5 at index 4 and 255 at index 18 are
            // the extremes of the whole array, while 8 at index 9 and 254 at index 15 are the
            // extremes only once indices 4 and 18 are left out.
            src_byt[18] = 255; src_byt[4] = 5; src_byt[15] = 254; src_byt[9] = 8;

            // The full range from 0 expects the minimum at 4 and the maximum at 18.
            int ii_bt_t1 = 0, count_bt_t1 = src_byt.Length, tmin_bt_t1 = 4, tmax_bt_t1 = 18;
            // Index 5 with count 11 covers indices 5 to 15. That span holds 9 and 15 but not 4 or
            // 18, so the expected answers move to 9 and 15.
            int ii_bt_t2 = 5, count_bt_t2 = 11, tmin_bt_t2 = 9, tmax_bt_t2 = 15;

            try
            {
                Basic.CalcMinMax_IPP(src_byt, ii_bt_t1, count_bt_t1, out tmin, out tmax);

                // A mismatch is raised as an exception, so the single catch handles both wrong
                // indices and exceptions from the call itself. The exception's message is added to
                // the failure line.
                if (tmin_bt_t1 != tmin || tmax_bt_t1 != tmax) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcMinMax_IPP(byte[] source, int index, int count, out int tmin, out int tmax) in test #1 (< 30) ({0})", ex.Message));
            }

            try
            {
                Basic.CalcMinMax_IPP(src_byt, ii_bt_t2, count_bt_t2, out tmin, out tmax);

                if (tmin_bt_t2 != tmin || tmax_bt_t2 != tmax) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcMinMax_IPP(byte[] source, int index, int count, out int tmin, out int tmax) in test #2 (< 30) ({0})", ex.Message));
            }

            testRes = true;

            // This generator is unseeded, so the longer arrays differ on every run. The values
            // planted below lie outside the random range, so the expected indices do not depend on
            // the draws.
            Random rnd_2 = new Random();

            // Row 0 of each source array is replaced with a longer array (60 ints, 64 floats, 73
            // doubles), and the failure labels mark these checks (>30). The row 1 arrays are not
            // used after this point.
            src_int[0] = new int[60];
            for (int i = 0; i < src_int[0].Length; i++)
            {
                // Next(24) - 12 gives -12 to 11, so the planted 33 and -23 are strictly the
                // largest and smallest values.
                src_int[0][i] = rnd_2.Next(24) - 12;
            }

            src_flt[0] = new float[64];
            for (int i = 0; i < src_flt[0].Length; i++)
            {
                // The float filler lies in [-5, 5).
                src_flt[0][i] = 10 * (float)rnd_2.NextDouble() - 5;
            }

            src_dbl[0] = new double[73];
            for (int i = 0; i < src_dbl[0].Length; i++)
            {
                // The double filler lies in [-5, 5) as well.
                src_dbl[0][i] = 10 * (rnd_2).NextDouble() - 5;
            }
            // 00
            int inprev = src_int[0][34];
            // Each check saves the two slots it overwrites and restores them afterwards. Without
            // this, a planted extreme would remain and change the expected answer of the next
            // check on the same array.
            int inprev2 = src_int[0][4];
            src_int[0][34] = 33;
            src_int[0][4] = -23;
            testRes = true;
            try
            {
                // With -23 planted at index 4 and 33 at index 34, the expected indices are 4 and
                // 34.
                Basic.CalcMinMax_IPP(src_int[0], out tmin, out tmax);

                if (tmin != 4 || tmax != 34) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(int[] source, out int tmin, out int tmax); test #1 (>30)");

            src_int[0][34] = inprev;
            src_int[0][4] = inprev2;

            // 01
            inprev = src_int[0][59];
            inprev2 = src_int[0][0];
            // The extremes go in the first and last slots of the 60-element array, so the expected
            // indices are 0 and 59.
            src_int[0][59] = 33;
            src_int[0][0] = -23;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_int[0], out tmin, out tmax);

                if (tmin != 0 || tmax != 59) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(int[] source, out int tmin, out int tmax); test #2 (>30)");

            src_int[0][59] = inprev;
            src_int[0][0] = inprev2;

            // 10
            float inprevf = src_flt[0][34];
            float inprev2f = src_flt[0][4];
            src_flt[0][34] = 33;
            src_flt[0][4] = -23;
            testRes = true;
            try
            {
                // The same planting as the int check gives expected indices 4 and 34.
                Basic.CalcMinMax_IPP(src_flt[0], out tmin, out tmax);

                if (tmin != 4 || tmax != 34) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(float[] source, out int tmin, out int tmax); test #1 (>30)");

            src_flt[0][34] = inprevf;
            src_flt[0][4] = inprev2f;

            // 11
            inprevf = src_flt[0][63];
            inprev2f = src_flt[0][0];
            // 63 is the last index of the 64-element float array, so this check covers both ends.
            src_flt[0][63] = 33;
            src_flt[0][0] = -23;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_flt[0], out tmin, out tmax);

                if (tmin != 0 || tmax != 63) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(float[] source, out int tmin, out int tmax); test #2 (>30)");

            src_flt[0][63] = inprevf;
            src_flt[0][0] = inprev2f;

            // 20
            testRes = true;
            try
            {
                // A zero-length range on the long array only has to return without throwing.
                Basic.CalcMinMax_IPP(src_flt[0], 0, 0, out tmin, out tmax);
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #1 (>30)");

            // 21
            inprevf = src_flt[0][13];
            inprev2f = src_flt[0][41];
            src_flt[0][13] = -17;
            src_flt[0][41] = 18;
            // -127 at index 0 lies before the start of the range and must not be reported.
            src_flt[0][0] = -127;
            testRes = true;
            try
            {
                // Index 13 with count 131 describes a span that reaches past the 64 elements. The
                // check expects 13 and 41, the planted extremes within the array, and a thrown
                // exception is recorded as a failure.
                Basic.CalcMinMax_IPP(src_flt[0], 13, 131, out tmin, out tmax);

                if (tmin != 13 || tmax != 41) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes)
            {
                autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #2 (>30)");
            }

            src_flt[0][13] = inprevf;
            src_flt[0][41] = inprev2f;
            // Index 0 is set to 0 rather than restored, because its previous value was not saved.
            // Zero is inside the random range, so the -127 no longer affects later checks.
            src_flt[0][0] = 0;

            // 22
            inprevf = src_flt[0][13];
            inprev2f = src_flt[0][41];
            src_flt[0][13] = -17;
            src_flt[0][41] = 18;
            // Index 10 with count 32 covers indices 10 to 41. -127 at 9 and 128 at 42 sit one
            // place outside each end and exceed the planted -17 and 18. If the range were shifted
            // by one in either direction, the answer would change.
            src_flt[0][9] = -127;
            src_flt[0][42] = 128;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_flt[0], 10, 32, out tmin, out tmax);

                if (tmin != 13 || tmax != 41) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax); test #3 (>30)");

            src_flt[0][13] = inprevf;
            src_flt[0][41] = inprev2f;
            // Slots 9 and 42 are reset to -1 and 2, which are inside the random range, instead of
            // to their old values.
            src_flt[0][9] = -1;
            src_flt[0][42] = 2;

            // 30
            double inprevd = src_dbl[0][34];
            double inprev2d = src_dbl[0][4];
            src_dbl[0][34] = 33;
            src_dbl[0][4] = -23;
            testRes = true;
            try
            {
                // -23 at 4 and 33 at 34 give expected indices 4 and 34 in the 73-element double
                // array.
                Basic.CalcMinMax_IPP(src_dbl[0], out tmin, out tmax);

                if (tmin != 4 || tmax != 34) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(double[] source, out int tmin, out int tmax); test #1 (>30)");

            src_dbl[0][34] = inprevd;
            src_dbl[0][4] = inprev2d;

            // 31
            inprevd = src_dbl[0][63];
            inprev2d = src_dbl[0][0];
            // Here 63 is not the last index, because the double array has 73 elements; the check
            // covers the first slot and an interior slot.
            src_dbl[0][63] = 33;
            src_dbl[0][0] = -23;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_dbl[0], out tmin, out tmax);

                if (tmin != 0 || tmax != 63) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax_IPP(double[] source, out int tmin, out int tmax); test #2 (>30)");

            src_dbl[0][63] = inprevd;
            src_dbl[0][0] = inprev2d;

            // 40
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_dbl[0], 0, 0, out tmin, out tmax);
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #1 (>30)");

            // 41
            inprevd = src_dbl[0][13];
            inprev2d = src_dbl[0][41];
            src_dbl[0][13] = -17;
            src_dbl[0][41] = 18;
            // Index 13 with count 31 covers indices 13 to 43. -37 at 1 and 28 at 51 lie outside
            // that span and would be reported if the range limits were ignored.
            src_dbl[0][1] = -37;
            src_dbl[0][51] = 28;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_dbl[0], 13, 31, out tmin, out tmax);

                if (tmin != 13 || tmax != 41) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes)
            {
                autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #2 (>30)");
            }

            src_dbl[0][13] = inprevd;
            src_dbl[0][41] = inprev2d;
            // Slots 1 and 51 are reset to in-range values, not to the values they held before.
            src_dbl[0][1] = -1;
            src_dbl[0][51] = 2;

            // 42
            inprevd = src_dbl[0][13];
            inprev2d = src_dbl[0][41];
            src_dbl[0][13] = -17;
            src_dbl[0][41] = 18;
            // The range is again 10 to 41 (index 10, count 32). -37 sits right before the start at
            // 9, and 28 sits further out at 57.
            src_dbl[0][9] = -37;
            src_dbl[0][57] = 28;
            testRes = true;
            try
            {
                Basic.CalcMinMax_IPP(src_dbl[0], 10, 32, out tmin, out tmax);

                if (tmin != 13 || tmax != 41) testRes = false;
            }
            catch
            {
                testRes = false;
            }

            if (!testRes) autoTestResult.Add("CalcMinMax(double[] source, int index, int count, out int tmin, out int tmax); test #3 (>30)");

            src_dbl[0][13] = inprevd;
            src_dbl[0][41] = inprev2d;
            // Slots 9 and 57 are reset to 0, which is inside the random range.
            src_dbl[0][9] = 0;
            src_dbl[0][57] = 0;

            len = 400;
            // This larger byte case reuses the seed-0 generator, so its filler continues that
            // repeatable sequence. Next(150) gives filler values of 10 to 159.
            src_byt = new byte[len];
            for (int ii = 0; ii < len; ii++) src_byt[ii] = (byte)(10 + rnd.Next(150));
            // 5 at index 353 and 255 at index 277 are the extremes of the whole array. 8 at index
            // 138 and 254 at index 251 are the extremes of indices 100 to 269.
            src_byt[277] = 255; src_byt[353] = 5; src_byt[251] = 254; src_byt[138] = 8;

            ii_bt_t1 = 0; count_bt_t1 = src_byt.Length; tmin_bt_t1 = 353; tmax_bt_t1 = 277;
            // Start 100 with count 170 covers indices 100 to 269. That span holds 138 and 251 but
            // not 277 or 353.
            ii_bt_t2 = 100; count_bt_t2 = 170; tmin_bt_t2 = 138; tmax_bt_t2 = 251;

            try
            {
                Basic.CalcMinMax_IPP(src_byt, ii_bt_t1, count_bt_t1, out tmin, out tmax);

                if (tmin_bt_t1 != tmin || tmax_bt_t1 != tmax) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcMinMax_IPP(byte[] source, int index, int count, out int tmin, out int tmax) in test #1 (> 30) ({0})", ex.Message));
            }

            try
            {
                Basic.CalcMinMax_IPP(src_byt, ii_bt_t2, count_bt_t2, out tmin, out tmax);

                if (tmin_bt_t2 != tmin || tmax_bt_t2 != tmax) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcMinMax_IPP(byte[] source, int index, int count, out int tmin, out int tmax) in test #2 (> 30) ({0})", ex.Message));
            }

            #endregion

            // Six overloads were run: int[], float[] and double[] over the whole array, and the
            // ranged float[], double[] and byte[] forms.
            return 6;
        }//------------------------------------------------------
        #endregion

        #region testMaxValue_IPP
        //--------------------------------------------------------
        public static int testMaxValue_IPP(ref List<string> autoTestResult, int len)
        {
            // This generator is unseeded. Each check fills fresh random data and plants one value
            // outside the random range, so the expected maximum is exact whatever the draws. len
            // must be at least 1 for the planted writes, and at least 10 for the int part, which
            // writes index 9.
            Random rnd = new Random();

            autoTestResult.Add("MaxValue_IPP test called");
            autoTestResult.Add("MaxValue_IPP 6 overloads");

            #region MaxValue_IPP

            // float MaxValue_IPP(float[] source):
            float[] src = new float[0];
            //-------------------------------
            // 00
            bool testRes = true;
            // An empty array only has to return without throwing. The returned value is discarded.
            try { Basic.MaxValue_IPP(src); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source); test #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 01
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                // The filler lies in [-5, 5), below the planted 20.
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            src[len - 1] = 20;

            testRes = true;
            // Comparing with != needs an exact match, which works because 20, 120 and -2 are
            // exactly representable as float and double.
            try { if (Basic.MaxValue_IPP(src) != 20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 02
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            // Planting 120 in the first slot checks that the scan includes the start of the array.
            src[0] = 120;

            testRes = true;
            try { if (Basic.MaxValue_IPP(src) != 120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 03
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                // The filler lies in [-20, -10), so the planted -2 is the maximum even though
                // every value is negative.
                src[i] = 10 * (float)rnd.NextDouble() - 20;
            }
            src[len / 2] = -2;

            testRes = true;
            try { if (Basic.MaxValue_IPP(src) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source); test #4 (len = " + len.ToString() + ")");

            // float MaxValue_IPP(float[] source, int index, int count):
            //-------------------------------
            // 10
            src = new float[0];
            testRes = true;
            // An empty array with index 2 and count 3 is only checked for not throwing.
            try { Basic.MaxValue_IPP(src, 2, 3); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 11
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            src[len - 1] = 20;

            testRes = true;
            // Start len/2 with count len asks for more elements than remain after the start. For
            // len 100, that is start 50 and count 100 with only 50 elements left. The check
            // expects the last element, 20, and an exception counts as a failure.
            try { if (Basic.MaxValue_IPP(src, len / 2, len) != 20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 12
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            src[0] = 120;

            testRes = true;
            // Count 1 at index 0 limits the search to the single planted 120.
            try { if (Basic.MaxValue_IPP(src, 0, 1) != 120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source, int index, int count); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 13
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 20;
            }
            src[len / 2] = -2;

            testRes = true;
            // The full range must find the -2 planted at len/2 among all-negative filler.
            try { if (Basic.MaxValue_IPP(src, 0, len) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(float[] source, int index, int count); test #4 (len = " + len.ToString() + ")");


            // double MaxValue_IPP(double[] source):
            double[] dsrc = new double[0];
            //-------------------------------
            // 20
            testRes = true;
            // The double overloads repeat the four float checks with the same planted values and
            // positions.
            try { Basic.MaxValue_IPP(dsrc); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source); test #1 (" + "len = " + len.ToString() + ")");

            //-------------------------------
            // 21
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[len - 1] = 20;

            testRes = true;
            try { if (Basic.MaxValue_IPP(dsrc) != 20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 22
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[0] = 120;

            testRes = true;
            try { if (Basic.MaxValue_IPP(dsrc) != 120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 23
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 20;
            }
            dsrc[len / 2] = -2;

            testRes = true;
            try { if (Basic.MaxValue_IPP(dsrc) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source); test #4 (len = " + len.ToString() + ")");

            // double MaxValue_IPP(double[] source, int index, int count):
            //-------------------------------
            // 30
            dsrc = new double[0];
            testRes = true;
            // An empty double array with a nonzero range is only checked for not throwing.
            try { Basic.MaxValue_IPP(dsrc, 2, 3); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source, int index, int count); test2 #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 31
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[len - 1] = 20;

            testRes = true;
            // The double version of the over-long range expects the last element, 20.
            try { if (Basic.MaxValue_IPP(dsrc, len / 2, len) != 20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source, int index, int count); test2 #2 (len = " + len.ToString() + ")");

            // 32
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[0] = 120;

            testRes = true;
            // Count 1 at index 0 limits the search to the 120 planted there.
            try { if (Basic.MaxValue_IPP(dsrc, 0, 1) != 120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source, int index, int count); test2 #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 33
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 20;
            }
            dsrc[len / 2] = -2;

            testRes = true;
            // The full range must find -2 among filler in [-20, -10).
            try { if (Basic.MaxValue_IPP(dsrc, 0, len) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MaxValue_IPP(double[] source, int index, int count); test2 #4 (len = " + len.ToString() + ")");



            //---------------
            // (int[] source, int index, int count)
            int[] isrc = new int[len];
            // Next(int.MaxValue - 150) returns 0 to int.MaxValue - 151, so the filler lies in 100
            // to int.MaxValue - 51. The sum cannot overflow, and no filler value reaches the
            // planted values.
            for (int i = 0; i < len; i++) isrc[i] = 100 + rnd.Next(int.MaxValue - 150);
            // int.MaxValue - 10 at index 5 is the overall maximum. int.MaxValue - 20 at index 9 is
            // the largest once index 5 is excluded.
            isrc[5] = int.MaxValue - 10; isrc[9] = int.MaxValue - 20;

            // jj = 6 and cj = len - 6 cover index 6 through the end, leaving out index 5, so the
            // second call expects isrc[9]. The first call covers the whole array and expects
            // isrc[5].
            int ii = 0, count = len, mm = isrc[5], jj = 6, cj = len - jj, nn = isrc[9];
            try
            {
                int retm = Basic.MaxValue_IPP(isrc, ii, count);
                // As in the byte checks, a mismatch is raised as an exception so the message is
                // reported through the catch.
                if (retm != mm) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("MaxValue_IPP(int[] source, int index, int count) in test #1 ({0})", ex.Message));
            }

            try
            {
                int retm = Basic.MaxValue_IPP(isrc, jj, cj);
                if (retm != nn) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("MaxValue_IPP(int[] source, int index, int count) in test #2 ({0})", ex.Message));
            }

            //---------------
            // (int[] source)
            try
            {
                // The whole-array overload must return the same maximum as the full-range call
                // above.
                int retm = Basic.MaxValue_IPP(isrc);
                if (retm != mm) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("MaxValue_IPP(int[] source) in test #1 ({0})", ex.Message));
            }

            #endregion

            // Six overloads were run: float[], double[] and int[], each with and without index and
            // count.
            return 6;
        }//------------------------------------------------------
        #endregion

        #region testMinValue_IPP
        //--------------------------------------------------------
        public static int testMinValue_IPP(ref List<string> autoTestResult, int len)
        {
            // This mirrors the maximum checks with the signs of the planted values flipped. There
            // are no int overloads here.
            Random rnd = new Random();

            autoTestResult.Add("MinValue_IPP test called");
            autoTestResult.Add("MinValue_IPP 4 overloads");

            #region MinValue_IPP

            // float MinValue_IPP(float[] source):
            float[] src = new float[0];
            //-------------------------------
            // 00
            bool testRes = true;
            // An empty array only has to return without throwing.
            try { Basic.MinValue_IPP(src); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source); test #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 01
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            // -20 in the last slot is below every filler value in [-5, 5).
            src[len - 1] = -20;

            testRes = true;
            try { if (Basic.MinValue_IPP(src) != -20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 02
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            // -120 in the first slot checks that the scan includes the start.
            src[0] = -120;

            testRes = true;
            try { if (Basic.MinValue_IPP(src) != -120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 03
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                // The filler lies in [0, 10) and is never negative, so the planted -2 is the
                // minimum.
                src[i] = 10 * (float)rnd.NextDouble();
            }
            src[len / 2] = -2;

            testRes = true;
            try { if (Basic.MinValue_IPP(src) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source); test #4 (len = " + len.ToString() + ")");

            // float MinValue_IPP(float[] source, int index, int count):
            //-------------------------------
            // 10
            src = new float[0];
            testRes = true;
            // An empty array with index 2 and count 3 is only checked for not throwing.
            try { Basic.MinValue_IPP(src, 2, 3); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 11
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            src[len - 1] = -20;

            testRes = true;
            // The over-long range from len/2 expects the last element, -20, and an exception
            // counts as a failure.
            try { if (Basic.MinValue_IPP(src, len / 2, len) != -20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 12
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble() - 5;
            }
            src[0] = -120;

            testRes = true;
            // Count 1 at index 0 limits the search to the single planted -120.
            try { if (Basic.MinValue_IPP(src, 0, 1) != -120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source, int index, int count); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 13
            src = new float[len];
            for (int i = 0; i < len; i++)
            {
                src[i] = 10 * (float)rnd.NextDouble();
            }
            src[len / 2] = -2;

            testRes = true;
            // The full range must find the -2 planted at len/2.
            try { if (Basic.MinValue_IPP(src, 0, len) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(float[] source, int index, int count); test #4 (len = " + len.ToString() + ")");


            // double MinValue_IPP(double[] source):
            double[] dsrc = new double[0];
            //-------------------------------
            // 20
            testRes = true;
            // The double overloads repeat the float checks with the same planted values.
            try { Basic.MinValue_IPP(dsrc); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source); test #1 (" + "len = " + len.ToString() + ")");

            //-------------------------------
            // 21
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[len - 1] = -20;

            testRes = true;
            try { if (Basic.MinValue_IPP(dsrc) != -20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source); test #2 (len = " + len.ToString() + ")");

            //-------------------------------
            // 22
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[0] = -120;

            testRes = true;
            try { if (Basic.MinValue_IPP(dsrc) != -120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 23
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                // The non-negative filler in [0, 10) makes -2 the unique minimum.
                dsrc[i] = 10 * rnd.NextDouble();
            }
            dsrc[len / 2] = -2;

            testRes = true;
            try { if (Basic.MinValue_IPP(dsrc) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source); test #4 (len = " + len.ToString() + ")");

            // double MinValue_IPP(double[] source, int index, int count):
            //-------------------------------
            // 30
            dsrc = new double[0];
            testRes = true;
            try { Basic.MinValue_IPP(dsrc, 2, 3); }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

            //-------------------------------
            // 31
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[len - 1] = -20;

            testRes = true;
            // The over-long range starting at len/2 expects -20 from the last slot.
            try { if (Basic.MinValue_IPP(dsrc, len / 2, len) != -20) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

            // 32
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble() - 5;
            }
            dsrc[0] = -120;

            testRes = true;
            // Count 1 at index 0 limits the search to -120.
            try { if (Basic.MinValue_IPP(dsrc, 0, 1) != -120) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source, int index, int count); test #3 (len = " + len.ToString() + ")");

            //-------------------------------
            // 33
            dsrc = new double[len];
            for (int i = 0; i < len; i++)
            {
                dsrc[i] = 10 * rnd.NextDouble();
            }
            dsrc[len / 2] = -2;

            testRes = true;
            try { if (Basic.MinValue_IPP(dsrc, 0, len) != -2) testRes = false; }
            catch { testRes = false; }

            if (!testRes) autoTestResult.Add("MinValue_IPP(double[] source, int index, int count); test #4 (len = " + len.ToString() + ")");

            #endregion

            // Four overloads were run: float[] and double[], each with and without index and
            // count.
            return 4;
        }//------------------------------------------------------
        #endregion
    }
}

/*
 * Exercises the Basic wrappers for element-wise square root, element-wise arctangent, dot product
 * (plain and a double-returning variant) and scale-and-add, comparing their output against
 * reference values computed here with System.Math. Each test method builds its input arrays,
 * precomputes the expected answers, then runs a series of independent cases. Every case resets a
 * pass flag, calls one overload inside try/catch, and treats any exception or out-of-tolerance
 * element as a failure. A case appends a descriptive line to the shared result list only when it
 * fails, so the list gets two header lines per method plus one line per failing case. Each method
 * returns the number of overloads it covers so the caller can tally them; the methods share no
 * state and can run in any order.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        #region Functions AutoTest				//-- Functions --//
        /// <summary>
        /// AutoTest for SqrtOnArray_IPP method.
        /// Test 5 overloads.
        /// </summary>
        /// <param name="autoTestResult">Storage for singles autotest results.</param>
        /// <param name="len">Length of arrays.</param>
        /// <returns>Quantity of tested overloads.</returns>
        public static int testSqrtOnArray_IPP(ref List<string> autoTestResult, int len)
        {
            // One pass flag is reused by every case below; each case sets it back to true before
            // running, so a failure in one case does not carry into the next.
            bool flag = true;
            // Inputs and expected answers are kept in parallel arrays of length len; with len = 0
            // every random-data case passes trivially, because the comparison loops run zero
            // times.
            float[] float_data = new float[len];
            float[] answ_float = new float[len];
            double[] double_data = new double[len];
            double[] answ_double = new double[len];
            // Unseeded, so the random inputs change on every run and a logged failure may not
            // reproduce with the same values.
            Random rnd = new Random();

            #region Initialize autotest data
            for (int i = 0; i < len; i++)
            {
                // NextDouble yields values in [0, 1), so every input is non-negative and has a
                // real square root; the reference is taken in double and narrowed to float, e.g.
                // an input of 0.25f expects 0.5f.
                float_data[i] = (float)rnd.NextDouble();
                answ_float[i] = (float)Math.Sqrt((double)float_data[i]);
                double_data[i] = rnd.NextDouble();
                answ_double[i] = Math.Sqrt(double_data[i]);
            }
            #endregion
            #region Tests body

            // The two header lines are written unconditionally, so the log shows the method ran
            // even when no case fails.
            autoTestResult.Add("SqrtOnArray_IPP test called");
            autoTestResult.Add("SqrtOnArray_IPP 5 overloads");

            // Tests for float[] SrcDst
            flag = true;
            try
            {
                // The in-place overload overwrites its argument, so it is given a clone;
                // float_data must keep its original values because later cases read it as input
                // and compare against it.
                float[] srcDst = float_data.Clone() as float[];
                Basic.SqrtOnArray_IPP(srcDst);
                // Relative error check: an element fails when |got − expected| / expected exceeds
                // 0.0001, e.g. an expected 0.5 tolerates results within 0.00005; the loop stops at
                // the first bad element since one is enough to fail the case.
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            // Only failures are logged, with len appended so the array size that triggered the
            // failure is visible.
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] SrcDst); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Fixed known value: the square root of 1.21 is 1.1, and the relative tolerance of
                // 0.0001 is loose enough to absorb the float rounding of 1.21f.
                float[] srcDst = { 1.21f };
                Basic.SqrtOnArray_IPP(srcDst);
                if (Math.Abs(srcDst[0] - 1.1) / 1.1 > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] SrcDst); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // The empty-array case has nothing to compare; it passes as long as the call does
                // not throw.
                float[] srcDst = new float[0];
                Basic.SqrtOnArray_IPP(srcDst);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] SrcDst); test #3 (len = " + len.ToString() + ")");

            // Tests for SqrtOnArray_IPP(float[] source, float[] dest)
            flag = true;
            try
            {
                // float_data itself is passed as the source here, not a clone; later cases compare
                // clones of float_data against answ_float, which holds only if this call leaves
                // its source as it was.
                float[] dest = new float[float_data.Length];
                Basic.SqrtOnArray_IPP(float_data, dest);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - answ_float[i]) / answ_float[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] source, float[] dest); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] float_data_ = { 1.21f };
                float[] dest = new float[1];
                Basic.SqrtOnArray_IPP(float_data_, dest);
                if (Math.Abs(dest[0] - 1.1) / 1.1 > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] source, float[] dest); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Both source and dest empty; like the in-place empty case, only the absence of an
                // exception is checked.
                float[] float_data_ = new float[0];
                float[] dest = new float[0];
                Basic.SqrtOnArray_IPP(float_data_, dest);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] source, float[] dest); test #3 (len = " + len.ToString() + ")");

            // Tests for SqrtOnArray_IPP(float[] srcDst, int index, int count)
            flag = true;
            try
            {
                // Index 0 with a count equal to the full length must give the same result as the
                // whole-array overload.
                float[] srcDst = float_data.Clone() as float[];
                Basic.SqrtOnArray_IPP(srcDst, 0, srcDst.Length);
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] srcDst = float_data.Clone() as float[];
                // Sub-range sizes come from rounding fractions of len: for len = 100, count = 80
                // and index = 15, so elements 15..94 are rooted while 0..14 and 95..99 must keep
                // their input values.
                int count = System.Convert.ToInt32(0.8 * len);
                int index = System.Convert.ToInt32(0.15 * len);
                Basic.SqrtOnArray_IPP(srcDst, index, count);
                for (int i = 0; i < srcDst.Length; i++)
                {
                    // Inside [index, index + count) the relative tolerance applies; outside it
                    // each element must be exactly equal to the original input, so any write
                    // beyond the range fails the case.
                    if ((i >= index) && (i < index + count) && (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001) ||
                        (i < index || i >= index + count) && (srcDst[i] != float_data[i]))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Single element with index 0 and count 1, checked against the known root 1.1.
                float[] srcDst = { 1.21f };
                Basic.SqrtOnArray_IPP(srcDst, 0, 1);
                if (Math.Abs(srcDst[0] - 1.1) / 1.1 > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] srcDst = new float[0];
                // An empty array with a zero count and index equal to len (past the end whenever
                // len > 0) passes as long as no exception is thrown.
                Basic.SqrtOnArray_IPP(srcDst, len, 0);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(float[] srcDst, int index, int count); test #4 (len = " + len.ToString() + ")");

            // Tests for SqrtOnArray_IPP(double[] SrcDst)
            flag = true;
            try
            {
                // The double cases repeat the float structure with the same relative tolerance;
                // double_data is cloned for the same reason float_data was.
                double[] srcDst = double_data.Clone() as double[];
                Basic.SqrtOnArray_IPP(srcDst);
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - answ_double[i]) / answ_double[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] SrcDst); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // The double case uses a value just above 1.21 and still expects 1.1 within the
                // relative tolerance.
                double[] srcDst = { 1.21000003814697265625 };
                Basic.SqrtOnArray_IPP(srcDst);
                if (Math.Abs(srcDst[0] - 1.1) / 1.1 > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] SrcDst); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                double[] srcDst = new double[0];
                Basic.SqrtOnArray_IPP(srcDst);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] SrcDst); test #3 (len = " + len.ToString() + ")");

            // Tests for SqrtOnArray_IPP(double[] source, double[] dest)
            flag = true;
            try
            {
                // As in the float source/dest case, double_data is passed directly as the source
                // rather than cloned.
                double[] dest = new double[double_data.Length];
                Basic.SqrtOnArray_IPP(double_data, dest);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - answ_double[i]) / answ_double[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] source, double[] dest); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Single-element source/dest case reusing the same fixed input and expected root
                // as the in-place double case.
                double[] double_data_ = { 1.21000003814697265625 };
                double[] dest = new double[1];
                Basic.SqrtOnArray_IPP(double_data_, dest);
                if (Math.Abs(dest[0] - 1.1) / 1.1 > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] source, double[] dest); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                double[] double_data_ = new double[0];
                double[] dest = new double[0];
                Basic.SqrtOnArray_IPP(double_data_, dest);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("SqrtOnArray_IPP(double[] source, double[] dest); test #3 (len = " + len.ToString() + ")");

            #endregion

            // Return quantity of tested overloads.
            return 5;
        }

        /// <summary>
        /// AutoTest for ArctanOnArray_IPP method.
        /// Test 4 overloads.
        /// </summary>
        /// <param name="autoTestResult">Storage for singles autotest results.</param>
        /// <param name="len">Length of arrays.</param>
        /// <returns>Quantity of tested overloads.</returns>
        public static int testArctanOnArray_IPP(ref List<string> autoTestResult, int len)
        {
            // Same flag-per-case scheme as the square root test: reset before each case, cleared
            // on exception or mismatch.
            bool flag = true;
            float[] float_data = new float[len];
            float[] answ_float = new float[len];
            Random rnd = new Random();

            #region Initialize autotest data
            for (int i = 0; i < len; i++)
            {
                // Inputs again come from [0, 1), so the expected arctangents lie in [0, π/4); the
                // reference is computed in double and narrowed to float.
                float_data[i] = (float)rnd.NextDouble();
                answ_float[i] = (float)Math.Atan((double)float_data[i]);
            }
            #endregion
            #region Tests body

            // Header lines are always written, independent of the outcome of the cases.
            autoTestResult.Add("ArctanOnArray_IPP test called");
            autoTestResult.Add("ArctanOnArray_IPP 4 overloads");

            // Test for ArctanOnArray_IPP(float[] SrcDst)
            flag = true;
            try
            {
                // The in-place overload gets a clone so float_data keeps its original values for
                // the later cases.
                float[] srcDst = float_data.Clone() as float[];
                Basic.ArctanOnArray_IPP(srcDst);
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] SrcDst); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] srcDst = { 1.21f };
                Basic.ArctanOnArray_IPP(srcDst);
                // The expected value is recomputed from the double 1.21 rather than from 1.21f;
                // the 0.0001 relative tolerance covers the small difference between the two.
                if (Math.Abs(srcDst[0] - Math.Atan(1.21)) / Math.Atan(1.21) > 0.0001) flag = false;
            }
            catch { flag = false; }
            // The fixed-value and empty cases log without len, since their inputs do not depend on
            // it.
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] SrcDst); test #2");

            flag = true;
            try
            {
                float[] srcDst = new float[0];
                Basic.ArctanOnArray_IPP(srcDst);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] SrcDst); test #3");

            // Test for ArctanOnArray_IPP(float[] source, float[] dest)
            flag = true;
            try
            {
                // Source/dest form with a fresh dest of full length; every element is compared
                // with the relative tolerance.
                float[] dest = new float[float_data.Length];
                Basic.ArctanOnArray_IPP(float_data, dest);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - answ_float[i]) / answ_float[i] > 0.0001)
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, float[] dest); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] float_data_ = { 1.21f };
                float[] dest = new float[1];
                Basic.ArctanOnArray_IPP(float_data_, dest);
                if (Math.Abs(dest[0] - Math.Atan(1.21)) / Math.Atan(1.21) > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, float[] dest); test #2");

            flag = true;
            try
            {
                float[] float_data_ = new float[0];
                float[] dest = new float[0];
                Basic.ArctanOnArray_IPP(float_data_, dest);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, float[] dest); test #3");

            // Test for ArctanOnArray_IPP(float[] srcDst, int index, int count)
            flag = true;
            try
            {
                // Only the first half is converted, using integer division: for len = 10, elements
                // 0..4 must match the arctangent and 5..9 must stay within relative 0.0001 of the
                // input; for len = 11 the split point is also 5.
                float[] srcDst = float_data.Clone() as float[];
                Basic.ArctanOnArray_IPP(srcDst, 0, srcDst.Length / 2);
                for (int i = 0; i < srcDst.Length; i++)
                    if ((i < srcDst.Length / 2) && (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001) || (i >= srcDst.Length / 2) && (Math.Abs(srcDst[i] - float_data[i]) / float_data[i] > 0.0001))
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] srcDst = float_data.Clone() as float[];
                // Starts at index 3 and runs to the end, so for len = 10 the count is 7, elements
                // 3..9 must be converted and 0..2 left unchanged.
                Basic.ArctanOnArray_IPP(srcDst, 3, float_data.Length - 3);
                for (int i = 0; i < srcDst.Length; i++)
                    if ((i >= 3) && (Math.Abs(srcDst[i] - answ_float[i]) / answ_float[i] > 0.0001) || (i < 3) && (Math.Abs(srcDst[i] - float_data[i]) / float_data[i] > 0.0001))
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] srcDst = float_data.Clone() as float[];
                // Converts only element 2 and checks only that element; its neighbours are not
                // inspected in this case.
                Basic.ArctanOnArray_IPP(srcDst, 2, 1);
                if (Math.Abs(srcDst[2] - answ_float[2]) / answ_float[2] > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] srcDst, int index, int count); test #3");

            flag = true;
            try
            {
                float[] srcDst = float_data.Clone() as float[];
                // A zero count must leave every element as it was; this loop does not break on a
                // mismatch, but the result is the same because flag only ever moves from true to
                // false.
                Basic.ArctanOnArray_IPP(srcDst, 3, 0);
                for (int i = 0; i < float_data.Length; i++)
                    if (Math.Abs(srcDst[i] - float_data[i]) / float_data[i] > 0.0001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] srcDst, int index, int count); test #4");

            // Test for ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count)
            flag = true;
            try
            {
                // Source offset 2 into a half-length dest starting at 0: dest[i] must equal the
                // arctangent of float_data[i + 2]; for len = 10 that reads source elements 2..6.
                float[] dest = new float[float_data.Length / 2];
                Basic.ArctanOnArray_IPP(float_data, 2, dest, 0, dest.Length);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - answ_float[i + 2]) / answ_float[i + 2] > 0.0001) 
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[float_data.Length];
                // Only the first half of a full-length dest is written; new float arrays start at
                // zero, so the untouched second half must stay within 0.00001 of zero.
                Basic.ArctanOnArray_IPP(float_data, 0, dest, 0, dest.Length / 2);
                for (int i = 0; i < dest.Length; i++)
                    if ((i < dest.Length / 2) && (Math.Abs(dest[i] - answ_float[i]) / answ_float[i] > 0.0001) || (i >= dest.Length / 2) && (Math.Abs(dest[i]) > 0.00001))
                    {
                        flag = false;
                        break;
                    }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[len];
                // Source starts at 1 and dest at 2, so dest[i] pairs with source element i − 1;
                // for len = 100, count = 80 and dest[2..81] come from source 1..80, while dest[0],
                // dest[1] and dest[82..99] must stay exactly 0.
                int count = System.Convert.ToInt32(0.8 * len);
                Basic.ArctanOnArray_IPP(float_data, 1, dest, 2, count);
                for (int i = 0; i < dest.Length; i++)
                {
                    if ((i >= 2) && (i < 2 + count) && (Math.Abs(dest[i] - answ_float[i - 1]) / answ_float[i - 1] > 0.0001) || (i >= 2 + count || i < 2) && (dest[i] != 0.0f))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #3 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Empty dest with a zero count passes as long as no exception is thrown, even with
                // a non-zero source index.
                float[] dest = new float[0];
                Basic.ArctanOnArray_IPP(float_data, 2, dest, 0, 0);
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #4 (len = " + len.ToString() + ")");
            #endregion

            // Return quantity of tested overloads.
            return 4;
        }

        /// <summary>
        /// AutoTest for DotProduct_IPP method.
        /// Test 4 overloads.
        /// </summary>
        /// <param name="autoTestResult">Storage for singles autotest results.</param>
        /// <param name="len">Length of arrays.</param>
        /// <returns>Quantity of tested overloads.</returns>
        public static int testDotProduct_IPP(ref List<string> autoTestResult, int len)
        {
            // Same flag-per-case scheme as the other tests; in the range loops below a failure
            // also ends the iteration.
            bool flag = true;
            Random rnd = new Random();

            #region Test data
            // The float inputs are deterministic, sin(i) and cos(i) for i = 0..len − 1, so the
            // float cases see the same data on every run.
            float[] float_data_sin = new float[len];
            float[] float_data_cos = new float[len];

            double[] double_data_x = new double[len];
            double[] double_data_y = new double[len];

            for (int i = 0; i < len; i++)
            {
                float_data_sin[i] = (float)Math.Sin(i);
                float_data_cos[i] = (float)Math.Cos(i);
            }
            for (int i = 0; i < len; i++)
            {
                // The double inputs are random in [−5, 5) and change on every run.
                double_data_x[i] = 10.0 * rnd.NextDouble() - 5.0;
                double_data_y[i] = 10.0 * rnd.NextDouble() - 5.0;
            }
            #endregion
            #region Test data for one part overloads
            // Reference tables indexed by x start, y start and requested count; the third
            // dimension is len + 1 so entry [0, 0, len] holds the full-length product used by the
            // whole-array cases. Memory grows with the cube of len, e.g. len = 100 gives about a
            // million entries per table.
            float[,,] overload_one_part_data_float = new float[len, len, len + 1];
            double[,,] overload_one_part_data_double = new double[len, len, len + 1];

            for (int bX = 0; bX < len; bX++)
            {
                for (int bY = 0; bY < len; bY++)
                {
                    for (int count = 0; count < len + 1; count++)
                    {
                        // The requested count is shortened so neither array is read past its end:
                        // for len = 10, bX = 7, bY = 2 and count = 5, the first check cuts it to 3
                        // and the second leaves it, so the entry sums three products. An
                        // overrunning range is thus expected to yield a truncated sum rather than
                        // an error.
                        int fakeCount = count;
                        if (bX + fakeCount > float_data_sin.Length)
                        {
                            fakeCount = float_data_sin.Length - bX;
                        }
                        if (bY + fakeCount > float_data_cos.Length)
                        {
                            fakeCount = float_data_cos.Length - bY;
                        }

                        // Both sums accumulate in double; the float one is narrowed only when
                        // stored, and a count of 0 stores 0.
                        double chstFloat = 0.0;
                        double chstDouble = 0.0;
                        for (int i = 0; i < fakeCount; i++)
                        {
                            // The float and double tables share the same offsets and count, so one
                            // loop fills both entries.
                            chstFloat = chstFloat + float_data_sin[bX + i] * float_data_cos[bY + i];
                            chstDouble = chstDouble + double_data_x[bX + i] * double_data_y[bY + i];
                        }
                        overload_one_part_data_float[bX, bY, count] = (float)chstFloat;
                        overload_one_part_data_double[bX, bY, count] = chstDouble;
                    }
                }
            }
            #endregion
            #region Tests body

            // Header lines are always written, independent of the outcome of the cases.
            autoTestResult.Add("DotProduct_IPP test called");
            autoTestResult.Add("DotProduct_IPP 4 overloads");

            // Test for float[] x, float[] y
            flag = true;
            try
            {
                // The whole-array float call is checked against entry [0, 0, len] with an absolute
                // tolerance of 0.00001.
                float result = Basic.DotProduct_IPP(float_data_sin, float_data_cos);
                if (Math.Abs(overload_one_part_data_float[0, 0, len] - result) > 0.00001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("DotProduct_IPP(float[] x, float[] y); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                // Arrays of different lengths, one of them empty: the case expects a result of 0
                // rather than an exception.
                float result = Basic.DotProduct_IPP(new float[len], new float[0]);
                if (Math.Abs(0.0f - result) > 0.00001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("DotProduct_IPP(float[] x, float[] y); test #2 (len = " + len.ToString() + ")");
            
            // Test for double[] x, double[] y
            flag = true;
            try
            {
                // Whole-array double call against the same [0, 0, len] entry of the double table,
                // again with absolute tolerance 0.00001.
                double result = Basic.DotProduct_IPP(double_data_x, double_data_y);
                if (Math.Abs(overload_one_part_data_double[0, 0, len] - result) > 0.00001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("DotProduct_IPP(double[] x, double[] y); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                double result = Basic.DotProduct_IPP(new double[len], new double[0]);
                if (Math.Abs(0.0 - result) > 0.00001) flag = false;
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("DotProduct_IPP(double[] x, double[] y); test #2 (len = " + len.ToString() + ")");

            // Test for float[] x, int index1, float[] y, int index2, int count
            flag = true;
            // Every combination of x start, y start and count below len is tried, e.g. 1000 calls
            // for len = 10; the float range checks use a looser absolute tolerance of 0.0001.
            for (int bX = 0; bX < len; bX++)
            {
                for (int bY = 0; bY < len; bY++)
                {
                    // count stops at len − 1, so the [.., .., len] column of the table is read
                    // only by the whole-array cases.
                    for (int count = 0; count < len; count++)
                    {
                        try
                        {
                            float result = Basic.DotProduct_IPP(float_data_sin, bX, float_data_cos, bY, count);
                            if (Math.Abs(overload_one_part_data_float[bX, bY, count] - result) > 0.0001)
                            {
                                flag = false;
                            }
                        }
                        catch { flag = false; }

                        // On the first failure the offending bX, bY and count are logged and the
                        // loop breaks; flag stays false, so both outer breaks also fire and at
                        // most one line is logged for this overload.
                        if (!flag)
                        {
                            autoTestResult.Add("DotProduct_IPP(float[] x, int index1, float[] y, int index2, int count); test #1  bX = " + bX.ToString() + ", bY = " + bY.ToString() + ", count = " + count.ToString());
                            break;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                if (!flag)
                {
                    break;
                }
            }

            // Test for double[] x, int index1, double[] y, int index2, int count
            flag = true;
            // The double range sweep mirrors the float one but uses the tighter 0.00001 tolerance.
            for (int bX = 0; bX < len; bX++)
            {
                for (int bY = 0; bY < len; bY++)
                {
                    for (int count = 0; count < len; count++)
                    {
                        try
                        {
                            double result = Basic.DotProduct_IPP(double_data_x, bX, double_data_y, bY, count);
                            if (Math.Abs(overload_one_part_data_double[bX, bY, count] - result) > 0.00001) flag = false;
                        }
                        catch { flag = false; }

                        // Same single-log early exit as the float sweep.
                        if (!flag)
                        {
                            autoTestResult.Add("DotProduct_IPP(double[] x, int index1, double[] y, int index2, int count); test #1  bX = " + bX.ToString() + ", bY = " + bY.ToString() + ", count = " + count.ToString());
                            break;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                if (!flag)
                {
                    break;
                }
            }
            #endregion

            // Return quantity of tested overloads.
            return 4;
        }

        /// <summary>
        /// AutoTest for DotProduct_IPP_Prc method.
        /// Test 1 overload.
        /// </summary>
        /// <param name="autoTestResult">Storage for singles autotest results.</param>
        /// <returns>Quantity of tested overloads.</returns>
        public static int testDotProduct_IPP_Prc(ref List<string> autoTestResult)
        {
            // Same flag scheme; a failure in the sweep below ends all three loops.
            bool flag = true;
            // Uses its own fixed length of 50 instead of a caller-supplied len, giving 50 × 50 ×
            // 50 = 125000 range calls.
            int fakeLen = 50;
            Random rnd = new Random();

            #region Test data
            float[] float_data_x = new float[fakeLen];
            float[] float_data_y = new float[fakeLen];

            for (int i = 0; i < fakeLen; i++)
            {
                // Float inputs in [−5, 5), random on each run.
                float_data_x[i] = 10.0f * (float)rnd.NextDouble() - 5.0f;
                float_data_y[i] = 10.0f * (float)rnd.NextDouble() - 5.0f;
            }
            #endregion
            #region Test data
            // Only a double reference table is built: products of the float inputs are summed in
            // double, and the overload under test returns a double that must match within 0.00001.
            double[,,] overload_one_part_data_double = new double[fakeLen, fakeLen, fakeLen + 1];

            for (int bX = 0; bX < fakeLen; bX++)
            {
                for (int bY = 0; bY < fakeLen; bY++)
                {
                    for (int count = 0; count < fakeLen + 1; count++)
                    {
                        // Count clamping works as in the DotProduct reference table: the sum is
                        // cut short wherever either range would pass the end of its array.
                        int fakeCount = count;
                        if (bX + fakeCount > float_data_x.Length)
                        {
                            fakeCount = float_data_x.Length - bX;
                        }
                        if (bY + fakeCount > float_data_y.Length)
                        {
                            fakeCount = float_data_y.Length - bY;
                        }

                        double chstDouble = 0.0;
                        for (int i = 0; i < fakeCount; i++)
                        {
                            chstDouble = chstDouble + float_data_x[bX + i] * float_data_y[bY + i];
                        }
                        overload_one_part_data_double[bX, bY, count] = chstDouble;
                    }
                }
            }
            #endregion
            #region Tests body

            // Header lines are always written, independent of the outcome of the sweep.
            autoTestResult.Add("DotProduct_IPP_Prc test called");
            autoTestResult.Add("DotProduct_IPP_Prc 1 overloads");

            // Test for float[] x, int index1, float[] y, int index2, int count
            flag = true;
            for (int bX = 0; bX < fakeLen; bX++)
            {
                for (int bY = 0; bY < fakeLen; bY++)
                {
                    for (int count = 0; count < fakeLen; count++)
                    {
                        try
                        {
                            // Each call's double result is compared with the table entry for the
                            // same bX, bY and count.
                            double result = Basic.DotProduct_IPP_Prc(float_data_x, bX, float_data_y, bY, count);
                            if (Math.Abs(overload_one_part_data_double[bX, bY, count] - result) > 0.00001) flag = false;
                        }
                        catch { flag = false; }

                        // The first failure logs its offsets and count and ends all three loops,
                        // so at most one line is logged.
                        if (!flag)
                        {
                            autoTestResult.Add("DotProduct_IPP_Prc(double[] x, int index1, double[] y, int index2, int count); test #1  bX = " + bX.ToString() + ", bY = " + bY.ToString() + ", count = " + count.ToString());
                            break;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                if (!flag)
                {
                    break;
                }
            }
            #endregion

            // Return quantity of tested overloads.
            return 1;
        }

        /// <summary>
        /// AutoTest for Saxpy_IPP method.
        /// Test 3 overloads.
        /// </summary>
        /// <param name="autoTestResult">Storage for singles autotest results.</param>
        /// <param name="len">Length of arrays.</param>
        /// <returns>Quantity of tested overloads.</returns>
        public static int testSaxpy_IPP(ref List<string> autoTestResult, int len)
        {
            // Same flag-per-case scheme as the other tests.
            bool flag = true;
            float[] float_data_x = new float[len];
            float[] float_data_y = new float[len];
            float[] answ_float = new float[len];
            double[] double_data_x = new double[len];
            double[] double_data_y = new double[len];
            double[] answ_double = new double[len];
            Random rnd = new Random();

            #region Initialize autotest data
            // One random scale per type, in [0, 1), is applied to every element.
            float float_scale = (float)rnd.NextDouble();
            double double_scale = rnd.NextDouble();

            for (int i = 0; i < len; i++)
            {
                float_data_x[i] = (float)rnd.NextDouble();
                float_data_y[i] = (float)rnd.NextDouble();
                double_data_x[i] = rnd.NextDouble();
                double_data_y[i] = rnd.NextDouble();
                // The expected result per element is scale · x + y; with inputs in [0, 1) results
                // stay in [0, 2), so an absolute tolerance of 0.00001 is used instead of a
                // relative one.
                answ_float[i] = float_scale * float_data_x[i] + float_data_y[i];
                answ_double[i] = double_scale * double_data_x[i] + double_data_y[i];
            }
            #endregion
            #region Tests body

            // Header lines are always written, independent of the outcome of the cases.
            autoTestResult.Add("Saxpy_IPP test called");
            autoTestResult.Add("Saxpy_IPP 3 overloads");

            // Tests for Saxpy_IPP(float scale, float[] source1, float[] source2, float[] dest)
            flag = true;
            try
            {
                // Whole-array float form, compared element by element against answ_float.
                float[] dest = new float[float_data_x.Length];
                Basic.Saxpy_IPP(float_scale, float_data_x, float_data_y, dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - answ_float[i]) > 0.00001)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, float[] source2, float[] dest); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[float_data_x.Length];
                // An all-zero second source reduces the expected result to scale · x[i].
                Basic.Saxpy_IPP(float_scale, float_data_x, new float[len], dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - float_scale * float_data_x[i]) > 0.00001)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, float[] source2, float[] dest); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[float_data_x.Length];
                // With an empty first source, the dest (which starts zeroed) must stay exactly
                // zero everywhere, so nothing may be written when a source has no elements.
                Basic.Saxpy_IPP(float_scale, new float[0], float_data_y, dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (dest[i] != 0.0f)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, float[] source2, float[] dest); test #3");

            // Tests for Saxpy_IPP(double scale, double[] source1, double[] source2, double[] dest)
            flag = true;
            try
            {
                // Double cases repeat the three float cases with the double inputs and scale.
                double[] dest = new double[double_data_x.Length];
                Basic.Saxpy_IPP(double_scale, double_data_x, double_data_y, dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - answ_double[i]) > 0.00001)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(double scale, double[] source1, double[] source2, double[] dest); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                double[] dest = new double[double_data_x.Length];
                Basic.Saxpy_IPP(double_scale, double_data_x, new double[len], dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - double_scale * double_data_x[i]) > 0.00001)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(double scale, double[] source1, double[] source2, double[] dest); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                double[] dest = new double[double_data_x.Length];
                Basic.Saxpy_IPP(double_scale, new double[0], double_data_y, dest);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (dest[i] != 0.0)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(double scale, double[] source1, double[] source2, double[] dest); test #3");

            // Tests for Saxpy_IPP(float scale, float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count)
            flag = true;
            try
            {
                float[] dest = new float[float_data_x.Length];
                // Offsets 0 and a count of len must reproduce the whole-array result.
                Basic.Saxpy_IPP(float_scale, float_data_x, 0, float_data_y, 0, dest, 0, len);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - answ_float[i]) > 0.00001)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #1 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[float_data_x.Length];
                // For len = 100, count = 80: dest[i] must be scale · x[i + 2] + y[i + 1] for i in
                // 0..79, reading x up to index 81 and y up to 80, and dest[80..99] must stay
                // exactly 0.
                int count = System.Convert.ToInt32(0.8 * len);
                Basic.Saxpy_IPP(float_scale, float_data_x, 2, float_data_y, 1, dest, 0, count);
                for (int i = 0; i < dest.Length; i++)
                {
                    if ((i < count) && (Math.Abs(dest[i] - (float_scale * float_data_x[i + 2] + float_data_y[i + 1])) > 0.00001) ||
                        (i >= count) && (dest[i] != 0.0f))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #2 (len = " + len.ToString() + ")");

            flag = true;
            try
            {
                float[] dest = new float[float_data_x.Length];
                int count = System.Convert.ToInt32(0.8 * len);
                // A dest offset of 3 shifts the pairing: dest position i takes range element k = i
                // − 3, i.e. x[2 + k] = x[i − 1] and y[1 + k] = y[i − 2]; for len = 100 this fills
                // dest[3..82] and leaves dest[0..2] and dest[83..99] at 0.
                Basic.Saxpy_IPP(float_scale, float_data_x, 2, float_data_y, 1, dest, 3, count);
                for (int i = 0; i < dest.Length; i++)
                {
                    if ((i >= 3) && (i < 3 + count) && (Math.Abs(dest[i] - (float_scale * float_data_x[i - 1] + float_data_y[i - 2])) > 0.00001) ||
                        (i >= 3 + count || i < 3) && (dest[i] != 0.0f))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch { flag = false; }
            // This case logs without len, unlike the two range cases before it.
            if (!flag) autoTestResult.Add("Saxpy_IPP(float scale, float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #3");
            #endregion

            // Return quantity of tested overloads.
            return 3;
        }        
        #endregion
    }
}

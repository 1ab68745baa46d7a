/*
 * Checks the Basic.MulConst_IPP and Basic.MulVectors_IPP overloads against products computed in
 * plain C# on random float and double data, and appends a header plus one line per failed case to
 * the caller's result list. Each case calls one overload, then compares the output element by
 * element, mostly using a relative tolerance of 1e-4. Most blocks reset testPassed, catch any
 * exception as a failure, and report the overload signature, test number and len. Cases with empty
 * arrays or a zero count pass as long as the call does not throw. Each method returns how many
 * overloads it covers, not how many passed.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Covers 12 MulConst_IPP overloads, each in float and double: in-place, returning,
        /// source-to-dest, and ranged forms. Most need len well above a handful, because the ranged
        /// cases derive index and count as fractions of len. Failures only add lines to
        /// autoTestResult, and the return value is always 12.
        /// </summary>
        public static int testMulConst_IPP(ref List<string> autoTestResult, int len)
        {
            bool testPassed = true;
            // The constants val1 and val3 are drawn once and shared by every case below, so a
            // failing case can be compared with the others for the same run.
            float val1 = (float)new Random().NextDouble();
            float[] source1 = new float[len];
            float[] dest1 = new float[len];

            double val3 = new Random().NextDouble();
            double[] source3 = new double[len];
            double[] dest3 = new double[len];

            // source1 and source3 are read-only reference inputs, and later cases clone them or
            // read them directly. That lets the expected value source[i] * val be recomputed after
            // the call has run.
            Random rand = new Random();
            for (int i = 0; i < len; i++)
            {
                source1[i] = (float)rand.NextDouble();
                source3[i] = rand.NextDouble();
            }

            autoTestResult.Add("MulConst_IPP test called");
            autoTestResult.Add("MulConst_IPP 12 overloads");

            testPassed = true;
            try
            {
                // Works on a clone so that source3 still holds the original values when the
                // expected products are computed in the loop below.
                double[] srcDst = source3.Clone() as double[];
                Basic.MulConst_IPP(srcDst, val3);
                for (int i = 0; i < len; i++)
                {
                    double buf = source3[i] * val3;
                    // Relative error check: for example 0.5 * 0.4 = 0.2, and a result of 0.20003
                    // gives |0.00003| / 0.2 = 0.00015 > 0.0001, so it counts as a mismatch.
                    if (Math.Abs(srcDst[i] - buf) / buf > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                // An empty array with a zero constant; the case passes only if the call returns
                // without throwing.
                Basic.MulConst_IPP(new double[0], 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] srcDst = source1.Clone() as float[];
                Basic.MulConst_IPP(srcDst, val1);
                for (int i = 0; i < len; i++)
                {
                    // The expected product is computed in float so that it matches the precision
                    // of the overload under test.
                    float buf = source1[i] * val1;
                    if (Math.Abs(srcDst[i] - buf) / buf > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                Basic.MulConst_IPP(new float[0], 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] output = new double[source3.Length];
                // The returning overload provides its own array, and the loop walks that array's
                // length, so a shorter result is checked only over what it holds.
                output = Basic.MulConst_IPP(val3, source3);
                for (int i = 0; i < output.Length; i++)
                    if (Math.Abs(output[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(double val, double[] source); test #1 (len = " + len + ")");

            testPassed = true;
            try
            {
                // Empty-input form of the returning overload; the result is not inspected, and
                // only a thrown exception fails the case.
                double[] output = Basic.MulConst_IPP(0, new double[0]);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(double val, double[] source); test #2 (len = " + len + ")");

            testPassed = true;
            try
            {
                float[] output = new float[source1.Length];
                output = Basic.MulConst_IPP(val1, source1);
                for (int i = 0; i < output.Length; i++)
                    if (Math.Abs(output[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(float val, float[] source); test #1 (len = " + len + ")");

            testPassed = true;
            try
            {
                float[] output = Basic.MulConst_IPP(0, new float[0]);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(float val, float[] source); test #2 (len = " + len + ")");

            testPassed = true;
            try
            {
                double[] dest = new double[source3.Length];
                // dest is preallocated to the source length, and the check reads dest positions
                // 0..len-1 against source3 at the same positions.
                Basic.MulConst_IPP(source3, dest, val3);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] source, double[] dest, double val); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                // A zero-length dest with a full-length source: this case passes only if the call
                // returns without throwing when dest is shorter than source.
                double[] dest = new double[0];
                Basic.MulConst_IPP(source3, dest, val3);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] source, double[] dest, double val); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] dest = new float[source1.Length];
                Basic.MulConst_IPP(source1, dest, val1);
                for (int i = 0; i < dest.Length; i++)
                    if (Math.Abs(dest[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] source, float[] dest, float val); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] dest = new float[0];
                Basic.MulConst_IPP(source1, dest, val1);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] source, float[] dest, float val); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                // Index 0 and count source3.Length make the ranged overload cover the whole array,
                // so its output should match the plain returning overload.
                double[] output = Basic.MulConst_IPP(val3, source3, 0, source3.Length);
                for (int i = 0; i < output.Length; i++)
                {
                    if (Math.Abs(output[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index, int count); test #1 (len = " + len + ")");

            testPassed = true;
            try
            {
                // Convert.ToInt32 rounds to the nearest integer, so len = 100 gives index 23 and
                // count 68, a range of 23..90 that stays inside the array. len = 10 gives 2 and 7.
                int index = Convert.ToInt32(0.23 * len);
                int count = Convert.ToInt32(0.68 * len);
                double[] output = Basic.MulConst_IPP(val3, source3, index, count);
                for (int i = index; i < index + count; i++)
                {
                    // The returned array starts at the range start, so output[i - index] is
                    // compared with source3[i]. With index 23, output[0] must equal source3[23] *
                    // val3.
                    if (Math.Abs(output[i - index] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                // Start index 2 with count 0; no result check, only that the call does not throw.
                double[] output = Basic.MulConst_IPP(val3, source3, 2, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] output = Basic.MulConst_IPP(val1, source1, 0, source1.Length);
                for (int i = 0; i < output.Length; i++)
                {
                    if (Math.Abs(output[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index, int count); test #1 (len = " + len + ")");

            testPassed = true;
            try
            {
                int index = Convert.ToInt32(0.23 * len);
                int count = Convert.ToInt32(0.68 * len);
                float[] output = Basic.MulConst_IPP(val1, source1, index, count);
                for (int i = index; i < index + count; i++)
                {
                    if (Math.Abs(output[i - index] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] output = Basic.MulConst_IPP(val1, source1, 2, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] srcDst = source3.Clone() as double[];
                // The in-place ranged form spanning the whole array should multiply every element.
                Basic.MulConst_IPP(srcDst, val3, 0, source3.Length);
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val, int index, int count); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] srcDst = source3.Clone() as double[];
                // len = 100 gives index 12 and count 80, so elements 12..91 are scaled and 0..11
                // and 92..99 must stay untouched.
                int index = Convert.ToInt32(0.12 * len);
                int count = Convert.ToInt32(0.8 * len);

                Basic.MulConst_IPP(srcDst, val3, index, count);
                for (int i = 0; i < srcDst.Length; i++)
                {
                    // Two failure conditions: an element outside [index, index + count) that
                    // differs at all from source3 (an exact comparison), or an element inside the
                    // range whose relative error exceeds 1e-4.
                    if (!(i >= index && i < index + count || srcDst[i] == source3[i]) ||
                        (i >= index && i < index + count && Math.Abs(srcDst[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001))
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val, int index, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] srcDst = source3.Clone() as double[];
                int index = Convert.ToInt32(0.12 * len);
                // Zero count at a valid start index; the array may not change, but only a throw
                // fails the case here.
                Basic.MulConst_IPP(srcDst, val3, index, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val, int index, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] srcDst = source3.Clone() as double[];
                // Start index len + 1 lies past the end of the array with count 0; the case passes
                // only if the call treats an empty range as a no-op instead of throwing.
                Basic.MulConst_IPP(srcDst, val3, len + 1, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double[] srcDst, double val, int index, int count); test #4 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] srcDst = source1.Clone() as float[];
                // Float counterpart of the full-range in-place case above.
                Basic.MulConst_IPP(srcDst, val1, 0, source1.Length);
                for (int i = 0; i < srcDst.Length; i++)
                    if (Math.Abs(srcDst[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val, int index, int count); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] srcDst = source1.Clone() as float[];
                // Same range fractions as the double case: len = 100 scales elements 12..91 in
                // place.
                int index = Convert.ToInt32(0.12 * len);
                int count = Convert.ToInt32(0.8 * len);

                Basic.MulConst_IPP(srcDst, val1, index, count);
                for (int i = 0; i < srcDst.Length; i++)
                {
                    // Float version of the inside/outside range check; the untouched elements must
                    // match source1 bit for bit.
                    if (!(i >= index && i < index + count || srcDst[i] == source1[i]) ||
                        (i >= index && i < index + count && Math.Abs(srcDst[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001))
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val, int index, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] srcDst = source1.Clone() as float[];
                int index = Convert.ToInt32(0.12 * len);
                Basic.MulConst_IPP(srcDst, val1, index, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val, int index, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] srcDst = source1.Clone() as float[];
                // Float counterpart of the out-of-range start with zero count.
                Basic.MulConst_IPP(srcDst, val1, len + 1, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float[] srcDst, float val, int index, int count); test #4 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] dest = new double[len];
                // len = 100 gives index1 20 and count1 75, so source3[20..94] should land in
                // dest[0..74].
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                Basic.MulConst_IPP(val3, source3,
                    index1, dest, 0, count1);
                for (int i = 0; i < count1; i++)
                {
                    // The source offset shifts the expected value: dest[i] is compared with
                    // source3[i + index1] * val3.
                    if (Math.Abs(dest[i] - source3[i + index1] * val3) / (source3[i + index1] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] dest = new double[len];
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                // Same offset for source and dest, so dest[i] lines up with source3[i] for i in
                // index1..index1 + count1 - 1.
                Basic.MulConst_IPP(val3, source3,
                    index1, dest, index1, count1);
                for (int i = index1; i < index1 + count1; i++)
                {
                    if (Math.Abs(dest[i] - source3[i] * val3) / (source3[i] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                double[] dest = new double[len];
                // Both offsets equal len, one past the last valid index, with count 0; only a
                // throw fails the case.
                Basic.MulConst_IPP(val3, source3,
                    len, dest, len, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                // dest holds index1 + count1 / 2 elements, fewer than index2 + count would need
                // (len = 100: 57 against 95). The case passes only if the call returns without
                // throwing and the part of dest that exists holds the right products.
                double[] dest = new double[index1 + count1 / 2];

                Basic.MulConst_IPP(val3, source3,
                    0, dest, index1, count1);

                // Only dest positions from index1 to its end are checked, each against source3
                // shifted back by index1, since the source offset here is 0.
                for (int i = index1; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - source3[i - index1] * val3) / (source3[i - index1] * val3) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #4 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] dest = new float[len];
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                // Float counterpart: source1 from index1 into dest from 0.
                Basic.MulConst_IPP(val1, source1,
                    index1, dest, 0, count1);
                for (int i = 0; i < count1; i++)
                {
                    if (Math.Abs(dest[i] - source1[i + index1] * val1) / (source1[i + index1] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] dest = new float[len];
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                Basic.MulConst_IPP(val1, source1,
                    index1, dest, index1, count1);
                // Float counterpart with equal offsets on both sides.
                for (int i = index1; i < index1 + count1; i++)
                {
                    if (Math.Abs(dest[i] - source1[i] * val1) / (source1[i] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #2 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                float[] dest = new float[len];
                // Float counterpart of the zero-count call at offset len.
                Basic.MulConst_IPP(val1, source1,
                    len, dest, len, 0);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #3 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                int index1 = Convert.ToInt32(0.2 * len);
                int count1 = Convert.ToInt32(0.75 * len);
                // Float counterpart of the short dest: len = 100 gives 57 elements, while the
                // requested write would reach position 94.
                float[] dest = new float[index1 + count1 / 2];

                Basic.MulConst_IPP(val1, source1,
                    0, dest, index1, count1);

                for (int i = index1; i < dest.Length; i++)
                {
                    if (Math.Abs(dest[i] - source1[i - index1] * val1) / (source1[i - index1] * val1) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #4 (len = " + len + ")");
            }
            // Returns the number of overloads covered, matching the header line; pass or fail is
            // reported only through autoTestResult.
            return 12;
        }

        /// <summary>
        /// Covers three MulVectors_IPP overloads on float data: the returning two-array form, the
        /// in-place ref form with a length, and the offset form that writes into dest. It reports
        /// failures into autoTestResult and always returns 3. The later offset cases use fixed
        /// indices and need len of at least 195.
        /// </summary>
        public static int testMulVectors_IPP(ref List<string> autoTestResult, int len)
        {
            bool testPassed = true;
            float[] s1 = new float[len];
            float[] s2 = new float[len];
            float[] sDest = new float[len];

            // s3, s4 and sDest2 are filled with double data and products, but no case below reads
            // them.
            double[] s3 = new double[len];
            double[] s4 = new double[len];
            double[] sDest2 = new double[len];

            Random rand = new Random();
            for (int i = 0; i < len; i++)
            {
                s1[i] = (float)rand.NextDouble();
                s2[i] = (float)rand.NextDouble();
                // sDest holds the expected element-wise float products of s1 and s2, computed once
                // for the whole-array and in-place cases.
                sDest[i] = s1[i] * s2[i];

                s3[i] = rand.NextDouble();
                s4[i] = rand.NextDouble();
                sDest2[i] = s3[i] * s4[i];
            }

            autoTestResult.Add("MulVectors_IPP test called");
            autoTestResult.Add("MulVectors_IPP 3 overloads");

            testPassed = true;
            try
            {
                float[] output = Basic.MulVectors_IPP(s1, s2);
                for (int i = 0; i < output.Length; i++)
                {
                    // The relative error here takes the absolute value of the whole ratio, so it
                    // works for either sign of the expected product.
                    if (Math.Abs((output[i] - sDest[i]) / sDest[i]) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
            {
                autoTestResult.Add("MulVectors_IPP(float[] source1, float[] source2); test #1 (len = " + len + ")");
            }

            testPassed = true;
            try
            {
                // A fixed single-element case with a known answer: 0.465 * -0.465 = -0.216225,
                // checked with the same relative tolerance.
                float[] output = Basic.MulVectors_IPP(new float[] { 0.465f }, new float[] { -0.465f });
                if (Math.Abs((output[0] - (-0.216225000)) / (-0.216225000)) > 0.0001) testPassed = false;
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulVectors_IPP(float[] source1, float[] source2); test #2 (len = " + len + ")");

            testPassed = true;
            try
            {
                // Two empty vectors; the case passes if the returning overload does not throw.
                float[] output = Basic.MulVectors_IPP(new float[0], new float[0]);
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulVectors_IPP(float[] source1, float[] source2); test #3 (len = " + len + ")");

            testPassed = true;
            try
            {
                // The in-place form writes into srcDst, so it works on a clone of s2. This keeps
                // s2 intact as the reference for elements the call must leave alone.
                float[] dest = s2.Clone() as float[];
                Basic.MulVectors_IPP(s1, ref dest, s1.Length);
                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs((dest[i] - sDest[i]) / sDest[i]) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulVectors_IPP(float[] source, ref float[] srcDst, int len); test #1 (len = " + len + ")");

            testPassed = true;
            try
            {
                float[] dest = s2.Clone() as float[];
                // len = 100 gives count 78. Positions 0..77 must hold s1[i] * s2[i], and positions
                // 78..99 must still hold the original s2 values.
                int count = Convert.ToInt32(0.78 * len);
                Basic.MulVectors_IPP(s1, ref dest, count);

                for (int i = 0; i < dest.Length; i++)
                {
                    if ((i < count && Math.Abs((dest[i] - sDest[i]) / sDest[i]) > 0.0001) ||
                        (i >= count && Math.Abs((dest[i] - s2[i]) / s2[i]) > 0.0001))
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulVectors_IPP(float[] source, ref float[] srcDst, int len); test #2");

            testPassed = true;
            try
            {
                float[] dest = s2.Clone() as float[];
                // With length 0 no element should be multiplied, so every dest entry is compared
                // with s2 using an absolute difference.
                Basic.MulVectors_IPP(s1, ref dest, 0);

                for (int i = 0; i < dest.Length; i++)
                {
                    if (Math.Abs((dest[i] - s2[i])) > 0.0001)
                    {
                        testPassed = false;
                        break;
                    }
                }
            }
            catch
            {
                testPassed = false;
            }
            if (!testPassed)
                autoTestResult.Add("MulVectors_IPP(float[] source, ref float[] srcDst, int len); test #3 (len = " + len + ")");

            // delta is used as a percentage below: the error ratio is multiplied by 100 before
            // comparing, so the allowed relative error is 1e-7.
            float delta = 1E-5f;
            int cnt = len / 2;

            // Fixed seed 0, so the offset cases get the same inputs on every run, unlike the
            // unseeded Random used above.
            Random random = new Random(0);

            float[] src1 = new float[len];
            float[] src2 = new float[len];
            float[] expected1 = new float[len];

            // Read offsets 15 and 57 and write offset 98, each with cnt = len / 2 elements. The
            // write range 98..98 + cnt - 1 must fit in len, which needs len >= 195; len = 200
            // writes dest[98..197].
            int index1 = 15;
            int index2 = 57;
            int index3 = 98;

            float[] src3 = new float[len];
            float[] src4 = new float[len];
            float[] expected2 = new float[len];

            int index4 = 32;
            int index5 = 20;
            int index6 = 67;

            for (int i = 0; i < len; i++)
            {
                src1[i] = (float)random.NextDouble();
                src2[i] = (float)random.NextDouble();

                // src3 gets whole numbers 0..499 stored as float, so this second set mixes
                // integer-valued and fractional operands.
                src3[i] = random.Next(500);
                src4[i] = (float)random.NextDouble();
            }

            // The expected arrays are zero outside the written range. These loops run outside any
            // try, so a len too small for the offsets throws out of the method here.
            for (int i = 0; i < cnt; i++)
            {
                expected1[i + index3] = src1[i + index1] * src2[i + index2];
            }
            for (int i = 0; i < cnt; i++)
            {
                // Second offset set: read from src3 at 32 and src4 at 20, write at 67. That needs
                // len >= 134 on its own, which the first set's 195 already covers.
                expected2[i + index6] = src3[i + index4] * src4[i + index5];
            }

            try
            {
                float[] dest = new float[len];
                Basic.MulVectors_IPP(src1, index1, src2, index2,
                    dest, index3, cnt);
                for (int i = 0; i < len; i++)
                {
                    // Outside the written range both dest and expected1 are 0, and 0/0 is NaN in
                    // float. A comparison with NaN is false, so those positions never raise an
                    // error; inside the range the percentage error must not exceed delta.
                    if (Math.Abs((dest[i] - expected1[i]) / expected1[i] * 100) > delta)
                        throw new Exception("Error in calculations!");
                }
            }
            catch (Exception ex)
            {
                // These blocks signal failure by throwing, so ex.Message is either the check's own
                // text or the message of an exception raised by the call itself.
                autoTestResult.Add(string.Format("MulVectors_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int index3, int count) in test #1 ({0})",
                    ex.Message));
            }

            try
            {
                float[] dest = new float[len];
                // Same overload with the integer-valued src3 as the first operand and a different
                // offset layout.
                Basic.MulVectors_IPP(src3, index4, src4, index5,
                    dest, index6, cnt);
                for (int i = 0; i < len; i++)
                {
                    if (Math.Abs((dest[i] - expected2[i]) / expected2[i] * 100) > delta)
                        throw new Exception("Error in calculations!");
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("MulVectors_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int index3, int count) in test #2 ({0})",
                    ex.Message));
            }

            try
            {
                float[] dest = new float[len];
                // Zero-filled sources at the same offsets: every product is 0 and the rest of dest
                // stays 0. An absolute check against delta is used here, since a relative error
                // would divide by zero.
                Basic.MulVectors_IPP(new float[len], index4, new float[len], index5,
                    dest, index6, cnt);
                for (int i = 0; i < len; i++)
                {
                    if (Math.Abs(dest[i]) > delta)
                        throw new Exception("Error in calculations!");
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("MulVectors_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int index3, int count) in test #3 ({0})",
                        ex.Message));
            }

            // Returns the number of MulVectors_IPP overloads covered; results are reported only
            // through autoTestResult.
            return 3;
        }
    }
}

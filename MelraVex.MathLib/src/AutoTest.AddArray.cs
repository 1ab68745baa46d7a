/*
 * Runs a self-check of the array-addition routines in Basic.AddArray_IPP, covering five call
 * shapes for both float and double. One set of random operands, with their expected element-wise
 * sums, is built once up front, and every case compares what the routine produces against that
 * set. Each case runs in its own try/catch with a reset success flag, so a thrown exception or a
 * mismatch in one case is recorded and the next case still runs. Only failing cases add a line to
 * the caller's result list; passing cases add nothing beyond the two header lines.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Fills random inputs of length len, runs 32 numbered cases against the float and double
        /// overloads, and appends a description of each failing case to autoTestResult. The
        /// returned 10 equals the count of overload shapes exercised: five signatures for each of
        /// float and double. Several cases index past the start of the inputs (offsets of 3 and 8),
        /// so they assume len is large enough for those reads.
        /// </summary>
        public static int testAddArray_IPP(ref List<string> autoTestResult, int len)
        {
            // Shared pass/fail flag for the current case. It is set back to true before every
            // case, so one failure never carries over into the next report.
            bool success = true;
            // Reference operands and expected sums for the float cases. These arrays are only ever
            // passed as sources or cloned, so they keep their original values for every later
            // comparison.
            float[] first_array = new float[len];
            float[] second_array = new float[len];
            float[] third_array = new float[len];
            // Double counterparts, filled independently with their own random draws rather than
            // being widened copies of the float values.
            double[] first_array_double = new double[len];
            double[] second_array_double = new double[len];
            double[] third_array_double = new double[len];
            // Unseeded, so each run draws different data and a failure may not repeat with
            // identical values.
            Random rnd = new Random();
            for (int i = 0; i < len; i++)
            {
                // NextDouble yields values in [0, 1), so each expected sum lies in [0, 2) and
                // stays far from float overflow.
                first_array[i] = (float)rnd.NextDouble();
                second_array[i] = (float)rnd.NextDouble();
                // The expected float sum is computed in float arithmetic, the same precision the
                // routine under test works in.
                third_array[i] = first_array[i] + second_array[i];

                first_array_double[i] = rnd.NextDouble();
                second_array_double[i] = rnd.NextDouble();
                third_array_double[i] = first_array_double[i] + second_array_double[i];
            }
            // These two header lines are always added, whatever the outcome, so the caller can see
            // that this test ran even when the list gains no failure lines.
            autoTestResult.Add("AddArray_IPP test called");
            autoTestResult.Add("AddArray_IPP 10 overloads");
            success = true;
            try
            {
                // In-place overloads overwrite their first argument, so each such case works on a
                // clone and leaves first_array intact for the cases that follow.
                float[] test_case_1_input = first_array.Clone() as float[];
                Basic.AddArray_IPP(test_case_1_input, second_array);
                for (int i = 0; i < test_case_1_input.Length; i++)
                {
                    // A tolerance of 1e-05 rather than exact equality absorbs rounding differences
                    // between the routine and the reference sum.
                    if (Math.Abs(test_case_1_input[i] - third_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                // The catch-all treats any exception as a failure of this case, and the test
                // method carries on to the next case.
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_2_input = first_array.Clone() as float[];
                // Adding a freshly allocated, all-zero array must leave every element of the clone
                // at its original value.
                Basic.AddArray_IPP(test_case_2_input, new float[len]);
                for (int i = 0; i < test_case_2_input.Length; i++)
                {
                    if (Math.Abs(test_case_2_input[i] - first_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                // Empty destination case: only the absence of an exception is checked, since there
                // are no elements to compare.
                Basic.AddArray_IPP(new float[0], second_array);
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_4_input = first_array.Clone() as float[];
                // Passing the full length as count must give the same result as the two-argument
                // overload in case #1.
                Basic.AddArray_IPP(test_case_4_input, second_array, test_case_4_input.Length);
                for (int i = 0; i < test_case_4_input.Length; i++)
                {
                    if (Math.Abs(test_case_4_input[i] - third_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_5_input = first_array.Clone() as float[];
                // Zero source with an explicit count equal to len: every element of the clone
                // should be unchanged.
                Basic.AddArray_IPP(test_case_5_input, new float[len], len);
                for (int i = 0; i < test_case_5_input.Length; i++)
                {
                    if (Math.Abs(test_case_5_input[i] - first_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_6_input = first_array.Clone() as float[];
                // Partial count, rounded to the nearest integer; with len = 100, count is 74.
                // Elements 0..73 should hold sums, and 74..99 must keep their first_array values.
                int count = Convert.ToInt32(0.74 * len);
                Basic.AddArray_IPP(test_case_6_input, second_array, count);
                for (int i = 0; i < test_case_6_input.Length; i++)
                {
                    // The first clause checks the processed prefix and the second checks that the
                    // tail past count was not written.
                    if (
                        (i < count && Math.Abs(test_case_6_input[i] - third_array[i]) > 1e-05) ||
                        (i >= count && Math.Abs(test_case_6_input[i] - first_array[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, float[] source, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                // Three-array form: the sources are first_array and second_array directly, and the
                // sum goes into a new zeroed buffer.
                float[] test_case_7_output = new float[len];
                Basic.AddArray_IPP(first_array, second_array, 
                    test_case_7_output, len);
                for (int i = 0; i < test_case_7_output.Length; i++)
                {
                    if (Math.Abs(test_case_7_output[i] - third_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] source1, float[] source2, float[] dest, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_8_output = new float[len];
                // With len = 100, count is 83, so output[0..82] should hold sums and
                // output[83..99] must remain at the 0 the allocation gave them.
                int count = Convert.ToInt32(0.83 * len);
                Basic.AddArray_IPP(first_array, second_array, test_case_8_output, count);
                for (int i = 0; i < test_case_8_output.Length; i++)
                {
                    // An exact comparison with zero is valid for the tail, because untouched
                    // elements still hold the allocation's zero.
                    if (
                        (i < count && Math.Abs(test_case_8_output[i] - third_array[i]) > 1e-05) ||
                        (i >= count && test_case_8_output[i] != 0.0f)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] source1, float[] source2, float[] dest, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_9_output = new float[len];
                // count = 0 must write nothing, so every output element should still be zero.
                Basic.AddArray_IPP(first_array, second_array, test_case_9_output, 0);
                for (int i = 0; i < test_case_9_output.Length; i++)
                {
                    if (test_case_9_output[i] != 0.0)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] source1, float[] source2, float[] dest, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_10_input = first_array.Clone() as float[];
                // Offset form with the destination starting at 0 and the source at index1. With
                // len = 100, index1 is 20 and count is 72, so the source reads
                // second_array[20..91] and stays in bounds.
                int index1 = Convert.ToInt32(0.20 * len);
                int count = Convert.ToInt32(0.72 * len);
                // The argument after the destination is its start index; the one after the source
                // is the source start index.
                Basic.AddArray_IPP(test_case_10_input, 0, second_array, index1, count);
                for (int i = 0; i < test_case_10_input.Length; i++)
                {
                    // Element i of the clone pairs with second_array[i + index1], and elements
                    // from count onward must be unchanged.
                    if (
                        (i < count && Math.Abs(test_case_10_input[i] - (first_array[i] + second_array[i + index1])) > 1e-05) ||
                        (i >= count && Math.Abs(test_case_10_input[i] - first_array[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, int index1, float[] source, int index2, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_11_input = first_array.Clone() as float[];
                // Both offsets are zero and the count is the full length, so this must match the
                // plain two-array sum in case #1.
                Basic.AddArray_IPP(test_case_11_input, 0, second_array, 0, test_case_11_input.Length);
                for (int i = 0; i < test_case_11_input.Length; i++)
                {
                    if (Math.Abs(test_case_11_input[i] - third_array[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, int index1, float[] source, int index2, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_12_input = first_array.Clone() as float[];
                // With len = 100, this gives index1 = 10, index2 = 20 and count = 70. Destination
                // elements 10..79 should gain second_array[20..89].
                int index1 = Convert.ToInt32(0.10 * len);
                int index2 = Convert.ToInt32(0.20 * len);
                int count = Convert.ToInt32(0.70 * len);
                // Here both the destination and the source start part-way into their arrays.
                Basic.AddArray_IPP(test_case_12_input, index1, second_array, index2, count);
                for (int i = 0; i < test_case_12_input.Length; i++)
                {
                    // Elements before index1 must match exactly: they should not have been touched
                    // at all, so no tolerance is needed.
                    if (i < index1 && test_case_12_input[i] != first_array[i])
                    {
                        success = false;
                        break;
                    }
                    // Destination i maps to source index index2 + (i - index1). For example, i =
                    // 10 reads second_array[20]. Elements at or past index1 + count are not
                    // checked in this case.
                    if (i >= index1 && i < index1 + count && Math.Abs(test_case_12_input[i] - 
                        (first_array[i] + second_array[index2 + i - index1])) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] srcDst, int index1, float[] source, int index2, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_13_output = new float[len];
                int count = Convert.ToInt32(0.80 * len);
                // Seven-argument form. source1 starts at 0, source2 at 3, and dest at 0. With len
                // = 100, count is 80, so second_array is read at indices 3..82.
                Basic.AddArray_IPP(first_array, 0, second_array, 3, 
                    test_case_13_output, 0, count);
                for (int i = 0; i < test_case_13_output.Length; i++)
                {
                    // The output at i pairs first_array[i] with second_array[i + 3]. Output past
                    // count must still be zero.
                    if (
                        (i < count && Math.Abs(test_case_13_output[i] - (first_array[i] + second_array[i + 3])) > 1e-05) ||
                        (i >= count && test_case_13_output[i] != 0.0f)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                float[] test_case_14_output = new float[len];
                int count = Convert.ToInt32(0.90 * len);
                // Both sources start at 1, so each output element equals a shifted reference sum.
                // With len = 100, count is 90 and the inputs are read at 1..90.
                Basic.AddArray_IPP(first_array, 1, second_array, 1,
                    test_case_14_output, 0, count);
                for (int i = 0; i < test_case_14_output.Length; i++)
                {
                    // Because both sources are shifted by the same 1, the expected value is simply
                    // third_array[i + 1].
                    if (
                        (i < count && Math.Abs(test_case_14_output[i] - third_array[i + 1]) > 1e-05) ||
                        (i >= count && test_case_14_output[i] != 0.0f)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
            {
                // Unlike the earlier messages, this one and the other seven-argument #2 to #4
                // messages do not include len.
                autoTestResult.Add(@"AddArray(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #2");
            }
            success = true;
            try
            {
                float[] test_case_15_output = new float[len];
                // indexDest equals len, the very end of the destination, with count 0. The call
                // must neither throw nor write anything, even though the start index is one past
                // the last element.
                Basic.AddArray_IPP(first_array, 1, second_array, 8,
                    test_case_15_output, len, 0);
                for (int i = 0; i < test_case_15_output.Length; i++)
                {
                    // The whole output must still be zero; the tolerance test here is equivalent
                    // to an exact zero check.
                    if (Math.Abs(test_case_15_output[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #3");
            success = true;
            try
            {
                float[] test_case_16_output = new float[len];
                // With len = 100, count is 76, so dest[2..77] is written from source1[3..78] and
                // source2[1..76].
                int count = Convert.ToInt32(0.76 * len);
                // All three offsets differ here (3, 1 and 2), which exercises independent index
                // arithmetic for each array.
                Basic.AddArray_IPP(first_array, 3, second_array, 1,
                    test_case_16_output, 2, count);
                for (int i = 0; i < test_case_16_output.Length; i++)
                {
                    // For dest index i, the source1 index is 3 + (i - 2) = i + 1 and the source2
                    // index is 1 + (i - 2) = i - 1. Elements before 2 and from count + 2 onward
                    // must stay zero.
                    if (
                        (i >= 2 && i < count + 2 && Math.Abs(test_case_16_output[i] - 
                        (first_array[i+1] + second_array[i - 1])) > 1e-05) ||
                        ((i < 2 || i >= count + 2) && Math.Abs(test_case_16_output[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
            {
                autoTestResult.Add(@"AddArray(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #4");
            }
            success = true;
            try
            {
                // The double cases from here on repeat the float cases one for one, in the same
                // order, using the double reference arrays.
                double[] test_case_17_input = first_array_double.Clone() as double[];
                Basic.AddArray_IPP(test_case_17_input, second_array_double);
                for (int i = 0; i < test_case_17_input.Length; i++)
                {
                    if (Math.Abs(test_case_17_input[i] - third_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, double[] source); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_18_input = first_array_double.Clone() as double[];
                // Adding an all-zero double array must leave the clone equal to
                // first_array_double.
                Basic.AddArray_IPP(test_case_18_input, new double[len]);
                for (int i = 0; i < test_case_18_input.Length; i++)
                {
                    if (Math.Abs(test_case_18_input[i] - first_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, double[] source); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                // Empty double destination: the case passes as long as no exception is thrown.
                Basic.AddArray_IPP(new double[0], second_array_double);
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray_IPP(double[] srcDst, double[] source); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_20_input = first_array_double.Clone() as double[];
                // Count equal to the full length must reproduce the full double sum.
                Basic.AddArray_IPP(test_case_20_input, second_array_double, test_case_20_input.Length);
                for (int i = 0; i < test_case_20_input.Length; i++)
                {
                    if (Math.Abs(test_case_20_input[i] - third_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, double[] source, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_21_input = first_array_double.Clone() as double[]; 
                // Zero source with count = len: the double clone should come back unchanged.
                Basic.AddArray_IPP(test_case_21_input, 
                    new double[len], len);
                for (int i = 0; i < test_case_21_input.Length; i++)
                {
                    if (Math.Abs(test_case_21_input[i] - first_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, double[] source, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_22_input = first_array_double.Clone() as double[];
                // With len = 100, count is 74. The first 74 elements hold sums and the rest keep
                // first_array_double values.
                int count = Convert.ToInt32(0.74 * len);
                Basic.AddArray_IPP(test_case_22_input, second_array_double, count);
                for (int i = 0; i < test_case_22_input.Length; i++)
                {
                    if (
                        (i < count && Math.Abs(test_case_22_input[i] - third_array_double[i]) > 1e-05) ||
                        (i >= count && Math.Abs(test_case_22_input[i] - first_array_double[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, double[] source, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_23_output = new double[len];
                // Three-array double form writing into a fresh zeroed buffer across the full
                // length.
                Basic.AddArray_IPP(first_array_double, second_array_double,
                    test_case_23_output, len);
                for (int i = 0; i < test_case_23_output.Length; i++)
                {
                    if (Math.Abs(test_case_23_output[i] - third_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] source1, double[] source2, double[] dest, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_24_output = new double[len];
                // With len = 100, count is 83. Output past index 82 must remain exactly 0.0.
                int count = Convert.ToInt32(0.83 * len);
                Basic.AddArray_IPP(first_array_double, second_array_double, test_case_24_output, count);
                for (int i = 0; i < test_case_24_output.Length; i++)
                {
                    if (
                        (i < count && Math.Abs(test_case_24_output[i] - third_array_double[i]) > 1e-05) ||
                        (i >= count && test_case_24_output[i] != 0.0)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] source1, double[] source2, double[] dest, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_25_output = new double[len];
                // count = 0 on the double overload must leave the whole output buffer zero.
                Basic.AddArray_IPP(first_array_double, second_array_double, test_case_25_output, 0);
                for (int i = 0; i < test_case_25_output.Length; i++)
                {
                    if (test_case_25_output[i] != 0.0)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] source1, double[] source2, double[] dest, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_26_input = first_array_double.Clone() as double[];
                int index1 = Convert.ToInt32(0.20 * len);
                int count = Convert.ToInt32(0.72 * len);
                // Destination from 0 and source from index1. With len = 100, this reads
                // second_array_double[20..91].
                Basic.AddArray_IPP(test_case_26_input, 0, second_array_double, index1, count);
                for (int i = 0; i < test_case_26_input.Length; i++)
                {
                    if (
                        (i < count && Math.Abs(test_case_26_input[i] - (first_array_double[i] + second_array_double[i + index1])) > 1e-05) ||
                        (i >= count && Math.Abs(test_case_26_input[i] - first_array_double[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, int index1, double[] source, int index2, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_27_input = first_array_double.Clone() as double[];
                // Both offsets zero and full length, which should give the same result as case
                // #17.
                Basic.AddArray_IPP(test_case_27_input, 0, second_array_double, 0, test_case_27_input.Length);
                for (int i = 0; i < test_case_27_input.Length; i++)
                {
                    if (Math.Abs(test_case_27_input[i] - third_array_double[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, int index1, double[] source, int index2, int count); test #2 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_28_input = first_array_double.Clone() as double[];
                int index1 = Convert.ToInt32(0.10 * len);
                int index2 = Convert.ToInt32(0.20 * len);
                int count = Convert.ToInt32(0.70 * len);
                // With len = 100, destination elements 10..79 should gain
                // second_array_double[20..89].
                Basic.AddArray_IPP(test_case_28_input, index1, second_array_double, index2, count);
                for (int i = 0; i < test_case_28_input.Length; i++)
                {
                    // The untouched prefix is compared exactly. Inside the written range,
                    // destination i reads source index index2 + i - index1.
                    if (
                        (i < index1 && test_case_28_input[i] != first_array_double[i]) ||
                        (i >= index1 && i < index1 + count && Math.Abs(test_case_28_input[i] - (first_array_double[i] + 
                        second_array_double[index2 + i - index1])) > 1e-05)
                       )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] srcDst, int index1, double[] source, int index2, int count); test #3 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_29_output = new double[len];
                int count = Convert.ToInt32(0.80 * len);
                // source2 starts at 3, so with len = 100 and count 80, second_array_double is read
                // at indices 3..82.
                Basic.AddArray_IPP(first_array_double, 0, second_array_double, 3,
                    test_case_29_output, 0, count);
                for (int i = 0; i < test_case_29_output.Length; i++)
                {
                    if (
                        (i < count && Math.Abs(test_case_29_output[i] - (first_array_double[i] + second_array_double[i + 3])) > 1e-05) ||
                        (i >= count && test_case_29_output[i] != 0.0)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #1 (len = " + len.ToString() + ")");
            success = true;
            try
            {
                double[] test_case_30_output = new double[len];
                int count = Convert.ToInt32(0.90 * len);
                // Both sources start at 1, so output[i] should equal third_array_double[i + 1] for
                // i below count.
                Basic.AddArray_IPP(first_array_double, 1, second_array_double, 1, test_case_30_output, 0, count);
                for (int i = 0; i < test_case_30_output.Length; i++)
                {
                    if (
                        (i < count && Math.Abs(test_case_30_output[i] - third_array_double[i + 1]) > 1e-05) ||
                        (i >= count && test_case_30_output[i] != 0.0)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
            {
                autoTestResult.Add(@"AddArray(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #2");
            }
            success = true;
            try
            {
                double[] test_case_31_output = new double[len];
                // Destination start equal to len with count 0: no exception and no writes are
                // expected.
                Basic.AddArray_IPP(first_array_double, 1, second_array_double, 8,
                    test_case_31_output, len, 0);
                for (int i = 0; i < test_case_31_output.Length; i++)
                {
                    if (Math.Abs(test_case_31_output[i]) > 1e-05)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
                autoTestResult.Add(@"AddArray(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #3");
            success = true;
            try
            {
                double[] test_case_32_output = new double[len];
                int count = Convert.ToInt32(0.76 * len);
                // Offsets 3, 1 and 2, as in case #16. With len = 100 and count 76, dest[2..77] is
                // written.
                Basic.AddArray_IPP(first_array_double, 3, second_array_double, 1,
                    test_case_32_output, 2, count);
                for (int i = 0; i < test_case_32_output.Length; i++)
                {
                    // Destination i reads first_array_double[i + 1] and second_array_double[i -
                    // 1]. Everything outside [2, count + 2) must remain zero.
                    if (
                        (i >= 2 && i < 2 + count && Math.Abs(test_case_32_output[i] - (first_array_double[i + 1] + 
                        second_array_double[i - 1])) > 1e-05) ||
                        ((i < 2 || i >= count + 2) && Math.Abs(test_case_32_output[i]) > 1e-05)
                        )
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch
            {
                success = false;
            }
            if (!success)
            {
                autoTestResult.Add(@"AddArray(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #4");
            }
            // The count of overload shapes exercised, which matches the "10 overloads" header
            // line. It does not reflect how many cases passed or failed.
            return 10;
        }
    }
}

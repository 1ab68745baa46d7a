/*
 * Checks Basic's extremum and peak finders and its int and list comparers against fixed inputs,
 * writing results into the caller's autoTestResult list. Each test method first appends a "test
 * called" line and an overload count, then runs its cases and appends one line for each case that
 * fails. Each case catches its own exceptions, so one failing case does not stop the ones after
 * it. Each method returns the overload count it announced. testFindPeaksOR edits its data array
 * between cases, so its cases depend on running in the written order.
 */
using System;
using System.Collections.Generic;


namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Runs eight cases against the single FindAllMaxMinWithThr overload, varying the data,
        /// ExtremumSearchType, checkends and the index/count range. Every case uses the threshold
        /// 0.8. A failing case adds one line holding the exception message.
        /// </summary>
        public static int testFindAllMaxMinWithThr(ref List<String> autoTestResult)
        {
            autoTestResult.Add("FindAllMaxMinWithThr test called");
            // The overload count written here matches the value this method returns.
            autoTestResult.Add("FindAllMaxMinWithThr 1 overloads");

            float thr = 0.8f;
            // Case 1 expects minima at 2 (0.0) and 6 (-1.5) and a single maximum at 5 (4.2).
            // Neither the first value 0.9 nor the last value 7.10 is expected, even though this
            // case passes checkends true.
            float[] testData1 = new float[]
            {
                0.9f, 1.2f, 0.0f, 2.5f, 3.1f,
                4.2f, -1.5f, 2.1f, 2.6f, 7.10f
            };
            // These are absolute indices in ascending order, because the checks below compare them
            // with the returned lists position by position.
            int[] min1 = new int[] { 2, 6 };
            int[] max1 = new int[] { 5 };

            // Indices 1 and 2 form a plateau of equal values (-0.9, -0.9), and the expected minima
            // list only index 1 for it.
            float[] testData2 = new float[]
            {
                2.5f, -0.9f, -0.9f, 2.1f, 3.3f,
               4.3f, -1.4f, 2.2f, 1.1f, -7.4f
            };
            // Index 9 is the last element (-7.4). It is expected here because case 2 passes
            // checkends true.
            int[] min2 = new int[] { 1, 6, 9 };
            int[] max2 = new int[] { 5, 7 };

            // Same values and expectations as case 1, but case 3 runs with NonStrict, so cases 1
            // and 3 differ only in the search type.
            float[] testData3 = new float[]
            {
                0.9f, 1.2f, 0.0f, 2.5f, 3.1f,
                4.2f, -1.5f, 2.1f, 2.6f, 7.10f
            };
            int[] min3 = new int[] { 2, 6 };
            int[] max3 = new int[] { 5 };

            // Same values and expectations as case 2, run with NonStrict for case 4.
            float[] testData4 = new float[]
            {
                2.5f, -0.9f, -0.9f, 2.1f, 3.3f,
               4.3f, -1.4f, 2.2f, 1.1f, -7.4f
            };
            int[] min4 = new int[] { 1, 6, 9 };
            int[] max4 = new int[] { 5, 7 };

            // Same values and expectations as case 1, but case 5 passes checkends false. The
            // result is unchanged because case 1 reported no endpoint either.
            float[] testData5 = new float[]
            {
                0.9f, 1.2f, 0.0f, 2.5f, 3.1f,
                4.2f, -1.5f, 2.1f, 2.6f, 7.10f
            };
            int[] min5 = new int[] { 2, 6 };
            int[] max5 = new int[] { 5 };

            float[] testData6 = new float[]
            {
                2.5f, -0.9f, -0.9f, 2.1f, 3.3f,
                4.3f, -1.4f, 2.2f, 1.1f, -7.4f
            };
            // Compared with case 2, index 9 (the last element, -7.4) drops out. In this data the
            // endpoint is reported only when checkends is true.
            int[] min6 = new int[] { 1, 6 };
            int[] max6 = new int[] { 5, 7 };

            float[] testData7 = new float[]
            {
                0.9f, 1.2f, 0.0f, 2.5f, 3.1f,
                4.2f, -1.5f, 2.1f, 2.6f, 7.10f
            };
            // index7 = 3 and count7 = 5 cover elements 3..7 (2.5, 3.1, 4.2, -1.5, 2.1). Index 3 is
            // expected as a minimum because it is the first element of the range. Results are
            // absolute array indices, not offsets from index7.
            int index7 = 3;
            int count7 = 5;
            int[] min7 = new int[] { 3, 6 };
            int[] max7 = new int[] { 5 };

            float[] testData8 = new float[]
            {
                2.5f, -0.9f, -0.9f, 2.1f, 3.3f,
                4.3f, -1.4f, 2.2f, 1.1f, -7.4f
            };
            // Elements 0..4 (2.5, -0.9, -0.9, 2.1, 3.3) are expected to yield no extrema at this
            // threshold.
            int index8 = 0;
            int count8 = 5;
            // With empty expectations only the Count checks matter, since the element loops run
            // zero times.
            int[] min8 = new int[] { };
            int[] max8 = new int[] { };

            // Any exception ends only this case, whether it comes from a failed check or from the
            // call itself. The catch turns it into one log line.
            try // #1
            {
                List<int> min;
                List<int> max;

                // min and max are out parameters, so the lists checked below are the ones the call
                // returns. index 0 and the full length cover the whole array.
                Basic.FindAllMaxMinWithThr(testData1, 0, testData1.Length,
                    thr, ExtremumSearchType.Strict, true, out min, out max);

                // Count is checked before the element loop, so min[i] is never read past the end
                // of a shorter returned list.
                if (min.Count != min1.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min1.Length; i++)
                {
                    if (min1[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max1.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max1.Length; i++)
                {
                    if (max1[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                // The log line names the overload and the case number. The parenthesised message
                // is "Error in calculations!" for a mismatch, or the callee's own message if it
                // threw.
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #1 ({0})",
                    e.Message));
            }

            try // #2
            {
                List<int> min;
                List<int> max;

                Basic.FindAllMaxMinWithThr(testData2, 0, testData2.Length,
                    thr, ExtremumSearchType.Strict, true, out min, out max);

                if (min.Count != min2.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min2.Length; i++)
                {
                    if (min2[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max2.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max2.Length; i++)
                {
                    if (max2[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #2 ({0})",
                    e.Message));
            }

            try // #3
            {
                List<int> min;
                List<int> max;

                Basic.FindAllMaxMinWithThr(testData3, 0, testData3.Length,
                    thr, ExtremumSearchType.NonStrict, true, out min, out max);

                if (min.Count != min3.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min3.Length; i++)
                {
                    if (min3[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max3.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max3.Length; i++)
                {
                    if (max3[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #3 ({0})",
                    e.Message));
            }

            try // #4
            {
                List<int> min;
                List<int> max;

                Basic.FindAllMaxMinWithThr(testData4, 0, testData4.Length,
                    thr, ExtremumSearchType.NonStrict, true, out min, out max);

                if (min.Count != min4.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min4.Length; i++)
                {
                    if (min4[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max4.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max4.Length; i++)
                {
                    if (max4[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #4 ({0})",
                    e.Message));
            }

            try // #5
            {
                List<int> min;
                List<int> max;

                Basic.FindAllMaxMinWithThr(testData5, 0, testData5.Length,
                    thr, ExtremumSearchType.Strict, false, out min, out max);

                if (min.Count != min5.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min5.Length; i++)
                {
                    if (min5[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max5.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max5.Length; i++)
                {
                    if (max5[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #5 ({0})",
                    e.Message));
            }

            try // #6
            {
                List<int> min;
                List<int> max;

                Basic.FindAllMaxMinWithThr(testData6, 0, testData6.Length,
                    thr, ExtremumSearchType.Strict, false, out min, out max);

                if (min.Count != min6.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min6.Length; i++)
                {
                    if (min6[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max6.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max6.Length; i++)
                {
                    if (max6[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #6 ({0})",
                    e.Message));
            }

            try // #7
            {
                List<int> min;
                List<int> max;

                // Case 7 is the only case with a start index other than zero.
                Basic.FindAllMaxMinWithThr(testData7, index7, count7,
                    thr, ExtremumSearchType.Strict, true, out min, out max);

                if (min.Count != min7.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min7.Length; i++)
                {
                    if (min7[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max7.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max7.Length; i++)
                {
                    if (max7[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #7 ({0})",
                    e.Message));
            }

            try // #8
            {
                List<int> min;
                List<int> max;

                // Case 8 checks that a range with no qualifying extrema gives empty lists.
                Basic.FindAllMaxMinWithThr(testData8, index8, count8,
                    thr, ExtremumSearchType.Strict, true, out min, out max);

                if (min.Count != min8.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < min8.Length; i++)
                {
                    if (min8[i] != min[i]) throw new Exception("Error in calculations!");
                }

                if (max.Count != max8.Length) throw new Exception("Error in calculations!");
                for (int i = 0; i < max8.Length; i++)
                {
                    if (max8[i] != max[i]) throw new Exception("Error in calculations!");
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(String.Format(
                    "FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type,  bool checkends, out List<int> min, out List<int> max) in test #8 ({0})",
                    e.Message));
            }

            // Returns 1, the overload count announced at the top.
            return 1;
        }

        /// <summary>
        /// Tests both FindPeaksOR overloads, one without and one with an index/count range, on one
        /// ten-element array that is edited between cases. Failures are recorded as a flag and
        /// logged as a single signature line with the case number, without any exception text.
        /// </summary>
        public static int testFindPeaksOR(ref List<String> autoTestResult)
        {
            // At an = 0.1 these values have local minima at 1, 4, 6, 8 and local maxima at 3, 5,
            // 7, which is what case 1 expects.
            float[] data = new float[]
            {
                0.0f, -0.43f, 0.27f, 1.05f, 0.56f,
                2.34f, -0.94f, 0.87f, -0.21f, 0.05f
            };

            // Each call rebinds these variables through its out arguments, so every check reads
            // the lists produced by the call just made.
            List<int> maxs = new List<int>();
            List<int> mins = new List<int>();

            // flag is set back to true before each case and turns false on a mismatch or on any
            // exception.
            bool flag = true;

            autoTestResult.Add("FindPeaksOR test called");
            autoTestResult.Add("FindPeaksOR 2 overloads");

            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.None, false, out maxs, out mins);
                // The || chain stops at the first true test. Each Count check comes before the
                // indices of its list, so a short list fails the comparison instead of being
                // indexed out of range.
                if (mins.Count != 4 ||
                    mins[0] != 1 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    mins[3] != 8 ||
                    maxs.Count != 3 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5 ||
                    maxs[2] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #1");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // At an = 0.5, index 3 (1.05) and index 4 (0.56) are expected to disappear, while
                // they stay at 0.1. Those two values differ by 0.49, which is below 0.5.
                Basic.FindPeaksOR(data, 0.5f, PeaksArroundType.None, false, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 1 ||
                    mins[1] != 6 ||
                    mins[2] != 8 ||
                    maxs.Count != 2 ||
                    maxs[0] != 5 ||
                    maxs[1] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #2");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // MaxInternal at 0.45 is expected to give exactly the case-1 result, with 3 and 4
                // kept.
                Basic.FindPeaksOR(data, 0.45f, PeaksArroundType.MaxInternal, false, out maxs, out mins);
                if (mins.Count != 4 ||
                    mins[0] != 1 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    mins[3] != 8 ||
                    maxs.Count != 3 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5 ||
                    maxs[2] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #3");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // MinInternal at 0.1 adds indices 0 and 9 to maxs, even with testBoundaryPeaks
                // false. The endpoints 0.0 and 0.05 lie above their neighbours -0.43 and -0.21.
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.MinInternal, false, out maxs, out mins);
                if (mins.Count != 4 ||
                    mins[0] != 1 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    mins[3] != 8 ||
                    maxs.Count != 5 ||
                    maxs[0] != 0 ||
                    maxs[1] != 3 ||
                    maxs[2] != 5 ||
                    maxs[3] != 7 ||
                    maxs[4] != 9)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #4");
            // Lowering the ends to -1.0 and -0.5 puts them below their neighbours. This edit stays
            // in effect for cases 5 through 10 of the first overload.
            data[0] = -1.0f;
            data[9] = -0.5f;
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // With boundary peaks on, minima 0 and 9 replace 1 and 8. -0.43 now sits on a rise
                // from -1.0, and -0.21 sits on a fall to -0.5.
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.None, true, out maxs, out mins);
                if (mins.Count != 4 ||
                    mins[0] != 0 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    mins[3] != 9 ||
                    maxs.Count != 3 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5 ||
                    maxs[2] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #5");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // At 0.5 the 3/4 pair drops out again, leaving minima 0, 6, 9 and maxima 5, 7.
                Basic.FindPeaksOR(data, 0.5f, PeaksArroundType.None, true, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 0 ||
                    mins[1] != 6 ||
                    mins[2] != 9 ||
                    maxs.Count != 2 ||
                    maxs[0] != 5 ||
                    maxs[1] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #6");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // At 1.5 with MaxInternal only minima 0 and 6 around the largest value 2.34 at
                // index 5 remain.
                Basic.FindPeaksOR(data, 1.5f, PeaksArroundType.MaxInternal, true, out maxs, out mins);
                if (mins.Count != 2 ||
                    mins[0] != 0 ||
                    mins[1] != 6 ||
                    maxs.Count != 1 ||
                    maxs[0] != 5)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #7");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // MinInternal with boundary peaks on expects 0 and 9 in both lists at once.
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.MinInternal, true, out maxs, out mins);
                if (mins.Count != 4 ||
                    mins[0] != 0 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    mins[3] != 9 ||
                    maxs.Count != 5 ||
                    maxs[0] != 0 ||
                    maxs[1] != 3 ||
                    maxs[2] != 5 ||
                    maxs[3] != 7 ||
                    maxs[4] != 9)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #8");
            // The array is now -1.0, 1.0, 0.27, 1.05, 0.56, 2.34, -0.94, 0.87, 1.0, -0.5. Indices
            // 1 and 8 become maxima and index 2 becomes a minimum.
            data[1] = 1.0f;
            data[8] = 1.0f;
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.None, true, out maxs, out mins);
                if (mins.Count != 5 ||
                    mins[0] != 0 ||
                    mins[1] != 2 ||
                    mins[2] != 4 ||
                    mins[3] != 6 ||
                    mins[4] != 9 ||
                    maxs.Count != 4 ||
                    maxs[0] != 1 ||
                    maxs[1] != 3 ||
                    maxs[2] != 5 ||
                    maxs[3] != 8)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #9");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // Same data as case 9 with boundary peaks off. The expected minima lose the
                // endpoints 0 and 9, while the interior results are unchanged.
                Basic.FindPeaksOR(data, 0.1f, PeaksArroundType.None, false, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 2 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    maxs.Count != 4 ||
                    maxs[0] != 1 ||
                    maxs[1] != 3 ||
                    maxs[2] != 5 ||
                    maxs[3] != 8)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #10");

            // Puts back the four original values so the index/count cases start from the array the
            // method began with.
            data[0] = 0.0f;
            data[9] = 0.05f;
            data[1] = -0.43f;
            data[8] = -0.21f;

            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // index 0 and count 7 cover elements 0..6. The range's last element 6 (-0.94) is
                // not expected as a minimum with boundary peaks off.
                Basic.FindPeaksOR(data, 0, 7, 0.1f, PeaksArroundType.None, false, out maxs, out mins);
                if (mins.Count != 2 ||
                    mins[0] != 1 ||
                    mins[1] != 4 ||
                    maxs.Count != 2 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #1");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // The range is 4..9. Expected indices are absolute positions in data, not offsets
                // from 4.
                Basic.FindPeaksOR(data, 4, 6, 0.5f, PeaksArroundType.None, false, out maxs, out mins);
                if (mins.Count != 2 ||
                    mins[0] != 6 ||
                    mins[1] != 8 ||
                    maxs.Count != 2 ||
                    maxs[0] != 5 ||
                    maxs[1] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #2");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // The range is 2..7. Index 2 (0.27), the first element of the range, is expected
                // as a minimum under MaxInternal even with boundary peaks off.
                Basic.FindPeaksOR(data, 2, 6, 0.45f, PeaksArroundType.MaxInternal, false, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 2 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    maxs.Count != 2 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #3");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // At 0.6 with MinInternal over 2..7 only minimum 6 is left, with maxima 5 and 7.
                Basic.FindPeaksOR(data, 2, 6, 0.6f, PeaksArroundType.MinInternal, false, out maxs, out mins);
                if (mins.Count != 1 ||
                    mins[0] != 6 ||
                    maxs.Count != 2 ||
                    maxs[0] != 5 ||
                    maxs[1] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #4");
            // The ends are lowered again. They can only affect ranges that start at 0 or end at 9,
            // which here means cases 5 and 6.
            data[0] = -1.0f;
            data[9] = -0.5f;
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // Over 0..6 the lowered first element becomes minimum 0. The result otherwise
                // matches case 1 of this overload.
                Basic.FindPeaksOR(data, 0, 7, 0.1f, PeaksArroundType.None, true, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 0 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    maxs.Count != 2 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #5");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // Over 4..9, index 4 (0.56, the range start, below 2.34) and index 9 (-0.5) are
                // expected as boundary minima.
                Basic.FindPeaksOR(data, 4, 6, 0.5f, PeaksArroundType.None, true, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 4 ||
                    mins[1] != 6 ||
                    mins[2] != 9 ||
                    maxs.Count != 2 ||
                    maxs[0] != 5 ||
                    maxs[1] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #6");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // count 5 covers 2..6. Both range ends, index 2 and index 6, are expected as
                // minima.
                Basic.FindPeaksOR(data, 2, 5, 0.45f, PeaksArroundType.MaxInternal, true, out maxs, out mins);
                if (mins.Count != 3 ||
                    mins[0] != 2 ||
                    mins[1] != 4 ||
                    mins[2] != 6 ||
                    maxs.Count != 2 ||
                    maxs[0] != 3 ||
                    maxs[1] != 5)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #7");
            flag = true;
            try
            {
                mins.Clear(); maxs.Clear();
                // Over 2..7 with MinInternal and boundary peaks on, index 2 appears in both mins
                // and maxs.
                Basic.FindPeaksOR(data, 2, 6, 0.6f, PeaksArroundType.MinInternal, true, out maxs, out mins);
                if (mins.Count != 2 ||
                    mins[0] != 2 ||
                    mins[1] != 6 ||
                    maxs.Count != 3 ||
                    maxs[0] != 2 ||
                    maxs[1] != 5 ||
                    maxs[2] != 7)
                {
                    flag = false;
                }
            }
            catch { flag = false; }
            if (!flag) autoTestResult.Add("FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min); test #8");

            // Returns 2, matching the two overloads announced.
            return 2;
        }

        /// <summary>
        /// Sorts copies of two int arrays with Basic.CompareTwoIntsFromMinToMax and checks them
        /// against Array.Sort's default ascending order of the same values.
        /// </summary>
        public static int testCompareTwoIntsFromMinToMax(ref List<String> autoTestResult)
        {
            bool flag = true;
            int[][] testDataCount = new int[2][];
            int[][] testDataCountSorted = new int[2][];
            float[][] testDataCountF = new float[2][];
            float[][] testDataCountSortedF = new float[2][];
            double[][] testData = new double[2][];
            double[][] testDataSorted = new double[2][];

            // The repeated values -3 and 4 cannot be told apart, so the order in which equal
            // values land makes no difference to the comparison.
            testDataCount[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            // Clone keeps the unsorted original, and the expected order is Array.Sort's default
            // ascending order.
            testDataCountSorted[0] = testDataCount[0].Clone() as int[]; Array.Sort(testDataCountSorted[0]);
            testDataCount[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            testDataCountSorted[1] = testDataCount[1].Clone() as int[]; Array.Sort(testDataCountSorted[1]);

            testDataCountF[0] = new float[]
            {
                0.1f, 2.67f, -3.4f, 4.4f, 8.7f,
                -3.4f, 4.4f, 6.8f, -5.11f, 1.99f,
            };
            testDataCountSortedF[0] = testDataCountF[0].Clone() as float[]; Array.Sort(testDataCountSortedF[0]);
            testDataCountF[1] = new float[]
            {
                -9.99f, 2.40f, -3.75f, 4.19f, 8.87f,
                -3.75f, 4.19f, 6.93f, -5.04f, 11.75f,
            };
            testDataCountSortedF[1] = testDataCountF[1].Clone() as float[]; Array.Sort(testDataCountSortedF[1]);

            testData[0] = new double[]
            {
                Math.PI, Math.E, 0.0, 1.2, -2.9,
                -3.1, 5.48, 6.07, -5.04, 0.000001
            };
            testDataSorted[0] = testData[0].Clone() as double[]; Array.Sort(testDataSorted[0]);
            testData[1] = new double[]
            {
                -6.4, 2.1, -3.999, 4.1, Math.PI,
                -1.25, Math.E, 6.25, -5.4, 1.11
            };
            testDataSorted[1] = testData[1].Clone() as double[]; Array.Sort(testDataSorted[1]);

            autoTestResult.Add("CompareTwoIntsFromMinToMax test called");
            autoTestResult.Add("CompareTwoIntsFromMinToMax 1 overloads");


            flag = true;
            try
            {
                int[] tst_1_1;
                // A fresh copy is sorted so testDataCount[0] keeps its original order for the loop
                // bound.
                tst_1_1 = testDataCount[0].Clone() as int[];
                // The method group is passed as the Comparison<int> for Array.Sort.
                Array.Sort(tst_1_1, Basic.CompareTwoIntsFromMinToMax);
                // The values are ints, so any mismatch differs by at least 1 and exceeds 1e-05. In
                // effect this is an exact comparison. flag is never reset inside the loop, so a
                // single mismatch fails the case.
                for (int i = 0; i < testDataCount[0].Length; i++) if (Math.Abs(tst_1_1[i] - testDataCountSorted[0][i]) > 1e-05) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            // A failure logs only the signature and case number.
            if (!flag) autoTestResult.Add("CompareTwoIntsFromMinToMax(int a, int b); test #1");

            flag = true;
            try
            {
                int[] tst_1_2;
                tst_1_2 = testDataCount[1].Clone() as int[];
                Array.Sort(tst_1_2, Basic.CompareTwoIntsFromMinToMax);
                for (int i = 0; i < testDataCount[1].Length; i++) if (Math.Abs(tst_1_2[i] - testDataCountSorted[1][i]) > 1e-05) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            if (!flag) autoTestResult.Add("CompareTwoIntsFromMinToMax(int a, int b); test #2");

            return 1;
        }

        /// <summary>
        /// Same setup as the ascending test, but the arrays are sorted with
        /// CompareTwoIntsFromMaxToMin and checked against the ascending copy read from its end.
        /// </summary>
        public static int testCompareTwoIntsFromMaxToMin(ref List<String> autoTestResult)
        {
            bool flag = true;
            int[][] testDataCount = new int[2][];
            int[][] testDataCountSorted = new int[2][];
            float[][] testDataCountF = new float[2][];
            float[][] testDataCountSortedF = new float[2][];
            double[][] testData = new double[2][];
            double[][] testDataSorted = new double[2][];

            testDataCount[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            testDataCountSorted[0] = testDataCount[0].Clone() as int[]; Array.Sort(testDataCountSorted[0]);
            testDataCount[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            testDataCountSorted[1] = testDataCount[1].Clone() as int[]; Array.Sort(testDataCountSorted[1]);

            testDataCountF[0] = new float[]
            {
                0.1f, 2.67f, -3.4f, 4.4f, 8.7f,
                -3.4f, 4.4f, 6.8f, -5.11f, 1.99f,
            };
            testDataCountSortedF[0] = testDataCountF[0].Clone() as float[]; Array.Sort(testDataCountSortedF[0]);
            testDataCountF[1] = new float[]
            {
                -9.99f, 2.40f, -3.75f, 4.19f, 8.87f,
                -3.75f, 4.19f, 6.93f, -5.04f, 11.75f
            };
            testDataCountSortedF[1] = testDataCountF[1].Clone() as float[]; Array.Sort(testDataCountSortedF[1]);

            testData[0] = new double[]
            {
                Math.PI, Math.E, 0.0, 1.2, -2.9,
                -3.1, 5.48, 6.07, -5.04, 0.000001
            };
            testDataSorted[0] = testData[0].Clone() as double[]; Array.Sort(testDataSorted[0]);
            testData[1] = new double[]
            {
                -6.4, 2.1, -3.999, 4.1, Math.PI,
                -1.25, Math.E, 6.25, -5.4, 1.11
            };
            testDataSorted[1] = testData[1].Clone() as double[]; Array.Sort(testDataSorted[1]);

            autoTestResult.Add("CompareTwoIntsFromMaxToMin test called");
            autoTestResult.Add("CompareTwoIntsFromMaxToMin 1 overloads");

            flag = true;
            try
            {
                int[] tst_1_1;
                tst_1_1 = testDataCount[0].Clone() as int[];
                Array.Sort(tst_1_1, Basic.CompareTwoIntsFromMaxToMin);
                // Length - 1 - i walks the ascending copy backwards. For i = 0 the expected value
                // is 8, the largest in the first array.
                for (int i = 0; i < testDataCount[0].Length; i++) if (Math.Abs(tst_1_1[i] - testDataCountSorted[0][testDataCountSorted[0].Length - 1 - i]) > 1e-05) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            if (!flag) autoTestResult.Add("CompareTwoIntsFromMaxToMin(int a, int b); test #1");

            flag = true;
            try
            {
                int[] tst_1_2;
                tst_1_2 = testDataCount[1].Clone() as int[];
                Array.Sort(tst_1_2, Basic.CompareTwoIntsFromMaxToMin);
                // For the second array the expected first element is 11 and the last is -9.
                for (int i = 0; i < testDataCount[1].Length; i++) if (Math.Abs(tst_1_2[i] - testDataCountSorted[1][testDataCountSorted[1].Length - 1 - i]) > 1e-05) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            if (!flag) autoTestResult.Add("CompareTwoIntsFromMaxToMin(int a, int b); test #2");

            return 1;
        }

        /// <summary>
        /// Sorts arrays of List&lt;int&gt; with CompareTwoIntListsFromMaxToMin and checks that the
        /// result runs from the largest Count to the smallest. Only Count matters, since every
        /// element is zero.
        /// </summary>
        public static int testCompareTwoIntListsFromMaxToMin(ref List<String> autoTestResult)
        {
            bool flag = true;
            int[][] testDataCount = new int[2][];
            int[][] testDataCountSorted = new int[2][];
            float[][] testDataCountF = new float[2][];
            float[][] testDataCountSortedF = new float[2][];
            double[][] testData = new double[2][];
            double[][] testDataSorted = new double[2][];

            testDataCount[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            testDataCountSorted[0] = testDataCount[0].Clone() as int[]; Array.Sort(testDataCountSorted[0]);
            testDataCount[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            testDataCountSorted[1] = testDataCount[1].Clone() as int[]; Array.Sort(testDataCountSorted[1]);

            testDataCountF[0] = new float[]
            {
                0.1f, 2.67f, -3.4f, 4.4f, 8.7f,
                -3.4f, 4.4f, 6.8f, -5.11f, 1.99f,
            };
            testDataCountSortedF[0] = testDataCountF[0].Clone() as float[]; Array.Sort(testDataCountSortedF[0]);
            testDataCountF[1] = new float[]
            {
                -9.99f, 2.40f, -3.75f, 4.19f, 8.87f,
                -3.75f, 4.19f, 6.93f, -5.04f, 11.75f
            };
            testDataCountSortedF[1] = testDataCountF[1].Clone() as float[]; Array.Sort(testDataCountSortedF[1]);

            testData[0] = new double[]
            {
                Math.PI, Math.E, 0.0, 1.2, -2.9,
                -3.1, 5.48, 6.07, -5.04, 0.000001
            };
            testDataSorted[0] = testData[0].Clone() as double[]; Array.Sort(testDataSorted[0]);
            testData[1] = new double[]
            {
                -6.4, 2.1, -3.999, 4.1, Math.PI,
                -1.25, Math.E, 6.25, -5.4, 1.11
            };
            testDataSorted[1] = testData[1].Clone() as double[]; Array.Sort(testDataSorted[1]);

            autoTestResult.Add("CompareTwoIntListsFromMaxToMin test called");
            autoTestResult.Add("CompareTwoIntListsFromMaxToMin 1 overloads");

            flag = true;
            try
            {
                // The constructor argument is only a capacity. Count comes from the initializer,
                // giving counts 3, 2, 5, 1, 4.
                List<int>[] testData_1 = new List<int>[]
                {
                    new List<int>(3){0,0,0},
                    new List<int>(2){0,0},
                    new List<int>(5){0,0,0,0,0},
                    new List<int>(1){0},
                    new List<int>(4){0,0,0,0}
                };
                Array.Sort(testData_1, Basic.CompareTwoIntListsFromMaxToMin);
                // The expected counts are 5 - i, that is 5, 4, 3, 2, 1.
                for (int i = 0; i < testData_1.Length; i++) if (testData_1[i].Count != 5 - i) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            if (!flag) autoTestResult.Add("CompareTwoIntListsFromMaxToMin(List<int> a, List<int> b); test #1");

            flag = true;
            try
            {
                // Counts here are 6, 2, 4, 0, 8. new List<int>(0) is an empty list, so the
                // comparer must place a zero-length list last.
                List<int>[] testData_1 = new List<int>[]
                {
                    new List<int>(6){0,0,0,0,0,0},
                    new List<int>(2){0,0},
                    new List<int>(4){0,0,0,0},
                    new List<int>(0),
                    new List<int>(8){0,0,0,0,0,0,0,0},
                };
                Array.Sort(testData_1, Basic.CompareTwoIntListsFromMaxToMin);
                // (4 - i) * 2 gives the expected order 8, 6, 4, 2, 0.
                for (int i = 0; i < testData_1.Length; i++) if (testData_1[i].Count != (4 - i) * 2) { flag = false; }
            }
            catch
            {
                flag = false;
            }
            if (!flag) autoTestResult.Add("CompareTwoIntListsFromMaxToMin(List<int> a, List<int> b); test #2");

            // Returns 1, the overload count announced above.
            return 1;
        }
    }
}

/*
 * Regression checks for Basic's masked min/max search and its extremum finders. They run against
 * small fixed float rows and a ten-entry mask that splits positions into groups 0, 1 and 2. Each
 * test method adds two header lines to the list passed in, then runs every case in its own
 * try/catch, so a thrown exception and a wrong result are recorded alike: one line naming the
 * overload signature and case number. Passing cases add nothing. Each method returns the overload
 * count its second header line announces, and apart from the shared list the methods hold no
 * common state.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    public static partial class AutoTest
    {
        /// <summary>
        /// The expectations show that both CalcMinMax_Mask overloads report positions, not values:
        /// tmin and tmax are the indices of the smallest and largest entries whose mask byte equals
        /// passed.
        /// </summary>
        public static int testCalcMinMax_Mask(ref List<string> autoTestResult)
        {
            bool pass = true;
            int[][] arrspl = new int[2][];
            arrspl[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            arrspl[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            List<float>[] arrspf = new List<float>[2];
            arrspf[0] = new List<float>() { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrspf[1] = new List<float>() { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrfl[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            double[][] arrdbl = new double[2][];
            arrdbl[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 0.000001 };
            arrdbl[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            // Mask groups used in every method: 0 marks indices 0–3, 1 marks 4–6 and 2 marks 7–9.
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("CalcMinMax_Mask test called");
            autoTestResult.Add("CalcMinMax_Mask 2 overloads");
            pass = true;
            int m1, M1;
            try
            {
                // With passed 0, only indices 0–3 count (0.1, 2.67, -3.4, 4.4), so the minimum
                // -3.4 is at 2 and the maximum 4.4 at 3.
                Basic.CalcMinMax_Mask(arrfl[0], mask, 0, out m1, out M1);
                if (m1 != 2 || M1 != 3)
                    pass = false;
            }
            catch { pass = false; }
            // Only a failed case adds a line, so every entry after the two headers marks a
            // failure.
            if (!pass)
                autoTestResult.Add("CalcMinMax_Mask(float[] source, byte[] mask, byte passed, out int tmin, out int tmax); test #1");
            // pass is reset before each case so one failure does not mark later cases as failed.
            pass = true;
            try
            {
                // Group 2 of the second row holds 6.93, -5.04 and 11.75 at 7–9, giving minimum
                // index 8 and maximum index 9.
                Basic.CalcMinMax_Mask(arrfl[1], mask, 2, out m1, out M1);
                if (m1 != 8 || M1 != 9)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("CalcMinMax_Mask(float[] source, byte[] mask, byte passed, out int tmin, out int tmax); test #2");

            pass = true;
            try
            {
                // Start 2 with count 5 scans indices 2–6, where only 2 and 3 carry mask 0; the
                // expected 2 and 3 are absolute source indices, not offsets from the start.
                Basic.CalcMinMax_Mask(arrfl[0], mask, 2, 5, 0, out m1, out M1);
                if (m1 != 2 || M1 != 3)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("CalcMinMax_Mask(float[] source, byte[] mask, int index, int count, " +
                    "byte passed, out int tmin, out int tmax); test #1");
            pass = true;
            try
            {
                // Indices 1–8 are scanned and mask 2 keeps 7 (6.93) and 8 (-5.04), so tmin is 8
                // and tmax is 7: the order follows value, not position.
                Basic.CalcMinMax_Mask(arrfl[1], mask, 1, 8, 2, out m1, out M1);
                if (m1 != 8 || M1 != 7)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("CalcMinMax_Mask(float[] source, byte[] mask, int index, int count, " +
                    "byte passed, out int tmin, out int tmax); test #2");
            return 2;
        }

        /// <summary>
        /// Checks the whole-array and ranged FindAllMax overloads; results are lists of peak
        /// indices, expected in ascending order.
        /// </summary>
        public static int testFindAllMax(ref List<string> autoTestResult)
        {
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMax test called");
            autoTestResult.Add("FindAllMax 2 overloads");
            bool pass = true;
            try
            {
                // The strict interior peaks of the first row are 1.2 at 1 and 4.2 at 5; 7.1 at
                // index 9 exceeds its only neighbour yet is not expected, so an array end is not
                // counted as a peak.
                List<int> res = Basic.FindAllMax(arrfl[0], ExtremumSearchType.Strict);
                if (res.Count != 2 || res[0] != 1 || res[1] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMax(float[] source, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Indices 1 and 2 both hold 0.5. NonStrict accepts the tie, but the peak is
                // expected once, at 1, since index 2 is followed by the larger 2.1. Then 4.3 at 5
                // and 2.2 at 7 follow.
                List<int> res = Basic.FindAllMax(arrfl[1], ExtremumSearchType.NonStrict);
                if (res.Count != 3 || res[0] != 1 || res[1] != 5 || res[2] != 7)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMax(float[] source, ExtremumSearchType type); test #2");

            pass = true;
            try
            {
                // Count 3 limits the scan to indices 0–2, where only 1.2 at 1 rises above both
                // neighbours.
                List<int> res = Basic.FindAllMax(arrfl[0], 0, 3, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 1)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMax(float[] source, int index, int count, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Indices 1–6 hold 0.5, 0.5, 2.1, 3.3, 4.3 and -1.4; the only expected peak is 4.3
                // at 5.
                List<int> res = Basic.FindAllMax(arrfl[1], 1, 6, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMax(float[] source, int index, int count, ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // A two-entry range (indices 1 and 2, both 0.5) has no interior position, so an
                // empty list is expected.
                List<int> res = Basic.FindAllMax(arrfl[1], 1, 2, ExtremumSearchType.Strict);
                if (res.Count != 0)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMax(float[] source, int index, int count, ExtremumSearchType type); test #3");
            return 2;
        }

        /// <summary>
        /// Checks FindAllMaxWithThr: peaks as in FindAllMax, filtered by a threshold whose effect
        /// the cases fix only through expected indices.
        /// </summary>
        public static int testFindAllMaxWithThr(ref List<string> autoTestResult)
        {
            bool pass = true;
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMaxWithThr test called");
            autoTestResult.Add("FindAllMaxWithThr 2 overloads");
            pass = true;
            try
            {
                // The low threshold 0.8 keeps both strict peaks 1 and 5, the same as the
                // unfiltered FindAllMax result.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[0], 0.8f, ExtremumSearchType.Strict);
                if (res.Count != 2 || res[0] != 1 || res[1] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, float thr, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Threshold 5 keeps 4.2 at index 5 but drops 1.2 at index 1, so the threshold is
                // not compared with the peak value alone.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[0], 5, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, float thr, ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // Threshold 1 removes the 0.5 plateau peak at 1 that NonStrict FindAllMax reports,
                // leaving 5 and 7.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[1], 1, ExtremumSearchType.NonStrict);
                if (res.Count != 2 || res[0] != 5 || res[1] != 7)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, float thr, ExtremumSearchType type); test #3");
            pass = true;
            try
            {
                // Raising the threshold to 3 still keeps 4.3 at 5 and 2.2 at 7.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[1], 3, ExtremumSearchType.NonStrict);
                if (res.Count != 2 || res[0] != 5 || res[1] != 7)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, float thr, ExtremumSearchType type); test #4");

            pass = true;
            try
            {
                // Indices 4–8 (3.1, 4.2, -1.5, 2.1, 2.6) give the single peak at 5 under threshold
                // 5.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[0], 4, 5, 5, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, int index, int count, float thr, " +
                    "ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Indices 2–5 rise steadily (0.2, 2.5, 3.1, 4.2), so no peak exists and an empty
                // list is expected.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[0], 2, 4, 0.5f, ExtremumSearchType.Strict);
                if (res.Count != 0)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, int index, int count, float thr, " +
                    "ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // Within indices 0–3 the peak at 1 passes threshold 1, though the full-array call
                // with the same threshold (test #3) rejects it; the chosen range changes which
                // peaks pass.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[1], 0, 4, 1, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 1)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, int index, int count, float thr, " +
                    "ExtremumSearchType type); test #3");
            pass = true;
            try
            {
                // Inside indices 4–8 with threshold 3 only 7 is expected, whereas the full-array
                // call with threshold 3 also keeps 5.
                List<int> res = Basic.FindAllMaxWithThr(arrfl[1], 4, 5, 3, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 7)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThr(float[] source, int index, int count, float thr, " +
                    "ExtremumSearchType type); test #4");
            return 2;
        }

        /// <summary>
        /// Checks FindAllMaxWithThrAndMask, which reports only thresholded peaks at positions whose
        /// mask byte equals used.
        /// </summary>
        public static int testFindAllMaxWithThrAndMask(ref List<string> autoTestResult)
        {
            bool pass = true;
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMaxWithThrAndMask test called");
            autoTestResult.Add("FindAllMaxWithThrAndMask 2 overloads");
            pass = true;
            try
            {
                // Threshold 0.8 alone gives 1 and 5; group 0 (indices 0–3) leaves only 1.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[0], 0.8f, mask, 0, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 1)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Group 1 (indices 4–6) contains the peak at 5, which threshold 5 keeps as in the
                // unmasked test.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[0], 5, mask, 1, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // With group 0, the peak at 1 passes threshold 1, unlike in the unmasked
                // full-array call, so the mask also shapes the threshold outcome.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[1], 1, mask, 0, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 1)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #3");
            pass = true;
            try
            {
                // Group 1 with threshold 3 keeps 5; peak 7 lies outside the group.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[1], 3, mask, 1, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #4");

            pass = true;
            try
            {
                // Indices 5–6 both carry mask 1, so with used 0 nothing qualifies and an empty
                // list is expected.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[0], 5, 2, 0.8f, mask, 0, ExtremumSearchType.Strict);
                if (res.Count != 0)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, int index, int count, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // Range 1–7 intersected with group 1 leaves 4–6, where 5 is the only peak.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[0], 1, 7, 5, mask, 1, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, int index, int count, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // Indices 0–2 all belong to group 0 and keep the plateau peak at 1.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[1], 0, 3, 1, mask, 0, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 1)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, int index, int count, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #3");
            pass = true;
            try
            {
                // Range 3–7 intersected with group 1 leaves 4–6; 4.3 at 5 passes threshold 5.
                List<int> res = Basic.FindAllMaxWithThrAndMask(arrfl[1], 3, 5, 5, mask, 1, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 5)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMaxWithThrAndMask(float[] source, int index, int count, float thr, " +
                    "byte[] mask, byte used, ExtremumSearchType type); test #4");
            return 2;
        }

        /// <summary>
        /// Checks FindAllMin. Given a list of maximum indices, it is expected to return the lowest
        /// point between neighbouring maxima, with checkends adding positions at the ends of the
        /// scanned span.
        /// </summary>
        public static int testFindAllMin(ref List<string> autoTestResult)
        {
            bool pass = true;
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMin test called");
            autoTestResult.Add("FindAllMin 2 overloads");
            pass = true;
            try
            {
                // Between maxima 1 and 5 the lowest value is 0.2 at 2, and between 5 and 9 it is
                // -1.5 at 6. checkends adds 0 and 9, even though 9 is also listed as a maximum.
                List<int> res = Basic.FindAllMin(arrfl[0], new List<int>() { 1, 5, 9 }, true);
                if (res.Count != 4 || res[0] != 0 || res[1] != 2 || res[2] != 6 || res[3] != 9)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMin(float[] source, List<int> arrMax, bool checkends); test #1");
            pass = true;
            try
            {
                List<int> peaks = new List<int>() { 1, 2, 5, 7 };
                List<int> res = Basic.FindAllMin(arrfl[1], peaks, false);
                // Both 1 and 2 hold 0.5 between the adjacent maxima 1 and 2, so the first entry
                // may be either index of the tie; 2, 6 and 8 follow.
                if (res.Count != 4 || ((res[0] != 2 && res[0] != 1) || res[1] != 2 || res[2] != 6 || res[3] != 8))
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMin(float[] source, List<int> arrMax, bool checkends); test #2");

            pass = true;
            try
            {
                // In range 0–3 with maxima 1 and 3, index 2 lies between the maxima, and checkends
                // adds the range ends 0 and 3.
                List<int> res = Basic.FindAllMin(arrfl[0], 0, 4, new List<int>() { 1, 3 }, true);
                if (res.Count != 3 || res[0] != 0 || res[1] != 2 || res[2] != 3)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends); test #1");
            pass = true;
            try
            {
                // With checkends false over indices 2–7, only the gap between maxima 5 and 7
                // yields a result, -1.4 at 6; positions 2–4 before the first maximum are not
                // reported.
                List<int> res = Basic.FindAllMin(arrfl[1], 2, 6, new List<int>() { 5, 7 }, false);
                if (res.Count != 1 || res[0] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends); test #2");
            pass = true;
            try
            {
                // Maximum 1 lies before the range start 2, yet 2 and the range end 6 (-1.5) are
                // both expected.
                List<int> res = Basic.FindAllMin(arrfl[0], 2, 5, new List<int>() { 1, 5 }, true);
                if (res.Count != 2 || res[0] != 2 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends); test #3");
            return 2;
        }

        /// <summary>
        /// Covers the single ranged FindAllMinWithThr overload, hence the return value 1.
        /// </summary>
        public static int testFindAllMinWithThr(ref List<string> autoTestResult)
        {
            bool pass = true;
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMinWithThr test called");
            autoTestResult.Add("FindAllMinWithThr 1 overloads");
            pass = true;
            try
            {
                // Indices 1–7 contain the strict troughs 0.2 at 2 and -1.5 at 6, both expected
                // under threshold 3.5.
                List<int> res = Basic.FindAllMinWithThr(arrfl[0], 1, 7, 3.5f, ExtremumSearchType.Strict);
                if (res.Count != 2 || res[0] != 2 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type); test #1");
            pass = true;
            try
            {
                // In range 0–3, the range end 0 is not reported; 0.2 at 2 is the only trough.
                List<int> res = Basic.FindAllMinWithThr(arrfl[0], 0, 4, 2.4f, ExtremumSearchType.Strict);
                if (res.Count != 1 || res[0] != 2)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type); test #2");
            pass = true;
            try
            {
                // Same range on the second row under NonStrict: 2, the later entry of the 0.5
                // pair, and -1.4 at 6.
                List<int> res = Basic.FindAllMinWithThr(arrfl[1], 1, 7, 3.5f, ExtremumSearchType.NonStrict);
                if (res.Count != 2 || res[0] != 2 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type); test #3");
            pass = true;
            try
            {
                // Index 1 is excluded even inside the range because its left neighbour 0.1 is
                // lower. Of the equal pair only 2 qualifies, whereas FindAllMax reports the same
                // plateau at its first index.
                List<int> res = Basic.FindAllMinWithThr(arrfl[1], 0, 4, 1.61f, ExtremumSearchType.NonStrict);
                if (res.Count != 1 || res[0] != 2)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type); test #4");
            return 1;
        }

        /// <summary>
        /// Checks FindAllMinWithMask, which combines a maxima list and checkends with a mask filter
        /// on the reported minima.
        /// </summary>
        public static int testFindAllMinWithMask(ref List<string> autoTestResult)
        {
            bool pass = true;
            float[][] arrfl = new float[2][];
            arrfl[0] = new float[] { 0.1f, 1.2f, 0.2f, 2.5f, 3.1f, 4.2f, -1.5f, 2.1f, 2.6f, 7.1f };
            arrfl[1] = new float[] { 0.1f, 0.5f, 0.5f, 2.1f, 3.3f, 4.3f, -1.4f, 2.2f, 1.1f, 7.4f };
            byte[] mask = new byte[] { 0, 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            autoTestResult.Add("FindAllMinWithMask test called");
            autoTestResult.Add("FindAllMinWithMask 2 overloads");
            pass = true;
            try
            {
                // In group 0 (indices 0–3), only the start 0 and the trough 0.2 at 2 are expected;
                // maxima 5–9 lie outside the group.
                List<int> res = Basic.FindAllMinWithMask(arrfl[0], new List<int>() { 1, 5, 6, 7, 8, 9 }, true, mask, 0);
                if (res.Count != 2 || res[0] != 0 || res[1] != 2)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #1");
            pass = true;
            try
            {
                // In group 1 (indices 4–6: 3.1, 4.2, -1.5), the expected minima are 4 and 6, on
                // either side of maximum 5.
                List<int> res = Basic.FindAllMinWithMask(arrfl[0], new List<int>() { 0, 1, 2, 3, 5 }, true, mask, 1);
                if (res.Count != 2 || res[0] != 4 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #2");
            pass = true;
            try
            {
                // Group 0 of the second row yields 0, 2 and 3, with the 0.5 tie between maxima 1
                // and 2 expected at 2.
                List<int> res = Basic.FindAllMinWithMask(arrfl[1], new List<int>() { 1, 2, 3 }, true, mask, 0);
                if (res.Count != 3 || res[0] != 0 || res[1] != 2 || res[2] != 3)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #3");
            pass = true;
            try
            {
                // With checkends false, 4 and 6, the first and last indices of group 1, are still
                // expected.
                List<int> res = Basic.FindAllMinWithMask(arrfl[1], new List<int>() { 4, 5, 6 }, false, mask, 1);
                if (res.Count != 2 || res[0] != 4 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #4");

            pass = true;
            try
            {
                // Range 0–6 covers all of group 0, so the expectation matches full-array test #1.
                List<int> res = Basic.FindAllMinWithMask(arrfl[0], 0, 7, new List<int>() { 1, 5, 6, 7, 8, 9 }, true, mask, 0);
                if (res.Count != 2 || res[0] != 0 || res[1] != 2)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, int index, int count, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #1");
            pass = true;
            try
            {
                // Range 5–8 cuts group 1 down to 5–6, so the first expected index moves from 4
                // (test #2) to 5.
                List<int> res = Basic.FindAllMinWithMask(arrfl[0], 5, 4, new List<int>() { 0, 1, 2, 3, 5 }, true, mask, 1);
                if (res.Count != 2 || res[0] != 5 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, int index, int count, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #2");
            pass = true;
            try
            {
                // Range 2–8 drops index 0 from the group-0 result of test #3, leaving 2 and 3.
                List<int> res = Basic.FindAllMinWithMask(arrfl[1], 2, 7, new List<int>() { 1, 2, 3 }, true, mask, 0);
                if (res.Count != 2 || res[0] != 2 || res[1] != 3)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, int index, int count, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #3");
            pass = true;
            try
            {
                // Range 0–9 spans the whole array, so the expectation equals full-array test #4.
                List<int> res = Basic.FindAllMinWithMask(arrfl[1], 0, 10, new List<int>() { 4, 5, 6 }, false, mask, 1);
                if (res.Count != 2 || res[0] != 4 || res[1] != 6)
                    pass = false;
            }
            catch { pass = false; }
            if (!pass)
                autoTestResult.Add("FindAllMinWithMask(float[] source, int index, int count, List<int> arrMax, bool checkends, byte[] mask, byte passed); test #4");
            return 2;
        }
    }
}


/*
 * Checks the Basic routines for element-wise subtraction and division of float and double arrays,
 * and reports only the checks that fail. Each public method builds random input arrays of length
 * len and works out the expected element-wise results itself. It then calls each overload inside
 * its own try/catch and compares the output with those expectations using a fixed tolerance. A
 * check fails when a value is out of tolerance or the call throws, and its label (the overload
 * signature, often with len) is appended to the caller's autoTestResult list after two header
 * lines. Each method returns the number of overloads it exercises, which matches the count written
 * in its second header line.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib {
    /// <summary>
    /// Класс, содержащий методы авто-тестирования функций модуля Basic
    /// </summary>
    public static partial class AutoTest {
        /// <summary>
        /// Функция авто-тестирования Basic.SubArray_IPP ()
        /// </summary>
        /// <param name="autoTestResult">Результаты тестирования</param>
        /// <param name="len">Длина тестового массива</param>
        /// <returns>Количество возможных тестов в методе тестирования</returns>
        public static Int32 testSubArray_IPP(ref List<String> autoTestResult, Int32 len) {
            // autotResult is shared by every check in this method and is set back to true before
            // each one, so one failure never leaks into the verdict of the next check.
            bool autotResult = true;

            // testMas and testMas1 are the float operands and testMas2 is their expected
            // difference; the D arrays play the same roles in double. Later checks clone testMas
            // or testMasD whenever the routine writes in place, so the originals keep serving as
            // references.
            Single[] testMas = new Single[len];
            Single[] testMas1 = new Single[len];
            Single[] testMas2 = new Single[len];

            Double[] testMasD = new Double[len];
            Double[] testMasD1 = new Double[len];
            Double[] testMasD2 = new Double[len];

            // The generator is unseeded, so the float and double data differ on every run.
            // NextDouble keeps each operand in [0, 1), which bounds every expected difference to
            // (-1, 1); this is the scale against which the absolute tolerance of 0.00001 below is
            // applied.
            Random random = new Random();
            for (Int32 i = 0; i < len; i++) {
                testMas[i] = (Single)random.NextDouble();
                testMas1[i] = (Single)random.NextDouble();
                // The reference difference is computed in Single arithmetic, the same precision as
                // the routine's float output.
                testMas2[i] = testMas[i] - testMas1[i];

                testMasD[i] = random.NextDouble();
                testMasD1[i] = random.NextDouble();
                testMasD2[i] = testMasD[i] - testMasD1[i];
            }

            // Both header lines are written even when every check passes; the number in the second
            // line equals the value returned at the end.
            autoTestResult.Add("SubArray_IPP test called");
            autoTestResult.Add("SubArray_IPP 9 overloads");

            #region (1) float[] source1, float[] source2, float[] dest
            // Full-length three-array form: imas is a fresh, zeroed array of the input length, and
            // every element must match testMas2 within 0.00001.
            autotResult = true;
            try {
                Single[] imas = new Single[testMas.Length];
                Basic.SubArray_IPP(testMas, testMas1, imas);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMas2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                // The bare catch turns any exception into a failure of this check, whether it
                // comes from the routine or from indexing in the comparison loop; the exception
                // itself is discarded.
                autotResult = false;
            }
            // Only a failing check leaves a line, so a list holding nothing beyond the two headers
            // means every check in this method passed.
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, float[] source2, float[] dest); test #1");
            }

            // The second operand is all zeros, so the result must reproduce testMas; a swapped
            // operand order would yield -testMas and fail here.
            autotResult = true;
            try {
                Single[] imas = new Single[testMas.Length];
                Basic.SubArray_IPP(testMas, new Single[len], imas);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMas[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, float[] source2, float[] dest); test #2");
            }

            autotResult = true;
            try {
                Single[] imas = new Single[10];
                // The third argument is the int 0, so this call binds to the (srcDst, source,
                // count) form with count 0, and only the absence of an exception is checked.
                Basic.SubArray_IPP(testMas, new Single[len], 0);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, float[] source2, float[] dest); test #3");
            }
            #endregion

            #region (2) float[] srcDst, float[] source, int count
            // In-place form over the whole array: the clone leaves testMas intact for later
            // checks, and after the call every element must equal testMas - testMas1.
            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();
                Basic.SubArray_IPP(imas, testMas1, imas.Length);

                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMas2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, float[] source, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();
                Basic.AddArray_IPP(imas, new Single[len], len);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMas[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, float[] source, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();
                // Convert.ToInt32 rounds to the nearest integer, so for len = 100 count is 74. The
                // first 74 elements must hold the difference, and elements 74..99 must still equal
                // testMas, which shows the routine stops after count elements.
                Int32 count = Convert.ToInt32(0.74 * len);
                Basic.SubArray_IPP(imas, testMas1, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - testMas2[i]) > 0.00001) ||
                        (i >= count && Math.Abs(imas[i] - testMas[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, float[] source, int count); test #3 (len = " + len + ")");
            }
            #endregion

            #region (3) float[] srcDst, int index1, float[] source, int index2, int count
            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();
                // Here index2 is passed as the fifth argument, the element count, and index1 is
                // the offset into testMas1. For len = 100, index1 = 20 and index2 = 72, so
                // imas[0..71] must equal testMas[i] - testMas1[i + 20] (reading testMas1 up to
                // index 91), and imas[72..99] must stay unchanged.
                Int32 index1 = Convert.ToInt32(0.2 * len), index2 = Convert.ToInt32(0.72 * len);
                Basic.SubArray_IPP(imas, 0, testMas1, index1, index2);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < index2 && Math.Abs(imas[i] - (testMas[i] - testMas1[i + index1])) > 0.00001) ||
                        (i >= index2 && Math.Abs(imas[i] - testMas[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, int index1, float[] source, int index2, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();

                // Zero offsets with a count equal to the full length must give the plain
                // whole-array difference testMas2.
                Basic.SubArray_IPP(imas, 0, testMas1, 0, imas.Length);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMas2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, int index1, float[] source, int index2, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] imas = (Single[])testMas.Clone();
                // For len = 100, index1 = 10, index2 = 20 and count = 70, so imas[10..79] must
                // become testMas[i] - testMas1[i + 10].
                Int32 index1 = Convert.ToInt32(0.1 * len), index2 = Convert.ToInt32(0.2 * len), count = Convert.ToInt32(0.7 * len);
                Basic.SubArray_IPP(imas, index1, testMas1, index2, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    // Elements before index1 are compared for exact equality, because the routine
                    // must leave them untouched; elements from index1 + count onward are not
                    // checked in this loop.
                    if (i < index1 && imas[i] != testMas[i]) {
                        autotResult = false;
                        break;
                    }
                    if (i >= index1 && i < (index1 + count) && Math.Abs(imas[i] - (testMas[i] - testMas1[index2 + i - index1])) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] srcDst, int index1, float[] source, int index2, int count); test #3 (len = " + len + ")");
            }
            #endregion

            #region (4) float[] srcDst, int index1, float[] source, int index2, float[] dest, int indexDest, int count
            autotResult = true;
            try {
                // The output goes to a separate zeroed array, so every element outside the written
                // range must still be exactly 0.
                Single[] imas = new Single[len];
                // For len = 100, count = 80 and testMas1 is read from offset 3, so imas[0..79]
                // must equal testMas[i] - testMas1[i + 3], and the reference lookup reaches index
                // 82. len must be large enough for count + 3 to stay within the array; otherwise
                // the IndexOutOfRangeException lands in the catch and the check is reported as
                // failed.
                Int32 count = Convert.ToInt32(0.8 * len);
                Basic.SubArray_IPP(testMas, 0, testMas1, 3, imas, 0, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - (testMas[i] - testMas1[i + 3])) > 0.00001) ||
                        (i >= count && imas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] imas = new Single[len];
                // Both source offsets are 1 and count is 90 for len = 100, so imas[i] must equal
                // the precomputed testMas2[i + 1] for i in 0..89, and imas[90..99] must remain 0.
                Int32 count = Convert.ToInt32(0.9 * len);
                Basic.SubArray_IPP(testMas, 1, testMas1, 1, imas, 0, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - testMas2[i + 1]) > 0.00001) ||
                        (i >= count && imas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #2");
            }

            autotResult = true;
            try {
                Single[] imas = new Single[len];
                // count is 0 and the destination offset equals len, one past the last element; the
                // call must not throw and must leave every element of imas at 0.
                Basic.SubArray_IPP(testMas, 1, testMas1, 8, imas, len, 0);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #3");
            }

            autotResult = true;
            try {
                Single[] imas = new Single[len];
                // The offsets 3, 1 and 2 shift each array differently. Output position i is step k
                // = i - 2, which reads testMas[3 + k] = testMas[i + 1] and testMas1[1 + k] =
                // testMas1[i - 1]. For len = 100, count = 76, so imas[2..77] hold differences,
                // while imas[0], imas[1] and imas[78..99] must stay 0.
                Int32 count = Convert.ToInt32(0.76 * len);
                Basic.SubArray_IPP(testMas, 3, testMas1, 1, imas, 2, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i >= 2 && i < count + 2 && Math.Abs(imas[i] - (testMas[i + 1] - testMas1[i - 1])) > 0.00001) ||
                        ((i < 2 || i >= count + 2) && Math.Abs(imas[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count); test #4");
            }
            #endregion

            #region (5) float[] srcDst, float[] source
            // eps is applied below to a relative error expressed in percent, not to an absolute
            // difference. This data set comes from a generator seeded with 0, so the values repeat
            // on every run. Each element is an integer from 0 to 99 plus a fraction in [0, 1),
            // which keeps it in [0, 100).
            Double eps = 0.00001;
            Random rnd = new Random(0);
            Single[] arr1 = new Single[len];
            Single[] arr2 = new Single[len];
            Single[] arr3 = new Single[len];
            Single[] arrRes = new Single[len];

            // arrRes2 is half as long as the other arrays (len / 2, rounded down by integer
            // division) and serves as the short subtrahend for the second check.
            Single[] arrRes2 = new Single[len / 2];
            Single[] arrRes3 = new Single[len];

            for (Int32 i = 0; i < len; ++i) {
                arr1[i] = rnd.Next(100) + (Single)rnd.NextDouble();
                arr2[i] = rnd.Next(100) + (Single)rnd.NextDouble();
                arr3[i] = rnd.Next(100) + (Single)rnd.NextDouble();
                arrRes[i] = arr1[i] - arr2[i];
            }

            // arrRes3 holds the expectation for subtracting the short array: the first len / 2
            // elements of arr3 minus arrRes2, then arr3 unchanged from len / 2 onward. For len =
            // 7, elements 0..2 change and elements 3..6 do not.
            for (Int32 i = 0; i < len / 2; ++i) {
                arrRes2[i] = rnd.Next(100) + (Single)rnd.NextDouble();
                arrRes3[i] = arr3[i] - arrRes2[i];
            }
            for (Int32 i = len / 2; i < len; ++i) {
                arrRes3[i] = arr3[i];
            }

            // These two checks report differently from the rest: a mismatch is raised as an
            // Exception, and the catch appends the label together with the exception message. A
            // failure thrown by the routine and a calculation mismatch can therefore be told apart
            // by that message.
            try {
                // arr1 is modified in place without a clone, so after this call it no longer holds
                // its original values; arrRes was computed beforehand as the reference.
                Basic.SubArray_IPP(arr1, arr2);
                for (Int32 i = 0; i < len; ++i) {
                    // The error is relative and scaled to percent. For an expected value of 50 and
                    // a result off by 0.0001, the figure is 0.0002, which exceeds eps. Since every
                    // expected value here lies in (-100, 100), the allowed absolute error is
                    // always below 0.00001.
                    if (Math.Abs((arr1[i] - arrRes[i]) / arrRes[i] * 100) > eps) {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex) {
                autoTestResult.Add(String.Format("SubArray_IPP(float[] srcDst, float[] source) in test #1 ({0})", ex.Message));
            }

            try {
                // arr3 is longer than arrRes2, so the loop checks all len elements: the first half
                // against the subtraction and the second half against the original arr3 values.
                Basic.SubArray_IPP(arr3, arrRes2);
                for (Int32 i = 0; i < len; ++i) {
                    // This uses the same relative percent measure as the first check, now against
                    // arrRes3. The second-half elements must match arr3 to within that same
                    // relative margin.
                    if (Math.Abs((arr3[i] - arrRes3[i]) / arrRes3[i] * 100) > eps) {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex) {
                autoTestResult.Add(String.Format("SubArray_IPP(float[] srcDst, float[] source) in test #2 ({0})", ex.Message));
            }
            #endregion

            #region (6) double[] source1, double[] source2, double[] dest
            // The double counterpart of the full-length three-array check, using testMasD,
            // testMasD1 and the precomputed testMasD2 with the same absolute tolerance of 0.00001.
            autotResult = true;
            try {
                Double[] imas = new Double[testMasD.Length];
                Basic.SubArray_IPP(testMasD, testMasD1, imas);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMasD2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, double[] source2, double[] dest); test #1");
            }

            autotResult = true;
            try {
                Double[] imas = new Double[testMasD.Length];
                // A zero double subtrahend must reproduce testMasD exactly in order and sign, as
                // in the float check.
                Basic.SubArray_IPP(testMasD, new Double[len], imas);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMasD[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, double[] source2, double[] dest); test #2");
            }

            autotResult = true;
            try {
                Double[] imas = new Double[10];
                // As in the float case, the int 0 selects the count form with count 0, and only an
                // exception counts as a failure.
                Basic.SubArray_IPP(testMasD, new Double[len], 0);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, double[] source2, double[] dest); test #3");
            }
            #endregion

            #region (7) double[] srcDst, double[] source, int count
            // In-place double form over the whole array; cloning testMasD keeps the reference data
            // intact for the checks that follow.
            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();
                Basic.SubArray_IPP(imas, testMasD1, imas.Length);

                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMasD2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, double[] source, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();
                Basic.AddArray_IPP(imas, new Double[len], len);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMasD[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, double[] source, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();
                // For len = 100, count = 74: imas[0..73] must hold testMasD - testMasD1, and
                // imas[74..99] must still equal testMasD.
                Int32 count = Convert.ToInt32(0.74 * len);
                Basic.SubArray_IPP(imas, testMasD1, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - testMasD2[i]) > 0.00001) ||
                        (i >= count && Math.Abs(imas[i] - testMasD[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, double[] source, int count); test #3 (len = " + len + ")");
            }
            #endregion

            #region (8) double[] srcDst, int index1, double[] source, int index2, int count
            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();
                // index2 is again the element count and index1 the offset into testMasD1. For len
                // = 100, imas[0..71] must equal testMasD[i] - testMasD1[i + 20], and the rest must
                // stay unchanged.
                Int32 index1 = Convert.ToInt32(0.2 * len), index2 = Convert.ToInt32(0.72 * len);
                Basic.SubArray_IPP(imas, 0, testMasD1, index1, index2);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < index2 && Math.Abs(imas[i] - (testMasD[i] - testMasD1[i + index1])) > 0.00001) ||
                        (i >= index2 && Math.Abs(imas[i] - testMasD[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, int index1, double[] source, int index2, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();

                // Zero offsets with the full length must match the whole-array double difference
                // testMasD2.
                Basic.SubArray_IPP(imas, 0, testMasD1, 0, imas.Length);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i] - testMasD2[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, int index1, double[] source, int index2, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] imas = (Double[])testMasD.Clone();
                // For len = 100: index1 = 10, index2 = 20, count = 70. imas[10..79] must become
                // testMasD[i] - testMasD1[i + 10], and imas[0..9] must be bit-for-bit unchanged.
                Int32 index1 = Convert.ToInt32(0.1 * len), index2 = Convert.ToInt32(0.2 * len), count = Convert.ToInt32(0.7 * len);
                Basic.SubArray_IPP(imas, index1, testMasD1, index2, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (i < index1 && imas[i] != testMasD[i]) {
                        autotResult = false;
                        break;
                    }
                    if (i >= index1 && i < (index1 + count) && Math.Abs(imas[i] - (testMasD[i] - testMasD1[index2 + i - index1])) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] srcDst, int index1, double[] source, int index2, int count); test #3 (len = " + len + ")");
            }
            #endregion

            #region (9) double[] srcDst, int index1, double[] source, int index2, double[] dest, int indexDest, int count
            autotResult = true;
            try {
                Double[] imas = new Double[len];
                // count = 80 for len = 100 with testMasD1 read from offset 3, so imas[0..79] must
                // equal testMasD[i] - testMasD1[i + 3], and imas[80..99] must remain 0.
                Int32 count = Convert.ToInt32(0.8 * len);
                Basic.SubArray_IPP(testMasD, 0, testMasD1, 3, imas, 0, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - (testMasD[i] - testMasD1[i + 3])) > 0.00001) ||
                        (i >= count && imas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] imas = new Double[len];
                // Both source offsets are 1, so output i is compared with testMasD2[i + 1] for i
                // below count (90 when len = 100), and the tail must stay 0.
                Int32 count = Convert.ToInt32(0.9 * len);
                Basic.SubArray_IPP(testMasD, 1, testMasD1, 1, imas, 0, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i < count && Math.Abs(imas[i] - testMasD2[i + 1]) > 0.00001) ||
                        (i >= count && imas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #2");
            }

            autotResult = true;
            try {
                Double[] imas = new Double[len];
                // count 0 with the destination offset at len: nothing may be written, and the call
                // must not throw.
                Basic.SubArray_IPP(testMasD, 1, testMasD1, 8, imas, len, 0);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if (Math.Abs(imas[i]) > 0.00001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #3");
            }

            autotResult = true;
            try {
                Double[] imas = new Double[len];
                // The same mapping as the float version: output i reads testMasD[i + 1] and
                // testMasD1[i - 1] for i in 2..count + 1. With len = 100 and count = 76, positions
                // 0, 1 and 78..99 must stay 0.
                Int32 count = Convert.ToInt32(0.76 * len);
                Basic.SubArray_IPP(testMasD, 3, testMasD1, 1, imas, 2, count);
                for (Int32 i = 0; i < imas.Length; i++) {
                    if ((i >= 2 && i < count + 2 && Math.Abs(imas[i] - (testMasD[i + 1] - testMasD1[i - 1])) > 0.00001) ||
                        ((i < 2 || i >= count + 2) && Math.Abs(imas[i]) > 0.00001)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("SubArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count); test #4");
            }
            #endregion

            // The returned 9 is the number of overloads covered (regions 1 to 9), not the number
            // of checks run, which totals 28.
            return 9;
        }

        /// <summary>
        /// Функция авто-тестирования Basic.DivVectors_IPP ()
        /// </summary>
        /// <param name="autoTestResult">Результаты тестирования</param>
        /// <param name="len">Длина тестового массива</param>
        /// <returns>Количество возможных тестов в методе тестирования</returns>
        public static Int32 testDivVectors_IPP(ref List<String> autoTestResult, Int32 len) {
            // Same reporting scheme as the subtraction test: autotResult is reset before each
            // check, and only failing labels are appended.
            bool autotResult = true;

            Single testValueF = (Single)new Random().NextDouble();
            Single[] testMasF1 = new Single[len];
            Single[] testMasF2 = new Single[len];
            Single[] testMasFRes = new Single[len];

            Double testValueD = new Random().NextDouble();
            Double[] testMasD1 = new Double[len];
            Double[] testMasD2 = new Double[len];
            Double[] testMasDRes = new Double[len];

            // Dividends and divisors come from NextDouble in [0, 1), and the expected quotients
            // are precomputed per element in each array's own precision. A small divisor gives a
            // large quotient, so the full-length checks compare relative error: (result -
            // expected) / expected must stay within 0.0001. For example, an expected value of 250
            // tolerates a deviation of up to 0.025.
            Random rnd = new Random();
            for (Int32 i = 0; i < len; i++) {
                testMasF1[i] = (Single)rnd.NextDouble();
                testMasF2[i] = (Single)rnd.NextDouble();
                testMasFRes[i] = testMasF1[i] / testMasF2[i];

                testMasD1[i] = rnd.NextDouble();
                testMasD2[i] = rnd.NextDouble();
                testMasDRes[i] = testMasD1[i] / testMasD2[i];
            }

            // The header lines are written unconditionally, and the overload count in the second
            // one matches the value returned at the end.
            autoTestResult.Add("DivVectors_IPP test called");
            autoTestResult.Add("DivVectors_IPP 4 overloads");

            #region (1) float[] dividends, float[] divisors, float[] dest
            autotResult = true;
            try {
                // The full-length float form writes into a fresh array of the input length, and
                // each quotient must match testMasFRes within the relative tolerance.
                Single[] resMas = new Single[testMasF1.Length];
                Basic.DivVectors_IPP(testMasF1, testMasF2, resMas);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if (Math.Abs((resMas[i] - testMasFRes[i]) / testMasFRes[i]) > 0.0001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, float[] divisors, float[] dest); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                // A zero-length destination with full-length sources: the check passes as long as
                // the call returns without throwing, and no values are inspected.
                Single[] resMas = new Single[0];
                Basic.DivVectors_IPP(testMasF1, testMasF2, resMas);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, float[] divisors, float[] dest); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] resMas = new Single[0];
                // All three arrays are empty; only the absence of an exception is checked.
                Basic.DivVectors_IPP(new Single[0], new Single[0], resMas);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, float[] divisors, float[] dest); test #3");
            }
            #endregion

            #region (2) double[] dividends, double[] divisors, double[] dest
            autotResult = true;
            try {
                // Double counterpart of the full-length division check, comparing against
                // testMasDRes with the same relative tolerance of 0.0001.
                Double[] resMas = new Double[testMasD1.Length];
                Basic.DivVectors_IPP(testMasD1, testMasD2, resMas);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if (Math.Abs((resMas[i] - testMasDRes[i]) / testMasDRes[i]) > 0.0001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, double[] divisors, double[] dest); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                // An empty double destination with full-length sources must not make the call
                // throw.
                Double[] resMas = new Double[0];
                Basic.DivVectors_IPP(testMasD1, testMasD2, resMas);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, double[] divisors, double[] dest); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] resMas = new Double[0];
                // Empty double arrays on every side; passing only requires no exception.
                Basic.DivVectors_IPP(new Double[0], new Double[0], resMas);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, double[] divisors, double[] dest); test #3");
            }
            #endregion

            #region (3) float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count
            autotResult = true;
            try {
                Single[] resMas = new Single[testMasF1.Length];
                // Zero offsets and a count equal to the full length must reproduce the plain
                // element-wise quotients in testMasFRes.
                Basic.DivVectors_IPP(testMasF1, 0, testMasF2, 0, resMas, 0, testMasF2.Length);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if (Math.Abs((resMas[i] - testMasFRes[i]) / testMasFRes[i]) > 0.0001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] resMas = new Single[len];
                // Output position i is step k = i - 4, which reads testMasF1[2 + k] = testMasF1[i
                // - 2] and testMasF2[3 + k] = testMasF2[i - 1]. For len = 100, count = 73, so
                // resMas[4..76] hold quotients, and resMas[0..3] and resMas[77..99] must be
                // exactly 0. The quotient check here uses an absolute, not relative, tolerance of
                // 0.0001.
                Int32 count = Convert.ToInt32(0.73 * len);
                Basic.DivVectors_IPP(testMasF1, 2, testMasF2, 3, resMas, 4, count);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if ((i >= 4 && i < 4 + count && Math.Abs(resMas[i] - (testMasF1[i - 2] / testMasF2[i - 1])) > 0.0001) ||
                        ((i >= 4 + count || i < 4) && resMas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] resMas = new Single[len];
                // Output position i is step k = i - 2, which reads testMasF1[i - 2] and
                // testMasF2[1 + k] = testMasF2[i - 1]. For len = 100, count = 67, so resMas[2..68]
                // hold quotients and every other element must stay 0.
                Int32 count = Convert.ToInt32(0.67 * len);
                Basic.DivVectors_IPP(testMasF1, 0, testMasF2, 1, resMas, 2, count);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if ((i >= 2 && i < 2 + count && Math.Abs(resMas[i] - (testMasF1[i - 2] / testMasF2[i - 1])) > 0.0001) ||
                        ((i >= 2 + count || i < 2) && resMas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count); test #3 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Single[] resMas = new Single[0];
                // Empty arrays with zero offsets and count 0: the call must return without
                // throwing.
                Basic.DivVectors_IPP(new Single[0], 0, new Single[0], 0, resMas, 0, 0);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count); test #4 (len = " + len + ")");
            }
            #endregion

            #region (4) double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count
            autotResult = true;
            try {
                Double[] resMas = new Double[testMasD1.Length];
                // The double version of the zero-offset, full-length check, compared with
                // testMasDRes using the relative tolerance.
                Basic.DivVectors_IPP(testMasD1, 0, testMasD2, 0, resMas, 0, testMasD2.Length);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if (Math.Abs((resMas[i] - testMasDRes[i]) / testMasDRes[i]) > 0.0001) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count); test #1 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] resMas = new Double[len];
                // Same index mapping as the float version: output i reads testMasD1[i - 2] and
                // testMasD2[i - 1] for i in 4..count + 3. With len = 100 and count = 73,
                // everything outside 4..76 must be 0.
                Int32 count = Convert.ToInt32(0.73 * len);
                Basic.DivVectors_IPP(testMasD1, 2, testMasD2, 3, resMas, 4, count);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if ((i >= 4 && i < 4 + count && Math.Abs(resMas[i] - (testMasD1[i - 2] / testMasD2[i - 1])) > 0.0001) ||
                        ((i >= 4 + count || i < 4) && resMas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count); test #2 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] resMas = new Double[len];
                // Output i reads testMasD1[i - 2] and testMasD2[i - 1] for i in 2..count + 1. With
                // len = 100 and count = 67, elements 0, 1 and 69..99 must remain 0.
                Int32 count = Convert.ToInt32(0.67 * len);
                Basic.DivVectors_IPP(testMasD1, 0, testMasD2, 1, resMas, 2, count);
                for (Int32 i = 0; i < resMas.Length; i++) {
                    if ((i >= 2 && i < 2 + count && Math.Abs(resMas[i] - (testMasD1[i - 2] / testMasD2[i - 1])) > 0.0001) ||
                        ((i >= 2 + count || i < 2) && resMas[i] != 0)) {
                        autotResult = false;
                        break;
                    }
                }
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count); test #3 (len = " + len + ")");
            }

            autotResult = true;
            try {
                Double[] resMas = new Double[0];
                // The empty double case with count 0 only has to avoid throwing.
                Basic.DivVectors_IPP(new Double[0], 0, new Double[0], 0, resMas, 0, 0);
            }
            catch {
                autotResult = false;
            }
            if (!autotResult) {
                autoTestResult.Add("DivVectors_IPP(double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count); test #4 (len = " + len + ")");
            }
            #endregion

            // Returns the four overloads covered, while 14 separate checks run in this method.
            return 4;
        }
    }
}

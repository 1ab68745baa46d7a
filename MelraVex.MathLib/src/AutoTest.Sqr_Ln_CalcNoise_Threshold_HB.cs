/*
 * Checks Basic's array routines for squaring, natural log, noise masking and thresholding, and
 * records the results as strings in a list the caller supplies. Each test method first appends a
 * "called" line and an overload-count line. It then runs separate cases, each inside its own
 * try/catch, so an exception fails only that case and does not stop the run. Only failing cases
 * add a line, naming the overload signature and case number, so a run with no extra lines means
 * every case passed. The squaring and log tests compute reference values in C# beside their
 * inputs. The noise test compares against hand-built expected masks, and the threshold test hands
 * its checking to helper methods. Each method returns a fixed overload count that the caller can
 * add up.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс для совершения АВТОТЕСТОВ разработанных функциий будущей библиотеки
    /// </summary>
    public static partial class AutoTest
    {
        #region Basic_IPP
        /// <summary>
        /// Совершает автотест для функции "SqrOnArray_IPP"
        /// </summary>
        /// <param name="autoTestResult">Результат совершения автотеста</param>
        /// <param name="len">Длина массива, на котором будут производиться тесты</param>
        /// <returns>returns number of overloads in SqrOnArray_IPP</returns>
        public static int testSqrOnArray_IPP(ref List<string> autoTestResult, int len)
        {
            // passed is set back to true before every case. Only a failed comparison or a caught
            // exception sets it false, and the check after each try block uses it to decide
            // whether to add a failure message.
            bool passed = true;
            // Unseeded, so each run draws new inputs and a failure seen once may not come back on
            // the next run with the same len.
            Random rnd = new Random();
            // floatVal and doubleVal hold the reference squares. Every library result is compared
            // with them by relative error: a reference of 4.0 accepts 4.0003 (7.5e-5) but rejects
            // 4.0005 (1.25e-4 > 1e-4).
            float[] floatSrc = new float[len],
                floatVal = new float[len];
            double[] doubleSrc = new double[len];
            for (int i = 0; i < floatSrc.Length; ++i)
            {
                // The cast applies to NextDouble before the multiply, so the product is formed in
                // float and the inputs lie in [0, 5), giving squares in [0, 25).
                floatSrc[i] = (float)rnd.NextDouble() * 5;
                floatVal[i] = floatSrc[i]*floatSrc[i];
            }
            double[] doubleVal = new double[doubleSrc.Length];
            for (int i = 0; i < doubleSrc.Length; ++i)
            {
                // The double inputs are drawn on their own, after the float ones, and also lie in
                // [0, 5). The two element types are never compared against each other.
                doubleSrc[i] = rnd.NextDouble() * 5;
                doubleVal[i] = doubleSrc[i]*doubleSrc[i];
            }
            // These header lines are added before any case runs, so the list shows that the test
            // ran even when no case fails.
            autoTestResult.Add("SqrOnArray_IPP test called");
            autoTestResult.Add("SqrOnArray_IPP 8 overloads");
            passed = true;
            try
            {
                // Works on a clone so that floatSrc keeps its original values. Later cases reuse
                // it as input and as the expected value for elements that must stay unchanged.
                float[] srcDst = (floatSrc.Clone()) as float[];
                Basic.SqrOnArray_IPP(srcDst);
                for (int i = 0; i < floatVal.Length; ++i)
                {
                    // Tolerance is relative, 1e-4 of the reference. The loop stops at the first
                    // bad element because one mismatch already fails the case.
                    if (Math.Abs(floatVal[i] - srcDst[i]) / floatVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                // A negative input checks that the sign is squared away: (-1.5)^2 = 2.25, so a
                // result of -2.25 fails.
                float[] srcDst = new float[] { -1.5f};
                Basic.SqrOnArray_IPP(srcDst);
                if (Math.Abs(2.25 - srcDst[0]) / 2.25 > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                // An empty array passes as long as the call does not throw. No output is checked.
                float[] srcDst = new float[] { };
                Basic.SqrOnArray_IPP(srcDst);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst); test #3 (len = " + len + ")");
            // The double cases repeat the three float cases: a random full array, a single
            // negative value, and an empty array.
            passed = true;
            try
            {
                // Cloned for the same reason as the float array, so doubleSrc stays intact for the
                // later window and two-array cases.
                double[] srcDst = (doubleSrc.Clone()) as double[];
                Basic.SqrOnArray_IPP(srcDst);
                for (int i = 0; i < doubleVal.Length; ++i)
                {
                    if (Math.Abs(doubleVal[i] - srcDst[i]) / doubleVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = new double[] { -1.5 };
                Basic.SqrOnArray_IPP(srcDst);
                if (Math.Abs(2.25 - srcDst[0]) / 2.25 > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = new double[] { };
                Basic.SqrOnArray_IPP(srcDst);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst); test #3 (len = " + len + ")");
            // From here on the two-array overloads are tested, and source arrays are passed
            // directly because only dest should change.
            passed = true;
            try
            {
                // dest is the same length as the source, so every written element is compared.
                float[] dest = new float[floatSrc.Length];
                Basic.SqrOnArray_IPP(floatSrc, dest);
                for (int i = 0; i < floatVal.Length; ++i)
                {
                    if (Math.Abs(floatVal[i] - dest[i]) / floatVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, float[] dest); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                // dest is longer than the one-element source. Elements 1 to 13 must keep the zero
                // from allocation (within 1e-5), so the overload may write only as many elements
                // as the source holds.
                float[] dest = new float[14];
                Basic.SqrOnArray_IPP(new float[] { -1.5f }, dest);
                for (int i = 0; i < dest.Length; ++i)
                {
                    // The i == 0 branch checks the square. The i > 0 branch checks that the rest
                    // of dest was left alone.
                    if (i == 0 && Math.Abs(2.25 - dest[0]) / 2.25 > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                    else if (i > 0 && Math.Abs(dest[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, float[] dest); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                float[] dest = new float[] { };
                // Both arrays are empty. The case passes if nothing throws.
                Basic.SqrOnArray_IPP(new float[] { }, dest);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, float[] dest); test #3 (len = " + len + ")");
            // Double versions of the three two-array cases, using the same tolerances.
            passed = true;
            try
            {
                double[] dest = new double[doubleSrc.Length];
                Basic.SqrOnArray_IPP(doubleSrc, dest);
                for (int i = 0; i < doubleVal.Length; ++i)
                {
                    if (Math.Abs(doubleVal[i] - dest[i]) / doubleVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, double[] dest); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                // Same over-long destination check as the float case: only dest[0] may change.
                double[] dest = new double[14];
                Basic.SqrOnArray_IPP(new double[] { -1.5 }, dest);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if (i == 0 && Math.Abs(2.25 - dest[0]) / 2.25 > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                    else if (i > 0 && Math.Abs(dest[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, double[] dest); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                double[] dest = new double[] { };
                Basic.SqrOnArray_IPP(new double[] { }, dest);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, double[] dest); test #3 (len = " + len + ")");
            // The in-place window overload must square only count elements starting at index and
            // leave the others as they were.
            passed = true;
            try
            {
                float[] srcDst = (floatSrc.Clone()) as float[];
                // Convert.ToInt32 rounds to the nearest integer. For len = 100, index = 10 and
                // count = 80, so elements 10 to 89 must be squared while 0 to 9 and 90 to 99 must
                // still equal floatSrc.
                int index = Convert.ToInt32(0.10 * len);
                int  
                    count = Convert.ToInt32(0.8 * len);
                Basic.SqrOnArray_IPP(srcDst, index, count);
                for (int i = 0; i < floatVal.Length; ++i)
                {
                    // Elements outside the window are compared with the original source by
                    // absolute error of 1e-5. Elements inside are compared with the reference
                    // square by relative error.
                    if (((i < index) || (i >= index + count)) && (Math.Abs(floatSrc[i] - srcDst[i]) > 1e-5))
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= index && (i < count + index)) && (Math.Abs(floatVal[i] - srcDst[i]) / floatVal[i] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst, int index, int count); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                float[] srcDst = (floatSrc.Clone()) as float[];
                // A window of zero elements at index 3 must leave the whole clone equal to
                // floatSrc.
                Basic.SqrOnArray_IPP(srcDst, 3, 0);
                for (int i = 0; i < srcDst.Length; ++i)
                {
                    if (Math.Abs(floatSrc[i] - srcDst[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst, int index, int count); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                // The float nearest 1.3 is not exactly 1.3, but its square is well within the 1e-4
                // relative tolerance of 1.69.
                float[] srcDst = new float[] { 1.3f};
                Basic.SqrOnArray_IPP(srcDst, 0, 1);
                if (Math.Abs(1.69 - srcDst[0]) / 1.69 > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst, int index, int count); test #3 (len = " + len + ")");
            passed = true;
            try
            {
                float[] srcDst = new float[] { };
                // Index 0 with count 0 on an empty array must not throw.
                Basic.SqrOnArray_IPP(srcDst, 0, 0);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst, int index, int count); test #4 (len = " + len + ")");
            passed = true;
            try
            {
                float[] srcDst = (floatSrc.Clone()) as float[];
                // A window covering the whole array must give the same result as the whole-array
                // overload.
                Basic.SqrOnArray_IPP(srcDst, 0, len);
                for (int i = 0; i < floatSrc.Length; ++i)
                {
                    if (Math.Abs(floatVal[i] - srcDst[i]) / floatVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] srcDst, int index, int count); test #5 (len = " + len + ")");
            // Double versions of the five window cases, using the same index/count arithmetic (len
            // = 100 gives elements 10 to 89).
            passed = true;
            try
            {
                double[] srcDst = (doubleSrc.Clone()) as double[];
                int index = Convert.ToInt32(0.10 * len);
                int count = Convert.ToInt32(0.8 * len);
                Basic.SqrOnArray_IPP(srcDst, index, count);
                for (int i = 0; i < doubleVal.Length; ++i)
                {
                    if (((i < index) || (i >= index + count)) && (Math.Abs(doubleSrc[i] - srcDst[i]) > 1e-5))
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= index && (i < count + index)) && (Math.Abs(doubleVal[i] - srcDst[i]) / doubleVal[i] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst, int index, int count); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = (doubleSrc.Clone()) as double[];
                // A zero count must leave every element of the clone unchanged.
                Basic.SqrOnArray_IPP(srcDst, 3, 0);
                for (int i = 0; i < srcDst.Length; ++i)
                {
                    if (Math.Abs(doubleSrc[i] - srcDst[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst, int index, int count); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                // This value squared is about 1.6899999, so its relative difference from 1.69 is
                // far below 1e-4.
                double[] srcDst = new double[] { 1.2999999523162842 };
                Basic.SqrOnArray_IPP(srcDst, 0, 1);
                if (Math.Abs(1.69 - srcDst[0]) / 1.69 > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst, int index, int count); test #3 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = new double[] { };
                Basic.SqrOnArray_IPP(srcDst, 0, 0);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst, int index, int count); test #4 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = (doubleSrc.Clone()) as double[];
                // The full-length window must square every element.
                Basic.SqrOnArray_IPP(srcDst, 0, len);
                for (int i = 0; i < doubleSrc.Length; ++i)
                {
                    if (Math.Abs(doubleVal[i] - srcDst[i]) / doubleVal[i] > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] srcDst, int index, int count); test #5 (len = " + len + ")");
            // Tests the two-array overload with separate start positions and a shared count.
            passed = true;
            try
            {
                float[] dest = new float[floatSrc.Length];
                // The source is read from index 3 and dest is written from index 2, so dest[i]
                // must equal floatSrc[i + 1] squared. For len = 100, count = 80 fills dest[2..81]
                // from source[3..82], and dest[0], dest[1] and dest[82..99] must stay 0.
                int count = Convert.ToInt32(0.8 * len);
                Basic.SqrOnArray_IPP(floatSrc, 3, dest, 2, count);
                for (int i = 0; i < dest.Length; ++i)
                {
                    // An exact comparison with 0 is reliable here because dest is freshly
                    // allocated and untouched elements keep their zero.
                    if (((i < 2) || (i >= count + 2)) && dest[i] != 0)
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= 2 && (i < count + 2)) && (Math.Abs(floatVal[i + 1] - dest[i]) / floatVal[i + 1] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                float[] dest = new float[len];
                // Integer division: len = 101 gives count = 50, so dest[0..49] hold squares and
                // dest[50..100] must stay 0.
                int count = floatSrc.Length / 2;
                Basic.SqrOnArray_IPP(floatSrc, 0, dest, 0, count);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if ((i < count) && (Math.Abs(floatVal[i] - dest[i]) / floatVal[i] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= count) && (dest[i] != 0))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                float[] dest = new float[1];
                // floatVal[4] is read inside the try, so this case can pass only when len is at
                // least 5.
                Basic.SqrOnArray_IPP(floatSrc, 4, dest, 0, 1);
                if (Math.Abs(floatVal[4] - dest[0]) / floatVal[4] > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #3");
            passed = true;
            try
            {
                float[] dest = new float[] { };
                // A zero count with an empty destination must not throw, even though the source is
                // the full random array.
                Basic.SqrOnArray_IPP(floatSrc, 0, dest, 0, 0);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count); test #4");
            // The double cases mirror the float offset cases one for one.
            passed = true;
            try
            {
                double[] dest = new double[doubleSrc.Length];
                int count = Convert.ToInt32(0.8 * len);
                // The same offset layout as the float case: dest[i] is compared with doubleVal[i +
                // 1].
                Basic.SqrOnArray_IPP(doubleSrc, 3, dest, 2, count);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if (((i < 2) || (i >= 2 + count)) && dest[i] != 0)
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= 2 && (i < count + 2)) && (Math.Abs(doubleVal[i + 1] - dest[i]) / doubleVal[i + 1] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, int index1, double[] dest, int index2, int count); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                double[] dest = new double[len];
                // Halved with integer division, as in the float case.
                int count = doubleSrc.Length / 2;
                Basic.SqrOnArray_IPP(doubleSrc, 0, dest, 0, count);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if ((i < count) && (Math.Abs(doubleVal[i] - dest[i]) / doubleVal[i] > 1e-4))
                    {
                        passed = false;
                        break;
                    }
                    else if ((i >= count) && (dest[i] != 0))
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, int index1, double[] dest, int index2, int count); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                double[] dest = new double[1];
                // Like the float case, this one needs len of at least 5.
                Basic.SqrOnArray_IPP(doubleSrc, 4, dest, 0, 1);
                if (Math.Abs(doubleVal[4] - dest[0]) / doubleVal[4] > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, int index1, double[] dest, int index2, int count); test #3");
            passed = true;
            try
            {
                double[] dest = new double[] { };
                Basic.SqrOnArray_IPP(doubleSrc, 0, dest, 0, 0);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("SqrOnArray_IPP(double[] source, int index1, double[] dest, int index2, int count); test #4");
            // The fixed count matches the header line added at the start, not the number of cases
            // run.
            return 8;
        }

        /// <summary>
        /// Совершает автотест для различных перегрузок функции "LnOnArray_IPP"
        /// </summary>
        /// <param name="autoTestResult">Результат совершения автотеста</param>
        /// <returns>returns number of overloads in LnOnArray_IPP</returns>
        public static int testLnOnArray_IPP(ref List<string> autoTestResult)
        {
            // Same case pattern as the squaring test: reset the flag, call inside a try, compare,
            // then add a message on failure.
            bool passed = true;
            Random rnd = new Random();
            // The length is fixed at 50 rather than taken as a parameter, but every message still
            // reports it.
            int len = 50;
            float[] floatSrc = new float[len];
            double[] doubleSrc = new double[len];
            // The offset keeps the inputs in [0.01, 5.01), so every log is finite and ranges from
            // about -4.6 to about 1.61.
            for (int i = 0; i < floatSrc.Length; ++i)
                floatSrc[i] = (float)rnd.NextDouble() * 5 + 0.01f;
            float[] floatVal = new float[len];
            // The reference is computed in double and then narrowed to float, so it is as close as
            // a float can hold.
            for (int i = 0; i < floatSrc.Length; ++i)
                floatVal[i] = ( (float)Math.Log(floatSrc[i]));
            for (int i = 0; i < doubleSrc.Length; ++i)
                doubleSrc[i] = rnd.NextDouble() * 5 + 0.009999999776482582;
            double[] doubleVal = new double[doubleSrc.Length];
            for(int i=0;i<doubleSrc.Length;++i)
                doubleVal[i] = (Math.Log(doubleSrc[i]));
            autoTestResult.Add("LnOnArray_IPP test called");
            autoTestResult.Add("LnOnArray_IPP 4 overloads");
            passed = true;
            try
            {
                float[] srcDst = (floatSrc.Clone()) as float[];
                Basic.LnOnArray_IPP(srcDst);
                for (int i = 0; i < floatVal.Length; ++i)
                {
                    // Divides by the absolute reference because the logs of inputs below 1 are
                    // negative. A reference of -2.0 accepts results within 0.0002.
                    if (Math.Abs(floatVal[i] - srcDst[i]) / Math.Abs(floatVal[i]) > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] srcDst); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                float[] srcDst = new float[] { 2.7182817f };//Math.E
                Basic.LnOnArray_IPP(srcDst);
                // The log of e is 1, so this check reduces to |1 - result| > 1e-4.
                if (Math.Abs(1f - srcDst[0]) / 1f > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] srcDst); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                float[] srcDst = new float[] { };
                Basic.LnOnArray_IPP(srcDst);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] srcDst); test #3 (len = " + len + ")");
            passed = true;
            try
            {
                // The double in-place case follows the float case, cloning doubleSrc so the later
                // two-array case still sees the original inputs.
                double[] srcDst = (doubleSrc.Clone()) as double[];
                Basic.LnOnArray_IPP(srcDst);
                for (int i = 0; i < doubleVal.Length; ++i)
                {
                    if (Math.Abs(doubleVal[i] - srcDst[i]) / Math.Abs(doubleVal[i]) > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] srcDst); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = new double[] { 2.718281828459045 };    //Math.E
                Basic.LnOnArray_IPP(srcDst);
                if (Math.Abs(1d - srcDst[0]) / 1d > 1e-4)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] srcDst); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                double[] srcDst = new double[] { };
                Basic.LnOnArray_IPP(srcDst);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] srcDst); test #3 (len = " + len + ")");

            // The two-array log overloads are checked the same way as the squaring ones: full
            // array, one element into a longer dest, then empty arrays.
            passed = true;
            try
            {
                float[] dest = new float[floatSrc.Length];
                Basic.LnOnArray_IPP(floatSrc, dest);
                for (int i = 0; i < floatVal.Length; ++i)
                {
                    if (Math.Abs(floatVal[i] - dest[i]) / Math.Abs(floatVal[i]) > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] source, float[] dest); test #1 (len = " + len + ")");
            passed = true;
            try
            {
                // Only dest[0] should be written, with ln(e) = 1. Elements 1 to 13 must stay
                // within 1e-5 of zero.
                float[] dest = new float[14];
                Basic.LnOnArray_IPP(new float[] { 2.7182817f }, dest);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if (i == 0 && Math.Abs(1f - dest[0]) / 1f > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                    else if (i > 0 && Math.Abs(dest[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] source, float[] dest); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                float[] dest = new float[] { };
                Basic.LnOnArray_IPP(new float[] { }, dest);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(float[] source, float[] dest); test #3 (len = " + len + ")");
            passed = true;
            try
            {
                double[] dest = new double[doubleSrc.Length];
                Basic.LnOnArray_IPP(doubleSrc, dest);
                for (int i = 0; i < doubleVal.Length; ++i)
                {
                    if (Math.Abs(doubleVal[i] - dest[i]) / Math.Abs(doubleVal[i]) > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] source, double[] dest); test #1 (len = " + len + ")");
            // Double version of the over-long destination check.
            passed = true;
            try
            {
                double[] dest = new double[14];
                Basic.LnOnArray_IPP(new double[] { 2.718281828459045 }, dest);
                for (int i = 0; i < dest.Length; ++i)
                {
                    if (i == 0 && Math.Abs(1d - dest[0]) / 1d > 1e-4)
                    {
                        passed = false;
                        break;
                    }
                    else if (i > 0 && Math.Abs(dest[i]) > 1e-5)
                    {
                        passed = false;
                        break;
                    }
                }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] source, double[] dest); test #2 (len = " + len + ")");
            passed = true;
            try
            {
                double[] dest = new double[] { };
                Basic.LnOnArray_IPP(new double[] { }, dest);
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("LnOnArray_IPP(double[] source, double[] dest); test #3 (len = " + len + ")");
            // Matches the overload count announced in the header line.
            return 4;
        }

        #endregion

        #region CalcNoise

        /// <summary>
        /// Совершает автотест для функции "CalcNoise"
        /// </summary>
        /// <param name="autoTestResult">Результат совершения автотеста</param>
        /// <returns>returns number of overloads in CalcNoise</returns>
        public static int testCalcNoise(ref List<string> autoTestResult)
        {
            // Header lines come first, as in the other tests.
            autoTestResult.Add("CalcNoise test called");
            autoTestResult.Add("CalcNoise 1 overloads");
            int len = 200;
            // Seeded with 0, so the inputs and expected masks repeat on every run. All four
            // sources draw from this one generator in order, so adding or moving a draw changes
            // every later input and can break the hand-built masks.
            Random rnd = new Random(0);
            float[] source = new float[len];
            // Baseline noise lies in [0, 1).
            for (int i = 0; i < len; ++i) source[i] = (float)rnd.NextDouble();
            // i / 10 is integer division. For 50 to 59 it is 5, adding 25. For 170 to 179 it is
            // 17, subtracting 289. These large outliers are the positions that mask2 expects to be
            // marked.
            for (int i = 50; i < 60; ++i) source[i] += (i / 10) * (i / 10);
            for (int i = 170; i < 180; ++i) source[i] -= (i / 10) * (i / 10);
            int index = 0;
            // index 0 with count equal to the length makes the whole array the analysed range.
            int count = source.Length; 
            float thr = 2.0f;
            int n = 5;
            // These byte values are passed to CalcNoise for marking mask. Here 1 and 0 match the
            // encoding of the expected masks.
            byte passed = 1, notpassed = 0; 
            byte[] mask = new byte[len];
            // mask starts as all 1 and is passed by ref. mask2 is the expected result: 1
            // everywhere except the two injected outlier ranges.
            for (int i = 0; i < len; ++i) mask[i] = 1;
            float mid=0.0f, sigma=0.0f;
            byte[] mask2 = new byte[len];
            for (int i = 0; i < len; ++i) mask2[i] = 1;
            for (int i = 50; i < 60; ++i) mask2[i] = 0;
            for (int i = 170; i < 180; ++i) mask2[i] = 0;
            float[] source2 = new float[len];
            for (int i = 0; i < len; ++i) source2[i] = (float)rnd.NextDouble();
            for (int i = 50; i < 60; ++i) source2[i] += (i / 10) * (i / 10);
            // Subtracts sin(i) * 8 for 170 to 174, an offset of up to 8 whose size and sign change
            // with i.
            for (int i = 170; i < 175; ++i) source2[i] -= (float)System.Math.Sin(i) * 8;
            // i / 2f is float division, so 110 to 124 get between 55 and 62 added.
            for (int i = 110; i < 125; ++i) source2[i] += i/2f;
            int index2 = 0;
            int count2 = source2.Length;
            float thr2 = 2.0f;
            int n2 = 5;
            byte passed2 = 1, notpassed2 = 0;
            byte[] mask3 = new byte[len];
            for (int i = 0; i < len; ++i) mask3[i] = 1;
            float mid3 = 0.0f, sigma3 = 0.0f;
            byte[] mask4 = new byte[len];
            for (int i = 0; i < len; ++i) mask4[i] = 1;
            for (int i = 50; i < 60; ++i) mask4[i] = 0;
            for (int i = 170; i < 175; ++i) mask4[i] = 0;
            // mask4 expects zeros exactly at the three disturbed ranges of source2.
            for (int i = 110; i < 125; ++i) mask4[i] = 0;
            float[] source3 = new float[len];
            for (int i = 0; i < len; ++i) source3[i] = (float)rnd.NextDouble();
            for (int i = 50; i < 60; ++i) source3[i] += (i / 10) * (i / 10);
            for (int i = 170; i < 180; ++i) source3[i] -= (i / 10) * (i / 10);
            // The window is index 55 with count 120, covering 55 to 174. Only 55 to 59 and 170 to
            // 174 should be zeroed. The outliers at 50 to 54 and 175 to 179 lie outside the
            // window, so mask5 must keep its initial 1 there.
            int index3 = 55;
            int count3 = 120;
            float thr3 = 2.0f;
            int n3 = 5;
            byte passed3 = 1, notpassed3 = 0;
            byte[] mask5 = new byte[len];
            for (int i = 0; i < len; ++i) mask5[i] = 1;
            float mid5 = 0.0f, sigma5 = 0.0f;
            byte[] mask6 = new byte[len];
            for (int i = 0; i < len; ++i) mask6[i] = 1;
            for (int i = 55; i < 60; ++i) mask6[i] = 0;
            for (int i = 170; i < 175; ++i) mask6[i] = 0;
            float[] source4 = new float[len];
            for (int i = 0; i < len; ++i) source4[i] = (float)rnd.NextDouble();
            for (int i = 50; i < 60; ++i) source4[i] += (i / 10) * (i / 10);
            for (int i = 170; i < 175; ++i) source4[i] -= (float)System.Math.Sin(i) * 8;
            // Here i / 2 is integer division, so the added values step in whole numbers (115 / 2 =
            // 57).
            for (int i = 110; i < 125; ++i) source4[i] += i/2;
            // Covers 115 to 172. mask8 expects zeros at 115 to 124 and 170 to 172. The spikes at
            // 50 to 59 and 110 to 114 lie outside the window and must stay 1.
            int index4 = 115;
            int count4 = 58;
            float thr4 = 2.0f;
            int n4 = 8;
            byte passed4 = 1, notpassed4 = 0;
            byte[] mask7 = new byte[len];
            for (int i = 0; i < len; ++i) mask7[i] = 1;
            float mid7 = 0.0f, sigma7 = 0.0f;
            byte[] mask8 = new byte[len];
            for (int i = 0; i < len; ++i) mask8[i] = 1;
            for (int i = 170; i < 173; ++i) mask8[i] = 0;
            for (int i = 115; i < 125; ++i) mask8[i] = 0;
            try
            {
                // mid and sigma are received but not checked. Only the mask is compared, element
                // by element, over the full length.
                Basic.CalcNoise(source, index, count, thr, n, passed, notpassed, ref mask, out mid, out sigma);
                // A mismatch throws, so one catch reports both library exceptions and wrong masks,
                // and ex.Message tells which it was.
                for (int i = 0; i < len; ++i)
                    if (mask[i] != mask2[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcNoise(float[] source, int index, int count, float thr, int n, byte passed, byte notpassed, ref byte[] mask, out float mid, out float sigma) in test #1 ({0})", ex.Message));
            }
            try
            {
                // Second case: the same whole-array range over source2 with its three disturbed
                // ranges.
                Basic.CalcNoise(source2, index2, count2, thr2, n2, passed2, notpassed2, ref mask3, out mid3, out sigma3);
                for (int i = 0; i < len; ++i)
                    if (mask3[i] != mask4[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcNoise(float[] source, int index, int count, float thr, int n, byte passed, byte notpassed, ref byte[] mask, out float mid, out float sigma) in test #2 ({0})", ex.Message));
            }
            try
            {
                // Third case: the partial window 55 to 174, which checks that mask entries outside
                // the window are left alone.
                Basic.CalcNoise(source3, index3, count3, thr3, n3, passed3, notpassed3, ref mask5, out mid5, out sigma5);
                for (int i = 0; i < len; ++i)
                    if (mask5[i] != mask6[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcNoise(float[] source, int index, int count, float thr, int n, byte passed, byte notpassed, ref byte[] mask, out float mid, out float sigma) in test #3 ({0})", ex.Message));
            }
            try
            {
                // Fourth case: the window 115 to 172 with n4 = 8.
                Basic.CalcNoise(source4, index4, count4, thr4, n4, passed4, notpassed4, ref mask7, out mid7, out sigma7);
                for (int i = 0; i < len; ++i)
                    if (mask7[i] != mask8[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("CalcNoise(float[] source, int index, int count, float thr, int n, byte passed, byte notpassed, ref byte[] mask, out float mid, out float sigma) in test #4 ({0})", ex.Message));
            }
            // One overload is covered, matching the header line.
            return 1;
        }

        #endregion

        /// <summary>
        /// Tests both Threshold_HB_IPP overloads and leaves the checking to isAdequateThreshold and
        /// isAdequateThreshold_I. The delegate type each helper declares decides which overload the
        /// method group Basic.Threshold_HB_IPP binds to, as the failure messages show: two arrays
        /// for the first, one in/out array for the second.
        /// </summary>
        public static int testThreshold_HB_IPP(ref List<string> autoTestResult, int len)
        {
            // source is len random values in [0, 1). source2 is a fixed 2000-sample sine.
            float[] source = new float[len];
            int size = 2000;
            float freq = 500f;
            float[] source2 = new float[size];
            Random ran = new Random();
            for (int i = 0; i < len; ++i)
                source[i] = (float)ran.NextDouble();
            for(int i=0;i<size;++i)
                source2[i] = Convert.ToSingle(System.Math.Sin(i/freq));
            autoTestResult.Add("Threshold_HB_IPP test called");
            autoTestResult.Add("Threshold_HB_IPP 2 overloads");
            // The same isSourceDest value is passed to every helper call in both groups.
            bool passed = true, isSourceDest = true;
            // Thresholds of 0.25, 0.67 and 0.9 fall at different heights within the [0, 1) random
            // data.
            passed = isAdequateThreshold(source, 0.25f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] Source, float[] Dest, float threshold); test #1 (len = " + len + ")");
            passed = isAdequateThreshold(source, 0.67f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] Source, float[] Dest, float threshold); test #2 (len = " + len + ")");
            passed = isAdequateThreshold(source, 0.9f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] Source, float[] Dest, float threshold); test #3 (len = " + len + ")");
            // The fourth case uses the sine source, which also has negative values, although its
            // message reports len and not the 2000-sample size.
            passed = isAdequateThreshold(source2, 0.67f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] Source, float[] Dest, float threshold); test #4 (len = " + len + ")");
            //testing overloaded Threshold_HB_IPP (1 in/out array)
            isSourceDest = true;
            // The second group repeats the same four inputs and thresholds for the in-place
            // overload, through the _I helper.
            passed = isAdequateThreshold_I(source, 0.25f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] SourceDest, float threshold); test #1 (len = " + len + ")");
            passed = isAdequateThreshold_I(source, 0.67f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] SourceDest, float threshold); test #2 (len = " + len + ")");
            passed = isAdequateThreshold_I(source, 0.9f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] SourceDest, float threshold); test #3 (len = " + len + ")");
            passed = isAdequateThreshold_I(source2, 0.67f, isSourceDest, Basic.Threshold_HB_IPP);
            if (!passed)
                autoTestResult.Add("Threshold_HB_IPP(float[] SourceDest, float threshold); test #4 (len = " + len + ")");
            //done testing overloaded Threshold_HB_IPP (1 in/out array)
            return 2;
        }
    }
}

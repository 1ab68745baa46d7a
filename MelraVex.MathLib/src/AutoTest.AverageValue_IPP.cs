/*
 * Checks the four Basic.AverageValue_IPP overloads, which are expected to return the arithmetic
 * mean of a float or double array, either whole or over a window given by a start index and a
 * count. The caller sets the array length through len. Random data are generated once, and each
 * result is compared with a mean computed by a plain loop, within 1e-05. The window cases read
 * elements 2 through 8, so len must be at least 9; otherwise the reference loop throws inside the
 * try and those cases are logged as failed. A count of 0 is expected to give 0, failures add a
 * line to the ref list, and the method returns the number of overloads covered.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс для самотестирования - Простейшие (элементарные) функции над векторами с использованием IPP библиотеки
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary> Самотестирование - AverageValue_IPP </summary>
        public static int testAverageValue_IPP(ref List<string> autoTestResult, int len)
        {
            Boolean ok = true;
            Random rnd = new Random();
            // Each row holds len random floats in [0, 1).
            List<float[]> listF = new List<float[]>();
            for (int i = 0; i < 4; i++)
                listF.Add(new float[len]);
            for (int j = 0; j < len; j++)
                for (int i = 0; i < 4; i++)
                    listF[i][j] = (float)rnd.NextDouble();

            //для одномерного массива double
            double[] testD = new double[len];
            // test_ResultD is the expected double mean. With len 0 it becomes 0 / 0, which is NaN
            // for doubles.
            double test_ResultD = 0;
            for (int i = 0; i < len; i++)
            {
                testD[i] = rnd.NextDouble();
                test_ResultD += testD[i];
            }
            test_ResultD /= len;

            // Header lines are written before any case runs.
            autoTestResult.Add("AverageValue_IPP test called");
            autoTestResult.Add("AverageValue_IPP 4 overloads");

            #region AverageValue_IPP(float[] source);
            //test_01
            ok = true;
            try
            {
                // The reference mean is summed in float, like the input, so both sides carry
                // comparable rounding.
                float check = Basic.AverageValue_IPP(listF[0]);
                float res = 0;
                for (int i = 0; i < listF[0].Length; i++)
                    res += listF[0][i];
                res /= listF[0].Length;
                if (Math.Abs(check - res) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source); test #1");
            //test_02
            ok = true;
            try
            {
                // A one-element array must return that element.
                float check = Basic.AverageValue_IPP(new float[] { 4.5f });
                if (Math.Abs(check - 4.5f) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source); test #2");
            #endregion

            #region AverageValue_IPP(float[] source, int index, int count);
            //test_11
            ok = true;
            try
            {
                // A window from 0 over the full length must match the whole-array mean.
                float check = Basic.AverageValue_IPP(listF[0], 0, listF[0].Length);
                float res = 0;
                for (int i = 0; i < listF[0].Length; i++)
                    res += listF[0][i];
                res /= listF[0].Length;
                if (Math.Abs(check - res) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source, int index, int count); test #1");
            //test_12
            ok = true;
            try
            {
                // A one-element window on a one-element array must return the element itself.
                float check = Basic.AverageValue_IPP(new float[] { 4.1f }, 0, 1);
                if (Math.Abs(check - 4.1f) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source, int index, int count); test #2");

            //test_13
            ok = true;
            try
            {
                // Index 2 with count 7 covers elements 2 through 8, so the reference loop reads
                // listF[0][2 + i] for i from 0 to 6.
                float check = Basic.AverageValue_IPP(listF[0], 2, 7);
                float res = 0;
                for (int i = 0; i < 7; i++)
                    res += listF[0][2 + i];
                res /= 7;
                if (Math.Abs(check - res) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source, int index, int count); test #3");
            //test_14
            ok = true;
            try
            {
                // An empty window (count 0) must return 0, not NaN and not an exception.
                float check = Basic.AverageValue_IPP(listF[0], 3, 0);
                if (Math.Abs(check) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source, int index, int count); test #4");
            //test_15
            ok = true;
            try
            {
                // A window of one element at index 3 must return that element.
                float check = Basic.AverageValue_IPP(listF[0], 3, 1);
                if (Math.Abs(check - listF[0][3]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(float[] source, int index, int count); test #5");
            #endregion

            #region AverageValue_IPP(double[] source);
            //test_21
            ok = true;
            try
            {
                // The double overload is compared with test_ResultD, built when the data were
                // generated.
                double check = Basic.AverageValue_IPP(testD);
                if (Math.Abs(check - test_ResultD) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source); test #1");
            //test_22
            ok = true;
            try
            {
                double check = Basic.AverageValue_IPP(new double[] { 4.5 });
                if (Math.Abs(check - 4.5) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source); test #2");
            #endregion

            #region AverageValue_IPP(double[] source, int index, int count);
            //test_41
            ok = true;
            try
            {
                // The full-length window must agree with the whole-array double mean.
                double check = Basic.AverageValue_IPP(testD, 0, testD.Length);
                if (Math.Abs(check - test_ResultD) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source, int index, int count); test #1");
            //test_42
            ok = true;
            try
            {
                double check = Basic.AverageValue_IPP(new double[] { 4.1 }, 0, 1);
                if (Math.Abs(check - 4.1) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source, int index, int count); test #2");

            //test_43
            ok = true;
            try
            {
                // This is the same 2..8 window as the float case, summed here in double.
                double check = Basic.AverageValue_IPP(testD, 2, 7);
                double res = 0;
                for (int i = 0; i < 7; i++)
                    res += testD[2 + i];
                res /= 7;
                if (Math.Abs(check - res) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source, int index, int count); test #3");
            //test_44
            ok = true;
            try
            {
                // Count 0 is expected to give 0 for doubles as well.
                double check = Basic.AverageValue_IPP(testD, 3, 0);
                if (Math.Abs(check) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source, int index, int count); test #4");
            //test_45
            ok = true;
            try
            {
                double check = Basic.AverageValue_IPP(testD, 3, 1);
                if (Math.Abs(check - testD[3]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_IPP(double[] source, int index, int count); test #5");
            #endregion

            // 4 matches the "4 overloads" header line.
            return 4;
        }
    }
}

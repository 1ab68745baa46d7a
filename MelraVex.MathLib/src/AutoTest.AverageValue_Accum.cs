/*
 * Checks Basic.AverageValue_Accum, a running mean that takes the previous mean, the new data and
 * the count so far, and returns the updated mean with the new count through an out parameter.
 * Every case starts from mean 0 and count 0 and feeds the same sequence 4, -3, 2, 5, 4, -4. The
 * values go in one at a time through the float overload, or split into chunks of different sizes
 * through the float[] overload. After each call the mean is compared with the exact mean of
 * everything fed so far, so every way of splitting the sequence must end at the same 8 / 6.
 * Failures and exceptions add a line to the ref list, and the return value is the number of
 * overloads covered.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс для самотестирования - Простейшие (элементарные) функции над векторами
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Самотестирование - AverageValue_Accum
        /// </summary>
        public static int testAverageValue_Accum(ref List<string> autoTestResult)
        {
            bool ok = true;
            Random rnd = new Random();

            //для одномерного массива double
            double[] testD = new double[20];
            double test_ResultD = 0;
            for (int i = 0; i < 20; i++)
            {
                testD[i] = rnd.NextDouble();
                test_ResultD += testD[i];
            }
            test_ResultD /= 20;

            // Header lines are written on every run, and any failure lines follow them.
            autoTestResult.Add("AverageValue_Accum test called");

            autoTestResult.Add("AverageValue_Accum 2 overloads");

            #region AverageValue_Accum(float prevValue, float nextValue, int N, out int newN);
            //test_01
            ok = true;
            try
            {
                // Mean 0 with count 0 stands for nothing seen yet, so the first call must return
                // the first value unchanged.
                float prevValue = 0, nextValue;
                // N goes in by value and comes back through out N, so the same variable carries
                // the count into the next call. After the whole sequence it should be 6.
                int N = 0;
                //1-й элемент
                nextValue = 4.0f;
                // 4 / 1 = 4.
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                if (Math.Abs(prevValue - 4.0) > 1e-05) ok = false;
                //2-й элемент
                nextValue = -3.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                // (4 - 3) / 2 = 0.5.
                if (Math.Abs(prevValue - 0.5) > 1e-05) ok = false;
                //3-й элемент
                nextValue = 2.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                // A sum of 3 over 3 values gives 1.
                if (Math.Abs(prevValue - 1) > 1e-05) ok = false;
                //4-й элемент
                nextValue = 5.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                // A sum of 8 over 4 values gives 2.
                if (Math.Abs(prevValue - 2) > 1e-05) ok = false;
                //5-й элемент
                nextValue = 4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                // A sum of 12 over 5 values gives 2.4.
                if (Math.Abs(prevValue - 2.4) > 1e-05) ok = false;
                //6-й элемент
                nextValue = -4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, nextValue, N, out N);
                // A sum of 8 over 6 values is 1.333333... The constant 1.33333 differs from it by
                // about 3.3e-6, which is inside the 1e-05 tolerance.
                if (Math.Abs(prevValue - 1.33333) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Accum(float prevValue, float nextValue, int N, out int newN); test #1");
            //test_02
            ok = true;
            try
            {
                float prevValue = 0, nextValue;
                int N = 0;
                //1-й элемент
                nextValue = 4.0f;
                // Wrapping each value in a one-element array must reproduce every step of the
                // float overload exactly, so both overloads must agree on single values.
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 4.0) > 1e-05) ok = false;
                //2-й элемент
                nextValue = -3.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 0.5) > 1e-05) ok = false;
                //3-й элемент
                nextValue = 2.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 1) > 1e-05) ok = false;
                //4-й элемент
                nextValue = 5.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 2) > 1e-05) ok = false;
                //5-й элемент
                nextValue = 4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 2.4) > 1e-05) ok = false;
                //6-й элемент
                nextValue = -4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 1.33333) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Accum(float prevValue, float[] nextPeace, int N, out int newN); test #1");
            //test_03
            ok = true;
            try
            {
                float prevValue = 0, nextValue;
                int N = 0;
                //1-й элемент
                nextValue = 4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 4.0) > 1e-05) { ok = false; }
                //2-й, 3-й, 4-й
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { -3.0f, 2.0f, 5.0f }, N, out N);
                if (Math.Abs(prevValue - 2) > 1e-05) { ok = false; }
                //5-й элемент
                nextValue = 4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                // After a chunk, single-value calls must continue from the returned count, here 4,
                // giving 12 / 5.
                if (Math.Abs(prevValue - 2.4) > 1e-05) { ok = false; }
                //6-й элемент
                nextValue = -4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 1.33333) > 1e-05) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Accum(float prevValue, float[] nextPeace, int N, out int newN); test #2");
            //test_04
            ok = true;
            try
            {
                float prevValue = 0, nextValue;
                int N = 0;
                //1-й элемент
                nextValue = 4.0f;
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { nextValue }, N, out N);
                if (Math.Abs(prevValue - 4.0) > 1e-05) { ok = false; }
                //2-й, 3-й, 4-й
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { -3.0f, 2.0f, 5.0f }, N, out N);
                if (Math.Abs(prevValue - 2) > 1e-05) { ok = false; }
                //5, 6
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { 4.0f, -4.0f }, N, out N);
                if (Math.Abs(prevValue - 1.33333) > 1e-05) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Accum(float prevValue, float[] nextPeace, int N, out int newN); test #3");

            //test_05 одним куском
            ok = true;
            try
            {
                float prevValue = 0;
                int N = 0;
                // The whole sequence in one call from the empty state must land on the same
                // 1.33333 as every split above.
                prevValue = Basic.AverageValue_Accum(prevValue, new float[] { 4.0f, -3.0f, 2.0f, 5.0f, 4.0f, -4.0f }, N, out N);
                if (Math.Abs(prevValue - 1.33333) > 1e-05) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Accum(float prevValue, float[] nextPeace, int N, out int newN); test #4");
            #endregion

            // 2 matches the "2 overloads" header line.
            return 2;
        }
    }
}

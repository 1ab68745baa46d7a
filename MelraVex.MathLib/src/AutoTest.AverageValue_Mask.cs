/*
 * Checks Basic.AverageValue_Mask, which is expected to average only those source elements whose
 * mask byte equals the passed value. It reports through its bool result whether it produced a mean
 * and delivers the mean through an out parameter. The second overload limits the search to a
 * window given by a start index and a count. Most cases use a shared mask of five groups of four
 * equal bytes, so the expected means are easy to work out by hand. Where some element matches, a
 * case fails if the call returns false or the mean is off by more than 1e-05; where none matches,
 * only a true result with a nonzero mean counts as a failure.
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
        /// Самотестирование - AverageValue_Mask
        /// </summary>
        public static int testAverageValue_Mask(ref List<string> autoTestResult)
        {
            bool ok = true;
            Random rnd = new Random();
            // для листа массивов float
            List<float[]> listF = new List<float[]>();
            for (int i = 0; i < 4; i++)
                listF.Add(new float[20]);
            for (int j = 0; j < 20; j++)
                for (int i = 0; i < 4; i++)
                    listF[i][j] = (float)rnd.NextDouble();

            float[] testF = new float[20];

            for (int i = 0; i < 20; i++)
            {
                testF[i] = 0;
                for (int j = 0; j < 4; j++)
                    testF[i] += listF[j][i];
                testF[i] /= 4;
            }

            //для одномерного массива double
            double[] testD = new double[20];
            double test_ResultD = 0;
            for (int i = 0; i < 20; i++)
            {
                testD[i] = rnd.NextDouble();
                test_ResultD += testD[i];
            }
            test_ResultD /= 20;

            //для одномерного массива byte
            byte[] testB = new byte[20];
            // Integer division i / 4 gives the mask 0,0,0,0, 1,1,1,1, 2,... up to 4, so passed
            // value k selects positions 4k to 4k + 3.
            for (int i = 0; i < 20; i++)
                testB[i] = (byte)(i / 4);

            // Header lines are written on every run, before any case.
            autoTestResult.Add("AverageValue_Mask test called");
            autoTestResult.Add("AverageValue_Mask 2 overloads");
            //AverageValue_Mask(float[] source, byte[] mask, byte passed, out float averVal);
            //test_11
            ok = true;
            try
            {
                float check11;
                // Passed value 0 selects positions 0 to 3 of row 0, so the expected mean is their
                // sum divided by 4.
                bool ok11 = Basic.AverageValue_Mask(listF[0], testB, 0, out check11);
                // The condition reads as (mean off and true returned) or false returned.
                if ((Math.Abs(check11 - (listF[0][0] + listF[0][1] + listF[0][2] + listF[0][3]) / 4.0) > 1e-05) && ok11 || !ok11) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, byte passed, out float averVal); test #1");
            //test_12
            ok = true;
            try
            {
                float check12;
                // Mask 0 picks 0.2, -3.5 and 0.0: a sum of -3.3 over 3 gives -1.1.
                bool ok12 = Basic.AverageValue_Mask(new float[] { 0.2f, 4.5f, -3.5f, 0.0f }, new byte[] { 0, 1, 0, 0 }, 0, out check12);
                if ((Math.Abs(check12 - (-1.1)) > 1e-05) && ok12 || !ok12) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, byte passed, out float averVal); test #2");
            //test_13
            ok = true;
            try
            {
                float check13;
                // Only the second element has mask 1, so the mean must be exactly 6.3421 and the
                // large neighbouring values must not affect it.
                bool ok13 = Basic.AverageValue_Mask(new float[] { 234234.2f, 6.3421f, -23453.5f, 0.00006f }, new byte[] { 0, 1, 0, 0 }, 1, out check13);
                if ((Math.Abs(check13 - 6.3421) > 1e-05) && ok13 || !ok13) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, byte passed, out float averVal); test #3");
            //test_14
            ok = true;
            try
            {
                float check14;
                // No mask byte equals 2, so a false return is accepted and a true return must come
                // with 0.
                bool ok14 = Basic.AverageValue_Mask(new float[] { 0.2f, 4.5f, -3.5f, 0.0f }, new byte[] { 0, 1, 0, 0 }, 2, out check14);
                if ((Math.Abs(check14 - 0) > 1e-05) && ok14) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, byte passed, out float averVal); test #4");

            //AverageValue_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float averVal);
            //test_21
            ok = true;
            try
            {
                float check21;
                // The window 0..1 lies inside group 0, so both elements are averaged.
                bool ok21 = Basic.AverageValue_Mask(listF[0], testB, 0, 2, 0, out check21);
                if (ok21 && (Math.Abs(check21 - (listF[0][0] + listF[0][1]) / 2.0) > 1e-05) || !ok21) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float averVal); test #1");
            //test_22
            ok = true;
            try
            {
                float check22;
                // Index 3 with count 7 covers positions 3 to 9, whose mask bytes are
                // 0,1,1,1,1,2,2. Only position 3 matches passed value 0, so the mean is that
                // element.
                bool ok22 = Basic.AverageValue_Mask(listF[1], testB, 3, 7, 0, out check22);
                if (ok22 && (Math.Abs(check22 - listF[1][3]) > 1e-05) || !ok22) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float averVal); test #2");
            //test_23
            ok = true;
            try
            {
                float check23;
                // The window 0..3 holds only mask 0, so passed value 1 finds nothing; a false
                // return or a true return with 0 both pass.
                bool ok23 = Basic.AverageValue_Mask(listF[2], testB, 0, 4, 1, out check23);
                if (ok23 && (Math.Abs(check23 - 0) > 1e-05)) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float averVal); test #3");
            //test_24
            ok = true;
            try
            {
                float check24;
                // The window 0..9 with passed value 1 picks positions 4 to 7, averaged over 4.
                bool ok24 = Basic.AverageValue_Mask(listF[3], testB, 0, 10, 1, out check24);
                if (ok24 && (Math.Abs(check24 - (listF[3][4] + listF[3][5] + listF[3][6] + listF[3][7]) / 4.0) > 1e-05) || !ok24) { ok = false; }
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue_Mask(float[] source, byte[] mask, int index, int count, byte passed, out float averVal); test #4");

            // 2 matches the "2 overloads" header line.
            return 2;
        }
    }
}

/*
 * Checks Basic.AverageValue, which is expected to return the element-wise mean of several
 * equal-length float arrays. It can average every array in a list, or only those picked by an int
 * array or a List<int> of indexes. Four random 20-element rows are built and the expected means
 * are computed by hand in loops. Each overload is called inside its own try/catch, and every
 * element is compared with the expected value within a tolerance of 1e-05. A line is added to the
 * ref list only when a case returns a wrong element or throws, and the return value is the number
 * of overloads covered, not a count of failures.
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
        /// Самотестирование - AverageValue
        /// </summary>
        public static int testAverageValue(ref List<string> autoTestResult)
        {
            // ok is reset to true before every case, so a failure in one case cannot mark the next
            // one as failed.
            bool ok = true;
            // No seed is given, so the inputs change from run to run. NextDouble yields values in
            // [0, 1), which keeps a sum of four values small and float rounding well inside 1e-05.
            Random rnd = new Random();
            // для листа массивов float
            List<float[]> listF = new List<float[]>();
            // listF holds four rows of 20 floats. Row i is the one addressed by index i in the
            // index overloads below.
            for (int i = 0; i < 4; i++)
                listF.Add(new float[20]);
            for (int j = 0; j < 20; j++)
                for (int i = 0; i < 4; i++)
                    listF[i][j] = (float)rnd.NextDouble();

            float[] testF = new float[20];

            // testF[i] is the plain mean of column i across all four rows; for example, 0.2, 0.4,
            // 0.6 and 0.8 give 2.0 / 4 = 0.5.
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
            for (int i = 0; i < 20; i++)
                testB[i] = (byte)(i / 4);

            //для листа float
            List<float> listFl = new List<float>();
            for (int i = 0; i < 4; i++)
                listFl.Add((float)rnd.NextDouble());

            float testFl_Res = 0.0f;
            for (int i = 0; i < 4; i++)
                testFl_Res += listFl[i];

            float[] testFl = new float[20];
            for (int i = 0; i < 20; i++)
            {
                testFl[i] = 0;
                for (int j = 0; j < 4; j++)
                    testFl[i] += listF[j][i] * listFl[j];
                testFl[i] /= testFl_Res;
            }

            // These two header lines are written on every run, so a run with no failures leaves
            // exactly them in the list.
            autoTestResult.Add("AverageValue test called");

            autoTestResult.Add("AverageValue 3 overloads");
            //AverageValue(List<float[]> source);
            //test_01
            ok = true;
            try
            {
                // With the whole list, the result must equal testF at each of the 20 positions.
                float[] check = Basic.AverageValue(listF);
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check[i] - testF[i]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source); testList #1");
            //test_02 -> 1 элемент в list
            ok = true;
            try
            {
                // A one-row list must come back unchanged, since the mean of a single value is the
                // value itself.
                List<float[]> list02 = new List<float[]> { listF[2] };
                float[] check_02 = Basic.AverageValue(list02);
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check_02[i] - list02[0][i]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source); testList #2");

            //AverageValue(List<float[]> source, int[] indexes);
            //test_04 по индексам {0,1,2,3}
            ok = true;
            try
            {
                // Selecting all four indexes must give the same result as the whole-list overload.
                float[] check04 = Basic.AverageValue(listF, new int[] { 0, 1, 2, 3 });
                for (int i = 0; i < check04.Length; i++)
                    if (Math.Abs(check04[i] - testF[i]) > 1e-05)
                        ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, int[] indexes); testList #1");

            //test_05 -> один элемент по индексу 3
            ok = true;
            try
            {
                // A single index must return that row as it is.
                float[] check_05 = Basic.AverageValue(listF, new int[] { 3 });
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check_05[i] - listF[3][i]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, int[] indexes); testList #2");
            //test_06 -> ({0,3})
            ok = true;
            try
            {
                // With indexes 0 and 3, only those two rows are averaged; for example, 0.2 and 0.8
                // give 0.5.
                float[] check_06 = Basic.AverageValue(listF, new int[] { 0, 3 });
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check_06[i] - (listF[0][i] + listF[3][i]) / 2) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, int[] indexes); testList #3");

            //AverageValue(List<float[]> source, List<int> indexes);
            //test_31
            ok = true;
            try
            {
                // The List<int> overload is held to the same three expectations as the int[]
                // overload.
                float[] check_31 = Basic.AverageValue(listF, new List<int> { 0, 1, 2, 3 });
                for (int i = 0; i < check_31.Length; i++)
                    if (Math.Abs(check_31[i] - testF[i]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, List<int> indexes); testList #1");
            //test_32 -> один элемент по индексу 3
            ok = true;
            try
            {
                float[] check_32 = Basic.AverageValue(listF, new List<int> { 3 });
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check_32[i] - listF[3][i]) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, List<int> indexes); testList #2");
            //test_33 -> ({0,3})
            ok = true;
            try
            {
                float[] check_33 = Basic.AverageValue(listF, new List<int>() { 0, 3 });
                for (int i = 0; i < 20; i++)
                    if (Math.Abs(check_33[i] - (listF[0][i] + listF[3][i]) / 2) > 1e-05) ok = false;
            }
            catch { ok = false; }
            if (!ok) autoTestResult.Add("AverageValue(List<float[]> source, List<int> indexes); testList #3");

            // 3 matches the "3 overloads" header line.
            return 3;
        }
    }
}

using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{    
    /// <summary>
    /// Each test method appends a "called" line and an overload header to autoTestResult, then one
    /// message per failed case. An empty failure set therefore still leaves those header lines in
    /// the list. The int each method returns equals the number in its region header.
    /// </summary>
    public static partial class AutoTest
    {
        //Автотестовая функция для проверки работоспособности метода CompareTwoIntListsFromMinToMax класса MelraVex.MathLib.Basic
        public static int testCompareTwoIntListsFromMinToMax(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            // Every test method builds the same two int, float and double input sets. Each input
            // is paired with a copy sorted by the default Array.Sort, which serves as the
            // reference order.
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };            
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoIntListsFromMinToMax test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoIntListsFromMinToMax 1 overloads");
            //1. Sort(Comparison<List<int>>)
            //Сортировка списков int по возрастанию количества их элементов

            //Тест #1: после сортировки длина списка равна индексу + 1
            testOK = true;
            // Each case has its own try block, so a throwing comparer marks only that case as
            // failed and the remaining cases still run.
            try
            {
                //словарь длин List<int>
                List<int>[] tests = new List<int>[] {new List<int>(3){0, 0, 0}, new List<int>(2){0, 0}, new List<int>(5){0, 0, 0, 0, 0},
                                      new List<int>(1){0}, new List<int>(4){0, 0, 0, 0}};
                // The input counts are 3, 2, 5, 1 and 4, so a correct ascending sort gives 1, 2,
                // 3, 4, 5, which is index + 1.
                Array.Sort<List<int>>(tests, Basic.CompareTwoIntListsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != i + 1) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoIntListsFromMinToMax(List<int> a, List<int> b); test #1");
            
            //Тест #2: после сортировки длина списка равна индексу * 2
            testOK = true;
            try
            {
                //словарь длин List<int>
                List<int>[] tests = new List<int>[]  {new List<int>(6){0, 0, 0, 0, 0, 0}, new List<int>(2){0, 0},
                                               new List<int>(4){0, 0, 0, 0}, new List<int>(0), new List<int>(8){0, 0, 0, 0, 0, 0, 0, 0} };
                // The input counts are 6, 2, 4, 0 and 8. The 0 covers an empty list. The ascending
                // result is 0, 2, 4, 6, 8, which is index * 2.
                Array.Sort<List<int>>(tests, Basic.CompareTwoIntListsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != i * 2) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoIntListsFromMinToMax(List<int> a, List<int> b); test #2");            
            #endregion
            // Returns 1, the number of overloads checked here. Failures are reported only through
            // autoTestResult.
            return 1;
        }

        /// <summary>
        /// Checks that CompareTwoFloatsFromMinToMax gives the same order as the default ascending
        /// Array.Sort on both float input sets. Both sets contain duplicates (-3.4 and 4.4, -3.75
        /// and 4.19).
        /// </summary>
        public static int testCompareTwoFloatsFromMinToMax(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoFloatsFromMinToMax test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoFloatsFromMinToMax 1 overloads");
            //2. Sort(Comparison<float>)
            //Сортировка вещественных float по возрастанию (от меньшего к большему)
            testOK = true;
            // The tolerance of 1e-5 is an absolute difference. Both arrays hold the same values,
            // so a correct order matches element for element.
            try
            {
                //копируем массивы
                float[] testFloats = arrFloats[0].Clone() as float[];
                // A clone is sorted so that arrFloats[0] stays in its original order for
                // comparison.
                Array.Sort<float>(testFloats, Basic.CompareTwoFloatsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < arrFloats[0].Length; i++)
                    if (Math.Abs(testFloats[i] - arrRes2[0][i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatsFromMinToMax(float a, float b); test #1");

            testOK = true;
            try
            {
                //копируем массивы
                float[] testFloats = arrFloats[1].Clone() as float[];
                Array.Sort<float>(testFloats, Basic.CompareTwoFloatsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < arrFloats[1].Length; i++)
                    if (Math.Abs(testFloats[i] - arrRes2[1][i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatsFromMinToMax(float a, float b); test #2");
            #endregion
            return 1;
        }

        /// <summary>
        /// Checks CompareTwoFloatsFromMaxToMin. A correct result is the ascending reference read
        /// backwards.
        /// </summary>
        public static int testCompareTwoFloatsFromMaxToMin(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoFloatsFromMaxToMin test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoFloatsFromMaxToMin 1 overloads");
            //3. Sort(Comparison<float>)
            //Сортировка вещественных float по убыванию (от большего к меньшему)
            //Правильный порядок элементов выходного массива - обратный порядку отсортированного по возрастанию arrRes2[][]
            testOK = true;
            try
            {
                //копируем массивы
                float[] testFloats = arrFloats[0].Clone() as float[];
                // Element i is compared with arrRes2[0][Length - 1 - i]. For 10 elements, i = 0
                // pairs with index 9, the largest value.
                Array.Sort<float>(testFloats, Basic.CompareTwoFloatsFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < arrFloats[0].Length; i++)
                    if (Math.Abs(testFloats[i] - arrRes2[0][arrRes2[0].Length - 1 - i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatsFromMaxToMin(float a, float b); test #1");

            testOK = true;
            try
            {
                //копируем массивы
                float[] testFloats = arrFloats[1].Clone() as float[];
                Array.Sort<float>(testFloats, Basic.CompareTwoFloatsFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < arrFloats[1].Length; i++)
                    if (Math.Abs(testFloats[i] - arrRes2[1][arrRes2[1].Length - 1 - i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatsFromMaxToMin(float a, float b); test #2");
            #endregion
            return 1;
        }

        /// <summary>
        /// Checks that CompareTwoFloatListsFromMaxToMin orders List&lt;float&gt; by Count,
        /// descending.
        /// </summary>
        public static int testCompareTwoFloatListsFromMaxToMin(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoFloatListsFromMaxToMin test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoFloatListsFromMaxToMin 1 overloads");
            //Сортировка списков float по убыванию количества их элементов

            //Тест #1: после сортировки длина списка равна 5 - индекс
            testOK = true;
            try
            {
                //словарь длин List<float>
                List<float>[] tests = new List<float>[] {new List<float>(3){0, 0, 0}, new List<float>(2){0, 0}, new List<float>(5){0, 0, 0, 0, 0},
                                      new List<float>(1){0}, new List<float>(4){0, 0, 0, 0}};
                // The input counts are 3, 2, 5, 1 and 4, so the descending result is 5, 4, 3, 2,
                // 1, which is 5 - i.
                Array.Sort<List<float>>(tests, Basic.CompareTwoFloatListsFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != 5 - i) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatListsFromMaxToMin(List<float> a, List<float> b); test #1");
            
            //Тест #2: после сортировки длина списка равна (4 - индекс) * 2
            testOK = true;
            try
            {
                //словарь длин List<float>
                List<float>[] tests = new List<float>[]  {new List<float>(6){0, 0, 0, 0, 0, 0}, new List<float>(2){0, 0},
                                               new List<float>(4){0, 0, 0, 0}, new List<float>(0), new List<float>(8){0, 0, 0, 0, 0, 0, 0, 0} };
                // The input counts are 6, 2, 4, 0 and 8, so the descending result is 8, 6, 4, 2,
                // 0, which is (4 - i) * 2. The empty list must come last.
                Array.Sort<List<float>>(tests, Basic.CompareTwoFloatListsFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != (4 - i) * 2) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatListsFromMaxToMin(List<float> a, List<float> b); test #2");
            #endregion
            return 1;
        }

        /// <summary>
        /// Checks that CompareTwoFloatListsFromMinToMax orders List&lt;float&gt; by Count,
        /// ascending. It uses the same counts as the List&lt;int&gt; test.
        /// </summary>
        public static int testCompareTwoFloatListsFromMinToMax(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoFloatListsFromMinToMax test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoFloatListsFromMinToMax 1 overloads");
            //Сортировка списков float по возрастанию количества их элементов

            //Тест #1: после сортировки длина списка равна индексу + 1
            testOK = true;
            try
            {
                //словарь длин List<float>
                List<float>[] tests = new List<float>[] {new List<float>(3){0, 0, 0}, new List<float>(2){0, 0}, new List<float>(5){0, 0, 0, 0, 0},
                                      new List<float>(1){0}, new List<float>(4){0, 0, 0, 0}};
                // A correct ascending sort of counts 3, 2, 5, 1, 4 gives 1..5, which is index + 1.
                Array.Sort<List<float>>(tests, Basic.CompareTwoFloatListsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != i + 1) testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatListsFromMinToMax(List<float> a, List<float> b); test #1");
            
            //Тест #2: после сортировки длина списка равна индексу * 2
            testOK = true;
            try
            {
                //словарь длин List<float>
                List<float>[] tests = new List<float>[]  {new List<float>(6){0, 0, 0, 0, 0, 0}, new List<float>(2){0, 0},
                                               new List<float>(4){0, 0, 0, 0}, new List<float>(0), new List<float>(8){0, 0, 0, 0, 0, 0, 0, 0} };
                // A correct ascending sort of counts 6, 2, 4, 0, 8 gives 0, 2, 4, 6, 8, which is
                // index * 2.
                Array.Sort<List<float>>(tests, Basic.CompareTwoFloatListsFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < tests.Length; i++)
                    if (tests[i].Count != i * 2) testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoFloatListsFromMinToMax(List<float> a, List<float> b); test #2");
            #endregion
            return 1;
        }
        /// <summary>
        /// Checks CompareTwoDoublesFromMinToMax against the default ascending sort. The first set
        /// mixes Math.PI, Math.E, 0.0 and 1e-6, so values near zero must also be ordered correctly.
        /// </summary>
        public static int testCompareTwoDoublesFromMinToMax(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoDoublesFromMinToMax test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoDoublesFromMinToMax 1 overloads");
            //4. Sort(Comparison<double>)
            //Сортировка вещественных double по возрастанию (от меньшего к большему)
            testOK = true;
            try
            {
                //копируем массивы
                double[] testDoubles = arrDoubles[0].Clone() as double[];
                // The clone keeps arrDoubles[0] unsorted. With the 1e-5 tolerance, 0.0 and 1e-6
                // can swap places without failing the case.
                Array.Sort<double>(testDoubles, Basic.CompareTwoDoublesFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < arrDoubles[0].Length; i++)
                    if (Math.Abs(testDoubles[i] - arrRes3[0][i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoDoublesFromMinToMax(double a, double b); test #1");

            testOK = true;
            try
            {
                //копируем массивы
                double[] testDoubles = arrDoubles[1].Clone() as double[];
                Array.Sort<double>(testDoubles, Basic.CompareTwoDoublesFromMinToMax);
                //проверяем корректность работы метода
                for (int i = 0; i < arrDoubles[1].Length; i++)
                    if (Math.Abs(testDoubles[i] - arrRes3[1][i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoDoublesFromMinToMax(double a, double b); test #2");
            #endregion
            return 1;
        }

        /// <summary>
        /// Checks CompareTwoDoublesFromMaxToMin. The expected order is the ascending reference
        /// reversed.
        /// </summary>
        public static int testCompareTwoDoublesFromMaxToMin(ref List<string> autoTestResult)
        {
            bool testOK = true;
            #region Создание исходных массивов
            int[][] arrInts = new int[2][]; int[][] arrRes = new int[2][]; float[][] arrFloats = new float[2][]; float[][] arrRes2 = new float[2][]; double[][] arrDoubles = new double[2][]; double[][] arrRes3 = new double[2][];
            //исходные массивы
            arrInts[0] = new int[] { 0, 2, -3, 4, 8, -3, 4, 6, -5, 1 };
            //массив, отсортированный от меньшего к большему
            arrRes[0] = arrInts[0].Clone() as int[];
            Array.Sort<int>(arrRes[0]);
            arrInts[1] = new int[] { -9, 2, -3, 4, 8, -3, 4, 6, -5, 11 };
            arrRes[1] = arrInts[1].Clone() as int[];
            Array.Sort<int>(arrRes[1]);
            //Аналогичные тестовые данные для вещественных float
            arrFloats[0] = new float[] { 0.1f, 2.67f, -3.4f, 4.4f, 8.7f, -3.4f, 4.4f, 6.8f, -5.11f, 1.99f };
            arrRes2[0] = arrFloats[0].Clone() as float[];
            Array.Sort<float>(arrRes2[0]);
            arrFloats[1] = new float[] { -9.99f, 2.4f, -3.75f, 4.19f, 8.87f, -3.75f, 4.19f, 6.93f, -5.04f, 11.75f };
            arrRes2[1] = arrFloats[1].Clone() as float[];
            Array.Sort<float>(arrRes2[1]);
            //Аналогичные тестовые данные для вещественных double
            arrDoubles[0] = new double[] { Math.PI, Math.E, 0.0, 1.2, -2.9, -3.1, 5.48, 6.07, -5.04, 1e-6 };
            arrRes3[0] = arrDoubles[0].Clone() as double[];
            Array.Sort<double>(arrRes3[0]);
            arrDoubles[1] = new double[] { -6.4, 2.1, -3.999, 4.1, Math.PI, -1.25, Math.E, 6.25, -5.4, 1.11 };
            arrRes3[1] = arrDoubles[1].Clone() as double[];
            Array.Sort<double>(arrRes3[1]);
            #endregion
            autoTestResult.Add("CompareTwoDoublesFromMaxToMin test called");
            #region 1 overloads
            autoTestResult.Add("CompareTwoDoublesFromMaxToMin 1 overloads");
            //5. Sort(Comparison<double>)
            //Сортировка вещественных double по убыванию (от большего к меньшему)
            testOK = true;
            try
            {
                //копируем массивы
                double[] testDoubles = arrDoubles[0].Clone() as double[];
                // Position i is compared with arrRes3[0][Length - 1 - i], so the first element
                // must be the largest.
                Array.Sort<double>(testDoubles, Basic.CompareTwoDoublesFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < arrDoubles[0].Length; i++)
                    if (Math.Abs(testDoubles[i] - arrRes3[0][arrRes3[0].Length - 1 - i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoDoublesFromMaxToMin(double a, double b); test #1");

            testOK = true;
            try
            {
                //копируем массивы
                double[] testDoubles = arrDoubles[1].Clone() as double[];
                Array.Sort<double>(testDoubles, Basic.CompareTwoDoublesFromMaxToMin);
                //проверяем корректность работы метода
                for (int i = 0; i < arrDoubles[1].Length; i++)
                    if (Math.Abs(testDoubles[i] - arrRes3[1][arrRes3[1].Length - 1 - i]) > 1e-5) testOK = false;                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("CompareTwoDoublesFromMaxToMin(double a, double b); test #2");
            #endregion
            return 1;
        }
        //проверяет перегрузки ExpOnArray_IPP на случайных значениях в диапазоне [-3; 3],
        //сравнивая результат со значениями Math.Exp
        public static int testExpOnArray_IPP(ref List<string> autoTestResult, int len)
        {
            //генерируем массив рандомных значений в диапазоне [-3; 3]
            float[] degrees = new float[len];
            // Random is created without a seed, so each run draws new inputs. A failure may not
            // repeat with the same values.
            Random rnd = new Random();
            for (int i = 0; i < degrees.Length; i++)
            {
                // NextDouble is in [0, 1), so 6 * x - 3 lies in [-3, 3). Every reference value
                // Math.Exp(x) is then between about 0.0498 and 20.09 and always positive, so
                // dividing by exp_res[i] never divides by zero.
                degrees[i] = 6 * (float)rnd.NextDouble() - 3;                
            }
            //расчитаем верные значения с помощью Math библиотеки
            float[] exp_res = new float[degrees.Length];
            for (int i = 0; i < degrees.Length; i++)
            {
                // The reference is computed in double and then narrowed to float, matching the
                // float output of the routine under test.
                exp_res[i] = (float)Math.Exp(degrees[i]);
            }
            //инициализация массива для результата написанной функции ЭКСПОНЕНСИРОВАНИЕ    
            float[] arrDest = new float[degrees.Length];

            // From here on, the same degrees array and exp_res references are shared by all cases.
            // Any case that writes in place must therefore work on a clone.
            autoTestResult.Add("ExpOnArray_IPP test called");
            #region 4 overloads
            autoTestResult.Add("ExpOnArray_IPP 4 overloads");
            //Тест #1 для ExpOnArray_IPP(float[] degrees, float[] dest, int count);
            bool testOK = true;
            try
            {
                //выполняем основную функцию
                Basic.ExpOnArray_IPP(degrees, arrDest, arrDest.Length);
                //проверяем корректность работы метода
                for (int i = 0; i < exp_res.Length; i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        // The loop stops at the first mismatch, because one bad element is enough
                        // to fail the case.
                        testOK = false; break;
                    }                
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, float[] dest, int count); test #1 (len = " + len.ToString() + ")");

            //Тест #2 для ExpOnArray_IPP(float[] degrees, float[] dest, int count);
            testOK = true;
            try
            {
                // A count of 0 passes as long as nothing throws. No element is checked.
                Basic.ExpOnArray_IPP(degrees, arrDest, 0);
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, float[] dest, int count); test #2 (len = " + len.ToString() + ")");
            
            //Тест #3 для ExpOnArray_IPP(float[] degrees, float[] dest, int count);
            testOK = true;
            try
            {
                // With count 1, only dest[0] is compared. Later elements still hold the output of
                // test #1, so they would not reveal an overrun.
                Basic.ExpOnArray_IPP(degrees, arrDest, 1);
                //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                //поэтому можно читать область значений в процентах от exp_res[i]
                if (100 * Math.Abs(exp_res[0] - arrDest[0]) / exp_res[0] > 0.01)
                    testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, float[] dest, int count); test #3 (len = " + len.ToString() + ")");

            //Тест #4 для ExpOnArray_IPP(float[] degrees, float[] dest, int count);
            testOK = true;
            try
            {
                // Convert.ToInt32 rounds half to even. For len = 10, 7.5 becomes 8. For len = 6,
                // 4.5 becomes 4.
                int num = Convert.ToInt32(3.0 / 4.0 * len);
                Basic.ExpOnArray_IPP(degrees, arrDest, num);
                for (int i = 0; i < num; i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }  
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, float[] dest, int count); test #4 (len = " + len.ToString() + ")");

            //Тест с ТОЙ ЖЕ РЕАЛИЗАЦИЕЙ, не возвращающей ничего, только учитывающей выходной массив arr программы ЭКСПОНЕНСИРОВАНИЕ
            //Тест #1 для ExpOnArray_IPP(float[] srcDst);
            testOK = true;
            try
            {
                // The in-place overload overwrites its argument, so a clone is passed to keep
                // degrees intact for later cases.
                arrDest = degrees.Clone() as float[];
                //выполняем основную функцию
                Basic.ExpOnArray_IPP(arrDest);
                //проверяем корректность работы метода
                for (int i = 0; i < exp_res.Length; i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst); test #1 (len = " + len.ToString() + ")");

            //Тест #2 для ExpOnArray_IPP(float[] srcDst);
            testOK = true;
            try
            {
                // An empty array must be accepted without an exception. Nothing else is checked.
                Basic.ExpOnArray_IPP(new float[0]);
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst); test #2 (len = " + len.ToString() + ")"); 

            //Тест #3 для ExpOnArray_IPP(float[] srcDst);
            testOK = true;
            try
            {
                // This case uses a fixed input independent of len, so it is deterministic despite
                // the random data elsewhere.
                float[] degree = {2.564f};
                Basic.ExpOnArray_IPP(degree);
                //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                //поэтому можно читать область значений в процентах от exp_res[i]
                if (100 * Math.Abs(degree[0] - Math.Exp(2.564)) / Math.Exp(2.564) > 0.01)
                    testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst); test #3 (len = " + len.ToString() + ")");

            //Тест #1 для ExpOnArray_IPP(float[] srcDst, int count);
            testOK = true;
            try
            {
                // A fresh clone is taken because the previous in-place cases left exponent values
                // in arrDest.
                arrDest = degrees.Clone() as float[];
                Basic.ExpOnArray_IPP(arrDest, arrDest.Length);
                for (int i = 0; i < exp_res.Length; i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }  
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst, int count); test #1 (len = " + len.ToString() + ")");

            //Тест #2 для ExpOnArray_IPP(float[] srcDst, int count);
            testOK = true;
            try
            {
                arrDest = degrees.Clone() as float[];
                // Only the absence of an exception is checked for count 0.
                Basic.ExpOnArray_IPP(arrDest, 0);
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst, int count); test #2 (len = " + len.ToString() + ")");

            //Тест #3 для ExpOnArray_IPP(float[] srcDst, int count);
            testOK = true;
            try
            {
                arrDest = degrees.Clone() as float[];
                // Only the first element is compared. The rest of the clone may stay unchanged or
                // be transformed; neither is inspected.
                Basic.ExpOnArray_IPP(arrDest, 1);
                //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                //поэтому можно читать область значений в процентах от exp_res[i]
                if (100 * Math.Abs(exp_res[0] - arrDest[0]) / exp_res[0] > 0.01)
                    testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst, int count); test #3 (len = " + len.ToString() + ")");

            //Тест #4 для ExpOnArray_IPP(float[] srcDst, int count);
            testOK = true;
            try
            {
                arrDest = degrees.Clone() as float[];
                // The same rounding applies as in test #4 above: for len = 10 the count is 8.
                // Elements beyond num are not checked.
                int num = Convert.ToInt32(3.0 / 4.0 * len);
                Basic.ExpOnArray_IPP(arrDest, num);
                for (int i = 0; i < num; i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] srcDst, int count); test #4 (len = " + len.ToString() + ")");
            //Тестовая реализация ЭКСПОНЕНСИРОВАНИЕ с ПРЕДЕЛЬНЫМ количеством значений для ПРОВЕРКИ ПРАВИЛЬНОСТИ к ней обращения и работы перегрузки, вызывающей её
            //Тест #1 для ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count);
            testOK = true;
            try
            {
                // With index 0 and the full length, this overload must reproduce exp_res element
                // for element in dest.
                Basic.ExpOnArray_IPP(degrees, 0, arrDest, arrDest.Length);
                //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                //поэтому можно читать область значений в процентах от exp_res[i]
                for (int i = 0; i < exp_res.Length; i++)
                    if (100 * Math.Abs(exp_res[i] - arrDest[i]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count); test #1 (len = " + len.ToString() + ")");

            //Тест #2 для ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count);
            testOK = true;
            try
            {
                // For count 0 only the absence of an exception is checked, so dest keeps the
                // output of the previous case.
                Basic.ExpOnArray_IPP(degrees, 0, arrDest, 0);
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count); test #2 (len = " + len.ToString() + ")");

            //Тест #3 для ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count);
            testOK = true;
            try
            {
                // The source offset 3 maps degrees[3] into dest[0], so the expected value is
                // exp_res[3]. This case needs len of at least 4, since a shorter array throws, and
                // the exception is recorded as a failure.
                Basic.ExpOnArray_IPP(degrees, 3, arrDest, 1);
                //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                //поэтому можно читать область значений в процентах от exp_res[i]
                if (100 * Math.Abs(exp_res[3] - arrDest[0]) / exp_res[3] > 0.01)
                    testOK = false;
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count); test #3 (len = " + len.ToString() + ")");

            //Тест #4 для ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count);
            testOK = true;
            try
            {
                // dest is reallocated so that values from earlier cases cannot match by chance.
                arrDest = new float[exp_res.Length];
                // For len = 10, index = 2 and count = 8 (7.5 rounds to even). That covers source
                // elements 2..9 and writes them to dest[0..7].
                int index = Convert.ToInt32(0.2 * len);
                int count = Convert.ToInt32(3.0 / 4.0 * len);
                Basic.ExpOnArray_IPP(degrees, index, arrDest, count);
                // The loop walks source indices and shifts by index into dest. Source i
                // corresponds to dest[i - index].
                for (int i = index; i < (index + count); i++)
                    //1e-2f - точность float даёт 6 значащих цифр (0.001234 или 0.123456)
                    //поэтому можно читать область значений в процентах от exp_res[i]
                    if (100 * Math.Abs(exp_res[i] - arrDest[i - index]) / exp_res[i] > 0.01)
                    {
                        testOK = false; break;
                    }
            }
            catch { testOK = false; }
            if (!testOK)
                autoTestResult.Add("ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count); test #4 (len = " + len.ToString() + ")");
            #endregion
            // Returns 4, the number of ExpOnArray_IPP overloads covered. As with the sort tests,
            // failures appear only in autoTestResult.
            return 4;
        }
        
    }

}

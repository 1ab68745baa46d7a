/*
 * Self-checks for the library's vector threshold routines, its float/double array conversions and
 * its polynomial type. Each public test builds input data, computes the expected result with plain
 * loops, runs the library routine and appends a line to the shared result list for every case that
 * fails or throws. Every test first appends a "called" line and an overload-count line, so a run
 * with no failures still leaves a trace. The private isAdequate helpers take the routine under
 * test as a delegate. They rebuild the expected array from a copy of the input, compare it element
 * by element within an absolute tolerance, and turn any exception into a plain false. Cases do not
 * depend on each other: each has its own check or try block, so one failure never stops the rest.
 */
using System;
using System.Collections.Generic;
namespace MelraVex.MathLib
{
    /// <summary>
    /// Содержит методы для автоматического тестирования.
    /// </summary>
    public static partial class AutoTest
    {
        #region Тесты	
        /* Все тесты начинаются с ключевого слова test и возвращают число проверенных перегрузок. */
        #region Тест пороговых функций	
        /// <summary>
        /// Тестирует пороговые функции векторизации класса Basic.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testThreshold_LB_IPP(ref List<string> autoTestResult, int len)
        {
            // The random data has length len, but the harmonic signal below always has 2000
            // samples, so the sin cases do not depend on len. With len of zero the random cases
            // pass unless the routine throws.
            float[] source = new float[len];
            int defaultSignalLength = 2000;
            // Dividing the index by 500 makes the sine advance slowly. Over 2000 samples the
            // argument reaches about 4 radians, so the signal rises to 1 near index 785 and falls
            // to about −0.76. It crosses 0.67 near indices 367 and 1204, so the threshold cases
            // cut it in more than one place.
            float phase = 500f;
            float[] sin = new float[defaultSignalLength];
            // No seed is given, so the random input differs from run to run, and a failure seen
            // once may not repeat.
            Random rand = new Random();
            bool okTest;

            // Подготовка массивов
            for (int i = 0; i < len; i++) // Обычная последовательность случайных чисел
                source[i] = (float)rand.NextDouble();
            for (int i = 0; i < defaultSignalLength; i++) // Стационарные гармонические колебания
                sin[i] = Convert.ToSingle(Math.Sin(i / phase));

            autoTestResult.Add("Threshold_LB_IPP test called");
            // The overload count in this text matches the value returned at the end. Failure lines
            // are added only by the checks below.
            autoTestResult.Add("Threshold_LB_IPP 2 overloads");

            // Тестирование без инплейса
            bool isHardBound = false;
            // #1
            okTest = isAdequateThreshold(source, 0.25f, isHardBound, Basic.Threshold_LB_IPP);
            // A failure adds one line naming the overload, the case number and len. The in-place
            // group below numbers its cases #1 to #4 again.
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] Source, float[] Dest, float threshold); test #1 (len = " + len + ")");
            // #2
            okTest = isAdequateThreshold(source, 0.67f, isHardBound, Basic.Threshold_LB_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] Source, float[] Dest, float threshold); test #2 (len = " + len + ")");
            // #3
            okTest = isAdequateThreshold(source, 0.9f, isHardBound, Basic.Threshold_LB_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] Source, float[] Dest, float threshold); test #3 (len = " + len + ")");
            // #4
            okTest = isAdequateThreshold(sin, 0.67f, isHardBound, Basic.Threshold_LB_IPP);
            // This case reports len, but it runs on the 2000-sample sin signal, not on an array of
            // that length.
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] Source, float[] Dest, float threshold); test #4 (len = " + len + ")");

            // Тестирование инплейса
            isHardBound = false;
            // #1
            okTest = isAdequateThreshold_I(source, 0.25f, isHardBound, Basic.Threshold_LB_IPP);
            // The in-place helper clamps a copy, so source still holds the unclamped random values
            // for the later cases.
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] SourceDest, float threshold); test #1 (len = " + len + ")");
            // #2
            okTest = isAdequateThreshold_I(source, 0.67f, isHardBound, Basic.Threshold_LB_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] SourceDest, float threshold); test #2 (len = " + len + ")");
            // #3
            okTest = isAdequateThreshold_I(source, 0.9f, isHardBound, Basic.Threshold_LB_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] SourceDest, float threshold); test #3 (len = " + len + ")");
            // #4
            okTest = isAdequateThreshold_I(sin, 0.67f, isHardBound, Basic.Threshold_LB_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_LB_IPP(float[] SourceDest, float threshold); test #4 (len = " + len + ")");

            // Always returns 2, the number of overloads exercised, however many cases failed.
            return 2;
        }

        /// <summary>
        /// Тестирует пороговые функции векторизации класса Basic.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testThreshold_IPP(ref List<string> autoTestResult, int len)
        {
            // The input arrays are prepared the same way as in the one-sided test: len random
            // values in [0, 1) and a fixed 2000-sample slow sine.
            float[] source = new float[len];
            int defaultSignalLength = 2000;
            float phase = 500f;
            float[] sin = new float[defaultSignalLength];
            Random rand = new Random();
            bool okTest;

            // Подготовка массивов
            for (int i = 0; i < len; i++) // Обычная последовательность случайных чисел
                source[i] = (float)rand.NextDouble();
            for (int i = 0; i < defaultSignalLength; i++) // Стационарные гармонические колебания
                sin[i] = Convert.ToSingle(Math.Sin(i / phase));

            autoTestResult.Add("Threshold_IPP test called");
            // The overload count stated here is the value returned at the end.
            autoTestResult.Add("Threshold_IPP 2 overloads");

            // #1
            okTest = isAdequateFullThreshold(source, 0.25f, 0.25f, 0.9f, 0.9f, Basic.Threshold_IPP);
            // lValue equals lBound and hValue equals hBound, so the expected result is a clamp
            // into [0.25, 0.9]. For example, 0.1 becomes 0.25, 0.95 becomes 0.9 and 0.5 stays.
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] Source, float[] Dest, float lBound, float lValue, float hBound, float hValue); test #1 (len = " + len + ")");
            // #2
            okTest = isAdequateFullThreshold(source, 0.25f, 0f, 0.67f, 1f, Basic.Threshold_IPP);
            // Here the replacement values differ from the bounds, so the routine must write lValue
            // and hValue rather than the bound. For example, 0.1 becomes 0, 0.8 becomes 1 and 0.5
            // is kept.
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] Source, float[] Dest, float lBound, float lValue, float hBound, float hValue); test #2 (len = " + len + ")");
            // #3
            okTest = isAdequateFullThreshold(source, 0.25f, 0f, 0.67f, 0.9f, Basic.Threshold_IPP);
            // hValue of 0.9 lies above hBound of 0.67, so a value of 0.7 is expected as 0.9, not
            // 0.67.
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] Source, float[] Dest, float lBound, float lValue, float hBound, float hValue); test #3 (len = " + len + ")");
            // #4
            okTest = isAdequateFullThreshold(sin, 0.25f, 0.25f, 0.67f, 0.67f, Basic.Threshold_IPP);
            // The sin signal goes down to about −0.76, so its whole negative stretch is expected
            // as 0.25 and its peak region as 0.67.
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] Source, float[] Dest, float lBound, float lValue, float hBound, float hValue); test #4 (len = " + len + ")");

            // #5
            okTest = isAdequateFullThreshold_I(source, 0.25f, 0.25f, 0.9f, 0.9f, Basic.Threshold_IPP);
            // Cases #5 to #8 repeat the four parameter sets through the other two-sided helper,
            // which uses the six-argument delegate. The failure text numbers them #1 to #4.
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] SourceDest, float lBound, float lValue, float hBound, float hValue); test #1 (len = " + len + ")");
            // #6
            okTest = isAdequateFullThreshold_I(source, 0.25f, 0f, 0.67f, 1f, Basic.Threshold_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] SourceDest, float lBound, float lValue, float hBound, float hValue); test #2 (len = " + len + ")");
            // #7
            okTest = isAdequateFullThreshold_I(source, 0.25f, 0f, 0.67f, 0.9f, Basic.Threshold_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] SourceDest, float lBound, float lValue, float hBound, float hValue); test #3 (len = " + len + ")");
            // #8
            okTest = isAdequateFullThreshold_I(sin, 0.25f, 0.25f, 0.67f, 0.67f, Basic.Threshold_IPP);
            if (!okTest)
                autoTestResult.Add("Threshold_IPP(float[] SourceDest, float lBound, float lValue, float hBound, float hValue); test #4 (len = " + len + ")");
            // Returns 2 regardless of failures, in line with the header line above.
            return 2;
        }

        /// <summary>
        /// Checks a one-sided threshold routine that reads array and writes a separate destination.
        /// Each element lying beyond bound (above it when isHB is true, below it otherwise) is
        /// expected to become bound. Every element must then match dest within 1e-5. A value
        /// exactly equal to bound passes through unchanged in the expected result.
        /// </summary>
        private static bool isAdequateThreshold(float[] array, float bound, bool isHB, Action<float[], float[], float> thresholdFunction)
        {
            bool isAdequate = true;
            // Length is read outside the try, so a null array throws to the caller instead of
            // counting as a failed check.
            int len = array.Length;
            try
            {
                // dest starts as zeros, so an element the routine does not write fails unless its
                // expected value is within 1e-5 of zero.
                float[] answer = new float[len];
                float[] dest = new float[len];
                // The expected copy is taken before the call, so it holds the input as it was
                // before the routine ran.
                Array.Copy(array, answer, len);
                thresholdFunction(array, dest, bound);
                for (int i = 0; i < len; i++)
                {
                    // With isHB false and bound 0.25, an input of 0.1 is expected as 0.25 and 0.4
                    // stays 0.4. With isHB true and bound 0.9, 0.95 becomes 0.9.
                    if ((isHB && answer[i] > bound) || (!isHB && answer[i] < bound))
                        answer[i] = bound;
                    // The tolerance is absolute, 1e-5, on values within [−1, 1]. The loop keeps
                    // going after a mismatch, so the result only says whether any element
                    // differed.
                    if (Math.Abs(answer[i] - dest[i]) > 0.00001)
                        isAdequate = false;
                }
            }
            catch
            {
                // Any exception from the routine, for example over array lengths, becomes false
                // and its message is not kept.
                isAdequate = false;
            }
            return isAdequate;
        }
        /// <summary>
        /// Uses the same expected rule as the separate-array check, but the routine receives dest,
        /// a copy of array, and must change it in place. array itself is never passed, so callers
        /// can reuse it for later cases.
        /// </summary>
        private static bool isAdequateThreshold_I(float[] array, float bound, bool isHB, Action<float[], float> thresholdFunction)
        {
            bool isAdequate = true;
            int len = array.Length;
            try
            {
                float[] answer = new float[len];
                float[] dest = new float[len];
                Array.Copy(array, answer, len);
                // dest is prefilled with the input because an in-place routine reads from it.
                // Elements already inside the bound then hold their correct value without being
                // rewritten.
                Array.Copy(array, dest, len);
                thresholdFunction(dest, bound);
                for (int i = 0; i < len; i++)
                {
                    if ((isHB && answer[i] > bound) || (!isHB && answer[i] < bound))
                        answer[i] = bound;
                    if (Math.Abs(answer[i] - dest[i]) > 0.00001)
                        isAdequate = false;
                }
            }
            catch
            {
                isAdequate = false;
            }
            return isAdequate;
        }
        /// <summary>
        /// Checks the two-sided rule through the five-argument delegate. That delegate receives
        /// dest prefilled with the input and changes it in place. The tolerance is 1e-5, as in the
        /// one-sided checks.
        /// </summary>
        private static bool isAdequateFullThreshold(float[] array, float lBound, float lValue, float hBound, float hValue, Action<float[], float, float, float, float> thresholdFunction)
        {
            bool isAdequate = true;
            int len = array.Length;
            try
            {
                float[] answer = new float[len];
                float[] dest = new float[len];
                Array.Copy(array, answer, len);
                // The copy into dest is what the routine reads. Without it, dest would be all
                // zeros and every in-range element would be compared against zero.
                Array.Copy(array, dest, len);
                thresholdFunction(dest, lBound, lValue, hBound, hValue);
                for (int i = 0; i < len; i++)
                {
                    // The comparisons are strict, so a value exactly at hBound or lBound is kept.
                    // The high bound is tested first, so if lBound were above hBound, a value
                    // above both would get hValue. Every case in this file uses lBound below
                    // hBound.
                    if (answer[i] > hBound)
                        answer[i] = hValue;
                    else if (answer[i] < lBound)
                        answer[i] = lValue;
                    if (Math.Abs(answer[i] - dest[i]) > 0.00001)
                        isAdequate = false;
                }
            }
            catch
            {
                isAdequate = false;
            }
            return isAdequate;
        }
        /// <summary>
        /// Uses the same expected rule, but through the six-argument delegate, with array as source
        /// and a fresh zero-filled dest. The routine must therefore write every element, including
        /// the ones it leaves at their input value.
        /// </summary>
        private static bool isAdequateFullThreshold_I(float[] array, float lBound, float lValue, float hBound, float hValue, Action<float[], float[], float, float, float, float> thresholdFunction)
        {
            bool isAdequate = true;
            int len = array.Length;
            try
            {
                float[] answer = new float[len];
                float[] dest = new float[len];
                Array.Copy(array, answer, len);
                thresholdFunction(array, dest, lBound, lValue, hBound, hValue);
                for (int i = 0; i < len; i++)
                {
                    if (answer[i] > hBound)
                        answer[i] = hValue;
                    else if (answer[i] < lBound)
                        answer[i] = lValue;
                    // The loop checks every element and does not stop at the first mismatch. The
                    // tolerance is absolute, as in the other helpers.
                    if (Math.Abs(answer[i] - dest[i]) > 0.00001)
                        isAdequate = false;
                }
            }
            catch
            {
                // An exception inside the routine, such as one caused by a length mismatch, is
                // reported as false without its message.
                isAdequate = false;
            }
            return isAdequate;
        }
        #endregion

        #region Тесты статической перегрузки преобразующей функции	
        /// <summary>
        /// Выполняет тестирование статической функции <code>ConvertArrayDoubleToFloat</code> класса <code>Basic</code>.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testConvertArrayDoubleToFloat(ref List<string> autoTestResult, int length)
        {
            autoTestResult.Add("ConvertArrayDoubleToFloat test called");
            // The stated overload count, 2, matches the return value: the destination form and the
            // returning form.
            autoTestResult.Add("ConvertArrayDoubleToFloat 2 overloads");

            // Создаётся массив вещественных чисел двойной точности
            double[] double_1 = new double[length];
            // sin(i)·cos(i) equals sin(2i)/2, so these values stay within [−0.5, 0.5].
            for (int i = 0; i < length; i++)
                double_1[i] = Math.Sin(i) * Math.Cos(i);

            // Создаётся эталонный массив вещественных чисел одинарной точности
            float[] float_1 = new float[length];
            // The reference applies the same double expression cast to float, so a conversion that
            // rounds the same way matches exactly. The 1e-7 tolerance allows at most a few float
            // steps at this size; one step near 0.5 is about 6e-8.
            for (int i = 0; i < length; i++)
                float_1[i] = (float)(Math.Sin(i) * Math.Cos(i));

            // Создаётся массив вещественных чисел двойной точности
            double[] double_2 = new double[length];
            // atan(i) lies in [0, π/2), so dividing by π keeps that factor below 0.5 and the
            // values within (−0.5, 0.5). At i = 0 the value is exactly 0.
            for (int i = 0; i < length; i++)
                double_2[i] = Math.Sin(i) * Math.Atan(i) / Math.PI;

            // Создаётся эталонный массив вещественных чисел одинарной точности
            float[] float_2 = new float[length];
            for (int i = 0; i < length; i++)
                float_2[i] = (float)(Math.Sin(i) * Math.Atan(i) / Math.PI);

            // Создаются массивы для результатов преобразования
            float[] dest_1 = new float[length];
            // The destination form writes into arrays the caller allocates, here of the same
            // length as the input.
            float[] dest_2 = new float[length];

            // Тестирование
            try
            {
                // A mismatch throws, so the loop stops at the first bad element. The catch records
                // the case together with the exception message, which also covers errors thrown by
                // the conversion itself.
                Basic.ConvertArrayDoubleToFloat(double_1, dest_1);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(float_1[i] - dest_1[i]) > 0.0000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayDoubleToFloat(double[] source, float[] dest) in test #1 ({0})", ex.Message));
            }

            try
            {
                Basic.ConvertArrayDoubleToFloat(double_2, dest_2);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(float_2[i] - dest_2[i]) > 0.0000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayDoubleToFloat(double[] source, float[] dest) in test #2 ({0})", ex.Message));
            }

            // Тестирование перегрузки, возвращающей новый массив
            try
            {
                // The returning form allocates its own result. If that array is shorter than
                // length, the indexing throws, and the failure is reported through the same catch.
                float[] temp = Basic.ConvertArrayDoubleToFloat(double_1);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(float_1[i] - temp[i]) > 0.0000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayDoubleToFloat(double[] source) in test #1 ({0})", ex.Message));
            }

            try
            {
                float[] temp = Basic.ConvertArrayDoubleToFloat(double_2);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(float_2[i] - temp[i]) > 0.0000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayDoubleToFloat(double[] source) in test #2 ({0})", ex.Message));
            }
            // Returns 2 whether or not any case failed.
            return 2;
        }

        /// <summary>
        /// Выполняет тестирование статической функции <code>ConvertArrayFloatToDouble</code> класса <code>Basic</code>.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testConvertArrayFloatToDouble(ref List<string> autoTestResult, int length)
        {
            // The stated overload count, 2, matches the return value.
            autoTestResult.Add("ConvertArrayFloatToDouble test called");
            autoTestResult.Add("ConvertArrayFloatToDouble 2 overloads");


            // Создаётся массив вещественных чисел одинарной точности
            float[] float_1 = new float[length];
            for (int i = 0; i < length; i++)
                float_1[i] = (float)(Math.Sin(i) * Math.Cos(i));

            // Создаётся эталонный массив вещественных чисел двойной точности
            double[] double_1 = new double[length];
            // The double reference is built by casting to float first, so it holds exactly the
            // float value widened to double. Widening float to double is exact, which is why the
            // tolerance below can be as small as 1e-15.
            for (int i = 0; i < length; i++)
                double_1[i] = (float)(Math.Sin(i) * Math.Cos(i));

            // Создаётся массив вещественных чисел одинарной точности
            float[] float_2 = new float[length];
            for (int i = 0; i < length; i++)
                float_2[i] = (float)(Math.Sin(i) * Math.Atan(i) / Math.PI);

            // Создаётся эталонный массив вещественных чисел двойной точности
            double[] double_2 = new double[length];
            for (int i = 0; i < length; i++)
                double_2[i] = (float)(Math.Sin(i) * Math.Atan(i) / Math.PI);

            // Создаются массивы для результатов преобразования
            double[] dest_1 = new double[length];
            double[] dest_2 = new double[length];

            // Тестирование
            try
            {
                // A correct widening reproduces double_1 bit for bit, so any difference above
                // 1e-15 means a value other than the float input was stored.
                Basic.ConvertArrayFloatToDouble(float_1, dest_1);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(double_1[i] - dest_1[i]) > 0.000000000000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayFloatToDouble(float[] source, double[] dest) in test #1 ({0})", ex.Message));
            }

            try
            {
                Basic.ConvertArrayFloatToDouble(float_2, dest_2);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(double_2[i] - dest_2[i]) > 0.000000000000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayFloatToDouble(float[] source, double[] dest) in test #2 ({0})", ex.Message));
            }

            // Тестирование перегрузки, возвращающей новый массив
            try
            {
                // This exercises the overload that returns a new array. A result shorter than
                // length makes the indexing throw, which is reported below.
                double[] temp = Basic.ConvertArrayFloatToDouble(float_1);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(double_1[i] - temp[i]) > 0.000000000000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayFloatToDouble(float[] source, double[] dest) in test #1 ({0})", ex.Message));
            }

            try
            {
                double[] temp = Basic.ConvertArrayFloatToDouble(float_2);
                for (int i = 0; i < length; i++)
                    if (Math.Abs(double_2[i] - temp[i]) > 0.000000000000001)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("ConvertArrayFloatToDouble(float[] source, double[] dest) in test #2 ({0})", ex.Message));
            }
            // Returns 2, as stated in the header line.
            return 2;
        }
        #endregion

        #region Тесты целой рациональной функции		
        /// <summary>
        /// Тестирует метод <code>GetExponentsOfTerms</code> класса <code>EntireRationalFunction</code>.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testGetExponentsOfTerms(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetExponentsOfTerms test called");
            // The count of 1 matches the return value below.
            autoTestResult.Add("GetExponentsOfTerms 1 overloads");

            // Тестовые значения коэффициентов вдоль переменной и ожидаемые результаты
            double[] coeffs = { 3.51616, 1.516727, 13.51613616, 6.161616, 16.27846, 4.38346 };
            // The test expects six coefficients to give exponents 5 down to 0, so index 0 is
            // expected to carry the highest exponent.
            EntireRationalFunction rationalFunction = new EntireRationalFunction(coeffs);
            int[] answer1 = { 5, 4, 3, 2, 1, 0 };

            double[] coeffs2 = { 3.51616, 1.516727, 6.161616, 4.38346 };
            EntireRationalFunction rationalFunction2 = new EntireRationalFunction(coeffs2);
            // Both expected lists depend only on how many coefficients there are, not on their
            // values.
            int[] answer2 = { 3, 2, 1, 0 };
            try
            {
                // The loop runs over the returned length. A shorter result compares only its
                // prefix, while a longer one throws IndexOutOfRangeException on answer1, which is
                // caught and reported.
                int[] temp = rationalFunction.GetExponentsOfTerms();
                for (int i = 0; i < temp.Length; i++)
                    if (temp[i] != answer1[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("GetExponentsOfTerms() in test #1 ({0})", ex.Message));
            }

            try
            {
                int[] temp = rationalFunction2.GetExponentsOfTerms();
                for (int i = 0; i < temp.Length; i++)
                    if (temp[i] != answer2[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("GetExponentsOfTerms() in test #2 ({0})", ex.Message));
            }
            // Returns 1, the number of overloads checked.
            return 1;
        }

        /// <summary>
        /// Тестирует метод <code>GetCoeffs</code> класса <code>EntireRationalFunction</code>.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testGetCoeffs(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetCoeffs test called");
            autoTestResult.Add("GetCoeffs 1 overloads");

            // Тестовые значения коэффициентов вдоль переменной и ожидаемые результаты
            double[] coeffs = { 3.51616, 1.516727, 13.51613616, 6.161616, 16.27846, 4.38346 };
            // The same coefficient sets as in the exponent test are reused, so the two tests
            // describe the same objects.
            EntireRationalFunction rationalFunction = new EntireRationalFunction(coeffs);

            double[] coeffs2 = { 3.51616, 1.516727, 6.161616, 4.38346 };
            EntireRationalFunction rationalFunction2 = new EntireRationalFunction(coeffs2);
            try
            {
                // Exact equality is used: GetCoeffs must return the constructor values unchanged
                // and in the same order. The loop covers only the returned length, so a shorter
                // array is checked only on its prefix.
                double[] temp = rationalFunction.GetCoeffs();
                for (int i = 0; i < temp.Length; i++)
                    if (temp[i] != coeffs[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("GetCoeffs() in test #1 ({0})", ex.Message));
            }

            try
            {
                // A result longer than coeffs2 throws when indexing coeffs2, and that is reported
                // as a failure of test #2.
                double[] temp = rationalFunction2.GetCoeffs();
                for (int i = 0; i < temp.Length; i++)
                    if (temp[i] != coeffs2[i])
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("GetCoeffs() in test #2 ({0})", ex.Message));
            }
            // Returns 1, matching the header line.
            return 1;
        }

        /// <summary>
        /// Тестирует метод <code>Divide</code> класса <code>EntireRationalFunction</code>.
        /// </summary>
        /// <param name="autoTestResult">Список, в который добавляются сведения о тесте и о найденных ошибках.</param>
        public static int testDivide(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Divide test called");
            // The count of 1 refers to the single Divide overload with two out results.
            autoTestResult.Add("Divide 1 overloads");

            // Погрешность приемлема
            const double EPS = 1E-5;

            // Тест #1
            double[] dividendCoeffs = { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 };
            // Test #1 divides a five-coefficient polynomial by a three-coefficient one, so three
            // quotient coefficients and two remainder coefficients are expected.
            EntireRationalFunction dividend = new EntireRationalFunction(dividendCoeffs);
            double[] divisorCoeffs = { 4.5136116, 4.161631261, 3.51616616 };
            EntireRationalFunction divisor = new EntireRationalFunction(divisorCoeffs);
            double[] quotient = { 0.328834317659209, 1.435279305440967, -1.121027117914753 };
            double[] residual = { 1.703179776064479, 11.275396003334597 };

            // Тест #2
            double[] dividendCoeffs_2 = { 3, 5, 4 };
            // Read 3, 5, 4 as 3 + 5x + 4x² and the divisor as 3 + 2x. Long division gives 2x − 0.5
            // with remainder 4.5, since (2x − 0.5)(3 + 2x) + 4.5 = 4x² + 5x + 3. This matches
            // quotient_2 and residual_2 written highest power first.
            EntireRationalFunction dividend_2 = new EntireRationalFunction(dividendCoeffs_2);
            double[] divisorCoeffs_2 = { 3, 2 };
            EntireRationalFunction divisor_2 = new EntireRationalFunction(divisorCoeffs_2);
            double[] quotient_2 = { 2, -0.5 };
            double[] residual_2 = { 4.5 };

            // Тест #3
            double[] dividendCoeffs_3 = { 4 };
            // This divides a constant by a constant: 4 / 2 gives quotient 2 and remainder 0.
            EntireRationalFunction dividend_3 = new EntireRationalFunction(dividendCoeffs_3);
            double[] divisorCoeffs_3 = { 2 };
            EntireRationalFunction divisor_3 = new EntireRationalFunction(divisorCoeffs_3);
            double[] quotient_3 = { 2 };
            double[] residual_3 = { 0 };

            // Тест #4
            double[] dividendCoeffs_4 = { 0 };
            // The dividend is zero, so both the quotient and the remainder are expected to be 0.
            EntireRationalFunction dividend_4 = new EntireRationalFunction(dividendCoeffs_4);
            double[] divisorCoeffs_4 = { 2 };
            EntireRationalFunction divisor_4 = new EntireRationalFunction(divisorCoeffs_4);
            double[] quotient_4 = { 0 };
            double[] residual_4 = { 0 };
            try
            {
                // Both objects are out arguments, so Divide must assign them and these initial
                // objects are replaced.
                EntireRationalFunction qRest = new EntireRationalFunction();
                EntireRationalFunction fRest = new EntireRationalFunction();
                dividend.Divide(divisor, out qRest, out fRest);
                double[] qRestCoeffs = qRest.GetCoeffs();
                double[] fRestCoeffs = fRest.GetCoeffs();
                // Actual coefficients are read from the end (Length − 1 − i) and expected ones
                // from the start, so the expected arrays are listed in reverse GetCoeffs order.
                // The error is relative and in percent: for an expected 2, the actual value may
                // differ by up to 2e-7.
                for (int i = qRestCoeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((qRestCoeffs[qRestCoeffs.Length - 1 - i] - quotient[i]) / quotient[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
                // The remainder uses the same reversed, relative check. A result with more
                // coefficients than expected throws on residual[i], and that is reported as a
                // failure.
                for (int i = fRestCoeffs.Length - 1; i >= 0; i--)
                    if (Math.Abs((fRestCoeffs[fRestCoeffs.Length - 1 - i] - residual[i]) / residual[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("Divide(EntireRationalFunction divisor, out EntireRationalFunction quotient, out EntireRationalFunction residual) in test #1 ({0})", ex.Message));
            }

            try
            {
                EntireRationalFunction qRest_2 = new EntireRationalFunction();
                EntireRationalFunction fRest_2 = new EntireRationalFunction();
                dividend_2.Divide(divisor_2, out qRest_2, out fRest_2);
                double[] qRestCoeffs_2 = qRest_2.GetCoeffs();
                double[] fRestCoeffs_2 = fRest_2.GetCoeffs();
                // Only the returned coefficients are compared. If Divide returns fewer than
                // expected, the missing ones go unchecked.
                for (int i = qRestCoeffs_2.Length - 1; i >= 0; i--)
                    if (Math.Abs((qRestCoeffs_2[qRestCoeffs_2.Length - 1 - i] - quotient_2[i]) / quotient_2[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
                for (int i = fRestCoeffs_2.Length - 1; i >= 0; i--)
                    if (Math.Abs((fRestCoeffs_2[fRestCoeffs_2.Length - 1 - i] - residual_2[i]) / residual_2[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("Divide(EntireRationalFunction divisor, out EntireRationalFunction quotient, out EntireRationalFunction residual) in test #2 ({0})", ex.Message));
            }

            try
            {
                EntireRationalFunction qRest_3 = new EntireRationalFunction();
                EntireRationalFunction fRest_3 = new EntireRationalFunction();
                dividend_3.Divide(divisor_3, out qRest_3, out fRest_3);
                double[] qRestCoeffs_3 = qRest_3.GetCoeffs();
                double[] fRestCoeffs_3 = fRest_3.GetCoeffs();
                for (int i = qRestCoeffs_3.Length - 1; i >= 0; i--)
                    if (Math.Abs((qRestCoeffs_3[qRestCoeffs_3.Length - 1 - i] - quotient_3[i]) / quotient_3[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
                // residual_3 is 0, so for a zero remainder the ratio is 0/0, which is NaN. NaN >
                // EPS is false, so the check passes, while any nonzero remainder gives infinity
                // and fails.
                for (int i = fRestCoeffs_3.Length - 1; i >= 0; i--)
                    if (Math.Abs((fRestCoeffs_3[fRestCoeffs_3.Length - 1 - i] - residual_3[i]) / residual_3[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("Divide(EntireRationalFunction divisor, out EntireRationalFunction quotient, out EntireRationalFunction residual) in test #3 ({0})", ex.Message));
            }

            try
            {
                EntireRationalFunction qRest_4 = new EntireRationalFunction();
                EntireRationalFunction fRest_4 = new EntireRationalFunction();
                dividend_4.Divide(divisor_4, out qRest_4, out fRest_4);
                double[] qRestCoeffs_4 = qRest_4.GetCoeffs();
                double[] fRestCoeffs_4 = fRest_4.GetCoeffs();
                // Every expected value here is 0, so both loops depend on the NaN comparison
                // described for test #3: exact zeros pass and any nonzero result fails.
                for (int i = qRestCoeffs_4.Length - 1; i >= 0; i--)
                    if (Math.Abs((qRestCoeffs_4[qRestCoeffs_4.Length - 1 - i] - quotient_4[i]) / quotient_4[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
                for (int i = fRestCoeffs_4.Length - 1; i >= 0; i--)
                    if (Math.Abs((fRestCoeffs_4[fRestCoeffs_4.Length - 1 - i] - residual_4[i]) / residual_4[i]) * 100 > EPS)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("Divide(EntireRationalFunction divisor, out EntireRationalFunction quotient, out EntireRationalFunction residual) in test #4 ({0})", ex.Message));
            }
            // Returns 1 whatever the outcome of the four cases.
            return 1;
        }
        #endregion
        #endregion
    }
}

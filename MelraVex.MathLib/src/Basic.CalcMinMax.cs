/*
 * Finds the positions of the smallest and largest elements in float, double, int and byte arrays
 * and in a List<float>, plus a masked search and a helper that returns the largest value. Each
 * array method checks its input and then takes one of two paths. Above a size threshold it pins
 * the array and passes a pointer to an IPP routine; otherwise it scans in a managed loop. Range
 * variants pass IPP a pointer to the range start and shift the returned positions back to
 * whole-array indices. The methods share no state and can be called in any order.
 */
using MelraVex.MathLib.IPPLibrary;
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary> Библиотека простейших алгоритмов обработки данных
    /// 
    /// Библиотека DLL предоставляет набор функций для реализации простейших 
    /// вычислительных алгоритмов обработки данных. 
    /// 
    /// Основана на использовании IPP библиотек (Intel Performance Primitives), 
    /// которые позволяют ускорить выполнение вычислений за счет использования 
    /// возможностей многоядерных процессоров последовательного и параллельного 
    /// SSE набора команд процессора. Остальные функции работают на обычных 
    /// вычислениях C#
    /// 
    /// </summary>

    public static partial class Basic
    {
        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(float[] source, out int tmin, out int tmax)
        {
            // A null or empty array throws before either index is set; C# requires out parameters
            // to be assigned only on a normal return, so this order compiles.
            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            // Both indices default to 0 so they are assigned on every path; in the IPP branch the
            // native call writes them again through its out arguments.
            tmin = 0;
            tmax = 0;

            // Arrays longer than 30 elements go to the native routine, and arrays of 30 or fewer
            // are scanned by the loop below.
            if (source.Length > 30)
            {
                float min = 0, max = 0;
                unsafe
                {
                    // fixed pins the array so the garbage collector cannot move it while native
                    // code reads through the pointer; the pointer is valid only inside this block.
                    fixed (float* p = &source[0])
                    {
                        // The routine writes the minimum, its index, the maximum and its index;
                        // only the two indices reach the caller, and min and max are discarded.
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_32f(p, source.Length,
                            out min, out tmin, out max, out tmax);
                    }
                }
            }
            else
            {
                // Both extremes are seeded with element 0, so the loop can start at 0 with no
                // special case; element 0 then meets both non-strict tests and sets tmin and tmax
                // to 0.
                float min = source[0];
                float max = source[0];

                for (int i = 0; i < source.Length; i++)
                {
                    // The non-strict <= and >= move the index on ties, so the last occurrence
                    // wins. For {3, 1, 4, 1}, tmin ends at 3 rather than 1, and tmax at 2. A NaN
                    // element fails both comparisons and is never picked.
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
        }

        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(double[] source, out int tmin, out int tmax)
        {
            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            tmin = 0;
            tmax = 0;

            // The split is the same as in the float overload: above 30 elements the 64-bit IPP
            // routine runs, otherwise the managed loop does.
            if (source.Length > 30)
            {
                double min = 0, max = 0;
                unsafe
                {
                    fixed (double* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_64f(p, source.Length,
                            out min, out tmin, out max, out tmax);
                    }
                }
            }
            else
            {
                double min = source[0];
                double max = source[0];

                for (int i = 0; i < source.Length; i++)
                {
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
        }

        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(int[] source, out int tmin, out int tmax)
        {
            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            tmin = 0;
            tmax = 0;

            // The 30-element threshold is the same here, with the 32-bit signed integer IPP
            // routine for longer arrays.
            if (source.Length > 30)
            {
                int min = 0, max = 0;
                unsafe
                {
                    fixed (int* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_32s(p, source.Length,
                            out min, out tmin, out max, out tmax);
                    }
                }
            }
            else
            {
                // Integer values compare exactly; among equal values the loop still reports the
                // last index.
                int min = source[0];
                int max = source[0];

                for (int i = 0; i < source.Length; i++)
                {
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
        }

        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(float[] source, int index, int count,
            out int tmin, out int tmax)
        {
            // Both indices are preset to the range start before validation, so the early return
            // for a zero count reports index for both.
            tmin = index;
            tmax = index;

            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            // index must point at an existing element; an index equal to Length throws rather than
            // giving an empty range.
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            // count is clamped to the elements left after index. With Length 10, index 7 and count
            // 5 it becomes 3, which covers positions 7 to 9. The clamp only lowers the value, so a
            // negative count passes through it and is caught next.
            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            // Only a count of 0 from the caller reaches this return, because a valid index leaves
            // at least one element after the clamp.
            if (count == 0) return;

            // The threshold is tested against the range length, not the array length.
            if (count > 30)
            {
                float min = 0, max = 0;
                unsafe
                {
                    // The pointer starts at source[index], so the native routine treats the range
                    // as an array of its own whose first element is at position 0.
                    fixed (float* p = &source[index])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_32f(p, count, out min, out tmin, out max, out tmax);
                    }
                }

                // Positions relative to the range are shifted back to whole-array indices. With
                // index 40 and a reported tmin of 5, the caller receives 45.
                tmax += index;
                tmin += index;
            }
            else
            {
                float min = source[index];
                float max = source[index];

                // tail is one past the last element of the range; this loop already works in
                // whole-array indices, so no shift follows it.
                int tail = index + count;

                for (int i = index; i < tail; i++)
                {
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
            return;
        }

        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(byte[] source, int index, int count, 
            out int tmin, out int tmax)
        {
            // The byte range overload uses the same preset, checks and clamping as the float range
            // overload.
            tmin = index;
            tmax = index;

            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            if (count == 0) 
                return;

            // Ranges longer than 30 bytes use the 8-bit unsigned IPP routine and have their
            // indices shifted by index afterwards, like the float version.
            if (count > 30)
            {
                byte min = 0, max = 0;
                unsafe
                {
                    fixed (byte* p = &source[index])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_8u(p, count, 
                            out min, out tmin, out max, out tmax);
                    }
                }

                tmax += index;
                tmin += index;
            }
            else
            {
                byte min = source[index];
                byte max = source[index];

                // The managed loop runs over whole-array positions index to tail - 1, with the
                // same last-occurrence rule on ties.
                int tail = index + count;

                for (int i = index; i < tail; i++)
                {
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
            return;
        }

        /// <summary> Simple Minimum and Maximum Search
        /// 
        /// Простой поиск минимума и максимума с использованием библиотек IPP
        /// 
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        public static void CalcMinMax_IPP(double[] source, int index, int count,
            out int tmin, out int tmax)
        {
            tmin = index;
            tmax = index;

            if ((source == null) || (source.Length == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            if (count == 0) return;

            // The double range overload uses the same threshold as the float one and reads through
            // the 64-bit routine.
            if (count > 30)
            {
                double min = 0, max = 0;
                unsafe
                {
                    fixed (double* p = &source[index])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMinMaxIndx_64f(p, count, out min, out tmin, out max, out tmax);
                    }
                }

                // The index shift is needed here too, because the pointer was taken at
                // source[index].
                tmax += index;
                tmin += index;
            }
            else
            {
                double min = source[index];
                double max = source[index];

                int tail = index + count;

                for (int i = index; i < tail; i++)
                {
                    if (source[i] <= min)
                    {
                        min = source[i]; tmin = i;
                    }

                    if (source[i] >= max)
                    {
                        max = source[i]; tmax = i;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// This is the managed-only counterpart for List&lt;float&gt;. It has no size threshold,
        /// seeds from element 0 and lets the last occurrence win on ties.
        /// </summary>
        public static void CalcMinMax(List<float> source, out int tmin, out int tmax)
        {
            if ((source == null) || (source.Count == 0))
                throw new Exception("Массив не создан или имеет нулевую длину!");

            tmin = 0;
            tmax = 0;

            float min = source[0];
            float max = source[0];

            for (int i = 0; i < source.Count; i++)
            {
                if (source[i] <= min)
                {
                    min = source[i]; tmin = i;
                }

                if (source[i] >= max)
                {
                    max = source[i]; tmax = i;
                }
            }
        }

        /// <summary>
        /// Forwards the whole array as a range from 0 of source.Length elements. The range overload
        /// clamps that count to the mask length when the mask is shorter.
        /// </summary>
        public static bool CalcMinMax_Mask(float[] source, byte[] mask, byte passed, 
            out int tmin, out int tmax)
        {
            return CalcMinMax_Mask(source, mask, 0, source.Length, passed, out tmin, out tmax);
        }

        /// <summary>
        /// Простой поиск минимума и максимума с использованием маски
        /// </summary>
        /// <param name="source">Массив для расчетов</param>
        /// <param name="mask">Маска (состояний)</param>
        /// <param name="index">Индекс</param>
        /// <param name="count">Количество</param>
        /// <param name="passed">Пропускаемое значение из маски</param>
        /// <param name="tmin">Индекс минимума</param>
        /// <param name="tmax">Индекс максимума</param>
        /// <returns>Удачное выполнение</returns>
        public static bool CalcMinMax_Mask(float[] source, byte[] mask, int index, int count, 
            byte passed, out int tmin, out int tmax)
        {
            // Both indices are preset to index, so every false return reports the range start for
            // both.
            tmin = index;
            tmax = index;

            if ((source == null) || (mask == null))
                throw new Exception("Массив не создан!");

            // index has to fall inside both arrays, because the loops read source and mask at the
            // same positions.
            if (index < 0 || index >= source.Length || index >= mask.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            // The two clamps keep the range inside the shorter array. With a source of 10, a mask
            // of 6, index 2 and count 8, the first clamp gives 8 and the second gives 4, which
            // covers positions 2 to 5.
            if (count > source.Length - index)
                count = source.Length - index;

            if (count > mask.Length - index)
                count = mask.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");
            if (count == 0)
                return false;

            // The first pass finds the first position whose mask byte equals passed and seeds min,
            // max, tmin and tmax from it. A sample whose mask byte holds any other value is
            // excluded.
            bool ok = false;
            float min = 0, max = 0;
            int tail = index + count;
            for (int i = index; i < tail; i++)
            {
                if (mask[i] == passed)
                {
                    ok = true;
                    min = source[i];
                    max = source[i];
                    tmin = i;
                    tmax = i;
                    break;
                }
            }

            // If no sample in the range carries the passed value, the search fails and both
            // indices stay at index.
            if (!ok)
                return false;

            // The second pass starts at the seed rather than at index, since nothing before the
            // seed is admitted. Example: source {5, 2, 7, 2}, mask {0, 1, 1, 1} and passed 1 give
            // tmin 3 (the later of the equal 2s) and tmax 2.
            for (int i = tmin; i < tail; i++)
            {
                if (mask[i] != passed)
                    continue;

                if (source[i] <= min)
                {
                    min = source[i]; tmin = i;
                }

                if (source[i] >= max)
                {
                    max = source[i]; tmax = i;
                }
            }

            return true;
        }

        /// <summary>
        /// Максимальное значение в массиве
        /// </summary>
        /// <param name="source">Массив данных</param>
        /// <returns>Max Value</returns>
        public static float MaxValue_IPP(float[] source)
        {
            // A null array throws, but an empty one returns 0, which cannot be told apart from a
            // real maximum of 0.
            if (source == null)
                throw new Exception("Массив не создан!");

            if (source.Length == 0)
                return 0.0f;

            float max = 0;

            // Arrays longer than 25 elements use the native maximum routine; this threshold
            // differs from the 30 used by the index searches.
            if (source.Length > 25)
            {
                unsafe
                {
                    fixed (float* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsMax_32f(p, source.Length, ref max);
                    }
                }
            }
            else
            {
                // The loop starts from the smallest finite float, so any finite element replaces
                // it. An array that holds only NaN or negative infinity returns Single.MinValue.
                max = Single.MinValue;
                for (int i = 0; i < source.Length; i++)
                {
                    if (source[i] > max)
                        max = source[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Максимальное значение в массиве - целые
        /// </summary>
        /// <param name="source">Массив данных</param>
        /// <returns>Max Value</returns>
        public static int MaxValue_IPP(int[] source)
        {
            // Forwards the whole array as a range from 0 of source.Length elements; a null array
            // fails on the Length access before the call is made.
            return MaxValue_IPP(source, 0, source.Length);
        }
    }
}

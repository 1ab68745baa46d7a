using System;
using MelraVex.MathLib.IPPLibrary;
namespace MelraVex.MathLib
{
    /// <summary>
    /// Арифметические операции с использованием IPP
    /// </summary>
    public static partial class Basic
    {
        /// <summary>
        /// Вычитание константы с присваиванием элементам массива (IPP)
        /// </summary>
        /// <param name="val">Вычитаемое значение</param>
        /// <param name="srcDst">Массив источник - цель</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void SubConst_IPP(double val, double[] srcDst, int count)
        {
            // Exceptions are plain Exception with Russian messages, so callers cannot catch a
            // narrower type. A null array fails here before any count check.
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // A count past the end is trimmed, not rejected. With a length of 30 and a count of
            // 50, only 30 elements are processed.
            if (count > srcDst.Length) count = srcDst.Length;
            // This return must stay before the fixed block. Taking &srcDst[0] on an empty array
            // throws IndexOutOfRangeException, and a zero count has nothing to do anyway.
            if (count == 0) return;
            // The native call has a fixed per-call cost, so only blocks above 40 elements go to
            // IPP. Shorter runs use the managed loop, and both paths subtract the same value.
            if (count > 40)
                unsafe
                {
                    // fixed pins the array so the garbage collector cannot move it while IPP
                    // writes through the pointer. The pointer is valid only inside this block.
                    fixed (double* ptrSrcDest = &srcDst[0])
                    { IPPSignalProc.ippsAddC_64f_I(-val, ptrSrcDest, count); }
                }
            else
                for (int i = 0; i < count; i++) srcDst[i] -= val;
        }

        /// <summary>
        /// Вычитание константы, начиная с заданного элемента (IPP)
        /// </summary>
        /// <param name="val">Вычитаемое значение</param>
        /// <param name="srcDst">Массив источник - цель</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void SubConst_IPP(double val, double[] srcDst, int index, int count)
        {
            // In this overload an empty array or a zero count returns quietly, even when index is
            // out of range. The index is checked only when there is work to do.
            if (srcDst == null) throw new Exception("Массив не создан!");
            if (srcDst.Length == 0 || count == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // The index is checked against the array before the count is trimmed. This keeps
            // &srcDst[index] below in bounds and keeps the trimmed count non-negative.
            if (index < 0 || index >= srcDst.Length) throw new Exception("Начальный индекс выходит за границы массива!");
            // The count is trimmed to the tail from index. With a length of 100, an index of 90
            // and a count of 20, count becomes 10, so elements 90..99 are changed.
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (count > 40)
                unsafe
                {
                    // Pinning starts at the element at index, so IPP sees the sub-range as an
                    // array of count elements starting at its pointer.
                    fixed (double* ptrSrcDest = &srcDst[index])
                    { IPPSignalProc.ippsAddC_64f_I(-val, ptrSrcDest, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] -= val;
        }

        /// <summary>
        /// Вычитание константы, начиная с заданного элемента исходного массива и присваивание элементам выходного массива,
        /// начиная с заданного (IPP)
        /// </summary>
        /// <param name="val">Вычитаемое значение</param>
        /// <param name="source">Исходный массив</param>
        /// <param name="index1">Номер элемента, с которого осуществляется обработка, в исходном массиве</param>
        /// <param name="dest">Выходной массив</param>
        /// <param name="index2">Номер элемента, с которого осуществяется запись, в выходном массиве</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void SubConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count)
        {
            // Only source is tested for null here. A null dest reaches dest.Length below and
            // throws NullReferenceException there, not this exception.
            if (source == null) throw new Exception("Массив не создан!");
            if (source.Length == 0 || count == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0) return;
            if (index1 < 0 || index2 < 0 || index1 >= source.Length || index2 >= dest.Length)
                throw new Exception("Один из начальных индексов выходит за границы массива!");
            // The count is trimmed twice, first to fit the source tail and then to fit the dest
            // tail. The smaller of the two wins. With a source length of 50 at index1 45 and a
            // dest length of 10 at index2 8, a count of 20 becomes 5 and then 2.
            if (count > source.Length - index1) count = source.Length - index1;
            if (count > dest.Length - index2) count = dest.Length - index2;
            if (count > 40)
                unsafe
                {
                    // Both arrays are pinned by nested fixed statements for the duration of one
                    // native call. Adding the negated constant gives the same result as
                    // subtracting it, because negating a double is exact.
                    fixed (double* ptrSrc = &source[index1])
                    fixed (double* ptrDst = &dest[index2])
                    {
                        IPPSignalProc.ippsAddC_64f(ptrSrc, -val, ptrDst, count);
                    }
                }
            else
            {
                // The loop runs over dest indices, and the source index is j + shift. With index1
                // 5 and index2 2, shift is 3, so dest[2] = source[5] - val and so on, for count
                // elements.
                for (int i = index2 + count, shift = index1 - index2, j = index2; j < i; j++)
                    dest[j] = source[shift + j] - val;
            }
        }

        /// <summary>
        /// Взятие модуля всех элементов массива (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="dest">Выходной массив</param>
        public static void AbsArray_IPP(float[] source, float[] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Массив цель или массив источник не создан!");
            // Only the overlap of the two arrays is processed. Dest elements past the source
            // length keep their old values.
            int c = Math.Min(source.Length, dest.Length);
            if (c == 0) return;
            // The cut-over to IPP is at 20 elements for the absolute value routines.
            if (c > 20)
                unsafe
                {
                    fixed (float* ptrSrc = &source[0])
                    fixed (float* ptrDst = &dest[0])
                    {
                        IPPSignalProc.ippsAbs_32f(ptrSrc, ptrDst, c);
                    }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = Math.Abs(source[i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива, начиная с заданного (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="index">Индекс начального элемента исходного массива</param>
        /// <param name="dest">Выходной массив</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void AbsArray_IPP(float[] source, int index, float[] dest, int count)
        {
            if (source == null || dest == null)
                throw new Exception("Массив цель или массив источник не создан!");
            // A zero count returns before the index check, so a bad index with a zero count does
            // not throw.
            if (count == 0) return;
            if (index < 0 || index >= source.Length) throw new Exception("Индекс выходит за границы массива");
            // The count is trimmed to the source tail before the sign test. A negative count still
            // fails at the next line, because trimming only lowers a count that is too large.
            if (count > source.Length - index) count = source.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // Results are written from dest[0], not from any offset, so only dest.Length slots are
            // available. A dest shorter than the trimmed count cuts the count further.
            count = Math.Min(count, dest.Length);
            if (count == 0) return;
            if (count > 20)
                unsafe
                {
                    // The source is pinned at index and the dest at 0, which matches the managed
                    // loop's dest[i] = |source[index + i]|.
                    fixed (float* ptrSrc = &source[index])
                    fixed (float* ptrDst = &dest[0])
                    {
                        IPPSignalProc.ippsAbs_32f(ptrSrc, ptrDst, count);
                    }
                }
            else
                for (int i = 0; i < count; i++) dest[i] = Math.Abs(source[index + i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        public static void AbsArray_IPP(float[] srcDst)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            // An empty array returns here, which keeps &srcDst[0] below from throwing.
            if (srcDst.Length == 0) return;
            if (srcDst.Length > 20)
                unsafe
                {
                    fixed (float* ptrSrcDst = &srcDst[0])
                    {
                        // The whole array is processed in place. Its length is passed as the
                        // count, so nothing past the end is touched.
                        IPPSignalProc.ippsAbs_32f_I(ptrSrcDst, srcDst.Length);
                    }
                }
            else
                for (int i = 0; i < srcDst.Length; i++) srcDst[i] = Math.Abs(srcDst[i]);
        }
        /// <summary>
        /// Взятие модуля всех элементов массива, начиная с заданного, с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        /// <param name="index">Индекс начального элемента исходного массива</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void AbsArray_IPP(float[] srcDst, int index, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (count == 0) return;
            // The index must name an existing element before &srcDst[index] is taken below.
            if (index < 0 || index >= srcDst.Length) throw new Exception("Индекс выходит за границы массива");
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // After trimming, count is at least 1, because index < Length was checked above. The
            // zero test that follows guards the pointer path anyway.
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (count == 0) return;
            if (count > 20)
                unsafe
                {
                    fixed (float* ptrSrcDst = &srcDst[index])
                    {
                        IPPSignalProc.ippsAbs_32f_I(ptrSrcDst, count);
                    }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] = Math.Abs(srcDst[i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="dest">Выходной массив</param>
        public static void AbsArray_IPP(double[] source, double[] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Массив цель или массив источник не создан!");
            // This is the same overlap rule as the float version. Only min(source, dest) elements
            // are written.
            int c = Math.Min(source.Length, dest.Length);
            if (c == 0) return;
            if (c > 20)
                unsafe
                {
                    fixed (double* ptrSrc = &source[0])
                    fixed (double* ptrDst = &dest[0])
                    {
                        IPPSignalProc.ippsAbs_64f(ptrSrc, ptrDst, c);
                    }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = Math.Abs(source[i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива, начиная с заданного (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="index">Индекс начального элемента исходного массива</param>
        /// <param name="dest">Выходной массив</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void AbsArray_IPP(double[] source, int index, double[] dest, int count)
        {
            if (source == null || dest == null)
                throw new Exception("Массив цель или массив источник не создан!");
            if (count == 0) return;
            if (index < 0 || index >= source.Length) throw new Exception("Индекс выходит за границы массива");
            // This follows the float overload: trim to the source tail, reject a negative count,
            // then cap to dest.Length because writing starts at dest[0].
            if (count > source.Length - index) count = source.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // With a dest length of 8 and a trimmed count of 12, only 8 results are produced, from
            // source[index..index+7].
            count = Math.Min(count, dest.Length);
            if (count == 0) return;
            if (count > 20)
                unsafe
                {
                    fixed (double* ptrSrc = &source[index])
                    fixed (double* ptrDst = &dest[0])
                    {
                        IPPSignalProc.ippsAbs_64f(ptrSrc, ptrDst, count);
                    }
                }
            else
                for (int i = 0; i < count; i++) dest[i] = Math.Abs(source[index + i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        public static void AbsArray_IPP(double[] srcDst)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            if (srcDst.Length > 20)
                unsafe
                {
                    fixed (double* ptrSrcDst = &srcDst[0])
                    {
                        // Only double arrays reach this call. The 64-bit IPP entry is used in
                        // place, over the full length.
                        IPPSignalProc.ippsAbs_64f_I(ptrSrcDst, srcDst.Length);
                    }
                }
            else
                for (int i = 0; i < srcDst.Length; i++) srcDst[i] = Math.Abs(srcDst[i]);
        }

        /// <summary>
        /// Взятие модуля всех элементов массива, начиная с заданного, с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        /// <param name="index">Индекс начального элемента исходного массива</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void AbsArray_IPP(double[] srcDst, int index, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (count == 0) return;
            if (index < 0 || index >= srcDst.Length) throw new Exception("Индекс выходит за границы массива");
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // An example: with a length of 10, an index of 7 and a count of 5, count becomes 3 and
            // elements 7..9 become absolute values.
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (count == 0) return;
            if (count > 20)
                unsafe
                {
                    fixed (double* ptrSrcDst = &srcDst[index])
                    {
                        IPPSignalProc.ippsAbs_64f_I(ptrSrcDst, count);
                    }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] = Math.Abs(srcDst[i]);
        }

        /// <summary>
        /// Умножение массива на константу с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Массив источник - цель</param>
        /// <param name="val">Константа</param>
        public static void MulConst_IPP(float[] srcDst, float val)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            // Multiplication switches to IPP above 40 elements, the same threshold as subtraction.
            if (srcDst.Length > 40)
                unsafe
                {
                    fixed (float* ptrSrcDst = &srcDst[0])
                    { IPPSignalProc.ippsMulC_32f_I(val, ptrSrcDst, srcDst.Length); }
                }
            else
                for (int i = 0; i < srcDst.Length; i++) srcDst[i] *= val;
        }

        /// <summary>
        /// Умножение массива на константу, начиная с заданного элемента, с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Массив источник</param>
        /// <param name="val">Константа</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void MulConst_IPP(float[] srcDst, float val, int index, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник не создан!");
            // An empty array or a zero count is a no-op that skips the index validation.
            if (srcDst.Length == 0 || count == 0) return;
            if (index < 0 || index >= srcDst.Length) throw new Exception("Начальный индекс выходит за границы массива!");
            // The trim comes before the sign test. A negative count is left unchanged by the trim
            // and is rejected next.
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count > 40)
                unsafe
                {
                    fixed (float* ptrSrcDst = &srcDst[index])
                    { IPPSignalProc.ippsMulC_32f_I(val, ptrSrcDst, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] *= val;
        }

        /// <summary>
        /// Умножение массива на константу и присваивание результата массиву-цели (IPP)
        /// </summary>
        /// <param name="source">Массив-источник</param>
        /// <param name="dest">Массив-цель</param>
        /// <param name="val">Константа</param>
        public static void MulConst_IPP(float[] source, float[] dest, float val)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            if (dest == null) throw new Exception("Массив цель не создан!");
            // If either array is empty, nothing is written and no exception is raised.
            if (source.Length == 0 || dest.Length == 0) return;
            // Only the common prefix of the two arrays is multiplied. Extra dest elements are left
            // as they were.
            int c = Math.Min(source.Length, dest.Length);
            if (c > 40)
                unsafe
                {
                    fixed (float* ptrSrc = &source[0])
                    fixed (float* ptrDst = &dest[0])
                    { IPPSignalProc.ippsMulC_32f(ptrSrc, val, ptrDst, c); }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = val * source[i];
        }

        /// <summary>
        /// Умножение массива на константу с созданием нового массива результата (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив источник</param>
        /// <returns>Массив результата</returns>
        public static float[] MulConst_IPP(float val, float[] source)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            // An empty input returns a new empty array, never the input itself, so callers may
            // always modify the result.
            if (source.Length == 0) return new float[0];
            // Clone of a float array copies the values into a separate array. The in-place
            // multiply that follows leaves source unchanged.
            float[] dest = (float[])source.Clone();
            MulConst_IPP(dest, val);
            return dest;
        }

        /// <summary>
        /// Умножение элементов массива, начиная с заданного, на константу с созданием нового массива результата (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив источник</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        /// <returns> Массив результата</returns>
        public static float[] MulConst_IPP(float val, float[] source, int index, int count)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            // An empty source or a zero count yields a fresh zero-length array, not null.
            if (source.Length == 0 || count == 0) return new float[0];
            // index > Length - 1 is the same bound as index >= Length.
            if (index < 0 || index > source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index) count = source.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // This test cannot pass after the checks above. It also keeps &dest[0] away from a
            // zero-length array.
            if (count == 0) return new float[0];
            // The result holds only the processed run, so its element 0 corresponds to
            // source[index].
            float[] dest = new float[count];
            if (count > 40)
                unsafe
                {
                    fixed (float* ptrSrc = &source[index])
                    fixed (float* ptrDst = &dest[0])
                    { IPPSignalProc.ippsMulC_32f(ptrSrc, val, ptrDst, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    dest[i-index] = source[i] * val;
            // The caller owns the returned array. Its length is the trimmed count. A length of 50,
            // an index of 45 and a count of 10 give 5 elements.
            return dest;
        }

        /// <summary>
        /// Умножение массива на константу с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Массив источник - цель</param>
        /// <param name="val">Константа</param>
        public static void MulConst_IPP(double[] srcDst, double val)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            if (srcDst.Length > 40)
                unsafe
                {
                    fixed (double* ptrSrcDst = &srcDst[0])
                    { IPPSignalProc.ippsMulC_64f_I(val, ptrSrcDst, srcDst.Length); }
                }
            else
                for (int i = 0; i < srcDst.Length; i++) srcDst[i] *= val;
        }

        /// <summary>
        /// Умножение массива на константу, начиная с заданного элемента, с присваиванием результата исходному массиву (IPP)
        /// </summary>
        /// <param name="srcDst">Массив источник</param>
        /// <param name="val">Константа</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void MulConst_IPP(double[] srcDst, double val, int index, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник не создан!");
            if (srcDst.Length == 0 || count == 0) return;
            if (index < 0 || index >= srcDst.Length) throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count > 40)
                unsafe
                {
                    fixed (double* ptrSrcDst = &srcDst[index])
                    { IPPSignalProc.ippsMulC_64f_I(val, ptrSrcDst, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] *= val;
        }

        /// <summary>
        /// Умножение массива на константу и присваивание результата массиву-цели (IPP)
        /// </summary>
        /// <param name="source">Массив-источник</param>
        /// <param name="dest">Массив-цель</param>
        /// <param name="val">Константа</param>
        public static void MulConst_IPP(double[] source, double[] dest, double val)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            if (dest == null) throw new Exception("Массив цель не создан!");
            if (source.Length == 0 || dest.Length == 0) return;
            int c = Math.Min(source.Length, dest.Length);
            if (c > 40)
                unsafe
                {
                    fixed (double* ptrSrc = &source[0])
                    fixed (double* ptrDst = &dest[0])
                    { IPPSignalProc.ippsMulC_64f(ptrSrc, val, ptrDst, c); }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = val * source[i];
        }

        /// <summary>
        /// Умножение массива на константу с созданием нового массива результата (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив источник</param>
        /// <returns>Массив результата</returns>
        public static double[] MulConst_IPP(double val, double[] source)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            if (source.Length == 0) return new double[0];
            // The cloned double array is independent of source, so the in-place MulConst_IPP
            // overload works on the copy only.
            double[] dest = (double[])source.Clone();
            MulConst_IPP(dest, val);
            return dest;
        }

        /// <summary>
        /// Умножение элементов массива, начиная с заданного, на константу с созданием нового массива результата (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив источник</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        /// <returns> Массив результата</returns>
        public static double[] MulConst_IPP(double val, double[] source, int index, int count)
        {
            if (source == null) throw new Exception("Массив источник не создан!");
            // As in the float version, degenerate input returns a new empty array, never null.
            if (source.Length == 0 || count == 0) return new double[0];
            if (index < 0 || index > source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index) count = source.Length - index;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0) return new double[0];
            // Output index 0 maps to source[index], which the loop below reproduces with dest[i -
            // index].
            double[] dest = new double[count];
            if (count > 40)
                unsafe
                {
                    fixed (double* ptrSrc = &source[index])
                    fixed (double* ptrDst = &dest[0])
                    { IPPSignalProc.ippsMulC_64f(ptrSrc, val, ptrDst, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    dest[i - index] = source[i] * val;
            return dest;
        }

        /// <summary>
        /// Умножение массива-источника на константу и присваивание результата элементам массива-цели,
        /// начиная с заданных элементов (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив-источник</param>
        /// <param name="index1">Номер элемента, с которого осуществляется обработка, в массиве-источнике</param>
        /// <param name="dest">Массив-цель</param>
        /// <param name="index2">Номер элемента, с которого осуществяется запись, в массиве-цели</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void MulConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count)
        {
            if (source == null || dest == null) throw new Exception("Массив-источник или массив-цель не создан!");
            // Empty arrays or a zero count return before the index checks, so out-of-range indices
            // are not reported in that case.
            if (source.Length == 0 || dest.Length == 0 || count == 0) return;
            if (index1 < 0 || index1 >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива-источника!");
            if (index2 < 0 || index2 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            // The sign is rejected before either trim. A negative count never reaches the native
            // call or the loop.
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count > source.Length - index1) count = source.Length - index1;
            // The second trim keeps the write inside dest. With a dest length of 10 and an index2
            // of 7, at most 3 values are written.
            if (count > dest.Length - index2) count = dest.Length - index2;
            if (count > 40)
                unsafe
                {
                    fixed (float* ptrSrc = &source[index1])
                    fixed (float* ptrDst = &dest[index2])
                    { IPPSignalProc.ippsMulC_32f(ptrSrc, val, ptrDst, count); }
                }
            else
            {
                // The dest index j runs from index2, and the source index is j + (index1 -
                // index2). This mirrors the pointer offsets used on the IPP path.
                for (int i = index2 + count, shift = index1 - index2, j = index2; j < i; j++)
                    dest[j] = val * source[shift + j];               
            }
        }

        /// <summary>
        /// Умножение массива-источника на константу и присваивание результата элементам массива-цели,
        /// начиная с заданных элементов (IPP)
        /// </summary>
        /// <param name="val">Константа</param>
        /// <param name="source">Массив-источник</param>
        /// <param name="index1">Номер элемента, с которого осуществляется обработка, в массиве-источнике</param>
        /// <param name="dest">Массив-цель</param>
        /// <param name="index2">Номер элемента, с которого осуществяется запись, в массиве-цели</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void MulConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count)
        {
            if (source == null || dest == null) throw new Exception("Массив-источник или массив-цель не создан!");
            if (source.Length == 0 || dest.Length == 0 || count == 0) return;
            if (index1 < 0 || index1 >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива-источника!");
            if (index2 < 0 || index2 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count > source.Length - index1) count = source.Length - index1;
            // The count is now the smallest of the requested count, the source tail and the dest
            // tail.
            if (count > dest.Length - index2) count = dest.Length - index2;
            if (count > 40)
                unsafe
                {
                    fixed (double* ptrSrc = &source[index1])
                    fixed (double* ptrDst = &dest[index2])
                    { IPPSignalProc.ippsMulC_64f(ptrSrc, val, ptrDst, count); }
                }
            else
            {
                // With index1 0 and index2 4, shift is -4, so dest[4] = val * source[0].
                for (int i = index2 + count, shift = index1 - index2, j = index2; j < i; j++)
                    dest[j] = val * source[shift + j];
            }
        }
            
        /// <summary>
        /// Взятие экспоненты элементов массива (IPP)
        /// </summary>
        /// <param name="degrees">Массив степеней</param>
        /// <param name="dest">Выходной массив</param>
        /// <param name="count">Количество элементов для обработки</param>
        public static void ExpOnArray_IPP(float[] degrees, float[] dest, int count)
        {
            if(degrees == null || dest == null) throw new Exception("Массив источник или цель не создан!");
            // An empty source returns before the count is checked, so a negative count with an
            // empty source is not reported.
            if (degrees.Length == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше 0!");
            if (count > degrees.Length) count = degrees.Length;
            // Both inputs start at element 0, so the count is capped by each array's length. If
            // dest is empty, count becomes 0, and with count ≤ 5 the loop does nothing.
            if (count > dest.Length) count = dest.Length;
            // Exponent routines switch to IPP above only 5 elements, a lower threshold than the
            // arithmetic ones.
            if(count > 5)
                 unsafe
                {
                    fixed (float* ptrIn = &degrees[0])
                    fixed (float* ptrOut = &dest[0])
                    {IPPSignalProc.ippsExp_32f(ptrIn, ptrOut, count);} 
                }
            else
                for(int i = 0; i < count; i++)
                    dest[i] = (float)Math.Exp(degrees[i]);
        }

        /// <summary>
        /// Взятие экспоненты элементов массива с присваиванием результата исходному (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        /// <param name="count">Количество элементов для обработки</param>
        public static void ExpOnArray_IPP(float[] srcDst, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");
            // A count past the end is trimmed to the array length. Elements at or after count keep
            // their input values.
            if (count > srcDst.Length) count = srcDst.Length;
            if (count > 5)
                unsafe
                {
                    fixed (float* ptrInOut = &srcDst[0])
                    { IPPSignalProc.ippsExp_32f_I(ptrInOut, count); }
                }
            else
                for (int i = 0; i < count; i++)
                    srcDst[i] = (float)Math.Exp(srcDst[i]);
        }

        /// <summary>
        /// Взятие экспоненты элементов массива с присваиванием результата исходному (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        /// <param name="count">Количество элементов для обработки</param>
        public static void ExpOnArray_IPP(double[] srcDst, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");
            if (count > srcDst.Length) count = srcDst.Length;
            if (count > 5)
                unsafe
                {
                    fixed (double* ptrInOut = &srcDst[0])
                    {
                        // In the double version there is no narrowing step, and the result keeps
                        // double precision.
                        IPPSignalProc.ippsExp_64f_I(ptrInOut, count);
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    srcDst[i] = Math.Exp(srcDst[i]);
        }

        /// <summary>
        /// Взятие экспоненты элементов массива с присваиванием результата исходному (IPP)
        /// </summary>
        /// <param name="srcDst">Массив источник-цель</param>
        public static void ExpOnArray_IPP(float[] srcDst)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            if (srcDst.Length > 5)
                unsafe
                {
                    fixed (float* ptrInOut = &srcDst[0])
                    { IPPSignalProc.ippsExp_32f_I(ptrInOut, srcDst.Length); }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = (float)Math.Exp(srcDst[i]);
        }

        /// <summary>
        /// Взятие экспоненты элементов массива, начиная с заданного элемента (IPP)
        /// </summary>
        /// <param name="degrees">массив степеней</param>
        /// <param name="index">номер элемента массива, с которого осуществляется обработка</param>
        /// <param name="dest">результирующий массив</param>
        /// <param name="count">количество элементов для обработки</param>
        public static void ExpOnArray_IPP(float[] degrees, int index, float[] dest, int count)
        {
            if (degrees == null || dest == null) throw new Exception("Массив источник или цель не создан!");
            // The source index is checked, and the count is then trimmed to the source tail from
            // index and to the dest length, since output starts at dest[0].
            if (index < 0 || index >= degrees.Length) throw new Exception("начальный элемент лежит вне границ массива!");
            if (count < 0)throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");
            if (count > degrees.Length - index) count = degrees.Length - index;
            if (count > dest.Length) count = dest.Length;
            // A zero count is checked only here, after the index check, so a bad index throws even
            // when the count is zero.
            if (count == 0) return;
            if (count > 5)
                unsafe
                {
                    // The output is pinned at dest[0], so results are written from the start of
                    // dest, as in the loop below.
                    fixed (float* ptrIn = &degrees[index])
                    fixed (float* ptrOut = &dest[0])
                    {
                        IPPSignalProc.ippsExp_32f(ptrIn, ptrOut, count);
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    dest[i] = (float)Math.Exp(degrees[index + i]);
        }

        /// <summary>
        /// Взятие квадратного корня элементов массива с присваиванием результата исходному (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        public static void SqrtOnArray_IPP(float[] srcDst)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0) return;
            // Square root uses the same threshold of 5 as the exponent routines.
            if (srcDst.Length > 5)
                unsafe
                {
                    fixed (float* ptrSrcDst = &srcDst[0])
                    { IPPSignalProc.ippsSqrt_32f_I(ptrSrcDst, srcDst.Length); }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = (float)Math.Sqrt(srcDst[i]);
        }

        /// <summary>
        /// Взятие квадратного корня элементов массива, начиная с заданного элемента (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        /// <param name="index">Номер элемента, с которого осуществляется обработка</param>
        /// <param name="count">Количество обрабатываемых элементов</param>
        public static void SqrtOnArray_IPP(float[] srcDst, int index, int count)
        {
            if (srcDst == null) throw new Exception("Массив источник-цель не создан!");
            // A zero count or an empty array returns before the index check.
            if (srcDst.Length == 0 || count == 0) return;
            if (index < 0 || index >= srcDst.Length) throw new Exception("Начальный индекс выходит за границы массива!");
            if (count < 0) throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // The count is trimmed to the tail from index. With a length of 20, an index of 15 and
            // a count of 10, elements 15..19 are processed.
            if (count > srcDst.Length - index) count = srcDst.Length - index;
            if (srcDst.Length > 5)
                unsafe
                {
                    // The pointer starts at index, so IPP processes count elements from there in
                    // place.
                    fixed (float* ptrSrcDst = &srcDst[index])
                    { IPPSignalProc.ippsSqrt_32f_I(ptrSrcDst, count); }
                }
            else
                for (int i = index, _maxIndex = index + count; i < _maxIndex; i++)
                    srcDst[i] = (float)Math.Sqrt(srcDst[i]);
        }

        /// <summary>
        /// Взятие квадратного корня элементов массива с присваиванием результата другому массиву (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="dest">Результирующий массив</param>
        public static void SqrtOnArray_IPP(float[] source, float[] dest)
        {
            if (source == null || dest == null) throw new Exception("Массив источник или массив цель не создан!");
            // Only the shared prefix of source and dest gets square roots. Longer dest tails are
            // untouched.
            int c = Math.Min(source.Length, dest.Length);
            if (c == 0) return;
            if (c > 5)
                unsafe
                {
                    fixed (float* ptrSrc = &source[0])
                    fixed (float* ptrDst = &dest[0])
                    { IPPSignalProc.ippsSqrt_32f(ptrSrc, ptrDst, c); }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = (float)Math.Sqrt(source[i]);
        }

        /// <summary>
        /// Взятие квадратного корня элементов массива с присваиванием результата исходному (IPP)
        /// </summary>
        /// <param name="srcDst">Источник - цель</param>
        public static void SqrtOnArray_IPP(double[] srcDst)
        {
            // An empty array returns before &srcDst[0] is taken.
            if (srcDst == null) throw new Exception("Массив источник не создан!");
            if (srcDst.Length == 0) return;
            if (srcDst.Length > 5)
                unsafe
                {
                    fixed (double* ptrSrcDst = &srcDst[0])
                    { IPPSignalProc.ippsSqrt_64f_I(ptrSrcDst, srcDst.Length); }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = Math.Sqrt(srcDst[i]);
        }

        /// <summary>
        /// Взятие квадратного корня элементов массива с присваиванием результата другому массиву (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="dest">Результирующий массив</param>
        public static void SqrtOnArray_IPP(double[] source, double[] dest)
        {
            if (source == null || dest == null) throw new Exception("Массив источник или массив цель не создан!");
            // The count is the shorter length of the two arrays, as in the float overload.
            int c = Math.Min(source.Length, dest.Length);
            if (c == 0) return;
            if (c > 5)
                unsafe
                {
                    fixed (double* ptrSrc = &source[0])
                    fixed (double* ptrDst = &dest[0])
                    { IPPSignalProc.ippsSqrt_64f(ptrSrc, ptrDst, c); }
                }
            else
                for (int i = 0; i < c; i++)
                    dest[i] = Math.Sqrt(source[i]);
        }

        /// <summary>
        /// Взятие арктангенса элементов, начиная с заданного (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="index1">Номер элемента массива, с которого осуществяется обработка</param>
        /// <param name="dest">Результирующий массив</param>
        /// <param name="index2">Номер элемента результирующего массива, с которого осуществляется сохранение результата</param>
        /// <param name="count">Количество элементов для обработки</param>
        public static void ArctanOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count)
        {
            if (source == null || dest == null) throw new Exception("Массив источник или массив цель не создан!");
            // A zero count returns first, before the count sign and index checks.
            if (count == 0) return;
            if (count < 0) throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");
            if (index1 < 0 || index2 < 0 || index1 >= source.Length || index2 >= dest.Length) 
                throw new Exception("Один из начальных индексов выходит за границы массива!");
            // Trimming follows the same rule as the other two-index routines. The count ends up no
            // larger than either tail, and it is positive because both indices were checked.
            if (count > source.Length - index1) count = source.Length - index1;
            if (count > dest.Length - index2) count = dest.Length - index2;
            // Arctangent uses IPP above just 3 elements.
            if (count > 3) 
                unsafe
                {
                    fixed (float* ptrSrc = &source[index1])
                    fixed (float* ptrDst = &dest[index2])
                    {IPPSignalProc.ippsArctan_32f(ptrSrc, ptrDst, count);}
                }
            else
            { 
                // The offset between the source and dest positions is taken once. dest[j] reads
                // source[j + shift], so dest[index2] gets atan(source[index1]).
                int shift = index1 - index2;
                for (int i = index2 + count, j = index2; j < i; j++)
                    dest[j] = (float)Math.Atan(source[shift + j]);
            }
        }

        /// <summary>
        /// Взятие арктангенса элементов (IPP)
        /// </summary>
        /// <param name="source">Исходный массив</param>
        /// <param name="dest">Результирующий массив</param>
        public static void ArctanOnArray_IPP(float[] source, float[] dest)
        {
            if (source == null || dest == null) throw new Exception("Массив источник или массив цель не создан!");
            // Only min(source.Length, dest.Length) values are converted, both starting at element
            // 0.
            int c = Math.Min(source.Length, dest.Length);
            if (c == 0) return;
            if (c > 3)
                unsafe
                {
                    fixed (float* ptrSrc = &source[0])
                    fixed (float* ptrDst = &dest[0])
                    {IPPSignalProc.ippsArctan_32f(ptrSrc, ptrDst, c);}
                }
            else 
                for(int i = 0; i < c; i++)
                    dest[i] = (float)Math.Atan(source[i]);
        }        
    }
}

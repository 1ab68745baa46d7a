/*
 * Adds and subtracts float and double sample arrays element by element, and adds or subtracts a
 * scalar constant, through static overloads that write into an existing array instead of returning
 * a new one. Overloads that take a count clip it to what fits in every array from its start index,
 * and they return with no change when nothing is left. Runs longer than a fixed threshold go to
 * native IPP routines through pinned pointers: 70 samples for in-place array operations, 30 for
 * three-array operations and 40 for constants. Shorter runs use a managed loop that computes the
 * same formula. Subtracting a constant reuses the add-constant native routines with the value
 * negated. Errors are raised as plain System.Exception, while the three-array offset overloads
 * return silently on null arrays.
 */
namespace MelraVex.MathLib
{
    #region Using directives

    using System;
    using System.Linq;
    using MelraVex.MathLib.IPPLibrary;

    #endregion

    /// <summary>
    /// Содержит функции выполняющие простейшие операции с сигналами.
    /// </summary>
    public static partial class Basic
    {
        #region

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index1">Начальный индекс сигнала-назначения</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="index2">Начальный индекс сигнала-источника</param>
        /// <param name="count">Количество складываемых отсчетов сигнала</param>
        public static void AddArray_IPP(double[] srcDst, int index1, double[] source, int index2, int count)
        {
            // Null arrays are an error here, but empty arrays are a silent no-op. The three-array
            // offset overloads further down return silently on null instead of throwing.
            if (srcDst == null || source == null)
                throw new Exception("Один из массивов не создан!");

            // Returning on empty arrays comes before the start-index check, so a zero-length array
            // gives a no-op rather than an out-of-range exception for index 0.
            if (srcDst.Length == 0 || source.Length == 0)
                return;

            // Both start indices must address an existing element. After this check each clipped
            // length below is at least 1, so the negative-count exception further down can only
            // come from a negative requested count.
            if ((index1 < 0) || (index2 < 0) || (index1 >= srcDst.Length) || (index2 >= source.Length))
                throw new Exception("Начальный индекс выходит за границы массива!");

            // The requested count is clipped separately against each array's tail, and the smaller
            // result wins. Example: srcDst length 10, index1 7, source length 20, index2 0 and
            // count 5 give dstLength 3 and srcLength 5, so srcDst[7..9] gains source[0..2].
            int dstLength = count;
            int srcLength = count;

            if ((index1 + dstLength) > srcDst.Length)
                dstLength = srcDst.Length - index1;

            if ((index2 + srcLength) > source.Length)
                srcLength = source.Length - index2;

            count = Math.Min(dstLength, srcLength);

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            // Runs longer than 70 samples go to the native in-place add, and shorter runs use the
            // loop below. Both give srcDst[index1 + k] = srcDst[index1 + k] + source[index2 + k]
            // for k from 0 to count - 1.
            if (count > 70)
            {
                unsafe
                {
                    // The fixed statement pins both arrays, so the garbage collector cannot move
                    // them while the native routine reads and writes through the pointers. The
                    // pointers start at the two offsets rather than at element 0.
                    fixed (double* pointerSrc = &source[index2], pointerDst = &srcDst[index1])
                    {
                        IppStatus ippStatus = IPPLibrary.IPPSignalProc.ippsAdd_64f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                int to = index1 + count;
                // index is the fixed distance between source and destination positions, so one
                // loop counter serves both arrays. With index1 7 and index2 0 it is -7, and
                // srcDst[7] pairs with source[0].
                int index = index2 - index1;

                for (int i = index1; i < to; i++)
                {
                    srcDst[i] = srcDst[i] + source[index + i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="count">Количество отсчетов, по которым усредняется сигнал</param>
        public static void AddArray_IPP(double[] srcDst, double[] source, int count)
        {
            // This overload always works from element 0 of both arrays and has no offsets.
            if (source == null || srcDst == null)
                throw new Exception("Массив источник или массив источник-цель не создан!");

            // The empty-array return must precede the fixed statement, because taking the address
            // of element 0 of an empty array throws.
            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // The count is clipped to the shorter array. For example, lengths 100 and 50 with
            // count 80 add 50 samples. A negative count is never raised by this clipping and is
            // rejected just below. A count of zero falls through to the loop, which then does
            // nothing.
            if (count > source.Length) count = source.Length;
            if (count > srcDst.Length) count = srcDst.Length;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // Above 70 samples the native in-place add computes srcDst[i] += source[i], and at 70
            // or below the managed loop does the same.
            if (count > 70)
            {
                unsafe
                {
                    fixed (double* pointerSrc = &source[0], pointerDst = &srcDst[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAdd_64f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    srcDst[i] = srcDst[i] + source[i];
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="source">Сигнал-источник</param>
        public static void AddArray_IPP(double[] srcDst,  double[] source)
        {
            if (source == null || srcDst == null)
                throw new Exception("Массив источник или массив источник-цель не создан!");

            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // With no count argument, every sample of the shorter array is added. Lengths 100 and
            // 80 give 80 and take the native path; lengths 100 and 50 give 50 and use the loop.
            int count = Math.Min(srcDst.Length, source.Length);

            if (count > 70)
            {
                unsafe
                {
                    // Both arrays are pinned at element 0. The empty check above guarantees that
                    // element exists.
                    fixed (double* pointerSrc = &source[0], pointerDst = &srcDst[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAdd_64f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    srcDst[i] = srcDst[i] + source[i];
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddArray_IPP(float[] source1, float[] source2, float[] dest, int count)
        {
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            // A negative count is rejected before the empty-array check, so it throws even when an
            // array is empty. The in-place overloads return on empty arrays first.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (source1.Length == 0 || source2.Length == 0 || dest.Length == 0)
                return;

            // The three Min calls reduce count to the smallest of the requested count and the
            // three lengths. For example, count 100 with lengths 40, 60 and 50 gives 40.
            count = Math.Min(count, source1.Length);
            count = Math.Min(count, source2.Length);
            count = Math.Min(count, dest.Length);

            // Three-array overloads switch to the native routine above 30 samples, not the 70 used
            // by the in-place overloads. A count of zero reaches the loop and writes nothing.
            if (count > 30)
            {
                unsafe
                {
                    fixed (float* pointerSrc1 = &source1[0], pointerSrc2 = &source2[0], pointerDst = &dest[0])
                    {
                        // ippsAdd_32f writes source1[i] + source2[i] into dest[i] for the first
                        // count elements, which is the same formula as the loop below.
                        IppStatus ippStatus = IPPSignalProc.ippsAdd_32f(pointerSrc1, pointerSrc2, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    dest[i] = source1[i] + source2[i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="index1">Начальный индекс первого сигнала-источника</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="index2">Начальный индекс второго сигнала-источника</param>       
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="indexDest">Начальный индекс сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count)
        {
            // In this offset overload, null arrays make the call a silent no-op instead of an
            // exception. Start indices are not range-checked up front.
            if (source1 == null || source2 == null || dest == null)
                return;

            // Only source1 and dest are tested for emptiness. An empty or exhausted source2 is
            // handled below by the copy branch.
            if (source1.Length == 0 || dest.Length == 0)
                return;

            // Each array's usable length starts at the requested count and is cut back to the
            // samples left after its start index, and the smallest of the three becomes the count.
            // Example: source1 length 10 index1 2, source2 length 5 index2 3, dest length 8
            // indexDest 1 and count 6 give lengths 6, 2 and 6, so count is 2.
            int length1 = count, length2 = count, destLength = count;

            if ((index1 + length1) > source1.Length) length1 = source1.Length - index1;
            if ((index2 + length2) > source2.Length) length2 = source2.Length - index2;
            if ((indexDest + destLength) > dest.Length) destLength = dest.Length - indexDest;

            count = Math.Min(length1, length2);
            count = Math.Min(count, destLength);

            // A negative result comes from a negative requested count or from a start index past
            // the end of its array. For example, index2 7 on a 5-element source2 with count 4
            // gives length2 = 5 - 7 = -2, and the call throws.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // When source2 has nothing left from index2, the call copies the source1 run into
            // dest, limited only by source1 and dest. This happens when index2 equals its length,
            // or when source2 is empty and index2 is 0. A requested count of zero also lands here
            // and returns at the next check.
            if (length2 == 0)
            {
                count = Math.Min(length1, destLength);
                if (count == 0) return;
                Array.Copy(source1, index1, dest, indexDest, count);
            }
            else
            {
                if (count == 0)
                    return;

                if (count > 30)
                {
                    unsafe
                    {
                        // All three pointers start at their offsets, so the native add computes
                        // dest[indexDest + k] = source1[index1 + k] + source2[index2 + k].
                        fixed (float* pointerSrc1 = &source1[index1], pointerSrc2 = &source2[index2], pointerDst = &dest[indexDest])
                        {
                            IppStatus ippStatus = IPPSignalProc.ippsAdd_32f(pointerSrc1, pointerSrc2, pointerDst, count);
                        }
                    }
                }
                else
                {
                    // iIndex and j are the offsets of the two sources relative to dest, so one
                    // counter running over dest indexes all three arrays. With the example values,
                    // to is 3, iIndex is 1 and j is 2. That gives dest[1] = source1[2] +
                    // source2[3] and dest[2] = source1[3] + source2[4].
                    int to = indexDest + count, iIndex = index1 - indexDest, j = index2 - indexDest;

                    for (int i = indexDest; i < to; i++)
                    {
                        dest[i] = source1[iIndex + i] + source2[j + i];
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddArray_IPP(double[] source1, double[] source2, double[] dest, int count)
        {
            // Same checks and clipping as the float three-array overload above, with double
            // samples and the 64-bit native add.
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (source1.Length == 0 || source2.Length == 0 || dest.Length == 0)
                return;

            // For example, count 0 passes validation and stays 0, so the loop branch runs no
            // iterations. Count 50 with lengths 45, 60 and 70 gives 45 and takes the native path.
            count = Math.Min(count, source1.Length);
            count = Math.Min(count, source2.Length);
            count = Math.Min(count, dest.Length);

            if (count > 30)
            {
                unsafe
                {
                    fixed (double* pointerSrc1 = &source1[0], pointerSrc2 = &source2[0], pointerDst = &dest[0])
                    {
                        // Pointers are taken at element 0 of each array, so this overload cannot
                        // start partway into any array.
                        IppStatus ippStatus = IPPSignalProc.ippsAdd_64f(pointerSrc1, pointerSrc2, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    dest[i] = source1[i] + source2[i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное сложение отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="index1">Начальный индекс первого сигнала-источника</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="index2">Начальный индекс второго сигнала-источника</param>       
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="indexDest">Начальный индекс сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count)
        {
            // Mirrors the float offset overload: null arrays return silently, an exhausted source2
            // turns the call into a copy of source1, and a start index beyond its array surfaces
            // as the negative-count exception.
            if (source1 == null || source2 == null || dest == null)
                return;

            if (source1.Length == 0 || dest.Length == 0)
                return;

            int length1 = count, length2 = count, destLength = count;

            // Example: source1 length 4 index1 1, source2 length 20 index2 0, dest length 6
            // indexDest 2 and count 10. The clipped lengths are 3, 10 and 4, so count becomes 3.
            if ((index1 + length1) > source1.Length) length1 = source1.Length - index1;
            if ((index2 + length2) > source2.Length) length2 = source2.Length - index2;
            if ((indexDest + destLength) > dest.Length) destLength = dest.Length - indexDest;

            count = Math.Min(length1, length2);
            count = Math.Min(count, destLength);

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (length2 == 0)
            {
                count = Math.Min(length1, destLength);
                if (count == 0) return;
                // Here dest receives an unmodified copy of the source1 run, over the smaller of
                // its clipped length and dest's.
                Array.Copy(source1, index1, dest, indexDest, count);
            }
            else
            {
                if (count == 0)
                    return;

                if (count > 30)
                {
                    unsafe
                    {
                        // Each pointer is taken at its own start offset, so the native routine
                        // sees three aligned runs of count elements.
                        fixed (double* pointerSrc1 = &source1[index1], pointerSrc2 = &source2[index2], pointerDst = &dest[indexDest])
                        {
                            IppStatus ippStatus = IPPSignalProc.ippsAdd_64f(pointerSrc1, pointerSrc2, pointerDst, count);
                        }
                    }
                }
                else
                {
                    // With the example values, to is 5, iIndex is -1 and j is -2. dest[2] =
                    // source1[1] + source2[0] through dest[4] = source1[3] + source2[2].
                    int to = indexDest + count, iIndex = index1 - indexDest, j = index2 - indexDest;

                    for (int i = indexDest; i < to; i++)
                    {
                        dest[i] = source1[iIndex + i] + source2[j + i];
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index1">Начальный индекс сигнала-назначения</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="index2">Начальный индекс сигнала-источника</param>
        /// <param name="count">Количество усредняемых отсчетов сигнала</param>
        public static void SubArray_IPP(float[] srcDst, int index1, float[] source, int index2, int count)
        {
            // Float counterpart of the offset in-place add, but it subtracts: srcDst[index1 + k]
            // becomes srcDst[index1 + k] minus source[index2 + k].
            if (srcDst == null || source == null)
                throw new Exception("Один из массивов не создан!");

            if (srcDst.Length == 0 || source.Length == 0)
                return;

            if ((index1 < 0) || (index2 < 0) || (index1 >= srcDst.Length) || (index2 >= source.Length))
                throw new Exception("Начальный индекс выходит за границы массива!");

            // Example: srcDst length 50 index1 10, source length 30 index2 25 and count 20 give
            // dstLength 20 and srcLength 5, so only 5 samples are processed.
            int dstLength = count;
            int srcLength = count;

            if ((index1 + dstLength) > srcDst.Length) dstLength = srcDst.Length - index1;

            if ((index2 + srcLength) > source.Length) srcLength = source.Length - index2;

            count = Math.Min(dstLength, srcLength);

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            // In IPP, ippsSub_32f_I subtracts the elements at the first pointer from those at the
            // second in place. Source is therefore passed first to match the loop's srcDst minus
            // source.
            if (count > 70)
            {
                unsafe
                {
                    fixed (float* pointerSrc = &source[index2], pointerDst = &srcDst[index1])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsSub_32f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                int to = index1 + count;
                // In the example, index is 15, so srcDst[10] -= source[25] through srcDst[14] -=
                // source[29].
                int index = index2 - index1;

                for (int i = index1; i < to; i++)
                {
                    srcDst[i] = srcDst[i] - source[index + i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubArray_IPP(float[] srcDst, float[] source, int count)
        {
            if (source == null || srcDst == null)
                throw new Exception("Массив источник или массив источник-цель не создан!");

            // Empty arrays return here, before the fixed statement takes the address of element 0.
            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // Clipping only lowers a count that exceeds a length. A negative count stays negative
            // and throws, and zero passes through to a loop with no iterations.
            if (count > source.Length) count = source.Length;
            if (count > srcDst.Length) count = srcDst.Length;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count > 70)
            {
                unsafe
                {
                    fixed (float* pointerSrc = &source[0], pointerDst = &srcDst[0])
                    {
                        // Both runs start at element 0, and the result replaces the first count
                        // samples of srcDst.
                        IppStatus ippStatus = IPPSignalProc.ippsSub_32f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    srcDst[i] = srcDst[i] - source[i];
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="source">Сигнал-источник</param>
        public static void SubArray_IPP(float[] srcDst,  float[] source)
        {
            // The null check is made here because Math.Min reads both Length properties before the
            // delegated overload could reject a null array.
            if (source == null || srcDst == null)
                throw new Exception("Массив источник или массив источник-цель не создан!");

            // The count passed is already the shorter length, so the delegated clipping never
            // changes it. Empty arrays give 0 and return inside that overload.
            SubArray_IPP(srcDst, source, Math.Min(srcDst.Length, source.Length));
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="dest">Сигнал-назначение</param>
        public static void SubArray_IPP(float[] source1, float[] source2, float[] dest)
        {
            // With no count parameter, every sample up to the shortest of the three arrays is
            // processed.
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            if (source1.Length == 0 || source2.Length == 0 || dest.Length == 0)
                return;

            // For example, lengths 64, 100 and 32 give count 32, which is above 30 and so takes
            // the native path.
            int count = source1.Length;
            count = Math.Min(count, source2.Length);
            count = Math.Min(count, dest.Length);

            if (count > 30)
            {
                unsafe
                {
                    fixed (float* pointerSrc1 = &source1[0], pointerSrc2 = &source2[0], pointerDst = &dest[0])
                    {
                        // IPP's ippsSub_32f subtracts its first source from its second. Passing
                        // source2 first therefore gives dest[i] = source1[i] - source2[i], the
                        // same as the loop.
                        IppStatus ippStatus = IPPSignalProc.ippsSub_32f(pointerSrc2, pointerSrc1, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    dest[i] = source1[i] - source2[i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="index1">Начальный индекс первого сигнала-источника</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="index2">Начальный индекс второго сигнала-источника</param>       
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="indexDest">Начальный индекс сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubArray_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int indexDest, int count)
        {
            // Follows the offset add overloads: silent return on null, no up-front index check,
            // and the same three-way clipping of count.
            if (source1 == null || source2 == null || dest == null)
                return;

            if (source1.Length == 0 || dest.Length == 0)
                return;

            int length1 = count, length2 = count, destLength = count;

            if ((index1 + length1) > source1.Length) length1 = source1.Length - index1;
            if ((index2 + length2) > source2.Length) length2 = source2.Length - index2;
            if ((indexDest + destLength) > dest.Length) destLength = dest.Length - indexDest;

            count = Math.Min(length1, length2);
            count = Math.Min(count, destLength);

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // When source2 is exhausted at index2, dest receives a copy of the source1 run and
            // nothing is subtracted.
            if (length2 == 0)
            {
                count = Math.Min(length1, destLength);
                if (count == 0) return;
                Array.Copy(source1, index1, dest, indexDest, count);
            }
            else
            {
                if (count == 0)
                    return;

                if (count > 30)
                {
                    unsafe
                    {
                        fixed (float* pointerSrc1 = &source1[index1], pointerSrc2 = &source2[index2], pointerDst = &dest[indexDest])
                        {
                            // The operands are swapped as in the three-array overload, so the
                            // native path also computes source1 minus source2.
                            IppStatus ippStatus = IPPSignalProc.ippsSub_32f(pointerSrc2, pointerSrc1, pointerDst, count);
                        }
                    }
                }
                else
                {
                    // Example: index1 0, index2 4, indexDest 2 and count 3 give to 5, iIndex -2
                    // and j 2. So dest[2] = source1[0] - source2[4] through dest[4] = source1[2] -
                    // source2[6].
                    int to = indexDest + count, iIndex = index1 - indexDest, j = index2 - indexDest;

                    for (int i = indexDest; i < to; i++)
                    {
                        dest[i] = source1[iIndex + i] - source2[j + i];
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index1">Начальный индекс сигнала-назначения</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="index2">Начальный индекс сигнала-источника</param>
        /// <param name="count">Количество усредняемых отсчетов сигнала</param>
        public static void SubArray_IPP(double[] srcDst, int index1, double[] source, int index2, int count)
        {
            // Double counterpart of the float offset in-place subtraction, with the same 70-sample
            // switch to the native routine.
            if (srcDst == null || source == null)
                throw new Exception("Один из массивов не создан!");

            if (srcDst.Length == 0 || source.Length == 0)
                return;

            // Because of this check, index1 equal to srcDst.Length throws rather than giving an
            // empty run.
            if ((index1 < 0) || (index2 < 0) || (index1 >= srcDst.Length) || (index2 >= source.Length))
                throw new Exception("Начальный индекс выходит за границы массива!");

            int dstLength = count;
            int srcLength = count;

            if ((index1 + dstLength) > srcDst.Length) dstLength = srcDst.Length - index1;

            if ((index2 + srcLength) > source.Length) srcLength = source.Length - index2;

            count = Math.Min(dstLength, srcLength);

            // Since both indices were validated above, this fires only for a negative requested
            // count.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            if (count > 70)
            {
                unsafe
                {
                    fixed (double* pointerSrc = &source[index2], pointerDst = &srcDst[index1])
                    {
                        // ippsSub_64f_I takes source first and srcDst second, so each srcDst
                        // element loses the matching source element.
                        IppStatus ippStatus = IPPSignalProc.ippsSub_64f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                int to = index1 + count;
                // index maps a destination position to its source position. With index1 3 and
                // index2 8 it is 5, so srcDst[3] pairs with source[8].
                int index = index2 - index1;

                for (int i = index1; i < to; i++)
                {
                    srcDst[i] = srcDst[i] - source[index + i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="source">Сигнал-источник</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubArray_IPP(double[] srcDst, double[] source, int count)
        {
            if (source == null || srcDst == null)
                throw new Exception("Массив источник или массив источник-цель не создан!");

            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // For example, lengths 30 and 90 with count 200 clip to 30, which is below 70 and so
            // runs in the managed loop.
            if (count > source.Length) count = source.Length;
            if (count > srcDst.Length) count = srcDst.Length;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count > 70)
            {
                unsafe
                {
                    fixed (double* pointerSrc = &source[0], pointerDst = &srcDst[0])
                    {
                        // Both runs start at element 0; the empty check above guarantees that
                        // element exists.
                        IppStatus ippStatus = IPPSignalProc.ippsSub_64f_I(pointerSrc, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    srcDst[i] = srcDst[i] - source[i];
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="dest">Сигнал-назначение</param>
        public static void SubArray_IPP(double[] source1, double[] source2, double[] dest)
        {
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            if (source1.Length == 0 || source2.Length == 0 || dest.Length == 0)
                return;

            // The count is the shortest of the three lengths. For example, lengths 31, 31 and 40
            // give 31, which is just over the 30-sample switch.
            int count = source1.Length;
            count = Math.Min(count, source2.Length);
            count = Math.Min(count, dest.Length);

            if (count > 30)
            {
                unsafe
                {
                    fixed (double* pointerSrc1 = &source1[0], pointerSrc2 = &source2[0], pointerDst = &dest[0])
                    {
                        // source2 is passed first because IPP subtracts its first operand from its
                        // second, giving source1 minus source2 as in the loop.
                        IppStatus ippStatus = IPPSignalProc.ippsSub_64f(pointerSrc2, pointerSrc1, pointerDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    dest[i] = source1[i] - source2[i];
                }
            }
        }

        /// <summary>
        /// Выполняет поэлементное вычитание отсчетов сигналов.
        /// </summary>
        /// <param name="source1">Первый сигнал-источник</param>
        /// <param name="index1">Начальный индекс первого сигнала-источника</param>
        /// <param name="source2">Второй сигнал-источник</param>
        /// <param name="index2">Начальный индекс второго сигнала-источника</param>       
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="indexDest">Начальный индекс сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubArray_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int indexDest, int count)
        {
            // Mirrors the float offset subtraction: null arrays return silently, and an exhausted
            // source2 leads to a plain copy of source1.
            if (source1 == null || source2 == null || dest == null)
                return;

            if (source1.Length == 0 || dest.Length == 0)
                return;

            int length1 = count, length2 = count, destLength = count;

            if ((index1 + length1) > source1.Length) length1 = source1.Length - index1;
            if ((index2 + length2) > source2.Length) length2 = source2.Length - index2;
            // If indexDest is the last element of a 10-element dest and count is 5, destLength
            // becomes 1, so at most one sample is written.
            if ((indexDest + destLength) > dest.Length) destLength = dest.Length - indexDest;

            count = Math.Min(length1, length2);
            count = Math.Min(count, destLength);

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // With no source2 samples available, the source1 run is copied into dest unchanged.
            if (length2 == 0)
            {
                count = Math.Min(length1, destLength);
                if (count == 0) return;
                Array.Copy(source1, index1, dest, indexDest, count);
            }
            else
            {
                if (count == 0)
                    return;

                if (count > 30)
                {
                    unsafe
                    {
                        fixed (double* pointerSrc1 = &source1[index1], pointerSrc2 = &source2[index2], pointerDst = &dest[indexDest])
                        {
                            // The operands are again passed in swapped order so that dest receives
                            // source1 minus source2.
                            IppStatus ippStatus = IPPSignalProc.ippsSub_64f(pointerSrc2, pointerSrc1, pointerDst, count);
                        }
                    }
                }
                else
                {
                    // iIndex and j shift the dest counter onto the two source arrays, so to, the
                    // end bound in dest, alone controls the loop.
                    int to = indexDest + count, iIndex = index1 - indexDest, j = index2 - indexDest;

                    for (int i = indexDest; i < to; i++)
                    {
                        dest[i] = source1[iIndex + i] - source2[j + i];
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        public static void AddConst_IPP(float val, float[] srcDst)
        {
            // Every element of srcDst is shifted by val in place.
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // Empty arrays return here, before the address of element 0 is taken.
            if (srcDst.Length == 0)
                return;

            // Arrays longer than 40 samples use the native in-place add-constant routine, and
            // shorter ones use the loop.
            if (srcDst.Length > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrcDst = &srcDst[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(val, pointerSrcDst, srcDst.Length);
                    }
                }
            }
            else
            {
                for (int i = 0; i < srcDst.Length; i++)
                {
                    srcDst[i] = srcDst[i] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(float val, float[] srcDst, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // A negative count is rejected before clipping, so it throws even on an empty array.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // An empty array clips count to 0, so the following return also covers empty arrays
            // before element 0's address is taken. Length 30 with count 50 gives 30, which stays
            // in the loop.
            if (count > srcDst.Length)
                count = srcDst.Length;

            if (count == 0)
                return;

            if (count > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrcDst = &srcDst[0])
                    {
                        // The native routine adds val to the first count elements, counted from
                        // element 0.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    srcDst[i] = srcDst[i] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index">Индекс начала сигнала</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(float val, float[] srcDst, int index, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            // A zero count returns before the negative-count and index checks, so count 0 with an
            // out-of-range index is accepted silently.
            if (srcDst.Length == 0 || count == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // After this check srcDst.Length - index is at least 1. For example, length 100, index
            // 90 and count 30 clip to 10.
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > srcDst.Length - index)
                count = srcDst.Length - index;

            if (count > 40)
            {
                unsafe
                {
                    // The pointer starts at index, so the native routine touches only elements
                    // from index on.
                    fixed (float* pointerSrcDst = &srcDst[index])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                // i holds the end bound index + count and j walks from index up to it. With index
                // 90 and count 10, j runs from 90 to 99.
                for (int i = index + count, j = index; j < i; j++)
                {
                    srcDst[j] = srcDst[j] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        public static void AddConst_IPP(double val, double[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // Empty arrays return here, before the fixed statement needs element 0.
            if (srcDst.Length == 0)
                return;

            // Arrays longer than 40 samples go to the 64-bit native routine, and the rest to the
            // loop.
            if (srcDst.Length > 40)
            {
                unsafe
                {
                    fixed (double* pointerSrcDst = &srcDst[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_64f_I(val, pointerSrcDst, srcDst.Length);
                    }
                }
            }
            else
            {
                for (int i = 0; i < srcDst.Length; i++)
                {
                    srcDst[i] = srcDst[i] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(double val, double[] srcDst, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // A negative count throws before clipping, even for an empty array.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // Clipping to the length also turns an empty array into count 0, so the next return
            // guards the fixed statement. Length 60 with count 45 keeps 45 and takes the native
            // path.
            if (count > srcDst.Length)
                count = srcDst.Length;

            if (count == 0)
                return;

            if (count > 40)
            {
                unsafe
                {
                    fixed (double* pointerSrcDst = &srcDst[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_64f_I(val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    srcDst[i] = srcDst[i] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index">Индекс начала сигнала</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(double val, double[] srcDst, int index, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            // Zero count returns ahead of the index check, so any index is accepted when nothing
            // is to be processed.
            if (srcDst.Length == 0 || count == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // Once index addresses an element, the clipped count is at least 1.
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > srcDst.Length - index)
                count = srcDst.Length - index;

            if (count > 40)
            {
                unsafe
                {
                    // The pinned pointer starts at index, so elements before it are left
                    // untouched.
                    fixed (double* pointerSrcDst = &srcDst[index])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_64f_I(val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                // j runs from index to the end bound i = index + count. With index 5 and count 3,
                // elements 5, 6 and 7 are shifted.
                for (int i = index + count, j = index; j < i; j++)
                {
                    srcDst[j] = srcDst[j] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="source">Первый сигнал-источник</param>
        /// <param name="index1">Индекс начала сигнала-источника</param>
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="index2">Индекс начала сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count)
        {
            // Reads from source and writes source[index1 + k] + val into dest[index2 + k]. Source
            // is left unchanged unless dest is the same array.
            if (source == null)
                throw new Exception("Массив не создан!");

            // An empty source returns here even when count is positive.
            if (source.Length == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            // Both start indices must address existing elements, so each clipped length below
            // stays at least 1.
            if ((index1 < 0) || (index2 < 0) || (index1 >= source.Length) || (index2 >= dest.Length))
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            // Example: source length 50 index1 45, dest length 100 index2 0 and count 20 clip to
            // 5.
            if (count > source.Length - index1)
                count = source.Length - index1;

            if (count > dest.Length - index2)
                count = dest.Length - index2;

            if (count > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrc = &source[index1], pointerDst = &dest[index2])
                    {
                        // ippsAddC_32f reads from the source pointer and writes the shifted values
                        // through the dest pointer, so the two arrays stay separate runs.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f(pointerSrc, val, pointerDst, count);
                    }
                }
            }
            else
            {
                // index is the source offset relative to dest. In the example it is 45, so dest[0]
                // = source[45] + val through dest[4] = source[49] + val.
                int to = index2 + count, index = index1 - index2;

                for (int i = index2; i < to; i++)
                {
                    dest[i] = source[index + i] + val;
                }
            }
        }

        /// <summary>
        /// Добавляет постоянное значение к отсчетам сигнала.
        /// </summary>
        /// <param name="val">Добавляемая величина</param>
        /// <param name="source">Первый сигнал-источник</param>
        /// <param name="index1">Индекс начала сигнала-источника</param>
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="index2">Индекс начала сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void AddConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count)
        {
            // Double counterpart of the source-to-dest add-constant overload. It applies the same
            // checks in the same order and uses a 40-sample switch.
            if (source == null)
                throw new Exception("Массив не создан!");

            if (source.Length == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            if ((index1 < 0) || (index2 < 0) || (index1 >= source.Length) || (index2 >= dest.Length))
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            // Example: source length 20 index1 0, dest length 12 index2 4 and count 30 clip first
            // to 20 and then to 8.
            if (count > source.Length - index1)
                count = source.Length - index1;

            if (count > dest.Length - index2)
                count = dest.Length - index2;

            if (count > 40)
            {
                unsafe
                {
                    fixed (double* pointerSrc = &source[index1], pointerDst = &dest[index2])
                    {
                        // ippsAddC_64f reads from the source pointer and writes through the dest
                        // pointer.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_64f(pointerSrc, val, pointerDst, count);
                    }
                }
            }
            else
            {
                // With the example values, to is 12 and index is -4, so dest[4] = source[0] + val
                // through dest[11] = source[7] + val.
                int to = index2 + count, index = index1 - index2;

                for (int i = index2; i < to; i++)
                {
                    dest[i] = source[index + i] + val;
                }
            }
        }

        /// <summary>
        /// Вычитает постоянное значение из отсчетов сигнала.
        /// </summary>
        /// <param name="val">Вычитаемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        public static void SubConst_IPP(float val, float[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // Empty arrays return before element 0's address is taken.
            if (srcDst.Length == 0)
                return;

            if (srcDst.Length > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrcDst = &srcDst[0])
                    {
                        // Negating val turns the native add-constant routine into subtraction,
                        // matching the loop's srcDst[i] - val.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(-val, pointerSrcDst, srcDst.Length);
                    }
                }
            }
            else
            {
                for (int i = 0; i < srcDst.Length; i++)
                {
                    srcDst[i] = srcDst[i] - val;
                }
            }
        }

        /// <summary>
        /// Вычитает постоянное значение из отсчетов сигнала.
        /// </summary>
        /// <param name="val">Вычитаемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubConst_IPP(float val, float[] srcDst, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // A negative count is rejected before clipping.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // An empty array clips count to 0 and returns, before the fixed statement. Length 200
            // with count 50 gives 50 and takes the native path.
            if (count > srcDst.Length) count = srcDst.Length;
            if (count == 0) return;

            if (count > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrcDst = &srcDst[0])
                    {
                        // Negated val again lets the add-constant routine perform the subtraction
                        // on the first count elements.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(-val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    srcDst[i] = srcDst[i] - val;
                }
            }
        }

        /// <summary>
        /// Вычитает постоянное значение из отсчетов сигнала.
        /// </summary>
        /// <param name="val">Вычитаемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        /// <param name="index">Индекс начала сигнала</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubConst_IPP(float val, float[] srcDst, int index, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            if (srcDst.Length == 0)
                return;

            // Zero count returns before the negative-count and index checks, so the index is not
            // validated in that case.
            if (count == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // With index inside the array, the clipped count below is at least 1. For example,
            // length 64, index 60 and count 10 clip to 4.
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > srcDst.Length - index)
                count = srcDst.Length - index;

            if (count > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrcDst = &srcDst[index])
                    {
                        // The pointer starts at index, and the negated value makes the native add
                        // subtract val from each element of the run.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f_I(-val, pointerSrcDst, count);
                    }
                }
            }
            else
            {
                // i is the end bound index + count and j walks from index to it. In the example,
                // elements 60 to 63 lose val.
                for (int i = index + count, j = index; j < i; j++)
                {
                    srcDst[j] = srcDst[j] - val;
                }
            }
        }

        /// <summary>
        /// Вычитает постоянное значение из отсчетов сигнала.
        /// </summary>
        /// <param name="val">Вычитаемая величина</param>
        /// <param name="source">Первый сигнал-источник</param>
        /// <param name="index1">Индекс начала сигнала-источника</param>
        /// <param name="dest">Сигнал-назначение</param>
        /// <param name="index2">Индекс начала сигнала-назначения</param>
        /// <param name="count">Количество обрабатываемых отсчетов сигнала</param>
        public static void SubConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count)
        {
            if (source == null)
                throw new Exception("Массив не создан!");

            if (source.Length == 0)
                return;

            // Zero count returns before the negative check and before the start indices are
            // examined.
            if (count == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if ((index1 < 0) || (index2 < 0) || (index1 >= source.Length) || (index2 >= dest.Length))
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            // Count is clipped against both tails. For example, source length 10 index1 6, dest
            // length 8 index2 5 and count 9 give 4 and then 3.
            if (count > source.Length - index1) count = source.Length - index1;
            if (count > dest.Length - index2) count = dest.Length - index2;

            if (count > 40)
            {
                unsafe
                {
                    fixed (float* pointerSrc = &source[index1], pointerDst = &dest[index2])
                    {
                        // The native call receives -val, so dest gets source minus val, as in the
                        // loop.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_32f(pointerSrc, -val, pointerDst, count);
                    }
                }
            }
            else
            {
                // In the example, index is 1, so dest[5] = source[6] - val through dest[7] =
                // source[8] - val.
                int to = index2 + count, index = index1 - index2;

                for (int i = index2; i < to; i++)
                {
                    dest[i] = source[index + i] - val;
                }
            }
        }

        /// <summary>
        /// Вычитает постоянное значение из отсчетов сигнала.
        /// </summary>
        /// <param name="val">Вычитаемая величина</param>
        /// <param name="srcDst">Сигнал-источник и сигнал-назначение</param>
        public static void SubConst_IPP(double val, double[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // Empty arrays return here, before the fixed statement needs element 0.
            if (srcDst.Length == 0)
                return;

            // Whole-array subtraction switches to the native routine above 40 samples, like the
            // other constant overloads.
            if (srcDst.Length > 40)
            {
                unsafe
                {
                    fixed (double* pointerSrcDst = &srcDst[0])
                    {
                        // Negating val lets the 64-bit add-constant routine subtract val from
                        // every element in place, the same result the loop computes.
                        IppStatus ippStatus = IPPSignalProc.ippsAddC_64f_I(-val, pointerSrcDst, srcDst.Length);
                    }
                }
            }
            else
            {
                for (int i = 0; i < srcDst.Length; i++)
                {
                    srcDst[i] = srcDst[i] - val;
                }
            }
        }

        #endregion
    }
}

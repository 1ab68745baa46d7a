using System;
using System.Linq;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib
{
    public static partial class Basic
    {

        #region Arctan
        /// <summary>
        /// Оставляет в массиве только арктангенсы
        /// </summary>
        /// <param name="srcDst">массив, арктангенсы которого надо получить</param>
        /// <param name="index">начальный индекс массива source с которого начинаются обрабатываемые элементы</param>
        /// <param name="count">кол-во обрабатываемых элементов</param>
        public static void ArctanOnArray_IPP(float[] srcDst, int index, int count)
        {
            // The null check must come first, because every later check reads srcDst.Length.
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // A zero count returns before the index check, so any index is accepted when there is
            // nothing to do.
            if (count == 0)
                return;
            if (count < 0)
                throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            // A count that runs past the end is cut to the tail rather than rejected. For example,
            // with Length = 10, index = 7 and count = 5, three elements are processed.
            if (count > srcDst.Length - index)
                count = srcDst.Length - index;



            // Four or more elements go to IPP; fewer are handled by the Math.Atan loop. Results
            // can differ slightly between the two paths.
            if (count > 3) //начиная с 4 проходов дешевле применить IPP
                unsafe
                {
                    // Pinning keeps the garbage collector from moving the array while the native
                    // code holds the pointer. Taking &srcDst[index] relies on the index check
                    // above.
                    fixed (float* pSrcDst = &srcDst[index])
                    {
                        IppStatus res = IPPSignalProc.ippsArctan_32f_I(pSrcDst, count);
                    }
                }
            else
                for (int i = index + count, j = index; j < i; j++)
                    srcDst[j] = (float)Math.Atan(srcDst[j]);
        }

        /// <summary>
        /// Оставляет в массиве только арктангенсы
        /// </summary>
        /// <param name="srcDst">массив, арктангенсы которого надо получить</param>
        public static void ArctanOnArray_IPP(float[] srcDst)
        {
            // The null check must come first, because every later check reads srcDst.Length.
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            // The count here is always the whole array.
            int count = srcDst.Length;
            if (count == 0)
                return;
            // The same threshold as the ranged overload applies: four or more elements go to IPP.
            if (count > 3) //начиная с 4 проходов дешевле применить IPP
                unsafe
                {
                    // The array is pinned for the native call, and the pointer is taken at element
                    // 0, which exists because the empty case has already returned.
                    fixed (float* pSrcDst = &srcDst[0])
                    {
                        IppStatus res = IPPSignalProc.ippsArctan_32f_I(pSrcDst, count);
                    }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = (float)Math.Atan(srcDst[i]);
        }
        #endregion


        #region Sqr

        /// <summary>
        /// Возводит элементы массива в квадрат: dest=src^2
        /// </summary>
        /// <param name="source">источник</param>
        /// <param name="index1">индекс источника с которого начинается обработка</param>
        /// <param name="dest">цель</param>
        /// <param name="index2">индекс цели с которого начинается обработка</param>
        /// <param name="count">число обрабатываемых элементов</param>
        public static void SqrOnArray_IPP(float[] source, int index1, float[] dest, int index2, int count)
        {
            // The null check must run before any Length is read.
            if (source == null || dest == null)
                throw new Exception("Массив-источник или массив-цель не создан!");
            // An empty array or a zero count returns before the index checks, so an out-of-range
            // index is not reported in those cases.
            if (source.Length == 0 || dest.Length == 0 || count == 0)
                return;
            if (index1 < 0 || index1 >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива-источника!");
            if (index2 < 0 || index2 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // The count is first trimmed to fit the source and then the destination, so the
            // smaller room wins. For example, with source.Length = 10, index1 = 8 and count = 5,
            // count becomes 2.
            if (count > source.Length - index1)
                count = source.Length - index1;
            if (count > dest.Length - index2)
                count = dest.Length - index2;


            // Above 30 elements IPP is used; 30 or fewer are squared in managed code.
            if (count > 30)//Прогоны: 31
                unsafe
                {
                    // Both arrays are pinned at their start indices for as long as the native call
                    // runs. The index checks above keep these element references valid.
                    fixed (float* pSource = &source[index1])
                    {
                        fixed (float* pDest = &dest[index2])
                        {
                            IppStatus res = IPPSignalProc.ippsSqr_32f(pSource, pDest, count);
                        }
                    }
                }
            else
            {
                // The offset del maps each destination index to its source index. For example,
                // with index1 = 5 and index2 = 2, dest[2] = source[5]^2.
                int del = index1 - index2;
                for (int i = index2 + count, j = index2; j < i; j++)
                    dest[j] = source[del + j] * source[del + j];

            }
        }


        /// <summary>
        /// Возводит элементы массива в квадрат: dest=src^2
        /// </summary>
        /// <param name="source">источник</param>
        /// <param name="dest">цель</param>
        public static void SqrOnArray_IPP(float[] source, float[] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Массив-источник или массив-цель не создан!");
            if (source.Length == 0 || dest.Length == 0)
                return;

            // Only the common prefix of the two arrays is squared; the rest of the longer array is
            // left untouched.
            int n = Math.Min(source.Length, dest.Length);
            if (n > 30)//Прогоны: 31
                unsafe
                {
                    fixed (float* pSource = &source[0])
                    {
                        fixed (float* pDest = &dest[0])
                        {
                            IppStatus res = IPPSignalProc.ippsSqr_32f(pSource, pDest, n);
                        }
                    }
                }
            else
                for (int i = 0; i < n; i++)
                    dest[i] = source[i] * source[i];
        }


        /// <summary>
        /// Возводит элементы массива в квадрат: srcDst=srcDst^2
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        /// <param name="index">индекс источника с которого начинается обработка</param>
        /// <param name="count">число обрабатываемых отсчетов</param>
        public static void SqrOnArray_IPP(float[] srcDst, int index, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            // An empty array or a zero count returns before the index check.
            if (srcDst.Length == 0 || count == 0)
                return;
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // An overlong count is cut to the tail of the array instead of throwing.
            if (count > srcDst.Length - index)
                count = srcDst.Length - index;


            if (count > 30)//Прогоны: 31
                unsafe
                {
                    fixed (float* pSrcDst = &srcDst[index])
                    {
                        IppStatus res = IPPSignalProc.ippsSqr_32f_I(pSrcDst, count);
                    }
                }
            else
                for (int i = index + count, j = index; j < i; j++)
                    srcDst[j] = srcDst[j] * srcDst[j];

        }


        /// <summary>
        /// Возводит элементы массива в квадрат: srcDst=srcDst^2
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        public static void SqrOnArray_IPP(float[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0)
                return;

            // The full-array overload uses the same threshold of 30 elements as the ranged ones.
            if (srcDst.Length > 30)//Прогоны: 31
                unsafe
                {
                    fixed (float* pSrcDst = &srcDst[0])
                    {
                        IppStatus res = IPPSignalProc.ippsSqr_32f_I(pSrcDst, srcDst.Length);
                    }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = srcDst[i] * srcDst[i];

        }


        /// <summary>
        /// Возводит элементы массива в квадрат: dest=src^2
        /// </summary>
        /// <param name="source">источник</param>
        /// <param name="index1">индекс источника с которого начинается обработка</param>
        /// <param name="dest">цель</param>
        /// <param name="index2">индекс цели с которого начинается обработка</param>
        /// <param name="count">число отсчетов</param>
        public static void SqrOnArray_IPP(double[] source, int index1, double[] dest, int index2, int count)
        {
            if (source == null || dest == null)
                throw new Exception("Массив-источник или массив-цель не создан!");
            // An empty array or a zero count returns before the index checks, so an out-of-range
            // index is not reported in those cases.
            if (source.Length == 0 || dest.Length == 0 || count == 0)
                return;
            if (index1 < 0 || index1 >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива-источника!");
            if (index2 < 0 || index2 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // The count is trimmed to fit the source and then the destination. For example, with
            // dest.Length = 6, index2 = 4 and count = 5, count becomes 2.
            if (count > source.Length - index1)
                count = source.Length - index1;
            if (count > dest.Length - index2)
                count = dest.Length - index2;


            if (count > 30)//Прогоны: 31
                unsafe
                {
                    // Both arrays are pinned at their start indices while the native call runs.
                    fixed (double* pSource = &source[index1])
                    {
                        fixed (double* pDest = &dest[index2])
                        {
                            IppStatus res = IPPSignalProc.ippsSqr_64f(pSource, pDest, count);
                        }
                    }
                }
            else
            {
                // The offset del maps each destination index to its source index. For example,
                // with index1 = 5 and index2 = 2, dest[2] = source[5]^2.
                int del = index1 - index2;
                for (int i = index2 + count, j = index2; j < i; j++)
                    dest[j] = source[del + j] * source[del + j];

            }
        }


        /// <summary>
        /// Возводит элементы массива в квадрат: dest=src^2
        /// </summary>
        /// <param name="source">источник</param>
        /// <param name="dest">цель</param>
        public static void SqrOnArray_IPP(double[] source, double[] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Массив-источник или массив-цель не создан!");
            if (source.Length == 0 || dest.Length == 0)
                return;

            // Only the common prefix of the two arrays is squared; the rest of the longer array is
            // left untouched.
            int n = Math.Min(source.Length, dest.Length);
            if (n > 30)//Прогоны: 31
                unsafe
                {
                    fixed (double* pSource = &source[0])
                    {
                        fixed (double* pDest = &dest[0])
                        {
                            IppStatus res = IPPSignalProc.ippsSqr_64f(pSource, pDest, n);
                        }
                    }
                }
            else
                for (int i = 0; i < n; i++)
                    dest[i] = source[i] * source[i];
        }


        /// <summary>
        /// Возводит элементы массива в квадрат: srcDst=srcDst^2
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        /// <param name="index">индекс источника с которого начинается обработка</param>
        /// <param name="count">число обрабатываемых отсчетов</param>
        public static void SqrOnArray_IPP(double[] srcDst, int index, int count)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            // An empty array or a zero count returns before the index check.
            if (srcDst.Length == 0 || count == 0)
                return;
            if (index < 0 || index >= srcDst.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // An overlong count is cut to the tail of the array instead of throwing.
            if (count > srcDst.Length - index)
                count = srcDst.Length - index;


            if (count > 30)//Прогоны: 31
                unsafe
                {
                    fixed (double* pSrcDst = &srcDst[index])
                    {
                        IppStatus res = IPPSignalProc.ippsSqr_64f_I(pSrcDst, count);
                    }
                }
            else
                for (int i = index + count, j = index; j < i; j++)
                    srcDst[j] = srcDst[j] * srcDst[j];

        }


        /// <summary>
        /// Возводит элементы массива в квадрат: srcDst=srcDst^2
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        public static void SqrOnArray_IPP(double[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            if (srcDst.Length == 0)
                return;

            // The full-array overload uses the same threshold of 30 elements as the ranged ones.
            if (srcDst.Length > 30)//Прогоны: 31
                unsafe
                {
                    fixed (double* pSrcDst = &srcDst[0])
                    {
                        IppStatus res = IPPSignalProc.ippsSqr_64f_I(pSrcDst, srcDst.Length);
                    }
                }
            else
                for (int i = 0; i < srcDst.Length; i++)
                    srcDst[i] = srcDst[i] * srcDst[i];

        }
        #endregion


        #region MulVectors

        /// <summary>
        /// Поэлементно умножает массивы (srcDst= part1*part2)
        /// </summary>
        /// <param name="source">массив, на который умножаем</param>
        /// <param name="srcDst">Массив, который умножаем</param>
        /// <param name="len">len - число умножаемых элементов (число выполняемых итераций)</param>
        public static void MulVectors_IPP(float[] source, ref float[] srcDst, int len)
        {
            // The null check must run before any Length is read.
            if (source == null || srcDst == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");


            // The length is clamped to both arrays before the sign check, so a negative len still
            // reaches the exception below.
            if (len > source.Length)
                len = source.Length;
            if (len > srcDst.Length)
                len = srcDst.Length;


            if (len < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // Returning on zero is required, because &source[0] below would throw for an empty
            // array.
            if (len == 0)
                return;

            // The IPP path starts at 1001 elements; up to 1000 use the loop.
            if (len > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    // Both arrays are processed from element 0; only the length is caller-chosen.
                    fixed (float* pSrc = &source[0])
                    {
                        fixed (float* pSrcDst = &srcDst[0])
                        {
                            IppStatus res = IPPSignalProc.ippsMul_32f_I(pSrc, pSrcDst, len);
                        }
                    }
                }
            else
                for (int i = 0; i < len; i++)
                    srcDst[i] *= source[i];

        }


        /// <summary>
        /// Поэлементно умножает массивы (dest= source1*source2)
        /// </summary>
        /// <param name="source1">1-й массив-источник</param>
        /// <param name="source2">2-й массив-источник</param>
        public static float[] MulVectors_IPP(float[] source1, float[] source2)
        {
            if (source1 == null || source2 == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            // The result is only as long as the shorter source; the extra tail of the longer one
            // is ignored.
            int count = Math.Min(source1.Length, source2.Length);
            // A fresh empty array is returned rather than null, so callers can always read Length.
            if (count == 0)
                return new float[0];
            float[] result = new float[count];

            if (count > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (float* pSource1 = &source1[0])
                    {
                        fixed (float* pSource2 = &source2[0])
                        {
                            fixed (float* pResult = &result[0])
                            {
                                IppStatus res = IPPSignalProc.ippsMul_32f(pSource1, pSource2, pResult, count);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    result[i] = source1[i] * source2[i];

            return result;
        }


        /// <summary>
        /// Поэлементно умножает массивы (dest= source1*source2)
        /// </summary>
        /// <param name="source1">1-й массив-источник</param>
        /// <param name="index1">индекс первого элемента 1-го массива-источника, с которого начинается обработка</param>
        /// <param name="source2">2-й массив-источник</param>
        /// <param name="index2">индекс первого элемента 2-го массива-источника, с которого начинается обработка</param>
        /// <param name="dest">массив-цель</param>
        /// <param name="index3">индекс первого элемента массива-цели, с которого начинается обработка</param>
        /// <param name="count">число обрабатываемых элементов массива</param>
        public static void MulVectors_IPP(float[] source1, int index1, float[] source2, int index2, float[] dest, int index3, int count)
        {
            // The null checks must run before any Length is read.
            if (source1 == null || source2 == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");
            if (index1 < 0 || index1 >= source1.Length)
                throw new Exception("Начальный индекс выходит за границы 1-го массива-источника!");
            if (index2 < 0 || index2 >= source2.Length)
                throw new Exception("Начальный индекс выходит за границы 2-го массива-источника!");
            if (index3 < 0 || index3 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // Each trim uses the count already reduced by the previous one, so the final count
            // fits all three arrays.
            if (count > source1.Length - index1)
                count = source1.Length - index1;
            if (count > source2.Length - index2)
                count = source2.Length - index2;
            if (count > dest.Length - index3)
                count = dest.Length - index3;

            if (count > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (float* pSource1 = &source1[index1])
                    {
                        fixed (float* pSource2 = &source2[index2])
                        {
                            fixed (float* pDest = &dest[index3])
                            {
                                IppStatus res = IPPSignalProc.ippsMul_32f(pSource1, pSource2, pDest, count);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    dest[index3 + i] = source1[index1 + i] * source2[index2 + i];

        }


        /// <summary>
        /// Поэлементно умножает массивы (srcDst= part1*part2)
        /// </summary>
        /// <param name="source">массив, на который умножаем</param>
        /// <param name="srcDst">Массив, который умножаем</param>
        /// <param name="len">len - число умножаемых элементов (число выполняемых итераций)</param>
        public static void MulVectors_IPP(double[] source, ref double[] srcDst, int len)
        {
            if (source == null || srcDst == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");


            // The length is clamped to both arrays before the sign check, so a negative len still
            // reaches the exception below.
            if (len > source.Length)
                len = source.Length;
            if (len > srcDst.Length)
                len = srcDst.Length;


            if (len < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            // Returning on zero is required, because &source[0] below would throw for an empty
            // array.
            if (len == 0)
                return;

            if (len > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (double* pSrc = &source[0])
                    {
                        fixed (double* pSrcDst = &srcDst[0])
                        {
                            IppStatus res = IPPSignalProc.ippsMul_64f_I(pSrc, pSrcDst, len);
                        }
                    }
                }
            else
                for (int i = 0; i < len; i++)
                    srcDst[i] *= source[i];

        }


        /// <summary>
        /// Поэлементно умножает массивы (dest= source1*source2)
        /// </summary>
        /// <param name="source1">1-й массив-источник</param>
        /// <param name="source2">2-й массив-источник</param>
        public static double[] MulVectors_IPP(double[] source1, double[] source2)
        {
            if (source1 == null || source2 == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            // The result is only as long as the shorter source; the extra tail of the longer one
            // is ignored.
            int count = Math.Min(source1.Length, source2.Length);
            // A fresh empty array is returned rather than null, so callers can always read Length.
            if (count == 0)
                return new double[0];
            double[] result = new double[count];

            if (count > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (double* pSource1 = &source1[0])
                    {
                        fixed (double* pSource2 = &source2[0])
                        {
                            fixed (double* pResult = &result[0])
                            {
                                IppStatus res = IPPSignalProc.ippsMul_64f(pSource1, pSource2, pResult, count);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    result[i] = source1[i] * source2[i];

            return result;
        }


        /// <summary>
        /// Поэлементно умножает массивы (dest= source1*source2)
        /// </summary>
        /// <param name="source1">1-й массив-источник</param>
        /// <param name="index1">индекс первого элемента 1-го массива-источника, с которого начинается обработка</param>
        /// <param name="source2">2-й массив-источник</param>
        /// <param name="index2">индекс первого элемента 2-го массива-источника, с которого начинается обработка</param>
        /// <param name="dest">массив-цель</param>
        /// <param name="index3">индекс первого элемента массива-цели, с которого начинается обработка</param>
        /// <param name="count">число обрабатываемых элементов массива</param>
        public static void MulVectors_IPP(double[] source1, int index1, double[] source2, int index2, double[] dest, int index3, int count)
        {
            if (source1 == null || source2 == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");
            if (index1 < 0 || index1 >= source1.Length)
                throw new Exception("Начальный индекс выходит за границы 1-го массива-источника!");
            if (index2 < 0 || index2 >= source2.Length)
                throw new Exception("Начальный индекс выходит за границы 2-го массива-источника!");
            if (index3 < 0 || index3 >= dest.Length)
                throw new Exception("Начальный индекс выходит за границы массива-цели!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // Each trim uses the count already reduced by the previous one, so the final count
            // fits all three arrays.
            if (count > source1.Length - index1)
                count = source1.Length - index1;
            if (count > source2.Length - index2)
                count = source2.Length - index2;
            if (count > dest.Length - index3)
                count = dest.Length - index3;

            if (count > 1000) //IPP - для тысячи точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (double* pSource1 = &source1[index1])
                    {
                        fixed (double* pSource2 = &source2[index2])
                        {
                            fixed (double* pDest = &dest[index3])
                            {
                                IppStatus res = IPPSignalProc.ippsMul_64f(pSource1, pSource2, pDest, count);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    dest[index3 + i] = source1[index1 + i] * source2[index2 + i];

        }


        /// <summary>
        /// Поэлементно делит массивы (dest= dividend/divisor)
        /// </summary>
        /// <param name="dividends">делимые</param>
        /// <param name="divisors">делители</param>
        /// <param name="dest">результат, куда надо записать результаты деления</param>
        public static void DivVectors_IPP(float[] dividends, float[] divisors, float[] dest)
        {
            // The null checks must run before any Length is read.
            if (divisors == null || dividends == null || dest == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            // Only as many elements as the shortest of the three arrays are divided.
            int count = Math.Min(divisors.Length, dividends.Length);
            count = Math.Min(count, dest.Length);

            // The empty case must return here, because taking &divisors[0] below would throw on an
            // empty array.
            if (count == 0)
                return;

            // Eight or more elements go to IPP.
            if (count > 7) //IPP - для восьми точек начинает работать быстрее, чем вручную
                unsafe
                {
                    // All three arrays are pinned together so none can move during the native
                    // call.
                    fixed (float* ptrDivisors = &divisors[0], ptrDividends = &dividends[0], ptrDest = &dest[0])
                    {
                        // IPP's ippsDiv takes the divisor first and writes the second argument
                        // divided by the first, so passing divisors before dividends gives dest =
                        // dividends / divisors, the same as the loop below.
                        IppStatus res = IPPSignalProc.ippsDiv_32f(ptrDivisors, ptrDividends, ptrDest, count);
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    dest[i] = dividends[i] / divisors[i];
        }


        /// <summary>
        /// Поэлементно делит массивы (dest= dividend/divisor)
        /// </summary>
        /// <param name="dividends">делимые</param>
        /// <param name="index1">индекс первого элемента делимых, с которого нужно начать деление</param>
        /// <param name="divisors">делители</param>
        /// <param name="index2">индекс первого элемента делителей, с которого нужно начать деление</param>
        /// <param name="dest">результат, куда надо записать результаты деления</param>
        /// <param name="index3">индекс первого элемента результатов, с которого нужно начать записывать результаты</param>
        /// <param name="count">сколько элементов массивов надо обработать</param>
        public static void DivVectors_IPP(float[] dividends, int index1, float[] divisors, int index2, float[] dest, int index3, int count)
        {
            if (divisors == null || dividends == null || dest == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            int count1, count2, count3;
            count1 = count2 = count3 = count;

            // Each array trims its own copy of the count to what fits after its start index. For
            // example, with dividends of length 10, index1 = 7 and count = 5, count1 becomes 3.
            if (count1 > dividends.Length - index1)
                count1 = dividends.Length - index1;
            if (count2 > divisors.Length - index2)
                count2 = divisors.Length - index2;
            if (count3 > dest.Length - index3)
                count3 = dest.Length - index3;

            // The smallest of the requested and trimmed counts is kept, so no array is read or
            // written past its end. A start index past an array's end makes its trimmed count
            // negative, and the check below turns that into an exception.
            count = Math.Min(count, count1);
            count = Math.Min(count, count2);
            count = Math.Min(count, count3);

            // This check runs after trimming, so it also catches a start index beyond an array's
            // length, not only a negative request.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            if (count > 7) //IPP - для восьми точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (float* ptrDivisors = &divisors[index2], ptrDividends = &dividends[index1],
                              ptrDest = &dest[index3])
                    {
                        // The divisors pointer goes first for the same reason as in the
                        // whole-array overload: ippsDiv divides its second argument by its first.
                        IppStatus res = IPPSignalProc.ippsDiv_32f(ptrDivisors, ptrDividends, ptrDest, count);
                    }
                }
            else
                for (int delta = index3 + count, del1 = index1 - index3, del2 = index2 - index3, i = index3; i < delta; i++)
                    dest[i] = dividends[del1 + i] / divisors[del2 + i];
        }


        /// <summary>
        /// Поэлементно делит массивы (dest= dividend/divisor)
        /// </summary>
        /// <param name="dividends">делимые</param>
        /// <param name="divisors">делители</param>
        /// <param name="dest">результат, куда надо записать результаты деления</param>
        public static void DivVectors_IPP(double[] dividends, double[] divisors, double[] dest)
        {
            if (divisors == null || dividends == null || dest == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            // Only as many elements as the shortest of the three arrays are divided.
            int count = Math.Min(divisors.Length, dividends.Length);
            count = Math.Min(count, dest.Length);

            if (count == 0)
                return;

            if (count > 7) //IPP - для восьми точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (double* ptrDivisors = &divisors[0], ptrDividends = &dividends[0], ptrDest = &dest[0])
                    {
                        // The divisors pointer goes first because ippsDiv writes its second
                        // argument divided by its first, which gives dividends / divisors.
                        IppStatus res = IPPSignalProc.ippsDiv_64f(ptrDivisors, ptrDividends, ptrDest, count);
                    }
                }
            else
                for (int i = 0; i < count; i++)
                    dest[i] = dividends[i] / divisors[i];
        }


        /// <summary>
        /// Поэлементно делит массивы (dest= dividend/divisor)
        /// </summary>
        /// <param name="dividends">делимые</param>
        /// <param name="index1">индекс первого элемента делимых, с которого нужно начать деление</param>
        /// <param name="divisors">делители</param>
        /// <param name="index2">индекс первого элемента делителей, с которого нужно начать деление</param>
        /// <param name="dest">результат, куда надо записать результаты деления</param>
        /// <param name="index3">индекс первого элемента результатов, с которого нужно начать записывать результаты</param>
        /// <param name="count">сколько элементов массивов надо обработать</param>
        public static void DivVectors_IPP(double[] dividends, int index1, double[] divisors, int index2, double[] dest, int index3, int count)
        {
            if (divisors == null || dividends == null || dest == null)
                throw new Exception("Массив источник-цель или массив источник не создан!");

            int count1, count2, count3;
            count1 = count2 = count3 = count;

            // Each array trims its own copy of the count to what fits after its start index. For
            // example, with divisors of length 8, index2 = 6 and count = 4, count2 becomes 2.
            if (count1 > dividends.Length - index1)
                count1 = dividends.Length - index1;
            if (count2 > divisors.Length - index2)
                count2 = divisors.Length - index2;
            if (count3 > dest.Length - index3)
                count3 = dest.Length - index3;

            // The smallest count wins, so the native call and the loop stay inside all three
            // arrays.
            count = Math.Min(count, count1);
            count = Math.Min(count, count2);
            count = Math.Min(count, count3);

            // A negative value here can come from a start index past an array's end as well as
            // from a negative request.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            if (count > 7) //IPP - для восьми точек начинает работать быстрее, чем вручную
                unsafe
                {
                    fixed (double* ptrDivisors = &divisors[index2], ptrDividends = &dividends[index1],
                              ptrDest = &dest[index3])
                    {
                        // The order divisors, then dividends, matches ippsDiv, which divides its
                        // second argument by its first.
                        IppStatus res = IPPSignalProc.ippsDiv_64f(ptrDivisors, ptrDividends, ptrDest, count);
                    }
                }
            else
                for (int delta = index3 + count, del1 = index1 - index3, del2 = index2 - index3, i = index3; i < delta; i++)
                    dest[i] = dividends[del1 + i] / divisors[del2 + i];
        }
        #endregion


        #region Saxpy
        /// <summary>
        /// Поэлементно выполняет операцию dest[i] = scale * source1[i] + source2[i]
        /// </summary>
        /// <param name="scale">коэффициент масштабирования</param>
        /// <param name="source1">массив, элементы которого надо масштабировать</param>
        /// <param name="source2">массив, с элементами которого укладывают</param>
        /// <param name="dest">массив, куда укладывают результат</param>
        public static void Saxpy_IPP(float scale, float[] source1, float[] source2, float[] dest)
        {
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            // Only as many elements as the shortest of the three arrays are processed.
            int len = Math.Min(source1.Length, source2.Length);
            len = Math.Min(len, dest.Length);

            if (len == 0)
                return;

            // Above 30 elements IPP is used.
            if (len > 30) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (float* pSource1 = &source1[0])
                    {
                        fixed (float* pSource2 = &source2[0])
                        {
                            fixed (float* pDest = &dest[0])
                            {
                                // The strides 0x04 are in bytes and equal sizeof(float), so all
                                // three vectors are read and written as contiguous arrays.
                                IppStatus res = SmallMatrixes.ippmSaxpy_vv_32f(pSource1, 0x04, scale, pSource2, 0x04,
                                                                               pDest, 0x04, len);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < len; i++)
                    dest[i] = scale * source1[i] + source2[i];
        }


        /// <summary>
        /// Поэлементно выполняет операцию dest[i] = scale * source1[i] + source2[i]
        ///  для i от indexDest до (indexDest+count)
        /// </summary>
        /// <param name="scale">коэффициент масштабирования</param>
        /// <param name="source1">массив, элементы которого надо масштабировать</param>
        /// <param name="index1">начальный индекс элемента 1-го массива, с которого нужно начать обработку</param>
        /// <param name="source2">массив, с элементами которого укладывают</param>
        /// <param name="index2">начальный индекс элемента 2-го массива, с которого нужно начать обработку</param>
        /// <param name="dest">массив, куда укладывают результат</param>
        /// <param name="indexDest">начальный индекс элемента массива-цели, с которого нужно начать обработку</param>
        /// <param name="count">сколько элементов обработать</param>
        public static void Saxpy_IPP(float scale, float[] source1, int index1, float[] source2, int index2, float[] dest,
                                     int indexDest, int count)
        {
            // A zero count returns before the null checks, so null arrays are accepted when
            // nothing is requested.
            if (count == 0)
                return;
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");
            // All start indices must be non-negative; an index past an array's end is not rejected
            // here but leaves a zero or negative room that the trims below reduce count to.
            if (index1 < 0 || index2 < 0 || indexDest < 0)
                throw new Exception("Один из начальных индексов меньше 0!");
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше 0!");

            // The count shrinks to the shortest room left after each start index. For example,
            // with source1.Length = 10, index1 = 8 and count = 5, count becomes 2.
            count = Math.Min(count, source1.Length - index1);
            count = Math.Min(count, source2.Length - index2);
            count = Math.Min(count, dest.Length - indexDest);

            // Trimming can leave zero elements when a start index equals its array's length. The
            // return must happen before any fixed statement, because &array[index] at the end of
            // an array would throw.
            if (count == 0)
                return;

            if (count > 30) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (float* pSource1 = &source1[index1])
                    {
                        fixed (float* pSource2 = &source2[index2])
                        {
                            fixed (float* pDest = &dest[indexDest])
                            {
                                // The strides 0x04 equal sizeof(float), so each pointer walks
                                // contiguous elements from its own start index.
                                IppStatus res = SmallMatrixes.ippmSaxpy_vv_32f(pSource1, 0x04, scale, pSource2, 0x04,
                                                                               pDest, 0x04, count);
                            }
                        }
                    }
                }
            else
            {
                // The offsets del1 and del2 map each destination index back to its source index.
                // For example, with index1 = 5 and indexDest = 2, dest[2] takes source1[5].
                for (int delta = indexDest + count, del1 = index1 - indexDest, del2 = index2 - indexDest, i = indexDest; i < delta; i++)
                    dest[i] = scale * source1[del1 + i] + source2[del2 + i];
            }
        }


        /// <summary>
        /// Поэлементно выполняет операцию dest[i] = scale * source1[i] + source2[i]
        /// </summary>
        /// <param name="scale">коэффициент масштабирования</param>
        /// <param name="source1">массив, элементы которого надо масштабировать</param>
        /// <param name="source2">массив, с элементами которого укладывают</param>
        /// <param name="dest">массив, куда укладывают результат</param>
        public static void Saxpy_IPP(double scale, double[] source1, double[] source2, double[] dest)
        {
            if (source1 == null || source2 == null || dest == null)
                throw new Exception("Один из массивов не создан!");

            // Only as many elements as the shortest of the three arrays are processed.
            int len = Math.Min(source1.Length, source2.Length);
            len = Math.Min(len, dest.Length);

            if (len == 0)
                return;

            if (len > 30) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (double* pSource1 = &source1[0])
                    {
                        fixed (double* pSource2 = &source2[0])
                        {
                            fixed (double* pDest = &dest[0])
                            {
                                // The strides 0x08 equal sizeof(double), so all three vectors are
                                // treated as contiguous arrays.
                                IppStatus res = SmallMatrixes.ippmSaxpy_vv_64f(pSource1, 0x08, scale, pSource2, 0x08,
                                                                               pDest, 0x08, len);
                            }
                        }
                    }
                }
            else
                for (int i = 0; i < len; i++)
                    dest[i] = scale * source1[i] + source2[i];
        }
        #endregion


        #region Ln of array

        /// <summary>
        /// Берет натуральный логарифм массива: dst=Ln(src)
        /// </summary>
        /// <param name="src">источник</param>
        /// <param name="dst">цель</param>
        public static void LnOnArray_IPP(float[] src, float[] dst)
        {
            if (src == null)
                throw new Exception("Массив-источник не создан!");
            if (dst == null)
                throw new Exception("Массив-цель не создан!");
            // Either array being empty returns early, because the pointers below are taken at
            // element 0.
            if (src.Length == 0 || dst.Length == 0)
                return;


            // Only the common prefix is transformed. This method has no small-array loop, so every
            // non-empty call goes to IPP.
            int count = Math.Min(src.Length, dst.Length);

            unsafe
            {
                fixed (float* pSrc = &src[0], pDst = &dst[0])
                {
                    IppStatus res = IPPSignalProc.ippsLn_32f(pSrc, pDst, count);
                }
            }
        }


        /// <summary>
        /// Берет натуральный логарифм массива: dst=Ln(src)
        /// </summary>
        /// <param name="src">источник</param>
        /// <param name="dst">цель</param>
        public static void LnOnArray_IPP(double[] src, double[] dst)
        {
            if (src == null)
                throw new Exception("Массив-источник не создан!");
            if (dst == null)
                throw new Exception("Массив-цель не создан!");
            // Either array being empty returns early, because the pointers below are taken at
            // element 0.
            if (src.Length == 0 || dst.Length == 0)
                return;


            // Only the common prefix is transformed, and every non-empty call goes to IPP.
            int count = Math.Min(src.Length, dst.Length);

            unsafe
            {
                fixed (double* pSrc = &src[0], pDst = &dst[0])
                {
                    IppStatus res = IPPSignalProc.ippsLn_64f(pSrc, pDst, count);
                }
            }
        }

        /// <summary>
        /// Берет натуральный логарифм массива: srcDst= Ln(srcDst)
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        public static void LnOnArray_IPP(float[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            // An empty array returns early, because fixed on &srcDst[0] would throw.
            if (srcDst.Length == 0)
                return;

            unsafe
            {
                fixed (float* pSrcDst = &srcDst[0])
                {
                    IppStatus res = IPPSignalProc.ippsLn_32f_I(pSrcDst, srcDst.Length);
                }
            }
        }

        /// <summary>
        /// Берет натуральный логарифм массива: srcDst= Ln(srcDst)
        /// </summary>
        /// <param name="srcDst">массив источник-цель</param>
        public static void LnOnArray_IPP(double[] srcDst)
        {
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");
            // An empty array returns early, because fixed on &srcDst[0] would throw.
            if (srcDst.Length == 0)
                return;

            unsafe
            {
                fixed (double* pSrcDst = &srcDst[0])
                {
                    IppStatus res = IPPSignalProc.ippsLn_64f_I(pSrcDst, srcDst.Length);
                }
            }
        }
        #endregion


        #region SinCos

        /// <summary>
        /// Вычисляет значение синуса для массива
        /// </summary>
        /// <param name="src">массив, для которого надо вычислить синус</param>
        /// <param name="sin">массив, куда нужно укладывать результат вычисления синуса</param>
        /// <param name="samplesCount">кол-во отсчетов сигнала</param>
        public static void SinOnArray_IPP(float[] src, float[] sin, int samplesCount)
        {
            // Null arrays raise ArgumentNullException, while the other methods here raise a plain
            // Exception.
            if (src == null || sin == null)
            {
                throw new ArgumentNullException("Source array or destination arrays is null!");
            }

            // Unlike the other methods here, empty arrays throw instead of returning quietly.
            if (src.Length == 0 || sin.Length == 0)
            {
                throw new ArgumentException("Source array length or destination arrays lengths is 0!");
            }

            // A zero count passes this check, and since every array is non-empty by now, the
            // pointers can still be taken at element 0.
            if (samplesCount < 0)
            {
                throw new ArgumentException("Samples count must be bigger than 0!");
            }
            // A count larger than any array throws instead of being trimmed, which is stricter
            // than the other methods.
            if (samplesCount > src.Length || samplesCount > sin.Length) throw new ArgumentOutOfRangeException("Samplse count must be equal or less than source array length and destination arrays lengths!");


            // Six or more samples go to IPP; up to five use Math.Sin.
            if (samplesCount > 5) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (float* pSrc = &src[0], pSin = &sin[0])
                    {
                        // The A24 variant of the IPP sine is chosen here. Processing always starts
                        // at element 0 of both arrays.
                        IppStatus res = IPPSignalProc.ippsSin_32f_A24(pSrc, pSin, samplesCount);
                    }
                }
            else
                for (int i = 0; i < samplesCount; i++) sin[i] = (float)Math.Sin(src[i]);
        }


        /// <summary>
        /// Вычисляет значение синуса для массива
        /// </summary>
        /// <param name="src">массив, для которого надо вычислить синус</param>
        /// <param name="sin">массив, куда нужно укладывать результат вычисления синуса</param>
        /// <param name="samplesCount">кол-во отсчетов сигнала</param>
        public static void SinOnArray_IPP(double[] src, double[] sin, int samplesCount)
        {
            // Null arrays raise ArgumentNullException here.
            if (src == null || sin == null)
            {
                throw new ArgumentNullException("Source array or destination arrays is null!");
            }

            // Empty arrays throw rather than return, unlike the arithmetic methods above.
            if (src.Length == 0 || sin.Length == 0)
            {
                throw new ArgumentException("Source array length or destination arrays lengths is 0!");
            }

            if (samplesCount < 0)
            {
                throw new ArgumentException("Samples count must be bigger than 0!");
            }
            // An overlong count throws rather than being trimmed.
            if (samplesCount > src.Length || samplesCount > sin.Length) throw new ArgumentOutOfRangeException("Samplse count must be equal or less than source array length and destination arrays lengths!");


            if (samplesCount > 5) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (double* pSrc = &src[0], pSin = &sin[0])
                    {
                        // The A53 variant is the double-precision counterpart of the float call.
                        IppStatus res = IPPSignalProc.ippsSin_64f_A53(pSrc, pSin, samplesCount);
                    }
                }
            else
                for (int i = 0; i < samplesCount; i++) sin[i] = Math.Sin(src[i]);
        }


        /// <summary>
        /// Вычисляет значение одновременно синуса и косинуса для массива
        /// </summary>
        /// <param name="src">массив, для которого надо вычислить синус</param>
        /// <param name="sin">массив, куда нужно укладывать результат вычисления синуса</param>
        /// <param name="cos">массив, куда нужно укладывать результат вычисления косинуса</param>
        /// <param name="samplesCount">кол-во отсчетов сигнала</param>
        public static void SinCosOnArray_IPP(float[] src, float[] sin, float[] cos, int samplesCount)
        {
            // Null arrays raise ArgumentNullException here.
            if (src == null || sin == null || cos == null)
            {
                throw new ArgumentNullException("Source array or destination arrays is null!");
            }

            // Empty arrays throw rather than return.
            if (src.Length == 0 || sin.Length == 0 || cos.Length == 0)
            {
                throw new ArgumentException("Source array length or destination arrays lengths is 0!");
            }

            if (samplesCount < 0)
            {
                throw new ArgumentException("Samples count must be bigger than 0!");
            }
            // The count must fit the source and both outputs; there is no trimming.
            if (samplesCount > src.Length || samplesCount > sin.Length || samplesCount > cos.Length) throw new ArgumentOutOfRangeException("Samplse count must be equal or less than source array length and destination arrays lengths!");


            if (samplesCount > 5) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (float* pSrc = &src[0], pSin = &sin[0], pCos = &cos[0])
                    {
                        // Sine and cosine are filled in one native pass over the same source
                        // elements.
                        IppStatus res = IPPSignalProc.ippsSinCos_32f_A24(pSrc, pSin, pCos, samplesCount);
                    }
                }
            else
                for (int i = 0; i < samplesCount; i++) { sin[i] = (float)Math.Sin(src[i]); cos[i] = (float)Math.Cos(src[i]); }
        }


        /// <summary>
        /// Вычисляет значение одновременно синуса и косинуса для массива
        /// </summary>
        /// <param name="src">массив, для которого надо вычислить синус</param>
        /// <param name="sin">массив, куда нужно укладывать результат вычисления синуса</param>
        /// <param name="cos">массив, куда нужно укладывать результат вычисления косинуса</param>
        /// <param name="samplesCount">кол-во отсчетов сигнала</param>
        public static void SinCosOnArray_IPP(double[] src, double[] sin, double[] cos, int samplesCount)
        {
            // Null arrays raise ArgumentNullException here.
            if (src == null || sin == null || cos == null)
            {
                throw new ArgumentNullException("Source array or destination arrays is null!");
            }

            // Empty arrays throw rather than return.
            if (src.Length == 0 || sin.Length == 0 || cos.Length == 0)
            {
                throw new ArgumentException("Source array length or destination arrays lengths is 0!");
            }

            if (samplesCount < 0)
            {
                throw new ArgumentException("Samples count must be bigger than 0!");
            }
            // The count must fit the source and both outputs; there is no trimming.
            if (samplesCount > src.Length || samplesCount > sin.Length || samplesCount > cos.Length) throw new ArgumentOutOfRangeException("Samplse count must be equal or less than source array length and destination arrays lengths!");


            if (samplesCount > 5) // IPP начинает работать быстрее
                unsafe
                {
                    fixed (double* pSrc = &src[0], pSin = &sin[0], pCos = &cos[0])
                    {
                        // Sine and cosine are filled in one native pass over the same source
                        // elements.
                        IppStatus res = IPPSignalProc.ippsSinCos_64f_A53(pSrc, pSin, pCos, samplesCount);
                    }
                }
            else
                for (int i = 0; i < samplesCount; i++) { sin[i] = Math.Sin(src[i]); cos[i] = Math.Cos(src[i]); }
        }
        #endregion
    }
}

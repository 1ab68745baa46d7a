/*
 * Computes masked variance, dot products, L2 norms, L2 distances between vectors and a normalized
 * correlation coefficient over float and double arrays, either whole or as clamped ranges. Most
 * methods check their arguments and clamp a requested count to what fits in the arrays. Above a
 * small size threshold they pin the arrays and call an IPP routine; below it they add up in double
 * in a managed loop. Correlation_IPP is built from NormL2_IPP and DotProduct_IPP, Dispersion_Mask
 * from AverageValue_Mask, and Dispersion_IPP from StdDev_IPP, so changes to those methods flow
 * into these results.
 */
using System;
using MelraVex.MathLib.IPPLibrary;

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
        /// <summary>
        /// Рассчитывает дисперсию по маске обработанного массива
        /// </summary>
        /// <param name="source"> Массив данных для обработки</param>
        /// <param name="mask"> Массив состояний для обработки</param>
        /// <param name="index"> Начальный отсчет для обработки</param>
        /// <param name="count"> Количество отсчетов данных</param>
        /// <param name="passed">Значение состояния, пропускаемое через marker</param>
        /// <param name="disp">Расчетное значение дисперсии</param>
        /// <param name="aver">Расчетное значение среднего</param>
        /// <returns>Результат расчета дисперсии</returns>
        public static bool Dispersion_Mask(float[] source, byte[] mask,
            int index, int count, byte passed, out float disp, out float aver)
        {
            if ((source == null) || (mask == null))
                throw new Exception("Один из массивов не создан!");

            // Both outputs are zeroed before the empty-array check, so the early false returns
            // below report 0 for the mean and the variance.
            aver = 0;
            disp = 0;
            if ((source.Length == 0) || (mask.Length == 0))
                return false;
            if (index < 0 || index >= source.Length || index >= mask.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            // Unlike the min/max range methods, this one rejects a negative count before clamping;
            // the clamps after it only shorten the count to fit the shorter of source and mask.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count > mask.Length - index)
                count = mask.Length - index;

            if (count == 0)
                return false;

            // The masked mean is computed first, over the same range, mask and passed value; the
            // variance below depends on it.
            bool chyes = AverageValue_Mask(source, mask, index, count, passed, out aver);

            // A failed mean is passed straight back as false. aver then holds whatever
            // AverageValue_Mask wrote, and disp is still 0.
            if (!chyes)
            {
                return chyes;
            }

            // The second pass sums squared deviations from the mean over admitted samples only.
            // Example: admitted values 1 and 3 have mean 2 and squared deviations 1 and 1.
            disp = 0;
            int countpass = 0;
            int tail = index + count;
            for (int i = index; i < tail; i++)
            {
                if (mask[i] == passed)
                {
                    float val = source[i] - aver;
                    disp += val * val;
                    countpass++;
                }
            }

            // With no admitted sample the method returns false instead of dividing by zero, and
            // disp stays 0.
            if (countpass == 0)
                return false;

            // The divisor is the number of admitted samples n, not n - 1, which gives the
            // population variance. In the example above, disp = 2 / 2 = 1.
            disp = disp / countpass;
            return true;
        }

        /// <summary>
        /// Дисперсия массива данных с использованием библиотеках IPP
        /// </summary>
        /// <param name="source">Массив обрабатываемых данных (смещение 0)</param>
        /// <param name="count">Количество обрабатываемых отсчетов</param>
        /// <returns>Дисперсия</returns>
        public static double Dispersion_IPP(double[] source, int index, int count)
        {
            // The variance is the square of the standard deviation that StdDev_IPP returns for the
            // same range, so checks on index and count are left to that method.
            double res = StdDev_IPP(source, index, count);
            return res * res;
        }

        /// <summary>
        /// Скалярное произведение векторов standart IPP library
        /// (два вектора равной длины)
        /// </summary>
        /// <param name="x">Входной вектор 1</param>
        /// <param name="y">Входной вектор 2</param>
        /// <returns>Результат вычисления скалярного произведения</returns>
        public static float DotProduct_IPP(float[] x, float[] y)
        {
            // Null vectors throw, and an empty vector gives 0, the sum of no products.
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0.0f;
            // Only the common prefix is used. With lengths 8 and 6, elements 0 to 5 are multiplied
            // and the last two elements of x are ignored.
            int count = Math.Min(x.Length, y.Length);

            // More than 5 products go to the IPP routine; 5 or fewer are summed by the loop below.
            if (count > 5)
            {
                float res = 0;
                unsafe
                {
                    // Both arrays are pinned in one fixed statement and stay fixed until the block
                    // ends, which covers the whole native call.
                    fixed (float* p1 = &x[0], p2 = &y[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsDotProd_32f(p1, p2, count, out res);
                    }
                }
                return res;
            }

            // Each product is formed in float and then added to a double accumulator, which is
            // narrowed to float once, at the return.
            double ress = 0;
            for (int i = 0; i < count; i++)
            {
                ress += x[i] * y[i];
            }
            return (float)ress;
        }
        
        /// <summary>
        /// This is the double counterpart, with the same common-prefix rule and the same 5-product
        /// threshold.
        /// </summary>
        public static double DotProduct_IPP(double[] x, double[] y)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0.0;
            int count = Math.Min(x.Length, y.Length);
            if (count > 5)
            {
                double res = 0;
                unsafe
                {
                    fixed (double* p1 = &x[0], p2 = &y[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsDotProd_64f(p1, p2, count, out res);
                    }
                }
                return res;
            }

            // Here the loop stays in double throughout, so the products are not rounded to float
            // first.
            double ress = 0;
            for (int i = 0; i < count; i++)
            {
                ress += x[i] * y[i];
            }
            return ress;
        }

        /// <summary>
        /// Скалярное произведение (IPP)
        /// </summary>
        /// <param name="x">Массив 1</param>
        /// <param name="index1">Индекс 1</param>
        /// <param name="y">Массив 2</param>
        /// <param name="index2">Индекс 2</param>
        /// <param name="count">Количество отсчетов</param>
        /// <returns>Результат</returns>
        public static float DotProduct_IPP(float[] x, int index1, float[] y, 
            int index2, int count)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0.0f;
            // Each start index must lie inside its own array; a start index equal to that array's
            // length throws.
            if (index1 < 0 || index2 < 0 || index1 >= x.Length || index2 >= y.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            // Each range is clamped against its own array, and then the smaller count is used so
            // that neither array is read past its end. Example: x of length 10 with index1 8, y of
            // length 20 with index2 3, and count 5 give count1 = 2 and count2 = 5, so 2 products
            // are taken.
            int count1 = count;
            int count2 = count;
            if (count1 > x.Length - index1)
                count1 = x.Length - index1;

            if (count2 > y.Length - index2)
                count2 = y.Length - index2;

            count = Math.Min(count1, count2);
            // Only a count of 0 from the caller reaches this return, because each valid start
            // index leaves at least one element.
            if (count == 0)
                return 0.0f;

            // The 5-product threshold applies to the clamped count.
            if (count > 5)
            {
                double res = 0;
                unsafe
                {
                    fixed (float* p1 = &x[index1], p2 = &y[index2])
                    {
                        // The 32f64f routine reads float input and produces a double sum. A status
                        // other than ippStsNoErr throws a generic exception.
                        IppStatus retVal = IPPSignalProc.ippsDotProd_32f64f(p1, p2, count, out res);
                        if (retVal != IppStatus.ippStsNoErr)
                            throw new Exception("error IPP");
                    }
                }
                // The double sum is narrowed to float only here, at the return.
                return (float)res;
            }

            double ress = 0;
            // j walks x from index1 up to index1 + count, and delta maps it to the matching y
            // position. With index1 2, index2 5 and count 3, the pairs are x[2]·y[5], x[3]·y[6]
            // and x[4]·y[7].
            for (int i = index1 + count, delta = index2 - index1, j = index1; j < i; j++)
            {
                ress += x[j] * y[delta + j];
            }

            return (float)ress;
        }

        /// <summary>
        /// Скалярное произведение векторов standart IPP library
        /// (два вектора равной длины)
        /// </summary>
        /// <param name="x">Входной вектор 1</param>
        /// <param name="y">Входной вектор 2</param>
        /// <returns>Результат вычисления скалярного произведения</returns>
        public static double DotProduct_IPP(double[] x, int index1, double[] y,
             int index2, int count)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0d;

            if (index1 < 0 || index2 < 0 || index1 >= x.Length || index2 >= y.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            int count1 = count;
            int count2 = count;
            if (count1 > x.Length - index1) 
                count1 = x.Length - index1;

            if (count2 > y.Length - index2) 
                count2 = y.Length - index2;

            // The double range overload clamps each count to its own array and takes the smaller,
            // as the float one does.
            count = Math.Min(count1, count2);
            if (count == 0)
                return 0d;

            // More than 5 pairs use the 64-bit routine, and the result is returned without
            // narrowing.
            if (count > 5)
            {
                double res = 0;
                unsafe
                {
                    fixed (double* p1 = &x[index1], p2 = &y[index2])
                    {
                        IppStatus retVal = IPPSignalProc.ippsDotProd_64f(p1, p2, count, out res);
                    }
                }
                return res;
            }

            double ress = 0;
            // The same delta mapping pairs x[index1 + k] with y[index2 + k] for k from 0 to count
            // - 1.
            for (int i = index1 + count, delta = index2 - index1, j = index1; j < i; j++)
            {
                ress += x[j] * y[delta + j];
            }

            return ress;
        }

        /// <summary>
        /// Takes float input and returns a double. It validates and clamps like DotProduct_IPP, but
        /// only switches to IPP above 7 products.
        /// </summary>
        public static double DotProduct_IPP_Prc(float[] x, int index1, float[] y,
            int index2, int count)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0d;
            if (index1 < 0 || index2 < 0 || index1 >= x.Length || index2 >= y.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            int count1 = count;
            int count2 = count;
            if (count1 > x.Length - index1) count1 = x.Length - index1;
            if (count2 > y.Length - index2) count2 = y.Length - index2;

            count = Math.Min(count1, count2);
            if (count == 0) return 0d;
            // Counts of 8 or more use the 32f64f routine, whose double sum is returned without
            // narrowing to float.
            if (count > 7)
            {
                double res = 0;
                unsafe
                {
                    fixed (float* p1 = &x[index1], p2 = &y[index2])
                    {
                        IppStatus retVal = IPPSignalProc.ippsDotProd_32f64f(p1, p2, count, out res);
                    }
                }
                return res;
            }

            double ress = 0;
            // The managed branch forms each product in float and adds it to a double accumulator,
            // which is returned as is.
            for (int i = index1 + count, delta = index2 - index1, j = index1; j < i; j++)
            {
                ress += x[j] * y[delta + j];
            }

            return ress;
        }

        /// <summary>
        /// L2 норма (IPP библиотеки) - sqrt(sum(x[i]^2))
        /// </summary>
        /// <param name="source">Входной массив</param>
        /// <returns>L2 норма</returns>
        public static float NormL2_IPP(float[] source)
        {
            // Null throws, and an empty array gives a norm of 0.
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0.0f;

            float res = 0;

            // Arrays longer than 7 elements use the native L2 norm; shorter ones sum squares in
            // double and take the root, so {3, 4} gives 5.
            if (source.Length > 7)
            {
                unsafe
                {
                    fixed (float* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_32f(p, source.Length, out res);
                    }
                }
            }
            else
            {
                // Each product source[i] * source[i] is formed in float before it is added to the
                // double sum.
                double sum = 0;
                for (int i = 0; i < source.Length; i++) sum += source[i] * source[i];
                res = (float)Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary>
        /// L2 норма (IPP библиотеки) - sqrt(sum(x[i]^2))
        /// </summary>
        /// <returns>L2 норма</returns>
        public static float NormL2_IPP(float[] source, int index, int count)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0.0f;
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            // count is clamped to the elements after index; a negative count passes through the
            // clamp and throws at the next check.
            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");
            // Only a count of 0 from the caller reaches this return.
            if (count == 0)
                return 0.0f;

            float res = 0;

            // The branch is chosen by the whole array length, not by count. A 3-element range in a
            // 100-element array still goes to IPP, while any range in an array of 7 or fewer
            // elements uses the loop.
            if (source.Length > 7)
            {
                unsafe
                {
                    // The pointer starts at source[index], and IPP reads count elements from
                    // there.
                    fixed (float* p = &source[index])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_32f(p, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                // i holds the end position, one past the range, and j walks from index up to it.
                for (int i = index + count, j = index; j < i; j++)
                    sum += source[j] * source[j];
                res = (float)Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm
        /// 
        /// Расчет обычной L2 нормы 
        /// 
        /// </summary>
        /// <param name="source">Массив входных данных</param>
        /// <param name="index">Начальный индекс</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <returns>L2 норма</returns>
        public static double NormL2_Prc(float[] source, int index, int count)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0d;

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");
            if (count == 0)
                return 0d;

            // This method always takes the managed path. Each float is widened to double before
            // squaring, so the sum of squares and the root are computed in double, and the result
            // is returned without narrowing.
            double prc = 0, help = 0;
            int tail = index + count;
            for (int i = index; i < tail; i++)
            {
                help = source[i];
                prc += help * help;
            }

            // Example: the range {1, 2, 2} gives sqrt(1 + 4 + 4) = 3.
            return Math.Sqrt(prc);
        }

        /// <summary>
        /// L2 норма (IPP библиотеки) - sqrt(sum(x[i]^2))
        /// </summary>
        /// <param name="source">Входной массив</param>
        /// <returns>L2 норма</returns>
        public static float NormL2_IPP(float[] source, int count)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");

            // There is no separate empty-array check; an empty array clamps count to 0 and returns
            // 0 below. The range always starts at element 0.
            if (count > source.Length)
                count = source.Length;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");
            if (count == 0)
                return 0.0f;

            float res = 0;

            // As in the range overload, the threshold is tested against source.Length, not against
            // count.
            if (source.Length > 7)
            {
                unsafe
                {
                    fixed (float* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_32f(p, count, out res);
                    }
                }
            }
            else
            {
                // Only the first count elements are squared and summed.
                double sum = 0;
                for (int i = 0; i < count; i++)
                    sum += source[i] * source[i];
                res = (float)Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norma (IPP)
        /// 
        /// Норма L2 с использованием библиотек IPP
        /// </summary>
        /// <param name="source">Массив входных данных</param>
        /// <returns>L2 норма</returns>
        public static double NormL2_IPP(double[] source)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0.0d;

            double res = 0;

            // The threshold is 7 elements, as in the float overload. The elements are already
            // double, so the products in the loop are formed in double.
            if (source.Length > 7)
            {
                unsafe
                {
                    fixed (double* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_64f(p, source.Length, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                for (int i = 0; i < source.Length; i++) sum += source[i] * source[i];
                res = Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm
        /// 
        /// Расчет L2 нормы с использованием библиотек IPP 
        /// </summary>
        /// <param name="source">Массив входных данных</param>
        /// <param name="index">Начальный индекс</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <returns>L2 норма</returns>
        public static double NormL2_IPP(double[] source, int index, int count)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0.0d;
            // A start index outside the array throws; a count larger than what remains is clamped
            // just after this.
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");
            // A zero count returns 0; the 0.0f literal is widened to the double return type.
            if (count == 0)
                return 0.0f;

            double res = 0;

            // As in the float range overload, the branch depends on source.Length rather than
            // count.
            if (source.Length > 7)
            {
                unsafe
                {
                    // The native routine reads count doubles from source[index].
                    fixed (double* p = &source[index])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_64f(p, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                for (int i = index + count, j = index; j < i; j++)
                    sum += source[j] * source[j];
                res = Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary>
        /// L2 норма (IPP библиотеки) - sqrt(sum(x[i]^2))
        /// </summary>
        /// <param name="source">Входной массив</param>
        /// <returns>L2 норма</returns>
        public static double NormL2_IPP(double[] source, int count)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");

            if (count > source.Length)
                count = source.Length;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            // A zero count, including the one that an empty array produces through the clamp,
            // returns 0.
            if (count == 0)
                return 0.0f;

            double res = 0;

            // The array length picks the branch, while the native call and the loop both use the
            // clamped count from element 0.
            if (source.Length > 7)
            {
                unsafe
                {
                    fixed (double* p = &source[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNorm_L2_64f(p, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                for (int i = 0; i < count; i++)
                    sum += source[i] * source[i];
                res = Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm diff
        /// 
        /// Расчет L2 нормы с использованием библиотек IPP 
        /// L2NormDiff = ||X-Y|| = sqrt(sum(xi-yi)^2)
        /// </summary>
        /// <param name="x">Массив входных данных 1</param>
        /// <param name="y">Массив входных данных 2</param>
        /// <returns>L2 норма</returns>
        public static float NormL2Diff_IPP(float[] x, float[] y)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");

            // The distance covers the common prefix of x and y. An empty vector makes count 0 and
            // the method returns 0 without a separate check.
            int count = x.Length;
            if (count > y.Length) count = y.Length;

            if (count == 0)
                return 0f;

            float res = 0;

            // Above 7 pairs, IPP computes sqrt(sum((x[i] - y[i])^2)). Otherwise the loop does it,
            // with each float difference squared in double.
            if (count > 7)
            {
                unsafe
                {
                    fixed (float* p1 = &x[0], p2 = &y[0])
                    {
                        // The distance is written to res and returned by the final statement.
                        IppStatus retVal = IPPSignalProc.ippsNormDiff_L2_32f(p1, p2, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    double dif = x[i] - y[i];
                    sum += dif * dif;
                }
                // The managed branch returns here directly; only the IPP branch falls through to
                // return res.
                return (float)Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm diff
        /// 
        /// Расчет L2 нормы с использованием библиотек IPP 
        /// L2NormDiff = ||X-Y|| = sqrt(sum(xi-yi)^2)
        /// </summary>
        /// <param name="x">Массив входных данных 1</param>
        /// <param name="index1">Начальный индекс 1</param>
        /// <param name="y">Массив входных данных 2</param>
        /// <param name="index2">Начальный индекс 2</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <returns>L2 норма</returns>
        public static float NormL2Diff_IPP(float[] x, int index1, 
            float[] y, int index2, int count)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            // An empty vector returns 0 before the index checks, so any index is accepted for an
            // empty array.
            if ((x.Length == 0) || (y.Length == 0))
                return 0.0f;

            // Each start index has to lie inside its own array.
            if (index1 < 0 || index2 < 0 || index1 >= x.Length || index2 >= y.Length)
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            int count1 = count;
            int count2 = count;
            if (count1 > x.Length - index1)
                count1 = x.Length - index1;

            if (count2 > y.Length - index2)
                count2 = y.Length - index2;

            // Both counts are clamped to their own arrays and the smaller is taken, as in the
            // ranged dot product, so the pairs never run past either end.
            count = Math.Min(count1, count2);

            if (count == 0)
                return 0;

            float res = 0;

            // The threshold is tested against the clamped pair count, unlike the NormL2_IPP range
            // overloads.
            if (count > 7)
            {
                unsafe
                {
                    // The pointers start at the two start indices, so IPP sees two aligned
                    // sequences of count elements.
                    fixed (float* p1 = &x[index1], p2 = &y[index2])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNormDiff_L2_32f(p1, p2, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                // delta maps each x position j to the y position j + delta, so x[index1 + k] is
                // paired with y[index2 + k].
                for (int i = index1 + count, delta = index2 - index1, j = index1; j < i; j++)
                {
                    double dif = x[j] - y[delta + j];
                    sum += dif * dif;
                }
                // The root of the double sum is narrowed to float on return.
                return (float)Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm diff
        /// 
        /// Расчет L2 нормы с использованием библиотек IPP 
        /// L2NormDiff = ||X-Y|| = sqrt(sum(xi-yi)^2)
        /// </summary>
        /// <param name="x">Массив входных данных 1</param>
        /// <param name="y">Массив входных данных 2</param>
        /// <returns>L2 норма</returns>
        public static double NormL2Diff_IPP(double[] x, double[] y)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");

            int count = x.Length;
            if (count > y.Length) count = y.Length;

            if (count == 0) return 0d;

            double res = 0;

            // Above 7 pairs the 64-bit routine computes the distance; otherwise the loop below
            // does.
            if (count > 7)
            {
                unsafe
                {
                    fixed (double* p1 = &x[0], p2 = &y[0])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNormDiff_L2_64f(p1, p2, count, out res);
                    }
                }
            }
            else
            {
                // Example for the managed path: x {1, 2} and y {4, 6} give differences -3 and -4,
                // so the result is sqrt(9 + 16) = 5.
                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    double dif = x[i] - y[i];
                    sum += dif * dif;
                }
                return Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary> L2 norm diff
        /// 
        /// Расчет L2 нормы с использованием библиотек IPP 
        /// L2NormDiff = ||X-Y|| = sqrt(sum(xi-yi)^2)
        /// </summary>
        /// <param name="x">Массив входных данных 1</param>
        /// <param name="index1">Начальный индекс 1</param>
        /// <param name="y">Массив входных данных 2</param>
        /// <param name="index2">Начальный индекс 2</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <returns>L2 норма</returns>
        public static double NormL2Diff_IPP(double[] x, int index1,
            double[] y, int index2, int count)
        {
            if ((x == null) || (y == null))
                throw new Exception("Один из векторов не создан!");
            if ((x.Length == 0) || (y.Length == 0))
                return 0.0d;

            // The range rules match the float range overload: both start indices must fall inside
            // their arrays, and count is clamped to the shorter remainder.
            if (index1 < 0 || index2 < 0 || index1 >= x.Length || index2 >= y.Length)
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            int count1 = count;
            int count2 = count;
            if (count1 > x.Length - index1)
                count1 = x.Length - index1;

            if (count2 > y.Length - index2)
                count2 = y.Length - index2;

            count = Math.Min(count1, count2);

            if (count == 0)
                return 0;

            double res = 0;

            // The threshold and offsets are the same as in the float range overload, with 64-bit
            // input and output.
            if (count > 7)
            {
                unsafe
                {
                    fixed (double* p1 = &x[index1], p2 = &y[index2])
                    {
                        IppStatus retVal = IPPSignalProc.ippsNormDiff_L2_64f(p1, p2, count, out res);
                    }
                }
            }
            else
            {
                double sum = 0;
                for (int i = index1 + count, delta = index2 - index1, j = index1; j < i; j++)
                {
                    double dif = x[j] - y[delta + j];
                    sum += dif * dif;
                }
                return Math.Sqrt(sum);
            }
            return res;
        }

        /// <summary>
        /// Коэффициент корреляции двух векторов (IPP)
        /// </summary>
        /// <param name="x1">Входной вектор 1</param>
        /// <param name="x2">Входной вектор 2</param>
        /// <returns>Коэффициент корреляции</returns>
        public static float Correlation_IPP(float[] x1, float[] x2)
        {
            if ((x1 == null) || (x2 == null))
                throw new Exception("Один из векторов не создан!");
            // An empty vector gives 1 while a zero norm gives 0, so the two degenerate cases
            // report opposite values.
            if ((x1.Length == 0) || (x2.Length == 0))
                return 1f;

            // The result is dot(x1, x2) / (||x1||·||x2||), the cosine of the angle between the
            // vectors, with no mean removed. Example: {1, 0} and {1, 1} give 1 / (1·√2) ≈ 0.707.
            // Each norm spans its whole array, while the dot product stops at the shorter length.
            float norm = NormL2_IPP(x1) * NormL2_IPP(x2);
            // An all-zero vector makes the product of norms 0; returning 0 here avoids the
            // division.
            if (norm == 0f)
                return 0f;

            return DotProduct_IPP(x1, x2) / norm;
        }

        /// <summary>
        /// Коэффициент корреляции двух векторов (IPP)
        /// </summary>
        /// <param name="x1">Входной вектор 1</param>
        /// <param name="x2">Входной вектор 2</param>
        /// <returns>Коэффициент корреляции</returns>
        public static double Correlation_IPP(double[] x1, double[] x2)
        {
            if ((x1 == null) || (x2 == null))
                throw new Exception("Один из векторов не создан!");
            if ((x1.Length == 0) || (x2.Length == 0))
                return 1d;

            // The double overload uses the same formula and the same degenerate cases, with double
            // norms and a double dot product.
            double norm = NormL2_IPP(x1) * NormL2_IPP(x2);
            if (norm == 0d)
                return 0d;

            return DotProduct_IPP(x1, x2) / norm;
        }

        /// <summary>
        /// Коэффициент корреляции участков двух векторов (IPP)
        /// </summary>
        /// <param name="x1">Входной вектор 1</param>
        /// <param name="index1">Начальный индекс 1</param>
        /// <param name="x2">Входной вектор 2</param>
        /// <param name="index2">Начальный индекс 2</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <returns>Коэффициент корреляции</returns>
        public static float Correlation_IPP(float[] x1, int index1, float[] x2,
            int index2, int count)
        {
            if ((x1 == null) || (x2 == null))
                throw new Exception("Один из векторов не создан!");
            if ((x1.Length == 0) || (x2.Length == 0))
                return 1f;

            // Range bounds are validated and clamped here, so the norm and dot-product calls below
            // receive a count that already fits both arrays, and their own clamps leave it
            // unchanged.
            if (index1 < 0 || index2 < 0 || index1 >= x1.Length || index2 >= x2.Length)
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть " +
                                    "меньше нуля!");

            int count1 = count;
            int count2 = count;
            if (count1 > x1.Length - index1)
                count1 = x1.Length - index1;

            if (count2 > x2.Length - index2)
                count2 = x2.Length - index2;

            count = Math.Min(count1, count2);

            // A zero count, possible only when the caller passes 0, returns 0 rather than the 1
            // given for empty arrays.
            if (count == 0)
                return 0f;

            // Both norms and the dot product cover the same count elements from each start index,
            // so the ratio is the cosine between two segments of equal length.
            float norm = NormL2_IPP(x1, index1, count) * NormL2_IPP(x2, index2, count);
            if (norm == 0f)
                return 0f;

            // The ranged dot product accumulates through the 32f64f routine or in double, and
            // narrows to float before this division.
            return DotProduct_IPP(x1, index1, x2, index2, count) / norm;
        }

    }
}

/*
 * Provides element-wise operations on float arrays (arctangent into a destination, in-place
 * scaling and squaring), along with sums, means, min/max search, amplitude and peak finding.
 * Windowed methods take a start index and a count: the index must lie inside the array, the count
 * is clipped at the array end, and an empty window returns 0 or does nothing. FindPeaksOR runs
 * FindAllMaxWithThr and then FindAllMin, prunes both lists against the threshold, and can pad the
 * list ends using this class's CalcMinMax. Amplitude, FindAllMin and FindPeaksOR all rely on
 * CalcMinMax picking the last of equal values. The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс содержащий статические вычислительные методы и функции библиотеки MelraVex.MathLib.
    /// </summary>
    public static class MathMethods
    {
        /// <summary>
        /// Вычисление арктангенса поэлементно.
        /// </summary>
        public static void ArctanOnArray(float[] source, int index1, float[] dest, int index2, int count)
        {
            // Writes the arctangent of count source values, starting at index1, into dest starting
            // at index2. A zero count returns before the indices are checked.
            if (source == null || dest == null)
                throw new Exception("Массив источник или массив цель не создан!");

            if (count == 0)
                return;

            if (count < 0)
                throw new Exception("Число обрабатываемых элементов не может быть меньше 0!");

            if (index1 < 0 || index2 < 0 || index1 >= source.Length ||index2 >= dest.Length)
                throw new Exception("Один из начальных индексов выходит за границы массива!");

            // count is clipped to whichever array runs out first: a source of length 10 read from
            // index1 8, with dest read from index2 0, leaves count 2.
            if (count > source.Length - index1)
                count = source.Length - index1;

            if (count > dest.Length - index2)
                count = dest.Length - index2;

            // k converts a dest index into its source index, so with index1=3 and index2=0,
            // dest[0] gets atan(source[3]).
            int k = index1 - index2;
            int tail = index2 + count;

            for (int i = index2; i < tail; ++i)
                dest[i] = (float)Math.Atan(source[k + i]);
        }


        /// <summary>
        /// Processes only the length of the shorter array, and leaves any remaining dest elements
        /// unchanged.
        /// </summary>
        public static void ArctanOnArray(float[] source, float[] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Массив источник или массив цель не создан!");

            int n = Math.Min(source.Length, dest.Length);

            if (n == 0)
                return;

            for (int i = 0; i < n; ++i)
                dest[i] = (float)Math.Atan(source[i]);
        }


        /// <summary>
        /// Windowed mean with the usual rules: index must be inside the array, count is clipped, a
        /// negative count throws and zero gives 0. The sum accumulates in double.
        /// </summary>
        public static float AverageValue(float[] source, int index, int count)
        {
            if (source == null)
                throw new Exception("Массив не создан!");
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return 0f;

            double res = 0;
            int tail = index + count;
            for (int i = index; i < tail; ++i)
                res += source[i];
            // The cast applies to res first, so the division by count is done in float; [2,3]
            // gives 2.5.
            return (float)res / count;
        }

        /// <summary>
        /// Умножение элементов массива на константу
        /// </summary>
        /// <param name="srcDst"> Массив, исходные данные </param>
        /// <param name="val"> Величина константы </param>
        public static void MulConst(float[] srcDst, float val)
        {
            // Scales every element in place; an empty array is left as it is.
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            if (srcDst.Length == 0)
                return;

            for (int i = 0; i < srcDst.Length; ++i)
                srcDst[i] *= val;
        }

        /// <summary>
        /// Вычисление минимального и максимального элементов массива.
        /// </summary>
        /// <param name="source"> Входной массив. </param>
        /// <param name="tmin"> Внешняя переменная, в которую запишется индекс минимального элемента. </param>
        /// <param name="tmax"> Внешняя переменная, в которую запишется индекс максимального элемента. </param>
        public static void CalcMinMax(float[] source, out int tmin, out int tmax)
        {
            // Finds the whole-array min and max. The <= and >= comparisons send ties to the last
            // occurrence, so [2,7,2,7] gives tmin=2 and tmax=3. Amplitude(float[]) is built on it.
            if (source == null || source.Length == 0)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            tmin = 0;
            tmax = 0;
            float min = source[0], max = source[0];

            for (int i = 0; i < source.Length; ++i)
            {
                if (source[i] <= min)
                {
                    min = source[i];
                    tmin = i;
                }

                if (source[i] >= max)
                {
                    max = source[i];
                    tmax = i;
                }
            }
        }

        /// <summary>
        ///  Функция поиска минимального и максимального значений в массиве.
        /// </summary>
        /// <param name="source"> Массив в котором необходимо найти минимальный и максимальный элемент. </param>
        /// <param name="index"> Индекс начального элемента массива. </param>
        /// <param name="count"> Число элементов, по которым необходимо произвести поиск. </param>
        /// <param name="tmin"> Внешняя переменная, в которую запишется индекс минимального элемента. </param>
        /// <param name="tmax"> Внешняя переменная, в которую запишется индекс максимального элемента. </param>
        public static void CalcMinMax(float[] source, int index, int count, out int tmin, out int tmax)
        {
            // The out indices start at index, so a window that ends up empty reports index for
            // both. count is clipped to the array end: length 10, index 7 and count 5 scan 7..9.
            tmin = index; tmax = index;
            if (source == null || source.Length == 0)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            float min = source[index], max = source[index];

            int tail = index + count;
            for (int i = index; i < tail; ++i)
            {
                // Equal values move the index as well, giving the last occurrence in the window;
                // FindAllMin and the boundary padding in FindPeaksOR depend on this choice.
                if (source[i] <= min)
                {
                    min = source[i];
                    tmin = i;
                }

                if (source[i] >= max)
                {
                    max = source[i];
                    tmax = i;
                }
            }
        }

        /// <summary>
        /// Нахождение квадрата каждого элемента массива.
        /// </summary>
        /// <param name="srcDst"> Как источник и цель. </param>
        public static void SqrOnArray(float[] srcDst)
        {

            // Squares each element in place, so the original values are overwritten.
            if (srcDst == null)
                throw new Exception("Массив источник-цель не создан!");

            if (srcDst.Length == 0)
                return;

            for (int i = 0; i < srcDst.Length; ++i)
                srcDst[i] = srcDst[i] * srcDst[i];
        }

        /// <summary>
        /// Данная функция находит амплитуду сигнала. На вход функции подается массив, в
        /// котором необходимо найти амплитуду
        /// </summary>
        /// <param name="source"> Массив, исходные данные. </param>
        /// <returns> Амплитуда сигнала </returns>
        public static float Amplitude(float[] source)
        {
            // Returns the peak-to-peak span of the whole array from CalcMinMax; for example,
            // [4,-1,2] gives 4-(-1)=5. An empty array gives 0 instead of the exception that
            // CalcMinMax would throw.
            if (source == null)
                throw new Exception("Массив источник не создан!");

            if (source.Length == 0)
                return 0f;

            int tmin, tmax;
            CalcMinMax(source, out tmin, out tmax);

            return source[tmax] - source[tmin];
        }

        /// <summary>
        /// Данная функция находит амплитуду сигнала для указанного интервала данных. На вход функции подается массив, в
        /// котором необходимо найти амплитуду
        /// </summary>
        /// <param name="source"> Массив, исходные данные. </param>
        /// <returns> Амплитуда сигнала </returns>
        public static float Amplitude(float[] source, int index, int count)
        {
            // Windowed peak-to-peak; an empty array returns 0 before the index check.
            // FindAllMaxWithThr uses it to test the span from the window start to the first
            // committed peak.
            if (source == null)
                throw new Exception("Массив источник не создан!");

            if (source.Length == 0)
                return 0f;

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return 0f;

            int tmin, tmax;
            CalcMinMax(source, index, count, out tmin, out tmax);

            return source[tmax] - source[tmin];
        }

        /// <summary>
        /// Суммирование элементов массива
        /// </summary>
        /// <param name="source"> Массив, исходные данные </param>
        /// <returns> Сумма всех элементов массива </returns>
        public static float SumArray(float[] source)
        {
            // Accumulates in double and converts once at the end, so rounding to float happens
            // once rather than on every addition.
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            if (source.Length == 0)
                return 0f;

            double sum = 0;
            for (int i = 0; i < source.Length; ++i)
                sum += source[i];

            return (float)sum;
        }

        /// <summary>
        /// Суммирование элементов массива по указанному интервалу автуметов
        /// </summary>
        /// <param name="source"> Массив, исходные данные </param>
        /// <returns> Сумма всех элементов массива </returns>
        public static float SumArray(float[] source, int index, int count)
        {
            // Windowed sum under the usual clipping; an empty array returns 0 before index is
            // checked.
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            if (source.Length == 0)
                return 0f;

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return 0f;


            double sum = 0;
            int tail = index + count;
            for (int i = index; i < tail; ++i)
                sum += source[i];

            return (float)sum;
        }

        /// <summary>
        /// метод находит максимумы и минимумы с амплитудой большей порога
        /// </summary>
        /// <param name="source">массив с данными</param>
        /// <param name="index">индекс начала рассматриваемого подмассива</param>
        /// <param name="count">количество рассматриваемых элеменов в подмассиве</param>
        /// <param name="an">порог</param>
        /// <param name="aroundType">чередование экстремумов</param>
        /// <param name="testBoundaryPeaks">флаг, указывает следует ли находить локальные экстремумы на границах рассматриваемой области</param>
        /// <param name="max">список найденных максимумов</param>
        /// <param name="min">список найденных минимумов</param>
        public static void FindPeaksOR(float[] source, int index, int count, float an, PeaksArroundType aroundType, bool testBoundaryPeaks, out List<int> max, out List<int> min)
        {
            //базовое условия
            if (source == null)
            {
                // A null source yields null lists, while an empty array or a zero count yields two
                // empty lists.
                max = null;
                min = null;
                return;
            }
            if (source.Length == 0)
            {
                max = new List<int>();
                min = new List<int>();
                return;
            }

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            // A negative count is rejected here, before the clipping below could affect it.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть отрицательным!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count == 0)
            {
                max = new List<int>();
                min = new List<int>();
                return;

            }

            //Находим предварительные максимумы и минимумы
            max = FindAllMaxWithThr(source, index, count, an, ExtremumSearchType.NonStrict);
            // The candidate maxima, found NonStrict with threshold an, drive FindAllMin, which
            // takes one minimum per gap and the window-edge minima only when testBoundaryPeaks is
            // set.
            min = FindAllMin(source, index, count, max, testBoundaryPeaks);

            // When either list is empty, both are returned untouched, so max can come back
            // non-empty with an empty min.
            if (max.Count == 0 || min.Count == 0)
                return;
            
            //Чистим массивы
            int k = 1;
            // The first pass tests each maximum against its two neighbouring minima. k skips a
            // maximum with no minimum before it, and tail skips the last maximum unless a minimum
            // follows it.
            if (min[0] < max[0])
                k = 0;
            int tail = max.Count - 1;
            if (min[min.Count - 1] > max[max.Count - 1])
                tail = max.Count;

            int tMax, tMin;
            for (int i = k; i < tail; ++i)
            {
                // A maximum whose swing to either neighbouring minimum is below an is removed
                // along with the higher of those minima, which keeps the deeper trough. For
                // example, minima 1 and 3 around a maximum of 3.5 with an=1 lose the maximum and
                // the minimum 3.
                if ((max[i] < min[i] && (Math.Abs(source[max[i]] - source[min[i - 1]]) < an || Math.Abs(source[max[i]] - source[min[i]]) < an))
                    || (max[i] > min[i] && (Math.Abs(source[max[i]] - source[min[i]]) < an || Math.Abs(source[max[i]] - source[min[i + 1]]) < an)))
                {
                    if (max[i] < min[i])
                    {
                        if (source[min[i - 1]] < source[min[i]])
                            min.RemoveAt(i);
                        else
                            min.RemoveAt(i - 1);
                    }
                    else
                    {
                        if (source[min[i]] < source[min[i + 1]])
                            min.RemoveAt(i + 1);
                        else
                            min.RemoveAt(i);
                    }

                    max.RemoveAt(i);
                    --tail;
                    // The lists have shrunk, so tail drops by one and i steps back to re-test the
                    // element now at the same position.
                    --i;
                    continue;
                }
            }

            // If either list became empty, both are cleared, so every later step works on two
            // non-empty lists.
            if (max.Count == 0 || min.Count == 0)
            {
                max.Clear();
                min.Clear();
                return;
            }

            // The second pass mirrors the first over the minima, with k and tail chosen the same
            // way.
            k = 1;
            if (min[0] > max[0])
                k = 0;

            tail = min.Count - 1;
            if (min[min.Count - 1] < max[max.Count - 1])
                tail = min.Count;

            for (int i = k; i < tail; ++i)
            {
                // A minimum whose swing to either neighbouring maximum is below an is removed with
                // the lower of those maxima. For example, maxima 5 and 4.5 around a minimum of 4
                // with an=1 lose the minimum and the maximum 4.5.
                if ((max[i] < min[i] && (Math.Abs(source[max[i]] - source[min[i]]) < an || Math.Abs(source[max[i + 1]] - source[min[i]]) < an))
                    || (max[i] > min[i] && (Math.Abs(source[max[i - 1]] - source[min[i]]) < an || Math.Abs(source[max[i]] - source[min[i]]) < an)))
                {
                    if (max[i] < min[i])
                    {
                        if (source[max[i]] < source[max[i + 1]])
                            max.RemoveAt(i);
                        else
                            max.RemoveAt(i + 1);
                    }
                    else
                    {
                        if (source[max[i - 1]] < source[max[i]])
                            max.RemoveAt(i - 1);
                        else
                            max.RemoveAt(i);
                    }

                    min.RemoveAt(i);
                    --tail;
                    --i;
                    continue;
                }
            }

            if (max.Count == 0 || min.Count == 0)
            {
                max.Clear();
                min.Clear();
                return;
            }


            //Для максимумов и минимумов находим локальные экстремумы, если на границах остались
            //нарушения чередования 
            if (aroundType == PeaksArroundType.MaxInternal)
            {
                // With MaxInternal, a leading maximum gets a minimum inserted before it: the
                // lowest sample in index..max[0]-1, or index itself when at most one sample
                // precedes max[0]. For example, index 0 and max[0]=5 search 0..4.
                if (min[0] > max[0])
                {
                    int ind = index;
                    if (max[0] - index > 1)
                    {
                        CalcMinMax(source, index, max[0] - index, out ind, out tMax);
                    }
                    else
                        ind = index;

                    min.Insert(0, ind);
                }

                // A trailing maximum gets a minimum appended. c counts the samples from the last
                // maximum (included) to the window end, so index 0, count 10 and last maximum 7
                // give c=3 and a search over 7..9. When c is 1, the last window sample itself is
                // appended.
                if (min[min.Count - 1] < max[max.Count - 1])
                {
                    int ind = index + count - 1;
                    int c = index + count - max[max.Count - 1];
                    if (c > 1)
                    {
                        CalcMinMax(source, max[max.Count - 1], c, out ind, out tMax);
                    }
                    min.Add(ind);
                }
            }

            //Для максимумов и минимумов находим локальные экстремумы, если на границах остались
            //нарушения чередования 
            if (aroundType == PeaksArroundType.MinInternal)
            {
                // MinInternal mirrors this, taking CalcMinMax's max output to insert the highest
                // sample before a leading minimum.
                if (max[0] > min[0])
                {
                    int ind = index;
                    if (min[0] - index > 1)
                    {
                        CalcMinMax(source, index, min[0] - index, out tMin, out ind);
                    }
                    else
                        ind = index;

                    max.Insert(0, ind);
                }

                // Likewise, a trailing minimum gets the highest sample from itself to the window
                // end appended after it, or the last window sample when c is 1.
                if (max[max.Count - 1] < min[min.Count - 1])
                {
                    int ind = index + count - 1;
                    int c = index + count - min[min.Count - 1];
                    if (c > 1)
                    {
                        CalcMinMax(source, min[min.Count - 1], c, out tMin, out ind);
                    }
                    max.Add(ind);
                }
            }
        }

        /// <summary>
        /// Keeps interior local maxima separated by a rise greater than thr. A pending peak is
        /// committed when a later peak rises more than thr above the lowest sample since the
        /// pending peak, is replaced by a higher peak with a shallower valley, and otherwise stays.
        /// For example, thr=1 on [0,3,2,5,1,4,0] gives [1,3,5].
        /// </summary>
        public static List<int> FindAllMaxWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type)
        {
            if (source == null)
                return new List<int>();

            if (source.Length < 2)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            // A window clipped to fewer than 3 samples has no interior sample, so it returns
            // empty; a negative count also ends here rather than throwing.
            if (count < 3)
                return new List<int>();

            int capacity = (int)(count * 0.05) + 1;
            List<int> maximums = new List<int>(capacity);

            // tail is the last window index, so the loop visits only index+1..tail-1 and the
            // window's end samples are never reported.
            int tail = index + count - 1;
            bool condition = false;

            float a = source[index];
            float b = source[index + 1];
            float localMin = a;
            int localMaxInd = -1;
            float localMaxVal = float.MinValue;

            for (int i = index + 1; i < tail; ++i)
            {
                float c = source[i + 1];

                if (b < localMin)
                    localMin = b;

                condition = false;
                // NonStrict lets both ends of a flat top qualify, by requiring b to be at least
                // both neighbours and above one of them; Strict requires b to be above both.
                if (type == ExtremumSearchType.NonStrict)
                    condition = ((b >= a && b > c) || (b > a && b >= c));
                else
                    condition = ((b > a) && (b > c));


                if (condition)
                {
                    if (localMaxInd == -1)
                    {
                        // Первый локальный максимум
                        localMaxInd = i;
                        localMaxVal = b;
                        localMin = b;
                        a = b;
                        b = c;
                        continue;
                    }

                    // The rise is measured from localMin, the lowest sample since the pending
                    // peak, to the new peak b; in the trace above, 5-2=3 exceeds 1, so the peak at
                    // 1 is committed.
                    if ((b - localMin) > thr)
                    {
                        // Найден новый локальный максимум и предыдущий локальный минимум удовлетворил условию по ампилтуде
                        // Сохраняем локальный максимум
                        if (maximums.Count == 0)
                        {
                            // Для первого максимума нужно учесть амплитуду от начала набора
                            float amplitude = Amplitude(source, index, localMaxInd - index + 1);
                            // The first committed peak also needs the span from the window start
                            // to it to exceed thr. If that fails, the peak is dropped and the new
                            // one becomes pending.
                            if (amplitude > thr)
                                maximums.Add(localMaxInd);
                        }
                        else
                            maximums.Add(localMaxInd);

                        localMin = b;
                        localMaxInd = i;
                        localMaxVal = b;
                        a = b;
                        b = c;
                        continue;
                    }
                    else
                    if (b > localMaxVal)
                    {
                        // Найден локальный максимум, и он больше предыдущего
                        // Переопределение максимума!
                        localMin = b;
                        // A higher peak with too shallow a valley replaces the pending one and
                        // restarts localMin at its value.
                        localMaxInd = i;
                        localMaxVal = b;
                        a = b;
                        b = c;
                        continue;
                    }
                }

                a = b;
                b = c;
            }

            // The last pending peak is appended without any threshold test.
            if (localMaxInd != -1)
                maximums.Add(localMaxInd);

            return maximums;
        }

        /// <summary>
        /// Finds one minimum before each maximum of arrMax that lies inside the window, searching
        /// from the previous maximum (or index), plus one after the last maximum. arrMax is read in
        /// ascending order. Example: [5,1,6,2,7,0] with arrMax [2,4] gives 1 and 3, plus 5 with
        /// checkends.
        /// </summary>
        public static List<int> FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (count == 0)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может меньше нуля!");

            // The capacity covers one minimum per maximum plus the two edge minima; an empty
            // arrMax returns an empty list.
            List<int> arrMin = new List<int>(arrMax.Count + 2);
            if (arrMax.Count == 0)
                return arrMin;

            int tail = index + count;
            int t, tmp = index;
            int i;
            for (i = 0; i < arrMax.Count; ++i)
            {
                if (arrMax[i] < index)
                    continue;

                if (arrMax[i] >= tail)
                    break;

                // Each search after the first starts at the previous maximum, clamped to index,
                // and includes the current maximum.
                if (i > 0)
                    tmp = Math.Max(arrMax[i - 1], index);
                CalcMinMax(source, tmp, arrMax[i] - tmp + 1, out t, out tmp);
                // A minimum on the window's first sample is kept only when checkends is set.
                if (t > index || checkends)
                    arrMin.Add(t);
            }

            // Steps back to the last maximum that was searched; -1 means the first maximum already
            // lay past the window, so there is no trailing search.
            --i;
            if (i >= 0)
            {
                CalcMinMax(source, arrMax[i], (tail - arrMax[i]), out t, out tmp);
                // A trailing minimum on the last window sample, such as 5 in the example, is kept
                // only when checkends is set.
                if (t < tail - 1 || checkends)
                    arrMin.Add(t);
            }

            return arrMin;
        }
    }
}

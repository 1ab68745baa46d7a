/*
 * Computes statistics and finds peaks in float arrays, mostly over a window given by a start index
 * and a sample count. The windowed methods share one convention: index must lie inside the array,
 * count is clipped at the array end, a negative count throws, and an empty window gives a neutral
 * result. The CalcMinMax overloads are the base layer, and Amplitude, FindAllMin and ModeValue
 * call them. FindPeaksOR chains FindAllMaxWithThr and FindAllMin, prunes both result lists against
 * a threshold, and can pad the list ends. No fields are shared, so each call works only on its
 * arguments and its own locals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс содержащий статические методы и функции библиотеки MelraVex.MathLib.
    /// </summary>
    public static class BasicWithoutIPP
    {
        /// <summary>
        /// Scans the whole int array once for the positions of its smallest and largest values.
        /// Both tests use &lt;= and &gt;=, so ties go to the last occurrence: [3,1,4,1,4] gives
        /// tmin=3 and tmax=4. ModeValue relies on this to pick a bin.
        /// </summary>
        public static void CalcMinMax(int[] source, out int tmin, out int tmax)
        {
            if (source == null || source.Length == 0)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            tmin = 0;
            tmax = 0;
            // Seeding with the first element makes the first pass an equality match, so a
            // one-element array yields 0 for both indices.
            int min = source[0], max = source[0];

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
            // Both out indices are set to index before any check, so the count==0 return leaves
            // them pointing at the window start.
            tmin = index; tmax = index;
            if (source == null || source.Length == 0)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный элемент лежит вне границ массива!");

            // The window is clipped to the array end rather than rejected: with length 10, index 7
            // and count 5, the scan covers indices 7..9. The clip only ever lowers count, so a
            // negative count still reaches the check below.
            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            float min = source[index], max = source[index];

            int tail = index + count;
            // The same last-occurrence rule as the int overload applies here; FindAllMin relies on
            // it to choose among equal minima.
            for (int i = index; i < tail; ++i)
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
        /// Данная функция находит амплитуду сигнала. На вход функции подается массив, в
        /// котором необходимо найти амплитуду
        /// </summary>
        /// <param name="source"> Массив, исходные данные. </param>
        /// <returns> Амплитуда сигнала </returns>
        public static float Amplitude(float[] source, int index, int count)
        {
            // Returns the peak-to-peak span of the window, which is max minus min as found by the
            // windowed CalcMinMax, so it is never negative; for example, window [2,5,1] gives
            // 5-1=4. An empty array returns 0 before index is validated.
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
        /// Takes the mean of the whole array as the LINQ Sum divided by Length; an empty array
        /// returns 0 instead of dividing by zero.
        /// </summary>
        public static float AverageValue(float[] source)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            if (source.Length == 0)
                return 0f;
            return source.Sum() / source.Length;
        }

        /// <summary>
        /// Takes the windowed mean, with the same clipping and checks as CalcMinMax, and
        /// accumulates the sum in double.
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
            // The cast applies to res before the division, so the division itself is done in
            // float; window [1,2,4] gives 7/3 ≈ 2.333.
            return (float)res / count;
        }

        /// <summary>
        /// Вычисление среднего значения и стандартного отклонения массива отсчетов
        /// </summary>
        /// <param name="source"> Анализируемый массив отсчетов </param>
        /// <param name="mean"> Среднее значение амплитуды сигнала </param>
        /// <param name="stdDev"> Стандартное отклонение амплитуды сигнала </param>
        public static void StdDevAndMid(float[] source, out float mean, out float stdDev)
        {
            // Computes the sample standard deviation by dividing the squared deviations by n-1;
            // one element is handled separately because n-1 would be zero. Example: [1,3] gives
            // mean 2 and squared sum 2, divided by 1, so stdDev ≈ 1.414.
            if (source == null)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            mean = 0;
            stdDev = 0;

            if (source.Length == 0)
                return;
            else
            if (source.Length == 1)
            {
                mean = source[0];
                stdDev = 0;
                return;
            }

            // Two passes are needed because the mean from AverageValue must be known before the
            // deviations can be summed.
            mean = AverageValue(source);
            double summ = 0;
            for (int i = 0; i < source.Length; ++i)
            {
                double delta = source[i] - mean;
                summ += delta * delta;
            }

            summ /= source.Length - 1;
            stdDev = (float)Math.Sqrt(summ);
        }


        /// <summary>
        /// Windowed form of StdDevAndMid: mean and stdDev stay 0 for an empty array or an empty
        /// window, and count is clipped to the array end before the n-1 division.
        /// </summary>
        public static void StdDevAndMid(float[] source, int index, int count, out float mean, out float stdDev)
        {
            mean = 0; stdDev = 0;
            if (source == null)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            if (source.Length == 0)
                return;

            if (index < 0 || index >= source.Length)
                throw new Exception("Индекс выходит за границы массива");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count == 0)
                return;

            // A window of one sample returns early, since count-1 below would otherwise be 0.
            if (count == 1)
            {
                mean = source[index];
                stdDev = 0;
                return;
            }

            mean = AverageValue(source, index, count);
            double sum = 0;
            int tail = index + count;
            for (int i = index; i < tail; ++i)
            {
                double delta = source[i] - mean;
                sum += delta * delta;
            }

            sum /= count - 1;
            stdDev = (float)Math.Sqrt(sum);
        }


        /// <summary>
        /// For each maximum in arrMax that lies inside the window, finds the lowest sample between
        /// it and the previous maximum (or the window start). It then finds one more minimum after
        /// the last maximum, up to the window end. arrMax is read in ascending order, as
        /// FindAllMaxWithThr produces it. Example: source [5,1,6,2,7,0] over the window 0..5 with
        /// arrMax [2,4] gives 1 and 3, plus 5 only when checkends is true.
        /// </summary>
        public static List<int> FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");
            // A zero count returns before index is validated.
            if (count == 0)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может меньше нуля!");

            // The capacity allows one minimum per maximum, plus a leading and a trailing one.
            List<int> arrMin = new List<int>(arrMax.Count + 2);
            if (arrMax.Count == 0)
                return arrMin;

            int tail = index + count;
            int t, tmp = index;
            int i;
            for (i = 0; i < arrMax.Count; ++i)
            {
                // Maxima before the window are skipped, and the first maximum at or past the
                // window end stops the scan.
                if (arrMax[i] < index)
                    continue;

                if (arrMax[i] >= tail)
                    break;

                // For the first maximum the search starts at index; for later ones it starts at
                // the previous maximum, clamped to index. tmp is reassigned here for every i > 0,
                // so the max index that CalcMinMax writes into it is not reused as a start.
                if (i > 0)
                    tmp = Math.Max(arrMax[i - 1], index);
                CalcMinMax(source, tmp, arrMax[i] - tmp + 1, out t, out tmp);
                // A minimum found on the window's first sample is dropped unless checkends is set;
                // minima strictly inside the window are always added.
                if (t > index || checkends)
                    arrMin.Add(t);
            }

            // After the loop, i is one past the last maximum used, so stepping back selects that
            // maximum for the trailing search. If the first maximum ended the loop, i becomes -1
            // and no trailing minimum is sought.
            --i;
            if (i >= 0)
            {
                // The trailing search runs from the last maximum through the last window sample,
                // which is 4..5 in the example above and gives 5. That index equals tail-1, so it
                // is added only when checkends is set.
                CalcMinMax(source, arrMax[i], (tail - arrMax[i]), out t, out tmp);
                if (t < tail -1 || checkends)
                    arrMin.Add(t);
            }

            return arrMin;
        }


        /// <summary>
        /// Scans the interior samples of the window for local maxima and keeps only those separated
        /// by a rise greater than thr. One candidate is held pending, and each later peak does one
        /// of three things. It commits the pending peak when the rise from the lowest sample since
        /// then exceeds thr, replaces it when it is higher but the rise is too small, or is
        /// otherwise ignored.
        /// </summary>
        public static List<int> FindAllMaxWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type)
        {
            if (source == null)
                return new List<int>();

            // Arrays under 2 samples, and windows clipped to fewer than 3 samples, give an empty
            // list, because a maximum needs a neighbour on each side. A negative count also falls
            // into the count < 3 case and returns empty instead of throwing.
            if (source.Length < 2)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 3)
                return new List<int>();

            // The starting capacity is 5% of the window plus one, for example 6 for a 100-sample
            // window; the list still grows past it.
            int capacity = (int)(count * 0.05) + 1;
            List<int> maximums = new List<int>(capacity);

            // tail is the last window index, so i runs over index+1..tail-1 and the window's first
            // and last samples are never reported.
            int tail = index + count - 1;
            bool condition;

            // a, b and c hold the previous, current and next samples; every path through the loop
            // shifts them by one before the next i.
            float a = source[index];
            float b = source[index + 1];
            float localMin = a;
            int localMaxInd = -1;
            float localMaxVal = float.MinValue;

            for (int i = index + 1; i < tail; ++i)
            {
                float c = source[i + 1];

                // localMin tracks the lowest sample since the pending peak was set, and it
                // restarts at b whenever a new pending peak is taken.
                if (b < localMin)
                    localMin = b;

                // NonStrict accepts b when it is at least both neighbours and strictly above one
                // of them, so both ends of a flat top qualify. Strict requires b to be above both
                // neighbours, so flat tops never qualify.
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

                    // Trace with thr=1 on [0,3,2,5,1,4,0]. The pending peak at 1 is committed when
                    // the peak at 3 rises 3 above the valley value 2, and the peak at 3 is
                    // committed by the peak at 5. The peak at 5 is appended after the loop, giving
                    // [1,3,5].
                    if ((b - localMin) > thr)
                    {
                        // Найден новый локальный максимум и предыдущий локальный минимум удовлетворил условию по ампилтуде
                        // Сохраняем локальный максимум
                        if (maximums.Count == 0)
                        {
                            // Для первого максимума нужно учесть амплитуду от начала набора
                            float amplitude = Amplitude(source, index, localMaxInd - index + 1);
                            // The first commit also requires the span from the window start to the
                            // pending peak to exceed thr; in the trace, samples 0..1 give 3, so
                            // index 1 is kept. If this test fails, the pending peak is replaced
                            // below without being stored.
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
                        // A higher peak whose valley is too shallow replaces the pending one, so
                        // of two close peaks only the taller survives; a lower peak falls through
                        // and is ignored.
                        localMaxInd = i;
                        localMaxVal = b;
                        a = b;
                        b = c;
                        continue;
                    }
                }

                // Non-peak samples and ignored peaks only advance the three-sample window.
                a = b;
                b = c;
            }

            // The last pending peak is appended without any test of the rise or fall around it.
            if (localMaxInd != -1)
                maximums.Add(localMaxInd);

            return maximums;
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
                // A null array yields null lists rather than empty ones, while an empty array or a
                // zero count yields two empty lists.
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

            // Unlike the other windowed methods, this one rejects a negative count before
            // clipping.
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
            // The NonStrict candidate maxima, found with threshold an, go to FindAllMin, which
            // returns one minimum per gap and the window-edge minima only when testBoundaryPeaks
            // is set.
            min = FindAllMin(source, index, count, max, testBoundaryPeaks);

            // When either list is empty, both are returned as found, so a non-empty max list can
            // come back with an empty min list.
            if (max.Count == 0 || min.Count == 0)
                return;

            //Чистим массивы
            int k = 1;
            // The first pruning pass walks the maxima. k skips max[0] when no minimum precedes it,
            // and tail stops before the last maximum unless a minimum follows it. This way each
            // tested maximum is read against min[i-1] and min[i], or against min[i] and min[i+1]
            // when min[i] lies before it.
            if (min[0] < max[0])
                k = 0;
            int tail = max.Count - 1;
            if (min[min.Count - 1] > max[max.Count - 1])
                tail = max.Count;

            int tMax, tMin;
            for (int i = k; i < tail; ++i)
            {
                // A maximum is dropped when its swing to either neighbouring minimum is below an,
                // and the higher of those two minima goes with it. For example, minima 1 and 3
                // around a maximum of 3.5 with an=1 lose the maximum and the minimum 3.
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

                    // After a removal the lists shrink, so tail drops by one and i steps back to
                    // re-test the element now at the same position.
                    max.RemoveAt(i);
                    --tail;
                    --i;
                    continue;
                }
            }

            // If pruning emptied either list, both are cleared, so the later steps run only on two
            // non-empty lists.
            if (max.Count == 0 || min.Count == 0)
            {
                max.Clear();
                min.Clear();
                return;
            }

            // The second pass mirrors the first over the minima. A minimum whose swing to either
            // neighbouring maximum is below an is removed together with the lower of those maxima,
            // so the higher peak stays.
            k = 1;
            if (min[0] > max[0])
                k = 0;

            tail = min.Count - 1;
            if (min[min.Count - 1] < max[max.Count - 1])
                tail = min.Count;

            for (int i = k; i < tail; ++i)
            {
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
                // With MaxInternal, the lists are padded so that a minimum comes first and last.
                // If a maximum leads, the inserted minimum is index itself when at most one sample
                // precedes max[0]; otherwise it is the first out value of Basic.CalcMinMax_IPP
                // over the max[0]-index samples starting at index.
                if (min[0] > max[0])
                {
                    int ind = index;
                    if (max[0] - index > 1)
                    {
                        Basic.CalcMinMax_IPP(source, index, max[0] - index, out ind, out tMax);
                    }
                    else
                        ind = index;

                    min.Insert(0, ind);
                }

                // If a maximum ends the lists, a minimum is appended. By default it is the last
                // window sample; when c, the sample count from the last maximum (included) to the
                // window end, exceeds 1, it is the first out value of Basic.CalcMinMax_IPP over
                // that span. For example, index 0, count 10 and last maximum 7 give c=3.
                if (min[min.Count - 1] < max[max.Count - 1])
                {
                    int ind = index + count - 1;
                    int c = index + count - max[max.Count - 1];
                    if (c > 1)
                    {
                        Basic.CalcMinMax_IPP(source, max[max.Count - 1], c, out ind, out tMax);
                    }
                    min.Add(ind);
                }
            }

            //Для максимумов и минимумов находим локальные экстремумы, если на границах остались
            //нарушения чередования 
            if (aroundType == PeaksArroundType.MinInternal)
            {
                // MinInternal mirrors this for maxima, so that a maximum comes first and last; it
                // takes the second out value of Basic.CalcMinMax_IPP and uses the same span rules.
                if (max[0] > min[0])
                {
                    int ind = index;
                    if (min[0] - index > 1)
                    {
                        Basic.CalcMinMax_IPP(source, index, min[0] - index, out tMin, out ind);
                    }
                    else
                        ind = index;

                    max.Insert(0, ind);
                }

                if (max[max.Count - 1] < min[min.Count - 1])
                {
                    int ind = index + count - 1;
                    int c = index + count - min[min.Count - 1];
                    if (c > 1)
                    {
                        Basic.CalcMinMax_IPP(source, min[min.Count - 1], c, out tMin, out ind);
                    }
                    max.Add(ind);
                }
            }
        }


        /// <summary>
        /// Вычисление моды (интервалы разбиения - равной длины)
        /// </summary>
        /// <param name="meanVal">результат</param>
        /// <returns></returns>
        public static bool ModeValue(float[] source, float min, float max, float step, out float meanVal)
        {
            // Estimates the mode with a histogram of equal-width bins that starts at min and steps
            // by step, then returns the mean of the values in the fullest bin. It returns false
            // when no whole bin fits in [min, max] or no value falls in range.
            meanVal = 0;

            // k counts the whole bins; adding 1e-6 before truncation lets a quotient such as
            // 3.9999999 count as 4. For example, min 0, max 10 and step 2.5 give k=4.
            int k = (int)(1e-6 + (max - min) / step);

            // max is pulled back to the last bin edge, so values beyond it are skipped; with max
            // 11 in the example above, max becomes 10.
            max = min + k * step;

            if (k <= 0)
                return false;

            // The arrays hold k+1 slots because a value equal to max maps to index k: in the k=4
            // example, 10 goes to slot 4 and 3 goes to slot 1.
            int[] cnts = new int[k + 1];
            float[] mids = new float[k + 1];

            for (int i = 0; i < source.Length; ++i)
            {
                if (source[i] > max)
                    continue;

                if (source[i] < min)
                    continue;

                int ind = (int)(1e-6 + (source[i] - min) / step);

                // mids keeps a running mean per slot, (mid*n + x)/(n+1), so the values 3 and then
                // 4 in slot 1 give 3 and then 3.5.
                if (cnts[ind] == 0)
                    mids[ind] = source[i];
                else
                    mids[ind] = (mids[ind] * cnts[ind] + source[i]) / (cnts[ind] + 1);

                ++cnts[ind];

            }

            int tmin, tmax;

            // Among equally full bins, CalcMinMax on the counts picks the last one, which holds
            // the larger values.
            CalcMinMax(cnts, out tmin, out tmax);

            // An all-zero histogram leaves tmax on slot k with a count of 0, which is reported as
            // failure.
            if (cnts[tmax] == 0)
                return false;

            meanVal = mids[tmax];

            return true;
        }
    }
}

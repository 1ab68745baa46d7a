using System;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib
{
    public static partial class Basic
    {
        /// <summary>
        /// Вычисляет максимум из всех значений элементов массива source.
        /// </summary>
        /// <param name="source">Массив со значениями максимума которых мы хотим найти.</param>
        public static int MaxValue_IPP(int[] source, int index, int count)
        {
            // может ли существовать максимум массива точек:
            if (source == null)
            {
                throw new Exception("Массив не создан или имеет нулевую длину!");
            }
            if (source.Length == 0)
            {
                // An empty array returns 0 before the index is checked, so any index is accepted
                // on an empty array.
                return 0;
            }
            if (index < 0 || index >= source.Length)
            {
                // index is checked before count, so an out-of-range start throws even when count
                // is 0.
                throw new Exception("Начальный элемент лежит вне границ массива!");
            }
            if (count > source.Length - index)
            {
                // A range that runs past the end is cut to the tail; it does not throw. For
                // example, length 10, index 7 and count 5 give count 3.
                count = source.Length - index;
            }
            if (count < 0)
            {
                // This is reached only for a negative count, because the cut above applies only
                // when index + count overruns the array.
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            int max = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 25)
            {
                unsafe
                {
                    // Taking the address of source[index] pins the array for the native call.
                    // index was validated above, so the pointer is inside the array.
                    fixed (int* ptrArr = &source[index])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMax_32s(ptrArr, count, ref max);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как максимум
                max = Int32.MinValue;
                // Ranges of 25 elements or fewer are scanned here. The start value Int32.MinValue
                // is replaced by the first element, because every int is at least that.
                for (int i = index + count, j = index; j < i; j++)
                {
                    if (source[j] > max) max = source[j];
                }
            }

            // возвращаем максимальное значение в укороченном массиве
            return max;
        }

        /// <summary>
        /// Вычисляет максимум из всех значений элементов массива source.
        /// </summary>
        /// <param name="source">Массив со значениями максимума которых мы хотим найти.</param>
        public static float MaxValue_IPP(float[] source, int index, int count)
        {
            // может ли существовать максимум массива точек:
            if (source == null)
            {
                throw new Exception("Массив не создан или имеет нулевую длину!");
            }
            if (source.Length == 0)
            {
                return 0;
            }
            if (index < 0 || index >= source.Length)
            {
                throw new Exception("Начальный элемент лежит вне границ массива!");
            }
            if (count > source.Length - index)
            {
                count = source.Length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            float max = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 25)
            {
                unsafe
                {
                    fixed (float* ptrArr = &source[index])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMax_32f(ptrArr, count, ref max);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как максимум
                max = Single.MinValue;
                // The scan starts from Single.MinValue, the lowest finite float. A range holding
                // only negative infinity keeps that start value.
                for (int i = index + count, j = index; j < i; j++)
                {
                    if (source[j] > max) max = source[j];
                }
            }

            // возвращаем максимальное значение в укороченном массиве
            return max;
        }

        /// <summary>
        /// Вычисляет максимальное значение из элементов массива.
        /// </summary>
        /// <param name="source">Массив значения которого будут обработаны.</param>
        public static double MaxValue_IPP(double[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив не создан!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, значит и максимум - 0
            if (length == 0)
            {
                return 0;
            }

            double max = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (length > 25)
            {
                unsafe
                {
                    fixed (double* ptrArr = &source[0])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMax_64f(ptrArr, length, ref max);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как максимум
                max = double.MinValue;
                // The whole array is scanned when it has 25 elements or fewer.
                for (int i = 0; i < length; i++)
                {
                    if (source[i] > max) max = source[i];
                }
            }

            // возвращаем максимальное значение в укороченном массиве
            return max;
        }

        /// <summary>
        /// Вычисляет максимум из всех значений элементов массива source.
        /// </summary>
        /// <param name="source">Массив со значениями максимума которых мы хотим найти.</param>
        public static double MaxValue_IPP(double[] source, int index, int count)
        {
            // может ли существовать максимум массива точек:
            if (source == null)
            {
                throw new Exception("Массив не создан или имеет нулевую длину!");
            }
            if (source.Length == 0)
            {
                return 0;
            }
            if (index < 0 || index >= source.Length)
            {
                throw new Exception("Начальный элемент лежит вне границ массива!");
            }
            if (count > source.Length - index)
            {
                count = source.Length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            double max = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 25)
            {
                unsafe
                {
                    fixed (double* ptrArr = &source[index])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMax_64f(ptrArr, count, ref max);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как максимум
                max = Double.MinValue;
                // The scan starts from Double.MinValue, so any finite element replaces it.
                for (int i = index + count, j = index; j < i; j++)
                {
                    if (source[j] > max) max = source[j];
                }
            }

            // возвращаем максимальное значение в укороченном массиве
            return max;
        }

        /// <summary>
        /// Вычисляет минимальное значение из элементов массива.
        /// </summary>
        /// <param name="source">Массив значения которого будут обработаны.</param>
        public static float MinValue_IPP(float[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив не создан!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, значит и минимум - 0
            if (length == 0)
            {
                return 0;
            }

            float min = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (length > 25)
            {
                unsafe
                {
                    fixed (float* ptrArr = &source[0])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMin_32f(ptrArr, length, ref min);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как минимум
                min = float.MaxValue;
                // The scan starts from float.MaxValue, so any finite element replaces it.
                for (int i = 0; i < length; i++)
                {
                    if (source[i] < min) min = source[i];
                }
            }

            // возвращаем минимальное значение в укороченном массиве
            return min;
        }

        /// <summary>
        /// Вычисляет минимум из всех значений элементов массива source.
        /// </summary>
        /// <param name="source">Массив со значениями минимума которых мы хотим найти.</param>
        public static float MinValue_IPP(float[] source, int index, int count)
        {
            // может ли существовать минимум массива точек:
            if (source == null)
            {
                throw new Exception("Массив не создан или имеет нулевую длину!");
            }
            if (source.Length == 0)
            {
                return 0;
            }
            if (index < 0 || index >= source.Length)
            {
                throw new Exception("Начальный элемент лежит вне границ массива!");
            }
            if (count > source.Length - index)
            {
                count = source.Length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            float min = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 25)
            {
                unsafe
                {
                    fixed (float* ptrArr = &source[index])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMin_32f(ptrArr, count, ref min);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как минимум
                min = float.MaxValue;
                // The range is [index, index+count). count was already cut so that it ends inside
                // the array.
                for (int i = index + count, j = index; j < i; j++)
                {
                    if (source[j] < min) min = source[j];
                }
            }

            // возвращаем минимальное значение в укороченном массиве
            return min;
        }

        /// <summary>
        /// Вычисляет минимальное значение из элементов массива.
        /// </summary>
        /// <param name="source">Массив значения которого будут обработаны.</param>
        public static double MinValue_IPP(double[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив не создан!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, значит и минимум - 0
            if (length == 0)
            {
                return 0;
            }

            double min = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (length > 25)
            {
                unsafe
                {
                    fixed (double* ptrArr = &source[0])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMin_64f(ptrArr, length, ref min);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как минимум
                min = double.MaxValue;
                for (int i = 0; i < length; i++)
                {
                    if (source[i] < min) min = source[i];
                }
            }

            // возвращаем минимальное значение в укороченном массиве
            return min;
        }

        /// <summary>
        /// Вычисляет минимальное значение из элементов массива.
        /// </summary>
        /// <param name="source">Массив значения которого будут обработаны.</param>
        public static double MinValue_IPP(double[] source, int index, int count)
        {
            // может ли существовать минимум массива точек:
            if (source == null)
            {
                throw new Exception("Массив не создан или имеет нулевую длину!");
            }
            if (source.Length == 0)

            {
                return 0;
            }
            if (index < 0 || index >= source.Length)
            {
                throw new Exception("Начальный элемент лежит вне границ массива!");
            }
            if (count > source.Length - index)
            {
                count = source.Length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            double min = 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 25)
            {
                unsafe
                {
                    fixed (double* ptrArr = &source[index])
                    {
                        IppStatus ippStatus =
                            IPPSignalProc.ippsMin_64f(ptrArr, count, ref min);
                    }
                }
            }
            else
            {
                // вычисляем число нормировки как минимум
                min = Double.MaxValue;
                // The range is [index, index+count). count was already cut so that it ends inside
                // the array.
                for (int i = index + count, j = index; j < i; j++)
                {
                    if (source[j] < min) min = source[j];
                }
            }

            // возвращаем минимальное значение в укороченном массиве
            return min;
        }

        /// <summary>
        /// Вычисляет амплитуду массива чисел. Амплитуда определяется как разность между
        /// максимальным и минимальным значения в массиве.
        /// </summary>
        /// <param name="source">Массив значения которого обрабатываются.</param>
        /// <returns>Амплитуда массива чисел.</returns>
        public static float Amplitude_IPP(float[] source)
        {
            // удостоверимся что массив-источник существует
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // укороченный размер массива
            int length = source.Length;

            // если исходный массив, а следовательно и укороченный, нулевой длины,
            // то возвращаем сразу ноль в качестве амплитуды
            if (length == 0)
            {
                return 0;
            }

            int imin = 0;
            int imax = 0;

            // CalcMinMax_IPP gives indices, not values. The amplitude is read back through source,
            // so those indices must be positions in source.
            Basic.CalcMinMax_IPP(source, out imin, out imax);

            // вычисляем амплитуду как разность между максимумом и минимумом
            // и возвращаем найденное значение
            return (float)(source[imax] - source[imin]);
        }

        /// <summary>
        /// Вычисляет амплитуду массива чисел. Амплитуда определяется как разность между
        /// максимальным и минимальным значения в массиве.
        /// </summary>
        /// <param name="source">Массив значения которого обрабатываются.</param>
        /// <returns>Амплитуда массива чисел.</returns>
        public static double Amplitude_IPP(double[] source)
        {
            // удостоверимся что массив-источник существует
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // укороченный размер массива
            int length = source.Length;

            // если исходный массив, а следовательно и укороченный, нулевой длины,
            // то возвращаем сразу ноль в качестве амплитуды
            if (length == 0)
            {
                return 0;
            }

            int imin = 0;
            int imax = 0;

            Basic.CalcMinMax_IPP(source, out imin, out imax);

            // вычисляем амплитуду как разность между максимумом и минимумом
            // и возвращаем найденное значение
            return source[imax] - source[imin];
        }

        /// <summary>
        /// Вычисляет амплитуду массива чисел в границах заданного промежутка.
        /// Амплитуда определяется как разность между
        /// максимальным и минимальным значения в массиве.
        /// </summary>
        /// <param name="source">Массив значения которого обрабатываются.</param>
        /// <param name="index">Индекс элемента с которого начинается обработка.</param>
        /// <param name="count">Число обрабатываемых элементов.</param>
        /// <returns>Амплитуда массива чисел.</returns>
        public static float Amplitude_IPP(float[] source, int index, int count)
        {
            // удостоверимся что массив-источник существует
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // размер исходного массива
            int length = source.Length;

            // проверка граничных условий
            if (length == 0)
            {
                return 0;
            }
            if (index < 0 || index >= length)
            {
                throw new Exception("Начальный индекс выходит за границы массива!");
            }
            if (count > length - index)
            {
                count = length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            int imin = 0;
            int imax = 0;

            // The indices are used directly into source, so they are read as positions in the
            // whole array, not as offsets from index.
            Basic.CalcMinMax_IPP(source, index, count, out imin, out imax);

            // возвращаем амплитуду как разность между максимумом и минимумом
            return (float)(source[imax] - source[imin]);
        }

        /// <summary>
        /// Вычисляет амплитуду массива чисел в границах заданного промежутка.
        /// Амплитуда определяется как разность между
        /// максимальным и минимальным значения в массиве.
        /// </summary>
        /// <param name="source">Массив значения которого обрабатываются.</param>
        /// <param name="index">Индекс элемента с которого начинается обработка.</param>
        /// <param name="count">Число обрабатываемых элементов.</param>
        /// <returns>Амплитуда массива чисел.</returns>
        public static double Amplitude_IPP(double[] source, int index, int count)
        {
            // удостоверимся что массив-источник существует
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // размер исходного массива
            int length = source.Length;

            // проверка граничных условий
            if (length == 0)
            {
                return 0;
            }
            if (index < 0 || index >= length)
            {
                throw new Exception("Начальный индекс выходит за границы массива!");
            }
            if (count > length - index)
            {
                count = length - index;
            }
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
            {
                return 0;
            }

            int imin = 0;
            int imax = 0;

            // The indices are used directly into source, so they are read as positions in the
            // whole array, not as offsets from index.
            Basic.CalcMinMax_IPP(source, index, count, out imin, out imax);

            // возвращаем амплитуду как разность между максимумом и минимумом
            return source[imax] - source[imin];
        }

        /// <summary>
        /// Вычисляет амплитуду при сдвиге анализируемого отрезка вправо/влево на
        /// один отсчет.
        /// При сдвиге вправо начало анализируемого отрезка также сдвигается.
        /// </summary>
        /// <param name="source">Общий массив в котором сдвигается
        /// анализируемый диапозон.</param>
        /// <param name="index">Индекс первого элемента в общем
        /// массиве (в массиве, в котором
        /// сдвигается диапозон).</param>
        /// <param name="count">Длина анализируемого диапозона.</param>
        /// <param name="IsLeft">true - сдвиг влево, false - сдвиг вправо.</param>
        /// <param name="tmin">Индекс минимального элемента в анализируемом диапозоне.
        /// После сдвига в эту переменную запишется индекс нового минимума на
        /// новом диапозоне.</param>
        /// <param name="tmax">Индекс максимального элемента в анализируемом
        /// диапазоне. После сдвига в эту переменную запишется индекс нового
        /// максимума на новом диапозоне.</param>
        /// <returns>Амплитуда нового анализируемого диапозона.</returns>
        public static float Amplitude_Accum(float[] source, int index, int count,
            bool IsLeft, ref int tmin, ref int tmax)
        {
            // удостоверимся что массив-источник существует
            if (source == null)
            {
                throw new Exception("Массив-источник не создан!");
            }

            // длина исходного массива:
            int length = source.Length;

            // локальные копии переменных tmin и tmax:
            int ltmin = tmin;
            // tmin and tmax are copied so the caller's values change only at the end, after the
            // new extremes are known. A negative value in either one asks for a full recomputation
            // over the current range.
            int ltmax = tmax;

            //проверка граничных условий, если диапозон уже вырожден в одну
            //точку, то сдвинуть его невозможно по определению отличия точки
            //от интервала
            if (index == length - 1)
            {
                // A range that starts on the last element holds one sample. Its amplitude is 0,
                // and both extreme indices point at that sample.
                tmin = index;
                tmax = index;
                return 0;
            }

            //определяем минимум и максимум анализируемого диапозона (на основе
            //данных с которых начали анализ)
            if (ltmin < 0 || ltmax < 0)
            {
                // A negative tmin or tmax means there are no stored extremes yet. Both are then
                // found over source[index .. index+count-1], and the indices are used below as
                // positions in the whole array.
                CalcMinMax_IPP(source, index, count, out ltmin, out ltmax);
            }

            // сдвиг анализируемого диапозона влево
            if (IsLeft)
            {
                // отсчет, который будет добавлен в начало диапозона:
                int beginIndex = index - 1;

                // если слева от точки начала есть элементы, то выделяем добавленным
                // к диапозону отсчетам роль минимума или максимума если значение добавленного
                // отсчета лежит на границах минимального или максимального значения на
                // диапозоне
                if (beginIndex >= 0)
                {
                    // значение добавленного отсчета
                    float value = source[beginIndex];

                    //если добавленый элемент - новый минимум, то он его и будет: tmin = index-1;
                    if (value < source[ltmin])
                        ltmin = beginIndex;

                    //если добавленый элемент - новый максимум, то он его и будет: tmax = index-1;
                    if (value > source[ltmax])
                        ltmax = beginIndex;
                }

                // если экстремум находился на последнем отсчете, который уходит
                // при сдвиге влево, пересчитываем экстремумы на новом диапозоне
                if (ltmin == index + count - 1 || ltmax == index + count - 1)
                {
                    // проверка граничных условий
                    if (beginIndex < 0)
                        beginIndex = 0;

                    // One of the extremes sat on the sample that leaves the range on a left shift,
                    // so both are searched again from the new start. When index is 0 there is no
                    // sample to the left, and the search starts at 0 with the same count.
                    Basic.CalcMinMax_IPP(source, beginIndex, count, out ltmin, out ltmax);
                }
            }
            else // правый сдвиг
            {
                //вычисляем индекс, который станет новым отсчетом в конце анализируемого диапозона
                int endIndex = index + count;
                //если этот отсчет существует, то он может стать экстремальным
                if (endIndex < source.Length)
                {
                    // The sample at index+count enters the range on a right shift. The comparisons
                    // are strict, so on a tie the index already held is kept.
                    float value = source[endIndex];
                    // Only the entering sample can lower the minimum; the other samples were
                    // already compared.
                    if (value < source[ltmin]) ltmin = endIndex;
                    // Likewise only the entering sample can raise the maximum.
                    if (value > source[ltmax]) ltmax = endIndex;
                }

                //если экстремум находился на первом отсчете, который уходит
                //при сдвиге вправо, пересчитываем экстремумы на новом диапозоне
                if (ltmin == index || ltmax == index)
                    Basic.CalcMinMax_IPP(source, index + 1, count, out ltmin, out ltmax);
            }

            //передаем в tmin и tmax значения найденых минимума и максимума
            //на новом анализируемом диапозоне
            tmin = ltmin;
            // The caller gets the extreme indices of the shifted range, so the next call can
            // update them by one sample instead of searching the whole range.
            tmax = ltmax;

            //возвращаем сдвинутую амплитуду
            return source[ltmax] - source[ltmin];
        }

        #region сумма элементов

        /// <summary>
        /// Метод для вычисления суммы членов массива.
        /// </summary>
        public static float SumArray_IPP(float[] source)
        {
            // существует ли массив:
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            // размер исходного массива
            int length = source.Length;

            // если весь массив нулевой длины, то и сумма нулевая
            if (length == 0) return 0;

            unsafe
            {
                // применение примитива на массивах достаточно больших размеров
                // уменьшает фактор ошибок округления и позволяет значительно
                // увеличить скорость работы
                if (length > 80)
                {
                    // значение суммы массива:
                    float sum = 0;

                    // вычисляем сумму с помощью примитива:
                    fixed (float* ptrAccept = &source[0])
                    {
                        // Long arrays go to ippsSum_32f with the accurate hint. For the same input
                        // its result can differ in the last bits from the double loop used for 80
                        // elements or fewer.
                        IppStatus ippStatus = IPPSignalProc.ippsSum_32f(ptrAccept, length, ref sum,
                            IppHintAlgorithm.ippAlgHintAccurate);
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
                else // вычисляем сумму без IPP
                {
                    // сумма членов массива:
                    double dSum = 0;

                    // вычисляем вручную - без IPP:
                    for (int i = 0; i < length; i++)
                    {
                        // Short float arrays are summed in a double accumulator and rounded to
                        // float only once, at the return.
                        dSum += source[i];
                    }

                    // возвращаем как сумму результат:
                    return (float)dSum;
                }
            }
        }

        /// <summary>
        /// Метод для вычисления суммы членов массива.
        /// </summary>
        public static float SumArray_IPP(float[] source, int index, int count)
        {
            // может ли существовать массив:
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, то и сумма членов - 0
            if (length == 0)
                return 0;

            // проверка граничных условий:
            if (index < 0 || index >= length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > length - index)
                count = length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            // для достаточно длинных массивов используем IPP,
            // иначе вычисляем значение с помощью перебора
            if (count > 80)
            {
                unsafe
                {
                    // значение суммы в участке массива:
                    float sum = 0;

                    // вычисляем сумму с помощью примитива:
                    fixed (float* ptrAccept = &source[index])
                    {
                        // The pointer starts at source[index], and IPP reads exactly count
                        // elements from there. count was cut to the array's tail above.
                        IppStatus ippStatus =
                            IPPSignalProc.ippsSum_32f(ptrAccept, count, ref sum, IppHintAlgorithm.ippAlgHintAccurate);
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
            }
            else
            {
                // сумма членов массива:
                double dSum = 0;

                // укороченный массив для суммирования - вычисляем вручную - без IPP:
                int lastIndex = index + count;
                for (int i = index; i < lastIndex; i++)
                {
                    // The accumulator is double, so rounding happens once, at the cast on return.
                    dSum += source[i];
                }

                return (float)dSum;
            }
        }

        /// <summary>
        /// Метод для вычисления суммы членов массива.
        /// </summary>
        public static int SumArray_IPP(int[] source, int index, int count)
        {
            // может ли существовать массив:
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            // проверка граничных условий:
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            int sum = 0;

            // укороченный массив для суммирования - вычисляем вручную - без IPP:
            int maxIndex = index + count;
            for (int i = index; i < maxIndex; i++)
                sum += source[i];

            return sum;
        }

        /// <summary>
        /// Метод для вычисления суммы членов массива.
        /// </summary>
        public static double SumArray_IPP(double[] source)
        {
            // существует ли массив:
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, то и сумма вычисляется как 0
            if (length == 0)
                return 0;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (length > 80)
                {
                    double sum = 0;

                    fixed (double* ptrArr = &source[0])
                    {
                        // Arrays over 80 elements are summed natively. At 80 or fewer the loop
                        // below gives the same sum up to rounding order.
                        IppStatus ippStatus = IPPSignalProc.ippsSum_64f(ptrArr, length, ref sum);
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
                else // вычисляем сумму без IPP
                {
                    // сумма членов массива:
                    double sum = 0;

                    // вычисляем вручную - без IPP:
                    for (int i = 0; i < length; i++)
                    {
                        sum += source[i];
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
            }
        }

        /// <summary>
        /// Метод для вычисления суммы членов массива.
        /// </summary>
        public static double SumArray_IPP(double[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
                throw new Exception("Суммируемый массив не существует!");

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины, то и сумма вычисляется как 0
            if (length == 0)
                return 0;

            // проверка граничных условий:
            if (index < 0 || index >= length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > length - index)
                count = length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0) return 0;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее,
                // иначе вычисляем вручную - без IPP
                if (count > 80)
                {
                    double sum = 0;

                    fixed (double* ptrArr = &source[index])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsSum_64f(ptrArr, count, ref sum);
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
                else // вычисляем сумму без IPP
                {
                    // сумма членов массива:
                    double sum = 0;

                    // укороченный массив для суммирования - вычисляем вручную - без IPP:
                    int lastIndex = index + count;
                    for (int i = index; i < lastIndex; i++)
                    {
                        sum += source[i];
                    }

                    // возвращаем как сумму результат:
                    return sum;
                }
            }
        }

        /// <summary>
        /// Вычисляет сумму модулей членов массива - SAV.
        /// </summary>
        public static float SumAbsArray(float[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Суммируемый массив не создан!");
            }
            if (source.Length == 0)
                return 0;

            // размер исходного массива
            int length = source.Length;

            // сумма по модулю членов массива
            float sum = 0;

            for (int i = 0; i < length; i++)
            {
                // Short and long arrays alike are summed in float here, with no IPP path.
                sum += Math.Abs(source[i]);
            }

            // возвращаем значение как сумму
            return sum;
        }

        /// <summary>
        /// Вычисляет сумму модулей членов массива - SAV.
        /// </summary>
        public static double SumAbsArray(double[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив-источник не создан!");
            }

            if (source.Length == 0)
                return 0;

            // размер исходного массива
            int length = source.Length;

            // сумма по модулю членов массива
            double sum = 0;

            for (int i = 0; i < length; i++)
            {
                sum += Math.Abs(source[i]);
            }

            // возвращаем значение как сумму
            return sum;
        }

        /// <summary>
        /// Вычисляет сумму модулей членов массива - SAV.
        /// </summary>
        public static int SumAbsArray(int[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            if (source.Length == 0)
                return 0;

            // размер исходного массива
            int length = source.Length;

            // сумма по модулю членов массива
            int sum = 0;

            for (int i = 0; i < length; i++)
            {
                // Math.Abs on an int throws OverflowException for Int32.MinValue. The sum itself
                // is unchecked int arithmetic and wraps around if it goes past Int32.MaxValue.
                sum += Math.Abs(source[i]);
            }

            // возвращаем значение как сумму
            return sum;
        }

        /// <summary>
        /// Вычисляет сумму модулей членов массива - SAV.
        /// </summary>
        public static float SumAbsArray(float[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            if (source.Length == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index > source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0) return 0;

            // сумма по модулю членов массива
            float sum = 0;

            // значение последнего обрабатываемого индекса
            int lastIndex = index + count;

            for (int i = index; i < lastIndex; i++)
            {
                sum += Math.Abs(source[i]);
            }

            // возвращаем значение как сумму
            return sum;
        }

        /// <summary>
        /// Вычисляет сумму модулей членов массива - SAV.
        /// </summary>
        public static double SumAbsArray(double[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            if (source.Length == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            // сумма по модулю членов массива
            double sum = 0;

            // значение последнего обрабатываемого индекса
            int lastIndex = index + count;

            for (int i = index; i < lastIndex; i++)
            {
                sum += Math.Abs(source[i]);
            }

            // возвращаем значение как сумму
            return sum;
        }

        #endregion

        #region энергия и среднеквадратическое значение

        /// <summary>
        /// Вычисляет мощность массива.
        /// </summary>
        public static float Power_IPP(float[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не существует!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины,
            // то и мощность равна нулю
            if (length == 0)
                return 0;

            // мощность массива определяется как квадрат среднеквадратического
            // значения деленный на число элементов массива
            float rmsValue = Basic.NormL2_IPP(source);

            // значение мощности
            return rmsValue * rmsValue / length;
        }

        /// <summary>
        /// Вычисляет мощность массива.
        /// </summary>
        public static float Power_IPP(float[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не существует!");
            }

            // размер исходного массива:
            int length = source.Length;

            // A zero count returns 0 before the index is validated, so an out-of-range index goes
            // unreported when count is 0.
            if (length == 0 || count == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            // мощность массива определяется как квадрат среднеквадратического
            // значения деленный на число элементов в массиве
            float rmsValue = Basic.NormL2_IPP(source, index, count);

            // значение мощности
            return rmsValue * rmsValue / (float)count;
        }

        /// <summary>
        /// Вычисляет энергию массива.
        /// </summary>
        public static float Energy_IPP(float[] source)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не существует!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины,
            // то и мощность равна нулю
            if (length == 0)
                return 0;

            // энергия массива определяется как квадрат среднеквадратического
            // значения
            float rmsValue = Basic.NormL2_IPP(source);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет энергию разностного массива.
        /// </summary>
        public static float EnergyDiff_IPP(float[] source1, float[] source2)
        {
            // энергия массива определяется как квадрат среднеквадратического
            // значения
            float rmsValue = Basic.NormL2Diff_IPP(source1, source2);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет энергию массива.
        /// </summary>
        public static float Energy_IPP(float[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не существует!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины,
            // то и мощность равна нулю
            if (length == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            // энергия массива определяется как квадрат среднеквадратического
            // значения массива
            // и возвращается как значение энергии
            float rmsValue = Basic.NormL2_IPP(source, index, count);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет энергию разностного массива.
        /// </summary>
        public static float EnergyDiff_IPP(float[] source1, int index1, float[] source2, int index2, int count)
        {
            // энергия массива определяется как квадрат среднеквадратического
            // значения
            float rmsValue = Basic.NormL2Diff_IPP(source1, index1, source2, index2, count);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет энергию массива.
        /// </summary>
        public static double Energy_IPP(double[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не существует!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины,
            // то и мощность равна нулю
            if (length == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            // энергия массива определяется как квадрат среднеквадратического
            // значения массива
            double rmsValue = Basic.NormL2_IPP(source, index, count);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет энергию разностного массива.
        /// </summary>
        public static double EnergyDiff_IPP(double[] source1, int index1, double[] source2, int index2, int count)
        {
            // энергия массива определяется как квадрат норм дифферента двух массивов
            double rmsValue = Basic.NormL2Diff_IPP(source1, index1, source2, index2, count);

            // значение энергии
            return rmsValue * rmsValue;
        }

        /// <summary>
        /// Вычисляет выпрямленое значение массива (число нормировки слабого фокуса).
        /// </summary>
        public static float RectifiedValue(float[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // count is tested for zero before the index is validated, so a zero count returns 0
            // even when index is out of range or the array is empty.
            if (count == 0)
                return 0;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;

            float sum = 0;
            int endind = index + count;

            // выпрямление сигнала
            for (int i = index; i < endind; i++)
            {
                sum += Math.Abs(source[i]);
            }

            // This is the mean of the absolute values. For example, {-3, 4} gives (3 + 4) / 2 =
            // 3.5.
            return sum / count;
        }

        /// <summary>
        /// Вычисляет выпрямленое значение массива (число нормировки слабого фокуса).
        /// </summary>
        public static float RectifiedValue(float[] source)
        {
            // source.Length is read before the callee runs, so a null array fails here with the
            // runtime's own exception, not with the message from the null check.
            return RectifiedValue(source, 0, source.Length);
        }

        /// <summary>
        /// Метод для вычисления квадратического значения числа нормировки для слабых
        /// интервалов.
        /// </summary>
        public static float RMSValue_IPP(float[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если исходный массив нулевой длины,
            // то и среднеквадратическое значение равно нулю
            if (length == 0)
                return 0;

            // проверка граничных условий
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;
            // Unlike most methods here, count is checked before index. A negative count throws,
            // and a zero count returns 0, even when index is out of range.
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;

            // среднеквадратическое значение
            float rmsValue = Basic.NormL2_IPP(source, index, count);

            // рассчитываем число нормировки
            return (float)(rmsValue / Math.Sqrt((float)count));
        }

        /// <summary>
        /// Метод для вычисления квадратического значения числа нормировки для слабых
        /// интервалов.
        /// </summary>
        public static float RMSValue_IPP(float[] source)
        {
            // Here too source.Length is read before the null check, so a null array fails at this
            // line.
            return RMSValue_IPP(source, 0, source.Length);
        }

        /// <summary>
        /// Метод для вычисления квадратического значения числа нормировки для слабых
        /// интервалов.
        /// </summary>
        public static double RMSValue_IPP(double[] source, int index, int count)
        {
            // существует ли массив:
            if (source == null)
            {
                throw new Exception("Массив источник не создан!");
            }

            // размер исходного массива:
            int length = source.Length;

            // если изходный массив нулевой длины,
            // то и среднеквадратическое значение равно нулю
            if (length == 0)
                return 0;

            // проверка граничных условий
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return 0;
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;

            // среднеквадратическое значение
            double rmsValue = Basic.NormL2_IPP(source, index, count);

            // рассчитываем число нормировки
            return (double)(rmsValue / Math.Sqrt((double)count));
        }

        /// <summary>
        /// Метод для вычисления квадратического значения числа нормировки для слабых
        /// интервалов.
        /// </summary>
        public static double RMSValue_IPP(double[] source)
        {
            // Here too source.Length is read before the null check, so a null array fails at this
            // line.
            return RMSValue_IPP(source, 0, source.Length);
        }

        #endregion

        #region заполнение значениями единого типа

        /// <summary>
        /// Устанавливает все члены массива равными данному значению.
        /// </summary>
        public static void SetValue_IPP(byte[] source, byte value)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (source.Length > 50)
                {
                    fixed (byte* ptrArr = &source[0])
                    {
                        // The array is pinned while IPP fills it. Arrays of 50 elements or fewer
                        // are filled by the loop instead.
                        IppStatus ippStatus = IPPSignalProc.ippsSet_8u(value, ptrArr, source.Length);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    for (int i = 0; i < source.Length; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает все члены массива равными данному значению на данном участке.
        /// </summary>
        public static void SetValue_IPP(byte[] source, byte value, int index, int count)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            // проверка граничных условий
            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 50)
                {
                    fixed (byte* ptrArr = &source[index])
                    {
                        // Exactly count bytes are written from source[index]. count was cut to the
                        // tail above.
                        IppStatus ippStatus = IPPSignalProc.ippsSet_8u(value, ptrArr, count);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    int lastIndex = index + count;
                    for (int i = index; i < lastIndex; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает все члены массива равными данному значению.
        /// </summary>
        public static void SetValue_IPP(float[] source, float value)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (source.Length > 50)
                {
                    fixed (float* ptrArr = &source[0])
                    {
                        // Arrays over 50 elements are filled natively. Either path leaves every
                        // element equal to value.
                        IppStatus ippStatus = IPPSignalProc.ippsSet_32f(value, ptrArr, source.Length);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    for (int i = 0; i < source.Length; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает все члены массива равными данному значению на данном участке.
        /// </summary>
        public static void SetValue_IPP(float[] source, float value, int index, int count)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            // проверка граничных условий
            if (index < 0 || index > source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 50)
                {
                    fixed (float* ptrArr = &source[index])
                    {
                        // The write starts at source[index] and covers count elements, which the
                        // cut above keeps inside the array.
                        IppStatus ippStatus =
                            IPPSignalProc.ippsSet_32f(value, ptrArr, count);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    int lastIndex = index + count;
                    for (int i = index; i < lastIndex; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает все члены массива равными данному значению.
        /// </summary>
        public static void SetValue_IPP(double[] source, double value)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (source.Length > 50)
                {
                    fixed (double* ptrArr = &source[0])
                    {
                        IppStatus ippStatus = IPPSignalProc.ippsSet_64f(value, ptrArr, source.Length);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    for (int i = 0; i < source.Length; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает все члены массива равными данному значению на данном участке.
        /// </summary>
        public static void SetValue_IPP(double[] source, double value, int index, int count)
        {
            if (source == null)
                throw new Exception("Заполняемый массив не создан!");
            if (source.Length == 0)
                return;

            // проверка граничных условий
            if (index < 0 || index > source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");
            if (count > source.Length - index)
                count = source.Length - index;
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 50)
                {
                    fixed (double* ptrArr = &source[index])
                    {
                        // The write starts at source[index] and covers count elements, which the
                        // cut above keeps inside the array.
                        IppStatus ippStatus =
                            IPPSignalProc.ippsSet_64f(value, ptrArr, count);
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    int lastIndex = index + count;
                    for (int i = index; i < lastIndex; i++)
                    {
                        source[i] = value;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Метод прибавляет элементы массива source к элементам массива srcDst
        /// на заданных участках. Результат записывается в массив srcDst.
        /// </summary>
        public static void AddArray_IPP(float[] srcDst, int index1, float[] source, int index2, int count)
        {
            // корректность сисходного массива
            if (srcDst == null || source == null)
            {
                throw new Exception("Один из массивов не создан!");
            }
            // If either array is empty the call does nothing, before the indices are checked.
            if (srcDst.Length == 0 || source.Length == 0)
                return;

            // Both start indices must lie inside their own arrays even when count would be cut to
            // zero.
            if (index1 < 0 || index2 < 0 || index1 >= srcDst.Length || index2 >= source.Length)
            {
                throw new Exception("Начальный индекс выходит за границы массива!");
            }

            int count1 = count;
            int count2 = count;

            if (count1 > srcDst.Length - index1)
                count1 = srcDst.Length - index1;
            if (count2 > source.Length - index2)
                count2 = source.Length - index2;

            // count is cut to the shorter of the two tails, so neither array is read or written
            // past its end. For example, lengths 10 and 6 with index1 = 4, index2 = 3 and count =
            // 8 give min(6, 3) = 3.
            count = Math.Min(count1, count2);
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            if (count == 0)
                return;

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 70)
                {
                    // Both arrays are pinned for the native call, because the garbage collector
                    // may not move memory that IPP is writing through a pointer.
                    fixed (float* ptrArr1 = &source[index2])
                    {
                        fixed (float* ptrArr2 = &srcDst[index1])
                        {
                            // The first pointer is the addend and the second is added to in place,
                            // so source goes first and srcDst second.
                            IppStatus ippStatus =
                                IPPSignalProc.ippsAdd_32f_I(ptrArr1, ptrArr2, count);
                        }
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    int lastIndex = index1 + count;
                    // delta maps a position in srcDst to the matching position in source. For
                    // example, index1 = 2 and index2 = 5 give delta = 3, so srcDst[2] +=
                    // source[5], srcDst[3] += source[6], and so on.
                    int delta = index2 - index1;
                    for (int i = index1; i < lastIndex; i++)
                    {
                        srcDst[i] += source[delta + i];
                    }
                }
            }
        }

        /// <summary>
        /// Метод прибавляет первые count элементов массива source к элементам
        /// массива srcDst. Результат записывается в массив srcDst.
        /// </summary>
        public static void AddArray_IPP(float[] srcDst, float[] source, int count)
        {
            // корректность сисходного массива
            if (source == null || srcDst == null)
            {
                throw new Exception("Массив источник или массив источник-цель не создан!");
            }
            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // определение количества обрабатываемых точек
            if (count > source.Length)
                count = source.Length;
            // count is cut to both lengths, so the same prefix size is valid for both arrays.
            if (count > srcDst.Length)
                count = srcDst.Length;
            // A count of zero is let through here. The loop then does nothing and no pointer is
            // taken, because 0 is not above 70.
            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 70)
                {
                    // Both arrays are pinned from element 0 while IPP adds count elements in
                    // place.
                    fixed (float* ptrArr1 = &source[0])
                    {
                        fixed (float* ptrArr2 = &srcDst[0])
                        {
                            IppStatus ippStatus = IPPSignalProc.ippsAdd_32f_I(ptrArr1, ptrArr2, count);
                        }
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    for (int i = 0; i < count; i++)
                    {
                        srcDst[i] += source[i];
                    }
                }
            }
        }

        /// <summary>
        /// Метод прибавляет элементы массива source к элементам массива srcDst.
        /// Результат записывается в массив srcDst.
        /// </summary>
        public static void AddArray_IPP(float[] srcDst, float[] source)
        {
            // корректность сисходного массива
            if (source == null || srcDst == null)
            {
                throw new Exception("Массив источник или массив источник-цель не создан!");
            }

            if (source.Length == 0 || srcDst.Length == 0)
                return;

            // Only the common prefix of the two arrays is added. Elements of the longer array past
            // that point are left as they were.
            int count = Math.Min(srcDst.Length, source.Length);

            unsafe
            {
                // доступ к IPP - для массивов достаточно длинных работает быстрее
                if (count > 70)
                {
                    fixed (float* ptrArr1 = &source[0])
                    {
                        fixed (float* ptrArr2 = &srcDst[0])
                        {
                            IppStatus ippStatus =
                                IPPSignalProc.ippsAdd_32f_I(ptrArr1, ptrArr2, count);
                        }
                    }
                }
                else // вычисляем значения вручную - без IPP
                {
                    for (int i = 0; i < count; i++)
                    {
                        srcDst[i] += source[i];
                    }
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Статический класс, содержающий в себе набор математических вычислений для работы с числами и массивами.
    /// </summary>
    public static partial class Basic
    {

        #region Поиск экстремумов

        /// <summary>
        /// Функция поиска всех локальных максимумов среди элементов массива.
        /// </summary>
        /// <param name="source">Исходный одномерный массив, среди которого ищутся локальные максимумы.</param>
        /// <param name="type">Вид поиска, строгий или нестрогий</param>
        /// <returns>Возвращает список, содержащий индексы найденных в массиве локальных максимумов.</returns>
        public static List<int> FindAllMax(float[] source, ExtremumSearchType type)
        {
            if (source == null)
                throw new Exception("Массив-источник не создан!");

            // The first and last samples are never reported, because each candidate needs a
            // neighbour on both sides.
            if (source.Length < 2)
                return new List<int>();

            // The capacity is only a guess of 15% of the length; the list still grows if more
            // maxima are found.
            List<int> extr = new List<int>(Convert.ToInt32(0.15 * source.Length));

            int lastIndex = source.Length - 1;

            if (type == ExtremumSearchType.NonStrict)
            {
                for (int i = 1; i < lastIndex; i++)
                {
                    // In non-strict mode a plateau counts when at least one side is strictly
                    // lower. Each edge of a flat top meets this test, so a top like 1, 3, 3, 1
                    // yields both indices 1 and 2.
                    if (source[i] >= source[i - 1] && source[i] > source[i + 1] ||
                        source[i] > source[i - 1] && source[i] >= source[i + 1])
                        extr.Add(i);
                }
            }
            else
            {
                for (int i = 1; i < lastIndex; i++)
                {
                    if (source[i] > source[i - 1] && source[i] > source[i + 1])
                        extr.Add(i);
                }
            }

            return extr;
        }

        /// <summary>
        /// Функция поиска всех локальных максимумов среди отсчетов массива, отсчеты предпологаются лежащими подряд, начиная с индекса index
        /// </summary>
        /// <param name="source">Исходный одномерный массив, среди которого ищутся локальные максимумы.</param>
        /// <param name="index">Начальный отсчет, с которого ведется обработка, индекс</param>
        /// <param name="count">Число обрабатываемых последовательно идущих отсчетов</param>
        /// <returns>Возвращает список, содержащий индексы найденных в массиве locMax локальных максимумов массива.</returns>
        public static List<int> FindAllMax(float[] source, int index, int count, ExtremumSearchType type)
        {
            if (source == null)
                throw new Exception("Массив-источник не создан!");

            if (source.Length < 2)
                return new List<int>();

            // The start must leave room for at least one more sample, so index = Length - 1 is
            // rejected rather than treated as an empty range.
            if (index < 0 || index >= source.Length - 1)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            // A count that runs past the end is silently clipped to the tail of the array and is
            // not rejected.
            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 2)
                return new List<int>();

            List<int> extr = new List<int>(Convert.ToInt32(0.15 * count));

            int lastIndex = index + count - 1;

            if (type == ExtremumSearchType.NonStrict)
            {
                // Only samples strictly inside the range are tested, so the samples at index and
                // at index + count - 1 are never reported.
                for (int i = index + 1; i < lastIndex; i++)
                {
                    if (source[i] >= source[i - 1] && source[i] > source[i + 1] ||
                        source[i] > source[i - 1] && source[i] >= source[i + 1])
                        extr.Add(i);
                }
            }
            else
            {
                for (int i = index + 1; i < lastIndex; i++)
                {
                    if (source[i] > source[i - 1] && source[i] > source[i + 1])
                        extr.Add(i);
                }
            }

            return extr;
        }

        /// <summary>
        /// Функция отбирает все локальные максимумы, удовлетворяющие условию:
        /// между локальны максимумом и предыдущим за ним локальным минимумом  разница не меньше thr.
        /// Если локальный максимум не удовлетворяет этому условию, то он заменяется на новей локальный максимум,
        /// являющийся наибольшим из группы локальных максимумов, между которыми разница не превышает thr.
        /// </summary>
        /// <param name="source">Массив, среди отсчетов которого ищется экстремумы</param>
        /// <param name="thr">фиксированный порог разности между локальным максимумом и предыдущим локальным минимумом</param>
        /// <returns>Возвращает список, содержащий индексы найденных в массиве экстемумов.</returns>
        public static List<int> FindAllMaxWithThr(float[] source, float thr, ExtremumSearchType type)
        {
            return FindAllMaxWithThr(source, 0, source.Length, thr, type);
        }

        /// <summary>
        /// Функция отбирает все локальные максимумы, удовлетворяющие условию:
        /// между локальны максимумом и предыдущим за ним локальным минимумом  разница не меньше thr.
        /// Если локальный максимум не удовлетворяет этому условию, то он заменяется на новей локальный максимум,
        /// являющийся наибольшим из группы локальных максимумов, между которыми разница не превышает thr.
        /// </summary>
        /// <param name="source">Массив, среди отсчетов которого ищется экстремумы</param>
        /// <param name="index">Начальный отсчет, с которого ведется обработка, индекс</param>
        /// <param name="count">Число обрабатываемых последовательно идущих отсчетов</param>
        /// <param name="thr">Фиксированный порог разности между локальным максимумом и предыдущим локальным минимумом</param>
        /// <returns>Возвращает список, содержащий индексы найденных в массиве экстемумов.</returns>
        public static List<int> FindAllMaxWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type)
        {
            // Создаем список возвращаемых индексов
            //
            List<int> extr;

            // Unlike the overload above, a null source gives an empty list instead of an
            // exception; the wrapper at 120 still dereferences source before it gets here.
            if (source == null)
                return new List<int>();

            if(source.Length < 2)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            // если обрабатываемых отсчетов меньше 3, то экстремумы брать просто неоткуда, так как экстремум - это значение,
            // большее или меньшее (не обязательно строго) двух других значений, если их и так нет, то экстремумов заведомо быть не может
            //
            if (count < 3)
                return new List<int>();

            // The capacity is about 5% of count plus one, so it is at least 1.
            int capacity = (int)(count * 0.05) + 1;

            extr = new List<int>(capacity);
            // индексы последнего обрабатываемого отсчета
            //
            int lastIndex = index + count - 1;

            // запоминаем два первых обрабатываемых отчтета, предваряя цикл на случай нестрогого поиска,
            // кроме того, вводим флаг, показывающий, является ли данный отсчет локальным экстремумом
            //
            bool isMaxFound = false;

            // first, second and third form a sliding three-sample window, and second is the
            // candidate at index i.
            float first = source[index];
            float second = source[index + 1];

            // currMin tracks the lowest sample since the last accepted or replaced maximum. The
            // maximum must rise above it by more than thr before the held maximum is emitted.
            float currMin = first;

            int tempMax = -1;
            // tempMax of -1 marks that no maximum is held yet.
            float tempMaxValue = float.MinValue;

            for (int i = index + 1; i < lastIndex; i++)
            {
                float third = source[i + 1];

                // The minimum is updated before the test for a maximum, so it covers every sample
                // up to and including the current candidate.
                if (second < currMin)
                    currMin = second;

                isMaxFound = false;

                if (type == ExtremumSearchType.NonStrict)
                    isMaxFound = (second >= first && second > third) ||
                        (second > first && second >= third);
                else
                    isMaxFound = (second > first && second > third);

                if (isMaxFound == true)
                {
                    // если во временных переменных ничего нет, то это первый найденный максимум на обрабатываемом участке
                    // -> заполняем эти переменные
                    //
                    if (tempMax == -1)
                    {
                        tempMax = i;
                        tempMaxValue = second;
                        // Resetting currMin to the peak value means the next drop is measured from
                        // this peak.
                        currMin = second;

                        // сдвигаем окно на 1 отсчет вправо
                        //
                        first = second;
                        second = third;

                        continue;
                    }

                    // находим разницу между текущим максимумом и предшествующим ему минимумом,
                    //
                    // если разница больше thr, то добавляем ранее найденный максимум, а во временных переменных
                    // записываем текущий максимум
                    //
                    // если же разница не превышает thr (текущий максимум является частью группы максимумов),
                    // то из текущего и ранее найденного максимумов запоминаем больший
                    //
                    if (second - currMin > thr)
                    {
                        // добавляем найденный ранее максимум и переходим к следующему отсчету
                        //
                        if (extr.Count == 0)
                        {
                            // для первого максимума проверяем амплитуду участка от начала окна до него,
                            // если она недостаточна, то максимум не добавляем
                            //
                            float sumLocMax = Amplitude_IPP(source, index, tempMax - index + 1);

                            // The first maximum is kept only if the spread of values from the
                            // window start to the maximum exceeds thr; Amplitude_IPP is taken here
                            // as that spread. Otherwise it is dropped, and the current maximum
                            // becomes the held one.
                            if (sumLocMax > thr)
                                extr.Add(tempMax);
                        }
                        else
                            extr.Add(tempMax);

                        // заполняем временные переменные текущим значением
                        // и смещаем окно на 1 отсчет вправо
                        //
                        currMin = second;
                        tempMax = i;
                        tempMaxValue = second;

                        first = second;
                        second = third;
                    }
                    else
                    {
                        // проверяем, не больше ли текущий максимум предшествующего ему максимума
                        //
                        if (second > tempMaxValue)
                        {
                            // если это так, то выполняем переписывание
                            //
                            currMin = second;
                            tempMax = i;
                            tempMaxValue = second;

                            first = second;
                            second = third;
                        }
                        else
                        {
                            first = second;
                            second = third;
                            continue;
                        }
                    }
                }
                else
                {
                    first = second;
                    second = third;
                }
            }

            // после вычислений добавляем последний найденный максимум
            //
            if (tempMax != -1)
                extr.Add(tempMax);

            return extr;
        }

        /// <summary>
        /// Функция осуществляет поиск всех вершин (максимумов и минимумов) массива source[index], ..., source[index + count - 1]
        /// Параметр thr - порог, удаляющий артефактные вершины которые расположены близко друг к дружке, но не удаленны от основной формы, 
        /// которую помогают задавать. Для этой цели используется следующая логика:
        /// - если текущий максимум и предшествующий ему минимум находятся дальше чем thr (по высоте), то предыдущий максимум
        ///         и минимум перед ним добавляются в результат.
        /// - если же текущий максимум расположен ближе к предыдущему минимуму чем thr (по высоте), то остается тот из двух максимумов,
        ///     что больше, и наименьший из минимумов между ними.
        /// </summary>
        /// <param name="source">массив, в котором ищутся максимумы и минимумы</param>
        /// <param name="index">начало окна, в которое попадают обрабатываемые отсчеты ([index; index + count) - полуинтервал)</param>
        /// <param name="count">длина окна</param>
        /// <param name="thr">осуществляет проверку - является ли экстремум частью артефактной вершины (на пике обрабатываемого
        ///     сигнала вследствие плохого качества пробы образуется несколько близкорасположенных макисмумов и минимумов).
        ///         Параметр thr задает максимальное расстояние между экстремумами свыше которого они точно не являются 
        ///         частью дополнительного пика, то есть значительно удалены.</param>
        public static void FindAllMaxMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type, bool checkends,
            out List<int> min, out List<int> max)
        {
            if (source == null)
            {
                max = new List<int>();
                min = new List<int>();
                return;
            }

            if (source.Length < 2)
            {
                max = new List<int>();
                min = new List<int>();
                return;
            }

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            // если обрабатываемых отсчетов меньше 3, то экстремумы брать просто неоткуда, так как экстремум - это значение,
            // большее или меньшее (не обязательно строго) двух других значений, если их и так нет, то экстремумов заведомо быть не может
            //
            if (count < 3)
            {
                max = new List<int>();
                min = new List<int>();
                return;
            }


            int capacity = (int)(count * 0.05) + 1;

            max = new List<int>(capacity);
            min = new List<int>(capacity);

            int windowEnd = index + count;

            bool isMaxFound = false;

            // curr is the candidate at index i, previous is the sample before it, and temp is the
            // sample at i + 1. tempMinValue holds the running minimum value, and tempMin holds its
            // index.
            float previous = source[index];
            
            float curr = source[index];
            float tempMinValue = float.MaxValue;

            // A tempMax of 0 means no maximum is held yet. That is ambiguous when index is 0, but
            // i never equals index at the test below, so any real maximum has an index above 0.
            int tempMin = 0;
            int tempMax = 0;
            float tempMaxValue = float.MinValue;

            int tempMZ = 0;
            float tempMZValue = float.MaxValue;
            float temp = 0f;

            int lastIndex = windowEnd - 1;

            for (int i = index; i < windowEnd; i++)
            {
                if (i < lastIndex)
                {
                    // At the last sample temp keeps the previous value; this is harmless because
                    // the last sample skips the extremum test.
                    temp = source[i + 1];
                }

                if (curr < tempMinValue)
                {
                    tempMinValue = curr;
                    tempMin = i;
                }
                

                // The first and last samples of the window are never maxima here, but they still
                // feed the running minimum above.
                if (i == index || i == lastIndex)
                {
                    previous = curr;
                    curr = temp;
                    continue;
                }

                isMaxFound = false;

                if (type == ExtremumSearchType.NonStrict)
                    isMaxFound = (curr >= previous && curr > temp) ||
                        (curr > previous && curr >= temp);
                else
                    isMaxFound = (curr > previous && curr > temp);

                if (isMaxFound == true)
                {
                    // если во временных переменных ничего нет, то это первый найденный максимум на обрабатываемом участке
                    // -> заполняем эти переменные
                    //
                    if (tempMax == 0)
                    {
                        tempMax = i;
                        tempMaxValue = curr;

                        // tempMZ and tempMZValue hold the minimum that comes before the held
                        // maximum; this minimum is emitted together with that maximum.
                        tempMZ = tempMin;
                        tempMZValue = tempMinValue;

                        tempMin = i;
                        tempMinValue = curr;

                        previous = curr;
                        curr = temp;

                        continue;
                    }

                    // находим разницу между текущим максимумом и предшествующим ему минимумом,
                    //
                    // если разница больше thr, то добавляем ранее найденный максимум и минимум перед ним
                    //
                    // если же разница не превышает thr (текущий максимум является частью группы максимумов),
                    // то продолжаем только в случае, если текущий максимум не меньше ранее найденного
                    //
                    if (curr - tempMinValue > thr)
                    {
                        bool addCurrMax = true;

                        // добавляем найденный ранее максимум и переходим к следующему отсчету
                        //
                        if (max.Count == 0)
                        {
                            // для первого максимума проверяем амплитуду участка от начала окна до него,
                            // если она недостаточна, то максимум не добавляем
                            //
                            float sumLocMax = Amplitude_IPP(source, index, tempMax - index + 1);

                            // This mirrors FindAllMaxWithThr, but the comparison is < instead of
                            // <=, so an amplitude exactly equal to thr still adds the maximum
                            // here.
                            if (sumLocMax < thr)
                                addCurrMax = false;
                        }

                        if (addCurrMax == true)
                        {
                            max.Add(tempMax);

                            // The non-short-circuit | evaluates both sides. A minimum that lies on
                            // the window start is emitted only when checkends is set.
                            if (checkends | tempMZ != index)
                                min.Add(tempMZ);

                            // After emitting, the minimum found between the old and the new
                            // maximum becomes the pending minimum for the new maximum.
                            tempMZ = tempMin;
                            tempMZValue = tempMinValue;
                        }
                    }
                    else
                    {
                        // проверяем, не меньше ли текущий максимум предшествующего ему максимума
                        //
                        if (curr < tempMaxValue)
                        {
                            previous = curr;
                            curr = temp;
                            continue;
                        }
                    }

                    // запоминаем наименьший из найденных минимумов
                    //
                    if (tempMZValue > tempMinValue)
                    {
                        tempMZ = tempMin;
                        tempMZValue = tempMinValue;
                    }

                    // заполняем временные переменные текущим максимумом
                    //
                    tempMinValue = curr;
                    tempMin = i;
                    tempMax = i;
                    tempMaxValue = curr;
                }

                previous = curr;
                curr = temp;
            }

            // добавляем последний найденный максимум
            //
            if (tempMax != 0)
            {
                max.Add(tempMax);
                min.Add(tempMZ);

                // The trailing minimum after the last maximum is added unless it is the last
                // sample of the window and checkends is false.
                if (tempMin != windowEnd - 1)
                    min.Add(tempMin);
                else
                    if (checkends == true)
                    min.Add(tempMin);
            }
        }

        /// <summary>
        /// Отбираем максимумы, удовлетворяющие требованию превышения разностью между ближайшим предыдущим найденным минимумом и
        /// локальным максимумом заданного порога thr, при этом максимум может быть строгим - то есть строго больше ближайшего справа и слева 
        /// в массиве через единичку или нет
        /// Функция учитывает маску - если отсчет идет дальше маски, то он игнорируется.
        /// </summary>
        /// <param name="source">Массив, среди значений которого ищут экстремумы</param>
        /// <param name="thr">порог истинности максимума</param>
        /// <param name="type">тип экстремума: строгий или нестрогий</param>
        /// <param name="mask">Маска, запрещающая рассмотривать некоторые отсчеты</param>
        /// <param name="used">значение маски, соответствующее используемым отсчетам</param>
        public static List<int> FindAllMaxWithThrAndMask(float[] source, float thr, byte[] mask, byte used, ExtremumSearchType type)
        {
            return FindAllMaxWithThrAndMask(source, 0, source.Length, thr, mask, used, type);
        }

        /// <summary>
        /// Отбираем максимумы, удовлетворяющие требованию превышения разностью между ближайшим предыдущим найденным минимумом и
        /// локальным максимумом заданного порога thr, при этом максимум может быть строгим - то есть строго больше ближайшего справа и слева 
        /// в массиве через единичку или нет. Массив source - это одномерный массив, отсчеты которогй по идее идут подряд, отсчет с индексом
        /// index - самый левый рассматриваемый, отсчет с индексом index + count - 1 - самый правый
        /// Функция учитывает маску - если отсчет идет дальше маски, то он игнорируется.
        /// </summary>
        /// <param name="source">Массив, среди значений которого ищут экстремумы</param>
        /// <param name="index">Начало окна, пользователь заполняет сам, задает, по сути, стартовый индекс массива</param>
        /// <param name="count">Размер рабочего окна, который задает пользователь.
        /// Общая длина моргания рабочего окна = index - 1 + count. Так что необходимо присмотреться, если вам понадобится менять функцию</param>
        /// <param name="thr">порог истинности максимума</param>
        /// <param name="type">тип экстремума: строгий или нестрогий</param>
        /// <param name="mask">Маска, запрещающая рассмотривать некоторые отсчеты</param>
        /// <param name="used">значение маски, соответствующее используемым отсчетам</param>
        public static List<int> FindAllMaxWithThrAndMask(float[] source, int index, int count, float thr, byte[] mask, byte used, ExtremumSearchType type)
        {
            if (mask == null)
                throw new Exception("массив маска не создан!");
            if (source == null)
                throw new Exception("массив данных не создан!");

            if (source.Length < 2)
                return new List<int>();


            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count > source.Length - index)
                count = source.Length - index;

            // Приводим окно в соответствие с размерами mask,
            // чтобы не обращаться к некорректным индексам.
            //
            if (count > mask.Length - index)
                count = mask.Length - index;

            // если обрабатываемых отсчетов меньше 3, то экстремумы брать просто неоткуда, так как экстремум - это значение,
            // большее или меньшее (не обязательно строго) двух других значений, если их и так нет, то экстремумов заведомо быть не может

            if (count < 3)
            {
                return new List<int>();
            }

            // Without the +1 used elsewhere, count below 20 gives a capacity of 0, which is only
            // an initial size.
            int capacity = (int)(count * 0.05);

            List<int> max = new List<int>(capacity);

            int currMax = 0;
            int currMin = index + 1;

            int windowEnd = index + count - 1;

            for (int i = index + 1; i < windowEnd; i++)
            {
                // проверяем, используются ли текущий и соседние отсчеты

                if (
                    mask[i] != used ||
                    mask[i - 1] != used ||
                    mask[i + 1] != used
                    )
                    continue;

                // currMin tracks the lowest used candidate since the last maximum. It starts at
                // index + 1 without a mask check.
                if (source[i] < source[currMin])
                    currMin = i;

                bool isMaxFound = false;

                // осуществляем поиск строгого или нестрогого максимума
                //
                if (type == ExtremumSearchType.NonStrict)
                    isMaxFound = (source[i] >= source[i - 1] && source[i] > source[i + 1]) ||
                        (source[i] > source[i - 1] && source[i] >= source[i + 1]);
                else
                    isMaxFound = (source[i] > source[i - 1] && source[i] > source[i + 1]);

                if (isMaxFound == true)
                {
                    // если во временных переменных ничего нет, то это первый найденный максимум на обрабатываемом участке
                    // -> заполняем эти переменные
                    //
                    if (currMax == 0)
                    {
                        currMax = i;
                        currMin = i;

                        continue;
                    }

                    // находим разницу между текущим максимумом и предшествующим ему минимумом,
                    //
                    // если разница больше thr, то добавляем ранее найденный максимум, а во временных переменных
                    // записываем текущий максимум
                    //
                    // если же разница не превышает thr (текущий максимум является частью группы максимумов),
                    // то из текущего и ранее найденного максимумов запоминаем больший
                    //
                    if (source[i] - source[currMin] > thr)
                    {
                        // добавляем найденный ранее максимум и переходим к следующему отсчету
                        //
                        if (max.Count == 0)
                        {
                            // для первого максимума ищем минимум среди используемых отсчетов от начала окна до него
                            //
                            currMin = currMax;

                            // For the first maximum the minimum is searched again backwards over
                            // all used samples from the window start, so the threshold check
                            // ignores where the loop variable currMin happened to be.
                            for (int j = currMax; j >= index; j--)
                            {
                                if (mask[j] != used)
                                    continue;
                                if (source[j] < source[currMin])
                                    currMin = j;
                            }

                            // если разница между максимумом и этим минимумом недостаточна, то максимум не добавляем
                            //
                            if (source[currMax] - source[currMin] > thr)
                                max.Add(currMax);
                        }
                        else
                            max.Add(currMax);

                        currMax = i;
                        currMin = i;

                        continue;
                    }
                    else
                    {
                        // проверяем, не больше ли текущий максимум предшествующего ему максимума
                        //
                        if (source[i] > source[currMax])
                        {
                            // если это так, то выполняем переписывание
                            //
                            currMax = i;
                            currMin = i;

                        }
                        else
                            continue;
                    }
                }
            }

            // The final held maximum is always added, without a threshold check.
            if (currMax != 0)
                max.Add(currMax);

            

            return max;
        }

        #endregion

        #region минимумы
        public static List<int> FindAllMin(float[] source, List<int> arrMax, bool checkends)
        {
            return FindAllMin(source, 0, source.Length, arrMax, checkends);
        }

        /// <summary>
        /// Ищем отсчеты, в которых находятся локальные минимумы по локальным максимумам.
        /// Учитываем отсчеты: первый и последний, которые не были найдены ранее.
        /// </summary>
        /// <param name="source">Исходный массив, среди отсчетов которого будет найден минимум.</param>
        /// <param name="index">Начальный отсчет, минимально возможный индекс минимума.</param>
        /// <param name="count">Отсчет, который не обрабатываетя с наибольшим индесом минимума.</param>
        /// <param name="arrMax">Уже найденные максимумы, нужны для проверки включают ли границы - first и last - локальные минимумы</param>
        /// <returns>Списко индексов найденных минимумов.</returns>
        public static List<int> FindAllMin(float[] source, int index, int count, List<int> arrMax, bool checkends)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");

            // если не было обработано ни одного отсчета
            //
            if (count == 0)
                return new List<int>();

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может меньше нуля!");

            // There is one minimum between each pair of maxima plus up to two at the ends, hence
            // the arrMax.Count + 2 capacity.
            List<int> extr = new List<int>(arrMax.Count + 2);

            // если максимумы отсутствуют в массиве arrMax, то обработки и не требуется
            //
            if (arrMax.Count == 0)
                return extr;

            int windowEnd = index + count;

            int neededIndex, tempIndex;

            int currIndex = index;

            int currMaxIndexes = 0;

            while (currMaxIndexes < arrMax.Count)
            {
                // Maxima before the window are skipped, and the loop stops at the first maximum at
                // or past windowEnd, so arrMax must be sorted in ascending order.
                if (arrMax[currMaxIndexes] < index)
                {
                    currMaxIndexes++;
                    continue;
                }
            
                if (arrMax[currMaxIndexes] >= windowEnd)
                    break;

                if (currMaxIndexes > 0)
                    currIndex = Math.Max(arrMax[currMaxIndexes - 1], index);

                // считаем минимум справа от максимума
                //
                CalcMinMax_IPP(source, currIndex, arrMax[currMaxIndexes] - currIndex + 1, out neededIndex, out tempIndex);

                // A minimum that lies on the window start is emitted only with checkends; the
                // non-short-circuit | evaluates both sides.
                if (neededIndex > index | checkends)
                    extr.Add(neededIndex);

                currMaxIndexes++;
            }

            // ищем минимум справа от последнего максимума
            currMaxIndexes--;

            if (currMaxIndexes >= 0)
            {
                // The tail range runs from the last maximum within the window to windowEnd - 1. A
                // minimum on the last sample is kept only with checkends.
                CalcMinMax_IPP(source, arrMax[currMaxIndexes], windowEnd - arrMax[currMaxIndexes], out neededIndex, out tempIndex);

                if (neededIndex < windowEnd - 1 | checkends)
                    extr.Add(neededIndex);
            }
            
            return extr;
        }

        public static List<int> FindAllMinWithThr(float[] source, int index, int count, float thr, ExtremumSearchType type)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может меньше нуля!");


            // если обрабатываемых отсчетов меньше 3, то экстремумы брать просто неоткуда, так как экстремум - это значение,
            // большее или меньшее (не обязательно строго) двух других значений, если их и так нет, то экстремумов заведомо быть не может
            //
            if (count < 3)
                return new List<int>();

            // The capacity is 5% of count; without a +1, small windows start with capacity 0.
            int capacity = (int)(count * 0.05);

            List<int> extr = new List<int>(capacity);

            int tempIndex = 0;
            int currIndex = index + 1;

            bool isExtrFound;

            int windowEnd = index + count - 1;

            for (int i = index + 1; i < windowEnd; i++)
            {
                // currIndex tracks the highest sample since the last held minimum, which is the
                // reverse of the maxima search.
                if (source[i] > source[currIndex])
                    currIndex = i;

                isExtrFound = false;

                if (type == ExtremumSearchType.NonStrict)
                    isExtrFound = (source[i] <= source[i - 1] && source[i] < source[i + 1]) ||
                        (source[i] < source[i - 1] && source[i] <= source[i + 1]);
                else
                    isExtrFound = (source[i] < source[i - 1] && source[i] < source[i + 1]);

                if (isExtrFound == true)
                {
                    // если во временной переменной нет значений,
                    // то это первый найденный минимум на обрабатываемом участке
                    // -> заполняем временную переменные
                    //
                    if (tempIndex == 0)
                    {
                        tempIndex = i;
                        currIndex = i;

                        continue;
                    }

                    // в противном случае находим разницу со временным минимумом
                    if (source[currIndex] - source[i] >= thr)
                    {
                        extr.Add(tempIndex);

                        currIndex = i;
                        tempIndex = i;
                    }
                    else
                    {
                        if (source[i] < source[tempIndex])
                        {
                            tempIndex = i;
                            currIndex = i;
                        }
                        else
                            continue;
                    }
                }
            }

            // The last held minimum is always emitted, without a threshold check.
            if (tempIndex != 0)
                extr.Add(tempIndex);

            return extr;
        }
        #endregion

        #region Поиск минимумов с учетом масок
        #region функции добавлены в данной версии библиотеки

        /// <summary>
        /// Поиск всех локальных минимумов данных, которым соответствует mask[i] == passed
        /// </summary>
        /// <param name="source">Обрабатываемый массив</param>
        /// <param name="arrMax">Массив, содержащий локальные максимумы</param>
        /// <param name="checkends">Будет ли выполняться проверка крайних мниимумов</param>
        /// <param name="mask">Маска отсчетов</param>
        /// <param name="passed">Число, обозначающее, что отсчет удовлетворяет условию</param>
        /// <returns>Список найденных минимумов.</returns>
        public static List<int> FindAllMinWithMask(float[] source, List<int> arrMax, bool checkends, byte[] mask, byte passed)
        {
            return FindAllMinWithMask(source, 0, source.Length, arrMax, checkends, mask, passed);
        }

        /// <summary>
        /// Поиск всех локальных минимумов данных, которым соответствует mask[i] == passed
        /// PAY ATTENTION! В данной функции реализован иной принцип учета границ ([], при котором крайний элемент
        /// учитывается).
        /// </summary>
        /// <param name="source">Обрабатываемый массив</param>
        /// <param name="index">Начало обработки</param>
        /// <param name="count">Количество обрабатываемых отсчетов</param>
        /// <param name="arrMax">Массив, содержащий локальные максимумы</param>
        /// <param name="checkends">Будет ли выполняться проверка крайних мниимумов</param>
        /// <param name="mask">Маска отсчетов</param>
        /// <param name="passed">Число, обозначающее, что отсчет удовлетворяет условию</param>
        /// <returns>Список найденных минимумов.</returns>
        public static List<int> FindAllMinWithMask(float[] source, int index, int count, List<int> arrMax, bool checkends, byte[] mask, byte passed)
        {
            if (source == null)
                throw new Exception("Массив источник не создан!");

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count > mask.Length - index)
                count = mask.Length - index;

            if (count == 0)
                return new List<int>();

            // если максимумы отсутствуют в массиве arrMax, то обработки и не требуется
            //
            if (arrMax.Count == 0)
                return new List<int>();

            // With a single maximum and no edge checking, both possible minima lie at the ends, so
            // nothing can be returned.
            if (arrMax.Count == 1 && !checkends)
                return new List<int>();

            List<int> extr = new List<int>(arrMax.Count + 2);

            int windowEnd = index + count;

            int neededIndex, tempIndex;

            int currIndex = index;

            int currMaxIndexes = 0;

            while (currMaxIndexes < arrMax.Count)
            {
                if (arrMax[currMaxIndexes] < index)
                {
                    currMaxIndexes++;
                    continue;
                }

                if (arrMax[currMaxIndexes] >= windowEnd)
                    break;

                if (currMaxIndexes > 0)
                {
                    // находим самый первый предшествующий еще не найденный максимум
                    currIndex = Math.Max(arrMax[currMaxIndexes - 1], index);
                }

                // считаем минимум справа от максимума
                //
                if (!CalcMinMax_Mask(source, mask, currIndex, arrMax[currMaxIndexes] - currIndex + 1, passed,
                    out neededIndex, out tempIndex))
                {
                    currMaxIndexes++;
                    continue;
                }

                if (neededIndex > index | checkends)
                {
                    if (extr.Count > 0)
                    {
                        // Ranges share their end samples, so the same minimum can come back twice;
                        // consecutive duplicates are dropped.
                        if (extr[extr.Count - 1] != neededIndex)
                            extr.Add(neededIndex);
                    }
                    else
                        extr.Add(neededIndex);
                }

                currMaxIndexes++;
            }

            // ищем минимум справа от последнего максимума
            currMaxIndexes--;

            if (currMaxIndexes >= 0)
            {
                // Because || binds looser, the condition reads (found && not at end) | checkends,
                // so with checkends set neededIndex is added even when the call failed.
                if (CalcMinMax_Mask(source, mask, arrMax[currMaxIndexes], windowEnd - arrMax[currMaxIndexes], passed,
                    out neededIndex, out tempIndex) && neededIndex < windowEnd - 1 | checkends)
                {
                    if (extr.Count > 0)
                    {
                        if (extr[extr.Count - 1] != neededIndex)
                            extr.Add(neededIndex);
                    }
                    else
                        extr.Add(neededIndex);
                }
            }

            return extr;
        }

        #endregion

        #endregion

        #region Поиск пиков

        /// <summary>
        /// Поиск пиков - максимумов и минимумов массива source[index], ..., source[index + count - 1],
        /// разность между соседними из которых по высоте не меньше порога thr.
        /// Близко расположенные по высоте максимумы и минимумы объединяются, после чего по краям
        /// при необходимости добавляются недостающие экстремумы в соответствии с aroundType.
        /// </summary>
        /// <param name="source">Массив, в котором ищутся пики</param>
        /// <param name="index">Начальный индекс диапазона поиска</param>
        /// <param name="count">Число обрабатываемых отсчетов</param>
        /// <param name="thr">Порог разности по высоте между соседними максимумом и минимумом</param>
        /// <param name="aroundType">Какие экстремумы должны находиться по краям</param>
        /// <param name="testBoundaryPeaks">Будет ли выполняться проверка крайних минимумов</param>
        /// <param name="max">Индексы найденных максимумов</param>
        /// <param name="min">Индексы найденных минимумов</param>
        public static void FindPeaksOR(float[] source, int index, int count, float thr, PeaksArroundType aroundType, bool testBoundaryPeaks,
            out List<int> max, out List<int> min)
        {
            if (source == null)
            {
                // A null source gives null lists, unlike the empty lists for a zero-length source,
                // so callers must check for null.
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

            // Maxima come first, and the minima are then placed between them, so minima and maxima
            // alternate before the merging below.
            max = FindAllMaxWithThr(source, index, count, thr, ExtremumSearchType.NonStrict);
            min = FindAllMin(source, index, count, max, testBoundaryPeaks);

            if (max.Count == 0 || min.Count == 0)
                return;

            // удаляем максимумы, близкие по высоте к соседним минимумам
            //
            int first = 1;
            // first and last limit i to maxima that have a minimum on both sides. When a minimum
            // leads, max[i] sits between min[i] and min[i + 1]; otherwise it sits between min[i -
            // 1] and min[i].
            if (min[0] < max[0])
                first = 0;

            int last = max.Count - 1;
            if (min[min.Count - 1] > max[max.Count - 1])
                last = max.Count;

            int minIndex, maxIndex;

            for (int i = first; i < last; i++)
            {
                // A maximum is small if either of its neighbouring minima is within thr of it in
                // height.
                bool isSmallPeak =
                    (max[i] < min[i] &&
                        (Math.Abs(source[max[i]] - source[min[i - 1]]) < thr || Math.Abs(source[max[i]] - source[min[i]]) < thr)) ||
                    (max[i] > min[i] &&
                        (Math.Abs(source[max[i]] - source[min[i]]) < thr || Math.Abs(source[max[i]] - source[min[i + 1]]) < thr));

                if (isSmallPeak)
                {
                    // из двух соседних минимумов оставляем меньший
                    //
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

                    // The maximum and one of its minima are removed together so that the lists
                    // keep alternating; i-- then re-tests the element that shifted into this
                    // position.
                    max.RemoveAt(i);
                    last--;
                    i--;
                }
            }

            if (max.Count == 0 || min.Count == 0)
            {
                max.Clear();
                min.Clear();
                return;
            }

            // удаляем минимумы, близкие по высоте к соседним максимумам
            //
            first = 1;
            if (min[0] > max[0])
                first = 0;

            last = min.Count - 1;
            if (min[min.Count - 1] < max[max.Count - 1])
                last = min.Count;

            // The second pass is the mirror of the first. It merges minima whose height is within
            // thr of a neighbouring maximum, keeping the larger of the two maxima.
            for (int i = first; i < last; i++)
            {
                bool isSmallPeak =
                    (max[i] < min[i] &&
                        (Math.Abs(source[max[i]] - source[min[i]]) < thr || Math.Abs(source[max[i + 1]] - source[min[i]]) < thr)) ||
                    (max[i] > min[i] &&
                        (Math.Abs(source[max[i - 1]] - source[min[i]]) < thr || Math.Abs(source[max[i]] - source[min[i]]) < thr));

                if (isSmallPeak)
                {
                    // из двух соседних максимумов оставляем больший
                    //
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
                    last--;
                    i--;
                }
            }

            if (max.Count == 0 || min.Count == 0)
            {
                max.Clear();
                min.Clear();
                return;
            }

            // максимумы должны быть окружены минимумами
            //
            if (aroundType == PeaksArroundType.MaxInternal)
            {
                if (min[0] > max[0])
                {
                    minIndex = index;
                    // When there is no minimum before the first maximum, the lowest sample of the
                    // prefix is added. A prefix of one sample uses the window start directly.
                    if (max[0] - index > 1)
                        CalcMinMax_IPP(source, index, max[0] - index, out minIndex, out maxIndex);

                    min.Insert(0, minIndex);
                }

                if (min[min.Count - 1] < max[max.Count - 1])
                {
                    minIndex = index + count - 1;
                    // tail counts the samples from the last maximum through the end of the window,
                    // including the maximum itself.
                    int tail = index + count - max[max.Count - 1];
                    if (tail > 1)
                        CalcMinMax_IPP(source, max[max.Count - 1], tail, out minIndex, out maxIndex);

                    min.Add(minIndex);
                }
            }

            // минимумы должны быть окружены максимумами
            //
            if (aroundType == PeaksArroundType.MinInternal)
            {
                if (max[0] > min[0])
                {
                    // When there is no maximum before the first minimum, the highest sample of the
                    // prefix is inserted, mirroring the MaxInternal case.
                    maxIndex = index;
                    if (min[0] - index > 1)
                        CalcMinMax_IPP(source, index, min[0] - index, out minIndex, out maxIndex);

                    max.Insert(0, maxIndex);
                }

                if (max[max.Count - 1] < min[min.Count - 1])
                {
                    maxIndex = index + count - 1;
                    int tail = index + count - min[min.Count - 1];
                    if (tail > 1)
                        CalcMinMax_IPP(source, min[min.Count - 1], tail, out minIndex, out maxIndex);

                    max.Add(maxIndex);
                }
            }
        }

        /// <summary>
        /// Поиск пиков среди всех отсчетов массива source.
        /// </summary>
        /// <param name="source">Массив, в котором ищутся пики</param>
        /// <param name="thr">Порог разности по высоте между соседними максимумом и минимумом</param>
        /// <param name="aroundType">Какие экстремумы должны находиться по краям</param>
        /// <param name="testBoundaryPeaks">Будет ли выполняться проверка крайних минимумов</param>
        /// <param name="max">Индексы найденных максимумов</param>
        /// <param name="min">Индексы найденных минимумов</param>
        public static void FindPeaksOR(float[] source, float thr, PeaksArroundType aroundType, bool testBoundaryPeaks,
            out List<int> max, out List<int> min)
        {
            FindPeaksOR(source, 0, source.Length, thr, aroundType, testBoundaryPeaks, out max, out min);
        }

        #endregion

        #region некоторые функции
        /// <summary>
        /// Поиск наибольшего общего делителя.
        /// </summary>
        /// <param name="a">Обрабатываемое число</param>
        /// <param name="b">Обрабатываемое число</param>
        /// <returns>Наибольший общий делитель для чисел a и b.</returns>
        public static int NOD(int a, int b)
        {
            // With one argument zero the other is returned unchanged, so NOD(0, -6) is -6; the
            // sign of the result follows the inputs and is not forced positive.
            if (a == 0)
                return b;

            if (b == 0)
                return a;

            if (a == b)
                return a;

            if (a == 1 || b == 1)
                return 1;

            // A shared factor of 2 is pulled out and restored by the multiplication, for example
            // NOD(12, 8) = 2 * NOD(6, 4) = 4 * NOD(3, 2) = 4.
            if (a % 2 == 0 && b % 2 == 0)
                return 2 * NOD(a / 2, b / 2);

            if (a % 2 == 0 && b % 2 != 0)
                return NOD(a / 2, b);

            if (a % 2 != 0 && b % 2 == 0)
                return NOD(a, b / 2);

            // Both values are odd here, so a - b is even and the next call halves it; for example
            // NOD(9, 15) gives NOD(15, 6), then NOD(15, 3), then NOD(3, 12), then NOD(3, 6), then
            // NOD(3, 3), which returns 3.
            return NOD(b, Math.Abs(a - b));
        }

        /// <summary>
        /// Поиск наименьшего общего кратного.
        /// </summary>
        /// <param name="a">Обрабатываемое число</param>
        /// <param name="b">Обрабатываемое число</param>
        /// <returns>Наименьшее общее кратное чисел a и b</returns>
        public static int NOK(int a, int b)
        {
            // The product a * b is formed in long before the division, so it does not overflow
            // when the true LCM fits; NOD(0, 0) returns 0, which makes this a division
            // by zero.
            return (int)(Math.Abs((long)a * b) / NOD(a, b));
        }

        /// <summary>
        /// Поиск наибольшего общего делителя для набора чисел
        /// </summary>
        /// <param name="source">Обрабатываемый массив</param>
        /// <returns>Наибольший общий делитель для всего массива</returns>
        public static int NOD(int[] source)
        {
            if (source == null || source.Length == 0)
                throw new Exception("Массив не создан или имеет нулевую длину!");

            // A single element is returned as it is, even when it is negative or zero.
            if (source.Length == 1)
                return source[0];

            // The array GCD folds pairwise from left to right, so a zero element leaves the
            // running result unchanged.
            int result = NOD(source[0], source[1]);

            // если в массиве пара чисел, то заканчиваем вычисления
            //
            if (source.Length == 2)
                return result;

            for (int i = 2; i < source.Length; i++)
                result = NOD(result, source[i]);

            return result;
        }


        #region 27.04.2018 - функции перенесены из класса Processing2 библиотеки PostProcessing2Library

        /// <summary>
        /// Осуществляет расчет среднего значения и среднеквадратичного отклонения массива без учета маскированных точек,
        /// итерационно помечая в маске точки, отклоняющиеся от среднего больше чем на thr * sigma
        /// </summary>
        /// <param name="source">массив значений</param>
        /// <param name="index">начало окна обработки</param>
        /// <param name="count">число обрабатываемых отсчетов</param>
        /// <param name="thr">порог отклонения от среднего в единицах sigma</param>
        /// <param name="n">максимальное число итераций</param>
        /// <param name="passed">значение маски, соответствующее "хорошим" точкам</param>
        /// <param name="notpassed">значение маски, соответствующее "плохим" точкам</param>
        /// <param name="mask">маска</param>
        /// <param name="mid">среднее</param>
        /// <param name="sigma">среднеквадратичное отклонение</param>
        public static void CalcNoise(float[] source, int index, int count, float thr, int n, byte passed, byte notpassed, ref byte[] mask, out float mid, out float sigma)
        {   
            if (source == null)
            {
                throw new Exception("Массив не совздан!");
            }

            if (index < 0 || index >= source.Length)
                throw new Exception("Начальный индекс выходит за границы массива!");

            if (count > source.Length - index)
                count = source.Length - index;

            if (count < 0)
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");

            mid = 0f;
            sigma = 0f;

            if (count == 0)
            {
                return;
            }

            float value;
            int last = index + count;

            bool go = true;

            int j = 0;
            // The non-short-circuit & still stops the loop, either after n passes or after a pass
            // that masks no new points.
            while (j < n & go == true)
            {
                // If Dispersion_Mask reports failure, the method returns with the mid and sigma of
                // the last successful pass, or 0 before any pass.
                if (Dispersion_Mask(source, mask, index, count, passed, out value, out mid) == false)
                {
                    return;
                }

                sigma = (float) Math.Sqrt(value);

                go = false;

                for (int i = index; i < last; i++)
                {
                    // Rejected points are marked in the caller's mask and stay rejected, so the
                    // next pass recomputes the statistics without them. For example, with thr 3 a
                    // point more than 3 sigma from the mean is dropped.
                    if (mask[i] == passed && Math.Abs(source[i] - mid) > thr * sigma)
                    {
                        mask[i] = notpassed;
                        go = true;
                    }
                }

                j++;
            }
        }
        #endregion

        #region 3.09.2018 < 8:38 - класс для вычисления вершин непрерывной кривой окном
        /// <summary>
        /// Класс, предназначенный для подсчета максимумов и минимумов обрабатываемых участков.
        /// </summary>
        public class CalcMinMax_Accum
        {
            private int minX;
            private int maxX;
            private int window;
            private int half;
            public int center;
            public float[] source;

            public CalcMinMax_Accum(float[] source, int window, int center, out int tmin, out int tmax)
            {
                tmin = center;
                tmax = center;

                // проверяем, что в массиве есть хоть один элемент
                if (source == null || source.Length == 0)
                    return;

                // When source is empty or null, the method returns before these checks, and the
                // fields keep their defaults, including a null source; StepRightOnOneTick then
                // returns false.
                if (window <= 0)
                    throw new Exception("Ширина окна должна быть больше 0!");

                if (center < 0)
                    throw new Exception("Отсчет середины окна не может быть отрицательным!");

                // half is the number of samples on each side of center; an even window gives one
                // more sample on the right, for example window 4 gives half 1 and a range from
                // center - 1 to center + 2.
                half = (window - 1) / 2;

                // смещение окна от центра состоит из двух частей. если окно размером 2n + 1, то от центра к краям отсчитываем n отсчетов 
                // индекс, от которого считается минимум, равен center + half - window + 1 = center - half
                //
                // эта величина - смещение окна влево
                //
                int startIndex = center - half;
                // A negative start is clipped at 0 and the window is shortened by the same amount,
                // for example center 0 with window 5 scans source[0..2].
                if (startIndex >= 0)
                {
                    // если индекс отсчета, от которого начинается обработка, больше или равен 0, то минимум считаем по window отсчетам
                    //
                    CalcMinMax_IPP(source, startIndex, window, out tmin, out tmax);
                }
                else
                {
                    // если же данная величина меньше 0, то минимум начинает считаться от нулевого отсчета по (window + startIndex) отсчетам,
                    // чтобы не попадат за границы массива
                    //
                    int partOfWindow = (window + startIndex);
                    CalcMinMax_IPP(source, 0, partOfWindow, out tmin, out tmax);
                }

                minX = tmin;
                maxX = tmax;

                this.window = window;
                this.center = center;
                this.source = source;
            }

            /// <summary>
            /// Смещаем окно на 1 вправо.
            /// </summary>
            /// <param name="tmin">Индекс минимума.</param>
            /// <param name="tmax">Индекс максимума.</param>
            /// <returns>Возвращает: true, если можно еще смещать, false - иначе.</returns>
            public bool StepRightOnOneTick(out int tmin, out int tmax)
            {
                tmin = minX;
                tmax = maxX;

                if (source == null)
                    return false;

                // Stepping stops once center reaches the last sample, so center never passes
                // source.Length - 1.
                if (center >= source.Length - 1)
                    return false;

                int startIndex = center + 1 - half;
                // If the previous minimum or maximum is the sample that has just left the window,
                // the extremes cannot be updated incrementally, so the whole window is scanned
                // again.
                if (maxX == (startIndex - 1) || minX == (startIndex - 1))
                {
                    if (startIndex >= 0)
                    {
                        CalcMinMax_IPP(source, startIndex, window, out tmin, out tmax);
                    }
                    else
                    {
                        int partOfWindow = (window + startIndex);
                        CalcMinMax_IPP(source, 0, partOfWindow, out tmin, out tmax);
                    }

                    minX = tmin;
                    maxX = tmax;
                    center++;
                    return true;

                }

                // center advances before the incoming index center + half is computed, so that
                // index is the sample entering the window on this step.
                center++;

                startIndex = center + half;
                // Near the right edge the incoming index is past the array, so no sample is added
                // and the extremes only lose samples through the rescan above.
                if (startIndex < source.Length)
                {
                    float curr = source[startIndex];
                    if (curr > source[maxX])
                    {
                        maxX = startIndex;
                        tmax = startIndex;
                    }

                    if (curr < source[minX])
                    {
                        minX = startIndex;
                        tmin = startIndex;
                    }
                }

                return true;
            }
        }
        #endregion

        #endregion

        #region Утилитарные классы

        /// <summary>
        /// Класс, рассчитывающий среднее значение массива окном определенного размера.
        /// </summary>
        public class AverageValue_Window
        {
            // размер памяти
            private int memoryLength;

            private int count;

            // полное или нет
            private bool full = false;

            // сумма просчитанных элементов
            private double sum;

            // циклический буфер для хранения данных
            private double[] buffer;

            // для экономии умножений...
            private float k1;
            private double k2;

            public AverageValue_Window(int window)
            {
                memoryLength = window;

                full = false;
                count = 0;
                sum = 0.00;

                buffer = new double[window];

                // Both reciprocals are computed once here so that each steady-state call needs
                // only a multiply. A window of 0 makes these infinite and makes the buffer empty,
                // so the first call fails on the index.
                k1 = 1f / memoryLength;
                k2 = 1.00 / memoryLength;

            }

            /// <summary>
            /// Рассчитывает среднее для массива из float'ов.
            /// </summary>
            /// <param name="newValue">Значение, которое нужно добавить в расчет.</param>
            /// <returns>Возвращает среднее для потока значений.</returns>
            public float AverageValue(float newValue)
            {
                if (full)
                {
                    // Once the buffer has wrapped, count points to the oldest stored value, which
                    // must leave the sum before the new value replaces it in the same slot.
                    sum -= buffer[count];
                }

                sum += newValue;

                buffer[count] = newValue;

                count++;
                // The slot index wraps to 0 after memoryLength values. From then on the divisor
                // stays fixed at memoryLength; for example, with window 4 after the values 1, 2,
                // 3, 4, 5 the sum is 14 and the result is 3.5.
                if (count == memoryLength)
                {
                    count = 0;
                    full = true;
                }

                if (full)
                    return (float)sum * k1;

                // Before the buffer has filled, the divisor is the number of values seen so far,
                // so the first result equals the first value.
                return (float)sum / count;
            }

            /// <summary>
            /// Рассчитывает среднее для массива из Double'ов
            /// </summary>
            /// <param name="newValue">Значение, которое нужно добавить в расчет.</param>
            /// <returns>Возвращает среднее для потока значений.</returns>
            public double AverageValue(double newValue)
            {
                if (full)
                {
                    sum -= buffer[count];
                }

                sum += newValue;

                buffer[count] = newValue;

                count++;
                if (count == memoryLength)
                {
                    count = 0;
                    full = true;
                }

                if (full)
                    return sum * k2;

                return sum / count;
            }

            /// <summary>
            /// Обнуляет старый массив.
            /// </summary>
            public void Reset()
            {
                // The buffer contents are left in place; this is harmless because full is false,
                // and old slots are overwritten before they are ever subtracted again.
                count = 0;
                full = false;
                sum = 0.00;
            }
        }

        #endregion

        #region Функции сравнения
        /// <summary>
        /// Сравнение элементов float по убыванию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoFloatsFromMaxToMin(float a, float b)
        {
            // The tolerance 1e-10 is far below float resolution for most magnitudes, so in
            // practice only values that are exactly or almost exactly equal compare as 0. Within
            // the tolerance the comparer is not transitive, so a sort using it may order
            // near-equal items arbitrarily.
            if (Math.Abs(a - b) < 1e-10)
                return 0;
            else if (a > b)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов double по убыванию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoDoublesFromMaxToMin(double a, double b)
        {
            if (Math.Abs(a - b) < 1e-10)
                return 0;
            else if (a > b)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов double по возрастанию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoDoublesFromMinToMax(double a, double b)
        {
            if (Math.Abs(a - b) < 1e-10)
                return 0;
            else if (a < b)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов int по убыванию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoIntsFromMaxToMin(int a, int b)
        {
            if (a == b)
                return 0;
            else if (a > b)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов list -> int по убыванию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoIntListsFromMaxToMin(List<int> a, List<int> b)
        {
            // Lists are ordered only by their Count; the elements are never compared, so two lists
            // of equal length always count as equal.
            if (a.Count == b.Count)
                return 0;
            else if (a.Count > b.Count)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов list -> float по убыванию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoFloatListsFromMaxToMin(List<float> a, List<float> b)
        {
            if (a.Count == b.Count)
                return 0;
            else if (a.Count > b.Count)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Сравнение элементов float по возрастанию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoFloatsFromMinToMax(float a, float b)
        {
            if (Math.Abs(a - b) < 1e-10)
                return 0;
            else if (a > b)
                return 1;
            else
                return -1;
        }

        /// <summary>
        /// Сравнение элементов int по возрастанию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoIntsFromMinToMax(int a, int b)
        {
            if (a == b)
                return 0;
            else if (a > b)
                return 1;
            else
                return -1;
        }

        /// <summary>
        /// Сравнение элементов list -> int по возрастанию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoIntListsFromMinToMax(List<int> a, List<int> b)
        {
            if (a.Count == b.Count)
                return 0;
            else if (a.Count > b.Count)
                return 1;
            else
                return -1;
        }

        /// <summary>
        /// Сравнение элементов list -> float по возрастанию.
        /// </summary>
        /// <param name="a">Элемент массива.</param>
        /// <param name="b">Второй элемент массива.</param>
        /// <returns></returns>
        public static int CompareTwoFloatListsFromMinToMax(List<float> a, List<float> b)
        {
            if (a.Count == b.Count)
                return 0;
            else if (a.Count > b.Count)
                return 1;
            else
                return -1;
        }
        #endregion

        #region 02.08.2018 < 11:01 - поиск максимумов и минимумов для непрерывной кривой

        public partial class FindPeaksOR_Online
        {
            private float thr;
            private PeaksArroundType aroundType;
            private bool testBoundaryPeaks;

            // Вычислитель минимумов и максимумов
            //
            private FindAllMaxMinWithThr_Online detector;

            // Максимум и минимумы предыдущего отрезка сигнала (отрезки сигнала подаются с упором).
            private ExtremumPoint prevMax = null;
            private ExtremumPoint prevMin = null;

            // Необходимо ли на следующей итерации удалить первый минимум?
            private bool IsRemoveFirstMin = false;

            public FindPeaksOR_Online(float thr, PeaksArroundType aroundType, bool testBoundaryPeaks)
            {
                this.thr = thr;
                this.aroundType = aroundType;
                this.testBoundaryPeaks = testBoundaryPeaks;
                detector = new FindAllMaxMinWithThr_Online(thr, ExtremumSearchType.NonStrict, testBoundaryPeaks);
            }

            // Обнуление переменных: IsRemoveFirstMin, prevMax, prevMin и вычислителя
            //
            public void Reset()
            {
                detector.Reset();
                IsRemoveFirstMin = false;
                prevMax = null;
                prevMin = null;
            }

            /// <summary>
            /// Производит поиск минимумов и максимумов среди всех точек массива Source
            /// подряд идущих с индекса 0 по индекс (Source.Lenght - 1) включительно.
            /// </summary>
            /// <param name="Source">Массив, в котором ищутся минимумы и максимумы.</param>
            /// <param name="min">Индексы в массиве Source, являющиеся минимумами.</param>
            /// <param name="max">Индексы в массиве Source, являющиеся максимумами.</param>
            public void DoSearch(float[] Source, out List<ExtremumPoint> min, out List<ExtremumPoint> max)
            {
                DoSearch(Source, 0, Source.Length, out min, out max);
            }

            /// <summary>
            /// Производит поиск минимумов и максимумов среди точек массива Source подряд идущих
            /// с индекса index по индекс (index + count - 1) включительно.
            /// PAY ATTENTION! Для поиска в prevMin и prevMax сохраняются индексы минимумов и максимумов массива Source 
            /// включительно до индекса (index + count - 1).
            /// </summary>
            /// <param name="Source">Массив, в котором ищутся минимумы и максимумы.</param>
            /// <param name="index">Начальный индекс диапазона поиска.</param>
            /// <param name="count">Количество элементов от начального индекса, по которым производится поиск.</param>
            /// <param name="min">Индексы в массиве Source, являющиеся минимумами.</param>
            /// <param name="max">Индексы в массиве Source, являющиеся максимумами.</param>
            public void DoSearch(float[] Source, int index, int count, out List<ExtremumPoint> min, out List<ExtremumPoint> max)
            {
                // Проверка
                if (Source == null || Source.Length == 0)
                {
                    min = new List<ExtremumPoint>();
                    max = new List<ExtremumPoint>();
                    return;
                }

                // Поиск минимумов и максимумов.
                //
                detector.DoSearch(Source, index, count, out min, out max);

                // Проверка
                //
                if ((max.Count == 0) || (min.Count == 0))
                {
                    max.Clear();
                    min.Clear();
                    return;
                }

                // Если в prevMax и prevMin находятся минимумы и максимумы, то их надо сначала добавить,
                // чтобы они использовались при поиске (они отчасти были отчтитаны, требуется досчитать)
                //
                if (prevMax != null)
                {
                    // The extremes held from the previous chunk are put first, so a peak that
                    // spans the chunk boundary is evaluated with its context.
                    max.Insert(0, prevMax);
                    min.Insert(0, prevMin);
                }

                // Последние минимум и максимум сохраняем для следующего сегмента,
                // а последний максимум из результата удаляем
                //
                prevMin = min[min.Count - 1];
                prevMax = max[max.Count - 1];
                max.RemoveAt(max.Count - 1);

                // Выход в случае если количество максимумов = 0
                //
                if (max.Count == 0)
                {
                    max.Clear();
                    min.Clear();
                    return;
                }

                // Проверка границ и удаление ненужных минимумов с максимумов
                //
                CheckPeaks(min, max, IsRemoveFirstMin);

                // Если в max есть хоть один экстремум, то на следующем сегменте первый минимум удаляется
                //
                if (max.Count > 0)
                {
                    // Once a maximum has been emitted, the minimum at the start of the next result
                    // repeats the held one, so CheckPeaks is told to drop it.
                    IsRemoveFirstMin = true;
                    return;
                }
                else
                {
                    // Иначе обрабатывать пока нечего, надо поработать с минимумом, сделать его предыдущим, и обнулить min
                    prevMin = min[0];
                    min.Clear();
                    return;
                }
            }
        }
        #endregion
    }

}

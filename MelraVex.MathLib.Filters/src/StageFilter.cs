using System;
using System.Collections;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Реализует фильтр, представляющий собой последовательное соединение элементарных фильтров.
    /// </summary>
    public class StageFilter : Filter, IList<Filter>, IDisposable
    {
        private List<Filter> filters;

        //целый объект, предназначенный для определения минимально необходимого размера промежуточного буфера
        private int minSize;

        //буфера для хранения данных, проходящих промежуточные отсчеты
        private float[] buf1, buf2;

        //ссылка на блок данных для восстановлия данных по запросу
        private float[] sourceArray;

        /// <summary>
        /// Возвращает и задает размер массивов, в которых фильтр хранит данные с промежуточных этапов преобразования.
        /// </summary>
        public int InterveningBufferSize
        {
            get
            {
                return buf1.Length;
            }
            set
            {
                // Any length set here is raised to at least minSize.
                int newSize = Math.Max(value, minSize);

                if (value != buf1.Length)
                {
                    buf1 = new float[newSize];
                    buf2 = new float[newSize];
                }
            }
        }

        /// <summary>
        /// Используется для выбора результирующих отсчетов для вывода фильтром с прореживанием (из IRudimentaryOnlineFilterWithDownsampling<float, float>).
        /// </summary>
        public override int DownFactor
        {
            get
            {
                return this.downFactor;
            }
            set
            {
                // DownFactor is always derived from the stages and cannot be set on the chain
                // directly.
                throw new Exception("Свойство нельзя изменять!");
            }
        }

        /// <summary>
        /// Предназначен для увеличения промежуточного буфера.
        /// </summary>
        /// <param name="newSize">Новая размерность буфера.</param>
        private void IncreaseInterveningBufferSize(int newSize)
        {
            // Buffers only grow. The length doubles until it covers the request, so 4096 with a
            // request of 10000 becomes 16384. The old contents are not copied, so this must not be
            // called while intermediate data in buf1 or buf2 is still needed.
            if (buf1.Length < newSize)
            {
                int newSize2 = buf1.Length;

                while (newSize2 < newSize)
                    newSize2 *= 2;

                buf1 = new float[newSize2];
                buf2 = new float[newSize2];
            }
        }

        /// <summary>
        /// Предназначен для вычисления результирующего прореживания фильтра и ее присвоения свойсту DownFactor.
        /// </summary>
        private void ResolveDownFactor()
        {
            int overAll = 1;

            // The overall decimation is the product of the stage factors. For example, factors 2
            // and 3 give 6, and an empty chain gives 1.
            foreach (Filter item in this.filters)
                overAll *= item.DownFactor;

            this.downFactor = overAll;
        }

        /// <summary>
        /// Предназначен для вычисления минимально необходимого размера промежуточного буфера и выделения соответствующих массивов.
        /// </summary>
        private void ResolveMinSize()
        {
            // The intermediate buffers are never smaller than 4096 samples and never smaller than
            // DelayCount. Because of this their length is never zero, which the doubling loop in
            // IncreaseInterveningBufferSize relies on to end.
            this.minSize = 4 * 1024;

            if (this.minSize < this.DelayCount)
                this.minSize = this.DelayCount;

            // The buffers are created on the first call, from the constructor. Later calls only
            // grow them and never shrink them.
            if (this.buf1 == null)
            {
                this.buf1 = new float[this.minSize];
                this.buf2 = new float[this.minSize];
            }
            else
                IncreaseInterveningBufferSize(this.minSize);
        }

        /// <summary>
        /// Предназначен для вычисления суммарных значений каждой из задержек и их присвоения соответствующим свойствам.
        /// </summary>
        private void ResolveDelays()
        {
            if (this.filters.Count > 0)
            {
                // The fold starts from the last stage and walks back to the first, so the result
                // is expressed in samples at the chain's input rate.
                this.phaseDelay = this.filters[this.filters.Count - 1].PhaseDelay;
                this.customDelay = this.filters[this.filters.Count - 1].CustomDelay;

                for (int i = this.filters.Count - 2; i >= 0; i--)
                {
                    // Each later stage's delay is counted in samples at its own, already decimated
                    // rate, so it is multiplied by this stage's DownFactor to bring it to this
                    // stage's input rate before this stage's own delay is added. Two stages, the
                    // first with DownFactor 4 and PhaseDelay 10, the second with PhaseDelay 3,
                    // give 3 * 4 + 10 = 22 input samples.
                    this.phaseDelay = this.phaseDelay * this.filters[i].DownFactor + this.filters[i].PhaseDelay;
                    this.customDelay = this.customDelay * this.filters[i].DownFactor + this.filters[i].CustomDelay;
                }
            }
            else
                this.phaseDelay = this.customDelay = 0;
        }

        /// <summary>
        /// Вызывает методы, предназначенные для вычисления характерных параметров результирующего фильтра (параметров, сведенных к одному виду фильтра).
        /// </summary>
        private void ResolveAll()
        {
            // All three derived values are recomputed together whenever the chain or any stage's
            // decimation or delays change.
            ResolveDelays();
            ResolveMinSize();
            ResolveDownFactor();
        }

        /// <summary>
        /// Осуществляет чтение.
        /// </summary>
        /// <param name="sourceIndex">Позиция отсчета, соответствующего началу блока, в целевом массиве.</param>
        /// <param name="buffer">Массив для записи считанных данных.</param>
        /// <param name="bufferIndex">Позиция отсчета, соответствующего началу блока, в массиве для записи считанных данных.</param>
        /// <param name="count">Длина блока для считывания.</param>
        /// <returns>Количество считанных отсчетов.</returns>
        private int Read(long sourceIndex, float[] buffer, int bufferIndex, int count)
        {
            // The read is clipped to what remains in sourceArray, so a request past the end
            // returns fewer samples than asked for. sourceArray is set only while the array
            // overload of DoFilterDirect is running.
            long curCount = this.sourceArray.Length - sourceIndex;
            if (count > curCount)
                count = (int)curCount;

            Array.Copy(this.sourceArray, sourceIndex, buffer, bufferIndex, count);
            return count;
        }

        /// <summary>
        /// Создает и инициализирует новый экземпляр.
        /// </summary>
        public StageFilter()
        {
            this.filters = new List<Filter>();
            ResolveAll();
        }

        void IDisposable.Dispose()
        {
            // Only the work buffers are released here. The stages and their event subscriptions
            // are left as they are.
            this.buf1 = null;
            this.buf2 = null;
        }

        ///<summary>
        /// Предназначен для завершения обработки накопленных данных.
        /// </summary>
        public override void Complete()
        {
            foreach (Filter item in this.filters)
                item.Complete();
        }

        /// <summary>
        /// Переводит фильтр в начальное состояние.
        /// </summary>
        public override void Reset()
        {
            foreach (Filter item in this.filters)
                item.Reset();
        }

        #region DoFilter

        /// <summary>
        /// Обрабатывает порцию данных, записывая выходные данные в указанный целевой массив.
        /// </summary>
        /// <param name="sourceData">Исходный массив.</param>
        /// <param name="destinationData">Целевой массив.</param>
        /// <param name="sourceIndex">Позиция отсчета, соответствующего началу обрабатываемого блока, в исходном массиве.</param>
        /// <param name="destinationIndex">Позиция отсчета, начиная с которого результат следует записать в целевой массив.</param>
        /// <param name="count">Размер обрабатываемого блока в отсчетах исходного массива.</param>
        /// <returns>Количество отсчетов из целевого массива, которое должно гарантированно заполняться при обработке блоков одного размера (действует для входных блоков размера большего или равного определенному этим значением). Если после применения фильтра для количества заполненных отсчетов исходного массива указать полученное значение, то количество заполненных отсчетов целевого массива должно всегда быть равным этой же величине.</returns>
        public override int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            if (destinationData == null)
                throw new Exception("Целевой массив не инициализирован!");

            if (sourceData == null)
                return 0;

            //особый случай, обрабатывать не требуется
            if (this.filters.Count == 0)
            {
                // With an empty chain, the data is copied unchanged. At most count samples are
                // copied, and fewer if the source ends first. The method throws if the destination
                // cannot take them.
                int maxCount = sourceData.Length - sourceIndex;

                if (maxCount > count)
                    maxCount = count;

                int maxCount2 = destinationData.Length - destinationIndex;

                if (maxCount2 < maxCount)
                    throw new Exception("В целевом массиве недостаточно места!");

                Array.Copy(sourceData, sourceIndex, destinationData, destinationIndex, maxCount);
                return maxCount;
            }

            // The first intermediate buffer must hold as many samples as the input block.
            if (this.buf1.Length < count)
                IncreaseInterveningBufferSize(count);

            if (this.filters.Count > 1)
            {
                bool tempBool;

                // While the chain is inactive, each stage is made inactive only for its own call,
                // and its own flag is restored right after. The stages therefore keep their
                // individual settings between calls.
                tempBool = this.filters[0].active;

                if (!this.active)
                    this.filters[0].active = false;

                //выполнение первого этапа обработки
                count = this.filters[0].DoFilter(sourceData, buf1, sourceIndex, 0, count);

                if (!this.active)
                    this.filters[0].active = tempBool;

                //выполнение промежуточных стадий обработки при этом сохранение их результата во временном промежуточном массиве
                int i = 1;

                for (; i < this.filters.Count - 1; i++)
                {
                    tempBool = this.filters[i].active;

                    if (!this.active)
                        this.filters[i].active = false;

                    count = this.filters[i].DoFilter(buf1, buf2, 0, 0, count);

                    if (!this.active)
                        this.filters[i].active = tempBool;

                    //меняем ссылки
                    float[] bufReference = buf1;
                    buf1 = buf2;
                    buf2 = bufReference;
                }

                //выполнение последнего этапа обработки с записью результата в целевой массив
                tempBool = this.filters[i].active;

                if (!this.active)
                    this.filters[i].active = false;

                // Only the last stage writes into the caller's array, at destinationIndex. Every
                // earlier stage writes at position 0 of a work buffer.
                count = this.filters[i].DoFilter(buf1, destinationData, 0, destinationIndex, count);

                if (!this.active)
                    this.filters[i].active = tempBool;
            }
            else
            {
                //обработка в случае, когда промежуточный обработчик состоит из одного этапа
                bool tempBool = this.filters[0].active;

                if (!this.active)
                    this.filters[0].active = false;

                count = this.filters[0].DoFilter(sourceData, destinationData, sourceIndex, destinationIndex, count);

                if (!this.active)
                    this.filters[0].active = tempBool;
            }

            return count;
        }

        /// <summary>
        /// Обрабатывает порцию данных, возвращая результат.
        /// </summary>
        /// <param name="sourceData">Исходный массив.</param>
        /// <param name="destinationData">Целевой массив.</param>
        /// <param name="sourceIndex">Позиция отсчета, соответствующего началу обрабатываемого блока, в исходном массиве.</param>
        /// <param name="destinationIndex">Позиция отсчета, начиная с которого результат следует записать в целевой массив.</param>
        /// <param name="count">Размер обрабатываемого блока в отсчетах исходного массива.</param>
        /// <returns>Количество отсчетов целевого массива, заполненных после обработки данных фильтром.</returns>
        public override int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            // The array is wrapped as a read delegate so that both overloads share one path. The
            // reference is cleared afterwards so the block is not kept alive.
            sourceArray = sourceData;
            int returnValue = DoFilterDirect(new FilterReadDelegate(Read), destinationData, sourceIndex, destinationIndex, count);
            sourceArray = null;
            return returnValue;
        }

        /// <summary>
        /// Обрабатывает поток данных в соответствии с алгоритмом для OFФайлов.
        /// </summary>
        /// <param name="sourceData">Делегат, вызываемый для получения требуемого блока данных.</param>
        /// <param name="destinationData">Целевой массив.</param>
        /// <param name="sourceIndex">Позиция начального отсчета для обрабатываемого блока данных исходного массива относительно начального.</param>
        /// <param name="destinationIndex">Позиция начального отсчета целевого массива относительно текущего, начиная с которого следует расположить результирующие отсчеты.</param>
        /// <param name="count">Требуемое количество выходных данных.</param>
        /// <returns>Количество заполненных отсчетов в целевом массиве.</returns>
        public override int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
        {
            if (destinationData == null)
                throw new Exception("Целевой массив не инициализирован!");

            if (sourceData == null)
                return 0;

            //особый случай, обрабатывать не требуется
            if (this.filters.Count == 0 || !this.active)
            {
                int maxCount2 = destinationData.Length - destinationIndex;

                if (maxCount2 < count)
                    throw new Exception("В целевом массиве недостаточно места!");

                int realCount;
                // With a nonzero destination offset, the data is staged through buf1 in chunks of
                // its length, and copying stops at the first short read. For example, with buf1 of
                // 4096 and count 10000, two full chunks give 8192 samples and then 1808 are read.
                if (destinationIndex != 0)
                {
                    int sourceCount = buf1.Length;
                    realCount = 0;
                    int rCount = sourceCount;
                    long tempSourceIndex = sourceIndex;
                    int tempDestinationIndex = destinationIndex;
                    while (realCount + sourceCount <= count && rCount == sourceCount)
                    {
                        rCount = sourceData(tempSourceIndex, buf1, 0, sourceCount);
                        Array.Copy(buf1, 0, destinationData, tempDestinationIndex, rCount);
                        tempSourceIndex += rCount;
                        tempDestinationIndex += rCount;
                        realCount += rCount;
                    }
                    if (realCount < count && rCount == sourceCount)
                    {
                        rCount = sourceData(tempSourceIndex, buf1, 0, count - realCount);
                        Array.Copy(buf1, 0, destinationData, tempDestinationIndex, rCount);
                        realCount += rCount;
                    }
                }
                else
                    realCount = sourceData(sourceIndex, destinationData, 0, count);

                return realCount;
            }

            //особый случай, можно обрабатывать напрямую
            if (filters.Count == 1)
                return filters[0].DoFilterDirect(sourceData, destinationData, sourceIndex, destinationIndex, count);

            int returnedCount;
            if (this.useSourseDataForPredictionsOffLine)
            {
                //длина блоков данных при обработке каждым фильтром
                int arrayLength = Count;
                int[] workBlockOffLineLengths = new int[arrayLength];

                //нужные дополнительные предсказания при offline-обработке блоков данных
                int[] inputEnterClears = new int[arrayLength];
                int[] inputExitClears = new int[arrayLength];

                //величины, описывающие накопления (длины блоков выходных данных) каждым из фильтров
                int[] inputClears = new int[arrayLength];
                int[] inputPhaseClears = new int[arrayLength];

                //определение требуемых величин
                for (int i = 0; i < arrayLength; i++)
                {
                    Filter tempF = filters[i];
                    // A double-pass IIR stage needs a margin of max(Order, PhaseDelay) on both
                    // sides. Any other stage needs Order - PhaseDelay (not below 0) in front and
                    // PhaseDelay behind. Both kinds add TransientSegmentLength and CustomDelay to
                    // the front margin.
                    if (tempF is IIRFilter && (tempF as IIRFilter).UseDoublePassOffLineFiltration)
                    {
                        inputEnterClears[i] = Math.Max(tempF.Order, tempF.PhaseDelay);
                        inputEnterClears[i] += tempF.TransientSegmentLength + tempF.CustomDelay;
                        inputExitClears[i] = inputEnterClears[i];
                    }
                    else
                    {
                        inputEnterClears[i] = Math.Max(0, tempF.Order - tempF.PhaseDelay);
                        inputEnterClears[i] += tempF.TransientSegmentLength + tempF.CustomDelay;
                        inputExitClears[i] = Math.Max(tempF.PhaseDelay, 0);
                    }

                    if (i == 0)
                        workBlockOffLineLengths[i] = count;
                    else
                        workBlockOffLineLengths[i] = (workBlockOffLineLengths[i - 1] + filters[i - 1].DownFactor - 1) / filters[i - 1].DownFactor;
                }

                for (int i = arrayLength - 2; i >= 0; i--)
                {
                    // The margins the later stages need are carried back to stage i's input rate
                    // by multiplying by its DownFactor. Front and back margins are accumulated
                    // separately.
                    inputClears[i] = (inputClears[i + 1] + inputEnterClears[i + 1]) * filters[i].DownFactor;
                    inputPhaseClears[i] = (inputPhaseClears[i + 1] + inputExitClears[i + 1]) * filters[i].DownFactor;
                }

                //непосредственная обработка
                int FCShift = inputClears[0] + inputEnterClears[0];
                int SCShift = inputPhaseClears[0] + inputExitClears[0];

                //загоняем начальные данные в линию задержки для первого рекурсивного фильтра пока ничего не обрабатываем
                SerialAccessReader pReader = new SerialAccessReader(filters[0].Predictor, sourceData, sourceIndex, workBlockOffLineLengths[0],
                    FCShift, SCShift, true);

                //необходимая длина начального массива
                int firstWorkBlockOffLineLengths = FCShift + workBlockOffLineLengths[0] + SCShift;

                //считываем входные данные в массив и заполняем вторую его половину значениями из pReader
                float[] inputDataBlock = new float[firstWorkBlockOffLineLengths];
                returnedCount = pReader.Read(inputDataBlock, 0, firstWorkBlockOffLineLengths);

                // If the reader returned fewer samples than the full block, the working length is
                // shortened by the shortfall and the per-stage lengths are recomputed with the
                // same rounding up.
                int realInputDataBlockLength = firstWorkBlockOffLineLengths - returnedCount;
                if (realInputDataBlockLength > 0)
                {
                    workBlockOffLineLengths[0] -= realInputDataBlockLength;
                    for (int i = 1; i < arrayLength; i++)
                        workBlockOffLineLengths[i] = (workBlockOffLineLengths[i - 1] + filters[i - 1].DownFactor - 1) / filters[i - 1].DownFactor;
                }

                for (int i = 0; i < filters.Count - 1; i++)
                    filters[i].DoFilterDirect(inputDataBlock, inputDataBlock, inputEnterClears[i], 0, inputClears[i] + workBlockOffLineLengths[i] + inputPhaseClears[i]);

                //обработка последним фильтром
                int lastInputEnterClear = inputEnterClears[arrayLength - 1];
                int lastInputWorkBlockOffLineLength = workBlockOffLineLengths[arrayLength - 1];

                // The last stage skips its own front margin and writes only the working block into
                // the destination.
                returnedCount = filters[Count - 1].DoFilterDirect(inputDataBlock, destinationData, lastInputEnterClear, destinationIndex, lastInputWorkBlockOffLineLength);
            }
            else
            {
                //сначала обработка первым фильтром
                // tempStore holds count samples. Every middle stage filters it in place, using the
                // length returned by the previous stage.
                float[] tempStore = new float[count];
                returnedCount = filters[0].DoFilterDirect(sourceData, tempStore, sourceIndex, 0, count);

                //промежуточная обработка
                for (int i = 1; i < filters.Count - 1; i++)
                    returnedCount = filters[i].DoFilterDirect(tempStore, tempStore, 0, 0, returnedCount);

                //последняя обработка
                returnedCount = filters[filters.Count - 1].DoFilterDirect(tempStore, destinationData, 0, destinationIndex, returnedCount);
            }

            return returnedCount;
        }

        #endregion

        /// <summary>
        /// Метод, вызываемый при изменении свойства DownFactor у любого из фильтров в фильтрующей цепочке - высчитывает новые свойства результирующего фильтра и вызывает событие DownFactorChanged.
        /// </summary>
        /// <param name="source">Объект, вызвавший метод.</param>
        /// <param name="e">Параметры события.</param>
        public void DownFactorHandler(object source, EventArgs e)
        {
            // The aggregate values are recomputed before subscribers are notified, so they see the
            // chain's new DownFactor and delays.
            ResolveAll();

            OnDownFactorChanged();
        }

        /// <summary>
        /// Метод, вызываемый при изменении числовых характеристик задержек у любого из фильтров в фильтрующей цепочке - высчитывает новые свойства результирующего фильтра и вызывает событие DelaysChanged.
        /// </summary>
        /// <param name="source">Объект, вызвавший метод.</param>
        /// <param name="e">Параметры события.</param>
        public void DelaysHandler(object source, EventArgs e)
        {
            ResolveAll();

            OnDelaysChanged();
        }

        #region IList<Filter> Members

        /// <summary>
        /// Определяет порядковый номер указанного фильтра в фильтрующей цепочке.
        /// </summary>
        /// <param name="item">Искомый фильтр.</param>
        /// <returns>Порядковый номер искомого фильтра или -1, если данный фильтр не содержится в фильтрующе цепочке.</returns>
        public int IndexOf(Filter item)
        {
            return this.filters.IndexOf(item);
        }

        /// <summary>
        /// Вставляет элемент фильтра в фильтрующую цепочку по указанному индексу.
        /// </summary>
        /// <param name="index">Позиция, начиная с которой следует вставить элемент фильтра.</param>
        /// <param name="item">Вставляемый фильтр.</param>
        public void Insert(int index, Filter item)
        {
            // Complete runs before any change to the chain, so data already held by the stages is
            // finished using the old configuration.
            Complete();

            this.filters.Insert(index, item);
            // The chain subscribes to each stage it holds, so that changes made on a stage's own
            // object update the chain's aggregate values.
            item.DownFactorChanged += new EventHandler(DownFactorHandler);
            item.DelaysChanged += new EventHandler(DelaysHandler);

            ResolveAll();
        }

        /// <summary>
        /// Удаляет элемент фильтра по указанному индексу.
        /// </summary>
        /// <param name="index">Позиция фильтра, который следует исключить.</param>
        public void RemoveAt(int index)
        {
            Complete();

            // Unsubscribing with a new delegate works because delegates compare equal when they
            // share target and method.
            this.filters[index].DownFactorChanged -= new EventHandler(DownFactorHandler);
            this.filters[index].DelaysChanged -= new EventHandler(DelaysHandler);
            this.filters.RemoveAt(index);

            ResolveAll();
        }

        /// <summary>
        /// Возвращает и задает элемент фильтра по указанному индексу.
        /// </summary>
        /// <param name="index">Позиция, с которой следует получить или задать элемент фильтра.</param>
        /// <returns>Элемент фильтра, расположенный в указанной позиции.</returns>
        public Filter this[int index]
        {
            get
            {
                return this.filters[index];
            }
            set
            {
                Complete();

                // The old stage is detached before it is replaced, so it no longer changes this
                // chain's values.
                this.filters[index].DownFactorChanged -= new EventHandler(DownFactorHandler);
                this.filters[index].DelaysChanged -= new EventHandler(DelaysHandler);
                this.filters[index] = value;
                this.filters[index].DownFactorChanged += new EventHandler(DownFactorHandler);
                this.filters[index].DelaysChanged += new EventHandler(DelaysHandler);

                ResolveAll();
            }
        }

        /// <summary>
        /// Добавляет указанный фильтр в конец фильтрующей цепочки.
        /// </summary>
        /// <param name="item">Добавляемый фильтр.</param>
        public void Add(Filter item)
        {
            Complete();

            this.filters.Add(item);
            item.DownFactorChanged += new EventHandler(DownFactorHandler);
            item.DelaysChanged += new EventHandler(DelaysHandler);

            ResolveAll();
        }

        /// <summary>
        /// Осуществляет очистку фильтрующей цепочки.
        /// </summary>
        public void Clear()
        {
            foreach (Filter item in this.filters)
            {
                item.DownFactorChanged -= new EventHandler(DownFactorHandler);
                item.DelaysChanged -= new EventHandler(DelaysHandler);
            }

            this.filters.Clear();

            ResolveAll();
        }

        /// <summary>
        /// Определяет, содержится ли указанный фильтр в фильтрующей цепочке.
        /// </summary>
        /// <param name="item">Фильтр, разыскиваемый в фильтрующей цепочке.</param>
        /// <returns>true, если item найден в фильтрующей цепочке, в противном случае - false.</returns>
        public bool Contains(Filter item)
        {
            return this.filters.Contains(item);
        }

        /// <summary>
        /// Копирует фильтрующую цепочку или ее часть в совместимый одномерный массив, начиная с указанного целевого индекса массива.
        /// </summary>
        /// <param name="array">Одномерный массив, в который должны быть скопированы элементы фильтрующей цепочки. В массиве должны быть индексы, начинающиеся с нуля.</param>
        /// <param name="arrayIndex">Отсчитываемый от нуля индекс массива <paramref name="array"/>, определяющий начальную позицию копирования.</param>
        public void CopyTo(Filter[] array, int arrayIndex)
        {
            for (int i = 0; i < this.Count; i++)
                array[arrayIndex + i] = this[i];
        }

        /// <summary>
        /// Возвращает количество элементов, содержащихся в фильтрующей цепочке.
        /// </summary>
        public int Count
        {
            get
            {
                return this.filters.Count;
            }
        }

        #endregion

        #region ICollection<Filter> Members

        /// <summary>
        /// Возвращает значение, всегда указывающее false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Исключает первое вхождение указанного фильтра из фильтрующей цепочки.
        /// </summary>
        /// <param name="item">Исключаемый из фильтрующей цепочки фильтр.</param>
        /// <returns>true, если item был удален из фильтрующей цепочки, в противном случае - false. Этот метод возвращает значение false, если фильтр не найден в фильтрующей цепочке.</returns>
        public bool Remove(Filter item)
        {
            // Handlers are removed only when the filter is actually in the chain. A missing filter
            // leaves the chain and its values untouched.
            if (this.filters.Contains(item))
            {
                Complete();

                item.DownFactorChanged -= new EventHandler(DownFactorHandler);
                item.DelaysChanged -= new EventHandler(DelaysHandler);
                this.filters.Remove(item);

                ResolveAll();

                return true;
            }
            else
                return false;
        }

        #endregion

        #region IEnumerable<Filter> Members

        /// <summary>
        /// Возвращает перечислитель, осуществляющий перебор фильтров, составляющих фильтрующую цепочку.
        /// </summary>
        /// <returns>Перечислитель, осуществляющий перебор фильтров, составляющих фильтрующую цепочку.</returns>
        public IEnumerator<Filter> GetEnumerator()
        {
            // The enumerator reads through the chain's indexer instead of a snapshot. Changing the
            // chain while enumerating is therefore reflected immediately.
            return new StageFilterEnumerator(this);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new StageFilterEnumerator(this);
        }

        #endregion
    }

    /// <summary>
    /// Реализует перечислитель, осуществляющий перебор фильтров, составляющих фильтрующую цепочку.
    /// </summary>
    public class StageFilterEnumerator : IEnumerator<Filter>, IDisposable
    {
        /// <summary>
        /// Фильтрующая цепочка, которая будет перебираться.
        /// </summary>
        private StageFilter stageFilter = null;
        /// <summary>
        /// Позиция текущего фильтра в фильтрующей цепочке.
        /// </summary>
        private int index = -1;

        /// <summary>
        /// Создает и инициализирует новый экземпляр.
        /// </summary>
        /// <param name="stageFilter">Фильтрующая цепочка, которую будет осуществлять перебор.</param>
        public StageFilterEnumerator(StageFilter stageFilter)
        {
            this.stageFilter = stageFilter;
        }

        #region Члены интерфейса System.Collections.Generic.IEnumerator<Filter>

        /// <summary>
        /// Возвращает текущий фильтр коллекции.
        /// </summary>
        /// <returns>Текущий фильтр коллекции.</returns>
        public Filter Current
        {
            get
            {
                return this.stageFilter[this.index];
            }
        }

        #endregion

        #region Члены интерфейса System.Collections.IEnumerator

        /// <summary>
        /// Выполняет определяемые приложением задачи, связанные с освобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            this.stageFilter = null;
        }

        /// <summary>
        /// Возвращает текущий фильтр коллекции.
        /// </summary>
        /// <returns>Текущий фильтр коллекции.</returns>
        Object IEnumerator.Current
        {
            get
            {
                return this.stageFilter[this.index];
            }
        }

        /// <summary>
        /// Выполняет перемещение к следующему фильтру в фильтрующей цепочке.
        /// </summary>
        /// <returns>true, если перечислитель был успешно перемещен к следующему элементу; false, если перечислитель достиг конца коллекции.</returns>
        public bool MoveNext()
        {
            // MoveNext checks the count again on every step, so an index that goes past the
            // current end stops enumeration.
            if (this.stageFilter.Count - 1 > this.index)
            {
                this.index++;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Устанавливает перечислитель в начальную позицию, которая находится перед первым элементом в коллекции.
        /// </summary>
        public void Reset()
        {
            this.index = -1;
        }

        #endregion
    }
}

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Представляет простейший фильтр, работающий в реальном времени.
    /// </summary>
    /// <typeparam name="TSrcVal">базовый элементарный тип исходного массива, над отсчетами которого выполняются операции обработки.</typeparam>
    /// <typeparam name="TDstVal">базовый элементарный тип целевого массива, в который записывается результат обработки.</typeparam>
    public interface IRudimentaryOnlineFilter<TSrcVal, TDstVal>
    {
        /// <summary>
        /// Переводит фильтр в начальное состояние.
        /// </summary>
        void Reset();
        /// <summary>
        /// Осуществляет фильтрацию указанного блока необработанных данных без записи результатов в выходной массив.
        /// </summary>
        /// <param name="srcData">Исходный массив, данные из которого подвергаются фильтрации.</param>
        /// <param name="srcIndex">Позиция массива, начиная с которой располагаются фильтруемые отсчеты.</param>
        /// <param name="count">Количество обрабатываемых блоков данных.</param>
        void DoMuteFilter(TSrcVal[] srcData, int srcIndex, int count);
        /// <summary>
        /// Обрабатывает порцию данных, заданную началом отсчета и длиной.
        /// </summary>
        /// <param name="srcData">Исходный массив, данные из которого подвергаются фильтрации.</param>
        /// <param name="dstData">Целевой массив, в который будут записываться обработанные данные.</param>
        /// <param name="srcIndex">Позиция массива, начиная с которой располагаются фильтруемые отсчеты.</param>
        /// <param name="dstIndex">Позиция целевого массива, в которую следует записать обработанное значение.</param>
        /// <param name="count">Количество обрабатываемых блоков данных.</param>
        void DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int dstIndex, int count);
    }
    /// <summary>
    /// Представляет простейший фильтр, работающий в реальном времени и осуществляющий обработку значений в пределах одного блока.
    /// </summary>
    /// <typeparam name="TSrcVal">базовый элементарный тип массива, данные в котором подвергаются обработке.</typeparam>
    public interface IRudimentaryOnlineFilter<TSrcVal> : IRudimentaryOnlineFilter<TSrcVal, TSrcVal>
    {
        /// <summary>
        /// Обрабатывает порцию данных на месте.
        /// </summary>
        /// <param name="data">Массив, данные из которого подвергаются фильтрации.</param>
        /// <param name="index">Позиция массива, начиная с которой располагаются отсчеты сигнала.</param>
        /// <param name="count">Количество обрабатываемых блоков данных.</param>
        void DoFilterInPlace(TSrcVal[] data, int index, int count);
    }
}

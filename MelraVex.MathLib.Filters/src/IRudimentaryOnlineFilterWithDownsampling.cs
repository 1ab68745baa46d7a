namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Представляет простейший фильтр, работающий в реальном времени и осуществляющий фильтрацию с прореживанием.
    /// </summary>
    /// <typeparam name="TSrcVal">элементарный тип исходного массива.</typeparam>
    /// <typeparam name="TDstVal">элементарный тип целевого массива.</typeparam>
    public interface IRudimentaryOnlineFilterWithDownsampling<TSrcVal, TDstVal>
    {
        /// <summary>
        /// Возвращает коэффициент прореживания при фильтрации, заданный пользователем.
        /// </summary>
        int DownFactor { get; }
        /// <summary>
        /// Возвращает начальную фазу прореживания при фильтрации, заданную пользователем
        /// </summary>
        int DownPhase { get; }
        /// <summary>
        /// Переводит фильтр в начальное состояние.
        /// </summary>
        void Reset();
        /// <summary>
        /// Осуществляет фильтрацию входных данных без записи результатов в выходной массив.
        /// </summary>
        /// <param name="srcData">Исходный массив, данные из которого подвергаются фильтрации.</param>
        /// <param name="srcIndex">Позиция массива, начиная с которой располагаются фильтруемые отсчеты.</param>
        /// <param name="dstCount">Требуемое количество обрабатываемых значений при прореживании.</param>
        void DoMuteFilter(TSrcVal[] srcData, int srcIndex, int dstCount);
        /// <summary>
        /// Предназначен для фильтрации одного отсчета данных, записывая выходные данные в указанный целевой массив.
        /// </summary>
        /// <param name="srcData">Исходный массив, данные из которого подвергаются фильтрации.</param>
        /// <param name="dstData">Целевой массив, в который будут записываться обработанные данные.</param>
        /// <param name="srcIndex">Позиция массива, начиная с которой располагаются фильтруемые отсчеты.</param>
        /// <param name="dstIndex">Позиция целевого массива, в которую следует записать обработанное значение.</param>
        /// <param name="dstCount">Требуемое количество обрабатываемых значений при прореживании.</param>
        void DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int dstIndex, int dstCount);
    }
}

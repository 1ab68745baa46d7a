namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Делегат, вызываемый фильтром для получения требуемого блока исходных данных.
    /// </summary>
    /// <param name="sourceIndex">Позиция начального отсчета считываемого блока в источнике данных.</param>
    /// <param name="buffer">Массив для записи считанных данных.</param>
    /// <param name="bufferIndex">Позиция отсчета, начиная с которой следует записать данные в массив.</param>
    /// <param name="count">Требуемое количество отсчетов.</param>
    /// <returns>Количество считанных отсчетов.</returns>
    public delegate int FilterReadDelegate(long sourceIndex, float[] buffer, int bufferIndex, int count);
}

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Перечисление, определяющее тип частотной характеристики фильтра.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Фильтр нижних частот.
        /// </summary>
        LF = 0,
        /// <summary>
        /// Фильтр верхних частот.
        /// </summary>
        HF = 1,
        /// <summary>
        /// The same as LF and HF, by the names that MelraVex.Devices.ECG uses.
        /// </summary>
        LowFreq = LF,
        HighFreq = HF,
        /// <summary>
        /// Полосовой фильтр.
        /// </summary>
        Band = 2,
        /// <summary>
        /// Режекторный фильтр.
        /// </summary>
        Reject = 3
    }
}

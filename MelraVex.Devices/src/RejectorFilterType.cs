namespace MelraVex.Devices
{
    /// <summary>
    /// Тип REJ-фильтра
    /// </summary>
    public enum RejectorFilterType
    {
        /// <summary>
        /// Неизвестный
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Рекурсивный
        /// </summary>
        Recursive = 1,
        /// <summary>
        /// Адаптивный
        /// </summary>
        Adaptive = 2
    }
}

namespace MelraVex.Devices
{
    /// <summary>
    /// Ошибка устройства
    /// </summary>
    public enum SylaRixError
    {
        /// <summary>
        /// Неизвестная ошибка
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Потеряно значение точки графика
        /// </summary>
        PointLost = 1
    }
}

namespace MelraVex.Devices
{
    /// <summary>
    /// Результат выбора прибора в списке
    /// </summary>
    public enum SelectDeviceResult
    {
        /// <summary>
        /// Выбор осуществлен
        /// </summary>
        OK = 0,
        /// <summary>
        /// Приборов нет
        /// </summary>
        NoDevice = 1,
        /// <summary>
        /// Пользователь отменил выбор
        /// </summary>
        Cancel = 2
    }
}

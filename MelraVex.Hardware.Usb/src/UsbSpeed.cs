namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Скорость работы шины USB.
    /// </summary>
    public enum UsbSpeed : byte
    {
        /// <summary>
        /// Низкая скорость работы: 1.5 мегабита/секунда.
        /// </summary>
        Low = 0,

        /// <summary>
        /// Полная скорость работы: 12 мегабит/секунда.
        /// </summary>
        Full = 1,

        /// <summary>
        /// Высокая скорость работы USB 2.0: 480 мегабит/секунда.
        /// </summary>
        High = 2,
    }
}

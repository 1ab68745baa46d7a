namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Тип точки доступа определяет, какие данные и по какой схеме могут передаваться при запросах.
    /// </summary>
    public enum UsbPypeType : byte
    {
        /// <summary>
        /// Управляющие передачи (IN и OUT).
        /// </summary>
        Control = 0,

        /// <summary>
        /// Изохронные передачи (IN и OUT).
        /// </summary>
        Isochronous = 1,

        /// <summary>
        /// Массовые передачи (IN и OUT).
        /// </summary>
        Bulk = 2,

        /// <summary>
        /// Передачи по прерываниям.
        /// </summary>
        Interrupt = 3,
    }
}

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Объекты, входящие в состав заданного устройства, например: Конфигурация, Настройка интерфейса, Точка доступа и т.д.
    /// </summary>
    public interface IUsbDeviceElement : IValidatable
    {
        /// <summary>
        /// Устройство, в состав которого входит объект данного типа.
        /// </summary>
        IUsbDevice OwnerUsbDevice { get; }

        /// <summary>
        /// Индекс объекта.
        /// </summary>
        int Index { get; }
    }
}

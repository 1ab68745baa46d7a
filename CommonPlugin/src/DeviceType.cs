namespace CommonPlugin
{
    /// <summary>
    /// Тип подключения устройства
    /// </summary>
    public enum DeviceType { Main, Usb, Bluetooth }
}

namespace MelraVex.Hardware.Usb
{
    using System.Collections.Generic;

    /// <summary>
    ///  Универсальный контроллер устройств, подключенных к шине USB.
    /// </summary>
    public abstract class UsbDriver
    {
        /// <summary>
        /// Возвращает перечислитель <see cref="IUsbDevice"/> всех доступных в данный момент USB-устройств.
        /// </summary>
        public abstract IEnumerable<IUsbDevice> DevicesEnumerator { get; }
        /// <summary>
        /// Возвращает системное (уникальное в пределах программы) имя компонента.
        /// </summary>
        /// <remarks>
        /// Содержит имя класса драйвера компонента и, как правило, префикс жестко связанного с драйвером компонента HAL (hardware abstract layer).
        /// Например, "Win_HalFx3CypressUsbDriver", "Lin_LusbFdUsb3SuperSpeedDriver",...
        /// </remarks>
        public abstract string Name { get; }
        /// <summary>
        /// Возвращает накладываемые драйвером ограничение на возможности USB-устройств.
        /// </summary>
        public abstract UsbDriverRestrictions DriverRestrictions { get; }
    }
}

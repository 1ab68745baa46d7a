using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Конфигурация.
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow и IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbConfiguration : IUsbDeviceElement
    {
        /// <summary>
        /// Дескриптор конфигурации.
        /// </summary>
        UsbConfigurationDescriptor UsbConfigurationDescriptor { get; }
        
        /// <summary>
        /// Интерфейсы, входящие в состав конфигурации.
        /// </summary>
        ReadOnlyCollection<IUsbInterface> Interfaces { get; }
    }
}

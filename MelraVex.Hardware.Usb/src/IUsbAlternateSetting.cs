using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Настройка интерфейса.
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow и IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbAlternateSetting : IUsbDeviceElement
    {
        /// <summary>
        /// Дескриптор настройки интерфейса.
        /// </summary>
        UsbInterfaceDescriptor UsbInterfaceDescriptor { get; }
        
        /// <summary>
        /// Интерфейс, в состав которого входит настройка интерфейса.
        /// </summary>
        IUsbInterface OwnerUsbInteface { get; }
        
        /// <summary>
        /// Точки доступа, входящие в состав настройки интерфейса.
        /// </summary>
        ReadOnlyCollection<IUsbEndpoint> Endpoints { get; }
    }
}

using System.Collections.ObjectModel;


namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Интерфейс.
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow и IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbInterface : IUsbDeviceElement
    {
        /// <summary>
        /// Конфигурация, в состав которой входит интерфейс.
        /// </summary>
        IUsbConfiguration OwnerUsbConfiguration { get; }              
        
        /// <summary>
        /// Настройки данного интерфейса.
        /// </summary>
        ReadOnlyCollection<IUsbAlternateSetting> AlternateSettings { get; }

        /// <summary>
        /// Индекс выбранной настройки.
        /// </summary>
        int CurrentAlternateSettingIndex { get; }
        
        /// <summary>
        /// Выбранная настройка.
        /// </summary>
        IUsbAlternateSetting CurrentAlternateSetting { get; }

        /// <summary>
        /// Устанавливает настройку интерфейса по индексу.
        /// </summary>
        /// <param name="index">Допустимые значения: -1 ... AlternateSettings.Count - 1</param>
        void SetAlternateSettingThrow(int index);
    }
}

using System;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpointIsochronous : IUsbEndpoint
    {
        /// <summary>
        /// Запуск потока изохронной передачи данных с заданными параметрами буферизации.
        /// </summary>
        void StreamStartThrow(int InquirysInBuffer, int PacketsInInquiry, int? InquirysInWaitQueue = null);

        /// <summary>
        /// Остановка потока изохронной передачи данных.
        /// </summary>
        void StreamStop();
    }

    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpointIsochronousIn : IUsbEndpointIsochronous
    {
        /// <summary>
        /// Чтение данных из потока изохронной передачи.<para/>
        /// Заполняемый массив должен иметь достаточную длину для хранения буферизируемых пакетов.
        /// Параметры буферизации вводятся в StreamStartThrow.<para/>
        /// <param name="isEmpty">Возвращает true, если последняя очередь пакетов была пустой.</param>
        /// <exception cref="UsbRestrictionException">Драйвер USB устройства не позволяет использовать данную функцию.</exception>
        /// <exception cref="InvalidOperationException">Поток передачи данных не запущен.</exception>
        /// </summary>
        void StreamReadDataThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty);
    }

    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpointIsochronousOut : IUsbEndpointIsochronous
    {
        /// <summary>
        /// Запись данных в поток изохронной передачи.
        /// </summary>
        void StreamWriteDataThrow(Array DataBuffer, int DataBufferOffset);
    }
}

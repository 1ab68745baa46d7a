using System;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb.Internal;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpoint : IUsbDeviceElement
    {
        /// <summary>
        /// Дескриптор точки доступа.
        /// </summary>
        UsbEndpointDescriptor UsbEndpointDescriptor { get; }

        /// <summary>
        /// Настройка интерфейса, в состав которого входит точка доступа.
        /// </summary>
        IUsbAlternateSetting OwnerUsbAlternateSetting { get; }

        /// <summary>
        /// Сброс точки доступа.
        /// </summary>
        void ResetPipeThrow();

        /// <summary>
        /// Очистка всех буферов точки доступа. <para/>
        /// Все ожидающие завершения запросы к данной точке доступа будут закрыты.
        /// </summary>
        void AbortPipeThrow();

        /// <summary>
        /// Определяет, выполняется ли в данный момент передача данных через точку доступа.
        /// </summary>
        bool TransferInProgress { get; }
    }

    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpointBulkOrInterruptIn : IUsbEndpoint
    {
        /// <summary>
        /// Чтение данных из точки доступа.
        /// </summary>
        int ReadDataThrow(ArraySegment<Byte> data);
    }

    /// <summary>
    /// Объекты данного класса нельзя создавать напрямую - только используя методы IUsbDevice.SetConfigurationThrow, IUsbInterface.SetAlternateSettingThrow.
    /// Для получения объектов данного класса необходимо после выбора текущей конфигурации, интерфейса и настройки интерфейса использовать свойства 
    /// "CurrentConfiguration", "CurrentInterface", "CurrentAlternateSetting" объекта выбранного устройства.
    /// </summary>
    public interface IUsbEndpointBulkOrInterruptOut : IUsbEndpoint
    {
        /// <summary>
        /// <exception cref="UsbOperationTimeoutException">Ожидаемый таймаут завершения операции передачи данных.</exception>
        /// </summary>
        void WriteDataThrow(ArraySegment<Byte> data, out int nBytes);
    }
}

using System;
using System.Collections.ObjectModel;
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb.Internal;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// USB драйвер устройств, поддерживающих EZ-USB синтаксис. 
    /// </summary>
    public interface IUsbDevice : IDisposable
    {
        /// <summary>
        /// Драйвер USB устройства.
        /// </summary> 
        UsbDriver Driver { get; }

        /// <summary> 
        /// Ограничения USB драйвера,<para/>
        /// [Устарело, необходимо использовать <see cref="Driver.DriverRestrictions" />]<para/>
        /// </summary>
        [Obsolete("Необходимо использовать Driver.DriverRestrictions!!!")]
        UsbDriverRestrictions Restrictions { get; }
        
        /// <summary> 
        /// Дескриптор USB устройства.
        /// </summary> 
        UsbDeviceDescriptor DeviceDescriptor { get; }

        #region Функции, специфические для EZ-USB.
        /// <summary>
        /// Текущий кадр шины USB.<para/>
        /// Выполняется одна дополнительная передача данных через USB.<para/>
        /// <exception cref="UsbRestrictionException">Драйвер USB устройства не позволяет использовать данную функцию.</exception>
        /// </summary>
        uint GetFrameNumber();

        /// <summary>
        /// Скорость работы USB-интерфейса.<para/>
        /// Выполняется одна дополнительная передача данных через USB.<para/>
        /// <exception cref="UsbRestrictionException">Драйвер USB устройства не позволяет использовать данную функцию.</exception>
        /// </summary>
        UsbSpeed GetUsbSpeed();
        #endregion

        // Дополнительные функции, специфические .NET
        #region GetDescriptors
        /// <summary>
        /// Дополнительная функция, считывающая весь (до последнего символа) дескриптор устройства напрямую через USB,<para/>
        /// используется как вспомогательная на этапе создания объектов, в остальных случаях в этом нет необходимости!<para/>
        /// Выполняется одна дополнительная передача данных через USB.
        /// </summary>
        UsbDeviceDescriptor GetDeviceDescriptor();

        /// <summary>
        /// Дополнительная функция, считывающая весь (до последнего символа) дескриптор конфигурации напрямую через USB,<para/> 
        /// используется как вспомогательная на этапе создания объектов, в остальных случаях в этом нет необходимости!<para/>
        /// Выполняется две дополнительные передачи данных через USB: первая только для того, чтобы определить размер необходимого буфера.<para/>
        /// </summary>
        byte[] GetConfigurationDescriptorRaw(byte descriptorIndex);

        /// <summary>
        /// Возвращает список идентификаторов языка, доступных для строковых дескрипторов устройства.
        /// </summary>
        UsbLanguageId[] GetStringDescriptorLanguageIdList();

        /// <summary>
        /// Дополнительная функция, считывающая весь (до последнего символа) строку, находящуюся в памяти EEPROM USB устройства.<para/>
        /// Выполняется одна дополнительная передача данных через USB.<para/>
        /// </summary>
        string GetStringDescriptor(byte descriptorIndex, UsbLanguageId languageId = UsbLanguageId.EnglishUnitedStates);
        #endregion
        
        /// <summary>
        /// Устанавливает таймаут между запросом и ответом на него (в миллисекундах).<para/>
        /// Таймаут устанавливается для всего интерфейса. Установка таймаута нужна для запросов, ожидающих своего ответа.<para/>
        /// </summary>
        int RequestTimeOut { get; set; }

        #region Специфическое для USB устройств
        #region VendorDeviceRequest
        /// <summary>
        /// <exception cref="UsbOperationTimeoutException">В течении таймаута данные не пришли.</exception>
        /// </summary>
        void VendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<Byte> buffer, out int nBytes);

        /// <summary>
        /// <exception cref="UsbOperationTimeoutException">Таймаут операции истек раньше завершения операции передачи данных.</exception>
        /// </summary>
        void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex);

        /// <summary>
        /// <exception cref="UsbOperationTimeoutException">Таймаут операции истек раньше завершения операции передачи данных.</exception>
        /// </summary>
        void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<Byte> buffer);

        /// <summary>
        /// <exception cref="UsbOperationTimeoutException">Таймаут операции истек раньше завершения операции передачи данных.</exception>
        /// </summary>
        void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<Byte> buffer, out int nBytes);
        #endregion
        #endregion

        #region Блокировка ресурса
        /// <summary>
        /// Returns false when the driver refuses the lock; a device whose driver has the Locking
        /// restriction cannot be locked at all.
        /// </summary>
        bool Lock();
        /// <summary>
        /// Counterpart of Lock; call it only after a successful Lock so IsLocked stays consistent
        /// with the driver state.
        /// </summary>
        bool Unlock();
        /// <summary>
        /// Reflects the last successful Lock or Unlock on this device object.
        /// </summary>
        bool IsLocked { get; }
        #endregion

        /// <summary>
        /// Конфигурации данного устройства.
        /// </summary>
        ReadOnlyCollection<IUsbConfiguration> Configurations { get; }
        
        /// <summary>
        /// Индекс выбранной конфигурации.
        /// </summary>
        int CurrentConfigurationIndex { get; }
        
        /// <summary>
        /// Выбранная конфигурация.
        /// </summary>
        IUsbConfiguration CurrentConfiguration { get; }

        /// <summary>
        /// Устанавливает выбранную конфигурацию по индексу.
        /// </summary>
        /// <param name="index">Допустимые значения: -1...Configurations.Count - 1</param>
        void SetConfigurationThrow(int index);

        /// <summary>
        /// Переводит устройство в состояние Unconfigured (неконфигурированное, устройство не обслуживается, но сохраняет подключение к шине USB).
        /// </summary>
        void UnconfigureThrow();
    }
}

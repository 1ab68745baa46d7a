namespace MelraVex.Hardware.Usb
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;

    /// <summary>Вспомогательные методы и свойства устройств, подключенных к шине USB.</summary>
    public static class UsbHelper
    {
        /// <summary>Фильтрация USB-устройств по идентификаторам VID и PID с отключением ненужного.</summary>
        /// <param name="devEnum">Перечислитель USB-устройств.</param>
        /// <param name="vid">Идентификатор VID фильтруемых USB-устройств.</param>
        /// <param name="pid">Идентификатор PID фильтруемых USB-устройств.</param>
        /// <returns>Перечислитель USB-устройств из 'devEnum', с указанными значениями идентификаторов VID и PID.</returns>
        /// <remarks>Ненужные устройства автоматически 'отключаются' методом <see cref="IDisposable.Dispose()"/> исходного перечислителя.</remarks>
        public static IEnumerable<IUsbDevice> WhereVidPidDisposeOther(this IEnumerable<IUsbDevice> devEnum, ushort vid, ushort pid)
        {
            // The iterator is lazy, so no device is read or disposed until the caller enumerates.
            // Each non-matching device is disposed as the enumeration passes it. Matching devices
            // are handed to the caller, who then owns them and must dispose them. If the caller
            // stops early, devices not yet reached are neither yielded nor disposed here.
            foreach (var usbDev in devEnum)
            {
                // The descriptor is read once per device, and both identifiers are compared from
                // that same read.
                var eddUsb = usbDev.DeviceDescriptor;
                // Both VID and PID must match exactly. A device that matches only one of them is
                // disposed.
                if (vid == eddUsb.idVendor && pid == eddUsb.idProduct)
                    yield return usbDev;
                else
                    usbDev.Dispose();
            }
        }

        /// <summary>Фильтрация USB-устройств по значению строкового дескриптора 'Serial Number' с отключением ненужного.</summary>
        /// <param name="devEnum">Перечислитель USB-устройств.</param>
        /// <param name="serialNumber">Значение фильтруемого строкового дескриптора 'Serial Number'.</param>
        /// <returns>Перечислитель USB-устройств из 'devEnum', с указанным значением строкового дескриптора 'Serial Number'.</returns>
        /// <remarks>Ненужные устройства автоматически 'отключаются' методом <see cref="IDisposable.Dispose()"/> исходного перечислителя.</remarks>
        public static IEnumerable<IUsbDevice> WhereSerialNumberDisposeOther(
            this IEnumerable<IUsbDevice> devEnum, string serialNumber)
        {
            foreach (var usbDev in devEnum)
            {
                // Under the USB standard, a string descriptor index of 0 means the device has no
                // serial number string. This filter treats that case as a null serial number.
                byte bsni = usbDev.DeviceDescriptor.iSerialNumber;
                // A null filter value selects only devices that have no serial number string.
                // Devices that do have one fall through to Dispose.
                if (serialNumber == null)
                {
                    // This is the only path on which a device without a serial string is yielded.
                    if (bsni == 0)
                    {
                        yield return usbDev;
                        // The continue skips the Dispose at the end of the loop body, so the
                        // yielded device stays open for the caller.
                        continue;
                    }
                }
                else if (bsni != 0)
                {
                    // A device with a serial index is yielded only when its string equals the
                    // filter exactly, using ordinary case-sensitive string equality.
                    bool isMatch;
                    try
                    {
                        // The string is always requested in US English, so descriptors stored only
                        // in other languages are looked up under that language ID.
                        isMatch = serialNumber == usbDev.GetStringDescriptor(bsni, UsbLanguageId.EnglishUnitedStates);
                    }
                    catch (DeviceErrorException)
                    {
                        // A device whose descriptor read fails with DeviceErrorException counts as
                        // a non-match and is disposed instead of aborting the whole enumeration.
                        // Other exception types are not caught here.
                        isMatch = false;
                    }
                    if (isMatch)
                    {
                        yield return usbDev;
                        // The continue keeps the matched device from being disposed below.
                        continue;
                    }
                }
                // Every path that does not yield ends here. This covers a null filter meeting a
                // device that has a serial, a non-null filter meeting a device with index 0, and a
                // string mismatch or read failure.
                usbDev.Dispose();
            }
        }

        /// <summary>Извлечение первого USB-устройства перечислителя с закрытием перечислителя.</summary>
        /// <param name="devEnum">Перечислитель USB-устройств.</param>
        /// <returns>Первое устройство перечислителя или null.</returns>
        /// <remarks>
        /// Перечислитель завершается сразу после извлечения первого устройства.
        /// </remarks>
        public static IUsbDevice TakeFirst(this IEnumerable<IUsbDevice> devEnum)
        {
            // Эффективность за счет завершения перечислителя при первом извлекаемом значении.
            foreach (var epx in devEnum) return epx;

            // An empty sequence gives null. Leaving the foreach early by return disposes the
            // source enumerator, which ends a lazy upstream filter without pulling further
            // devices. Devices beyond the first are therefore never reached or disposed by such a
            // filter.
            return null;
        }

        /// <summary>Заполнение списка значений строкового дескриптора 'Serial Number' с 'отключением' перечислителя.</summary>
        /// <param name="devEnum">Перечислитель USB-устройств.</param>
        /// <param name="serialNumberFilter">
        /// Фильтр видов устройств - принимаемых на обработку по значению строкового дескриптора 'Serial Number'.
        /// Может содержать более одного начения <see cref="SerialNumberFilter"/>.
        /// Значением по умолчанию является константа <see cref="SerialNumberFilter.General"/> = <see cref="SerialNumberFilter.Strings"/>.
        /// </param>
        /// <returns>Список значений строкового дескриптора 'Serial Number'.</returns>
        /// <remarks>Каждое перечисляемое USB-устройство автоматически 'отключаются' методом <see cref="IDisposable.Dispose()"/>.</remarks>
        public static List<string> GetSerialNumbersAndDispose(this IEnumerable<IUsbDevice> devEnum,
            SerialNumberFilter serialNumberFilter = SerialNumberFilter.General)
        {
            // The list keeps enumeration order and can hold duplicates, nulls and empty strings,
            // depending on the filter flags.
            var ssn = new List<string>();

            // Every device is consumed and disposed, so none of the enumerated devices can be used
            // after this call.
            foreach (var usbDev in devEnum)
            {
                byte bsni = usbDev.DeviceDescriptor.iSerialNumber;
                // Index 0 means the device has no serial string, so no descriptor is requested for
                // it.
                if (bsni == 0)
                {
                    // The filter is a flag set. Each category is tested on its own, so several
                    // flags can be combined. For example, Nulls combined with Strings returns both
                    // null entries and real serial numbers.
                    if ((serialNumberFilter & SerialNumberFilter.Nulls) != 0)
                        ssn.Add(null);
                }
                else
                {
                    try
                    {
                        string sn = usbDev.GetStringDescriptor(bsni, UsbLanguageId.EnglishUnitedStates);
                        // An empty serial string falls into the Empties category rather than
                        // Strings, so the default filter leaves it out.
                        if (sn.Length == 0)
                        {
                            if ((serialNumberFilter & SerialNumberFilter.Empties) != 0)
                                ssn.Add(string.Empty);
                        }
                        else
                        {
                            // Only non-empty strings reach this test.
                            if ((serialNumberFilter & SerialNumberFilter.Strings) != 0)
                                ssn.Add(sn);
                        }
                    }
                    catch (DeviceErrorException) { } // эксепшены в эту сторону идут от некоторых драйверов, в том числе, от usbscan
                }

                // Dispose sits after the try/catch, so a device whose descriptor read raised
                // DeviceErrorException is still disposed.
                usbDev.Dispose(); // иначе приводит к зависаниям некоторых драйверов на некоторых операциях
            }

            // An empty input gives an empty list, never null.
            return ssn;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointBulkIn"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointBulkIn AsBulkIn(this IUsbEndpoint usbEp)
        {
            // A null endpoint is reported as ArgumentNullException, separately from an endpoint of
            // the wrong kind.
            if (usbEp == null) throw new ArgumentNullException();
            // An endpoint that exists but is not bulk IN is reported as an interface error. No
            // conversion is attempted.
            if (!(usbEp is IUsbEndpointBulkIn usbEpCast)) throw new DeviceInterfaceErrorNsException();

            return usbEpCast;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointBulkOut"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointBulkOut AsBulkOut(this IUsbEndpoint usbEp)
        {
            // A null endpoint gives ArgumentNullException before the type test.
            if (usbEp == null) throw new ArgumentNullException();
            // Any other endpoint kind, including bulk IN, raises an interface error.
            if (!(usbEp is IUsbEndpointBulkOut usbEpCast)) throw new DeviceInterfaceErrorNsException();

            return usbEpCast;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointInterruptIn"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointInterruptIn AsInterruptIn(this IUsbEndpoint usbEp)
        {
            // Null is rejected first, so the type test only ever sees a real endpoint.
            if (usbEp == null) throw new ArgumentNullException();
            // Only an interrupt IN endpoint passes. Bulk or isochronous endpoints raise an
            // interface error.
            if (!(usbEp is IUsbEndpointInterruptIn endpoint)) throw new DeviceInterfaceErrorNsException();

            return endpoint;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointInterruptOut"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointInterruptOut AsInterruptOut(this IUsbEndpoint usbEp)
        {
            // Null is rejected first, in the same way as the other extractors.
            if (usbEp == null) throw new ArgumentNullException();
            // Only an interrupt OUT endpoint passes.
            if (!(usbEp is IUsbEndpointInterruptOut endpoint)) throw new DeviceInterfaceErrorNsException();

            return endpoint;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointIsochronousIn"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointIsochronousIn AsIsochronousIn(this IUsbEndpoint usbEp)
        {
            // Null is rejected first.
            if (usbEp == null) throw new ArgumentNullException();
            // Only an isochronous IN endpoint passes.
            if (!(usbEp is IUsbEndpointIsochronousIn endpoint)) throw new DeviceInterfaceErrorNsException();

            return endpoint;
        }

        /// <summary>Извлечение <see cref="IUsbEndpointIsochronousOut"/>.</summary>
        /// <param name="usbEp"><see cref="IUsbEndpoint"/> для извлечения.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        public static IUsbEndpointIsochronousOut AsIsochronousOut(this IUsbEndpoint usbEp)
        {
            // Null is rejected first.
            if (usbEp == null) throw new ArgumentNullException();
            // Only an isochronous OUT endpoint passes.
            if (!(usbEp is IUsbEndpointIsochronousOut endpoint)) throw new DeviceInterfaceErrorNsException();

            return endpoint;
        }

        /// <summary>Извлечение <see cref="IUsbEndpoint"/>.</summary>
        /// <param name="usbDev"><see cref="IUsbDevice"/>, конечную точку которого необходимо извлечь.</param>
        /// <param name="cfgIndex">
        /// Индекс <see cref="IUsbConfiguration"/> в коллекции <see cref="IUsbDevice.Configurations"/> или null для текущей в <see cref="IUsbDevice.CurrentConfiguration"/>.
        /// </param>
        /// <param name="ifcIndex">Индекс <see cref="IUsbInterface"/> в коллекции <see cref="IUsbConfiguration.Interfaces"/>.</param>
        /// <param name="altSetIndex">
        /// Индекс <see cref="IUsbAlternateSetting"/> в коллекции <see cref="IUsbInterface.AlternateSettings"/> или null для <see cref="IUsbInterface.CurrentAlternateSetting"/>.
        /// </param>
        /// <param name="epIndex">Индекс <see cref="IUsbEndpoint"/> в коллекции <see cref="IUsbAlternateSetting.Endpoints"/>.</param>
        /// <returns>Извлеченная конечная точка.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Значения 'cfgIndex' (если не null), 'ifcIndex', 'altSetIndex' (если не null) или 'epIndex' отрицательны.</exception>
        /// <exception cref="DeviceInterfaceErrorNsException">
        /// По значениям индексов 'cfgIndex' (если не null), 'ifcIndex', 'altSetIndex' (если не null) или 'epIndex'
        /// в соответствующих индексируемых коллекциях объектов 'usbDev' или 'usbDev.CurrentConfiguration' (для NULL) отсутствует значение.
        /// </exception>
        /// <remarks>
        /// Значения фильтруемых (проверяемых на null) индексов 'cfgIndex' и 'altSetIndex' не являются обязательными.
        /// То есть в случае их не указания извлекается <see cref="IUsbEndpoint"/> из текущих <see cref="IUsbDevice.CurrentConfiguration"/> и <see cref="IUsbInterface.CurrentAlternateSetting"/>.
        /// </remarks>
        public static IUsbEndpoint GetUsbEnpoint(this IUsbDevice usbDev, int? cfgIndex, int ifcIndex, int? altSetIndex, int epIndex)
        {
            // These are lifted comparisons on nullable ints. A null index compares as false, so
            // omitted cfgIndex or altSetIndex values pass this check. For example, a null cfgIndex
            // never raises here, while -1 does. Negative values raise ArgumentOutOfRangeException,
            // and indices that are too large raise an interface error further down.
            if (cfgIndex < 0 || ifcIndex < 0 || altSetIndex < 0 || epIndex < 0)
                throw new ArgumentOutOfRangeException();

            // Interfaces come either from an explicitly indexed configuration or from the current
            // one, and every later index is resolved inside that list.
            IList<IUsbInterface> eifcs;
            if (cfgIndex != null)
            {
                var colEcfgs = usbDev.Configurations;
                // cfgIndex is known to be non-null here, so the lifted comparison acts as a plain
                // bound check. With 1 configuration, index 1 is rejected and index 0 is accepted.
                if (cfgIndex >= colEcfgs.Count) throw new DeviceInterfaceErrorNsException();
                eifcs = colEcfgs[cfgIndex.Value].Interfaces;
            }
            else
                eifcs = usbDev.CurrentConfiguration.Interfaces;

            // The interface index is always checked against the chosen configuration's interface
            // count.
            if (ifcIndex >= eifcs.Count) throw new DeviceInterfaceErrorNsException();

            IList<IUsbEndpoint> eeps;
            if (altSetIndex != null)
            {
                // Alternate settings are looked up in the interface selected by ifcIndex, and
                // ifcIndex was bound-checked just above.
                var colEasts = eifcs[ifcIndex].AlternateSettings;
                // With 2 alternate settings, index 2 is rejected.
                if (altSetIndex >= colEasts.Count) throw new DeviceInterfaceErrorNsException();
                eeps = colEasts[altSetIndex.Value].Endpoints;
            }
            else
                eeps = eifcs[ifcIndex].CurrentAlternateSetting.Endpoints;

            // The endpoint index is bound-checked last, against the endpoint list of the chosen
            // alternate setting.
            if (epIndex >= eeps.Count) throw new DeviceInterfaceErrorNsException();

            return eeps[epIndex];
        }

        /// <summary>Запись данных по <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/> с проверкой длины.</summary>
        /// <typeparam name="T">Тип конечной точки <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</typeparam>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</param>
        /// <param name="data">Передаваемые данных.</param>
        /// <exception cref="MalfunctionNsException">Длина фактически переданных данных не равна заявленной.</exception>
        public static void WriteDataThrow<T>(this T ep, ArraySegment<byte> data)
            where T : IUsbEndpointBulkOrInterruptOut
        {
            // This call reports the number of bytes actually sent. A short transfer is not an
            // error for it, so the length check below turns it into one.
            ep.WriteDataThrow(data, out int nBytes);
            // If 512 bytes are requested and 500 are sent, MalfunctionNsException is raised.
            // Errors raised by the transfer itself propagate unchanged.
            if (nBytes != data.Count)
                throw new MalfunctionNsException(new DeviceErrorDescriptor("USB bulk or interrupt out transfer length error"));
        }

        #region obsolete

        /// <summary>Запуск потоковой передачи данных по изохронной конечной точки.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointIsochronous"/>.</param>
        /// <param name="InquirysInBuffer">Размер буфера в запросах.</param>
        /// <param name="PacketsInInquiry">Количество пакетов в запросе.</param>
        /// <param name="InquirysInWaitQueue">
        /// Количество запросов ожидающих обработки. Если не указан, равен <paramref name="InquirysInBuffer"/>.
        /// Значения обязано быть неотрицательным меньшим или равным <paramref name="InquirysInBuffer"/>.
        /// Не все драйвера поддерживают ненулевое значение данного параметра,
        /// В этом случае выбрасывается ошибка переданных параметров,
        /// хотя фактически значение данного параметра не проверяется.
        /// </param>
        /// <returns>True, если данные по потоковому каналу начали передаваться, false в противном случае.</returns>
        /// <remarks>Необходимо использовать метод StreamStartThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод StreamStartThrow!!!", false)]
        public static bool StreamStart(this IUsbEndpointIsochronous ep, int InquirysInBuffer, int PacketsInInquiry, int? InquirysInWaitQueue = null)
        {
            // The legacy wrappers below all convert only DeviceErrorException into a false result.
            // Argument and other exceptions still propagate to the caller.
            try
            {
                // Parameters are passed through unchanged, including a null wait-queue size.
                ep.StreamStartThrow(InquirysInBuffer, PacketsInInquiry, InquirysInWaitQueue);
                return true;
            }
            catch (DeviceErrorException)
            {
                // A false result carries no error detail, and callers that need it must use
                // StreamStartThrow.
                return false;
            }
        }

        /// <summary>Чтение данных из потоковой точки передачи данных.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointIsochronousIn"/>.</param>
        /// <param name="DataBuffer">Буфер данных.</param>
        /// <param name="DescriptionBuffer">
        /// Буфер данных описателя каждого потокового пакета ISOC.
        /// Его длина должна равняться произведению требуемого количества запросов (требуемого значения параметра <see cref="IUsbEndpointIsochronous.StreamStartThrow(int, int, int?)"/>
        /// <c>.PacketsInInquiry</c>) одного пакета ISOC.
        /// </param>
        /// <param name="IsEmpty">Буфер был пустым до обращения или стал пустым после операции.
        /// Если true, то дополнительно можно вызвать эту функцию, чтобы получить порции данных равные размеру буфера.</param>
        /// <returns>True, если операция выполнена успешно, false - в противном случае.</returns>
        /// <remarks>Необходимо использовать метод StreamReadDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод StreamReadDataThrow!!!", false)]
        public static bool StreamReadData(this IUsbEndpointIsochronousIn ep, Array DataBuffer, UsbIsoPacketInfo[] DescriptionBuffer, out bool IsEmpty)
        {
            try
            {
                // IsEmpty comes from the underlying read on success.
                ep.StreamReadDataThrow(DataBuffer, DescriptionBuffer, out IsEmpty);
                return true;
            }
            catch (DeviceErrorException)
            {
                // An out parameter must be assigned on every path, so a failed read reports the
                // buffer as empty.
                IsEmpty = true;
                return false;
            }
        }

        /// <summary>Запись данных в поток/изохронную конечную точку <see cref="IUsbEndpointIsochronousOut"/>.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointIsochronousOut"/>.</param>
        /// <param name="DataBuffer">Буфер данных.</param>
        /// <param name="DataBufferOffset">
        /// Количество байт до начала отправляемых данных в <paramref name="DataBuffer"/>.
        /// Значение должно быть неотрицательным и меньшим длины <paramref name="DataBuffer"/>.
        /// </param>
        /// <returns>True, если отправка началась, false - в противном случае.</returns>
        /// <remarks>Необходимо использовать метод StreamWriteDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод StreamWriteDataThrow!!!", false)]
        public static bool StreamWriteData(this IUsbEndpointIsochronousOut ep, Array DataBuffer, int DataBufferOffset)
        {
            try
            {
                // The offset is passed through unchanged, with no range check here.
                ep.StreamWriteDataThrow(DataBuffer, DataBufferOffset);
                return true;
            }
            catch (DeviceErrorException)
            {
                // A failed start of sending is reported only as false.
                return false;
            }
        }

        /// <summary>Выбор указанной конфигурации.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="index">
        /// Индекс в коллекции <see cref="IUsbDevice.Configurations"/> конфигурации выбираемой для <see cref="IUsbDevice.CurrentConfiguration"/>.
        /// Необходимо указывать индекс 0 в случае отсутствия явного механизма выбора.
        /// </param>
        /// <returns>false, если выбор данного и всех его интерфейсов в настоящий момент в отсутствии ошибки невозможен (занято), true в остальных случаях.</returns>
        /// <remarks>Вместо этого метода необходимо использовать метод SetConfigurationThrow (работает по другому).</remarks>
        [Obsolete("Вместо этого метода необходимо использовать метод SetConfigurationThrow (работает по другому).", false)]
        public static bool SetConfiguration(this IUsbDevice usbDevice, int index)
        {
            try
            {
                // A zero flag means the driver allows configuration selection, and then the
                // request is forwarded. Otherwise the configuration cannot be changed here, and
                // the call only checks whether the requested index is already current.
                if ((usbDevice.Driver.DriverRestrictions & UsbDriverRestrictions.ConfigurationSelection) == 0)
                    usbDevice.SetConfigurationThrow(index);
                else
                {
                    // This check runs only on the restricted-driver path.
                    // ArgumentOutOfRangeException is not a DeviceErrorException, so it propagates
                    // instead of becoming false.
                    if (index < 0) throw new ArgumentOutOfRangeException();
                    int ci = usbDevice.CurrentConfigurationIndex;
                    // On a restricted driver, asking for any configuration other than the current
                    // one returns false, without an exception.
                    if (index != ci) return false;
                    // ci comes from the device itself, so it is used for indexing without a bound
                    // check.
                    var ecfg = usbDevice.Configurations[ci];
                    // The loop reads each interface's current alternate setting only so that any
                    // DeviceErrorException raised while reading it turns the result into false.
                    // The values themselves are discarded.
                    foreach (var eifc in ecfg.Interfaces) { int ai = eifc.CurrentAlternateSettingIndex; }
                }
                // True is reached both after a successful selection and after a matching current
                // index on a restricted driver.
                return true;
            }
            catch (DeviceErrorException)
            {
                return false;
            }
        }

        /// <summary>Получение текущего номера ISOC-фрейма.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="frameNumber">Выдача установленного номера текущего фрейма в случае успеха.</param>
        /// <returns>true, в случае успеха, false - в противном случае.</returns>
        /// <remarks>Используйте перегруженный метод без параметров!!!</remarks>
        [Obsolete("Используйте перегруженный метод без параметров!!!", false)]
        public static bool GetFrameNumber(this IUsbDevice usbDevice, out uint frameNumber)
        {
            try
            {
                // On success the frame number comes straight from the parameterless overload.
                frameNumber = usbDevice.GetFrameNumber();
                return true;
            }
            catch (DeviceErrorException)
            {
                // An out parameter must be assigned on every path. Zero is set on failure, so only
                // the return value tells failure apart from a real frame 0.
                frameNumber = 0;
                return false;
            }
        }

        /// <summary>Чтение данных по <see cref="IUsbEndpointBulkIn"/> или <see cref="IUsbEndpointInterruptIn"/>.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointBulkIn"/> или <see cref="IUsbEndpointInterruptIn"/>.</param>
        /// <param name="buffer">Читаемые данные.</param>
        /// <param name="nBytes">Количество прочитанных байт.</param>
        /// <returns>True, если данные были успешно прочитаны, false - в противном редком случае (например, 'abort pipe'), и nBytes = 0.</returns>
        /// <remarks>Необходимо использовать метод ReadDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод ReadDataThrow!!!", false)]
        public static bool ReadData(this IUsbEndpointBulkOrInterruptIn ep, byte[] buffer, out int nBytes)
        {
            try
            {
                // The whole array becomes the segment, so at most buffer.Length bytes are read.
                nBytes = ep.ReadDataThrow(new ArraySegment<byte>(buffer));
                return true;
            }
            catch (DeviceErrorException)
            {
                // On failure the byte count is forced to 0, whatever may have been transferred.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>Чтение данных по <see cref="IUsbEndpointBulkIn"/> или <see cref="IUsbEndpointInterruptIn"/>.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointBulkIn"/> или <see cref="IUsbEndpointInterruptIn"/>.</param>
        /// <param name="buffer">Читаемые данные.</param>
        /// <param name="offset">
        /// Количество байт в <paramref name="buffer"/> до начала записываемых прочитанных данных.
        /// Значение обязано быть неотрицательным и меньшим длины <paramref name="buffer"/>.
        /// </param>
        /// <param name="count">
        /// Максимальное количество байт для чтения. Значения должно быть неотрицательным, меньшим длины <paramref name="buffer"/> минус <paramref name="offset"/>.
        /// </param>
        /// <param name="nBytes">Количество прочитанных байт.</param>
        /// <returns>True, если данные были успешно прочитаны, false - в противном редком случае (например, 'abort pipe'), и nBytes = 0.</returns>
        /// <remarks>Необходимо использовать метод ReadDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод ReadDataThrow!!!", false)]
        public static bool ReadData(this IUsbEndpointBulkOrInterruptIn ep, byte[] buffer, int offset, int count, out int nBytes)
        {
            try
            {
                // ArraySegment validates offset and count, and an invalid range throws
                // ArgumentException-family exceptions that are not caught here.
                nBytes = ep.ReadDataThrow(new ArraySegment<byte>(buffer, offset, count));
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>Запись данных по <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</param>
        /// <param name="buffer">Передаваемый данные.</param>
        /// <param name="nBytes">Количество фактически переданных байт.</param>
        /// <returns>True, если данные были успешно переданы, false - в противном случае, и nBytes = 0.</returns>
        /// <remarks>Необходимо использовать метод WriteDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод WriteDataThrow!!!", false)]
        public static bool WriteData(this IUsbEndpointBulkOrInterruptOut ep, byte[] buffer, out int nBytes)
        {
            try
            {
                // No actual byte count is taken from this call.
                ep.WriteDataThrow(new ArraySegment<byte>(buffer));
                // On success nBytes is set to the full buffer length rather than to a count
                // reported by the transfer.
                nBytes = buffer.Length;
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>Запись данных по <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpointBulkOut"/> или <see cref="IUsbEndpointInterruptOut"/>.</param>
        /// <param name="buffer">Передаваемые данные.</param>
        /// <param name="offset">
        /// Количество байт в <paramref name="buffer"/> до начала передаваемых данных в случае записи.
        /// Значение обязано быть неотрицательным и меньшим длины <paramref name="buffer"/>.
        /// </param>
        /// <param name="count">
        /// Количество байт для передачи. Значения должно быть неотрицательным, меньшим длины <paramref name="buffer"/> минус <paramref name="offset"/>.
        /// </param>
        /// <param name="nBytes">Количество фактически переданных байт.</param>
        /// <returns>True, если данные были успешно переданы, false - в противном случае, и nBytes = 0.</returns>
        /// <remarks>Необходимо использовать метод WriteDataThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод WriteDataThrow!!!", false)]
        public static bool WriteData(this IUsbEndpointBulkOrInterruptOut ep, byte[] buffer, int offset, int count, out int nBytes)
        {
            try
            {
                // An invalid offset or count range is rejected by the ArraySegment constructor
                // before any transfer starts.
                ep.WriteDataThrow(new ArraySegment<byte>(buffer, offset, count));
                // On success nBytes is set to the requested count, not to a count reported by the
                // transfer.
                nBytes = count;
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>Выполнение 'reset pipe' для конечной точки.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpoint"/>.</param>
        /// <returns>true, в случае успеха, false - в противном случае.</returns>
        /// <remarks>Необходимо использовать метод ResetPipeThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод ResetPipeThrow!!!", false)]
        public static bool ResetPipe(this IUsbEndpoint ep)
        {
            try
            {
                // Only DeviceErrorException from the reset becomes false.
                ep.ResetPipeThrow();
                return true;
            }
            catch (DeviceErrorException)
            {
                // The caller gets no detail about why the reset failed.
                return false;
            }
        }

        /// <summary>Выполнение 'abort pipe' для конечной точки.</summary>
        /// <param name="ep">Конечная точка <see cref="IUsbEndpoint"/>.</param>
        /// <returns>true, в случае успеха, false - в противном случае.</returns>
        public static bool AbortPipe(this IUsbEndpoint ep)
        {
            try
            {
                // Only DeviceErrorException from the abort becomes false.
                ep.AbortPipeThrow();
                return true;
            }
            catch (DeviceErrorException)
            {
                // The caller gets no detail about why the abort failed.
                return false;
            }
        }

        /// <summary>Выбор указанной альтернативной настройки (первой по умолчанию) для интерфейса.</summary>
        /// <param name="ifc">Интерфейс подключенного к шине USB контроллируемого устройства.</param>
        /// <param name="index">Индекс в коллекции <see cref="IUsbInterface.AlternateSettings"/> альтернативной настройки выбираемой для <see cref="IUsbInterface.CurrentAlternateSetting"/>.</param>
        /// <returns><see langword="true"/>, если полстью успешный выбор, <see langword="false"/> в противном случае - занято, и т.д.</returns>
        /// <remarks>Используйте метод SetAlternateSettingThrow!!!</remarks>
        public static bool SetAlternateSetting(this IUsbInterface ifc, int index)
        {
            try
            {
                // The index is passed through without a range check here.
                ifc.SetAlternateSettingThrow(index);
                return true;
            }
            catch (DeviceErrorException)
            {
                // A busy interface or any other DeviceErrorException gives false.
                return false;
            }
        }

        /// <summary>
        /// Прием данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер в который помещается прием с длинной соответствующей приему.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <param name="nBytes">Количество фактически принятых данных.</param>
        /// <remarks>Необходимо использовать перегруженный метод с параметром типа ArraySegment!!!</remarks>
        [Obsolete("Необходимо использовать перегруженный метод с параметром типа ArraySegment!!!", false)]
        public static void VendorDeviceRequestInThrow(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer, out int nBytes)
        {
            // The whole array becomes the segment, so the request length equals buffer.Length.
            usbDevice.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer.ArrSeg(), out nBytes);
        }

        /// <summary>
        /// Прием данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство->контроллер", с ожиданием точно размера данных.
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Принимаемые данные, количество которых должно быть равно длине передаваемого буфера.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <exception cref="DeviceErrorException">Данные приняты успешно, но длина полученных данных не равна длине буфера.</exception>
        public static void VendorDeviceRequestInThrow(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer)
        {
            // The request length is buffer.Count, and the device may return fewer bytes without
            // the inner call failing.
            usbDevice.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer, out int nBytes);
            // Only an exact-length reply is accepted. A request for 8 bytes that receives 6 raises
            // an interface error.
            if (nBytes != buffer.Count)
                throw new DeviceInterfaceErrorNsException();
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство",
        /// с получением в ответ одного байта.
        /// </summary>
        /// <param name="usbDev">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <returns>Полученный байт.</returns>
        /// <exception cref="DeviceErrorException">Данные приняты успешно, но длина полученных данных не равна одному байту?!</exception>
        public static byte VendorDeviceRequestInByte(this IUsbDevice usbDev, byte bRequest, ushort wValue = 0, ushort wIndex = 0)
        {
            // A one-byte buffer makes the request length 1, and the exact-length check above
            // requires exactly 1 byte back.
            byte[] rtns = new byte[1];
            // A reply of 0 bytes raises an error instead of returning the default 0 byte.
            usbDev.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, rtns.ArrSeg());
            return rtns[0];
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство",
        /// с получением в ответ строки байтов.
        /// </summary>
        /// <param name="usbDev">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="count">Количество принимаемых байтов.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <returns>Полученная строка байтов.</returns>
        /// <exception cref="DeviceErrorException">Данные приняты успешно, но длина полученных данных не равна заявленной.</exception>
        public static byte[] VendorDeviceRequestInBytes(this IUsbDevice usbDev, int count, byte bRequest, ushort wValue = 0, ushort wIndex = 0)
        {
            // A count of 0 makes a zero-length request that returns an empty array. A negative
            // count throws from the array allocation before any request is sent.
            byte[] rtns = new byte[count];
            // The reply must fill all count bytes, or the exact-length check raises an error.
            usbDev.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, rtns.ArrSeg());
            return rtns;
        }

        /// <summary>
        /// Прием данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер в который помещается прием с длинной соответствующей приему.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <param name="nBytes">Количество фактически принятых данных.</param>
        /// <returns>True если была пройдена стадия сетапа, False в противном случае.</returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestInThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestInThrow!!!", false)]
        public static bool VendorDeviceRequestIn(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer, out int nBytes)
        {
            try
            {
                // The whole array is used as the segment, and DeviceErrorException becomes false
                // with 0 bytes.
                usbDevice.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer.ArrSeg(), out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>
        /// Прием данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер в который помещается прием с длинной соответствующей приему.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <param name="nBytes">Количество фактически принятых данных.</param>
        /// <returns>True если была пройдена стадия сетапа, False в противном случае.</returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestInThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestInThrow!!!", false)]
        public static bool VendorDeviceRequestIn(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            try
            {
                // The segment is passed as given, and there is no exact-length check on this path.
                usbDevice.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer, out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }
        /// <summary>Прием данных по управляющей конечной точке 0, класса VENDOR, в направлении "контроллер->устройство".</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер в который помещается прием с длинной соответствующей приему.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <param name="offset">
        /// Количество байт в <paramref name="buffer"/> до начала записываемых данных.
        /// Значение обязано быть неотрицательным и меньшим длины <paramref name="buffer"/>.
        /// </param>
        /// <param name="count">
        /// Максимальное количество байт для чтения. Значения должно быть неотрицательным, меньшим длины <paramref name="buffer"/> минус <paramref name="offset"/>.
        /// </param>
        /// <param name="nBytes">Количество фактически принятых данных.</param>
        /// <returns>True если была пройдена стадия сетапа, False в противном случае.</returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestInThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestInThrow!!!", false)]
        public static bool VendorDeviceRequestIn(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer, int offset, int count, out int nBytes)
        {
            try
            {
                // The offset and count are passed to ArrSeg, and the resulting segment defines the
                // request length.
                usbDevice.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer.ArrSeg(offset, count), out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер данных, которые включаются в посылку.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера равна нулю, то поля wValue и wIndex сетапа для запроса необходимо выделить произвольным образом в приделах соответствующих полей.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <exception cref="DeviceErrorException">
        /// Данные отправлены успешно, но длина фактически отправленных данных не равна заявленной в буфере 'buffer'.
        /// </exception>
        /// <remarks>Необходимо использовать перегруженный метод с параметром типа ArraySegment!!!</remarks>
        [Obsolete("Необходимо использовать перегруженный метод с параметром типа ArraySegment!!!", false)]
        public static void VendorDeviceRequestOutThrow(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer)
        {
            // The request length is the full array length.
            usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer.ArrSeg());
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер данных, которые включаются в посылку.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера равна нулю, то поля wValue и wIndex сетапа для запроса необходимо выделить произвольным образом в приделах соответствующих полей.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <returns>
        /// True если была пройдена стадия сетапа и посылка, False в противном случае.
        /// </returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestOutThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestOutThrow!!!", false)]
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer)
        {
            try
            {
                // The actual byte count is not returned on this path.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer.ArrSeg());
                return true;
            }
            catch (DeviceErrorException)
            {
                // The caller gets no detail about why the transfer failed.
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">Буфер данных, часть которых включается в посылку.</param>
        /// <param name="offset">
        /// Количество байт в <paramref name="buffer"/> до начала передаваемых данных.
        /// Значение обязано быть неотрицательным и меньшим длины <paramref name="buffer"/>.
        /// </param>
        /// <param name="count">
        /// Количество байт для передачи, передается в устройство как wLength сетапа запроса.
        /// Значения должно быть неотрицательным, меньшим длины <paramref name="buffer"/> минус <paramref name="offset"/>.
        /// </param>
        /// <param name="nBytes">Количество фактически отправленных данных.</param>
        /// <returns>True если была пройдена стадия сетапа и посылка, False в противном случае.</returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestOutThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestOutThrow!!!", false)]
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer, int offset, int count, out int nBytes)
        {
            try
            {
                // The offset and count define both the data sent and the request length.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer.ArrSeg(offset, count), out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер данных, которые включаются в посылку.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера равна нулю, то поля wValue и wIndex сетапа для запроса необходимо выделить произвольным образом в приделах соответствующих полей.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <returns>
        /// True если была пройдена стадия сетапа и посылка, False в противном случае.
        /// </returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestOutThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestOutThrow!!!", false)]
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer)
        {
            try
            {
                // The segment is sent as given.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer);
                return true;
            }
            catch (DeviceErrorException)
            {
                // The caller gets no detail about why the transfer failed.
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">
        /// Буфер данных, которые включаются в посылку.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера равна нулю, то поля wValue и wIndex сетапа для запроса необходимо выделить произвольным образом в приделах соответствующих полей.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).
        /// </param>
        /// <param name="nBytes">Количество фактически отправленных данных.</param>
        /// <returns>
        /// True если была пройдена стадия сетапа и посылка, False в противном случае.
        /// </returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestOutThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestOutThrow!!!", false)]
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            try
            {
                // nBytes comes from the inner call on success.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer, out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <returns>True если была пройдена стадия сетапа и посылка, False в противном случае.</returns>
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex)
        {
            try
            {
                // This overload sends no data buffer.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Only DeviceErrorException becomes false.
                return false;
            }
        }

        /// <summary>
        /// Посылка данных по управляющей конечной точке 0, класса VENDOR, в направлении "устройство<-контроллер, c выделением полей wValue и wIndex в сетапе запроса".
        /// </summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="bRequest">Значение поля 'bRequest' сетапа запроса.</param>
        /// <param name="wValue">Значение поля 'wValue' сетапа запроса.</param>
        /// <param name="wIndex">Значение поля 'wIndex' сетапа запроса.</param>
        /// <param name="buffer">Буфер данных, которые включаются в посылку.
        /// Длина буфера передается в устройство как wLength сетапа запроса.
        /// Если длина буфера равна нулю, то поля wValue и wIndex сетапа для запроса необходимо выделить произвольным образом в приделах соответствующих полей.
        /// Если длина буфера не равна нулю, то буфер должен быть сформирован исходя из общепринятых форматов
        /// стандартных запросов USB 1.1 (выделение полей wValue и wIndex в сетапе запроса).</param>
        /// <param name="nBytes">Количество фактически отправленных данных.</param>
        /// <returns>True если была пройдена стадия сетапа и посылка, False в противном случае.</returns>
        /// <remarks>Необходимо использовать метод VendorDeviceRequestOutThrow!!!</remarks>
        [Obsolete("Необходимо использовать метод VendorDeviceRequestOutThrow!!!", false)]
        public static bool VendorDeviceRequestOut(this IUsbDevice usbDevice, byte bRequest, ushort wValue, ushort wIndex, byte[] buffer, out int nBytes)
        {
            try
            {
                // The whole array becomes the segment.
                usbDevice.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer.ArrSeg(), out nBytes);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Failure always reports 0 bytes.
                nBytes = 0;
                return false;
            }
        }

        /// <summary>Захват владения устройством.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="isLocked">Результат операции - true, если владение было захвачено, false - в противном случае.</param>
        /// <returns>true в случае успешного завершения операции (когда даже нет владения устройством), false - в противном случае.</returns>
        [Obsolete("Необходимо использовать перегруженный метод без параметров!!!", false)]
        public static bool Lock(this IUsbDevice usbDevice, out bool isLocked)
        {
            try
            {
                // The return value reports success of the call itself, while isLocked reports
                // whether ownership was obtained. True with isLocked false is a valid outcome.
                isLocked = usbDevice.Lock();
                return true;
            }
            catch (DeviceErrorException)
            {
                // On failure both results are false.
                isLocked = false;
                return false;
            }
        }

        /// <summary>Возвращение устройства в состояние до первоначального 'configuration'.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <returns>True, если операция завершилась успешно, false - в противном случае.</returns>
        [Obsolete("Необходимо использовать метод UnconfigureThrow!!!", false)]
        public static bool Unconfigure(this IUsbDevice usbDevice)
        {
            try
            {
                // This calls UnconfigureThrow unconditionally, unlike UnconfigureIfSupported
                // below.
                usbDevice.UnconfigureThrow();
                return true;
            }
            catch (DeviceErrorException)
            {
                // The caller gets no detail about why unconfiguring failed.
                return false;
            }
        }

        #endregion obsolete

        /// <summary>Возвращение устройства в состояние до первоначального 'configuration', но только если это поддерживается драйвером устройства <see cref="IUsbDevice.Driver"/>.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <remarks>Метод призван упростить код в случае обязательных 'configuration' и 'alternate setting' для 'interface'.</remarks>
        public static void UnconfigureIfSupportedThrow(this IUsbDevice usbDevice)
        {
            // On a driver that restricts configuration selection, nothing is done and no error is
            // raised.
            if ((usbDevice.Driver.DriverRestrictions & UsbDriverRestrictions.ConfigurationSelection) == 0)
                usbDevice.UnconfigureThrow();
        }

        /// <summary>Попытка возвращения устройства в состояние до первоначального 'configuration', но только если это поддерживается драйвером устройства <see cref="IUsbDevice.Driver"/>.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <returns>True, если операция выполнена успешно (или не требуется), false - в противном случае.</returns>
        /// <remarks>Метод призван упростить код в случае обязательных 'configuration' и 'alternate setting' для 'interface'.</remarks>
        public static bool UnconfigureIfSupported(this IUsbDevice usbDevice)
        {
            try
            {
                // When the driver does not support it, this returns true without touching the
                // device.
                UnconfigureIfSupportedThrow(usbDevice);
                return true;
            }
            catch (DeviceErrorException)
            {
                // Only DeviceErrorException from the unconfigure call becomes false.
                return false;
            }
        }

        /// <summary>Выбор <see cref="IUsbDevice.CurrentConfigurationIndex"/> и <see cref="IUsbInterface.CurrentAlternateSettingIndex"/>,
        /// но только если это поддерживается драйвером устройства <see cref="IUsbDevice.Driver"/> или они не заданы, иначе - попытка получения их значений.</summary>
        /// <param name="usbDevice">Контроллируемое устройство, подключенное к шине USB.</param>
        /// <param name="index">
        /// Индекс в коллекции <see cref="IUsbDevice.Configurations"/> конфигурации выбираемой для <see cref="IUsbDevice.CurrentConfiguration"/>.
        /// Необходимо указывать индекс 0 в случае отсутствия явного механизма выбора.
        /// </param>
        /// <remarks>
        /// Метод призван упростить код в случае обязательных 'configuration' и 'alternate setting' для 'interface'.
        /// Также метод будет полезен в случае не заданных драйвером/устройством 'configuration' и 'alternate setting' для 'interface'.
        /// </remarks>
        public static void SetConfigurationIfSupportedElseGetConfiguration(this IUsbDevice usbDevice, int index)
        {
            // A zero flag means the driver allows configuration selection.
            if ((usbDevice.Driver.DriverRestrictions & UsbDriverRestrictions.ConfigurationSelection) == 0)
                usbDevice.SetConfigurationThrow(index);
            else
            {
                // On a restricted driver, the current configuration index is only read, so that a
                // driver or device error surfaces as an exception. The requested index is not
                // compared with it.
                int _ = usbDevice.CurrentConfigurationIndex;
            }
        }
    }
}

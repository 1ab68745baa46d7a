/*
 * Discovers ECG devices over USB, network, Bluetooth, Bluetooth servers and serial ports, builds
 * device objects from the resulting descriptors, and opens or closes the transport chosen by the
 * stored port state. USBDeviceData and DeviceData forward non-empty packets to the subclass's
 * DataReceived only while transmitting. Subclasses cut the byte stream into fixed-size
 * registration words with GetVector, fill OutBuffer per channel, and call DoFiltering, which runs
 * the per-channel filters and then zeroes channels fed by broken electrodes. BeginTransmit runs
 * Init and allocates Vector; StopTransmit and Close release those buffers, and Close stops a
 * running session first. Output blocks can pass through an optional smoother that re-emits them
 * directly or on the dispatcher of the thread that called Open. Port, mode and channel layout live
 * in one state object whose setters refuse changes while the device is open or transmitting.
 */
using System;
using System.IO;
using System.Net;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using MelraVex.Common;
using MelraVex.Curves;
using MelraVex.Components.ActionList;
using MelraVex.MathLib.Filters;
using MelraVex.Hardware.Usb;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace MelraVex.Devices
{
    /// <summary>
    /// Медицинское устройство для регистрации сигнала электрокардиограммы (ЭКГ).
    /// </summary>
    /// <remarks>Абстрактный класс. Предоставляет необходимый функционал для всех ЭКГ устройств.</remarks>
    public abstract class ECGDevice : SylaRix, IECGDevice
    {
        /// <summary>
        /// Состояние медицинского устройства для регистрации сигнала электрокардиограммы (ЭКГ).
        /// </summary>
        protected ECGDeviceState state = new ECGDeviceState();
        /// <summary>
        /// Интерфейс для работы с USB-устройством.
        /// </summary>
        protected NSUSB2 USB;
        /// <summary>
        /// Интерфейс для работы с USB-устройством (HID).
        /// </summary>
        protected HIDDevice HID;
        /// <summary>
        /// Необходимость использования альтернативного интерфеса USB-устройства.
        /// </summary>
        protected bool UseUSBAltSetting = false;
        /// <summary>
        /// Идентификатор продукта USB-устройства.
        /// </summary>
        protected ushort PID = 0;
        /// <summary>
        /// Интерфейс для работы с Bluetooth-устройством.
        /// </summary>
        protected Bluetooth.BluetoothDevice BD;
        /// <summary>
        /// Интерфейс для работы с клиентом Bluetooth-сервера.
        /// </summary>
        protected BTDeviceClient BTClient;
        /// <summary>
        /// Интерфейс для работы с Network-устройством.
        /// </summary>
        protected RALDANOR TCPD;
        /// <summary>
        /// Интерфейс для работы с Serial-устройством.
        /// </summary>
        protected SerialDevice SD;
        /// <summary>
        /// IP-адрес устройства.
        /// </summary>
        protected IPAddress ipAddress;
        /// <summary>
        /// Тип IP-устройства.
        /// </summary>
        protected ushort IPDeviceType;
        /// <summary>
        /// Размер слова регистрации.
        /// </summary>
        protected int VectorSize = 0;
        /// <summary>
        /// Позиция в слове регистрации.
        /// </summary>
        protected int VPosition = 0;
        /// <summary>
        /// Слово регистрации.
        /// </summary>
        protected byte[] Vector;
        /// <summary>
        /// Счетчик пропущенных слов регистрации.
        /// </summary>
        protected int SyncCounter = 0;
        /// <summary>
        /// Цифровые фильтры каналов.
        /// </summary>
        protected Filter[][] Filters;
        /// <summary>
        /// Буфер данных, передаваемых пользователю по завершении сеанса регистрации.
        /// </summary>
        protected float[][] OutBuffer;
        /// <summary>
        /// Устанавливает состояния слова регистрации.
        /// </summary>
        protected byte SyncValue = 0;
        /// <summary>
        /// Устанавливает позицию синхронизации слова регистрации.
        /// </summary>
        protected byte SyncPosition = 0;

        /// <summary>
        /// Задержка данных в миллисекундах.
        /// </summary>
        protected uint DataSmootherDelayMS = 500; // 0.5 sec
        /// <summary>
        /// Шаг выдачи данных в миллисекундах.
        /// </summary>
        protected uint DataSmootherStepMS = 30; // 30 ms
        /// <summary>
        /// Наличие задержки данных.
        /// </summary>
        protected bool UseDataSmoother = false;
        /// <summary>
        /// Created in Open only when UseDataSmoother is set, and disposed in Close or when Open
        /// fails; while it exists, OnReceiveData sends every output block through it instead of
        /// raising ReceiveData at once.
        /// </summary>
        DeviceDataSmoother dataSmoother = null;
        /// <summary>
        /// Dispatcher of the thread that called Open, captured together with the smoother;
        /// DataSmoother_ReceiveData posts blocks to it when DirectDataTransmition is false, so
        /// listeners run on that thread.
        /// </summary>
        System.Windows.Threading.Dispatcher dataDispatcher = null;

        /// <summary>
        /// Список доступных режимов мониторинга.
        /// </summary>
        protected ECGDeviceMonitoringMode[] monitoringModes = new ECGDeviceMonitoringMode[0];
        /// <summary>
        /// Список доступных для мониторинга электродов.
        /// </summary>
        protected ECGElectrode[] electrodes = new ECGElectrode[0];
        /// <summary>
        /// Информация об обрывах электродов.
        /// </summary>
        protected bool[] electrodeBreaks = new bool[0];
        /// <summary>
        /// Информация об обрывах каналов.
        /// </summary>
        protected bool[] leadBreaks = new bool[0];
        /// <summary>
        /// Максимальное значение слова регистрации.
        /// </summary>
        protected byte MaxSyncValue = 255;
        /// <summary>
        /// Список поддерживаемых частот дискретизации.
        /// </summary>
        public abstract List<float> SamplingFrequencies { get; }
        /// <summary>
        /// Текущая частота дискретизации.
        /// </summary>
        public abstract float SamplingFrequency { get; }
        /// <summary>
        /// Устанавливает текущую частоту дискретизации по индексу.
        /// </summary>
        /// <param name="index">Индекс частоты дискретизации из списка SamplingFrequencies.</param>
        public virtual void SetSamplingFrequencyIndex(int index)
        {
        }

        /// <summary>
        /// Идентификатор производителя USB-устройства.
        /// </summary>
        protected ushort VID = NSUSB2.Melravex_VID;

        /// <summary>
        /// Обработчик событий по получению данных по имепенсу от электродов.
        /// </summary>
        public event ImpedanceDataDelegate ImpedanceData;
        /// <summary>
        /// Функция обработки событий по получению данных по имепенсу от электродов.
        /// </summary>
        /// <param name="impData">Данные по имепенсу электродов..</param>
        protected void OnImpedanceData(ImpedanceDataArgs impData) { if (ImpedanceData != null) ImpedanceData(this, impData); }

        /// <summary>
        /// Returns the MD5 hash of the file contents as 32 uppercase hex digits, two per byte
        /// through the X2 format; any failure, such as a missing or locked file, yields "?" instead
        /// of an exception.
        /// </summary>
        static public string CalculateMD5(string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var md5 = MD5.Create();
                    // ComputeHash reads from the stream, so the file is hashed as it is read
                    // rather than loaded into one array first.
                    byte[] data = md5.ComputeHash(stream);

                    StringBuilder sBuilder = new StringBuilder();
                    // Each of the 16 hash bytes becomes two characters; for example, byte 0x0A
                    // gives "0A".
                    for (int i = 0; i < data.Length; i++)
                        sBuilder.Append(data[i].ToString("X2"));

                    return sBuilder.ToString();
                }
            }
            catch
            {
                // The catch has no type filter, so every kind of error ends here, and callers must
                // treat "?" as the sign that no hash was computed.
                return "?";
            }
        }

        /// <summary>
        /// Only delegates to DialogVersion.ShowVersion; being static, it needs no device instance.
        /// </summary>
        static public void ShowSoftwareVersionDilog()
        {
            DialogVersion.ShowVersion();
        }

        /// <summary>
        /// Reads the version resource of the given file. A missing file makes GetVersionInfo throw,
        /// and a file without a version string leaves FileVersion null so ToString throws; both
        /// cases return "?".
        /// </summary>
        static public string GetFileVersion(string fileName)
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(fileName).FileVersion.ToString();
            }
            catch
            {
                return "?";
            }
        }

        /// <summary>
        /// Version of the assembly that holds this class, found through GetExecutingAssembly, so it
        /// reports this library's file rather than the host program's.
        /// </summary>
        static public string SoftwareVersion
        {
            get { return GetFileVersion(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Список обработчиков событий сбора USB-дескриптоторов устройств.
        /// </summary>
        static public event GetCustomUSBDescriptorsHandler GetCustomUSBDescriptors;
        /// <summary>
        /// Список обработчиков событий сбора IP-дескриптоторов устройств.
        /// </summary>
        static public event GetCustomNetworkDescriptorsHandler GetCustomNetworkDescriptors;
        /// <summary>
        /// Список обработчиков событий сбора Bluetooth-дескриптоторов устройств.
        /// </summary>
        static public event GetCustomBluetoothDescriptorsHandler GetCustomBluetoothDescriptors;
        /// <summary>
        /// Список обработчиков событий сбора Serial-дескриптоторов устройств.
        /// </summary>
        static public event GetCustomSerialDescriptorsHandler GetCustomSerialDescriptors;

        /// <summary>
        /// Список обнаруженных USB-устройств.
        /// </summary>
        /// <param name="flags">Флаги перечисления.</param>
        /// <param name="btServerName">Имя bluetooth-сервера.</param>
        /// <returns>Список обнаруженных USB-устройств.</returns>
        static public List<ECGDeviceDescriptor> EnumerateDevices(ECGDeviceEnumeratorFlags flags, string btServerName = "")
        {
            // Each flag is handled on its own, and all of them append to this one list in the
            // order USB, network, Bluetooth, Bluetooth server, serial, so a caller can combine
            // flags to scan several transports in one call.
            List<ECGDeviceDescriptor> Descriptors = new List<ECGDeviceDescriptor>();
            if (flags.HasFlag(ECGDeviceEnumeratorFlags.USB))
            {
                // Every returned USB device is matched below by its PID; a device whose PID is not
                // in the switch gets no descriptor here and is left for the custom handlers.
                List<NSUSB2DeviceInfo> infos = NSUSB2.EnumerateDevices(0, "");

                foreach (NSUSB2DeviceInfo info in infos)
                    switch (info.PID)
                    {
                        case ECGDeviceUSBPIDs.PID_Escargot:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<Escargot>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS12:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum12>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS12E:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum12E>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS8:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS8M:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8M>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS8MV:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8MV>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_PS8V:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8V>(info.SerialNumber, false)); break;
                        // The two radio models convert the reported serial with
                        // PolySpectrumRadio.RealSerialToVisual before it goes into the descriptor,
                        // while the other USB models keep the raw serial number.
                        case ECGDeviceUSBPIDs.PID_PSRadio:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrumRadio>(PolySpectrumRadio.RealSerialToVisual(info.SerialNumber), false)); break;
                        case ECGDeviceUSBPIDs.PID_PSRadioV:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrumRadioV>(PolySpectrumRadio.RealSerialToVisual(info.SerialNumber), false)); break;
                        case ECGDeviceUSBPIDs.PID_Polygraph:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PsychoTestPolygraf>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_VNSMicro:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<VNSMicro>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_VNSMicroM:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<VNSMicroM>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_VNSRhythm:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<VNSRhythm>(info.SerialNumber, false)); break;
                        case ECGDeviceUSBPIDs.PID_VNSRhythmM:
                            Descriptors.Add(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<VNSRhythmM>(info.SerialNumber, false)); break;
                    }

                // Custom handlers receive the full raw USB list, including devices already mapped
                // above, together with the result list they may append to.
                if (GetCustomUSBDescriptors != null)
                    GetCustomUSBDescriptors(infos, Descriptors);
            }

            // The object returned by ShowStatic is disposed when the network scan block ends,
            // whether or not discovery fails.
            if (flags.HasFlag(ECGDeviceEnumeratorFlags.Network))
                using (FormMessage.ShowStatic(Properties.Resources.str_NetworkDevicesScanning))
                {
                    // The current cursor is saved so the finally block can restore it after the
                    // wait cursor, even when discovery throws.
                    Cursor oldc = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        var infos = RALDANOR.DiscoverDevices(32767, "", 3000);

                        // Discovered network devices are matched by their DeviceType code, and
                        // only the two codes listed produce descriptors here.
                        foreach (IPDeviceInformation info in infos)
                            switch (info.DeviceType)
                            {
                                case Escargot.NetworkDeviceCode:
                                    Descriptors.Add(ECGDeviceDescriptor.CreateNetworkDeviceDescriptor<Escargot>(info.SerialNumber)); break;
                                case NeuroSens.NetworkDeviceCode:
                                    Descriptors.Add(ECGDeviceDescriptor.CreateNetworkDeviceDescriptor<NeuroSens>(info.SerialNumber)); break;
                            }

                        // Custom network handlers get the raw discovery results and may add
                        // descriptors for device types not matched above.
                        if (GetCustomNetworkDescriptors != null)
                            GetCustomNetworkDescriptors(infos, Descriptors);
                    }
                    catch (Exception e)
                    {
                        // Discovery errors are shown to the user in a warning box and not
                        // rethrown, so the remaining transports are still scanned and the method
                        // returns whatever was found.
                        System.Windows.Forms.MessageBox.Show(String.Format(Properties.Resources.str_NetworkDeviceDiscoveryError, e.Message),
                        Properties.Resources.str_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        Cursor.Current = oldc;
                    }
                }

            if (flags.HasFlag(ECGDeviceEnumeratorFlags.Bluetooth))
                using (FormMessage.ShowStatic(Properties.Resources.str_BTDevicesScanning))
                {
                    Cursor oldc = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        List<BluetoothDeviceInfo> infos = Bluetooth.BluetoothDevice.DiscoverDevices(100, true, true, true, false, null);

                        // Matching is by substring in the device name, and the first sign found
                        // decides the class. The Escargot serial comes from
                        // BTECGDeviceBase.ExtractSerial, the others from their own ExtractSerial,
                        // and the device address is stored as a 64-bit number.
                        foreach (BluetoothDeviceInfo info in infos)
                            if (info.DeviceName.Contains(Escargot.DeviceNameSign))
                                Descriptors.Add(ECGDeviceDescriptor.CreateBluetoothDeviceDescriptor<Escargot>(
                                    BTECGDeviceBase.ExtractSerial(info.DeviceName),
                                    info.DeviceAddress.ToInt64()));
                            else if (info.DeviceName.Contains(PolySpectrum8EX.DeviceNameSign))  // PolySpectrum8EX have to be added before check for Accordix
                                Descriptors.Add(ECGDeviceDescriptor.CreateBluetoothDeviceDescriptor<PolySpectrum8EX>(
                                    PolySpectrum8EX.ExtractSerial(info.DeviceName),
                                    info.DeviceAddress.ToInt64()));
                            else if (info.DeviceName.Contains(Accordix.DeviceNameSign))
                                Descriptors.Add(ECGDeviceDescriptor.CreateBluetoothDeviceDescriptor<Accordix>(
                                    Accordix.ExtractSerial(info.DeviceName),
                                    info.DeviceAddress.ToInt64()));

                        // As with the other transports, custom handlers see every discovered
                        // Bluetooth device, not only the unmatched ones.
                        if (GetCustomBluetoothDescriptors != null)
                            GetCustomBluetoothDescriptors(infos, Descriptors);
                    }
                    catch (PlatformNotSupportedException)
                    {
                        // A missing or unsupported Bluetooth stack surfaces as
                        // PlatformNotSupportedException and gets its own message; the cursor is
                        // restored before the modal box opens.
                        Cursor.Current = oldc;
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.str_NoSupportedBluetoothFound,
                            Properties.Resources.str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    catch (Exception e)
                    {
                        // Any other Bluetooth discovery failure is shown with its message and
                        // swallowed, as in the network case.
                        Cursor.Current = oldc;
                        System.Windows.Forms.MessageBox.Show(String.Format(Properties.Resources.str_BluetoothDeviceDiscoveryError, e.Message),
                        Properties.Resources.str_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        Cursor.Current = oldc;
                    }
                }

            if (flags.HasFlag(ECGDeviceEnumeratorFlags.BTServer))
                using (FormMessage.ShowStatic(Properties.Resources.str_BTServerDevicesScanning))
                {
                    Cursor oldc = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        // One task per server returned by FindServers queries that server in
                        // parallel, so the total wait follows the slowest server rather than the
                        // sum of all of them.
                        List<Task<List<ECGDeviceDescriptor>>> tasks = new List<Task<List<ECGDeviceDescriptor>>>();
                        foreach (BTServerInfo server in BTDeviceClient.FindServers(1000))
                            tasks.Add(Task.Factory.StartNew<List<ECGDeviceDescriptor>>(() =>
                            {
                                List<ECGDeviceDescriptor> result = new List<ECGDeviceDescriptor>();
                                // Each task owns its own client, which is disposed at the end of
                                // the using block, so no connection is shared between tasks.
                                using (BTDeviceClient client = new BTDeviceClient())
                                    try
                                    {
                                        // Connection and query errors are swallowed inside the
                                        // task, so a failing server yields an empty or partial
                                        // list instead of a faulted task.
                                        client.Connect(server.EndPoint);
                                        foreach (var descriptor in client.DiscoverDevices())
                                        {
                                            // Each descriptor is tagged with the text form of its
                                            // server; CreateDevice copies this into the device's
                                            // BTServerName, and Open later connects to that name.
                                            descriptor.BTServerName = server.ToString();
                                            result.Add(descriptor);
                                        }
                                    }
                                    catch (Exception) { }

                                return result;
                            }));

                        var taskArray = tasks.ToArray();
                        // WaitAll blocks until every server task ends; only tasks that ran to
                        // completion contribute, and their results are appended in server order.
                        Task.WaitAll(taskArray);
                        foreach (Task<List<ECGDeviceDescriptor>> task in tasks)
                            if (task.Status == TaskStatus.RanToCompletion)
                                Descriptors.AddRange(task.Result);
                    }
                    finally
                    {
                        // This block has no catch, so errors from FindServers or WaitAll reach the
                        // caller after the cursor is restored.
                        Cursor.Current = oldc;
                    }
                }

            if (flags.HasFlag(ECGDeviceEnumeratorFlags.Serial))
                using (FormMessage.ShowStatic(Properties.Resources.str_SerialDevicesScanning))
                {
                    Cursor oldc = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        // ScanDevices fills two parallel lists in which index i pairs a serial
                        // number with its port name; descriptors are added only when it returns
                        // true.
                        List<string> serialNumbers = new List<string>();
                        List<string> portNames = new List<string>();

                        if (PolySpectrum8Serial.ScanDevices(serialNumbers, portNames))
                            for (int i = 0; i < serialNumbers.Count; i++)
                                Descriptors.Add(ECGDeviceDescriptor.CreateSerialDeviceDescriptor<PolySpectrum8Serial>(serialNumbers[i], portNames[i]));

                        // Unlike the other custom handlers, the serial ones receive only the
                        // result list, with no raw scan data.
                        if (GetCustomSerialDescriptors != null)
                            GetCustomSerialDescriptors(Descriptors);
                    }
                    finally
                    {
                        Cursor.Current = oldc;
                    }
                }

            // The list may be empty, and no duplicates are removed, so a device reachable over two
            // transports appears once per transport.
            return Descriptors;
        }

        /// <summary>
        /// Создает объект интерфейса IECGDevice.
        /// </summary>
        /// <param name="descriptor">Дескриптор устройства, для которого будет создан интерфейс.</param>
        /// <returns>Объект, реализующий интерфейс IECGDevice.</returns>
        static public IECGDevice CreateDevice(ECGDeviceDescriptor descriptor)
        {
            // Creates the type named in the descriptor from the named assembly, with
            // case-insensitive type lookup, and passes the serial number as the only constructor
            // argument; a missing assembly or type makes Activator throw rather than return null.
            IECGDevice device = Activator.CreateInstance(
                                      AppDomain.CurrentDomain,
                                      descriptor.AssemblyName,
                                      descriptor.DeviceType,
                                      true,
                                      BindingFlags.Default,
                                      null,
                                      new Object[] { descriptor.SerialNumber },
                                      null,
                                      null).Unwrap() as IECGDevice;

            // The as cast gives null when the created object does not implement IECGDevice, and
            // then null is returned; otherwise the connection settings are copied so Open can use
            // them.
            if (device != null)
            {
                // These setters throw while a device is active, so they are applied right after
                // creation, before anything can open the device.
                device.Port = descriptor.Port;
                device.BTAddress = descriptor.BTAddress;
                device.SerialPortName = descriptor.SerialPortName;
                device.BTServerName = descriptor.BTServerName;
                return device;
            }

            return null;
        }

        /// <summary>
        /// Находит индекс ближайшей частоты в списке.
        /// </summary>
        /// <param name="frequencies">Список частот.</param>
        /// <param name="frequency">Искомая частота.</param>
        /// <returns>Индекс частоты с наименьшим отклонением.</returns>
        static public int GetFrequencyIndex(List<float> frequencies, float frequency)
        {
            // Performs a linear search for the smallest absolute difference; the list must hold at
            // least one entry because frequencies[0] is read first. Example: the list {250, 500,
            // 1000} and the value 700 give deltas 450, 200 and 300, so index 1 is returned.
            int index = 0;
            float minDelta = Math.Abs(frequencies[0] - frequency);
            for (int i = 1; i < frequencies.Count; i++)
            {
                float delta = Math.Abs(frequencies[i] - frequency);
                // Strict less-than keeps the earlier index on a tie, so the list {250, 750} with
                // the value 500 returns 0.
                if (delta < minDelta)
                {
                    minDelta = delta;
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Преобразует серийный номер в формат ProductTag (Octal)
        /// </summary>
        /// <param name="serial">Серийный номер</param>
        /// <returns>Модифицированный серийный номер</returns>
        protected virtual string ConvertSerial(string serial) { return serial; }

        /// <summary>
        /// Создает экземпляр устройства.
        /// </summary>
        /// <param name="serialNo">Серийный номер устройства.</param>
        protected ECGDevice() { InternalInit(); }
        /// <summary>
        /// Passes the serial number to the base class, then runs the same initialisation as the
        /// parameterless constructor.
        /// </summary>
        protected ECGDevice(string serialNo) : base(serialNo) { InternalInit(); }
        /// <summary>
        /// Runs from the base constructor, so the overridden SetMonitoringModes executes before the
        /// derived constructor body. If the mode is still Unknown and at least one mode is listed,
        /// the first listed mode is selected through the MonitoringMode setter, which also builds
        /// the channel states and the electrode arrays.
        /// </summary>
        private void InternalInit()
        {
            SetMonitoringModes();
            // With no modes listed, the setter is not called, and the electrode and break arrays
            // keep their empty initial values.
            if (MonitoringMode == ECGDeviceMonitoringMode.Unknown && monitoringModes.Length > 0) MonitoringMode = monitoringModes[0];
        }

        /// <summary>
        /// Строковое представление устройства.
        /// </summary>
        public override string ToString()
        {
            string portName = "";
            switch (Port)
            {
                case ECGDevicePort.BTClient:
                    portName = BTServerName; break;
                case ECGDevicePort.Network:
                    portName = "TCP/IP"; break;
                case ECGDevicePort.USB_HID:
                    portName = "USB"; break;
                default:
                    portName = Port.ToString(); break;
            }
            // Example: a USB device with serial 123 gives "Name (USB, 123)", and an empty serial
            // gives "Name (USB)". BTClient shows the server name in place of the port, USB_HID
            // also shows "USB", and other ports use the enum name.
            return SerialNo != "" ? DisplayName + " (" + portName + ", " + SerialNo + ")" : DisplayName + " (" + portName + ")";
        }

        /// <summary>
        /// Подготовка слова регистрации.
        /// </summary>
        protected virtual void PrepareVector() { }
        /// <summary>
        /// Считывает слово регистрации из данных пришедшего пакета.
        /// </summary>
        protected virtual bool GetVector(byte[] buffer, ref int count)
        {
            // Максимально возможно скопировать
            int c = VectorSize - VPosition;
            // Copies as many bytes as the buffer has left, up to what the current word still
            // needs. count is the number of unread bytes at the end of buffer, so reading starts
            // at buffer.Length - count, and the caller can call again with the reduced count until
            // it reaches zero. Example: VectorSize 4, VPosition 1, a 10-byte buffer and count 10
            // give c = 3, and bytes 0 to 2 go to Vector[1..3].
            if (c > count) c = count;
            // Сбрасываем текущий vector
            Array.Copy(buffer, buffer.Length - count, Vector, VPosition, c);
            // VPosition and count both move by c, so a word split across packets is finished by a
            // later call; in the example, VPosition becomes 4 and count becomes 7.
            VPosition += c;
            count -= c;
            // если закончили
            if (VPosition == VectorSize)
            {
                // A full word is complete. The position is reset, and PrepareVector lets a
                // subclass adjust the word before the byte at SyncPosition is compared with the
                // expected counter SyncValue.
                VPosition = 0;
                PrepareVector();
                // On a match the expected counter advances and wraps from MaxSyncValue to 0; with
                // MaxSyncValue 255, matching words carry 254, 255, 0, 1 and so on.
                if (Vector[SyncPosition] == SyncValue)
                {
                    // Sync Ok 
                    if (SyncValue < MaxSyncValue) SyncValue++; else SyncValue = 0;
                    // A match at a nonzero offset bumps SyncCounter and sets VPosition to
                    // VectorSize - SyncPosition, so the next call fills only the last SyncPosition
                    // bytes; Vector[0] is preset to the new expected counter. Example: VectorSize
                    // 4 with SyncPosition 1 gives VPosition 3, so one more byte completes the next
                    // word.
                    if (SyncPosition > 0) // Sync на слово
                    {
                        SyncCounter++;
                        // Ждём второе слово синхронизации
                        VPosition = VectorSize - SyncPosition;
                        // ставим начальное слово
                        Vector[0] = SyncValue;
                        // ставим начальное смещение
                        SyncPosition = 0;
                    }
                }
                else
                {
                    // On a mismatch the candidate offset moves one byte right, wrapping to 0 at
                    // VectorSize, and the next expected counter becomes the byte at that offset
                    // plus one. Example: Vector {7, 9, 3, 5}, SyncPosition 0 and SyncValue 4 do
                    // not match, so SyncPosition becomes 1 and SyncValue becomes 10.
                    SyncPosition++;
                    if (SyncPosition == VectorSize) SyncPosition = 0;
                    // The guard keeps the sum at most MaxSyncValue, which fits in a byte, so
                    // Convert.ToByte cannot overflow; a byte at or above MaxSyncValue makes the
                    // next expected value 0.
                    if (Vector[SyncPosition] < MaxSyncValue) SyncValue = Convert.ToByte(Vector[SyncPosition] + 1);
                    else SyncValue = 0;
                }
                // True means a whole word was assembled, whether or not the sync byte matched, so
                // a true result alone does not show that the word is aligned.
                return true;
            }
            // False means the buffer ran out before the word was complete; count is then 0, and
            // the partial word stays in Vector for the next packet.
            return false;
        }

        #region Элементы управления и запуска/остановки

        /// <summary>
        /// Генератор событий USB-контроллера.
        /// </summary>
        protected void USBDeviceData(object sender, int pipeNumber, byte[] buffer, int usbBusCounter, MelraVex.Hardware.Usb.USB2DataStatus status)
        {
            // Packets are dropped unless a session is running, and null or empty buffers never
            // reach DataReceived; the USB bus counter is passed on to the subclass.
            if (Transmitting)
            {
                if (buffer != null && buffer.Length != 0)
                    DataReceived(buffer, usbBusCounter);
            }
        }
        /// <summary>
        /// Генератор событий сетевого контроллера.
        /// </summary>
        protected void DeviceData(object sender, byte[] buffer)
        {
            // Shared handler for the Bluetooth, Bluetooth server, network and HID transports; it
            // applies the same checks and passes 0 as the bus counter.
            if (Transmitting)
            {
                if (buffer != null && buffer.Length != 0)
                    DataReceived(buffer, 0);
            }
        }

        /// <summary>
        /// Внутренняя обработка пришедших данных.
        /// </summary>
        /// <param name="buffer">Буфер данных, который необходимо обработать.</param>
        /// <param name="usbBusCounter">Счетчик USB-контроллера.</param>
        protected virtual void DataReceived(byte[] buffer, int usbBusCounter) { }

        /// <summary>
        /// Проверяет устройство на наличие соединения.
        /// </summary>
        /// <returns>Есть ли соединение с устройством.</returns>
        public override bool Detect()
        {
            // Only the USB port is checked, and every other port returns false. An empty serial
            // number accepts any connected device with this PID; otherwise a device must report
            // the serial produced by ConvertSerial.
            if (Port == ECGDevicePort.USB)
            {
                string[] portSerials = NSUSB2.EnumSerials(PID);
                if (portSerials.Length > 0)
                {
                    if (serialNo == "") return true;
                    foreach (string s in portSerials)
                        if (s == ConvertSerial(serialNo)) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Проверка корректности записи порта.
        /// </summary>
        protected abstract bool CheckPort();
        /// <summary>
        /// Заполняет список поддерживаемых режимов мониторинга.
        /// </summary>
        protected abstract void SetMonitoringModes();
        /// <summary>
        /// Заполняет список электродов текущего режима мониторинга.
        /// </summary>
        protected abstract void SetElectrodes();
        /// <summary>
        /// Вызов дополнительных функций по установке параметров порта.
        /// </summary>
        protected virtual void SetupPort() { }
        /// <summary>
        /// Внутренняя инициализация данных регистрации сигнала.
        /// </summary>
        protected virtual void Init()
        {
            // Resets word assembly and sync search, so a new session starts at offset 0 with
            // expected counter 0 and one empty output array per channel.
            VPosition = 0;
            SyncValue = 0;
            SyncPosition = 0;
            OutBuffer = new float[GetChannelsCount()][];
            for (int i = 0; i < OutBuffer.Length; i++)
                OutBuffer[i] = new float[0];
            // Filters gets one null slot per channel, and AddFilter creates a channel's array on
            // first use; filters from an earlier session are dropped because Init runs on every
            // BeginTransmit.
            Filters = new Filter[OutBuffer.Length][];
        }

        /// <summary>
        /// Проверяет, что устройство активно.
        /// </summary>
        /// <exception cref="ECGDeviceException">Устройство не активно.</exception>
        protected void CheckActive()
        {
            if (!Active) throw new ECGDeviceException(Properties.Resources.str_DeviceIsNotActive);
        }
        /// <summary>
        /// Проверяет, что устройство не активно.
        /// </summary>
        /// <exception cref="ECGDeviceException">Устройство активно.</exception>
        protected void CheckNoActive()
        {
            // Guards the port settings and DirectDataTransmition, so these cannot change while a
            // transport is open.
            if (Active) throw new ECGDeviceException(Properties.Resources.str_DeviceIsActive);
        }
        /// <summary>
        /// Проверяет, что устройство находится в режиме регистрации.
        /// </summary>
        /// <exception cref="ECGDeviceException">Устройство не в режиме регистрации.</exception>
        protected void CheckTransmit()
        {
            if (!Transmitting) throw new ECGDeviceException(Properties.Resources.str_DeviceIsNotInTransmitMode);
        }
        /// <summary>
        /// Проверяет, что устройство не в режиме регистрации.
        /// </summary>
        /// <exception cref="ECGDeviceException">Устройство в режиме регистрации.</exception>
        protected void CheckNoTransmit()
        {
            // Guards Mode, MonitoringMode and SetDeviceState, so the channel layout cannot change
            // while words are being decoded.
            if (Transmitting) throw new ECGDeviceException(Properties.Resources.str_DeviceIsInTransmitMode);
        }

        /// <summary>
        /// Осуществляет соединение с устройством.
        /// </summary>
        /// <exception cref="ECGDeviceException">Невозможно подключение к устройству.</exception>
        public override bool Open()
        {
            // A second Open on an active device returns false without touching the transport; an
            // invalid port, as judged by the subclass's CheckPort, throws before anything is
            // created.
            if (active) return false;
            if (!CheckPort()) throw new ECGDeviceException(Properties.Resources.str_InvalidPort);

            try
            {
                // The smoother and the dispatcher of the calling thread are set up before the
                // transport is opened.
                if (UseDataSmoother)
                {
                    dataSmoother = new DeviceDataSmoother(this, DataSmootherStepMS, DataSmootherDelayMS);
                    dataSmoother.ReceiveData += new ReceiveDataDelegate(DataSmoother_ReceiveData);
                    dataDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                }

                // Each branch creates one transport, subscribes the data handler, sets direct
                // delivery and calls SetupPort before activating or opening it, so subclass
                // settings apply before the first data arrives. With the smoother on, direct
                // delivery is forced, and DataSmoother_ReceiveData later chooses between direct
                // and dispatcher delivery.
                switch (state.Port)
                {
                    case ECGDevicePort.USB:
                        USB = new NSUSB2();
                        USB.PID = PID;
                        USB.SerialNumber = ConvertSerial(serialNo);
                        USB.DeviceData += new NSUSB2DataHandler(USBDeviceData);
                        USB.DirectDataTransmition = DirectDataTransmition || UseDataSmoother;
                        SetupPort();
                        USB.Active = true;
                        if (UseUSBAltSetting)
                        {
                            // With the alternate setting, interface 0 is switched to alternate
                            // setting 1, followed by a 5 ms pause; Close switches it back to
                            // setting 0.
                            USB.SetInterface(0, 1);
                            System.Threading.Thread.Sleep(5);
                        }
                        // The device is powered and given 300 ms before Open goes on; Close
                        // mirrors this with power off and the same wait.
                        USB.DevicePower(true);
                        System.Threading.Thread.Sleep(300);
                        break;
                    case ECGDevicePort.Bluetooth:
                        BD = new Bluetooth.BluetoothDevice();
                        BD.DeviceData += new Bluetooth.BluetoothDataHandler(DeviceData);
                        BD.DirectDataTransmition = DirectDataTransmition || UseDataSmoother;
                        SetupPort();
                        BD.Open(BTAddress);
                        break;
                    case ECGDevicePort.Serial:
                        // The serial transport comes from CreateSerialDevice, which returns null
                        // in this class, and no data handler is attached to it here.
                        SD = CreateSerialDevice();
                        SD.PortName = SerialPortName;
                        SetupPort();
                        SD.Active = true;
                        break;
                    case ECGDevicePort.BTClient:
                        BTClient = new BTDeviceClient();
                        BTClient.DeviceData += new BTDeviceDataHandler(DeviceData);
                        BTClient.DirectDataTransmition = DirectDataTransmition || UseDataSmoother;
                        SetupPort();
                        // Connects to the stored server name first, then opens the device at the
                        // stored Bluetooth address through that server.
                        BTClient.Connect(BTServerName);
                        BTClient.OpenDevice(BTAddress);
                        break;
                    case ECGDevicePort.Network:
                        TCPD = new RALDANOR();
                        TCPD.DeviceData += new IPDeviceDataHandler(DeviceData);
                        TCPD.DirectDataTransmition = DirectDataTransmition || UseDataSmoother;
                        SetupPort();
                        // Opens the device by its serial number and IPDeviceType; the client
                        // timeouts are set only after the open succeeds.
                        TCPD.Open(new IPDeviceInformation(IPDeviceType, SerialNo, null), 3000);
                        TCPD.Client.ReceiveTimeout = 2000;
                        TCPD.Client.SendTimeout = 2000;
                        break;
                    case ECGDevicePort.USB_HID:
                        // Only HID devices with this VID, PID and serial are listed, and the first
                        // match is opened; finding none throws, which the catch below turns into
                        // an ECGDeviceException with the same message.
                        List<HIDDeviceInfo> infos = HIDDevice.EnumerateHIDDevices(VID, PID, serialNo);
                        if (infos.Count == 0) throw new ECGDeviceException(Properties.Resources.str_DeviceNotFound);
                        HID = new HIDDevice();
                        HID.DeviceData += new HIDDeviceDataHandler(DeviceData);
                        HID.DirectDataTransmition = DirectDataTransmition || UseDataSmoother;
                        SetupPort();
                        HID.Open(infos[0]);
                        break;
                }
                // active becomes true only after the selected branch finishes without throwing.
                active = true;
            }
            catch (Exception e)
            {
                // Any failure tears down every transport field that is set, not only the one for
                // the current port, and removes its handler, so a later Open starts with all
                // transport fields null.
                active = false;

                if (USB != null)
                {
                    USB.Close();
                    USB.DeviceData -= new NSUSB2DataHandler(USBDeviceData);
                    USB = null;
                }
                if (BD != null)
                {
                    BD.Close();
                    BD.DeviceData -= new Bluetooth.BluetoothDataHandler(DeviceData);
                    BD = null;
                }
                if (SD != null)
                {
                    SD.Close();
                    SD = null;
                }
                if (BTClient != null)
                {
                    BTClient.Close();
                    BTClient.DeviceData -= new BTDeviceDataHandler(DeviceData);
                    BTClient = null;
                }
                if (TCPD != null)
                {
                    TCPD.Close();
                    TCPD.DeviceData -= new IPDeviceDataHandler(DeviceData);
                    TCPD = null;
                }
                if (HID != null)
                {
                    HID.Close();
                    HID.DeviceData -= new HIDDeviceDataHandler(DeviceData);
                    HID = null;
                }
                if (dataSmoother != null)
                {
                    dataSmoother.Dispose();
                    dataSmoother = null;
                    dataDispatcher = null;
                }

                // The original exception is replaced by an ECGDeviceException that keeps only its
                // message, so the original type and stack trace are not passed on.
                throw new ECGDeviceException(e.Message);
            }

            // This is true whenever this line is reached, since failures throw above.
            return active;
        }

        /// <summary>
        /// Receives smoothed data, and nothing is forwarded once the device is no longer active.
        /// With DirectDataTransmition true, the base event fires on whatever thread the smoother
        /// raises it; otherwise it is posted asynchronously to the dispatcher captured in Open.
        /// </summary>
        private void DataSmoother_ReceiveData(object sender, ReceiveDataArgs e)
        {
            if (Active)
                if (DirectDataTransmition)
                    base.OnReceiveData(e);
                else
                    dataDispatcher.BeginInvoke(new Action<ReceiveDataArgs>(base.OnReceiveData), e);
        }
        /// <summary>
        /// Hooks the base output path: with a smoother, every block goes into ProcessData and
        /// reaches listeners later through DataSmoother_ReceiveData; without one, it is raised at
        /// once.
        /// </summary>
        protected override void OnReceiveData(ReceiveDataArgs e)
        {
            if (dataSmoother != null)
                dataSmoother.ProcessData(e);
            else
                base.OnReceiveData(e);
        }
        /// <summary>
        /// Returns null here; the Serial branch of Open uses whatever an override returns.
        /// </summary>
        protected virtual SerialDevice CreateSerialDevice() { return null; }

        /// <summary>
        /// Разрывает соединение с устройством.
        /// </summary>
        public override void Close()
        {
            // Does nothing when the device is not open. A running session is stopped first, and
            // then only the transport for the current port is released.
            if (active)
            {
                if (Transmitting) StopTransmit();
                switch (state.Port)
                {
                    case ECGDevicePort.USB:
                        if (USB != null)
                        {
                            if (USB.Active)
                            {
                                // Power is cut and 300 ms allowed before the interface returns to
                                // setting 0 and the USB handle closes; the handler is removed even
                                // if the USB object was already inactive.
                                USB.DevicePower(false);
                                System.Threading.Thread.Sleep(300);
                                if (UseUSBAltSetting) USB.SetInterface(0, 0);
                                USB.Close();
                            }
                            USB.DeviceData -= new NSUSB2DataHandler(USBDeviceData);
                            USB = null;
                        }
                        break;
                    case ECGDevicePort.Bluetooth:
                        if (BD != null)
                        {
                            if (BD.IsOpened)
                                BD.Close();
                            BD.DeviceData -= new Bluetooth.BluetoothDataHandler(DeviceData);
                            BD = null;
                        }
                        break;
                    case ECGDevicePort.Serial:
                        if (SD != null)
                        {
                            if (SD.Active) SD.Close();
                            SD = null;
                        }
                        break;
                    case ECGDevicePort.BTClient:
                        if (BTClient != null)
                        {
                            if (BTClient.IsOpened) BTClient.Close();
                            BTClient.DeviceData -= new BTDeviceDataHandler(DeviceData);
                            BTClient = null;
                        }
                        break;
                    case ECGDevicePort.Network:
                        if (TCPD != null)
                        {
                            TCPD.Close();
                            TCPD.DeviceData -= new IPDeviceDataHandler(DeviceData);
                            TCPD = null;
                        }
                        break;
                    case ECGDevicePort.USB_HID:
                        if (HID != null)
                        {
                            HID.Close();
                            HID.DeviceData -= new HIDDeviceDataHandler(DeviceData);
                            HID = null;
                        }
                        break;
                }

                // The word buffer is cleared along with the open flag, and the smoother is
                // disposed last, after the transport is closed.
                active = false;
                Vector = null;

                if (dataSmoother != null)
                {
                    dataSmoother.Dispose();
                    dataSmoother = null;
                    dataDispatcher = null;
                }
            }
        }

        protected void StartUSBAsyncIsoReading()
        {
            // Starts at most one isochronous read, and only on an open USB port; calling it a
            // second time, on another port or while closed throws InvalidOperationException. The
            // handle stays in isoTransaction until StopUSBAsyncIsoReading.
            if (Port == ECGDevicePort.USB && active && isoTransaction == null)
                isoTransaction = USB.StartAsyncIsohronousReading(0, 16, 10, Hardware.Usb.UsbSpeed.High);
            else
                throw new InvalidOperationException("Unable to start isochronous USB transaction");
        }
        protected void StopUSBAsyncIsoReading()
        {
            // Does nothing when no transfer is running; otherwise it stops the transfer and clears
            // the handle, so a new one can be started.
            if (isoTransaction != null)
            {
                USB.StopAsyncReading(isoTransaction);
                isoTransaction = null;
            }
        }

        /// <summary>
        /// Устанавливает устройство в режим регистрации.
        /// </summary>
        /// <exception cref="ECGDeviceException">Устройство не активно.</exception>
        public override bool BeginTransmit()
        {
            if (!Transmitting)
            {
                // Init runs before the base starts the session, so buffers, filters and sync state
                // are fresh. Vector gets VectorSize bytes, so VectorSize needs its final value
                // before this call. Returns false if a session is already running.
                Init();
                Vector = new byte[VectorSize];
                return base.BeginTransmit();
            }
            return false;
        }
        /// <summary>
        /// Останавливает режим регистрации.
        /// </summary>
        public override void StopTransmit()
        {
            if (Transmitting)
            {
                // The base stops first, then the word buffer and the output buffers are dropped;
                // Filters is kept until the next Init.
                base.StopTransmit();
                Vector = null;
                OutBuffer = null;
            }
        }

        /// <summary>
        /// Запрашивает состояние устройства.
        /// </summary>
        public override SylaRixState GetDeviceState() { return state; }
        /// <summary>
        /// Устанавливает состояние устройства.
        /// </summary>
        /// <param name="state">Состояние, которое необходимо установить.</param>
        /// <exception cref="ECGDeviceException">Устройство не активно. Не правильный режим регистрации.</exception>
        public override bool SetDeviceState(SylaRixState state)
        {
            // Refused during a session. The cloned argument replaces the whole state, including
            // port and monitoring mode, without the checks done by the property setters.
            CheckNoTransmit();
            this.state = state.Clone() as ECGDeviceState;
            return true;
        }

        /// <summary>
        /// Проверка корректности записи режима устройства.
        /// </summary>
        protected virtual bool CheckMode(ECGDeviceMode mode) { return mode == ECGDeviceMode.Monitoring; }

        /// <summary>
        /// Проверка, что устройство поддерживает указанный режим мониторинга.
        /// </summary>
        /// <param name="mMode">Проверяемый режим мониторинга.</param>
        /// <returns>Поддерживается ли указанный режим.</returns>
        public bool SupportsMonitoringMode(ECGDeviceMonitoringMode mMode)
        {
            // Unknown is always accepted; any other mode must appear in the list filled by
            // SetMonitoringModes.
            if (mMode == ECGDeviceMonitoringMode.Unknown) return true;
            foreach (var mode in monitoringModes)
                if (mMode == mode) return true;
            return false;
        }

        /// <summary>
        /// Устанавливает цифровой фильтр к каналу.
        /// </summary>
        /// <param name="filter">Устанавливаемый фильтр.</param>
        /// <param name="channel">Индекс канала.</param>
        protected void AddFilter(Filter filter, int channel)
        {
            // A channel's filters run in the order they were added, and the channel's array grows
            // by one on each call; Filters itself must already exist, which Init provides.
            if (Filters[channel] == null) Filters[channel] = new Filter[1];
            else Array.Resize(ref Filters[channel], Filters[channel].Length + 1);
            Filters[channel][Filters[channel].Length - 1] = filter;
        }

        /// <summary>
        /// Производит фильтрацию в соответствии с установленными фильтрами.
        /// </summary>
        protected void DoFiltering()
        {
            // Each filter reads and writes the same channel array, so filtering is in place and
            // each filter sees the previous one's output; broken-lead zeroing comes last, so
            // zeroed channels stay zero whatever the filters produced.
            for (int i = 0; i < OutBuffer.Length; i++)
                if (Filters[i] != null)
                    for (int f = 0; f < Filters[i].Length; f++)
                        Filters[i][f].DoFilter(OutBuffer[i], OutBuffer[i]);

            ZeroBreakedLeads();
        }
        /// <summary>
        /// Вычисляет индекс передаваемого электорда.
        /// </summary>
        /// <param name="electrode">Электрод, для которого необходимо получить индекс.</param>
        /// <returns>Индекс электрода.</returns>
        private int GetElectrodeIndex(ECGElectrode electrode)
        {
            // Returns the electrode's position in the current electrodes list, or -1 when the
            // current mode does not use it; the same index addresses electrodeBreaks.
            for (int i = 0; i < electrodes.Length; i++)
                if (electrode == electrodes[i]) return i;
            return (-1);
        }
        /// <summary>
        /// Устанавливает обрыв канала в соответствии с электродом.
        /// </summary>
        /// <param name="electrode">Электрод, который установил обрыв</param>
        /// <param name="state">Состояние обрыва: true - обрыв, false - обрыва нету.</param>
        protected void SetBreake(ECGElectrode electrode, bool state)
        {
            // An electrode not used by the current mode is ignored without error.
            int index = GetElectrodeIndex(electrode);
            if (index > -1) electrodeBreaks[index] = state;
        }

        /// <summary>
        /// Проверяет и обнуляет каналы в которых был установлен соотв. обрыв электрода.
        /// </summary>
        /// <param name="index">Индекс канала.</param>
        private void ZeroLead(int index)
        {
            // Устанавливаем флаг
            leadBreaks[index] = true;
            // Обнуление данных
            for (int i = 0; i < OutBuffer[index].Length; i++)
                OutBuffer[index][i] = 0;
        }
        /// <summary>
        /// Takes one of two paths. Without an electrode list, the leadBreaks flags are applied as
        /// they stand and are never reset here. With one, every flag is cleared and recomputed for
        /// each channel from the electrode breaks and the channel's subtype.
        /// </summary>
        private void ZeroBreakedLeads()
        {
            // Обнуление данных
            // Простые методы для устройств с одним входом
            if (electrodes.Length == 0)
            {
                for (int i = 0; i < leadBreaks.Length; i++)
                    if (leadBreaks[i]) ZeroLead(i);
            }
            // Хитрые методы для устройств с несколькими входами
            else
            {
                // Сбрасываем флаги каналов
                for (int i = 0; i < leadBreaks.Length; i++) leadBreaks[i] = false;
                // Проверяем подключенные обрывы
                for (int i = 0; i < OutBuffer.Length; i++)
                {
                    // The channel subtype decides which electrodes matter; on this path, a channel
                    // whose subtype is not listed below is never zeroed.
                    CurveSubType cType = GetChannelState(i).CurveSubType;
                    // A broken N electrode zeroes every channel whose subtype lies strictly
                    // between UndefinedSimpleLead and UndefinedRespiration in enum order,
                    // regardless of the other electrodes.
                    if (IsBreaked(ECGElectrode.N))
                    {
                        // Обрыв нейтрального электрода: сбрасываем все ЭКГ-отведения
                        if (cType > CurveSubType.UndefinedSimpleLead && cType < CurveSubType.UndefinedRespiration) ZeroLead(i);
                    }
                    else
                    {
                        // pBreaked covers the three limb electrodes used by the augmented and
                        // chest leads. Example: with only L broken, I, D, III, J, aVR, aVL, aVF,
                        // mavR and V1 to V8 are zeroed, while II, A, X, Y, Z and the CategoryIIR
                        // channels stay.
                        bool pBreaked = IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.L) || IsBreaked(ECGElectrode.F);
                        switch (cType)
                        {
                            // A channel with an undefined simple lead is zeroed on every pass of
                            // this path while N is intact, whatever the electrode states.
                            case CurveSubType.UndefinedSimpleLead: ZeroLead(i); break;
                            case CurveSubType.I:
                            case CurveSubType.D: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.L)) ZeroLead(i); break;
                            case CurveSubType.II:
                            case CurveSubType.A: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.F)) ZeroLead(i); break;
                            case CurveSubType.III:
                            case CurveSubType.J: if (IsBreaked(ECGElectrode.L) || IsBreaked(ECGElectrode.F)) ZeroLead(i); break;
                            case CurveSubType.aVR:
                            case CurveSubType.aVL:
                            case CurveSubType.aVF:
                            case CurveSubType.mavR: if (pBreaked) ZeroLead(i); break;
                            case CurveSubType.V1: if (pBreaked || IsBreaked(ECGElectrode.C1)) ZeroLead(i); break;
                            case CurveSubType.V2: if (pBreaked || IsBreaked(ECGElectrode.C2)) ZeroLead(i); break;
                            case CurveSubType.V3: if (pBreaked || IsBreaked(ECGElectrode.C3)) ZeroLead(i); break;
                            case CurveSubType.V4: if (pBreaked || IsBreaked(ECGElectrode.C4)) ZeroLead(i); break;
                            case CurveSubType.V5: if (pBreaked || IsBreaked(ECGElectrode.C5)) ZeroLead(i); break;
                            case CurveSubType.V6: if (pBreaked || IsBreaked(ECGElectrode.C6)) ZeroLead(i); break;
                            case CurveSubType.V7: if (pBreaked || IsBreaked(ECGElectrode.C7)) ZeroLead(i); break;
                            case CurveSubType.V8: if (pBreaked || IsBreaked(ECGElectrode.C8)) ZeroLead(i); break;
                            // X, Y and Z each depend on R and a set of chest electrodes, so a
                            // break in any electrode listed for that lead zeroes it.
                            case CurveSubType.X: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C1) || IsBreaked(ECGElectrode.C3) || IsBreaked(ECGElectrode.C4)) ZeroLead(i); break;
                            case CurveSubType.Y: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.F) || IsBreaked(ECGElectrode.C5) || IsBreaked(ECGElectrode.C6)) ZeroLead(i); break;
                            case CurveSubType.Z: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C1) || IsBreaked(ECGElectrode.C2) || IsBreaked(ECGElectrode.C3) ||
                                IsBreaked(ECGElectrode.C4) || IsBreaked(ECGElectrode.C5)) ZeroLead(i); break;

                            // Each CategoryIIR channel depends only on R and the matching chest
                            // electrode.
                            case CurveSubType.CategoryIIR_Vd: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C1)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V2d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C2)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V3d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C3)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V4d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C4)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V5d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C5)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V6d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C6)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V7d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C7)) ZeroLead(i); break;
                            case CurveSubType.CategoryIIR_V8d: if (IsBreaked(ECGElectrode.R) || IsBreaked(ECGElectrode.C8)) ZeroLead(i); break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Проверяет наличие обрыва.
        /// </summary>
        /// <param name="electrode">Проверяемый электрод.</param>
        /// <returns>Наличие обрыва.</returns>
        public bool IsBreaked(ECGElectrode electrode)
        {
            // An electrode outside the current list counts as not broken.
            int index = GetElectrodeIndex(electrode);
            return (index > -1) && electrodeBreaks[index];
        }
        /// <summary>
        /// Проверяет наличие обрыва.
        /// </summary>
        /// <param name="cType">Тип канала.</param>
        /// <returns>Наличие обрыва.</returns>
        public bool IsBreaked(CurveSubType cType)
        {
            // Returns the flag of the first channel with this subtype, or false when no channel
            // has it; leadBreaks is indexed by channel, and the MonitoringMode setter sizes it to
            // the channel count.
            for (int i = 0; i < state.ChannelsCount; i++)
                if (state.ChannelStates[i].CurveSubType == cType)
                    return leadBreaks[i];
            return false;
        }

        /// <summary>
        /// Производит сброс внутреннего состояния всех фильтров.
        /// </summary>
        public override void ResetFilters()
        {
            // Throws when the device is not open, and channels without filters are skipped;
            // Filters is built by Init, which BeginTransmit runs.
            CheckActive();
            // Every filter of each channel is reset.
            for (int i = 0; i < Filters.Length; i++) if (Filters[i] != null) for (int f = 0; f < Filters[i].Length; f++) Filters[i][f].Reset();
        }

        /// <summary>
        /// Отображаемое имя устройства.
        /// </summary>
        public string DisplayName { get { return GetName(); } }
        /// <summary>
        /// Список поддерживаемых режимов мониторинга.
        /// </summary>
        public ECGDeviceMonitoringMode[] MonitoringModes { get { return monitoringModes; } }
        /// <summary>
        /// Список электродов, доступных для мониторинга.
        /// </summary>
        public ECGElectrode[] Electrodes { get { return electrodes; } }
        /// <summary>
        /// Список статусов обрывов каждого из электродов.
        /// </summary>
        public bool[] ElectrodeBreaks { get { return electrodeBreaks; } }
        /// <summary>
        /// Список статусов обрывов каждого с канала.
        /// </summary>
        public bool[] LeadBreaks { get { return leadBreaks; } }
        /// <summary>
        /// Порт устройства.
        /// </summary>
        public ECGDevicePort Port
        {
            get { return state.Port; }
            // This setter and the three below throw while the device is open, so Open always reads
            // settings that match the transport it creates.
            set { CheckNoActive(); state.Port = value; }
        }
        /// <summary>
        /// BT-адрес устройства.
        /// </summary>
        public long BTAddress
        {
            get { return state.BTAddress; }
            set { CheckNoActive(); state.BTAddress = value; }
        }
        /// <summary>
        /// Имя BT-сервера.
        /// </summary>
        public string BTServerName
        {
            get { return state.BTServerName; }
            set { CheckNoActive(); state.BTServerName = value; }
        }
        /// <summary>
        /// Имя Serial- порта.
        /// </summary>
        public string SerialPortName
        {
            get { return state.SerialPortName; }
            set { CheckNoActive(); state.SerialPortName = value; }
        }
        /// <summary>
        /// Режим работы устройства.
        /// </summary>
        /// <exception cref="ECGDeviceException">Не правильный режим регистрации. Неправильный режим мониторинга.</exception>
        public ECGDeviceMode Mode
        {
            get { return state.Mode; }
            // Refused during a session. CheckMode accepts only Monitoring unless a subclass
            // overrides it, and any rejected mode throws.
            set { CheckNoTransmit(); if (CheckMode(value)) state.Mode = value; else throw new ECGDeviceException(Properties.Resources.str_InvalidMode); }
        }
        /// <summary>
        /// Режим мониторинга на устройстве.
        /// </summary>
        public ECGDeviceMonitoringMode MonitoringMode
        {
            get { return state.MonitoringMode; }
            set
            {
                // The new mode is stored first; only then are the channel count, the channel
                // states and the electrode list rebuilt through GetChannelsCount, GetChannelState
                // and SetElectrodes.
                CheckNoTransmit();
                if (SupportsMonitoringMode(value))
                {
                    state.MonitoringMode = value;
                    state.ChannelsCount = GetChannelsCount();
                    // Array.Resize keeps existing entries up to the new length, but every channel
                    // state is overwritten right after.
                    Array.Resize(ref state.ChannelStates, state.ChannelsCount);
                    for (int i = 0; i < state.ChannelsCount; i++)
                        state.ChannelStates[i] = GetChannelState(i);
                    // The electrode list is emptied so SetElectrodes starts from zero length, and
                    // the break arrays are then resized to match it and the new channel count.
                    Array.Resize(ref electrodes, 0);
                    SetElectrodes();
                    Array.Resize(ref electrodeBreaks, electrodes.Length);
                    // Only electrodeBreaks is cleared; leadBreaks is just resized, so entries kept
                    // from the previous mode retain their old values.
                    Array.Resize(ref leadBreaks, state.ChannelsCount);
                    for (int i = 0; i < electrodeBreaks.Length; i++)
                        electrodeBreaks[i] = false;
                }
                else
                    throw new ECGDeviceException(Properties.Resources.str_InvalidMode);
            }
        }

        /// <summary>
        /// Флаг состояния передачи данных напрямую.
        /// </summary>
        /// <value><b>true</b> - в обработчик, <b>false</b> - в очередь сообщений GUI.</value>
        public bool DirectDataTransmition
        {
            get { return directDataTransmition; }
            // Can change only while the device is closed, because Open reads it when configuring
            // the transport, and DataSmoother_ReceiveData reads it for each block.
            set { CheckNoActive(); directDataTransmition = value; }
        }
        private bool directDataTransmition = false;

        /// <summary>
        /// Handle of the running isochronous USB read, or null when none is running; a non-null
        /// value blocks a second start.
        /// </summary>
        private object isoTransaction;

        #endregion

        /// <summary>
        /// These explicit interface members forward to the base implementation, so IECGDevice
        /// callers get the same values and event subscriptions as users of the base class.
        /// </summary>
        string IECGDevice.DeviceName { get { return base.DeviceName; } }
        string IECGDevice.DeviceVersion { get { return base.DeviceVersion; } }
        string IECGDevice.SerialNo { get { return base.SerialNo; } }
        bool IECGDevice.Transmitting { get { return base.Transmitting; } }
        event DeviceErrorDelegate IECGDevice.DeviceError
        {
            add { base.DeviceError += value; }
            remove { base.DeviceError -= value; }
        }
        event ReceiveDataDelegate IECGDevice.ReceiveData
        {
            add { base.ReceiveData += value; }
            remove { base.ReceiveData -= value; }
        }

        /// <summary>
        /// Exposes this library's localized resources to callers.
        /// </summary>
        static public ResourceManager ResourceManager { get { return Properties.Resources.ResourceManager; } }

        /// <summary>
        /// Определяет тип и подтип канала по имени отведения в формате EDF.
        /// </summary>
        /// <param name="leadName">Имя отведения.</param>
        /// <param name="cType">Тип канала.</param>
        /// <param name="cSubType">Подтип канала.</param>
        static public void GetEDFChannelType(string leadName, out CurveType cType, out CurveSubType cSubType)
        {
            // Defaults are set first, so a name that matches no rule leaves both outputs at their
            // default values.
            cType = default(CurveType);
            cSubType = default(CurveSubType);
            // Matching is case-insensitive because the name is uppercased before any test; a null
            // name throws here.
            leadName = leadName.ToUpper();
            // ECG is tested before SPHYGMO, so a name containing both is treated as ECG. The
            // second token after splitting on spaces and underscores picks the subtype: "ecg_avr"
            // becomes "ECG_AVR", its token is "AVR", and the subtype is aVR. An unknown or missing
            // token keeps UndefinedSimpleLead.
            if (leadName.Contains("ECG"))
            {
                cType = CurveType.ECG;
                cSubType = CurveSubType.UndefinedSimpleLead;
                string[] parts = leadName.Split(new char[] { ' ', '_' });
                if (parts.Length > 1)
                    switch (parts[1])
                    {
                        case "I": cSubType = CurveSubType.I; break;
                        case "II": cSubType = CurveSubType.II; break;
                        case "III": cSubType = CurveSubType.III; break;
                        case "AVR": cSubType = CurveSubType.aVR; break;
                        case "AVL": cSubType = CurveSubType.aVL; break;
                        case "AVF": cSubType = CurveSubType.aVF; break;
                        case "V1": cSubType = CurveSubType.V1; break;
                        case "V2": cSubType = CurveSubType.V2; break;
                        case "V3": cSubType = CurveSubType.V3; break;
                        case "V4": cSubType = CurveSubType.V4; break;
                        case "V5": cSubType = CurveSubType.V5; break;
                        case "V6": cSubType = CurveSubType.V6; break;
                        case "V7": cSubType = CurveSubType.V7; break;
                        case "V8": cSubType = CurveSubType.V8; break;
                        case "X": cSubType = CurveSubType.X; break;
                        case "Y": cSubType = CurveSubType.Y; break;
                        case "Z": cSubType = CurveSubType.Z; break;
                        case "D": cSubType = CurveSubType.D; break;
                        case "A": cSubType = CurveSubType.A; break;
                        case "J": cSubType = CurveSubType.J; break;
                        case "MAVR": cSubType = CurveSubType.mavR; break;
                        case "S1": cSubType = CurveSubType.S1; break;
                        case "S2": cSubType = CurveSubType.S2; break;
                        case "S3": cSubType = CurveSubType.S3; break;
                        case "S4": cSubType = CurveSubType.S4; break;
                        case "MPX": cSubType = CurveSubType.MPX; break;
                        case "MPY": cSubType = CurveSubType.MPY; break;
                        case "MPZ": cSubType = CurveSubType.MPZ; break;
                        // Numeric tokens map to the numbered lead subtypes; for example, "ECG 3"
                        // gives Lead3.
                        case "1": cSubType = CurveSubType.Lead1; break;
                        case "2": cSubType = CurveSubType.Lead2; break;
                        case "3": cSubType = CurveSubType.Lead3; break;
                        case "4": cSubType = CurveSubType.Lead4; break;
                        case "5": cSubType = CurveSubType.Lead5; break;
                        case "6": cSubType = CurveSubType.Lead6; break;
                        case "7": cSubType = CurveSubType.Lead7; break;
                        case "8": cSubType = CurveSubType.Lead8; break;
                    }
            }
            else if (leadName.Contains("SPHYGMO"))
            {
                // Sphygmogram names follow the same token rule and keep UndefinedSphygmo when the
                // token is none of the three artery names.
                cType = CurveType.Sphygmogram;
                cSubType = CurveSubType.UndefinedSphygmo;
                string[] parts = leadName.Split(new char[] { ' ', '_' });
                if (parts.Length > 1)
                    switch (parts[1])
                    {
                        case "CAROTID": cSubType = CurveSubType.Carotid; break;
                        case "RADIAL": cSubType = CurveSubType.Radial; break;
                        case "FEMORAL": cSubType = CurveSubType.Femoral; break;
                    }
            }
            else if (leadName == "RESP" || leadName == "RESP BREATH" || leadName == "RESP_BREATH")
            {
                // Respiration needs an exact match with one of three names, so a name such as
                // "RESP CHEST" gets no type.
                cType = CurveType.Respiration;
                cSubType = CurveSubType.UndefinedRespiration;
            }
        }
    }
}

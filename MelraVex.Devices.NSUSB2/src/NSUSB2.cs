using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using MelraVex.DllImportsNS;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;

namespace MelraVex.Devices
{
    /// <summary>
    /// Обработчик данных, полученных из USB-устройства (buffer = null при ошибке)
    /// </summary>
    public delegate void NSUSB2DataHandler(object sender, int pipeNumber, byte[] buffer, int usbBusCounter, USB2DataStatus status);

    /// <summary>
    /// USB-устройство (VID 0xACCA), работающее через драйверы из списка <see cref="Drivers"/>.
    /// В асинхронном режиме данные (DeviceData) передаются через диспетчер потока, из которого
    /// устройство было открыто, либо прямо из потока чтения (DirectDataTransmition).
    /// </summary>
    public class NSUSB2
    {
        public const ushort Melravex_VID = 0xACCA;

        /// <summary>
        /// Драйверы, через которые ищутся устройства (список может дополняться вызывающим кодом)
        /// </summary>
        public static readonly List<UsbDriver> Drivers = new List<UsbDriver> { UsbCommon.EzUsbDriver };

        private const int SendTimeoutMS = 1000;

        private IUsbDevice device;
        private Dispatcher dispatcher;
        private bool directDataTransmition;
        private bool powered;
        private readonly List<NSUSB2AsyncOperation> operations = new List<NSUSB2AsyncOperation>();

        public NSUSB2()
        {
            ServiceInfoSize = 2;
            ServiceInfoLocation = USB2ServiceInfoLocation.Start;
            AutoDecode = true;
            IsoHiSpeedMicroframeStep = 8;
            IsoReadRetryCount = 100;
            IsoBadPacketCountLimit = 100;
        }

        #region Перечисление устройств

        private static IEnumerable<IUsbDevice> AllDevices()
        {
            foreach (UsbDriver driver in Drivers.ToArray())
                foreach (IUsbDevice usbDevice in driver.DevicesEnumerator)
                    yield return usbDevice;
        }

        /// <summary>
        /// Серийный номер: строка iSerialNumber, а при её отсутствии - bcdDevice в десятичном виде
        /// </summary>
        private static string ReadSerialNumber(IUsbDevice usbDevice)
        {
            UsbDeviceDescriptor descriptor = usbDevice.DeviceDescriptor;
            if (descriptor.iSerialNumber > 0)
                return usbDevice.GetStringDescriptor(descriptor.iSerialNumber, UsbLanguageId.EnglishUnitedStates);
            return descriptor.bcdDevice.ToString();
        }

        private static bool Matches(IUsbDevice usbDevice, int pid, string serialNumber, out string deviceSerial)
        {
            deviceSerial = null;
            UsbDeviceDescriptor descriptor = usbDevice.DeviceDescriptor;
            if (descriptor.idVendor != Melravex_VID || (pid != 0 && descriptor.idProduct != pid))
                return false;
            try
            {
                deviceSerial = ReadSerialNumber(usbDevice);
            }
            catch (DeviceErrorException)
            {
                return false;
            }
            return string.IsNullOrEmpty(serialNumber) || deviceSerial == serialNumber;
        }

        /// <summary>
        /// Список подключенных устройств (pid = 0 - любой PID, пустой serial - любой серийный номер)
        /// </summary>
        public static List<NSUSB2DeviceInfo> EnumerateDevices(int pid, string serial)
        {
            List<NSUSB2DeviceInfo> infos = new List<NSUSB2DeviceInfo>();
            foreach (IUsbDevice usbDevice in AllDevices())
                using (usbDevice)
                {
                    string deviceSerial;
                    if (Matches(usbDevice, pid, serial, out deviceSerial))
                        infos.Add(new NSUSB2DeviceInfo(usbDevice.DeviceDescriptor.idProduct, deviceSerial));
                }
            return infos;
        }

        public static List<string> EnumerateSerialNumbers(int pid)
        {
            return EnumerateDevices(pid, "").ConvertAll(info => info.SerialNumber);
        }

        public static string[] EnumSerials(ushort pid)
        {
            return EnumerateSerialNumbers(pid).ToArray();
        }

        /// <summary>
        /// Проверяет, что все указанные устройства подключены к одному USB-контроллеру
        /// (по дереву устройств Windows)
        /// </summary>
        public static bool DevicesCanBeSynchronized(List<ushort> pids, List<string> serials)
        {
            IntPtr root;
            if (CfgMgr32.CM_Locate_DevNode(out root, null, 0) != 0)
                return false;
            using (DeviceNode rootNode = new DeviceNode(root, null))
            {
                List<DeviceNode> nodes = rootNode.Flatten(node => node.Children).ToList();
                string controller = null;
                for (int i = 0; i < pids.Count; i++)
                {
                    DeviceNode node = nodes.FirstOrDefault(n => n.VID == Melravex_VID && n.PID == pids[i] && n.SerialNumber == serials[i]);
                    if (node == null)
                        return false;
                    // Контроллер - первый предок, перечисленный не шиной USB
                    while (node.ParentDevice != null && node.EnumeratorName.ToUpper() == "USB")
                        node = node.ParentDevice;
                    if (controller == null)
                        controller = node.DeviceID;
                    else if (controller != node.DeviceID)
                        return false;
                }
                return true;
            }
        }

        #endregion

        #region Устройство

        public ushort PID { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Открывает (true) устройство с заданными PID и серийным номером или закрывает его (false)
        /// </summary>
        public bool Active
        {
            get { return device != null; }
            set
            {
                if (value == Active) return;
                if (value) Open();
                else Close();
            }
        }

        private void Open()
        {
            IUsbDevice found = null;
            foreach (IUsbDevice usbDevice in AllDevices())
            {
                string deviceSerial;
                if (found == null && Matches(usbDevice, PID, SerialNumber, out deviceSerial))
                    found = usbDevice;
                else
                    usbDevice.Dispose();
            }
            if (found == null)
                throw new NotMalfunctionNsException(new DeviceErrorDescriptor("Устройство не найдено"));

            try
            {
                if (!found.Lock())
                    throw new DeviceIsLockedNsException();
                UsbHelper.SetConfigurationIfSupportedElseGetConfiguration(found, 0);
            }
            catch
            {
                found.Dispose();
                throw;
            }

            device = found;
            if (!directDataTransmition)
                dispatcher = Dispatcher.CurrentDispatcher;
        }

        public void Close()
        {
            if (device == null) return;

            NSUSB2AsyncOperation[] ops;
            lock (operations)
            {
                ops = operations.ToArray();
                operations.Clear();
            }
            foreach (NSUSB2AsyncOperation op in ops)
                op.Stop(true);

            try
            {
                device.Unlock();
            }
            catch (DeviceErrorException)
            {
            }
            device.Dispose();
            device = null;
            dispatcher = null;
            powered = false;
        }

        /// <summary>
        /// Режим прямой передачи данных (событие DeviceData приходит из потока чтения)
        /// </summary>
        public bool DirectDataTransmition
        {
            get { return directDataTransmition; }
            set { directDataTransmition = value; }
        }

        /// <summary>
        /// Выбирает альтернативную установку интерфейса
        /// </summary>
        public void SetInterface(int interfaceIndex, int alternateSetting)
        {
            CheckActive();
            device.CurrentConfiguration.Interfaces[interfaceIndex].SetAlternateSettingThrow(alternateSetting);
        }

        /// <summary>
        /// Признак питания устройства (команда питания устройству не передаётся)
        /// </summary>
        public void DevicePower(bool on)
        {
            CheckActive();
            powered = on;
        }

        /// <summary>
        /// Передаёт байт через первую конечную точку interrupt OUT текущей альтернативной установки
        /// </summary>
        public void SendByte(byte value)
        {
            CheckActive();
            var endpoints = device.CurrentConfiguration.Interfaces[0].CurrentAlternateSetting.Endpoints;
            int pipe = 0;
            while (pipe < endpoints.Count && !(endpoints[pipe] is IUsbEndpointInterruptOut))
                pipe++;

            // Запись идёт в потоке операции; неудачная запись события не устанавливает,
            // поэтому ожидание ограничено по времени
            var writer = new NSUSB2InterruptAsyncWriter(this, pipe, new byte[] { value }, new AutoResetEvent(false));
            if (!writer.CheckEndPoint())
                throw new DeviceInterfaceErrorNsException();
            writer.Start();
            writer.Event.WaitOne(SendTimeoutMS);
        }

        /// <summary>
        /// Запускает изохронное чтение канала; возвращает операцию для StopAsyncReading
        /// </summary>
        public object StartAsyncIsohronousReading(int pipeNumber, int packetsPerURB, int urbPerBuffer, UsbSpeed usbSpeed)
        {
            CheckActive();
            var reader = new NSUSB2IsochronousAsyncReader(this, pipeNumber, packetsPerURB, urbPerBuffer, usbSpeed);
            if (!reader.CheckEndPoint())
                throw new DeviceInterfaceErrorNsException();
            lock (operations)
                operations.Add(reader);
            reader.Start();
            return reader;
        }

        public void StopAsyncReading(object operation)
        {
            NSUSB2AsyncOperation op = operation as NSUSB2AsyncOperation;
            if (op == null) return;
            lock (operations)
                operations.Remove(op);
            op.Stop(true);
        }

        /// <summary>
        /// Событие получения данных в асинхронном режиме
        /// </summary>
        public event NSUSB2DataHandler DeviceData;

        private void OnDeviceData(int pipeNumber, byte[] buffer, int usbBusCounter, USB2DataStatus status)
        {
            NSUSB2DataHandler handler = DeviceData;
            if (handler != null)
                handler(this, pipeNumber, buffer, usbBusCounter, status);
        }

        private void CheckActive()
        {
            if (device == null)
                throw new InvalidOperationNsException();
        }

        #endregion

        #region Внутреннее

        /// <summary>
        /// Длина служебной информации в изохронном пакете
        /// </summary>
        public int ServiceInfoSize { get; set; }

        internal USB2ServiceInfoLocation ServiceInfoLocation { get; set; }

        /// <summary>
        /// Удалять служебную информацию из изохронных пакетов
        /// </summary>
        internal bool AutoDecode { get; set; }

        /// <summary>
        /// Шаг номера микрокадра между пакетами на высокой скорости (1, 2, 4 или 8)
        /// </summary>
        internal int IsoHiSpeedMicroframeStep { get; set; }

        /// <summary>
        /// Число подряд пустых чтений до ошибки DataTimeout
        /// </summary>
        internal int IsoReadRetryCount { get; set; }

        /// <summary>
        /// Число подряд ошибочных пакетов до ошибки
        /// </summary>
        internal int IsoBadPacketCountLimit { get; set; }

        /// <summary>
        /// Конечная точка с индексом pipeNumber текущей альтернативной установки интерфейса 0
        /// </summary>
        internal IUsbEndpoint GetEndPoint(int pipeNumber)
        {
            var endpoints = device.CurrentConfiguration.Interfaces[0].CurrentAlternateSetting.Endpoints;
            return (pipeNumber >= 0 && pipeNumber < endpoints.Count) ? endpoints[pipeNumber] : null;
        }

        /// <summary>
        /// Передаёт полученные данные (копию, т.к. буфер операции используется повторно) событием DeviceData
        /// </summary>
        internal void ProcessAsyncData(NSUSB2AsyncOperation operation, byte[] buffer, int length, int busCounter, USB2DataStatus status)
        {
            byte[] data = null;
            if (status == USB2DataStatus.OK && buffer != null)
            {
                data = new byte[length];
                Buffer.BlockCopy(buffer, 0, data, 0, length);
            }

            Dispatcher d = dispatcher;
            if (directDataTransmition || d == null)
                OnDeviceData(operation.PipeNumber, data, busCounter, status);
            else
                d.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnDeviceData(operation.PipeNumber, data, busCounter, status)));
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;

namespace MelraVex.Devices
{
    /// <summary>
    /// Дескриптор обнаруженного ЭКГ-устройства: по нему ECGDevice.CreateDevice создаёт объект
    /// устройства (тип по имени сборки и класса, конструктор с серийным номером) и переносит в него
    /// параметры подключения.
    /// </summary>
    /// <remarks>Сравнивается по значению: списки дескрипторов двух перечислений сравниваются поэлементно.</remarks>
    public class ECGDeviceDescriptor
    {
        public string AssemblyName { get; private set; }
        public string DeviceType { get; private set; }
        public string SerialNumber { get; private set; }
        public ECGDevicePort Port { get; private set; }
        public long BTAddress { get; private set; }
        public string SerialPortName { get; private set; }
        public string BTServerName { get; set; }

        private ECGDeviceDescriptor(Type type, string serialNumber, ECGDevicePort port)
        {
            AssemblyName = type.Assembly.FullName;
            DeviceType = type.FullName;
            SerialNumber = serialNumber ?? "";
            Port = port;
            SerialPortName = "";
            BTServerName = "";
        }

        /// <summary>
        /// Дескриптор USB-устройства.
        /// </summary>
        /// <param name="hid">Устройство класса HID (порт USB_HID); вызовы в коде передают false.</param>
        public static ECGDeviceDescriptor CreateUSBDeviceDescriptor<T>(string serialNumber, bool hid) where T : IECGDevice
        {
            return ECGDeviceStorage.Register(new ECGDeviceDescriptor(typeof(T), serialNumber, hid ? ECGDevicePort.USB_HID : ECGDevicePort.USB));
        }

        public static ECGDeviceDescriptor CreateNetworkDeviceDescriptor<T>(string serialNumber) where T : IECGDevice
        {
            return ECGDeviceStorage.Register(new ECGDeviceDescriptor(typeof(T), serialNumber, ECGDevicePort.Network));
        }

        public static ECGDeviceDescriptor CreateBluetoothDeviceDescriptor<T>(string serialNumber, long btAddress) where T : IECGDevice
        {
            return ECGDeviceStorage.Register(new ECGDeviceDescriptor(typeof(T), serialNumber, ECGDevicePort.Bluetooth) { BTAddress = btAddress });
        }

        public static ECGDeviceDescriptor CreateBTClientDeviceDescriptor<T>(string serialNumber, long btAddress, string btServerName) where T : IECGDevice
        {
            return ECGDeviceStorage.Register(new ECGDeviceDescriptor(typeof(T), serialNumber, ECGDevicePort.BTClient) { BTAddress = btAddress, BTServerName = btServerName ?? "" });
        }

        public static ECGDeviceDescriptor CreateSerialDeviceDescriptor<T>(string serialNumber, string serialPortName) where T : IECGDevice
        {
            return ECGDeviceStorage.Register(new ECGDeviceDescriptor(typeof(T), serialNumber, ECGDevicePort.Serial) { SerialPortName = serialPortName ?? "" });
        }

        public override bool Equals(object obj)
        {
            ECGDeviceDescriptor d = obj as ECGDeviceDescriptor;
            return d != null && d.AssemblyName == AssemblyName && d.DeviceType == DeviceType && d.SerialNumber == SerialNumber &&
                d.Port == Port && d.BTAddress == BTAddress && d.SerialPortName == SerialPortName && d.BTServerName == BTServerName;
        }

        public override int GetHashCode()
        {
            return (DeviceType + "|" + SerialNumber).GetHashCode() ^ (int)Port;
        }
    }

    /// <summary>
    /// Обнаруженные устройства (в памяти процесса): каждый дескриптор, созданный фабричными методами
    /// ECGDeviceDescriptor, заменяет прежний того же типа, порта и серийного номера.
    /// </summary>
    public static class ECGDeviceStorage
    {
        private static readonly List<ECGDeviceDescriptor> descriptors = new List<ECGDeviceDescriptor>();

        internal static ECGDeviceDescriptor Register(ECGDeviceDescriptor descriptor)
        {
            lock (descriptors)
            {
                descriptors.RemoveAll(d => d.DeviceType == descriptor.DeviceType && d.Port == descriptor.Port && d.SerialNumber == descriptor.SerialNumber);
                descriptors.Add(descriptor);
            }
            return descriptor;
        }

        /// <summary>
        /// Дескриптор устройства типа T на порту port с серийным номером serialNumber, или null.
        /// </summary>
        public static ECGDeviceDescriptor FindDevice<T>(ECGDevicePort port, string serialNumber) where T : IECGDevice
        {
            lock (descriptors)
                return descriptors.Find(d => d.DeviceType == typeof(T).FullName && d.Port == port && d.SerialNumber == serialNumber);
        }

        /// <summary>
        /// Серийные номера обнаруженных устройств типа T на порту port.
        /// </summary>
        public static List<string> FindDeviceSerialNumbers<T>(ECGDevicePort port) where T : IECGDevice
        {
            lock (descriptors)
                return descriptors.FindAll(d => d.DeviceType == typeof(T).FullName && d.Port == port).ConvertAll(d => d.SerialNumber);
        }
    }
}

/*
 * Describes a disposable plugin that exposes its current devices. It raises events when a device
 * connects or disconnects, giving the connection type and serial number, and when an error report
 * is produced.
 */
using System;
using System.Collections.Generic;

namespace CommonPlugin
{
    /// <summary>
    /// Плагин, предоставляющий устройства одного производителя
    /// </summary>
    public interface IPlugin : IDisposable
    {
        ICollection<IDevice> Devices { get; }

        event DeviceConnectedEventHandler DeviceConnected;
        event DeviceDisconnectedEventHandler DeviceDisconnected;
        event ErrorOccuredEventHandler ErrorOccured;
    }

    public delegate void DeviceConnectedEventHandler(object sender, DeviceType type, string serialNumber);
    public delegate void DeviceDisconnectedEventHandler(object sender, DeviceType type, string serialNumber);
    public delegate void ErrorOccuredEventHandler(object sender, string errorReport);
}

/*
 * Declares the transport flags used to choose where devices are looked for, and the callback
 * shapes for supplying custom device descriptors for each transport.
 */
using System;
using System.Collections.Generic;

using MelraVex.MathLib.Filters;
using MelraVex.Curves;
using System.IO.Ports;
using InTheHand.Net.Sockets;
using InTheHand.Net;

namespace MelraVex.Devices
{
  //================================================================================================================================
  //ECGDeviceEnumerator
  [Flags]
  public enum ECGDeviceEnumeratorFlags
  {
    /// <summary>
    /// Each member is one bit, so transports combine with OR; for example, USB | Bluetooth is
    /// 0x0005.
    /// </summary>
    USB = 0x0001,
    Network = 0x0002,
    Bluetooth = 0x0004,
    BTServer = 0x0008,
    Serial = 0x0010,
  }

  public delegate void GetCustomUSBDescriptorsHandler(List<NSUSB2DeviceInfo> devs, List<ECGDeviceDescriptor> descriptors);
  public delegate void GetCustomNetworkDescriptorsHandler(List<IPDeviceInformation> devs, List<ECGDeviceDescriptor> descriptors);
  public delegate void GetCustomBluetoothDescriptorsHandler(List<BluetoothDeviceInfo> devs, List<ECGDeviceDescriptor> descriptors);
  /// <summary>
  /// Only the serial handler receives no device list; it gets just the descriptor list.
  /// </summary>
  public delegate void GetCustomSerialDescriptorsHandler(List<ECGDeviceDescriptor> descriptors);
}

/*
 * Contracts for an acquisition device. IECGDevice covers opening and closing, starting and
 * stopping transmission, resetting filters, and queries about modes and channels. It also holds
 * connection settings for serial, Bluetooth and a server name, and raises events for errors,
 * received data and impedance data. Three smaller interfaces expose radio device setup, battery
 * state and Wi-Fi status, so a caller can test a device for each of these separately.
 */
using System.Collections.Generic;
using MelraVex.Curves;
using MelraVex.Common;

namespace MelraVex.Devices
{
  public delegate void ImpedanceDataDelegate(object sender, ImpedanceDataArgs e);
  public interface IECGDevice
  {
    bool Open();
    void Close();

    bool BeginTransmit();
    void StopTransmit();

    void ResetFilters();

    bool SupportsMonitoringMode(ECGDeviceMonitoringMode mMode); 

    /// <summary>
    /// Two overloads: a break can be queried either by electrode or by curve subtype.
    /// </summary>
    bool IsBreaked(ECGElectrode electrode);

    bool IsBreaked(CurveSubType cType);
    

    int GetChannelsCount();
    DeviceChannelState GetChannelState(int index);

    /// <summary>
    /// Takes an index, not a rate value.
    /// </summary>
    void SetSamplingFrequencyIndex(int index);

    string DeviceName { get; }
    string DisplayName { get; }
    string DeviceVersion { get; }
    string SerialNo { get; }
    ECGDevicePort Port { get; set; }
    ECGDeviceMode Mode { get; set; }
    ECGDeviceMonitoringMode MonitoringMode { get; set; }
    ECGDeviceMonitoringMode[] MonitoringModes { get; }
    
    float SamplingFrequency { get; }
    List<float> SamplingFrequencies { get; }
    bool Active { get; set; }
    bool Transmitting { get; }
    bool DirectDataTransmition { get;set; }

    ECGElectrode[] Electrodes { get; }
    bool[] ElectrodeBreaks { get; }
    bool[] LeadBreaks { get;}
    string SerialPortName { get; set; }
    long BTAddress { get; set; }
    string BTServerName { get; set; }
    event DeviceErrorDelegate DeviceError;
    event ReceiveDataDelegate ReceiveData;
    event ImpedanceDataDelegate ImpedanceData;
  }

  public interface IPSRadioDevice
  {
    bool Setup();
    bool IsTransmitter { get; }
    string Name { get; }
    string SerialNo { get; }
  }

  public interface IBatteryStatus
  {
    bool BatteryActive { get; }
    int BatteryCharge { get; }
  }

  public interface IWiFiStatus
  {
    bool WiFiConnected { get; }
    int WiFiRSSI { get; }
    int WiFiSignalQualityPercent { get; }
  }
}

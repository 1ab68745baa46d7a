/*
 * Shared types for wireless device traffic: a data callback that carries a raw byte buffer, a
 * frequency mode list, two packet headers packed to one-byte alignment, the byte-sized packet type
 * codes that fill those headers, and the command and status codes of a server protocol. Both
 * header structs embed BTECG_PacketType, so the byte width of that enum fixes their layout.
 */
using System.Threading;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace MelraVex.Devices
{
  public delegate void BTDeviceDataHandler(object sender, byte[] buffer);

  /// <summary>
  /// The explicit values do not follow the rate order in the names: the two lowest rates take 5 and
  /// 6, after the highest rate at 4.
  /// </summary>
  public enum BTECG_FrequencyMode
  {
    fm1kHz = 0,
    fm2kHz = 1,
    fm4kHz = 2,
    fm8kHz = 3,
    fm16kHz = 4,
    fm500Hz = 5,
    fm250Hz = 6,
  }

  /// <summary>
  /// Pack = 1 leaves no padding, so this header is 2 bytes: the marker, then the type code.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  public struct BTECG_PacketHeader
  {
    public byte StartMarker;
    public BTECG_PacketType PacketType;
  }

  /// <summary>
  /// Four bytes with no padding: the marker at offset 0, the type at offset 1 and the ushort size
  /// at offset 2.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  public struct BTECG_PacketHeaderWithSize
  {
    public byte StartMarker;
    public BTECG_PacketType PacketType;
    public ushort PacketSize;
  }

  public enum BTECG_PacketType : byte
  {
    WriteWiFiSettings = 0x09,
    ReadWiFiSettings = 0x10,
    ReadWirelessModuleInfo = 0x11,
    SetSamplingFrequency = 0x12,
    SetSerialNumber = 0x13,
    StartMonitoring = 0x14,
    StopMonitoring = 0x15,
    StartRecord = 0x16,
    StopRecord = 0x17,
    WriteDateTime = 0x18,
    ReadDateTime = 0x19,
    StartPacemakerStimulusData = 0x1A,
    StopPacemakerStimulusData = 0x1B,
    ReadSettings = 0x1C,
    WriteSettings = 0x1D,
    StartPacemakerFormData = 0x1E,
    StopPacemakerFormData = 0x1F,
    ResetTemplateToDefault = 0x20,
    ReadStatus = 0x21,
    ECG = 0x24,
    Battery = 0x26,
    Breath = 0x27,
    PacemakerStimulusData = 0x28,
    PacemakerFormData = 0x29,
    DeviceStatus = 0x2A, //Вне алгоритма
    PatientButtonData = 0x2B,
    AccelerometerData = 0x30,
    WiFiSettingsData = 0x31,
    WiFiStatus = 0x32,

    //Только для Escargot
    ECG3Bipolar = 0x4A,
    ECG2BipolarRheo = 0x4B,

    //Device
    EventData = 0x45,
  }

  public enum BTServerCommand : byte
  {
    Connect = 0,
    Disconnect = 1,
    GetServerVersion = 2,
    AreYouHere = 3,

    DiscoverDevices = 4,
    OpenDevice = 5,
    CloseDevice = 6,
    WriteBuffer = 7,
    ReadBuffer = 8,

    ConnectionAborted = 255,
  }

  public enum BTServerCommandStatus : byte
  {
    OK = 0,
    Error = 1,
    Timeout = 2,
  }
}

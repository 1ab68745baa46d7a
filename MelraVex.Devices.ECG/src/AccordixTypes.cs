/*
 * Enumerations for a command protocol: byte-sized command codes with the reply codes grouped at
 * the top of the byte range, one-byte command result codes, and a three-value frequency mode.
 */
using MelraVex.Curves;
using MelraVex.Common;
using MelraVex.MathLib.Common;
using MelraVex.MathLib.Filters;

namespace MelraVex.Devices
{
  /// <summary>
  /// The underlying type is byte, so each code fits in one byte. Request codes run upward from
  /// 0x00, while reply codes sit at 0xFD to 0xFF.
  /// </summary>
  public enum AccordixCommand : byte
  {
    ReadDeviceInformation = 0x00,
    ReadDeviceStatus = 0x01,    
    ReadComponentsStatus = 0x02,
    ImpedanceMode = 0x03,
    MonitoringMode = 0x04,

    ReadStatistics = 0x06,

    FlashRead = 0x07,
    FlashWrite = 0x08,

    I2CRead = 0x09,
    I2CWrite = 0x0A,

    BootloaderMode = 0x0B,
    FirmwareUpdateMode = 0x0C,
    FirmwareWrite = 0x0D,
    FirmwareRead = 0x0E,

    //Ответ
    ImpedanceData = 0xFD,
    Error = 0xFE,
    MonitoringData = 0xFF,
  }

  public enum AccordixCommandResult : byte
  {
    OK = 0x00,
    WrongCommandCode = 0x01,
    WrongCommandDataSize = 0x02,
    WrongCommandData = 0x03,
    WrongDeviceStateForCommand = 0x04,
    HardwareError = 0x05,
    ProtocolNotSupported = 0x06,
    Busy = 0x07,
  }

  public enum AccordixFrequencyMode
  {
    F250 = 0,
    F500 = 1,
    F1000 = 2,
  }
}

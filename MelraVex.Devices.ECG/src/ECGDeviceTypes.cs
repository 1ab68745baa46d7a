/*
 * Enumerations for a device's operating mode, its connection port and its electrodes, plus
 * internal 16-bit constants keyed by device model.
 */
using MelraVex.MathLib.Filters;

using MelraVex.Curves;
using MelraVex.MathLib.Common;

namespace MelraVex.Devices
{
  public enum ECGDeviceMode
  {
    Monitoring = 0,
    Programming = 1,
  }

  public enum ECGDevicePort
  {
    None = 0,
    USB = 1,
    Bluetooth = 2,
    Serial = 3,
    BTClient = 4,
    Network = 5,
    USB_HID = 6,
  }

  /// <summary>
  /// Byte-sized, with 18 electrodes numbered 0 to 17 without gaps.
  /// </summary>
  public enum ECGElectrode : byte
  {
    N = 0,
    R = 1,
    L = 2,
    F = 3,
    G = 4,
    Y = 5,
    P = 6,
    W = 7,
    B = 8,
    Br = 9,
    C1 = 10,
    C2 = 11,
    C3 = 12,
    C4 = 13,
    C5 = 14,
    C6 = 15,
    C7 = 16,
    C8 = 17,
  }

  /// <summary>
  /// Fourteen ushort constants, all distinct, so any value maps back to at most one name.
  /// </summary>
  internal static class ECGDeviceUSBPIDs
  {
    public const ushort PID_Escargot = 0x7001;
    public const ushort PID_PS12 = 0x8400;
    public const ushort PID_PS12E = 0x8430;
    public const ushort PID_PS8 = 0x8410;
    public const ushort PID_PS8M = 0x8412;
    public const ushort PID_PS8MV = 0x8413;
    public const ushort PID_PS8V = 0x8411;
    public const ushort PID_PSRadio = 0x8421;
    public const ushort PID_PSRadioV = 0x8425;
    public const ushort PID_Polygraph = 0x8909;
    public const ushort PID_VNSMicro = 0x8701;
    public const ushort PID_VNSMicroM = 0x8704;
    public const ushort PID_VNSRhythm = 0x8702;
    public const ushort PID_VNSRhythmM = 0x8705;
  }
}

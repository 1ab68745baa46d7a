/*
 * Byte-sized codes for monitoring modes: Unknown is 0x00, and every other mode is numbered
 * consecutively from 0x01 to 0x0F.
 */
using MelraVex.MathLib.Filters;

using MelraVex.Curves;
using MelraVex.MathLib.Common;

namespace MelraVex.Devices
{
  public enum ECGDeviceMonitoringMode : byte
  {
    Unknown = 0x00,
    ECG = 0x01,
    ECG_Frank = 0x02,
    ECG_Nehb = 0x03,
    ECG_SPHG4 = 0x04,
    PS12_PHCG_SPHG = 0x05,
    PS12_PHCG_SPHG_SEISMO = 0x06,
    PS12_ECG_Breath = 0x07,
    Impedance = 0x08,
    EMG = 0x09,
    ECG_Cabrera = 0x0A,
    ECG_SlopakPartilla = 0x0B,
    ECG_McFeeParungao = 0x0C,
    DirectChannels = 0x0D,
    ECG_3_Bipolar = 0x0E,
    ECG_2_Bipolar_Rheo = 0x0F,
  }
}

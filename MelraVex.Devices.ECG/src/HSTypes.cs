/*
 * Packed layouts for impedance readings, impedance calibration data and a flash read reply header,
 * plus break flags for two channels.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Text;

using MelraVex.Curves;
using MelraVex.Common;
using MelraVex.MathLib.Common;
using MelraVex.MathLib.Filters;

namespace MelraVex.Devices
{
  /// <summary>
  /// One bit for each channel polarity; for example, CH1Pos | CH2Neg is 0x0009.
  /// </summary>
  [Flags]
  public enum HSBreaks : ushort
  {
    CH1Pos = 0x0001,
    CH1Neg = 0x0002,
    CH2Pos = 0x0004,
    CH2Neg = 0x0008
  }

  /// <summary>
  /// Eight four-byte measurements, 32 bytes in total.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  struct HSImpedanceData
  {
    public ImpedanceMeasureData D1p;
    public ImpedanceMeasureData D1n;

    public ImpedanceMeasureData D2p;
    public ImpedanceMeasureData D2n;

    public ImpedanceMeasureData Com1p;
    public ImpedanceMeasureData Com1n;

    public ImpedanceMeasureData Com2p;
    public ImpedanceMeasureData Com2n;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  struct HSImpedanceCalibrationData
  {
    public byte Version;
    /// <summary>
    /// Each array marshals inline as exactly 8 shorts, so the struct spans 1 + 16 + 16 + 2 = 35
    /// bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public short[] CoeffsZero;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public short[] Coeffs100k;
    public ushort CS;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  struct HSFlashReadParamsAnswerHeader
  {
    public AccordixCommandResult Result;
    public ushort Offset;
    public ushort Size;
  }
}

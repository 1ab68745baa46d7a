/*
 * Packed layouts for a radio device: a four-byte flash identifier, a date and time with one byte
 * per field, a block of internal counters and settings, and a decoded flash block. Also defines
 * the channel enumeration.
 */
using System;
using System.Runtime.InteropServices;
using MelraVex.MathLib.Filters;
using MelraVex.Curves;
using MelraVex.Common;
using MelraVex.MathLib.Common;

namespace MelraVex.Devices
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct PSRadioFlashID
  {
    public byte MakerCode;
    public byte DeviceCode;
    public byte Code_1;
    public byte Code_2;
  };

  /// <summary>
  /// The members have no explicit values, so they take 0 to 7 in declaration order; inserting a
  /// member renumbers every member after it.
  /// </summary>
  public enum PSRadioChannel : byte
  {
    C_903_37,
    C_906_37,
    C_907_87,
    C_909_37,
    C_912_37,
    C_915_37,
    C_919_87,
    C_921_37
  }

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct PSRDateTime
  {
    internal byte Second;
    internal byte Minute;
    internal byte Hour;
    internal byte Day;
    internal byte Month;
    internal byte DayOfWeek;
    /// <summary>
    /// Each field is one byte, so Year holds 0 to 255 and the struct is 7 bytes.
    /// </summary>
    internal byte Year;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct PSRInternalData
  {
    internal uint PhaseBitCount;
    internal uint NoSyncBlockCount;
    internal uint SerNum;
    internal uint SerNumOld;
    internal uint SerNumNew;
    internal uint ChannelNumber;
    internal uint ChannelNumberOld;
    internal uint ChannelNumberNew;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct PSRDecodedFlashBlock
  {
    internal Int32 Status;
    internal Int32 Reserved;
    internal Int32 FreqInfo;
    internal Int32 Second;
    internal Int32 Minute;
    internal Int32 Hour;
    internal Int32 Day;
    internal Int32 Month;
    internal Int32 DayOfWeek;
    internal Int32 Year;
    /// <summary>
    /// Marshals inline as 21504 Int32 values (86016 bytes) after the 40-byte header, giving 86056
    /// bytes per block.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21504)]
    internal Int32[] Data;
  }
}

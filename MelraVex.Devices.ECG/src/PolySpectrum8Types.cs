/*
 * A layout for the block read from PROM, and a four-value frequency mode.
 */
using MelraVex.MathLib.Filters;
using MelraVex.MathLib.Common;
using MelraVex.Curves;
using System.IO.Ports;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using MelraVex.Common;

namespace MelraVex.Devices
{
  /// <summary>
  /// Структура для информации, считываемой из PROM
  /// </summary>
  internal struct PS8InfoBlock
  {
    /// <summary>
    /// This struct has no StructLayout attribute, so default alignment adds a padding byte after
    /// each byte field that precedes a ushort, making the marshalled size 8 rather than 6.
    /// </summary>
    internal byte Header;
    internal ushort DeviceNumber;
    internal byte DeviceVersion;
    internal ushort Reserved;
  }

  public enum PS8MFrequencyMode
  {
    F500 = 0,
    F1000 = 1,
    F2000 = 2,
    F4000 = 3,
  }
}

/*
 * A packed five-byte packet prefix (a 16-bit counter, then single-byte state, receive level and
 * data size), plus a two-value frequency mode.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO.Ports;
using MelraVex.MathLib.Filters;
using MelraVex.MathLib.Common;
using MelraVex.Curves;
using InTheHand.Net.Sockets;
using InTheHand.Net;
using MelraVex.Common;

namespace MelraVex.Devices
{
  /// <summary>
  /// Структура пакета, пересылаемого по USB
  /// </summary>

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct PACKET_PREFIX
  {
    internal ushort USBBusCounter;
    internal byte State;
    internal byte ReceiveLevel;
    internal byte DataSize;
  };

  public enum PS12EFrequencyMode
  {
    F2k = 0,
    F10k = 1,
  }
}

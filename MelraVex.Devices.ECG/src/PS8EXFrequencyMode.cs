/*
 * Three frequency mode values, numbered 0 to 2.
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
  public enum PS8EXFrequencyMode
  {
    F250 = 0,
    F500 = 1,
    F1000 = 2,
  }
}

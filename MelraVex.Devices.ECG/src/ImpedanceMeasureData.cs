/*
 * One impedance measurement stored as two packed 16-bit values, 4 bytes in all.
 */
using System.Runtime.InteropServices;

using MelraVex.Curves;
using MelraVex.Common;
using MelraVex.MathLib.Common;
using MelraVex.MathLib.Filters;

namespace MelraVex.Devices
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  struct ImpedanceMeasureData
  {
    public short Sin;
    public short Cos;
  }
}

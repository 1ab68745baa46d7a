/*
 * A byte-sized frequency mode with two values, 0 and 1.
 */
using MelraVex.MathLib.Filters;
using MelraVex.Curves;
using System.Windows.Forms;
using MelraVex.Common;
using MelraVex.MathLib.Common;

namespace MelraVex.Devices
{
  public enum PSRadioFreqMode : byte
  {
    Freq_250 = 0,
    Freq_500 = 1,
  }
}

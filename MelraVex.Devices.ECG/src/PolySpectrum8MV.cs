/*
 * A PolySpectrum8M variant that differs in the USB product ID it uses for enumerating serial
 * numbers and sets in each constructor, and in the resource string it returns as its name.
 */
using MelraVex.Common;

namespace MelraVex.Devices
{
  public class PolySpectrum8MV : PolySpectrum8M
  {
    public new static string[] GetSerialNumbers()
    {
      return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS8MV);
    }

    #region CTor

    public PolySpectrum8MV()
    {
      PID = ECGDeviceUSBPIDs.PID_PS8MV;
    }

    public PolySpectrum8MV(string serialNo) : base(serialNo)
    {
      PID = ECGDeviceUSBPIDs.PID_PS8MV;
    }

    #endregion

    #region Overrides

    public override string GetName()
    {
      return Properties.Resources.str_PolySpectrum8V;
    }

    #endregion

  }
}

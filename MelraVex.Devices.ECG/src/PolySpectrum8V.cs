using MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    /// Вариант PolySpectrum-8 с PID 0x8411: декодирование то же, отличаются PID и название.
    /// </summary>
    public class PolySpectrum8V : PolySpectrum8
    {
        public new static string[] GetSerialNumbers()
        {
            return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS8V);
        }

        public PolySpectrum8V()
        {
            PID = ECGDeviceUSBPIDs.PID_PS8V;
        }

        public PolySpectrum8V(string serialNo) : base(serialNo)
        {
            PID = ECGDeviceUSBPIDs.PID_PS8V;
        }

        public override string GetName()
        {
            return Resources.str_PolySpectrum8V;
        }
    }
}

/*
 * Reports the power supply period as a float, behind an Enabled switch.
 */
namespace MelraVex.Devices
{
    public interface IPowerSupplyPeriod
    {
        float GetSupplyPeriod();
        bool Enabled { get; set; }
    }
}

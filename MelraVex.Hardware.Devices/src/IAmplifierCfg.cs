/*
 * Minimal amplifier configuration contract with a single debug validation returning a string.
 */
namespace MelraVex.Hardware.Devices
{
    public interface IAmplifierCfg
    {
        string Dbg_Validate();
    }
}

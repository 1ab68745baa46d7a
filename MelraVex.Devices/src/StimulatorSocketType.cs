/*
 * Output socket kinds returned by IStimulator.GetCurrentOutSocketType; Unknown is 0.
 */
namespace MelraVex.Devices
{
    public enum StimulatorSocketType
    {
        Unknown = 0,
        DIN = 1,
        TouchProof = 2,
    }
}

/*
 * Stimulus output error codes, with Normal as zero and Unknown last.
 */
namespace MelraVex.Devices
{
    public enum StimulusErrorCode
    {
        Normal = 0,
        Abnormal = 1,
        Break = 2,
        ShortCircuit = 3,
        Unknown = 4
    }
}

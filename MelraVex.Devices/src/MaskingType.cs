/*
 * Two masking modes: relative to the stimulus, or an absolute value.
 */
namespace MelraVex.Devices
{
    public enum MaskingType
    {
        StimulusRelative,
        AbsoluteValue
    }
}

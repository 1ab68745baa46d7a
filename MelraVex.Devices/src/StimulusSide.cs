/*
 * Stimulation side used by GetSide and SetSide; Both is 3, a value separate from Left and Right.
 */
namespace MelraVex.Devices
{
    public enum StimulusSide
    {
        Unknown = 0,
        Left = 1,
        Right = 2,
        Both = 3
    }
}

namespace MelraVex.Devices
{
    /// <summary>
    /// Unknown is 3, not 0, so a default value means Plus.
    /// </summary>
    public enum StimulusPolarity
    {
        Plus = 0,
        Minus = 1, //PlusMinus is never changed, usually depends on stimuus number
        PlusMinus = 2,
        Unknown = 3,
        Biphasic = 4,
        BiphasicInverse = 5
    }
}

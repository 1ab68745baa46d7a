/*
 * Headphone, insert, bone and loudspeaker models, each with an explicit integer from 0 through 13,
 * so every model keeps a fixed value; Unknown is -1 rather than 0.
 */
namespace MelraVex.Devices
{
    public enum PhoneType
    {
        Unknown = -1,
        TA01 = 0,
        TDH39 = 1,
        BeyerdynamicDT48 = 2,
        EAR_5A_50Ohm = 3,
        EAR_3A_300_Ohm = 4,
        EAR_3A_10_Ohm = 5,
        HDA280 = 6,
        BoneVibrator = 7,
        LoudSpeakerBinaural0 = 8,
        LoudSpeakerMonaural0 = 9,
        HDA200 = 10,
        ER2 = 11,
        EAR_3A_50_Ohm = 12,
        BoneVibratorAmplified = 13,
    }
}

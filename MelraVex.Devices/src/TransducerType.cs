/*
 * Transducer categories numbered 0 through 4, with External set apart at 10.
 */
namespace MelraVex.Devices
{
    public enum TransducerType
    {
        Headphones = 0,
        InsertPhones = 1,
        BoneVibrator = 2,
        Loudspeaker = 3,
        BoneVibratorAmp = 4,
        External = 10
    }
}

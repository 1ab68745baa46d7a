namespace MelraVex.Devices
{
    /// <summary>
    /// Вид слухового стимула (по видам стимулов калибровки, AudioCalibrationData)
    /// </summary>
    public enum AudioStimulusType
    {
        Click,
        Chirp,
        ToneBurst,
        PureTone,
        WhiteNoise,
        NBChirp,
        ASSRChirp,
        NarrowBandNoise
    }
}

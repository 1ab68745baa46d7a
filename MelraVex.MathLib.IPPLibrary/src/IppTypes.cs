namespace MelraVex.MathLib.IPPLibrary
{
    /// <summary>
    /// Status returned by every IPP entry point; zero is success, negative values are errors.
    /// </summary>
    public enum IppStatus
    {
        NoErr = 0,
        ippStsNoErr = 0,
        ippStsSizeErr = -6,
        ippStsNullPtrErr = -8
    }

    /// <summary>
    /// Normalisation of the Fourier transforms (IPP_FFT_* values).
    /// </summary>
    public enum FourierTransformFlag
    {
        DivFwdByN = 1,
        DivInvByN = 2,
        DivBySqrtN = 4,
        NoDivByAny = 8
    }
}

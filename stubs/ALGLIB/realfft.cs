// Stand-in for ALGLIB (free edition) realfft: only the entry point that MelraVex.Hardware.Devices AmplifierControl calls,
// written from its callers: a radix-2 complex FFT with ALGLIB's packing of the real spectrum.
using System;

/// <summary>
/// Real FFT of tnn points (a power of two), in place.
/// Forward: a[0] = F(0), a[1] = F(tnn/2), a[2k], a[2k+1] = Re, Im of F(k) for 0 &lt; k &lt; tnn/2,
/// where F(k) = sum a[j] exp(-2 pi i j k / tnn). Inverse takes the same packing and divides by tnn.
/// </summary>
public class realfft
{
    public static void realfastfouriertransform(ref double[] a, int tnn, bool inversefft)
    {
        if (a == null) throw new ArgumentNullException(nameof(a));
        if (tnn < 1 || (tnn & (tnn - 1)) != 0 || tnn > a.Length) throw new ArgumentOutOfRangeException(nameof(tnn));
        if (tnn == 1) return;

        int half = tnn / 2;
        var re = new double[tnn];
        var im = new double[tnn];
        if (!inversefft)
        {
            Array.Copy(a, re, tnn);
            fft(re, im, -1);
            a[0] = re[0];
            a[1] = re[half];
            for (int k = 1; k < half; k++)
            {
                a[2 * k] = re[k];
                a[2 * k + 1] = im[k];
            }
        }
        else
        {
            re[0] = a[0];
            re[half] = a[1];
            for (int k = 1; k < half; k++)
            {
                re[k] = re[tnn - k] = a[2 * k];
                im[k] = a[2 * k + 1];
                im[tnn - k] = -a[2 * k + 1];
            }
            fft(re, im, 1);
            for (int j = 0; j < tnn; j++)
                a[j] = re[j] / tnn;
        }
    }

    /// <summary>
    /// Iterative radix-2 FFT; sign = -1 forward, +1 inverse (unscaled).
    /// </summary>
    private static void fft(double[] re, double[] im, int sign)
    {
        int n = re.Length;
        for (int i = 1, j = 0; i < n; i++)
        {
            int bit = n >> 1;
            for (; (j & bit) != 0; bit >>= 1) j ^= bit;
            j ^= bit;
            if (i < j)
            {
                double t = re[i]; re[i] = re[j]; re[j] = t;
                t = im[i]; im[i] = im[j]; im[j] = t;
            }
        }
        for (int len = 2; len <= n; len <<= 1)
        {
            double angle = sign * 2 * Math.PI / len;
            double wRe = Math.Cos(angle), wIm = Math.Sin(angle);
            for (int start = 0; start < n; start += len)
            {
                double uRe = 1, uIm = 0;
                for (int k = 0; k < len / 2; k++)
                {
                    int p = start + k, q = p + len / 2;
                    double vRe = re[q] * uRe - im[q] * uIm, vIm = re[q] * uIm + im[q] * uRe;
                    re[q] = re[p] - vRe; im[q] = im[p] - vIm;
                    re[p] += vRe; im[p] += vIm;
                    double nRe = uRe * wRe - uIm * wIm;
                    uIm = uRe * wIm + uIm * wRe;
                    uRe = nRe;
                }
            }
        }
    }
}

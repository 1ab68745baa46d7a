/*
 * Designs Butterworth IIR filters. A normalised low-pass prototype is built as a rational
 * function, and Filter_Designing maps it to the z-domain using the type, Alpha and Gamma held in
 * ButterworthIIRF_Params. The GetParams methods validate frequencies and gains, choose the
 * prototype order and the prototype frequency that gives the requested cutoff gain, and let
 * Filter_Designing fill Alpha and Gamma. The GetCoefficients methods chain parameters, transform
 * and coefficient extraction into numerator and denominator arrays. The _Standard variants supply
 * Filter_Designing.StandardCutoffGain, and the reject variant lifts the response floor to a chosen
 * gain.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Holds the filter type, the prototype order N, and the Alpha and Gamma values filled by
    /// Filter_Designing. Correctness holds when N is positive and Alpha lies in (-1, 1].
    /// </summary>
    public struct ButterworthIIRF_Params
    {
        public FilterType Type;

        public int N;
        public double Gamma;
        public double Alpha;

        public bool Correctness
        {
            get { return N > 0 && -1.0 < Alpha && Alpha <= 1.0; }
        }

    }

    /// <summary>
    /// Построение ФНЧ-прототипа фильтра Баттерворта, а также структурных параметров цифровых IIR-фильтров
    /// </summary>
    public class ButterworthIIRF_Designing
    {
        /// <summary>
        /// Функция построения ФНЧ-прототипа фильтра Баттерворта в Z - области.
        /// Функция вычисляет утроенный квадрат модуля АЧХ прототипа фильтра на заданной круговой частоте при и заданном порядке.
        /// </summary>
        /// <param name="n">Порядок фильтра (n>=1).</param>
        /// <param name="level">Уровень сигнала в полосе заграждения (защитный уровень) (0 < [level] < 1).</param>
        /// <returns>Обратная часть значения утроенного квадрата модуля АЧХ фильтра на круговой частоте [wCutoff]</returns>
        public static double Prototype_SqrAFC_Arg(int n, double level)
        {
            // Solves the Butterworth squared magnitude 1 / (1 + w^(2n)) = level for w, giving w =
            // (1/level - 1)^(1/(2n)). For example, n = 1 and level = 0.2 give w = 4^0.5 = 2, and 1
            // / (1 + 4) = 0.2.
            return Math.Pow(1 / level - 1, 0.5 / n);
        }

        /// <param name="n">Порядок фильтра (n>=1).</param>
        /// <param name="level">Уровень сигнала в полосе заграждения (защитный уровень) (0 < [level] < 1).</param>
        public static double Prototype_AFC_Arg(int n, double level)
        {
            // Here level is a magnitude, so it is squared first. For example, n = 1 and level 0.5
            // give 0.25, then w = 3^0.5 ≈ 1.732, and 1 / (1 + 3) = 0.25.
            return Prototype_SqrAFC_Arg(n, level * level);
        }

        /// <summary>
        /// Вычисление дробно-рациональной ФПЧ ФНЧ-прототипа фильтра Баттерворта.
        /// </summary>
        /// <param name="n">Порядок фильтра (n>=1).</param>
        /// <returns>ФПЧ прототипа фильтра Баттерворта в Z - области.</returns>
        public static FractionallyRationalFunction Prototype_TransferFunction(int n)
        {
            if (n <= 0) throw new Exception();

            double Pi = Math.PI;
            EntireRationalFunction Num = 1.0;
            EntireRationalFunction Den = 1.0;
            EntireRationalFunction Temp = new EntireRationalFunction(new double[] { 1, 0, 1 });
            // Each of the n / 2 passes reuses Temp {1, b, 1} and changes only its middle
            // coefficient before multiplying it into Den.
            for (int iO = 0; iO < (n >> 1); iO++)
            {
                // b = -2cos(π(0.5 + (k + 0.5)/n)) is positive for every k in range. For example, n
                // = 2 and k = 0 give -2cos(3π/4) ≈ 1.4142, and n = 3 and k = 0 give -2cos(2π/3) =
                // 1.
                Temp[1] = -2 * Math.Cos(Pi * (0.5 + (iO + 0.5) / n));
                Den *= Temp;
            }
            // An odd order adds the single factor {1, 1}, so n = 3 yields {1, 1, 1} times {1, 1}.
            if ((n & 1) == 1)
            {
                Temp = new EntireRationalFunction(new double[] { 1, 1 });
                Den *= Temp;
            }
            // The divisions scale each polynomial so that its index-0 coefficient is 1.
            Num /= Num[0];
            Den /= Den[0];
            return new FractionallyRationalFunction(Num, Den);
        }

        /// <summary>
        /// Вычисление дробно-рациональной ФПЧ цифрового фильтра Баттерворта.
        /// </summary>
        /// <param name="filterParams">Структура с параметрами для вычисления ФПЧ фильтра Баттерворта.</param>
        /// <returns>ФПЧ цифового фильтра Баттерворта в Z - области.</returns>
        public static FractionallyRationalFunction ZTransform(ButterworthIIRF_Params filterParams)
        {
            FractionallyRationalFunction TransForm = Prototype_TransferFunction(filterParams.N);
            return Filter_Designing.PrototypeToZTramsform(TransForm, filterParams.Type, filterParams.Alpha, filterParams.Gamma);
        }




        public static ButterworthIIRF_Params GetParams_1(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency, double cutoffGain)
        {
            // Accepts only LF or HF. Order, pass count and sampling rate must be positive, the
            // cutoff must lie strictly between 0 and half the sampling rate, and cutoffGain must
            // lie in (0, 1). Writing the last test as !(cutoffGain < 1.0) also rejects NaN.
            if (!(((type == FilterType.LF) || (type == FilterType.HF)) && (0 < order && 0 < countOfPasses && samplingRate > 0 && 0 < cutoffFrequency && cutoffFrequency < 0.5 * samplingRate && 0 < cutoffGain))
                || !(cutoffGain < 1.0)
               )
            {
                throw new Exception("Недопустимые значения параметров!");
            }
            ButterworthIIRF_Params result;
            result = new ButterworthIIRF_Params();
            result.Type = type;
            var n = order;
            result.N = n;
            // The gain is spread over the passes: cutoffGain^(2/passes) is the squared per-pass
            // level. For example, gain 0.5 over 2 passes gives squared level 0.5, and with n = 2
            // that makes WCutoff = 1^(1/4) = 1.
            var WCutoff = Prototype_SqrAFC_Arg(n, Math.Pow(cutoffGain, 2d / countOfPasses));
            // The cutoff is passed as a fraction of the sampling rate, below 0.5. Alpha and Gamma
            // are written straight into the result fields by ref.
            Filter_Designing.GetSubstituteParams_1(type, WCutoff, cutoffFrequency / samplingRate, ref result.Alpha, ref result.Gamma);
            return result;
        }
        public static ButterworthIIRF_Params GetParams_1(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain)
        {
            if (!(((type == FilterType.Band) || (type == FilterType.Reject)) && (0 < order && 0 < countOfPasses && samplingRate > 0 && 0 < cutoffFrequencyL && cutoffFrequencyL < cutoffFrequencyH && cutoffFrequencyH < 0.5 * samplingRate && 0 < cutoffGain))
                || !(cutoffGain < 1.0)
               )
            {
                throw new Exception("Недопустимые значения параметров!");
            }
            ButterworthIIRF_Params result;
            result = new ButterworthIIRF_Params();
            result.Type = type;
            // The prototype order is half the requested order rounded up, so order 5 gives 3 and
            // order 4 gives 2.
            var n = (order + 1) >> 1;
            result.N = n;
            var WCutoff = Prototype_SqrAFC_Arg(n, Math.Pow(cutoffGain, 2d / countOfPasses));
            Filter_Designing.GetSubstituteParams_1(type, WCutoff, cutoffFrequencyL / samplingRate, cutoffFrequencyH / samplingRate, ref result.Alpha, ref result.Gamma);
            return result;
        }
        public static ButterworthIIRF_Params GetParams_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
        {
            // The centre frequency and bandwidth are each checked against half the sampling rate
            // on their own; nothing compares the two with each other.
            if (!(((type == FilterType.Band) || (type == FilterType.Reject)) && (0 < order && 0 < countOfPasses && samplingRate > 0 && 0 < centerFrequency && centerFrequency < 0.5 * samplingRate && 0 < bandWidth && bandWidth < 0.5 * samplingRate && 0 < cutoffGain))
                || !(cutoffGain < 1.0)
                )
            {
                throw new Exception("Недопустимые значения параметров!");
            }
            ButterworthIIRF_Params result;
            result = new ButterworthIIRF_Params();
            result.Type = type;
            var n = (order + 1) >> 1;
            result.N = n;
            var WCutoff = Prototype_SqrAFC_Arg(n, Math.Pow(cutoffGain, 2d / countOfPasses));
            Filter_Designing.GetSubstituteParams_2(type, WCutoff, centerFrequency / samplingRate, bandWidth / samplingRate, ref result.Alpha, ref result.Gamma);
            return result;
        }


        public static double[][] GetCoefficients(ButterworthIIRF_Params filterParams)
        {
            var TransForm = ZTransform(filterParams);
            // Index 0 holds the numerator coefficients and index 1 the denominator coefficients.
            double[][] result = new double[2][];
            result[0] = TransForm.Numerator.GetCoeffs();
            result[1] = TransForm.Denominator.GetCoeffs();
            return result;
        }

        public static double[][] GetCoefficients(FractionallyRationalFunction zTransform)
        {
            double[][] result = new double[2][];
            result[0] = zTransform.Numerator.GetCoeffs();
            result[1] = zTransform.Denominator.GetCoeffs();
            return result;
        }

        public static double[][] GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency)
        {
            return GetCoefficients_1(type, order, countOfPasses, samplingRate, cutoffFrequency, Filter_Designing.StandardCutoffGain);
        }

        public static double[][] GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH)
        {
            return GetCoefficients_1(type, order, countOfPasses, samplingRate, cutoffFrequencyL, cutoffFrequencyH, Filter_Designing.StandardCutoffGain);
        }

        public static double[][] GetCoefficients_2_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth)
        {
            return GetCoefficients_2(type, order, countOfPasses, samplingRate, centerFrequency, bandWidth, Filter_Designing.StandardCutoffGain);
        }

        public static double[][] GetCoefficients_3_Reject_Standard(int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth)
        {
            return GetCoefficients_3_Reject(order, countOfPasses, samplingRate, centerFrequency, centerFrequencyGain, bandWidth, Filter_Designing.StandardCutoffGain);
        }


        public static double[][] GetCoefficients_1(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency, double cutoffGain)
        {
            return GetCoefficients(GetParams_1(type, order, countOfPasses, samplingRate, cutoffFrequency, cutoffGain));
        }

        public static double[][] GetCoefficients_1(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain)
        {
            return GetCoefficients(GetParams_1(type, order, countOfPasses, samplingRate, cutoffFrequencyL, cutoffFrequencyH, cutoffGain));
        }

        public static double[][] GetCoefficients_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
        {
            return GetCoefficients(GetParams_2(type, order, countOfPasses, samplingRate, centerFrequency, bandWidth, cutoffGain));
        }

        public static double[][] GetCoefficients_3_Reject(int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth, double cutoffGain)
        {
            // a2 and the centre gain g sum to 1, so the result a2·H + g equals g wherever H is 0
            // and stays 1 wherever H is 1. For example, g = 0.1 and H = 0.5 give 0.9 · 0.5 + 0.1 =
            // 0.55.
            double a2 = 1 - centerFrequencyGain;
            var FilterParams = GetParams_2(FilterType.Reject, order, countOfPasses, samplingRate, centerFrequency, bandWidth, cutoffGain);
            var TransForm = ZTransform(FilterParams);
            TransForm = a2 * TransForm + centerFrequencyGain;
            double[][] result = new double[2][];
            result[0] = TransForm.Numerator.GetCoeffs();
            result[1] = TransForm.Denominator.GetCoeffs();
            return result;
        }
    }
}

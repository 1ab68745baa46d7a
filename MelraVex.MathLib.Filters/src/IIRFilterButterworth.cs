using System;
namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс для реализации фильтра Баттерворта
    /// </summary>
    public class IIRFilterButterworth:IIRFilter
    {
        /// <summary>
        /// конструктор класса
        /// </summary>
        /// <param name="cutoffFrequency">частота среза</param>
        /// <param name="samplingRate">частота дискретизации</param>
        /// <param name="order">порядок</param>
        /// <param name="filterType">тип фильтра</param>
        public IIRFilterButterworth(float cutoffFrequency, float samplingRate, int order, FilterType filterType)
            : base()
        {
            // The gain at the cutoff is sqrt(0.5), which is the −3 dB point, with a single pass.
            double[][] coefficients = ButterworthIIRF_Designing.GetCoefficients_1(filterType, order, 1, samplingRate, cutoffFrequency, Filter_Designing.StandardCutoffGain);

            Create(coefficients);
        }
    }

    /// <summary>
    /// Класс для реализации фильтров первого порядка 
    /// </summary>
    public class IIRFilterFirstOrder : IIRFilterButterworth
    {
        /// <summary>
        ///конструктор класса 
        /// </summary>
        /// <param name="cutoffFrequency">частота среза</param>
        /// <param name="samplingRate">частота дискретизации</param>
        /// <param name="type">тип фильтра</param>
        public IIRFilterFirstOrder(float cutoffFrequency, float samplingRate, FilterType type)
            : base(cutoffFrequency, samplingRate, 1, type)
        {
        }
    }

    /// <summary>
    /// Класс для реализации подавляющего фильтра второго порядка
    /// </summary>
    public class IIRFilterRejector: IIRFilter
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="center">центр подавления</param>
        /// <param name="width">ширина подавления</param>
        /// <param name="samplingRate">частота дискретизации</param>
        public IIRFilterRejector(float center, float width, float samplingRate)
            : base()
        {
            double w0 = 2 * Math.PI * center / samplingRate;
            // w1 is half the angular width of the notch. tan(w1) sets the bandwidth term of the
            // second-order notch.
            double w1 = Math.PI * width / samplingRate;
            double cosW0 = Math.Cos(w0);
            double tg = Math.Tan(w1);

            double be = 1 + tg;

            // The numerator zeros lie on the unit circle at ±w0, which gives full suppression at
            // the center frequency.
            double[] a = new double[3]
            {
                1f/be,
                -2*cosW0/be,
                1f/be
            };

            double[] b = new double[3]
            {
                1f,
                -2*cosW0/be,
                (1-tg)/be
            };

            Create(new double[][] {a,b});
        }
    }

    /// <summary>
    /// Класс для реализации компенсирующего фильтра первого порядка
    /// </summary>
    public class IIRFilterCompensating: IIRFilter
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="newCutoffFrequency">будущая частота среза</param>
        /// <param name="oldCutoffFrequency">текущая частота среза</param>
        /// <param name="samplingRate">частота дискретизации</param>
        public IIRFilterCompensating(float newCutoffFrequency, float oldCutoffFrequency, float samplingRate)
            :base()
        {
            double tgOld = Math.Tan(Math.PI * oldCutoffFrequency / samplingRate);
            double tgNew = Math.Tan(Math.PI * newCutoffFrequency / samplingRate);

            double[] na = new double[2];
            double[] nb = new double[2];


            // The compensator divides out the old first-order section and puts in a new one:
            // high-pass when raising the cutoff, low-pass when lowering it, using prewarped
            // tangents. Equal frequencies fall to the low-pass branch, which gives unity.
            if (newCutoffFrequency>oldCutoffFrequency)
            {
                tgOld = 1 / tgOld;
                tgNew = 1 / tgNew;

                na[0] = (1 + tgOld) / (1 + tgNew);
                na[1] = (1 - tgOld) / (1 + tgNew);

                nb[0] = 1;
                nb[1] = (1 - tgNew) / (1 + tgNew);
            }
            else
            {
                na[0] = (1 + tgOld) / (1 + tgNew);
                na[1] = -(1 - tgOld) / (1 + tgNew);

                nb[0] = 1;
                nb[1] = -(1 - tgNew) / (1 + tgNew);
            }

            Create(new double[][] { na, nb });
        }
    }
}

/*
 * Scales a signal by a gain derived from its own smoothed magnitude. The absolute value of each
 * block passes through a first-order low-pass filter, is mapped to a gain between alpha0 and 1,
 * and is multiplied into the input. Stretches whose smoothed level is at or below v0 are scaled to
 * alpha0, those at or above v1 pass unchanged, and levels in between get a linear ramp. The
 * low-pass instance is built once and reused for every call rather than rebuilt.
 */
using System;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс, реализующий фильтр шумов, определенный мощностью аппаратных помех
    /// </summary>
    public unsafe class DeviceNoiseFilter : Filter
    {
        /// <summary>
        /// alpha0 is the minimum gain; v0 and v1 bound the magnitude range over which the gain
        /// rises linearly to 1.
        /// </summary>
        float alpha0, v0, v1;
        float c; //(1-alpha0)/(v1-v0);

        Filter filterLF = null;

        float[] buffer;

        public override bool Active
        {
            get { return active; }
            set { throw new NotSupportedException(); }
        }
        public override int DownFactor
        {
            get { return downFactor; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Order reports 0 and the other overrides throw on set, so this filter's settings are
        /// fixed by the constructor.
        /// </summary>
        public override int Order
        {
            get { return 0; }
        }

        public override int PhaseDelay
        {
            get { return phaseDelay; }
            set { throw new NotSupportedException(); }
        }

        public override int CustomDelay
        {
            get { return customDelay; }
            set { throw new NotSupportedException(); }
        }

        public override int TransientSegmentLength
        {
            get { return transientSegmentLength; }
            set { throw new NotSupportedException(); }
        }

        public override SequencePredictor Predictor
        {
            get { return predictor; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="alpha0">значение alpha0</param>
        /// <param name="v0">значение v0</param>
        /// <param name="v1">значение v1</param>
        /// <param name="timeConstant">значение timeConstant</param>
        /// <param name="samplingRate">значение samplingRate</param>
        public DeviceNoiseFilter(float alpha0, float v0, float v1, float timeConstant, float samplingRate)
        {
            this.alpha0 = alpha0;
            this.v0 = v0;
            this.v1 = v1;
            // Slope of the ramp: alpha0 0.2, v0 0.1 and v1 0.5 give c = 2, so a smoothed level of
            // 0.3 yields a gain of 0.2 + 2·0.2 = 0.6.
            c = (1f - alpha0) / (v1 - v0);

            double dt = 1f / samplingRate;
            // Bilinear-transform coefficients of a first-order low-pass with time constant
            // timeConstant. At DC the gain is 2a/(1+b) = 1, so a steady magnitude passes through
            // unscaled.
            double a = dt / (dt + 2 * timeConstant);
            double b = (dt - 2 * timeConstant) / (dt + 2 * timeConstant);
            filterLF=new IIRFilter(new double[][] { new double[] { a, a }, new double[] { 1, b } });


            buffer = new float[1000];
            index = 0;
        }

        public override int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if(sourceData==null || destinationData==null || sourceIndex<0 || destinationIndex<0 || count<0)throw new Exception();
            int l1 = sourceData.Length;
            if (sourceIndex + count > l1) throw new Exception();
            int l2 = destinationData.Length;
            if (destinationIndex + count > l2) throw new Exception();

            // buffer only grows, to the largest block seen so far, starting from 1000.
            if (buffer.Length < count) Array.Resize(ref buffer, count);

            float f;

            fixed (float* psd = &sourceData[sourceIndex], pbu = &buffer[0])
            {
                IPPSignalProc.ippsAbs_32f(psd, pbu, count);
            }

            // Smoothing runs in place on the magnitudes, before they are turned into gains.
            filterLF.DoFilter(buffer, buffer, 0, 0, count);

            for (int i = 0; i < count; i++)
            {
                f = buffer[i];

                if (f <= v0) buffer[i] = alpha0;
                else if (f >= v1) buffer[i] = 1;
                else buffer[i] = alpha0 + c * (f - v0);
            }

            fixed (float* psd = &sourceData[sourceIndex], pbu = &buffer[0], pdd = &destinationData[destinationIndex])
            {
                // Multiplies each input sample by its gain and writes the result into
                // destinationData.
                IPPSignalProc.ippsMul_32f(psd, pbu, pdd, count);
            }

            index += count;

            return count;
        }

        public override int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            throw new NotSupportedException();
        }

        public override int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
        {
            throw new NotSupportedException();
        }
    }

}

using System;
using System.Collections.Generic;

namespace MelraVex.Devices
{
    /// <summary>
    /// Детектор импульсов кардиостимулятора в отведении с высокой частотой дискретизации: импульс -
    /// перепад сигнала быстрее SlopeThreshold (В/с), после которого ImpulseRefractory секунд новые
    /// импульсы не ищутся. Состояние переходит от буфера к буферу.
    /// </summary>
    public class PaceDetector
    {
        /// <summary>Порог скорости нарастания, В/с (QRS нарастает не быстрее ~0.05 В/с).</summary>
        private const double SlopeThreshold = 2.0;
        /// <summary>Рефрактерный период после импульса, с.</summary>
        private const double ImpulseRefractory = 0.05;

        private readonly double rate;
        private float last;
        private bool hasLast;
        private long sinceImpulse = long.MaxValue / 2;

        public PaceDetector(double sampleRate)
        {
            rate = sampleRate;
        }

        /// <summary>
        /// Ищет импульсы в очередном буфере.
        /// </summary>
        /// <param name="data">Отсчёты отведения, В.</param>
        /// <param name="reset">Начать с чистого состояния (без связи с предыдущим буфером).</param>
        /// <returns>Времена импульсов от начала буфера, с.</returns>
        public List<double> Detect(float[] data, bool reset)
        {
            if (reset)
            {
                hasLast = false;
                sinceImpulse = long.MaxValue / 2;
            }
            List<double> result = new List<double>();
            double threshold = SlopeThreshold / rate;
            long refractory = (long)(ImpulseRefractory * rate);
            for (int i = 0; i < data.Length; i++)
            {
                sinceImpulse++;
                if (hasLast && sinceImpulse > refractory && Math.Abs(data[i] - last) > threshold)
                {
                    result.Add(i / rate);
                    sinceImpulse = 0;
                }
                last = data[i];
                hasLast = true;
            }
            return result;
        }
    }
}

using System;

namespace Cardio.Model
{
    /// <summary>
    /// Фильтр отсчётов ЭКГ с частотой 1000 Гц: ФВЧ 0.5 Гц (удаление дрейфа изолинии) и ФНЧ 40 Гц,
    /// по одному звену второго порядка (Баттерворт). Первый отсчёт принимается за изолинию, поэтому
    /// постоянная составляющая не даёт переходного процесса и на выходе равна 0.
    /// </summary>
    public class SampleFilter
    {
        private const double SampleRate = 1000.0;

        private readonly Section _highPass = new Section(0.5 / SampleRate, true);
        private readonly Section _lowPass = new Section(40.0 / SampleRate, false);
        private double? _baseline;

        public double PutGet(double sample)
        {
            if (_baseline == null)
                _baseline = sample;

            return _lowPass.Process(_highPass.Process(sample - _baseline.Value));
        }

        private class Section
        {
            private readonly double _b0, _b1, _b2, _a1, _a2;
            private double _z1, _z2;

            public Section(double normalizedFc, bool highPass)
            {
                const double q = 0.7071;
                var k = Math.Tan(Math.PI * normalizedFc);
                var norm = 1.0 / (1.0 + k / q + k * k);
                _b0 = highPass ? norm : k * k * norm;
                _b1 = highPass ? -2.0 * _b0 : 2.0 * _b0;
                _b2 = _b0;
                _a1 = 2.0 * (k * k - 1.0) * norm;
                _a2 = (1.0 - k / q + k * k) * norm;
            }

            public double Process(double x)
            {
                var y = _b0 * x + _z1;
                _z1 = _b1 * x - _a1 * y + _z2;
                _z2 = _b2 * x - _a2 * y;
                return y;
            }
        }
    }
}

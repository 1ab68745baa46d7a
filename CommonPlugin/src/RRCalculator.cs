using System;

namespace CommonPlugin
{
    /// <summary>
    /// Поиск R-зубцов в отфильтрованной ЭКГ с частотой 1000 Гц (1 отсчёт = 1 мс).
    /// Порог адаптивный: доля затухающего максимума энергии наклона сигнала; после превышения
    /// порога R-зубец уточняется как максимум сигнала в окне поиска, затем действует рефрактерный
    /// период.
    /// </summary>
    public class RRCalculator
    {
        private const int SlopeLag = 8;          // мс, база производной
        private const int LearningTime = 2000;   // мс, обучение порога в начале записи
        private const int SearchWindow = 100;    // мс, окно уточнения вершины R
        private const int Refractory = 250;      // мс
        private const double ThresholdRatio = 0.3;
        private const double Decay = 0.9995;     // затухание максимума за отсчёт

        private readonly double[] _history = new double[SlopeLag];
        private long _n;
        private double _peakEnergy;
        private long _lastBeat = -1;
        private long _searchEnd = -1;
        private long _candidate;
        private double _candidateValue;

        /// <summary>
        /// Последний R-R интервал, мс (0, пока не найдено двух R-зубцов)
        /// </summary>
        public double PulsePeriod { get; private set; }

        /// <summary>
        /// Обработка одного отсчёта; true, когда найден очередной R-зубец
        /// </summary>
        public bool Calculate(double filteredSample)
        {
            var n = _n++;
            var previous = _history[n % SlopeLag];
            _history[n % SlopeLag] = filteredSample;
            if (n < SlopeLag)
                return false;

            var slope = filteredSample - previous;
            var energy = slope * slope;
            _peakEnergy = Math.Max(energy, _peakEnergy * Decay);

            if (_searchEnd >= 0)
            {
                if (filteredSample > _candidateValue)
                {
                    _candidateValue = filteredSample;
                    _candidate = n;
                }

                if (n < _searchEnd)
                    return false;

                _searchEnd = -1;
                if (_lastBeat >= 0)
                    PulsePeriod = _candidate - _lastBeat;
                _lastBeat = _candidate;
                return true;
            }

            if (n < LearningTime || energy <= 0 || energy < ThresholdRatio * _peakEnergy)
                return false;
            if (_lastBeat >= 0 && n - _lastBeat < Refractory)
                return false;

            _searchEnd = n + SearchWindow;
            _candidate = n;
            _candidateValue = filteredSample;
            return false;
        }
    }
}

using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Полочка. Работает следующим образом: Заданное число первых отсчетов дополнения слева
    /// представляется их средним арифметическим, слева размер дополнения не ограничен. Такой же способ дополнения
    /// справа. Заданное в конструкторе число отсчетов для определения среднего арифметического
    /// </summary>
    public class SequencePredictorAverage : SequencePredictor
    {
        /// <summary>
        /// Конструктор. Число точек, используемых для экстраполяции 
        /// слева и справа от последовательности
        /// </summary>
        public SequencePredictorAverage(int countOfPoints)
        {
            // A count below 1 would leave nothing to average, so at least one edge sample is
            // always used.
            if (countOfPoints < 1)
                countOfPoints = 1;
            this.countOfPoints = countOfPoints;
        }

        /// <summary>
        /// Задает последовательность данных из которой производится продление
        /// </summary>
        public override void SetSequence(IList<float> sourceData, int index, int count)
        {
            // The window index..index+count-1 must lie inside sourceData. A negative count is
            // rejected even when index+count still fits.
            if (!(sourceData != null && sourceData.Count>=index+count && index>=0) || count < 0)
                throw new Exception();

            this.sourceData = sourceData;
            this.index = index;
            this.count = count;
            // A new sequence invalidates both cached edge averages, so they are recomputed on the
            // next Extrapolate call that needs them.
            leftAverageCalculate = rigthAverageCalculate = false;
        }

        /// <summary>
        /// Each edge average is computed lazily and only once per sequence. The flag stays false
        /// for an empty sequence, and that average then remains 0.
        /// </summary>
        private bool leftAverageCalculate;
        private float leftAverage;
        private bool rigthAverageCalculate;
        private float rigthAverage;

        /// <summary>
        /// Экстраполяция для заполнения массива destinationData
        /// </summary>
        /// <param name="sourceIndex">Индекс значения породившего последовательность.
        /// Субординаты для заполняемого массива генерируются из sourceIndex до sourceIndex+Count</param>
        /// <param name="destinationData">Массив для заполнения экстраполированными данными</param>
        /// <param name="destinationIndex">Индекс с которого начинается заполнение массива</param>
        /// <param name="count">Число заполняемых индексов</param>
        public override void Extrapolate(int sourceIndex, IList<float> destinationData, int destinationIndex, int count)
        {
            // The left average is needed only when the requested range starts before the sequence.
            // Example: countOfPoints 3 and data 2,4,6,8 give (2+4+6)/3 = 4.
            if (!leftAverageCalculate && sourceIndex < 0)
            {
                // If the sequence is shorter than countOfPoints, all of its samples are averaged.
                int minindex = countOfPoints < this.count ? countOfPoints : this.count;
                leftAverage = 0;
                if (this.count > 0)
                {
                    int toIndex = this.index + minindex;
                    for (int i = this.index; i < toIndex; i++)
                        leftAverage += sourceData[i];
                    leftAverage /= minindex;
                    leftAverageCalculate = true;
                }
            }

            // The right average is needed only when the last requested index, sourceIndex+count-1,
            // reaches past the sequence. For the same data it is (4+6+8)/3 = 6.
            if (!rigthAverageCalculate && !(sourceIndex + count - 1 < this.count))
            {
                int minindex = countOfPoints < this.count ? countOfPoints : this.count;
                rigthAverage = 0;
                if (this.count > 0)
                {
                    int toIndex = this.index + this.count;
                    for (int i = toIndex - minindex; i < toIndex; i++)
                        rigthAverage += sourceData[i];
                    rigthAverage /= minindex;
                    rigthAverageCalculate = true;
                }
            }

            // Indices below 0 take the left average and indices at or above the sequence length
            // take the right average. Others are read relative to the stored start index.
            int index = destinationIndex;
            int max = sourceIndex + count;
            for (int i = sourceIndex; i < max; i++, index++)
                if (i < 0)
                    destinationData[index] = leftAverage;
                else if (!(i < this.count))
                    destinationData[index] = rigthAverage;
                else destinationData[index] = sourceData[this.index + i];
        }

        /// <summary>
        /// Экстраполяция для заполнения массива destinationData
        /// </summary>
        /// <param name="sourceIndex">Индекс значения породившего последовательность.
        /// Субординаты для заполняемого массива генерируются из sourceIndex до sourceIndex+Count</param>
        /// <param name="destinationData">Массив для заполнения экстраполированными данными</param>
        /// <param name="destinationIndex">Индекс с которого начинается заполнение массива</param>
        /// <param name="count">Число заполняемых индексов</param>
        public override void Extrapolate(int sourceIndex, IList<double> destinationData, int destinationIndex, int count)
        {
            // Same steps as the float overload. The cached averages are shared by both overloads,
            // so the first call fixes them for the other.
            if (!leftAverageCalculate && sourceIndex < 0)
            {
                int minindex = countOfPoints < this.count ? countOfPoints : this.count;
                leftAverage = 0;
                if (this.count > 0)
                {
                    int toIndex = this.index + minindex;
                    for (int i = this.index; i < toIndex; i++)
                        leftAverage += sourceData[i];
                    leftAverage /= minindex;
                    leftAverageCalculate = true;
                }
            }

            if (!rigthAverageCalculate && !(sourceIndex + count - 1 < this.count))
            {
                int minindex = countOfPoints < this.count ? countOfPoints : this.count;
                rigthAverage = 0;
                if (this.count > 0)
                {
                    int toIndex = this.index + this.count;
                    for (int i = toIndex - minindex; i < toIndex; i++)
                        rigthAverage += sourceData[i];
                    rigthAverage /= minindex;
                    rigthAverageCalculate = true;
                }
            }

            int index = destinationIndex;
            int max = sourceIndex + count;
            for (int i = sourceIndex; i < max; i++, index++)
                if (i < 0)
                    destinationData[index] = leftAverage;
                else if (!(i < this.count))
                    destinationData[index] = rigthAverage;
                else destinationData[index] = sourceData[this.index + i];
        }
    }
}

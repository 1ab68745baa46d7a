using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Пример класса для дополнения 
    /// </summary>
    public class SequencePredictorExample : SequencePredictor
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public SequencePredictorExample() : base() { }

        /// <summary>
        /// Задает последовательность данных из которой производится продление
        /// </summary>
        public override void SetSequence(IList<float> sourceData, int index, int count)
        {
            // Same window rule as the other predictors: the range must fit inside sourceData and
            // count must be non-negative.
            if (!(sourceData != null && sourceData.Count >= index + count && index >= 0) || count < 0)
                throw new Exception();

            this.sourceData = sourceData;
            this.index = index;
            this.count = count;
        }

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
            // Positions outside the sequence get a marker instead of a sample value. Before the
            // start the index itself is written, so -2 gives -2. Past the end, -1, -2, ... is
            // written; with count 5, i=5 gives -1 and i=6 gives -2.
            int index = destinationIndex;
            int max = sourceIndex + count;
            for (int i = sourceIndex; i < max; i++, index++)
                if (i < 0)
                    destinationData[index] = i;
                else if (!(i < this.count))
                    destinationData[index] = -(i - this.count + 1);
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
            // Same filling rule as the float overload.
            int index = destinationIndex;
            int max = sourceIndex + count;
            for (int i = sourceIndex; i < max; i++, index++)
                if (i < 0)
                    destinationData[index] = i;
                else if (!(i < this.count))
                    destinationData[index] = -(i - this.count + 1);
                else destinationData[index] = sourceData[this.index + i];
        }
    }
}

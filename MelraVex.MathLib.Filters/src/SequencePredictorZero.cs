using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс для дополнения последовательности нулями
    /// </summary>
    public class SequencePredictorZero : SequencePredictor
    {
        /// <summary>
        /// Конструктор. 
        /// </summary>
        public SequencePredictorZero()
            : base() {
            // т.к. будем использовать одно значение справа и слева от массива, тогда достаточно всего 1 отсчета
            countOfPoints = 1;
        }

        /// <summary>
        /// Задает последовательность данных из которой производится продление
        /// </summary>
        public override void SetSequence(IList<float> sourceData, int index, int count)
        {
            // The range must fit inside sourceData and count must be non-negative.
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
            // Every position outside 0..count-1 is written as 0. Inside positions copy the source
            // sample at index+i.
            int index = destinationIndex;
            int max = sourceIndex + count;
            for (int i = sourceIndex; i < max; i++, index++)
                if (i < 0)
                    destinationData[index] = 0f;
                else if (!(i < this.count))
                    destinationData[index] = 0f;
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
                    destinationData[index] = 0;
                else if (!(i < this.count))
                    destinationData[index] = 0;
                else destinationData[index] = sourceData[this.index + i];
        }
    }
}

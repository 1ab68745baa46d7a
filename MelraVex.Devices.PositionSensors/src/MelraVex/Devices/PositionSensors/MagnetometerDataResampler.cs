using MelraVex.MathLib.Filters;
using System;

namespace MelraVex.Devices.PositionSensors
{
    /// <summary>
    /// Stateful across calls. The filter memory and the last four filtered samples carry over from
    /// one Resample call to the next, so consecutive blocks join without a seam. Call Reset before
    /// starting an unrelated stream.
    /// </summary>
    public class MagnetometerDataResampler
    {
        public float SourceFrequency { get; }
        public float DestinationFrequency { get; }

        public float FrRatio { get; }

        private readonly IIRFilter filter;

        private readonly float[] interpolationPoints = new float[4];
        private int beginIndex = -1;
        // Position of the next output sample, in input-sample units from the start of the current segment.
        private float phase;

        public MagnetometerDataResampler(float sourceFrequency, float destinationFrequency)
        {
            if (sourceFrequency <= 0)
                throw new ArgumentException("Invalid sourceFrequency");

            if (destinationFrequency <= 0)
                throw new ArgumentException("Invalid destinationFrequency");

            FrRatio = sourceFrequency / destinationFrequency;
            SourceFrequency = sourceFrequency;
            DestinationFrequency = destinationFrequency;

            filter = new IIRFilterButterworth(2, sourceFrequency, 2, FilterType.LF) {Active = true};
        }

        /// <summary>
        /// Cubic through the points at t = -1, 0, 1, 2. It gives y1 at t = 0 and y2 at t = 1, so
        /// the output follows the segment between the middle two points.
        /// </summary>
        private float[] CubeInterpolation(float y0, float y1, float y2, float y3)
        {
            float a = (-2 * y0 - 3 * y1 - y3) / 6.0f + y2;
            float b = 0.5f * (y2 + y0) - y1;
            float c = (y3 - y0) / 6.0f + 0.5f * y1 - 0.5f * y2;

            // Output samples whose position falls inside this segment, carried by phase across
            // segments so the average output rate matches the destination rate.
            int resultLength = phase < 1 ? (int)Math.Ceiling((1 - phase) / FrRatio) : 0;
            float[] result = new float[resultLength];

            for (int i = 0; i < resultLength; i++)
            {
                // t is measured in input-sample units and steps by FrRatio from phase.
                float t = phase + i * FrRatio;
                result[i] = y1 + a * t + b * t * t + c * t * t * t;
            }

            phase += resultLength * FrRatio - 1;

            return result;
        }

        /// <summary>
        /// Пересэмплирует участок входного фрагмента
        /// </summary>       
        /// <param name="sourceData">Массив с входными данными</param>
        /// <param name="sourceIndex">Индекс первого элемента входного массива</param>
        /// <param name="sourceCount">Количество элементов входного массива, из которого нужно считать данные для пересэмплирования</param>
        /// <param name="destinationData">Массив для выходных данных</param>
        /// <param name="destinationIndex">Индекс первого элемента массива для выходных данных</param>
        /// <returns>Количество преобразованных отсчетов</returns>         
        public int Resample(float[] sourceData, int sourceIndex, int sourceCount, float[] destinationData, int destinationIndex)
        {
            if (sourceData == null || destinationData == null)
                throw new ArgumentNullException();

            if (sourceCount == 0)
                return 0;

            // Index 0 of this buffer corresponds to sourceData[sourceIndex].
            float[] filteredSourceData = new float[sourceCount];
            filter.DoFilter(sourceData, filteredSourceData, sourceIndex, sourceCount);

            // On the first block after construction or Reset, all four points are filled with the
            // first sample so the output starts flat instead of ramping from zero.
            if (beginIndex < 0)
            {
                for (int i = 0; i < 4; i++)
                    interpolationPoints[i] = filteredSourceData[0];

                beginIndex = 0;
            }

            int destinationProcessedCount = 0;

            for (int i = 0; i < sourceCount; i++)
            {
                // beginIndex marks the oldest slot. The newest sample overwrites it, and the
                // points are then passed oldest to newest, so the interpolated segment lags the
                // newest input by two samples.
                interpolationPoints[beginIndex] = filteredSourceData[i];

                float[] result = CubeInterpolation(interpolationPoints[(beginIndex + 1) % 4]
                                                   , interpolationPoints[(beginIndex + 2) % 4]
                                                   , interpolationPoints[(beginIndex + 3) % 4]
                                                   , interpolationPoints[beginIndex]);

                int resultLength = result.Length;
                // destinationData needs room for about sourceCount / FrRatio + 1 values starting at
                // destinationIndex.
                for (int i1 = 0; i1 < resultLength; i1++)
                    destinationData[destinationProcessedCount + i1 + destinationIndex] = result[i1];

                beginIndex = (beginIndex + 1) % 4;
                destinationProcessedCount += resultLength;
            }

            return destinationProcessedCount;
        }

        public void Reset()
        {
            // Clearing beginIndex is enough for the points, because the next block re-primes all
            // four points.
            beginIndex = -1;
            phase = 0;
            filter.Reset();
        }
    }
}

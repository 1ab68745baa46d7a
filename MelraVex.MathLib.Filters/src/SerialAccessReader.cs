/*
 * Supplies a continuous sample stream over a range extended on the left and on the right, which
 * filters use to read past the real data. Positions before sequenceStart come from the predictor
 * extrapolating backwards, positions up to sequenceEnd come from the delegate, and positions
 * beyond sequenceEnd come from the predictor extrapolating forwards. index records where the
 * previous Read stopped, so successive Read calls return consecutive samples. If the delegate
 * delivers less data than requested, the range is shortened.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    #region Описание строковых класов для последовательного вычисления дополнительных экстраполированных точек выборки
    public class SerialAccessReader
    {
        private SequencePredictor predictor;
        private FilterReadDelegate sourceData;
        private long sequenceStart;
        private long sequenceEnd;
        private long sourceEnd;
        private long index;
        private int rightExtrapolationLength;
        protected bool useSourseDataForPredictions;
        private float[] dataBuffer;
        private int dataBufferLength;
        private bool rightExtrapolationSolve;

        public SerialAccessReader(SequencePredictor predictor, FilterReadDelegate sourceData, long sequenceStart, int sequenceLength, int leftExtrapolationLength, int rightExtrapolationLength, bool useSourseDataForPredictions)
        {
            if (predictor == null || (object)sourceData == null || (sequenceStart < 0) || sequenceLength < 0 || leftExtrapolationLength < 0 || rightExtrapolationLength < 0)
                throw new Exception();
            this.predictor = predictor;
            this.sourceData = sourceData;
            this.sequenceStart = sequenceStart;
            sequenceEnd = sequenceStart + sequenceLength;
            index = sequenceStart - leftExtrapolationLength;
            this.rightExtrapolationLength = rightExtrapolationLength;
            sourceEnd = sequenceEnd + rightExtrapolationLength;
            this.useSourseDataForPredictions = useSourseDataForPredictions;
            rightExtrapolationSolve = false;
            dataBufferLength = predictor.CountOfPoints;
            if (dataBufferLength < 1) dataBufferLength = 1;
            // In source-data mode, real samples cover as much of the extended range as exist. Only
            // positions below 0 are extrapolated, from the first samples of the source, and the
            // right extension is read from the source.
            if (useSourseDataForPredictions)
            {
                dataBuffer = new float[dataBufferLength];
                if (index < 0)
                {
                    dataBufferLength = sourceData(0, dataBuffer, 0, dataBufferLength);
                    predictor.SetSequence(dataBuffer, 0, dataBufferLength);
                    this.sequenceStart = 0;
                }
                else this.sequenceStart = index;
                sequenceEnd = sourceEnd;
            }
            else
            {
                // Otherwise, the predictor is fitted only to the first samples of the requested
                // range, at most CountOfPoints and at most the range length.
                if (dataBufferLength > sequenceLength) dataBufferLength = sequenceLength;
                dataBuffer = new float[dataBufferLength];
                dataBufferLength = sourceData(this.sequenceStart, dataBuffer, 0, dataBufferLength);
                predictor.SetSequence(dataBuffer, 0, dataBufferLength);
            }
        }

        /// <summary>
        /// Fills up to count samples from the current position and returns how many it wrote; it
        /// returns 0 once the extended range is used up.
        /// </summary>
        public int Read(float[] buffer, int bufferIndex, int count)
        {
            int c = 0;
            long e = index + count;
            if (e > sourceEnd) e = sourceEnd;
            if (index == e) return c;
            int n;
            if (index < sequenceStart)
            {
                n = e > sequenceStart ? (int)(sequenceStart - index) : (int)(e - index);
                // The offset is negative, relative to sequenceStart; for example, index 2 below
                // the start asks for positions -2 and -1.
                predictor.Extrapolate((int)(index - sequenceStart), buffer, bufferIndex + c, n);
                index += n;
                c += n;
                if (index == e) return c;
            }
            if (index < sequenceEnd)
            {
                int fc = e > sequenceEnd ? (int)(sequenceEnd - index) : (int)(e - index);
                n = sourceData(index, buffer, bufferIndex + c, fc);
                index += n;
                // The source ended early: the data is cut at the current position, and the right
                // extension is recomputed from there. In source-data mode it is capped at the
                // number of samples still missing.
                if (n < fc)
                {
                    if (useSourseDataForPredictions)
                    {
                        int ff = (int)(sequenceEnd - index);
                        if (ff < rightExtrapolationLength)
                            rightExtrapolationLength = ff;
                    }
                    e = index + rightExtrapolationLength;
                    if (e > sourceEnd) e = sourceEnd; else sourceEnd = e;
                    sequenceEnd = index;
                }
                c += n;
                if (index == e) return c;
            }
            if (index < e)
            {
                // On the first pass beyond the data, the predictor is refitted to the last samples
                // before sequenceEnd, at most as many as exist from position 0.
                if (!rightExtrapolationSolve)
                {
                    if (dataBufferLength > sequenceEnd) dataBufferLength = (int)sequenceEnd;
                    sourceData(sequenceEnd - dataBufferLength, dataBuffer, 0, dataBufferLength);
                    predictor.SetSequence(dataBuffer, 0, dataBufferLength);
                    rightExtrapolationSolve = true;
                }
                n = (int)(e - index);
                if (n > count - c) n = count - c;
                // The offset is relative to the start of that window, so the first sample after
                // the data has offset dataBufferLength.
                predictor.Extrapolate(dataBufferLength + (int)(index - sequenceEnd), buffer, bufferIndex + c, n);
                index += n;
                c += n;
            }
            return c;
        }
    }
    #endregion
}

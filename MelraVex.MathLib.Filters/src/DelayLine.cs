/*
 * Delays a stream by customDelay samples, fixed in the constructor, by keeping the last
 * customDelay input samples between calls. The first DoFilter call after construction or Complete
 * primes that store from the predictor, since no earlier input exists. Later calls emit the stored
 * samples first, then the new input shifted by the delay. DoFilterDirect passes input through with
 * no delay.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс, реализующий задержку сигнала
    /// </summary>
    public class DelayLine : Filter
    {
        /// <summary>
        /// Holds the samples emitted first on the next call; buffer is scratch space of the same
        /// length, and the two swap after each block so nothing is reallocated.
        /// </summary>
        float[] delayLine;
        float[] buffer;

        /// <summary>
        /// These settings are fixed after construction; every setter throws.
        /// </summary>
        public override int DownFactor
        {
            get { return downFactor; }
            set { throw new Exception(); }
        }

        public override int PhaseDelay
        {
            get { return phaseDelay; }
            set { throw new Exception(); }
        }

        public override int CustomDelay
        {
            get { return customDelay; }

            set { throw new Exception(); }
        }

        public DelayLine(int count)
        {
            customDelay = count;
            delayLine = new float[customDelay];
            buffer = new float[customDelay];
        }

        public override void Complete()
        {
            // Clearing index makes the next DoFilter refill delayLine from the predictor instead
            // of using the stored tail.
            index = 0;
        }

        public override void Reset()
        {
        }

        public override int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0) throw new Exception();
            int l1 = sourceData.Length;
            if (sourceIndex + count > l1) throw new Exception();
            int l2 = destinationData.Length;
            if (destinationIndex + count > l2) throw new Exception();

            if (index == 0)
            {
                if (useSourseDataForPredictionsOnLine)
                {
                    predictor.SetSequence(sourceData, 0, l1);
                    // The predictor sees the whole array and supplies the customDelay values at
                    // positions starting at sourceIndex−customDelay, just before the block.
                    predictor.Extrapolate(sourceIndex - customDelay, delayLine, 0, customDelay);
                }
                else
                {
                    int lSP = predictor.CountOfPoints;
                    if (sourceIndex + lSP <= l1)
                        predictor.SetSequence(sourceData, sourceIndex, lSP);
                    else
                        predictor.SetSequence(sourceData, sourceIndex, l1 - sourceIndex);

                    // Here the sequence starts at sourceIndex, so position −customDelay again
                    // names the samples just before the block.
                    predictor.Extrapolate(-customDelay, delayLine, 0, customDelay);
                }
            }

            // Delay 3, count 5: the last 3 inputs become the next tail, inputs 0–1 go to outputs
            // 3–4, and the old tail fills outputs 0–2.
            if (count >= customDelay)
            {
                int cd1 = count - customDelay;
                Array.Copy(sourceData, sourceIndex + cd1, buffer, 0, customDelay);
                Array.Copy(sourceData, sourceIndex, destinationData, destinationIndex + customDelay, cd1);
                Array.Copy(delayLine, 0, destinationData, destinationIndex, customDelay);

                float[] buf = delayLine;
                delayLine = buffer;
                buffer = buf;
            }
            else
            {
                // Delay 3, count 2: outputs get stored samples 0–1, and the new tail is stored
                // sample 2 followed by both inputs.
                int cd2 = customDelay - count;
                Array.Copy(delayLine, count, buffer, 0, cd2);
                Array.Copy(sourceData, sourceIndex, buffer, cd2, count);
                Array.Copy(delayLine, 0, destinationData, destinationIndex, count);

                float[] buf = delayLine;
                delayLine = buffer;
                buffer = buf;
            }

            index += count;

            return count;
        }

        /// <summary>
        /// Copies without delay and leaves delayLine and index untouched.
        /// </summary>
        public override int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0) throw new Exception();
            int l1 = sourceData.Length;
            if (sourceIndex + count > l1) throw new Exception();
            int l2 = destinationData.Length;
            if (destinationIndex + count > l2) throw new Exception();

            Array.Copy(sourceData, sourceIndex, destinationData, destinationIndex, count);
            
            return count;
        }

        public override int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0) throw new Exception();
            int l2 = destinationData.Length;
            if (destinationIndex + count > l2) throw new Exception();

            return sourceData(sourceIndex, destinationData, destinationIndex, count);
        }
    }

}

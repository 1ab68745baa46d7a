/*
 * Implements a finite impulse response filter with optional decimation by the inherited
 * downFactor, built on IPP native FIR routines. The constructors build the coefficients once. The
 * streaming DoFilter creates a native state on its first call (while index is 0) and seeds its
 * delay line with samples the predictor extrapolates before the input. That state is kept across
 * calls until Complete frees it. When decimating, a small synchro buffer carries leftover input
 * that does not yet fill a block of downFactor samples from one call to the next. DoFilterDirect
 * instead filters a whole range in one call, with a temporary native state, reading input through
 * a SerialAccessReader.
 */
using System;
using System.Linq;

using MelraVex.MathLib.IPPLibrary;
using IPPError = MelraVex.MathLib.IPPLibrary.IppStatus;

namespace MelraVex.MathLib.Filters
{
    #region Описание класса КИХ фильтра
    public class FIRFilter : Filter
    {
        /// <summary>
        /// Block size used only by DoFilterDirect; that method raises it to at least downFactor and
        /// coeffsLength, and the raised value stays in this field.
        /// </summary>
        private int transBufferLength = 1000;
        private double[] coeffs;
        private int coeffsLength;
        /// <summary>
        /// Length of the taps actually given to IPP: coeffsLength plus customDelay, set by GetTaps.
        /// </summary>
        private int tapsLength;
        /// <summary>
        /// Native streaming state; IntPtr.Zero means DoFilter has not initialized it yet, or
        /// Complete has freed it.
        /// </summary>
        private IntPtr pState;
        private float[] delayLine;
        /// <summary>
        /// Holds input samples that do not yet make a complete decimation block; synchroBufferCount
        /// is how many are filled, from 0 to downFactor - 1 between calls.
        /// </summary>
        private float[] synchroBuffer;
        private int synchroBufferCount;
        private float[] transBuffer;
        /// <summary>
        /// Set only while the array overload of DoFilterDirect runs, so that Read can serve it
        /// through the delegate signature.
        /// </summary>
        private float[] sourceArray;

        #region Конструкторы класса
        /// <summary>
        /// Uses the coefficients as given, with a caller-chosen phase delay; the array is cloned,
        /// so later changes by the caller have no effect.
        /// </summary>
        public FIRFilter(double[] coeffs, int phaseDelay)
        {
            if (coeffs == null || coeffs.Length == 0 || phaseDelay < 0)
                throw new Exception();
            this.coeffs = (double[])coeffs.Clone();
            this.coeffsLength = coeffs.Length;
            this.phaseDelay = phaseDelay;
            this.pState = IntPtr.Zero;
        }

        public FIRFilter(double[] coeffs, FIRKind kind)
        {
            switch (kind)
            {
                case FIRKind.Simple:
                    // A simple filter uses all coefficients, so the order is Length - 1; a single
                    // coefficient gives order 0, which Create rejects.
                    Create(coeffs, kind, coeffs.Length - 1);
                    break;
                case FIRKind.Symmetric:
                    // The coeffs hold the first half of a symmetric response including its centre,
                    // so the full order is 2·Length - 2; for example, 3 values give order 4 and 5
                    // taps.
                    Create(coeffs, kind, ((coeffs.Length) << 1) - 2);
                    break;
                case FIRKind.AntiSymmetric:
                    // The coeffs hold one half of an antisymmetric response; the full order is
                    // 2·Length, and the centre tap is left at zero.
                    Create(coeffs, kind, (coeffs.Length << 1));
                    break;
                default:
                    Create(coeffs, kind, coeffs.Length - 1);
                    break;
            }
        }

        public FIRFilter(double[] coeffs, FIRKind kind, int order)
        {
            Create(coeffs, kind, order);
        }
        #endregion

        #region Методы класса
        /// <summary>
        /// Expands the coefficients given for the filter kind into the full response of order + 1
        /// taps, and sets the matching phaseDelay. Input coeffs must hold at least the half the
        /// kind reads, or indexing throws.
        /// </summary>
        private void Create(double[] coeffs, FIRKind kind, int order)
        {
            if (coeffs == null || coeffs.Length == 0 || order < 1)
                throw new Exception();
            coeffsLength = order + 1;
            this.coeffs = new double[coeffsLength];
            double c;
            switch (kind)
            {
                case FIRKind.Simple:
                    for (int i = 0; i <= order; i++)
                        this.coeffs[i] = coeffs[i];
                    phaseDelay = 0;
                    break;
                case FIRKind.Symmetric:
                    // Mirrors each value to both ends; for order 4 and input a,b,c this gives
                    // a,b,c,b,a, with the centre written twice.
                    for (int i = 0; i <= (order >> 1); i++)
                    {
                        c = coeffs[i];
                        this.coeffs[i] = c;
                        this.coeffs[order - i] = c;
                    }
                    if (order % 2 == 0)
                        this.coeffs[order >> 1] = coeffs[order >> 1];
                    // Centre of the response: (order + 1) / 2, which is 2 for order 4.
                    phaseDelay = (order + 1) >> 1;
                    break;
                case FIRKind.AntiSymmetric:
                    // For order 6 and input a,b,c this gives a,b,c,0,-c,-b,-a, with phaseDelay 3.
                    for (int i = 0; i < ((order + 1) >> 1); i++)
                    {
                        c = coeffs[i];
                        this.coeffs[i] = c;
                        this.coeffs[order - i] = -c;
                    }
                    phaseDelay = (order + 1) >> 1;
                    break;
            }
            pState = IntPtr.Zero;
        }

        /// <summary>
        /// Returns a copy, so callers cannot alter the taps in use.
        /// </summary>
        public double[] GetCoefficients()
        {
            return (double[])coeffs.Clone();
        }

        /// <summary>
        /// Frees the native streaming state and resets index, so the next DoFilter call re-seeds
        /// its delay line as if starting fresh. If no state exists, index is left as it is.
        /// </summary>
        public override void Complete()
        {
            if (pState == IntPtr.Zero)
                return;
            if (IPPSignalProc.ippsFIRFree64f_32f(pState) != IPPError.ippStsNoErr)
                throw new Exception();
            pState = IntPtr.Zero;
            index = 0;
        }

        public override void Reset()
        {

        }

        /// <summary>
        /// Streaming filter. It returns count outputs when downFactor is 1; otherwise it returns
        /// one output per completed block of downFactor inputs, counting blocks across calls.
        /// </summary>
        public override unsafe int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0)
                throw new Exception();
            int sourceLength = sourceData.Length;
            if (sourceIndex + count > sourceLength)
                throw new Exception();
            // First call after construction or Complete: build the taps and the native state.
            if (index == 0)
            {
                double[] taps = GetTaps();
                // Online mode fits the predictor to the whole source array and extrapolates
                // backwards from sourceIndex. Otherwise it fits the predictor only to up to
                // CountOfPoints samples starting at sourceIndex, clipped at the array end.
                if (useSourseDataForPredictionsOnLine)
                {
                    predictor.SetSequence(sourceData, 0, sourceLength);
                    predictor.Extrapolate(sourceIndex - tapsLength, delayLine, 0, tapsLength);
                }
                else
                {
                    int t = predictor.CountOfPoints;
                    if (sourceIndex + t <= sourceLength)
                        predictor.SetSequence(sourceData, sourceIndex, t);
                    else predictor.SetSequence(sourceData, sourceIndex, sourceLength - sourceIndex);
                    predictor.Extrapolate(-tapsLength, delayLine, 0, tapsLength);
                }

                // Reversed so the most recent extrapolated sample comes first, the order IPP takes
                // for its delay line.
                Array.Reverse(delayLine, 0, tapsLength);
                synchroBuffer = new float[downFactor];
                // index is 0 here, so this is (-DelayCount - 1) mod downFactor, made non-negative.
                // Example: DelayCount 2 and downFactor 4 give -3, then 1. With downFactor 1 it is
                // always 0.
                synchroBufferCount = (index - DelayCount - 1) % downFactor;
                if (synchroBufferCount < 0) synchroBufferCount += downFactor;
                // Moves the newest synchroBufferCount extrapolated samples into the synchro
                // buffer, in time order, and shifts the rest of the delay line forward by that
                // amount. Incoming data then continues a partly filled block.
                if (synchroBufferCount > 0)
                {
                    int n;
                    for (int i = 1; i <= tapsLength; i++)
                    {
                        n = synchroBufferCount - i;
                        if (n >= 0)
                            synchroBuffer[n] = delayLine[i - 1];
                        else delayLine[-1 - n] = delayLine[i - 1];
                    }
                }
                if (downFactor == 1)
                {
                    if (IPPSignalProc.ippsFIRInitAlloc64f_32f(ref pState, taps, tapsLength, delayLine) != IPPError.ippStsNoErr)
                        throw new Exception();
                }
                else
                {
                    // Multi-rate state with up factor 1 and down phase downFactor - 1. Each IPP
                    // iteration then consumes downFactor inputs and yields one output.
                    if (IPPSignalProc.ippsFIRMRInitAlloc64f_32f(ref pState, taps, tapsLength, 1, 0, downFactor, downFactor - 1, delayLine) != IPPError.ippStsNoErr)
                        throw new Exception();
                }
            }
            // index counts input samples consumed since initialization; while it is non-zero, the
            // base class refuses configuration changes.
            index += count;
            int destinationLength = destinationData.Length;
            if (downFactor == 1)
            {
                if (destinationIndex < 0 || destinationIndex + count > destinationLength)
                    throw new Exception();
                // Works through the input in chunks of at most 1500 samples, pinning each slice
                // for the native call.
                int c = 1500;
                int c2 = count;
                int si = sourceIndex;
                int di = destinationIndex;
                while (c2 > 0)
                {
                    if (c2 < c) c = c2;
                    fixed (float* psrc = &(sourceData[si]))
                    {
                        fixed (float* pdst = &(destinationData[di]))
                        {
                            if (IPPSignalProc.ippsFIR64f_32f(psrc, pdst, c, pState) != IPPError.ippStsNoErr)
                                throw new Exception();
                        }
                    }
                    si += c;
                    di += c;
                    c2 -= c;
                }
                return count;
            }
            else
            {
                // Splits the input into size1 samples that complete the pending synchro block,
                // size2 whole blocks read straight from the source (size3 samples), and a size4
                // tail kept for the next call. Example: downFactor 4, 1 pending sample, count 10:
                // size1 3, bufferIndex 1, size2 1, size3 4, size4 3, giving 2 outputs.
                int size1;
                int bufferIndex;
                if (synchroBufferCount == 0) bufferIndex = size1 = 0;
                else
                {
                    size1 = downFactor - synchroBufferCount;
                    // Too few samples to complete the block: everything goes into the buffer and
                    // no output is produced.
                    if (count < size1)
                    {
                        size1 = count;
                        bufferIndex = 0;
                    }
                    else bufferIndex = 1;

                }
                int size2;
                int size3;
                if (size1 == count)
                {
                    size3 = 0;
                    size2 = 0;
                }
                else
                {
                    size2 = (count - size1) / downFactor;
                    size3 = size2 * downFactor;
                }
                int size4 = count - size1 - size3;
                int outSize = bufferIndex + size2;
                if (destinationIndex < 0 || destinationIndex + outSize > destinationLength)
                    throw new Exception();
                Array.Copy(sourceData, sourceIndex, synchroBuffer, synchroBufferCount, size1);
                synchroBufferCount += size1;
                // A completed block is emptied here; it is filtered just below, before the tail
                // refills the buffer from index 0.
                if (synchroBufferCount == downFactor) synchroBufferCount = 0;
                if (bufferIndex == 1)
                {
                    fixed (float* psrc = &(synchroBuffer[0]))
                    {
                        fixed (float* pdst = &(destinationData[destinationIndex]))
                        {
                            if (IPPSignalProc.ippsFIR64f_32f(psrc, pdst, 1, pState) != IPPError.ippStsNoErr)
                                throw new Exception();
                        }
                    }
                }
                if (size2 > 0)
                {
                    fixed (float* psrc = &(sourceData[sourceIndex + size1]))
                    {
                        fixed (float* pdst = &(destinationData[destinationIndex + bufferIndex]))
                        {
                            if (IPPSignalProc.ippsFIR64f_32f(psrc, pdst, size2, pState) != IPPError.ippStsNoErr)
                                throw new Exception();
                        }
                    }
                }
                // The tail starts a new block; since synchroBufferCount is 0 whenever size4 > 0,
                // the count becomes size4.
                if (size4 > 0)
                    Array.Copy(sourceData, sourceIndex + size1 + size3, synchroBuffer, 0, size4);
                synchroBufferCount += size4;
                return outSize;
            }
        }

        /// <summary>
        /// Builds the taps given to IPP and makes sure delayLine can hold them. When active, the
        /// coefficients are shifted right by customDelay, for example 5 coefficients with
        /// customDelay 2 fill taps 2 to 6 of 7. When inactive, there is a single unit tap at
        /// DelayCount, which passes the signal through with the same total delay.
        /// </summary>
        private double[] GetTaps()
        {
            tapsLength = coeffsLength + customDelay;
            double[] tapsArray = new double[tapsLength];
            if (active)
                Array.Copy(coeffs, 0, tapsArray, customDelay, coeffsLength);
            else tapsArray[DelayCount] = 1.0;
            if (delayLine == null || tapsLength > delayLine.Length)
                delayLine = new float[tapsLength];
            return tapsArray;
        }
        #endregion

        #region Свойства класса
        public override bool Active
        {
            get
            {
                return active;
            }
            set
            {
                // Swapping the taps in the existing native state keeps its delay line, so
                // streaming continues without being re-seeded.
                if (value != active)
                {
                    active = value;
                    if (pState != IntPtr.Zero)
                    {
                        if (IPPSignalProc.ippsFIRSetTaps64f_32f(GetTaps(), pState) != IPPError.ippStsNoErr)
                            throw new Exception();
                    }

                }
            }
        }

        public override int Order
        {
            get
            {
                return coeffsLength - 1;
            }
        }

        public int TransBufferLength
        {
            get
            {
                return transBufferLength;
            }
            set
            {
                if (value <= 0) throw new Exception("Недопустимое значение длины промежуточного буфера");
                if (value != transBufferLength)
                {
                    transBufferLength = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Delegate-shaped reader over sourceArray; copies at most up to the array end and returns
        /// how many samples it copied.
        /// </summary>
        private int Read(long sourceIndex, float[] buffer, int bufferIndex, int count)
        {
            long c = sourceArray.Length - sourceIndex;
            if (count > c) count = (int)c;
            Array.Copy(sourceArray, sourceIndex, buffer, bufferIndex, count);
            return count;
        }

        public override int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
        {
            sourceArray = sourceData;
            int c = DoFilterDirect(Read, destinationData, sourceIndex, destinationIndex, count);
            sourceArray = null;
            return c;
        }

        /// <summary>
        /// Offline filtering in one pass with a local native state; it does not touch the streaming
        /// state or index. Output needs room for ceil(count / downFactor) values, for example 4 for
        /// count 10 and downFactor 3.
        /// </summary>
        public override unsafe int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
        {
            if (count == 0) return 0;
            if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0)
                throw new Exception();
            int destinationLength = destinationData.Length;
            int outCount2 = (count + downFactor - 1) / downFactor;
            if (destinationIndex + outCount2 > destinationLength) throw new Exception();
            double[] realCoeffs;
            if (active)
                realCoeffs = coeffs;
            else
            {
                // When inactive, a unit impulse at phaseDelay (without customDelay) replaces the
                // coefficients.
                realCoeffs = new double[coeffsLength];
                realCoeffs[phaseDelay] = 1;
            }
            if (transBufferLength < downFactor) transBufferLength = downFactor;
            if (transBufferLength < coeffsLength) transBufferLength = coeffsLength;
            // Each block holds a whole number of decimation blocks; for example, 1000 with
            // downFactor 3 gives 333 outputs from 999 inputs.
            int outCount1 = transBufferLength / downFactor;
            int inCount1 = outCount1 * downFactor;
            int inCount2 = outCount2 * downFactor;
            // Extra samples needed past each end of the range: phaseDelay on the left, and
            // coeffsLength + downFactor - phaseDelay - 1 on the right. For example, 5 taps,
            // phaseDelay 2 and downFactor 1 give 2 and 3.
            int rightExtrapolationLength = coeffsLength + downFactor - (phaseDelay + 1);
            int leftExtrapolationLength = phaseDelay;
            if (transBuffer == null || transBuffer.Length != transBufferLength)
                transBuffer = new float[transBufferLength];
            SerialAccessReader solver = new SerialAccessReader(predictor, sourceData, sourceIndex, count, rightExtrapolationLength, leftExtrapolationLength, useSourseDataForPredictionsOffLine);
            // The first coeffsLength samples from the reader, reversed, seed the native delay
            // line.
            solver.Read(transBuffer, 0, coeffsLength);
            Array.Reverse(transBuffer, 0, coeffsLength);
            IntPtr pState = IntPtr.Zero;
            if (downFactor == 1)
            {
                if (IPPSignalProc.ippsFIRInitAlloc64f_32f(ref pState, realCoeffs, coeffsLength, transBuffer) != IPPError.ippStsNoErr)
                    throw new Exception();
            }
            else
            {
                if (IPPSignalProc.ippsFIRMRInitAlloc64f_32f(ref pState, realCoeffs, coeffsLength, 1, 0, downFactor, downFactor - 1, transBuffer) != IPPError.ippStsNoErr)
                    throw new Exception();
            }
            int resultCount = 0;
            fixed (float* psrc = &(transBuffer[0]))
            {
                fixed (float* pdst = &(destinationData[destinationIndex]))
                {
                    float* idst = pdst;
                    int currentBufferLength;
                    int currentOutCount = outCount1;
                    bool b = true;
                    while (b)
                    {
                        // A read shorter than a full block marks the end of the data: the loop
                        // ends after filtering whatever whole decimation blocks it holds,
                        // including none when the previous read ended exactly at the end.
                        currentBufferLength = solver.Read(transBuffer, 0, inCount1);
                        if (currentBufferLength < inCount1)
                        {
                            currentOutCount = currentBufferLength / downFactor;
                            b = false;
                        }
                        if (currentOutCount > 0)
                        {
                            if (IPPSignalProc.ippsFIR64f_32f(psrc, idst, currentOutCount, pState) != IPPError.ippStsNoErr)
                                throw new Exception();
                            // The output pointer advances only while more full blocks follow.
                            if (b) idst += outCount1;
                            resultCount += currentOutCount;
                        }
                    }
                }
            }
            if (IPPSignalProc.ippsFIRFree64f_32f(pState) != IPPError.ippStsNoErr)
                throw new Exception();
            return resultCount;
        }
    }
    #endregion
}

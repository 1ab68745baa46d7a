/*
 * Self-tests for filter classes; each method appends log lines to the list it receives by
 * reference and returns how many overloads it covers. The DelayLine DoFilter cases cut a test
 * signal into blocks and pass the blocks in order through a single DelayLine instance. They then
 * put the outputs back into one array and compare each output with an expected value
 * predictionOrder positions further on, using relative error in percent. A failed comparison
 * throws an exception, and that case's catch appends a message and lets the next case run. The
 * DeviceNoiseFilter and FIRFilter methods only log two lines and return their overload counts.
 */
namespace MelraVex.MathLib.Filters
{
    using System;
    using System.Collections.Generic;

    public static partial class AutoTest
    {
        /// <summary>
        /// Runs five DoFilter cases against three DelayLine overloads: five-argument, four-argument
        /// and two-argument. Each case builds a new DelayLine with a SequencePredictorZero
        /// predictor, so no case depends on another one's state.
        /// </summary>
        public static int testDoFilter__DelayLine(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilter__DelayLine test called");
            autoTestResult.Add("DoFilter__DelayLine 3 overloads");
            // Tolerance is in percent because the relative error is multiplied by 100 before the
            // check, so 0.001 allows a relative error of 1e-5.
            double tolerance = 0.001;
            // Twenty samples. Entries 10 to 19 repeat entries 0 to 9 except for the near-zero
            // values (0f, 1E-15f, -1E-15f), which the comparison thresholds skip.
            float[] data = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            TestReader reader = new TestReader(data);
            // predictionOrder is both the DelayLine constructor argument and the index offset
            // between output and expected values in every comparison loop.
            int predictionOrder = 5;
            int sourceIndex = 0;
            int destinationIndex = 0;
            // With 20 samples and a block length of 6 there are three full blocks (indices 0-5,
            // 6-11, 12-17) and a final block of 2 (18-19).
            int length = 6;
            int count = length;
            float[] destinationArray = new float[data.Length];
            // Same values as data. A result is checked against the expected entry predictionOrder
            // positions later, not against the same position.
            float[] expectedValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            // Thirty-six values, so blockLength 9 gives exactly four blocks and no remainder block
            // is created in case 2 or case 4.
            float[] blockData = new float[] { 
                0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1E-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 
                0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0.95105654f, -0.58778524f
             };
            // Case 2 reads from offset 2 of each 9-value block and writes 5 values starting at
            // offset 3 of an 8-value result array.
            int blockSourceIndex = 2;
            int blockDestinationIndex = 3;
            int blockLength = 9;
            int blockCount = 5;
            float[] blockDestinationArray = new float[blockData.Length];
            // The first 20 entries match data and the last 16 are zero. Only 4 blocks × 5 values =
            // 20 outputs are collected, and the zero tail is skipped by the expected-value
            // threshold.
            float[] blockExpectedValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 
                0f, 0f, 0f, 0f, 0f, 0f
             };
            // Each case has its own try, so one failure appends one message and the remaining
            // cases still run.
            try
            {
                DelayLine line = new DelayLine(predictionOrder);
                line.Predictor = new SequencePredictorZero();
                // Integer division: 20 / 6 = 3 full blocks. The leftover samples are handled by
                // the remainder checks below.
                int blockNumber = data.Length / length;
                List<float[]> dataBlock = new List<float[]>();
                List<float[]> resultBlock;
                for (int i = 0; i < blockNumber; i++)
                {
                    dataBlock.Add(new float[length]);
                }
                // 3 × 6 = 18 differs from 20, so a fourth block of 20 - 18 = 2 samples is added
                // after the full ones.
                if ((blockNumber * length) != data.Length)
                {
                    dataBlock.Add(new float[data.Length - (blockNumber * length)]);
                }
                for (int i = 0; i < blockNumber; i++)
                {
                    // Block i receives data[i*6 .. i*6+5]. sourceIndex and destinationIndex are 0
                    // here, so the offsets reduce to i*length and 0.
                    Array.Copy(data, sourceIndex + (i * length), dataBlock[i], destinationIndex, length);
                }
                if ((blockNumber * length) != data.Length)
                {
                    // Fills the short last block from position 18 onward. It must come after the
                    // full-block copies because it targets dataBlock[dataBlock.Count - 1].
                    Array.Copy(data, blockNumber * length, dataBlock[dataBlock.Count - 1], destinationIndex, data.Length - (blockNumber * length));
                }
                resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    // Each result array is sized destinationIndex plus the number of samples
                    // filtered: 6, 6, 6 and 2 for the four blocks.
                    resultBlock.Add(new float[destinationIndex + Math.Min(dataBlock[i].Length, count)]);
                    // Blocks go through the same DelayLine in their original order, so output for
                    // block i is produced after all earlier blocks.
                    line.DoFilter(dataBlock[i], resultBlock[i], sourceIndex, destinationIndex, Math.Min(dataBlock[i].Length, count));
                }
                for (int i = 0; i < resultBlock.Count; i++)
                {
                    // Output block i is placed at offset i*(length - destinationIndex). With
                    // destinationIndex 0 the offsets are 0, 6, 12 and 18, and the last block
                    // copies its 2 values into positions 18-19.
                    Array.Copy(resultBlock[i], destinationIndex, destinationArray, i * (length - destinationIndex), resultBlock[i].Length - destinationIndex);
                }
                // Pairs destinationArray[j - predictionOrder] with expectedValues[j]. For example,
                // j = 5 compares output 0 with expected 5, and j = 19 compares output 14 with
                // expected 19.
                for (int j = predictionOrder; j < destinationArray.Length; j++)
                {
                    // Skips pairs where the output is at most 1e-15 in magnitude or the expected
                    // value is at most 1e-14. This avoids dividing by the zero and 1E-15 entries,
                    // and skips outputs that are still zero.
                    if ((Math.Abs(destinationArray[j - predictionOrder]) > 1E-15) && (Math.Abs(expectedValues[j]) > 1E-14))
                    {
                        // Relative error in percent. For an expected value of 0.95105654, an
                        // output off by 0.0000095 gives about 0.001 percent, which is right at the
                        // limit.
                        if ((Math.Abs((destinationArray[j - predictionOrder] - expectedValues[j]) / expectedValues[j]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilter__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", exception.Message));
            }
            try
            {
                DelayLine line2 = new DelayLine(predictionOrder);
                line2.Predictor = new SequencePredictorZero();
                // Case 2 uses the five-argument overload with UseSourseDataForPredictionsOnLine
                // set to false on a separate instance.
                line2.UseSourseDataForPredictionsOnLine = false;
                // 36 / 9 = 4 and 4 × 9 = 36, so both remainder branches below are skipped for this
                // data.
                int blockNumber = blockData.Length / blockLength;
                List<float[]> dataBlock = new List<float[]>();
                List<float[]> resultBlock;
                for (int k = 0; k < blockNumber; k++)
                {
                    dataBlock.Add(new float[blockLength]);
                }
                if ((blockNumber * blockLength) != blockData.Length)
                {
                    dataBlock.Add(new float[blockData.Length - (blockNumber * blockLength)]);
                }
                for (int m = 0; m < blockNumber; m++)
                {
                    Array.Copy(blockData, m * blockLength, dataBlock[m], 0, blockLength);
                }
                if ((blockNumber * blockLength) != blockData.Length)
                {
                    Array.Copy(blockData, blockNumber * blockLength, dataBlock[dataBlock.Count - 1], 0, blockData.Length - (blockNumber * blockLength));
                }
                resultBlock = new List<float[]>();
                for (int n = 0; n < dataBlock.Count; n++)
                {
                    // A block is filtered only when it has more than blockSourceIndex (2) values.
                    // All four 9-value blocks pass, so resultBlock and dataBlock stay
                    // index-aligned here.
                    if (blockSourceIndex < dataBlock[n].Length)
                    {
                        // Result arrays are blockDestinationIndex + blockCount = 3 + 5 = 8 long,
                        // so positions 0-2 stay zero and positions 3-7 take the output.
                        resultBlock.Add(new float[blockDestinationIndex + blockCount]);
                        // The count is min(5, 9) = 5, so each block yields 5 values starting at
                        // destination offset 3.
                        line2.DoFilter(dataBlock[n], resultBlock[n], blockSourceIndex, blockDestinationIndex, Math.Min(blockCount, dataBlock[n].Length));
                    }
                }
                for (int i = 0; i < resultBlock.Count; i++)
                {
                    // Copies the 8 - 3 = 5 values from offset 3 of each result into offsets 0, 5,
                    // 10 and 15. Only the first 20 of the 36 entries are written.
                    Array.Copy(resultBlock[i], blockDestinationIndex, blockDestinationArray, i * blockCount, resultBlock[i].Length - blockDestinationIndex);
                }
                // Same offset comparison as case 1, over 36 positions. From position 20 on, the
                // expected values are zero and are skipped.
                for (int i = predictionOrder; i < blockDestinationArray.Length; i++)
                {
                    if ((Math.Abs(blockDestinationArray[i - predictionOrder]) > 1E-15) && (Math.Abs(blockExpectedValues[i]) > 1E-14))
                    {
                        if ((Math.Abs((blockDestinationArray[i - predictionOrder] - blockExpectedValues[i]) / blockExpectedValues[i]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilter__FIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", exception.Message));
            }
            // Reinitialises the shared parameters for cases 3 to 5. Everything keeps its earlier
            // value except blockDestinationIndex, which drops from 3 to 0 because the
            // four-argument overload takes no destination offset.
            sourceIndex = 0;
            destinationIndex = 0;
            length = 6;
            count = length;
            destinationArray = new float[data.Length];
            expectedValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            blockData = new float[] { 
                0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1E-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 
                0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0.95105654f, -0.58778524f
             };
            blockSourceIndex = 2;
            blockDestinationIndex = 0;
            blockLength = 9;
            blockCount = 5;
            // A fresh zeroed array is needed so that values written by case 2 do not leak into
            // case 4's comparison.
            blockDestinationArray = new float[blockData.Length];
            blockExpectedValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 
                0f, 0f, 0f, 0f, 0f, 0f
             };
            try
            {
                // Case 3 repeats case 1's blocking and checks but calls the four-argument
                // overload, which has no destination index.
                DelayLine line3 = new DelayLine(predictionOrder);
                line3.Predictor = new SequencePredictorZero();
                int blockNumber = data.Length / length;
                List<float[]> dataBlock = new List<float[]>();
                List<float[]> resultBlock;
                for (int i = 0; i < blockNumber; i++)
                {
                    dataBlock.Add(new float[length]);
                }
                if ((blockNumber * length) != data.Length)
                {
                    dataBlock.Add(new float[data.Length - (blockNumber * length)]);
                }
                for (int i = 0; i < blockNumber; i++)
                {
                    Array.Copy(data, sourceIndex + (i * length), dataBlock[i], destinationIndex, length);
                }
                if ((blockNumber * length) != data.Length)
                {
                    Array.Copy(data, blockNumber * length, dataBlock[dataBlock.Count - 1], destinationIndex, data.Length - (blockNumber * length));
                }
                resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex + Math.Min(dataBlock[i].Length, count)]);
                    // With no destination offset parameter, the output must land from index 0,
                    // which matches destinationIndex being 0 in the copy below.
                    line3.DoFilter(dataBlock[i], resultBlock[i], sourceIndex, Math.Min(dataBlock[i].Length, count));
                }
                for (int i = 0; i < resultBlock.Count; i++)
                {
                    Array.Copy(resultBlock[i], destinationIndex, destinationArray, i * (length - destinationIndex), resultBlock[i].Length - destinationIndex);
                }
                for (int i = predictionOrder; i < destinationArray.Length; i++)
                {
                    if ((Math.Abs(destinationArray[i - predictionOrder]) > 1E-15) && (Math.Abs(expectedValues[i]) > 1E-14))
                    {
                        if ((Math.Abs((destinationArray[i - predictionOrder] - expectedValues[i]) / expectedValues[i]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilter__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", exception.Message));
            }
            try
            {
                // Case 4 repeats case 2's 9-value blocks and source offset 2 with the
                // four-argument overload and the flag set to false.
                DelayLine line4 = new DelayLine(predictionOrder);
                line4.Predictor = new SequencePredictorZero();
                line4.UseSourseDataForPredictionsOnLine = false;
                int blockNumber = blockData.Length / blockLength;
                List<float[]> dataBlock = new List<float[]>();
                List<float[]> resultBlock;
                for (int i = 0; i < blockNumber; i++)
                {
                    dataBlock.Add(new float[blockLength]);
                }
                if ((blockNumber * blockLength) != blockData.Length)
                {
                    dataBlock.Add(new float[blockData.Length - (blockNumber * blockLength)]);
                }
                for (int i = 0; i < blockNumber; i++)
                {
                    Array.Copy(blockData, i * blockLength, dataBlock[i], 0, blockLength);
                }
                if ((blockNumber * blockLength) != blockData.Length)
                {
                    Array.Copy(blockData, blockNumber * blockLength, dataBlock[dataBlock.Count - 1], 0, blockData.Length - (blockNumber * blockLength));
                }
                resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    if (blockSourceIndex < dataBlock[i].Length)
                    {
                        // With blockDestinationIndex now 0, each result array is exactly
                        // blockCount = 5 long and is filled from its start.
                        resultBlock.Add(new float[blockDestinationIndex + blockCount]);
                        line4.DoFilter(dataBlock[i], resultBlock[i], blockSourceIndex, Math.Min(blockCount, dataBlock[i].Length));
                    }
                }
                for (int i = 0; i < resultBlock.Count; i++)
                {
                    // Copies all 5 values of each result into offsets 0, 5, 10 and 15 of
                    // blockDestinationArray.
                    Array.Copy(resultBlock[i], blockDestinationIndex, blockDestinationArray, i * blockCount, resultBlock[i].Length - blockDestinationIndex);
                }
                for (int i = predictionOrder; i < blockDestinationArray.Length; i++)
                {
                    if ((Math.Abs(blockDestinationArray[i - predictionOrder]) > 1E-15) && (Math.Abs(blockExpectedValues[i]) > 1E-14))
                    {
                        if ((Math.Abs((blockDestinationArray[i - predictionOrder] - blockExpectedValues[i]) / blockExpectedValues[i]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilter__FIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", exception.Message));
            }
            // Resets the case-1 parameters again and allocates a new destinationArray, so case 5
            // cannot pass on values written by case 3.
            sourceIndex = 0;
            destinationIndex = 0;
            length = 6;
            count = length;
            destinationArray = new float[data.Length];
            expectedValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            try
            {
                // Case 5 calls the two-argument overload, which takes only the source and
                // destination arrays.
                DelayLine line5 = new DelayLine(predictionOrder);
                line5.Predictor = new SequencePredictorZero();
                int blockNumber = data.Length / length;
                List<float[]> dataBlock = new List<float[]>();
                List<float[]> resultBlock;
                for (int i = 0; i < blockNumber; i++)
                {
                    dataBlock.Add(new float[length]);
                }
                if ((blockNumber * length) != data.Length)
                {
                    dataBlock.Add(new float[data.Length - (blockNumber * length)]);
                }
                for (int i = 0; i < blockNumber; i++)
                {
                    Array.Copy(data, sourceIndex + (i * length), dataBlock[i], destinationIndex, length);
                }
                if ((blockNumber * length) != data.Length)
                {
                    Array.Copy(data, blockNumber * length, dataBlock[dataBlock.Count - 1], destinationIndex, data.Length - (blockNumber * length));
                }
                resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    // Result sizes are still 6, 6, 6 and 2, so the amount of output per block
                    // depends only on the array lengths passed.
                    resultBlock.Add(new float[destinationIndex + Math.Min(dataBlock[i].Length, count)]);
                    line5.DoFilter(dataBlock[i], resultBlock[i]);
                }
                for (int i = 0; i < resultBlock.Count; i++)
                {
                    Array.Copy(resultBlock[i], destinationIndex, destinationArray, i * (length - destinationIndex), resultBlock[i].Length - destinationIndex);
                }
                for (int i = predictionOrder; i < destinationArray.Length; i++)
                {
                    if ((Math.Abs(destinationArray[i - predictionOrder]) > 1E-15) && (Math.Abs(expectedValues[i]) > 1E-14))
                    {
                        if ((Math.Abs((destinationArray[i - predictionOrder] - expectedValues[i]) / expectedValues[i]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilter__DelayLine(float[] sourceData, float[] destinationData) in test #1 ({0})", exception.Message));
            }
            // Returns the overload count (3) whatever the outcome; failures show only as extra
            // lines in autoTestResult.
            return 3;
        }

        /// <summary>
        /// Feeds the 20 samples one at a time through DoFilterOne on a single DelayLine and
        /// compares each filtered sample with the input predictionOrder steps earlier.
        /// </summary>
        public static int testDoFilterOne__DelayLine(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterOne__DelayLine test called");
            autoTestResult.Add("DoFilterOne__DelayLine 1 overloads");
            double tolerance = 0.001;
            float[] data = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            TestReader reader = new TestReader(data);
            int predictionOrder = 5;
            int sourceIndex = 0;
            int destinationIndex = 0;
            int length = 6;
            int count = length;
            float[] destinationArray = new float[data.Length];
            // Same values as data. Despite the name, these are the reference values the filtered
            // output is checked against.
            float[] actualValues = new float[] { 
                0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 
                0.58778524f, 0.58778524f, -0.95105654f, 1E-15f
             };
            try
            {
                DelayLine line = new DelayLine(predictionOrder);
                line.Predictor = new SequencePredictorZero();
                // DoFilterOne writes through a ref parameter, so each call fills one element of
                // this preallocated array.
                float[] filtered = new float[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    // Samples are passed strictly in index order, one call per sample, so output i
                    // is produced after inputs 0 to i.
                    line.DoFilterOne(data[i], ref filtered[i]);
                }
                // The direction is the reverse of the DoFilter checks: filtered[j] is compared
                // with actualValues[j - predictionOrder]. For example, j = 5 checks filtered[5]
                // against actualValues[0] = 0.95105654.
                for (int j = predictionOrder; j < actualValues.Length; j++)
                {
                    // Only the reference value is screened, at 1e-14. For example, j = 9
                    // (reference actualValues[4] = 0) and j = 14 (reference -1E-15) are skipped,
                    // and a zero output against a nonzero reference counts as a 100 percent error.
                    if (Math.Abs(actualValues[j - predictionOrder]) > 1E-14)
                    {
                        if ((Math.Abs((filtered[j] - actualValues[j - predictionOrder]) / actualValues[j - predictionOrder]) * 100f) > tolerance)
                        {
                            throw new Exception("Error in calculations!");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                autoTestResult.Add(string.Format("DoFilterOne__DelayLine(float sourceData, ref float destinationData) in test #1 ({0})", exception.Message));
            }
            // Returns the overload count, 1, matching the second log line.
            return 1;
        }

        /// <summary>
        /// Appends the call line and the overload-count line and returns 1. No DeviceNoiseFilter is
        /// created here.
        /// </summary>
        public static int testComplete__DeviceNoiseFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Complete__DeviceNoiseFilter test called");
            autoTestResult.Add("Complete__DeviceNoiseFilter 1 overloads");
            return 1;
        }

        public static int testReset__DeviceNoiseFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Reset__DeviceNoiseFilter test called");
            autoTestResult.Add("Reset__DeviceNoiseFilter 1 overloads");
            return 1;
        }

        /// <summary>
        /// Logs three DoFilter overloads for DeviceNoiseFilter and returns 3 without building a
        /// filter or comparing values.
        /// </summary>
        public static int testDoFilter__DeviceNoiseFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilter__DeviceNoiseFilter test called");
            autoTestResult.Add("DoFilter__DeviceNoiseFilter 3 overloads");
            return 3;
        }

        public static int testDoFilterOne__DeviceNoiseFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterOne__DeviceNoiseFilter test called");
            autoTestResult.Add("DoFilterOne__DeviceNoiseFilter 1 overloads");
            return 1;
        }

        /// <summary>
        /// Logs five DoFilterDirect overloads and returns 5, the largest count reported in this
        /// file.
        /// </summary>
        public static int testDoFilterDirect__DeviceNoiseFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterDirect__DeviceNoiseFilter test called");
            autoTestResult.Add("DoFilterDirect__DeviceNoiseFilter 5 overloads");
            return 5;
        }

        /// <summary>
        /// Appends the call and overload lines for FIRFilter.Complete and returns 1. It does not
        /// change autoTestResult in any other way.
        /// </summary>
        public static int testComplete__FIRFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Complete__FIRFilter test called");
            autoTestResult.Add("Complete__FIRFilter 1 overloads");
            return 1;
        }

        public static int testReset__FIRFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Reset__FIRFilter test called");
            autoTestResult.Add("Reset__FIRFilter 1 overloads");
            return 1;
        }

        /// <summary>
        /// Logs one GetCoefficients overload for FIRFilter and returns 1, following the same
        /// log-then-count pattern as the methods above.
        /// </summary>
        public static int testGetCoefficients__FIRFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetCoefficients__FIRFilter test called");
            autoTestResult.Add("GetCoefficients__FIRFilter 1 overloads");
            return 1;
        }
    }
}

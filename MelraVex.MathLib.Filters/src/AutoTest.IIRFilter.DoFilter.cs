/*
 * Runs three overloads of IIRFilter.DoFilter over a fixed 20-sample sequence and checks the output
 * against stored expected values. Each case builds a new filter from a Butterworth coefficient set
 * and splits the input into blocks. It calls DoFilter once per block on that same instance, so
 * filter state carries from one block to the next. It then copies each block's output into one
 * flat array and checks every sample's relative error. A thrown check or any other exception is
 * caught per case and appended to autoTestResult, tagged with the overload signature and case
 * number, so later cases still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelraVex.MathLib.Filters
{
    static public partial class AutoTest
    {
        /// <summary>
        /// Reports through the caller's list rather than the return value: a passing run adds only
        /// the two header lines, and each failing case adds one more line. The list is passed by
        /// ref but only appended to, never reassigned.
        /// </summary>
        static public int testDoFilter__IIRFilter(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilter__IIRFilter test called");
            autoTestResult.Add("DoFilter__IIRFilter 3 overloads");
            // This is a percentage, because the checks multiply the relative error by 100. 0.001
            // percent is a relative tolerance of 1e-5. For an expected 0.12208999, a result may
            // differ by up to about 1.22e-6 before the case fails.
            double percentError = 0.001;
            // Twenty input samples shared by every case that reads testData. Tolerances and block
            // counts below are worked from this length of 20.
            float[] testData = new float[] { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1E-15f };
            TestReader testReader = new TestReader(testData);

            #region 3 overload testing
            // Case 1 parameters. sourceIndex and destinationIndex serve twice: as offsets when
            // slicing testData into blocks, and as the offsets passed to DoFilter. At 0 the blocks
            // are plain slices and DoFilter writes from the start of each output buffer.
            int sourceIndex_1 = 0;
            int destinationIndex_1 = 0;
            int sizeOfBlock_1 = 6;
            int count_1 = sizeOfBlock_1;
            float[] resultData_1 = new float[testData.Length];
            // Expected output for the full 20 samples. The same values appear as correctData_3,
            // whose case uses a block size of 5 instead of 6. Both cases must therefore give
            // identical output whichever way the input is split into blocks.
            float[] correctData_1 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            // Cases 1, 3 and 4 all use this same GetCoefficients_1 call. Case 2 swaps
            // FilterType.Band in for FilterType.LF and passes 0.8 and 2.2 in place of the single
            // 2.
            double[][] designData_1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            int sourceIndex_2 = 0;
            int destinationIndex_2 = 0;
            int sizeOfBlock_2 = 6;
            int count_2 = sizeOfBlock_2;
            float[] resultData_2 = new float[testData.Length];
            float[] correctData_2 = new float[] { 0.07841684f, -0.21608165f, -0.087004796f, 0.76159143f, -0.44648245f, -0.84380645f, 1.0651498f, 0.13396916f, -0.9660893f, 0.4754878f, 0.6077146f, -0.8492329f, -0.1763409f, 1.0460066f, -0.5005431f, -0.68294483f, 0.89829683f, 0.11033881f, -0.95529306f, 0.4514584f };
            double[][] designData_2 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, 10, 1, 5, 0.8, 2.2, 1 / Math.Sqrt(2));
            int sourceIndex_3 = 0;
            int destinationIndex_3 = 0;
            // Block size 5 divides 20 evenly, giving four full blocks and no short tail. Cases 1
            // and 2 use 6, which leaves a two-sample tail block.
            int sizeOfBlock_3 = 5;
            int count_3 = sizeOfBlock_3;
            float[] resultData_3 = new float[testData.Length];
            float[] correctData_3 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            double[][] designData_3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            // Longer input of 36 samples for case 4, cut into four blocks of nine. In each block,
            // the five samples at offsets 2 to 6 match five consecutive samples of testData. For
            // example, block 0 gives testData[0..4] and block 1 gives testData[5..9], so the
            // windows together rebuild testData.
            float[] testData4 = new float[] { 0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1E-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0.95105654f, -0.58778524f };
            // Case 4 reads five samples starting at offset 2 of each nine-sample block. It writes
            // them starting at offset 3 of an eight-slot output buffer, which is
            // destinationIndex_4 plus count_4.
            int sourceIndex_4 = 2;
            int destinationIndex_4 = 3;
            int sizeOfBlock_4 = 9;
            int count_4 = 5;
            // Sized from testData (20), not testData4 (36). Each of the four windows writes five
            // values, which fills it exactly.
            float[] resultData_4 = new float[testData.Length];
            // The check loop runs only over resultData_4's 20 entries, so only the first 20 values
            // here are compared. These match correctData_1, because the windows rebuild the same
            // input for the same design.
            float[] correctData_4 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
            double[][] designData_4 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            // Each case sits in its own try. A mismatch, or an exception from Array.Copy or
            // DoFilter, is recorded and then the next case runs.
            try
            {
                // A new filter per case, so no state from an earlier case affects this one.
                IIRFilter filter = new IIRFilter(designData_1);
                filter.Predictor = new SequencePredictorZero();
                // Integer division gives the number of full blocks. With 20 samples and a block
                // size of 6 that is 3, leaving 2 samples over.
                int numOfBlocks = testData.Length / sizeOfBlock_1;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_1]);
                // Adds a short tail block when the length is not a multiple of the block size. In
                // the 20-by-6 case this is one block of 2.
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_1]);
                // Copies full blocks in input order. The read offset is sourceIndex_1 + i *
                // sizeOfBlock_1: 0, 6 and 12 here.
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_1 + i * sizeOfBlock_1, dataBlock[i], destinationIndex_1, sizeOfBlock_1);
                // Fills the tail block from the samples after the last full block, at offset 18
                // for two samples.
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_1, dataBlock[dataBlock.Count - 1], destinationIndex_1, testData.Length - numOfBlocks * sizeOfBlock_1);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    // The output buffer leaves destinationIndex_1 leading slots before the
                    // filtered samples. Clamping the count to the block length gives the
                    // two-sample tail block a two-slot buffer.
                    resultBlock.Add(new float[destinationIndex_1 + Math.Min(dataBlock[i].Length, count_1)]);
                    // Blocks go through the same filter instance in input order. Without the
                    // clamp, the tail block would be asked for six samples when it holds two.
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_1, destinationIndex_1, Math.Min(dataBlock[i].Length, count_1));
                }
                // Drops the leading destinationIndex_1 slots of each buffer and places the rest at
                // i * (sizeOfBlock_1 - destinationIndex_1). With both at 6 and 0, blocks land at
                // 0, 6, 12 and 18.
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_1, resultData_1, i * (sizeOfBlock_1 - destinationIndex_1), resultBlock[i].Length - destinationIndex_1);
                // Compares a pair only when both magnitudes exceed 1E-15, which also avoids
                // dividing by an expected 0. Any pair whose relative error exceeds percentError
                // percent throws, and the catch below records it.
                for (int i = 0; i < resultData_1.Length; i++) if (Math.Abs(resultData_1[i]) > 1E-15 && Math.Abs(correctData_1[i]) > 1E-15) if (Math.Abs((resultData_1[i] - correctData_1[i]) / correctData_1[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the five-argument overload, the case number and the exception
                // text.
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 1, e.Message));
            }

            try
            {
                // Same flow as case 1, with the band-type coefficients and their own expected
                // output.
                IIRFilter filter = new IIRFilter(designData_2);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_2;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_2]);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_2]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_2 + i * sizeOfBlock_2, dataBlock[i], destinationIndex_2, sizeOfBlock_2);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_2, dataBlock[dataBlock.Count - 1], destinationIndex_2, testData.Length - numOfBlocks * sizeOfBlock_2);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_2 + Math.Min(dataBlock[i].Length, count_2)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_2, destinationIndex_2, Math.Min(dataBlock[i].Length, count_2));
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_2, resultData_2, i * (sizeOfBlock_2 - destinationIndex_2), resultBlock[i].Length - destinationIndex_2);
                for (int i = 0; i < resultData_2.Length; i++) if (Math.Abs(resultData_2[i]) > 1E-15 && Math.Abs(correctData_2[i]) > 1E-15) if (Math.Abs((resultData_2[i] - correctData_2[i]) / correctData_2[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 2, e.Message));
            }

            try
            {
                // Same flow as case 1 with a block size of 5. That gives four full blocks at
                // offsets 0, 5, 10 and 15, and no tail block.
                IIRFilter filter = new IIRFilter(designData_3);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_3;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_3]);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_3]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_3 + i * sizeOfBlock_3, dataBlock[i], destinationIndex_3, sizeOfBlock_3);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_3, dataBlock[dataBlock.Count - 1], destinationIndex_3, testData.Length - numOfBlocks * sizeOfBlock_3);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_3 + Math.Min(dataBlock[i].Length, count_3)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_3, destinationIndex_3, Math.Min(dataBlock[i].Length, count_3));
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_3, resultData_3, i * (sizeOfBlock_3 - destinationIndex_3), resultBlock[i].Length - destinationIndex_3);
                for (int i = 0; i < resultData_3.Length; i++) if (Math.Abs(resultData_3[i]) > 1E-15 && Math.Abs(correctData_3[i]) > 1E-15) if (Math.Abs((resultData_3[i] - correctData_3[i]) / correctData_3[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 3, e.Message));
            }

            try
            {
                // Case 4 is the only case that also sets UseSourseDataForPredictionsOnLine to
                // false on the filter.
                IIRFilter filter = new IIRFilter(designData_4);
                filter.Predictor = new SequencePredictorZero();
                filter.UseSourseDataForPredictionsOnLine = false;
                int numOfBlocks = testData4.Length / sizeOfBlock_4;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_4]);
                if (numOfBlocks * sizeOfBlock_4 != testData4.Length) dataBlock.Add(new float[testData4.Length - numOfBlocks * sizeOfBlock_4]);
                // Blocks are copied from offset 0 into offset 0 of each block. The window offsets
                // are applied only through the DoFilter arguments.
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData4, i * sizeOfBlock_4, dataBlock[i], 0, sizeOfBlock_4);
                if (numOfBlocks * sizeOfBlock_4 != testData4.Length) Array.Copy(testData4, numOfBlocks * sizeOfBlock_4, dataBlock[dataBlock.Count - 1], 0, testData4.Length - numOfBlocks * sizeOfBlock_4);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    // Guards against a block too short to hold the start offset. With 36 samples
                    // in blocks of 9, all four blocks pass.
                    if (sourceIndex_4 < dataBlock[i].Length)
                    {
                        // Eight slots per buffer: three leading slots that are never read back,
                        // plus five filtered samples.
                        resultBlock.Add(new float[destinationIndex_4 + count_4]);
                        // Filters samples 2 to 6 of the block into slots 3 to 7 of the buffer.
                        // Math.Min(5, 9) leaves the count at 5.
                        filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_4, destinationIndex_4, Math.Min(count_4, dataBlock[i].Length));
                    }
                }
                // Copies slots 3 to 7 of each buffer to i * 5, so the four windows fill
                // resultData_4 at 0, 5, 10 and 15.
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_4, resultData_4, i * count_4, resultBlock[i].Length - destinationIndex_4);
                for (int i = 0; i < resultData_4.Length; i++) if (Math.Abs(resultData_4[i]) > 1E-15 && Math.Abs(correctData_4[i]) > 1E-15) if (Math.Abs((resultData_4[i] - correctData_4[i]) / correctData_4[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 4, e.Message));
            }
            #endregion 3 overload testing

            #region 2 overload testing
            // The second region repeats the four cases against the four-argument overload, which
            // has no destination offset. Every destinationIndex here is 0, so the slicing and
            // stitching stay consistent with a call that takes none. The result arrays are made
            // new, so values left by the first region cannot satisfy a comparison.
            sourceIndex_1 = 0;
            destinationIndex_1 = 0;
            sizeOfBlock_1 = 6;
            count_1 = sizeOfBlock_1;
            resultData_1 = new float[testData.Length];
            correctData_1 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            designData_1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            sourceIndex_2 = 0;
            destinationIndex_2 = 0;
            sizeOfBlock_2 = 6;
            count_2 = sizeOfBlock_2;
            resultData_2 = new float[testData.Length];
            correctData_2 = new float[] { 0.07841684f, -0.21608165f, -0.087004796f, 0.76159143f, -0.44648245f, -0.84380645f, 1.0651498f, 0.13396916f, -0.9660893f, 0.4754878f, 0.6077146f, -0.8492329f, -0.1763409f, 1.0460066f, -0.5005431f, -0.68294483f, 0.89829683f, 0.11033881f, -0.95529306f, 0.4514584f };
            designData_2 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, 10, 1, 5, 0.8, 2.2, 1 / Math.Sqrt(2));
            sourceIndex_3 = 0;
            destinationIndex_3 = 0;
            sizeOfBlock_3 = 5;
            count_3 = sizeOfBlock_3;
            resultData_3 = new float[testData.Length];
            correctData_3 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            designData_3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            testData4 = new float[] { 0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1E-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1E-15f, 0.95105654f, -0.58778524f };
            sourceIndex_4 = 2;
            // Set to 0, unlike the 3 used earlier. Output buffers then hold exactly five slots and
            // are copied back from slot 0.
            destinationIndex_4 = 0;
            sizeOfBlock_4 = 9;
            count_4 = 5;
            resultData_4 = new float[testData.Length];
            correctData_4 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
            designData_4 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            try
            {
                IIRFilter filter = new IIRFilter(designData_1);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_1;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_1]);
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_1]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_1 + i * sizeOfBlock_1, dataBlock[i], destinationIndex_1, sizeOfBlock_1);
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_1, dataBlock[dataBlock.Count - 1], destinationIndex_1, testData.Length - numOfBlocks * sizeOfBlock_1);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_1 + Math.Min(dataBlock[i].Length, count_1)]);
                    // The four-argument overload takes the start offset and count. The destination
                    // offset is not passed, and with destinationIndex_1 at 0 the copy-back reads
                    // from slot 0.
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_1, Math.Min(dataBlock[i].Length, count_1));
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_1, resultData_1, i * (sizeOfBlock_1 - destinationIndex_1), resultBlock[i].Length - destinationIndex_1);
                for (int i = 0; i < resultData_1.Length; i++) if (Math.Abs(resultData_1[i]) > 1E-15 && Math.Abs(correctData_1[i]) > 1E-15) if (Math.Abs((resultData_1[i] - correctData_1[i]) / correctData_1[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message text names the four-argument overload so failures can be told apart
                // from the first region's.
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 1, e.Message));
            }

            try
            {
                IIRFilter filter = new IIRFilter(designData_2);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_2;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_2]);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_2]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_2 + i * sizeOfBlock_2, dataBlock[i], destinationIndex_2, sizeOfBlock_2);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_2, dataBlock[dataBlock.Count - 1], destinationIndex_2, testData.Length - numOfBlocks * sizeOfBlock_2);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_2 + Math.Min(dataBlock[i].Length, count_2)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_2, Math.Min(dataBlock[i].Length, count_2));
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_2, resultData_2, i * (sizeOfBlock_2 - destinationIndex_2), resultBlock[i].Length - destinationIndex_2);
                for (int i = 0; i < resultData_2.Length; i++) if (Math.Abs(resultData_2[i]) > 1E-15 && Math.Abs(correctData_2[i]) > 1E-15) if (Math.Abs((resultData_2[i] - correctData_2[i]) / correctData_2[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 2, e.Message));
            }

            try
            {
                IIRFilter filter = new IIRFilter(designData_3);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_3;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_3]);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_3]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_3 + i * sizeOfBlock_3, dataBlock[i], destinationIndex_3, sizeOfBlock_3);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_3, dataBlock[dataBlock.Count - 1], destinationIndex_3, testData.Length - numOfBlocks * sizeOfBlock_3);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_3 + Math.Min(dataBlock[i].Length, count_3)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_3, Math.Min(dataBlock[i].Length, count_3));
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_3, resultData_3, i * (sizeOfBlock_3 - destinationIndex_3), resultBlock[i].Length - destinationIndex_3);
                for (int i = 0; i < resultData_3.Length; i++) if (Math.Abs(resultData_3[i]) > 1E-15 && Math.Abs(correctData_3[i]) > 1E-15) if (Math.Abs((resultData_3[i] - correctData_3[i]) / correctData_3[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 3, e.Message));
            }

            try
            {
                // Case 4 again, against the four-argument overload, with
                // UseSourseDataForPredictionsOnLine false as before.
                IIRFilter filter = new IIRFilter(designData_4);
                filter.Predictor = new SequencePredictorZero();
                filter.UseSourseDataForPredictionsOnLine = false;
                int numOfBlocks = testData4.Length / sizeOfBlock_4;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_4]);
                if (numOfBlocks * sizeOfBlock_4 != testData4.Length) dataBlock.Add(new float[testData4.Length - numOfBlocks * sizeOfBlock_4]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData4, i * sizeOfBlock_4, dataBlock[i], 0, sizeOfBlock_4);
                if (numOfBlocks * sizeOfBlock_4 != testData4.Length) Array.Copy(testData4, numOfBlocks * sizeOfBlock_4, dataBlock[dataBlock.Count - 1], 0, testData4.Length - numOfBlocks * sizeOfBlock_4);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    if (sourceIndex_4 < dataBlock[i].Length)
                    {
                        // With destinationIndex_4 at 0, each buffer is exactly count_4 = 5 slots
                        // long.
                        resultBlock.Add(new float[destinationIndex_4 + count_4]);
                        // Reads samples 2 to 6 of each nine-sample block. The results are compared
                        // with the same expected values as the first region's case 4.
                        filter.DoFilter(dataBlock[i], resultBlock[i], sourceIndex_4, Math.Min(count_4, dataBlock[i].Length));
                    }
                }
                // Blocks land at 0, 5, 10 and 15 of resultData_4, each copying the whole five-slot
                // buffer.
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_4, resultData_4, i * count_4, resultBlock[i].Length - destinationIndex_4);
                for (int i = 0; i < resultData_4.Length; i++) if (Math.Abs(resultData_4[i]) > 1E-15 && Math.Abs(correctData_4[i]) > 1E-15) if (Math.Abs((resultData_4[i] - correctData_4[i]) / correctData_4[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 4, e.Message));
            }
            #endregion 2 overload testing

            #region 1 overload testing
            // The third region runs cases 1 to 3 against the two-argument overload, which is
            // passed only the source and destination arrays. The parameters are reset to the first
            // region's values. Only sizeOfBlock is still used in slicing and stitching, since both
            // indices are 0.
            sourceIndex_1 = 0;
            destinationIndex_1 = 0;
            sizeOfBlock_1 = 6;
            count_1 = sizeOfBlock_1;
            resultData_1 = new float[testData.Length];
            correctData_1 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            designData_1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            sourceIndex_2 = 0;
            destinationIndex_2 = 0;
            sizeOfBlock_2 = 6;
            count_2 = sizeOfBlock_2;
            resultData_2 = new float[testData.Length];
            correctData_2 = new float[] { 0.07841684f, -0.21608165f, -0.087004796f, 0.76159143f, -0.44648245f, -0.84380645f, 1.0651498f, 0.13396916f, -0.9660893f, 0.4754878f, 0.6077146f, -0.8492329f, -0.1763409f, 1.0460066f, -0.5005431f, -0.68294483f, 0.89829683f, 0.11033881f, -0.95529306f, 0.4514584f };
            designData_2 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, 10, 1, 5, 0.8, 2.2, 1 / Math.Sqrt(2));
            sourceIndex_3 = 0;
            destinationIndex_3 = 0;
            sizeOfBlock_3 = 5;
            count_3 = sizeOfBlock_3;
            resultData_3 = new float[testData.Length];
            correctData_3 = new float[] { 0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f };
            designData_3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            try
            {
                IIRFilter filter = new IIRFilter(designData_1);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_1;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_1]);
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_1]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_1 + i * sizeOfBlock_1, dataBlock[i], destinationIndex_1, sizeOfBlock_1);
                if (numOfBlocks * sizeOfBlock_1 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_1, dataBlock[dataBlock.Count - 1], destinationIndex_1, testData.Length - numOfBlocks * sizeOfBlock_1);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    // The buffer is as long as its block: six for full blocks and two for the tail
                    // in this case. The call below is given no count or offsets.
                    resultBlock.Add(new float[destinationIndex_1 + Math.Min(dataBlock[i].Length, count_1)]);
                    // Only the arrays are passed. The expected output is the same as with explicit
                    // counts, so this call must cover the whole block, with filter state again
                    // carrying between blocks.
                    filter.DoFilter(dataBlock[i], resultBlock[i]);
                }
                // With destinationIndex_1 at 0, each whole buffer lands at i * 6.
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_1, resultData_1, i * (sizeOfBlock_1 - destinationIndex_1), resultBlock[i].Length - destinationIndex_1);
                for (int i = 0; i < resultData_1.Length; i++) if (Math.Abs(resultData_1[i]) > 1E-15 && Math.Abs(correctData_1[i]) > 1E-15) if (Math.Abs((resultData_1[i] - correctData_1[i]) / correctData_1[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData) in test #{0} ({1})", 1, e.Message));
            }

            try
            {
                IIRFilter filter = new IIRFilter(designData_2);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_2;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_2]);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_2]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_2 + i * sizeOfBlock_2, dataBlock[i], destinationIndex_2, sizeOfBlock_2);
                if (numOfBlocks * sizeOfBlock_2 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_2, dataBlock[dataBlock.Count - 1], destinationIndex_2, testData.Length - numOfBlocks * sizeOfBlock_2);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_2 + Math.Min(dataBlock[i].Length, count_2)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i]);
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_2, resultData_2, i * (sizeOfBlock_2 - destinationIndex_2), resultBlock[i].Length - destinationIndex_2);
                for (int i = 0; i < resultData_2.Length; i++) if (Math.Abs(resultData_2[i]) > 1E-15 && Math.Abs(correctData_2[i]) > 1E-15) if (Math.Abs((resultData_2[i] - correctData_2[i]) / correctData_2[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData) in test #{0} ({1})", 2, e.Message));
            }

            try
            {
                // Five-sample blocks through the two-argument overload, checked against the same
                // expected values as cases 1 and 3 above.
                IIRFilter filter = new IIRFilter(designData_3);
                filter.Predictor = new SequencePredictorZero();
                int numOfBlocks = testData.Length / sizeOfBlock_3;
                List<float[]> dataBlock = new List<float[]>();
                for (int i = 0; i < numOfBlocks; i++) dataBlock.Add(new float[sizeOfBlock_3]);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) dataBlock.Add(new float[testData.Length - numOfBlocks * sizeOfBlock_3]);
                for (int i = 0; i < numOfBlocks; i++) Array.Copy(testData, sourceIndex_3 + i * sizeOfBlock_3, dataBlock[i], destinationIndex_3, sizeOfBlock_3);
                if (numOfBlocks * sizeOfBlock_3 != testData.Length) Array.Copy(testData, numOfBlocks * sizeOfBlock_3, dataBlock[dataBlock.Count - 1], destinationIndex_3, testData.Length - numOfBlocks * sizeOfBlock_3);
                List<float[]> resultBlock = new List<float[]>();
                for (int i = 0; i < dataBlock.Count; i++)
                {
                    resultBlock.Add(new float[destinationIndex_3 + Math.Min(dataBlock[i].Length, count_3)]);
                    filter.DoFilter(dataBlock[i], resultBlock[i]);
                }
                for (int i = 0; i < resultBlock.Count; i++) Array.Copy(resultBlock[i], destinationIndex_3, resultData_3, i * (sizeOfBlock_3 - destinationIndex_3), resultBlock[i].Length - destinationIndex_3);
                for (int i = 0; i < resultData_3.Length; i++) if (Math.Abs(resultData_3[i]) > 1E-15 && Math.Abs(correctData_3[i]) > 1E-15) if (Math.Abs((resultData_3[i] - correctData_3[i]) / correctData_3[i]) * 100 > percentError) throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilter(float[] sourceData, float[] destinationData) in test #{0} ({1})", 3, e.Message));
            }
            #endregion 1 overload testing
            // Always returns 3, whether or not any case failed. Pass or fail shows only in the
            // lines added to autoTestResult.
            return 3;
        }
    }
}

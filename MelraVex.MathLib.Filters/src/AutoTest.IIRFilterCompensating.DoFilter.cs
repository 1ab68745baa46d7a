/*
 * Checks an IIR filter's block overloads of DoFilter and its per-sample DoFilterOne against fixed
 * expected outputs. Each test builds its own IIRFilterCompensating with the same three constructor
 * values and a SequencePredictorZero predictor. It cuts a test signal into chunks, feeds the
 * chunks in order through that one instance, joins the outputs and compares them with the expected
 * array by relative error. Every test expects the same 20 output values whether the signal is fed
 * in blocks of 6, in blocks of 5, from offsets inside 9-sample blocks or one sample at a time.
 * Results go into the caller's shared list, and a test writes to it only when an exception escapes
 * its try block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        /// <summary>
        /// Runs three groups of tests, one group per DoFilter overload: five arguments, then four,
        /// then two. The first two groups have three tests each and the last has two. The variables
        /// declared here are reassigned between groups, so each group starts with the same settings
        /// and new output arrays.
        /// </summary>
        public static int testDoFilter__IIRFilterCompensating(ref List<string> autoTestResult)
        {
            // These two header lines are the only entries a fully passing run adds, because a test
            // that passes writes nothing to the list.
            autoTestResult.Add("DoFilter__IIRFilterCompensating test called");
            autoTestResult.Add("DoFilter__IIRFilterCompensating 3 overloads");            

            // The tolerance is a percentage, so 0.0001 allows a relative error of 1e-6. For the
            // expected value 3.4384727, an output that differs by more than about 3.4e-6 fails.
            double scErrorPercent = 0.0001;

            // Samples 5 to 9 are the negatives of samples 0 to 4, and the whole ten-sample pattern
            // then repeats. The expected output below shows the same sign flip from index 15
            // onward.
            float[] sourceData = new float[20] { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f };
            
            TestReader TR = new TestReader(sourceData);

            int sourceIndex = 0;
            int destinationIndex = 0;
            // The chunk size for the first test. 20 / 6 leaves a 2-sample remainder, so the last
            // chunk is shorter than the rest.
            int count = 6;
            int expCount = count;
            float[] destinationData = new float[sourceData.Length];
            // The same 20 values are used as expDestinationData2 and as the first 20 entries of
            // expDestinationData3. All tests therefore require the same result for the same sample
            // sequence, however it is cut into chunks.
            float[] expDestinationData = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };

            
            int sourceIndex2 = 0;
            int destinationIndex2 = 0;
            int count2 = 5;
            int expCount2 = count2;
            float[] destinationData2 = new float[sourceData.Length];
            float[] expDestinationData2 = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };

            // 36 samples, cut into four chunks of 9. Reading 5 samples from offset 2 of each chunk
            // gives sourceData3[2..6], [11..15], [20..24] and [29..33]. These match
            // sourceData[0..4], [5..9], [10..14] and [15..19], so the filter sees the same
            // 20-sample sequence as the other tests.
            float[] sourceData3 = new float[] {  0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1e-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f, 
                                                    0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f, 0.95105654f, -0.58778524f };
            
            // Each 9-sample chunk is filtered from offset 2 into offset 3 of an output buffer,
            // with expCount3 giving the 5 samples taken per chunk.
            int sourceIndex3 = 2;
            int destinationIndex3 = 3;
            int count3 = 9;
            int expCount3 = 5;
            float[] destinationData3 = new float[sourceData3.Length];
            // The trailing 16 zeros cover positions 20 to 35, which reassembly never fills. The
            // comparison skips them because it needs both values to be nonzero.
            float[] expDestinationData3 = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f,
                                                               0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };

            #region test #1
            try
            {
                // A new instance per test keeps filter state from one test out of the next. The
                // same constructor values are used in every test, so all expected arrays match.
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                // N counts full chunks: 20 / 6 = 3, with 20 - 18 = 2 samples left over for an
                // extra short chunk.
                int N = sourceData.Length / count;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count]);
                if (N * count != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count]);

                // Full chunk ii takes source samples ii * 6 to ii * 6 + 5. The remainder copy then
                // takes samples 18 and 19. The offset inside each chunk is destinationIndex, which
                // is 0 here.
                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex + ii * count, sourceDataAll[ii], destinationIndex, count);
                if (N * count != sourceData.Length)
                    Array.Copy(sourceData, N * count, sourceDataAll[sourceDataAll.Count - 1], destinationIndex, sourceData.Length - N * count);
                
                
                List<float[]> destinationDataAll = new List<float[]>();                
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    // Each buffer is destinationIndex plus the samples to filter: 6 for full
                    // chunks and Math.Min(2, 6) = 2 for the short last chunk. The Math.Min keeps
                    // the count within the last chunk's length.
                    destinationDataAll.Add(new float[destinationIndex + Math.Min(sourceDataAll[ii].Length, expCount)]);
                    // The one filter instance is reused for every chunk in signal order. So the
                    // output of later chunks can depend on what earlier chunks left in the filter,
                    // which the continuous expected output requires.
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex, destinationIndex, Math.Min(sourceDataAll[ii].Length, expCount));
                }                

                // With destinationIndex 0, chunk outputs land at 0, 6, 12 and 18, and the last
                // copy moves just its 2 values. This rebuilds one 20-sample output in the order of
                // the input.
                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex, destinationData, ii * (count - destinationIndex), destinationDataAll[ii].Length - destinationIndex);

                // Positions where either value is within 1e-15 of zero are skipped, since the
                // relative error divides by the expected value. Every other position must be
                // within scErrorPercent.
                for (int ii = 0; ii < destinationData.Length; ii++)
                    if (Math.Abs(destinationData[ii]) > 1e-15 && Math.Abs(expDestinationData[ii]) > 1e-15)
                        if (Math.Abs((destinationData[ii] - expDestinationData[ii]) / expDestinationData[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the overload and test number and adds the exception text. That
                // text is either the mismatch message thrown above or whatever the filter or an
                // array copy threw.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", e.Message));
            }
            #endregion

            #region test #2
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                // 20 / 5 = 4 with no remainder, so the short-chunk branches below are not taken in
                // this test.
                int N = sourceData.Length / count2;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count2]);
                if (N * count2 != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count2]);

                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex2 + ii * count2, sourceDataAll[ii], destinationIndex2, count2);
                if (N * count2 != sourceData.Length)
                    Array.Copy(sourceData, N * count2, sourceDataAll[sourceDataAll.Count - 1], destinationIndex2, sourceData.Length - N * count2);


                List<float[]> destinationDataAll = new List<float[]>();
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    // With count2 = 5 and no short chunk, every output buffer holds exactly 5
                    // values.
                    destinationDataAll.Add(new float[destinationIndex2 + Math.Min(sourceDataAll[ii].Length, expCount2)]);
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex2, destinationIndex2, Math.Min(sourceDataAll[ii].Length, expCount2));
                }
                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex2, destinationData2, ii * (count2 - destinationIndex2), destinationDataAll[ii].Length - destinationIndex2);

                for (int ii = 0; ii < destinationData2.Length; ii++)
                    if (Math.Abs(destinationData2[ii]) > 1e-15 && Math.Abs(expDestinationData2[ii]) > 1e-15)
                    if (Math.Abs((destinationData2[ii] - expDestinationData2[ii]) / expDestinationData2[ii]) * 100 > scErrorPercent)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", e.Message));
            }
            #endregion

            #region test #3
            try
            {                
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();
                // This test alone switches this property off. It is set before the first DoFilter
                // call, so it applies to every chunk.
                IIRFC.UseSourseDataForPredictionsOnLine = false;

                // 36 / 9 = 4 with no remainder.
                int N = sourceData3.Length / count3;

                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count3]);
                if (N * count3 != sourceData3.Length)
                    sourceDataAll.Add(new float[sourceData3.Length - N * count3]);
                
                // Chunks are copied to offset 0, not to sourceIndex3. The offset is applied later
                // by DoFilter's sourceIndex argument.
                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData3, ii * count3, sourceDataAll[ii], 0, count3);
                if (N * count3 != sourceData3.Length)
                    Array.Copy(sourceData3, N * count3, sourceDataAll[sourceDataAll.Count - 1], 0, sourceData3.Length - N * count3);


                List<float[]> destinationDataAll = new List<float[]>();
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    // Chunks no longer than sourceIndex3 are skipped. With 9-sample chunks and
                    // offset 2 none are, so destinationDataAll gets one buffer per chunk and
                    // reassembly index ii matches chunk ii.
                    if (sourceIndex3 < sourceDataAll[ii].Length)
                    {
                        // 3 + 5 = 8 elements: positions 0 to 2 stay zero and the filter writes
                        // positions 3 to 7.
                        destinationDataAll.Add(new float[destinationIndex3 + expCount3]);
                        // Math.Min(5, 9) = 5, so samples 2 to 6 of the chunk are filtered into
                        // positions 3 to 7.
                        IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex3, destinationIndex3, Math.Min(expCount3, sourceDataAll[ii].Length));
                    }
                }

                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex3, destinationData3, ii * expCount3, destinationDataAll[ii].Length - destinationIndex3);

                for (int ii = 0; ii < destinationData3.Length; ii++)
                    if (Math.Abs(destinationData3[ii]) > 1e-15 && Math.Abs(expDestinationData3[ii]) > 1e-15)
                        if (Math.Abs((destinationData3[ii] - expDestinationData3[ii]) / expDestinationData3[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})", e.Message));
            }
            #endregion

            
            // Restores the settings for the four-argument group and allocates new output arrays,
            // so no values from the first group remain in them.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 6;
            expCount = count;
            destinationData = new float[sourceData.Length];
            expDestinationData = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };

            sourceIndex2 = 0;
            destinationIndex2 = 0;
            count2 = 5;
            expCount2 = count2;
            destinationData2 = new float[sourceData.Length];
            expDestinationData2 = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };

            sourceData3 = new float[] { 0.58778524f, -0.95105654f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, 0.95105654f, 1e-15f, -0.58778524f, -0.58778524f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f, 
                                          0.58778524f, 0.58778524f, -0.58778524f, -0.58778524f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f, 0.58778524f, 0.58778524f, -0.95105654f, 0.95105654f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f, 0.95105654f, -0.58778524f };
            sourceIndex3 = 2;
            // Unlike the first group, the destination offset here is 0. Each test-3 buffer is then
            // 5 long, filled from its start and copied out whole.
            destinationIndex3 = 0; 
            count3 = 9;
            expCount3 = 5;
            destinationData3 = new float[sourceData3.Length];
            expDestinationData3 = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f,
                                            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };

            #region test #1
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                int N = sourceData.Length / count;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count]);
                if (N * count != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count]);

                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex + ii * count, sourceDataAll[ii], destinationIndex, count);
                if (N * count != sourceData.Length)
                    Array.Copy(sourceData, N * count, sourceDataAll[sourceDataAll.Count - 1], destinationIndex, sourceData.Length - N * count);
                
                
                List<float[]> destinationDataAll = new List<float[]>();                
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    destinationDataAll.Add(new float[destinationIndex + Math.Min(sourceDataAll[ii].Length, expCount)]);
                    // This overload takes no destination offset. Reassembly reads from
                    // destinationIndex, which is 0, so the test expects the outputs at the start
                    // of each buffer.
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex, Math.Min(sourceDataAll[ii].Length, expCount));
                }

                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex, destinationData, ii * (count - destinationIndex), destinationDataAll[ii].Length - destinationIndex);

                for (int ii = 0; ii < destinationData.Length; ii++)
                    if (Math.Abs(destinationData[ii]) > 1e-15 && Math.Abs(expDestinationData[ii]) > 1e-15)
                        if (Math.Abs((destinationData[ii] - expDestinationData[ii]) / expDestinationData[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message));
            }
            #endregion

            #region test #2
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                int N = sourceData.Length / count2;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count2]);
                if (N * count2 != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count2]);

                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex2 + ii * count2, sourceDataAll[ii], destinationIndex2, count2);
                if (N * count2 != sourceData.Length)
                    Array.Copy(sourceData, N * count2, sourceDataAll[sourceDataAll.Count - 1], destinationIndex2, sourceData.Length - N * count2);


                List<float[]> destinationDataAll = new List<float[]>();
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    destinationDataAll.Add(new float[destinationIndex2 + Math.Min(sourceDataAll[ii].Length, expCount2)]);
                    // As in the test above, the 5 outputs of each chunk are read from the start of
                    // its 5-element buffer.
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex2, Math.Min(sourceDataAll[ii].Length, expCount2));
                }
                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex2, destinationData2, ii * (count2 - destinationIndex2), destinationDataAll[ii].Length - destinationIndex2);

                for (int ii = 0; ii < destinationData2.Length; ii++)
                    if (Math.Abs(destinationData2[ii]) > 1e-15 && Math.Abs(expDestinationData2[ii]) > 1e-15)
                    if (Math.Abs((destinationData2[ii] - expDestinationData2[ii]) / expDestinationData2[ii]) * 100 > scErrorPercent)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", e.Message));
            }
            #endregion

            #region test #3
            try
            {                
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();
                // Set as in the first group's test 3 so both runs filter under the same
                // conditions.
                IIRFC.UseSourseDataForPredictionsOnLine = false;

                int N = sourceData3.Length / count3;

                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count3]);
                if (N * count3 != sourceData3.Length)
                    sourceDataAll.Add(new float[sourceData3.Length - N * count3]);
                
                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData3, ii * count3, sourceDataAll[ii], 0, count3);
                if (N * count3 != sourceData3.Length)
                    Array.Copy(sourceData3, N * count3, sourceDataAll[sourceDataAll.Count - 1], 0, sourceData3.Length - N * count3);


                List<float[]> destinationDataAll = new List<float[]>();
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    if (sourceIndex3 < sourceDataAll[ii].Length)
                    {
                        destinationDataAll.Add(new float[destinationIndex3 + expCount3]);
                        // With destinationIndex3 = 0, the 5 outputs go to positions 0 to 4 of the
                        // 5-element buffer.
                        IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii], sourceIndex3, destinationIndex3, Math.Min(expCount3, sourceDataAll[ii].Length));
                    }
                }

                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex3, destinationData3, ii * expCount3, destinationDataAll[ii].Length - destinationIndex3);

                for (int ii = 0; ii < destinationData3.Length; ii++)
                    if (Math.Abs(destinationData3[ii]) > 1e-15 && Math.Abs(expDestinationData3[ii]) > 1e-15)
                        if (Math.Abs((destinationData3[ii] - expDestinationData3[ii]) / expDestinationData3[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", e.Message));
            }
            #endregion

            
            // Resets only the first two tests' settings, because the two-argument group has no
            // offset-based third test.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 6;
            expCount = count;
            destinationData = new float[sourceData.Length];
            expDestinationData = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };

            sourceIndex2 = 0;
            destinationIndex2 = 0;
            count2 = 5;
            expCount2 = count2;
            destinationData2 = new float[sourceData.Length];
            expDestinationData2 = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };


            #region test #1
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                int N = sourceData.Length / count;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count]);
                if (N * count != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count]);

                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex + ii * count, sourceDataAll[ii], destinationIndex, count);
                if (N * count != sourceData.Length)
                    Array.Copy(sourceData, N * count, sourceDataAll[sourceDataAll.Count - 1], destinationIndex, sourceData.Length - N * count);
                
                
                List<float[]> destinationDataAll = new List<float[]>();                
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    // The buffer length equals the chunk length, 6 or 2, because destinationIndex
                    // is 0.
                    destinationDataAll.Add(new float[destinationIndex + Math.Min(sourceDataAll[ii].Length, expCount)]);
                    // Only the two arrays are passed, so the test expects the whole chunk to be
                    // filtered into the whole buffer. That is 6 values, or 2 for the last chunk.
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii]);
                }                

                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex, destinationData, ii * (count - destinationIndex), destinationDataAll[ii].Length - destinationIndex);

                for (int ii = 0; ii < destinationData.Length; ii++)
                    if (Math.Abs(destinationData[ii]) > 1e-15 && Math.Abs(expDestinationData[ii]) > 1e-15)
                        if (Math.Abs((destinationData[ii] - expDestinationData[ii]) / expDestinationData[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData) in test #1 ({0})", e.Message));
            }
            #endregion

            #region test #2
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                IIRFC.Predictor = new SequencePredictorZero();

                int N = sourceData.Length / count2;
                
                List<float[]> sourceDataAll = new List<float[]>();
                for (int ii = 0; ii < N; ii++)
                    sourceDataAll.Add(new float[count2]);
                if (N * count2 != sourceData.Length)
                    sourceDataAll.Add(new float[sourceData.Length - N * count2]);

                for (int ii = 0; ii < N; ii++)
                    Array.Copy(sourceData, sourceIndex2 + ii * count2, sourceDataAll[ii], destinationIndex2, count2);
                if (N * count2 != sourceData.Length)
                    Array.Copy(sourceData, N * count2, sourceDataAll[sourceDataAll.Count - 1], destinationIndex2, sourceData.Length - N * count2);


                List<float[]> destinationDataAll = new List<float[]>();
                for (int ii = 0; ii < sourceDataAll.Count; ii++)
                {
                    destinationDataAll.Add(new float[destinationIndex2 + Math.Min(sourceDataAll[ii].Length, expCount2)]);
                    // Each call gets a 5-sample chunk and a 5-element buffer, so the expected
                    // output is again the 20 values of the unbroken sequence.
                    IIRFC.DoFilter(sourceDataAll[ii], destinationDataAll[ii]);
                }
                for (int ii = 0; ii < destinationDataAll.Count; ii++)
                    Array.Copy(destinationDataAll[ii], destinationIndex2, destinationData2, ii * (count2 - destinationIndex2), destinationDataAll[ii].Length - destinationIndex2);

                for (int ii = 0; ii < destinationData2.Length; ii++)
                    if (Math.Abs(destinationData2[ii]) > 1e-15 && Math.Abs(expDestinationData2[ii]) > 1e-15)
                    if (Math.Abs((destinationData2[ii] - expDestinationData2[ii]) / expDestinationData2[ii]) * 100 > scErrorPercent)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterCompensating(float[] sourceData, float[] destinationData) in test #2 ({0})", e.Message));
            }
            #endregion

            // Returns the overload count announced in the second header message. It does not
            // depend on how many tests failed, which shows only in the list.
            return 3;
        }

        /// <summary>
        /// Feeds the same 20-sample signal one sample at a time and expects the same output as the
        /// block tests.
        /// </summary>
        public static int testDoFilterOne__IIRFilterCompensating(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterOne__IIRFilterCompensating test called");
            autoTestResult.Add("DoFilterOne__IIRFilterCompensating 1 overloads");

            double scErrorPercent = 0.0001;

            float[] sourceData = new float[20] { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f };

            int sourceIndex = 0;
            int destinationIndex = 0;
            int count = 6;
            int expCount = count;
            float[] destinationData = new float[sourceData.Length];
            float[] expDestinationData = new float[] { 3.4384727f, -5.006477f, 0.11206678f, 4.8649344f, -3.1073136f, -2.9463227f, 4.9285283f, -0.09972089f, -4.86689f, 3.1076233f, 2.9462736f, -4.92852f, 0.09971966f, 4.8668904f, -3.1076233f, -2.9462736f, 4.92852f, -0.09971966f, -4.8668904f, 3.1076233f };
           
            #region test #1
            try
            {
                IIRFilterCompensating IIRFC = new IIRFilterCompensating(1.5f, 0.3f, 5f);
                // The same constructor values and predictor as the block tests, so the same
                // expected array applies.
                IIRFC.Predictor = new SequencePredictorZero();
                
                // One output slot per input sample, so no chunking or reassembly is needed.
                float[] destinationDataAll = new float[sourceData.Length];

                for (int ii = 0; ii < sourceData.Length; ii++)
                    IIRFC.DoFilterOne(sourceData[ii], ref destinationDataAll[ii]);

                // This guard tests only the expected value, with a threshold of 1e-14. An output
                // of 0 is still compared and fails wherever the expected value is not near zero.
                for (int ii = 0; ii < expDestinationData.Length; ii++)
                    if (Math.Abs(expDestinationData[ii]) > 1e-14)
                        if (Math.Abs((destinationDataAll[ii] - expDestinationData[ii]) / expDestinationData[ii]) * 100 > scErrorPercent)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message includes the exception text, as the block tests do.
                autoTestResult.Add(string.Format("DoFilterOne__IIRFilterCompensating(float sourceData, ref float destinationData) in test #1 ({0})", e.Message));
            }
            #endregion
           
            // Returns 1, the count of DoFilterOne overloads named in the header.
            return 1;
        }

        /// <summary>
        /// Adds the same two header lines as the other tests and returns the overload count it
        /// announces.
        /// </summary>
        public static int testSetSequence__SequencePredictorAverage(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SetSequence__SequencePredictorAverage test called");
            autoTestResult.Add("SetSequence__SequencePredictorAverage 1 overloads");

            return 1;
        }
    }
}

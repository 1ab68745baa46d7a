/*
 * Self-checks for the first-order IIR filter and the rejector filter, each method appending to a
 * caller-supplied list of strings and returning how many overloads it covers. Every check method
 * first adds two announcement lines. After that, a case adds a line only when it throws, and its
 * catch records the case number and the exception message, so later cases still run. The DoFilter
 * cases cut an input into chunks, push every chunk through one filter instance, stitch the outputs
 * back into a 20-entry array and compare that array with one shared reference by relative error.
 * DoFilterOne feeds the same input one sample at a time against that reference, the rejector
 * checks compare SolveDelayLine and GetTaps results with fixed arrays, and two rejector methods
 * only announce themselves.
 */
using System;
using System.Collections.Generic;

using MelraVex.MathLib.Common;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        //IIRFilterFirstOrder -->
        public static int testDoFilter__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            // Entries are only appended here, so any lines already in the caller's list stay ahead
            // of these announcements.
            autoTestResult.Add("DoFilter__IIRFilterFirstOrder test called");
            autoTestResult.Add("DoFilter__IIRFilterFirstOrder 3 overloads");
            // The tolerance is a percentage of the reference value. 0.001 percent is a relative
            // error of 1e-5, so for a reference of 0.717822 the output may differ by about 7.2e-6
            // before the case fails.
            double fTolerance = 0.001;
            // Twenty input samples used by every DoFilter case except the two third cases, which
            // cut their windows from a longer array. The second ten values repeat the first ten
            // apart from the sign of the tiny near-zero entries.
            float[] dataSource = new float[] { 0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, -0.000000000000001f,
                                               0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000000001f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, 0.000000000000001f};
            AutoTest.TestReader TestReader = new AutoTest.TestReader(dataSource);

            #region DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
            
            #region testCase1
            // Case 1 settings: both offsets are 0 and chunks hold 6 samples. Because length equals
            // count, every call filters its whole chunk.
            int sourceIndex = 0;
            int destinationIndex = 0;
            int count = 6;
            int length = count;
            // Holds the reassembled output. It is as long as the input, so the comparison below
            // covers all 20 samples.
            float[] destArray = new float[dataSource.Length];
            // Expected output for one continuous pass over all 20 samples. Every DoFilter and
            // DoFilterOne case compares against these same 20 values.
            float[] dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                            0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                // A new filter is built for each case, so no state carries over from an earlier
                // case. Within a case, the same instance filters every chunk in turn.
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                // The predictor is assigned before the first DoFilter call and is the same type in
                // every case, so all cases start from the same setup and can share one reference.
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                // Разбиваем образец на элементы (count)
                int cnt = dataSource.Length / count;
                // With 20 samples and count = 6, cnt = 20 / 6 = 3 by integer division, which gives
                // three full chunks and a remainder of 2.
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                // Full chunks are allocated first and the remainder chunk last, so
                // source[source.Count - 1] is always the remainder chunk when one exists.
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                // 3 * 6 = 18 is not 20, so a fourth chunk of 20 - 18 = 2 samples is added.
                if(cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                // Chunk i receives samples from sourceIndex + i * 6 onward, written at
                // destinationIndex. Both offsets are 0 here, so the chunks hold samples 0..5,
                // 6..11 and 12..17 with no gaps.
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex+i*count, source[i], destinationIndex, count);
                // The remainder chunk takes samples 18 and 19, which follow straight after the
                // last full chunk.
                if(cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count-1], destinationIndex, dataSource.Length - cnt * count);

                // One output buffer per chunk, added in the same order that the chunks are
                // filtered.
                destination = new List<float[]>();
                for (int i=0;i<source.Count;i++)
                {
                    // Buffer length is destinationIndex + Math.Min(chunk length, length), here 6,
                    // 6, 6 and 2, so each call's output fits exactly.
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    // The filter keeps its state between calls, so the chunked output must match a
                    // single pass over all 20 samples. That is why every chunk size is checked
                    // against the same dataRef.
                    testFilter.DoFilter(source[i], destination[i], sourceIndex, destinationIndex, Math.Min(source[i].Length, length));
                }

                // Chunk outputs go back at offset i * (count - destinationIndex) = 0, 6, 12 and 18
                // with lengths 6, 6, 6 and 2. Together they fill destArray's 20 entries end to
                // end.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                // Values within 1e-15 of zero, in either the result or the reference, are skipped.
                // This avoids dividing by a near-zero reference and ignores samples whose expected
                // value is effectively zero.
                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Only the first failing sample of a case is reported. The message names the
                // overload and the case number.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" + 
                    " in test #1 ({0})", e.Message));
            }
            #endregion

            #region testCase2
            // Case 2 settings: the same zero offsets, but chunks of 5 samples.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 5;
            length = count;
            // The output array and the reference are rebuilt, so values written in case 1 cannot
            // leak into this comparison.
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                // With count = 5, cnt = 4 and 4 * 5 == 20, so there is no remainder chunk. This
                // case checks the path that the count = 6 case does not.
                int cnt = dataSource.Length / count;
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                // Four full chunks of 5 hold samples 0..4, 5..9, 10..14 and 15..19.
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                // 20 - 4 * 5 = 0, so neither remainder branch runs.
                if (cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex + i * count, source[i], destinationIndex, count);
                if (cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count - 1], destinationIndex, dataSource.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    // Every buffer is 0 + Math.Min(5, 5) = 5 entries long.
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    testFilter.DoFilter(source[i], destination[i], sourceIndex, destinationIndex, Math.Min(source[i].Length, length));
                }

                // Copy-back offsets are 0, 5, 10 and 15, and each copies 5 samples.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                // Same relative-error check as case 1, with the same 0.001 percent limit and the
                // same near-zero skip.
                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #2, so a failure here can be told apart from case 1 of the same
                // overload.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" +
                    " in test #2 ({0})", e.Message));
            }
            #endregion

            #region testCase3
            // This case uses a separate 36-sample input. With count = 9 it splits into exactly
            // four chunks, and only samples 2..6 of each chunk are filtered.
            float[] dataSource2 = new float[]{ 0.587785244f, -0.951056540f, 0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000f, 0.951056540f, 0.000000000000001f, -0.587785244f, 
                -0.587785244f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, -0.000000000000001f, 0.587785244f, 0.587785244f, -0.587785244f, -0.587785244f, 0.951056540f, 
                -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000000001f, 0.587785244f, 0.587785244f, -0.951056540f, 0.951056540f,  -0.951056540f, 0.587785244f, 
                0.587785244f, -0.951056540f, 0.000000000000001f, 0.951056540f, -0.587785244f};

            // Each call reads length = 5 samples starting at index 2 of its chunk. It writes them
            // starting at index 3 of a destination buffer that is destinationIndex + length = 8
            // long.
            sourceIndex = 2;
            // Output lands at index 3 of each buffer. Entries 0..2 keep their default 0 and are
            // not copied back.
            destinationIndex = 3;
            // 36 / 9 = 4 exactly, so there are four chunks of 9 samples and no remainder.
            count = 9;
            // length (5) is now smaller than count (9), so each call filters only part of its
            // chunk.
            length = 5;
            // Still 20 entries: four chunks times five filtered samples each.
            destArray = new float[dataSource.Length];
            // dataRef has 36 entries, but the comparison loop runs over destArray, which has 20.
            // The trailing zeros are never compared.
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f,
                                    0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f,
                                    0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f}; 
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();
                // This property is set to false only in the third case of each overload.
                testFilter.UseSourseDataForPredictionsOnLine = false;
                
                #region Preparation
                // cnt = 36 / 9 = 4.
                int cnt = dataSource2.Length / count;
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource2.Length)
                    source.Add(new float[dataSource2.Length - cnt * count]);
                // Chunks are copied at literal offset 0, not at sourceIndex or destinationIndex.
                // In this case those two values are per-chunk offsets passed to DoFilter, not
                // offsets for the split.
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource2, i * count, source[i], 0, count);
                if (cnt * count != dataSource2.Length)
                    Array.Copy(dataSource2, cnt * count, source[source.Count - 1], 0, dataSource2.Length - cnt * count);

                destination = new List<float[]>();
                // Samples 2..6 of the four chunks are dataSource2 indices 2..6, 11..15, 20..24 and
                // 29..33. In order, their values are the 20 samples of dataSource, which is why
                // the shared dataRef applies. All four chunks pass the length guard, so
                // destination[i] lines up with source[i] here.
                for (int i = 0; i < source.Count; i++)
                {
                    // Chunks no longer than sourceIndex are skipped, so no destination buffer is
                    // added for them. Indices in destination then no longer match indices in
                    // source.
                    if (sourceIndex < source[i].Length)
                    {
                        // Each buffer holds 3 + 5 = 8 entries, enough for a 5-sample write that
                        // starts at index 3.
                        destination.Add(new float[destinationIndex + length]);
                        // Math.Min caps the count at the chunk size. A chunk shorter than
                        // sourceIndex + length would still reach past its end, which is why the
                        // earlier guard covers only the start index.
                        testFilter.DoFilter(source[i], destination[i], sourceIndex, destinationIndex, Math.Min(length, source[i].Length));
                    }
                }
                // Reads entries 3..7 of each buffer (8 - 3 = 5 values) into destArray at i * 5.
                // Buffer 0 fills entries 0..4 and buffer 3 fills entries 15..19.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * length, destination[i].Length - destinationIndex);
                #endregion

                // The loop bound is destArray.Length, which is dataSource.Length = 20. It is not
                // the length of dataSource2.
                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #3 of the five-argument overload.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" +
                    " in test #3 ({0})", e.Message));
            }
            #endregion
            #endregion

            #region DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int count)

            #region testCase1
            // Same chunking as the first overload's case 1. Only the DoFilter call differs.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 6;
            length = count;
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                // Разбиваем образец на элементы (count)
                int cnt = dataSource.Length / count;
                // 20 / 6 = 3 full chunks of 6 plus a remainder of 2, as in the first overload.
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex + i * count, source[i], destinationIndex, count);
                if (cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count - 1], destinationIndex, dataSource.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    // Buffers are 6, 6, 6 and 2 entries long. destinationIndex is 0, so each size
                    // is just the sample count.
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    // This overload has no destination index, so the output starts at index 0 of
                    // each buffer. destinationIndex stays 0 so that the copy-back below reads from
                    // the same place.
                    testFilter.DoFilter(source[i], destination[i], sourceIndex, Math.Min(source[i].Length, length));
                }

                // Copy-back offsets 0, 6, 12 and 18 match the chunk starts in the input.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the four-argument overload, which keeps its failures apart
                // from the five-argument ones.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                    " in test #1 ({0})", e.Message));
            }
            #endregion

            #region testCase2
            // Chunks of 5: four of them and no remainder.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 5;
            length = count;
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                int cnt = dataSource.Length / count;
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                // Chunks hold samples 0..4, 5..9, 10..14 and 15..19.
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex + i * count, source[i], destinationIndex, count);
                if (cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count - 1], destinationIndex, dataSource.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    // Five samples from index 0 of each chunk, written from index 0 of its buffer.
                    testFilter.DoFilter(source[i], destination[i], sourceIndex, Math.Min(source[i].Length, length));
                }

                // Each buffer is copied in full to offsets 0, 5, 10 and 15.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                    " in test #2 ({0})", e.Message));
            }
            #endregion

            #region testCase3
            // The same 36 samples are assigned again, so the windows at 2..6 of each chunk again
            // line up with dataSource.
            dataSource2 = new float[]{ 0.587785244f, -0.951056540f, 0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000f, 0.951056540f, 0.000000000000001f, -0.587785244f, 
                -0.587785244f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, -0.000000000000001f, 0.587785244f, 0.587785244f, -0.587785244f, -0.587785244f, 0.951056540f, 
                -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000000001f, 0.587785244f, 0.587785244f, -0.951056540f, 0.951056540f,  -0.951056540f, 0.587785244f, 
                0.587785244f, -0.951056540f, 0.000000000000001f, 0.951056540f, -0.587785244f};
            
            sourceIndex = 2;
            // destinationIndex is 0 here, unlike the first overload's third case, because this
            // overload always writes from the start of the buffer. The buffer is then exactly
            // length long.
            destinationIndex = 0;
            // Four chunks of 9, each yielding 5 filtered samples.
            count = 9;
            length = 5;
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f,
                                    0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f,
                                    0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f}; 
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();
                // Predictor and UseSourseDataForPredictionsOnLine are set as in the first
                // overload's third case, so the two cases differ only in the overload that is
                // called.
                testFilter.UseSourseDataForPredictionsOnLine = false;
                
                #region Preparation
                // cnt = 36 / 9 = 4, with no remainder.
                int cnt = dataSource2.Length / count;
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource2.Length)
                    source.Add(new float[dataSource2.Length - cnt * count]);
                // Chunks are copied at offset 0, for the same reason as in the first overload's
                // third case.
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource2, i * count, source[i], 0, count);
                if (cnt * count != dataSource2.Length)
                    Array.Copy(dataSource2, cnt * count, source[source.Count - 1], 0, dataSource2.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    // All four chunks have 9 samples, more than sourceIndex = 2, so each one is
                    // filtered and destination[i] lines up with source[i].
                    if (sourceIndex < source[i].Length)
                    {
                        // Each buffer holds 0 + 5 = 5 entries, all of them written by the call.
                        destination.Add(new float[destinationIndex + length]);
                        // Same chunking and skipping as the first overload's third case. The only
                        // difference is that output begins at index 0.
                        testFilter.DoFilter(source[i], destination[i], sourceIndex, Math.Min(length, source[i].Length));
                    }
                }
                // Copies the whole buffer (5 - 0 = 5 values) to offset i * 5.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * length, destination[i].Length - destinationIndex);
                #endregion

                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #3 of the four-argument overload.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                    " in test #3 ({0})", e.Message));
            }
            #endregion
            #endregion

            #region DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData)
            #region testCase1
            // Same 6-sample chunking. The two-argument overload takes no offsets, so sourceIndex
            // and destinationIndex stay 0 and only shape the split and the copy-back.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 6;
            length = count;
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                // Разбиваем образец на элементы (count)
                int cnt = dataSource.Length / count;
                // Chunks of 6, 6, 6 and 2 samples, as in the other first cases.
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex + i * count, source[i], destinationIndex, count);
                if (cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count - 1], destinationIndex, dataSource.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    // This overload takes no index or count, so each chunk is filtered as a whole.
                    // The buffer size comes from Math.Min(chunk length, length), which equals the
                    // chunk length in both cases.
                    testFilter.DoFilter(source[i], destination[i]);
                }

                // Offsets 0, 6, 12 and 18 as before. Each buffer is copied in full.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the two-argument overload.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData)" +
                    " in test #1 ({0})", e.Message));
            }
            #endregion

            #region testCase2
            // Chunks of 5. This overload has no third case, so no partial-window test runs for it.
            sourceIndex = 0;
            destinationIndex = 0;
            count = 5;
            length = count;
            destArray = new float[dataSource.Length];
            dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                    0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();

                #region Preparation
                int cnt = dataSource.Length / count;
                List<float[]> source = new List<float[]>();
                List<float[]> destination;
                for (int i = 0; i < cnt; i++)
                    source.Add(new float[count]);
                if (cnt * count != dataSource.Length)
                    source.Add(new float[dataSource.Length - cnt * count]);
                for (int i = 0; i < cnt; i++)
                    Array.Copy(dataSource, sourceIndex + i * count, source[i], destinationIndex, count);
                if (cnt * count != dataSource.Length)
                    Array.Copy(dataSource, cnt * count, source[source.Count - 1], destinationIndex, dataSource.Length - cnt * count);

                destination = new List<float[]>();
                for (int i = 0; i < source.Count; i++)
                {
                    destination.Add(new float[destinationIndex + Math.Min(source[i].Length, length)]);
                    // Each 5-sample chunk is filtered whole into its 5-entry buffer.
                    testFilter.DoFilter(source[i], destination[i]);
                }

                // Copy-back offsets are 0, 5, 10 and 15.
                for (int i = 0; i < destination.Count; i++)
                    Array.Copy(destination[i], destinationIndex, destArray, i * (count - destinationIndex), destination[i].Length - destinationIndex);
                #endregion

                for (int i = 0; i < destArray.Length; i++)
                    if (Math.Abs(destArray[i]) > 0.000000000000001 && Math.Abs(dataRef[i]) > 0.000000000000001)
                        if (Math.Abs((destArray[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #2 of the two-argument overload.
                autoTestResult.Add(string.Format("DoFilter__IIRFilterFirstOrder(float[] sourceData, float[] destinationData)" +
                    " in test #2 ({0})", e.Message));
            }
            #endregion

            #endregion
            // Returns the number of overloads covered, matching the count announced at the start.
            return 3;
        }
        //IIRFilterFirstOrder --<

        //IIRFilterFirstOrder -->
        public static int testDoFilterOne__IIRFilterFirstOrder(ref List<string> autoTestResult)
        {
            // Same two announcement lines as the other checks.
            autoTestResult.Add("DoFilterOne__IIRFilterFirstOrder test called");
            autoTestResult.Add("DoFilterOne__IIRFilterFirstOrder 1 overloads");

            // Same 0.001 percent tolerance as the block tests, a relative error of 1e-5.
            double fTolerance = 0.001;
            // The same 20 samples as the block tests, so the same reference applies.
            float[] dataSource = new float[] { 0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, -0.000000000000001f,
                                               0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000000001f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, 0.000000000000001f};
            AutoTest.TestReader TestReader = new AutoTest.TestReader(dataSource);

            #region DoFilterOne__IIRFilterFirstOrder(float sourceData, ref float destinationData)
            #region testCase1
            int sourceIndex = 0;
            int destinationIndex = 0;
            int count = 6;
            int length = count;
            float[] destArray = new float[dataSource.Length];
            // Same reference values as the block tests.
            float[] dataRef = new float[] { 0.717822000f,-0.091564976f,-0.840622127f,0.702501953f,0.359879375f,-0.901189685f,0.184995487f,0.793016911f,-0.678245902f,-0.372238457f,
                                            0.907486999f,-0.188204110f,-0.791382015f,0.677412868f,0.372662932f,-0.907703221f,0.188314289f,0.791325867f,-0.677384257f,-0.372677475f};
            try
            {
                // The filter is built inside the try, so a constructor failure is recorded as test
                // #1 rather than leaving the method.
                IIRFilterFirstOrder testFilter = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                testFilter.Predictor = new SequencePredictorZero();
                
                // Samples are fed one at a time into the same filter. The result must match the
                // block-filtered reference, which shows that per-sample calls keep the same state
                // as DoFilter.
                float[] destinationData = new float[dataSource.Length];
                // Each call writes through ref straight into destinationData[i], so the loop index
                // keeps input and output aligned.
                for (int i = 0; i < dataSource.Length; i++)
                    testFilter.DoFilterOne(dataSource[i], ref destinationData[i]);

                // Only the reference is checked against zero, with a threshold of 1e-14 rather
                // than 1e-15. A near-zero result is still compared whenever its reference is not
                // near zero.
                for (int i = 0; i < dataRef.Length; i++)
                    if (Math.Abs(dataRef[i]) > 0.00000000000001)
                        if (Math.Abs((destinationData[i] - dataRef[i]) / dataRef[i]) * 100f > fTolerance)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the single-sample overload.
                autoTestResult.Add(string.Format("DoFilterOne__IIRFilterFirstOrder(float sourceData, ref float destinationData)" +
                    " in test #1 ({0})", e.Message));
            }
            #endregion
            #endregion
            // Returns 1, the single overload announced above.
            return 1;
        }
        //IIRFilterFirstOrder --<

        //IIRFilterRejector -->
        public static int testComplete__IIRFilterRejector(ref List<string> autoTestResult)
        {
            // Announces the Complete check. The return value still counts one overload.
            autoTestResult.Add("Complete__IIRFilterRejector test called");
            autoTestResult.Add("Complete__IIRFilterRejector 1 overloads");
            // Only the announcement messages are added here. No calculation is checked.
            return 1;
        }

        /// <summary>
        /// Announces the Reset check in the same way.
        /// </summary>
        public static int testReset__IIRFilterRejector(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Reset__IIRFilterRejector test called");
            autoTestResult.Add("Reset__IIRFilterRejector 1 overloads");
            // Only the announcement messages are added here. No calculation is checked.
            return 1;
        }

        public static int testSolveDelayLine__IIRFilterRejector(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SolveDelayLine__IIRFilterRejector test called");
            autoTestResult.Add("SolveDelayLine__IIRFilterRejector 1 overloads");
            
            // The tolerance is a percentage: 0.00001 percent is a relative error of 1e-7, a
            // hundred times tighter than in the IIRFilterFirstOrder checks.
            double dTolerance = 0.00001;
            double dValue = 1d / Math.Sqrt(2);

            #region SolveDelayLine(double[] taps, int order, float[] x)
            #region testCase1
            // The filter order passed to SolveDelayLine is given separately from the filter built
            // with the same frequencies. The two tests differ in order and CustomDelay: 2 with 1,
            // and 4 with 2.
            int order = 2;
            float samplingFrequency = 10000;
            float fHighFrequency = 2500;
            float fLowFrequency = 4000;
            // Both filters and their CustomDelay values are set outside the try blocks. An
            // exception from construction or from the setter therefore leaves this method instead
            // of being recorded.
            IIRFilterRejector testFilter = new IIRFilterRejector(fHighFrequency, fLowFrequency, samplingFrequency);
            testFilter.CustomDelay = 1;
            // Ten input samples. Case 2 uses an identical copy.
            float[] x = new float[] { 0.21361515f, 1.5134178f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f };
            // The expected output has 4 values for order 2. For order 4 it has 8.
            float[] outData = new float[] { -5.759846e+15f, -2.348683e+16f, 0.21361515f, 1.5134178f };

            #region testCase2
            // Second case: order 4 and CustomDelay 2, on a filter built with the same three
            // frequencies.
            int order2 = 4;
            float samplingFrequency2 = 10000;
            float fHighFrequency2 = 2500;
            float fLowFrequency2 = 4000;
            IIRFilterRejector testFilter2 = new IIRFilterRejector(fHighFrequency2, fLowFrequency2, samplingFrequency2);
            testFilter2.CustomDelay = 2;
            float[] x2 = new float[] { 0.21361515f, 1.5134178f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f };
            // Eight expected values. Entries 4..7 equal x[0..3], just as the last two values of
            // outData equal x[0] and x[1].
            float[] outData2 = new float[] { 0.67318374f, 3.317396f, -0.14513302f, 1.1635456f, 0.21361515f, 1.5134178f, 0.12563673f, 1.4276161f };
            #endregion

            try
            {
                // The taps are taken from the filter itself, so this test depends on GetTaps
                // matching its own references.
                double[] taps = testFilter.GetTaps();

                // The comparison below has no zero guard. Every outData entry is non-zero, so the
                // relative error never divides by zero.
                float[] destinationDataRefData = testFilter.SolveDelayLine(taps, order, x);

                // The loop runs over the result length and indexes outData with it. If the result
                // is longer than the reference, the indexing throws and the message is recorded
                // like a mismatch.
                for (int i = 0; i < destinationDataRefData.Length; i++)
                    if ((Math.Abs((destinationDataRefData[i] - outData[i]) / outData[i])) * 100 > dTolerance)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names SolveDelayLine and the case number.
                autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x)" +
                    " in test #1 ({0})", e.Message));
            }
            #endregion

            // The second case has its own try block, so a failure in the first case does not stop
            // it from running.
            try
            {
                // Taps come from testFilter2, so this case uses that filter's own CustomDelay of
                // 2.
                double[] taps = testFilter2.GetTaps();

                // Called with order2 = 4 and x2. The result is compared against the eight-entry
                // outData2 under the same 1e-7 relative limit.
                float[] destinationDataRefData = testFilter2.SolveDelayLine(taps, order2, x2);

                for (int i = 0; i < destinationDataRefData.Length; i++)
                    if ((Math.Abs((destinationDataRefData[i] - outData2[i]) / outData2[i])) * 100 > dTolerance)
                        throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #2, so both SolveDelayLine cases can fail independently.
                autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x)" +
                    " in test #2 ({0})", e.Message));
            }
            #endregion
            // Returns 1 even though two cases ran, because the count is of overloads, not cases.
            return 1;
        }

        public static int testGetTaps__IIRFilterRejector(ref List<string> autoTestResult)
        {
            // Same two announcement lines as the other checks.
            autoTestResult.Add("GetTaps__IIRFilterRejector test called");
            autoTestResult.Add("GetTaps__IIRFilterRejector 1 overloads");
            
            // The same 0.00001 percent tolerance, a relative error of 1e-7.
            double dTolerance = 0.00001;
            double dValue = 1d / Math.Sqrt(2);

            // Starting frequencies for testFilter. They are reassigned further down for
            // testFilter2.
            float samplingFrequency = 10000;
            float fHighFrequency = 2500;
            float fLowFrequency = 4000;

            #region GetTaps()
            #region testCase1
            // CustomDelay is set after construction. The reference taps assume this value: 8 taps
            // for delay 1, and 10 taps for delay 2 in the second filter.
            IIRFilterRejector testFilter = new IIRFilterRejector(fHighFrequency, fLowFrequency, samplingFrequency);
            testFilter.CustomDelay = 1;
            // Entries of 0 and of about -3.0e-17 fall below the 1e-15 threshold used below. Only
            // the four larger entries are compared, and only where the result is also above that
            // threshold.
            float[] dRefData = new float[] { 0f, 0.24523728f, -3.0031914e-17f, 0.24523728f, 1f, -3.0031914e-17f, -0.5095255f, 0f };

            // The shared frequency variables are reassigned after the first filter is built.
            // testFilter keeps the values it was constructed with.
            fHighFrequency  = 1500;
            fLowFrequency  = 3000;
            samplingFrequency  = 8000;
            // Built outside the try with 1500, 3000 and 8000, so a constructor failure leaves the
            // method rather than being recorded.
            IIRFilterRejector testFilter2 = new IIRFilterRejector(fHighFrequency, fLowFrequency, samplingFrequency);
            testFilter2.CustomDelay = 2;
            // Ten entries. The four zeros are skipped, leaving six compared values.
            float[] dRefData2 = new float[] { 0f, 0f, 0.29289323f, -0.22417076f, 0.29289323f, 1f, -0.22417076f, -0.41421357f, 0f, 0f };

            try
            {
                // An entry is checked only when both the result and the reference exceed 1e-15. A
                // result of exactly 0 passes even when its reference is not near zero.
                double[] _result = testFilter.GetTaps();
                // The loop bound is the result length, so the reference must have at least as many
                // entries as GetTaps returns.
                for (int iVal = 0; iVal < _result.Length; iVal++)
                    if (Math.Abs(_result[iVal]) > 0.000000000000001)
                        if (Math.Abs(dRefData[iVal]) > 0.000000000000001)
                            if ((Math.Abs((_result[iVal] - dRefData[iVal]) / dRefData[iVal]) * 100) > dTolerance)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetTaps() in test #1 ({0})", e.Message));
            }
            #endregion

            #region testCase2
            try
            {
                // Same three-level check, run against the ten-entry reference.
                double[] _result = testFilter2.GetTaps();
                for (int iVal = 0; iVal < _result.Length; iVal++)
                    if (Math.Abs(_result[iVal]) > 0.000000000000001)
                        if (Math.Abs(dRefData2[iVal]) > 0.000000000000001)
                            if ((Math.Abs((_result[iVal] - dRefData2[iVal]) / dRefData2[iVal]) * 100) > dTolerance)
                                throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // Reported as test #2 of GetTaps.
                autoTestResult.Add(string.Format("GetTaps() in test #2 ({0})", e.Message));
            }
            #endregion
            #endregion
            // Returns 1, the single overload announced above.
            return 1;
        }
        //IIRFilterRejector --<
    }
}

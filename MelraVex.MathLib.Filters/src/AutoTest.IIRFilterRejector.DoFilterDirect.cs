/*
 * Runs fourteen regression cases against the DoFilterDirect overloads of IIRFilterRejector and
 * records failures in a caller-supplied list. Each case builds a fresh filter from three frequency
 * values and attaches a SequencePredictorZero as its Predictor. It then filters a fixed 20-sample
 * input, either through the TestReader.Read delegate or straight from the array, and compares the
 * output element by element with a stored expected vector. Four overloads each get three cases:
 * two full-length runs with different parameter sets, plus one run that starts reading at source
 * index 5 and produces 10 samples. The two-argument overload gets only the two full-length runs. A
 * mismatch or any exception in a case becomes one message line, and the next case still runs, so
 * the list collects every failure rather than only the first.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

namespace MelraVex.MathLib.Filters
{
    static public partial class AutoTest
    {
        /// <summary>
        /// The method only appends to the list it receives by ref. A caller that finds just the two
        /// header lines afterwards knows that every case passed. It returns the constant 5 whatever
        /// happens, so the return value carries no pass or fail information.
        /// </summary>
        static public int testDoFilterDirect__IIRFilterRejector(ref List<string> autoTestResult)
        {
            autoTestResult.Add("DoFilterDirect__IIRFilterRejector test called");
            // The header names five overloads, matching the five distinct DoFilterDirect call
            // shapes used below and the value returned at the end.
            autoTestResult.Add("DoFilterDirect__IIRFilterRejector 5 overloads");
            // The tolerance is in percent, because the check multiplies the relative error by 100,
            // so 0.0001 percent means a relative error of 1e-6. For example, an output of
            // 0.2332346 against the expected 0.23323451 differs by 9e-8, a relative error of about
            // 3.9e-7 or 3.9e-5 percent, and passes. A difference of 1e-6 on the same value gives
            // about 4.3e-4 percent and fails.
            double maxError = 0.0001;

            #region case 1
            // The same array feeds every case, either directly or through the reader built on the
            // next line. Its magnitudes stay at or below about 0.95, and several entries are 0 or
            // plus or minus 1E-15.
            float[] sourceData = { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1E-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1E-15f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1E-15f };
            // The reader is created once and reused by every delegate-based case. Each of those
            // cases passes its Read method as the source, together with an explicit start index.
            TestReader sourceReader = new TestReader(sourceData);
            int sourceIndex = 0;
            int destinationIndex = 0;
            int length = sourceData.Length;
            // The output buffer matches the input length, so a full-length run fills it exactly.
            // Each case allocates a new buffer, so values left by an earlier case cannot satisfy a
            // later check.
            float[] destinationData = new float[length];

            // Expected output for the parameters 1.3, 2.0 and 5.0 over the full input. Cases 4, 7,
            // 10 and 13 compare against exactly these values, so the delegate path, the array path
            // and every overload must agree on them.
            float[] checkDestinationData = { 0.23323451f, -0.122039996f, 0.19358297f, 0.002841285f, -0.016309101f, 0.0019499804f, 0.10648709f, -0.0732715f, -0.014471134f, 0.07796902f, -0.009774633f, -0.07482882f, 0.06830966f, 0.030754643f, -0.0809987f, 0.018164799f, 0.07302673f, -0.06397916f, -0.03180622f, 0.08323758f };

            // The values are held as double but handed to the constructor as float. upperFrequency
            // is written with a float literal, which widens to double exactly and survives the
            // later cast unchanged. 1.3 and 0.3 are rounded to the nearest float at the cast.
            double filtrationFrequency = 1.3;
            double lowFrequency = 2.0;
            double upperFrequency = 5.0f;

            try
            {
                // A new filter is built in every case, so internal state from one case cannot
                // affect the next.
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                // Every case assigns the same predictor type before filtering, so the stored
                // expected vectors are only ever compared against runs made with
                // SequencePredictorZero.
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // This is the five-argument delegate overload. The cast to long matches this
                // overload's source index parameter. The call reads from index 0 and writes all 20
                // outputs starting at destination index 0.
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationData, (long)sourceIndex, destinationIndex, length);

                // Compares every output element. An element is skipped when either the output or
                // the expected value has magnitude 1e-15 or less. This avoids dividing by a zero
                // expected value, but it also means a zero on either side is never checked. The
                // first element over tolerance throws, which ends the loop and jumps to the catch
                // below.
                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                // The message gives the overload signature, the test number within that overload's
                // group, and the exception text. 'Error in calculations!' marks a tolerance
                // failure; any other text comes from elsewhere in the try block, such as the
                // filter call itself.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #1 ({0})", exeption.Message));
            }
            #endregion

            #region case 2
            // The indices and length are set again to the same values as in case 1, so this case
            // does not depend on what case 1 left in them.
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            // Expected output for the parameters 2.0, 0.3 and 5.0. Its magnitudes reach about 1.0,
            // far above the roughly 0.23 peak of the first parameter set, so the two sets exercise
            // clearly different outputs. Cases 5, 8, 11 and 14 reuse this vector.
            checkDestinationData = new float[] { 0.79869694f, -0.28659192f, -0.6469876f, 0.5802884f, 0.4498793f, -1.0056705f, 0.262095f, 0.8209337f, -0.8000025f, -0.26954004f, 0.9099387f, -0.2545707f, -0.7660986f, 0.72037774f, 0.3404702f, -0.95220745f, 0.26380238f, 0.7822802f, -0.7486395f, -0.31306446f };

            filtrationFrequency = 2.0;
            lowFrequency = 0.3;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationData, (long)sourceIndex, destinationIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #2 ({0})", exeption.Message));
            }
            #endregion

            #region case 3
            // Expected output for a run that writes 10 samples from destination index 3. The first
            // three entries are 0, so the near-zero guard skips them; they only pad the array to
            // line up with destinationDataCopy. The remaining ten values equal case 9's vector and
            // differ from case 1's outputs at positions 5 to 14. Starting at source offset 5
            // therefore does not give the same values as a slice of a full run.
            checkDestinationData = new float[] { 0f, 0f, 0f, 0.118158095f, 0.12248212f, -0.01455311f, -0.008129616f, 0.107692234f, -0.0074588577f, -0.0597554f, 0.06902538f, 0.038412888f, -0.08086986f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            // Despite its name, sourceCount is passed in the source index position of the call
            // below, so reading starts at input sample 5. destinationStartCount is the write
            // offset and destinationCount is the number of samples produced.
            int sourceCount = 5;
            int destinationStartCount = 3;
            int destinationCount = 10;

            // The buffer is sized to offset plus count (3 + 10 = 13), so the write fits exactly.
            // The loop below walks the whole buffer, including the three leading slots outside the
            // requested range.
            float[] destinationDataCopy = new float[destinationStartCount + destinationCount];

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // Reads from source index 5 and writes 10 outputs into slots 3 to 12. Ten samples
                // starting at index 5 need input indices 5 to 14, which lie within the 20-sample
                // input.
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationDataCopy, (long)sourceCount, destinationStartCount, destinationCount);
                for (int i = 0; i < destinationDataCopy.Length; i++)
                    if ((Math.Abs(destinationDataCopy[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationDataCopy[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #3 ({0})", exeption.Message));
            }
            #endregion

            #region case 4*
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.23323451f, -0.122039996f, 0.19358297f, 0.002841285f, -0.016309101f, 0.0019499804f, 0.10648709f, -0.0732715f, -0.014471134f, 0.07796902f, -0.009774633f, -0.07482882f, 0.06830966f, 0.030754643f, -0.0809987f, 0.018164799f, 0.07302673f, -0.06397916f, -0.03180622f, 0.08323758f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // This is the array overload with int indices. It takes the same arguments as case
                // 1, but the source array is passed directly and checked against the same expected
                // vector, so the array path must reproduce the delegate path within tolerance.
                iRFilterRejector.DoFilterDirect(sourceData, destinationData, sourceIndex, destinationIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                // The test number restarts at #1 here because the message identifies the overload,
                // not the region.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", exeption.Message));
            }
            #endregion

            #region case 5*
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.79869694f, -0.28659192f, -0.6469876f, 0.5802884f, 0.4498793f, -1.0056705f, 0.262095f, 0.8209337f, -0.8000025f, -0.26954004f, 0.9099387f, -0.2545707f, -0.7660986f, 0.72037774f, 0.3404702f, -0.95220745f, 0.26380238f, 0.7822802f, -0.7486395f, -0.31306446f };

            filtrationFrequency = 2.0;
            lowFrequency = 0.3;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceData, destinationData, sourceIndex, destinationIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", exeption.Message));
            }
            #endregion

            #region case 6*
            // Same padded layout as case 3. The array overload, starting at source index 5 with
            // destination offset 3, must produce the same ten values as the delegate version.
            checkDestinationData = new float[] { 0f, 0f, 0f, 0.118158095f, 0.12248212f, -0.01455311f, -0.008129616f, 0.107692234f, -0.0074588577f, -0.0597554f, 0.06902538f, 0.038412888f, -0.08086986f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            sourceCount = 5;
            destinationStartCount = 3;
            destinationCount = 10;

            destinationDataCopy = new float[destinationStartCount + destinationCount];

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceData, destinationDataCopy, sourceCount, destinationStartCount, destinationCount);
                for (int i = 0; i < destinationDataCopy.Length; i++)
                    if ((Math.Abs(destinationDataCopy[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationDataCopy[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})", exeption.Message));
            }
            #endregion

            #region case 7
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.23323451f, -0.122039996f, 0.19358297f, 0.002841285f, -0.016309101f, 0.0019499804f, 0.10648709f, -0.0732715f, -0.014471134f, 0.07796902f, -0.009774633f, -0.07482882f, 0.06830966f, 0.030754643f, -0.0809987f, 0.018164799f, 0.07302673f, -0.06397916f, -0.03180622f, 0.08323758f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // The four-argument delegate overload has no destination index, so output is
                // written from index 0. destinationIndex is reset above but is not passed here.
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationData, sourceIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", exeption.Message));
            }
            #endregion

            #region case 8
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.79869694f, -0.28659192f, -0.6469876f, 0.5802884f, 0.4498793f, -1.0056705f, 0.262095f, 0.8209337f, -0.8000025f, -0.26954004f, 0.9099387f, -0.2545707f, -0.7660986f, 0.72037774f, 0.3404702f, -0.95220745f, 0.26380238f, 0.7822802f, -0.7486395f, -0.31306446f };

            filtrationFrequency = 2.0;
            lowFrequency = 0.3;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationData, sourceIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", exeption.Message));
            }
            #endregion

            #region case 9
            // Ten values with no padding, identical to slots 3 to 12 of case 3's expected vector,
            // because this overload writes from the start of the buffer.
            checkDestinationData = new float[] { 0.118158095f, 0.12248212f, -0.01455311f, -0.008129616f, 0.107692234f, -0.0074588577f, -0.0597554f, 0.06902538f, 0.038412888f, -0.08086986f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            sourceCount = 5;
            // A value of 0 here only sizes the buffer to exactly 10, since this overload takes no
            // destination offset.
            destinationStartCount = 0;
            destinationCount = 10;

            destinationDataCopy = new float[destinationStartCount + destinationCount];

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // Reads from source index 5 and fills all 10 slots of the buffer.
                iRFilterRejector.DoFilterDirect(sourceReader.Read, destinationDataCopy, sourceCount, destinationCount);
                for (int i = 0; i < destinationDataCopy.Length; i++)
                    if ((Math.Abs(destinationDataCopy[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationDataCopy[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", exeption.Message));
            }
            #endregion

            #region case 10*
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.23323451f, -0.122039996f, 0.19358297f, 0.002841285f, -0.016309101f, 0.0019499804f, 0.10648709f, -0.0732715f, -0.014471134f, 0.07796902f, -0.009774633f, -0.07482882f, 0.06830966f, 0.030754643f, -0.0809987f, 0.018164799f, 0.07302673f, -0.06397916f, -0.03180622f, 0.08323758f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // This is the four-argument array overload. Output is written from index 0 and
                // checked against the case 1 expected values.
                iRFilterRejector.DoFilterDirect(sourceData, destinationData, sourceIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", exeption.Message));
            }
            #endregion

            #region case 11*
            sourceIndex = 0;
            destinationIndex = 0;
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.79869694f, -0.28659192f, -0.6469876f, 0.5802884f, 0.4498793f, -1.0056705f, 0.262095f, 0.8209337f, -0.8000025f, -0.26954004f, 0.9099387f, -0.2545707f, -0.7660986f, 0.72037774f, 0.3404702f, -0.95220745f, 0.26380238f, 0.7822802f, -0.7486395f, -0.31306446f };

            filtrationFrequency = 2.0;
            lowFrequency = 0.3;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceData, destinationData, sourceIndex, length);

                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", exeption.Message));
            }
            #endregion

            #region case 12
            // Same ten expected values as case 9. The array and delegate four-argument overloads
            // must match when both start at source index 5.
            checkDestinationData = new float[] { 0.118158095f, 0.12248212f, -0.01455311f, -0.008129616f, 0.107692234f, -0.0074588577f, -0.0597554f, 0.06902538f, 0.038412888f, -0.08086986f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            sourceCount = 5;
            destinationStartCount = 0;
            destinationCount = 10;

            destinationDataCopy = new float[destinationStartCount + destinationCount];

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                iRFilterRejector.DoFilterDirect(sourceData, destinationDataCopy, sourceCount, destinationCount);
                for (int i = 0; i < destinationDataCopy.Length; i++)
                    if ((Math.Abs(destinationDataCopy[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationDataCopy[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", exeption.Message));
            }
            #endregion

            #region case 13
            // No index variables are reset because the two-argument overload takes none. The check
            // below compares all 20 outputs, so the overload must fill the whole destination from
            // the whole source.
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.23323451f, -0.122039996f, 0.19358297f, 0.002841285f, -0.016309101f, 0.0019499804f, 0.10648709f, -0.0732715f, -0.014471134f, 0.07796902f, -0.009774633f, -0.07482882f, 0.06830966f, 0.030754643f, -0.0809987f, 0.018164799f, 0.07302673f, -0.06397916f, -0.03180622f, 0.08323758f };

            filtrationFrequency = 1.3;
            lowFrequency = 2.0;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // The two-argument overload receives only the source and destination arrays. Its
                // output must equal the case 1 values.
                iRFilterRejector.DoFilterDirect(sourceData, destinationData);
                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData) in test #1 ({0})", exeption.Message));
            }
            #endregion

            #region case 14
            length = sourceData.Length;
            destinationData = new float[length];

            checkDestinationData = new float[] { 0.79869694f, -0.28659192f, -0.6469876f, 0.5802884f, 0.4498793f, -1.0056705f, 0.262095f, 0.8209337f, -0.8000025f, -0.26954004f, 0.9099387f, -0.2545707f, -0.7660986f, 0.72037774f, 0.3404702f, -0.95220745f, 0.26380238f, 0.7822802f, -0.7486395f, -0.31306446f };

            filtrationFrequency = 2.0;
            lowFrequency = 0.3;
            upperFrequency = 5.0f;

            try
            {
                IIRFilterRejector iRFilterRejector = new IIRFilterRejector((float)filtrationFrequency, (float)lowFrequency, (float)upperFrequency);
                iRFilterRejector.Predictor = new SequencePredictorZero();
                // The same call with the second parameter set. This overload has no offset case,
                // so only these two full-length runs cover it.
                iRFilterRejector.DoFilterDirect(sourceData, destinationData);
                for (int i = 0; i < destinationData.Length; i++)
                    if ((Math.Abs(destinationData[i]) > 1.0e-15) && (Math.Abs(checkDestinationData[i]) > 1.0e-15))
                        if ((Math.Abs((destinationData[i] - checkDestinationData[i]) / checkDestinationData[i])) * 100 > maxError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception exeption)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterRejector(float[] sourceData, float[] destinationData) in test #2 ({0})", exeption.Message));
            }
            #endregion

            // Returns 5 even if every case failed, so callers must inspect the result list for
            // failure lines.
            return 5;
        }

    }
}

/*
 * Checks the DoFilterDirect overloads of IIRFilterButterworth against stored reference outputs and
 * records the outcomes as text lines in a caller's list. One fixed 20-sample input is fed to LF
 * and HF filters whose third constructor argument is 1 or 10. The input is passed either as an
 * array or through the Read method of a TestReader built around that array. Each case builds a new
 * filter, assigns a SequencePredictorZero predictor, filters into a zero-filled array and compares
 * elements against reference values with a relative tolerance. A mismatch or any thrown exception
 * becomes one logged line, and output arrays are reallocated between overload groups.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    ///  Class AutoTest implements auto test of the MathLib.Filters.dll library.
    /// </summary>
    public static partial class AutoTest
    {

        #region DoFilterDirect__IIRFilterButterworth

        /// <summary>
        /// Runs up to 28 independent cases in five overload groups: six cases for each of the first
        /// four overloads and four for the two-argument overload. Results go to autoTestResult only
        /// through Add, so the list must be non-null, and the ref is never reassigned. A run with
        /// no failures leaves exactly the two header lines added below, and each failing case adds
        /// one more line. The return value is a fixed constant and does not reflect failures, so
        /// callers must inspect the list rather than the number.
        /// </summary>
        public static int testDoFilterDirect__IIRFilterButterworth(ref List<string> autoTestResult)
        {
            // The first header line is always written, even when every case passes, so a caller
            // can tell the test ran.
            autoTestResult.Add("DoFilterDirect__IIRFilterButterworth test called");
            // The announced count of five matches the groups exercised below: (delegate, array,
            // long, int, int), (array, array, int, int, int), (delegate, array, int, int), (array,
            // array, int, int) and (array, array).
            autoTestResult.Add("DoFilterDirect__IIRFilterButterworth 5 overloads");

            #region Test Preparation

            // The tolerance is in percent because each check multiplies the relative error by 100,
            // so the effective relative limit is 1e-6. Example: expected 0.717822 and actual
            // 0.7178221 differ by 1e-7, giving 1.39e-5 percent, which passes; actual 0.717823
            // gives 1.39e-4 percent, which fails. For float data this allows only a few rounding
            // steps.
            double errorMax = 100e-6; // %

            // Twenty samples, in which the second block of ten repeats the first block. The
            // entries written as 0f, -1e-15f and 1e-15f sit at indices 4, 9, 14 and 19. Every
            // expected array below was produced from exactly this sequence, so changing any value
            // or the length invalidates all reference data.
            float[] testInputSignal = new float[]
            {
               0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f,
               -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f,
               0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f,
               -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f,
            };

            // The same reader instance is handed, as its Read method, to every delegate-based case
            // in this method, so all those cases draw from one object wrapping testInputSignal.
            TestReader testInputSignalReader = new TestReader(testInputSignal);

            #region Local Variables

            // Each numbered set of index, destination and count values belongs to the case with
            // the same number in every overload group, so case N always uses the N-th triple. Sets
            // 1 to 4 cover the whole input, while sets 5 and 6 test offsets.
            int sourceIndex_1, sourceIndex_2, sourceIndex_3, sourceIndex_4, sourceIndex_5, sourceIndex_6;
            int destinationIndex_1, destinationIndex_2, destinationIndex_3, destinationIndex_4, destinationIndex_5, destinationIndex_6;
            // Counts 1 to 4 equal the input length, 20. Count 5 is 10, which fits inside the input
            // after offset 5. Count 6 is 25, which runs past the input's end.
            int count_1, count_2, count_3, count_4, count_5, count_6;

            #endregion

            #region Primary __LFHFLF__
           
            #region Data

            #region IIR (N = 2, fp = 5, f_d = 1)

            #region *** sourceIndex = 0; destinationIndex = 0; count = testInputSignal.Length;

            // Case 1: read from index 0, write from index 0, all 20 samples, with the LF filter
            // and third argument 1.
            sourceIndex_1 = 0;
            destinationIndex_1 = 0;
            count_1 = testInputSignal.Length;

            // A fresh C# float array is zero-filled, so any position the filter does not write
            // stays 0 and is later skipped by the near-zero guard.
            float[] testOut_LFHFLF_1 = new float[count_1];

            // Reference output for the LF filter with third argument 1 over the full input. Index
            // i corresponds to input sample i, and the array length must equal count_1 or the
            // comparison loop would read past its end.
            float[] expectedTestOut_LFtoHF_1 = new float[]
            {
                0.717822f,	-0.091564976f,	-0.8406221f,	0.70250195f,	0.35987937f,	-0.9011897f,	0.18499549f,	0.7930169f,	-0.6782459f,	-0.37223846f,
                0.907487f,	-0.1882041f,	-0.791382f,	0.67741287f,	0.3726629f,	-0.9077032f,	0.18831429f,	0.79132587f,	-0.67738426f,	-0.37267748f,
            };

            // Case 2 uses the same whole-input triple as case 1, but it feeds the HF filter with
            // third argument 1.
            sourceIndex_2 = 0;
            destinationIndex_2 = 0;
            count_2 = testInputSignal.Length;

            // This array is kept separate from case 1's output so that the two filter types never
            // share a destination.
            float[] testOut_LFHFLF_2 = new float[count_2];

            // Reference output for the HF filter with third argument 1 over the full input.
            // Several entries are exact negatives of the LF reference at the same index, for
            // example 0.35987937 and -0.35987937 at index 4.
            float[] expectedTestOut_HFtoLF_1 = new float[]
            {
                0.23323451f,	-0.4962203f,	0.25283685f,	0.24855454f,	-0.35987937f,	-0.049866807f,	0.40278977f,	-0.20523164f,	-0.2728106f,	0.37223846f,
                0.04356954f,	-0.39958116f,	0.20359677f,	0.27364364f,	-0.3726629f,	-0.043353274f,	0.39947096f,	-0.20354062f,	-0.27367222f,	0.37267748f,
            };

            #endregion

            #endregion

            #region IIR (N = 2, fp = 5, f_d = 10)

            #region *** sourceIndex = 0; destinationIndex = 0; count = testInputSignal.Length;

            // Case 3 repeats the whole-input triple, with the LF filter and third argument 10.
            sourceIndex_3 = 0;
            destinationIndex_3 = 0;
            count_3 = testInputSignal.Length;

            // This destination holds 20 elements, the same as the input length.
            float[] testOut_LFHFLF_3 = new float[count_3];

            // Reference for the LF filter with third argument 10. Its elements 5 to 19 are reused
            // verbatim by the offset references for cases 5 and 6, so editing this array requires
            // editing those too.
            float[] expectedTestOut_LFtoHF_2 = new float[]
            {
                0.12208999f,	0.41441938f,	0.14715506f,	-0.61767745f,	0.017224634f,	0.8213717f,	-0.56782514f,	-0.57833034f,	1.0758603f,	-0.18167935f,
                -0.96369946f,	0.8531353f,	0.33639774f,	-0.9879037f,	0.2559872f,	0.7944061f,	-0.6819661f,	-0.4360993f,	0.9877864f,	-0.1738096f,
            };

            // Case 4 uses the whole-input triple with the HF filter and third argument 10.
            sourceIndex_4 = 0;
            destinationIndex_4 = 0;
            count_4 = testInputSignal.Length;

            // Every destination for cases 1 to 4 is sized exactly count, because those calls start
            // writing at destination index 0.
            float[] testOut_LFHFLF_4 = new float[count_4];

            // Reference for the HF filter with third argument 10. Its first entry, about 1.6e-6,
            // is still above the 1e-15 guard and is compared. This means its allowed absolute
            // deviation is only about 1.6e-12, because the check is relative.
            float[] expectedTestOut_HFtoLF_2 = new float[]
            {
                1.6011811e-06f,	-2.658861e-05f,	0.00021346589f,	-0.0011052792f,	0.004153337f,	-0.012081354f,	0.028322112f,	-0.05496768f,	0.089940704f,	-0.12548846f,
                0.14995447f,	-0.15261747f,	0.12892406f,	-0.08299833f,	0.026253756f,	0.026688691f,	-0.06272331f,	0.074177444f,	-0.061102018f,	0.03115544f,
            };

            #endregion

            #region *** sourceIndex = 5; destinationIndex = 3; count = 10;

            // Case 5 starts reading at input index 5, writes from destination index 3 and filters
            // 10 samples. All 10 samples lie inside the 20-sample input, since 5 + 10 = 15.
            sourceIndex_5 = 5;
            destinationIndex_5 = 3;
            count_5 = 10;

            // The destination is sized destinationIndex + count, 3 + 10 = 13, so the last written
            // element lands exactly on the final slot.
            float[] testOut_LFHFLF_5 = new float[destinationIndex_5 + count_5];

            // The three leading zeros are the untouched slots before destination index 3. Entries
            // 3 to 12 equal elements 5 to 14 of expectedTestOut_LFtoHF_2, so the offset run is
            // expected to match the full-length run at the same input positions.
            float[] expectedTestOut_LFtoHF_3 = new float[]
            {
                0f,	0f,	0f,	0.8213717f,	-0.56782514f,	-0.57833034f,	1.0758603f,	-0.18167935f,	-0.96369946f,	0.8531353f,	0.33639774f,	-0.9879037f,	0.2559872f
            };

            #endregion

            #region *** sourceIndex = 5; destinationIndex = 3; count = 25;

            // Case 6 has the same offsets as case 5, but its count of 25 exceeds the 15 samples
            // left in the input after index 5.
            sourceIndex_6 = 5;
            destinationIndex_6 = 3;
            count_6 = 25;

            // The destination is sized 3 + 25 = 28 so that the whole requested count fits after
            // the destination offset.
            float[] testOut_LFHFLF_6 = new float[destinationIndex_6 + count_6];

            // Layout: 3 leading zeros, then elements 5 to 19 of expectedTestOut_LFtoHF_2 (15
            // values), then 10 zeros, for 28 in all. The trailing zeros mark the requested
            // positions beyond the input's last sample, and the near-zero guard does not compare
            // those positions.
            float[] expectedTestOut_LFtoHF_4 = new float[]
            {
                0f,	0f,	0f,	0.8213717f,	-0.56782514f,	-0.57833034f,	1.0758603f,	-0.18167935f,	-0.96369946f,	0.8531353f,	0.33639774f,	-0.9879037f,	0.2559872f,
                0.7944061f,	-0.6819661f,	-0.4360993f,	0.9877864f,	-0.1738096f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f
            };

            #endregion

            #endregion

            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 1
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // A new filter per case keeps each run independent of any earlier run on another
                // instance. The constructor arguments select the LF variant with third argument 1,
                // matching expectedTestOut_LFtoHF_1.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.LF);
                // The predictor is assigned before filtering in every case, so all reference
                // arrays assume a SequencePredictorZero predictor. Leaving it out or changing it
                // would require new reference data.
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // This uses the delegate overload, where the source is read through
                // testInputSignalReader.Read. The int sourceIndex_1 widens implicitly to the long
                // parameter.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_1, sourceIndex_1, destinationIndex_1, count_1);

                // The loop runs over the output array's length, so each expected array must be at
                // least as long as its output array.
                for (int i = 0; i < testOut_LFHFLF_1.Length; ++i)
                {
                    // An element is compared only when both the actual and expected magnitudes
                    // exceed 1e-15. This prevents division by a zero expected value; for example,
                    // the leading 0f entries of the offset references are never divided by. It
                    // also means positions that are zero on either side are not checked at all.
                    if (Math.Abs(testOut_LFHFLF_1[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_1[i]) > 1e-15)
                    {
                        // This is the relative error in percent against the expected value. The
                        // first element outside tolerance throws, which ends the loop, so at most
                        // one failure is reported per case.
                        if (Math.Abs((testOut_LFHFLF_1[i] - expectedTestOut_LFtoHF_1[i]) / expectedTestOut_LFtoHF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Catching inside each case lets the remaining cases run after a failure.
                // Exceptions thrown by the constructor, the Predictor setter or DoFilterDirect
                // itself are logged the same way as a tolerance failure, tagged with the overload
                // signature and case number 1.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 1, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 2
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // This is the HF counterpart of case 1, with third argument 1, and it is checked
                // against expectedTestOut_HFtoLF_1.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // The delegate source is the same reader object used in case 1, so this case
                // depends on that reader serving index 0 again after case 1 read it.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_2, sourceIndex_2, destinationIndex_2, count_2);

                for (int i = 0; i < testOut_LFHFLF_2.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_2[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_1[i]) > 1e-15)
                    {
                        // The same percent-based relative check is used. Near-zero expected values
                        // such as 0.04356954 leave a correspondingly small absolute tolerance.
                        if (Math.Abs((testOut_LFHFLF_2[i] - expectedTestOut_HFtoLF_1[i]) / expectedTestOut_HFtoLF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // The logged line carries case number 2, which lets a reader map it back to the
                // HF, third-argument-1 configuration.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 2, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 3
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // LF filter with third argument 10, checked against expectedTestOut_LFtoHF_2.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Full-length delegate call; its result defines the values that the offset cases 5
                // and 6 must reproduce at shifted positions.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_3, sourceIndex_3, destinationIndex_3, count_3);

                for (int i = 0; i < testOut_LFHFLF_3.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_3[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_3[i] - expectedTestOut_LFtoHF_2[i]) / expectedTestOut_LFtoHF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Failure line for case 3 of the delegate overload with long sourceIndex.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 3, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 4
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // HF filter with third argument 10, checked against expectedTestOut_HFtoLF_2.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Same full-length triple as cases 1 to 3, so only the filter configuration
                // differs from case 3.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_4, sourceIndex_4, destinationIndex_4, count_4);

                for (int i = 0; i < testOut_LFHFLF_4.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_4[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_4[i] - expectedTestOut_HFtoLF_2[i]) / expectedTestOut_HFtoLF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Failure line for case 4; the remaining cases of this group still run.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 4, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 5
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // This configuration is identical to case 3, so differences in case 5 results can
                // only come from the offset arguments.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // The reader is asked to supply samples starting at index 5, and the filter must
                // place 10 results starting at destination index 3.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_5, sourceIndex_5, destinationIndex_5, count_5);

                for (int i = 0; i < testOut_LFHFLF_5.Length; ++i)
                {
                    // The three leading slots of the output and expected arrays are both 0, so
                    // they fail the near-zero guard and are skipped. Only indices 3 to 12 are
                    // compared.
                    if (Math.Abs(testOut_LFHFLF_5[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_3[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_5[i] - expectedTestOut_LFtoHF_3[i]) / expectedTestOut_LFtoHF_3[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Failure line for case 5, the offset case that fits within the input.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 5, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) - test 6
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration as cases 3 and 5, and it exercises a count that runs past the
                // end of the 20-sample input.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // With sourceIndex 5 and count 25, the call requests input positions up to 29,
                // beyond the last input index of 19. How those positions are filled is determined
                // by the filter and reader.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_6, sourceIndex_6, destinationIndex_6, count_6);

                for (int i = 0; i < testOut_LFHFLF_6.Length; ++i)
                {
                    // Only indices 3 to 17 carry non-zero expected values, so the trailing ten
                    // positions are never compared, whatever the filter writes there.
                    if (Math.Abs(testOut_LFHFLF_6[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_4[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_6[i] - expectedTestOut_LFtoHF_4[i]) / expectedTestOut_LFtoHF_4[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Failure line for case 6, including any exception the call raises for reading
                // past the input.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 6, ex.Message));
            }
            #endregion

            #region Data - output reset

            // Reallocating gives zero-filled arrays, so results left by the previous overload
            // group cannot make the next group's comparisons pass when an overload writes nothing.
            testOut_LFHFLF_1 = new float[count_1];
            testOut_LFHFLF_2 = new float[count_2];
            testOut_LFHFLF_3 = new float[count_3];
            testOut_LFHFLF_4 = new float[count_4];
            // Sizes must stay destinationIndex + count to match the unchanged offset references
            // used by the next group.
            testOut_LFHFLF_5 = new float[destinationIndex_5 + count_5];
            // Also 28 elements, matching expectedTestOut_LFtoHF_4 in its original,
            // destination-offset layout.
            testOut_LFHFLF_6 = new float[destinationIndex_6 + count_6];

            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 1
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // Start of the array-source overload group, with int sourceIndex. The
                // configurations and expected arrays mirror the delegate group case for case.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // The source is the raw array rather than the reader, so this group checks that
                // both source forms give the same numbers.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_1, sourceIndex_1, destinationIndex_1, count_1);

                for (int i = 0; i < testOut_LFHFLF_1.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_1[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_1[i] - expectedTestOut_LFtoHF_1[i]) / expectedTestOut_LFtoHF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // This failure text names the array overload, so a log line identifies which
                // overload group failed, not only the case number.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 1, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 2
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // HF filter with third argument 1, reusing expectedTestOut_HFtoLF_1 unchanged.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // This is the array form of case 2, writing into the freshly reset output array.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_2, sourceIndex_2, destinationIndex_2, count_2);

                for (int i = 0; i < testOut_LFHFLF_2.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_2[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_2[i] - expectedTestOut_HFtoLF_1[i]) / expectedTestOut_HFtoLF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 2, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 3
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // LF filter with third argument 10, checked against expectedTestOut_LFtoHF_2.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Full-range array call; the source and destination both start at 0.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_3, sourceIndex_3, destinationIndex_3, count_3);

                for (int i = 0; i < testOut_LFHFLF_3.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_3[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_3[i] - expectedTestOut_LFtoHF_2[i]) / expectedTestOut_LFtoHF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 3, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 4
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // HF filter with third argument 10.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Array form of case 4, compared with expectedTestOut_HFtoLF_2.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_4, sourceIndex_4, destinationIndex_4, count_4);

                for (int i = 0; i < testOut_LFHFLF_4.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_4[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_4[i] - expectedTestOut_HFtoLF_2[i]) / expectedTestOut_HFtoLF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 4, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 5
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration as case 3, used to check the offset handling of the array
                // overload.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Reads array elements 5 to 14 and writes them from destination index 3, against
                // the still-offset expectedTestOut_LFtoHF_3.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_5, sourceIndex_5, destinationIndex_5, count_5);

                for (int i = 0; i < testOut_LFHFLF_5.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_5[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_3[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_5[i] - expectedTestOut_LFtoHF_3[i]) / expectedTestOut_LFtoHF_3[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure line for array case 5.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 5, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) - test 6
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration, now with a count of 25 from index 5 on a 20-element source
                // array.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // The request extends to source position 29, while the array's last index is 19.
                // Whether this returns short data or throws is up to DoFilterDirect, and a throw
                // is recorded as a failure below.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_6, sourceIndex_6, destinationIndex_6, count_6);

                for (int i = 0; i < testOut_LFHFLF_6.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_6[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_4[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_6[i] - expectedTestOut_LFtoHF_4[i]) / expectedTestOut_LFtoHF_4[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure line for array case 6, the overrun case.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 6, ex.Message));
            }
            #endregion

            #region Data - output reset, expected data without destination offset

            // Fresh zeroed outputs for the overload groups without a destination index. Sizes stay
            // the same even though nothing is written from index 3.
            testOut_LFHFLF_1 = new float[count_1];
            testOut_LFHFLF_2 = new float[count_2];
            testOut_LFHFLF_3 = new float[count_3];
            testOut_LFHFLF_4 = new float[count_4];
            testOut_LFHFLF_5 = new float[destinationIndex_5 + count_5];
            testOut_LFHFLF_6 = new float[destinationIndex_6 + count_6];

            // Redefined for overloads that write from destination index 0. The ten values now sit
            // at indices 0 to 9 and the last three slots are 0, so the array still has 13 elements
            // to match testOut_LFHFLF_5.
            expectedTestOut_LFtoHF_3 = new float[]
            {
                0.8213717f,	-0.56782514f,	-0.57833034f,	1.0758603f,	-0.18167935f,	-0.96369946f,	0.8531353f,	0.33639774f,	-0.9879037f,	0.2559872f,	0f,	0f,	0f
            };

            // Offset-free layout for case 6: 15 values at indices 0 to 14, then 13 zeros up to the
            // 28-element output size. Only the first 15 positions are compared.
            expectedTestOut_LFtoHF_4 = new float[]
            {
                0.8213717f,	-0.56782514f,	-0.57833034f,	1.0758603f,	-0.18167935f,	-0.96369946f,	0.8531353f,	0.33639774f,	-0.9879037f,	0.2559872f,
                0.7944061f,	-0.6819661f,	-0.4360993f,	0.9877864f,	-0.1738096f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f,	0f
            };

            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 1
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // Start of the four-argument delegate group, which has a source index and count
                // but no destination index, so writing starts at destination index 0.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Cases 1 to 4 use destination index 0 in every group, so they reuse the
                // unmodified full-length references.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_1, sourceIndex_1, count_1);

                for (int i = 0; i < testOut_LFHFLF_1.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_1[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_1[i] - expectedTestOut_LFtoHF_1[i]) / expectedTestOut_LFtoHF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure text for the four-argument delegate overload, case 1.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 1, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 2
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // HF filter with third argument 1 in the four-argument delegate group.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // The same reader instance is used again; it has now served every earlier delegate
                // case.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_2, sourceIndex_2, count_2);

                for (int i = 0; i < testOut_LFHFLF_2.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_2[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_2[i] - expectedTestOut_HFtoLF_1[i]) / expectedTestOut_HFtoLF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 2, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 3
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // LF filter with third argument 10, four-argument delegate form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Full-length call; the result is compared with expectedTestOut_LFtoHF_2 as in the
                // earlier groups.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_3, sourceIndex_3, count_3);

                for (int i = 0; i < testOut_LFHFLF_3.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_3[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_3[i] - expectedTestOut_LFtoHF_2[i]) / expectedTestOut_LFtoHF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 3, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 4
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // HF filter with third argument 10, four-argument delegate form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Compared with expectedTestOut_HFtoLF_2 over all 20 elements.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_4, sourceIndex_4, count_4);

                for (int i = 0; i < testOut_LFHFLF_4.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_4[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_4[i] - expectedTestOut_HFtoLF_2[i]) / expectedTestOut_HFtoLF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 4, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 5
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration as case 3, with the offset source range.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Source index 5 and count 10, but no destination offset: the ten results should
                // land at indices 0 to 9 of the 13-element output.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_5, sourceIndex_5, count_5);

                for (int i = 0; i < testOut_LFHFLF_5.Length; ++i)
                {
                    // This comparison uses the redefined expectedTestOut_LFtoHF_3, whose zeros are
                    // now at indices 10 to 12; those indices are skipped by the near-zero guard.
                    if (Math.Abs(testOut_LFHFLF_5[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_3[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_5[i] - expectedTestOut_LFtoHF_3[i]) / expectedTestOut_LFtoHF_3[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 5, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) - test 6
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration, over-long count case.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Requests 25 samples from source index 5 with output starting at 0, so only the
                // first 15 output positions can correspond to input samples.
                filter.DoFilterDirect(testInputSignalReader.Read, testOut_LFHFLF_6, sourceIndex_6, count_6);

                for (int i = 0; i < testOut_LFHFLF_6.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_6[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_4[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_6[i] - expectedTestOut_LFtoHF_4[i]) / expectedTestOut_LFtoHF_4[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure line for case 6 of the four-argument delegate overload.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 6, ex.Message));
            }
            #endregion

            #region Data - output reset

            // Another reset so the four-argument array group starts from all-zero outputs.
            testOut_LFHFLF_1 = new float[count_1];
            testOut_LFHFLF_2 = new float[count_2];
            testOut_LFHFLF_3 = new float[count_3];
            testOut_LFHFLF_4 = new float[count_4];
            testOut_LFHFLF_5 = new float[destinationIndex_5 + count_5];
            testOut_LFHFLF_6 = new float[destinationIndex_6 + count_6];

            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 1
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // Start of the four-argument array group, with the same six configurations as
                // before.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Array source with index and count, writing from the start of the destination.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_1, sourceIndex_1, count_1);

                for (int i = 0; i < testOut_LFHFLF_1.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_1[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_1[i] - expectedTestOut_LFtoHF_1[i]) / expectedTestOut_LFtoHF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure text naming the four-argument array overload.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 1, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 2
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // HF filter with third argument 1, four-argument array form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Compared with expectedTestOut_HFtoLF_1 as in every other group.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_2, sourceIndex_2, count_2);

                for (int i = 0; i < testOut_LFHFLF_2.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_2[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_2[i] - expectedTestOut_HFtoLF_1[i]) / expectedTestOut_HFtoLF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 2, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 3
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // LF filter with third argument 10, four-argument array form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Full-range call; source index 0 and count 20.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_3, sourceIndex_3, count_3);

                for (int i = 0; i < testOut_LFHFLF_3.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_3[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_3[i] - expectedTestOut_LFtoHF_2[i]) / expectedTestOut_LFtoHF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 3, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 4
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // HF filter with third argument 10, four-argument array form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Result checked against expectedTestOut_HFtoLF_2.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_4, sourceIndex_4, count_4);

                for (int i = 0; i < testOut_LFHFLF_4.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_4[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_4[i] - expectedTestOut_HFtoLF_2[i]) / expectedTestOut_HFtoLF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 4, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 5
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration as case 3, offset source range.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Array elements 5 to 14 are filtered, and the results are expected at output
                // indices 0 to 9, per the redefined reference.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_5, sourceIndex_5, count_5);

                for (int i = 0; i < testOut_LFHFLF_5.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_5[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_3[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_5[i] - expectedTestOut_LFtoHF_3[i]) / expectedTestOut_LFtoHF_3[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 5, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count) - test 6
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // Same configuration, over-long count on the array source.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Count 25 from index 5 again exceeds the 20-element array. The expected data
                // check only the first 15 positions.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_6, sourceIndex_6, count_6);

                for (int i = 0; i < testOut_LFHFLF_6.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_6[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_4[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_6[i] - expectedTestOut_LFtoHF_4[i]) / expectedTestOut_LFtoHF_4[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure line for four-argument array case 6.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", 6, ex.Message));
            }
            #endregion

            #region Data - output reset

            // Only the four full-length outputs are reset, because the two-argument group runs
            // only cases 1 to 4.
            testOut_LFHFLF_1 = new float[count_1];
            testOut_LFHFLF_2 = new float[count_2];
            testOut_LFHFLF_3 = new float[count_3];
            testOut_LFHFLF_4 = new float[count_4];

            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData) - test 1
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // The two-argument overload has no index or count arguments, so this group runs
                // only the full-length configurations.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Source and destination are both 20 elements long here, matching the full-range
                // behaviour expected from cases 1 in the other groups.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_1);

                for (int i = 0; i < testOut_LFHFLF_1.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_1[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_1[i] - expectedTestOut_LFtoHF_1[i]) / expectedTestOut_LFtoHF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData) in test #{0} ({1})", 1, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData) - test 2
            // IIR (N = 2, fp = 5, f_d = 1)
            try
            {
                // HF filter with third argument 1, two-argument form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 1, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Writes into the freshly reset testOut_LFHFLF_2, compared with
                // expectedTestOut_HFtoLF_1.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_2);

                for (int i = 0; i < testOut_LFHFLF_2.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_2[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_1[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_2[i] - expectedTestOut_HFtoLF_1[i]) / expectedTestOut_HFtoLF_1[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData) in test #{0} ({1})", 2, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData) - test 3
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // LF filter with third argument 10, two-argument form.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.LF);
                filter.Predictor = new SequencePredictorZero();

                #region == LFtoHF

                // Compared with expectedTestOut_LFtoHF_2 over all 20 positions.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_3);

                for (int i = 0; i < testOut_LFHFLF_3.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_3[i]) > 1e-15 && Math.Abs(expectedTestOut_LFtoHF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_3[i] - expectedTestOut_LFtoHF_2[i]) / expectedTestOut_LFtoHF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData) in test #{0} ({1})", 3, ex.Message));
            }
            #endregion

            #region *** __LFHFLF__ - overload - DoFilterDirect(float[] sourceData, float[] destinationData) - test 4
            // IIR (N = 2, fp = 5, f_d = 10)
            try
            {
                // HF filter with third argument 10, last case of the method.
                IIRFilterButterworth filter = new IIRFilterButterworth(2f, 5f, 10, FilterType.HF);
                filter.Predictor = new SequencePredictorZero();

                #region == HFtoLF

                // Same input as every other case, so this checks that the simplest overload
                // matches the explicit-range ones.
                filter.DoFilterDirect(testInputSignal, testOut_LFHFLF_4);

                for (int i = 0; i < testOut_LFHFLF_4.Length; ++i)
                {
                    if (Math.Abs(testOut_LFHFLF_4[i]) > 1e-15 && Math.Abs(expectedTestOut_HFtoLF_2[i]) > 1e-15)
                    {
                        if (Math.Abs((testOut_LFHFLF_4[i] - expectedTestOut_HFtoLF_2[i]) / expectedTestOut_HFtoLF_2[i]) * 100 > errorMax)
                            throw new Exception("Error in calculations!");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Failure line for the last case, after which no further cases run.
                autoTestResult.Add(string.Format("DoFilterDirect__IIRFilterButterworth(float[] sourceData, float[] destinationData) in test #{0} ({1})", 4, ex.Message));
            }
            #endregion
            #endregion

            #endregion

            // The constant equals the number of overload groups exercised and is returned whether
            // or not any case failed.
            return 5;
        }

        #endregion

    }
}

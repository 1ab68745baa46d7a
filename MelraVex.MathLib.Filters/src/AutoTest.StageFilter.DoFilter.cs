/*
 * Checks the three DoFilter overloads of StageFilter against stored reference outputs, and records
 * each failing case as a text entry in the caller's list. Each section designs IIRFilter stages
 * from Butterworth and Chebyshev coefficient sets and chains them in one StageFilter. It splits a
 * fixed input into blocks, passes the blocks through the cascade in order and rebuilds one output
 * array from the per-block buffers. That array is compared element by element with a relative
 * tolerance in percent. The sections reuse the same local variables, so every section assigns its
 * values again before running its cases.
 */
namespace MelraVex.MathLib.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;

    /// <summary>
    /// Автотест классов MelraVex.MathLib.Filters
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Автотест метода DoFilter__StageFilter
        /// </summary>
        /// <param name="autoTestResult">Список ошибок (пустой, если ошибок нет)</param>
        /// <returns>Количество тестов</returns>
        public static int testDoFilter__StageFilter(ref List<string> autoTestResult)
        {
            // StageFilter

            #region тесты StageFilter::DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)

            autoTestResult.Add("DoFilter__StageFilter test called");
            // Both entries are added before any case runs, so any failure messages appended later
            // come after them in the list.
            autoTestResult.Add("DoFilter__StageFilter 3 overloads");

            // Tolerance is in percent, so 0.001 means a relative error of 1e-5. For a reference of
            // 0.5, the output may differ by at most 5e-6.
            double allowedPercAverageError = 0.001;

            #region test 1

            // si1 and di1 are offsets used when splitting the input and rebuilding the output. At
            // zero, each block starts at its first element and each output buffer is read from
            // index 0.
            int si1 = 0, di1 = 0;
            // Block size for test 1. It decides how many full blocks there are and how long the
            // tail block is.
            int count1 = 6;
            // Upper bound on the count passed to each DoFilter call. It equals the block size, so
            // Math.Min picks the real block length: 6 for full blocks and 2 for the tail.
            int count1_1 = count1;
            // The 20 input samples shared by tests 1 and 2. The length of 20 is what gives a tail
            // block in test 1 and no tail in test 2.
            float[] sourceData1 = new float[]{ 
                0.951056540f,-0.587785244f,-0.587785244f,0.951056540f,0.000000000f,-0.951056540f,
                0.587785244f,0.587785244f,-0.951056540f,-0.000000000000001f,0.951056540f,-0.587785244f,
                -0.587785244f,0.951056540f,0.000000000000001f,-0.951056540f,0.587785244f,0.587785244f,
                -0.951056540f,0.000000000000001f};

            TestReader tr1 = new TestReader(sourceData1);

            float[] destinationData1 = new float[sourceData1.Length];
            // Expected output of the two-stage cascade, one value per input sample, checked index
            // by index against destinationData1.
            float[] rightAnswer1 = new float[]{ 
                0.102267385f,0.381009549f,0.216518474f,-0.540628433f,-0.150309518f,0.808450639f,
                -0.311941981f,-0.773964703f,0.927545905f,0.167637914f,-1.099423528f,0.622322917f,
                0.629607499f,-0.990895629f,0.025978098f,0.899279416f,-0.514392793f,-0.611013353f,
                0.876385152f,0.116685185f};

            // A Butterworth low-pass and a Chebyshev low-pass with identical band parameters form
            // the two cascaded stages of test 1.
            double[][] c1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            double[][] c2 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

            #endregion

            #region test 2

            // Test 2 uses zero offsets and blocks of 5. count2_1 is the block size for test 3.
            // count1_2 caps the per-call count at the block size, in the same way count1_1 does in
            // test 1.
            int si2 = 0, di2 = 0;
            int count2 = 5;
            int count2_1 = 9;
            int count1_2 = count2;
            // Test 2 filters the same 20 samples as test 1, so its output array has the same
            // length.
            float[] destinationData2 = new float[sourceData1.Length];
            // Expected output once the band-pass stage follows the two low-pass stages. The values
            // differ from rightAnswer1 only because of that extra stage.
            float[] rightAnswer2 = new float[]{ 
                0.055967253f,0.183945149f,-0.012929377f,-0.481315732f,0.009306465f,0.688719332f,
                -0.389899016f,-0.629743934f,0.917905748f,0.052849088f,-1.045718431f,0.712861359f,
                0.534466207f,-1.050082564f,0.181125951f,0.855654776f,-0.654205799f,-0.458472639f,
                0.900535047f,-0.040397856f};

            // Designed with the same arguments as c1 and c2. The first two stages therefore match
            // test 1, but test 2 holds its own coefficient arrays.
            double[][] c3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            double[][] c4 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            // A Chebyshev band-pass between 0.8 and 2.2, used as the third stage in tests 2 and 3.
            double[][] c4_1 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));

            #endregion

            #region test 3

            // Samples 2..6 of each block of 9 together reproduce sourceData1. That is why
            // rightAnswer2_1 repeats rightAnswer2 for its first 20 values.
            float[] sourceData2_1 = new float[]{ 
                0.587785244f,-0.951056540f,0.951056540f,-0.587785244f,-0.587785244f,0.951056540f,
                0.000000000f,0.951056540f,0.000000000000001f,-0.587785244f,-0.587785244f,-0.951056540f,
                0.587785244f,0.587785244f,-0.951056540f,-0.000000000000001f,0.587785244f,0.587785244f,
                -0.587785244f,-0.587785244f,0.951056540f,-0.587785244f,-0.587785244f,0.951056540f,
                0.000000000000001f,0.587785244f,0.587785244f,-0.951056540f,0.951056540f,-0.951056540f,
                0.587785244f,0.587785244f,-0.951056540f,0.000000000000001f,0.951056540f,-0.587785244f};

            // In test 3 each call starts reading at index 2 of its block and writes from index 3
            // of its output buffer. count2_2_1 is the number of samples filtered per call.
            int si2_1 = 2, di2_1 = 3;
            int count2_2_1 = 5;
            float[] destinationData2_1 = new float[sourceData2_1.Length];
            // Only 4 blocks of 5 outputs = 20 values are written. The remaining 16 entries stay
            // zero and are excluded by the magnitude check.
            float[] rightAnswer2_1 = new float[]{ 
                0.055967253f,0.183945149f,-0.012929377f,-0.481315732f,0.009306465f,0.688719332f,
                -0.389899016f,-0.629743934f,0.917905748f,0.052849088f,-1.045718431f,0.712861359f,
                0.534466207f,-1.050082564f,0.181125951f,0.855654776f,-0.654205799f,-0.458472639f,
                0.900535047f,-0.040397856f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,
                0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,
                0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f};

            // Same arguments as c3, c4 and c4_1. Test 3 therefore runs the same three-stage
            // cascade as test 2, which is why its reference repeats test 2's values.
            double[][] c5 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            double[][] c6 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            double[][] c7 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));

            #endregion

            // Each case runs in its own try block. A mismatch, or an exception from Array.Copy or
            // DoFilter, ends only that case: it is recorded, and the next case still runs.
            try
            {
                // One StageFilter instance filters every block in turn. Its internal state carries
                // over between calls, so the reference values describe one continuous stream, not
                // independently filtered blocks.
                StageFilter sf1 = new StageFilter();

                // Each IIRFilter is built from one coefficient set, one stage per design call
                // above.
                IIRFilter iirf11 = new IIRFilter(c1);
                IIRFilter iirf12 = new IIRFilter(c2);

                // Every stage in the cascade gets a SequencePredictorZero predictor. The reference
                // values depend on all stages using the same setting.
                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();

                // Filters are added in the same order as the coefficient sets c1, c2. Reordering
                // them changes the stage sequence the references were computed for.
                sf1.Add(iirf11);
                sf1.Add(iirf12);

                // 20 samples in blocks of 6 give 3 full blocks (n_1 = 3) plus a tail block of 2.
                // The tail checks that the cascade handles a short final block.
                int n_1 = sourceData1.Length / count1;

                // ls_1 holds the input blocks in stream order. The first n_1 entries are full
                // blocks of count1 samples.
                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count1]);
                // A tail block exists only when the length is not a multiple of the block size.
                // For 20 samples and blocks of 6 the tail holds 20 - 18 = 2 samples.
                if ((n_1 * count1) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count1)]);

                // Block i receives samples i*6 through i*6+5. For example, block 2 gets samples 12
                // to 17.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si1 + i * count1), ls_1[i], si1, count1);

                // The tail block receives whatever is left after the full blocks: here samples 18
                // and 19.
                if ((n_1 * count1) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count1), ls_1[ls_1.Count - 1], si1, sourceData1.Length - n_1 * count1);

                // ld_1 holds one output buffer per input block. The loop filters the blocks in
                // list order, which is the order the references assume for the stream.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    // Buffer length is the destination offset plus the filtered count: 0 + 6 for
                    // full blocks and 0 + 2 for the tail.
                    ld_1.Add(new float[si1 + Math.Min(ls_1[i].Length, count1_1)]);
                    // Count is the block length capped at the block size: 6 for full blocks and 2
                    // for the tail. The destination was sized to exactly that.
                    sf1.DoFilter(ls_1[i], ld_1[i], si1, di1, Math.Min(ls_1[i].Length, count1_1));
                }

                // Output block i is placed at i * (count1 - si1), so the starts are 0, 6, 12 and
                // 18, with lengths 6, 6, 6 and 2. That fills all 20 entries.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], si1, destinationData1, i * (count1 - si1), ld_1[i].Length - si1);

                // An entry is compared only when both the output and the reference are larger than
                // 1e-15 in magnitude. For a reference of 0.102267385, the output may differ by at
                // most about 1.02e-6. The first entry outside the tolerance throws, so later
                // entries are not checked.
                for (int i = 0; i < destinationData1.Length; ++i)
                    if ((Math.Abs(destinationData1[i]) > 1E-15) && (Math.Abs(rightAnswer1[i]) > 1E-15))
                        if ((Math.Abs((destinationData1[i] - rightAnswer1[i]) / rightAnswer1[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The overload signature and test number go into the message so a failure can be
                // traced to one case.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", excep.Message));
            }

            // Test 2 filters the same 20 samples through three stages in blocks of 5.
            try
            {
                // A new StageFilter and new IIRFilter objects are created, so none of test 1's
                // filter state reaches this case.
                StageFilter sf1 = new StageFilter();

                // The band-pass coefficients c4_1 become the third stage.
                IIRFilter iirf11 = new IIRFilter(c3);
                IIRFilter iirf12 = new IIRFilter(c4);
                IIRFilter iirf13 = new IIRFilter(c4_1);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();
                iirf13.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);
                // The third stage is a band-pass section (c4_1) after the two low-pass stages.
                // Test 2 and test 3 references include its effect, unlike test 1.
                sf1.Add(iirf13);

                // 20 samples in blocks of 5 give exactly 4 blocks, so the tail branch below is not
                // taken in this test.
                int n_1 = sourceData1.Length / count2;

                // 20 / 5 = 4 full blocks. 4 * 5 equals the length, so no tail block is created.
                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count2]);
                if ((n_1 * count2) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count2)]);

                // si2 is the read offset in the input and di2 the write offset in the block. Both
                // are zero, so block i holds samples i*5 to i*5+4.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si2 + i * count2), ls_1[i], di2, count2);

                if ((n_1 * count2) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count2), ls_1[ls_1.Count - 1], di2, sourceData1.Length - n_1 * count2);

                // The output buffers are filled in block order so that the filter state runs
                // through the whole stream.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    // Each buffer is 0 + Math.Min(5, 5) = 5 elements long.
                    ld_1.Add(new float[di2 + Math.Min(ls_1[i].Length, count1_2)]);
                    sf1.DoFilter(ls_1[i], ld_1[i], si2, di2, Math.Min(ls_1[i].Length, count1_2));
                }

                // The blocks are rebuilt at offsets 0, 5, 10 and 15, five values each.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di2, destinationData2, i * (count2 - di2), ld_1[i].Length - di2);

                // Same magnitude filter and 0.001 percent limit as test 1, applied against
                // rightAnswer2.
                for (int i = 0; i < destinationData2.Length; ++i)
                    if ((Math.Abs(destinationData2[i]) > 1E-15) && (Math.Abs(rightAnswer2[i]) > 1E-15))
                        if ((Math.Abs((destinationData2[i] - rightAnswer2[i]) / rightAnswer2[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message carries this overload's signature and test #2.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", excep.Message));
            }

            // Test 3 splits 36 samples into blocks of 9 and filters a 5-sample window from each,
            // so DoFilter is exercised with nonzero source and destination offsets.
            try
            {
                // A fresh cascade, independent of tests 1 and 2.
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c5);
                IIRFilter iirf12 = new IIRFilter(c6);
                IIRFilter iirf13 = new IIRFilter(c7);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();
                iirf13.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);
                sf1.Add(iirf13);

                // 36 samples in blocks of 9 give exactly 4 blocks with no tail.
                int n_1 = sourceData2_1.Length / count2_1;

                // 36 / 9 = 4 full blocks with nothing left over.
                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count2_1]);
                if ((n_1 * count2_1) != sourceData2_1.Length)
                    ls_1.Add(new float[(sourceData2_1.Length - n_1 * count2_1)]);

                // Each block is copied from its own start, so block i holds samples i*9 to i*9+8.
                // The offset of 2 is applied only by the DoFilter call.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData2_1, i * count2_1, ls_1[i], 0, count2_1);

                if ((n_1 * count2_1) != sourceData2_1.Length)
                    Array.Copy(sourceData2_1, n_1 * count2_1, ls_1[ls_1.Count - 1], 0, sourceData2_1.Length - n_1 * count2_1);

                // A block is filtered only if it has more than si2_1 samples. A skipped block adds
                // no buffer to ld_1, and the rebuild step packs the remaining buffers one after
                // another. With 9-sample blocks every block passes this check.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                    if (si2_1 < ls_1[i].Length)
                    {
                        // The destination holds the offset plus the processed count: 3 + 5 = 8
                        // elements, of which only indices 3..7 receive output.
                        ld_1.Add(new float[di2_1 + count2_2_1]);
                        // Math.Min(5, 9) = 5, so samples 2..6 of each block of 9 are filtered and
                        // samples 0, 1, 7 and 8 are never seen by the filter.
                        sf1.DoFilter(ls_1[i], ld_1[i], si2_1, di2_1, Math.Min(count2_2_1, ls_1[i].Length));
                    }

                // Each 8-element buffer gives up its last 8 - 3 = 5 values, starting at index 3.
                // They go to offsets 0, 5, 10 and 15, which fills entries 0 to 19.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di2_1, destinationData2_1, i * count2_2_1, ld_1[i].Length - di2_1);

                // The zero entries from 20 onward in both arrays fall below the magnitude
                // threshold, so only the first 20 values are compared.
                for (int i = 0; i < destinationData2_1.Length; ++i)
                    if ((Math.Abs(destinationData2_1[i]) > 1E-15) && (Math.Abs(rightAnswer2_1[i]) > 1E-15))
                        if ((Math.Abs((destinationData2_1[i] - rightAnswer2_1[i]) / rightAnswer2_1[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message carries test #3 and the five-argument overload signature.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})", excep.Message));
            }

            #endregion

            #region тесты StageFilter::DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count)

            #region test 1

            // The shared locals get the same values as in the first section, so the same
            // references apply to the four-argument overload.
            si1 = 0; 
                di1 = 0;
            count1 = 6;
            count1_1 = count1;

            // A fresh output buffer is used so values left over from the previous overload cannot
            // pass the comparison.
            destinationData1 = new float[sourceData1.Length];
            rightAnswer1 = new float[]{ 
                0.102267385f,0.381009549f,0.216518474f,-0.540628433f,-0.150309518f,0.808450639f,
                -0.311941981f,-0.773964703f,0.927545905f,0.167637914f,-1.099423528f,0.622322917f,
                0.629607499f,-0.990895629f,0.025978098f,0.899279416f,-0.514392793f,-0.611013353f,
                0.876385152f,0.116685185f};

            // Coefficients are designed again for this section, so its filters do not share arrays
            // with the earlier section.
            c1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            c2 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

            #endregion

            #region test 2

            // Same setup as the first section's test 2. count2_1 gets 9 again for this section's
            // test 3.
            si2 = 0;
            di2 = 0;
            count2 = 5;
            count2_1 = 9;
            count1_2 = count2;
            destinationData2 = new float[sourceData1.Length];
            rightAnswer2 = new float[]{ 
                0.055967253f,0.183945149f,-0.012929377f,-0.481315732f,0.009306465f,0.688719332f,
                -0.389899016f,-0.629743934f,0.917905748f,0.052849088f,-1.045718431f,0.712861359f,
                0.534466207f,-1.050082564f,0.181125951f,0.855654776f,-0.654205799f,-0.458472639f,
                0.900535047f,-0.040397856f};

            c3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            c4 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            c4_1 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));

            #endregion

            #region test 3

            // The same 36 values as before, assigned to a new array so this section does not share
            // it with the first section.
            sourceData2_1 = new float[]{ 
                0.587785244f,-0.951056540f,0.951056540f,-0.587785244f,-0.587785244f,0.951056540f,
                0.000000000f,0.951056540f,0.000000000000001f,-0.587785244f,-0.587785244f,-0.951056540f,
                0.587785244f,0.587785244f,-0.951056540f,-0.000000000000001f,0.587785244f,0.587785244f,
                -0.587785244f,-0.587785244f,0.951056540f,-0.587785244f,-0.587785244f,0.951056540f,
                0.000000000000001f,0.587785244f,0.587785244f,-0.951056540f,0.951056540f,-0.951056540f,
                0.587785244f,0.587785244f,-0.951056540f,0.000000000000001f,0.951056540f,-0.587785244f};

            // This section uses a destination index of zero because the four-argument overload
            // takes no destination index.
            si2_1 = 2;
            di2_1 = 0;
            count2_2_1 = 5;
            // A new output array, so values written by the first section's test 3 cannot satisfy
            // this comparison.
            destinationData2_1 = new float[sourceData2_1.Length];
            // Same reference as before: the four-argument call must give the same packed 20
            // values.
            rightAnswer2_1 = new float[]{ 
                0.055967253f,0.183945149f,-0.012929377f,-0.481315732f,0.009306465f,0.688719332f,
                -0.389899016f,-0.629743934f,0.917905748f,0.052849088f,-1.045718431f,0.712861359f,
                0.534466207f,-1.050082564f,0.181125951f,0.855654776f,-0.654205799f,-0.458472639f,
                0.900535047f,-0.040397856f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,
                0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,
                0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f,0.000000000f};

            // Fresh coefficient arrays for this section's test 3, with the same design arguments
            // as before.
            c5 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            c6 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            c7 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));

            #endregion

            // Same as the first section's test 1, except that DoFilter is called without a
            // destination index.
            try
            {
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c1);
                IIRFilter iirf12 = new IIRFilter(c2);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);

                // 20 / 6 = 3 full blocks, plus a tail of 2 samples.
                int n_1 = sourceData1.Length / count1;

                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count1]);
                if ((n_1 * count1) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count1)]);

                // Block i receives samples i*6 to i*6+5 of the input.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si1 + i * count1), ls_1[i], si1, count1);

                if ((n_1 * count1) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count1), ls_1[ls_1.Count - 1], si1, sourceData1.Length - n_1 * count1);

                // Buffers are again sized 6 or 2 and are filled in stream order.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    ld_1.Add(new float[si1 + Math.Min(ls_1[i].Length, count1_1)]);
                    // This overload takes a source index and count but no destination index. The
                    // buffer starts at 0, so the extraction below reads from index 0.
                    sf1.DoFilter(ls_1[i], ld_1[i], si1, Math.Min(ls_1[i].Length, count1_1));
                }

                // si1 is used as the read offset in each output buffer. Because it is zero, this
                // matches where the four-argument call writes.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], si1, destinationData1, i * (count1 - si1), ld_1[i].Length - si1);

                // Same check as before against the same reference values.
                for (int i = 0; i < destinationData1.Length; ++i)
                    if ((Math.Abs(destinationData1[i]) > 1E-15) && (Math.Abs(rightAnswer1[i]) > 1E-15))
                        if ((Math.Abs((destinationData1[i] - rightAnswer1[i]) / rightAnswer1[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The failure message names the four-argument overload.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", excep.Message));
            }

            // Three-stage cascade in blocks of 5, using the four-argument overload.
            try
            {
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c3);
                IIRFilter iirf12 = new IIRFilter(c4);
                IIRFilter iirf13 = new IIRFilter(c4_1);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();
                iirf13.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);
                sf1.Add(iirf13);

                // 20 / 5 = 4 full blocks, with no tail block.
                int n_1 = sourceData1.Length / count2;

                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count2]);
                if ((n_1 * count2) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count2)]);

                // With zero offsets, block i holds samples i*5 to i*5+4.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si2 + i * count2), ls_1[i], di2, count2);

                if ((n_1 * count2) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count2), ls_1[ls_1.Count - 1], di2, sourceData1.Length - n_1 * count2);

                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    // Buffer length 0 + 5. The call passes si2 = 0 as the source index and 5 as
                    // the count.
                    ld_1.Add(new float[di2 + Math.Min(ls_1[i].Length, count1_2)]);
                    sf1.DoFilter(ls_1[i], ld_1[i], si2, Math.Min(ls_1[i].Length, count1_2));
                }

                // Rebuilt at offsets 0, 5, 10 and 15.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di2, destinationData2, i * (count2 - di2), ld_1[i].Length - di2);

                for (int i = 0; i < destinationData2.Length; ++i)
                    if ((Math.Abs(destinationData2[i]) > 1E-15) && (Math.Abs(rightAnswer2[i]) > 1E-15))
                        if ((Math.Abs((destinationData2[i] - rightAnswer2[i]) / rightAnswer2[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message identifies test #2 of the four-argument overload.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", excep.Message));
            }

            // Blocks of 9 with a read offset of 2 and no destination offset: the four-argument
            // form of the windowed case.
            try
            {
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c5);
                IIRFilter iirf12 = new IIRFilter(c6);
                IIRFilter iirf13 = new IIRFilter(c7);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();
                iirf13.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);
                sf1.Add(iirf13);

                // 36 / 9 = 4 blocks and no tail.
                int n_1 = sourceData2_1.Length / count2_1;

                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count2_1]);
                if ((n_1 * count2_1) != sourceData2_1.Length)
                    ls_1.Add(new float[(sourceData2_1.Length - n_1 * count2_1)]);

                // Blocks are copied from their start, and DoFilter applies the offset of 2 itself.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData2_1, i * count2_1, ls_1[i], 0, count2_1);

                if ((n_1 * count2_1) != sourceData2_1.Length)
                    Array.Copy(sourceData2_1, n_1 * count2_1, ls_1[ls_1.Count - 1], 0, sourceData2_1.Length - n_1 * count2_1);

                // The same guard as before: a block is filtered only if it has more than 2
                // samples.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                    if (si2_1 < ls_1[i].Length)
                    {
                        // With di2_1 = 0 the destination buffer is exactly 5 long, and each
                        // block's output is packed at i * 5.
                        ld_1.Add(new float[di2_1 + count2_2_1]);
                        sf1.DoFilter(ls_1[i], ld_1[i], si2_1, Math.Min(count2_2_1, ls_1[i].Length));
                    }

                // With di2_1 = 0, buffer i is copied whole to offset i*5, which fills entries 0 to
                // 19.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di2_1, destinationData2_1, i * (count2_2_1 - di2_1), ld_1[i].Length - di2_1);

                // Entries from 20 onward stay zero and fall below the magnitude threshold.
                for (int i = 0; i < destinationData2_1.Length; ++i)
                    if ((Math.Abs(destinationData2_1[i]) > 1E-15) && (Math.Abs(rightAnswer2_1[i]) > 1E-15))
                        if ((Math.Abs((destinationData2_1[i] - rightAnswer2_1[i]) / rightAnswer2_1[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message identifies test #3 of the four-argument overload.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", excep.Message));
            }

            #endregion

            #region тесты StageFilter::DoFilter__StageFilter(float[] sourceData, float[] destinationData)

            #region test 1

            // This section tests the two-argument overload. The offsets are still used to split
            // the input, size the buffers and rebuild the output, but they are not passed to
            // DoFilter.
            si1 = 0;
            di1 = 0;
            count1 = 6;
            count1_1 = count1;

            // A new output array, so earlier results cannot be compared by mistake.
            destinationData1 = new float[sourceData1.Length];
            rightAnswer1 = new float[]{ 
                0.102267385f,0.381009549f,0.216518474f,-0.540628433f,-0.150309518f,0.808450639f,
                -0.311941981f,-0.773964703f,0.927545905f,0.167637914f,-1.099423528f,0.622322917f,
                0.629607499f,-0.990895629f,0.025978098f,0.899279416f,-0.514392793f,-0.611013353f,
                0.876385152f,0.116685185f};

            c1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            c2 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

            #endregion

            #region test 2

            // count2_1 is not assigned here because nothing below this point reads it.
            si2 = 0;
            di2 = 0;
            count2 = 5;
            count1_2 = count2;
            destinationData2 = new float[sourceData1.Length];
            // The same three-stage reference as in the other sections.
            rightAnswer2 = new float[]{ 
                0.055967253f,0.183945149f,-0.012929377f,-0.481315732f,0.009306465f,0.688719332f,
                -0.389899016f,-0.629743934f,0.917905748f,0.052849088f,-1.045718431f,0.712861359f,
                0.534466207f,-1.050082564f,0.181125951f,0.855654776f,-0.654205799f,-0.458472639f,
                0.900535047f,-0.040397856f};

            // New coefficient arrays for this section's stages.
            c3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
            c4 = ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
            c4_1 = ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));

            #endregion

            // Two-stage cascade in blocks of 6, each block filtered as a whole.
            try
            {
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c1);
                IIRFilter iirf12 = new IIRFilter(c2);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);

                // 3 full blocks of 6 and a tail of 2, as in the earlier sections.
                int n_1 = sourceData1.Length / count1;

                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count1]);
                if ((n_1 * count1) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count1)]);

                // di1 is used here as the start offset inside the block. At zero, block i holds
                // samples i*6 to i*6+5.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si1 + i * count1), ls_1[i], di1, count1);

                if ((n_1 * count1) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count1), ls_1[ls_1.Count - 1], di1, sourceData1.Length - n_1 * count1);

                // The output buffers are filled in block order so the stream stays continuous
                // across calls.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    ld_1.Add(new float[di1 + Math.Min(ls_1[i].Length, count1_1)]);
                    // The two-argument overload processes the whole source block. Each destination
                    // buffer was sized to that block's length (6 or 2).
                    sf1.DoFilter(ls_1[i], ld_1[i]);
                }

                // Rebuilt at offsets 0, 6, 12 and 18, with the last block contributing 2 values.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di1, destinationData1, i * (count1 - di1), ld_1[i].Length - di1);

                // The same 0.001 percent relative check against rightAnswer1.
                for (int i = 0; i < destinationData1.Length; ++i)
                    if ((Math.Abs(destinationData1[i]) > 1E-15) && (Math.Abs(rightAnswer1[i]) > 1E-15))
                        if ((Math.Abs((destinationData1[i] - rightAnswer1[i]) / rightAnswer1[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message names the two-argument overload and test #1.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData) in test #1 ({0})", excep.Message));
            }

            // Three-stage cascade in blocks of 5 through the two-argument overload.
            try
            {
                StageFilter sf1 = new StageFilter();

                IIRFilter iirf11 = new IIRFilter(c3);
                IIRFilter iirf12 = new IIRFilter(c4);
                IIRFilter iirf13 = new IIRFilter(c4_1);

                iirf11.Predictor = new SequencePredictorZero();
                iirf12.Predictor = new SequencePredictorZero();
                iirf13.Predictor = new SequencePredictorZero();

                sf1.Add(iirf11);
                sf1.Add(iirf12);
                sf1.Add(iirf13);

                // 20 / 5 = 4 full blocks, so no tail block is created.
                int n_1 = sourceData1.Length / count2;

                List<float[]> ls_1 = new List<float[]>();
                for (int i = 0; i < n_1; ++i)
                    ls_1.Add(new float[count2]);
                if ((n_1 * count2) != sourceData1.Length)
                    ls_1.Add(new float[(sourceData1.Length - n_1 * count2)]);

                // Zero offsets, so block i holds samples i*5 to i*5+4.
                for (int i = 0; i < n_1; ++i)
                    Array.Copy(sourceData1, (si2 + i * count2), ls_1[i], di2, count2);

                if ((n_1 * count2) != sourceData1.Length)
                    Array.Copy(sourceData1, (n_1 * count2), ls_1[ls_1.Count - 1], di2, sourceData1.Length - n_1 * count2);

                // One 5-element output buffer per block, filled in order.
                List<float[]> ld_1 = new List<float[]>();
                for (int i = 0; i < ls_1.Count; ++i)
                {
                    ld_1.Add(new float[di2 + Math.Min(ls_1[i].Length, count1_2)]);
                    // Blocks here are 5 long with no tail, so each call filters and fills a full
                    // 5-element buffer.
                    sf1.DoFilter(ls_1[i], ld_1[i]);
                }

                // Placed at offsets 0, 5, 10 and 15 in destinationData2.
                for (int i = 0; i < ld_1.Count; ++i)
                    Array.Copy(ld_1[i], di2, destinationData2, i * (count2 - di2), ld_1[i].Length - di2);

                // Compared with the same three-stage reference as before.
                for (int i = 0; i < destinationData2.Length; ++i)
                    if ((Math.Abs(destinationData2[i]) > 1E-15) && (Math.Abs(rightAnswer2[i]) > 1E-15))
                        if ((Math.Abs((destinationData2[i] - rightAnswer2[i]) / rightAnswer2[i]) * 100) > allowedPercAverageError)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception excep)
            {
                // The message names the two-argument overload and test #2.
                autoTestResult.Add(string.Format("DoFilter__StageFilter(float[] sourceData, float[] destinationData) in test #2 ({0})", excep.Message));
            }

            #endregion

            // The count returned here is fixed and does not depend on how many cases ran or
            // failed.
            return 3;
        }
    }
}

/*
 * Checks the DoFilterDirect overloads of a first-order IIR filter against stored reference outputs
 * and adds one text line to the caller's list for each failed run. One 20-sample input goes
 * through five overloads. Each overload gets a low-pass run over the whole input and a high-pass
 * run over the whole input, and four of them also get a low-pass run over a ten-sample subrange.
 * Every run builds a new filter with the same constructor arguments and a zero predictor, writes
 * into a newly allocated destination array, and then compares each element by relative error. Each
 * run has its own try block, so a mismatch or an exception from the filter is logged and the
 * remaining runs still execute.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib;
using MelraVex.MathLib.Common;


namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Содержит методы автопроверки функций
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
	    /// Функция автопроверки метода DoFilterDirect класса IIRFilterFirstOrder
        /// </summary>
        /// <param name="autoTestResult">Контейнер для добавления строк с информаицей об ошибках</param>
        /// <returns>Количество проверок</returns>
        public static int testDoFilterDirect__IIRFilterFirstOrder(ref List<String> autoTestResult)
        {
            // These two header lines are added before any run, so the list always grows by at
            // least two entries, even when every check passes.
            autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder test called");
            // The count here matches the five overload groups below and the value returned at the
            // end.
            autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder 5 overloads");
            // The relative error is multiplied by 100 before it is compared with this value, so
            // the limit is in percent: 0.0001 % is a relative error of 1e-6. For the reference
            // 0.717822, outputs within about 7.2e-7 of it pass.
            double toll = 0.0001;
            /* контрольные значения для теста №1 */
            float[] sourceData = new float[] { 
                0.95105654f, -0.58778524f,   -0.58778524f,  0.95105654f,   0f, 
                -0.95105654f, 0.58778524f,  0.58778524f, -0.95105654f,   -1e-15f,
                0.95105654f,  -0.58778524f,   -0.58778524f,  0.95105654f,   1e-15f, 
                -0.95105654f,0.58778524f,  0.58778524f,  -0.95105654f,   1e-15f}; 
            // Read on this single instance is wrapped in a FilterReadDelegate for every
            // delegate-based run in the first and third groups. All of those runs therefore read
            // the same sourceData through one reader object.
            AutoTest.TestReader tr = new TestReader(sourceData);
            // Test #1 filters the whole input from source element 0 into destination element 0, so
            // source, destination and reference all have 20 elements.
            int sourceIndex = 0;
            int destinationIndex = 0;
            int count = sourceData.Length;
            float[] destinationData = new float[count];
            // Low-pass reference for the whole input, one value per input sample. Test #3 takes
            // its expectations from elements 1 to 10 of this table.
            float[] expectedData = new float[] {
                0.717822f, -0.091564976f,   -0.8406221f,  0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f,    -0.1882041f,     -0.791382f,     0.67741287f,   0.3726629f,   
                -0.9077032f,  0.18831429f,    0.79132587f,   -0.67738426f,     -0.37267748f };
            
            /* контрольные значения для теста №2 */
            int sourceIndex2 = 0;
            // Test #2 uses the same full-range placement as test #1 but builds a high-pass filter.
            int destinationIndex2 = 0;
            int count2 = sourceData.Length;
            float[] destinationData2 = new float[count2];
            // Each high-pass reference equals the input minus the low-pass reference at the same
            // index. For example, 0.95105654 - 0.717822 = 0.23323454 against the stored
            // 0.23323451, and at index 4, 0 - 0.35987937 = -0.35987937.
            float[] expectedData2 = new float[] {
                0.23323451f, -0.4962203f,   0.25283685f,  0.24855454f,   -0.35987937f,   
                -0.049866807f,  0.40278977f,  -0.20523164f,   -0.2728106f,     0.37223846f, 
                0.04356954f,     -0.39958116f,     0.20359677f,     0.27364364f,   -0.3726629f, 
                -0.043353274f,    0.39947096f,    -0.20354062f,   -0.27367222f,     0.37267748f };
            
            /* контрольные значения для теста №3 */
            int sourceIndex3 = 1;
            // Test #3 reads 10 samples starting at source element 1 and writes them starting at
            // destination element 3.
            int destinationIndex3 = 3;
            int count3 = 10;
            // The length is 3 + 10 = 13, which is exactly the number of entries in expectedData3.
            // The comparison loop therefore never indexes past the reference table.
            float[] destinationData3 = new float[destinationIndex3 + count3];
            // The three leading zeros come under the magnitude skip, so destination slots 0 to 2
            // are not compared. The remaining ten values are full-run outputs 1 to 10
            // (-0.091564976 through 0.907487). This requires a subrange run to reproduce the
            // full-run output at the same source positions.
            float[] expectedData3 = new float[] {
                0f, 0f, 0f,
                -0.091564976f, -0.8406221f, 0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f};

            // The catch covers both the filter call and the comparison. A mismatch and any
            // exception raised by DoFilterDirect are reported the same way.
            try
            {
                // Only FilterType changes between runs; the two numeric arguments are the same
                // everywhere in this method. A new instance per run means no state held by an
                // earlier filter object can reach this run.
                IIRFilterFirstOrder iirFilterFirstOrder1 = new IIRFilterFirstOrder(2, 5,  FilterType.LF);
                // The predictor is assigned before DoFilterDirect is called, and every run in this
                // method assigns the same predictor type.
                iirFilterFirstOrder1.Predictor = new SequencePredictorZero();
                // First overload: a delegate source with a long source index, plus an explicit
                // destination index and count. The cast makes the int local fit the long
                // parameter.
                iirFilterFirstOrder1.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData, (long)sourceIndex, destinationIndex, count);
                // Reference values at or below 1e-15 in magnitude are skipped. This avoids
                // dividing by a zero reference value. The comparison stops at the first mismatch,
                // because the throw leaves the loop.
                for (int index = 0; index < destinationData.Length; index++)
                    if (Math.Abs(expectedData[index]) > 1e-15)
                        if ((Math.Abs((destinationData[index] - expectedData[index])  / expectedData[index]))*100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The logged line names the overload signature and the test number. The message is
                // either the comparison's own text or whatever the filter threw.
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)" +
                              " in test #1 (" + e.Message + ")");
            }

            try
            {
                // The same setup as test #1 except FilterType.HF, so the output should match the
                // complementary table expectedData2.
                IIRFilterFirstOrder iirFilterFirstOrder1 = new IIRFilterFirstOrder(2, 5, FilterType.HF);
                iirFilterFirstOrder1.Predictor = new SequencePredictorZero();
                // This run reuses the same TestReader as test #1 with a separate destination
                // array. The low-pass output already stored in destinationData is left untouched.
                iirFilterFirstOrder1.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData2, (long)sourceIndex2, destinationIndex2, count2);
                // The loop bound is destinationData2.Length, which is 20, the same length as
                // expectedData2.
                for (int index = 0; index < destinationData2.Length; index++)
                    if (Math.Abs(expectedData2[index]) > 1e-15)
                        if ((Math.Abs((destinationData2[index] - expectedData2[index]) / expectedData2[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)" +
                              " in test #2 (" + e.Message + ")");
            }

            try
            {
                // Low-pass again, because expectedData3 is cut from the low-pass table.
                IIRFilterFirstOrder iirFilterFirstOrder1 = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder1.Predictor = new SequencePredictorZero();
                // sourceIndex3 is cast to long to select the same overload as test #1. Only the
                // start positions and the count differ from that run.
                iirFilterFirstOrder1.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData3, (long)sourceIndex3, destinationIndex3, count3);
                for (int index = 0; index < destinationData3.Length; index++)
                    if (Math.Abs(expectedData3[index]) > 1e-15)
                        if ((Math.Abs((destinationData3[index] - expectedData3[index]) / expectedData3[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)" +
                              " in test #3 (" + e.Message + ")");
            }

            // The reset and reallocation give the second group a zero-filled output array instead
            // of the values already written by the first group. The reference table is reassigned
            // with identical values.
            sourceIndex = 0;
            destinationIndex = 0;
            count = sourceData.Length;
            destinationData = new float[count];
            expectedData = new float[] {
                0.717822f, -0.091564976f,   -0.8406221f,  0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f,    -0.1882041f,     -0.791382f,     0.67741287f,   0.3726629f,   
                -0.9077032f,  0.18831429f,    0.79132587f,   -0.67738426f,     -0.37267748f };
            
            /* контрольные значения для теста №2 */
            int sourceIndex22 = 0;
            // The second group declares its own locals, with suffixes 22 and 23, that hold the
            // same placements and references as tests #2 and #3 of the first group.
            int destinationIndex22 = 0;
            int count22 = sourceData.Length;
            float[] destinationData22 = new float[count22];
            float[] expectedData22 = new float[] {
                0.23323451f, -0.4962203f,   0.25283685f,  0.24855454f,   -0.35987937f,   
                -0.049866807f,  0.40278977f,  -0.20523164f,   -0.2728106f,     0.37223846f, 
                0.04356954f,     -0.39958116f,     0.20359677f,     0.27364364f,   -0.3726629f, 
                -0.043353274f,    0.39947096f,    -0.20354062f,   -0.27367222f,     0.37267748f };
            
            /* контрольные значения для теста №3 */
            int sourceIndex23 = 1;
            int destinationIndex23 = 3;
            int count23 = 10;
            float[] destinationData23 = new float[destinationIndex23 + count23];
            float[] expectedData23 = new float[] {
                0f, 0f, 0f,
                 -0.091564976f, -0.8406221f, 0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f};

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Second overload: the array is read directly with int indices, and no TestReader
                // is involved. The expected output is the same table as for the delegate form.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData, sourceIndex, destinationIndex, count);
                for (int index = 0; index < destinationData.Length; index++)
                    if (Math.Abs(expectedData[index]) > 1e-15)
                        if ((Math.Abs((destinationData[index] - expectedData[index])  / expectedData[index]))*100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" +
                              " in test #1 (" + e.Message + ")");
            }

            try
            {
                // A high-pass run over the full array, checked against expectedData22, which holds
                // the same complementary values as expectedData2.
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.HF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData22, sourceIndex22, destinationIndex22, count22);
                for (int index = 0; index < destinationData22.Length; index++)
                    if (Math.Abs(expectedData22[index]) > 1e-15)
                        if ((Math.Abs((destinationData22[index] - expectedData22[index]) / expectedData22[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" +
                              " in test #2 (" + e.Message + ")");
            }

            try
            {
                // Subrange low-pass run for the array overload. The placement is source element 1
                // into destination element 3 for 10 samples, with a 13-element output.
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // This run passes the same arguments as test #3 of the first group, except that
                // sourceData is a plain array.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData23, sourceIndex23, destinationIndex23, count23);
                for (int index = 0; index < destinationData23.Length; index++)
                    if (Math.Abs(expectedData23[index]) > 1e-15)
                        if ((Math.Abs((destinationData23[index] - expectedData23[index]) / expectedData23[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)" +
                              " in test #3 (" + e.Message + ")");
            }

            // Reset for the third group, which uses overloads with no destination index parameter.
            sourceIndex = 0;
            destinationIndex = 0;
            count = sourceData.Length;
            destinationData = new float[count];
            expectedData = new float[] {
                0.717822f, -0.091564976f,   -0.8406221f,  0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f,    -0.1882041f,     -0.791382f,     0.67741287f,   0.3726629f,   
                -0.9077032f,  0.18831429f,    0.79132587f,   -0.67738426f,     -0.37267748f };
            
            /* контрольные значения для теста №2 */
            int sourceIndex32 = 0;
            int destinationIndex32 = 0;
            int count32 = sourceData.Length;
            float[] destinationData32 = new float[count32];
            float[] expectedData32 = new float[] {
                0.23323451f, -0.4962203f,   0.25283685f,  0.24855454f,   -0.35987937f,   
                -0.049866807f,  0.40278977f,  -0.20523164f,   -0.2728106f,     0.37223846f, 
                0.04356954f,     -0.39958116f,     0.20359677f,     0.27364364f,   -0.3726629f, 
                -0.043353274f,    0.39947096f,    -0.20354062f,   -0.27367222f,     0.37267748f };
            
            /* контрольные значения для теста №3 */
            int sourceIndex33 = 1;
            // These overloads take no destination index, so this zero is used only to size the
            // array below.
            int destinationIndex33 = 0;
            int count33 = 10;
            // The array is 0 + 10 = 10 elements long, matching the ten entries of expectedData33.
            float[] destinationData33 = new float[destinationIndex33 + count33];
            // Unlike the five-argument test #3, there are no leading zeros here. Output for source
            // elements 1 to 10 is expected to start at destination element 0.
            float[] expectedData33 = new float[] {
                -0.091564976f, -0.8406221f, 0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f};

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Third overload: a delegate source with an int source index and a count. Because
                // no destination index is passed, results are compared from destination element 0.
                iirFilterFirstOrder.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData, sourceIndex, count);
                for (int index = 0; index < destinationData.Length; index++)
                    if (Math.Abs(expectedData[index]) > 1e-15)
                        if ((Math.Abs((destinationData[index] - expectedData[index])  / expectedData[index]))*100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #1 (" + e.Message + ")");
            }

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.HF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // The high-pass variant of the delegate overload, reading through the same
                // TestReader as every other delegate run.
                iirFilterFirstOrder.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData32, sourceIndex32, count32);
                for (int index = 0; index < destinationData32.Length; index++)
                    if (Math.Abs(expectedData32[index]) > 1e-15)
                        if ((Math.Abs((destinationData32[index] - expectedData32[index]) / expectedData32[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #2 (" + e.Message + ")");
            }

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Ten samples from source element 1 are expected to fill destinationData33 from
                // its first slot onward.
                iirFilterFirstOrder.DoFilterDirect(new FilterReadDelegate(tr.Read), destinationData33, sourceIndex33, count33);
                for (int index = 0; index < destinationData33.Length; index++)
                    if (Math.Abs(expectedData33[index]) > 1e-15)
                        if ((Math.Abs((destinationData33[index] - expectedData33[index]) / expectedData33[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #3 (" + e.Message + ")");
            }

            // Reset for the fourth group, which uses the array counterpart of the third group's
            // overload.
            sourceIndex = 0;
            destinationIndex = 0;
            count = sourceData.Length;
            destinationData = new float[count];
            expectedData = new float[] {
                0.717822f, -0.091564976f,   -0.8406221f,  0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f,    -0.1882041f,     -0.791382f,     0.67741287f,   0.3726629f,   
                -0.9077032f,  0.18831429f,    0.79132587f,   -0.67738426f,     -0.37267748f };
            
            /* контрольные значения для теста №2 */
            int sourceIndex42 = 0;
            int destinationIndex42 = 0;
            int count42 = sourceData.Length;
            float[] destinationData42 = new float[count42];
            float[] expectedData42 = new float[] {
                0.23323451f, -0.4962203f,   0.25283685f,  0.24855454f,   -0.35987937f,   
                -0.049866807f,  0.40278977f,  -0.20523164f,   -0.2728106f,     0.37223846f, 
                0.04356954f,     -0.39958116f,     0.20359677f,     0.27364364f,   -0.3726629f, 
                -0.043353274f,    0.39947096f,    -0.20354062f,   -0.27367222f,     0.37267748f };
            
            /* контрольные значения для теста №3 */
            int sourceIndex43 = 1;
            int destinationIndex43 = 0;
            int count43 = 10;
            // The output is ten elements long, with no leading offset, as in the third group's
            // subrange test.
            float[] destinationData43 = new float[destinationIndex43 + count43];
            float[] expectedData43 = new float[] {
                -0.091564976f, -0.8406221f, 0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f};

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Fourth overload: an array source with a source index and a count, and no
                // destination index. The expectations are the same as for the third group.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData, sourceIndex, count);
                for (int index = 0; index < destinationData.Length; index++)
                    if (Math.Abs(expectedData[index]) > 1e-15)
                        if ((Math.Abs((destinationData[index] - expectedData[index])  / expectedData[index]))*100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #1 (" + e.Message + ")");
            }

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.HF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // High-pass over all 20 samples through the four-argument array overload, checked
                // against expectedData42.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData42, sourceIndex42, count42);
                for (int index = 0; index < destinationData42.Length; index++)
                    if (Math.Abs(expectedData42[index]) > 1e-15)
                        if ((Math.Abs((destinationData42[index] - expectedData42[index]) / expectedData42[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #2 (" + e.Message + ")");
            }

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Subrange run: output for source elements 1 to 10 is compared with
                // expectedData43, starting at destination element 0.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData43, sourceIndex43, count43);
                for (int index = 0; index < destinationData43.Length; index++)
                    if (Math.Abs(expectedData43[index]) > 1e-15)
                        if ((Math.Abs((destinationData43[index] - expectedData43[index]) / expectedData43[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData, int sourceIndex, int count)" +
                              " in test #3 (" + e.Message + ")");
            }

            // Reset for the fifth group, whose overload takes only the two arrays.
            sourceIndex = 0;
            destinationIndex = 0;
            count = sourceData.Length;
            destinationData = new float[count];
            expectedData = new float[] {
                0.717822f, -0.091564976f,   -0.8406221f,  0.70250195f,   0.35987937f,   
                -0.9011897f,  0.18499549f,  0.7930169f,   -0.6782459f,     -0.37223846f, 
                0.907487f,    -0.1882041f,     -0.791382f,     0.67741287f,   0.3726629f,   
                -0.9077032f,  0.18831429f,    0.79132587f,   -0.67738426f,     -0.37267748f };
            
            /* контрольные значения для теста №2 */
            int count52 = sourceData.Length;
            // This group has no index locals and no subrange test, because the two-argument
            // overload accepts neither a start position nor a count.
            float[] destinationData52 = new float[count52];
            float[] expectedData52 = new float[] {
                0.23323451f, -0.4962203f,   0.25283685f,  0.24855454f,   -0.35987937f,   
                -0.049866807f,  0.40278977f,  -0.20523164f,   -0.2728106f,     0.37223846f, 
                0.04356954f,     -0.39958116f,     0.20359677f,     0.27364364f,   -0.3726629f, 
                -0.043353274f,    0.39947096f,    -0.20354062f,   -0.27367222f,     0.37267748f };

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.LF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // Fifth overload: only the arrays are passed. The result is expected to match the
                // full 20-value low-pass table, as if the whole source had been filtered into a
                // destination of equal length.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData);
                for (int index = 0; index < destinationData.Length; index++)
                    if (Math.Abs(expectedData[index]) > 1e-15)
                        if ((Math.Abs((destinationData[index] - expectedData[index])  / expectedData[index]))*100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData)" +
                              " in test #1 (" + e.Message + ")");
            }

            try
            {
                IIRFilterFirstOrder iirFilterFirstOrder = new IIRFilterFirstOrder(2, 5, FilterType.HF);
                iirFilterFirstOrder.Predictor = new SequencePredictorZero();
                // High-pass with the two-argument overload. Its output is checked against
                // expectedData52, which holds the same values as every other high-pass table in
                // this method.
                iirFilterFirstOrder.DoFilterDirect(sourceData, destinationData52);
                for (int index = 0; index < destinationData52.Length; index++)
                    if (Math.Abs(expectedData52[index]) > 1e-15)
                        if ((Math.Abs((destinationData52[index] - expectedData52[index]) / expectedData52[index])) * 100 > toll)
                            throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                autoTestResult.Add("DoFilterDirect__IIRFilterFirstOrder" +
                              "(float[] sourceData, float[] destinationData)" +
                              " in test #2 (" + e.Message + ")");
            }

            // Returns the constant 5, the overload count logged at the start. Neither the number
            // of runs (3+3+3+3+2 = 14) nor the number of failures changes this value; failures
            // show up only as lines in autoTestResult.
            return 5;
           
        }
    }
}

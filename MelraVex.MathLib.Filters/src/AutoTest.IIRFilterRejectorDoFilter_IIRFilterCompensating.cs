/*
 * Checks IIRFilterRejector's block and single-sample filtering against stored expected outputs. It
 * also checks IIRFilterCompensating's GetTaps and SolveDelayLine results against stored values.
 * The checks of every case run in their own try block, so a mismatch (thrown as "Error in
 * calculations!") or any other exception is caught, appended to the shared autoTestResult list
 * with the overload and case number, and the next case still runs. Block cases cut a 20-sample or
 * 36-sample input into chunks and pass them through one filter instance in order, then stitch the
 * partial outputs back together before comparing. Values are compared by relative error expressed
 * in percent, skipping entries of negligible magnitude. The Complete and Reset methods only log
 * their header lines.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Автоматическое тестирование функций пространства имен Filters
    /// </summary>
    public static partial class AutoTest
    {

/// <summary>
/// Тестирование IIRFilterRejector.DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count).
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testDoFilter__IIRFilterRejector()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testDoFilter__IIRFilterRejector(ref List<string> autoTestResult)
{
    // Both header entries are always appended, so the list records that this method ran even when
    // every case passes; each failing case adds one more line after them.
    autoTestResult.Add("DoFilter__IIRFilterRejector test called");
    autoTestResult.Add("DoFilter__IIRFilterRejector 3 overloads");
    // Tolerance is in percent, because the checks multiply the relative error by 100: 1E-4 allows
    // a relative deviation of 1e-6, which is about 2.3e-7 absolute against the first expected
    // value 0.2332345097.
    double maxRelativeError = 1E-4;
    // Twenty-sample input shared by cases 1 and 2 of every overload group below.
    float[] testArray = { 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, -0.000000000000001f, 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0.000000000000001f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, 0.000000000000001f };
    AutoTest.TestReader TR = new AutoTest.TestReader(testArray);
    // Case 1 reads from and writes to the start of each chunk and cuts the input into 6-sample
    // pieces.
    int sourceIndex1 = 0, destinationIndex1 = 0, count1 = 6;
    float[] testDestinationData1 = new float[testArray.Length];
    // Expected output for the 20 samples with the filter built as (1.3f, 2.0f, 5.0f); the same
    // literal is reused for every overload group and for the DoFilterOne test.
    float[] actualArray1 = { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f };
    // maxCount2 equals count2, so case 2 splits the input exactly as case 1 does; only the
    // filter's constructor arguments and expected values differ.
    int sourceIndex2 = 0, destinationIndex2 = 0, count2 = 6, maxCount2 = count2;
    float[] testDestinationData2 = new float[testArray.Length];
    float[] actualArray2 = { 0.7986969691f, -0.2865919097f, -0.6469875991f, 0.5802883645f, 0.4498792985f, -1.00567048f, 0.2620950372f, 0.8209336848f, -0.8000024465f, -0.2695400393f, 0.909938742f, -0.2545707073f, -0.7660986034f, 0.7203777255f, 0.3404701712f, -0.952207447f, 0.2638023783f, 0.78228023f, -0.7486394791f, -0.3130644611f };
    // Thirty-six samples for case 3, which divide into four 9-sample chunks with no remainder.
    float[] testArray3 = { 5.877852523e-1f, -9.510565163e-1f, 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0f, 9.510565163e-1f, 0.000000000000001f, -5.877852523e-1f, -5.877852523e-1f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, -0.000000000000001f, 5.877852523e-1f, 5.877852523e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0.000000000000001f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, 9.510565163e-1f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, 0.000000000000001f, 9.510565163e-1f, -5.877852523e-1f };
    // Case 3 filters 5 samples starting at offset 2 of each 9-sample chunk and writes them at
    // offset 3 of its own destination array.
    int sourceIndex3 = 2, destinationIndex3 = 3, count3 = 9, maxCount3 = 5;
    float[] testDestinationData3 = new float[testArray3.Length];
    // The first twenty values equal case 1's expectations, and the trailing sixteen zeros fall
    // below the magnitude guard in the comparison, so they are never checked.
    float[] actualArray3 = { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
    try
    {
        // A new filter per case keeps anything left by an earlier case out of this one; within the
        // case, this single instance handles all chunks in order.
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        // The predictor is assigned before the first DoFilter call, so every chunk of this case is
        // processed with it.
        IIRFR.Predictor = new SequencePredictorZero();
        // Number of full chunks: 20 / 6 = 3 by integer division.
        int count11 = testArray.Length / count1;
        List<float[]> arraysForDoFilter11 = new List<float[]>();
        for (int i = 0; i < count11; i++) arraysForDoFilter11.Add(new float[count1]);
        // 3 * 6 = 18 leaves 2 samples over, so a fourth, 2-element chunk is added; without it
        // samples 18 and 19 would never be filtered or compared.
        if (count11 * count1 != testArray.Length) arraysForDoFilter11.Add(new float[testArray.Length - count11 * count1]);
        for (int i = 0; i < count11; i++)
            Array.Copy(testArray, sourceIndex1 + i * count1, arraysForDoFilter11[i], destinationIndex1, count1);
        // Copies the remainder, input indices 18 and 19, into that last short chunk.
        if (count11 * count1 != testArray.Length)
            Array.Copy(testArray, count11 * count1, arraysForDoFilter11[arraysForDoFilter11.Count - 1], destinationIndex1, testArray.Length - count11 * count1);
        List<float[]> destinationDataList11 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter11.Count; i++)
        {
            // Sized to the destination offset plus the samples filtered, giving lengths 6, 6, 6
            // and 2 here; the Math.Min keeps the short last chunk from asking for more samples
            // than it holds.
            destinationDataList11.Add(new float[destinationIndex1 + Math.Min(arraysForDoFilter11[i].Length, count1)]); // результирующий массив частных результатов
            // Chunks go through one filter instance in order and are compared with the same
            // expected values that the DoFilterOne test checks sample by sample, so the test
            // expects chunk boundaries not to change the output.
            IIRFR.DoFilter(arraysForDoFilter11[i], destinationDataList11[i], sourceIndex1, destinationIndex1, Math.Min(arraysForDoFilter11[i].Length, count1));
        }
        // Reassembles the partial results at offsets 0, 6, 12 and 18, dropping the
        // destinationIndex1 prefix of each array; the last array adds only 2 values.
        for (int i = 0; i < destinationDataList11.Count; i++)
            Array.Copy(destinationDataList11[i], destinationIndex1, testDestinationData1, i * (count1 - destinationIndex1), destinationDataList11[i].Length - destinationIndex1);

        // Entries where either side has magnitude at most 1E-15 are skipped, which also avoids
        // dividing by a zero expected value; any larger mismatch throws, and the catch turns that
        // into a report line.
        for (int i = 0; i < testDestinationData1.Length; i++)
            if (Math.Abs(testDestinationData1[i]) > 1E-15 && Math.Abs(actualArray1[i]) > 1E-15)
                if (Math.Abs((testDestinationData1[i] - actualArray1[i]) / actualArray1[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", e.Message)); }
    try
    {
        // Same chunking as case 1, but the filter is built with (2.0f, 0.3f, 5.0f) and checked
        // against actualArray2.
        IIRFilterRejector IIRFR = new IIRFilterRejector(2.0f, 0.3f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        int count21 = testArray.Length / count2;
        List<float[]> arraysForDoFilter21 = new List<float[]>();
        for (int i = 0; i < count21; i++) arraysForDoFilter21.Add(new float[count2]);
        if (count21 * count2 != testArray.Length) arraysForDoFilter21.Add(new float[testArray.Length - count21 * count2]);
        for (int i = 0; i < count21; i++)
            Array.Copy(testArray, sourceIndex2 + i * count2, arraysForDoFilter21[i], destinationIndex2, count2);
        if (count21 * count2 != testArray.Length)
            Array.Copy(testArray, count21 * count2, arraysForDoFilter21[arraysForDoFilter21.Count - 1], destinationIndex2, testArray.Length - count21 * count2);
        List<float[]> destinationDataList21 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter21.Count; i++)
        {
            // maxCount2 is 6, so the chunk lengths and destination sizes match case 1: 6, 6, 6 and
            // 2.
            destinationDataList21.Add(new float[destinationIndex2 + Math.Min(arraysForDoFilter21[i].Length, maxCount2)]);  // результирующий массив частных результатов
            IIRFR.DoFilter(arraysForDoFilter21[i], destinationDataList21[i], sourceIndex2, destinationIndex2, Math.Min(arraysForDoFilter21[i].Length, maxCount2));
        }
        for (int i = 0; i < destinationDataList21.Count; i++)
            Array.Copy(destinationDataList21[i], destinationIndex2, testDestinationData2, i * (count2 - destinationIndex2), destinationDataList21[i].Length - destinationIndex2);

        for (int i = 0; i < testDestinationData2.Length; i++)
            if (Math.Abs(testDestinationData2[i]) > 1E-15 && Math.Abs(actualArray2[i]) > 1E-15)
                if (Math.Abs((testDestinationData2[i] - actualArray2[i]) / actualArray2[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", e.Message)); }
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        // Case 3 turns this flag off before any filtering; cases 1 and 2 leave it as the
        // constructor set it.
        IIRFR.UseSourseDataForPredictionsOnLine = false;
        // 36 / 9 = 4 full chunks with 4 * 9 = 36, so the remainder branch below is not taken for
        // this input.
        int count31 = testArray3.Length / count3;
        List<float[]> arraysForDoFilter31 = new List<float[]>();
        for (int i = 0; i < count31; i++) arraysForDoFilter31.Add(new float[count3]);
        if (count31 * count3 != testArray3.Length) arraysForDoFilter31.Add(new float[testArray3.Length - count31 * count3]);
        for (int i = 0; i < count31; i++)
            Array.Copy(testArray3, i * count3, arraysForDoFilter31[i], 0, count3);
        if (count31 * count3 != testArray3.Length)
            Array.Copy(testArray3, count31 * count3, arraysForDoFilter31[arraysForDoFilter31.Count - 1], 0, testArray3.Length - count31 * count3);
        List<float[]> destinationDataList31 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter31.Count; i++)
        {
            // Every 9-sample chunk is longer than sourceIndex3 = 2, so all four chunks are
            // filtered and destinationDataList31 gets one array per chunk.
            if (sourceIndex3 < arraysForDoFilter31[i].Length)
            {
                // Length 3 + 5 = 8, so positions 3 to 7 receive the filtered samples and positions
                // 0 to 2 stay zero.
                destinationDataList31.Add(new float[destinationIndex3 + maxCount3]);  // результирующий массив частных результатов
                // Math.Min(5, 9) gives 5, so each call reads chunk samples 2 to 6.
                IIRFR.DoFilter(arraysForDoFilter31[i], destinationDataList31[i], sourceIndex3, destinationIndex3, Math.Min(maxCount3, arraysForDoFilter31[i].Length));
            }
        }
        // Each array contributes its last 5 entries at offset i * 5, filling positions 0 to 19 of
        // the 36-element result and leaving 20 to 35 at zero.
        for (int i = 0; i < destinationDataList31.Count; i++)
            Array.Copy(destinationDataList31[i], destinationIndex3, testDestinationData3, i * (maxCount3), destinationDataList31[i].Length - destinationIndex3);

        for (int i = 0; i < testDestinationData3.Length; i++)
            if (Math.Abs(testDestinationData3[i]) > 1E-15 && Math.Abs(actualArray3[i]) > 1E-15)
                if (Math.Abs((testDestinationData3[i] - actualArray3[i]) / actualArray3[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})", e.Message)); }

    // Resets the case parameters and expected arrays so the four-argument overload, which takes no
    // destination index, is checked against the same values as the five-argument one.
    sourceIndex1 = 0; destinationIndex1 = 0; count1 = 6;
    testDestinationData1 = new float[testArray.Length];
    actualArray1 = new float[] { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f };
    sourceIndex2 = 0; destinationIndex2 = 0; count2 = 6; maxCount2 = count2;
    testDestinationData2 = new float[testArray.Length];
    actualArray2 = new float[] { 0.7986969691f, -0.2865919097f, -0.6469875991f, 0.5802883645f, 0.4498792985f, -1.00567048f, 0.2620950372f, 0.8209336848f, -0.8000024465f, -0.2695400393f, 0.909938742f, -0.2545707073f, -0.7660986034f, 0.7203777255f, 0.3404701712f, -0.952207447f, 0.2638023783f, 0.78228023f, -0.7486394791f, -0.3130644611f };
    // destinationIndex3 becomes 0 because the overload below has no destination offset; the
    // destination arrays shrink to 0 + 5 = 5 elements accordingly.
    sourceIndex3 = 2; destinationIndex3 = 0; count3 = 9; maxCount3 = 5;
    testDestinationData3 = new float[testArray3.Length];
    actualArray3 = new float[] { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        int count12 = testArray.Length / count1;
        List<float[]> arraysForDoFilter12 = new List<float[]>();
        for (int i = 0; i < count12; i++) arraysForDoFilter12.Add(new float[count1]);
        if (count12 * count1 != testArray.Length) arraysForDoFilter12.Add(new float[testArray.Length - count12 * count1]);
        for (int i = 0; i < count12; i++)
            Array.Copy(testArray, sourceIndex1 + i * count1, arraysForDoFilter12[i], destinationIndex1, count1);
        if (count12 * count1 != testArray.Length)
            Array.Copy(testArray, count12 * count1, arraysForDoFilter12[arraysForDoFilter12.Count - 1], destinationIndex1, testArray.Length - count12 * count1);
        List<float[]> destinationDataList12 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter12.Count; i++)
        {
            destinationDataList12.Add(new float[destinationIndex1 + Math.Min(arraysForDoFilter12[i].Length, count1)]); // результирующий массив частных результатов
            // Four-argument overload: source offset and count only, so the comparison reads each
            // destination array from index 0.
            IIRFR.DoFilter(arraysForDoFilter12[i], destinationDataList12[i], sourceIndex1, Math.Min(arraysForDoFilter12[i].Length, count1));
        }
        for (int i = 0; i < destinationDataList12.Count; i++)
            Array.Copy(destinationDataList12[i], destinationIndex1, testDestinationData1, i * (count1 - destinationIndex1), destinationDataList12[i].Length - destinationIndex1);

        for (int i = 0; i < testDestinationData1.Length; i++)
            if (Math.Abs(testDestinationData1[i]) > 1E-15 && Math.Abs(actualArray1[i]) > 1E-15)
                if (Math.Abs((testDestinationData1[i] - actualArray1[i]) / actualArray1[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message)); }
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(2.0f, 0.3f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        int count21 = testArray.Length / count2;
        List<float[]> arraysForDoFilter21 = new List<float[]>();
        for (int i = 0; i < count21; i++) arraysForDoFilter21.Add(new float[count2]);
        if (count21 * count2 != testArray.Length) arraysForDoFilter21.Add(new float[testArray.Length - count21 * count2]);
        for (int i = 0; i < count21; i++)
            Array.Copy(testArray, sourceIndex2 + i * count2, arraysForDoFilter21[i], destinationIndex2, count2);
        if (count21 * count2 != testArray.Length)
            Array.Copy(testArray, count21 * count2, arraysForDoFilter21[arraysForDoFilter21.Count - 1], destinationIndex2, testArray.Length - count21 * count2);
        List<float[]> destinationDataList21 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter21.Count; i++)
        {
            destinationDataList21.Add(new float[destinationIndex2 + Math.Min(arraysForDoFilter21[i].Length, maxCount2)]);  // результирующий массив частных результатов
            // Same four-argument call for case 2; the count is again Math.Min(chunk length, 6),
            // giving 6, 6, 6 and 2.
            IIRFR.DoFilter(arraysForDoFilter21[i], destinationDataList21[i], sourceIndex2, Math.Min(arraysForDoFilter21[i].Length, maxCount2));
        }
        for (int i = 0; i < destinationDataList21.Count; i++)
            Array.Copy(destinationDataList21[i], destinationIndex2, testDestinationData2, i * (count2 - destinationIndex2), destinationDataList21[i].Length - destinationIndex2);

        for (int i = 0; i < testDestinationData2.Length; i++)
            if (Math.Abs(testDestinationData2[i]) > 1E-15 && Math.Abs(actualArray2[i]) > 1E-15)
                if (Math.Abs((testDestinationData2[i] - actualArray2[i]) / actualArray2[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", e.Message)); }
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        // As in the first case-3 block, the flag is turned off before the chunks are filtered.
        IIRFR.UseSourseDataForPredictionsOnLine = false;
        int count32 = testArray3.Length / count3;
        List<float[]> arraysForDoFilter32 = new List<float[]>();
        for (int i = 0; i < count32; i++) arraysForDoFilter32.Add(new float[count3]);
        if (count32 * count3 != testArray3.Length) arraysForDoFilter32.Add(new float[testArray3.Length - count32 * count3]);
        for (int i = 0; i < count32; i++)
            Array.Copy(testArray3, i * count3, arraysForDoFilter32[i], 0, count3);
        if (count32 * count3 != testArray3.Length)
            Array.Copy(testArray3, count32 * count3, arraysForDoFilter32[arraysForDoFilter32.Count - 1], 0, testArray3.Length - count32 * count3);
        List<float[]> destinationDataList32 = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter32.Count; i++)
        {
            if (sourceIndex3 < arraysForDoFilter32[i].Length)
            {
                destinationDataList32.Add(new float[destinationIndex3 + maxCount3]);  // результирующий массив частных результатов
                // Reads samples 2 to 6 of each chunk; the copy below takes all 5 entries of each
                // destination array and places them at offset i * 5.
                IIRFR.DoFilter(arraysForDoFilter32[i], destinationDataList32[i], sourceIndex3, Math.Min(maxCount3, arraysForDoFilter32[i].Length));
            }
        }
        for (int i = 0; i < destinationDataList32.Count; i++)
            Array.Copy(destinationDataList32[i], destinationIndex3, testDestinationData3, i * (maxCount3), destinationDataList32[i].Length - destinationIndex3);

        for (int i = 0; i < testDestinationData3.Length; i++)
            if (Math.Abs(testDestinationData3[i]) > 1E-15 && Math.Abs(actualArray3[i]) > 1E-15)
                if (Math.Abs((testDestinationData3[i] - actualArray3[i]) / actualArray3[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", e.Message)); }

    // Third group checks the two-argument overload; only cases 1 and 2 are run here, with
    // parameters and expectations reset to the same values.
    sourceIndex1 = 0; destinationIndex1 = 0; count1 = 6;
    testDestinationData1 = new float[testArray.Length];
    actualArray1 = new float[] { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f };
    sourceIndex2 = 0; destinationIndex2 = 0; count2 = 6; maxCount2 = count2;
    testDestinationData2 = new float[testArray.Length];
    actualArray2 = new float[] { 0.7986969691f, -0.2865919097f, -0.6469875991f, 0.5802883645f, 0.4498792985f, -1.00567048f, 0.2620950372f, 0.8209336848f, -0.8000024465f, -0.2695400393f, 0.909938742f, -0.2545707073f, -0.7660986034f, 0.7203777255f, 0.3404701712f, -0.952207447f, 0.2638023783f, 0.78228023f, -0.7486394791f, -0.3130644611f };

    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        int count1d = testArray.Length / count1;
        List<float[]> arraysForDoFilter1d = new List<float[]>();
        for (int i = 0; i < count1d; i++) arraysForDoFilter1d.Add(new float[count1]);
        if (count1d * count1 != testArray.Length) arraysForDoFilter1d.Add(new float[testArray.Length - count1d * count1]);
        for (int i = 0; i < count1d; i++)
            Array.Copy(testArray, sourceIndex1 + i * count1, arraysForDoFilter1d[i], destinationIndex1, count1);
        if (count1d * count1 != testArray.Length)
            Array.Copy(testArray, count1d * count1, arraysForDoFilter1d[arraysForDoFilter1d.Count - 1], destinationIndex1, testArray.Length - count1d * count1);
        List<float[]> destinationDataList1d = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter1d.Count; i++)
        {
            // This overload is passed only the two arrays, so the destination is sized to the full
            // chunk: 6, 6, 6 and 2 elements.
            destinationDataList1d.Add(new float[destinationIndex1 + Math.Min(arraysForDoFilter1d[i].Length, count1)]); // результирующий массив частных результатов
            // The stitching and comparison below assume the output for the whole chunk starts at
            // index 0 of the destination.
            IIRFR.DoFilter(arraysForDoFilter1d[i], destinationDataList1d[i]);
        }
        for (int i = 0; i < destinationDataList1d.Count; i++)
            Array.Copy(destinationDataList1d[i], destinationIndex1, testDestinationData1, i * (count1 - destinationIndex1), destinationDataList1d[i].Length - destinationIndex1);

        for (int i = 0; i < testDestinationData1.Length; i++)
            if (Math.Abs(testDestinationData1[i]) > 1E-15 && Math.Abs(actualArray1[i]) > 1E-15)
                if (Math.Abs((testDestinationData1[i] - actualArray1[i]) / actualArray1[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData) in test #1 ({0})", e.Message)); }
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(2.0f, 0.3f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        int count2d = testArray.Length / count2;
        List<float[]> arraysForDoFilter2d = new List<float[]>();
        for (int i = 0; i < count2d; i++) arraysForDoFilter2d.Add(new float[count2]);
        if (count2d * count2 != testArray.Length) arraysForDoFilter2d.Add(new float[testArray.Length - count2d * count2]);
        for (int i = 0; i < count2d; i++)
            Array.Copy(testArray, sourceIndex2 + i * count2, arraysForDoFilter2d[i], destinationIndex2, count2);
        if (count2d * count2 != testArray.Length)
            Array.Copy(testArray, count2d * count2, arraysForDoFilter2d[arraysForDoFilter2d.Count - 1], destinationIndex2, testArray.Length - count2d * count2);
        List<float[]> destinationDataList2d = new List<float[]>();
        for (int i = 0; i < arraysForDoFilter2d.Count; i++)
        {
            destinationDataList2d.Add(new float[destinationIndex2 + Math.Min(arraysForDoFilter2d[i].Length, maxCount2)]);  // результирующий массив частных результатов
            IIRFR.DoFilter(arraysForDoFilter2d[i], destinationDataList2d[i]);
        }
        for (int i = 0; i < destinationDataList2d.Count; i++)
            Array.Copy(destinationDataList2d[i], destinationIndex2, testDestinationData2, i * (count2 - destinationIndex2), destinationDataList2d[i].Length - destinationIndex2);

        for (int i = 0; i < testDestinationData2.Length; i++)
            if (Math.Abs(testDestinationData2[i]) > 1E-15 && Math.Abs(actualArray2[i]) > 1E-15)
                if (Math.Abs((testDestinationData2[i] - actualArray2[i]) / actualArray2[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilter__IIRFilterRejector(float[] sourceData, float[] destinationData) in test #2 ({0})", e.Message)); }

    // Returns 3, one per DoFilter overload exercised, not the number of cases run.
    return 3;
}
/// <summary>
/// Тестирование IIRFilterRejector.DoFilterOne(float sourceData, ref float destinationData)
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testDoFilterOne__IIRFilterRejector()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testDoFilterOne__IIRFilterRejector(ref List<string> autoTestResult)
{
    autoTestResult.Add("DoFilterOne__IIRFilterRejector test called");
    autoTestResult.Add("DoFilterOne__IIRFilterRejector 1 overloads");
    // Same percent tolerance as the block tests: a relative deviation of 1e-6.
    double maxRelativeError = 1E-4;
    float[] testArray = { 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, -0.000000000000001f, 9.510565163e-1f, -5.877852523e-1f, -5.877852523e-1f, 9.510565163e-1f, 0.000000000000001f, -9.510565163e-1f, 5.877852523e-1f, 5.877852523e-1f, -9.510565163e-1f, 0.000000000000001f };
    AutoTest.TestReader TR = new AutoTest.TestReader(testArray);
    int sourceIndex1 = 0, destinationIndex1 = 0, count1 = 6;
    float[] testDestinationData1 = new float[testArray.Length];
    float[] actualArray1 = { 0.2332345097f, -0.1220399982f, 0.1935829669f, 0.0028412846f, -0.0163091012f, 0.0019499804f, 0.1064870912f, -0.07327150148f, -0.01447113393f, 0.0779690221f, -0.009774632679f, -0.07482881844f, 0.06830965728f, 0.03075464256f, -0.0809986994f, 0.01816479863f, 0.07302672619f, -0.06397915845f, -0.03180621842f, 0.08323758f };
    const int sourceIndex2 = 0, destinationIndex2 = 0, count2 = 6, maxCount2 = count2;
    float[] testDestinationData2 = new float[testArray.Length];
    float[] actualArray2 = { 0.7986969691f, -0.2865919097f, -0.6469875991f, 0.5802883645f, 0.4498792985f, -1.00567048f, 0.2620950372f, 0.8209336848f, -0.8000024465f, -0.2695400393f, 0.909938742f, -0.2545707073f, -0.7660986034f, 0.7203777255f, 0.3404701712f, -0.952207447f, 0.2638023783f, 0.78228023f, -0.7486394791f, -0.3130644611f };
    try
    {
        IIRFilterRejector IIRFR = new IIRFilterRejector(1.3f, 2.0f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        float[] resultArray = new float[testArray.Length];
        // Feeds every sample through DoFilterOne in order on one filter instance; each output is
        // written through ref directly into resultArray[i].
        for (int i = 0; i < testArray.Length; i++) IIRFR.DoFilterOne(testArray[i], ref resultArray[i]);
        // Only the expected value is guarded here, by 10E-15 = 1e-14; a zero result against a
        // nonzero expectation gives a relative error of 1, that is 100 percent, and fails.
        for (int i = 0; i < actualArray1.Length; i++)
            if (Math.Abs(actualArray1[i]) > 10E-15)
                if (Math.Abs((resultArray[i] - actualArray1[i]) / actualArray1[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilterOne__IIRFilterRejector(float sourceData, ref float destinationData) in test #1 ({0})", e.Message)); }
    try
    {
        // Case 2 repeats the run on a fresh filter built with (2.0f, 0.3f, 5.0f) against
        // actualArray2.
        IIRFilterRejector IIRFR = new IIRFilterRejector(2.0f, 0.3f, 5.0f);
        IIRFR.Predictor = new SequencePredictorZero();
        float[] resultArray = new float[testArray.Length];
        for (int i = 0; i < testArray.Length; i++) IIRFR.DoFilterOne(testArray[i], ref resultArray[i]);
        for (int i = 0; i < actualArray2.Length; i++)
            if (Math.Abs(actualArray2[i]) > 10E-15)
                if (Math.Abs((resultArray[i] - actualArray2[i]) / actualArray2[i]) * 100.0f > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("DoFilterOne__IIRFilterRejector(float sourceData, ref float destinationData) in test #2 ({0})", e.Message)); }
    // Reports one test for the single overload.
    return 1;
}
/// <summary>
/// Тестирование IIRFilterCompensating.Complete()
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testComplete__IIRFilterCompensating()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testComplete__IIRFilterCompensating(ref List<string> autoTestResult)
{
    // Only the two header lines are added; no filter is built, no value is checked, and 1 is
    // returned.
    autoTestResult.Add("Complete__IIRFilterCompensating test called");
    autoTestResult.Add("Complete__IIRFilterCompensating 1 overloads");

    return 1;
}
/// <summary>
/// Тестирование IIRFilterCompensating.Reset()
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testReset__IIRFilterCompensating()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testReset__IIRFilterCompensating(ref List<string> autoTestResult)
{
    // As with Complete, only the header lines are logged before 1 is returned.
    autoTestResult.Add("Reset__IIRFilterCompensating test called");
    autoTestResult.Add("Reset__IIRFilterCompensating 1 overloads");

    return 1;
}
/// <summary>
/// Тестирование void IIRFilterCompensating.SolveDelayLine(double[] taps, int order, float[] x).
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testSolveDelayLine__IIRFilterCompensating()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testSolveDelayLine__IIRFilterCompensating(ref List<string> autoTestResult)
{
    autoTestResult.Add("SolveDelayLine__IIRFilterCompensating test called");
    autoTestResult.Add("SolveDelayLine__IIRFilterCompensating 1 overloads");
    // Tolerance 1E-5 percent, that is a relative deviation of 1e-7.
    double maxRelativeError = 1E-5;
    double radGain = 1.0 / System.Math.Sqrt(2);
    int index = 1;
    float SF1 = 10000, SF2 = 2500, fd = 1000;
    // Arguments are passed in the order (SF2, fd, SF1), that is (2500, 1000, 10000); this
    // constructor call runs outside the try blocks below.
    IIRFilterCompensating IIRFC1 = new IIRFilterCompensating(SF2, fd, SF1);
    // CustomDelay is set before GetTaps is called in the try block, so the taps passed back into
    // SolveDelayLine are taken after this setting.
    IIRFC1.CustomDelay = 1;
    // Ten-element input passed as x to SolveDelayLine; case 2 uses an identical array, so only the
    // filter settings differ between the two cases.
    float[] TA1 = { 0.21361515f, 1.5134178f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f };
    // Expected two-element result for case 1; both values are nonzero, so the division in the
    // check is defined.
    float[] ZA1 = { -0.10884236f, 0.21361515f };
    int index2 = 1;
    float SF21 = 8000, SF22 = 1500, fd2 = 500;
    // (1500, 500, 8000) in the same argument order as case 1, with the same CustomDelay.
    IIRFilterCompensating IIRFC2 = new IIRFilterCompensating(SF22, fd2, SF21);
    IIRFC2.CustomDelay = 1;
    float[] TA2 = { 0.21361515f, 1.5134178f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f, 0.12563673f, 1.4276161f, 0.16556162f, 1.127894f };
    float[] ZA2 = { -0.14273308f, 0.21361515f };
    try
    {
        // The filter's own taps are fed to SolveDelayLine, so this case also depends on what
        // GetTaps returns.
        double[] SourceArray = IIRFC1.GetTaps();
        float[] ResultArray = IIRFC1.SolveDelayLine(SourceArray, index, TA1);
        // No magnitude guard here; a result longer than two elements would index past ZA1, and the
        // IndexOutOfRangeException is reported like a mismatch.
        for (int i = 0; i < ResultArray.Length; i++)
            if (Math.Abs((ResultArray[i] - ZA1[i]) / ZA1[i]) * 100.0f > maxRelativeError)
                throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #1 ({0})", e.Message)); }
    try
    {
        double[] SourceArray = IIRFC2.GetTaps();
        // Same call shape as case 1, with order 1 and the taps of the second filter.
        float[] ResultArray = IIRFC2.SolveDelayLine(SourceArray, index2, TA2);
        for (int i = 0; i < ResultArray.Length; i++)
            if (Math.Abs((ResultArray[i] - ZA2[i]) / ZA2[i]) * 100.0f > maxRelativeError)
                throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #2 ({0})", e.Message)); }

    return 1;
}
/// <summary>
/// Тестирование IIRFilterCompensating.GetTaps()
/// </summary>
/// <param name="autoTestResult">
/// Результат выполнения метода testGetTaps__IIRFilterCompensating()
/// </param>
/// <returns>
/// Количество проведённых тестов.
/// </returns>
public static int testGetTaps__IIRFilterCompensating(ref List<string> autoTestResult)
{
    autoTestResult.Add("GetTaps__IIRFilterCompensating test called");
    autoTestResult.Add("GetTaps__IIRFilterCompensating 1 overloads");
    // Tolerance 1E-5 percent, compared in double, so a relative deviation of 1e-7.
    double maxRelativeError = 1E-5;
    double radGain = 1.0 / System.Math.Sqrt(2);
    int index = 1;
    float SF1 = 10000, SF2 = 2500, fd = 1000;
    // (2500, 1000, 10000) in the constructor's argument order, as in the SolveDelayLine test.
    IIRFilterCompensating IIRFC1 = new IIRFilterCompensating(SF2, fd, SF1);
    IIRFC1.CustomDelay = 1;
    // Six expected taps; 0f and -1.110223e-16 lie below the 1E-15 guard, so only indices 1 to 3
    // are compared in case 1.
    float[] TA1 = {0f, 2.0388417f, -1.0388417f, 1f, -1.110223e-16f, 0f};
    int index2 = 1;
    float SF21 = 15000, SF22 = 3500, fd2 = 2000;
    // (3500, 2000, 15000) in the same argument order, with CustomDelay also set to 1.
    IIRFilterCompensating IIRFC2 = new IIRFilterCompensating(SF22, fd2, SF21 );
    IIRFC2.CustomDelay = 1;
    // Here only the two zeros are skipped, so indices 1 to 4 are compared.
    float[] TA2 = { 0f, 1.5379596f, -0.5903674f, 1f, -0.05240778f, 0f };
    try
    {
        double[] ResultArray = IIRFC1.GetTaps();
        // Entries are skipped when either side is at most 1E-15 in magnitude; a result longer than
        // six elements would throw when indexing TA1, and that is reported like a mismatch.
        for (int i = 0; i < ResultArray.Length; i++)
            if (Math.Abs(ResultArray[i]) > 1E-15 && Math.Abs(TA1[i]) > 1E-15)
                if (Math.Abs((ResultArray[i] - TA1[i]) / TA1[i]) * 100.0 > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("GetTaps() in test #1 ({0})", e.Message)); }
    try
    {
        double[] ResultArray = IIRFC2.GetTaps();
        for (int i = 0; i < ResultArray.Length; i++)
            if (Math.Abs(ResultArray[i]) > 1E-15 && Math.Abs(TA2[i]) > 1E-15)
                if (Math.Abs((ResultArray[i] - TA2[i]) / TA2[i]) * 100.0 > maxRelativeError)
                    throw new Exception("Error in calculations!");
    }
    catch (Exception e) { autoTestResult.Add(string.Format("GetTaps() in test #2 ({0})", e.Message)); }
    // Reports one test for the single overload.
    return 1;
}

    }
}

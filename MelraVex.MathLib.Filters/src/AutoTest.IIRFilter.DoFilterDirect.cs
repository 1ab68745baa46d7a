/*
 * Checks the five DoFilterDirect overloads of IIRFilter against stored reference outputs and
 * reports each mismatch or exception as a line in the caller's result list. Twenty-six filter
 * designs, built with the Butterworth and Chebyshev designers, are applied to one fixed 20-sample
 * input. Each design runs on a fresh filter with a zero predictor, and every output sample is
 * compared with its expected value by relative error. The offset and count tables are set up once,
 * then entries 24 and 25 are re-targeted for the overloads without a destination index, so the
 * passes must run in the order written. A separate block compares fresh filters with one reused
 * filter on long two-tone signals, checking that repeated in-place double-pass filtering gives
 * matching results.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
  /// <summary>
  /// Implements test procedures for the library
  /// </summary>
  public static partial class AutoTest
  {
    /// <summary>
    /// Failed comparisons and exceptions inside a case are caught and appended as a message naming
    /// the overload and the 1-based test number, so a fully passing run adds only the two header
    /// lines. The list is only appended to, never replaced, although it is passed by ref.
    /// </summary>
    public static int testDoFilterDirect__IIRFilter(ref List<string> autoTestResult)
    {
      autoTestResult.Add("DoFilterDirect__IIRFilter test called");
      autoTestResult.Add("DoFilterDirect__IIRFilter 5 overloads");

      // Thresholds in %. 
      double threshold = 0.001;

      // The one 20-sample input row shared by every table case; entries 4, 9, 14 and 19 are 0 or
      // ±1e-15, below the near-zero limit used by the checks.
      float[][] sourceData = 
            {
         new float[]{0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -1e-15f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-15f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 1e-15f},
            };

      // The delegate passes read through reader.Read, which is built over the same row that the
      // array passes read directly.
      TestReader reader = new TestReader(sourceData[0]);
      // One case per row of calculatedCoefficients0; the offset, count, destination and expected
      // tables below are all indexed by the same m.
      int testCount = 26;
      int[] sourceIndex = new int[testCount];
      int[] destinationIndex = new int[testCount];
      int[] count = new int[testCount];
      float[][] dataToFilter = new float[testCount][];

      // Defaults for every case: filter the whole 20-sample input from source index 0 into
      // destination index 0 of a 20-element array.
      for (int m = 0; m < testCount; m++)
      {
        count[m] = sourceData[0].Length;
        dataToFilter[m] = new float[count[m]];
      }

      // Case 24 (reported as test #25) reads 10 samples from source index 5 and writes them after
      // 3 untouched destination slots, so its array is 3 + 10 = 13 long.
      sourceIndex[24] = 5;
      destinationIndex[24] = 3;
      count[24] = 10;
      dataToFilter[24] = new float[destinationIndex[24] + count[24]];

      // Case 25 asks for 25 samples from index 5 although only 20 - 5 = 15 remain in the input;
      // its destination is 3 + 25 = 28 long and the expected tail past the 15 real samples is
      // zero.
      sourceIndex[25] = 5;
      destinationIndex[25] = 3;
      count[25] = 25;
      dataToFilter[25] = new float[destinationIndex[25] + count[25]];

      // Expected outputs, one row per design. Rows 0 and 8, 1 and 9, 4, 12 and 18, and 5, 13 and
      // 19 are identical, so those designs must give the same output on this input.
      float[][] filteredData0 = new float[testCount][];
      filteredData0[0] = new float[]{0.717822f, -0.091564976f, -0.8406221f, 0.70250195f, 0.35987937f, -0.9011897f, 0.18499549f, 0.7930169f, -0.6782459f, -0.37223846f, 0.907487f, -0.1882041f, -0.791382f, 0.67741287f, 0.3726629f, -0.9077032f, 0.18831429f, 0.79132587f, -0.67738426f, -0.37267748f};
      filteredData0[1] = new float[]{0.23323451f, -0.4962203f, 0.25283685f, 0.24855454f, -0.35987937f, -0.049866807f, 0.40278977f, -0.20523164f, -0.2728106f, 0.37223846f, 0.04356954f, -0.39958116f, 0.20359677f, 0.27364364f, -0.3726629f, -0.043353274f, 0.39947096f, -0.20354062f, -0.27367222f, 0.37267748f};
      filteredData0[2] = new float[]{0.12208999f, 0.41441938f, 0.14715506f, -0.61767745f, 0.017224634f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f};
      filteredData0[3] = new float[]{1.6011811e-06f, -2.658861e-05f, 0.00021346589f, -0.0011052792f, 0.004153337f, -0.012081354f, 0.028322112f, -0.05496768f, 0.089940704f, -0.12548846f, 0.14995447f, -0.15261747f, 0.12892406f, -0.08299833f, 0.026253756f, 0.026688691f, -0.06272331f, 0.074177444f, -0.061102018f, 0.03115544f};
      filteredData0[4] = new float[]{0.5204789f, -0.55014527f, -0.5514588f, 1.0322192f, -0.18356177f, -0.86280733f, 0.68306345f, 0.46075287f, -0.9798381f, 0.15199411f, 0.8816159f, -0.69430375f, -0.45404086f, 0.9758292f, -0.1495999f, -0.8830458f, 0.69515777f, 0.45353082f, -0.9755246f, 0.14941797f};
      filteredData0[5] = new float[]{0.4305776f, -0.03764f, -0.03632647f, -0.08116266f, 0.18356177f, -0.08824917f, -0.09527822f, 0.12703237f, 0.02878155f, -0.15199411f, 0.069440626f, 0.106518514f, -0.13374439f, -0.024772692f, 0.1495999f, -0.0680107f, -0.10737252f, 0.13425444f, 0.024468074f, -0.14941797f};
      filteredData0[6] = new float[]{0.07841684f, -0.21608165f, -0.087004796f, 0.76159143f, -0.44648245f, -0.84380645f, 1.0651498f, 0.13396916f, -0.9660893f, 0.4754878f, 0.6077146f, -0.8492329f, -0.1763409f, 1.0460066f, -0.5005431f, -0.68294483f, 0.89829683f, 0.11033881f, -0.95529306f, 0.4514584f};
      filteredData0[7] = new float[]{0.03038441f, 0.06357487f, 0.14987724f, 0.1099672f, 0.12595321f, -0.0676944f, 0.008092685f, -0.1386836f, 0.0847786f, -0.063814335f, 0.11878458f, -0.07028837f, 0.0485471f, -0.05888431f, 0.017195394f, 0.0019570796f, -0.0038736719f, 0.02765567f, -0.03282753f, 0.0277519f};
      filteredData0[8] = new float[]{0.717822f, -0.091564976f, -0.8406221f, 0.70250195f, 0.35987937f, -0.9011897f, 0.18499549f, 0.7930169f, -0.6782459f, -0.37223846f, 0.907487f, -0.1882041f, -0.791382f, 0.67741287f, 0.3726629f, -0.9077032f, 0.18831429f, 0.79132587f, -0.67738426f, -0.37267748f};
      filteredData0[9] = new float[]{0.23323451f, -0.4962203f, 0.25283685f, 0.24855454f, -0.35987937f, -0.049866807f, 0.40278977f, -0.20523164f, -0.2728106f, 0.37223846f, 0.04356954f, -0.39958116f, 0.20359677f, 0.27364364f, -0.3726629f, -0.043353274f, 0.39947096f, -0.20354062f, -0.27367222f, 0.37267748f};
      filteredData0[10] = new float[]{0.03846974f, 0.20121084f, 0.28954852f, -0.12700339f, -0.43485692f, 0.24564354f, 0.41070795f, -0.5827152f, -0.10699097f, 0.8182064f, -0.46824196f, -0.5908119f, 0.93569446f, -0.056062225f, -0.8992013f, 0.6538646f, 0.4426822f, -0.8788341f, 0.072252944f, 0.82137597f};
      filteredData0[11] = new float[]{1.5827728e-08f, -3.0560048e-07f, 2.9044695e-06f, -1.8159913e-05f, 8.4228835e-05f, -0.00030982043f, 0.0009433808f, -0.0024502391f, 0.005549525f, -0.011145308f, 0.020103676f, -0.032885253f, 0.049121954f, -0.06729231f, 0.08466756f, -0.09765225f, 0.102531195f, -0.096486084f, 0.078607805f, -0.050564233f};
      filteredData0[12] = new float[]{0.5204789f, -0.55014527f, -0.5514588f, 1.0322192f, -0.18356177f, -0.86280733f, 0.68306345f, 0.46075287f, -0.9798381f, 0.15199411f, 0.8816159f, -0.69430375f, -0.45404086f, 0.9758292f, -0.1495999f, -0.8830458f, 0.69515777f, 0.45353082f, -0.9755246f, 0.14941797f};
      filteredData0[13] = new float[]{0.4305776f, -0.03764f, -0.03632647f, -0.08116266f, 0.18356177f, -0.08824917f, -0.09527822f, 0.12703237f, 0.02878155f, -0.15199411f, 0.069440626f, 0.106518514f, -0.13374439f, -0.024772692f, 0.1495999f, -0.0680107f, -0.10737252f, 0.13425444f, 0.024468074f, -0.14941797f};
      filteredData0[14] = new float[]{0.026638605f, -0.0917116f, -0.005355237f, 0.37502524f, -0.3635926f, -0.46395636f, 0.91790426f, -0.04056694f, -0.90025413f, 0.58465356f, 0.36022747f, -0.7293133f, 0.13894793f, 0.71969664f, -0.63969547f, -0.37787095f, 0.90265435f, -0.23837896f, -0.6664388f, 0.6204589f};
      filteredData0[15] = new float[]{0.0077611282f, 0.022114014f, 0.061812755f, 0.08230772f, 0.116406165f, 0.058824882f, 0.049846858f, -0.06735484f, -0.010291936f, -0.08672963f, 0.06983984f, -0.02172095f, 0.11369571f, -0.047146183f, 0.05386533f, -0.07624072f, 0.034546055f, -0.02527819f, 0.03262759f, 0.0013676557f};
      filteredData0[16] = new float[]{0.7799381f, -0.20294523f, -0.80274856f, 0.7246105f, 0.4180405f, -1.091196f, 0.36980996f, 0.7720486f, -0.7928557f, -0.29895902f, 0.9655383f, -0.26894656f, -0.83273447f, 0.8123377f, 0.31178874f, -0.9971689f, 0.30589566f, 0.80079395f, -0.7912034f, -0.3207215f};
      filteredData0[17] = new float[]{0.56364864f, -0.27775532f, -0.2444018f, 0.21333522f, 0.27907085f, -0.4545941f, -0.015489982f, 0.5252531f, -0.37079436f, -0.25957328f, 0.5246469f, -0.078507476f, -0.45595935f, 0.34473076f, 0.24932967f, -0.49719054f, 0.05223102f, 0.47067922f, -0.34654084f, -0.25589335f};
      filteredData0[18] = new float[]{0.5204789f, -0.55014527f, -0.5514588f, 1.0322192f, -0.18356177f, -0.86280733f, 0.68306345f, 0.46075287f, -0.9798381f, 0.15199411f, 0.8816159f, -0.69430375f, -0.45404086f, 0.9758292f, -0.1495999f, -0.8830458f, 0.69515777f, 0.45353082f, -0.9755246f, 0.14941797f};
      filteredData0[19] = new float[]{0.4305776f, -0.03764f, -0.03632647f, -0.08116266f, 0.18356177f, -0.08824917f, -0.09527822f, 0.12703237f, 0.02878155f, -0.15199411f, 0.069440626f, 0.106518514f, -0.13374439f, -0.024772692f, 0.1495999f, -0.0680107f, -0.10737252f, 0.13425444f, 0.024468074f, -0.14941797f};
      filteredData0[20] = new float[]{0.7966424f, -0.22846848f, -0.8247192f, 0.8136924f, 0.3212863f, -1.056895f, 0.3898462f, 0.7704233f, -0.847013f, -0.23807111f, 0.96638274f, -0.32653987f, -0.7888361f, 0.8219873f, 0.28992963f, -1.0215602f, 0.36390322f, 0.78089297f, -0.8426623f, -0.25200814f};
      filteredData0[21] = new float[]{0.4701189f, -0.4368563f, -0.0097103445f, 0.42485556f, -0.0027467024f, -0.38659415f, 0.17118311f, 0.21125524f, -0.31102094f, 0.0604015f, 0.19899073f, -0.16142687f, -0.039689887f, 0.11563582f, -0.020557182f, -0.071661025f, 0.04259016f, 0.032381836f, -0.034014307f, -0.017793512f};
      filteredData0[22] = new float[]{0.64155346f, -0.5686199f, -0.55304515f, 1.0820479f, -0.11347358f, -0.9453654f, 0.6165509f, 0.45861405f, -0.9648027f, 0.048639167f, 0.9272612f, -0.69381744f, -0.5119994f, 0.9888926f, -0.07194123f, -0.88630337f, 0.6283083f, 0.5109277f, -1.0286812f, 0.10169623f};
      filteredData0[23] = new float[]{0.5769729f, -0.20156342f, -0.17595205f, 0.29438362f, 0.08144055f, -0.4816654f, 0.16109684f, 0.3757018f, -0.24702644f, -0.32537767f, 0.44728452f, 0.14426386f, -0.6099568f, 0.2430393f, 0.40367886f, -0.47737384f, -0.040733077f, 0.5210966f, -0.3132529f, -0.3852871f};
      // Three leading zeros for the skipped destination slots, then entries 5 to 14 of row 2,
      // which uses the same design; offset filtering must therefore reproduce the whole-input
      // output from sample 5 on.
      filteredData0[24] = new float[]{0f, 0f, 0f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f};
      // This row holds 31 values, but the check loop runs over the 28-element destination, so only
      // its first 28 are read; since near-zero values are skipped, only the 15 values taken from
      // row 2 are actually compared.
      filteredData0[25] = new float[]{0f, 0f, 0f, 0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f};

      // Rows 0-7 come from the Butterworth designer, rows 8-15 and 16-23 from the Chebyshev
      // designer with first argument 1 or 2, and rows 24 and 25 repeat the row 2 call. Band and
      // reject rows pass the edges 0.8 and 2.2 where the others pass the single value 2.
      double[][][] calculatedCoefficients0 = 
                {
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 1, 1, 5, 2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.HF, 1, 1, 5, 2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.HF, 10, 1, 5, 2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, 2, 1, 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Reject, 2, 1, 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, 10, 1, 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Reject, 10, 1, 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.LF, 1, 1, 1 - 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.HF, 1, 1, 1 - 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.LF, 10, 1, 1 - 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.HF, 10, 1, 1 - 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 2, 1, 1 - 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Reject, 2, 1, 1 - 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Band, 10, 1, 1 - 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(1, FilterType.Reject, 10, 1, 1 - 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 2, 1, 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.HF, 2, 1, 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.Band, 2, 1, 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.Reject, 2, 1, 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.LF, 10, 1, 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.HF, 10, 1, 1/Math.Sqrt(2), 5, 2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.Band, 10, 1, 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ChebyshevIIRF_Designing.GetCoefficients_1(2, FilterType.Reject, 10, 1, 1/Math.Sqrt(2), 5, 0.8, 2.2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1/Math.Sqrt(2)),
        ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1/Math.Sqrt(2)),
                }; 

      // Pass 1: delegate source with both a source and a destination offset.
      for (int m = 0; m < testCount; m++)
        try
        {
          // A new filter per case keeps state from one design out of the next; the zero predictor
          // is set on each one.
          IIRFilter filter = new IIRFilter(calculatedCoefficients0[m]) { Predictor = new SequencePredictorZero() };
          filter.DoFilterDirect((FilterReadDelegate)reader.Read, dataToFilter[m], sourceIndex[m], destinationIndex[m], count[m]);

          // Entries whose actual or expected magnitude is at most 1e-15 are skipped; others fail
          // when the relative error in percent exceeds threshold 0.001, i.e. 1e-5 relative.
          // Example: expected 0.717822, actual 0.71783 gives 8e-6 / 0.717822 * 100 ≈ 0.00111,
          // which fails.
          for (int index = 0; index < dataToFilter[m].Length; index++)
            if (Math.Abs(dataToFilter[m][index]) > 1e-15 && Math.Abs(filteredData0[m][index]) > 1e-15)
              if (Math.Abs((dataToFilter[m][index] - filteredData0[m][index]) / filteredData0[m][index]) * 100.0f > threshold)
                throw new Exception("Error in calculations!");
        }
        catch (System.Exception ex)
        {
          // Messages number the cases from 1, so case m is reported as test m + 1.
          autoTestResult.Add(
            string.Format("DoFilterDirect__IIRFilter(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #{0} ({1})", m + 1, ex.Message));
        }

      // Pass 2: the same cases through the array-source overload; the destination arrays from pass
      // 1 are reused without being cleared.
      for (int m = 0; m < testCount; m++)
        try
        {
          IIRFilter filter = new IIRFilter(calculatedCoefficients0[m]) { Predictor = new SequencePredictorZero() };
          filter.DoFilterDirect(sourceData[0], dataToFilter[m], sourceIndex[m], destinationIndex[m], count[m]);

          for (int index = 0; index < dataToFilter[m].Length; index++)
            if (Math.Abs(dataToFilter[m][index]) > 1e-15 && Math.Abs(filteredData0[m][index]) > 1e-15)
              if (Math.Abs((dataToFilter[m][index] - filteredData0[m][index]) / filteredData0[m][index]) * 100.0f > threshold)
                throw new Exception("Error in calculations!");
        }
        catch (System.Exception ex)
        {
          autoTestResult.Add(
            string.Format("DoFilterDirect__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", m + 1, ex.Message));
        }

      #region transition

      // Transition check, reported as a single test #27 whatever signal fails.
      try
      {
        // The sine formula below treats 200 samples as one unit of time, so the transient segment
        // and each unfiltered margin are 20 * 200 = 4000 samples.
        int transitionSampleLength = 20;
        int sourceSampleLength = 200;

        // One band design shared by both filters, so any difference between the two packs comes
        // from reusing a filter, not from the coefficients.
        double[][] coefficientsPack = 
          ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, 2, 1, sourceSampleLength, 0.5, 30.0);
        float[][] filteredPack1 = new float[10][];
        float[][] filteredPack2 = new float[10][];
        IIRFilter filter1 = null;
        IIRFilter filter2;

        for (int k = 0; k < 10; k++)
        {
          // Reference pack: a new filter for each of the 10 signals, so every call starts from a
          // filter that has never run.
          filter1 = new IIRFilter(coefficientsPack);
          filter1.TransientSegmentLength = transitionSampleLength * sourceSampleLength;
          filter1.UseDoublePassOffLineFiltration = true;
          filteredPack1[k] = new float[50000];

          // Sum of two sines at k and k + 1 cycles per 200 samples; for k = 0 the first term is
          // zero, leaving a single 1-cycle sine.
          for (int i = 0; i < filteredPack1[k].Length; i++)
            filteredPack1[k][i] = 
              (float)Math.Sin(2 * Math.PI * k * (i / (float)sourceSampleLength)) + (float)Math.Sin(2 * Math.PI * (k + 1) * (i / (float)sourceSampleLength));

          // Filters in place, with source and destination as the same array, over 50000 - 2 * 4000
          // = 42000 samples starting at 4000, leaving 4000 samples at each end as generated.
          filter1.DoFilterDirect(filteredPack1[k], filteredPack1[k], transitionSampleLength * sourceSampleLength, transitionSampleLength * sourceSampleLength, filteredPack1[k].Length - 2 * transitionSampleLength * sourceSampleLength);
        }

        // One filter reused for all 10 signals, with its transient length and double-pass flag set
        // again before each call; its output must match the fresh-filter pack.
        filter2 = new IIRFilter(coefficientsPack);

        for (int k = 0; k < 10; k++)
        {
          filter2.TransientSegmentLength = transitionSampleLength * sourceSampleLength;
          filter2.UseDoublePassOffLineFiltration = true;
          filteredPack2[k] = new float[50000];

          for (int i = 0; i < filteredPack2[k].Length; i++)
            filteredPack2[k][i] = 
              (float)Math.Sin(2 * Math.PI * k * (i / (float)sourceSampleLength)) + (float)Math.Sin(2 * Math.PI * (k + 1) * (i / (float)sourceSampleLength));

          filter2.DoFilterDirect(filteredPack2[k], filteredPack2[k], transitionSampleLength * sourceSampleLength, transitionSampleLength * sourceSampleLength, filteredPack2[k].Length - 2 * transitionSampleLength * sourceSampleLength);
        }

        for (int k = 0; k < 10; k++)
        {
          // All 50000 samples are compared, margins included, with no near-zero skip. Where both
          // values are 0, 0/0 gives NaN, which compares false and passes; a nonzero difference
          // over a zero reference gives infinity and fails.
          for (int i = 0; i < filteredPack1[k].Length; i++)
            if (Math.Abs((filteredPack1[k][i] - filteredPack2[k][i]) / filteredPack1[k][i]) * 100.0f > threshold)
              throw new Exception("Error in calculations!");
        }
      }
      catch (System.Exception ex)
      {
        // Uses the fixed number 27, one past the 26 table cases, and the five-argument array
        // overload name that this block exercises.
        autoTestResult.Add(
          string.Format("DoFilterDirect__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #{0} ({1})", 27, ex.Message));
      }

      #endregion

      // Re-targets cases 24 and 25 for the overloads with no destination index: output now starts
      // at element 0, so the arrays shrink to 10 and 25 elements.
      destinationIndex[24] = 0;
      dataToFilter[24] = new float[destinationIndex[24] + count[24]];
      // The same 10 values as before without the three leading zeros, i.e. entries 5 to 14 of row
      // 2.
      filteredData0[24] = new float[]{0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f};
      // The same design call as this row's entry in the table above.
      calculatedCoefficients0[24] = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1/Math.Sqrt(2));

      destinationIndex[25] = 0;
      dataToFilter[25] = new float[destinationIndex[25] + count[25]];
      // 15 values from row 2 followed by 13 zeros, 28 in all; only the first 25 are read against
      // the 25-element destination, and the zeros are skipped by the check.
      filteredData0[25] = new float[]{0.8213717f, -0.56782514f, -0.57833034f, 1.0758603f, -0.18167935f, -0.96369946f, 0.8531353f, 0.33639774f, -0.9879037f, 0.2559872f, 0.7944061f, -0.6819661f, -0.4360993f, 0.9877864f, -0.1738096f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f};
      calculatedCoefficients0[25] = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, 10, 1, 5, 2, 1/Math.Sqrt(2));

      // Pass 3: delegate source with a source offset and count, output starting at destination
      // element 0.
      for (int m = 0; m < testCount; m++)
        try
        {
          IIRFilter filter = new IIRFilter(calculatedCoefficients0[m]) { Predictor = new SequencePredictorZero() };
          filter.DoFilterDirect((FilterReadDelegate)reader.Read, dataToFilter[m], sourceIndex[m], count[m]);

          for (int index = 0; index < dataToFilter[m].Length; index++)
            if (Math.Abs(dataToFilter[m][index]) > 1e-15 && Math.Abs(filteredData0[m][index]) > 1e-15)
              if (Math.Abs((dataToFilter[m][index] - filteredData0[m][index]) / filteredData0[m][index]) * 100.0f > threshold)
                throw new Exception("Error in calculations!");
        }
        catch (System.Exception ex)
        {
          autoTestResult.Add(
            string.Format("DoFilterDirect__IIRFilter(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", m + 1, ex.Message));
        }

      // Pass 4: the array-source form of pass 3, reusing the same destination arrays.
      for (int m = 0; m < testCount; m++)
        try
        {
          IIRFilter filter = new IIRFilter(calculatedCoefficients0[m]) { Predictor = new SequencePredictorZero() };
          filter.DoFilterDirect(sourceData[0], dataToFilter[m], sourceIndex[m], count[m]);

          for (int index = 0; index < dataToFilter[m].Length; index++)
            if (Math.Abs(dataToFilter[m][index]) > 1e-15 && Math.Abs(filteredData0[m][index]) > 1e-15)
              if (Math.Abs((dataToFilter[m][index] - filteredData0[m][index]) / filteredData0[m][index]) * 100.0f > threshold)
                throw new Exception("Error in calculations!");
        }
        catch (System.Exception ex)
        {
          autoTestResult.Add(
            string.Format("DoFilterDirect__IIRFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #{0} ({1})", m + 1, ex.Message));
        }

      // Pass 5 stops before case 24 because the two-argument overload takes no offsets or count,
      // while the expected rows for cases 24 and 25 assume source index 5.
      for (int m = 0; m < 24; m++)
        try
        {
          IIRFilter filter = new IIRFilter(calculatedCoefficients0[m]) { Predictor = new SequencePredictorZero() };
          // No index or count is passed; rows 0-23 expect a 20-element output from the whole
          // 20-sample input.
          filter.DoFilterDirect(sourceData[0], dataToFilter[m]);

          for (int index = 0; index < dataToFilter[m].Length; index++)
            if (Math.Abs(dataToFilter[m][index]) > 1e-15 && Math.Abs(filteredData0[m][index]) > 1e-15)
              if (Math.Abs((dataToFilter[m][index] - filteredData0[m][index]) / filteredData0[m][index]) * 100.0f > threshold)
                throw new Exception("Error in calculations!");
        }
        catch (System.Exception ex)
        {
          autoTestResult.Add(
            string.Format("DoFilterDirect__IIRFilter(float[] sourceData, float[] destinationData) in test #{0} ({1})", m + 1, ex.Message));
        }

      // Returns the fixed count 5, the number of overloads announced in the header line, whatever
      // the outcome; failures are reported only through the list.
      return 5;
    }
  }
}

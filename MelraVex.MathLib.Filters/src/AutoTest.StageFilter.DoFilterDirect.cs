/*
 * Runs a self-check of StageFilter.DoFilterDirect across five of its overloads. It adds a line to
 * the caller's list for each failing case and returns the constant 5. One 20-sample signal is fed
 * in two ways: as the array sourceData_1, or through the TestReader delegate that wraps it. Each
 * case builds a new StageFilter from two or three IIRFilter stages, whose coefficients come from
 * the Butterworth and Chebyshev design helpers. The output is then compared with a stored expected
 * table by relative error, and each case catches its own exceptions so the later cases still run.
 * The setup regions must run before the cases that use them, and the reset block after the second
 * group moves the offset expectations to slot 0 for the overloads that take no destination index.
 */
using System;
using System.Collections.Generic;




namespace MelraVex.MathLib.Filters
{
  /// <summary>
  /// AutoTest class.
  /// </summary>
  public static partial class AutoTest
  {
    /// <summary>
    /// DoFilterDirect__StageFilter test.
    /// </summary>
    /// <param name="autoTestResult">String.</param>
    /// <returns>Number of tests.</returns>
    public static Int32 testDoFilterDirect__StageFilter(ref List<String> autoTestResult)
    {
      // Allowed relative deviation in percent, so 0.001 means a result may differ from its
      // expected value by at most 1e-5 of that value; for an expected 0.5 the limit is 0.000005.
      Double tolerancePercent = 0.001;

      // These two header lines are added before any case runs, so the list always grows by two
      // entries even when every case passes; only failures add more lines after them.
      autoTestResult.Add("DoFilterDirect__StageFilter test called");
      autoTestResult.Add("DoFilterDirect__StageFilter 5 overloads");

      #region //Source data
      // Twenty input samples shared by every case; each sample from index 5 onward is the negation
      // of the sample five places earlier (0.95105654 then -0.95105654), and the offset cases
      // below depend on that.
      Single[] sourceData_1 = new Single[] {                                                                      
                                0.95105654f, -0.58778524f, -0.58778524f,  0.95105654f,  0.0f,
                               -0.95105654f,  0.58778524f,  0.58778524f, -0.95105654f, -1e-15f,
                                0.95105654f, -0.58778524f, -0.58778524f,  0.95105654f, 1e-15f,
                               -0.95105654f,  0.58778524f,  0.58778524f, -0.95105654f, 1e-15f
                                           };
      // Wraps the same array so the delegate-based overloads see exactly the samples the array
      // overloads see and can be checked against the same expected tables; its Read method is
      // passed as the FilterReadDelegate.
      TestReader testReader_1 = new TestReader(sourceData_1);
      Int32 sourceIndex_1 = 0;
      Int32 destinationIndex_1 = 0;
      // Whole-signal run: n_1 is 20, so with both indices at 0 the output is expected across all
      // of destinationData_1 from its first slot.
      Int32 n_1 = sourceData_1.Length;
      Single[] destinationData_1 = new Single[n_1];

      // Expected output of the two-stage chain built from coef_1 and coef_2; it has one entry per
      // destination slot, which the comparison loop needs because it indexes both arrays with the
      // same i.
      Single[] comparativeData_1 = new Single[] {
                          0.102267385f, 0.38100955f, 0.21651846f, -0.54062843f, -0.1503095f,
                          0.80845064f, -0.31194198f, -0.7739647f,  0.9275459f,  0.1676379f,
                          -1.0994235f,  0.6223229f,  0.6296075f,  -0.9908956f,  0.025978098f,
                          0.8992794f,  -0.5143928f, -0.61101335f,  0.87638515f, 0.11668518f};
      // Butterworth FilterType.LF coefficients; coef_3, coef_6 and coef_9 repeat this call with
      // the same arguments, so each case builds its first stage from its own variable.
      Double[][] coef_1 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      // Chebyshev FilterType.LF design used as the second stage in every case; coef_4, coef_7 and
      // coef_10 repeat it with identical arguments.
      Double[][] coef_2 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));
      #endregion

      #region //Source data
      // Second setup reads the same signal from index 0 but expects output from a three-stage
      // chain, so it needs its own destination array and table.
      Int32 sourceIndex_2 = 0;
      Int32 destinationIndex_2 = 0;
      Int32 n_2 = sourceData_1.Length;
      // A separate 20-slot array, so this case's results never overwrite destinationData_1.
      Single[] destinationData_2 = new Single[n_2];

      // Expected output when the band stage built from coef_5 follows the two stages of the first
      // case; the offset tables below reuse these values with flipped signs.
      Single[] comparativeData_2 = new Single[] {
                  0.055967253f, 0.18394515f, -0.012929377f, -0.48131573f,  0.009306465f,
                  0.68871933f, -0.38989902f, -0.62974393f,  0.9179057f,  0.052849088f,
                  -1.0457184f,  0.7128613f,   0.5344662f,  -1.0500826f,   0.18112595f,
                  0.8556548f,  -0.6542058f,  -0.45847264f,  0.900535f, -0.04039786f};
      Double[][] coef_3 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      Double[][] coef_4 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

      // FilterType.Band Chebyshev design that forms the third stage in cases #2 to #4; coef_8 and
      // coef_11 repeat the same call.
      Double[][] coef_5 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
      #endregion

      #region //Source data
      // Offset case: reading starts at sample 5, writing starts at slot 3, and 10 samples are
      // requested.
      Int32 sourceIndex_3 = 5;
      Int32 destinationIndex_3 = 3;
      Int32 n_3 = 10;
      // Sized 3 + 10 = 13, so slots 3 to 12 take the output and slots 0 to 2 lie before the write
      // position.
      Single[] destinationData_3 = new Single[destinationIndex_3 + n_3];

      // The three leading zeros stand for the slots before destinationIndex_3 and are always
      // skipped by the near-zero guard. The other ten are the first ten values of
      // comparativeData_2 negated, matching the negated input that begins at sample 5.
      Single[] comparativeData_3 = new Single[] {
          0f, 0f, 0f, 
          -0.055967253f, -0.18394515f,  0.012929377f,  0.48131573f, -0.009306465f,
          -0.68871933f,  0.38989902f,  0.62974393f, -0.9179057f, -0.052849088f,};
      Double[][] coef_6 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      Double[][] coef_7 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

      Double[][] coef_8 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
      #endregion

      #region //Source data
      // Same offsets as the third setup, but the request is for 25 samples, more than the 15 the
      // 20-sample source holds from index 5 on.
      Int32 sourceIndex_4 = 5;
      Int32 destinationIndex_4 = 3;
      Int32 n_4 = 25;
      // Sized 3 + 25 = 28, while comparativeData_4 below holds only 18 entries.
      Single[] destinationData_4 = new Single[destinationIndex_4 + n_4];

      // Three zeros, then the first 15 values of comparativeData_2 negated, one for each sample
      // from index 5 to 19. For slots 18 to 27 the loop reads this table only when the output
      // there exceeds 1e-15, because && stops after its first operand. Any index error from that
      // read is caught and reported for this case.
      Single[] comparativeData_4 = new Single[] {
          0f, 0f, 0f, 
          -0.055967253f, -0.18394515f,  0.012929377f,  0.48131573f, -0.009306465f,
          -0.68871933f,  0.38989902f,  0.62974393f, -0.9179057f, -0.052849088f, 1.0457184f,
          -0.7128613f, -0.5344662f,  1.0500826f,  -0.18112595f};
      // Coefficient sets for the fourth case, built with the same arguments as those of the second
      // and third cases.
      Double[][] coef_9 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      Double[][] coef_10 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

      Double[][] coef_11 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
      #endregion

      //DoFilterDirect(FilterReadDelegate, float[], long, int, int)
      #region
      #region #1
      try
      {
        // A new chain and new stages for every case, so no filter object carries over between
        // cases; only the coefficient arrays and destination arrays come from the setup regions.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_1);
        IIRFilter s2 = new IIRFilter(coef_2);
        // Each stage gets its own SequencePredictorZero instance. Here the
        // UseSourseDataForPredictionsOffLine flags keep whatever the constructors set, unlike in
        // cases #3 and #4.
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        // Stages are added as s1 then s2; comparativeData_1 was stored for this stage list, so any
        // change to the stages needs a new table.
        filter.Add(s1);
        filter.Add(s2);
        // The Int32 sourceIndex_1 widens implicitly to this overload's long parameter, and the
        // reader delegate supplies the samples in place of an array.
        filter.DoFilterDirect(testReader_1.Read, destinationData_1, sourceIndex_1, destinationIndex_1, n_1);

        #region //Results estimation
        // Checks every destination slot. A pair is skipped when either magnitude is at or below
        // 1e-15; otherwise the relative error in percent must not exceed tolerancePercent. For an
        // expected 0.1, a result of 0.1000005 gives 0.0005 percent and passes, while 0.100002
        // gives 0.002 percent and throws.
        for (Int32 i = 0; i < destinationData_1.Length; i++)
          if (
            Math.Abs(destinationData_1[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_1[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_1[i] - comparativeData_1[i]) / comparativeData_1[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        // Any exception from building the chain, filtering or the check above ends only this case.
        // The added line names the overload signature and case number, then the exception text,
        // and the next case still runs.
        autoTestResult.Add(String.Format(
          "{0}(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #1 ({1})", 
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #2
      try
      {
        // Case #2 adds the band stage as a third stage over the same whole-signal input, and its
        // result is compared with comparativeData_2.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_3);
        IIRFilter s2 = new IIRFilter(coef_4);
        IIRFilter s3 = new IIRFilter(coef_5);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        s3.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.DoFilterDirect(testReader_1.Read, destinationData_2, sourceIndex_2, destinationIndex_2, n_2);

        #region //Results estimation
        // Same check as case #1; a result at or below 1e-15 in magnitude is never compared, so an
        // output that wrongly collapses to zero would pass this loop.
        for (Int32 i = 0; i < destinationData_2.Length; i++)
          if (
            Math.Abs(destinationData_2[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_2[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_2[i] - comparativeData_2[i]) / comparativeData_2[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format(
          "{0}(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #2 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #3
      try
      {
        // Case #3 turns UseSourseDataForPredictionsOffLine off on each stage before the stages are
        // added.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_6);
        IIRFilter s2 = new IIRFilter(coef_7);
        IIRFilter s3 = new IIRFilter(coef_8);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        // The chain's own flag is also cleared after the stages are added and before filtering, as
        // in case #4 and in the matching cases of the later groups.
        filter.UseSourseDataForPredictionsOffLine = false;
        // Reads through the delegate from sample 5 and asks for 10 samples written from
        // destinationData_3[3].
        filter.DoFilterDirect(testReader_1.Read, destinationData_3, sourceIndex_3, destinationIndex_3, n_3);

        #region //Results estimation
        // The three leading expected values are zero and always skipped, so only slots 3 to 12 are
        // really checked.
        for (Int32 i = 0; i < destinationData_3.Length; i++)
          if (
            Math.Abs(destinationData_3[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_3[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_3[i] - comparativeData_3[i]) / comparativeData_3[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format(
          "{0}(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #3 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #4
      try
      {
        // Case #4 repeats case #3's setup but asks for 25 samples from index 5 of a 20-sample
        // source.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_9);
        IIRFilter s2 = new IIRFilter(coef_10);
        IIRFilter s3 = new IIRFilter(coef_11);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // The long count is what this case tests: how the overload handles reads past the end of
        // the source decides what lands in slots 18 to 27.
        filter.DoFilterDirect(testReader_1.Read, destinationData_4, sourceIndex_4, destinationIndex_4, n_4);

        #region //Results estimation
        // Runs over all 28 slots even though comparativeData_4 has 18 entries, relying on the &&
        // guard described at that table.
        for (Int32 i = 0; i < destinationData_4.Length; i++)
          if (
            Math.Abs(destinationData_4[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_4[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_4[i] - comparativeData_4[i]) / comparativeData_4[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format(
          "{0}(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #4 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion
      #endregion

      //DoFilterDirect(Single[] sourceData, Single[] destinationData, int sourceIndex, int destinationIndex, int count)
      #region
      #region #1
      try
      {
        // Second group: the same four cases run through the overload that takes the source array
        // directly. destinationData_1 is reused from the first group and not cleared, so this
        // check relies on the call writing every slot it compares.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_1);
        IIRFilter s2 = new IIRFilter(coef_2);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        // Passes sourceData_1, the array that TestReader wraps, so the first group's expected
        // tables apply unchanged.
        filter.DoFilterDirect(sourceData_1, destinationData_1, sourceIndex_1, destinationIndex_1, n_1);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_1.Length; i++)
          if (
            Math.Abs(destinationData_1[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_1[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_1[i] - comparativeData_1[i]) / comparativeData_1[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        // The signature text with int sourceIndex tells this group's failures apart from the
        // delegate group's in the result list.
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({1})", 
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #2
      try
      {
        // Three-stage whole-signal case through the array overload, checked against
        // comparativeData_2.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_3);
        IIRFilter s2 = new IIRFilter(coef_4);
        IIRFilter s3 = new IIRFilter(coef_5);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        s3.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.DoFilterDirect(sourceData_1, destinationData_2, sourceIndex_2, destinationIndex_2, n_2);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_2.Length; i++)
          if (
            Math.Abs(destinationData_2[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_2[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_2[i] - comparativeData_2[i]) / comparativeData_2[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #3
      try
      {
        // destinationData_3 still has its 13-slot offset layout here; it is rebuilt only in the
        // reset after this group.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_6);
        IIRFilter s2 = new IIRFilter(coef_7);
        IIRFilter s3 = new IIRFilter(coef_8);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Array form of the offset call; the expected table pairs samples 5 to 14 with slots 3 to
        // 12.
        filter.DoFilterDirect(sourceData_1, destinationData_3, sourceIndex_3, destinationIndex_3, n_3);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_3.Length; i++)
          if (
            Math.Abs(destinationData_3[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_3[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_3[i] - comparativeData_3[i]) / comparativeData_3[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #4
      try
      {
        // Offset case with an over-long count through the array overload; same stages and flags as
        // the delegate version.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_9);
        IIRFilter s2 = new IIRFilter(coef_10);
        IIRFilter s3 = new IIRFilter(coef_11);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Asks for samples 5 to 29 of a 20-entry array; any exception raised for the part past the
        // end is caught below and reported as a failure of this case.
        filter.DoFilterDirect(sourceData_1, destinationData_4, sourceIndex_4, destinationIndex_4, n_4);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_4.Length; i++)
          if (
            Math.Abs(destinationData_4[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_4[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_4[i] - comparativeData_4[i]) / comparativeData_4[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #4 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion
      #endregion

      #region //Source data
      // Reset for the overloads without a destination index: output is now expected from slot 0,
      // so the array is rebuilt with 0 + 10 = 10 slots.
      sourceIndex_3 = 5;
      destinationIndex_3 = 0;
      n_3 = 10;
      destinationData_3 = new Single[destinationIndex_3 + n_3];

      // The same ten negated values as before, without the three leading zeros, because the output
      // now starts at slot 0.
      comparativeData_3 = new Single[] {
          -0.055967253f, -0.18394515f,  0.012929377f,  0.48131573f, -0.009306465f,
          -0.68871933f,  0.38989902f,  0.62974393f, -0.9179057f, -0.052849088f,};
      // Coefficients are rebuilt with unchanged arguments; only the index, array and table
      // variables differ from the earlier offset setup.
      coef_6 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      coef_7 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

      coef_8 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
      #endregion

      #region //Source data
      // destinationData_4 becomes 25 slots against a 15-entry table, so slots 15 to 24 again rely
      // on the && guard to avoid reading past comparativeData_4.
      sourceIndex_4 = 5;
      destinationIndex_4 = 0;
      n_4 = 25;
      destinationData_4 = new Single[destinationIndex_4 + n_4];

      // Fifteen entries, one for each sample from index 5 to 19 of the source.
      comparativeData_4 = new Single[] {
          -0.055967253f, -0.18394515f,  0.012929377f,  0.48131573f, -0.009306465f,
          -0.68871933f,  0.38989902f,  0.62974393f, -0.9179057f, -0.052849088f, 1.0457184f,
          -0.7128613f, -0.5344662f,  1.0500826f,  -0.18112595f};
      coef_9 = ButterworthIIRF_Designing.GetCoefficients_1(
                      FilterType.LF, 10, 1, 5, 2, 1 / Math.Sqrt(2));
      coef_10 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      2, FilterType.LF, 10, 1, 1 / Math.Sqrt(2), 5, 2, 1 / Math.Sqrt(2));

      coef_11 = ChebyshevIIRF_Designing.GetCoefficients_1(
                      1, FilterType.Band, 2, 1, 1 - 1 / Math.Sqrt(2), 5, 0.8, 2.2, 1 / Math.Sqrt(2));
      #endregion

      //DoFilterDirect(FilterReadDelegate, float[], int, int)
      #region
      #region #1
      try
      {
        // Third group: the delegate overload with no destination index, checked against the same
        // whole-signal table as the first group's case #1, since both expect output from slot 0.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_1);
        IIRFilter s2 = new IIRFilter(coef_2);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        // Here sourceIndex_1 matches the int parameter of this overload with no widening.
        filter.DoFilterDirect(testReader_1.Read, destinationData_1, sourceIndex_1, n_1);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_1.Length; i++)
          if (
            Math.Abs(destinationData_1[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_1[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_1[i] - comparativeData_1[i]) / comparativeData_1[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #2
      try
      {
        // Same three stages as the earlier case #2 blocks, now through the overload without a
        // destination index.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_3);
        IIRFilter s2 = new IIRFilter(coef_4);
        IIRFilter s3 = new IIRFilter(coef_5);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        s3.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.DoFilterDirect(testReader_1.Read, destinationData_2, sourceIndex_2, n_2);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_2.Length; i++)
          if (
            Math.Abs(destinationData_2[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_2[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_2[i] - comparativeData_2[i]) / comparativeData_2[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #3
      try
      {
        // Uses the 10-slot destinationData_3 rebuilt in the reset, so the output is compared from
        // slot 0 with no leading zeros.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_6);
        IIRFilter s2 = new IIRFilter(coef_7);
        IIRFilter s3 = new IIRFilter(coef_8);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Reads from sample 5 through the delegate, with no destination offset.
        filter.DoFilterDirect(testReader_1.Read, destinationData_3, sourceIndex_3, n_3);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_3.Length; i++)
          if (
            Math.Abs(destinationData_3[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_3[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_3[i] - comparativeData_3[i]) / comparativeData_3[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #4
      try
      {
        // Over-long request again, now into the 25-slot destinationData_4 from the reset.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_9);
        IIRFilter s2 = new IIRFilter(coef_10);
        IIRFilter s3 = new IIRFilter(coef_11);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Asks for 25 samples starting at 5 through the delegate, writing from slot 0.
        filter.DoFilterDirect(testReader_1.Read, destinationData_4, sourceIndex_4, n_4);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_4.Length; i++)
          if (
            Math.Abs(destinationData_4[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_4[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_4[i] - comparativeData_4[i]) / comparativeData_4[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #4 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion
      #endregion

      //DoFilterDirect(Single[] sourceData, Single[] destinationData, int sourceIndex, int count)
      #region
      #region #1
      try
      {
        // Fourth group: the array overload without a destination index, with the same stage lists
        // and tables as the third group.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_1);
        IIRFilter s2 = new IIRFilter(coef_2);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        // Whole-signal array run written from slot 0 of destinationData_1.
        filter.DoFilterDirect(sourceData_1, destinationData_1, sourceIndex_1, n_1);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_1.Length; i++)
          if (
            Math.Abs(destinationData_1[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_1[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_1[i] - comparativeData_1[i]) / comparativeData_1[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #2
      try
      {
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_3);
        IIRFilter s2 = new IIRFilter(coef_4);
        IIRFilter s3 = new IIRFilter(coef_5);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        s3.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        // Three-stage whole-signal run through the array overload without a destination index.
        filter.DoFilterDirect(sourceData_1, destinationData_2, sourceIndex_2, n_2);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_2.Length; i++)
          if (
            Math.Abs(destinationData_2[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_2[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_2[i] - comparativeData_2[i]) / comparativeData_2[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #3
      try
      {
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_6);
        IIRFilter s2 = new IIRFilter(coef_7);
        IIRFilter s3 = new IIRFilter(coef_8);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Samples from index 5 of the array, compared with the reset table from slot 0.
        filter.DoFilterDirect(sourceData_1, destinationData_3, sourceIndex_3, n_3);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_3.Length; i++)
          if (
            Math.Abs(destinationData_3[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_3[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_3[i] - comparativeData_3[i]) / comparativeData_3[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #4
      try
      {
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_9);
        IIRFilter s2 = new IIRFilter(coef_10);
        IIRFilter s3 = new IIRFilter(coef_11);
        s1.Predictor = new SequencePredictorZero();
        s1.UseSourseDataForPredictionsOffLine = false;
        s2.Predictor = new SequencePredictorZero();
        s2.UseSourseDataForPredictionsOffLine = false;
        s3.Predictor = new SequencePredictorZero();
        s3.UseSourseDataForPredictionsOffLine = false;
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        filter.UseSourseDataForPredictionsOffLine = false;
        // Same over-long request as in the earlier fourth cases, now through the array overload
        // with no destination offset.
        filter.DoFilterDirect(sourceData_1, destinationData_4, sourceIndex_4, n_4);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_4.Length; i++)
          if (
            Math.Abs(destinationData_4[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_4[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_4[i] - comparativeData_4[i]) / comparativeData_4[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #4 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion
      #endregion

      //DoFilterDirect(Single[] sourceData, Single[] destinationData)
      #region
      #region #1
      try
      {
        // The fifth group has only cases #1 and #2, because this overload takes no indices or
        // count and so has no offset form.
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_1);
        IIRFilter s2 = new IIRFilter(coef_2);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        // Only the two arrays are passed; the whole-signal tables apply because sourceData_1 and
        // destinationData_1 both have 20 entries.
        filter.DoFilterDirect(sourceData_1, destinationData_1);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_1.Length; i++)
          if (
            Math.Abs(destinationData_1[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_1[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_1[i] - comparativeData_1[i]) / comparativeData_1[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData) in test #1 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion

      #region #2
      try
      {
        StageFilter filter = new StageFilter();
        IIRFilter s1 = new IIRFilter(coef_3);
        IIRFilter s2 = new IIRFilter(coef_4);
        IIRFilter s3 = new IIRFilter(coef_5);
        s1.Predictor = new SequencePredictorZero();
        s2.Predictor = new SequencePredictorZero();
        s3.Predictor = new SequencePredictorZero();
        filter.Add(s1);
        filter.Add(s2);
        filter.Add(s3);
        // Three-stage chain through the two-array overload, checked against comparativeData_2.
        filter.DoFilterDirect(sourceData_1, destinationData_2);

        #region //Results estimation
        for (Int32 i = 0; i < destinationData_2.Length; i++)
          if (
            Math.Abs(destinationData_2[i]) > 0.000000000000001 &&
            Math.Abs(comparativeData_2[i]) > 0.000000000000001
            )
            if (
              Math.Abs((destinationData_2[i] - comparativeData_2[i]) / comparativeData_2[i]) * 100 >
              tolerancePercent
              )
              throw new Exception("Error in calculations!");
        #endregion
      }
      catch (Exception exc)
      {
        autoTestResult.Add(String.Format("{0}(float[] sourceData, float[] destinationData) in test #2 ({1})",
          "DoFilterDirect__StageFilter", exc.Message));
      }
      #endregion
      #endregion

      // Returns the constant 5 whether or not any case failed; failures show only as the lines
      // added to autoTestResult.
      return 5;
    }
  }
}

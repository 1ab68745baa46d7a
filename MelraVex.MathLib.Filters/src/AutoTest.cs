/*
 * Registers which library classes are covered and runs functional checks on filter-design and
 * filter classes, collecting results as strings in a caller-owned list. A caller asks for the
 * covered class names and the library kind, then calls ExecuteAutoTest with an existing list.
 * ExecuteAutoTest calls each check in sequence, and every check appends two marker lines and then
 * one line per failed case. Pass or fail is decided afterwards by scanning only the lines added
 * during that run. A check catches its own exceptions, so one failing case neither stops its
 * sibling cases nor the later checks.
 */
using MelraVex.MathLib.Common;
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters {
public static partial class AutoTest {
   /// <summary>
   /// Returns a new list on each call, so a caller may change it freely; the fifteen entries are
   /// fully qualified names in the MelraVex.MathLib.Filters namespace.
   /// </summary>
   public static List<string> TestedClassesNames() {
   return new List<string>() {
   "MelraVex.MathLib.Filters.Filter_Designing",
   "MelraVex.MathLib.Filters.ButterworthIIRF_Designing",
   "MelraVex.MathLib.Filters.ChebyshevIIRF_Designing",
   "MelraVex.MathLib.Filters.DelayLine",
   "MelraVex.MathLib.Filters.DeviceNoiseFilter",
   "MelraVex.MathLib.Filters.IIRFilterButterworth",
   "MelraVex.MathLib.Filters.IIRFilterFirstOrder",
   "MelraVex.MathLib.Filters.IIRFilterRejector",
   "MelraVex.MathLib.Filters.IIRFilterCompensating",
   "MelraVex.MathLib.Filters.FIRFilter",
   "MelraVex.MathLib.Filters.IIRFilter",
   "MelraVex.MathLib.Filters.SequencePredictorAverage",
   "MelraVex.MathLib.Filters.SequencePredictorZero",
   "MelraVex.MathLib.Filters.SimpleFilters",
   "MelraVex.MathLib.Filters.StageFilter"}; }
   
   /// <summary>
   /// Always reports the same enum member, which identifies this assembly's tests as the functional
   /// kind.
   /// </summary>
   public static AutoTestDLLType Type() { return AutoTestDLLType._FunctionalTestLIb; }
   
   /// <summary>
   /// Runs every check in a fixed order and appends to the caller's list, so the list must be
   /// non-null on entry. A check that fails adds its message and the run continues with the next
   /// check. The result is true only when no check of this run added a failure message; the
   /// "test called" and overload lines each check also appends do not count.
   /// </summary>
   public static Boolean ExecuteAutoTest(ref List<String> autoTestResult) {
      // Remembering the entry count lets the final scan skip whatever the caller already had in
      // the list. For example, if it held 4 lines and the run adds 260, only those 260 are judged.
      int startCount = autoTestResult.Count;
      // The return values of the checks are discarded here; the overall verdict comes only from
      // the strings they append.
      testGetSubstituteParams_1__Filter_Designing(ref autoTestResult);
      testGetSubstituteParams_2__Filter_Designing(ref autoTestResult);
      testGetAFC__Filter_Designing(ref autoTestResult);
      testZTramsformToCoefficients__Filter_Designing(ref autoTestResult);
      testPrototypeToZTramsform__Filter_Designing(ref autoTestResult);
      testPrototype_SqrAFC_Arg__ButterworthIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_Arg__ButterworthIIRF_Designing(ref autoTestResult);
      testPrototype_TransferFunction__ButterworthIIRF_Designing(ref autoTestResult);
      testZTransform__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_1_Standard__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_2_Standard__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_3_Reject_Standard__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_1__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_2__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients_3_Reject__ButterworthIIRF_Designing(ref autoTestResult);
      testGetCoefficients__ButterworthIIRF_Designing(ref autoTestResult);
      testGetParams_1__ButterworthIIRF_Designing(ref autoTestResult);
      testGetParams_2__ButterworthIIRF_Designing(ref autoTestResult);
      testPrototype_SqrAFC_Arg__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_Arg__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_TransferFunction__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_SqrAFC_Value__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_Value__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_SqrAFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_EpsilonToRippleSwing__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_SqrAFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_RippleSwingToEpsilon__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_RippleArgMax__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_RippleArgMin__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_SqrAFC_Args__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_AFC_Args__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_FirstKind_Poles__ChebyshevIIRF_Designing(ref autoTestResult);
      testPrototype_SecondKind_PolesAndZeroes__ChebyshevIIRF_Designing(ref autoTestResult);
      testZTransform__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetParams_1__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetParams_2__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetCoefficients_1_Standard__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetCoefficients_2_Standard__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetCoefficients_1__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetCoefficients_2__ChebyshevIIRF_Designing(ref autoTestResult);
      testGetCoefficients__ChebyshevIIRF_Designing(ref autoTestResult);
      testComplete__DelayLine(ref autoTestResult);
      testReset__DelayLine(ref autoTestResult);
      testDoFilterDirect__DelayLine(ref autoTestResult);
      testDoFilter__DelayLine(ref autoTestResult);
      testDoFilterOne__DelayLine(ref autoTestResult);
      testComplete__DeviceNoiseFilter(ref autoTestResult);
      testReset__DeviceNoiseFilter(ref autoTestResult);
      testDoFilter__DeviceNoiseFilter(ref autoTestResult);
      testDoFilterOne__DeviceNoiseFilter(ref autoTestResult);
      testDoFilterDirect__DeviceNoiseFilter(ref autoTestResult);
      testComplete__FIRFilter(ref autoTestResult);
      testReset__FIRFilter(ref autoTestResult);
      testGetCoefficients__FIRFilter(ref autoTestResult);
      testDoFilterDirect__FIRFilter(ref autoTestResult);
      testDoFilter__FIRFilter(ref autoTestResult);
      testDoFilterOne__FIRFilter(ref autoTestResult);
      testComplete__IIRFilter(ref autoTestResult);
      testReset__IIRFilter(ref autoTestResult);
      testSolveDelayLine__IIRFilter(ref autoTestResult);
      testGetTaps__IIRFilter(ref autoTestResult);
      testDoFilterDirect__IIRFilter(ref autoTestResult);
      testDoFilter__IIRFilter(ref autoTestResult);
      testDoFilterOne__IIRFilter(ref autoTestResult);
      testComplete__StageFilter(ref autoTestResult);
      testReset__StageFilter(ref autoTestResult);
      testDownFactorHandler__StageFilter(ref autoTestResult);
      testDelaysHandler__StageFilter(ref autoTestResult);
      testAdd__StageFilter(ref autoTestResult);
      testClear__StageFilter(ref autoTestResult);
      testContains__StageFilter(ref autoTestResult);
      testCopyTo__StageFilter(ref autoTestResult);
      testRemove__StageFilter(ref autoTestResult);
      testGetEnumerator__StageFilter(ref autoTestResult);
      testIndexOf__StageFilter(ref autoTestResult);
      testInsert__StageFilter(ref autoTestResult);
      testRemoveAt__StageFilter(ref autoTestResult);
      testDoFilterDirect__StageFilter(ref autoTestResult);
      testDoFilter__StageFilter(ref autoTestResult);
      testDoFilterOne__StageFilter(ref autoTestResult);
      testComplete__IIRFilterButterworth(ref autoTestResult);
      testReset__IIRFilterButterworth(ref autoTestResult);
      testSolveDelayLine__IIRFilterButterworth(ref autoTestResult);
      testGetTaps__IIRFilterButterworth(ref autoTestResult);
      testDoFilterDirect__IIRFilterButterworth(ref autoTestResult);
      testDoFilter__IIRFilterButterworth(ref autoTestResult);
      testDoFilterOne__IIRFilterButterworth(ref autoTestResult);
      testComplete__IIRFilterFirstOrder(ref autoTestResult);
      testReset__IIRFilterFirstOrder(ref autoTestResult);
      testSolveDelayLine__IIRFilterFirstOrder(ref autoTestResult);
      testGetTaps__IIRFilterFirstOrder(ref autoTestResult);
      testDoFilterDirect__IIRFilterFirstOrder(ref autoTestResult);
      testDoFilter__IIRFilterFirstOrder(ref autoTestResult);
      testDoFilterOne__IIRFilterFirstOrder(ref autoTestResult);
      testComplete__IIRFilterRejector(ref autoTestResult);
      testReset__IIRFilterRejector(ref autoTestResult);
      testSolveDelayLine__IIRFilterRejector(ref autoTestResult);
      testGetTaps__IIRFilterRejector(ref autoTestResult);
      testDoFilterDirect__IIRFilterRejector(ref autoTestResult);
      testDoFilter__IIRFilterRejector(ref autoTestResult);
      testDoFilterOne__IIRFilterRejector(ref autoTestResult);
      testComplete__IIRFilterCompensating(ref autoTestResult);
      testReset__IIRFilterCompensating(ref autoTestResult);
      testSolveDelayLine__IIRFilterCompensating(ref autoTestResult);
      testGetTaps__IIRFilterCompensating(ref autoTestResult);
      testDoFilterDirect__IIRFilterCompensating(ref autoTestResult);
      testDoFilter__IIRFilterCompensating(ref autoTestResult);
      testDoFilterOne__IIRFilterCompensating(ref autoTestResult);
      testSetSequence__SequencePredictorAverage(ref autoTestResult);
      testExtrapolate__SequencePredictorAverage(ref autoTestResult);
      testSetSequence__SequencePredictorZero(ref autoTestResult);
      testExtrapolate__SequencePredictorZero(ref autoTestResult);
      testFiltration1HF__SimpleFilters(ref autoTestResult);
      testFiltration1LF__SimpleFilters(ref autoTestResult);
      testFiltration1Band__SimpleFilters(ref autoTestResult);
      testFiltration1Reject__SimpleFilters(ref autoTestResult);
      testSmooth3_IPP__SimpleFilters(ref autoTestResult);
      // GetRange takes the slice appended by this run, and Exists looks for any line ending in
      // neither marker suffix; every such line is a failure message, so the method returns true
      // only when none exists. An empty slice also yields true.
      return !autoTestResult.GetRange(startCount, autoTestResult.Count - startCount).Exists(s => !s.EndsWith(" test called") && !s.EndsWith(" overloads"));
   }
      
   /// <summary>
   /// Checks both overloads of GetSubstituteParams_1: two single-cutoff cases (LF, HF), then two
   /// band-edge cases (Band, Reject). The return value 2 matches the overload count written in the
   /// second marker line.
   /// </summary>
   public static int testGetSubstituteParams_1__Filter_Designing(ref List<String> autoTestResult) {
      autoTestResult.Add("GetSubstituteParams_1__Filter_Designing test called");
      autoTestResult.Add("GetSubstituteParams_1__Filter_Designing 2 overloads");
      // The tolerance is in percent, because each error below is a relative difference multiplied
      // by 100. Against the LF gamma of about 6.3138, it allows an absolute error of only about
      // 6.3e-7.
      const double eps = 1E-5;
      
      // Each case sets its inputs, clears the ref outputs and sets its expected values, then makes
      // one call inside its own try block.
      FilterType type = FilterType.LF;
      double analogCutoffFrequency_ = 1.0;
      double cutoffFrequency_ = 0.05;
      double alpha = 0.0;
      double gamma = 0.0;
      double s_alpha = 1.0;
      double s_gamma = 6.313751514675044;
      try {
         Filter_Designing.GetSubstituteParams_1(type, analogCutoffFrequency_, cutoffFrequency_, ref alpha, ref gamma);
         // Both outputs must be within tolerance. A miss raises an exception on purpose, so that
         // calculation errors and exceptions from the call itself go through the same catch and
         // reporting path.
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         // The message names the overload signature and the case number and carries the exception
         // text. Because it does not end in either marker suffix, ExecuteAutoTest counts it as a
         // failure.
         autoTestResult.Add(String.Format("GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequency, ref double alpha, ref double gamma) in test #1 ({0})", e.Message));
      }
      
      // HF keeps the LF inputs, so only the type changes. The expected gamma is the reciprocal of
      // the LF one: 6.3137515 × 0.1583844 ≈ 1, while alpha stays 1.0.
      type = FilterType.HF;
      analogCutoffFrequency_ = 1.0;
      cutoffFrequency_ = 0.05;
      // Clearing alpha and gamma before every call means that a call leaving them unassigned is
      // compared with zero, not with the previous case's results.
      alpha = 0.0;
      gamma = 0.0;
      s_alpha = 1.0;
      s_gamma = 0.15838444032453627;
      try {
         Filter_Designing.GetSubstituteParams_1(type, analogCutoffFrequency_, cutoffFrequency_, ref alpha, ref gamma);
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         autoTestResult.Add(String.Format("GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequency, ref double alpha, ref double gamma) in test #2 ({0})", e.Message));
      }
      
      // Two cutoff frequencies select the five-argument overload. Case numbering restarts at #1
      // here because the numbers count cases per overload.
      type = FilterType.Band;
      analogCutoffFrequency_ = 1.0;
      double analogCutoffFrequencyL_ = 0.05;
      double analogCutoffFrequencyH_ = 0.1;
      alpha = 0.0;
      gamma = 0.0;
      // Band and Reject expect the same alpha for the same edges. Their expected gammas repeat the
      // LF and HF values from the first two cases.
      s_alpha = 0.9021130325903072;
      s_gamma = 6.313751514675044;
      try {
         // The reported signature calls the fourth and fifth arguments cutoffFrequencyL and
         // cutoffFrequencyH; these variables hold the lower and upper values, 0.05 and 0.1.
         Filter_Designing.GetSubstituteParams_1(type, analogCutoffFrequency_, analogCutoffFrequencyL_, analogCutoffFrequencyH_, ref alpha, ref gamma);
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         autoTestResult.Add(String.Format("GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequencyL, double cutoffFrequencyH, ref double alpha, ref double gamma) in test #1 ({0})", e.Message));
      }
      
      // Reject reuses the Band inputs exactly, so any difference in output comes from the type
      // argument alone.
      type = FilterType.Reject;
      analogCutoffFrequency_ = 1.0;
      analogCutoffFrequencyL_ = 0.05;
      analogCutoffFrequencyH_ = 0.1;
      alpha = 0.0;
      gamma = 0.0;
      s_alpha = 0.9021130325903072;
      s_gamma = 0.15838444032453627;
      try {
         Filter_Designing.GetSubstituteParams_1(type, analogCutoffFrequency_, analogCutoffFrequencyL_, analogCutoffFrequencyH_, ref alpha, ref gamma);
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         autoTestResult.Add(String.Format("GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequencyL, double cutoffFrequencyH, ref double alpha, ref double gamma) in test #2 ({0})", e.Message));
      }
      
      // The returned count describes the overloads covered, not how many cases passed.
      return 2;
   }
   
   /// <summary>
   /// Checks the single GetSubstituteParams_2 overload, which takes a centre frequency and a
   /// bandwidth instead of two edges. It uses the Band and Reject types and the same percent
   /// tolerance and reporting scheme as the check above.
   /// </summary>
   public static int testGetSubstituteParams_2__Filter_Designing(ref List<String> autoTestResult) {
      autoTestResult.Add("GetSubstituteParams_2__Filter_Designing test called");
      autoTestResult.Add("GetSubstituteParams_2__Filter_Designing 1 overloads");
      const double eps = 1E-5;
      
      FilterType type = FilterType.Band;
      double analogCutoffFrequency_ = 1.0;
      // Passed as the centre-frequency argument, with analogBandWidth_ as the bandwidth, following
      // the signature quoted in the failure messages.
      double analogCutoffFrequency_0 = 0.05;
      double analogBandWidth_ = 0.1;
      double alpha = 0.0;
      double gamma = 0.0;
      // Band and Reject share this alpha. Their expected gammas are reciprocals of each other:
      // 3.0776835 × 0.3249197 ≈ 1.
      double s_alpha = 0.9510565162951536;
      double s_gamma = 3.077683537175254;
      try {
         // Both ref outputs are read only after the call returns; if the call throws, the catch
         // records the exception text under this case number.
         Filter_Designing.GetSubstituteParams_2(type, analogCutoffFrequency_, analogCutoffFrequency_0, analogBandWidth_, ref alpha, ref gamma);
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         autoTestResult.Add(String.Format("GetSubstituteParams_2(FilterType type, double analogCutoffFrequency, double centerFrequency, double bandWidth, ref double alpha, ref double gamma) in test #1 ({0})", e.Message));
      }
      
      type = FilterType.Reject;
      analogCutoffFrequency_ = 1.0;
      analogCutoffFrequency_0 = 0.05;
      analogBandWidth_ = 0.1;
      alpha = 0.0;
      gamma = 0.0;
      s_alpha = 0.9510565162951536;
      // Only gamma changes from the Band case; the inputs and the expected alpha are repeated
      // unchanged.
      s_gamma = 0.3249196962329063;
      try {
         Filter_Designing.GetSubstituteParams_2(type, analogCutoffFrequency_, analogCutoffFrequency_0, analogBandWidth_, ref alpha, ref gamma);
         if ((Math.Abs((alpha-s_alpha)/s_alpha*100)>eps)||(Math.Abs((gamma-s_gamma)/s_gamma*100)>eps)) throw new Exception("Error in calculations!");
      } catch (Exception e) {
         autoTestResult.Add(String.Format("GetSubstituteParams_2(FilterType type, double analogCutoffFrequency, double centerFrequency, double bandWidth, ref double alpha, ref double gamma) in test #2 ({0})", e.Message));
      }
      
      // Matches the "1 overloads" marker; ExecuteAutoTest ignores this value.
      return 1;
   }
}
}

/*
 * Cross-checks filter design code by building each result in two ways and recording any mismatch
 * as text. testPrototypeToZTramsform__Filter_Designing sets up eight Butterworth and eight
 * Chebyshev cases. Each case gets parameters from GetParams_1, a direct design from ZTransform,
 * and an analog prototype. Sixteen try blocks then convert each prototype with
 * Filter_Designing.PrototypeToZTramsform, using the stored Alpha and Gamma, and compare the
 * coefficients by relative error in percent. testPrototype_SqrAFC_Arg__ButterworthIIRF_Designing
 * compares two results of Prototype_SqrAFC_Arg with fixed expected numbers. Both methods share no
 * fields, need no call order, and only append to the caller's list: two header lines first, then
 * one line per failed check.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Автоматическое тестирование подлежащих тестированию функций в простраве имен "Filters"
    /// </summary>
    public static partial class AutoTest
    {

        /// <summary>
        /// Runs sixteen cross-checks: each filter is designed directly with ZTransform, and again
        /// by passing its analog prototype, type, Alpha and Gamma to
        /// Filter_Designing.PrototypeToZTramsform. Every mismatch or exception inside a check adds
        /// one line to autoTestResult, and the method still goes on to the next check. Exceptions
        /// thrown while building the designs are not caught here and leave the method. The return
        /// value is always 1, so callers must read the list to learn the outcome.
        /// </summary>
        public static int testPrototypeToZTramsform__Filter_Designing(ref List<String> autoTestResult)
        {
            // The first header entry goes in before any design is built. A caller can see that the
            // method was entered even if one of the design calls below throws and leaves the
            // method early.
            autoTestResult.Add("PrototypeToZTramsform__Filter_Designing test called");

            // The second header entry names a single overload. Each of the sixteen checks below
            // calls PrototypeToZTramsform with the same four arguments: prototype, filter type,
            // Alpha and Gamma.
            autoTestResult.Add("PrototypeToZTramsform__Filter_Designing 1 overloads");
            // The tolerance is in percent, because each relative error is multiplied by 100.0
            // before the comparison. So 0.00001 percent allows a relative difference of 1e-7 per
            // coefficient.
            double precIIRF = 0.00001;
            // This level, about 0.7071, is passed to every GetParams_1 call below. Changing it
            // changes both designs of a case together, so the cross-check alone will not notice
            // the change.
            double zero_level = 1 / Math.Sqrt(2);

            // Case LF_1 is a Butterworth low-pass design. Check #1 reads it. Every case keeps its
            // own set of variables, so each check touches only its own prototype, parameters and
            // reference design.
            FilterType Flt_test_Butterworth_LF_1 = FilterType.LF;
            // Each of the eight Butterworth cases passes 1 here. The value goes only to
            // GetParams_1. Prototype_TransferFunction never receives it.
            int N_total_test_Butterworth_LF_1 = 1; /*the total order of IIR-filter*/
            // The sampling rate is 10 kHz, so the 3 kHz cutoff lies below the 5 kHz half-rate.
            double SamplingFreq_Hz_test_Butterworth_LF_1 = 10e3;    /*reference frequency*/
            // The cutoff goes only to GetParams_1. The prototype call below takes just the order,
            // so the frequency can reach the conversion only through the Alpha and Gamma that
            // GetParams_1 returns.
            double FroundFreq_Hz_test_Butterworth_LF_1 = 3e3;       /*rounding frequency*/
            // The same order, 3, goes to both Prototype_TransferFunction and GetParams_1. This way
            // the prototype and the direct design start from one order.
            int N_test_Butterworth_LF_1 = 3; /*order of butterworth low-pass filter*/

            // For low-pass and high-pass cases, the prototype is built from the requested order
            // before GetParams_1 is called.
            FractionallyRationalFunction prototype_test_Butterworth_LF_1 = ButterworthIIRF_Designing.Prototype_TransferFunction(N_test_Butterworth_LF_1);
            // The arguments are type, order, total order, sampling rate, cutoff and level, in that
            // order. The returned object serves twice: ZTransform builds the reference from it on
            // the next line, and check #1 later takes its Alpha and Gamma for the conversion.
            ButterworthIIRF_Params parameters_test_Butterworth_LF_1 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_LF_1, N_test_Butterworth_LF_1, N_total_test_Butterworth_LF_1, SamplingFreq_Hz_test_Butterworth_LF_1, FroundFreq_Hz_test_Butterworth_LF_1, zero_level);
            // The reference design is built here, outside any try block, so an exception in
            // ZTransform is not recorded as a check failure. Check #1 reads its numerator and
            // denominator coefficients.
            FractionallyRationalFunction resK_z_test_Butterworth_LF_1 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_LF_1);

            // Case HF_1 repeats LF_1 with the high-pass type. Sampling rate, cutoff, order and
            // level are unchanged, so checks #1 and #2 differ only in type.
            FilterType Flt_test_Butterworth_HF_1 = FilterType.HF;
            int N_total_test_Butterworth_HF_1 = 1; /*the total order of IIR-filter*/
            // The 10 kHz sampling rate and 3 kHz cutoff are the same as in LF_1.
            double SamplingFreq_Hz_test_Butterworth_HF_1 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Butterworth_HF_1 = 3e3;       /*rounding frequency*/
            // The order, 3, is the same as in LF_1.
            int N_test_Butterworth_HF_1 = 3; /*order of butterworth low-pass filter*/

            // The prototype comes from the same call with the same order as in LF_1. The high-pass
            // choice reaches the conversion only through Flt_test_Butterworth_HF_1 and the
            // parameters from the next line.
            FractionallyRationalFunction prototype_test_Butterworth_HF_1 = ButterworthIIRF_Designing.Prototype_TransferFunction(N_test_Butterworth_HF_1);
            // For the high-pass type, GetParams_1 returns the Alpha and Gamma that check #2 passes
            // to the conversion.
            ButterworthIIRF_Params parameters_test_Butterworth_HF_1 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_HF_1, N_test_Butterworth_HF_1, N_total_test_Butterworth_HF_1, SamplingFreq_Hz_test_Butterworth_HF_1, FroundFreq_Hz_test_Butterworth_HF_1, zero_level);
            // This is the reference for check #2. It is built before any comparison runs, like
            // every other reference in this method.
            FractionallyRationalFunction resK_z_test_Butterworth_HF_1 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_HF_1);


            // Case LF_3 changes only the order, to 7, compared with LF_1. Check #3 reads it.
            FilterType Flt_test_Butterworth_LF_3 = FilterType.LF;
            int N_total_test_Butterworth_LF_3 = 1; /*the total order of IIR-filter*/
            double SamplingFreq_Hz_test_Butterworth_LF_3 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Butterworth_LF_3 = 3e3;       /*rounding frequency*/
            // Order 7 is the only input that differs from case LF_1.
            int N_test_Butterworth_LF_3 = 7; /*order of butterworth low-pass filter*/

            // For low-pass cases the prototype order is the requested order itself, as in LF_1.
            FractionallyRationalFunction prototype_test_Butterworth_LF_3 = ButterworthIIRF_Designing.Prototype_TransferFunction(N_test_Butterworth_LF_3);
            // GetParams_1 receives the same order 7 as the prototype above, so both paths work
            // from one order.
            ButterworthIIRF_Params parameters_test_Butterworth_LF_3 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_LF_3, N_test_Butterworth_LF_3, N_total_test_Butterworth_LF_3, SamplingFreq_Hz_test_Butterworth_LF_3, FroundFreq_Hz_test_Butterworth_LF_3, zero_level);
            // This is the reference for check #3.
            FractionallyRationalFunction resK_z_test_Butterworth_LF_3 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_LF_3);

            // Case HF_3 is the high-pass design of order 7, matching LF_3 except for the type.
            // Check #4 reads it.
            FilterType Flt_test_Butterworth_HF_3 = FilterType.HF;
            int N_total_test_Butterworth_HF_3 = 1; /*the total order of IIR-filter*/
            double SamplingFreq_Hz_test_Butterworth_HF_3 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Butterworth_HF_3 = 3e3;       /*rounding frequency*/
            // The order, 7, is the same as in LF_3.
            int N_test_Butterworth_HF_3 = 7; /*order of butterworth low-pass filter*/

            // The prototype comes from the same call and order as in LF_3. The high-pass type is
            // passed separately to the conversion.
            FractionallyRationalFunction prototype_test_Butterworth_HF_3 = ButterworthIIRF_Designing.Prototype_TransferFunction(N_test_Butterworth_HF_3);
            // This call returns the Alpha and Gamma that check #4 uses.
            ButterworthIIRF_Params parameters_test_Butterworth_HF_3 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_HF_3, N_test_Butterworth_HF_3, N_total_test_Butterworth_HF_3, SamplingFreq_Hz_test_Butterworth_HF_3, FroundFreq_Hz_test_Butterworth_HF_3, zero_level);
            // This is the reference for check #4.
            FractionallyRationalFunction resK_z_test_Butterworth_HF_3 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_HF_3);

            // Case Band_4 is the Butterworth band-pass design. Check #5 reads it. From here on,
            // the Butterworth cases use the GetParams_1 overload that takes two edge frequencies.
            FilterType Flt_test_Butterworth_Band_4 = FilterType.Band;
            // The total order is 1, as in the low- and high-pass cases.
            int N_total_test_Butterworth_Band_4 = 1; /*the total order of IIR-filter*/
            // The sampling rate is the same 10 kHz as in the other cases.
            double SamplingFreq_Hz_test_Butterworth_Band_4 = 10e3;    /*reference frequency*/
            // The band edges of 1 kHz and 4 kHz both lie below the 5 kHz half-rate, and the lower
            // edge is given first.
            double FroundFreq_1_Hz_test_Butterworth_Band_4 = 1e3;       /*first (lower) rounding frequency*/
            // The two edges are passed in this order, the lower one first, to the GetParams_1 call
            // below.
            double FroundFreq_2_Hz_test_Butterworth_Band_4 = 4e3;       /*second (upper) rounding frequency*/
            // This requested order goes only to GetParams_1. The prototype order is read back from
            // the returned parameters, so it can differ from 3 if GetParams_1 stores a different
            // N.
            int N_test_Butterworth_Band_4 = 3;                      /*order of butterworth band pass filter*/

            // The band overload puts both edges between the sampling rate and the level. Its
            // result must exist before the prototype line below reads N from it.
            ButterworthIIRF_Params parameters_test_Butterworth_Band_4 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_Band_4, N_test_Butterworth_Band_4, N_total_test_Butterworth_Band_4, SamplingFreq_Hz_test_Butterworth_Band_4, FroundFreq_1_Hz_test_Butterworth_Band_4, FroundFreq_2_Hz_test_Butterworth_Band_4, zero_level);
            // For band cases, the prototype order is read back from the parameters returned by
            // GetParams_1, not from the requested order. This keeps the prototype matched to the
            // design that ZTransform uses, so this line must come after GetParams_1.
            FractionallyRationalFunction prototype_test_Butterworth_Band_4 = ButterworthIIRF_Designing.Prototype_TransferFunction(parameters_test_Butterworth_Band_4.N);
            // This is the reference for check #5. It uses the same parameters whose N sized the
            // prototype above.
            FractionallyRationalFunction resK_z_test_Butterworth_Band_4 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_Band_4);

            // Case Reject_5 uses the inputs of Band_4 with the band-stop type. Check #6 reads it.
            FilterType Flt_test_Butterworth_Reject_5 = FilterType.Reject;
            int N_total_test_Butterworth_Reject_5 = 1; /*the total order of IIR-filter*/
            double SamplingFreq_Hz_test_Butterworth_Reject_5 = 10e3;    /*reference frequency*/
            // The lower edge is 1 kHz, as in Band_4.
            double FroundFreq_1_Hz_test_Butterworth_Reject_5 = 1e3;       /*first (lower) rounding frequency*/
            // The upper edge is 4 kHz, as in Band_4.
            double FroundFreq_2_Hz_test_Butterworth_Reject_5 = 4e3;       /*second (upper) rounding frequency*/
            // The order, 3, goes only to GetParams_1. The prototype below takes N from the result.
            int N_test_Butterworth_Reject_5 = 3;                      /*order of butterworth band pass filter*/

            // The band-stop type selects its own Alpha and Gamma through this same two-edge
            // overload.
            ButterworthIIRF_Params parameters_test_Butterworth_Reject_5 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_Reject_5, N_test_Butterworth_Reject_5, N_total_test_Butterworth_Reject_5, SamplingFreq_Hz_test_Butterworth_Reject_5, FroundFreq_1_Hz_test_Butterworth_Reject_5, FroundFreq_2_Hz_test_Butterworth_Reject_5, zero_level);
            // As in the band-pass case, the prototype order comes from the returned N, so this
            // line must follow GetParams_1.
            FractionallyRationalFunction prototype_test_Butterworth_Reject_5 = ButterworthIIRF_Designing.Prototype_TransferFunction(parameters_test_Butterworth_Reject_5.N);
            // This is the reference for check #6.
            FractionallyRationalFunction resK_z_test_Butterworth_Reject_5 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_Reject_5);

            // Case Band_6 is the band-pass design of order 7 with the 1 kHz and 4 kHz edges. Check
            // #7 reads it.
            FilterType Flt_test_Butterworth_Band_6 = FilterType.Band;
            int N_total_test_Butterworth_Band_6 = 1; /*the total order of IIR-filter*/
            double SamplingFreq_Hz_test_Butterworth_Band_6 = 10e3;    /*reference frequency*/
            double FroundFreq_1_Hz_test_Butterworth_Band_6 = 1e3;       /*first (lower) rounding frequency*/
            double FroundFreq_2_Hz_test_Butterworth_Band_6 = 4e3;       /*second (upper) rounding frequency*/
            // Order 7 is the only input that differs from Band_4.
            int N_test_Butterworth_Band_6 = 7;                      /*order of butterworth band pass filter*/

            // This two-edge overload is called the same way as in Band_4.
            ButterworthIIRF_Params parameters_test_Butterworth_Band_6 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_Band_6, N_test_Butterworth_Band_6, N_total_test_Butterworth_Band_6, SamplingFreq_Hz_test_Butterworth_Band_6, FroundFreq_1_Hz_test_Butterworth_Band_6, FroundFreq_2_Hz_test_Butterworth_Band_6, zero_level);
            // The prototype order is read from the returned parameters, after GetParams_1.
            FractionallyRationalFunction prototype_test_Butterworth_Band_6 = ButterworthIIRF_Designing.Prototype_TransferFunction(parameters_test_Butterworth_Band_6.N);
            // This is the reference for check #7.
            FractionallyRationalFunction resK_z_test_Butterworth_Band_6 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_Band_6);

            // Case Reject_7 is the band-stop design of order 7. Check #8 reads it, and it is the
            // last Butterworth case.
            FilterType Flt_test_Butterworth_Reject_7 = FilterType.Reject;
            int N_total_test_Butterworth_Reject_7 = 1; /*the total order of IIR-filter*/
            double SamplingFreq_Hz_test_Butterworth_Reject_7 = 10e3;    /*reference frequency*/
            double FroundFreq_1_Hz_test_Butterworth_Reject_7 = 1e3;       /*first (lower) rounding frequency*/
            double FroundFreq_2_Hz_test_Butterworth_Reject_7 = 4e3;       /*second (upper) rounding frequency*/
            // Order 7 is the only input that differs from Reject_5.
            int N_test_Butterworth_Reject_7 = 7;                      /*order of butterworth band pass filter*/

            // This two-edge overload is called as in Reject_5, now with order 7.
            ButterworthIIRF_Params parameters_test_Butterworth_Reject_7 = ButterworthIIRF_Designing.GetParams_1(Flt_test_Butterworth_Reject_7, N_test_Butterworth_Reject_7, N_total_test_Butterworth_Reject_7, SamplingFreq_Hz_test_Butterworth_Reject_7, FroundFreq_1_Hz_test_Butterworth_Reject_7, FroundFreq_2_Hz_test_Butterworth_Reject_7, zero_level);
            // The prototype order comes from the returned N, so this line must follow GetParams_1.
            FractionallyRationalFunction prototype_test_Butterworth_Reject_7 = ButterworthIIRF_Designing.Prototype_TransferFunction(parameters_test_Butterworth_Reject_7.N);
            // This is the reference for check #8, the last Butterworth reference.
            FractionallyRationalFunction resK_z_test_Butterworth_Reject_7 = ButterworthIIRF_Designing.ZTransform(parameters_test_Butterworth_Reject_7);





            // This is the Chebyshev kind, 1 or 2, not a filter order. It goes both to the epsilon
            // helper and to the prototype.
            int N_total_test_Chebyshev_LF_test_1 = 1; /*kind of Chebyshev filter*/
            // All eight Chebyshev variables carry LF in their names whatever their type. The
            // FilterType variable on each case's second line selects low-pass, high-pass,
            // band-pass or band-stop.
            FilterType FlttestChebyshevLF1 = FilterType.LF;
            // The total order is separate from the kind above. It is 1 in each Chebyshev case and
            // goes only to GetParams_1.
            int N_total_order_test_Chebyshev_LF_1 = 1; /*the total order of IIR-filter*/
            // Order 3 goes to both the prototype and GetParams_1 in this low-pass case.
            int N_test_Chebyshev_LF_1 = 3; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_1 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Chebyshev_LF_1 = 3e3;       /*rounding frequency*/
            // Each of the eight Chebyshev cases uses this same swing of 0.25. Only kind, type and
            // order vary between them.
            double testChebyshev1_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // This epsilon comes from the kind and the 0.25 swing, and it feeds GetParams_1. Cases
            // 1 to 4 give the prototype the swing value itself, while cases 5 to 8 pass
            // parameters.Epsilon.
            double testCheb1_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_1, testChebyshev1_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // For Chebyshev low- and high-pass cases, the prototype is built before GetParams_1
            // from the kind, order and swing declared above. It does not depend on the returned
            // parameters.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_1 = ChebyshevIIRF_Designing.Prototype_TransferFunction(N_total_test_Chebyshev_LF_test_1, N_test_Chebyshev_LF_1, testChebyshev1_swingSqrAFC);
            // The argument order is kind, type, order, total order, epsilon, sampling rate, cutoff
            // and level. The kind comes first, unlike the Butterworth GetParams_1.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_1 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_1, FlttestChebyshevLF1, N_test_Chebyshev_LF_1, N_total_order_test_Chebyshev_LF_1, testCheb1_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_1, FroundFreq_Hz_test_Chebyshev_LF_1, zero_level);
            // This is the reference for check #9.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_1 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_1);

            // Chebyshev case 2 is kind 1, high-pass, order 3. Check #10 reads it.
            int N_total_test_Chebyshev_LF_test_2 = 1; /*kind of Chebyshev filter*/
            // The type is high-pass, even though the variable name says LF.
            FilterType FlttestChebyshevLF2 = FilterType.HF;
            int N_total_order_test_Chebyshev_LF_2 = 1; /*the total order of IIR-filter*/
            int N_test_Chebyshev_LF_2 = 3; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_2 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Chebyshev_LF_2 = 3e3;       /*rounding frequency*/
            double testChebyshev2_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // Same kind and swing as case 1, so this epsilon is computed from the same inputs.
            double testCheb2_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_2, testChebyshev2_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The prototype is built from the declared kind, order and swing, as in case 1.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_2 = ChebyshevIIRF_Designing.Prototype_TransferFunction(N_total_test_Chebyshev_LF_test_2, N_test_Chebyshev_LF_2, testChebyshev2_swingSqrAFC);
            // For the high-pass type, GetParams_1 returns the Alpha and Gamma used in check #10.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_2 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_2, FlttestChebyshevLF2, N_test_Chebyshev_LF_2, N_total_order_test_Chebyshev_LF_2, testCheb2_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_2, FroundFreq_Hz_test_Chebyshev_LF_2, zero_level);
            // This is the reference for check #10.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_2 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_2);

            // Chebyshev case 3 switches to kind 2, low-pass, with order 5. Check #11 reads it.
            int N_total_test_Chebyshev_LF_test_3 = 2; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF3 = FilterType.LF;
            int N_total_order_test_Chebyshev_LF_3 = 1; /*the total order of IIR-filter*/
            // Order 5 is used only by the kind 2 low- and high-pass cases.
            int N_test_Chebyshev_LF_3 = 5; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_3 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Chebyshev_LF_3 = 3e3;       /*rounding frequency*/
            double testChebyshev3_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // The kind, now 2, is passed here together with the same 0.25 swing. The epsilon for
            // this case therefore comes from a different kind argument than in cases 1 and 2.
            double testCheb3_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_3, testChebyshev3_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The kind 2 prototype is built from the declared kind, order 5 and the swing.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_3 = ChebyshevIIRF_Designing.Prototype_TransferFunction(N_total_test_Chebyshev_LF_test_3, N_test_Chebyshev_LF_3, testChebyshev3_swingSqrAFC);
            // The epsilon from kind 2 feeds GetParams_1 here.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_3 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_3, FlttestChebyshevLF3, N_test_Chebyshev_LF_3, N_total_order_test_Chebyshev_LF_3, testCheb3_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_3, FroundFreq_Hz_test_Chebyshev_LF_3, zero_level);
            // This is the reference for check #11.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_3 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_3);

            // Chebyshev case 4 is kind 2, high-pass, order 5. Check #12 reads it.
            int N_total_test_Chebyshev_LF_test_4 = 2; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF4 = FilterType.HF;
            int N_total_order_test_Chebyshev_LF_4 = 1; /*the total order of IIR-filter*/
            int N_test_Chebyshev_LF_4 = 5; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_4 = 10e3;    /*reference frequency*/
            double FroundFreq_Hz_test_Chebyshev_LF_4 = 3e3;       /*rounding frequency*/
            double testChebyshev4_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // The inputs match case 3, so this epsilon is computed from the same kind and swing.
            double testCheb4_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_4, testChebyshev4_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The prototype uses the same kind, order and swing as case 3. The high-pass type
            // reaches the conversion separately.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_4 = ChebyshevIIRF_Designing.Prototype_TransferFunction(N_total_test_Chebyshev_LF_test_4, N_test_Chebyshev_LF_4, testChebyshev4_swingSqrAFC);
            // This call returns the Alpha and Gamma for check #12.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_4 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_4, FlttestChebyshevLF4, N_test_Chebyshev_LF_4, N_total_order_test_Chebyshev_LF_4, testCheb4_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_4, FroundFreq_Hz_test_Chebyshev_LF_4, zero_level);
            // This is the reference for check #12.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_4 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_4);

            // Chebyshev case 5 is kind 1, band-pass, order 3. Check #13 reads it. From here on,
            // the Chebyshev cases use the GetParams_1 overload with two edges.
            int N_total_test_Chebyshev_LF_test_5 = 1; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF5 = FilterType.Band;
            int N_total_order_test_Chebyshev_LF_5 = 1; /*the total order of IIR-filter*/
            int N_test_Chebyshev_LF_5 = 3; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_5 = 10e3;    /*reference frequency*/
            // The lower edge, 1 kHz, comes first, as in the Butterworth band cases.
            double FroundFreq_1_Hz_test_Chebyshev_LF_5 = 1e3;       /*rounding frequency*/
            // The upper edge, 4 kHz, comes second.
            double FroundFreq_2_Hz_test_Chebyshev_LF_5 = 4e3;       /*rounding frequency*/
            double testChebyshev5_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // This epsilon goes to GetParams_1 only. The prototype for this case reads Epsilon
            // back from the returned parameters.
            double testCheb5_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_5, testChebyshev5_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The two edges sit between the sampling rate and the level. The result must exist
            // before the prototype line below reads Kind, N and Epsilon from it.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_5 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_5, FlttestChebyshevLF5, N_test_Chebyshev_LF_5, N_total_order_test_Chebyshev_LF_5, testCheb5_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_5, FroundFreq_1_Hz_test_Chebyshev_LF_5, FroundFreq_2_Hz_test_Chebyshev_LF_5, zero_level);
            // Kind, N and Epsilon are taken from the returned parameters, so the prototype matches
            // what ZTransform designs. For that reason this line must come after GetParams_1.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_5 = ChebyshevIIRF_Designing.Prototype_TransferFunction(parameters_test_Chebyshev_LF_5.Kind, parameters_test_Chebyshev_LF_5.N, parameters_test_Chebyshev_LF_5.Epsilon);
            // This is the reference for check #13. It uses the same parameters that supplied the
            // prototype's kind, order and epsilon.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_5 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_5);

            // Chebyshev case 6 is kind 1, band-stop, order 3. Check #14 reads it.
            int N_total_test_Chebyshev_LF_test_6 = 1; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF6 = FilterType.Reject;
            int N_total_order_test_Chebyshev_LF_6 = 1; /*the total order of IIR-filter*/
            int N_test_Chebyshev_LF_6 = 3; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_6 = 10e3;    /*reference frequency*/
            double FroundFreq_1_Hz_test_Chebyshev_LF_6 = 1e3;       /*rounding frequency*/
            double FroundFreq_2_Hz_test_Chebyshev_LF_6 = 4e3;       /*rounding frequency*/
            double testChebyshev6_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // The kind and swing match case 5.
            double testCheb6_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_6, testChebyshev6_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The band-stop type goes through the same two-edge overload as case 5.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_6 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_6, FlttestChebyshevLF6, N_test_Chebyshev_LF_6, N_total_order_test_Chebyshev_LF_6, testCheb6_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_6, FroundFreq_1_Hz_test_Chebyshev_LF_6, FroundFreq_2_Hz_test_Chebyshev_LF_6, zero_level);
            // Kind, N and Epsilon come from the returned parameters, so this line must follow
            // GetParams_1.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_6 = ChebyshevIIRF_Designing.Prototype_TransferFunction(parameters_test_Chebyshev_LF_6.Kind, parameters_test_Chebyshev_LF_6.N, parameters_test_Chebyshev_LF_6.Epsilon);
            // This is the reference for check #14.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_6 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_6);

            // Chebyshev case 7 is kind 2, band-pass, order 7. Check #15 reads it.
            int N_total_test_Chebyshev_LF_test_7 = 2; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF7 = FilterType.Band;
            int N_total_order_test_Chebyshev_LF_7 = 1; /*the total order of IIR-filter*/
            // Order 7 is used only by the kind 2 band cases.
            int N_test_Chebyshev_LF_7 = 7; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_7 = 10e3;    /*reference frequency*/
            double FroundFreq_1_Hz_test_Chebyshev_LF_7 = 1e3;       /*rounding frequency*/
            double FroundFreq_2_Hz_test_Chebyshev_LF_7 = 4e3;       /*rounding frequency*/
            double testChebyshev7_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // This epsilon is computed from kind 2 and the 0.25 swing.
            double testCheb7_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_7, testChebyshev7_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // The two-edge overload is called as in case 5, now with kind 2 and order 7.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_7 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_7, FlttestChebyshevLF7, N_test_Chebyshev_LF_7, N_total_order_test_Chebyshev_LF_7, testCheb7_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_7, FroundFreq_1_Hz_test_Chebyshev_LF_7, FroundFreq_2_Hz_test_Chebyshev_LF_7, zero_level);
            // The prototype takes Kind, N and Epsilon from the result above.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_7 = ChebyshevIIRF_Designing.Prototype_TransferFunction(parameters_test_Chebyshev_LF_7.Kind, parameters_test_Chebyshev_LF_7.N, parameters_test_Chebyshev_LF_7.Epsilon);
            // This is the reference for check #15.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_7 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_7);

            // Chebyshev case 8 is kind 2, band-stop, order 7. Check #16 reads it, and it is the
            // last case.
            int N_total_test_Chebyshev_LF_test_8 = 2; /*kind of Chebyshev filter*/
            FilterType FlttestChebyshevLF8 = FilterType.Reject;
            int N_total_order_test_Chebyshev_LF_8 = 1; /*the total order of IIR-filter*/
            int N_test_Chebyshev_LF_8 = 7; /*order of Chebyshev filter*/
            double SamplingFreq_Hz_test_Chebyshev_LF_8 = 10e3;    /*reference frequency*/
            double FroundFreq_1_Hz_test_Chebyshev_LF_8 = 1e3;       /*rounding frequency*/
            double FroundFreq_2_Hz_test_Chebyshev_LF_8 = 4e3;       /*rounding frequency*/
            double testChebyshev8_swingSqrAFC = 0.25;                  /*ripple swing as argument to sqr AFC of Chebyshev*/

            // The kind and swing match case 7.
            double testCheb8_epsilon = ChebyshevIIRF_Designing.Prototype_AFC_EpsilonToRippleSwing(N_total_test_Chebyshev_LF_test_8, testChebyshev8_swingSqrAFC); /*epsilon of Chebyshev polynominal*/

            // This is the last GetParams_1 call. Its Alpha and Gamma go to check #16.
            ChebyshevIIRF_Params parameters_test_Chebyshev_LF_8 = ChebyshevIIRF_Designing.GetParams_1(N_total_test_Chebyshev_LF_test_8, FlttestChebyshevLF8, N_test_Chebyshev_LF_8, N_total_order_test_Chebyshev_LF_8, testCheb8_epsilon, SamplingFreq_Hz_test_Chebyshev_LF_8, FroundFreq_1_Hz_test_Chebyshev_LF_8, FroundFreq_2_Hz_test_Chebyshev_LF_8, zero_level);
            // The prototype takes Kind, N and Epsilon from the parameters of case 8.
            FractionallyRationalFunction prototype_test_Chebyshev_LF_8 = ChebyshevIIRF_Designing.Prototype_TransferFunction(parameters_test_Chebyshev_LF_8.Kind, parameters_test_Chebyshev_LF_8.N, parameters_test_Chebyshev_LF_8.Epsilon);
            // All sixteen references are built. Everything after this line is a comparison inside
            // its own try block.
            FractionallyRationalFunction resK_z_test_Chebyshev_LF_8 = ChebyshevIIRF_Designing.ZTransform(parameters_test_Chebyshev_LF_8);

            // Check #1 compares Butterworth low-pass of order 3. The first eight checks cover the
            // Butterworth designs in the order they were declared, and their numbers appear in the
            // failure messages.
            try
            {
                // The coefficients from the direct ZTransform design are the reference values.
                double[] numerator = resK_z_test_Butterworth_LF_1.Numerator.GetCoeffs();
                // Coefficients are compared at equal indices. Both designs must therefore list
                // their coefficients in the same order for a match to mean anything.
                double[] denominator = resK_z_test_Butterworth_LF_1.Denominator.GetCoeffs();

                // The conversion receives the low-pass prototype of order 3, the low-pass type,
                // and the Alpha and Gamma that GetParams_1 stored. An exception thrown here is
                // caught below and recorded as failure #1.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_LF_1, Flt_test_Butterworth_LF_1, parameters_test_Butterworth_LF_1.Alpha, parameters_test_Butterworth_LF_1.Gamma);

                // The lengths of these two arrays set the bounds of the two loops below.
                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                // Like the numerator, the denominator of the converted result is read in full
                // before any comparison starts.
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                // The loop runs over the length of the converted result. If the reference array is
                // shorter, the out-of-range exception is caught below and recorded as a failure of
                // this check.
                for (int count = 0; count < testNumerator.Length; count++)
                {
                    // A coefficient is compared only when both values exceed 1e-15 in magnitude.
                    // This avoids dividing by a reference near zero, but it also means a pair
                    // where one side is near zero passes without comparison.
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        // The error is relative to the reference value and expressed in percent.
                        // For example, 1.0 against 1.0000002 gives 2e-5 percent, which exceeds
                        // precIIRF and fails.
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                // The denominator loop runs only when every compared numerator coefficient passed.
                // The first mismatch throws and skips the rest of the try block, so one failure
                // line covers both polynomials.
                for (int count = 0; count < testDenominator.Length; count++)
                {
                    // The same 1e-15 gate applies here. For example, a converted value of 1e-16
                    // against a reference of 0.5 is skipped, not failed.
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        // The difference is divided by the reference denominator coefficient and
                        // scaled to percent. The limit is the same precIIRF as for the numerator.
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // Both a tolerance failure and any exception from the conversion end up here, with
                // the exception message appended.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #1 ({0})", e.Message));
            }

            // Check #2 repeats the steps of check #1 for the high-pass case HF_1.
            try
            {
                // The reference values come from the high-pass design built with ZTransform.
                double[] numerator = resK_z_test_Butterworth_HF_1.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_HF_1.Denominator.GetCoeffs();

                // Only the type and the stored Alpha and Gamma differ from check #1. The prototype
                // was built by the same call.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_HF_1, Flt_test_Butterworth_HF_1, parameters_test_Butterworth_HF_1.Alpha, parameters_test_Butterworth_HF_1.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                // This numerator loop has the same bounds, gate and tolerance as in check #1.
                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                // The denominator loop runs only if the numerator loop did not throw.
                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #2 ties this line to case HF_1. The text in parentheses is the
                // exception message.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #2 ({0})", e.Message));
            }

            // Check #3 covers the low-pass case of order 7.
            try
            {
                double[] numerator = resK_z_test_Butterworth_LF_3.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_LF_3.Denominator.GetCoeffs();

                // The prototype of order 7 is converted with the Alpha and Gamma from case LF_3.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_LF_3, Flt_test_Butterworth_LF_3, parameters_test_Butterworth_LF_3.Alpha, parameters_test_Butterworth_LF_3.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                // With order 7 there may be more coefficients than in check #1. Each one passes
                // through the same gate and percent limit.
                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #3 ties this line to case LF_3.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #3 ({0})", e.Message));
            }

            // Check #4 covers the high-pass case of order 7.
            try
            {
                double[] numerator = resK_z_test_Butterworth_HF_3.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_HF_3.Denominator.GetCoeffs();

                // The high-pass type and the Alpha and Gamma of HF_3 go to the conversion.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_HF_3, Flt_test_Butterworth_HF_3, parameters_test_Butterworth_HF_3.Alpha, parameters_test_Butterworth_HF_3.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #4 ties this line to case HF_3.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #4 ({0})", e.Message));
            }

            // Check #5 compares the Butterworth band-pass design of order 3 with edges at 1 kHz
            // and 4 kHz.
            try
            {
                double[] numerator = resK_z_test_Butterworth_Band_4.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_Band_4.Denominator.GetCoeffs();

                // The prototype here was built from parameters.N of the band design, and the band
                // type selects how the conversion applies Alpha and Gamma.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_Band_4, Flt_test_Butterworth_Band_4, parameters_test_Butterworth_Band_4.Alpha, parameters_test_Butterworth_Band_4.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                // The converted band-pass numerator sets the loop bound. Any extra index beyond
                // the reference array ends in the catch.
                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #5 ties this line to case Band_4.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #5 ({0})", e.Message));
            }

            // Check #6 compares the Butterworth band-stop design with the same edges and order as
            // check #5.
            try
            {
                double[] numerator = resK_z_test_Butterworth_Reject_5.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_Reject_5.Denominator.GetCoeffs();

                // The band-stop prototype, whose order was read from parameters.N, is converted
                // with the Alpha and Gamma of case Reject_5.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_Reject_5, Flt_test_Butterworth_Reject_5, parameters_test_Butterworth_Reject_5.Alpha, parameters_test_Butterworth_Reject_5.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #6 ties this line to case Reject_5.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #6 ({0})", e.Message));
            }

            // Check #7 covers the band-pass case of order 7.
            try
            {
                double[] numerator = resK_z_test_Butterworth_Band_6.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_Band_6.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case Band_6.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_Band_6, Flt_test_Butterworth_Band_6, parameters_test_Butterworth_Band_6.Alpha, parameters_test_Butterworth_Band_6.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #7 ties this line to case Band_6.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #7 ({0})", e.Message));
            }
            // Check #8 covers the band-stop case of order 7, the last Butterworth comparison.
            try
            {
                double[] numerator = resK_z_test_Butterworth_Reject_7.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Butterworth_Reject_7.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case Reject_7.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Butterworth_Reject_7, Flt_test_Butterworth_Reject_7, parameters_test_Butterworth_Reject_7.Alpha, parameters_test_Butterworth_Reject_7.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #8 ties this line to case Reject_7.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #8 ({0})", e.Message));
            }

            // Check #9 is the first Chebyshev comparison. Checks #9 to #16 follow the Chebyshev
            // cases in the order they were declared: kind 1 or 2, then low-pass, high-pass,
            // band-pass and band-stop.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_1.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_1.Denominator.GetCoeffs();

                // FlttestChebyshevLF1 supplies the low-pass type. The prototype was built from
                // kind 1, order 3 and the swing, not from the stored parameters.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_1, FlttestChebyshevLF1, parameters_test_Chebyshev_LF_1.Alpha, parameters_test_Chebyshev_LF_1.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #9 ties this line to Chebyshev case 1.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #9 ({0})", e.Message));
            }

            // Check #10 covers Chebyshev kind 1, high-pass, order 3.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_2.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_2.Denominator.GetCoeffs();

                // The high-pass type and the Alpha and Gamma of case 2 go to the conversion.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_2, FlttestChebyshevLF2, parameters_test_Chebyshev_LF_2.Alpha, parameters_test_Chebyshev_LF_2.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #10 ties this line to Chebyshev case 2.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #10 ({0})", e.Message));
            }

            // Check #11 covers Chebyshev kind 2, low-pass, order 5.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_3.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_3.Denominator.GetCoeffs();

                // The kind 2 prototype of order 5 is converted with the Alpha and Gamma of case 3.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_3, FlttestChebyshevLF3, parameters_test_Chebyshev_LF_3.Alpha, parameters_test_Chebyshev_LF_3.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #11 ties this line to Chebyshev case 3.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #11 ({0})", e.Message));
            }

            // Check #12 covers Chebyshev kind 2, high-pass, order 5.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_4.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_4.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case 4.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_4, FlttestChebyshevLF4, parameters_test_Chebyshev_LF_4.Alpha, parameters_test_Chebyshev_LF_4.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #12 ties this line to Chebyshev case 4.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #12 ({0})", e.Message));
            }

            // Check #13 compares the band-pass design of Chebyshev kind 1, order 3. Its prototype
            // comes from the stored Kind, N and Epsilon.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_5.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_5.Denominator.GetCoeffs();

                // The band-pass type is converted with the Alpha and Gamma of the same parameters
                // whose Kind, N and Epsilon built the prototype.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_5, FlttestChebyshevLF5, parameters_test_Chebyshev_LF_5.Alpha, parameters_test_Chebyshev_LF_5.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #13 ties this line to Chebyshev case 5.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #13 ({0})", e.Message));
            }

            // Check #14 covers Chebyshev kind 1, band-stop, order 3.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_6.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_6.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case 6.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_6, FlttestChebyshevLF6, parameters_test_Chebyshev_LF_6.Alpha, parameters_test_Chebyshev_LF_6.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #14 ties this line to Chebyshev case 6.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #14 ({0})", e.Message));
            }

            // Check #15 covers Chebyshev kind 2, band-pass, order 7.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_7.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_7.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case 7.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_7, FlttestChebyshevLF7, parameters_test_Chebyshev_LF_7.Alpha, parameters_test_Chebyshev_LF_7.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #15 ties this line to Chebyshev case 7.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #15 ({0})", e.Message));
            }

            // Check #16 covers Chebyshev kind 2, band-stop, order 7, the last comparison.
            try
            {
                double[] numerator = resK_z_test_Chebyshev_LF_8.Numerator.GetCoeffs();
                double[] denominator = resK_z_test_Chebyshev_LF_8.Denominator.GetCoeffs();

                // The prototype and Alpha and Gamma come from case 8.
                FractionallyRationalFunction resTestBDone = Filter_Designing.PrototypeToZTramsform(prototype_test_Chebyshev_LF_8, FlttestChebyshevLF8, parameters_test_Chebyshev_LF_8.Alpha, parameters_test_Chebyshev_LF_8.Gamma);

                double[] testNumerator = resTestBDone.Numerator.GetCoeffs();
                double[] testDenominator = resTestBDone.Denominator.GetCoeffs();

                for (int count = 0; count < testNumerator.Length; count++)
                {
                    if (Math.Abs(testNumerator[count]) > 1e-15 && Math.Abs(numerator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testNumerator[count] - numerator[count]) / numerator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }

                for (int count = 0; count < testDenominator.Length; count++)
                {
                    if (Math.Abs(testDenominator[count]) > 1e-15 && Math.Abs(denominator[count]) > 1e-15)
                    {
                        if (Math.Abs(((testDenominator[count] - denominator[count]) / denominator[count])) * 100.0 > precIIRF)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The number #16 ties this line to Chebyshev case 8. After this catch, no further
                // checks run.
                autoTestResult.Add(String.Format("PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma) in test #16 ({0})", e.Message));
            }

            // Control reaches this line after all sixteen checks, whether they failed or not,
            // because each catch swallows its exception.
            return 1;
        }

        /// <summary>
        /// Checks Prototype_SqrAFC_Arg against expected frequency arguments for given response
        /// levels. Each failure or exception adds one line to autoTestResult, and the return value
        /// is always 1.
        /// </summary>
        public static int testPrototype_SqrAFC_Arg__ButterworthIIRF_Designing(ref List<String> autoTestResult)
        {
            // The header entry goes in first, before either case runs.
            autoTestResult.Add("Prototype_SqrAFC_Arg__ButterworthIIRF_Designing test called");

            // The single overload named here is Prototype_SqrAFC_Arg with an order and a level.
            autoTestResult.Add("Prototype_SqrAFC_Arg__ButterworthIIRF_Designing 1 overloads");
            // The tolerance is in percent, as in the method above.
            double precIIRF = 0.00001;
            // Case #1 uses order 3.
            int test_N_2 = 3;
            // Level 0.5 is chosen so that 1/level − 1 equals 1, which makes the expected value
            // independent of the order.
            double test_level_2 = 0.5;
            // The expected value is 1.0. The same formula as the next case gives (1/0.5 − 1)^(1/6)
            // = 1, so this value fits every order at this level.
            double test_arg_2 = 1.0;
            // Case #2 uses order 5, so the exponent in the expected value is 1/10.
            int test_N_3 = 5;
            // Level 0.3 gives 1/0.3 − 1 ≈ 2.3333 as the base of the expected value.
            double test_level_3 = 0.3;
            // The expected value equals (1/0.3 − 1)^(1/(2·5)) = 2.3333^(0.1) ≈ 1.0884229. This
            // treats the level as the squared response 1/(1 + x^(2n)).
            double test_arg_3 = 1.0884229198901703;
            // Each case has its own try block, so a failure in case #1 still lets case #2 run.
            try
            {
                // The call takes the order, then the level. An exception thrown by it is recorded
                // as failure #1.
                double testDone_2 = ButterworthIIRF_Designing.Prototype_SqrAFC_Arg(test_N_2, test_level_2);
                // A zero expected value would make this division fail, so the expected values must
                // stay nonzero.
                if (Math.Abs((test_arg_2 - testDone_2) / test_arg_2) * 100.0 > precIIRF)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The message names the method's two-parameter signature and case number #1,
                // followed by the exception text.
                autoTestResult.Add(String.Format("Prototype_SqrAFC_Arg(int n, double level) in test #1 ({0})", e.Message));
            }

            // Case #2 follows the same pattern with order 5 and level 0.3.
            try
            {
                // This result is compared with the precomputed 1.0884229198901703.
                double testDone_3 = ButterworthIIRF_Designing.Prototype_SqrAFC_Arg(test_N_3, test_level_3);
                // The relative error in percent must stay within 1e-5 percent. That means
                // agreement to about seven significant digits with the expected value.
                if (Math.Abs((test_arg_3 - testDone_3) / test_arg_3) * 100.0 > precIIRF)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception e)
            {
                // The number #2 ties this line to the order 5, level 0.3 case.
                autoTestResult.Add(String.Format("Prototype_SqrAFC_Arg(int n, double level) in test #2 ({0})", e.Message));
            }

            // The method returns 1 whether zero, one or two failure lines were added.
            return 1;
        }
    }
}

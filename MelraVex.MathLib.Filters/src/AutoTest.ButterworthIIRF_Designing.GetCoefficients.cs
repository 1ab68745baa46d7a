/*
 * Checks the Butterworth coefficient routines of ButterworthIIRF_Designing against hard-coded
 * reference arrays, with one static test method per routine, across low-pass, high-pass, band-pass
 * and band-stop cases at a 10000 sampling rate. Every case sets its inputs, calls the routine
 * inside a try block, and walks the reference array, comparing each entry with the result by
 * percentage relative error. The first mismatch throws, and the catch appends a line naming the
 * routine and case to the caller's list. Each case has its own try/catch, so a failure in one case
 * does not stop the later ones. Failures show up only as strings added to autoTestResult. The
 * integer each method returns is a fixed constant that matches the overload count in its second
 * header line. The last method first builds a ButterworthIIRF_Params through GetParams_1 and
 * passes that object to GetCoefficients.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// namespace of automatic tests
    /// </summary>
    public static partial class AutoTest
    {

        /// <summary>
        /// Runs eight cases against GetCoefficients_1. Four use a single cutoff (low- and
        /// high-pass, orders 1 and 3) and four use a lower and upper cutoff (band-pass and
        /// band-stop, orders 2 and 4). Both overloads get the same cutoff gain, and the method
        /// returns 2 whether or not any case failed.
        /// </summary>
        public static int testGetCoefficients_1__ButterworthIIRF_Designing(ref List<string> autoTestResult)
        {
            // Both header lines are added before any case runs, so the list gains at least two
            // entries per call even when every comparison passes.
            autoTestResult.Add("GetCoefficients_1__ButterworthIIRF_Designing test called");
            autoTestResult.Add("GetCoefficients_1__ButterworthIIRF_Designing 2 overloads");

            // The tolerance is in percent because each relative error is multiplied by 100 before
            // the comparison, so 0.00001 percent is a relative error of 1e-7. For a reference of
            // 0.5791922201622681, a result of 0.57919223 differs by about 9.84e-9, which gives
            // 1.70e-6 percent and passes; a difference above about 5.79e-8 fails.
            double minAccuracyOfAutoTest = 0.00001;  // minimal accuracy of auto test
            // 1/sqrt(2) is about 0.70711, an amplitude ratio of about -3 dB. The same value is
            // passed to every call in this method.
            double sqrt2d2 = 1 / Math.Sqrt(2);     // cutoff gain

            // Declared outside the try blocks and reassigned by each call; it is read only inside
            // the try, after a successful assignment, so a case that throws never compares against
            // an earlier case's result.
            double[][] resCoefs;       // for IIRF format [2][order + 1]

            // test #1

            FilterType type = FilterType.LF;     // tested type of filter
            // Each case reassigns every input, including the ones that do not change, so a case
            // can be read on its own without tracing what earlier cases set.
            int order = 1;                       // order of filter
            int countOfPasses = 1;               // count of passes
            double samplingRate = 10000.0;       // sampling frequency
            // 3000 is 0.3 of the 10000 sampling rate, below the 5000 half-rate.
            double cutoffFrequency = 3000.0;     // cutoff frequency

            // Two rows of order + 1 entries each; the second row begins with 1.0. The numbers
            // agree with each other: 2 × 0.5791922201622681 − 1 = 0.1583844403245362, the second
            // entry of the row below.
            double[][] goodCoefsIIRF =            // for IIRF format [2][order + 1] // low-pass filter
                        {
                    new double[]{ 0.5791922201622681,    0.5791922201622681},
                    new double[]{          1.0,          0.15838444032453622 }
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequency, sqrt2d2);

                // Loop bounds come from the reference array, not from resCoefs. Extra result
                // entries go unchecked, and a shorter result raises IndexOutOfRangeException,
                // which the catch records like a mismatch. None of the order-1 low-pass references
                // is zero, so the division needs no guard here.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                // The message carries exc.Message, so a mismatch shows "Error in calculations!"
                // while an exception from the tested routine shows its own text. Neither says
                // which entry failed, because the loop stops at the first bad one.
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency) in test #1 (" + exc.Message + ")");
            }

            // test #2

            type = FilterType.HF;     // tested type of filter
            // Same order, sampling rate and cutoff as the low-pass case, so only the filter type
            // changes between the two.
            order = 1;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequency = 3000.0;     // cutoff frequency

            // The second row is the same as in the low-pass case, and the first row is
            // ±0.4208077798377319. 0.5791922201622681 + 0.4208077798377319 = 1.0, and 1 − 2 ×
            // 0.4208077798377319 = 0.1583844403245362, so this first row also fits the shared
            // second row. The negative entry still has a nonzero magnitude, so the division in the
            // check stays defined.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // high-pass filter
                        {
                    new double[]{ 0.4208077798377319,   -0.4208077798377319 },
                    new double[]{          1.0,          0.15838444032453622 }
                        };

            // ====================================

            try
            {
                // call of tested method
                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequency, sqrt2d2);

                // Both rows here hold only nonzero references, so all four entries go through the
                // relative check.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                // The case number in the message is the only thing that tells this failure apart
                // from the low-pass one, since the signature text is the same.
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency) in test #2 (" + exc.Message + ")");
            }

            // test #3

            type = FilterType.LF;     // tested type of filter
            // Order 3 gives four entries per row, with the same sampling rate and cutoff as the
            // order-1 case.
            order = 3;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequency = 3000.0;     // cutoff frequency

            // The first row follows the 1, 3, 3, 1 pattern: 0.25691560124846335 × 3 =
            // 0.7707468037453901.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
            // low-pass filter
                        {
                    new double[]{ 0.25691560124846335,   0.7707468037453901,   0.7707468037453901,   0.25691560124846335 },
                    new double[]{          1.0,          0.5772405248063023,   0.42178704868956174,  0.056297236491842616}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequency, sqrt2d2);

                // As in the order-1 cases, every reference entry is nonzero, so all eight entries
                // are compared with no guard.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency) in test #3 (" + exc.Message + ")");
            }

            // test #4

            type = FilterType.HF;     // tested type of filter
            // Same inputs as the order-3 low-pass case except the type.
            order = 3;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequency = 3000.0;     // cutoff frequency

            // The high-pass first row keeps the 1, 3, 3, 1 magnitudes with alternating signs
            // (0.09853116092392711 × 3 = 0.2955934827717813). The second row matches the low-pass
            // one apart from the last digits (0.42178704868956174 against 0.4217870486895618), a
            // gap far inside the 1e-7 relative tolerance.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // high-pass filter
                        {
                    new double[]{ 0.09853116092392711,  -0.2955934827717813,   0.2955934827717813,  -0.09853116092392711},
                    new double[]{          1.0,          0.5772405248063023,   0.4217870486895618,   0.05629723649184262 }
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequency, sqrt2d2);

                // Entries are checked in row order, first row first, so a bad value in the first
                // row hides any error in the second.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequency) in test #4 (" + exc.Message + ")");
            }

            // Switches to the overload that takes a lower and an upper cutoff, 1000 and 4000. The
            // numbering of the messages restarts at #1 for this overload.
            type = FilterType.Band;     // tested type of filter
            // Order 2 here still gives order + 1, that is three, entries per row.
            order = 2;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            double cutoffFrequencyL = 1000.0;     // cutoff frequency
            double cutoffFrequencyH = 4000.0;     // cutoff frequency

            // The first row is 0.5791922201622681, 0, −0.5791922201622681, the same magnitudes as
            // the order-1 low-pass case. The middle entries of both rows are exactly zero or about
            // 8.8e-17, which is rounding residue rather than a value to compare.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-pass filter
                        {
                    new double[]{ 0.5791922201622681,  0,                      -0.5791922201622681},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequencyL, cutoffFrequencyH,  sqrt2d2);

                // Entries whose reference magnitude is not above 1e-15 are skipped, since their
                // relative error is undefined or dominated by rounding. An entry is compared only
                // when the guard holds.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (
                            (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15))
                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                // The message names the two-cutoff parameter list, so "test #1" here differs from
                // the first single-cutoff case only by that signature text.
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #1 (" + exc.Message + ")");
            }

            // Same cutoffs, order and rate as the band-pass case, so the two references can be
            // read side by side.
            type = FilterType.Reject;     // tested type of filter
            order = 2;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequencyL = 1000.0;     // cutoff frequency
            cutoffFrequencyH = 4000.0;     // cutoff frequency

            // The outer entries of the first row are 0.4208077798377319, the order-1 high-pass
            // magnitude, and the second row matches the band-pass one. The −8.767503074033517e-17
            // entries are below the 1e-15 threshold and are not compared.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.4208077798377319,   -8.767503074033517e-17,   0.4208077798377319},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);

                // This guard tests only the reference, so every entry whose reference exceeds
                // 1e-15 is compared, however small the result at that index is.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15)
                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #2 (" + exc.Message + ")");
            }

            // Order 4 with the same cutoffs gives five entries per row.
            type = FilterType.Band;     // tested type of filter
            order = 4;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequencyL = 1000.0;     // cutoff frequency
            cutoffFrequencyH = 4000.0;     // cutoff frequency

            // The first row has 0.39133577250176865 at both ends and twice that, negated, in the
            // middle (0.39133577250176865 × 2 = 0.7826715450035373). The second and fourth entries
            // of both rows are zero or of order 1e-16.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // Band-pass filter
                        {
               new double[]{ 0.39133577250176865,    0,   -0.7826715450035373,    0,    0.39133577250176865},
                    new double[]{
               1.0,          -2.220446049250313e-16,   -0.3695273773512411,  3.3306690738754696e-16,   0.19581571265583333 }
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);

                // The blank lines do not change nesting: the guard if holds the relative check,
                // which holds the throw.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)

                        if (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15)

                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #3 (" + exc.Message + ")");
            }

            // The last two-cutoff case, the order-4 band-stop with the same band edges.
            type = FilterType.Reject;     // tested type of filter
            order = 4;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequencyL = 1000.0;     // cutoff frequency
            cutoffFrequencyH = 4000.0;     // cutoff frequency

            // The outer entries of the first row are 0.206572083826148 and the centre is twice
            // that, 0.413144167652296. The second row agrees with the order-4 band-pass row within
            // tolerance (−0.36952737735124097 against −0.3695273773512411).
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.206572083826148,   -8.607832206208974e-17,   0.413144167652296,    -8.607832206208974e-17,   0.206572083826148},
                    new double[]{          1.0,          1.5543122344752192e-15,  -0.36952737735124097,   -1.6653345369377348e-16,    0.19581571265583322}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);

                // An entry is compared only when both the reference and the result exceed 1e-15.
                // The second-row entry 1.5543122344752192e-15 is just above the threshold, so it
                // is compared only when the result there is also above it, and then by the same
                // percentage test as the large entries.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)

                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))

                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_1_Standard(FilterType type, int order, int countOfPasses, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH) in test #4 (" + exc.Message + ")");
            }
             
            
            // Returns the constant 2 whatever the outcome. A failed case is visible only as an
            // extra string after the two header lines.
            return 2;
        }

        /// <summary>
        /// Runs four cases against GetCoefficients_2, which takes a centre frequency and a
        /// bandwidth instead of two cutoffs. 2500 ± 3000/2 gives 1000 and 4000, the cutoffs of the
        /// GetCoefficients_1 band cases. The reference arrays here are identical to those cases, so
        /// a pass means both parameterisations give the same coefficients for these inputs.
        /// </summary>
        public static int testGetCoefficients_2__ButterworthIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetCoefficients_2__ButterworthIIRF_Designing test called");
            autoTestResult.Add("GetCoefficients_2__ButterworthIIRF_Designing 1 overloads");

            // Same percentage tolerance and cutoff gain as the first method, so results from both
            // methods are held to one standard.
            double minAccuracyOfAutoTest = 0.00001;  // minimal accuracy of auto test
            double sqrt2d2 = 1 / Math.Sqrt(2);     // cutoff gain

            double[][] resCoefs;       // for IIRF format [2][order + 1]

            // test #1

            FilterType type = FilterType.Band;     // tested type of filter
            int order = 2;                       // order of filter
            int countOfPasses = 1;               // count of passes
            double samplingRate = 10000.0;       // sampling frequency
            // 2500 is 0.25 of the 10000 sampling rate.
            double centralFrequency = 2500.0;     // central frequency
            double bandWidth = 3000.0;     // band width

            // Same values as the order-2 band-pass reference of the first method. The exact 0 in
            // the first row is skipped by the guard below, because dividing by it would give an
            // infinite or undefined ratio.
            double[][] goodCoefsIIRF =            // for IIRF format [2][order + 1] // Band-pass filter
                        {
                   new double[]{ 0.5791922201622681,  0,                      -0.5791922201622681},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_2(type, order, countOfPasses, samplingRate,
                                                          centralFrequency, bandWidth,  sqrt2d2);

                // Only this case guards on the reference alone; the later cases in this method
                // also require the result entry to exceed 1e-15.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                         if (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                // The message names GetCoefficients_2 with its full parameter list, including
                // cutoffGain, so these lines can be told apart from the GetCoefficients_1 ones in
                // the same list.
                autoTestResult.Add("GetCoefficients_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #1 (" + exc.Message + ")");
            }

            // test #2
                       
            type = FilterType.Reject;     // tested type of filter
            // Same centre, width and order as the band-pass case; only the type changes.
            order = 2;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            centralFrequency = 2500.0;     // central frequency
            bandWidth = 3000.0;     // band width

            // Shares its reference with the two-cutoff Reject order-2 case. The outer
            // 0.4208077798377319 entries are compared and the −8.767503074033517e-17 entries are
            // not.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.4208077798377319,   -8.767503074033517e-17,   0.4208077798377319},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_2(type, order, countOfPasses, samplingRate,
                                                        centralFrequency, bandWidth, sqrt2d2);

                // With both magnitudes required to exceed 1e-15, an index is skipped as soon as
                // either the reference or the result is at or below that size.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))
                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #2 (" + exc.Message + ")");
            }


            // test #3
            type = FilterType.Band;     // tested type of filter
            // Order 4 gives five entries per row.
            order = 4;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            centralFrequency = 2500.0;     // central frequency
            bandWidth = 3000.0;     // band width

            // Same order-4 band-pass reference as the GetCoefficients_1 case with cutoffs 1000 and
            // 4000.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // Band-pass filter
                        {
               new double[]{ 0.39133577250176865,    0,   -0.7826715450035373,    0,    0.39133577250176865},
                    new double[]{
               1.0,          -2.220446049250313e-16,   -0.3695273773512411,  3.3306690738754696e-16,   0.19581571265583333 }
                        };

            // ====================================

            try
            {
                // call of tested method
                resCoefs = ButterworthIIRF_Designing.GetCoefficients_2(type, order, countOfPasses, samplingRate,
                                                        centralFrequency, bandWidth, sqrt2d2);

                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #3 (" + exc.Message + ")");
            }


            // test #4
                       
            type = FilterType.Reject;     // tested type of filter
            // The final GetCoefficients_2 case, order-4 band-stop with the same centre and width.
            order = 4;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            centralFrequency = 2500.0;     // central frequency
            bandWidth = 3000.0;     // band width

            // Same order-4 band-stop reference as the GetCoefficients_1 Reject case. The
            // 1.5543122344752192e-15 entry sits just above 1e-15, so it is the one small entry
            // that can still be compared.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.206572083826148,   -8.607832206208974e-17,   0.413144167652296,    -8.607832206208974e-17,   0.206572083826148},
                    new double[]{          1.0,          1.5543122344752192e-15,  -0.36952737735124097,   -1.6653345369377348e-16,    0.19581571265583322}
                        };

            // ====================================

            try
            {
                // call of tested method
                resCoefs = ButterworthIIRF_Designing.GetCoefficients_2(type, order, countOfPasses, samplingRate,
                                                        centralFrequency, bandWidth, sqrt2d2);

                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_2(FilterType type, int order, int countOfPasses, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #4 (" + exc.Message + ")");
            }
             
            // Returns 1, the overload count from the header line, independent of the case
            // outcomes.
            return 1;
        }

        /// <summary>
        /// Checks GetCoefficients_3_Reject, which takes no FilterType and adds a centre-frequency
        /// gain. The gain is 0.0, and the centre, width and orders match the GetCoefficients_2
        /// Reject cases. The expected arrays are the same band-stop references, so this routine
        /// should agree with that overload for these inputs.
        /// </summary>
        public static int testGetCoefficients_3_Reject__ButterworthIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetCoefficients_3_Reject__ButterworthIIRF_Designing test called");
            autoTestResult.Add("GetCoefficients_3_Reject__ButterworthIIRF_Designing 1 overloads");

            double minAccuracyOfAutoTest = 0.00001;  // minimal accuracy of auto test
            double sqrt2d2 = 1 / Math.Sqrt(2);     // cutoff gain

            double[][] resCoefs;       // for IIRF format [2][order + 1]

            // test #1

            int order = 2;                       // order of filter
            int countOfPasses = 1;               // count of passes
            double samplingRate = 10000.0;       // sampling frequency
            double centralFrequency = 2500.0;     // central frequency
            // Both cases use 0.0 and pair it with the plain band-stop references used for
            // FilterType.Reject elsewhere in this class.
            double centralFrequencyGain = 0.0;     // central frequency gain
            double bandWidth = 3000.0;     // band width

            // Order 2, so three entries per row, identical to the order-2 Reject arrays in the
            // previous methods.
            double[][] goodCoefsIIRF =            // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.4208077798377319,   -8.767503074033517e-17,   0.4208077798377319},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_3_Reject(order, countOfPasses, samplingRate,
                                                        centralFrequency, centralFrequencyGain, bandWidth, sqrt2d2);

                // Guard on the reference only, as in the first case of the previous method; the
                // exact-zero and 1e-17 entries are skipped.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients_3_Reject(int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth, double cutoffGain) in test #1 (" + exc.Message + ")");
            }

            // test #2

            order = 4;                       // order of filter
            // Only the order changes from the first case, to 4.
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            centralFrequency = 2500.0;     // central frequency
            centralFrequencyGain = 0.0;     // central frequency gain
            bandWidth = 3000.0;     // band width

            // Five entries per row, copied from the order-4 Reject references.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.206572083826148,   -8.607832206208974e-17,   0.413144167652296,    -8.607832206208974e-17,   0.206572083826148},
                    new double[]{          1.0,          1.5543122344752192e-15,  -0.36952737735124097,   -1.6653345369377348e-16,    0.19581571265583322}
                        };

            // ====================================

            try
            {
                // call of tested method

                resCoefs = ButterworthIIRF_Designing.GetCoefficients_3_Reject(order, countOfPasses, samplingRate,
                                                        centralFrequency, centralFrequencyGain, bandWidth, sqrt2d2);

                // Requires both magnitudes above 1e-15, like the order-4 Reject cases that share
                // this reference.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                // The signature in the message lists centerFrequencyGain, which tells these
                // failures apart from the GetCoefficients_2 Reject failures with the same case
                // numbers.
                autoTestResult.Add("GetCoefficients_3_Reject(int order, int countOfPasses, double samplingRate, double centerFrequency, double centerFrequencyGain, double bandWidth, double cutoffGain) in test #2 (" + exc.Message + ")");
            }

            // Returns 1 regardless of outcome.
            return 1;
        }

        /// <summary>
        /// Tests GetCoefficients through a ButterworthIIRF_Params value. Each case builds the
        /// parameters with GetParams_1 from the same inputs as a GetCoefficients_1 case, then
        /// passes only that object. The eight reference arrays match the GetCoefficients_1 ones in
        /// order, so a pass means the parameter-object route gives the same coefficients as the
        /// direct call.
        /// </summary>
        public static int testGetCoefficients__ButterworthIIRF_Designing(ref List<string> autoTestResult)
        {
            autoTestResult.Add("GetCoefficients__ButterworthIIRF_Designing test called");
            autoTestResult.Add("GetCoefficients__ButterworthIIRF_Designing 1 overloads");

            double minAccuracyOfAutoTest = 0.00001;  // minimal accuracy of auto test
            double sqrt2d2 = 1 / Math.Sqrt(2);     // cutoff gain

            // In this method resCoefs is declared inside each try, so it exists only for the
            // comparison after its call.
            double[][] goodCoefsIIRF;       // for IIRF format [2][order + 1]

// low-pass filter 1-th order parameter

FilterType type = FilterType.LF;     // tested type of filter
int order = 1;                       // order of filter
int countOfPasses = 1;               // count of passes
double samplingRate = 10000.0;       // sampling frequency
double cutoffFrequency = 3000.0;     // cutoff frequency

// iirfParams is reassigned by every case before its call, so no case reads parameters left from an
// earlier one.
ButterworthIIRF_Params iirfParams;

// GetParams_1 runs before the try block, so an exception from it is not written to autoTestResult.
// It leaves this method, and the cases after it do not run. Only GetCoefficients and the
// comparison sit inside the try.
iirfParams = ButterworthIIRF_Designing.GetParams_1( type,  order, countOfPasses,  samplingRate,  cutoffFrequency,  sqrt2d2) ;

goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
            // low-pass filter
                        {
                    new double[]{ 0.5791922201622681,    0.5791922201622681},
                    new double[]{          1.0,          0.15838444032453622 }
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams) ;

                // Same unguarded check as the first method's order-1 low-pass case; every
                // reference entry is nonzero.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #1 (" + exc.Message + ")");
            }

            // test #2

type = FilterType.HF;     // tested type of filter
order = 1;                       // order of filter
countOfPasses = 1;               // count of passes
samplingRate = 10000.0;       // sampling frequency
cutoffFrequency = 3000.0;     // cutoff frequency

            // Same high-pass inputs as the second case of the first method; only the route through
            // the parameter object differs.
            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate, cutoffFrequency, sqrt2d2);

            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // high-pass filter
                        {
                    new double[]{ 0.4208077798377319,   -0.4208077798377319 },
                    new double[]{          1.0,          0.15838444032453622 }
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #2 (" + exc.Message + ")");
            }

            // test 3

            type = FilterType.LF;     // tested type of filter
            order = 3;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequency = 3000.0;     // cutoff frequency


            // The single-cutoff overload of GetParams_1 is used for the first four cases of this
            // method.
            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                      cutoffFrequency, sqrt2d2);

            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
            // low-pass filter
                        {
                    new double[]{ 0.25691560124846335,   0.7707468037453901,   0.7707468037453901,   0.25691560124846335 },
                    new double[]{          1.0,          0.5772405248063023,   0.42178704868956174,  0.056297236491842616}
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #3 (" + exc.Message + ")");
            }

            // test 4

            type = FilterType.HF;     // tested type of filter
            order = 3;                       // order of filter
            countOfPasses = 1;               // count of passes
            samplingRate = 10000.0;       // sampling frequency
            cutoffFrequency = 3000.0;     // cutoff frequency

            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                      cutoffFrequency, sqrt2d2);

            // Same high-pass order-3 reference as the first method, with alternating signs on the
            // 1, 3, 3, 1 magnitudes.
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // high-pass filter
                        {
                    new double[]{ 0.09853116092392711,  -0.2955934827717813,   0.2955934827717813,  -0.09853116092392711},
                    new double[]{          1.0,          0.5772405248063023,   0.4217870486895618,   0.05629723649184262 }
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #4 (" + exc.Message + ")");
            }
      
            // test 5

type = FilterType.Band;     // tested type of filter
order = 2;                       // order of filter
countOfPasses = 1;               // count of passes
samplingRate = 10000.0;       // sampling frequency
double cutoffFrequencyL = 1000.0;     // cutoff frequency
double cutoffFrequencyH = 4000.0;     // cutoff frequency

                // From here on the two-cutoff overload of GetParams_1 is used, with lower and
                // upper cutoffs 1000 and 4000 in place of the single cutoff. It also sits outside
                // the try.
                iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                          cutoffFrequencyL, cutoffFrequencyH,  sqrt2d2);

            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-pass filter
                        {
                    new double[] {   0.5791922201622681,  0,                      -0.5791922201622681 },
                    new double[]{    1.0,         -8.767503074033517e-17, -0.15838444032453622 }
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                // Guard on the reference only; the exact 0 and the 8.77e-17 entries are skipped.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if (
                            (Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15))
                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #5 (" + exc.Message + ")");
            }

            // test 6
                       
type = FilterType.Reject;     // tested type of filter
order = 2;                       // order of filter
countOfPasses = 1;               // count of passes
samplingRate = 10000.0;       // sampling frequency
cutoffFrequencyL = 1000.0;     // cutoff frequency
cutoffFrequencyH = 4000.0;     // cutoff frequency

            // Like the other GetParams_1 calls, this runs outside the try, so an exception here
            // ends the method.
            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.4208077798377319,   -8.767503074033517e-17,   0.4208077798377319},
                    new double[]{          1.0,         -8.767503074033517e-17, -0.15838444032453622}
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                // An index is compared only when both magnitudes exceed 1e-15, as in the
                // two-cutoff Reject case of the first method.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)
                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))
                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #6 (" + exc.Message + ")");
            }

   // test 7
type = FilterType.Band;     // tested type of filter
order = 4;                       // order of filter
countOfPasses = 1;               // count of passes
samplingRate = 10000.0;       // sampling frequency
cutoffFrequencyL = 1000.0;     // cutoff frequency
cutoffFrequencyH = 4000.0;     // cutoff frequency

            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1] // Band-pass filter
                        {
                    new double[]{ 0.39133577250176865,    0,   -0.7826715450035373,    0,    0.39133577250176865},
                    new double[]{
                        1.0,          -2.220446049250313e-16,   
                        -0.3695273773512411,  3.3306690738754696e-16,   0.19581571265583333 }
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                // Despite its indentation, the relative check below belongs to this if, so it runs
                // only when both magnitudes exceed 1e-15.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
                {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)

                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))

                    if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #7 (" + exc.Message + ")");
            }

            // test 8 
            type = FilterType.Reject;     // tested type of filter
order = 4;                       // order of filter
countOfPasses = 1;               // count of passes
samplingRate = 10000.0;       // sampling frequency
cutoffFrequencyL = 1000.0;     // cutoff frequency
cutoffFrequencyH = 4000.0;     // cutoff frequency

            // The last parameter object, for the order-4 band-stop design.
            iirfParams = ButterworthIIRF_Designing.GetParams_1(type, order, countOfPasses, samplingRate,
                                                        cutoffFrequencyL, cutoffFrequencyH, sqrt2d2);
            goodCoefsIIRF = new double[][]           // for IIRF format [2][order + 1]
    // Band-stop filter
                        {
                    new double[]{ 0.206572083826148,   -8.607832206208974e-17,   0.413144167652296,    -8.607832206208974e-17,   0.206572083826148},
                    new double[]{          1.0,          1.5543122344752192e-15,  -0.36952737735124097,   -1.6653345369377348e-16,    0.19581571265583322}
                        };

            // ====================================

            try
            {
                // call of tested method
                double[][] resCoefs = ButterworthIIRF_Designing.GetCoefficients(iirfParams);

                // Same both-sides guard as the order-4 Reject cases of the other methods, which
                // share this reference.
                for (int numPart = 0; numPart < goodCoefsIIRF.Length; numPart++)
           {
                    // the main part
                    for (int numCoef = 0; numCoef < goodCoefsIIRF[numPart].Length; numCoef++)

                        if ((Math.Abs(goodCoefsIIRF[numPart][numCoef]) > 1e-15) && (Math.Abs(resCoefs[numPart][numCoef]) > 1e-15))

                            if (Math.Abs((goodCoefsIIRF[numPart][numCoef] - resCoefs[numPart][numCoef]) /
                                goodCoefsIIRF[numPart][numCoef]) * 100.0 > minAccuracyOfAutoTest)
                            throw new Exception("Error in calculations!");
                } // for numPart
            }
            catch (Exception exc)
            {
                autoTestResult.Add("GetCoefficients(ButterworthIIRF_Params filterParams) in test #8 (" + exc.Message + ")");
            }

            // Returns 1 like the other single-overload tests, whatever the outcome of the eight
            // cases.
            return 1;
        }
    }
}

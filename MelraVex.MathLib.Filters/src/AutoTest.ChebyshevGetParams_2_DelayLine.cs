/*
 * Checks library filter code against stored reference numbers and appends text outcomes to a list
 * the caller supplies. The Chebyshev method designs eight band and reject filters with GetParams_2
 * and turns each parameter set into coefficient rows with GetCoefficients. It then compares every
 * row entry with a reference table by relative error. The delay-line method sends one fixed
 * 20-sample sequence through five DoFilterDirect overloads, each on a fresh DelayLine that has a
 * SequencePredictorZero, and compares the written output with an expected array. Each case runs in
 * its own try block, so a failing case adds one message and the remaining cases still run.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using MelraVex.MathLib;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Содержит перегруженные функции, созданные для автоматического тестирования классов и функций биообработки сигналов.
    /// Класс не предназначен для использования в 
    /// пользовательских программах и ему не гарантируется обратная 
    /// совместимость с прошлыми или последующими версиями библиотеки. 
    /// </summary>
    public static partial class AutoTest
    {
#region AutoTest Overloads
        /// <summary>
        /// Runs eight design cases that differ only in kind, type and order. It always returns 1,
        /// and pass or fail shows only in the list. The list is passed by ref, but the method only
        /// calls Add on it and never reassigns it. A null list throws at the first Add, because the
        /// header Adds sit outside every try block and are not caught here.
        /// </summary>
        public static int testGetParams_2__ChebyshevIIRF_Designing(ref List<String> autoTestResult)
        {
            // The two header lines are appended before any case runs. A passing case adds nothing
            // after them, so a run in which all cases pass leaves exactly these two lines from
            // this method.
            const String testRetrieved = "GetParams_2__ChebyshevIIRF_Designing test called";
            autoTestResult.Add(testRetrieved);
            // The overload count written here matches the value this method returns. It does not
            // match the number of cases, which is eight.
            const String overloadRetrieved = "GetParams_2__ChebyshevIIRF_Designing 1 overloads";
            autoTestResult.Add(overloadRetrieved);

            // The tolerance is expressed in percent: 1e-3 / 100 = 1e-5 percent. The check
            // multiplies the relative error by 100, so an entry fails once |reference − result| /
            // |reference| exceeds 1e-7. For example, the reference 0.4112904481506228 allows an
            // absolute difference of about 4.1e-8.
            double maxDeviationFactor = 1e-3 / 100;
            
            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Cases 1 to 4 use kind 1, and each passes rippleSwing as 1 minus the number given
                // to cutoffGain. Cases 5 to 8 use kind 2 and pass that same number unchanged as
                // rippleSwing. Each case declares its own locals inside separate braces, so the
                // same names can be reused.
                int kind = 1;
                FilterType type = FilterType.Band;
                int order = 2;
                // All eight cases use a single pass. The reference tables therefore cover only
                // countOfPasses = 1, and coefficients for more passes are not checked anywhere
                // here.
                int countOfPasses = 1;
                // For kind 1, cutoffGain and rippleSwing always add up to exactly 1 by
                // construction.
                double cutoffGain = 0.45261611671;
                double rippleSwing = 1 - 0.45261611671;
                // The sampling rate, centre frequency and bandwidth are the same in every case.
                // Only kind, type and order change from case to case, so a changed reference can
                // be traced to one of those three.
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // The reference has two rows of order + 1 entries each; here there are three
                // entries for order 2. Row 1 begins with 1. The loops walk the reference, not the
                // result, so extra result entries are ignored. A shorter result makes the indexing
                // throw, and the catch reports that as a failure of this case. The exact zero and
                // the -1.2e-16 entry fall at or below the 1e-15 cutoff and are never compared.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.4112904481506228, 0, -0.4112904481506228 }, 
                    new double[]{ 1, -1.226572571339495E-16, 0.17741910369875438 } 
                };
                    
                // The design call and the coefficient call are inside the try block. An exception
                // from either one is caught and recorded as a failure of this case, with that
                // exception's message.
                try
                {
                    // The test does not inspect the parameters object. It passes it straight to
                    // GetCoefficients and checks only the coefficients that come out.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    // Each row of the result is indexed the same way as the matching reference
                    // row: results[i][j] is compared with etalonData[i][j].
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    // The outer loop covers the reference rows and the inner loop covers the
                    // entries in each row. The first entry outside tolerance throws, which stops
                    // all later comparisons for this case.
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            // An entry is compared only when both values are above 1e-15 in
                            // magnitude. If either one is at or below that, the position is
                            // skipped, whatever the other value is. Worked example: reference
                            // 0.17741910369875438 against a result of 0.1774191 gives a difference
                            // of about 3.7e-9. That is a relative error of about 2.1e-8, or about
                            // 2.1e-6 after multiplying by 100. This is below 1e-5, so the entry
                            // passes.
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // The failure line holds the method signature, the case number and, in
                    // parentheses, the exception message. For a tolerance failure that message is
                    // the "Error in calculations!" text thrown above.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #1 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 2 differs from case 1 only in type, which is Reject here. Its reference is
                // used again unchanged in case 6.
                int kind = 1;
                FilterType type = FilterType.Reject;
                int order = 2;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 1 - 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // Both rows have equal first and last entries. The -5.6e-17 middle entries are
                // below the 1e-15 cutoff, so the result's middle values are not checked. Only four
                // of the six positions are actually compared.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775 }, 
                    new double[]{ 1, -5.613419882731051E-17, -0.4611531383102644 } 
                };
                    
                try
                {
                    // This is the same call sequence as case 1. Only the type argument reaching
                    // GetParams_2 is different.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            // The same rule applies as in case 1. A computed middle entry of any
                            // size passes as long as the reference entry there is at or below
                            // 1e-15.
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // This is numbered case #2. The number in the message is the only thing that
                    // tells this failure apart from the others, because the signature text is the
                    // same in all eight messages.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #2 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 3 raises the order to 4 for a band design, so each reference row has five
                // entries. The loops take the row length from the reference, so no index needs
                // changing.
                int kind = 1;
                FilterType type = FilterType.Band;
                int order = 4;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 1 - 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // In row 1, the entries -3.33e-15 and 1.55e-15 are larger than the 1e-15 cutoff,
                // so they are compared by relative error like any other entry. The computed values
                // there must match within 1e-7 relative, unless the computed value itself falls to
                // 1e-15 or below, in which case the position is skipped.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.18914585035343637, 0, -0.37829170070687274, 0, 0.18914585035343637 }, 
                    new double[]{ 1, -3.3306690738754696E-15, -0.04897849239665275, 1.5543122344752192E-15, 0.6226000782323383 } 
                };
                    
                try
                {
                    // The order-4 design goes through the same two calls. Only the order argument
                    // changes the shape of the result that the loops expect.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            // Worked example for a small entry: if the reference is
                            // -3.3306690738754696e-15 and the result is -3.3e-15, the relative
                            // difference is about 9.2e-3. Times 100 that is about 0.92, far above
                            // 1e-5, so the case fails. A result of 5e-16 at the same place would
                            // be skipped and pass.
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is reported as case #3, independent of how cases 1 and 2
                    // turned out.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #3 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 4 is the order-4 reject design for kind 1. In its row 1, the -1.11e-15
                // entry is just above the cutoff and is compared. The 8.88e-16 entry is below the
                // cutoff and skipped.
                int kind = 1;
                FilterType type = FilterType.Reject;
                int order = 4;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 1 - 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // Every entry at an odd position in both rows is tiny. Only the row 1 entry at
                // index 1 has a magnitude above 1e-15, so it is the only tiny entry that is
                // checked.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.08647664997932251, -3.60347089979275E-17, 0.17295329995864503, -3.60347089979275E-17, 0.08647664997932251 }, 
                    new double[]{ 1, -1.1102230246251565E-15, -0.9088865941303775, 8.881784197001252E-16, 0.6731249567225767 } 
                };
                    
                try
                {
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            // The skip rule works one position at a time. A result that is near
                            // zero where the reference is large therefore passes silently at that
                            // position instead of failing.
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure in this order-4 reject case is reported as #4.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #4 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 5 switches to kind 2 and passes rippleSwing equal to cutoffGain. Its
                // reference table is identical to case 1, so the order-2 band coefficients are
                // expected to be the same for both kinds with these inputs.
                int kind = 2;
                FilterType type = FilterType.Band;
                int order = 2;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                // Unlike cases 1 to 4, rippleSwing here is the very same value as cutoffGain, not
                // 1 minus it.
                double rippleSwing = 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // These rows are the same as in case 1. If one table is regenerated, the other
                // must stay equal to it for this expectation to hold.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.4112904481506228, 0, -0.4112904481506228 }, 
                    new double[]{ 1, -1.226572571339495E-16, 0.17741910369875438 } 
                };
                    
                try
                {
                    // The same calls run with kind 2. Any difference from case 1 in the computed
                    // coefficients beyond 1e-7 relative fails this case.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is reported as case #5 of the same signature.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #5 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 6 is the kind 2 reject design of order 2. Its reference is identical to
                // case 2, so this is also expected not to change with kind at order 2.
                int kind = 2;
                FilterType type = FilterType.Reject;
                int order = 2;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // These are the same three-entry rows as case 2. The tiny middle entries are again
                // skipped.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775 }, 
                    new double[]{ 1, -5.613419882731051E-17, -0.4611531383102644 } 
                };
                    
                try
                {
                    // Only kind and rippleSwing differ from case 2.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is recorded as case #6.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #6 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 7 is the kind 2 band design at order 4. Unlike order 2, its reference
                // differs from the kind 1 table in case 3. For example, the middle of row 0 is
                // -0.618 here but -0.378 in case 3, so at order 4 the kind does change the result.
                int kind = 2;
                FilterType type = FilterType.Band;
                int order = 4;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // In row 0, the -2.22e-16 entries are skipped. In row 1, -1.33e-15 is above the
                // cutoff and is compared, while 1.11e-16 is skipped.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.5305919544926774, -2.220446049250313E-16, -0.6179948602750438, -2.220446049250313E-16, 0.5305919544926774 }, 
                    new double[]{ 1, -1.3322676295501878E-15, -0.3500033620071129, 1.1102230246251565E-16, 0.32917540725328615 } 
                };
                    
                try
                {
                    // The call sequence is unchanged. The expected difference from case 3 comes
                    // only from the kind and rippleSwing arguments.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            // With five entries per row, up to ten positions are checked.
                            // Positions with tiny reference values drop out of that count.
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is reported as case #7.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #7 ({0})", e.Message));
                }
            }


            { //Функция ChebyshevIIRF_Params ChebyshevIIRF_Designing.GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
                // Case 8 is the kind 2 reject design at order 4, the last combination of the two
                // kinds, two types and two orders.
                int kind = 2;
                FilterType type = FilterType.Reject;
                int order = 4;
                int countOfPasses = 1;
                double cutoffGain = 0.45261611671;
                double rippleSwing = 0.45261611671;
                double samplingRate = 10000;
                double centerFrequency = 2500;
                double bandWidth = 3000;
                // Row 0 has exact zeros at its odd positions, and these are skipped. In row 1,
                // 1.55e-15 is above the cutoff and compared, while -7.77e-16 is skipped.
                double[][] etalonData = new double[][] { /* a'ik */ 
                    new double[]{ 0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295 }, 
                    new double[]{ 1, 1.5543122344752192E-15, -0.47445146187030374, -7.771561172376096E-16, 0.3428116434243846 } 
                };
                    
                try
                {
                    // This is the final design call. After this block, control falls through to
                    // the return, whatever the outcome.
                    ChebyshevIIRF_Params parameters = ChebyshevIIRF_Designing.GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain);
                    double[][] results = ChebyshevIIRF_Designing.GetCoefficients(parameters);
                    for (int i = 0; i < etalonData.Length; i++)
                    {
                        for (int j = 0; j < etalonData[i].Length; j++)
                        {
                            if ((Math.Abs(etalonData[i][j]) > 1e-15 && Math.Abs(results[i][j]) > 1e-15) && Math.Abs((etalonData[i][j] - results[i][j]) / etalonData[i][j]) * 100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here is recorded as case #8.
                    autoTestResult.Add(String.Format("GetParams_2(int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain) in test #8 ({0})", e.Message));
                }
            }

            // The returned 1 matches the "1 overloads" header line. It reports neither the eight
            // cases nor how many of them failed.
            return (1);
        }

        /// <summary>
        /// This method writes only its two header lines and returns 1. It makes no DelayLine call
        /// and does no check, so a caller always sees it as passing.
        /// </summary>
        public static int testComplete__DelayLine(ref List<String> autoTestResult)
        {
            const String testRetrieved = "Complete__DelayLine test called";
            autoTestResult.Add(testRetrieved);
            const String overloadRetrieved = "Complete__DelayLine 1 overloads";
            autoTestResult.Add(overloadRetrieved);

            return (1);
        }

        /// <summary>
        /// Like the Complete method, this one only logs the header pair and returns 1. It never
        /// constructs a DelayLine or calls Reset.
        /// </summary>
        public static int testReset__DelayLine(ref List<String> autoTestResult)
        {
            const String testRetrieved = "Reset__DelayLine test called";
            autoTestResult.Add(testRetrieved);
            const String overloadRetrieved = "Reset__DelayLine 1 overloads";
            autoTestResult.Add(overloadRetrieved);

            return (1);
        }

        /// <summary>
        /// Runs thirteen cases over five overloads. Cases 1 to 3 use the reader with long indices
        /// and a destination offset. Cases 4 to 6 use an array with int indices and an offset.
        /// Cases 7 to 9 use the reader without an offset, cases 10 to 12 use an array without an
        /// offset, and case 13 uses the two-array form. Case numbers start again at #1 for each
        /// overload's messages.
        /// </summary>
        public static int testDoFilterDirect__DelayLine(ref List<String> autoTestResult)
        {
            const String testRetrieved = "DoFilterDirect__DelayLine test called";
            autoTestResult.Add(testRetrieved);
            const String overloadRetrieved = "DoFilterDirect__DelayLine 5 overloads";
            autoTestResult.Add(overloadRetrieved);

            // The tolerance here is looser than in the design test: 1 / 1000 = 0.001 percent,
            // which is a relative error of 1e-5. For example, an expected 0.9510565 allows an
            // absolute difference of about 9.5e-6.
            double maxDeviationFactor = 1d / 1000;

            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                long sourceIndex_1 = 0;
                // Starting at destination index 0 with a count equal to the whole source, the
                // expected output is the full 20-sample sequence, unchanged and in the same
                // positions.
                int destinationIndex_1 = 0;
                // The count comes from the source length, 20, so the whole source is read in one
                // call.
                int count_1 = sourceData.Length;

                //Параметры эталонного выхода
                float[] etalonDestinationData_1 = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_1 = new float[destinationIndex_1 + count_1];

                // Construction, predictor setup, the filter call and the comparison are all inside
                // the try block. An exception from any of them is caught and recorded as a failure
                // of this case.
                try
                {
                    // Each case builds a fresh DelayLine, so nothing held by an earlier case's
                    // instance can affect this one. Every case passes the same constructor
                    // argument, 0.
                    DelayLine newDelayLine = new DelayLine(0);
                    // The predictor is set on the new instance before DoFilterDirect is called,
                    // and every case follows this same order.
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // Read is passed as a method group for the FilterReadDelegate parameter. The
                    // reader wraps this case's own copy of the source array.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_1, sourceIndex_1, destinationIndex_1, count_1);
                    // The loop covers the whole destination, including any slots before
                    // destinationIndex. In this case there are none, so all 20 positions are
                    // visited.
                    for (int i = 0; i < destinationData_1.Length; i++)
                    {
                        // Zero entries in either array are skipped. Positions expected to hold 0f,
                        // such as index 4 here, are therefore not verified by value.
                        if (Math.Abs(destinationData_1[i]) > 1e-15 && Math.Abs(etalonDestinationData_1[i]) > 1e-15)
                            if( Math.Abs((destinationData_1[i] - etalonDestinationData_1[i])/ etalonDestinationData_1[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // The message names the long-index reader overload and this case's number
                    // within that overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #1 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                long sourceIndex_2 = 5;
                // Reading 10 samples from source index 5 into destination index 4 means
                // destination[k] is expected to equal source[k + 1] for k from 4 to 13. For
                // example, destination[4] should be source[5], which is -0.951.
                int destinationIndex_2 = 4;
                // With a count of 10 and a start of 5, the call reads source positions 5 to 14 and
                // stays within the 20-sample source.
                int count_2 = 10;

                //Параметры эталонного выхода
                float[] etalonDestinationData_2 = new float[] { 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_2 = new float[destinationIndex_2 + count_2];

                // The try block here also covers a fresh DelayLine and a fresh TestReader, so case
                // 1's reads do not carry over.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The destination has length 4 + 10 = 14. Its first four slots are never given
                    // a value by this test, and the expected array shows them as zero.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_2, sourceIndex_2, destinationIndex_2, count_2);
                    for (int i = 0; i < destinationData_2.Length; i++)
                    {
                        // The four leading zero slots drop out under the magnitude test. Only
                        // positions 4 to 13, where the values are non-zero, are actually compared.
                        if (Math.Abs(destinationData_2[i]) > 1e-15 && Math.Abs(etalonDestinationData_2[i]) > 1e-15)
                            if( Math.Abs((destinationData_2[i] - etalonDestinationData_2[i])/ etalonDestinationData_2[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #2 of the long-index reader overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #2 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                long sourceIndex_3 = 5;
                // Starting at source index 5 with a count of 25 reaches position 29, which is 10
                // samples past the last source sample at 19.
                int destinationIndex_3 = 4;
                // The destination is 4 + 25 = 29 long. The expected array places source samples 5
                // to 19 at destination 4 to 18, followed by zeros for the slots that go past the
                // end of the source.
                int count_3 = 25;

                //Параметры эталонного выхода
                float[] etalonDestinationData_3 = new float[] { 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f, 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    0f 
                };
                    
                //Выход
                float[] destinationData_3 = new float[destinationIndex_3 + count_3];

                // This case exercises reading past the end of the source through the reader. Any
                // exception that causes is recorded as a failure of case #3.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The same call shape as case 2, with only the count increased to go beyond
                    // the source.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_3, sourceIndex_3, destinationIndex_3, count_3);
                    for (int i = 0; i < destinationData_3.Length; i++)
                    {
                        // The trailing expected zeros fall under the magnitude skip. Whatever
                        // values the call writes past destination index 18, they are not compared.
                        if (Math.Abs(destinationData_3[i]) > 1e-15 && Math.Abs(etalonDestinationData_3[i]) > 1e-15)
                            if( Math.Abs((destinationData_3[i] - etalonDestinationData_3[i])/ etalonDestinationData_3[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #3 of the long-index reader overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #3 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                long sourceIndex_4 = 0;
                // The array overload takes its source index as an int. The long variable is kept
                // for the same layout as the reader cases and is cast at the call.
                int destinationIndex_4 = 0;
                // As in case 1, the whole 20-sample source is copied to the start of the
                // destination.
                int count_4 = sourceData.Length;

                //Параметры эталонного выхода
                float[] etalonDestinationData_4 = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_4 = new float[destinationIndex_4 + count_4];

                // Here the source array is passed directly, with no TestReader. This checks the
                // array path of DoFilterDirect against the same expected data as the reader path.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The cast from long to int is exact for this value of 0.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_4, (int)sourceIndex_4, destinationIndex_4, count_4);
                    for (int i = 0; i < destinationData_4.Length; i++)
                    {
                        // The same relative-error rule applies: both values must be above 1e-15 in
                        // magnitude before the 1e-5 relative check is made.
                        if (Math.Abs(destinationData_4[i]) > 1e-15 && Math.Abs(etalonDestinationData_4[i]) > 1e-15)
                            if( Math.Abs((destinationData_4[i] - etalonDestinationData_4[i])/ etalonDestinationData_4[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // The message names the int-index array overload, and its case numbers start
                    // again at #1.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                long sourceIndex_5 = 5;
                // This is the same window as case 2 (source 5, destination 4, count 10), now
                // through the array overload. The expected array is identical to the one in case
                // 2.
                int destinationIndex_5 = 4;
                // The count of 10 keeps the read within the source, ending at position 14.
                int count_5 = 10;

                //Параметры эталонного выхода
                float[] etalonDestinationData_5 = new float[] { 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_5 = new float[destinationIndex_5 + count_5];

                // Again a fresh DelayLine is used. There is no reader, so the call reads from
                // sourceData as an array.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The index 5 is cast from long to int without change.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_5, (int)sourceIndex_5, destinationIndex_5, count_5);
                    for (int i = 0; i < destinationData_5.Length; i++)
                    {
                        if (Math.Abs(destinationData_5[i]) > 1e-15 && Math.Abs(etalonDestinationData_5[i]) > 1e-15)
                            if( Math.Abs((destinationData_5[i] - etalonDestinationData_5[i])/ etalonDestinationData_5[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is reported as case #2 of the array overload with a
                    // destination offset.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                long sourceIndex_6 = 5;
                // Starting at source index 5 with a count of 15 ends exactly at the source's last
                // sample (5 + 15 = 20). Unlike case 3, nothing is read past the end.
                int destinationIndex_6 = 4;
                // The destination is 4 + 15 = 19 long. Destination 4 to 18 is expected to equal
                // source 5 to 19.
                int count_6 = 15;

                //Параметры эталонного выхода
                float[] etalonDestinationData_6 = new float[] { 
                    0f, 
                    0f, 
                    0f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_6 = new float[destinationIndex_6 + count_6];

                // This is the last array case with a destination offset. Its try block covers
                // construction, the call and the comparison.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The call reads from the array for 15 samples starting at index 5 and writes
                    // from destination index 4 onward.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_6, (int)sourceIndex_6, destinationIndex_6, count_6);
                    for (int i = 0; i < destinationData_6.Length; i++)
                    {
                        // Only non-zero positions 4 to 18 take part in the comparison.
                        if (Math.Abs(destinationData_6[i]) > 1e-15 && Math.Abs(etalonDestinationData_6[i]) > 1e-15)
                            if( Math.Abs((destinationData_6[i] - etalonDestinationData_6[i])/ etalonDestinationData_6[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #3 of this overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                int sourceIndex_7 = 0;
                // The four-argument reader overload has no destination index. Output is written
                // from destination[0], and the destination is exactly count long, which here is
                // 20.
                int count_7 = sourceData.Length;

                //Параметры эталонного выхода
                float[] etalonDestinationData_7 = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_7 = new float[0 + count_7];

                // This case repeats the full copy of case 1 through the overload that has no
                // destination offset.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // There is no destinationIndex argument. The expected array starts directly
                    // with source[0], with no leading zeros.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_7, sourceIndex_7, count_7);
                    for (int i = 0; i < destinationData_7.Length; i++)
                    {
                        // All 20 positions are checked except those where either value is at or
                        // below 1e-15 in magnitude, such as the 0f at index 4.
                        if (Math.Abs(destinationData_7[i]) > 1e-15 && Math.Abs(etalonDestinationData_7[i]) > 1e-15)
                            if( Math.Abs((destinationData_7[i] - etalonDestinationData_7[i])/ etalonDestinationData_7[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // The message names the reader overload without a destination offset, and its
                    // numbering starts again at #1.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                int sourceIndex_8 = 5;
                // Ten samples from source index 5 land at destination 0 to 9. Destination[k] is
                // expected to equal source[k + 5], so destination[0] should be -0.951.
                int count_8 = 10;

                //Параметры эталонного выхода
                float[] etalonDestinationData_8 = new float[] { 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_8 = new float[0 + count_8];

                // A fresh reader and a fresh DelayLine keep this case independent of case 7.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The call gets an int source index directly, since this overload does not
                    // take a long.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_8, sourceIndex_8, count_8);
                    for (int i = 0; i < destinationData_8.Length; i++)
                    {
                        // All ten expected values are non-zero, so every position is compared.
                        if (Math.Abs(destinationData_8[i]) > 1e-15 && Math.Abs(etalonDestinationData_8[i]) > 1e-15)
                            if( Math.Abs((destinationData_8[i] - etalonDestinationData_8[i])/ etalonDestinationData_8[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #2 of this reader overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Оператор создания источника данных
                TestReader sourceDataReader = new TestReader(sourceData);

                //Аргументы
                int sourceIndex_9 = 5;
                // Fifteen samples from source index 5 run exactly to the end of the source, with
                // none read beyond it.
                int count_9 = 15;

                //Параметры эталонного выхода
                float[] etalonDestinationData_9 = new float[] { 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_9 = new float[0 + count_9];

                // The same setup as case 8, with a longer count.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The destination is 15 long and is filled from index 0 with source positions
                    // 5 to 19.
                    newDelayLine.DoFilterDirect(sourceDataReader.Read, destinationData_9, sourceIndex_9, count_9);
                    for (int i = 0; i < destinationData_9.Length; i++)
                    {
                        if (Math.Abs(destinationData_9[i]) > 1e-15 && Math.Abs(etalonDestinationData_9[i]) > 1e-15)
                            if( Math.Abs((destinationData_9[i] - etalonDestinationData_9[i])/ etalonDestinationData_9[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #3 of this reader overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                int sourceIndex_10 = 0;
                // This is the array form of case 7: the full 20-sample source is copied to
                // destination 0 to 19.
                int count_10 = sourceData.Length;

                //Параметры эталонного выхода
                float[] etalonDestinationData_10 = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_10 = new float[0 + count_10];

                // The array is passed directly here, so TestReader plays no part in this case.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // This array overload, without a destination offset, takes an int source index
                    // and a count.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_10, sourceIndex_10, count_10);
                    for (int i = 0; i < destinationData_10.Length; i++)
                    {
                        if (Math.Abs(destinationData_10[i]) > 1e-15 && Math.Abs(etalonDestinationData_10[i]) > 1e-15)
                            if( Math.Abs((destinationData_10[i] - etalonDestinationData_10[i])/ etalonDestinationData_10[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // The numbering starts again at #1 for the array overload without a
                    // destination offset.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #1 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                int sourceIndex_11 = 5;
                // This is the same window as case 8: source 5 to 14 into destination 0 to 9.
                int count_11 = 10;

                //Параметры эталонного выхода
                float[] etalonDestinationData_11 = new float[] { 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_11 = new float[0 + count_11];

                // The try block covers a new DelayLine with the zero predictor and the call on the
                // array.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The destination has length 10, the same as the count, so every slot is
                    // expected to receive a sample.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_11, sourceIndex_11, count_11);
                    for (int i = 0; i < destinationData_11.Length; i++)
                    {
                        if (Math.Abs(destinationData_11[i]) > 1e-15 && Math.Abs(etalonDestinationData_11[i]) > 1e-15)
                            if( Math.Abs((destinationData_11[i] - etalonDestinationData_11[i])/ etalonDestinationData_11[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #2 of this array overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #2 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };

                //Аргументы
                int sourceIndex_12 = 5;
                // Source 5 to 19 goes into destination 0 to 14. This ends exactly at the source's
                // last sample.
                int count_12 = 15;

                //Параметры эталонного выхода
                float[] etalonDestinationData_12 = new float[] { 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_12 = new float[0 + count_12];

                // This is the last of the four-argument cases, through the array path.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The call reads 15 samples from the array starting at index 5.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_12, sourceIndex_12, count_12);
                    for (int i = 0; i < destinationData_12.Length; i++)
                    {
                        if (Math.Abs(destinationData_12[i]) > 1e-15 && Math.Abs(etalonDestinationData_12[i]) > 1e-15)
                            if( Math.Abs((destinationData_12[i] - etalonDestinationData_12[i])/ etalonDestinationData_12[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // A failure here is recorded as case #3 of this array overload.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData, int sourceIndex, int count) in test #3 ({0})", e.Message));
                }
            }


            { //Функция void DelayLine.DoFilterDirect(float[] sourceData, float[] destinationData)
                //Данные из файла
                float[] sourceData = new float[] { 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    0f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    -1E-15f, 
                    0.9510565162951535f, 
                    -0.5877852522924731f, 
                    -0.5877852522924731f, 
                    0.9510565162951535f, 
                    1E-15f, 
                    -0.9510565162951535f, 
                    0.5877852522924731f, 
                    0.5877852522924731f, 
                    -0.9510565162951535f, 
                    1E-15f 
                };
                    
                //Выход
                float[] destinationData_13 = new float[sourceData.Length];

                // The two-array overload is given no index or count. Its expected output is the
                // source array itself, so no separate expected array is declared.
                try
                {
                    DelayLine newDelayLine = new DelayLine(0);
                    newDelayLine.Predictor = new SequencePredictorZero();
                    // The destination is the same length as the source, so the whole source is
                    // expected to appear in it position by position.
                    newDelayLine.DoFilterDirect(sourceData, destinationData_13);
                    for (int i = 0; i < destinationData_13.Length; i++)
                    {
                        // Each output sample is compared with the source sample at the same index,
                        // under the same 1e-15 skip and 1e-5 relative tolerance as the other
                        // cases.
                        if (Math.Abs(destinationData_13[i]) > 1e-15 && Math.Abs(sourceData[i]) > 1e-15)
                            if( Math.Abs((destinationData_13[i] - sourceData[i])/ sourceData[i])*100 > maxDeviationFactor)
                                throw new Exception("Error in calculations!");
                    }
                }
                catch(Exception e)
                {
                    // The message names the two-array overload, numbered #1 as its only case.
                    autoTestResult.Add(String.Format("DoFilterDirect__DelayLine(float[] sourceData, float[] destinationData) in test #1 ({0})", e.Message));
                }
            }

            // The returned 5 matches the "5 overloads" header line. It does not count the thirteen
            // cases or the failures.
            return (5);
        }


#endregion
    }
}

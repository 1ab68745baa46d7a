/*
 * Checks ChebyshevIIRF_Designing.GetCoefficients against sixteen fixed design cases, each built
 * with ChebyshevIIRF_Designing.GetParams_1 and compared with a stored two-row reference array. All
 * parameter objects are built first, outside any try block. Each case then calls GetCoefficients
 * inside its own try/catch, walks the reference row by row, and throws when one element's relative
 * error in percent exceeds realAccuracy. A failure only adds a numbered message to the caller's
 * list, and the later cases still run. Cases 1–8 use one cutoff with LF or HF; cases 9–16 use a
 * low and a high cutoff with Band or Reject, and only those skip near-zero elements.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    //===================================================================
    public static partial class AutoTest
    {
        //==================================================================
        public static int testGetCoefficients__ChebyshevIIRF_Designing(ref List<string> autoTestResult)
        {
            // The list works as a log: these two header strings go in first, and every later entry
            // describes one failing case. A null list throws here, before any case is built.
            autoTestResult.Add("GetCoefficients__ChebyshevIIRF_Designing test called");
            autoTestResult.Add("GetCoefficients__ChebyshevIIRF_Designing 1 overloads");

            // The tolerance is in percent because every check multiplies the relative error by
            // 100. An element passes while |good − test| / |good| is at most 1e-7. For the
            // reference 0.4112904481506228 that allows an absolute deviation of about 4.1e-8.
            double realAccuracy = 1e-5;//=0.00001

            //---------------------------
            //Test #1
            int filterOrder1 = 1;
            // Case 1 is a first-order LF design with 1 dB pass ripple and 1 dB stop attenuation,
            // signalFrequency 10000 and cutoffFrequency 3000.
            FilterType FT1 = FilterType.LF;
            int passRippleDecibels1 = 1;
            int stopAttenuationDecibels1 = 1;
            double signalFrequency1 = 10000;
            double passFrequency1 = 0.45261611671;
            // stopFrequency is 1 − passFrequency, here 1 − 0.45261611671 = 0.54738388329. Cases
            // 1–4 and 9–12 derive it this way; cases 5–8 and 13–16 pass passFrequency itself.
            double stopFrequency1 = 1 - passFrequency1;
            double cutoffFrequency1 = 3000;
            // LF and HF use the single-cutoff overload of GetParams_1. Its arguments run: order,
            // type, ripple, attenuation, stop frequency, signal frequency, cutoff, pass frequency.
            // The call sits outside any try block, so an exception here leaves the whole method
            // instead of being logged for this case.
            ChebyshevIIRF_Params filterParams1 = ChebyshevIIRF_Designing.GetParams_1(filterOrder1, FT1, passRippleDecibels1, stopAttenuationDecibels1,
            stopFrequency1, signalFrequency1, cutoffFrequency1, passFrequency1);
            // The reference holds two rows of two entries. The second row starts with 1, and the
            // two entries of the first row are equal. The comparison loop below checks all four
            // values.
            double[][] goodResult1 = new double[][] { new double[] { 0.4112904481506228, 0.4112904481506228 }, new double[] { 1, -0.17741910369875438 } };

            //Test #2
            int filterOrder2 = 1;
            // Case 2 differs from case 1 only in using HF. Its first-row entries have equal
            // magnitude and opposite sign.
            FilterType FT2 = FilterType.HF;
            int passRippleDecibels2 = 1;
            int stopAttenuationDecibels2 = 1;
            // Every case uses the same signalFrequency, 10000, so the cases vary only in order,
            // type, ripple, stop frequency and cutoffs.
            double signalFrequency2 = 10000;
            double passFrequency2 = 0.45261611671;
            double stopFrequency2 = 1 - passFrequency2;
            double cutoffFrequency2 = 3000;
            ChebyshevIIRF_Params filterParams2 = ChebyshevIIRF_Designing.GetParams_1(filterOrder2, FT2, passRippleDecibels2, stopAttenuationDecibels2,
            stopFrequency2, signalFrequency2, cutoffFrequency2, passFrequency2);
            // Neither row of case 2 contains a zero, so the unguarded relative check below never
            // divides by zero.
            double[][] goodResult2 = new double[][] { new double[] { 0.26942343084486775, -0.26942343084486775 }, new double[] { 1, 0.4611531383102644 } };

            //Test #3
            int filterOrder3 = 1;
            // Case 3 is case 1 with the pass ripple raised from 1 dB to 3 dB; the order stays 1.
            FilterType FT3 = FilterType.LF;
            int passRippleDecibels3 = 3;
            int stopAttenuationDecibels3 = 1;
            double signalFrequency3 = 10000;
            double passFrequency3 = 0.45261611671;
            double stopFrequency3 = 1 - passFrequency3;
            double cutoffFrequency3 = 3000;
            ChebyshevIIRF_Params filterParams3 = ChebyshevIIRF_Designing.GetParams_1(filterOrder3, FT3, passRippleDecibels3, stopAttenuationDecibels3,
            stopFrequency3, signalFrequency3, cutoffFrequency3, passFrequency3);
            // With the higher ripple, each reference row grows to four entries, so eight values
            // are compared for this case, against four for case 1.
            double[][] goodResult3 = new double[][] { new double[] { 0.10018718813527192, 0.3005615644058157, 0.3005615644058157, 0.10018718813527192 }, new double[] { 1, -0.28316104942487924, 0.6119232303657375, -0.5272646758586826 } };

            //Test #4
            int filterOrder4 = 1;
            // Case 4 is the HF counterpart of case 3, again with 3 dB ripple and order 1.
            FilterType FT4 = FilterType.HF;
            int passRippleDecibels4 = 3;
            int stopAttenuationDecibels4 = 1;
            double signalFrequency4 = 10000;
            double passFrequency4 = 0.45261611671;
            double stopFrequency4 = 1 - passFrequency4;
            double cutoffFrequency4 = 3000;
            ChebyshevIIRF_Params filterParams4 = ChebyshevIIRF_Designing.GetParams_1(filterOrder4, FT4, passRippleDecibels4, stopAttenuationDecibels4,
            stopFrequency4, signalFrequency4, cutoffFrequency4, passFrequency4);
            // The first row alternates in sign (0.0284…, −0.0853…, 0.0853…, −0.0284…), and every
            // entry is nonzero, so the unguarded check is defined.
            double[][] goodResult4 = new double[][] { new double[] { 0.028457541519584684, -0.08537262455875405, 0.08537262455875405, -0.028457541519584684 }, new double[] { 1, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524 } };

            //Test #5
            int filterOrder5 = 2;
            // Case 5 repeats case 1 with order 2 and with stopFrequency equal to passFrequency
            // instead of its complement.
            FilterType FT5 = FilterType.LF;
            int passRippleDecibels5 = 1;
            int stopAttenuationDecibels5 = 1;
            double signalFrequency5 = 10000;
            double passFrequency5 = 0.45261611671;
            // Cases 5–8 and 13–16 take this form, stopFrequency = passFrequency = 0.45261611671.
            double stopFrequency5 = passFrequency5;
            double cutoffFrequency5 = 3000;
            ChebyshevIIRF_Params filterParams5 = ChebyshevIIRF_Designing.GetParams_1(filterOrder5, FT5, passRippleDecibels5, stopAttenuationDecibels5,
            stopFrequency5, signalFrequency5, cutoffFrequency5, passFrequency5);
            // The expected arrays are identical to case 1's, so this case passes only if the
            // order-2 parameters yield the same two-entry rows as case 1.
            double[][] goodResult5 = new double[][] { new double[] { 0.4112904481506228, 0.4112904481506228 }, new double[] { 1, -0.17741910369875438 } };

            //Test #6
            int filterOrder6 = 2;
            // Case 6 repeats case 2 with order 2 and stopFrequency equal to passFrequency.
            FilterType FT6 = FilterType.HF;
            int passRippleDecibels6 = 1;
            int stopAttenuationDecibels6 = 1;
            double signalFrequency6 = 10000;
            double passFrequency6 = 0.45261611671;
            double stopFrequency6 = passFrequency6;
            double cutoffFrequency6 = 3000;
            ChebyshevIIRF_Params filterParams6 = ChebyshevIIRF_Designing.GetParams_1(filterOrder6, FT6, passRippleDecibels6, stopAttenuationDecibels6,
            stopFrequency6, signalFrequency6, cutoffFrequency6, passFrequency6);
            // The reference equals case 2's.
            double[][] goodResult6 = new double[][] { new double[] { 0.26942343084486775, -0.26942343084486775 }, new double[] { 1, 0.4611531383102644 } };

            //Test #7
            int filterOrder7 = 2;
            // Case 7 is the order-2 LF design with 3 dB ripple.
            FilterType FT7 = FilterType.LF;
            int passRippleDecibels7 = 3;
            int stopAttenuationDecibels7 = 1;
            double signalFrequency7 = 10000;
            double passFrequency7 = 0.45261611671;
            double stopFrequency7 = passFrequency7;
            double cutoffFrequency7 = 3000;
            ChebyshevIIRF_Params filterParams7 = ChebyshevIIRF_Designing.GetParams_1(filterOrder7, FT7, passRippleDecibels7, stopAttenuationDecibels7,
            stopFrequency7, signalFrequency7, cutoffFrequency7, passFrequency7);
            // Four entries per row, and the first row is symmetric (0.5446…, 1.0161…, 1.0161…,
            // 0.5446…).
            double[][] goodResult7 = new double[][] { new double[] { 0.5446912698253252, 1.0161427070287585, 1.0161427070287585, 0.5446912698253252 }, new double[] { 1, 0.9747484631398343, 0.8556636963635341, 0.2912557942047989 } };

            //Test #8
            int filterOrder8 = 2;
            // Case 8 is the order-2 HF design with 3 dB ripple.
            FilterType FT8 = FilterType.HF;
            int passRippleDecibels8 = 3;
            int stopAttenuationDecibels8 = 1;
            double signalFrequency8 = 10000;
            double passFrequency8 = 0.45261611671;
            double stopFrequency8 = passFrequency8;
            double cutoffFrequency8 = 3000;
            ChebyshevIIRF_Params filterParams8 = ChebyshevIIRF_Designing.GetParams_1(filterOrder8, FT8, passRippleDecibels8, stopAttenuationDecibels8,
            stopFrequency8, signalFrequency8, cutoffFrequency8, passFrequency8);
            // The first row is antisymmetric, and the second row ends with a negative value. Both
            // are compared with the same signed relative formula, so a sign flip fails the case.
            double[][] goodResult8 = new double[][] { new double[] { 0.4037385368750083, -0.26337173367751593, 0.26337173367751593, -0.4037385368750083 }, new double[] { 1, 0.30675383900172665, 0.5238441306372861, -0.11713024946948891 } };

            //Test #9
            int filterOrder9 = 1;
            // Case 9 opens the two-cutoff group: a Band design with 2 dB ripple and cutoffs of
            // 1000 and 4000.
            FilterType FT9 = FilterType.Band;
            int passRippleDecibels9 = 2;
            int stopAttenuationDecibels9 = 1;
            double signalFrequency9 = 10000;
            double passFrequency9 = 0.45261611671;
            double stopFrequency9 = 1 - passFrequency9;
            double cutoffLowFrequency9 = 1000;
            double cutoffHighFrequency9 = 4000;
            // The two-cutoff overload takes cutoffLowFrequency and cutoffHighFrequency where the
            // single-cutoff overload takes one cutoff, still followed by passFrequency.
            ChebyshevIIRF_Params filterParams9 = ChebyshevIIRF_Designing.GetParams_1(filterOrder9, FT9, passRippleDecibels9, stopAttenuationDecibels9,
            stopFrequency9, signalFrequency9, cutoffLowFrequency9, cutoffHighFrequency9, passFrequency9);
            // Each row has three entries. The first row matches case 1's value in magnitude around
            // an exact 0. The second row holds a −1.2e-16 residue and the magnitude of case 1's
            // second denominator entry.
            double[][] goodResult9 = new double[][] {new double[] {0.4112904481506228, 0, -0.4112904481506228 },
                                                     new double[] {1,-1.226572571339495E-16,0.17741910369875438 }};

            //Test #10
            int filterOrder10 = 1;
            // Case 10 is the Reject counterpart of case 9 with the same ripple and cutoffs.
            FilterType FT10 = FilterType.Reject;
            int passRippleDecibels10 = 2;
            int stopAttenuationDecibels10 = 1;
            double signalFrequency10 = 10000;
            double passFrequency10 = 0.45261611671;
            double stopFrequency10 = 1 - passFrequency10;
            double cutoffLowFrequency10 = 1000;
            double cutoffHighFrequency10 = 4000;
            ChebyshevIIRF_Params filterParams10 = ChebyshevIIRF_Designing.GetParams_1(filterOrder10, FT10, passRippleDecibels10, stopAttenuationDecibels10,
            stopFrequency10, signalFrequency10, cutoffLowFrequency10, cutoffHighFrequency10, passFrequency10);
            // The middle entries of both rows, −5.6e-17, are below the 1e-15 guard and are never
            // compared. That leaves four checked values.
            double[][] goodResult10 = new double[][] { new double[] { 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775},
                                                       new double[]{1,-5.613419882731051E-17,-0.4611531383102644}};

            //Test #11
            int filterOrder11 = 1;
            // Case 11 is the Band design with the pass ripple raised to 4 dB.
            FilterType FT11 = FilterType.Band;
            int passRippleDecibels11 = 4;
            int stopAttenuationDecibels11 = 1;
            double signalFrequency11 = 10000;
            double passFrequency11 = 0.45261611671;
            double stopFrequency11 = 1 - passFrequency11;
            double cutoffLowFrequency11 = 1000;
            double cutoffHighFrequency11 = 4000;
            ChebyshevIIRF_Params filterParams11 = ChebyshevIIRF_Designing.GetParams_1(filterOrder11, FT11, passRippleDecibels11, stopAttenuationDecibels11,
            stopFrequency11, signalFrequency11, cutoffLowFrequency11, cutoffHighFrequency11, passFrequency11);
            // Rows grow to five entries. The exact zeros in the first row are skipped by the
            // guard, whatever the computed value there.
            double[][] goodResult11 = new double[][] {
                new double[] { 0.18914585035343637, 0, -0.37829170070687274, 0, 0.18914585035343637 },
                new double[] { 1, -3.3306690738754696E-15, -0.04897849239665275, 1.5543122344752192E-15, 0.6226000782323383 } };

            //Test #12
            int filterOrder12 = 1;
            // Case 12 is the Reject design with 4 dB ripple.
            FilterType FT12 = FilterType.Reject;
            int passRippleDecibels12 = 4;
            int stopAttenuationDecibels12 = 1;
            double signalFrequency12 = 10000;
            double passFrequency12 = 0.45261611671;
            double stopFrequency12 = 1 - passFrequency12;
            double cutoffLowFrequency12 = 1000;
            double cutoffHighFrequency12 = 4000;
            ChebyshevIIRF_Params filterParams12 = ChebyshevIIRF_Designing.GetParams_1(filterOrder12, FT12, passRippleDecibels12, stopAttenuationDecibels12,
            stopFrequency12, signalFrequency12, cutoffLowFrequency12, cutoffHighFrequency12, passFrequency12);
            // The −3.6e-17 entries in the first row fall below the 1e-15 guard and are skipped.
            double[][] goodResult12 = new double[][] {
                new double[] { 0.08647664997932251, -3.60347089979275E-17, 0.17295329995864503, -3.60347089979275E-17, 0.08647664997932251 },
                new double[] { 1, -1.1102230246251565E-15, -0.9088865941303775, 8.881784197001252E-16, 0.6731249567225767 } };

            //Test #13
            int filterOrder13 = 2;
            // Case 13 repeats case 9 with order 2 and stopFrequency equal to passFrequency.
            FilterType FT13 = FilterType.Band;
            int passRippleDecibels13 = 2;
            int stopAttenuationDecibels13 = 1;
            double signalFrequency13 = 10000;
            double passFrequency13 = 0.45261611671;
            double stopFrequency13 = passFrequency13;
            double cutoffLowFrequency13 = 1000;
            double cutoffHighFrequency13 = 4000;
            ChebyshevIIRF_Params filterParams13 = ChebyshevIIRF_Designing.GetParams_1(filterOrder13, FT13, passRippleDecibels13, stopAttenuationDecibels13,
            stopFrequency13, signalFrequency13, cutoffLowFrequency13, cutoffHighFrequency13, passFrequency13);
            // The reference equals case 9's.
            double[][] goodResult13 = new double[][] {new double[] {0.4112904481506228, 0, -0.4112904481506228 },
                                                     new double[] {1,-1.226572571339495E-16,0.17741910369875438 }};

            //Test #14
            int filterOrder14 = 2;
            // Case 14 repeats case 10 with order 2 and stopFrequency equal to passFrequency.
            FilterType FT14 = FilterType.Reject;
            int passRippleDecibels14 = 2;
            int stopAttenuationDecibels14 = 1;
            double signalFrequency14 = 10000;
            double passFrequency14 = 0.45261611671;
            double stopFrequency14 = passFrequency14;
            double cutoffLowFrequency14 = 1000;
            double cutoffHighFrequency14 = 4000;
            ChebyshevIIRF_Params filterParams14 = ChebyshevIIRF_Designing.GetParams_1(filterOrder14, FT14, passRippleDecibels14, stopAttenuationDecibels14,
            stopFrequency14, signalFrequency14, cutoffLowFrequency14, cutoffHighFrequency14, passFrequency14);
            // The reference equals case 10's, so the same two middle entries are skipped.
            double[][] goodResult14 = new double[][] { new double[] { 0.26942343084486775, -5.613419882731051E-17, 0.26942343084486775},
                                                       new double[]{1,-5.613419882731051E-17,-0.4611531383102644}};

            //Test #15
            int filterOrder15 = 2;
            // Case 15 is the order-2 Band design with 4 dB ripple.
            FilterType FT15 = FilterType.Band;
            int passRippleDecibels15 = 4;
            int stopAttenuationDecibels15 = 1;
            double signalFrequency15 = 10000;
            double passFrequency15 = 0.45261611671;
            double stopFrequency15 = passFrequency15;
            double cutoffLowFrequency15 = 1000;
            double cutoffHighFrequency15 = 4000;
            ChebyshevIIRF_Params filterParams15 = ChebyshevIIRF_Designing.GetParams_1(filterOrder15, FT15, passRippleDecibels15, stopAttenuationDecibels15,
            stopFrequency15, signalFrequency15, cutoffLowFrequency15, cutoffHighFrequency15, passFrequency15);
            // Entries of about 1e-15 and -2.2e-16 are skipped by the guard. Entries with a
            // negative value, such as the -0.6179948602750438 term, are compared by magnitude.
            double[][] goodResult15 = new double[][] {
                new double[] { 0.5305919544926774, -2.220446049250313E-16, -0.6179948602750438, -2.220446049250313E-16, 0.5305919544926774 },
                new double[] { 1, -1.3322676295501878E-15, -0.3500033620071129, 1.1102230246251565E-16, 0.32917540725328615 } };

            //Test #16
            int filterOrder16 = 2;
            // Case 16 is the order-2 Reject design with 4 dB ripple.
            FilterType FT16 = FilterType.Reject;
            int passRippleDecibels16 = 4;
            int stopAttenuationDecibels16 = 1;
            double signalFrequency16 = 10000;
            double passFrequency16 = 0.45261611671;
            double stopFrequency16 = passFrequency16;
            double cutoffLowFrequency16 = 1000;
            double cutoffHighFrequency16 = 4000;
            ChebyshevIIRF_Params filterParams16 = ChebyshevIIRF_Designing.GetParams_1(filterOrder16, FT16, passRippleDecibels16, stopAttenuationDecibels16,
            stopFrequency16, signalFrequency16, cutoffLowFrequency16, cutoffHighFrequency16, passFrequency16);
            // The exact zeros in the first row are skipped. The small 0.0229… entry is above the
            // guard and is still checked relatively.
            double[][] goodResult16 = new double[][] {
                new double[] { 0.4227206878282295, 0, 0.022918805897621852, 0, 0.4227206878282295 },
                new double[] { 1, 1.5543122344752192E-15, -0.47445146187030374, -7.771561172376096E-16, 0.3428116434243846 } };

            //------------------------------
            try
            {
                // The call sits inside the try, so any exception from GetCoefficients is caught
                // and logged as a case 1 failure, just like a value mismatch.
                double[][] testResult1 = ChebyshevIIRF_Designing.GetCoefficients(filterParams1);
                // The loops follow the reference's dimensions, so extra rows or entries in the
                // computed array go unchecked. A shorter computed array raises
                // IndexOutOfRangeException, and the catch logs its message.
                for (int i = 0; i < goodResult1.Length; i++)
                {
                    for (int j = 0; j < goodResult1[i].Length; j++)
                    {
                        // Case 1's references contain no zero, so the division is defined. Worked
                        // example: a computed 0.41129046 differs from 0.4112904481506228 by about
                        // 1.18e-8, a relative error of 2.9e-8, or 2.9e-6 percent, which is below
                        // 1e-5 and passes.
                        if (Math.Abs((goodResult1[i][j] - testResult1[i][j]) / goodResult1[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                // The throw leaves both loops at the first bad element, so at most one message is
                // logged per case. That message carries the exception text, for example "Error in
                // calculations!" for a mismatch.
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #1 ({0})", e.Message));
            }

            // Each case has its own try, so a failure in case 1 does not stop case 2 from running.
            try
            {
                double[][] testResult2 = ChebyshevIIRF_Designing.GetCoefficients(filterParams2);
                for (int i = 0; i < goodResult2.Length; i++)
                {
                    for (int j = 0; j < goodResult2[i].Length; j++)
                    {
                        // Same unguarded relative check as case 1. The HF references here are all
                        // nonzero.
                        if (Math.Abs((goodResult2[i][j] - testResult2[i][j]) / goodResult2[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #2 ({0})", e.Message));
            }

            try
            {
                double[][] testResult3 = ChebyshevIIRF_Designing.GetCoefficients(filterParams3);
                for (int i = 0; i < goodResult3.Length; i++)
                {
                    for (int j = 0; j < goodResult3[i].Length; j++)
                    {
                        // Case 3 compares all eight entries with the same percent tolerance.
                        if (Math.Abs((goodResult3[i][j] - testResult3[i][j]) / goodResult3[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #3 ({0})", e.Message));
            }

            try
            {
                double[][] testResult4 = ChebyshevIIRF_Designing.GetCoefficients(filterParams4);
                for (int i = 0; i < goodResult4.Length; i++)
                {
                    for (int j = 0; j < goodResult4[i].Length; j++)
                    {
                        // Case 4's negative entries go through the signed division, so a computed
                        // value with the wrong sign gives a relative error near 2, which is 200
                        // percent, and fails.
                        if (Math.Abs((goodResult4[i][j] - testResult4[i][j]) / goodResult4[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #4 ({0})", e.Message));
            }

            try
            {
                double[][] testResult5 = ChebyshevIIRF_Designing.GetCoefficients(filterParams5);
                for (int i = 0; i < goodResult5.Length; i++)
                {
                    for (int j = 0; j < goodResult5[i].Length; j++)
                    {
                        // Case 5 compares the order-2 result against case 1's two-entry rows.
                        // Computed entries beyond index 1 are not looked at.
                        if (Math.Abs((goodResult5[i][j] - testResult5[i][j]) / goodResult5[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #5 ({0})", e.Message));
            }

            try
            {
                double[][] testResult6 = ChebyshevIIRF_Designing.GetCoefficients(filterParams6);
                for (int i = 0; i < goodResult6.Length; i++)
                {
                    for (int j = 0; j < goodResult6[i].Length; j++)
                    {
                        // Case 6 mirrors case 5 for HF.
                        if (Math.Abs((goodResult6[i][j] - testResult6[i][j]) / goodResult6[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #6 ({0})", e.Message));
            }

            try
            {
                double[][] testResult7 = ChebyshevIIRF_Designing.GetCoefficients(filterParams7);
                for (int i = 0; i < goodResult7.Length; i++)
                {
                    for (int j = 0; j < goodResult7[i].Length; j++)
                    {
                        // Case 7, unguarded, with four entries per row.
                        if (Math.Abs((goodResult7[i][j] - testResult7[i][j]) / goodResult7[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #7 ({0})", e.Message));
            }

            try
            {
                double[][] testResult8 = ChebyshevIIRF_Designing.GetCoefficients(filterParams8);
                for (int i = 0; i < goodResult8.Length; i++)
                {
                    for (int j = 0; j < goodResult8[i].Length; j++)
                    {
                        // Case 8 is the last unguarded case; from case 9 on, each comparison first
                        // checks both magnitudes.
                        if (Math.Abs((goodResult8[i][j] - testResult8[i][j]) / goodResult8[i][j]) * 100 > realAccuracy)
                            throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #8 ({0})", e.Message));
            }

            try
            {
                double[][] testResult9 = ChebyshevIIRF_Designing.GetCoefficients(filterParams9);
                for (int i = 0; i < goodResult9.Length; i++)
                {
                    for (int j = 0; j < goodResult9[i].Length; j++)
                    {
                        // The band and reject references hold exact zeros and tiny residues such
                        // as -1.2e-16, where a relative error would divide by zero or blow up. An
                        // element is compared only when the expected magnitude exceeds 1e-15 and
                        // the computed magnitude exceeds 1e-15. Any other
                        // element is skipped and cannot fail the case.
                        if (Math.Abs(goodResult9[i][j]) > 1e-15 && Math.Abs(testResult9[i][j]) > 1e-15)
                            if (Math.Abs((goodResult9[i][j] - testResult9[i][j]) / goodResult9[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                // The message format matches the unguarded cases; only the number differs.
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #9 ({0})", e.Message));
            }

            try
            {
                // Case 10 uses the same guarded loop as case 9.
                double[][] testResult10 = ChebyshevIIRF_Designing.GetCoefficients(filterParams10);
                for (int i = 0; i < goodResult10.Length; i++)
                {
                    for (int j = 0; j < goodResult10[i].Length; j++)
                    {
                        // With the middle entries skipped, only 0.2694…, 0.2694…, 1 and −0.4611…
                        // are compared here.
                        if (Math.Abs(goodResult10[i][j]) > 1e-15 && Math.Abs(testResult10[i][j]) > 1e-15)
                            if (Math.Abs((goodResult10[i][j] - testResult10[i][j]) / goodResult10[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #10 ({0})", e.Message));
            }

            try
            {
                double[][] testResult11 = ChebyshevIIRF_Designing.GetCoefficients(filterParams11);
                for (int i = 0; i < goodResult11.Length; i++)
                {
                    for (int j = 0; j < goodResult11[i].Length; j++)
                    {
                        // The guard needs both magnitudes above 1e-15. A computed value at or
                        // below 1e-15 leaves the element unchecked even when the reference is
                        // large, such as 0.189.
                        if (Math.Abs(goodResult11[i][j]) > 1e-15 && Math.Abs(testResult11[i][j]) > 1e-15)
                            if (Math.Abs((goodResult11[i][j] - testResult11[i][j]) / goodResult11[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #11 ({0})", e.Message));
            }


            try
            {
                double[][] testResult12 = ChebyshevIIRF_Designing.GetCoefficients(filterParams12);
                for (int i = 0; i < goodResult12.Length; i++)
                {
                    for (int j = 0; j < goodResult12[i].Length; j++)
                    {
                        // For case 12, the entries −1.1e-15 and 8.9e-16 in the second row straddle
                        // the 1e-15 threshold: the first is compared relatively, and the second is
                        // skipped.
                        if (Math.Abs(goodResult12[i][j]) > 1e-15 && Math.Abs(testResult12[i][j]) > 1e-15)
                            if (Math.Abs((goodResult12[i][j] - testResult12[i][j]) / goodResult12[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #12 ({0})", e.Message));
            }

            try
            {
                double[][] testResult13 = ChebyshevIIRF_Designing.GetCoefficients(filterParams13);
                for (int i = 0; i < goodResult13.Length; i++)
                {
                    for (int j = 0; j < goodResult13[i].Length; j++)
                    {
                        if (Math.Abs(goodResult13[i][j]) > 1e-15 && Math.Abs(testResult13[i][j]) > 1e-15)
                            if (Math.Abs((goodResult13[i][j] - testResult13[i][j]) / goodResult13[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #13 ({0})", e.Message));
            }

            try
            {
                double[][] testResult14 = ChebyshevIIRF_Designing.GetCoefficients(filterParams14);
                for (int i = 0; i < goodResult14.Length; i++)
                {
                    for (int j = 0; j < goodResult14[i].Length; j++)
                    {
                        if (Math.Abs(goodResult14[i][j]) > 1e-15 && Math.Abs(testResult14[i][j]) > 1e-15)
                            if (Math.Abs((goodResult14[i][j] - testResult14[i][j]) / goodResult14[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #14 ({0})", e.Message));
            }

            try
            {
                double[][] testResult15 = ChebyshevIIRF_Designing.GetCoefficients(filterParams15);
                for (int i = 0; i < goodResult15.Length; i++)
                {
                    for (int j = 0; j < goodResult15[i].Length; j++)
                    {
                        // Division by the signed reference, then Math.Abs, gives negative entries
                        // the same tolerance as positive ones. For example, a computed −0.61799486
                        // against −0.6179948602750438 gives about 4.5e-8 percent and passes.
                        if (Math.Abs(goodResult15[i][j]) > 1e-15 && Math.Abs(testResult15[i][j]) > 1e-15)
                            if (Math.Abs((goodResult15[i][j] - testResult15[i][j]) / goodResult15[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #15 ({0})", e.Message));
            }


            try
            {
                double[][] testResult16 = ChebyshevIIRF_Designing.GetCoefficients(filterParams16);
                for (int i = 0; i < goodResult16.Length; i++)
                {
                    for (int j = 0; j < goodResult16[i].Length; j++)
                    {
                        // The reference 0.022918805897621852 passes the guard. At 1e-7 relative,
                        // it allows an absolute deviation of only about 2.3e-9.
                        if (Math.Abs(goodResult16[i][j]) > 1e-15 && Math.Abs(testResult16[i][j]) > 1e-15)
                            if (Math.Abs((goodResult16[i][j] - testResult16[i][j]) / goodResult16[i][j]) * 100 > realAccuracy)
                                throw new Exception("Error in calculations!");

                    }
                }
            }
            catch (Exception e)
            {
                autoTestResult.Add(string.Format("GetCoefficients(ChebyshevIIRF_Params filterParams) in test #16 ({0})", e.Message));
            }

            // Returns 1 whenever the method finishes, even if cases failed. Failures show up only
            // as entries in autoTestResult after the two headers.
            return 1;
        }
        //==========================================================

    }//class
}//ns

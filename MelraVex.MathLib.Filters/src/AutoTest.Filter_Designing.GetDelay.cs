/*
 * Checks Filter_Designing.GetDelay against stored expected values for two of its overloads: one
 * takes a jagged array of two coefficient rows, the other a single tap array. Each case runs in
 * its own try block, so a failing or throwing case appends one line to the shared result list and
 * the later cases still run. A case fails when its deviation from the expected value, in percent
 * of that value, exceeds epsilon. The tap-array cases reuse the scalars fs, f, K and their copies
 * 2 to 4 only after every two-row case has run, so the two groups must stay in this order.
 */
using MelraVex.MathLib;
using MelraVex.MathLib.Filters;
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest//Filters
    {
        /// <summary>
        /// Adds a start line and an overload count to autoTestResult, then one line for each
        /// failing case; a passing case adds nothing. The list is only added to and is never
        /// reassigned, although it is passed by ref.
        /// </summary>
        public static int testGetDelay__Filter_Designing(ref List<string> autoTestResult)
        {
            // This call and the next sit outside any try block, so a null list throws to the
            // caller before any case runs.
            autoTestResult.Add("GetDelay__Filter_Designing test called");
            autoTestResult.Add("GetDelay__Filter_Designing 2 overloads");
            // The tolerance is in percent: 0.00001 percent is a relative error of 1e-7, so for K =
            // 0.0002479438532159703 the result may stray by about 2.5e-11 before the case fails.
            double epsilon = 0.00001;
            double fs, f;
            double[][] coeffs;
            double K;
            // Every case in this method uses a sampling rate of 10000.
            fs = 10000;
            f = 2314.453125;
            K = 0.0002479438532159703;
            // Row 0 is the numerator and row 1 the denominator. In every case here the two rows
            // have the same length and the denominator starts with 1.
            coeffs = new double[][]{ new double[] {5.791922201622681e-1, 5.791922201622681e-1 },
             new double[] {1, 1.5838444032453622e-1 }}; 
            
            double fs2, f2;
            double[][] coeffs2;
            double K2;
            fs2 = 10000;
            f2 = 2801.513671875;
            K2 = 0.660242574393285;
            // The second row is identical to the second row of coeffs, so these two cases differ
            // only in the first row, the frequency and the expected value.
            coeffs2 = new double[][]{ new double[] {4.208077798377319e-1, -4.208077798377319e-1 },
             new double[] {1, 1.5838444032453622e-1 }}; 
            
            double fs3, f3;
            double[][] coeffs3;
            double K3;
            fs3 = 10000;
            f3 = 2996.2158203125;
            K3 = 0.0007843049365998945;
            coeffs3 = new double[][]{ new double[] {2.5691560124846335e-1, 7.707468037453901e-1, 7.707468037453901e-1, 
                                     2.5691560124846335e-1}, new double[] {1, 5.772405248063023e-1, 4.2178704868956174e-1,
                                     .056297236491842616}};  
            
            double fs4, f4;
            double[][] coeffs4;
            double K4;
            fs4 = 10000;
            f4 = 2870.4833984375;
            K4 = 0.613052281632957;
            coeffs4 = new double[][]{ new double[] {9.853116092392711e-2, -2.955934827717813e-1, 2.955934827717813e-1, -9.853116092392711e-2 },
             new double[] {1, 5.772405248063023e-1, 4.217870486895618e-1, 5.629723649184262e-2 }}; 
            
            double fs5, f5;
            double[][] coeffs5;
            double K5;
            fs5 = 10000;
            f5 = 1259.765625;
            K5 = 0.812426849837388;
            // Three-entry rows. The middle numerator entry is exactly 0, while the middle
            // denominator entry is a tiny nonzero value, and both are passed to GetDelay as
            // written.
            coeffs5 = new double[][]{ new double[] {5.791922201622681e-1, 0, -5.791922201622681e-1 },
             new double[] {1, -8.767503074033517e-17, -1.5838444032453622e-1 }}; 
            
            double fs6, f6;
            double[][] coeffs6;
            double K6;
            fs6 = 10000;
            f6 = 3185.4248046875;
            K6 = 0.316619918842568;
            // This second row is identical to that of coeffs5.
            coeffs6 = new double[][]{ new double[] {4.208077798377319e-1, -8.767503074033517e-17, 4.208077798377319e-1 },
             new double[] {1, -8.767503074033517e-17, -1.5838444032453622e-1 }};
            
            double fs7, f7;
            double[][] coeffs7;
            double K7;
            fs7 = 10000;
            f7 = 4066.162109375;
            K7 = 0.642022137534009;
            // Five-entry rows, the longest two-row case here; several entries are exactly 0 or of
            // order 1e-16.
            coeffs7 = new double[][]{ new double[] {3.9133577250176865e-1, 0, -7.826715450035373e-1, 0, 3.9133577250176865e-1 },
             new double[] {1, -2.220446049250313e-16, -3.695273773512411e-1, 3.3306690738754696e-16, 1.9581571265583333e-1 }};
             
            double fs8, f8;
            double[][] coeffs8;
            double K8;
            fs8 = 10000;
            f8 = 1384.27734375;
            K8 = 0.351993540080247;
            coeffs8 = new double[][]{ new double[] {2.065720838261480e-1, -8.607832206208974E-17, 4.131441676522960e-1, -8.607832206208974E-17, 
                                     2.065720838261480e-1}, new double[] {1, 1.5543122344752192e-15, -3.6952737735124097e-1, -1.6653345369377348e-16, 
                                     1.9581571265583322e-1 }}; 
            
            double fs9, f9;
            double[][] coeffs9;
            double K9;
            fs9 = 10000;
            f9 = 2213.134765625;
            K9 = 0.642040277275728;
            coeffs9 = new double[][]{ new double[] {4.112904481506228e-1, 4.112904481506228e-1}, 
             new double[] {1, -1.7741910369875438e-1 }}; 
             
            double fs10, f10;
            double[][] coeffs10;
            double K10;
            fs10 = 10000;
            f10 = 2836.3037109375;
            K10 = 0.41510860062527;
            coeffs10 = new double[][]{ new double[] {2.6942343084486775e-1, -2.6942343084486775e-1}, 
             new double[] {1, 4.611531383102644e-1 }};  
             
            double fs11, f11;
            double[][] coeffs11;
            double K11;
            fs11 = 10000;
            f11 = 2548.2177734375;
            K11 = 0.66722915563569;
            coeffs11 = new double[][]{ new double[] {1.0018718813527192e-1, 3.005615644058157e-1, 3.005615644058157e-1, 1.0018718813527192e-1 }, 
             new double[] {1, -2.8316104942487924e-1, 6.119232303657375e-1, -5.272646758586826e-1 }};   
             
            double fs12, f12;
            double[][] coeffs12;
            double K12;
            fs12 = 10000;
            f12 = 3066.40625;
            K12 = 0.625529891446372;
            coeffs12 = new double[][]{ new double[] {2.8457541519584684e-2, -8.537262455875405e-2, 8.537262455875405e-2, 
                                      -2.8457541519584684e-2}, 
             new double[] {1, 1.5597027786362716, 1.4528055800857014, 0.6654424692927524 }};  
             
            double fs13, f13;
            double[][] coeffs13;
            double K13;
            fs13 = 10000;
            f13 = 2155.76171875;
            K13 = 0.65585223981963;
            // These rows are the same as coeffs9, but the frequency and expected value differ
            // (0.65585 against 0.64204), so the pair checks that the result for this filter
            // changes with frequency.
            coeffs13 = new double[][]{ new double[] {4.112904481506228e-1, 4.112904481506228e-1}, 
             new double[] {1, -1.7741910369875438e-1 }}; 
             
            double fs14, f14;
            double[][] coeffs14;
            double K14;
            fs14 = 10000;
            f14 = 3228.1494140625;
            K14 = 0.509824392234816;
            // These rows are the same as coeffs10 at another frequency, again with a different
            // expected value (0.50982 against 0.41511).
            coeffs14 = new double[][]{ new double[] {2.6942343084486775e-1, -2.6942343084486775e-1}, 
             new double[] {1, 4.611531383102644e-1 }}; 
             
            double fs15, f15;
            double[][] coeffs15;
            double K15;
            fs15 = 10000;
            f15 = 3283.69140625;
            K15 = 0.119175561838939;
            coeffs15 = new double[][]{ new double[] {5.446912698253252e-1, 1.0161427070287585,  1.0161427070287585, 
                                      5.446912698253252e-1}, 
             new double[] {1, 9.747484631398343e-1, 8.556636963635341e-1, 2.912557942047989e-1 }};   
             
            double fs16, f16;
            double[][] coeffs16;
            double K16;
            fs16 = 10000;
            f16 = 2432.861328125;
            K16 = 0.350757132871988;
            coeffs16 = new double[][]{ new double[] {4.037385368750083e-1, -2.6337173367751593e-1, 2.6337173367751593e-1, 
                                      -4.037385368750083e-1}, 
             new double[] {1, 3.0675383900172665e-1, 5.238441306372861e-1, -1.1713024946948891e-1 }}; 
             
            // Tap arrays for the single-array overload. They are assigned only after all two-row
            // cases have run.
            double[] firCoeffs, firCoeffs2, firCoeffs3, firCoeffs4;
              
            // Giving each case its own try block means that an exception from GetDelay, or the
            // mismatch thrown below, is recorded and the next case still runs.
            try
            {
                double delay = Filter_Designing.GetDelay(coeffs, fs, f);
                // The thrown message marks a value mismatch. An exception raised inside GetDelay
                // reaches the catch with its own message instead, so the log tells the two apart.
                if (Math.Abs((delay - K) / K) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // The entry names the overload and the case number, followed by the exception
                // message in parentheses.
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #1 (" + ex.Message + ")"); ;
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs2, fs2, f2);
                if (Math.Abs((delay - K2) / K2) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #2 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs3, fs3, f3);
                if (Math.Abs((delay - K3) / K3) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #3 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs4, fs4, f4);
                if (Math.Abs((delay - K4) / K4) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #4 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs5, fs5, f5);
                if (Math.Abs((delay - K5) / K5) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #5 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs6, fs6, f6);
                if (Math.Abs((delay - K6) / K6) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #6 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs7, fs7, f7);
                if (Math.Abs((delay - K7) / K7) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #7 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs8, fs8, f8);
                if (Math.Abs((delay - K8) / K8) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #8 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs9, fs9, f9);
                if (Math.Abs((delay - K9) / K9) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #9 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs10, fs10, f10);
                if (Math.Abs((delay - K10) / K10) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #10 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs11, fs11, f11);
                if (Math.Abs((delay - K11) / K11) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #11 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs12, fs12, f12);
                if (Math.Abs((delay - K12) / K12) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #12 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs13, fs13, f13);
                if (Math.Abs((delay - K13) / K13) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #13 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs14, fs14, f14);
                if (Math.Abs((delay - K14) / K14) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #14 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs15, fs15, f15);
                if (Math.Abs((delay - K15) / K15) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #15 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(coeffs16, fs16, f16);
                if (Math.Abs((delay - K16) / K16) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[][] coeffs, double samplingRate, double frequency) in test #16 (" + ex.Message + ")");
            }

       
            // This reuses the first case's scalars. From here on, fs, f, K and their copies 2 to 4
            // hold the tap-array values and overwrite those used above.
            fs = 10000;
            f = 1605.224609375;
            // Symmetric four-tap array: entry i equals entry 3 − i, and the arrays below are
            // symmetric in the same way.
            firCoeffs = new double[] {6.744813561626954e-2, 6.277290029205719e-1, 6.277290029205719e-1, 6.744813561626954e-2};
            // The expected value equals (taps − 1) / 2 divided by the sampling rate: (4 − 1) / 2 =
            // 1.5, and 1.5 / 10000 = 0.00015. It does not depend on f, even though f differs from
            // case to case.
            K = 0.00015;
            
            fs2 = 10000;
            f2 = 1636.3525390625;
            firCoeffs2 = new double[] {-3.613611545384367e-2, 5.65585437723475e-1, 5.65585437723475e-1, -3.613611545384367e-2};
            K2 = 0.00015;
            
            fs3 = 10000;
            f3 = 2547.607421875;
            firCoeffs3 = new double[] {-1.0148187911291366e-1, -7.008488732357179e-2,
                                    5.779061922073738e-1, 5.779061922073738e-1,
                                    -7.008488732357179e-2, -1.0148187911291366e-1 };
            // Six symmetric taps: (6 − 1) / 2 = 2.5, and 2.5 / 10000 = 0.00025.
            K3 = 0.00025;
            
            fs4 = 10000;
            f4 = 1047.9736328125;
            firCoeffs4 = new double[] {-6.885476354345121e-2, -3.0692491698005107e-2,
                                    5.619724039888897e-1 , 5.619724039888897e-1,
                                    -3.0692491698005107e-2, -6.885476354345121e-2};
            K4 = 0.00025;

            try
            {
                // Passing a one-dimensional array selects the single-array overload instead of the
                // two-row one.
                double delay = Filter_Designing.GetDelay(firCoeffs, fs, f);
                if (Math.Abs((delay - K) / K) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Entries from this group name the single-array overload, which tells them apart
                // from the two-row entries that share case numbers 1 to 4.
                autoTestResult.Add("GetDelay(double[] coeffs, double samplingRate, double frequency) in test #1 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(firCoeffs2, fs2, f2);
                if (Math.Abs((delay - K2) / K2) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[] coeffs, double samplingRate, double frequency) in test #2 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(firCoeffs3, fs3, f3);
                if (Math.Abs((delay - K3) / K3) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[] coeffs, double samplingRate, double frequency) in test #3 (" + ex.Message + ")");
            }

            try
            {
                double delay = Filter_Designing.GetDelay(firCoeffs4, fs4, f4);
                if (Math.Abs((delay - K4) / K4) * 100 > epsilon) throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add("GetDelay(double[] coeffs, double samplingRate, double frequency) in test #4 (" + ex.Message + ")");
            }

            // Returns the constant 2 whatever the outcome, the same as the overload count in the
            // second line added to the list. Failures show up only in autoTestResult.
            return 2;
        }
    }
}

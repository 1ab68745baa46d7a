/*
 * Self-tests for Butterworth and Chebyshev filter-design routines. Each test method feeds fixed
 * inputs to one library routine and checks the output against hard-coded reference values within a
 * relative tolerance. It appends one message to the caller's list for each case that fails or
 * throws. The Butterworth tests pass the parameter object they get back to GetCoefficients and
 * compare the whole coefficient table. The Chebyshev tests compare single numbers or the
 * coefficient arrays of a rational function. The methods share only the caller's list, so they can
 * run in any order, and each returns a fixed count of routines covered rather than a count of
 * passed cases.
 */
namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс, предназначенный для библиотечного самотестирования методов пространства имен 
    /// <see cref="MelraVex.MathLib.Filters"> MelraVex.MathLib.Filters</see>
    /// </summary> 
    public static partial class AutoTest
    {
        /// <summary>
        /// Осуществляет тестирование методов класса <see cref="MelraVex.MathLib.Filters.ButterworthIIRF_Designing">
        /// ButterworthIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testGetParams_1__ButterworthIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks both GetParams_1 overloads with eight cases, all at a sampling rate of 10000
            // and with one pass. Four cases use a single 3000 cutoff (low-pass and high-pass,
            // orders 1 and 3) and four use lower and upper edges (band and reject, orders 2 and
            // 4). Every run adds this entry and the header entry below; further entries appear
            // only for failed cases, so a run where everything passes adds exactly two.
            autoTestResult.Add("GetParams_1__ButterworthIIRF_Designing test called");

            const string methodName = "GetParams_1";
            // The header announces two overloads. The method returns the same count, 2, at the end
            // no matter how many cases passed.
            autoTestResult.Add( methodName + "__ButterworthIIRF_Designing 2 overloads");

            // acc is a percentage, because each check multiplies the relative error by 100. So
            // 0.00001 % means a relative error of 1e-7. For the expected value 0.5791922201622681,
            // the computed value may differ by about 5.8e-8 before the case fails.
            double acc = 0.00001;
            // Every case in this method passes the same cutoff gain, 1/√2 ≈ 0.70711.
            double cutoffGainTEST = 1 / System.Math.Sqrt(2);

            //-- 1 -- 
            FilterType type1 = FilterType.LF;
            // Case 1 is an order-1 low-pass with a 3000 cutoff at a 10000 sampling rate. Its
            // expected table has two rows of order + 1 = 2 entries.
            int order1 = 1;
            int countOfPasses1 = 1;
            double samplingRate1 = 10000;
            double cutoffFrequency1 = 3000;            
            // The comparison loops take their sizes from these expected jagged arrays, not from
            // the computed ones. If a computed row is shorter, the loop throws
            // IndexOutOfRangeException and the catch logs it; computed entries past the expected
            // length are never checked.
            double[][] b1 = new double[2][]; 
                b1[0] = new double[] { 0.5791922201622681, 0.5791922201622681 };
                b1[1] = new double[] { 1, 0.15838444032453622 };

            //-- 2 -- 
            FilterType type2 = FilterType.HF;
            // Case 2 is the high-pass twin of case 1, with the same order, rate and cutoff. Its
            // row 1 equals case 1's exactly, and the leading entries of the two row 0 arrays add
            // up to one: 0.5791922201622681 + 0.4208077798377319 = 1.
            int order2 = 1;
            int countOfPasses2 = 1;
            double samplingRate2 = 10000;
            double cutoffFrequency2 = 3000;            
            double[][] b2 = new double[2][]; 
                b2[0] = new double[] { 0.4208077798377319, -0.4208077798377319 };
                b2[1] = new double[] { 1, 0.15838444032453622 };

            //-- 3 -- 
            FilterType type3 = FilterType.LF;
            // Case 3 raises the low-pass order to 3, so each expected row holds four entries.
            int order3 = 3;
            int countOfPasses3 = 1;
            double samplingRate3 = 10000;
            double cutoffFrequency3 = 3000;            
            double[][] b3 = new double[2][]; 
                b3[0] = new double[] { 
                    0.25691560124846335, 0.7707468037453901, 0.7707468037453901, 0.25691560124846335 };
                b3[1] = new double[] { 
                    1, 0.5772405248063023, 0.42178704868956174, 0.056297236491842616 };

            //-- 4 -- 
            FilterType type4 = FilterType.HF;
            // Case 4 is the order-3 high-pass. Its row 1 agrees with case 3's except in the last
            // digits (0.42178704868956174 against 0.4217870486895618), a gap far inside the 1e-7
            // relative tolerance.
            int order4 = 3;
            int countOfPasses4 = 1;
            double samplingRate4 = 10000;
            double cutoffFrequency4 = 3000;                        
            double[][] b4 = new double[2][]; 
                b4[0] = new double[] { 
                    0.09853116092392711, -0.2955934827717813, 0.2955934827717813, -0.09853116092392711 };
                b4[1] = new double[] { 
                    1, 0.5772405248063023, 0.4217870486895618, 0.05629723649184262 };

            // a holds the computed table of whichever case ran most recently. Each case overwrites
            // it before reading it, so no case sees another case's data.
            double[][] a;
            try
            {
                // The single-cutoff overload takes type, order, number of passes, sampling rate,
                // cutoff frequency and cutoff gain, in that order. Its result feeds
                // GetCoefficients directly, so an exception from either call ends the case in its
                // catch.
                ButterworthIIRF_Params b = ButterworthIIRF_Designing.GetParams_1(
                                                                        type1, order1,countOfPasses1,
                                                                        samplingRate1,cutoffFrequency1, 
                                                                        cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(b);
                for (int i = 0; i < b1.Length; i++)
                {
                    // The error is divided by the expected entry, not the computed one. No
                    // expected entry in cases 1 to 4 is zero, so these single-cutoff checks need
                    // no zero filter. The first entry over the limit throws, so the case stops at
                    // its first bad coefficient.
                    for (int j = 0; j < b1[i].Length; j++)
                        if (System.Math.Abs((b1[i][j]-a[i][j])/b1[i][j])*100 > acc)
                            throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                // Any exception lands here, whether from the library calls, an index past the end
                // of a computed row, or the mismatch thrown above. Only its message is kept,
                // tagged with the overload signature and the case number, and then control moves
                // on to the next case.
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " + 
                                   "double samplingRate, double cutoffFrequency, double cutoffGain) " +
                                   "in test #1 (" + exc.Message + ")");
            }

            // Case 2 repeats the same steps against b2. It runs even when case 1 failed, because
            // each case has its own try block.
            try
            {
                ButterworthIIRF_Params b = ButterworthIIRF_Designing.GetParams_1(
                                                                        type2, order2,countOfPasses2,
                                                                        samplingRate2,cutoffFrequency2, 
                                                                        cutoffGainTEST);
                // The table computed for case 2 replaces case 1's in a before the comparison.
                a = ButterworthIIRF_Designing.GetCoefficients(b);
                for (int i = 0; i < b2.Length; i++)
                {
                    for (int j = 0; j < b2[i].Length; j++)
                        if (System.Math.Abs((b2[i][j] - a[i][j]) / b2[i][j]) * 100 > acc)
                            throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double cutoffFrequency, double cutoffGain) " +
                                   "in test #2 (" + exc.Message + ")");
            }

            // Case 3 compares four entries per row. Its extra braces around the inner loop do not
            // change the checks.
            try
            {
                ButterworthIIRF_Params b = ButterworthIIRF_Designing.GetParams_1(
                                                                        type3, order3,countOfPasses3,
                                                                        samplingRate3,cutoffFrequency3, 
                                                                        cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(b);
                for (int i = 0; i < b3.Length; i++)
                {
                    for (int j = 0; j < b3[i].Length; j++)
                    {
                        if (System.Math.Abs((b3[i][j] - a[i][j]) / b3[i][j]) * 100 > acc)
                            throw new System.Exception("Error in calculations!");
                    }
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double cutoffFrequency, double cutoffGain) " +
                                   "in test #3 (" + exc.Message + ")");
            }

            // Case 4 runs the order-3 high-pass through the same steps and reports failures as
            // test #4.
            try
            {
                ButterworthIIRF_Params b = ButterworthIIRF_Designing.GetParams_1(
                                                                        type4, order4, countOfPasses4,
                                                                        samplingRate4, cutoffFrequency4,
                                                                        cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(b);
                for (int i = 0; i < b4.Length; i++)
                {
                    for (int j = 0; j < b4[i].Length; j++)
                        if (System.Math.Abs((b4[i][j] - a[i][j]) / b4[i][j]) * 100 > acc)
                            throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double cutoffFrequency, double cutoffGain) " +
                                   "in test #4 (" + exc.Message + ")");
            }

            
            //-- Filters with wide band -------- 

            //-- 1 -- 
            FilterType type11 = FilterType.Band;
            // The two-edge cases use 1000 and 4000 as the lower and upper edges. In each of them
            // the expected rows have order + 1 entries: three for order 2 and five for order 4.
            int order11 = 2;
            int countOfPasses11 = 1;
            double samplingRate11 = 10000;
            double cutoffFrequencyL11 = 1000;
            double cutoffFrequencyH11 = 4000;                        
            double[][] b11 = new double[2][]; 
                // This row 0 equals case 1's low-pass row 0 with a zero inserted between the two
                // values and the last sign flipped: 0.5791922201622681, 0, -0.5791922201622681.
                b11[0] = new double[] { 0.5791922201622681, 0, -0.5791922201622681 };
                // Entries such as -8.767503074033517E-17 stand where the value is zero up to
                // rounding. The comparison below skips them because their magnitude is under
                // 1e-15.
                b11[1] = new double[] { 1, -8.767503074033517E-17, -0.15838444032453622 };

            //-- 2 -- 
            FilterType type22 = FilterType.Reject;
            int order22 = 2;
            int countOfPasses22 = 1;
            double samplingRate22 = 10000;
            double cutoffFrequencyL22 = 1000;
            double cutoffFrequencyH22 = 4000;            
            double[][] b22 = new double[2][]; 
                // The reject row 0 reuses the high-pass magnitude 0.4208077798377319 with both
                // outer entries positive. Its middle entry is rounding residue and goes unchecked.
                b22[0] = new double[] { 0.4208077798377319, -8.767503074033517E-17, 0.4208077798377319 };
                b22[1] = new double[] { 1, -8.767503074033517E-17, -0.15838444032453622 };

            //-- 3 -- 
            FilterType type33 = FilterType.Band;
            int order33 = 4;
            int countOfPasses33 = 1;
            double samplingRate33 = 10000;
            double cutoffFrequencyL33 = 1000;
            double cutoffFrequencyH33 = 4000;            
            double[][] b33 = new double[2][]; 
                b33[0] = new double[] {
                                          0.39133577250176865, 0, -0.7826715450035373, 
                                          0, 0.39133577250176865 };
                // In the order-4 band case, row 1 carries residues of 2.2e-16 and 3.3e-16 at the
                // odd positions. Only entries 0, 2 and 4 of this row are actually compared.
                b33[1] = new double[] {
                                          1, -2.220446049250313E-16, -0.3695273773512411, 
                                          3.3306690738754696E-16, 0.19581571265583333 };

            //-- 4 -- 
            FilterType type44 = FilterType.Reject;
            int order44 = 4;
            int countOfPasses44 = 1;
            double samplingRate44 = 10000;
            double cutoffFrequencyL44 = 1000;
            double cutoffFrequencyH44 = 4000;
            double[][] b44 = new double[2][]; 
                // Both odd entries of the order-4 reject row 0 are residues near -8.6e-17. Only
                // the three even entries take part in the check.
                b44[0] = new double[] {
                                          0.206572083826148, -8.607832206208974E-17, 0.413144167652296, 
                                          -8.607832206208974E-17, 0.206572083826148 };
                b44[1] = new double[] {
                                          1, 1.5543122344752192E-15, -0.36952737735124097, 
                                          -1.6653345369377348E-16, 0.19581571265583322 };

            // c plays the role that a played in the single-cutoff cases: each two-edge case fills
            // it from GetCoefficients before comparing.
            double[][] c;
            try
            {
                // The two-edge overload takes the lower edge and then the upper edge, placed
                // between the sampling rate and the cutoff gain.
                ButterworthIIRF_Params d = ButterworthIIRF_Designing.GetParams_1(
                                                                        type11, order11, countOfPasses11,
                                                                        samplingRate11, cutoffFrequencyL11,
                                                                        cutoffFrequencyH11, cutoffGainTEST);
                c = ButterworthIIRF_Designing.GetCoefficients(d);
                for (int i = 0; i < b11.Length; i++)
                {
                    // The check has three nested conditions. An expected entry at or below 1e-15
                    // in magnitude is skipped, because dividing by it would produce a huge or
                    // undefined ratio. A computed entry at or below 1e-15 in magnitude is skipped
                    // as well. Only when both pass is the percentage error tested. For example,
                    // b11[0][1] = 0 is never compared, whatever value was computed.
                    for (int j = 0; j < b11[i].Length; j++)
                        if (System.Math.Abs(b11[i][j])>0.000000000000001)
                            if (System.Math.Abs(c[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b11[i][j] - c[i][j]) / b11[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                // The message carries the two-edge signature. That keeps these failures apart from
                // the single-cutoff ones that share the same test numbers.
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " + 
                                   "double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " +
                                   "double cutoffGain) in test #1 (" + exc.Message + ")");
            }

            try
            {
                // The reject case 2 goes through the same three-condition filter, so its residue
                // entries in both rows are skipped.
                ButterworthIIRF_Params d = ButterworthIIRF_Designing.GetParams_1(
                                                                        type22, order22, countOfPasses22,
                                                                        samplingRate22, cutoffFrequencyL22,
                                                                        cutoffFrequencyH22, cutoffGainTEST);
                c = ButterworthIIRF_Designing.GetCoefficients(d);
                for (int i = 0; i < b22.Length; i++)
                {
                    for (int j = 0; j < b22[i].Length; j++)
                        if (System.Math.Abs(b22[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(c[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b22[i][j] - c[i][j]) / b22[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " + 
                                   "double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " + 
                                   "double cutoffGain) in test #2 (" + exc.Message + ")");
            }

            try
            {
                // Case 3 checks five-entry rows for the order-4 band filter. Only the entries
                // above 1e-15 on both sides are compared.
                ButterworthIIRF_Params d = ButterworthIIRF_Designing.GetParams_1(
                                                                        type33, order33, countOfPasses33,
                                                                        samplingRate33, cutoffFrequencyL33,
                                                                        cutoffFrequencyH33, cutoffGainTEST);
                c = ButterworthIIRF_Designing.GetCoefficients(d);
                for (int i = 0; i < b33.Length; i++)
                {
                    for (int j = 0; j < b33[i].Length; j++)
                        if (System.Math.Abs(b33[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(c[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b33[i][j] - c[i][j]) / b33[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " + 
                                   "double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " + 
                                   "double cutoffGain) in test #3 (" + exc.Message + ")");
            }

            try
            {
                // Case 4 checks the order-4 reject filter the same way. Its failure message
                // carries test #4.
                ButterworthIIRF_Params d = ButterworthIIRF_Designing.GetParams_1(
                                                                        type44, order44, countOfPasses44,
                                                                        samplingRate44, cutoffFrequencyL44,
                                                                        cutoffFrequencyH44, cutoffGainTEST);
                c = ButterworthIIRF_Designing.GetCoefficients(d);
                for (int i = 0; i < b44.Length; i++)
                {
                    for (int j = 0; j < b44[i].Length; j++)
                        if (System.Math.Abs(b44[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(c[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b44[i][j] - c[i][j]) / b44[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " + 
                                   "double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, " + 
                                   "double cutoffGain) in test #4 (" + exc.Message + ")");
            }

            // The method returns 2 for the two overloads covered, independent of how many cases
            // failed.
            return 2;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса <see cref="MelraVex.MathLib.Filters.ButterworthIIRF_Designing">
        /// ButterworthIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testGetParams_2__ButterworthIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks GetParams_2, which describes a band by its centre and width. The four cases
            // match the two-edge cases above: centre 2500 = (1000 + 4000) / 2 and width 3000 =
            // 4000 − 1000. The expected tables are therefore the same numbers as in the two-edge
            // cases of testGetParams_1.
            autoTestResult.Add("GetParams_2__ButterworthIIRF_Designing test called");

            const string methodName = "GetParams_2";
            // The header announces one overload, and the method returns 1 at the end.
            autoTestResult.Add(methodName + "__ButterworthIIRF_Designing 1 overloads");

            // The tolerance is the same 0.00001 percent, a relative error of 1e-7, and the cutoff
            // gain is again 1/√2.
            double acc = 0.00001;
            double cutoffGainTEST = 1 / System.Math.Sqrt(2);
        
            //-- 1 -- 
            FilterType type11 = FilterType.Band;
            int order11 = 2;
            int countOfPasses11 = 1;
            double samplingRate11 = 10000;
            // The centre frequency and bandwidth here replace the lower and upper edges used by
            // the matching GetParams_1 case.
            double centreFrequency11 = 2500;
            double bandWidth11 = 3000;
            double[][] b11 = new double[2][]; 
                b11[0] = new double[] { 0.5791922201622681, 0, -0.5791922201622681 };
                b11[1] = new double[] { 1, -8.767503074033517E-17, -0.15838444032453622 };

            //-- 2 -- 
            FilterType type22 = FilterType.Reject;
            int order22 = 2;
            int countOfPasses22 = 1;
            double samplingRate22 = 10000;
            double centreFrequency22 = 2500;
            double bandWidth22 = 3000;
            double[][] b22 = new double[2][]; 
                b22[0] = new double[] { 0.4208077798377319, -8.767503074033517E-17, 0.4208077798377319 };
                b22[1] = new double[] { 1, -8.767503074033517E-17, -0.15838444032453622 };

            //-- 3 -- 
            FilterType type33 = FilterType.Band;
            int order33 = 4;
            int countOfPasses33 = 1;
            double samplingRate33 = 10000;
            double centreFrequency33 = 2500;
            double bandWidth33 = 3000;
            double[][] b33 = new double[2][]; 
                b33[0] = new double[] {
                                          0.39133577250176865, 0, -0.7826715450035373, 
                                          0, 0.39133577250176865 };
                b33[1] = new double[] {
                                          1, -2.220446049250313E-16, -0.3695273773512411, 
                                          3.3306690738754696E-16, 0.19581571265583333 };

            //-- 4 -- 
            FilterType type44 = FilterType.Reject;
            int order44 = 4;
            int countOfPasses44 = 1;
            double samplingRate44 = 10000;
            double centreFrequency44 = 2500;
            double bandWidth44 = 3000;
            double[][] b44 = new double[2][]; 
                b44[0] = new double[] {
                                          0.206572083826148, -8.607832206208974E-17, 0.413144167652296, 
                                          -8.607832206208974E-17, 0.206572083826148 };
                b44[1] = new double[] {
                                          1, 1.5543122344752192E-15, -0.36952737735124097, 
                                          -1.6653345369377348E-16, 0.19581571265583322 };

            // a is reused by all four cases, and each case assigns it before comparing.
            double[][] a;
            try
            {
                // GetParams_2 takes the centre and then the width, placed between the sampling
                // rate and the cutoff gain. Its result goes through the same GetCoefficients call
                // as before.
                ButterworthIIRF_Params c = ButterworthIIRF_Designing.GetParams_2(
                                                                        type11, order11, countOfPasses11,
                                                                        samplingRate11, centreFrequency11,
                                                                        bandWidth11, cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(c);
                // Rows are walked in order, and the entries within each row in order. The first
                // entry that fails throws, so the remaining entries of that case are not examined.
                for (int i = 0; i < b11.Length; i++)
                {
                    // This uses the same near-zero filter as the two-edge cases: expected terms at
                    // or below 1e-15 in magnitude, and computed terms not above 1e-15 in magnitude,
                    // are not
                    // compared.
                    for (int j = 0; j < b11[i].Length; j++)
                        if (System.Math.Abs(b11[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(a[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b11[i][j] - a[i][j]) / b11[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                // The failure text names the centre and width parameters and the case number. The
                // case's exception message follows in parentheses.
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double centerFrequency, double bandWidth, " + 
                                   "double cutoffGain) in test #1 (" + exc.Message + ")");
            }

            // Case 2 covers the reject filter. It starts fresh even if case 1 threw.
            try
            {
                ButterworthIIRF_Params c = ButterworthIIRF_Designing.GetParams_2(
                                                                        type22, order22, countOfPasses22,
                                                                        samplingRate22, centreFrequency22,
                                                                        bandWidth22, cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(c);
                for (int i = 0; i < b22.Length; i++)
                {
                    for (int j = 0; j < b22[i].Length; j++)
                        if (System.Math.Abs(b22[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(a[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b22[i][j] - a[i][j]) / b22[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double centerFrequency, double bandWidth, " + 
                                   "double cutoffGain) in test #2 (" + exc.Message + ")");
            }

            // Case 3 is the order-4 band filter, whose expected rows each hold five entries.
            try
            {
                ButterworthIIRF_Params c = ButterworthIIRF_Designing.GetParams_2(
                                                                        type33, order33, countOfPasses33,
                                                                        samplingRate33, centreFrequency33,
                                                                        bandWidth33, cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(c);
                for (int i = 0; i < b33.Length; i++)
                {
                    for (int j = 0; j < b33[i].Length; j++)
                        if (System.Math.Abs(b33[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(a[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b33[i][j] - a[i][j]) / b33[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double centerFrequency, double bandWidth, " + 
                                   "double cutoffGain) in test #3 (" + exc.Message + ")");
            }

            // Case 4 is the order-4 reject filter, checked with the same near-zero filter.
            try
            {
                ButterworthIIRF_Params c = ButterworthIIRF_Designing.GetParams_2(
                                                                        type44, order44, countOfPasses44,
                                                                        samplingRate44, centreFrequency44,
                                                                        bandWidth44, cutoffGainTEST);
                a = ButterworthIIRF_Designing.GetCoefficients(c);
                for (int i = 0; i < b44.Length; i++)
                {
                    for (int j = 0; j < b44[i].Length; j++)
                        if (System.Math.Abs(b44[i][j]) > 0.000000000000001)
                            if (System.Math.Abs(a[i][j]) > 0.000000000000001)
                                if (System.Math.Abs((b44[i][j] - a[i][j]) / b44[i][j]) * 100 > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(FilterType type, int order, int countOfPasses, " +
                                   "double samplingRate, double centerFrequency, double bandWidth, " + 
                                   "double cutoffGain) in test #4 (" + exc.Message + ")");
            }

            // The method returns 1, the number of routines covered, whatever the outcome of its
            // cases.
            return 1;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса 
        /// <see cref="MelraVex.MathLib.Filters">ChebyshevIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testPrototype_SqrAFC_Arg__ChebyshevIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks Prototype_SqrAFC_Arg with four scalar cases that cross kind 1 and 2 with n
            // equal to 3 and 5. Each case compares one returned number with its reference value.
            autoTestResult.Add("Prototype_SqrAFC_Arg__ChebyshevIIRF_Designing test called");

            const string methodName = "Prototype_SqrAFC_Arg";
            // Like the other methods, this one adds the "called" entry and this header entry on
            // every run, before any case executes.
            autoTestResult.Add(methodName + "__ChebyshevIIRF_Designing 1 overloads");

            // There is a single scalar per case, so the test is one relative-error comparison
            // against 0.00001 percent.
            double acc = 0.00001;

            //-- 1 --
            int kind_1 = 1;
            // Case 1 uses kind 1, n = 3, epsilon 0.5 and level 0.3. Cases 3 and 4 repeat the
            // inputs of cases 1 and 2 with kind 2.
            int n_1 = 3;
            double epsilon_1 = 0.5;
            double level_1 = 0.3;
            double result_1 = 1.2014916861498293;

            //-- 2 --
            int kind_2 = 1;
            int n_2 = 5;
            double epsilon_2 = 0.3;
            double level_2 = 0.3;
            double result_2 = 1.1087279872776732;

            //-- 3 --
            int kind_3 = 2;
            int n_3 = 3;
            double epsilon_3 = 0.5;
            double level_3 = 0.3;
            double result_3 = 0.8322987262645921;

            //-- 4 --
            int kind_4 = 2;
            int n_4 = 5;
            double epsilon_4 = 0.3;
            double level_4 = 0.3;
            double result_4 = 0.9611820007449804;

            try
            {
                // The call passes its arguments as kind, n, level, epsilon, so level comes before
                // epsilon. Any reordering here has to keep that position.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Arg(kind_1, n_1, level_1, epsilon_1);
                // Every reference value in this method is nonzero, so the division cannot hit
                // zero. A relative error above 1e-7 throws into the catch below.
                if (System.Math.Abs((result_1 - res) / result_1) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                // Only the exception message is recorded, tagged with the case number. The next
                // case then runs.
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #1 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 2 raises n to 5 and lowers epsilon to 0.3, keeping level at 0.3.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Arg(kind_2, n_2, level_2, epsilon_2);
                if (System.Math.Abs((result_2 - res) / result_2) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #2 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 3 matches case 1 except for kind 2. Its reference value,
                // 0.8322987262645921, is below 1, while case 1's is above 1.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Arg(kind_3, n_3, level_3, epsilon_3);
                if (System.Math.Abs((result_3 - res) / result_3) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #3 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 4 matches case 2 except for kind 2.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Arg(kind_4, n_4, level_4, epsilon_4);
                if (System.Math.Abs((result_4 - res) / result_4) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #4 (" 
                                                                            + exc.Message + ")");
            }

            // The method returns 1 for the single routine tested.
            return 1;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса 
        /// <see cref="MelraVex.MathLib.Filters">ChebyshevIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testPrototype_AFC_Arg__ChebyshevIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks Prototype_AFC_Arg using the same four sets of kind, n, epsilon and level as
            // the Prototype_SqrAFC_Arg test. Only the reference values differ.
            autoTestResult.Add("Prototype_AFC_Arg__ChebyshevIIRF_Designing test called");

            const string methodName = "Prototype_AFC_Arg";
            autoTestResult.Add(methodName + "__ChebyshevIIRF_Designing 1 overloads");

            // The tolerance is 0.00001 percent on the relative error of the scalar result.
            double acc = 0.00001;

            //-- 1 --
            int kind_1 = 1;
            int n_1 = 3;
            double epsilon_1 = 0.5;
            double level_1 = 0.3;
            // The reference values for identical inputs are larger here than in the
            // squared-response test: 1.3490454655522899 against 1.2014916861498293 for case 1.
            double result_1 = 1.3490454655522899;

            //-- 2 --
            int kind_2 = 1;
            int n_2 = 5;
            double epsilon_2 = 0.3;
            double level_2 = 0.3;
            double result_2 = 1.19211231782517;

            //-- 3 --
            int kind_3 = 2;
            int n_3 = 3;
            double epsilon_3 = 0.5;
            double level_3 = 0.3;
            double result_3 = 0.9163585090031375;

            //-- 4 --
            int kind_4 = 2;
            int n_4 = 5;
            double epsilon_4 = 0.3;
            double level_4 = 0.3;
            double result_4 = 0.9980870068976859;

            try
            {
                // The argument order is kind, n, level, epsilon, the same as in the
                // squared-response test.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Arg(kind_1, n_1, level_1, epsilon_1);
                // Each case throws on its own mismatch and is caught separately, so all four cases
                // always run.
                if (System.Math.Abs((result_1 - res) / result_1) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #1 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 2 uses kind 1 with n = 5 and epsilon 0.3.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Arg(kind_2, n_2, level_2, epsilon_2);
                if (System.Math.Abs((result_2 - res) / result_2) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #2 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 3 switches to kind 2 with n = 3.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Arg(kind_3, n_3, level_3, epsilon_3);
                if (System.Math.Abs((result_3 - res) / result_3) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #3 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 4 uses kind 2 with n = 5.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Arg(kind_4, n_4, level_4, epsilon_4);
                if (System.Math.Abs((result_4 - res) / result_4) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double level) in test #4 (" 
                                                                                        + exc.Message + ")");
            }

            // The method returns 1 whatever the outcome of its cases.
            return 1;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса 
        /// <see cref="MelraVex.MathLib.Filters">ChebyshevIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testPrototype_TransferFunction__ChebyshevIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks Prototype_TransferFunction. The numerator and denominator coefficient arrays
            // of the returned FractionallyRationalFunction are compared with reference arrays, for
            // kinds 1 and 2 and orders 1 and 3.
            autoTestResult.Add("Prototype_TransferFunction__ChebyshevIIRF_Designing test called");

            const string methodName = "Prototype_TransferFunction";
            autoTestResult.Add(methodName + "__ChebyshevIIRF_Designing 1 overloads");

            // The same percentage tolerance applies to every coefficient that passes the near-zero
            // filter below.
            double acc = 0.00001;

            //-- 1 --
            int kind_1 = 1;
            // Case 1 is kind 1, order 1. The expected denominator is 1 followed by epsilon itself,
            // 1.97011428, over a numerator of 1.
            int n_1 = 1;
            double epsilon_1 = 1.97011428;
            double[][] result_1 = new double[2][];  
                result_1[0] = new double[] { 1 };
                result_1[1] = new double[] { 1, 1.97011428 };

            //-- 2 --
            int kind_2 = 1;
            int n_2 = 3;
            // In case 2 the last expected denominator entry is four times epsilon: 4 × 0.133011428
            // = 0.532045712.
            double epsilon_2 = 0.133011428;
            double[][] result_2 = new double[2][]; 
                result_2[0] = new double[] { 1 };
                result_2[1] = new double[] { 1, 1.535896780776824, 1.0998752806966094, 0.532045712 };

            //-- 3 --
            int kind_3 = 2;
            int n_3 = 1;
            // In case 3 the expected second denominator entry is the reciprocal of epsilon: 1 /
            // 1.97011428 ≈ 0.5075847681282732.
            double epsilon_3 = 1.97011428;
            double[][] result_3 = new double[2][]; 
                result_3[0] = new double[] { 1 };
                result_3[1] = new double[] { 1, 0.5075847681282732 };

            //-- 4 --
            int kind_4 = 2;
            int n_4 = 3;
            double epsilon_4 = 0.133011428;
            double[][] result_4 = new double[2][]; 
                // The case 4 numerator has a zero middle entry. The near-zero filter skips it, so
                // only entries 0 and 2 of this row are compared.
                result_4[0] = new double[] { 1, 0, 0.7500000000000002 };
                result_4[1] = new double[] 
                                    { 1, 2.067257109472973, 2.886775978333276, 1.879537749192498 };

            try
            {
                // res puts the numerator in row 0 and the denominator in row 1. That gives it the
                // same two-row shape as the expected arrays, so one nested loop compares both.
                double[][] res = new double[2][];
                FractionallyRationalFunction functionRes = 
                                        ChebyshevIIRF_Designing.Prototype_TransferFunction(kind_1, n_1, 
                                                                                           epsilon_1);
                // GetCoeffs supplies the arrays, and their lengths must reach those of the
                // expected rows or the loop throws and the case is logged.
                res[0] = functionRes.Numerator.GetCoeffs();
                res[1] = functionRes.Denominator.GetCoeffs();
                for (int i = 0; i < result_1.Length; i++)
                {
                    // An expected entry is compared only when its magnitude exceeds 1e-15. The
                    // computed entry is compared only when it is greater than 1e-15, with no
                    // absolute value taken, so a computed entry at or below that value is not
                    // compared. Every nonzero expected entry in these four cases is positive.
                    for (int j = 0; j < result_1[i].Length; j++)
                        if (System.Math.Abs(result_1[i][j]) > 0.000000000000001)
                            if (res[i][j] > 0.000000000000001)
                                if (System.Math.Abs((result_1[i][j] - res[i][j]) / result_1[i][j]) * 100 
                                                                                            > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                // The message names the three-argument signature and the case number.
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon) in test #1 (" +
                                                                            exc.Message + ")");
            }

            try
            {
                // Case 2 builds its own res array, so no coefficients carry over from case 1.
                double[][] res = new double[2][];
                FractionallyRationalFunction functionRes =
                                         ChebyshevIIRF_Designing.Prototype_TransferFunction(kind_2, n_2,
                                                                                            epsilon_2);
                res[0] = functionRes.Numerator.GetCoeffs();
                res[1] = functionRes.Denominator.GetCoeffs();
                for (int i = 0; i < result_2.Length; i++)
                {
                    for (int j = 0; j < result_2[i].Length; j++)
                        if (System.Math.Abs(result_2[i][j]) > 0.000000000000001)
                            if (res[i][j] > 0.000000000000001)
                                if (System.Math.Abs((result_2[i][j] - res[i][j]) / result_2[i][j]) * 100 
                                                                                            > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon) in test #2 (" +
                                                                             exc.Message + ")");
            }

            try
            {
                // Case 3 uses kind 2 at order 1 and compares a two-entry denominator.
                double[][] res = new double[2][];
                FractionallyRationalFunction functionRes =
                                       ChebyshevIIRF_Designing.Prototype_TransferFunction(kind_3, n_3,
                                                                                          epsilon_3);
                res[0] = functionRes.Numerator.GetCoeffs();
                res[1] = functionRes.Denominator.GetCoeffs();
                for (int i = 0; i < result_3.Length; i++)
                {
                    for (int j = 0; j < result_3[i].Length; j++)
                        if (System.Math.Abs(result_3[i][j]) > 0.000000000000001)
                            if (res[i][j] > 0.000000000000001)
                                if (System.Math.Abs((result_3[i][j] - res[i][j]) / result_3[i][j]) * 100 
                                                                                            > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon) in test #3 (" +
                                                                                exc.Message + ")");
            }

            try
            {
                // Case 4 is the only case here with a numerator longer than one entry.
                double[][] res = new double[2][];
                FractionallyRationalFunction functionRes =
                                           ChebyshevIIRF_Designing.Prototype_TransferFunction(kind_4, n_4,
                                                                                              epsilon_4);
                res[0] = functionRes.Numerator.GetCoeffs();
                res[1] = functionRes.Denominator.GetCoeffs();
                for (int i = 0; i < result_4.Length; i++)
                {
                    for (int j = 0; j < result_4[i].Length; j++)
                        if (System.Math.Abs(result_4[i][j]) > 0.000000000000001)
                            if (res[i][j] > 0.000000000000001)
                                if (System.Math.Abs((result_4[i][j] - res[i][j]) / result_4[i][j]) * 100 
                                                                                            > acc)
                                    throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon) in test #4 (" + 
                                                                                  exc.Message + ")");
            }

            // The method returns 1 for the single routine tested.
            return 1;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса 
        /// <see cref="MelraVex.MathLib.Filters">ChebyshevIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testPrototype_SqrAFC_Value__ChebyshevIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks Prototype_SqrAFC_Value at a single x with epsilon 0.5 in all four cases,
            // crossing kind 1 and 2 with n equal to 1 and 6.
            autoTestResult.Add("Prototype_SqrAFC_Value__ChebyshevIIRF_Designing test called");

            const string methodName = "Prototype_SqrAFC_Value";
            autoTestResult.Add(methodName + "__ChebyshevIIRF_Designing 1 overloads");

            // A relative error above 0.00001 percent, that is 1e-7, fails the case.
            double acc = 0.00001;

            //-- 1 --
            int kind_1 = 1;
            int n_1 = 1;
            double x_1 = 0.52166131613;
            double epsilon_1 = 0.5;
            // For kind 1 and n = 1 the reference value matches 1 / (1 + epsilon² · x²). Here 0.5²
            // × 0.52166131613² ≈ 0.068033, and 1 / 1.068033 ≈ 0.93630.
            double result_1 = 0.9363009798236827;

            //-- 2 --
            int kind_2 = 1;
            int n_2 = 6;
            double x_2 = 0.52166131613;
            double epsilon_2 = 0.5;
            // Raising n to 6 at the same x and epsilon lowers the reference value to
            // 0.7860828565959875.
            double result_2 = 0.7860828565959875;

            //-- 3 --
            int kind_3 = 2;
            int n_3 = 1;
            double x_3 = 0.52166131613;
            double epsilon_3 = 0.5;
            // For kind 2 with n = 1 the reference value is 0.5211925251714491, well below the kind
            // 1 value at the same inputs.
            double result_3 = 0.5211925251714491;

            //-- 4 --
            int kind_4 = 2;
            int n_4 = 6;
            double x_4 = 0.52166131613;
            double epsilon_4 = 0.5;
            // For kind 2 with n = 6 the reference value is within about 2e-6 of 1.
            double result_4 = 0.9999979866876291;

            try
            {
                // The call passes kind, n, x and then epsilon.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Value(kind_1, n_1, x_1, epsilon_1);
                // The reference value is nonzero, so the relative-error division is defined. A
                // mismatch throws into the catch below.
                if (System.Math.Abs((result_1 - res) / result_1) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #1 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 2 differs from case 1 only in n.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Value(kind_2, n_2, x_2, epsilon_2);
                if (System.Math.Abs((result_2 - res) / result_2) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #2 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 3 differs from case 1 only in kind.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Value(kind_3, n_3, x_3, epsilon_3);
                if (System.Math.Abs((result_3 - res) / result_3) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #3 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 4 uses kind 2 with n = 6.
                double res = ChebyshevIIRF_Designing.Prototype_SqrAFC_Value(kind_4, n_4, x_4, epsilon_4);
                if (System.Math.Abs((result_4 - res) / result_4) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #4 (" 
                                                                              + exc.Message + ")");
            }

            // The method returns 1 regardless of how many cases failed.
            return 1;
        }

        /// <summary>
        /// Осуществляет тестирование методов класса 
        /// <see cref="MelraVex.MathLib.Filters">ChebyshevIIRF_Designing</see>.
        /// </summary>
        /// <param name="autoTestResult">Cсылка на â список сообщений.</param>
        /// <returns>Функция возвращает количество протестированных методов.</returns>
        /// <remarks>В случае возникновения ошибки при тестировании, текст описания ошибки записывается в 
        /// autoTestResult.</remarks>
        public static int testPrototype_AFC_Value__ChebyshevIIRF_Designing(ref System.Collections.Generic.List<string>
             autoTestResult)
        {
            // Checks Prototype_AFC_Value with the same four inputs as the Prototype_SqrAFC_Value
            // test. Each reference value here is the square root of the matching one there: for
            // example, √0.9363009798236827 ≈ 0.9676264670954814.
            autoTestResult.Add("Prototype_AFC_Value__ChebyshevIIRF_Designing test called");

            const string methodName = "Prototype_AFC_Value";
            autoTestResult.Add(methodName + "__ChebyshevIIRF_Designing 1 overloads");

            // The tolerance is 0.00001 percent of the reference value.
            double acc = 0.00001;

            //-- 1 --
            int kind_1 = 1;
            int n_1 = 1;
            double x_1 = 0.52166131613;
            double epsilon_1 = 0.5;
            double result_1 = 0.9676264670954814;

            //-- 2 --
            int kind_2 = 1;
            int n_2 = 6;
            double x_2 = 0.52166131613;
            double epsilon_2 = 0.5;
            // Case 2's reference value is the square root of the squared-response case 2 value:
            // √0.7860828565959875 ≈ 0.8866131380686774.
            double result_2 = 0.8866131380686774;

            //-- 3 --
            int kind_3 = 2;
            int n_3 = 1;
            double x_3 = 0.52166131613;
            double epsilon_3 = 0.5;
            // Case 3's reference value is the square root of its squared counterpart:
            // √0.5211925251714491 ≈ 0.7219366490014544.
            double result_3 = 0.7219366490014544;

            //-- 4 --
            int kind_4 = 2;
            int n_4 = 6;
            double x_4 = 0.52166131613;
            double epsilon_4 = 0.5;
            // Case 4's reference value is the square root of its squared counterpart:
            // √0.9999979866876291 ≈ 0.9999989933433079.
            double result_4 = 0.9999989933433079;

            try
            {
                // The argument order matches the squared-response test: kind, n, x, epsilon.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Value(kind_1, n_1, x_1, epsilon_1);
                if (System.Math.Abs((result_1 - res) / result_1) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #1 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 2 uses kind 1 with n = 6.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Value(kind_2, n_2, x_2, epsilon_2);
                if (System.Math.Abs((result_2 - res) / result_2) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #2 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 3 uses kind 2 with n = 1.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Value(kind_3, n_3, x_3, epsilon_3);
                if (System.Math.Abs((result_3 - res) / result_3) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #3 (" 
                                                                                        + exc.Message + ")");
            }

            try
            {
                // Case 4 uses kind 2 with n = 6.
                double res = ChebyshevIIRF_Designing.Prototype_AFC_Value(kind_4, n_4, x_4, epsilon_4);
                if (System.Math.Abs((result_4 - res) / result_4) * 100 > acc)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception exc)
            {
                autoTestResult.Add(methodName + "(int kind, int n, double epsilon, double x) in test #4 (" 
                                                                           + exc.Message + ")");
            }

            // The method returns 1 for the single routine tested, whatever the results of its
            // cases.
            return 1;
        }
    }
}

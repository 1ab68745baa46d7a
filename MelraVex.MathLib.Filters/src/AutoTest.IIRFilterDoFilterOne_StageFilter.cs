using System;
using System.Collections.Generic;
using MelraVex.MathLib.Filters;
using MelraVex.MathLib.Common;




namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Class for tests routine.
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Contains tests of the "DoFilterOne()" method of the "IIRFilter" class.
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testDoFilterOne__IIRFilter(ref List<string> autoTestResult)
        {
            // Header entries are added before any check runs, so the list is never empty on
            // return. A caller must look for the error entries, not just at the count.
            autoTestResult.Add("DoFilterOne__IIRFilter test called");
            autoTestResult.Add("DoFilterOne__IIRFilter 1 overloads");

            // The return value is 1 whatever happens. Mismatches show up only as extra entries in
            // autoTestResult.
            int rv = 1;
            // This limit is a percentage, not a fraction: 1/1000.0 means 0.001 percent, compared
            // against the relative error multiplied by 100.
            double maxPercentError = 1/1000.0; // maximum error (in percent)

            // test 1
            double Fmax1 = 5;
            int order1 = 10;
            int p1 = 1;
            float[] x1Not = new float[20] { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0.00000000f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, -0.000000000000001f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0.000000000000001f, -0.95105654f, 0.58778524f, 0.58778524f, -0.95105654f, 0.000000000000001f };
            float[] y1 = new float[x1Not.Length];
            float[] x1 = new float[20] { 0.122089990f, 0.414419380f, 0.147155060f, -0.617677450f, 0.017224634f, 0.821371700f, -0.567825140f, -0.578330340f, 1.075860300f, -0.181679350f, -0.963699460f, 0.853135300f, 0.336397740f, -0.987903700f, 0.255987200f, 0.794406100f, -0.681966100f, -0.436099300f, 0.987786400f, -0.173809600f };
            // The coefficients are designed at run time, not stored. The reference outputs below
            // therefore also depend on ButterworthIIRF_Designing, and changing the designer can
            // invalidate them.
            double[][] aDigit1 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, order1, p1, Fmax1, 2.0, 1.0 / Math.Sqrt(2.0));

            // test 2
            double Fmax2 = 5;
            int order2 = 10;
            int p2 = 1;
            float[] y2 = new float[x1Not.Length];
            float[] x2 = new float[20] { 0.0784168364f, -0.2160816500f, -0.0870047960f, 0.7615914300f, -0.4464824500f, -0.8438064500f, 1.0651498000f, 0.1339691600f, -0.9660893000f, 0.4754878000f, 0.6077146000f, -0.8492329000f, -0.1763409000f, 1.0460066000f, -0.5005431000f, -0.6829448300f, 0.8982968300f, 0.1103388100f, -0.9552930600f, 0.4514584000f };
            // This Band design passes two edge values, 0.8 and 2.2, where the LF designs pass a
            // single 2.0. It is checked against its own reference array x2.
            double[][] aDigit2 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.Band, order2, p2, Fmax2, 0.8, 2.2, 1.0 / Math.Sqrt(2.0));

            // test 3
            double Fmax3 = 5;
            int order3 = 10;
            int p3 = 1;
            float[] y3 = new float[x1Not.Length];
            // Test 3 uses the same design arguments and reference values as test 1. It is expected
            // to reproduce test 1 exactly on a separate filter instance.
            float[] x3 = new float[20] { 0.122089990f, 0.414419380f, 0.147155060f, -0.617677450f, 0.017224634f, 0.821371700f, -0.567825140f, -0.578330340f, 1.075860300f, -0.181679350f, -0.963699460f, 0.853135300f, 0.336397740f, -0.987903700f, 0.255987200f, 0.794406100f, -0.681966100f, -0.436099300f, 0.987786400f, -0.173809600f };
            double[][] aDigit3 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, order3, p3, Fmax3, 2.0, 1.0 / Math.Sqrt(2.0));

            // test 4
            double Fmax4 = 5;
            int order4 = 10;
            int p4 = 1;
            float[] x4Not = new float[36] {0.587785244f, -0.951056540f, 0.951056540f, -0.587785244f, -0.587785244f, 0.951056540f, 0.000000000f, 
                0.951056540f, 0.000000000000001f, -0.587785244f, -0.587785244f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, 
                -0.000000000000001f, 0.587785244f, 0.587785244f, -0.587785244f, -0.587785244f, 0.951056540f, -0.587785244f, -0.587785244f, 
                0.951056540f, 0.000000000000001f, 0.587785244f, 0.587785244f, -0.951056540f, 0.951056540f, -0.951056540f, 0.587785244f, 0.587785244f, -0.951056540f, 0.000000000000001f, 
                0.951056540f, -0.587785244f};
            float[] y4 = new float[x1Not.Length];
            float[] x4 = new float[36] {0.122089990f, 0.414419380f, 0.147155060f, -0.617677450f, 0.017224634f, 0.821371700f, -0.567825140f, 
                -0.578330340f, 1.075860300f, -0.181679350f, -0.963699460f, 0.853135300f, 0.336397740f, -0.987903700f, 0.255987200f, 0.794406100f, 
                -0.681966100f, -0.436099300f, 0.987786400f, -0.173809600f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f, 
                0.000000000f, 0.000000000f, 0.000000000f, 0.000000000f,0.000000000f, 0.000000000f , 0.000000000f , 0.000000000f , 
                 0.000000000f , 0.000000000f , 0.000000000f };
            double[][] aDigit4 = ButterworthIIRF_Designing.GetCoefficients_1(FilterType.LF, order4, p4, Fmax4, 2.0, 1.0 / Math.Sqrt(2.0));

            // test 1
            try
            {
                // A new filter is built for each test, so state left by an earlier test cannot
                // affect this one.
                IIRFilter iirf = new IIRFilter(aDigit1);
                // The predictor is set before the first sample is filtered, so the run starts from
                // the same condition each time and the stored references stay valid.
                iirf.Predictor = new SequencePredictorZero();
                // Samples must be fed one per call and in order. A recursive filter's output
                // depends on everything it has already processed.
                for (int i = 0; i < x1Not.Length; ++i)
                    iirf.DoFilterOne(x1Not[i], ref y1[i]);
                for (int i = 0; i < x1.Length; ++i)
                {
                    // Reference values within 1e-14 of zero are skipped, because dividing by them
                    // would blow the relative error up. Only the remaining samples are compared.
                    if (Math.Abs(x1[i]) > 1e-14)
                        if (Math.Abs((y1[i] - x1[i]) / x1[i]) * 100.0f > maxPercentError)
                            throw new Exception("Error in calculations!");
                }
            }
            catch (Exception E)
            {
                // The message names the overload under test and the test number, followed by the
                // exception text, so failures from different tests can be told apart.
                autoTestResult.Add(String.Format("DoFilterOne__IIRFilter(float sourceData, ref float destinationData) in test #{0} ({1})", 1, E.Message));
            }

            // test 2
            try
            {
                // This runs on the same input sequence as test 1 but with the Band coefficients,
                // so any difference from x2 comes from the design or the filtering.
                IIRFilter iirf = new IIRFilter(aDigit2);
                iirf.Predictor = new SequencePredictorZero();
                for (int i = 0; i < x1Not.Length; ++i)
                    iirf.DoFilterOne(x1Not[i], ref y2[i]);
                for (int i = 0; i < x2.Length; ++i)
                {
                    if (Math.Abs(x2[i]) > 1e-14)
                        if (Math.Abs((y2[i] - x2[i]) / x2[i]) * 100.0f > maxPercentError)
                            throw new Exception("Error in calculations!");
                }
            }
            catch (Exception E)
            {
                autoTestResult.Add(String.Format("DoFilterOne__IIRFilter(float sourceData, ref float destinationData) in test #{0} ({1})", 2, E.Message));
            }

            // test 3
            try
            {
                // This is a fresh instance with a freshly designed coefficient set, compared
                // against the same values as test 1.
                IIRFilter iirf = new IIRFilter(aDigit3);
                iirf.Predictor = new SequencePredictorZero();
                for (int i = 0; i < x1Not.Length; ++i)
                    iirf.DoFilterOne(x1Not[i], ref y3[i]);
                for (int i = 0; i < x3.Length; ++i)
                {
                    if (Math.Abs(x3[i]) > 1e-14)
                        if (Math.Abs((y3[i] - x3[i]) / x3[i]) * 100.0f > maxPercentError)
                            throw new Exception("Error in calculations!");
                }
            }
            catch (Exception E)
            {
                autoTestResult.Add(String.Format("DoFilterOne__IIRFilter(float sourceData, ref float destinationData) in test #{0} ({1})", 3, E.Message));
            }

            // test 4
            try
            {
                IIRFilter iirf = new IIRFilter(aDigit4);
                iirf.Predictor = new SequencePredictorZero();
                for (int i = 0; i < x1Not.Length; ++i)
                    iirf.DoFilterOne(x1Not[i], ref y4[i]);
                for (int i = 0; i < x4.Length; ++i)
                {
                    if (Math.Abs(x4[i]) > 1e-14)
                        if (Math.Abs((y4[i] - x4[i]) / x4[i]) * 100.0f > maxPercentError)
                            throw new Exception("Error in calculations!");
                }
            }
            catch (Exception E)
            {
                autoTestResult.Add(String.Format("DoFilterOne__IIRFilter(float sourceData, ref float destinationData) in test #{0} ({1})", 4, E.Message));
            }

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Complete()" method of the "StageFilter" class.
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testComplete__StageFilter(ref List<string> autoTestResult)
        {
            // Only the call is recorded here. No StageFilter behaviour is exercised, and the
            // method always returns 1.
            autoTestResult.Add("Complete__StageFilter test called");
            autoTestResult.Add("Complete__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Reset__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testReset__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Reset__StageFilter test called");
            autoTestResult.Add("Reset__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "DownFactorHandler__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testDownFactorHandler__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("DownFactorHandler__StageFilter test called");
            autoTestResult.Add("DownFactorHandler__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "DelaysHandler__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testDelaysHandler__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("DelaysHandler__StageFilter test called");
            autoTestResult.Add("DelaysHandler__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Add__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testAdd__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Add__StageFilter test called");
            autoTestResult.Add("Add__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Clear__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testClear__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Clear__StageFilter test called");
            autoTestResult.Add("Clear__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Contains__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testContains__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Contains__StageFilter test called");
            autoTestResult.Add("Contains__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "CopyTo__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testCopyTo__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("CopyTo__StageFilter test called");
            autoTestResult.Add("CopyTo__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Remove__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testRemove__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Remove__StageFilter test called");
            autoTestResult.Add("Remove__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "GetEnumerator__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testGetEnumerator__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("GetEnumerator__StageFilter test called");
            autoTestResult.Add("GetEnumerator__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "IndexOf__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testIndexOf__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("IndexOf__StageFilter test called");
            autoTestResult.Add("IndexOf__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "Insert__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testInsert__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("Insert__StageFilter test called");
            autoTestResult.Add("Insert__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }

        /// <summary>
        /// Contains tests of the "RemoveAt__StageFilter" method
        /// </summary>
        /// <param name="autoTestResult">Contains the error description if this exists.</param>        
        /// <returns>A result of a test.</returns>
        public static int testRemoveAt__StageFilter(ref List<string> autoTestResult)
        {
            // This only records that the method ran, and it returns 1 unconditionally.
            autoTestResult.Add("RemoveAt__StageFilter test called");
            autoTestResult.Add("RemoveAt__StageFilter 1 overloads");

            int rv = 1;

            return rv;
        }
    }
}

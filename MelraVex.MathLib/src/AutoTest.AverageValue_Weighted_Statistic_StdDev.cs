/*
 * Checks four statistics routines of Basic against reference values: weighted averaging across
 * several sources, averaging with a one-sided k-sigma cutoff, sample standard deviation, and
 * combined mean plus standard deviation. Each test method first writes a "called" line and an
 * overload-count line into the shared result list, then appends a message only for a check that
 * fails or throws, and returns the number of overloads it covered rather than the number of cases.
 * References come either from computations in the method over random data or from fixed small
 * arrays whose answers can be worked by hand. The AverageValue_Statistic references are built with
 * StdDevAndMid_IPP, so those results also depend on the routine checked by testStdDevAndMid_IPP.
 */
#region using section

using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.MathLib.Common;

#endregion

namespace MelraVex.MathLib
{
    /// <summary>
    /// Class contains only static methods of library testing through tests
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Method realize testing of class Basic methods AverageValue_Weighted
        /// overloads
        /// </summary>
        /// <param name="autoTestResult">Tests resulting messages</param>
        /// <returns>Number of tests realized in this method</returns>
        public static int testAverageValue_Weighted(ref List<String> autoTestResult)
        {
            // Flag, which used for realization of several tests on one variable
            bool passed = true;
            // Random-number generator
            Random random = new Random();
            // Matrix of random values. Typed double
            List<double[]> matrixDouble = new List<double[]>();
            // Matrix of random values. Typed float
            List<float[]> matrixFloat = new List<float[]>();
            // Number of sources for testing. Matrix
            for (int i = 0; i < 4; i++)
            {
                // Four sources of twenty values each, in both precisions; the list index selects
                // the source and the array index the position, and the routine under test combines
                // the four sources at each position, so result element i draws on matrix[j][i] for
                // j from 0 to 3.
                matrixFloat.Add(new float[20]);
                matrixDouble.Add(new double[20]);
            }
            // Length of sources for testing
            for (int i = 0; i < 20; i++)
                // Number of sources for testing
                for (int j = 0; j < 4; j++)
                {
                    // NextDouble yields values in [0, 1); the float matrix gets its own draws, so
                    // the float and double data are unrelated and each precision is compared only
                    // with its own reference.
                    matrixFloat[j][i] = (float)random.NextDouble();
                    matrixDouble[j][i] = random.NextDouble();
                }
            // Array of average from source - calculated sources typed float.
            // Weights are equal
            float[] averageValueFloat = new float[20];
            // Array of average from source - calculated sources typed double.
            // Weights are equal
            double[] averageValueDouble = new double[20];
            // Calculation
            // Length of source
            for (int i = 0; i < 20; i++)
            {
                // Initial value
                averageValueFloat[i] = (float)0.0;
                // Each position starts from zero so the sums of different positions do not run
                // into each other.
                averageValueDouble[i] = 0.0;
                // Number of source
                for (int j = 0; j < 4; j++)
                {
                    // Sums the four sources at the same position, walking down the list while the
                    // array index stays fixed.
                    averageValueFloat[i] += matrixFloat[j][i];
                    averageValueDouble[i] += matrixDouble[j][i];
                }
                // Averaging
                averageValueFloat[i] = averageValueFloat[i] / 4;
                // Plain mean with equal weights, used later as the expected output when every
                // weight is one; for example values 0.2, 0.4, 0.6 and 0.8 at one position give 2.0
                // / 4 = 0.5.
                averageValueDouble[i] = averageValueDouble[i] / 4;
            }
            // List of weights of source typed float. Zero-one sources
            List<float> weightsFloat = new List<float>();
            // List of weights of source typed double. Zero-one sources
            List<double> weightsDouble = new List<double>();
            // Initialization of weights
            for (int j = 0; j < 4; j++)
            {
                // One random weight in [0, 1) per source, so the weight lists must stay as long as
                // the number of sources (four) for the reference loop to index them.
                weightsFloat.Add((float)random.NextDouble());
                weightsDouble.Add(random.NextDouble());
            }
            // Calculation of sum of weights
            float sumWeightsFloat = (float)0.0;
            // The weight sum is the normalizer for the weighted reference and is the same for
            // every position.
            double sumWeightsDouble = 0.0;
            // Number of sources
            for (int i = 0; i < 4; i++)
            {
                sumWeightsFloat += weightsFloat[i];
                sumWeightsDouble += weightsDouble[i];
            }
            // Array of average from source with correcting factor - 
            // calculated sources typed float
            float[] averageValueFloatWeight = new float[20];
            // Array of average from source with correcting factor - 
            // calculated sources typed double
            double[] averageValueDoubleWeight = new double[20];
            // Calculation
            // Initialization of variable and buffer
            float bufferFloat = (float)0.0;
            // These buffers are reused for every position, which is why they are reset inside the
            // loop below.
            double bufferDouble = 0.0;
            for (int i = 0; i < 20; i++)
            {
                // Initial value
                bufferFloat = (float)0.0;
                // Without this reset the weighted sum of the previous position would be carried
                // into the next one.
                bufferDouble = 0.0;
                // Number of source
                for (int j = 0; j < 4; j++)
                {
                    // Accumulates value times weight for each source at this position.
                    bufferFloat += matrixFloat[j][i] * weightsFloat[j];
                    bufferDouble += matrixDouble[j][i] * weightsDouble[j];
                }
                // Reference is sum(x_j * w_j) / sum(w_j); for example values 1, 2, 3, 4 with
                // weights 0.5, 0, 0, 0.5 give (0.5 + 2) / 1.0 = 2.5.
                bufferFloat /= sumWeightsFloat;
                bufferDouble /= sumWeightsDouble;
                // Stores the weighted reference for this position, used by test 1 of each
                // overload.
                averageValueFloatWeight[i] = bufferFloat;
                averageValueDoubleWeight[i] = bufferDouble;
            }
            // Current overload name
            autoTestResult.Add("AverageValue_Weighted test called");
            // Number of overloads
            autoTestResult.Add("AverageValue_Weighted 2 overloads");
            // Test of first overload with two parameters
            passed = true;
            // Test 1 passes the random weights and compares each output position with the weighted
            // reference, allowing an absolute difference of 1e-05; the loop runs over the length
            // of the returned array, so a longer result indexes past the twenty reference
            // positions and ends in the catch.
            try
            {
                // Call of method with condition of execute correctness
                // Test 1
                float[] averageValueFloatTest = Basic.AverageValue_Weighted(
                        matrixFloat, weightsFloat);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueFloatTest.Length; i++)
                    if (Math.Abs(averageValueFloatTest[i] - averageValueFloatWeight[i]) >
                        1e-05)
                    {
                        // Error
                        passed = false;
                        // The first mismatch ends the check, so a test adds at most one message
                        // however many positions differ.
                        break;
                    }
            }
            catch
            {
                // Any exception from the call or from the comparison counts as a failure; the
                // message written below carries no exception detail.
                passed = false;
            }
            // Only a failing case writes a line, naming the overload signature and the case
            // number.
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                        "(List<float[]> source, List<float> weights); test #1");
            // Test 2
            passed = true;
            try
            {
                // With every weight equal to one the weighted formula reduces to sum / 4, so the
                // expected output is the plain mean computed earlier.
                List<float> weightsDouble2 = new List<float>();
                for (int j = 0; j < 4; j++)
                    weightsDouble2.Add((float)1.0);
                // Call of method with condition of execute correctness
                float[] averageValueFloatTest =
                    Basic.AverageValue_Weighted(matrixFloat, weightsDouble2);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueFloatTest.Length; i++)
                    if (Math.Abs(averageValueFloatTest[i] - averageValueFloat[i]) >
                        1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                    "(List<float[]> source, List<float> weights); test #2");
            // Test 3
            passed = true;
            try
            {
                // All weights zero make the weight sum zero, so no reference is computed; the case
                // expects every output value to lie within 1e-05 of zero.
                List<float> weightsDouble3 = new List<float>();
                for (int j = 0; j < 4; j++)
                    weightsDouble3.Add((float)0.0);
                // Call of method with condition of execute correctness
                float[] averageValueFloatTest =
                 Basic.AverageValue_Weighted(matrixFloat, weightsDouble3);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueFloatTest.Length; i++)
                    if (Math.Abs(averageValueFloatTest[i]) > 1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch 
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                    "(List<float[]> source, List<float> weights); test #3");
            // Test 4
            passed = true;
            try
            {
                List<float> weightsDouble4 = new List<float>();
                // Weights 0, 0, 1, 0 select one source: at each position (x2 * 1) / 1 = x2, so the
                // output should match source 2 value for value.
                weightsDouble4.Add((float)0.0);
                weightsDouble4.Add((float)0.0);
                weightsDouble4.Add((float)1.0);
                weightsDouble4.Add((float)0.0);
                // Call of method with condition of execute correctness
                float[] averageValueFloatTest =
                 Basic.AverageValue_Weighted(matrixFloat, weightsDouble4);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueFloatTest.Length; i++)
                    if (Math.Abs(averageValueFloatTest[i] -
                            matrixFloat[2][i]) > 1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch 
            {
                passed = false;
            }
            if (!passed)
            {
                autoTestResult.Add("AverageValue_Weighted" +
                    "(List<float[]> source, List<float> weights); test #4");
            }
            // Test of second overload with two parameters
            passed = true;
            // The double overload repeats the same four cases with the double data, random weights
            // and references, using the same 1e-05 tolerance.
            try
            {
                // Call of method with condition of execute correctness
                double[] averageValueDoubleTest =
                    Basic.AverageValue_Weighted(matrixDouble, weightsDouble);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueDoubleTest.Length; i++)
                    if (Math.Abs(averageValueDoubleTest[i] -
                            averageValueDoubleWeight[i]) > 1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                    "(List<double[]> source, List<double> weights); test #1");
            // Test 2
            passed = true;
            try
            {
                // All-ones weights again, compared with the double plain mean.
                List<double> weightsDouble2 = new List<double>();
                for (int j = 0; j < 4; j++)
                    weightsDouble2.Add(1.0);
                // Call of method with condition of execute correctness
                double[] averageValueDoubleTest =
                Basic.AverageValue_Weighted(matrixDouble, weightsDouble2);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueDoubleTest.Length; i++)
                    if (Math.Abs(averageValueDoubleTest[i] -
                            averageValueDouble[i]) > 1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                        "(List<double[]> source, List<double> weights); test #2");
            // Test 3
            passed = true;
            try
            {
                // All-zero weights again; the double output is expected to lie within 1e-05 of
                // zero at each position.
                List<double> weightsDouble3 = new List<double>();
                for (int j = 0; j < 4; j++)
                    weightsDouble3.Add(0.0);
                // Call of method with condition of execute correctness
                double[] averageValueDoubleTest =
                Basic.AverageValue_Weighted(matrixDouble, weightsDouble3);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueDoubleTest.Length; i++)
                    if (Math.Abs(averageValueDoubleTest[i]) >
                            1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch 
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                    "(List<double[]> source, List<double> weights); test #3");
            // Test 4
            passed = true;
            try
            {
                // Weights 0, 0, 1, 0 again, so the output should equal matrixDouble[2] at each
                // position.
                List<double> weightsDouble4 = new List<double>();
                weightsDouble4.Add(0.0);
                weightsDouble4.Add(0.0);
                weightsDouble4.Add(1.0);
                weightsDouble4.Add(0.0);
                // Call of method with condition of execute correctness
                double[] averageValueDoubleTest =
                Basic.AverageValue_Weighted(matrixDouble, weightsDouble4);
                // Checking of results by their comparison with controlled value
                for (int i = 0; i < averageValueDoubleTest.Length; i++)
                    if (Math.Abs(averageValueDoubleTest[i] -
                            matrixDouble[2][i]) > 1e-05)
                    {
                        // Error
                        passed = false;
                        break;
                    }
            }
            catch 
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("AverageValue_Weighted" +
                        "(List<double[]> source, List<double> weights); test #4");
            // Returns the two overloads covered (float and double), not the eight cases run.
            return 2;
        }

        /// <summary>
        /// Method realize testing of class Basic methods AverageValue_Statistic
        /// overloads
        /// </summary>
        /// <param name="autoTestResult">Tests resulting messages</param>
        /// <returns>Number of tests realized in this method</returns>
        public static int testAverageValue_Statistic(ref List<String> autoTestResult)
        {
            // Current overload name
            autoTestResult.Add("AverageValue_Statistic test called");
            // Number of overloads
            autoTestResult.Add("AverageValue_Statistic 2 overloads");
            // First overload
            // Current length of vector
            int count = 300;
            // The first case uses positions 53 to 299; newcount = 300 - 53 = 247 makes the range
            // reach exactly to the array end, and values before index 53 are ignored by both the
            // reference and the call.
            int index = 53;
            int newcount = count - index;
            // Source of data typed float 
            float[] sourceArrayFloat = new float[count];
            // Calculation of mean square value
            float meanSquareValueFloat = (float)0.0;
            // List of outgoing data
            List<float> averageValueListFloat = new List<float>();
            // Loading of vector with random values
            Random random = new Random();
            // Calculation of std dev and mean on interval of data
            // (with first overload of method StdDevAndMid_IPP)
            for (int i = 0; i < count; i++)
                sourceArrayFloat[i] = (float)random.NextDouble();
            // Calculated data
            // Cut on index
            float meanValueIPP;
            float stdDevValueIPP;
            // The reference takes the mean and deviation of the range from StdDevAndMid_IPP,
            // scales the deviation by k = 5, keeps each value whose excess over the mean is below
            // that scaled deviation and averages what is kept; the cutoff is one-sided, so values
            // below the mean are always kept while only values far above it can be dropped.
            Basic.StdDevAndMid_IPP(sourceArrayFloat, index, newcount,
                out meanValueIPP, out stdDevValueIPP);
            // Coefficient of multiplicity
            float multy = 5;
            // Correction
            stdDevValueIPP *= multy;
            // Calculation of mean square value of source
            // (from cut index to last data)
            for (int i = index; i < count; i++)
                // Cutting of array by threshold
                if (sourceArrayFloat[i] - meanValueIPP < stdDevValueIPP)
                    averageValueListFloat.Add(sourceArrayFloat[i]);
            // Calculation of mean square value
            meanSquareValueFloat = (float)0.0;
            // Sums the kept values; because the data lie in [0, 1), no value exceeds the mean by 1
            // or more, so whenever k times the deviation is above 1 nothing is dropped and the
            // reference equals the plain mean of the range.
            for (int i = 0; i < averageValueListFloat.Count; i++)
                meanSquareValueFloat +=
                    averageValueListFloat.ElementAt(i);
            // Despite the variable name, this is the arithmetic mean of the kept values, not a
            // mean of their squares.
            meanSquareValueFloat =
                (meanSquareValueFloat / averageValueListFloat.Count);

            // Testing of overload with parameters [float[] source, int index,
            // int count, float k, out float removed]
            int count2 = 150;
            // The second case uses positions 112 to 149 of a 150-value array, so newcount2 = 150 -
            // 112 = 38 again ends at the last element.
            int index2 = 112;
            // A different length, start and multiplier than the first case exercise the same
            // overload with a new range.
            int newcount2 = count2 - index2;
            // Source of data typed float 
            float[] sourceArrayFloat2 = new float[count2];
            // Calculation of mean square value
            float meanSquareValueFloat2 = (float)0.0;
            // List of outgoing data
            List<float> averageValueListFloat2 = new List<float>();
            // Loading of vector with random values
            for (int i = 0; i < count2; i++)
                sourceArrayFloat2[i] = (float)random.NextDouble();
            // Calculated data
            // Cut on index
            Basic.StdDevAndMid_IPP(sourceArrayFloat2, index2, newcount2,
                out meanValueIPP, out stdDevValueIPP);
            // Coefficient of multiplicity
            int multy2 = 13;
            // Correction
            stdDevValueIPP *= multy2;
            // Calculation of mean square value of source
            // (from cut index to last data)
            for (int i = index2; i < count2; i++)
                // Cutting of array by threshold
                if (sourceArrayFloat2[i] - meanValueIPP < stdDevValueIPP)
                    averageValueListFloat2.Add(sourceArrayFloat2[i]);
            // Calculation of mean square value
            meanSquareValueFloat2 = (float)0.0;
            // Sums the kept values of the second range; the reference reuses meanValueIPP and
            // stdDevValueIPP, which were overwritten by the call above.
            for (int i = 0; i < averageValueListFloat2.Count; i++)
                meanSquareValueFloat2 +=
                    averageValueListFloat2.ElementAt(i);
            // Arithmetic mean of the kept values of the second range, the expected result for test
            // 2.
            meanSquareValueFloat2 =
                (meanSquareValueFloat2 / averageValueListFloat2.Count);
            // Test with parameters [float[] source, int index,
            // int count, float k, out float removed]
            // Test 1
            try
            {
                // Other parameters
                float outParam = 0;
                // Function call
                float controllingValue = Basic.AverageValue_Statistic(sourceArrayFloat,
                    index, newcount, multy, out outParam);
                // A mismatch is raised as an exception so that it shares the catch path with
                // errors thrown by the call; the removed count returned through the out parameter
                // is not checked.
                if (Math.Abs(controllingValue - meanSquareValueFloat) >
                    1e-05)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // The log line carries the exception text, so a calculation mismatch shows "Error
                // in calculations!" and a thrown error shows its own message.
                autoTestResult.Add("AverageValue_Statistic" +
                    "(float[] source, int index, int count, float k, out float removed)" +
                     " in test #1 (" + ex.Message + ")");
            }
            // Test 2
            try
            {
                // Other parameters
                float outParam = 0;
                // Function call
                float controllingValue = Basic.AverageValue_Statistic(sourceArrayFloat2,
                    index2, newcount2, multy2, out outParam);
                // multy2 is an int (13) and is converted implicitly to float for the k parameter.
                if (Math.Abs(controllingValue - meanSquareValueFloat2) >
                    1e-05)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Same logging as test 1, tagged as test #2.
                autoTestResult.Add("AverageValue_Statistic" +
                    "(float[] source, int index, int count, float k, out float removed)" +
                     " in test #2 (" + ex.Message + ")");
            }

            // Test with parameters [float[] source,
            // float k, out float removed]
            index = 0;
            // The next overload takes no range, so the reference is rebuilt over the whole array:
            // index 0 and newcount = 300.
            newcount = count - index;
            // The kept-value list must be emptied, otherwise values kept in the first case would
            // be averaged into the new reference.
            averageValueListFloat.Clear();
            // Loading of vector with random values
            for (int i = 0; i < count; i++)
                sourceArrayFloat[i] = (float)random.NextDouble();
            // Calculated data
            // Cut on index
            Basic.StdDevAndMid_IPP(sourceArrayFloat, index, newcount, out meanValueIPP,
                out stdDevValueIPP);
            // Correction
            stdDevValueIPP *= multy;
            // Calculation of mean square value of source
            for (int i = index; i < count; i++)
                // Cutting of array by threshold
                if (sourceArrayFloat[i] - meanValueIPP < stdDevValueIPP)
                    averageValueListFloat.Add(sourceArrayFloat[i]);
            // Calculation of mean square value
            meanSquareValueFloat = (float)0.0;
            // Sums the values kept from the refilled 300-value array.
            for (int i = 0; i < averageValueListFloat.Count; i++)
                meanSquareValueFloat += averageValueListFloat.ElementAt(i);
            // Mean of the kept values over the whole array, the expected result for the
            // three-parameter overload with k = 5.
            meanSquareValueFloat = (meanSquareValueFloat /
                averageValueListFloat.Count);
            // Same reset for the second array: the full 150 values, starting at index 0.
            index2 = 0;
            newcount2 = count2 - index2;
            // Cleared for the same reason as the first list.
            averageValueListFloat2.Clear();
            // Loading of vector with random values
            for (int i = 0; i < count2; i++)
                sourceArrayFloat2[i] = (float)random.NextDouble();
            // Calculated data
            // Cut on index
            Basic.StdDevAndMid_IPP(sourceArrayFloat2, index2, newcount2, out meanValueIPP,
                out stdDevValueIPP);
            // Correction
            stdDevValueIPP *= multy2;
            // Calculation of mean square value of source
            for (int i = index2; i < count2; i++)
                // Cutting of array by threshold
                if (sourceArrayFloat2[i] - meanValueIPP < stdDevValueIPP)
                    averageValueListFloat2.Add(sourceArrayFloat2[i]);
            // Calculation of mean square value
            meanSquareValueFloat2 = (float)0.0;
            // Sums the values kept with k = 13 over the whole second array.
            for (int i = 0; i < averageValueListFloat2.Count; i++)
                meanSquareValueFloat2 += averageValueListFloat2.ElementAt(i);
            // Mean of the kept values, the expected result for test 2 of the three-parameter
            // overload.
            meanSquareValueFloat2 = (meanSquareValueFloat2 /
                averageValueListFloat2.Count);

            // Test 1
            try
            {
                // Other parameters
                float outParam = 0;
                // Function call
                float controllingValue =
                    Basic.AverageValue_Statistic(sourceArrayFloat, multy, out outParam);
                // The three-parameter overload is compared with the whole-array reference using
                // the same 1e-05 absolute tolerance.
                if (Math.Abs(controllingValue - meanSquareValueFloat) >
                    1e-05)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Logged with the three-parameter signature so the two overloads can be told apart
                // in the results.
                autoTestResult.Add("AverageValue_Statistic" +
                    "(float[] source, float k, out float removed)" +
                     " in test #1 (" + ex.Message + ")");
            }
            // Test 2
            try
            {
                // Other parameters
                float outParam = 0;
                // Function call
                float controllingValue =
                    Basic.AverageValue_Statistic(sourceArrayFloat2, multy2, out outParam);
                // Uses the second array and k = 13, matching the second reference.
                if (Math.Abs(controllingValue - meanSquareValueFloat2) >
                    1e-05)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Same logging as test 1, tagged as test #2.
                autoTestResult.Add("AverageValue_Statistic" +
                    "(float[] source, float k, out float removed)" +
                     " in test #2 (" + ex.Message + ")");
            }
            // Returns the two overloads covered, not the four cases.
            return 2;
        }

        /// <summary>
        /// Method realize testing of class Basic methods StdDev_IPP overloads
        /// </summary>
        /// <param name="autoTestResult">Tests resulting messages</param>
        /// <returns>Number of tests realized in this method</returns>
        public static int testStdDev_IPP(ref List<String> autoTestResult)
        {
            // Current overload name
            autoTestResult.Add("StdDev_IPP test called");
            // Number of overloads
            autoTestResult.Add("StdDev_IPP 4 overloads");
            // Error 
            double err = 1e-05;
            // Arrays
            float[] sourceArrayFloat = new float[6] { 2, 3, -1, 3, 7, 1 };
            // Six-value arrays whose sample standard deviations can be checked by hand; the
            // "(<10)" tag in the messages marks this short set, apart from the sixteen-value set
            // further down.
            float[] sourceArrayFloat2 = new float[6] { 4, -2, 1, 3, 10, 6 };
            // Correct values
            float stdDevFloat = (float)2.6645825;
            // Both references use the n - 1 divisor: {2,3,-1,3,7,1} has mean 2.5, squared
            // deviations summing to 35.5, 35.5 / 5 = 7.1 and sqrt(7.1) ≈ 2.6645825;
            // {4,-2,1,3,10,6} has mean 22 / 6 ≈ 3.667, squares summing to ≈ 85.33, / 5 ≈ 17.07,
            // sqrt ≈ 4.1311820.
            float stdDevFloat2 = (float)4.1311820;
            // Arrays
            double[] sourceArrayDouble = new double[6] { 2, 3, -1, 3, 7, 1 };
            // The same data in double, so both precisions are held to the same answers.
            double[] sourceArrayDouble2 = new double[6] { 4, -2, 1, 3, 10, 6 };
            // Correct values
            double stdDevDouble = 2.6645825190;
            // The double references carry more digits but are compared with the same absolute
            // tolerance as the float ones.
            double stdDevDouble2 = 4.131182236;
            // Tests

            // Type float
            // First overload
            // Test 1
            bool passed = true;
            // Each case resets the flag so that one failing case does not mark the following ones
            // as failed.
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            // Only a failure is logged, tagged with the overload signature, the case number and
            // the array-size set.
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #1 (<10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #2 (<10)");
            // Test 3
            passed = true;
            try
            {
                // Calculation
                float[] sourceArrayFloat3 = new float[] { (float)0.65 };
                // A single value has no spread, and the case expects a result within err of zero;
                // with an n - 1 divisor the divisor here is zero.
                float stdDev = Basic.StdDev_IPP(sourceArrayFloat3);
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #3 (<10)");
            // Second overload
            // Test 1
            passed = true;
            // The range overload over the whole array must give the same result as the overload
            // without a range.
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat, 0, sourceArrayFloat.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #1 (<10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 0, sourceArrayFloat2.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #2 (<10)");
            // Test 3
            passed = true;
            try
            {
                // The expected 3.415650255 covers only the four values from index 2 to the array
                // end, {-1,3,7,1}, although 5 is passed: mean 2.5, squares summing to 35, 35 / 3 ≈
                // 11.67, sqrt ≈ 3.4157; the reference therefore treats a count that runs past the
                // end as stopping at the last element.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat, 2, 5);
                if (Math.Abs(3.415650255 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #3 (<10)");
            // Test 4
            passed = true;
            try
            {
                // From index 4 only {10, 6} remain: mean 8, squared deviations 4 + 4 = 8, divided
                // by 1, sqrt(8) ≈ 2.828427, again with a requested count larger than what is left.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 4, 5);
                if (Math.Abs(2.828427125 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #4 (<10)");
            // Test 5
            passed = true;
            try
            {
                // Index 5 with count 1 selects the single value 6, so the expected deviation is
                // zero.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 5, 1);
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #5 (<10)" );
            // Type double
            // First overload
            // Test 1
            passed = true;
            // In the double section the range overload is checked first and the overload without a
            // range last, with the same five cases and answers as the float section.
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble, 0, sourceArrayDouble.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevDouble - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #1 (<10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 0, sourceArrayDouble2.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevDouble2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #2 (<10)");
            // Test 3
            passed = true;
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble, 2, 5);
                // Comparison with controlling value
                if (Math.Abs(3.415650255 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #3 (<10)");
            // Test 4
            passed = true;
            try
            {
                // From index 4 only {10, 6} remain, as in the float case, so the expected value is
                // sqrt(8) ≈ 2.828427.
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 4, 5);
                // Comparison with controlling value
                if (Math.Abs(2.828427125 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #4 (<10)");
            // Test 5
            passed = true;
            try
            {
                // A single element again, so the expected deviation is zero.
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 5, 1);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #5 (<10)");
            // Second overload
            // Test 1
            try
            {
                // Calculation
                double stdDev = Basic.StdDev_IPP(sourceArrayDouble);
                // Comparison with controlling value
                if (Math.Abs((stdDev - stdDevDouble) / stdDevDouble * 100) > err)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // These two cases raise an exception on mismatch, so the log line includes its
                // message in place of a pass flag.
                autoTestResult.Add(String.Format("StdDev_IPP" +
                    "(double[] source) in test #1 (< 10) ({0})", ex.Message));
            }
            // Test 2
            try
            {
                // Here the error is measured in percent: a relative error above 1e-05 percent,
                // that is 1e-07 of the reference, fails, which for 4.131182236 allows about
                // 4.1e-07 in absolute terms.
                double stdDev = Basic.StdDev_IPP(sourceArrayDouble2);
                if (Math.Abs((stdDev - stdDevDouble2) / stdDevDouble2 * 100) > err)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("StdDev_IPP" +
                    "(double[] source) in test #2 (< 10) ({0})", ex.Message));
            }
            ////////////////////////////////////////////////////////////////////////////
            // >10
            // Arrays
            sourceArrayFloat = new float[16] { 3, -1, 2, 3, 4, 7, -4, 5, 0, 0, 3, 4, 1, -6, 5, 4 };
            // Sixteen-value arrays, tagged "(>10)" in the messages; the first sums to 30 and the
            // second to 7, giving means 1.875 and 0.4375.
            sourceArrayFloat2 = new float[16] { 4, 3, 2, -5, 6, -7, 3, 4, 0, 0, 2, 3, -4, 3, -8, 1 };
            // Correct values
            stdDevFloat = (float)3.4229617;
            // Float references for the sixteen-value arrays, compared with the same absolute
            // tolerance err.
            stdDevFloat2 = (float)4.1947389;
            // Arrays
            sourceArrayDouble = new double[16] { 3, -1, 2, 3, 4, 7, -4, 5, 0, 0, 3, 4, 1, -6, 5, 4 };
            // The same sixteen values in double for the double overloads.
            sourceArrayDouble2 = new double[16] { 4, 3, 2, -5, 6, -7, 3, 4, 0, 0, 2, 3, -4, 3, -8, 1 };
            // Correct values
            stdDevDouble = 3.4229617118835450;
            // The double references are compared both absolutely and, in the last two cases, with
            // the relative percent check.
            stdDevDouble2 = 4.1947388648986816;
            // Tests

            // Type float
            // First overload
            // Test 1
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #1 (>10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #2 (>10)");
            // Test 3
            passed = true;
            try
            {
                // Calculation
                float[] sourceArrayFloat3 = new float[] { (float)0.65 };
                // The single-value case does not depend on the arrays and is repeated here under
                // the "(>10)" tag.
                float stdDev = Basic.StdDev_IPP(sourceArrayFloat3);
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source); test #3 (>10)");
            // Second overload
            // Test 1
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat, 0, sourceArrayFloat.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #1 (>10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 0, sourceArrayFloat2.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #2 (>10)");
            // Test 3
            passed = true;
            try
            {
                // Index 2 with count 11 covers indices 2 to 12: {2,3,4,7,-4,5,0,0,3,4,1}, sum 25,
                // mean ≈ 2.2727; the sample deviation of these eleven values is the expected
                // 2.969542358.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat, 2, 11);
                if (Math.Abs(2.969542358 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #3 (>10)");
            // Test 4
            passed = true;
            try
            {
                // Only twelve values remain from index 4, {6,-7,3,4,0,0,2,3,-4,3,-8,1}, sum 3,
                // mean 0.25; the expected value covers these twelve, so a count of 15 is again
                // taken as reaching to the array end.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 4, 15);
                if (Math.Abs(4.392659166 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #4 (>10)");
            // Test 5
            passed = true;
            try
            {
                // Index 5 with count 1 selects the single value -7, so the expected deviation is
                // zero.
                float stdDev =
                    Basic.StdDev_IPP(sourceArrayFloat2, 5, 1);
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(float[] source, int index, int count); test #5 (>10)");
            // Type double
            // First overload
            // Test 1
            passed = true;
            // Double range overload over the whole sixteen-value array.
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble, 0, sourceArrayDouble.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevDouble - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #1 (>10)");
            // Test 2
            passed = true;
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 0, sourceArrayDouble2.Length);
                // Comparison with controlling value
                if (Math.Abs(stdDevDouble2 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #2 (>10)");
            // Test 3
            passed = true;
            // Indices 2 to 12 of the double array, the same eleven values as the float case.
            try
            {
                // Calculation
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble, 2, 11);
                // Comparison with controlling value
                if (Math.Abs(2.969542358 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #3 (>10)");
            // Test 4
            passed = true;
            try
            {
                // From index 4 to the end, the same twelve values and expected result as the float
                // case.
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 4, 15);
                // Comparison with controlling value
                if (Math.Abs(4.392659166 - stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #4 (>10)");
            // Test 5
            passed = true;
            try
            {
                // Single element at index 5, expected deviation zero.
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2, 5, 1);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > err)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDev_IPP" +
                    "(double[] source, int index, int count); test #5 (>10)");
            // Second overload
            // Test 1
            try
            {
                // Calculation
                double stdDev = Basic.StdDev_IPP(sourceArrayDouble);
                // Comparison with controlling value
                if (Math.Abs((stdDev - stdDevDouble) / stdDevDouble * 100) > err)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                // Mismatch and thrown errors are both logged with their message, tagged "(> 10)".
                autoTestResult.Add(String.Format("StdDev_IPP" +
                    "(double[] source) in test #1 (> 10) ({0})", ex.Message));
            }
            // Test 2
            try
            {
                double stdDev =
                    Basic.StdDev_IPP(sourceArrayDouble2);
                // Same relative percent check as in the six-value set.
                if (Math.Abs((stdDev - stdDevDouble2) / stdDevDouble2 * 100) > err)
                    throw new Exception("Error in calculations!");
            }
            catch (Exception ex)
            {
                autoTestResult.Add(String.Format("StdDev_IPP" +
                    "(double[] source) in test #2 (> 10) ({0})", ex.Message));
            }
            // Returns four: float and double, each with and without an index/count range.
            return 4;
        }

        /// <summary>
        /// Method realize testing of class Basic methods StdDevAndMid_IPP
        /// overloads
        /// </summary>
        /// <param name="autoTestResult">Tests resulting messages</param>
        /// <returns>Number of tests realized in this method</returns>
        public static int testStdDevAndMid_IPP(ref List<String> autoTestResult)
        {
            // Current overload name
            autoTestResult.Add("StdDevAndMid_IPP test called");
            // Number of overloads
            autoTestResult.Add("StdDevAndMid_IPP 2 overloads");
            // Test
            // Flag, which used for realization of several tests on one variable
            bool passed = true;
            // Arrays
            float[] sourceArrayFloat = new float[6] {2, 3, -1, 3, 7, 1 };
            // The same six-value arrays as in the deviation test, now also checked for their mean.
            float[] sourceArrayFloat2 = new float[6] { 4, -2, 1, 3, 10, 6 };
            // Correct values
            float stdDevFloat = (float)2.6645825;
            // Same hand-worked sample deviations as in testStdDev_IPP.
            float stdDevFloat2 = (float)4.1311820;
            // Mean of {2,3,-1,3,7,1}: 15 / 6 = 2.5.
            float meanFloat = (float)2.5;
            // Mean of {4,-2,1,3,10,6}: 22 / 6 ≈ 3.6666667.
            float meanFloat2 = (float)3.6666667;
            // First overload
            // Test 1
            passed = true;
            // The case fails if either the deviation or the mean is off by more than 1e-05.
            try
            {
                // Initial values
                float mean, stdDev;
                // Calculation
                Basic.StdDevAndMid_IPP(sourceArrayFloat, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #1 (<10)");
            // Test 2
            passed = true;
            try
            {
                float mean, stdDev;
                // Second array, with both outputs compared against their references.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat2 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #2 (<10)");
            // Test 3
            passed = true;
            try
            {
                float mean, stdDev;
                // One value of 1: the expected mean is that value and the expected deviation zero.
                Basic.StdDevAndMid_IPP(new float[1] { 1 }, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > 1e-05 ||
                    Math.Abs(mean - 1) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #3 (<10)");
            // Second overload
            // Test 1
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // Calculation
                Basic.StdDevAndMid_IPP(sourceArrayFloat, 0, sourceArrayFloat.Length,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev - stdDevFloat) > 1e-05 ||
                    Math.Abs(mean - meanFloat) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #1 (<10)");
            // Test 2
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // The range form over the whole array must give the same mean and deviation as the
                // form without a range.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 0, sourceArrayFloat2.Length,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat2 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #2 (<10)");
            // Test 3
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // The values from index 2 to the end, {-1,3,7,1}: mean 10 / 4 = 2.5 and deviation
                // ≈ 3.4157, although 5 is passed as the count.
                Basic.StdDevAndMid_IPP(sourceArrayFloat, 2, 5,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(3.415650255 - stdDev) > 1e-05 ||
                    Math.Abs(2.5 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #3 (<10)");
            // Test 4
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // {10, 6} from index 4: mean 8 and deviation sqrt(8) ≈ 2.828427.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 4, 5,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(2.828427125 - stdDev) > 1e-05 ||
                    Math.Abs(8 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #4 (<10)");
            // Test 5
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // A one-value range: the mean must equal that element (6) and the deviation must
                // be zero.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 5, 1,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > 1e-05 ||
                    Math.Abs(mean - sourceArrayFloat2[5]) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #5 (<10)");
            ////////////////////////////////////////////////////////////////////////////
            // >10
            // Arrays
            sourceArrayFloat = new float[16] { 3, -1, 2, 3, 4, 7, -4, 5, 0, 0, 3, 4, 1, -6, 5, 4 };
            // Sixteen-value arrays matching those of the deviation test.
            sourceArrayFloat2 = new float[16] { 4, 3, 2, -5, 6, -7, 3, 4, 0, 0, 2, 3, -4, 3, -8, 1 };
            // Correct values
            stdDevFloat = (float)3.4229617;
            // Same deviation references as in the deviation test for these arrays.
            stdDevFloat2 = (float)4.1947389;
            // Sum 30 over 16 values gives 1.875.
            meanFloat = (float)1.875;
            // Sum 7 over 16 values gives 0.4375.
            meanFloat2 = (float)0.4375;
            // First overload
            // Test 1
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // Calculation
                Basic.StdDevAndMid_IPP(sourceArrayFloat, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #1 (>10)");
            // Test 2
            passed = true;
            try
            {
                float mean, stdDev;
                // Second sixteen-value array, with both outputs checked.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat2 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #2 (>10)");
            // Test 3
            passed = true;
            try
            {
                float mean, stdDev;
                // The single-value case is repeated under the "(>10)" tag; it does not use the
                // arrays.
                Basic.StdDevAndMid_IPP(new float[1] { 1 }, out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > 1e-05 ||
                    Math.Abs(mean - 1) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, out float mean, out float stdDev); test #3 (>10)");
            // Second overload
            // Test 1
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // Calculation
                Basic.StdDevAndMid_IPP(sourceArrayFloat, 0, sourceArrayFloat.Length,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev - stdDevFloat) > 1e-05 ||
                    Math.Abs(mean - meanFloat) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #1 (>10)");
            // Test 2
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // The range form over the whole second array must match the form without a range.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 0, sourceArrayFloat2.Length,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDevFloat2 - stdDev) > 1e-05 ||
                    Math.Abs(meanFloat2 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #2 (>10)");
            // Test 3
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // Indices 2 to 12: sum 25 over 11 values gives the expected mean ≈ 2.272727273.
                Basic.StdDevAndMid_IPP(sourceArrayFloat, 2, 11,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(2.969542358 - stdDev) > 1e-05 ||
                    Math.Abs(2.272727273 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #3 (>10)");
            // Test 4
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // The twelve values from index 4 to the end sum to 3, giving mean 0.25 even though
                // the count passed is 15.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 4, 15,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(4.392659166 - stdDev) > 1e-05 ||
                    Math.Abs(0.25 - mean) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #4 (>10)");
            // Test 5
            passed = true;
            try
            {
                // Initial values
                float mean, stdDev;
                // A one-value range at index 5: the expected mean is sourceArrayFloat2[5], which
                // is -7, and the expected deviation is zero.
                Basic.StdDevAndMid_IPP(sourceArrayFloat2, 5, 1,
                    out mean, out stdDev);
                // Comparison with controlling value
                if (Math.Abs(stdDev) > 1e-05 ||
                    Math.Abs(mean - sourceArrayFloat2[5]) > 1e-05)
                    passed = false;
            }
            catch
            {
                passed = false;
            }
            if (!passed)
                autoTestResult.Add("StdDevAndMid_IPP" +
                    "(float[] source, int index, int count, out float mean, out float stdDev); test #5 (>10)");
            // Returns the two float overloads covered (with and without a range).
            return 2;
        }
    }
}

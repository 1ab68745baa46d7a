/*
 * Runs numeric self-checks of the Matrix routines and reports them as lines in a list the caller
 * supplies. ExecuteAutoTest calls one test method per routine in a fixed order. Each method
 * appends a "called" line and an overload-count line, then runs numbered cases, each in its own
 * try block, so a case that fails or throws adds one message containing " in test #" and the
 * method moves on. Expected values come from literal tables, from closed-form sums for linearly
 * filled matrices, or from the private reference routines MatrixMul, MatrixTrans and the Invert,
 * DecomposeLU and Solve chain. The result list is the only state the methods share; every input
 * array is built inside the method that uses it.
 */
using System.Collections.Generic;
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib.MatrixAlgebra
{
    /// <summary>
    /// Holds no fields except the tolerance constants at the end, so the test methods do not depend
    /// on one another's data and the order in ExecuteAutoTest affects only the order of the report
    /// lines.
    /// </summary>
    public static class AutoTest
    {
        /// <summary>
        /// Names of tested classes
        /// </summary>
        public static List<string> TestedClassesNames()
        {
            // A single fully qualified name, the class whose static methods every test below
            // calls.
            return new List<string> { "MelraVex.MathLib.MatrixAlgebra.Matrix" };
        }

        /// <summary>
        /// Type of the tested library
        /// </summary>
        public static AutoTestDLLType Type() { return AutoTestDLLType.Native; }

        /// <summary>
        /// Executes autotest
        /// </summary>
        /// <param name="autoTestResult">string with test results</param>
        public static bool ExecuteAutoTest(ref List<string> autoTestResult)
        {
            // Only lines appended during this run are scanned. Example: if the caller's list
            // already holds 5 lines, the search covers index 5 onward, so older failure text
            // cannot make this run report false.
            int startCount = autoTestResult.Count;
			//Matrix methods tests
            testMatrixMulValue(ref autoTestResult);
			// Each test method adds to the same list through the ref parameter, and the int each
			// one returns is discarded here.
			testMatrixMulVector(ref autoTestResult);
			testMatrixMulMatrix(ref autoTestResult);
			testMatrixMulTranspMatrix(ref autoTestResult);
			testMatrixTranspon(ref autoTestResult);
			// The InvertMatrix test overwrites its own 100x100 inputs through the reference
			// Invert, but those arrays are local to that method, so later tests are not affected.
			testInvertMatrix(ref autoTestResult);
			testEigenValues(ref autoTestResult);
            testLUDecomposit(ref autoTestResult);
			// The Cholesky test also calls Rank, InvertMatrix, MatrixMulMatrix, MatrixTranspon,
			// EigenValues and MatrixMulVector to build and check its inputs, so a message under
			// CholeskyDecomposit can come from any of those calls.
			testCholeskyDecomposit(ref autoTestResult);
			testSolveLU(ref autoTestResult);
			testLevinson(ref autoTestResult);
            // Rank is also used inside the Cholesky test above, before its own test runs here.
            testRank(ref autoTestResult);

            // True only when no failure message was collected. Each test method also adds its own
            // "called" and overload lines to the same list.
            return !autoTestResult.GetRange(startCount, autoTestResult.Count - startCount).Exists(s => s.Contains(" in test #"));
        }  
        
        /// <summary>
        /// Checks dest = source * val elementwise for 6x6, 1x1, 100x100 and 100x200 inputs, in
        /// float and double. A failing case adds a message and the method continues with the next
        /// case.
        /// </summary>
        public static int testMatrixMulValue(ref List<string> autoTestResult)
        {
            // The "called" and overload lines never contain " in test #", so they do not count as
            // failures in ExecuteAutoTest.
            autoTestResult.Add("MatrixMulValue test called");

            // The text matches the value returned at the end of the method, the two element types
            // float and double.
            autoTestResult.Add("MatrixMulValue 2 overloads");

            // Rows 0 and 3 hold equal values. Scaling treats every entry on its own, so the repeat
            // does not affect the check.
            float[,] source = {    { 2.250f, 7.484f, 7.237f, 5.123f, 2.640f, 7.464f},
                                   { 3.425f, 7.444f, 9.970f, 1.110f, 5.640f, 4.464f},
                                   { 1.515f, 3.686f, 3.864f, 1.435f, 2.244f, 7.640f},
                                   { 2.250f, 7.484f, 7.237f, 5.123f, 2.640f, 7.464f},
                                   { 3.425f, 7.485f, 9.970f, 1.110f, 5.640f, 4.464f},
                                   { 2.115f, 5.626f, 3.824f, 5.440f, 8.254f, 6.414f}
                               };
            // The float cases use four different factors, one per case, so each case checks a
            // fresh product.
            float      val1 = 12.251f;
            float[,] dest1 = new float[6,6];

            // The 1x1 case covers the smallest shape the library can receive.
            float[,] source2 = { {    14.516f } };
            float val2 = 3.21f;
            float[,] dest2 = new float[1, 1];

            // Row 0 and column 0 are all zeros, because sin(0) = 0, so this case also checks that
            // zero entries stay zero after scaling.
            float[,] source100x100 = new float[100,100];
            for (int i = 0; i < source100x100.GetLength(0); i++)
                for (int j = 0; j < source100x100.GetLength(1); j++)
                    source100x100[i,j] = (float)System.Math.Sin(i*j);


            // Products here reach about 125.3, since |sin| is at most 1. Near that size a float
            // step is about 7.6e-6, so the 1e-5 tolerance leaves room for about one step of
            // rounding difference.
            float val5 = 125.3215f;
            float[,] dest5 = new float [source100x100.GetLength(0), source100x100.GetLength(1)];


            // The non-square shape checks that the destination is filled as 100 rows by 200
            // columns and not as the transposed layout.
            float[,] source100x200 = new float[100,200];
            for (int i = 0; i < source100x200.GetLength(0); i++)
                for (int j = 0; j < source100x200.GetLength(1); j++)
                    source100x200[i, j] = (float)System.Math.Sin(i * j);


            // dest6 is sized from source100x200, so its shape always matches the source.
            float val6 = 13.241f;
            float[,] dest6 = new float [source100x200.GetLength(0), source100x200.GetLength(1)];


            // Each case has its own try, so an exception from the library or from the check is
            // turned into one message and the next case still runs.
            try
            {
				Matrix.MatrixMulValue(source, val1, dest1);
				// The bounds are written as 6 and match the 6x6 shape of source and dest1.
				for (int i = 0; i < 6; i++)
					for (int j = 0; j < 6; j++)
					{
						// The expected value source[i, j] * val1 is formed in float, the same
						// precision the float overload is given, and is compared with an absolute
						// tolerance.
						if (System.Math.Abs(dest1[i, j] - source[i, j]*val1) > absoluteErrorFloat)
							throw new System.Exception("Error in calculations!");
					}
            }
            catch (System.Exception ex)
            {
                // ex.Message goes into the parentheses, so a message thrown by the library appears
                // here as well as the local "Error in calculations!".
                autoTestResult.Add("MatrixMulValue(float[,] source, float val, float[,] dest) in test #1 (" + ex.Message + ")");
            }

            // Each case works on its own source and destination arrays, so a failed case leaves
            // nothing behind for the next one.
            try
            {
                Matrix.MatrixMulValue(source2, val2, dest2);
                // 14.516 * 3.21 is about 46.6, where a float step is about 3.8e-6, well inside the
                // absolute tolerance.
                if (System.Math.Abs(dest2[0,0] - source2[0,0] * val2 ) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(float[,] source, float val, float[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // The check stops at the first entry outside the tolerance, so one message is
                // recorded per failing case, not one per wrong entry.
                Matrix.MatrixMulValue(source100x100, val5, dest5);
                for (int i = 0; i < source100x100.GetLength(0); i++)
                    for (int j = 0; j < source100x100.GetLength(1); j++)
                    {
                        // The expected value is recomputed in float for each entry, with no stored
                        // table.
                        if (System.Math.Abs(dest5[i, j] - source100x100[i, j]*val5) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(float[,] source, float val, float[,] dest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The fourth case mixes the non-square shape with a different factor, val6.
                Matrix.MatrixMulValue(source100x200, val6, dest6);
                for (int i = 0; i < source100x200.GetLength(0); i++)
                    for (int j = 0; j < source100x200.GetLength(1); j++)
                    {
                        if (System.Math.Abs(dest6[i, j] - source100x200[i, j] * val6) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }
            }
            catch (System.Exception ex)
            {
                // Case numbers restart at 1 in the double block below, so the overload named in
                // the message tells the float and double cases apart.
                autoTestResult.Add("MatrixMulValue(float[,] source, float val, float[,] dest) in test #4 (" + ex.Message + ")");
            }

            // Holds the same decimal values as the float source, written as double literals.
            double[,] source_d = {  { 2.250,    7.484, 7.237, 5.123, 2.640, 7.464},
                                    { 3.425,    7.444, 9.970, 1.110, 5.640, 4.464},
                                    { 1.515,    3.686, 3.864, 1.435, 2.244, 7.640},
                                    { 2.250,    7.484, 7.237, 5.123, 2.640, 7.464},
                                    { 3.425,    7.485, 9.970, 1.110, 5.640, 4.464},
                                    { 2.115,    5.626, 3.824, 5.440, 8.254, 6.414}
                                    };
            // val1_d and val2_d are plain decimal literals, so they equal the decimal value and
            // not the float-rounded val1 and val2 used above.
            double      val1_d = 12.251;
            double[,] dest1_d = new double[6, 6];

            // A 1x1 double case, the same as the second float case.
            double[,] source2_d = { {    14.516 } };
            double val2_d = 3.21;
            double[,] dest2_d = new double[1, 1];

            // Built the same way as the float grid, but with no cast, so it holds full double
            // sines.
            double[,] source100x100_d = new double[100, 100];
            for (int i = 0; i < source100x100_d.GetLength(0); i++)
                for (int j = 0; j < source100x100_d.GetLength(1); j++)
                    source100x100_d[i, j] = System.Math.Sin(i * j);


            // Written out to the same value the float test uses, so both overloads are driven with
            // an equal factor.
            double val5_d = 125.32150268554688;
            double[,] dest5_d = new double[source100x100_d.GetLength(0), source100x100_d.GetLength(1)];


            double[,] source100x200_d = new double[100, 200];
            for (int i = 0; i < source100x200_d.GetLength(0); i++)
                for (int j = 0; j < source100x200_d.GetLength(1); j++)
                    source100x200_d[i, j] = System.Math.Sin(i * j);


            // Like val5_d, written to the value of the float literal 13.241f, so the double case 4
            // uses the same factor as the float case 4.
            double val6_d = 13.241000175476074 ;
            double[,] dest6_d = new double [source100x200_d.GetLength(0), source100x200_d.GetLength(1)];

            // The double cases compare against absoluteErrorDouble, which has the same value,
            // 1e-5, as the float tolerance.
            try
            {
                Matrix.MatrixMulValue(source_d, val1_d, dest1_d);
                for (int i = 0; i < 6; i++)
                    for (int j = 0; j < 6; j++)
                    {
                        // The expected product is formed in double here, so any difference left
                        // comes only from the library's rounding.
                        if (System.Math.Abs(dest1_d[i, j] - source_d[i, j] * val1_d) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
                    }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(double[,] source, double val, double[,] dest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulValue(source2_d, val2_d, dest2_d);
                if (System.Math.Abs(dest2_d[0, 0] - source2_d[0, 0] * val2_d) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(double[,] source, double val, double[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // A 100x100 double sine grid scaled by about 125.3, the same shape and factor as
                // the float case 3.
                Matrix.MatrixMulValue(source100x100_d, val5_d, dest5_d);
                for (int i = 0; i < source100x100_d.GetLength(0); i++)
                    for (int j = 0; j < source100x100_d.GetLength(1); j++)
                    {
                        if (System.Math.Abs(dest5_d[i, j] - source100x100_d[i, j] * val5_d) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
                    }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(double[,] source, double val, double[,] dest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The last double case uses the 100x200 shape with the float-exact factor val6_d.
                Matrix.MatrixMulValue(source100x200_d, val6_d, dest6_d);
                for (int i = 0; i < source100x200_d.GetLength(0); i++)
                    for (int j = 0; j < source100x200_d.GetLength(1); j++)
                    {
                        if (System.Math.Abs(dest6_d[i, j] - source100x200_d[i, j] * val6_d) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
                    }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulValue(double[,] source, double val, double[,] dest) in test #4 (" + ex.Message + ")");
            }


            // Returns the number of overloads covered, not the number of cases run.
            return 2; //number of tests
        }

        /// <summary>
        /// Checks dstVector = Matrix * srcVector, with dstVector[j] the dot product of row j and
        /// srcVector, for 4x4, 1x1, 100x100 and 100x200 inputs in both types. Float case 4 uses a
        /// closed-form reference and the others recompute the dot products with loops.
        /// </summary>
        public static int testMatrixMulVector(ref List<string> autoTestResult)
        {
            // Same report layout as the other test methods: a "called" line, an overload line,
            // then one line per failing case.
            autoTestResult.Add("MatrixMulVector test called");

            autoTestResult.Add("MatrixMulVector 2 overloads");

            // The same 4x4 values are used by the MatrixMulMatrix, MatrixMulTranspMatrix and
            // MatrixTranspon tests below.
            float[,] Matrix1 = {    { 5.3240f,    2.25600f, 6.53100f, 1.15500f},
                                    { 2.5960f,    1.15200f, 9.51600f, 5.67900f},
                                    { 1.5300f,    5.21000f, 8.72200f, 1.89800f},
                                    { 6.7250f,    3.13000f, 6.99000f, 1.31200f}
                               };
            // The length equals the column count, 4, which the product needs.
            float[] srcVector1 = { 3.5160f, 1.6720f, 6.14000f,  9.41500f };

            // The destination length equals the row count of Matrix1, one entry per row.
            float[] dstVector1 = new float[4];

            // The 1x1 case reduces to one product, 5.324 * 3.516.
            float[,] Matrix2 =  {   { 5.3240f } };
            float[] srcVector2 = { 3.5160f };

            float[] dstVector2 = new float[1];


            // The sine grid has row 0 all zeros, so dstVector3[0] is expected to be 0.
            float[,] Matrix100x100 = new float[100, 100];
            for (int i = 0; i < Matrix100x100.GetLength(0); i++)
                for (int j = 0; j < Matrix100x100.GetLength(1); j++)
                    Matrix100x100[i, j] = (float)System.Math.Sin(i * j);

            // The length is taken from GetLength(0), which equals the column count only because
            // the grid is square.
            float[] srcVector3 = new float[Matrix100x100.GetLength(0)];
            for (int i = 0; i < srcVector3.Length; i++)
                srcVector3[i] = (float)System.Math.Cos(i);

            // One output per row of the 100x100 grid.
            float[] dstVector3 = new float[Matrix100x100.GetLength(0)];

            // n is the highest column index, 199, not the count. The sums over k = 0..n therefore
            // have n + 1 = 200 terms.
            int n = 199;
            // With both starts at zero, Matrix100x200[i, j] = i + a_step*j and srcVector4[j] =
            // b_step*j, which the closed form below relies on.
            float a_start = 0.0f;
            float b_start = 0.0f;
            // The two step values must stay equal to the ones used in the closed form, since the
            // reference is computed from these variables and not from the array contents.
            float a_step =  0.006321751f;
            float b_step = 0.0009519361f;

            // Each entry is linear in both indices, which is what makes a closed-form row sum
            // possible.
            float[,] Matrix100x200 = new float[100, 200];
            for (int i = 0; i < Matrix100x200.GetLength(0); i++)
                for (int j = 0; j < Matrix100x200.GetLength(1); j++)
                    Matrix100x200[i, j] = i + a_start + a_step * j;

            // The vector has one entry per column, 200.
            float[] srcVector4 = new float[Matrix100x200.GetLength(1)];
            for (int i = 0; i < Matrix100x200.GetLength(1); i++)
                srcVector4[i] = b_start + b_step * i;

            // One output per row, 100.
            float[] dstVector4 = new float[Matrix100x200.GetLength(0)];



            try
            {
                // The library writes only dstVector1. Matrix1 and srcVector1 are read again right
                // after for the reference.
                Matrix.MatrixMulVector(Matrix1, srcVector1, dstVector1);
                for (int j = 0; j < 4; j++)
                {
                    // The reference dot product is formed in float, left to right, with the same
                    // precision as the library's input.
                    float sum = 0;
                    for (int i = 0; i < 4; i++)
                        sum += Matrix1[j, i] * srcVector1[i];
                    // Absolute tolerance: the row sums reach about 124 (row 1 gives about 123.9),
                    // so the 1e-5 tolerance allows roughly one float step.
                    if (System.Math.Abs(dstVector1[j] - sum) > absoluteErrorFloat)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(float[,] Matrix, float[] srcVector, float[] dstVector) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // For 1x1 the expected output is a single product, 5.324 * 3.516, about 18.72.
                Matrix.MatrixMulVector(Matrix2, srcVector2, dstVector2);
                if (System.Math.Abs(dstVector2[0] - Matrix2[0,0] * srcVector2[0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(float[,] Matrix, float[] srcVector, float[] dstVector) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // Each of the 100 outputs is a 100-term dot product of sines and cosines.
                Matrix.MatrixMulVector(Matrix100x100, srcVector3, dstVector3);
                for (int j = 0; j < Matrix100x100.GetLength(0); j++)
                {
                    // The reference is recomputed per row with a plain float loop.
                    float sum = 0;
                    for (int i = 0; i < Matrix100x100.GetLength(1); i++)
                        sum += Matrix100x100[j, i] * srcVector3[i];
                    if (System.Math.Abs(dstVector3[j] - sum) > absoluteErrorFloat)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(float[,] Matrix, float[] srcVector, float[] dstVector) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // Row sums here grow to about 99 * 0.0009519361 * 19900, near 1875 for the last
                // row, which is why this case uses a relative tolerance instead of an absolute
                // one.
                Matrix.MatrixMulVector(Matrix100x200, srcVector4, dstVector4);
                for (int j = 0; j < Matrix100x200.GetLength(0); j++)
                {
                    // Closed form of sum over k = 0..199 of (j + a_step*k) * (b_step*k). The start
                    // terms are all zero, leaving j*b_step*S1 + a_step*b_step*S2, with S1 =
                    // n(n+1)/2 = 19900 and S2 = n(n+1)(2n+1)/6 = 2646700 for n = 199.
                    float sum = a_start * b_start * n + a_start * b_step * n * (n + 1) / 2 + 
                                b_start * a_step * n * (n + 1) / 2 + a_step * b_step * n * (n + 1) * (2f * n + 1f) / 6 +
                                j * b_start * n + j * b_step * n * (n + 1) / 2;
                    // The check is relative, in percent. Row j = 0 still has a positive reference,
                    // a_step*b_step*2646700, so the division is never by zero.
                    if (System.Math.Abs(dstVector4[j] - sum) / sum * 100 > percentageErrorFloat)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(float[,] Matrix, float[] srcVector, float[] dstVector) in test #4 (" + ex.Message + ")");
            }

            // The same values as the float Matrix1, written as double literals.
            double[,] Matrix1_d = {     { 5.3240,    2.2560, 6.5310, 1.1550},
                                        { 2.5960,    1.1520, 9.5160, 5.6790},
                                        { 1.5300,    5.2100, 8.7220, 1.8980},
                                        { 6.7250,    3.1300, 6.9900, 1.3120}
                                    };
            double[] srcVector1_d = { 3.5160, 1.6720, 6.1400, 9.4150 };

            double[] dstVector1_d = new double[4];

            double[,] Matrix2_d = { { 5.3240 } };
            double[] srcVector2_d = { 3.5160 };

            double[] dstVector2_d = new double[1];


            // This double grid copies the float sine grid but keeps full double precision.
            double[,] Matrix100x100_d = new double[100, 100];
            for (int i = 0; i < Matrix100x100_d.GetLength(0); i++)
                for (int j = 0; j < Matrix100x100_d.GetLength(1); j++)
                    Matrix100x100_d[i, j] = System.Math.Sin(i * j);

            double[] srcVector3_d = new double[Matrix100x100_d.GetLength(0)];
            for (int i = 0; i < srcVector3_d.Length; i++)
                srcVector3_d[i] = System.Math.Cos(i);

            double[] dstVector3_d = new double[Matrix100x100_d.GetLength(0)];


            // Unlike the float case 4, this 100x200 grid is filled with sines, so the reference is
            // a loop and not the closed form.
            double[,] Matrix100x200_d = new double[100, 200];
            for (int i = 0; i < Matrix100x200_d.GetLength(0); i++)
                for (int j = 0; j < Matrix100x200_d.GetLength(1); j++)
                    Matrix100x200_d[i, j] = System.Math.Sin(i * j);

            // The cosine vector has 200 entries, one per column.
            double[] srcVector4_d = new double[Matrix100x200_d.GetLength(1)];
            for (int i = 0; i < srcVector4_d.Length; i++)
                srcVector4_d[i] = System.Math.Cos(i);

            // One output per row, 100.
            double[] dstVector4_d = new double[Matrix100x200_d.GetLength(0)];



            try
            {
                // Each row is checked against a double dot product computed in the same order of
                // terms.
                Matrix.MatrixMulVector(Matrix1_d, srcVector1_d, dstVector1_d);
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int i = 0; i < 4; i++)
                        sum += Matrix1_d[j, i] * srcVector1_d[i];
                    if (System.Math.Abs(dstVector1_d[j] - sum) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(double[,] Matrix, double[] srcVector, double[] dstVector) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The 1x1 double case: the expected value is the single product 5.324 * 3.516.
                Matrix.MatrixMulVector(Matrix2_d, srcVector2_d, dstVector2_d);
                if (System.Math.Abs(dstVector2_d[0] - Matrix2_d[0, 0] * srcVector2_d[0]) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(double[,] Matrix, double[] srcVector, double[] dstVector) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // The double 100x100 case. The tolerance used is explained at the comparison
                // below.
                Matrix.MatrixMulVector(Matrix100x100_d, srcVector3_d, dstVector3_d);
                for (int j = 0; j < Matrix100x100_d.GetLength(0); j++)
                {
                    double sum = 0;
                    for (int i = 0; i < Matrix100x100_d.GetLength(1); i++)
                        sum += Matrix100x100_d[j, i] * srcVector3_d[i];
                    // The 100-term double sums are compared with the float tolerance, which is
                    // looser than absoluteErrorDouble at the same value of 1e-5.
                    if (System.Math.Abs(dstVector3_d[j] - sum) > absoluteErrorFloat)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(double[,] Matrix, double[] srcVector, double[] dstVector) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The last double case: 200-term dot products of a sine grid and a cosine vector.
                Matrix.MatrixMulVector(Matrix100x200_d, srcVector4_d, dstVector4_d);
                for (int j = 0; j < Matrix100x200_d.GetLength(0); j++)
                {
                    double sum = 0;
                    for (int i = 0; i < Matrix100x200_d.GetLength(1); i++)
                        sum += Matrix100x200_d[j, i] * srcVector4_d[i];
                    // Like case 3, this compares with the float tolerance constant, 1e-5.
                    if (System.Math.Abs(dstVector4_d[j] - sum) > absoluteErrorFloat)
                        throw new System.Exception("Error in calculations!");
                }
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulVector(double[,] Matrix, double[] srcVector, double[] dstVector) in test #4 (" + ex.Message + ")");
            }

            // Two overloads covered, float and double, matching the overload line added at the
            // start.
            return 2; //number of tests
        }

        /// <summary>
        /// Checks MatrixDest = Matrix1 * Matrix2 on square, 1x1, 4x2 by 2x4, and 100x100 shapes,
        /// and on 100x200 by 200x100. The expected values come from MatrixMul or from the closed
        /// form of a linear grid product.
        /// </summary>
        public static int testMatrixMulMatrix(ref List<string> autoTestResult)
        {
            autoTestResult.Add("MatrixMulMatrix test called");
            autoTestResult.Add("MatrixMulMatrix 2 overloads");

            // The same values as the 4x4 inputs of the MatrixMulVector test.
            float[,] Matrix1 = {    { 5.3240f,    2.2560f, 6.5310f, 1.1550f},
                                    { 2.5960f,    1.1520f, 9.5160f, 5.6790f},
                                    { 1.5300f,    5.2100f, 8.7220f, 1.8980f},
                                    { 6.7250f,    3.1300f, 6.9900f, 1.3120f}
                                };
            // Holds values different from Matrix1 and is used as an ordinary right operand, not as
            // its transpose.
            float[,] Matrix1T = {    { 3.3240f,   7.25600f, 6.53100f, 2.15500f},
                                    { 1.5960f,    1.15200f, 9.51600f, 5.67900f},
                                    { 1.5300f,    4.21000f, 8.72200f, 1.89800f},
                                    { 4.7250f,    3.13000f, 3.99000f, 8.31200f}
                                };
            // The library's output goes here, and it is compared entry by entry against the
            // reference MatrixMul result.
            float[,] Matrix1_CORRECT = new float[4, 4]; //result of right matrix multiplication of Matrix1 and Matrix1T


            // 1x1 operands, so the product is one number, 5.324 * 3.324.
            float[,] Matrix2 = { { 5.3240f } };
            float[,] Matrix2T = { { 3.3240f } };
            float[,] Matrix2_CORRECT = new float[1, 1];


            // Four rows by two columns. The entries are the first two columns of Matrix1, so a
            // wrong inner dimension would read data that is not there.
            float[,] Matrix2OF2x4 = { { 5.3240f, 2.2560f },
                                      { 2.5960f, 1.1520f },
                                      { 1.5300f, 5.2100f },
                                      { 6.7250f, 3.1300f } };
            // Two rows by four columns: the first two rows of Matrix1T. The product of a 4x2 and
            // this 2x4 is 4x4.
            float[,] Matrix2OF2x4T = {  { 3.3240f,   7.25600f, 6.53100f, 2.15500f },
                                        { 1.5960f,    1.15200f, 9.51600f, 5.67900f }};
            float[,] Matrix2OF2x4_CORRECT = new float[4, 4]; //parameter for multiplication of 4x2 and 2x4 matrices



            // Matrix3[i, k] = i + a_step*k, linear in the column index k.
            float[,] Matrix3 = new float[100, 100];
            for (int i = 0; i < Matrix3.GetLength(0); i++)
                for (int j = 0; j < Matrix3.GetLength(1); j++)
                    Matrix3[i, j] = i + 0.0f + 0.006321751f * j;

            // Matrix4[k, j] = j + b_step*k, linear in the row index k, so (Matrix3 * Matrix4)[i,
            // j] = sum over k of (i + a_step*k)(j + b_step*k), the form checked in test #4.
            float[,] Matrix4 = new float[100, 100];
            for (int i = 0; i < Matrix4.GetLength(0); i++)
                for (int j = 0; j < Matrix4.GetLength(1); j++)
                    Matrix4[i, j] = j + 0.0f + 0.0009519361f * i;
            
            float[,] Matrix3_CORRECT = new float[100, 100]; //result of right multiplication


            // The same row formula as Matrix3 over 200 columns, so the inner dimension becomes
            // 200.
            float[,] Matrix5 = new float[100, 200];
            for (int i = 0; i < Matrix5.GetLength(0); i++)
                for (int j = 0; j < Matrix5.GetLength(1); j++)
                    Matrix5[i, j] = i + 0.0f + 0.006321751f * j;

            // 200 rows by 100 columns. The product with Matrix5 is 100x100, the shape of
            // Matrix4_CORRECT.
            float[,] Matrix6 = new float[200, 100];
            for (int i = 0; i < Matrix6.GetLength(0); i++)
                for (int j = 0; j < Matrix6.GetLength(1); j++)
                    Matrix6[i, j] = j + 0.0f + 0.0009519361f * i;
            
            float[,] Matrix4_CORRECT = new float[100, 100];  //parameter for multiplication of Matrix5 and Matrix6




            try
            {
                // The library fills only the destination. The operands are read again unchanged by
                // the reference product next.
                Matrix.MatrixMulMatrix(Matrix1, Matrix1T, Matrix1_CORRECT);

                // The reference is computed in float with MatrixMul's k-ascending sum, then
                // compared entry by entry.
                float[,] temp = MatrixMul(Matrix1, Matrix1T);
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix1_CORRECT[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulMatrix(Matrix2, Matrix2T, Matrix2_CORRECT);

                // MatrixMul of two 1x1 arrays gives the single product, the same as the library
                // should.
                float[,] temp = MatrixMul(Matrix2, Matrix2T);
                if (System.Math.Abs(Matrix2_CORRECT[0,0] - temp[0,0]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // Inner size 2, outer sizes 4, so this checks that the library takes its loop
                // bounds from the right dimensions.
                Matrix.MatrixMulMatrix(Matrix2OF2x4, Matrix2OF2x4T, Matrix2OF2x4_CORRECT);

                // MatrixMul checks that 2 == 2 (columns of the left, rows of the right) before
                // building a 4x4 result.
                float[,] temp = MatrixMul(Matrix2OF2x4, Matrix2OF2x4T);
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix2OF2x4_CORRECT[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The expected values come from the closed form below, not from MatrixMul.
                Matrix.MatrixMulMatrix(Matrix3, Matrix4, Matrix3_CORRECT);

                // The bounds are the rows of the left operand and the columns of the right one,
                // both 100.
                for(int i = 0; i < Matrix3.GetLength(0); i++)
                    for (int j = 0; j < Matrix4.GetLength(1); j++)
                    {
                        // These locals must equal the start and step values used to fill Matrix3
                        // and Matrix4. Otherwise the closed form no longer describes the data.
                        int n = 99;
                        float a_start = 0.0f;
                        float b_start = 0.0f;
                        float a_step = 0.006321751f;
                        float b_step = 0.0009519361f;
                        // Closed form of sum over k = 0..99 of (i + a_step*k)(j + b_step*k) =
                        // 100*i*j + (i*b_step + a_step*j)*4950 + a_step*b_step*328350, with n =
                        // 99. Terms with a_start or b_start are zero. At i = j = 0 only the last
                        // term remains, so sum > 0 and the relative check stays finite.
                        float sum = i * j * (n + 1) + i * b_start * n + i * b_step * n * (n + 1) / 2 + a_start * j * n + a_start * b_start * n + a_start * b_step * n * (n + 1) / 2 + a_step * j * n * (n + 1) / 2 + a_step * b_start * n * (n + 1) / 2 + a_step * b_step * n * (n + 1) * (2 * n + 1) / 6;
                        // A relative check in percent. Entries range from about 0.2 at i = j = 0
                        // up to about 980100 plus smaller terms at i = j = 99, and an absolute
                        // bound would not fit that whole range.
                        if (System.Math.Abs(Matrix3_CORRECT[i, j] - sum) / sum * 100 > percentageErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                // 100x200 times 200x100. Each output entry sums 200 products.
                Matrix.MatrixMulMatrix(Matrix5, Matrix6, Matrix4_CORRECT);

                // The rows of Matrix5 and the columns of Matrix6 give the 100x100 output.
                for (int i = 0; i < Matrix5.GetLength(0); i++)
                    for (int j = 0; j < Matrix6.GetLength(1); j++)
                    {
                        // n = 199 so that the n + 1 terms cover all 200 inner positions.
                        int n = 199;
                        float a_start = 0.0f;
                        float b_start = 0.0f;
                        float a_step = 0.006321751f;
                        float b_step = 0.0009519361f;
                        // Same closed form as test #4 with n = 199, because the inner dimension is
                        // 200: S1 = 19900 and S2 = 2646700.
                        float sum = i * j * (n + 1) + i * b_start * n + i * b_step * n * (n + 1) / 2 + a_start * j * n + a_start * b_start * n + a_start * b_step * n * (n + 1) / 2 + a_step * j * n * (n + 1) / 2 + a_step * b_start * n * (n + 1) / 2 + a_step * b_step 
                            * n * (n + 1) * (2 * n + 1) / 6;
                        if (System.Math.Abs(Matrix4_CORRECT[i, j] - sum) / sum * 100 > percentageErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }


            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest) in test #5 (" + ex.Message + ")");
            }

            //Double

            double[,] Matrix1_d = { {     5.3240,       2.2560, 6.5310, 1.1550},
                                    { 2.5960000000,    1.1520, 9.5160, 5.6790},
                                    { 1.5300000000,    5.2100, 8.7220, 1.8980},
                                    {     6.7250,        3.13, 6.9900, 1.3120}
                        };
            // The double right operand, with the same values as the float Matrix1T.
            double[,] Matrix1T_d = {  {     3.3240,      7.256,    6.531, 2.1550 },
                                      {     1.5960,      1.1520,    9.516, 5.6790 },
                                      {     1.5300,      4.2100,    8.722, 1.8980 },
                                      {     4.7250,        3.13,    3.990, 8.3120 }
                        };
            double[,] Matrix1_CORRECT_d = new double[4, 4];

            // The 1x1 double case: the product 5.324 * 3.324 is about 17.70.
            double[,] Matrix2_d = { {     5.32400 } };
            double[,] Matrix2T_d = { {    3.32400 } };
            double[,] Matrix2_CORRECT_d = new double[1, 1];


            // The double 4x2 operand, whose columns are the first two columns of Matrix1_d, with a
            // 2x4 partner below.
            double[,] Matrix2OF2x4_d = { { 5.324000, 2.2560000000  },
                                         { 2.596000,    1.1520000  },
                                         {     1.53,        5.21   },
                                         {    6.725,       3.13    } };
            double[,] Matrix2OF2x4T_d = {   { 3.3240,    7.25600, 6.53100, 2.15500 },
                                            { 1.5960,    1.15200, 9.51600, 5.67900 }  };
            double[,] Matrix2OF2x4_CORRECT_d = new double[4, 4];



            // The double grids use sine and cosine instead of linear fills, so test #4 and test #5
            // compare against MatrixMul.
            double[,] Matrix3_d = new double[100, 100];
            for (int i = 0; i < Matrix3_d.GetLength(0); i++)
                for (int j = 0; j < Matrix3_d.GetLength(1); j++)
                    Matrix3_d[i, j] = System.Math.Sin(i * j);

            // cos(i*j) gives row 0 and column 0 equal to 1.
            double[,] Matrix4_d = new double[100, 100];
            for (int i = 0; i < Matrix4_d.GetLength(0); i++)
                for (int j = 0; j < Matrix4_d.GetLength(1); j++)
                    Matrix4_d[i, j] = System.Math.Cos(i * j);

            double[,] Matrix3_CORRECT_d = new double[100, 100];




            // A 100x200 sine grid paired with a 200x100 cosine grid, giving 200-term inner sums.
            double[,] Matrix5_d = new double[100, 200];
            for (int i = 0; i < Matrix5_d.GetLength(0); i++)
                for (int j = 0; j < Matrix5_d.GetLength(1); j++)
                    Matrix5_d[i, j] = System.Math.Sin(i * j);

            double[,] Matrix6_d = new double[200, 100];
            for (int i = 0; i < Matrix6_d.GetLength(0); i++)
                for (int j = 0; j < Matrix6_d.GetLength(1); j++)
                    Matrix6_d[i, j] = System.Math.Cos(i * j);

            double[,] Matrix4_CORRECT_d = new double[100, 100];

            try
            {
                // The double 4x4 case is compared with MatrixMul, as in the float block.
                Matrix.MatrixMulMatrix(Matrix1_d, Matrix1T_d, Matrix1_CORRECT_d);

                double[,] temp = MatrixMul(Matrix1_d, Matrix1T_d);
                // The 4x4 and 1x1 double cases allow an absolute difference of 0.01.
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix1_CORRECT_d[i, j] - temp[i, j]) > 0.01)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest) in test #1 (" + ex.Message + ")");
            }
            try
            {
                // The 1x1 double case.
                Matrix.MatrixMulMatrix(Matrix2_d, Matrix2T_d, Matrix2_CORRECT_d);

                double[,] temp = MatrixMul(Matrix2_d, Matrix2T_d);
                // The allowed difference is 0.01 absolute on a value near 17.7.
                if (System.Math.Abs(Matrix2_CORRECT_d[0,0]  - temp[0,0])  > 0.01)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulMatrix(Matrix2OF2x4_d, Matrix2OF2x4T_d, Matrix2OF2x4_CORRECT_d);

                double[,] temp = MatrixMul(Matrix2OF2x4_d, Matrix2OF2x4T_d);
                // Test #3 uses absoluteErrorDouble, while tests #1 and #2 use 0.01 and tests #4
                // and #5 use absoluteErrorFloat.
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix2OF2x4_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The library result is checked against MatrixMul on the same double inputs.
                Matrix.MatrixMulMatrix(Matrix3_d, Matrix4_d, Matrix3_CORRECT_d);

                // The reference product has 100 terms per entry and is computed in double.
                double[,] temp = MatrixMul(Matrix3_d, Matrix4_d);
                for (int i = 0; i < Matrix3_CORRECT_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix3_CORRECT_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix3_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                // The non-square double product, 100x200 times 200x100.
                Matrix.MatrixMulMatrix(Matrix5_d, Matrix6_d, Matrix4_CORRECT_d);

                double[,] temp = MatrixMul(Matrix5_d, Matrix6_d);
                for (int i = 0; i < Matrix5_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix6_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix4_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest) in test #5 (" + ex.Message + ")");
            }

            // Two overloads checked, float and double.
            return 2;
        }

        /// <summary>
        /// Checks MatrixDest = Matrix * TranspMatrix^T: the second argument is passed in its stored
        /// layout, and the reference transposes it explicitly before MatrixMul. The operands have
        /// equal column counts, so Matrix rows x TranspMatrix rows gives the output shape.
        /// </summary>
        public static int testMatrixMulTranspMatrix(ref List<string> autoTestResult)
        {
            // The report layout matches the other test methods.
            autoTestResult.Add("MatrixMulTranspMatrix test called");
            autoTestResult.Add("MatrixMulTranspMatrix 2 overloads");

            // The same 4x4 values as in the MatrixMulMatrix test.
            float[,] Matrix1 = {         { 5.3240f,    2.2560f, 6.5310f, 1.1550f},
                                         { 2.5960f,    1.1520f, 9.5160f, 5.6790f},
                                         { 1.5300f,    5.2100f, 8.7220f, 1.8980f},
                                         { 6.7250f,    3.1300f, 6.9900f, 1.3120f}
                                };
            // The same array is passed as both arguments, so the library must read Matrix and
            // TranspMatrix even when they alias.
            float[,] Matrix1_T = Matrix1;
            // Matrix1 * Matrix1^T is symmetric, so the correct output has equal entries mirrored
            // across the diagonal.
            float[,] Matrix1_CORRECT = new float[4, 4]; //result of right multiplication


            // In the 1x1 case the result is simply 5.324 squared.
            float[,] Matrix2 = { { 5.3240f } };
            float[,] Matrix2_T = Matrix2;
            float[,] Matrix2_CORRECT = new float[1, 1];


            // 4x2 times its own transpose gives 4x4, with the inner size equal to the 2 columns.
            float[,] Matrix2OF2x4 = { { 5.3240f, 2.2560f  },
                                      { 2.5960f, 1.1520f  },
                                      { 1.5300f, 5.2100f  },
                                      { 6.7250f, 3.13f    } };
            // Aliased like the cases above: both parameters refer to one array.
            float[,] Matrix2OF2x4_T = Matrix2OF2x4;

            float[,] Matrix2OF2x4_CORRECT = new float[4, 4];//result of right multiplication




            // Matrix3[i, k] = i + a_step*k.
            float[,] Matrix3 = new float[100, 100];
            for (int i = 0; i < Matrix3.GetLength(0); i++)
                for (int j = 0; j < Matrix3.GetLength(1); j++)
                    Matrix3[i, j] = i + 0.0f + 0.006321751f * j;

            // Matrix3_T[j, k] = j + b_step*k is stored untransposed, with the same 100x100 shape
            // as Matrix3, and the library pairs the rows of both.
            float[,] Matrix3_T = new float[100, 100];
            for (int i = 0; i < Matrix3_T.GetLength(0); i++)
                for (int j = 0; j < Matrix3_T.GetLength(1); j++)
                    Matrix3_T[i, j] = i + 0.0f + 0.0009519361f * j;

            float[,] Matrix3_CORRECT = new float[100, 100]; //parameter for multiplication of Matrix3 and Matrix3_T





            // 100 rows by 200 columns. The two operands share 200 columns, which is the inner size
            // of the product.
            float[,] Matrix4 = new float[100, 200];
            for (int i = 0; i < Matrix4.GetLength(0); i++)
                for (int j = 0; j < Matrix4.GetLength(1); j++)
                    Matrix4[i, j] = i + 0.0f + 0.006321751f * j;

            // The same shape as Matrix4, as this routine requires. The product is 100x100.
            float[,] Matrix4_T = new float[100, 200];
            for (int i = 0; i < Matrix4_T.GetLength(0); i++)
                for (int j = 0; j < Matrix4_T.GetLength(1); j++)
                    Matrix4_T[i, j] = i + 0.0f + 0.0009519361f * j;

            float[,] Matrix4_CORRECT = new float[100, 100]; //result of right multiplication of Matrix4 and Matrix4_T


            try
            {
                // The library receives the aliased pair and writes to a separate destination.
                Matrix.MatrixMulTranspMatrix(Matrix1, Matrix1_T, Matrix1_CORRECT);

                // The reference transposes the second argument explicitly, so the library's second
                // parameter is taken untransposed, as given.
                float[,] temp = MatrixMul(Matrix1, MatrixTrans(Matrix1_T));
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix1_CORRECT[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // For 1x1, the transpose changes nothing and the product is the square.
                Matrix.MatrixMulTranspMatrix(Matrix2, Matrix2_T, Matrix2_CORRECT);

                float[,] temp = MatrixMul(Matrix2, MatrixTrans(Matrix2_T));
                if (System.Math.Abs(Matrix2_CORRECT[0, 0] - temp[0, 0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulTranspMatrix(Matrix2OF2x4, Matrix2OF2x4_T, Matrix2OF2x4_CORRECT);

                // MatrixTrans turns the 4x2 alias into 2x4, so MatrixMul sees matching inner sizes
                // of 2.
                float[,] temp = MatrixMul(Matrix2OF2x4, MatrixTrans(Matrix2OF2x4_T));
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix2OF2x4_CORRECT[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The expected values come from the closed form below, with no reference multiply.
                Matrix.MatrixMulTranspMatrix(Matrix3, Matrix3_T, Matrix3_CORRECT);

                for (int i = 0; i < Matrix3_CORRECT.GetLength(0); i++)
                    for (int j = 0; j < Matrix3_CORRECT.GetLength(1); j++)
                    {
                        // The start and step values must match the fill loops of Matrix3 and
                        // Matrix3_T.
                        int n = 99;
                        float a_start = 0.0f;
                        float b_start = 0.0f;
                        float a_step = 0.006321751f;
                        float b_step = 0.0009519361f;
                        // A * B^T pairs row i of Matrix3 with row j of Matrix3_T. Both rows run in
                        // k, so the sum is the same closed form as in the MatrixMulMatrix test
                        // with n = 99.
                        float sum = i * j * (n + 1) + i * b_start * n + i * b_step * n * (n + 1) / 2 + a_start * j * n + a_start * b_start * n + a_start * b_step 
                            * n * (n + 1) / 2 + a_step * j * n * (n + 1) / 2 + a_step * b_start * n * (n + 1) / 2 + a_step * b_step * n * (n + 1) * (2 * n + 1) / 6;
                        if (System.Math.Abs(Matrix3_CORRECT[i, j] - sum) / sum * 100 > percentageErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }


            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                // 200 shared columns, so each output entry has 200 terms.
                Matrix.MatrixMulTranspMatrix(Matrix4, Matrix4_T, Matrix4_CORRECT);

                for (int i = 0; i < Matrix4_CORRECT.GetLength(0); i++)
                    for (int j = 0; j < Matrix4_CORRECT.GetLength(1); j++)
                    {
                        // n = 199 gives 200 terms, covering the 200 shared columns.
                        int n = 199;
                        float a_start = 0.0f;
                        float b_start = 0.0f;
                        float a_step = 0.006321751f;
                        float b_step = 0.0009519361f;
                        // Same closed form with n = 199, for the 200 shared columns of Matrix4 and
                        // Matrix4_T.
                        float sum = i * j * (n + 1) + i * b_start * n + i * b_step * n * (n + 1) / 2 + a_start * j * n + a_start * b_start * n + a_start *
                            b_step * n * (n + 1) / 2 + a_step * j * n * (n + 1) / 2 + a_step * b_start * n * (n + 1) / 2 + a_step * b_step * n *
                            (n + 1) * (2 * n + 1) / 6;
                        if (System.Math.Abs(Matrix4_CORRECT[i, j] - sum) / sum * 100 > percentageErrorFloat)
                            throw new System.Exception("Error in calculations!");
                    }


            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest) in test #5 (" + ex.Message + ")");
            }

            // The entries are float literals, so each double here holds the float-rounded value of
            // the decimal, not the decimal itself.
            double[,] Matrix1_d = {     { 5.3240f,    2.2560f,    6.5310f, 1.1550f},
                                        { 2.5960f,    1.1520f,    9.5160f, 5.6790f},
                                        { 1.5300f,    5.2100f,    8.7220f, 1.8980f},
                                        { 6.7250f,    3.1300f,    6.9900f, 1.3120f}
                                 };
            // Aliased as in the float cases: both parameters refer to one array.
            double[,] Matrix1_T_d = Matrix1_d;
            double[,] Matrix1_CORRECT_d = new double[4, 4];

            // The 1x1 double case, also built from a float literal.
            double[,] Matrix2_d = { { 5.3240f } };
            double[,] Matrix2_T_d = Matrix2_d;
            double[,] Matrix2_CORRECT_d = new double[1, 1];


            double[,] Matrix2OF2x4_d = { { 5.3240f, 2.2560f  },
                                         { 2.5960f, 1.1520f  },
                                         { 1.5300f, 5.2100f  },
                                         { 6.7250f, 3.1300f  } };
            double[,] Matrix2OF2x4_T_d = Matrix2OF2x4_d;

            double[,] Matrix2OF2x4_CORRECT_d = new double[4, 4];



            // Sine first operand and cosine second operand, checked against MatrixMul of the
            // explicit transpose.
            double[,] Matrix3_d = new double[100, 100];
            for (int i = 0; i < Matrix3_d.GetLength(0); i++)
                for (int j = 0; j < Matrix3_d.GetLength(1); j++)
                    Matrix3_d[i, j] = System.Math.Sin(i * j);

            // cos(i*j) is symmetric in i and j, so MatrixTrans returns the same values in the same
            // places.
            double[,] Matrix3_T_d = new double[100, 100];
            for (int i = 0; i < Matrix3_T_d.GetLength(0); i++)
                for (int j = 0; j < Matrix3_T_d.GetLength(1); j++)
                    Matrix3_T_d[i, j] = System.Math.Cos(i * j);

            double[,] Matrix3_CORRECT_d = new double[100, 100]; //result of right multiplication of Matrix3_d and Matrix3_T_d




            // 100x200 operands for the non-square double case. The result is 100x100.
            double[,] Matrix4_d = new double[100, 200];
            for (int i = 0; i < Matrix4_d.GetLength(0); i++)
                for (int j = 0; j < Matrix4_d.GetLength(1); j++)
                    Matrix4_d[i, j] = System.Math.Sin(i * j);

            double[,] Matrix4_T_d = new double[100, 200];
            for (int i = 0; i < Matrix4_T_d.GetLength(0); i++)
                for (int j = 0; j < Matrix4_T_d.GetLength(1); j++)
                    Matrix4_T_d[i, j] = System.Math.Cos(i * j);

            double[,] Matrix4_CORRECT_d = new double[100, 100]; //result of right multiplication of Matrix4_d and Matrix4_T_d

            try
            {
                Matrix.MatrixMulTranspMatrix(Matrix1_d, Matrix1_T_d, Matrix1_CORRECT_d);

                double[,] temp = MatrixMul(Matrix1_d, MatrixTrans(Matrix1_T_d));
                // The loop bounds come from the destination's shape, 4x4.
                for (int i = 0; i < Matrix1_CORRECT_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix1_CORRECT_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix1_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulTranspMatrix(Matrix2_d, Matrix2_T_d, Matrix2_CORRECT_d);

                double[,] temp = MatrixMul(Matrix2_d, MatrixTrans(Matrix2_T_d));
                if (System.Math.Abs(Matrix2_CORRECT_d[0, 0] - temp[0, 0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixMulTranspMatrix(Matrix2OF2x4_d, Matrix2OF2x4_T_d, Matrix2OF2x4_CORRECT_d);

                double[,] temp = MatrixMul(Matrix2OF2x4_d, MatrixTrans(Matrix2OF2x4_T_d));
                for (int i = 0; i < Matrix2OF2x4_CORRECT_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix2OF2x4_CORRECT_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix2OF2x4_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The double 100x100 case: 100-term sums per entry.
                Matrix.MatrixMulTranspMatrix(Matrix3_d, Matrix3_T_d, Matrix3_CORRECT_d);

                // The reference transposes first and then multiplies, computing the same A * B^T
                // as the library call.
                double[,] temp = MatrixMul(Matrix3_d, MatrixTrans(Matrix3_T_d));
                for (int i = 0; i < temp.GetLength(0); i++)
                    for (int j = 0; j < temp.GetLength(1); j++)
                        if (System.Math.Abs(Matrix3_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                // 200 shared columns. The output is 100x100.
                Matrix.MatrixMulTranspMatrix(Matrix4_d, Matrix4_T_d, Matrix4_CORRECT_d);

                double[,] temp = MatrixMul(Matrix4_d, MatrixTrans(Matrix4_T_d));
                for (int i = 0; i < temp.GetLength(0); i++)
                    for (int j = 0; j < temp.GetLength(1); j++)
                        if (System.Math.Abs(Matrix4_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest) in test #5 (" + ex.Message + ")");
            }

            // Two overloads checked, float and double.
            return 2;
        }

        /// <summary>
        /// Checks dest[j, i] = source[i, j] on square, 2x4, 1x1, 100x100 and 100x200 inputs against
        /// MatrixTrans. The caller must size dest with the dimensions swapped.
        /// </summary>
        public static int testMatrixTranspon(ref List<string> autoTestResult)
        {
            autoTestResult.Add("MatrixTranspon test called");

            autoTestResult.Add("MatrixTranspon 2 overloads");


            // The same 4x4 values as the other tests. They are not symmetric, so an output equal
            // to the input would not pass this case.
            float[,] Matrix1 = {  { 5.3240f,    2.2560f, 6.5310f, 1.1550f},
                                  { 2.5960f,    1.1520f, 9.5160f, 5.6790f},
                                  { 1.5300f,    5.2100f, 8.7220f, 1.8980f},
                                  { 6.7250f,    3.1300f, 6.9900f, 1.3120f}
                         };
            float[,] Matrix1_TRANSP = new float[4, 4]; //result of right transponation Matrix1

            // The first two rows of Matrix1, a 2x4 source.
            float[,] Matrix2 = {      {5.3240f, 2.2560f, 6.5310f, 1.1550f },
                                      {2.5960f, 1.1520f, 9.5160f, 5.6790f }
                         };
            // The destination is 4x2, with the source's rows and columns swapped.
            float[,] Matrix2_TRANSP = new float[4, 2];


            // For 1x1, the transpose equals the source.
            float[,] Matrix3 = {  { 5.3240f } };
            float[,] Matrix3_TRANSP = new float[1, 1];


            // sin(i*j) = sin(j*i), so this source equals its own transpose. Rows and columns are
            // distinguished only by the non-square cases 2 and 5 and by case 1.
            float[,] Matrix4 = new float[100, 100];
            for (int i = 0; i < Matrix4.GetLength(0); i++)
                for (int j = 0; j < Matrix4.GetLength(1); j++)
                    Matrix4[i, j] = (float)System.Math.Sin(i * j);

            float[,] Matrix4_TRANSP = new float[100, 100]; //result of right transponation of Matrix4


            // The cosine 100x200 source. Its destination is 200x100.
            float[,] Matrix5 = new float[100, 200];
            for (int i = 0; i < Matrix5.GetLength(0); i++)
                for (int j = 0; j < Matrix5.GetLength(1); j++)
                    Matrix5[i, j] = (float)System.Math.Cos(i * j);

            // Sized 200x100 to receive the transpose.
            float[,] Matrix5_TRANSP = new float[200, 100];  //result of right transponation of Matrix5




            try
            {
                // The library writes into Matrix1_TRANSP. MatrixTrans then builds the reference
                // from the unchanged source.
                Matrix.MatrixTranspon(Matrix1, Matrix1_TRANSP);

                // The reference transpose allocates its own swapped-shape array.
                float[,] temp = MatrixTrans(Matrix1);
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix1_TRANSP[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(float[,] source, float[,] dest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixTranspon(Matrix2, Matrix2_TRANSP);

                float[,] temp = MatrixTrans(Matrix2);
                // The loops cover the 4x2 output: 4 rows, 2 columns.
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 2; j++)
                        if (System.Math.Abs(Matrix2_TRANSP[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(float[,] source, float[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixTranspon(Matrix3, Matrix3_TRANSP);

                float[,] temp = MatrixTrans(Matrix3);
                if (System.Math.Abs(Matrix3_TRANSP[0, 0] - temp[0, 0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(float[,] source, float[,] dest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The symmetric 100x100 sine grid.
                Matrix.MatrixTranspon(Matrix4, Matrix4_TRANSP);

                float[,] temp = MatrixTrans(Matrix4);
                for (int i = 0; i < Matrix4_TRANSP.GetLength(0); i++)
                    for (int j = 0; j < Matrix4_TRANSP.GetLength(1); j++)
                        if (System.Math.Abs(Matrix4_TRANSP[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(float[,] source, float[,] dest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                // The non-square case: the library must fill all 200x100 destination entries.
                Matrix.MatrixTranspon(Matrix5, Matrix5_TRANSP);

                float[,] temp = MatrixTrans(Matrix5);
                for (int i = 0; i < Matrix5_TRANSP.GetLength(0); i++)
                    for (int j = 0; j < Matrix5_TRANSP.GetLength(1); j++)
                        if (System.Math.Abs(Matrix5_TRANSP[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(float[,] source, float[,] dest) in test #5 (" + ex.Message + ")");
            }


            // Float literals widened to double, as in the MatrixMulTranspMatrix test.
            double[,] Matrix1_d = { {5.3240f,    2.2560f, 6.5310f, 1.1550f},
                                    {2.5960f,    1.1520f, 9.5160f, 5.6790f},
                                    {1.5300f,    5.2100f, 8.7220f, 1.8980f},
                                    {6.7250f,    3.1300f, 6.9900f, 1.3120f}
                         };
            double[,] Matrix1_TRANSP_d = new double[4, 4];

            // The double 2x4 source, transposed into a 4x2 destination.
            double[,] Matrix2_d = {      {5.3240f, 2.2560f, 6.5310f, 1.1550f },
                                         {2.5960f, 1.1520f, 9.5160f, 5.6790f }
                         };
            double[,] Matrix2_TRANSP_d = new double[4, 2];

            double[,] Matrix3_d = { { 5.3240f } };
            double[,] Matrix3_TRANSP_d = new double[1, 1];

            double[,] Matrix4_d = new double[100, 100];
            for (int i = 0; i < Matrix4_d.GetLength(0); i++)
                for (int j = 0; j < Matrix4_d.GetLength(1); j++)
                    Matrix4_d[i, j] = System.Math.Sin(i * j);

            double[,] Matrix4_TRANSP_d = new double[100, 100];

            double[,] Matrix5_d = new double[100, 200];
            for (int i = 0; i < Matrix5_d.GetLength(0); i++)
                for (int j = 0; j < Matrix5_d.GetLength(1); j++)
                    Matrix5_d[i, j] = System.Math.Cos(i * j);

            double[,] Matrix5_TRANSP_d = new double[200, 100];


            try
            {
                // The double cases also compare with absoluteErrorFloat. A transpose only copies
                // values, so the expected difference is zero.
                Matrix.MatrixTranspon(Matrix1_d, Matrix1_TRANSP_d);

                double[,] temp = MatrixTrans(Matrix1_d);
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        if (System.Math.Abs(Matrix1_TRANSP_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(double[,] source, double[,] dest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The double 2x4 to 4x2 case.
                Matrix.MatrixTranspon(Matrix2_d, Matrix2_TRANSP_d);

                double[,] temp = MatrixTrans(Matrix2_d);
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 2; j++)
                        if (System.Math.Abs(Matrix2_TRANSP_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(double[,] source, double[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixTranspon(Matrix3_d, Matrix3_TRANSP_d);

                double[,] temp = MatrixTrans(Matrix3_d);
                if (System.Math.Abs(Matrix3_TRANSP_d[0, 0] - temp[0, 0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(double[,] source, double[,] dest) in test #3 (" + ex.Message + ")");
            }

            try
            {
                // The double symmetric 100x100 case.
                Matrix.MatrixTranspon(Matrix4_d, Matrix4_TRANSP_d);

                double[,] temp = MatrixTrans(Matrix4_d);
                for (int i = 0; i < Matrix4_TRANSP_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix4_TRANSP_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix4_TRANSP_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(double[,] source, double[,] dest) in test #4 (" + ex.Message + ")");
            }

            try
            {
                Matrix.MatrixTranspon(Matrix5_d, Matrix5_TRANSP_d);

                double[,] temp = MatrixTrans(Matrix5_d);
                for (int i = 0; i < Matrix5_TRANSP_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix5_TRANSP_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix5_TRANSP_d[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("MatrixTranspon(double[,] source, double[,] dest) in test #5 (" + ex.Message + ")");
            }
           
            // Two overloads checked.
            return 2;
        }

        /// <summary>
        /// Checks InvertMatrix against a literal inverse table (cases 1 and 2) and against the
        /// reference Invert (case 3), in float and double.
        /// </summary>
        public static int testInvertMatrix(ref List<string> autoTestResult)
        {
            autoTestResult.Add("InvertMatrix test called");

            autoTestResult.Add("InvertMatrix 2 overloads");

            // A 6x6 input whose inverse is listed in Matrix2 below.
            float[,] Matrix1 = { { 15.6153850555419922f, 55.846153259277344f, 41.769229888916016f, 54.769229888916016f, 70.30769348144531f, 69 },
                                 { 43.538459777832031f, 47.769229888916016f, 49, 71.692306518554688f, 47, 72.923080444335938f },
                                 { 9.0769233703613281f, 42.769229888916016f, 1.5384615659713745f, 37.769229888916016f, 43.846153259277344f, 44.384616851806641f },
                                 { 43.615383148193359f, 36.153846740722656f, 55.153846740722656f, 65.23076629638672f, 43.692306518554688f, 26.461538314819336f },
                                 { 35.692306518554688f, 63, 66.384613037109375f, 38.307693481445312f, 21.923076629638672f, 37.923076629638672f },
                                 { 25.307692062854767f, 62.230770111083984f, 24.615385055541992f, 58.615383148193359f, 70.461540222167969f, 75.384613037109375f }
                               };
            // The library writes the inverse of Matrix1 into this array.
            float[,] Matrix1_INVERT = new float[6, 6]; //result of right invertation

            // Not an input: test #1 compares the library's inverse of Matrix1 against this table,
            // entry by entry.
            float[,] Matrix2 = { { -0.05903054f, -0.0145361f, -0.07135805f, 0.01138981f, 0.00088188f, 0.10566464f },
                                 { -0.00953931f, -0.013063f, 0.03645053f, -0.00197283f, 0.01993496f, -0.00942935f },
                                 {  0.02718469f, 0.00148285f, -0.01619743f, -0.00100913f, 0.00512509f, -0.01900409f },
                                 {  0.02083908f, 0.02733885f, 0.08091428f, 0.0083653f, -0.00797074f, -0.09208725f },
                                 { -0.00043712f, -0.03154261f, -0.04763311f, 0.01614136f, -0.01046143f, 0.05855475f },
                                 {  0.00302068f, 0.02340476f, -0.01923801f, -0.0234573f, -0.00245018f, 0.00865338f }
                               };

            // A 2x2 input whose expected inverse is given right below.
            float[,] Matrix3 = { { 74.076919555664062f, 41.538459777832031f }, { 51.61538314819336f, 1.9230768680572509f } };
            float[,] Matrix3_INVERT = new float[2, 2];

            // For 2x2 the inverse is the adjugate over the determinant: det is about 74.077*1.9231
            // - 41.538*51.615, about -2001.6, so entry [0,0] is about 1.9231 / -2001.6, about
            // -0.000961, and entry [0,1] is about 41.538 / 2001.6, about 0.020753.
            float[,] Matrix3_INVERT_CORRECT = { {-0.00096079f, 0.02075296f },{0.0257874700f, -0.03700945f }};//correct inverted matrix Matrix3

            // sin(i*j) + cos(i*j). The reference Invert works on this array in place.
            float[,] Matrix100x100 = new float[100, 100];
            for (int i = 0; i < Matrix100x100.GetLength(0); i++)
                for (int j = 0; j < Matrix100x100.GetLength(1); j++)
                    Matrix100x100[i, j] = (float)System.Math.Sin(i * j) + (float)System.Math.Cos(i * j);

            // The library writes its inverse here. The reference inverse goes into temp, and the
            // two are compared.
            float[,] Matrix100x100_INVERT_CORRECT = new float[100, 100];



            try
            {
                // Compared with an absolute tolerance of 1e-5 against the table values, which are
                // given to about eight decimals.
                Matrix.InvertMatrix(Matrix1, Matrix1_INVERT);
                // The bounds are fixed at 6 and match both arrays.
                for (int i = 0; i < 6; i++)
                    for (int j = 0; j < 6; j++)
                        if (System.Math.Abs(Matrix1_INVERT[i,j] - Matrix2[i,j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(float[,] source, float[,] dest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The 2x2 float case.
                Matrix.InvertMatrix(Matrix3, Matrix3_INVERT);
                for (int i = 0; i < 2; i++)
                    for (int j = 0; j < 2; j++)
                        if (System.Math.Abs(Matrix3_INVERT[i, j] - Matrix3_INVERT_CORRECT[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(float[,] source, float[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // The library is called first, on the untouched source. The reference Invert below
                // factorises Matrix100x100 in place and leaves it overwritten, so reversing these
                // two calls would feed the library a destroyed matrix.
                Matrix.InvertMatrix(Matrix100x100, Matrix100x100_INVERT_CORRECT);

                // A fresh array for the reference inverse, sized like the source.
                float[,] temp = new float[Matrix100x100.GetLength(0), Matrix100x100.GetLength(1)];
                // Builds the reference inverse column by column, solving A x = e_k for each k with
                // one shared LU factorisation.
                Invert(Matrix100x100.GetLength(0), Matrix100x100, temp);

                for (int i = 0; i < Matrix100x100.GetLength(0); i++)
                    for (int j = 0; j < Matrix100x100.GetLength(1); j++)
                        if (System.Math.Abs(Matrix100x100_INVERT_CORRECT[i, j] - temp[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(float[,] source, float[,] dest) in test #3 (" + ex.Message + ")");
            }



            // The same 6x6 input in double, written with more digits.
            double[,] Matrix1_d = { { 15.615385055541992, 55.846153259277344, 41.769229888916016, 54.769229888916016, 70.30769348144531, 69 },
                                    { 43.53845977783203, 47.769229888916016, 49, 71.69230651855469, 47, 72.92308044433594 },
                                    { 9.076923370361328, 42.769229888916016, 1.5384615659713745, 37.769229888916016, 43.846153259277344, 44.38461685180664 },
                                    { 43.61538314819336, 36.153846740722656, 55.153846740722656, 65.23076629638672, 43.69230651855469, 26.461538314819336 },
                                    { 35.69230651855469, 63, 66.38461303710938, 38.30769348144531, 21.923076629638672, 37.92307662963867 },
                                    { 25.30769157409668, 62.230770111083984, 24.615385055541992, 58.61538314819336, 70.46154022216797, 75.38461303710938 }
                              };
            double[,] Matrix1_INVERT_d = new double[6, 6]; //result of right invertation

            // The expected double inverse of Matrix1_d, checked with absoluteErrorDouble.
            double[,] Matrix2_d = { { -0.05903054028749466, -0.014536100439727306, -0.07135804742574692, 0.011389809660613537, 0.0008818799979053438, 0.10566464066505432 },
                                    { -0.00953930988907814, -0.013062999583780766, 0.03645053133368492, -0.0019728299230337143, 0.019934959709644318, -0.009429349564015865 },
                                    { 0.027184689417481422, 0.0014828500570729375, -0.016197429969906807, -0.0010091300355270505, 0.005125090014189482, -0.019004089757800102 },
                                    { 0.020839080214500427, 0.027338849380612373, 0.08091428130865097, 0.008365299552679062, -0.007970740087330341, -0.09208724647760391 },
                                    { -0.00043712000478990376, -0.03154261037707329, -0.04763311147689819, 0.016141360625624657, -0.010461430065333843, 0.0585547499358654 },
                                    { 0.003020680043846369, 0.023404760286211967, -0.019238010048866272, -0.023457299917936325, -0.0024501800071448088, 0.00865337997674942 }
                                 };

            // The 2x2 double input. Its expected inverse follows the adjugate formula described
            // for the float case.
            double[,] Matrix3_d = { { 74.07691955566406, 41.53845977783203 }, { 51.61538314819336, 1.923076868057251 } };
            double[,] Matrix3_INVERT_d = new double[2, 2];

            double[,] Matrix3_INVERT_CORRECT_d = { { -0.0009607900283299387, 0.020752960816025734 },
                                                 { 0.0257874708622694, -0.037009451538324356 }
                                               };//correct inverted matrix Matrix3

            // The double grid for the library-versus-reference comparison in test #3.
            double[,] Matrix100x100_d = new double[100, 100];
            for (int i = 0; i < Matrix100x100_d.GetLength(0); i++)
                for (int j = 0; j < Matrix100x100_d.GetLength(1); j++)
                    Matrix100x100_d[i, j] = System.Math.Sin(i * j) + System.Math.Cos(i * j);

            double[,] Matrix100x100_INVERT_CORRECT_d = new double[100, 100];


            try
            {
                // The double 6x6 case against the literal table.
                Matrix.InvertMatrix(Matrix1_d, Matrix1_INVERT_d);
                for (int i = 0; i < 6; i++)
                    for (int j = 0; j < 6; j++)
                        if (System.Math.Abs(Matrix1_INVERT_d[i, j] - Matrix2_d[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(double[,] source, double[,] dest) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The loop bounds come from the result array, 2x2.
                Matrix.InvertMatrix(Matrix3_d, Matrix3_INVERT_d);
                for (int i = 0; i < Matrix3_INVERT_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix3_INVERT_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix3_INVERT_d[i, j] - Matrix3_INVERT_CORRECT_d[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(double[,] source, double[,] dest) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // As in the float case, the library call runs first, on the unmodified
                // Matrix100x100_d.
                Matrix.InvertMatrix(Matrix100x100_d, Matrix100x100_INVERT_CORRECT_d);

                double[,] temp = new double[Matrix100x100_d.GetLength(0), Matrix100x100_d.GetLength(1)];
                // Overwrites Matrix100x100_d with its packed LU factors, so it must come after the
                // library call above.
                Invert(Matrix100x100_d.GetLength(0), Matrix100x100_d, temp);

                for (int i = 0; i < Matrix100x100_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix100x100_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix100x100_INVERT_CORRECT_d[i, j] - temp[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("InvertMatrix(double[,] source, double[,] dest) in test #3 (" + ex.Message + ")");
            }

            // Two overloads checked.
            return 2;
        }

        /// <summary>
        /// Checks EigenValues on a 3x3 and a 6x6 nonsymmetric double matrix. The real and imaginary
        /// parts go into separate arrays and are compared slot by slot with fixed expected tables.
        /// </summary>
        public static int testEigenValues(ref List<string> autoTestResult)
        {
            autoTestResult.Add("EigenValues test called");

            autoTestResult.Add("EigenValues 1 overloads");


            // A nonsymmetric 3x3 whose expected eigenvalues are all real.
            double[,] Matrix1_d = { { 5.1254151, 3.125789, 4.67095 },
                                    { 9.2678380, 214.24777, 5.161771 },
                                    { 51.35899, 4.7689686000, 4.2789876000 }
                        };
            // One slot per eigenvalue, in each output array.
            double[] eigenValuesRe = new double[3];
            double[] eigenValuesIm = new double[3];
            // The sum of these eigenvalues must equal the trace: 5.1254151 + 214.24777 +
            // 4.2789876, about 223.6522, and -10.762 + 19.886 + 214.528 gives the same.
            double[] eigenValuesRE_CORRECT = new double[3] {
                                                                -10.76223399,
                                                                 19.88617360,
                                                                 214.52823309
                                                            };
            // Left at its default zeros, so all three imaginary parts are expected to be 0.
            double[] eigenValuesIM_CORRECT = new double[3];



            // A 6x6 nonsymmetric input with two real eigenvalues and two complex pairs.
            double[,] Matrix2 = {   { 8.161613600, 4.21671600,    7.51551500, 8.62626200, 1.13561600, 1.1363600 },
                                    { 3.136177000, 6.17167100,    1.15115000, 9.25144200, 2.51613600, 44.6216600 },
                                    { 4.7258227000, 8.16771700,   3.51616000, 6.51613600, 2.62466000, 71.9476200 },
                                    { 42.16717700, 11.26246000,   88.6226200, 5.24626400, 1.21366600, 1.73527200 },
                                    { 15.16161000, 1.08764300,    6.84838000, 8.72357200, 1.21567000, 2.6211600 },
                                    { 6.8695950000, 3.61161600,   5.5326200, 2.13636000, 8.41356000, 3.43156100 }
                        };
            double[] eigenValues2Re = new double[6];
            double[] eigenValues2Im = new double[6];

            // The trace check again: the diagonal sums to about 27.7429, and so do these real
            // parts, 59.745 - 28.965 + 2*0.623 - 2*2.142.
            double[] eigenValues2RE_CORRECT = new double[6] {
                                                                  59.74482948,
                                                                 -28.96484269,
                                                                 0.62314168,
                                                                 0.62314168,
                                                                 -2.14166527,
                                                                 -2.14166527
                                                            };
            // The imaginary parts come in conjugate pairs, each pair sitting at the same positions
            // as the equal real parts above.
            double[] eigenValues2IM_CORRECT = new double[6] {
                                                                 0.0000000,
                                                                 0.0000000,
                                                                 19.52478686,
                                                                 -19.52478686,
                                                                 2.04499661,
                                                                 -2.04499661
                                                            };

            try
            {
                // Eigenvalues are compared position by position, so the library must return them
                // in this exact order. Complex pairs must appear conjugate by conjugate, with the
                // positive imaginary part first.
                Matrix.EigenValues(Matrix1_d, eigenValuesRe, eigenValuesIm);
                // A slot passes only when both its real and imaginary parts are within 1e-5.
                for (int i = 0; i < 3; i++)
                    if ((System.Math.Abs(eigenValuesRe[i] - eigenValuesRE_CORRECT[i])) > absoluteErrorDouble
                        || (System.Math.Abs(eigenValuesIm[i] - eigenValuesIM_CORRECT[i])) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("EigenValues(double[,] source, double[] eigenValuesRe, double[] eigenValuesIm) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The 6x6 case checks the same ordering rule on complex pairs.
                Matrix.EigenValues(Matrix2, eigenValues2Re, eigenValues2Im);
                for (int i = 0; i < 6; i++)
                    if ((System.Math.Abs(eigenValues2Re[i] - eigenValues2RE_CORRECT[i])) > absoluteErrorDouble
                        || (System.Math.Abs(eigenValues2Im[i] - eigenValues2IM_CORRECT[i])) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("EigenValues(double[,] source, double[] eigenValuesRe, double[] eigenValuesIm) in test #2 (" + ex.Message + ")");
            }

            // One overload, double only.
            return 1;
        }

        /// <summary>
        /// Checks LUDecomposit by rebuilding the source from its packed output: the pivot array is
        /// turned into a permutation, the unit-lower and upper factors are split out and
        /// multiplied, and the row order is undone. The checks call the library's MatrixMulMatrix
        /// and InvertMatrix.
        /// </summary>
        public static int testLUDecomposit(ref List<string> autoTestResult)
        {
            autoTestResult.Add("LUDecomposit test called");

            autoTestResult.Add("LUDecomposit 2 overloads");


            // The same 6x6 values as the InvertMatrix test input.
            float[,] Matrix1 = { { 15.6153850555419922f, 55.846153259277344f, 41.769229888916016f, 54.769229888916016f,    70.30769348144531f,   69 },
                                 { 43.538459777832031f,  47.769229888916016f,     49,             71.692306518554688f,        47,                72.923080444335938f   },
                                 {  9.0769233703613281f, 42.769229888916016f, 1.5384615659713745f, 37.769229888916016f,    43.846153259277344f, 44.384616851806641f  },
                                 { 43.615383148193359f,  36.153846740722656f, 55.153846740722656f, 65.23076629638672f ,    43.692306518554688f, 26.461538314819336f  },
                                 { 35.692306518554688f,     63.0f,             66.384613037109375f, 38.307693481445312f,  21.923076629638672f, 37.923076629638672f   },
                                { 25.307692062854767f, 62.230770111083984f,     24.615385055541992f, 58.615383148193359f, 70.461540222167969f,  75.384613037109375f  },
                               };
            // The library writes the packed factors here, with the multipliers below the diagonal
            // and the upper factor on and above it.
            float[,] Matrix1_LU = new float[6, 6];

            // The library fills this with row indices. Each value is used below as a column index
            // of L, so it must lie in 0..5.
            int[] pivot1 = new int[6];



            // The same 2x2 as the InvertMatrix test.
            float[,] Matrix2 = { { 74.076919555664062f, 41.538459777832031f      },
                                 { 51.61538314819336f,  1.9230768680572509f }
                               };
            float[,] Matrix2_LU = new float[2, 2];
            int[] pivot2 = new int[2];

            // A 3x3 float input for the third case.
            float[,] Matrix3 = {    { 5.1254153000f,  3.125789f, 4.67095f },
                                    { 9.2678380000f,  214.24777f, 5.161771f },
                                    { 51.358990000f, 4.7689686f  , 4.2789874f  }
                              };
            float[,] Matrix3_LU = new float[3, 3];
            int[] pivot3 = new int[3];

            try
            {
                // Gives the library's packed LU and pivot, which the next steps take apart.
                Matrix.LUDecomposit(Matrix1, Matrix1_LU, pivot1);

                // Starts as all zeros, and the loop below places one 1 per row.
                float[,] L = new float[Matrix1_LU.GetLength(0), Matrix1_LU.GetLength(1)];
                // Duplicate pivot values would leave a column empty, so L would not be a
                // permutation and the reconstruction would not match.
                for (int i = 0; i < Matrix1_LU.GetLength(0); i++)
                    L[i, pivot1[i]] = 1;
                // Receives the packed factor with its rows in pivot order.
                float[,] tmp1 = new float[Matrix1_LU.GetLength(0), Matrix1_LU.GetLength(1)];
                // L is a permutation matrix with L[i, pivot[i]] = 1, so L * LU reorders the rows
                // of the packed factor. Row i of the product is stored row pivot[i], which assumes
                // LU keeps its rows in source order, as the reference DecomposeLU does.
                Matrix.MatrixMulMatrix(L, Matrix1_LU, tmp1);

                // The strict lower part holds the elimination multipliers. The unit diagonal is
                // implicit and is restored below.
                float[,] L_short = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                // Sets the unit diagonal. The packed form stores U's diagonal in those positions,
                // so they are not copied into L_short.
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                // Copies the diagonal and everything above it. The entries below stay zero.
                float[,] U = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                // The product L_short * U, with rows still in pivot order.
                float[,] tmp_RES = new float[Matrix1.GetLength(0), Matrix1.GetLength(1)];
                // The library's own multiply forms the product, so a fault there would also show
                // up under this test.
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                // In-place inversion of the permutation. Multiplying by it maps the rows of L*U
                // back to the order of the source, so the result should equal Matrix1 entrywise.
                Matrix.InvertMatrix(L, L);
                // The second operand and the destination are the same array, so the library must
                // finish reading tmp_RES before it writes over it.
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                // The rebuilt matrix must match the source entry by entry within 1e-5.
                for (int i = 0; i < Matrix1.GetLength(0); i++)
                    for (int j = 0; j < Matrix1.GetLength(1); j++)
                        if (System.Math.Abs(Matrix1[i, j] - tmp_RES[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(float[,] source, float[,] LU, int[] pivot) in test #1 (" + ex.Message + ")");
            }


            try
            {
                // The same reconstruction, applied to the 2x2 input.
                Matrix.LUDecomposit(Matrix2, Matrix2_LU, pivot2);

                float[,] L = new float[Matrix2_LU.GetLength(0), Matrix2_LU.GetLength(1)];
                for (int i = 0; i < Matrix2_LU.GetLength(0); i++)
                    L[i, pivot2[i]] = 1;
                float[,] tmp1 = new float[Matrix2_LU.GetLength(0), Matrix2_LU.GetLength(1)];
                Matrix.MatrixMulMatrix(L, Matrix2_LU, tmp1);

                float[,] L_short = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                float[,] U = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                float[,] tmp_RES = new float[Matrix2.GetLength(0), Matrix2.GetLength(1)];
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                Matrix.InvertMatrix(L, L);
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                for (int i = 0; i < Matrix2.GetLength(0); i++)
                    for (int j = 0; j < Matrix2.GetLength(1); j++)
                        if (System.Math.Abs(Matrix2[i, j] - tmp_RES[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(float[,] source, float[,] LU, int[] pivot) in test #2 (" + ex.Message + ")");
            }


            try
            {
                // The same reconstruction, applied to the 3x3 input.
                Matrix.LUDecomposit(Matrix3, Matrix3_LU, pivot3);

                float[,] L = new float[Matrix3_LU.GetLength(0), Matrix3_LU.GetLength(1)];
                for (int i = 0; i < Matrix3_LU.GetLength(0); i++)
                    L[i, pivot3[i]] = 1;
                float[,] tmp1 = new float[Matrix3_LU.GetLength(0), Matrix3_LU.GetLength(1)];
                Matrix.MatrixMulMatrix(L, Matrix3_LU, tmp1);

                float[,] L_short = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                float[,] U = new float[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                float[,] tmp_RES = new float[Matrix3.GetLength(0), Matrix3.GetLength(1)];
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                Matrix.InvertMatrix(L, L);
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                for (int i = 0; i < Matrix3.GetLength(0); i++)
                    for (int j = 0; j < Matrix3.GetLength(1); j++)
                        if (System.Math.Abs(Matrix3[i, j] - tmp_RES[i, j]) > absoluteErrorFloat)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(float[,] source, float[,] LU, int[] pivot) in test #3 (" + ex.Message + ")");
            }



            // The double 6x6 input, given to eight decimals.
            double[,] Matrix1_d = { { 15.61538462, 55.84615385, 41.76923077, 54.76923077, 70.30769231, 69 },
                                    { 43.53846154, 47.76923077, 49, 71.69230769, 47, 72.92307692 },
                                    {  9.07692308, 42.76923077, 1.53846154, 37.76923077, 43.84615385, 44.38461538 },
                                    { 43.61538462, 36.15384615, 55.15384615, 65.23076923, 43.69230769, 26.46153846 },
                                    { 35.69230769, 63, 66.38461538, 38.30769231, 21.92307692, 37.92307692 },
                                    { 25.30769231, 62.23076923, 24.61538462, 58.61538462, 70.46153846, 75.38461538 }
                               };
            double[,] Matrix1_LU_d = new double[6, 6];

            int[] pivot1_d = new int[6];


            // The 2x2 double input.
            double[,] Matrix2_d = { { 74.07692308, 41.53846154 },
                                    { 51.61538462, 1.92307692 }
                               };
            double[,] Matrix2_LU_d = new double[2, 2];
            int[] pivot2_d = new int[2];

            // The 3x3 double input.
            double[,] Matrix3_d = {     { 5.1254151, 3.125789000, 4.6709500000 },
                                    {   9.2678380000, 214.24777000, 5.1617710000 },
                                    {  51.358990000,   4.7689686,   4.2789876     }
                              };
            double[,] Matrix3_LU_d = new double[3, 3];
            int[] pivot3_d = new int[3];

            try
            {
                // The double reconstruction follows the same steps and uses absoluteErrorDouble.
                Matrix.LUDecomposit(Matrix1_d, Matrix1_LU_d, pivot1_d);

                double[,] L = new double[Matrix1_LU_d.GetLength(0), Matrix1_LU_d.GetLength(1)];
                for (int i = 0; i < Matrix1_LU_d.GetLength(0); i++)
                    L[i, pivot1_d[i]] = 1;
                double[,] tmp1 = new double[Matrix1_LU_d.GetLength(0), Matrix1_LU_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L, Matrix1_LU_d, tmp1);

                double[,] L_short = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                double[,] U = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                double[,] tmp_RES = new double[Matrix1_d.GetLength(0), Matrix1_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                // Inverting the permutation in place. Its inverse is its transpose.
                Matrix.InvertMatrix(L, L);
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                for (int i = 0; i < Matrix1_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix1_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix1_d[i, j] - tmp_RES[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(double[,] source, double[,] LU, int[] pivot) in test #1 (" + ex.Message + ")");
            }


            try
            {
                Matrix.LUDecomposit(Matrix2_d, Matrix2_LU_d, pivot2_d);

                double[,] L = new double[Matrix2_LU_d.GetLength(0), Matrix2_LU_d.GetLength(1)];
                for (int i = 0; i < Matrix2_LU_d.GetLength(0); i++)
                    L[i, pivot2_d[i]] = 1;
                double[,] tmp1 = new double[Matrix2_LU_d.GetLength(0), Matrix2_LU_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L, Matrix2_LU_d, tmp1);

                double[,] L_short = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                double[,] U = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                double[,] tmp_RES = new double[Matrix2_d.GetLength(0), Matrix2_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                Matrix.InvertMatrix(L, L);
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                for (int i = 0; i < Matrix2_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix2_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix2_d[i, j] - tmp_RES[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(double[,] source, double[,] LU, int[] pivot) in test #2 (" + ex.Message + ")");
            }


            try
            {
                Matrix.LUDecomposit(Matrix3_d, Matrix3_LU_d, pivot3_d);

                double[,] L = new double[Matrix3_LU_d.GetLength(0), Matrix3_LU_d.GetLength(1)];
                for (int i = 0; i < Matrix3_LU_d.GetLength(0); i++)
                    L[i, pivot3_d[i]] = 1;
                double[,] tmp1 = new double[Matrix3_LU_d.GetLength(0), Matrix3_LU_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L, Matrix3_LU_d, tmp1);

                double[,] L_short = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 1; i < tmp1.GetLength(0); i++)
                    for (int j = 0; j < i; j++)
                        L_short[i, j] = tmp1[i, j];
                for (int j = 0; j < tmp1.GetLength(0); j++)
                    L_short[j, j] = 1;

                double[,] U = new double[tmp1.GetLength(0), tmp1.GetLength(1)];
                for (int i = 0; i < tmp1.GetLength(0); i++)
                    for (int j = i; j < tmp1.GetLength(1); j++)
                        U[i, j] = tmp1[i, j];

                double[,] tmp_RES = new double[Matrix3_d.GetLength(0), Matrix3_d.GetLength(1)];
                Matrix.MatrixMulMatrix(L_short, U, tmp_RES);

                Matrix.InvertMatrix(L, L);
                Matrix.MatrixMulMatrix(L, tmp_RES, tmp_RES);


                for (int i = 0; i < Matrix3_d.GetLength(0); i++)
                    for (int j = 0; j < Matrix3_d.GetLength(1); j++)
                        if (System.Math.Abs(Matrix3_d[i, j] - tmp_RES[i, j]) > absoluteErrorDouble)
                            throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("LUDecomposit(double[,] source, double[,] LU, int[] pivot) in test #3 (" + ex.Message + ")");
            }

            // Two overloads checked.
            return 2;//number of tests
        }

        /// <summary>
        /// Checks CholeskyDecomposit on a generated 100x100 positive definite matrix, with L * L^T
        /// compared against the input, and on 1x1, 4x4 and 5x5 inputs with expected factors. The
        /// 5x5 case also solves a linear system two ways.
        /// </summary>
        public static int testCholeskyDecomposit(ref List<string> autoTestResult)
        {
            autoTestResult.Add("CholeskyDecomposit test called");
            autoTestResult.Add("CholeskyDecomposit 1 overloads");


            // Used as the absolute tolerance for the symmetry checks, the factor entries and the
            // solved vectors in tests #2 to #4.
            double SYMMETRICEPS = 0.00001;
            // The size of the generated matrix in test #1.
            int N = 100;
            // Starts as all zeros, and the rank loop below fills it. NextDouble gives entries in
            // [0, 1).
            double[,] Sigma = new double[N, N];
            System.Random rand = new System.Random(0);

            // Redraws every entry until the library reports full rank, so the InvertMatrix call
            // below always gets an invertible Sigma. The fixed seed 0 makes the draw repeatable
            // from run to run.
            while (Matrix.Rank(Sigma) != N)
                for (int i = 0; i < N; i++)
                    for (int j = 0; j < N; j++)
                        Sigma[i, j] = rand.NextDouble();

            // Receives Sigma * diag(1..N) * Sigma^-1.
            double[,] matU = new double[N, N];
            double[,] U = new double[N, N];
            // A diagonal with entries 1..N. The rest of U stays zero.
            for (int i = 0; i < N; i++)
                U[i, i] = i + 1;
            double[,] tempM = new double[N, N];

            // Multiplying by the diagonal on the right scales column j of Sigma by j + 1. Example:
            // column 0 is unchanged and column 99 is multiplied by 100.
            Matrix.MatrixMulMatrix(Sigma, U, tempM);

            double[,] InvSigma = new double[N, N];
            // Sigma is full rank after the loop above, so it can be inverted here.
            Matrix.InvertMatrix(Sigma, InvSigma);

            // matU = Sigma * diag(1..N) * Sigma^-1 is similar to diag(1..N), so it is nonsingular
            // with eigenvalues 1..N. Then matU^T * matU is symmetric positive definite, which is
            // what CholeskyDecomposit needs as input.
            Matrix.MatrixMulMatrix(tempM, InvSigma, matU);

            double[,] tempS = new double[N, N];
            double[,] matUtr = new double[N, N];
            // matUtr = matU^T, the left factor of the positive definite product.
            Matrix.MatrixTranspon(matU, matUtr);
            // tempS = matU^T * matU is symmetric by construction, since its transpose is the same
            // product.
            Matrix.MatrixMulMatrix(matUtr, matU, tempS);


            // Sigma is overwritten with the positive definite product. Sigma no longer needs to be
            // invertible here, because the rank loop above has already served its purpose.
            for (int i = 0; i < N; i++)
                for (int j = 0; j < N; j++)
                    Sigma[i, j] = tempS[i, j];


            // The library's lower factor for test #1.
            double[,] L = new double[N, N];

            // A 1x1 input whose factor is its square root.
            double[,] small_coefs = { { 5.324000 } };
            double[,] small_L = new double[1, 1];
            double[,] small_correctL = { { 2.307379 } };
            // The eigenvalue outputs are used only to check that the 1x1 input is positive.
            double[] small_eigenVal_Re = new double[1];
            double[] small_eigenVal_Im = new double[1];


            // A symmetric 4x4 with a large diagonal. The expected first column is sqrt(10), about
            // 3.162278, then 1/sqrt(10), about 0.316228, then 2/sqrt(10) and 3/sqrt(10).
            double[,] matr2 = { { 10.0000, 1.0000, 2.0000, 3.0000 }, { 1.0000, 12.0000, 4.0000, 5.0000 }, { 2.0000, 4.0000, 13.0000, 6.0000 }, { 3.0000, 5.0000, 6.0000, 14.0000 } };
            double[,] L2 = new double[4, 4];
            double[] eigenVal_Re2 = new double[4];
            double[] eigenVal_Im2 = new double[4];

            // A symmetric 5x5. L[0,0] is expected to be sqrt(101.70240979), about 10.08476, and
            // L[1,0] to be 74.96136791 / 10.08476, about 7.43313.
            double[,] ARMA_AR_mat = new double[5, 5] { { 101.70240979, 74.96136791, 67.56960111, 68.08841876, 59.30029281 }, { 74.96136791, 126.4919329, 84.72821982, 66.84555347, 57.96825319 }, { 67.56960111, 84.72821982, 96.17007733, 59.80135365, 68.63649422 }, { 68.08841876, 66.84555347, 59.80135365, 100.1712218, 62.95395713 }, { 59.30029281, 57.96825319, 68.63649422, 62.95395713, 91.56451414 } };
            // The right-hand side b of ARMA_AR_mat * x = b.
            double[] ARMA_small_min_vector = new double[] { 5.5313315, 1.6485434, 6.6263642, 3.6247472, 20.5236236 };
            // The expected solution x, which both routes in test #4 must reach.
            double[] ARMA_pivots = new double[] { 0.00235731, -0.02068065, -0.13700424, -0.1452751, 0.43828976 };
            double[,] ARMA_L = new double[5, 5];
            double[] ARMA_eigenVal_Re = new double[5];
            double[] ARMA_eigenVal_Im = new double[5];



            try
            {
                // Sigma now holds matU^T * matU.
                Matrix.CholeskyDecomposit(Sigma, L);

                double[,] temp_transp = new double[N, N];
                // Forms L^T so that L * L^T can be compared with the input.
                Matrix.MatrixTranspon(L, temp_transp);
                double[,] temp_mul = new double[N, N];
                // The product is L * L^T, so the library is expected to return the lower factor,
                // not the upper one.
                Matrix.MatrixMulMatrix(L, temp_transp, temp_mul);

                // This is a relative check in percent: 1e-3 % means a difference of 1e-5 times the
                // entry. It divides by Sigma[k, t], so an entry of exactly zero would give
                // infinity or NaN.
                for (int k = 0; k < Sigma.GetLength(0); k++)
                    for (int t = 0; t < Sigma.GetLength(0); t++)
                        if (System.Math.Abs(Sigma[k, t] - temp_mul[k, t]) / Sigma[k, t] * 100 > 1e-3)
                            throw new System.Exception("Error in calculations!");


            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("CholeskyDecomposit(double[,] source, double[,] L) in test #1 (" + ex.Message + ")");
            }


            try
            {
                // For a 1x1 matrix, symmetry always holds. The expected factor is sqrt(5.324),
                // about 2.307379.
                if (System.Math.Abs(small_coefs[0, 0] - small_coefs[0, 0]) > SYMMETRICEPS)//symmetric?
                    throw new System.Exception("Matrix must be symmetric!");
                // Asks the library for the eigenvalues, to confirm the input is positive definite
                // before factoring.
                Matrix.EigenValues(small_coefs, small_eigenVal_Re, small_eigenVal_Im);//positive definite?
                // For a single entry the eigenvalue is the entry itself, 5.324.
                if (small_eigenVal_Re[0] < 0)
                    throw new System.Exception("Matrix must be positive definite!");
                Matrix.CholeskyDecomposit(small_coefs, small_L);
                // sqrt(5.324) is about 2.307379. The check allows 1e-5.
                if (System.Math.Abs(small_L[0, 0] - small_correctL[0, 0]) > SYMMETRICEPS)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("CholeskyDecomposit(double[,] source, double[,] L) in test #2 (" + ex.Message + ")");
            }


            try
            {
                // Mirror entries are compared for every i and j, so each pair is checked twice.
                for (int i = 0; i < matr2.GetLength(0); i++)//symmetric?
                    for (int j = 0; j < matr2.GetLength(0); j++)
                        if (System.Math.Abs(matr2[i, j] - matr2[j, i]) > SYMMETRICEPS)
                            throw new System.Exception("Matrix must be symmetric!");
                // The eigenvalues are used only for the sign check that follows.
                Matrix.EigenValues(matr2, eigenVal_Re2, eigenVal_Im2);
                // Only negative real parts are rejected. The imaginary parts are not read.
                for (int i = 0; i < matr2.GetLength(0); i++)//positive definite?
                    if (eigenVal_Re2[i] < 0)
                        throw new System.Exception("Matrix must be positive definite!");

                // The expected factor is listed to about six decimals, compared with a 1e-5
                // tolerance.
                Matrix.CholeskyDecomposit(matr2, L2);
                // L[1,1] = sqrt(12 - 0.1), about 3.44964, which the table gives as 3.449632,
                // within the 1e-5 tolerance.
                double[,] correctL = new double[4, 4] { { 3.162275, 0.0000000, 0.00000, 0.0000000 }, { 0.316228, 3.449632, 0.00000000, 0.0000000 }, { 0.632456, 1.101565, 3.3744, 0.00000000 }, { 0.948683, 1.362462, 1.155513, 3.147772 } };
                for (int i = 0; i < matr2.GetLength(0); i++)
                    for (int j = 0; j < matr2.GetLength(0); j++)
                        if (System.Math.Abs(L2[i, j] - correctL[i, j]) > SYMMETRICEPS)
                            throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("CholeskyDecomposit(double[,] source, double[,] L) in test #3 (" + ex.Message + ")");
            }



            try
            {

                // Symmetry is checked first, in the same way as the 4x4 case.
                for (int i = 0; i < ARMA_AR_mat.GetLength(0); i++)//is symmetric?
                    for (int j = 0; j < ARMA_AR_mat.GetLength(0); j++)
                        if (System.Math.Abs(ARMA_AR_mat[i, j] - ARMA_AR_mat[j, i]) > SYMMETRICEPS)
                            throw new System.Exception("Matrix must be symmetric!");
                // Positive eigenvalues, together with symmetry, are what the factorisation needs.
                Matrix.EigenValues(ARMA_AR_mat, ARMA_eigenVal_Re, ARMA_eigenVal_Im);//positive definite?
                for (int i = 0; i < ARMA_AR_mat.GetLength(0); i++)
                    if (ARMA_eigenVal_Re[i] < 0)
                        throw new System.Exception("Matrix must be positive definite!");
                // The library factor is checked against the table before the solve steps.
                Matrix.CholeskyDecomposit(ARMA_AR_mat, ARMA_L);
                // The expected lower factor. Its entries above the diagonal are zero.
                double[,] ARMA_correctL = new double[5, 5] { { 10.08476127, 0, 0, 0, 0 }, { 7.43313262, 8.44040712, 0, 0, 0 }, { 6.70016863, 4.13783095, 5.84432825, 0, 0 }, { 6.75161434, 1.97382762, 1.09457131, 7.03511505, 0 }, { 5.88018806, 1.68949617, 3.80666385, 2.23901894, 5.88469283 } };
                for (int i = 0; i < ARMA_AR_mat.GetLength(0); i++)
                    for (int j = 0; j < ARMA_AR_mat.GetLength(0); j++)
                        if (System.Math.Abs(ARMA_L[i, j] - ARMA_correctL[i, j]) > SYMMETRICEPS)
                            throw new System.Exception("Error in calculations!");
                // Solves ARMA_AR_mat * x = b in two triangular steps: first L * y = b, then L^T *
                // x = y. The reference L is used so that this step checks only the inverse and
                // multiply routines.
                double[,] InverseL = new double[5, 5];
                // The inverse of a lower triangular matrix is lower triangular, so InverseL * b is
                // the forward solve y of L * y = b.
                Matrix.InvertMatrix(ARMA_correctL, InverseL);
                double[] temp_min = new double[5];
                // temp_min holds y.
                Matrix.MatrixMulVector(InverseL, ARMA_small_min_vector, temp_min);
                double[,] tempMatrix = new double[5, 5];
                // tempMatrix = L^T, the upper factor.
                Matrix.MatrixTranspon(ARMA_correctL, tempMatrix);
                double[,] inv_mat1 = new double[5, 5];
                // The inverse of the upper factor, used for the backward step.
                Matrix.InvertMatrix(tempMatrix, inv_mat1);
                double[] result_ALG1 = new double[5];
                // x = (L^T)^-1 * y, the solution of the full system.
                Matrix.MatrixMulVector(inv_mat1, temp_min, result_ALG1);

                // Each solved entry must lie within SYMMETRICEPS of the expected solution.
                for (int i = 0; i < ARMA_pivots.Length; i++)
                    if (System.Math.Abs(ARMA_pivots[i] - result_ALG1[i]) > SYMMETRICEPS)
                        throw new System.Exception("Error in calculations!");


                // Solves the same system by inverting the full matrix. Both routes must reach
                // ARMA_pivots within SYMMETRICEPS.
                double[,] inv_mat2 = new double[5, 5];
                // Second route: the full inverse of the 5x5 system matrix, with no factorisation.
                Matrix.InvertMatrix(ARMA_AR_mat, inv_mat2);
                double[] result_AlG2 = new double[5];
                // x = ARMA_AR_mat^-1 * b, checked against the same expected vector.
                Matrix.MatrixMulVector(inv_mat2, ARMA_small_min_vector, result_AlG2);
                for (int i = 0; i < ARMA_pivots.Length; i++)
                    if (System.Math.Abs(ARMA_pivots[i] - result_AlG2[i]) > SYMMETRICEPS)
                        throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("CholeskyDecomposit(double[,] source, double[,] L) in test #4 (" + ex.Message + ")");
            }



            // One overload, double only.
            return 1;
        }

        /// <summary>
        /// Checks SolveLU by first factoring with LUDecomposit and then solving A x = b. The
        /// expected solution vectors are given, for a 5x5 and a 1x1 system in both types.
        /// </summary>
        public static int testSolveLU(ref List<string> autoTestResult)
        {
            autoTestResult.Add("SolveLU test called");

            autoTestResult.Add("SolveLU 2 overloads");


            // Despite its name, this holds the unfactored matrix A. It is factored inside the
            // case.
            float[,] LU_SolveLU = new float[5, 5] { { 3.625241f, 145.86086f, 23.67727f, 157.42706f, 146.3014f }, { 79.41798f, 73.639114f, 66.485504f, 115.61295f, 171.43408f }, { 118.870674f, 155.63925f, 10.138283f, 29.471333f, 110.346146f }, { 129.10187f, 75.65074f, 35.847763f, 21.661123f, 144.3573f }, { 87.1576f, 185.87842f, 193.48344f, 112.87703f, 55.903206f } };
            // The right-hand side b, one entry per row of A.
            float[] b_SolveLU = new float[5] { 59.180690759999997f, 5.5427150730000003f, 8.6332101820000008f, 150.185043300000003f, 120.785522500000002f };//vector with free coefficients
            // The pivot array is filled by LUDecomposit and passed unchanged to SolveLU.
            int[] pivot_SolveLU = new int[5];
            float[] x_SolveLU = new float[5];
            // The expected x for A x = b, compared with an absolute tolerance.
            float[] x_SolveLU_correct = new float[5] { -9.064020000000000f, 3.1104678900000001f, 5.4895977999999996f, -10.274019999999999f, 7.6948989999999997f };


            // The 1x1 case: x = b / a, 2.256512 / 5.324161, about 0.423825, as listed below.
            float[,] LU_SolveLU2 = new float[1, 1] { { 5.324161f } };
            float[] b_SolveLU2 = new float[1] { 2.256512f };
            int[] pivot2 = new int[1];
            float[] x2 = new float[1];
            // The expected quotient for the 1x1 system.
            float[] x2_correct = new float[1] { 0.423825f };


            // The same 5x5 system in double, written with more digits than the float literals.
            double[,] LU_SolveLU_d = new double[5, 5] { { 3.6252410411834717, 145.86085510253906, 23.677270889282227, 157.42706298828125, 146.30140686035156 }, { 79.417976379394531, 73.639114379882813, 66.485504150390625, 115.61295318603516, 171.43408203125 }, { 118.87067413330078, 155.63925170898438, 10.138282775878906, 29.471332550048828, 110.34614562988281 }, { 129.10186767578125, 75.650741577148438, 35.847763061523438, 21.661123275756836, 144.3572998046875 }, { 87.157600402832031, 185.87841796875000, 193.48344421386719, 112.87702941894531, 55.903205871582031 } };

            // The double right-hand side.
            double[] b_SolveLU_d = new double[5] { 59.180690765380859, 5.5427150726318359, 8.6332101821899414, 150.18504333496094, 120.78552246093750 };//vector with free coefficients
            int[] pivot_SolveLU_d = new int[5];
            double[] x_SolveLU_d = new double[5];
            double[] x_SolveLU_correct_d = new double[5] { -9.0640201568603516, 3.1104679107666016, 5.4895977973937988, -10.274020195007324, 7.6948990821838379 };


            double[,] LU_SolveLU2_d = new double[1, 1] { { 5.324161052703857421875 } };
            double[] b_SolveLU2_d = new double[1] { 2.256511926651001 };
            int[] pivot2_d = new int[1];
            double[] x2_d = new double[1];
            double[] x2_correct_d = new double[1] { 0.42382499575614929 };


            try
            {
                // A separate LU array, so the source matrix is kept unchanged by the library call.
                float[,] LU = new float[LU_SolveLU.GetLength(0), LU_SolveLU.GetLength(1)];
                // Produces the packed factors and pivots that SolveLU reads next.
                Matrix.LUDecomposit(LU_SolveLU, LU, pivot_SolveLU);
                // SolveLU gets the packed LU and pivot exactly as LUDecomposit produced them. The
                // source matrix is not passed again.
                Matrix.SolveLU(LU, b_SolveLU, pivot_SolveLU, x_SolveLU);

                // Each entry of x is checked against the table within 1e-5.
                for (int i = 0; i < x_SolveLU.Length; i++)
                    if (System.Math.Abs(x_SolveLU[i] - x_SolveLU_correct[i]) > absoluteErrorFloat)
                        throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("SolveLU(float[,] LU, float[] b, int[] pivot, float[] x) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The 1x1 float case goes through the same factor-then-solve steps.
                float[,] LU2 = new float[LU_SolveLU2.GetLength(0), LU_SolveLU2.GetLength(1)];
                Matrix.LUDecomposit(LU_SolveLU2, LU2, pivot2);
                Matrix.SolveLU(LU2, b_SolveLU2, pivot2, x2);
                if (System.Math.Abs(x2[0] - x2_correct[0]) > absoluteErrorFloat)
                    throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("SolveLU(float[,] LU, float[] b, int[] pivot, float[] x) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // The double 5x5 case, checked with absoluteErrorDouble.
                double[,] LU = new double[LU_SolveLU_d.GetLength(0), LU_SolveLU_d.GetLength(1)];
                Matrix.LUDecomposit(LU_SolveLU_d, LU, pivot_SolveLU_d);
                Matrix.SolveLU(LU, b_SolveLU_d, pivot_SolveLU_d, x_SolveLU_d);

                for (int i = 0; i < x_SolveLU_d.Length; i++)
                    if (System.Math.Abs(x_SolveLU_d[i] - x_SolveLU_correct_d[i]) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("SolveLU(double[,] LU, double[] b, int[] pivot, double[] x) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // The double 1x1 case.
                double[,] LU2 = new double[LU_SolveLU2_d.GetLength(0), LU_SolveLU2_d.GetLength(1)];
                Matrix.LUDecomposit(LU_SolveLU2_d, LU2, pivot2_d);
                Matrix.SolveLU(LU2, b_SolveLU2_d, pivot2_d, x2_d);
                if (System.Math.Abs(x2_d[0] - x2_correct_d[0]) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("SolveLU(double[,] LU, double[] b, int[] pivot, double[] x) in test #2 (" + ex.Message + ")");
            }

            // Two overloads checked.
            return 2;
        }

        /// <summary>
        /// Checks Levinson on autocorrelation-style sequences of length 3, 5 and 10. Each result is
        /// an A vector the same length as T, plus a scalar p, compared with fixed tables.
        /// </summary>
        public static int testLevinson(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Levinson test called");

            autoTestResult.Add("Levinson 1 overloads");

            // The expected values match the Levinson–Durbin recursion: k1 = 2.1636711 / 3.2156516,
            // about 0.67286; E1 = 3.21565 * (1 - k1²), about 1.75981; k2 = -(0.761218 -
            // k1*2.163671) / E1, about 0.39471, which is A[2]; A[1] = k1*(1 + k2), about 0.93844;
            // and p = E1*(1 - k2²), about 1.48564.
            double[] T = { 3.2156516, -2.1636711, 0.761217716 };
            double[] A = new double[3];
            // Assigned by the call through out, so no initial value is needed.
            double p;
            // The A table starts with 1, the leading coefficient.
            double[] A_CORRECT = { 1, 0.938441693, 0.394713610 };
            double p_CORRECT = 1.485635422;

            // Five lags give a 5-entry A. The expected p for this sequence is negative.
            double[] T2 = { 4.516262, -2.51612363, 1.8251535, 5.613156, -3.521616 };
            double[] A2 = new double[5];
            double p2;
            double[] A2_CORRECT = { 1.00000000, -0.00114008000, -1.63849054, -1.95927397, 0.351781330 };
            double p2_CORRECT = -10.70791542;

            // Ten lags give a 10-entry A, the largest order tested.
            double[] T3 = { 4.5125125, -2.5675383, 1.884935, 5.156494694, -3.5194696, 1.498484, 6.131362167, 7.95773424, 5.12366273,                    6.751411441 };
            double[] A3 = new double[10];
            double p3;
            double[] A3_CORRECT = { 1.00000000, -0.669867007, 0.113927630, -2.140539222, -1.236650761, -1.25075586, 1.492100397, 0.727615547,                    0.761416695, -0.168613066 };
            double p3_CORRECT = 15.589251079;

            try
            {
                // A and p are out parameters, so the preallocated arrays are replaced by the
                // library's result. A[0] is expected to be 1, and p may be negative, as in test
                // #2.
                Matrix.Levinson(T, out A, out p);

                // The bound is fixed at 3 and assumes the library returns at least T.Length
                // entries.
                for (int i = 0; i < 3; i++)
                    if (System.Math.Abs(A[i] - A_CORRECT[i]) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");

                // p is checked with the same absolute 1e-5 tolerance as the coefficients.
                if (System.Math.Abs(p - p_CORRECT) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("Levinson(double[] T, out double[] A, out double p) in test #1 (" + ex.Message + ")");
            }

            try
            {
                // Each case passes its own output variables, so results do not leak between cases.
                Matrix.Levinson(T2, out A2, out p2);

                for (int i = 0; i < 5; i++)
                    if (System.Math.Abs(A2[i] - A2_CORRECT[i]) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");

                if (System.Math.Abs(p2 - p2_CORRECT) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("Levinson(double[] T, out double[] A, out double p) in test #2 (" + ex.Message + ")");
            }

            try
            {
                // The order-10 case.
                Matrix.Levinson(T3, out A3, out p3);

                for (int i = 0; i < 10; i++)
                    if (System.Math.Abs(A3[i] - A3_CORRECT[i]) > absoluteErrorDouble)
                        throw new System.Exception("Error in calculations!");

                if (System.Math.Abs(p3 - p3_CORRECT) > absoluteErrorDouble)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add("Levinson(double[] T, out double[] A, out double p) in test #3 (" + ex.Message + ")");
            }

            // One overload, double only.
            return 1;
        }

        /// <summary>
        /// Checks Rank on matrices built with a known rank: rows that are multiples of a row, or
        /// rows linear in the indices, combined with sine or tangent rows. The float and double
        /// overloads each get two cases, compared for exact equality.
        /// </summary>
        public static int testRank(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Rank test called");

            autoTestResult.Add("Rank 2 overloads");


            //float
            int N = 9;
            // Used only by matrixB_f1. p1_d and p2_d play the same part in the double block.
            float p1 = 1.2151662f, p2 = 2.516616f;
            // A 9x9 float matrix.
            float[,] matrixA_f1 = new float[N, N];
            // Rows 0 and 1 differ through the Tan term, and every later row is row 1 times (i +
            // 1). The expected rank is therefore 2.
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < N; j++)
                    matrixA_f1[i, j] = i + 1 + j + 3 + (float)System.Math.Tan(i * j);
            for (int i = 2; i < N; i++)
                for (int j = 0; j < N; j++)
                    matrixA_f1[i, j] = matrixA_f1[1, j] * (i + 1);
            // Compared exactly, since a rank has no tolerance.
            int correct_Rank_f1 = 2;

            // N is reused as the column count of the next matrix.
            N = 4;

            // Six rows: three linear ones and three sine ones.
            int MM = 6;
            // 6x4, so the rank can be at most 4, the column count.
            float[,] matrixB_f1 = new float[MM, N];

            // The first three rows are p1*(i+1) + p2*(j+1), which span at most a 2-dimensional
            // space. The sine rows 3 to 5 are expected to lift the rank to the full column count
            // of 4.
            for (int i = 0; i < MM / 2; i++)
                for (int j = 0; j < N; j++)
                    matrixB_f1[i, j] = p1 * (i + 1) + p2 * (j + 1);
            // Rows 3 to 5 are sin(i*j) for j = 0..3. Their column 0 is all zeros.
            for (int i = MM / 2; i < MM; i++)
                for (int j = 0; j < N; j++)
                    matrixB_f1[i, j] = (float)System.Math.Sin(i * j);
            // The full column rank of the 6x4 matrix.
            int correct_Rank_f2 = 4;



            try
            {
                // The library decides rank with its own threshold, so the expected counts depend
                // on that threshold treating the scaled copies as dependent.
                int rank = Matrix.Rank(matrixA_f1);
                if (rank != correct_Rank_f1)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                // string.Format keeps the " in test #" text, so ExecuteAutoTest counts this line
                // as a failure like the others.
                autoTestResult.Add(string.Format("Rank(float[,] matrix) in test #1 ( {0} )", ex.Message));
            }


            try
            {
                int rank = Matrix.Rank(matrixB_f1);
                if (rank != correct_Rank_f2)
                    throw new System.Exception("Error in calculations!");

            }
            catch (System.Exception ex)
            {
                autoTestResult.Add(string.Format("Rank(float[,] matrix) in test #2 ( {0} )", ex.Message));
            }


            //double
            N = 100;
            // The double block uses constants close to the float p1 and p2.
            double p1_d = 1.2151661700, p2_d = 2.51661616;
            double[,] matrixA_f2 = new double[N, N];
            // The 50 rows that are linear in i and j contribute rank 2, and the 50 sine rows are
            // expected to add 50, giving 52.
            for (int i = 0; i < N / 2; i++)
                for (int j = 0; j < N; j++)
                    matrixA_f2[i, j] = p1_d * (i + 1) + p2_d * (j + 1);
            // Rows 50 to 99 are sin(i*j).
            for (int i = N / 2; i < N; i++)
                for (int j = 0; j < N; j++)
                    matrixA_f2[i, j] = System.Math.Sin(i * j);
            // 2 from the linear rows plus 50 from the sine rows.
            int correct_Rank_f3 = 52;



            // N is reused as the column count, 200.
            N = 200;
            int MM_d = 100;
            // 100 rows by 200 columns, so the rank can be at most 100.
            double[,] matrixB_f2 = new double[MM_d, N];
            // Rows 50 to 99 are multiples of row 1, so only the 50 Tan rows count. The expected
            // rank is 50.
            for (int i = 0; i < MM_d / 2; i++)
                for (int j = 0; j < N; j++)
                    matrixB_f2[i, j] = i + 1 + j + 3 + System.Math.Tan(i * j);
            // Each of these rows is row 1 scaled by i + 1, which adds no rank.
            for (int i = MM_d / 2; i < MM_d; i++)
                for (int j = 0; j < N; j++)
                    matrixB_f2[i, j] = matrixB_f2[1, j] * (i + 1);
            // The rank given by the 50 rows built from tangents.
            int correct_Rank_f4 = 50;


            try
            {
                // The 100x100 double case.
                int rank = Matrix.Rank(matrixA_f2);
                if (rank != correct_Rank_f3)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add(string.Format("Rank(double[,] matrix) in test #1 ( {0} )", ex.Message));
            }



            try
            {
                // The non-square double case.
                int rank = Matrix.Rank(matrixB_f2);
                if (rank != correct_Rank_f4)
                    throw new System.Exception("Error in calculations!");
            }
            catch (System.Exception ex)
            {
                autoTestResult.Add(string.Format("Rank(double[,] matrix) in test #2 ( {0} )", ex.Message));
            }

            // Two overloads checked.
            return 2;
        }

        #region Support functions

		/// <summary>
		/// Reference product. It returns null when the inner sizes differ, and indexing that null
		/// then throws inside the caller's try, so the mismatch is reported as a test failure.
		/// </summary>
		private static float[,] MatrixMul(float[,] matrixOne, float[,] matrixTwo)
		{
            // The inner sizes must match: 4x2 times 2x4 passes with inner size 2.
            if (matrixOne.GetLength(1) != matrixTwo.GetLength(0)) return null;

            // A new array starts at zero, so += builds each sum from 0.
            float[,] Dest = new float[matrixOne.GetLength(0), matrixTwo.GetLength(1)];
            // The entries are summed over k in ascending order, in float for this overload.
            for (int i = 0; i < matrixOne.GetLength(0); i++)
                for (int j = 0; j < matrixTwo.GetLength(1); j++)
                    for (int k = 0; k < matrixOne.GetLength(1); k++)
                        Dest[i, j] += matrixOne[i, k] * matrixTwo[k, j];

            return Dest;
		}

        /// <summary>
        /// The double reference product, with the same null return on mismatched inner sizes.
        /// </summary>
        private static double[,] MatrixMul(double[,] matrixOne, double[,] matrixTwo)
        {
            if (matrixOne.GetLength(1) != matrixTwo.GetLength(0)) return null;

            double[,] Dest = new double[matrixOne.GetLength(0), matrixTwo.GetLength(1)];
            for (int i = 0; i < matrixOne.GetLength(0); i++)
                for (int j = 0; j < matrixTwo.GetLength(1); j++)
                    for (int k = 0; k < matrixOne.GetLength(1); k++)
                        Dest[i, j] += matrixOne[i, k] * matrixTwo[k, j];

            return Dest;
        }

        /// <summary>
        /// Reference transpose, which also works for non-square input. Example: 2x4 becomes 4x2.
        /// </summary>
        private static float[,] MatrixTrans(float[,] matrix)
        {
            // The new array has swapped dimensions.
            float[,] trans = new float[matrix.GetLength(1), matrix.GetLength(0)];
            for (int i = 0; i < matrix.GetLength(0); i++)
                for (int j = 0; j < matrix.GetLength(1); j++)
                    trans[j,i] = matrix[i,j];
            return trans;
        }

        /// <summary>
        /// The double reference transpose.
        /// </summary>
        private static double[,] MatrixTrans(double[,] matrix)
        {
            double[,] trans = new double[matrix.GetLength(1), matrix.GetLength(0)];
            for (int i = 0; i < matrix.GetLength(0); i++)
                for (int j = 0; j < matrix.GetLength(1); j++)
                    trans[j, i] = matrix[i, j];
            return trans;
        }

        //Reference double functions
        private static int Invert(int n, double[,] matrix, double[,] inverseMatrix)
        {
            // Result codes: 0 success, 1 for n <= 0, 2 for a wrong source shape, 3 for a wrong
            // destination shape, otherwise the DecomposeLU code, and 5 for a solve failure or any
            // exception. The source matrix is overwritten with its packed factors.
            try
            {
                // n is given by the caller and must equal both dimensions of each array.
                if (n <= 0) return 1;
                if ((matrix.GetLength(0) != n) || (matrix.GetLength(1) != n)) return 2;
                if ((inverseMatrix.GetLength(0) != n) || (inverseMatrix.GetLength(1) != n)) return 3;

                int[] pivot = new int[n];
                // From here on, matrix no longer holds the input but its LU factors in pivot-row
                // order.
                int iErr = DecomposeLU(n, matrix, pivot);
                if (iErr > 0) return iErr;

                double[] vectorB = new double[n];
                double[] vectorX = new double[n];

                // Column k of the inverse is the solution of A x = e_k.
                for (int k = 0; k < n; k++)
                {
                    // vectorB stays allocated across iterations: clearing the previous 1 and
                    // setting position k turns it into e_k without a full reset. Example for n=3,
                    // k=1: {1,0,0} becomes {0,1,0}.
                    if (k == 0) vectorB[0] = 1.0; else
                    {
                        vectorB[k - 1] = 0.0;
                        vectorB[k] = 1.0;
                    }

                    // Each solve reuses the same factored matrix and pivot, so factoring happens
                    // once for all n columns.
                    iErr = Solve(n, matrix, pivot, vectorB, vectorX);
                    if (iErr > 0)
                        return 5;

                    // vectorX is copied into column k. It is overwritten by the next solve.
                    for (int i = 0; i < n; i++)
                        inverseMatrix[i, k] = vectorX[i];
                }
                return 0;
            }
            catch
            {
                // Any exception is reported as code 5, the same code as a solve failure.
                return 5;
            }
        }

        /// <summary>
        /// In-place LU with scaled partial pivoting. Rows are never moved physically. ps[k] names
        /// the source row that acts as pivot row k, and the multipliers are stored in the
        /// eliminated positions.
        /// </summary>
        private static int DecomposeLU(int n, double[,] matrix, int[] ps)
        {
            try
            {
                // Result codes: 1 for n <= 0, 2 for shape, 3 for pivot length or a zero pivot
                // column, 4 for a zero row or a zero last diagonal, and 5 for an exception.
                if (n <= 0) return 1;
                if ((matrix.GetLength(0) != n) || (matrix.GetLength(1) != n)) return 2;
                if (ps.Length != n) return 3;

                int i, j, k, pivotIndex;


                // rs[i] = 1 / (largest |entry| of row i). Each candidate pivot is compared
                // relative to its own row's scale. Example: a row {2, 100} gives a scaled size of
                // 0.02 in column 0, so a row {1, 1}, with scaled size 1, wins the pivot. An
                // all-zero row returns 4 at once.
                double[] rs = new double[n];
                for (i = 0; i < n; i++)
                {
                    double big;

                    // ps starts as the identity, so row i of the factor is source row i until a
                    // swap.
                    ps[i] = i;
                    big = 0.0;
                    for (j = 0; j < n; j++)
                        if (big < System.Math.Abs(matrix[i, j])) big = System.Math.Abs(matrix[i, j]);
                    if (big != 0.0) rs[i] = 1.0 / big;
                    else
                        return 4;
                }

                // Runs k = 0..n-2. Column n-1 has no rows below it to eliminate.
                for (k = 0; k < n - 1; k++)
                {
                    /* find pivot */
                    double pivotSize, size, pivot;
                    pivotSize = 0.0;
                    pivotIndex = k;
                    // Only rows not yet used as pivots, positions k..n-1 of ps, are candidates.
                    for (i = k; i < n; i++)
                    {
                        size = System.Math.Abs(matrix[ps[i], k]) * rs[ps[i]];
                        // Strict < keeps the first of equally scaled candidates, so ties go to the
                        // lowest position.
                        if (pivotSize < size)
                        {
                            pivotSize = size;
                            pivotIndex = i;
                        }
                    }
                    // No nonzero candidate in column k means the matrix is singular.
                    if (pivotSize == 0.0) return 3;

                    /* swap rows */
                    if (pivotIndex != k)
                    {
                        // Only the entries of ps are swapped. The matrix rows stay where they are.
                        j = ps[k];
                        ps[k] = ps[pivotIndex];
                        ps[pivotIndex] = j;
                    }

                    // The pivot is read through ps[k] after the swap.
                    pivot = matrix[ps[k], k];
                    /* gauss elimination */
                    for (i = k + 1; i < n; i++)
                    {
                        double em;
                        // The multiplier replaces the eliminated entry, giving the unit lower
                        // factor with its diagonal implicit. em == 0 skips the update of that row.
                        matrix[ps[i], k] = em = matrix[ps[i], k] / pivot;
                        if (em != 0.0)
                            for (j = k + 1; j < n; j++)
                                matrix[ps[i], j] -= em * matrix[ps[k], j];
                    }

                }
                // The pivot loop stops at n-2, so the last diagonal entry is checked separately
                // for singularity.
                if (matrix[ps[n - 1], n - 1] == 0.0) return 4;
                // 0 means the packed factors and ps are ready for Solve.
                return 0;
            }
            catch 
            {
                return 5;
            }
        }

        /// <summary>
        /// Expects mLU and ps from DecomposeLU of the same matrix. Forward substitution uses the
        /// implicit unit diagonal and reads b permuted by ps. Backward substitution divides by the
        /// stored pivots. A size mismatch returns 1 to 5, and 5 is also returned on any exception.
        /// </summary>
        private static int Solve(int n, double[,] mLU, int[] ps, double[] b, double[] x)
        {
            try
            {
                // Codes 1 to 5 mark the first failing size check. 5 is also used for exceptions.
                if (n <= 0) return 1;
                if ((mLU.GetLength(0) != n) || (mLU.GetLength(1) != n)) return 2;
                if (ps.Length != n) return 3;
                if (b.Length != n) return 4;
                if (x.Length != n) return 5;

                double sum;
                int i, j;

                /* perform forward substitution */
                for (i = 0; i < n; i++)
                {
                    sum = 0.0;
                    // Sums the known part of row i of L times x. The loop is empty for i = 0.
                    for (j = 0; j < (i); j++)
                        sum += mLU[ps[i], j] * x[j];
                    // No division here, because the lower factor has ones on its diagonal.
                    x[i] = b[ps[i]] - sum;
                }

                /* perform backward substitution */
                for (i = n - 1; i >= 0; i--)
                {
                    sum = 0.0;
                    for (j = i + 1; j < n; j++)
                        sum += mLU[ps[i], j] * x[j];
                    // Divides by U[i,i]. Example for 1x1: x[0] = b[0] / mLU[0,0].
                    x[i] = (x[i] - sum) / mLU[ps[i], i];
                }

                return 0;
            }
            catch 
            {
                return 5;
            }
        }

        //Reference float functions
        private static int Invert(int n, float[,] matrix, float[,] inverseMatrix)
        {
            // Float copy of the double Invert, with the same codes and the same in-place overwrite
            // of matrix.
            try
            {
                if (n <= 0) return 1;
                if ((matrix.GetLength(0) != n) || (matrix.GetLength(1) != n)) return 2;
                if ((inverseMatrix.GetLength(0) != n) || (inverseMatrix.GetLength(1) != n)) return 3;

                int[] pivot = new int[n];
                // As in the double version, matrix holds the packed factors after this call.
                int iErr = DecomposeLU(n, matrix, pivot);
                if (iErr > 0) return iErr;

                float[] vectorB = new float[n];
                float[] vectorX = new float[n];

                for (int k = 0; k < n; k++)
                {
                    // Builds the unit vector e_k by clearing the previous 1.
                    if (k == 0) vectorB[0] = 1.0f; else
                    {
                        vectorB[k - 1] = 0.0f;
                        vectorB[k] = 1.0f;
                    }

                    // Float solve with the shared factors and pivot.
                    iErr = Solve(n, matrix, pivot, vectorB, vectorX);
                    if (iErr > 0)
                        return 5;

                    for (int i = 0; i < n; i++)
                        inverseMatrix[i, k] = vectorX[i];
                }
                return 0;
            }
            catch
            {
                return 5;
            }
        }

        /// <summary>
        /// Float copy of the double scaled-pivot LU. It follows the same ps and rs rules and
        /// returns the same codes.
        /// </summary>
        private static int DecomposeLU(int n, float[,] matrix, int[] ps)
        {
            // Float elimination, structured line for line like the double version.
            try
            {
                if (n <= 0) return 1;
                if ((matrix.GetLength(0) != n) || (matrix.GetLength(1) != n)) return 2;
                if (ps.Length != n) return 3;

                int i, j, k, pivotIndex;


                // The row scale factors are kept in float.
                float[] rs = new float[n];
                for (i = 0; i < n; i++)
                {
                    float big;

                    ps[i] = i;
                    big = 0.0f;
                    for (j = 0; j < n; j++)
                        if (big < System.Math.Abs(matrix[i, j])) big = System.Math.Abs(matrix[i, j]);
                    if (big != 0.0f) rs[i] = 1.0f / big;
                    else
                        return 4;
                }

                // The last column needs no elimination.
                for (k = 0; k < n - 1; k++)
                {
                    /* find pivot */
                    float pivotSize, size, pivot;
                    pivotSize = 0.0f;
                    pivotIndex = k;
                    for (i = k; i < n; i++)
                    {
                        // The scaled size of each candidate pivot in column k.
                        size = System.Math.Abs(matrix[ps[i], k]) * rs[ps[i]];
                        if (pivotSize < size)
                        {
                            pivotSize = size;
                            pivotIndex = i;
                        }
                    }
                    // A zero column means the matrix is singular: code 3.
                    if (pivotSize == 0.0f) return 3;

                    /* swap rows */
                    if (pivotIndex != k)
                    {
                        j = ps[k];
                        ps[k] = ps[pivotIndex];
                        ps[pivotIndex] = j;
                    }

                    pivot = matrix[ps[k], k];
                    /* gauss elimination */
                    for (i = k + 1; i < n; i++)
                    {
                        float em;
                        // Stores the multiplier where the eliminated entry was.
                        matrix[ps[i], k] = em = matrix[ps[i], k] / pivot;
                        if (em != 0.0f)
                            for (j = k + 1; j < n; j++)
                                matrix[ps[i], j] -= em * matrix[ps[k], j];
                    }

                }
                // The last diagonal entry, which the loop above does not examine.
                if (matrix[ps[n - 1], n - 1] == 0.0f) return 4;
                return 0;
            }
            catch
            {
                return 5;
            }
        }

        /// <summary>
        /// Float copy of the double LU solve. The same preconditions on sizes and on ps apply.
        /// </summary>
        private static int Solve(int n, float[,] mLU, int[] ps, float[] b, float[] x)
        {
            try
            {
                // Same size checks and codes as the double Solve.
                if (n <= 0) return 1;
                if ((mLU.GetLength(0) != n) || (mLU.GetLength(1) != n)) return 2;
                if (ps.Length != n) return 3;
                if (b.Length != n) return 4;
                if (x.Length != n) return 5;

                float sum;
                int i, j;

                /* perform forward substitution */
                for (i = 0; i < n; i++)
                {
                    sum = 0.0f;
                    for (j = 0; j < (i); j++)
                        sum += mLU[ps[i], j] * x[j];
                    // Reads b through ps, putting the right-hand side into the factor's row order.
                    x[i] = b[ps[i]] - sum;
                }

                /* perform backward substitution */
                for (i = n - 1; i >= 0; i--)
                {
                    sum = 0.0f;
                    for (j = i + 1; j < n; j++)
                        sum += mLU[ps[i], j] * x[j];
                    // Backward step in float, dividing by the stored U diagonal.
                    x[i] = (x[i] - sum) / mLU[ps[i], i];
                }

                return 0;
            }
            catch
            {
                return 5;
            }
        }
        #endregion

        /// <summary>
        /// The absolute tolerances are applied to each entry; both equal 1e-5.
        /// </summary>
        private const float absoluteErrorFloat = 1e-5f;
        /// <summary>
        /// The expected tables in the double tests give eight or more decimals, so their own
        /// rounding, at most about 5e-9, stays well inside this tolerance.
        /// </summary>
        private const double absoluteErrorDouble = 1e-5;
        /// <summary>
        /// The relative tolerance is in percent: 0.001 % means a relative error of 1e-5.
        /// </summary>
        private static readonly float percentageErrorFloat = 0.001f; //in %

    }
}

/*
 * Runs the library's self-test suite and writes its results to a log list that the caller
 * supplies. TestedClassesNames and Type describe the suite: TestedClassesNames returns three class
 * names in a fresh list, and Type returns a fixed library kind. ExecuteAutoTest first notes how
 * long the log is, then calls its tests in one fixed order, with each test appending its own lines
 * to the same list. At the end it scans only the lines added during this run. It returns true when
 * none of those lines is a failure line, so a caller can run several suites into one list and
 * still get a verdict for each suite.
 */
using System;
using System.Collections.Generic;
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib
{
    /// <summary>
    /// Класс для самотестирования
    /// </summary>
    public static partial class AutoTest
    {
        /// <summary>
        /// Имена тестируемых классов
        /// </summary>
        public static List<string> TestedClassesNames()
        {
            // Fully qualified names of the classes this suite exercises. Callers get a new list on
            // every call, so changing it does not affect later calls.
            return new List<string>() { "MelraVex.MathLib.Basic", "MelraVex.MathLib.EntireRationalFunction", "MelraVex.MathLib.FractionallyRationalFunction" };
        }

        /// <summary>
        /// Тип тестируемой библиотеки
        /// </summary>
        public static AutoTestDLLType Type()
        {
            // The value is a constant, so a caller can tell this suite is the MathLib one without
            // running any test.
            return AutoTestDLLType.MathLib;
        }

        /// <summary>
        /// Запуск всех тестов
        /// </summary>
        public static bool ExecuteAutoTest(ref List<string> autoTestResult)
        {
            // The log may already hold lines from earlier suites, so its length is saved first. If
            // it had 5 lines and the tests add 200, only GetRange(5, 200) is judged below, and
            // older failures cannot turn this result false.
            int startCount = autoTestResult.Count;
            // The tests run in this fixed order, and all of them append to the same list. The
            // integer argument is the array length the test builds its random data with.
            testAbsArray_IPP(ref autoTestResult, 10);
            // Together with the size 10 above, the size 100 falls on the other side of the
            // 20-element switch in Basic.AbsArray_IPP. One run goes through the managed loop and
            // the other through IPP.
            testAbsArray_IPP(ref autoTestResult, 100);
            testAddArray_IPP(ref autoTestResult, 40);
            testAddArray_IPP(ref autoTestResult, 400);
            testAddConst_IPP(ref autoTestResult, 20);
            testAddConst_IPP(ref autoTestResult, 100);
            testAmplitude_IPP(ref autoTestResult);
            testAmplitude_Accum(ref autoTestResult);
            // Basic.ArctanOnArray_IPP hands work to IPP only above 3 elements. The size 3
            // therefore exercises the managed loop right at the boundary, and 20 exercises the
            // native path.
            testArctanOnArray_IPP(ref autoTestResult, 3);
            testArctanOnArray_IPP(ref autoTestResult, 20);
            testAverageValue(ref autoTestResult);
            testAverageValue_Accum(ref autoTestResult);
            testAverageValue_IPP(ref autoTestResult, 20);
            testAverageValue_IPP(ref autoTestResult, 50);
            testAverageValue_Mask(ref autoTestResult);
            testAverageValue_Weighted(ref autoTestResult);
            testAverageValue_Statistic(ref autoTestResult);
            testCalcMinMax(ref autoTestResult);
            testCalcMinMax_IPP(ref autoTestResult);
            testCalcMinMax_Mask(ref autoTestResult);
            testMaxValue_IPP(ref autoTestResult, 10);
            testMaxValue_IPP(ref autoTestResult, 50);
            testMinValue_IPP(ref autoTestResult, 10);
            testMinValue_IPP(ref autoTestResult, 50);
            // The ten comparer tests take no size. They cover both sort directions for doubles,
            // floats, ints, float lists and int lists.
            testCompareTwoDoublesFromMaxToMin(ref autoTestResult);
            testCompareTwoDoublesFromMinToMax(ref autoTestResult);
            testCompareTwoFloatListsFromMaxToMin(ref autoTestResult);
            testCompareTwoFloatListsFromMinToMax(ref autoTestResult);
            testCompareTwoFloatsFromMaxToMin(ref autoTestResult);
            testCompareTwoFloatsFromMinToMax(ref autoTestResult);
            testCompareTwoIntListsFromMaxToMin(ref autoTestResult);
            testCompareTwoIntListsFromMinToMax(ref autoTestResult);
            testCompareTwoIntsFromMaxToMin(ref autoTestResult);
            testCompareTwoIntsFromMinToMax(ref autoTestResult);
            testCorrelation_IPP(ref autoTestResult);
            testDispersion_Accum(ref autoTestResult);
            testDispersion_IPP(ref autoTestResult);
            testDispersion_Mask(ref autoTestResult);
            testDivVectors_IPP(ref autoTestResult, 6);
            testDivVectors_IPP(ref autoTestResult, 50);
            testDotProduct_IPP(ref autoTestResult, 5);
            testDotProduct_IPP(ref autoTestResult, 200);
            testDotProduct_IPP_Prc(ref autoTestResult);
            testEnergy_IPP(ref autoTestResult);
            testEnergyDiff_IPP(ref autoTestResult);
            // The exponent routines switch to IPP at more than 5 elements, so 4 stays on the
            // managed loop and 40 goes to IPP.
            testExpOnArray_IPP(ref autoTestResult, 4);
            testExpOnArray_IPP(ref autoTestResult, 40);
            testFindAllMax(ref autoTestResult);
            testFindAllMaxWithThr(ref autoTestResult);
            testFindAllMaxWithThrAndMask(ref autoTestResult);
            testFindAllMin(ref autoTestResult);
            testFindAllMinWithMask(ref autoTestResult);
            testFindAllMinWithThr(ref autoTestResult);
            testFindAllMaxMinWithThr(ref autoTestResult);
            testFindPeaksOR(ref autoTestResult);
            testLnOnArray_IPP(ref autoTestResult);
            testModeValue(ref autoTestResult);
            // Both sizes straddle the 40-element switch in Basic.MulConst_IPP: 20 uses the loop
            // and 200 uses the native call.
            testMulConst_IPP(ref autoTestResult, 20);
            testMulConst_IPP(ref autoTestResult, 200);
            testMulVectors_IPP(ref autoTestResult, 200);
            testMulVectors_IPP(ref autoTestResult, 3000);
            testNOD(ref autoTestResult);
            testNOK(ref autoTestResult);
            testNormL2_IPP(ref autoTestResult, 5);
            testNormL2_IPP(ref autoTestResult, 25);
            testNormL2_Prc(ref autoTestResult);
            testNormL2Diff_IPP(ref autoTestResult, 5);
            testNormL2Diff_IPP(ref autoTestResult, 15);
            testPower_IPP(ref autoTestResult);
            testRectifiedValue(ref autoTestResult);
            testRMSValue_IPP(ref autoTestResult);
            testSaxpy_IPP(ref autoTestResult, 20);
            testSaxpy_IPP(ref autoTestResult, 100);
            testSetValue_IPP(ref autoTestResult, 20);
            testSetValue_IPP(ref autoTestResult, 200);
            testSqrOnArray_IPP(ref autoTestResult, 20);
            testSqrOnArray_IPP(ref autoTestResult, 100);
            // Square root also switches above 5 elements, and the sizes 4 and 100 cover both
            // paths.
            testSqrtOnArray_IPP(ref autoTestResult, 4);
            testSqrtOnArray_IPP(ref autoTestResult, 100);
            testStdDev_IPP(ref autoTestResult);
            testStdDevAndMid_IPP(ref autoTestResult);
            testStdDevWithMask(ref autoTestResult);
            testSubArray_IPP(ref autoTestResult, 40);
            testSubArray_IPP(ref autoTestResult, 400);
            // SubConst_IPP uses the same 40-element switch, so 20 and 200 again cover both the
            // loop and the IPP call.
            testSubConst_IPP(ref autoTestResult, 20);
            testSubConst_IPP(ref autoTestResult, 200);
            testSumAbsArray(ref autoTestResult);
            testSumArray_IPP(ref autoTestResult, 40);
            testSumArray_IPP(ref autoTestResult, 200);
            testCalcNoise(ref autoTestResult);
            testThreshold_HB_IPP(ref autoTestResult, 40);
            testThreshold_HB_IPP(ref autoTestResult, 400);
            testThreshold_LB_IPP(ref autoTestResult, 40);
            testThreshold_LB_IPP(ref autoTestResult, 400);
            testThreshold_IPP(ref autoTestResult, 40);
            testThreshold_IPP(ref autoTestResult, 400);
            testConvertArrayDoubleToFloat(ref autoTestResult, 300);
            testConvertArrayFloatToDouble(ref autoTestResult, 300);
            // The remaining calls take no size. They are named after members such as GetCoeffs and
            // Divide, and after the CLR's method names for the +, -, /, *, %, unary minus and
            // implicit-conversion operators.
            testGetExponentsOfTerms(ref autoTestResult);
            testGetCoeffs(ref autoTestResult);
            testDivide(ref autoTestResult);
            testop_Addition(ref autoTestResult);
            testop_Subtraction(ref autoTestResult);
            testop_Division(ref autoTestResult);
            testop_Multiply(ref autoTestResult);
            testop_Modulus(ref autoTestResult);
            testop_UnaryNegation(ref autoTestResult);
            testop_Implicit(ref autoTestResult);
            // testSubstitute is the last test. Any new test must be called before the return
            // below, because the verdict only sees the lines present when it is computed.
            testSubstitute(ref autoTestResult);
            // Only failure messages count here, not the "test called" and overload lines each test
            // also appends. A test's int return value is ignored.
            return !autoTestResult.GetRange(startCount, autoTestResult.Count - startCount).Exists(s => !s.EndsWith(" test called") && !s.EndsWith(" overloads"));
        }
    }
}

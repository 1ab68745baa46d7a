/*
 * Checks the division and multiplication operators of EntireRationalFunction and
 * FractionallyRationalFunction against fixed expected coefficient arrays, and adds a line to the
 * caller's list for every case that fails. Each case builds its operands from double arrays,
 * applies the operator, and reads the coefficients back through GetCoeffs, or through Numerator
 * and Denominator for fractions. It throws inside its own try block when a value misses the
 * expected one by more than the tolerance. Because every case has its own try/catch, a failing or
 * throwing case is logged and the next one still runs. Each method returns a fixed count equal to
 * the overloads named in its header line, not a count of failures.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
public static partial class AutoTest
{
    // ----------------------------------------------------------------------------------------
    public static int testop_Division(ref List<string> autoTestResult)
    {
        // This marker goes into the list first, followed by the header line and then one line per
        // failing case. The list is passed by ref but is only appended to here and is never
        // replaced.
        autoTestResult.Add("op_Division test called");

        // The three overloads are: entire by entire, entire by double, and fraction by fraction.
        // The return value at the end of the method repeats this count.
        autoTestResult.Add("op_Division 3 overloads");
        // This is a percentage. A value fails when its relative error times 100 exceeds 0.00001,
        // which is a relative error above 1e-7. For an expected value of 2.0, a result of
        // 2.0000001 gives 0.000005 and passes, while 2.0000003 gives 0.000015 and fails.
        double percent = 0.00001;

        #region "EntireRationalFunction op_Division(EntireRationalFunction function1, EntireRationalFunction function2)"
        // Case 1 divides a five-coefficient polynomial by a three-coefficient one. The expected
        // quotient has three coefficients, which is degree 4 minus degree 2.
        double[] coef41 = new double[5] { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 }; // Входные данные
        EntireRationalFunction function41 = new EntireRationalFunction(coef41);
        double[] coef31 = new double[3] { 4.5136116, 4.161631261, 3.51616616 }; // Входные данные
        EntireRationalFunction function31 = new EntireRationalFunction(coef31);
        // The expected quotient is stored highest power first. The check reverses its index, so
        // the result's constant term is compared with the last entry here.
        double[] coef21_true = new double[3] { 0.328834317659209, 1.435279305440967, -1.121027117914753 };
        // Case 2 divides 3+5x+4x² by 3+2x, reading index 0 as the constant term. The quotient is
        // 2x−0.5 with remainder 4.5. Only the quotient is expected, which pins down the
        // coefficient order the operator uses.
        double[] coef = new double[3] { 3, 5, 4 };
        EntireRationalFunction function = new EntireRationalFunction(coef);
        double[] coef1 = new double[2] { 3, 2 };
        EntireRationalFunction function1 = new EntireRationalFunction(coef1);
        // The quotient 2x−0.5 is stored highest power first, so 2.0 is the x coefficient and −0.5
        // is the constant.
        double[] coef2_true = new double[2] { 2.0, -0.5 };
        // Case 3 divides constant by constant, 4 / 2 = 2. With single-element arrays the order of
        // indexing makes no difference.
        double[] coef2 = new double[1] { 4 };
        EntireRationalFunction function2 = new EntireRationalFunction(coef2);
        double[] coef3 = new double[1] { 2 };
        EntireRationalFunction function3 = new EntireRationalFunction(coef3);
        double[] coef4_true = new double[1] { 2 };
        // An array created with a length but no values holds 0.0, so this operand is the zero
        // polynomial. Case 4 divides it by the constant 2.
        double[] coef6 = new double[1];
        EntireRationalFunction function6 = new EntireRationalFunction(coef6);
        double[] coef5 = new double[1] { 2 };
        EntireRationalFunction function5 = new EntireRationalFunction(coef5);
        // The expected value is also 0.0, which makes the relative check divide by zero. See the
        // case 4 check for how that comes out.
        double[] coef6_true = new double[1];

        // Each case catches any exception, including an index error from a length mismatch, and
        // records it instead of stopping the method.
        try
        {
            // The loop is bounded by the result's length while reading the expected array from its
            // far end. If the quotient came back with more coefficients than expected, the index
            // would go negative, and that exception would be logged like any mismatch.
            EntireRationalFunction function_result = function41 / function31;
            double[] coef_result = function_result.GetCoeffs();
            // With three coefficients, i = 0 pairs the result's constant term with the expected
            // entry −1.121..., and i = 2 pairs the leading term with 0.3288....
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef21_true[coef21_true.Length - 1 - i]) / coef21_true[coef21_true.Length - 1 - i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            // A failure line names the overload, the case number and the exception message, which
            // is "Error in calculations!" for a value mismatch.
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function1, EntireRationalFunction function2) in test #1 ({0})", new object[] { ex.Message }));
        }
        try
        {
            // This is the quotient of 3+5x+4x² by 3+2x. The result should be [−0.5, 2.0], compared
            // in reverse against the expected array.
            EntireRationalFunction function_result = function / function1;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef2_true[coef2_true.Length - 1 - i]) / coef2_true[coef2_true.Length - 1 - i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function1, EntireRationalFunction function2) in test #2 ({0})", new object[] { ex.Message }));
        }
        try
        {
            // Only one coefficient is expected, so the index is used directly without reversal.
            EntireRationalFunction function_result = function2 / function3;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef4_true[i]) / coef4_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function1, EntireRationalFunction function2) in test #3 ({0})", new object[] { ex.Message }));
        }
        try
        {
            // This is the zero polynomial divided by 2.
            EntireRationalFunction function_result = function6 / function5;
            double[] coef_result = function_result.GetCoeffs();
            // When both values are zero, (0−0)/0 is NaN, and NaN*100 > percent is false, so
            // nothing is thrown. A nonzero result divided by zero gives infinity, which throws.
            // This case therefore passes only when every returned coefficient is exactly 0.
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef6_true[i]) / coef6_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function1, EntireRationalFunction function2) in test #4 ({0})", new object[] { ex.Message }));
        }
        #endregion

        #region "EntireRationalFunction op_Division(EntireRationalFunction function, double number)"
        // The scalar overload is expected to divide every coefficient by the number and keep their
        // order, so expected and result are compared index for index. For example, 6.215515 /
        // 4.5136116 ≈ 1.37706.
        double[] coef10 = new double[5] { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 }; // Входные данные
        EntireRationalFunction function10 = new EntireRationalFunction(coef10);
        double number10 = 4.5136116;
        double[] coef20_true = new double[5] { 1.377060223790634, 0.779015101786782, 0.778892007455848, 1.421293693059456, 0.256166503116928 };

        // Here the divisor is below 1, so the coefficients grow: 3 / 0.1365123417 ≈ 21.976, and 4
        // / 0.1365123417 ≈ 29.301.
        double[] coef30 = new double[3] { 3, 5, 4 }; // Входные данные
        EntireRationalFunction function30 = new EntireRationalFunction(coef30);
        double number30 = 0.1365123417;
        double[] coef40_true = new double[3] { 21.976035006364555, 36.62672501060759, 29.301380008486074 };

        // This is a constant polynomial 4 over the same divisor. Its expected 29.301... equals the
        // last entry of the previous expected array, since both are 4 divided by 0.1365123417.
        double[] coef11 = new double[1] { 4 };
        EntireRationalFunction function11 = new EntireRationalFunction(coef11);
        double number11 = 0.1365123417;
        double[] coef21 = new double[1] { 29.301380008486074 };

        // The zero polynomial is divided by a nonzero number, and the expected value is 0.0.
        double[] coef12 = new double[1];
        EntireRationalFunction function12 = new EntireRationalFunction(coef12);
        double number12 = 0.1365123417;
        double[] coef22 = new double[1];

        try
        {
            // There is no reversal here because scalar division keeps the coefficient order.
            EntireRationalFunction function_result = function10 / number10;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef20_true[i]) / coef20_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function, double number) in test #1 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function30 / number30;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef40_true[i]) / coef40_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function, double number) in test #2 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function11 / number11;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef21[i]) / coef21[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function, double number) in test #3 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function12 / number12;
            double[] coef_result = function_result.GetCoeffs();
            // As in the zero case above, dividing by the zero expected value gives NaN for an
            // exact zero result and infinity otherwise. Only an exact zero passes.
            for (int i = 0; i < coef_result.Length; i++)
                if (Math.Abs((coef_result[i] - coef22[i]) / coef22[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(EntireRationalFunction function, double number) in test #4 ({0})", new object[] { ex.Message }));
        }
        #endregion

        #region "FractionallyRationalFunction op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2)"
        // Case 1 for fractions: (function110/function120) ÷ (function130/function140). The
        // expected numerator is function110·function140, with 7 coefficients (degree 3+3). The
        // expected denominator is function120·function130, with 10 coefficients (degree 5+4).
        double[] coef110 = new double[4] { 4, 6, 2, 3 }; // Входные данные
        EntireRationalFunction function110 = new EntireRationalFunction(coef110);
        double[] coef120 = new double[6] { 11, 9, 7, 4, 4, 15 };
        EntireRationalFunction function120 = new EntireRationalFunction(coef120);
        double[] coef130 = new double[5] { 3, 12, 7, 4, 5 };
        EntireRationalFunction function130 = new EntireRationalFunction(coef130);
        double[] coef140 = new double[4] { 21, 7, 8, 3 };
        EntireRationalFunction function140 = new EntireRationalFunction(coef140);
        // This is stored highest power first. The constant term 4·21 = 84 is last, and the leading
        // term 3·3 = 9 is first. The expected values are the plain cross products, with no common
        // factor removed.
        double[] coef150_true = new double[7] { 9, 30, 55, 137, 116, 154, 84 };
        // The denominator product is also stored highest first. The constant 11·3 = 33 is last,
        // and the leading 15·5 = 75 is first.
        double[] coef160_true = new double[10] { 75, 80, 141, 259, 194, 200, 203, 206, 159, 33 };

        // Case 2 is ((2+3x)/1) ÷ (1/(5+7x+3x²)) = (2+3x)(5+7x+3x²)/1. That gives the numerator
        // 10+29x+27x²+9x³.
        double[] coef210 = new double[2] { 2, 3 }; // Входные данные
        EntireRationalFunction function210 = new EntireRationalFunction(coef210);
        double[] coef220 = new double[1] { 1 };
        EntireRationalFunction function220 = new EntireRationalFunction(coef220);
        double[] coef230 = new double[1] { 1 };
        EntireRationalFunction function230 = new EntireRationalFunction(coef230);
        double[] coef240 = new double[3] { 5, 7, 3 };
        EntireRationalFunction function240 = new EntireRationalFunction(coef240);
        // This is the numerator 10+29x+27x²+9x³, written highest power first.
        double[] coef250_true = new double[4] { 9, 27, 29, 10 };
        double[] coef260_true = new double[1] { 1 };

        // Case 3 is a zero numerator over a cubic, divided by 1 over another cubic. The numerator
        // of the result is expected to be a single zero coefficient.
        double[] coef30000 = new double[1];
        EntireRationalFunction function30000 = new EntireRationalFunction(coef30000);
        double[] coef31000 = new double[4] { 3.21551, 5.15672867, 5.7274576, 8.62351354 }; // Входные данные
        EntireRationalFunction function31000 = new EntireRationalFunction(coef31000);
        double[] coef31100 = new double[1] { 1 };
        EntireRationalFunction function31100 = new EntireRationalFunction(coef31100);
        double[] coef31200 = new double[4] { 3.1516721, 7.213616, 16.315616, 3.161361 };
        EntireRationalFunction function31200 = new EntireRationalFunction(coef31200);
        double[] coef31300_true = new double[1];
        double[] coef31400_true = new double[1];

        // Case 4 is (5/7) ÷ (−7/5) = 25/−49. The expected values keep the minus sign in the
        // denominator, so no sign normalisation is expected.
        double[] coef410 = new double[1] { 5 };
        EntireRationalFunction function410 = new EntireRationalFunction(coef410);
        double[] coef420 = new double[1] { 7 };
        EntireRationalFunction function420 = new EntireRationalFunction(coef420);
        double[] coef430 = new double[1] { -7 };
        EntireRationalFunction function430 = new EntireRationalFunction(coef430);
        double[] coef440 = new double[1] { 5 };
        EntireRationalFunction function440 = new EntireRationalFunction(coef440);
        double[] coef450_true = new double[1] { 25 };
        double[] coef460_true = new double[1] { -49 };

        // Case 5 is (5/7) ÷ (−5/7) = 35/−35. The expected result is not reduced to −1.
        double[] coef510 = new double[1] { 5 };
        EntireRationalFunction function510 = new EntireRationalFunction(coef510);
        double[] coef520 = new double[1] { 7 };
        EntireRationalFunction function520 = new EntireRationalFunction(coef520);
        double[] coef530 = new double[1] { -5 };
        EntireRationalFunction function530 = new EntireRationalFunction(coef530);
        double[] coef540 = new double[1] { 7 };
        EntireRationalFunction function540 = new EntireRationalFunction(coef540);
        double[] coef550_true = new double[1] { 35 };
        double[] coef560_true = new double[1] { -35 };
        try
        {
            // The expected values treat the first constructor argument as the numerator and the
            // second as the denominator.
            FractionallyRationalFunction function1000 = new FractionallyRationalFunction(function110, function120);
            FractionallyRationalFunction function1100 = new FractionallyRationalFunction(function130, function140);
            FractionallyRationalFunction result = function1000 / function1100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // i walks the expected array from its last index down to 0. The result is read at
            // Length−1−i, so the result's constant term meets the expected array's last entry. A
            // pair is checked only when both values exceed 1e-15 in magnitude, so zero
            // coefficients are skipped rather than used as a divisor.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef150_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef150_true[i]) / coef150_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            // The denominator check uses the same reversed pairing and the same 1e-15 guard as the
            // numerator.
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef160_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef160_true[i]) / coef160_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #1 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function2000 = new FractionallyRationalFunction(function210, function220);
            FractionallyRationalFunction function2100 = new FractionallyRationalFunction(function230, function240);
            FractionallyRationalFunction result = function2000 / function2100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // The numerator result [10, 29, 27, 9] is compared in reverse against [9, 27, 29, 10].
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef250_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef250_true[i]) / coef250_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            // The denominator is the constant 1·1, a single coefficient.
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef260_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef260_true[i]) / coef260_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #2 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function3000 = new FractionallyRationalFunction(function30000, function31000);
            FractionallyRationalFunction function3100 = new FractionallyRationalFunction(function31100, function31200);
            FractionallyRationalFunction result = function3000 / function3100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // Relative error cannot be taken against a zero expected value, so this check uses an
            // absolute difference of 1e-15. Only the numerator is checked in this case. Because
            // the expected array has one element, a longer result would raise an index error,
            // which is logged as a failure.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i] - coef31300_true[i]) > 1e-15)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #3 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function4000 = new FractionallyRationalFunction(function410, function420);
            FractionallyRationalFunction function4100 = new FractionallyRationalFunction(function430, function440);
            FractionallyRationalFunction result = function4000 / function4100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // A pass means the numerator is 25 and the denominator is −49, each within the
            // tolerance.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef450_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef450_true[i]) / coef450_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef460_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef460_true[i]) / coef460_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #4 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function5000 = new FractionallyRationalFunction(function510, function520);
            FractionallyRationalFunction function5100 = new FractionallyRationalFunction(function530, function540);
            FractionallyRationalFunction result = function5000 / function5100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // This case checks 35 over −35 with the same reversed, guarded comparison.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef550_true[i]) > 1e-15)
                    if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef550_true[i]) / coef550_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef560_true[i]) > 1e-15)
                    if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef560_true[i]) / coef560_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Division(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #5 ({0})", new object[] { ex.Message }));
        }
        #endregion

        // The return value is always 3, the number of overloads covered. Failures are reported
        // only through the list.
        return (3);
    }
    // ----------------------------------------------------------------------------------------
    public static int testop_Multiply(ref List<string> autoTestResult)
    {
        // The multiplication marker goes first, then one line per failing case.
        autoTestResult.Add("op_Multiply test called");

        // The two overloads are entire by entire and fraction by fraction. The method returns 2 to
        // match.
        autoTestResult.Add("op_Multiply 2 overloads");
        // This is the same percentage tolerance as for division, a relative error of 1e-7.
        double percent = 0.00001;

        #region "EntireRationalFunction op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2)"
        // Case 1 multiplies degree 4 by degree 2, giving 7 coefficients. The expected array is in
        // the same order as the result. Its first entry is 6.215515·4.5136116 ≈ 28.0544, and its
        // last is 1.1562361·3.51616616 ≈ 4.0655.
        double[] coef41 = new double[5] { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 }; // Входные данные
        EntireRationalFunction function41 = new EntireRationalFunction(coef41);
        double[] coef31 = new double[3] { 4.5136116, 4.161631261, 3.51616616 }; // Входные данные
        EntireRationalFunction function31 = new EntireRationalFunction(coef31);
        double[] coef21_true = new double[7] { 28.054420603974, 41.73731444856497, 52.35591831831839, 55.94971638661015, 44.277853128930786, 27.368623876321752, 4.065518247790377 }; // Результат
        // Case 2: (3+5x+4x²)(3+2x) = 9+21x+22x²+8x³, which matches the expected array index for
        // index.
        double[] coef = new double[3] { 3, 5, 4 };
        EntireRationalFunction function = new EntireRationalFunction(coef);
        double[] coef1 = new double[2] { 3, 2 };
        EntireRationalFunction function1 = new EntireRationalFunction(coef1);
        double[] coef2_true = new double[4] { 9, 21, 22, 8};
        // Case 3 is the constant product 4·2 = 8.
        double[] coef2 = new double[1] { 4 };
        EntireRationalFunction function2 = new EntireRationalFunction(coef2);
        double[] coef3 = new double[1] { 2 };
        EntireRationalFunction function3 = new EntireRationalFunction(coef3);
        double[] coef4_true = new double[1] { 8 };
        // Case 4 is 0·0. The expected value is also zero, and the guard in the check keeps it from
        // being used as a divisor.
        double[] coef4 = new double[1] { 0 };
        EntireRationalFunction function4 = new EntireRationalFunction(coef4);
        double[] coef5 = new double[1] { 0 };
        EntireRationalFunction function5 = new EntireRationalFunction(coef5);
        double[] coef6_true = new double[1] { 0 };
        // Case 5 scales by the constant 6.215515. Every coefficient is multiplied by it, for
        // example 6.215515·6.215515 ≈ 38.6326.
        double[] coef6 = new double[5] { 6.215515, 3.5161716, 3.515616, 6.4151677, 1.1562361 }; // Входные данные
        EntireRationalFunction function6 = new EntireRationalFunction(coef6);
        double[] coef7 = new double[1] { 6.215515 };
        EntireRationalFunction function7 = new EntireRationalFunction(coef7);
        double[] coef8_true = new double[5] { 38.632626715225, 21.854817322374, 21.85136398224, 39.873571066865495, 7.1866028230915 };

        try
        {
            EntireRationalFunction function_result = function41 * function31;
            double[] coef_result = function_result.GetCoeffs();
            // In these checks the result and expected arrays share index i, with no reversal. A
            // pair is compared only when both magnitudes exceed 1e-15. Because && stops at the
            // first false test, a zero result coefficient skips the check without reading the
            // expected array.
            for (int i = coef_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_result[i]) > 1e-15 && Math.Abs(coef21_true[i]) > 1e-15)
                    if (Math.Abs((coef_result[i] - coef21_true[i]) / coef21_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2) in test #1 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function * function1;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = coef_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_result[i]) > 1e-15 && Math.Abs(coef2_true[i]) > 1e-15)
                    if (Math.Abs((coef_result[i] - coef2_true[i]) / coef2_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2) in test #2 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function2 * function3;
            double[] coef_result = function_result.GetCoeffs();
            for (int i = coef_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_result[i]) > 1e-15 && Math.Abs(coef4_true[i]) > 1e-15)
                    if (Math.Abs((coef_result[i] - coef4_true[i]) / coef4_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2) in test #3 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function4 * function5;
            double[] coef_result = function_result.GetCoeffs();
            // Every coefficient of the zero product fails the first guard test, so this case
            // passes as long as the multiplication itself does not throw and returns only
            // near-zero values.
            for (int i = coef_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_result[i]) > 1e-15 && Math.Abs(coef6_true[i]) > 1e-15)
                    if (Math.Abs((coef_result[i] - coef6_true[i]) / coef6_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2) in test #4 ({0})", new object[] { ex.Message }));
        }
        try
        {
            EntireRationalFunction function_result = function6 * function7;
            double[] coef_result = function_result.GetCoeffs();
            // All five scaled coefficients are compared relative to the expected products.
            for (int i = coef_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_result[i]) > 1e-15 && Math.Abs(coef8_true[i]) > 1e-15)
                    if (Math.Abs((coef_result[i] - coef8_true[i]) / coef8_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(EntireRationalFunction function1, EntireRationalFunction function2) in test #5 ({0})", new object[] { ex.Message }));
        }
        #endregion

        #region "FractionallyRationalFunction op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2)"
        // Case 1 for fractions: numerator function110·function130 has degree 3+4, so 8
        // coefficients. Denominator function120·function140 has degree 5+3, so 9 coefficients.
        // Both are stored highest power first.
        double[] coef110 = new double[4] {4, 6, 2, 3 }; // Входные данные
        EntireRationalFunction function110 = new EntireRationalFunction(coef110);
        double[] coef120 = new double[6] {11, 9, 7, 4, 4, 15 };
        EntireRationalFunction function120 = new EntireRationalFunction(coef120);
        double[] coef130 = new double[5] {3, 12, 7, 4, 5 };
        EntireRationalFunction function130 = new EntireRationalFunction(coef130);
        double[] coef140 = new double[4] {21, 7, 8, 3 };
        EntireRationalFunction function140 = new EntireRationalFunction(coef140);
        // The numerator's constant term 4·3 = 12 is last here, and its leading term 3·5 = 15 is
        // first.
        double[] coef150_true = new double[8] { 15, 22, 59, 94, 91, 106, 66, 12 };
        // The denominator's constant term 11·21 = 231 is last, and its leading term 15·3 = 45 is
        // first.
        double[] coef160_true = new double[9] { 45, 132, 149, 396, 195, 238, 298, 266, 231 };

        // Case 2: ((2+3x)/1)·(1/(5+7x+3x²)) = (2+3x)/(5+7x+3x²). Both expected arrays are the
        // operands' own coefficients, reversed to highest power first.
        double[] coef210 = new double[2] {2, 3}; // Входные данные
        EntireRationalFunction function210 = new EntireRationalFunction(coef210);
        double[] coef220 = new double[1] { 1 };
        EntireRationalFunction function220 = new EntireRationalFunction(coef220);
        double[] coef230 = new double[1] { 1 };
        EntireRationalFunction function230 = new EntireRationalFunction(coef230);
        double[] coef240 = new double[3] { 5, 7, 3    };
        EntireRationalFunction function240 = new EntireRationalFunction(coef240);
        double[] coef250_true = new double[2] { 3, 2 };
        double[] coef260_true = new double[3] { 3, 7, 5 };

        // Case 3: a zero numerator times anything leaves a zero numerator, checked with the
        // absolute tolerance.
        double[] coef30000 = new double[1];
        EntireRationalFunction function30000 = new EntireRationalFunction(coef30000);
        double[] coef31000 = new double[4] { 3.21551, 5.15672867, 5.7274576, 8.62351354 }; // Входные данные
        EntireRationalFunction function31000 = new EntireRationalFunction(coef31000);
        double[] coef31100 = new double[1] { 1 };
        EntireRationalFunction function31100 = new EntireRationalFunction(coef31100);
        double[] coef31200 = new double[4] { 3.1516721, 7.213616, 16.315616, 3.161361 };
        EntireRationalFunction function31200 = new EntireRationalFunction(coef31200);
        double[] coef31300_true = new double[1];
        double[] coef31400_true = new double[1];

        // Case 4 is (5/7)·(−7/5) = −35/35. The minus sign is expected in the numerator and the
        // result is not reduced.
        double[] coef410 = new double[1] { 5 };
        EntireRationalFunction function410 = new EntireRationalFunction(coef410);
        double[] coef420 = new double[1] { 7 };
        EntireRationalFunction function420 = new EntireRationalFunction(coef420);
        double[] coef430 = new double[1] { -7 };
        EntireRationalFunction function430 = new EntireRationalFunction(coef430);
        double[] coef440 = new double[1] { 5 };
        EntireRationalFunction function440 = new EntireRationalFunction(coef440);
        double[] coef450_true = new double[1] { -35 };
        double[] coef460_true = new double[1] { 35 };

        // Case 5 is (5/7)·(−5/7) = −25/49.
        double[] coef510 = new double[1] { 5 };
        EntireRationalFunction function510 = new EntireRationalFunction(coef510);
        double[] coef520 = new double[1] { 7 };
        EntireRationalFunction function520 = new EntireRationalFunction(coef520);
        double[] coef530 = new double[1] { -5 };
        EntireRationalFunction function530 = new EntireRationalFunction(coef530);
        double[] coef540 = new double[1] { 7 };
        EntireRationalFunction function540 = new EntireRationalFunction(coef540);
        double[] coef550_true = new double[1] { -25 };
        double[] coef560_true = new double[1] { 49 };

        try
        {
            FractionallyRationalFunction function1000 = new FractionallyRationalFunction(function110, function120);
            FractionallyRationalFunction function1100 = new FractionallyRationalFunction(function130, function140);
            FractionallyRationalFunction result = function1000 * function1100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // This uses the same reversed pairing and 1e-15 guard as the fraction division checks.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef150_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef150_true[i]) / coef150_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef160_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef160_true[i]) / coef160_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #1 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function2000 = new FractionallyRationalFunction(function210, function220);
            FractionallyRationalFunction function2100 = new FractionallyRationalFunction(function230, function240);
            // The expected numerator is 2+3x, stored as [3, 2]. The expected denominator is
            // 5+7x+3x², stored as [3, 7, 5].
            FractionallyRationalFunction result = function2000 * function2100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef250_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef250_true[i]) / coef250_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef260_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef260_true[i]) / coef260_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #2 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function3000 = new FractionallyRationalFunction(function30000, function31000);
            FractionallyRationalFunction function3100 = new FractionallyRationalFunction(function31100, function31200);
            FractionallyRationalFunction result = function3000 * function3100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // The numerator is compared against a single zero using an absolute difference,
            // because a relative error against zero has no finite value.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i] - coef31300_true[i]) > 1e-15)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #3 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function4000 = new FractionallyRationalFunction(function410, function420);
            FractionallyRationalFunction function4100 = new FractionallyRationalFunction(function430, function440);
            FractionallyRationalFunction result = function4000 * function4100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // A pass means the numerator is −35 and the denominator is 35, each within the
            // tolerance.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef450_true[i]) > 1e-15)
                if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef450_true[i]) / coef450_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef460_true[i]) > 1e-15)
                if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef460_true[i]) / coef460_true[i]) * 100 > percent)
                    throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #4 ({0})", new object[] { ex.Message }));
        }
        try
        {
            FractionallyRationalFunction function5000 = new FractionallyRationalFunction(function510, function520);
            FractionallyRationalFunction function5100 = new FractionallyRationalFunction(function530, function540);
            FractionallyRationalFunction result = function5000 * function5100;
            double[] coef_num_result = result.Numerator.GetCoeffs();
            double[] coef_den_result = result.Denominator.GetCoeffs();
            // This checks a numerator of −25 and a denominator of 49 with the same reversed
            // comparison.
            for (int i = coef_num_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_num_result[coef_num_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef550_true[i]) > 1e-15)
                    if (Math.Abs((coef_num_result[coef_num_result.Length - 1 - i] - coef550_true[i]) / coef550_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
            for (int i = coef_den_result.Length - 1; i >= 0; i--)
                if (Math.Abs(coef_den_result[coef_den_result.Length - 1 - i]) > 1e-15 && Math.Abs(coef560_true[i]) > 1e-15)
                    if (Math.Abs((coef_den_result[coef_den_result.Length - 1 - i] - coef560_true[i]) / coef560_true[i]) * 100 > percent)
                        throw new Exception("Error in calculations!");
        }
        catch (Exception ex)
        {
            autoTestResult.Add(String.Format("op_Multiply(FractionallyRationalFunction function1, FractionallyRationalFunction function2) in test #5 ({0})", new object[] { ex.Message }));
        }
        #endregion

        // The return value is always 2, the number of overloads covered, whether or not any case
        // failed.
        return (2);
    }
    // ----------------------------------------------------------------------------------------
}
}

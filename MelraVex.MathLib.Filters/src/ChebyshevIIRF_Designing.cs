using System;
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Класс, реализующий методы проектирования полиномиальных фильтров Чебышёва.
    /// </summary>
    public static class ChebyshevIIRF_Designing
    {
        #region Свойства аналогового прототипа

        /// <summary>
        /// Возвращает значение квадрата АЧХ прототипа полиномиального фильтра Чебышёва.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="x">Значения аргумента АЧХ.</param>
        /// <returns>Значение квадрата АЧХ прототипа.</returns>
        public static double Prototype_SqrAFC_Value(int kind, int n, double epsilon, double x)
        {
            // Kind 1 is first-kind Chebyshev and kind 2 is second-kind. The sign of x does not
            // matter because the squared response is even in x.
            if (kind != 1 && kind != 2 || n < 1 || epsilon <= 0) throw new Exception("Недопустимые значения параметров!");
            if (x < 0) x = -x;
            // The second kind uses T_n(1/x). At x = 0 the response is exactly 1, so it returns
            // early instead of dividing by zero.
            if (kind == 2)
            {
                if (x == 0) return 1;
                x = 1.0 / x;
            }
            double d;
            // This evaluates T_n(x) as cos(n·acos x) inside [-1, 1] and as cosh(n·acosh x) outside
            // it. The acosh is written as log(x + sqrt(x²-1)), which is real only for x ≥ 1.
            if (x <= 1.0) d = Math.Cos(n * Math.Acos(x));
            else d = Math.Cosh(n * Math.Log(x + Math.Sqrt(x * x - 1)));
            d *= epsilon;
            // This gives 1/(1+ε²T²). For example, with ε = 0.5 and T = 1 the result is 0.8.
            d = 1.0 / (1.0 + d * d);
            // The second kind takes the complement 1 − 1/(1+ε²T²) of the same expression.
            if (kind == 2) d = 1.0 - d;
            return d;
        }

        /// <summary>
        /// Возвращает значение АЧХ прототипа полиномиального фильтра Чебышёва.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="x">Значения аргумента АЧХ.</param>
        /// <returns>Значение АЧХ прототипа.</returns>
        public static double Prototype_AFC_Value(int kind, int n, double epsilon, double x)
        {
            return Math.Sqrt(Prototype_SqrAFC_Value(kind, n, epsilon, x));
        }

        /// <summary>
        /// Преобразует значение эпсилон фильтра в соотвествующее значение колебания его АЧХ.
        /// </summary>
        /// <param name="epsilon">Эпсилон фильтра.</param>
        /// <returns>Значение колебания АЧХ фильтра.</returns>
        public static double Prototype_SqrAFC_EpsilonToRippleSwing(double epsilon)
        {
            // This is the ripple swing of the squared response: ε = 1 gives 0.5.
            return 1.0 - 1.0 / (1.0 + epsilon * epsilon);
        }

        /// <summary>
        /// Преобразует значение эпсилон фильтра в соотвествующее значение колебания его АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="epsilon">Эпсилон фильтра.</param>
        /// <returns>Значение колебания АЧХ фильтра.</returns>
        public static double Prototype_AFC_EpsilonToRippleSwing(int kind, double epsilon)
        {
            if (kind != 1 && kind != 2) throw new Exception("Недопустимые значения параметров!");
            // For the first kind the swing is 1 − 1/sqrt(1+ε²), so ε = 1 gives about 0.293. For
            // the second kind it is sqrt(ε²/(1+ε²)), which is about 0.707 for ε = 1.
            if (kind == 1)
                return 1.0 - 1.0 / Math.Sqrt(1.0 + epsilon * epsilon);
            else
                return Math.Sqrt(1.0 - 1.0 / (1.0 + epsilon * epsilon));
        }

        /// <summary>
        /// Преобразует значение эпсилон фильтра в соотвествующее значение колебания его АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="countOfPasses">Количество проходов (cout_of_passes > 0).</param>
        /// <param name="epsilon">Эпсилон фильтра (epsilon > 0).</param>
        /// <returns>Значение колебания АЧХ фильтра.</returns>
        public static double Prototype_AFC_EpsilonToRippleSwing(int kind, int countOfPasses, double epsilon)
        {
            if ((kind != 1 && kind != 2) || countOfPasses < 1) throw new Exception("Недопустимые значения параметров!");
            // Cascading countOfPasses identical passes raises the single-pass gain to that power,
            // hence the exponent 0.5·passes. With ε = 1 and 2 passes, the first kind gives 0.5.
            if (kind == 1)
                return 1.0 - 1.0 / Math.Pow(1.0 + epsilon * epsilon, 0.5 * countOfPasses);
            else
                return Math.Pow(1.0 - 1.0 / (1.0 + epsilon * epsilon), 0.5 * countOfPasses);
        }

        /// <summary>
        /// Преобразует значение колебания АЧХ фильтра в соотвествующее значение эпсилон.
        /// </summary>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра.</param>
        /// <returns>Эпсилон фильтра.</returns>
        public static double Prototype_SqrAFC_RippleSwingToEpsilon(double rippleSwing)
        {
            if (rippleSwing < 0) throw new Exception("Недопустимые значения параметров!");
            // This is the inverse of Prototype_SqrAFC_EpsilonToRippleSwing. It needs rippleSwing <
            // 1, otherwise the square root sees a value that is not positive.
            return Math.Sqrt(1.0 / (1.0 - rippleSwing) - 1.0);
        }

        /// <summary>
        /// Преобразует значение колебания АЧХ фильтра в соотвествующее значение эпсилон.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 <= rippleSwing < 1).</param>
        /// <returns>Эпсилон фильтра.</returns>
        public static double Prototype_AFC_RippleSwingToEpsilon(int kind, double rippleSwing)
        {
            if ((kind != 1 && kind != 2) || rippleSwing < 0) throw new Exception("Недопустимые значения параметров!");
            if (kind == 1)
                return Math.Sqrt(1.0 / ((1.0 - rippleSwing) * (1.0 - rippleSwing)) - 1.0);
            else
                return Math.Sqrt(1.0 / (1.0 - rippleSwing * rippleSwing) - 1.0);
        }

        /// <summary>
        /// Преобразует значение колебания АЧХ фильтра в соотвествующее значение эпсилон.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="countOfPasses">Количество проходов (cout_of_passes > 0).</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 <= rippleSwing < 1).</param>
        /// <returns>Эпсилон фильтра.</returns>
        public static double Prototype_AFC_RippleSwingToEpsilon
           (int kind, int countOfPasses, double rippleSwing)
        {
            if ((kind != 1 && kind != 2) || countOfPasses < 1 || rippleSwing < 0)
                throw new Exception("Недопустимые значения параметров!");
            // This is the inverse of the multi-pass conversion above. For example, kind 1 with
            // swing 0.5 and 2 passes gives sqrt(0.5^-1 − 1) = 1.
            if (kind == 1)
                return Math.Sqrt(Math.Pow(1.0 - rippleSwing, -2.0 / countOfPasses) - 1.0);
            else
                return Math.Sqrt(1.0 / (1.0 - Math.Pow(rippleSwing, 2.0 / countOfPasses)) - 1.0);
        }

        /// <summary>
        /// Возвращает значения аргументов АЧХ аналогового прототипа полиномиального фильтра Чебышёва, соответствующие пикам колебаний.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="args">Массив, в который будут записаны значения аргументов АЧХ.</param>
        /// <returns>Количество полученных значений аргумента АЧХ.</returns>
        public static int Prototype_AFC_RippleArgMax(int kind, int n, double epsilon, double[] args)
        {
            if ((kind != 1 && kind != 2) || n < 1 || epsilon <= 0 || args == null) throw new Exception("Недопустимые значения параметров!");
            int argsNumber = args.Length;
            // This is the count of interior peaks where |T_n| reaches its extreme. Kind 1 gives
            // (n+1)/2 of them and kind 2 gives (n−1)/2, using integer halving.
            int num = ((kind == 1 ? n + 1 : n - 1) >> 1);
            if (argsNumber < num) throw new Exception("Длина массива аргументов слишком мала!");
            double d = Math.PI;
            if (kind == 1)
            {
                for (int i = 0; i < num; i++)
                    args[num - i - 1] = Math.Cos(d * (i + 0.5) / n);
                // For odd n the smallest peak is at x = 0. It is written exactly so that rounding
                // in cos(π/2) does not leave a tiny residue.
                if ((n & 1) == 1) args[0] = 0;
            }
            else
            {
                for (int i = 0; i < num; i++)
                    args[i] = 1.0 / Math.Cos(d * (i + 1.0) / n);
            }
            return num;
        }

        /// <summary>
        /// Возвращает значения аргументов АЧХ аналогового прототипа полиномиального фильтра Чебышёва, соответствующие пикам колебаний.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="args">Массив, в который будут записаны значения аргументов АЧХ.</param>
        /// <returns>Количество полученных значений аргумента АЧХ.</returns>
        public static int Prototype_AFC_RippleArgMin(int kind, int n, double epsilon, double[] args)
        {
            if ((kind != 1 && kind != 2) || n < 1 || epsilon <= 0 || args == null) throw new Exception("Недопустимые значения параметров!");
            int argsNumber = args.Length;
            int num = (n >> 1);
            if (argsNumber < num) throw new Exception("Длина массива аргументов слишком мала!");
            double d = Math.PI;
            if (kind == 1)
            {
                for (int i = 0; i < num; i++)
                    args[num - i - 1] = Math.Cos(d * (i + 1.0) / n);
                // For even n the first zero of T_n is at x = 0, so that slot is set to exactly 0.
                if ((n & 1) == 0) args[0] = 0;
            }
            else
            {
                for (int i = 0; i < num; i++)
                    args[i] = 1.0 / Math.Cos(d * (i + 0.5) / n);
            }
            return num;
        }

        /// <summary>
        /// Возвращает значения аргументов квадрата АЧХ полиномиального фильтра Чебышёва по заданному уровню квадрата АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="level">Уровень квадрата АЧХ.</param>
        /// <param name="args">Массив, в который будут записаны значения аргументов АЧХ.</param>
        /// <returns>Количество полученных значений аргументов квадрата АЧХ.</returns>
        public static int Prototype_SqrAFC_Args(int kind, int n, double epsilon, double level, double[] args)
        {
            if ((kind != 1 && kind != 2) || n < 1 || epsilon <= 0 || args == null)
                throw new Exception("Недопустимые значения параметров!");
            // Levels outside [0, 1] have no solution, and the result is 0. Level 0 is also
            // unreachable for kind 1, and for kind 2 when n is 1.
            if (level < 0 || level > 1 || (level == 0 && (kind == 1 || n == 1)))
                return 0;
            int argsNumber = args.Length;
            if (kind == 2 && level == 0)
            {
                return Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
            }
            else if (level == 1)
            {
                if (kind == 1)
                    return Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                else
                {
                    if (argsNumber < 1) throw new Exception("Длина массива аргументов слишком мала!");
                    args[0] = 0;
                    return 1;
                }
            }
            double t;
            // The value t is T_n² solved from the requested level. When 0 < t < 1 every crossing
            // lies inside [-1, 1], and there are n of them.
            if (kind == 1)
                t = (1.0 - level) / (epsilon * epsilon * level);
            else
                t = level / (epsilon * epsilon * (1.0 - level));
            if (t == 0)
            {
                if (kind == 1)
                    return Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                else
                {
                    if (argsNumber < 1) throw new Exception("Длина массива аргументов слишком мала!");
                    args[0] = 0;
                    return 1;
                }
            }
            else if (t < 1.0)
            {
                double p = Math.PI;
                if (argsNumber < n) throw new Exception("Длина массива аргументов слишком мала!");
                int sign;
                int i, j, k;
                double theta;
                for (i = 0; i < n; i++)
                {
                    // The index i walks through the n roots of T_n(x) = ±sqrt(t). Bit pairs of i
                    // choose the branch sign k, the sign of sqrt(t), and the full turn j, so the
                    // values are produced in order.
                    j = (i + 2) >> 2;
                    k = ((i & 3) > 1 ? -1 : 1);
                    sign = (((i + 1) & 3) > 1 ? -1 : 1);
                    theta = 2.0 * p * j + k * Math.Acos(sign * Math.Sqrt(t));
                    theta = Math.Cos(theta / n);
                    // Kind 1 stores the values reversed so they ascend, and kind 2 stores their
                    // reciprocals. In both cases index 0 holds the smallest argument.
                    if (kind == 1) args[n - i - 1] = theta;
                    else args[i] = (1.0 / theta);
                }
                return n;
            }
            else if (t == 1.0)
            {
                if (kind == 1)
                {
                    // When t = 1 the level touches the valleys or peaks exactly, and x = 1 is
                    // appended as an extra crossing. The array must hold one more slot than the
                    // extrema count.
                    int num = Prototype_AFC_RippleArgMin(kind, n, epsilon, args);
                    if (argsNumber <= num) throw new Exception("Длина массива аргументов слишком мала!");
                    args[num] = 1;
                    return num + 1;
                }
                else
                {
                    int num = Prototype_AFC_RippleArgMax(kind, n, epsilon, args);
                    if (argsNumber <= num) throw new Exception("Длина массива аргументов слишком мала!");
                    // This shifts the kind-2 results up by one so that argument 1 stays first and
                    // the order stays ascending.
                    for (int i = num; i > 0; i--) args[i] = args[i - 1];
                    args[0] = 1;
                    return num + 1;
                }
            }
            else
            {
                if (argsNumber < 1) throw new Exception("Длина массива аргументов слишком мала!");
                // When t > 1 the only crossing is outside the band, and it is found with
                // acosh(sqrt t)/n written through a logarithm.
                double theta = Math.Cosh((Math.Log(Math.Sqrt(t) + Math.Sqrt(t - 1)) / n));
                if (kind == 1) args[0] = theta;
                else args[0] = 1.0 / theta;
                return 1;
            }
        }

        /// <summary>
        /// Возвращает значения аргументов АЧХ полиномиального фильтра Чебышёва по заданному уровню АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="level">Уровень АЧХ.</param>
        /// <param name="args">Массив, в который будут записаны значения аргументов АЧХ.</param>
        /// <returns>Количество полученных значений аргументов АЧХ.</returns>
        public static int Prototype_AFC_Args(int kind, int n, double epsilon, double level, double[] args)
        {
            return Prototype_SqrAFC_Args(kind, n, epsilon, level * level, args);
        }

        /// <summary>
        /// Возвращает значение аргумента квадрата АЧХ полиномиального фильтра Чебышёва по заданному уровню квадрата АЧХ (минимальный положительный аргумент).
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="level">Уровень квадрата АЧХ.</param>
        /// <returns>Минимальный положительный аргумент квадрата АЧХ с заданным уровнем.</returns>
        public static double Prototype_SqrAFC_Arg(int kind, int n, double epsilon, double level)
        {
            double retval;
            // The array holds n values, which covers the largest count returned when 0 < t < 1. If
            // the result count is 0, the array index below is out of range.
            double[] args = new double[n];
            int num = Prototype_SqrAFC_Args(kind, n, epsilon, level, args);
            // The smallest positive argument is the last element for kind 1 and the first element
            // for kind 2.
            if (kind == 1)
                retval = args[num - 1];
            else
                retval = args[0];
            return retval;
        }

        /// <summary>
        /// Возвращает значение аргумента АЧХ полиномиального фильтра Чебышёва по заданному уровню АЧХ (минимальный положительный аргумент).
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра (n > 0).</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания (epsilon > 0).</param>
        /// <param name="level">Уровень АЧХ.</param>
        /// <returns>Минимальный положительный аргумент АЧХ с заданным уровнем.</returns>
        public static double Prototype_AFC_Arg(int kind, int n, double epsilon, double level)
        {
            double retval;
            double[] args = new double[n];
            int num = Prototype_SqrAFC_Args(kind, n, epsilon, level * level, args);
            if (kind == 1)
                retval = args[num - 1];
            else
                retval = args[0];
            return retval;
        }

        /// <summary>
        /// Возвращает полюсы аналогового прототипа полиномиального фильтра Чебышёва 1-го рода.
        /// </summary>
        /// <param name="n">Порядок фильтра.</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания.</param>
        /// <param name="polesRe">Массив, в который будут записаны вещественные части полюсов.</param>
        /// <param name="polesIm">Массив, в который будут записаны мнимые части полюсов.</param>
        public static void Prototype_FirstKind_Poles(int n, double epsilon, double[] polesRe, double[] polesIm)
        {
            if (n < 1 || epsilon <= 0 || polesRe == null || polesIm == null) throw new Exception("Недопустимые значения параметров!");
            if (polesRe.Length < n || polesIm.Length < n)
                throw new Exception("Длины некоторых массивов слишком малы!");
            // t = ((1+sqrt(1+ε²))/ε)^(1/n). Then a and b equal sinh and cosh of asinh(1/ε)/n,
            // which set the ellipse the poles lie on.
            double t = Math.Pow((1.0 + Math.Sqrt(1.0 + epsilon * epsilon)) / epsilon, 1.0 / n);
            double a = 0.5 * (t - 1.0 / t);
            double b = 0.5 * (t + 1.0 / t);
            double p = Math.PI;
            double theta;
            for (int i = 0; i < n; i++)
            {
                theta = p * (i + 0.5) / n;
                // The poles sit at angles (i+0.5)π/n with a negative real part, so the prototype
                // is stable.
                polesRe[i] = -a * Math.Sin(theta);
                polesIm[i] = b * Math.Cos(theta);
            }
        }

        /// <summary>
        /// Возвращает полюсы и нули аналогового прототипа полиномиального фильтра Чебышёва 2-го рода.
        /// </summary>
        /// <param name="n">Порядок фильра.</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания.</param>
        /// <param name="polesRe">Массив, в который будут записаны вещественные части полюсов.</param>
        /// <param name="polesIm">Массив, в который будут записаны мнимые части полюсов.</param>
        /// <param name="zeroesIm">Массив, в который будут записаны мнимые части нулей.</param>
        public static void Prototype_SecondKind_PolesAndZeroes(int n, double epsilon, double[] polesRe, double[] polesIm, double[] zeroesIm)
        {
            if (n < 1 || epsilon <= 0 || polesRe == null || polesIm == null || zeroesIm == null)
                throw new Exception("Недопустимые значения параметров!");
            if (polesRe.Length < n || polesIm.Length < n || zeroesIm.Length < n)
                throw new Exception("Длины некоторых массивов слишком малы!");
            double t = Math.Pow((1.0 + Math.Sqrt(1.0 + epsilon * epsilon)) / epsilon, 1.0 / n);
            double a = 0.5 * (t - 1.0 / t);
            double b = 0.5 * (t + 1.0 / t);
            double p = Math.PI;
            double re, im, re2, d, theta, cos;
            int m = 0;
            for (int i = 0; i < n; i++)
            {
                theta = p * (i + 0.5) / n;
                cos = Math.Cos(theta);
                re = -a * Math.Sin(theta);
                im = b * cos;
                d = re * re + im * im;
                // Second-kind poles are the reciprocals of the first-kind poles, taken here as the
                // complex conjugate divided by the squared modulus.
                polesRe[i] = re / d;
                polesIm[i] = -im / d;
                // The zeros are 1/cos(θ). For odd n the middle angle has cos = 0, and that index
                // is skipped, leaving n−1 zeros when n is odd.
                if (2 * i + 1 != n)
                {
                    zeroesIm[m] = 1.0 / cos;
                    m++;
                }
            }
        }

        /// <summary>
        /// Возвращает передаточную функцию прототипа.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="n">Порядок фильтра.</param>
        /// <param name="epsilon">Максимальное отклонение АЧХ от единицы в полосе пропускания.</param>
        /// <returns>Передаточная функция прототипа.</returns>
        public static FractionallyRationalFunction Prototype_TransferFunction(int kind, int n, double epsilon)
        {
            if ((kind != 1 && kind != 2) || n < 1 || epsilon <= 0)
                throw new Exception("Недопустимые значения параметров!");
            double t = Math.Pow((1.0 + Math.Sqrt(1.0 + epsilon * epsilon)) / epsilon, 1.0 / n);
            double a = 0.5 * (t - 1.0 / t);
            double b = 0.5 * (t + 1.0 / t);
            double p = Math.PI;
            EntireRationalFunction p1 = (EntireRationalFunction)1.0, p2 = (EntireRationalFunction)1.0, zeroes = new EntireRationalFunction();
            EntireRationalFunction poles = new EntireRationalFunction(new double[3] { 0, 0, 1 });
            double theta, sin, cos, re, im, d;
            // Each iteration adds one conjugate pole pair as the quadratic s² − 2·Re·s + |p|². For
            // odd n the remaining real pole is added after the loop.
            for (int i = 0; i < (n >> 1); i++)
            {
                theta = p * (i + 0.5) / n;
                cos = Math.Cos(theta);
                sin = -a * Math.Sin(theta);
                im = b * cos;
                d = sin * sin + im * im;
                if (kind == 1)
                {
                    poles[0] = d;
                    poles[1] = -2.0 * sin;
                    p2 *= poles;
                }
                else
                {
                    // Kind 2 contributes a conjugate zero pair s² + 1/cos² and the reciprocal pole
                    // quadratic, which is normalized by d.
                    zeroes[0] = 1.0 / (cos * cos);
                    zeroes[2] = 1.0;
                    p1 *= zeroes;
                    poles[0] = 1.0 / d;
                    poles[1] = -2.0 * sin / d;
                    p2 *= poles;
                }
            }
            if ((n & 1) == 1)
            {
                // The real pole of odd order is −a for kind 1 and −1/a for kind 2.
                if (kind == 2) a = 1.0 / a;
                poles = new EntireRationalFunction(new double[2] { a, 1.0 });
                p2 *= poles;
            }
            // Normalizing both polynomials to a constant term of 1 makes the DC gain exactly 1.
            p1 /= p1[0];
            p2 /= p2[0];
            // An even-order first-kind filter has a DC gain that sits at the ripple bottom,
            // 1/sqrt(1+ε²), so it is scaled down to match.
            if (kind == 1 && (n & 1) == 0) p1 /= Math.Sqrt(1.0 + epsilon * epsilon);
            return new FractionallyRationalFunction(p1, p2);
        }

        #endregion

        #region Проектирование в общем случае

        /// <summary>
        /// Возвращает z-преобразование передаточной функции полиномиального ЦФ Чебышёва.
        /// </summary>
        /// <param name="filterParams">Структура параметров полиномиального ЦФ Чебышёва.</param>
        /// <returns>Передаточная функция ЦФ в виде дробно-рациональной функции в z-области.</returns>
        public static FractionallyRationalFunction ZTransform(ChebyshevIIRF_Params filterParams)
        {
            // Получаем передаточную функцию прототипа
            FractionallyRationalFunction protoFunc = Prototype_TransferFunction(filterParams.Kind, filterParams.N, filterParams.Epsilon);
            // Делаем z-преобразование
            return Filter_Designing.PrototypeToZTramsform(protoFunc, filterParams.Type, filterParams.Alpha, filterParams.Gamma);
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 0 - фильтр НЧ;
        /// type = 1 - фильтр ВЧ.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для ВЧ фильтра - четное. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequency">Частота среза (0 < cutoffFrequency < 0.5 * samplingRate).
        /// Для фильтра НЧ частота среза соответствует верхней границе полосы пропускания. Для фильтра ВЧ - нижней.</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Структура параметров ЦФ.</returns>
        public static ChebyshevIIRF_Params GetParams_1
            (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain)
        {
            if ((kind != 1 && kind != 2) || (type != FilterType.LF && type != FilterType.HF) || order < 1 || countOfPasses < 1 || rippleSwing <= 0 || rippleSwing >= 1 || samplingRate <= 0 || cutoffFrequency <= 0 || cutoffFrequency >= 0.5 * samplingRate || cutoffGain <= 0 || cutoffGain >= 1)
                throw new Exception("Недопустимые значения параметров!");
            ChebyshevIIRF_Params retval = new ChebyshevIIRF_Params();
            retval.Kind = kind;
            retval.Type = type;
            int n = order;
            retval.N = n;
            double epsilon = Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
            retval.Epsilon = epsilon;
            // The threshold is converted to a single-pass squared level, cutoffGain^(2/passes),
            // before the prototype argument is solved.
            double arg = Prototype_SqrAFC_Arg(kind, n, epsilon, Math.Pow(cutoffGain, 2.0 / countOfPasses));
            Filter_Designing.GetSubstituteParams_1(type, arg, cutoffFrequency / samplingRate, ref retval.Alpha, ref retval.Gamma);
            return retval;
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequencyL">Нижняя частота среза (0 < cutoffFrequencyL < cutoffFrequencyH).</param>
        /// <param name="cutoffFrequencyH">Верхняя частота среза (cutoffFrequencyH < 0.5 * samplingRate).</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Структура параметров ЦФ.</returns>
        public static ChebyshevIIRF_Params GetParams_1
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain)
        {
            if ((kind != 1 && kind != 2) || (type != FilterType.Band && type != FilterType.Reject) || order < 1 || countOfPasses < 1 || rippleSwing <= 0 || rippleSwing >= 1 || samplingRate <= 0 || cutoffFrequencyL <= 0 || cutoffFrequencyH >= 0.5 * samplingRate || cutoffFrequencyL >= cutoffFrequencyH || cutoffGain <= 0 || cutoffGain >= 1)
                throw new Exception("Недопустимые значения параметров!");
            ChebyshevIIRF_Params retval = new ChebyshevIIRF_Params();
            retval.Kind = kind;
            retval.Type = type;
            // A band-pass or band-reject transform doubles the order, so the prototype order is
            // (order+1)/2. For example, order 5 gives n = 3.
            int n = (order + 1) >> 1;
            retval.N = n;
            double epsilon = Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
            retval.Epsilon = epsilon;
            double arg = Prototype_SqrAFC_Arg(kind, n, epsilon, Math.Pow(cutoffGain, 2.0 / countOfPasses));
            Filter_Designing.GetSubstituteParams_1
               (type, arg, cutoffFrequencyL / samplingRate, cutoffFrequencyH / samplingRate, ref retval.Alpha, ref retval.Gamma);
            return retval;
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="centerFrequency">Центральная частота (0 < centerFrequency < 0.5 * samplingRate).</param>
        /// <param name="bandWidth">Ширина полосы (0 < bandWidth < 0.5 * samplingRate).</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Структура параметров ЦФ.</returns>
        public static ChebyshevIIRF_Params GetParams_2
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
        {
            if ((kind != 1 && kind != 2) || (type != FilterType.Band && type != FilterType.Reject) || order < 1 || countOfPasses < 1 || rippleSwing <= 0 || rippleSwing >= 1 || samplingRate <= 0 || centerFrequency <= 0 || centerFrequency >= 0.5 * samplingRate || bandWidth <= 0 || bandWidth >= 0.5 * samplingRate || cutoffGain <= 0 || cutoffGain >= 1)
                throw new Exception("Недопустимые значения параметров!");
            ChebyshevIIRF_Params retval = new ChebyshevIIRF_Params();
            retval.Kind = kind;
            retval.Type = type;
            int n = (order + 1) >> 1;
            retval.N = n;
            double epsilon = Prototype_AFC_RippleSwingToEpsilon(kind, countOfPasses, rippleSwing);
            retval.Epsilon = epsilon;
            double arg = Prototype_SqrAFC_Arg(kind, n, epsilon, Math.Pow(cutoffGain, 2.0 / countOfPasses));
            Filter_Designing.GetSubstituteParams_2(type, arg, centerFrequency / samplingRate, bandWidth / samplingRate, ref retval.Alpha, ref retval.Gamma);
            return retval;
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий коэффициенты полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="filterParams">Структура параметров ЦФ.</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients(ChebyshevIIRF_Params filterParams)
        {
            FractionallyRationalFunction TF = ZTransform(filterParams);
            double[][] total = new double[2][];
            total[0] = TF.Numerator.GetCoeffs();
            total[1] = TF.Denominator.GetCoeffs();
            return total;
        }

        /// <summary>
        /// Метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления - в случае стандартного порогового уровня АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 0 - фильтр НЧ;
        /// type = 1 - фильтр ВЧ.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для ВЧ фильтра - четное. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequency">Частота среза (0 < cutoffFrequency < 0.5 * samplingRate).
        /// Для фильтра НЧ частота среза соответствует верхней границе полосы пропускания. Для фильтра ВЧ - нижней.</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_1_Standard
            (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency)
        {
            return GetCoefficients_1(kind, type, order, countOfPasses, rippleSwing, samplingRate, cutoffFrequency, Filter_Designing.StandardCutoffGain);
        }

        /// <summary>
        /// Метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления - в случае стандартного порогового уровня АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequencyL">Нижняя частота среза (0 < cutoffFrequencyL < cutoffFrequencyH).</param>
        /// <param name="cutoffFrequencyH">Верхняя частота среза (cutoffFrequencyH < 0.5 * samplingRate).</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_1_Standard
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH)
        {
            return GetCoefficients_1(kind, type, order, countOfPasses, rippleSwing, samplingRate, cutoffFrequencyL, cutoffFrequencyH, Filter_Designing.StandardCutoffGain);
        }

        /// <summary>
        /// Метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления - в случае стандартного порогового уровня АЧХ.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="centerFrequency">Центральная частота (0 < centerFrequency < 0.5 * samplingRate).</param>
        /// <param name="bandWidth">Ширина полосы (0 < bandWidth < 0.5 * samplingRate).</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_2_Standard
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth)
        {
            return GetCoefficients_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, Filter_Designing.StandardCutoffGain);
        }

        #endregion

        #region Проектирование для заданного порогового уровня АЧХ

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 0 - фильтр НЧ;
        /// type = 1 - фильтр ВЧ.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для ВЧ фильтра - четное. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequency">Частота среза (0 < cutoffFrequency < 0.5 * samplingRate).
        /// Для фильтра НЧ частота среза соответствует верхней границе полосы пропускания. Для фильтра ВЧ - нижней.</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_1
            (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequency, double cutoffGain)
        {
            return GetCoefficients(GetParams_1(kind, type, order, countOfPasses, rippleSwing, samplingRate, cutoffFrequency, cutoffGain));
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="cutoffFrequencyL">Нижняя частота среза (0 < cutoffFrequencyL < cutoffFrequencyH).</param>
        /// <param name="cutoffFrequencyH">Верхняя частота среза (cutoffFrequencyH < 0.5 * samplingRate).</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_1
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double cutoffFrequencyL, double cutoffFrequencyH, double cutoffGain)
        {
            return GetCoefficients(GetParams_1(kind, type, order, countOfPasses, rippleSwing, samplingRate, cutoffFrequencyL, cutoffFrequencyH, cutoffGain));
        }

        /// <summary>
        /// Обобщенный метод, вычисляющий параметры полиномиального ЦФ Чебышёва, по заданным показателям ослабления.
        /// </summary>
        /// <param name="kind">Тип фильтра. Допустимые значения:
        /// kind = 1 - полиномиальный фильтр Чебышёва 1-го рода;
        /// kind = 2 - полиномиальный фильтр Чебышёва 2-го рода.
        /// </param>
        /// <param name="type">Тип ЦФ. Допустимые значения:
        /// type = 2 - полосовой ЦФ;
        /// type = 3 - ЦФ-подавитель.
        /// </param>
        /// <param name="order">Порядок ЦФ. Для полосовых и режекторных фильтров - нечетное.</param>
        /// <param name="countOfPasses">Количество проходов (countOfPasses = 1, 2, 3, ...)</param>
        /// <param name="rippleSwing">Значение колебания АЧХ фильтра (0 < rippleSwing < 1).</param>
        /// <param name="samplingRate">Частота дискретизации.</param>
        /// <param name="centerFrequency">Центральная частота (0 < centerFrequency < 0.5 * samplingRate).</param>
        /// <param name="bandWidth">Ширина полосы (0 < bandWidth < 0.5 * samplingRate).</param>
        /// <param name="cutoffGain">Пороговый уровень АЧХ (cutoffGain < 1).</param>
        /// <returns>Клетчатый массив, содержащий коэффициенты полиномиального ЦФ Чебышёва, total[0][i] - числители,
        /// total[1][i] - знаменатели.</returns>
        public static double[][] GetCoefficients_2
           (int kind, FilterType type, int order, int countOfPasses, double rippleSwing, double samplingRate, double centerFrequency, double bandWidth, double cutoffGain)
        {
            return GetCoefficients(GetParams_2(kind, type, order, countOfPasses, rippleSwing, samplingRate, centerFrequency, bandWidth, cutoffGain));
        }

        #endregion
    }
}

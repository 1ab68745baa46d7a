using System;

namespace MelraVex.MathLib.Filters
{
    #region Исчерпывающий класс для расчетов перехода от аналоговых прототипов КИХ- и БИХ-фильтров к цифровым.
    /// <summary>
    /// <para>Исчерпывающий класс для расчетов перехода от аналоговых
    /// прототипов КИХ- и БИХ-фильтров к цифровым.</para>
    /// Работа основана на преобразованиях импульсной характеристики - Z-преобразование.
    /// </summary>
    public static class Filter_Designing
    {
        #region Свойства класса.
        /// <summary>
        /// Коэффициент усиления на среднечастотном уровне (или Стандартная частота среза для цифровых фильтров, = 1/sqrt(2) = 0.707).
        /// </summary>
        static public double StandardCutoffGain
        {
            get
            {
                // The amplitude at the standard cutoff, equal to -3 dB, or about 0.7071.
                return Math.Sqrt(0.5);
            }
        }
        #endregion
        #region Методы класса.
        /// <summary>
        /// <para>Реализует Z-преобразование импульсной характеристики.</para>
        /// Z-преобразование осуществляется посредством подстановки
        /// N(p)/M(p) = b(z) / a(z)
        /// </summary>
        /// <param name="prototype">Импульсная характеристика - Передаточная функция, выраженная через оператор Лапласа.</param>
        /// <param name="type">Тип дискретного фильтра</param>
        /// <param name="alpha">Параметр подстановки</param>
        /// <param name="gamma">Параметр подстановки</param>
        /// <returns>Дискретный вариант импульсной характеристики</returns>
        public static FractionallyRationalFunction PrototypeToZTramsform(FractionallyRationalFunction prototype, FilterType type, double alpha, double gamma)
        {
            // отношение полиномов в подстановке z-параметр, нормированность на нормированную частоту!!!
            EntireRationalFunction n = new EntireRationalFunction();
            EntireRationalFunction d = new EntireRationalFunction();
            // Each case builds a substitution p -> gamma * n(z)/d(z) on z^-1 polynomials. Low- and
            // high-pass use first-order maps. Band-pass and band-stop use second-order maps, which
            // double the order of the prototype.
            switch (type)
            {
                case FilterType.LF:
                    // b(0)+b(1)z
                    n[0] = 1.0;
                    n[1] = -1.0;
                    // a(0)+a(1)z
                    d[0] = 1.0;
                    d[1] = 1.0;
                    break;
                case FilterType.HF:
                    n[0] = 1.0;
                    n[1] = 1.0;
                    d[0] = 1.0;
                    d[1] = -1.0;
                    break;
                case FilterType.Band:
                    // b(0)+b(1)z+b(2)z^2
                    n[0] = 1.0;
                    n[1] = -2.0 * alpha;
                    n[2] = 1.0;
                    // a(0)+a(2)z^2
                    d[0] = 1.0;
                    d[2] = -1.0;
                    break;
                case FilterType.Reject:
                    // b(0)+b(2)z^2
                    n[0] = 1.0;
                    n[2] = -1.0;
                    // a(0)+a(1)z+a(2)z^2
                    d[0] = 1.0;
                    d[1] = -2.0 * alpha;
                    d[2] = 1.0;
                    break;
            }
            // Gamma scales only the numerator. It carries the frequency scaling worked out by
            // GetSubstituteParams.
            n = n * (EntireRationalFunction)gamma;
            FractionallyRationalFunction transModal = new FractionallyRationalFunction(n, d);
            FractionallyRationalFunction transList = prototype.Substitute(transModal);
            // Normalizes so that the denominator constant term is 1, as the recursion in GetAFC
            // expects. A zero constant term would divide by zero.
            double div = transList.Denominator[0];
            transList.Numerator /= div;
            transList.Denominator /= div;
            return transList;
        }

        /// <summary>
        /// Преобразование формы z-трансформанта в коэффициенты.
        /// </summary>
        /// <param name="zTransform">Дискретный вариант передаточной функции</param>
        /// <returns>Коэффициенты фильтра</returns>
        public static double[][] ZTramsformToCoefficients(FractionallyRationalFunction zTransform)
        {
            double[][] coeffsList = new double[2][];
            coeffsList[0] = zTransform.Numerator.GetCoeffs();
            coeffsList[1] = zTransform.Denominator.GetCoeffs();
            return coeffsList;
        }

        /// <summary>
        /// <para>Получение параметров процедуры "подстановки" для последующих расчетов (однокомпонентный вариант).</para>
        /// Преобразование согласно выражениям
        /// alpha = 1
        /// gamma=omg0 * 2/(2*tan(pi*OmegaC) для ФНЧ
        /// gamma =omg0 *(2*tan(pi*OmegaC)/2 для ФВЧ
        /// </summary>
        /// <param name="type">Тип фильтра</param>
        /// <param name="analogCutoffFrequency">Частота среза к-й компоненты фильтра-прототипа</param>
        /// <param name="cutoffFrequency">Нормированная частота среза цифрового фильтра (от минус 1/2 до 1/2)</param>
        /// <param name="alpha">Ссылка на параметр подстановки</param>
        /// <param name="gamma">Ссылка на параметр подстановки</param>
        static public void GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequency, ref double alpha, ref double gamma)
        {
            // Atan(1.0f) goes through float, so this pi is not exactly Math.PI.
            double pi = 4 * Math.Atan(1.0f);
            // Bilinear prewarping. A cutoff of 0.25 gives 2*tan(pi/4) = 2, so a low-pass gamma is
            // omega0. The tangent diverges at a cutoff of ±0.5.
            double tgVariable = 2 * Math.Tan(pi * cutoffFrequency);
            alpha = 1;
            if (type == FilterType.LF)
                gamma = analogCutoffFrequency * 2 / tgVariable;
            else
                gamma = analogCutoffFrequency * tgVariable / 2;
        }

        /// <summary>
        /// <para>Получение параметров процедуры "подстановки" для последующих расчетов (двухкомпонентный вариант).</para>
        /// Расчет по формулам 
        /// alpha = (4 - X) / (4 + X)
        /// gamma = omg0 * (4 + X) / (2 * (tgH - tgL)) для полосового фильтра
        /// gamma = omg0 * (2 * (tgH - tgL)) / (4 + X) для режекторного фильтра, где
        /// omg0 - Нормир. частота среза к-го компонента фильтра-прототипа (от 0 до 1)
        /// tgL = 2 * tan(pi * NLF), tgH = 2 * tan(pi * NHF),
        /// NLF, NHF - нормир. низкая и высокая частоты среза цифрового фильтра  (от минус 1/2 до 1/2)
        /// X = tgL * tgH
        /// </summary>
        /// <param name="type">Тип фильтра</param>
        /// <param name="analogCutoffFrequency">Частота среза к-й компоненты фильтра-прототипа</param>
        /// <param name="cutoffFrequencyL">Нормированная низкая частота среза цифрового фильтра (от минус 1/2 до 1/2)</param>
        /// <param name="cutoffFrequencyH">Нормированная высокая частота среза цифрового фильтра (от минус 1/2 до 1/2)</param>
        /// <param name="alpha">Ссылка на параметр подстановки</param>
        /// <param name="gamma">Ссылка на параметр подстановки</param>
        static public void GetSubstituteParams_1(FilterType type, double analogCutoffFrequency, double cutoffFrequencyL, double cutoffFrequencyH, ref double alpha, ref double gamma)
        {
            double pi = 4 * Math.Atan(1.0f);
            double tgL = 2 * Math.Tan(pi * cutoffFrequencyL);
            double tgH = 2 * Math.Tan(pi * cutoffFrequencyH);
            double X = tgL * tgH;
            // Y is zero when both edges are equal, which makes the band-pass gamma infinite.
            double Y = 2 * (tgH - tgL);
            // Example: edges 0.1 and 0.2 give tangents 0.650 and 1.453, X = 0.944, alpha = 0.618
            // and Y = 1.606.
            alpha = (4 - X) / (4 + X);
            if (type == FilterType.Band)
                gamma = analogCutoffFrequency * (4 + X) / Y;
            else
                gamma = analogCutoffFrequency * Y / (4 + X);

        }

        /// <summary>
        /// <para>Получение параметров процедуры "подстановки" для последующих расчетов (тригонометрический вариант).</para>
        /// Расчет по формулам 
        /// alpha = (4 - X) / (4 + X)
        /// gamma = omg0 / tan(pi * B) для полосового фильтра
        /// gamma = omg0 * tan(pi * B) для режекторного фильтра, где
        /// omg0 - Нормир. частота среза к-го компонента фильтра-прототипа (от 0 до 1)
        /// F0 - нормир. центральная частота цифрового фильтра, B - нормир. ширина полосы
        /// X = (2 * tan(pi * F0))^2
        /// </summary>
        /// <param name="type">Тип фильтра</param>
        /// <param name="analogCutoffFrequency">Частота среза к-й компоненты фильтра-прототипа</param>
        /// <param name="centerFrequency">Нормированная центральная частота цифрового фильтра (от минус 1/2 до 1/2)</param>
        /// <param name="bandWidth">Нормированная ширина полосы цифрового фильтра</param>
        /// <param name="alpha">Ссылка на параметр подстановки</param>
        /// <param name="gamma">Ссылка на параметр подстановки</param>
        static public void GetSubstituteParams_2(FilterType type, double analogCutoffFrequency, double centerFrequency, double bandWidth, ref double alpha, ref double gamma)
        {
            double pi = 4 * Math.Atan(1.0f);
            double tg_CentrFreq = 2 * Math.Tan(pi * centerFrequency);
            tg_CentrFreq *= tg_CentrFreq;
            double tg_Band = Math.Tan(pi * bandWidth);
            // Alpha is found from the center frequency only. Example: F0 = 0.125 gives X = 0.686
            // and alpha = 0.707, which equals cos(2*pi*F0).
            alpha = (4 - tg_CentrFreq) / (4 + tg_CentrFreq);
            if (type == FilterType.Band)
                gamma = analogCutoffFrequency / tg_Band;
            else
                gamma = analogCutoffFrequency * tg_Band;
        }

        /// <summary>
        /// <para>Расчет амплитудно частотной характеристики заданного цифорового фильтра.</para>
        /// Расчет по формуле |H(e^-jw)|=|h(0)+(h(1)*exp(-jw)+...|
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <param name="countOfPasses">Количество проходов: 2 для фильтра с нулевой фазой (прямой и обратный), 1 для фильтра с ненулевой фазой</param>
        /// <param name="arg">Аргумент - сдвиг по фазе</param>
        /// <returns>Значение амплитуды на заданной частоте</returns>
        static public double GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg)
        {
            double pi = 4 * Math.Atan(1.0f);
            // Angle of z^-1 on the unit circle for this frequency. At frequency = samplingRate/4
            // it is -pi/2.
            double sampling = -2 * pi * frequency / samplingRate;
            double a = Math.Cos(sampling);
            double b = Math.Sin(sampling);
            double R, I;
            double[] coeffsArray = coeffs[0];
            double vOld, vOldOld;
            int nT = coeffsArray.Length - 1;
            R = coeffsArray[nT];
            I = 0;
            for (int i = nT - 1; i >= 0; i--)
            {
                vOld = R;
                vOldOld = I;
                R = a * vOld - b * vOldOld + coeffsArray[i];
                I = a * vOldOld + b * vOld;
            }
            double RZ, IZ;

            RZ = 1;
            IZ = 0;
            // Without a denominator row the response is treated as pure FIR, with a denominator of
            // 1.
            if (coeffs.Length > 1)
            {
                coeffsArray = coeffs[1];
                nT = coeffsArray.Length - 1;
                if (nT > 0)
                {
                    RZ = coeffsArray[nT];
                    IZ = 0;
                    // Stops before index 0 and then adds an exact 1, because the denominator is
                    // taken as normalized whatever value is stored in slot 0.
                    for (int i = nT - 1; i > 0; i--)
                    {
                        vOld = RZ;
                        vOldOld = IZ;
                        RZ = a * vOld - b * vOldOld + coeffsArray[i];
                        IZ = a * vOldOld + b * vOld;
                    }
                    vOld = RZ;
                    vOldOld = IZ;
                    RZ = a * vOld - b * vOldOld + 1;
                    IZ = a * vOldOld + b * vOld;
                }
            }
            double M = RZ * RZ + IZ * IZ;
            // Complex division numerator/denominator. M is the squared denominator magnitude, so a
            // zero denominator gives NaN or infinity.
            a = (R * RZ + I * IZ) / M;
            b = (RZ * I - R * IZ) / M;
            M = a * a + b * b;
            arg = Math.Atan2(b, a);
            // A zero-phase forward-backward pass squares the magnitude and doubles the phase, so
            // both scale with countOfPasses.
            arg = (arg * countOfPasses) % (2 * pi);
            return Math.Pow(M, 0.5 * countOfPasses);
        }

        /// <summary>
        /// <para>Расчет амплитудно частотной характеристики заданного цифорового фильтра.</para>
        /// Расчет по формуле |H(e^-jw)|=|h(0)+(h(1)*exp(-jw)+...|
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <param name="countOfPasses">Количество проходов: 2 для фильтра с нулевой фазой (прямой и обратный), 1 для фильтра с ненулевой фазой</param>
        /// <param name="arg">Аргумент - сдвиг по фазе</param>
        /// <returns>Значение амплитуды на заданной частоте</returns>
        static public double GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses, ref double arg)
        {
            return GetAFC(new double[][]{coeffs}, samplingRate, frequency, countOfPasses, ref arg);
        }

        /// <summary>
        /// <para>Расчет амплитудно частотной характеристики заданного цифорового фильтра.</para>
        /// Расчет по формуле |H(e^-jw)|=|h(0)+(h(1)*exp(-jw)+...|
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <param name="countOfPasses">Количество проходов: 2 для фильтра с нулевой фазой (прямой и обратный), 1 для фильтра с ненулевой фазой</param>
        /// <returns>Значение амплитуды на заданной частоте</returns>
        static public double GetAFC(double[][] coeffs, double samplingRate, double frequency, int countOfPasses)
        {
            double arg = 0.0;
            return GetAFC(coeffs, samplingRate, frequency, countOfPasses, ref arg);
        }

        /// <summary>
        /// <para>Расчет амплитудно частотной характеристики заданного цифорового фильтра.</para>
        /// Расчет по формуле |H(e^-jw)|=|h(0)+(h(1)*exp(-jw)+...|
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <param name="countOfPasses">Количество проходов: 2 для фильтра с нулевой фазой (прямой и обратный), 1 для фильтра с ненулевой фазой</param>
        /// <returns>Значение амплитуды на заданной частоте</returns>
        static public double GetAFC(double[] coeffs, double samplingRate, double frequency, int countOfPasses)
        {
            double arg = 0.0;
            return GetAFC(new double[][] { coeffs }, samplingRate, frequency, countOfPasses, ref arg);
        }

        /// <summary>
        /// <para>Расчет задержки цифорового фильтра на заданной частоте.</para>
        /// Расчет по формуле bettaI = -(WI)/(2*pi*FormI) = -arg/(2*pi*FormI)
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <returns>Значение задержки на заданной частоте</returns>
        public static double GetDelay(double[][] coeffs, double samplingRate, double frequency)
        {
            double pi2 = 8 * Math.Atan(1.0f);
            double arg = 0.0;
            // The phase is forced into (-2pi, 0] so that a causal filter reads as a positive
            // delay. A frequency of 0 divides by zero.
            GetAFC(coeffs, samplingRate, frequency, 1, ref arg);
            if (arg > 0) arg -= pi2;
            // Result is in seconds when samplingRate is in Hz. Example: phase -pi at 100 Hz gives
            // 0.005 s.
            return -arg / (pi2 * frequency);
        }

        /// <summary>
        /// <para>Расчет задержки цифорового фильтра на заданной частоте.</para>
        /// Расчет по формуле bettaI = -(WI)/(2*pi*FormI) = -arg/(2*pi*FormI)
        /// Для использования функции должны быть известны коэффициенты цифрового фильтра
        /// и частота интересующей компоненты.
        /// </summary>
        /// <param name="coeffs">Коэффициенты фильтра - список (радиан/с)</param>
        /// <param name="samplingRate">Частота дискретизации (Гц)</param>
        /// <param name="frequency">Частота, на которой производится расчет (Гц)</param>
        /// <returns>Значение задержки на заданной частоте</returns>
        public static double GetDelay(double[] coeffs, double samplingRate, double frequency)
        {
            double pi2 = 8 * Math.Atan(1.0f);
            double arg = 0.0;
            GetAFC(new double[][] { coeffs }, samplingRate, frequency, 1, ref arg);
            if (arg > 0) arg -= pi2;
            return -arg / (pi2 * frequency);
        }
        #endregion
    }
    #endregion
}

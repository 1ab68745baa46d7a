/*
 * Defines answer types for server replies; each carries a status and a comment plus fields filled
 * from a response body. ServerMatrixAnswer splits a JSON-like body into matrix, coefficients and
 * age group and sums the coefficients into four predictors. It also picks a state text from the
 * two matrix values, and its ToString writes the data back. ServerTokenAnswer splits a token reply
 * on commas and colons and records when the token expires. ServerAnswer only carries status and
 * comment and cannot parse.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Cardio.Model
{
    public class ServerAnswer : IServerAnswer
    {
        public AnswerStatus Status { get; set; }
        public string Comment { get; set; }

        public void Fill(string jsonString)
        {
            // Plain answers are built by setting their properties directly.
            throw new NotSupportedException();
        }
    }

    public class ServerMatrixAnswer : IServerAnswer
    {
        public AnswerStatus Status { get; set; }
        public string Comment { get; set; }
        public double[] Matrix { get; private set; }

        public double[] Coefficients { get; private set; }
        public double[] Predictors { get; private set; }

        /// <summary>
        /// -1 marks an unknown age group, and ToString then leaves the field out.
        /// </summary>
        public int AgeGroup { get; set; } = -1;

        /// <summary>
        /// Keeps this fixed default text unless Fill finds a matrix of exactly two values.
        /// </summary>
        public string FuncState { get; private set; } = "Не определено";


        public void Fill(string jsonString)
        {
            // Reset so a body without age_group leaves the group unknown; Matrix and Coefficients
            // are not reset here.
            AgeGroup = -1;

            if (string.IsNullOrEmpty(jsonString))
            {
                return;
            }

            // Strips the outer braces and splits at quote-colon and comma-quote so keys and values
            // alternate: {"matrix":[40,70],"age_group":2} gives "matrix, [40,70], age_group, 2.
            // Commas inside arrays stay because no quote follows them.
            var params_str_array = jsonString.Trim().
                Trim(new[] { '{', '}' }).
                    Split(new[] { "\":", ",\"" },
                        StringSplitOptions.RemoveEmptyEntries);


            for (var pos = 0; pos < params_str_array.Length; pos++)
            {
                var command = params_str_array[pos].Trim(new[] { '"' });

                // Keys are matched with Contains, and the value piece is consumed by advancing pos
                // so the loop does not read it as a key.
                if (command.Contains("matrix") && pos + 1 < params_str_array.Length)
                {
                    var valS = params_str_array[++pos].TrimEnd(new[] { ',' });

                    // Elements that fail to parse stay 0 in the array.
                    var matrixArr = valS.Trim(new[] { '[', ']' }).Split(new[] {','});
                    Matrix = new double[matrixArr.Length];
                    for (var cnt = 0; cnt < matrixArr.Length; cnt++)
                    {
                        if (double.TryParse(matrixArr[cnt], NumberStyles.Any,
                            CultureInfo.InvariantCulture, out var d))
                        {
                            Matrix[cnt] = d;
                        }
                    }
                }

                if (command.Contains("coefficients"))
                {
                    // Predictors is recreated as soon as the key is seen, even if no value piece
                    // follows.
                    Predictors = new double[4];

                    if (pos + 1 < params_str_array.Length)
                    {
                        var valS = params_str_array[++pos].TrimEnd(new[] {','});

                        var coefficientsArr = valS.Trim(new[] {'[', ']'}).Split(new[] {','});
                        Coefficients = new double[coefficientsArr.Length];
                        for (var cnt = 0; cnt < coefficientsArr.Length; cnt++)
                        {
                            if (double.TryParse(coefficientsArr[cnt], NumberStyles.Any,
                                CultureInfo.InvariantCulture, out var d))
                            {
                                Coefficients[cnt] = d;
                            }

                            // Coefficients are grouped by index, with [0] alone and [1..2], [3..6]
                            // and [7] onward summed: values 1,2,3,4,5,6,7,8 give predictors 1, 5,
                            // 22, 8.
                            if (cnt < 1)
                            {
                                Predictors[0] = Coefficients[cnt];
                            }
                            else if (cnt < 3)
                            {
                                Predictors[1] += Coefficients[cnt];
                            }
                            else if (cnt < 7)
                            {
                                Predictors[2] += Coefficients[cnt];
                            }
                            else
                            {
                                Predictors[3] += Coefficients[cnt];
                            }
                        }
                    }
                }

                if (command.Contains("age_group") && pos + 1 < params_str_array.Length)
                {
                    var valS = params_str_array[++pos].TrimEnd(new[] {','});

                    // int.TryParse here uses the current culture, unlike the invariant-culture
                    // double parsing above.
                    if (int.TryParse(valS, out var i))
                    {
                        AgeGroup = i;
                    }
                }
            }


            // The state text is chosen only when the matrix has exactly two values.
            if (Matrix == null || Matrix.Length != 2)
            {
                return;
            }

            // These bounds split each value into three bands at about 33.33 and 66.67, giving nine
            // cases. For Matrix = [50, 20], the first value is in the middle band and the second
            // in the lowest, so the second branch is taken.
            const double low = 100/3.0;
            const double high = 200/3.0;

            // Each later branch relies on the earlier ones having failed; the third branch, for
            // example, covers only a first value of at least 66.67 with a second value below
            // 33.33.
            if (Matrix[0] < low && Matrix[1] < low)
            {
                FuncState = "Переходный уровень регуляторных систем к состоянию устойчивой адаптации" +
                            " при повышенной активности парасимпатического звена автономной нервной системы";
            }
            else if (Matrix[0] < high && Matrix[1] < low)
            {
                FuncState = "Устойчивый уровень долговременной адаптации регуляторных систем при повышении вклада в регуляцию" +
                            " парасимпатического звена автономной нервной системы";
            }
            else if (Matrix[1] < low)
            {
                FuncState = "Переходный уровень долговременной адаптации регуляторных систем при преобладании парасимпатического" +
                            " звена ВНС, снижение общей мощности вегетативного звена регуляции";
            }
            else if (Matrix[0] < low && Matrix[1] < high)
            {
                FuncState = "Переходный уровень к устойчивой адаптации при балансе симпатического и парасимпатического звеньев ВНС, высокой" +
                            " активности вегетативного звена регуляции";
            }
            else if (Matrix[0] < high && Matrix[1] < high)
            {
                FuncState = "Оптимальный уровень активности регуляторных систем при балансе симпатического и парасимпатического звеньев автономной" +
                            " нервной системы, умеренной активности гуморальной системы регуляции";
            }
            else if (Matrix[1] < high)
            {
                FuncState = "Снижение адаптационного резерва, переходный уровень долговременной адаптации регуляторных систем к стадии истощения, низкая" +
                            " мощность вегетативного звена регуляции";
            }
            else if (Matrix[0] < low)
            {
                FuncState = "Значительное напряжение механизмов срочной адаптации с повышенной активностью симпатического звена автономной нервной системы," +
                            " высокой активностью надсегментарного нейрогуморального уровня регуляторных систем (избыточная стресс-реакция)";
            }
            else if (Matrix[0] < high)
            {
                FuncState = "Напряженный уровень срочной адаптации регуляторных систем при повышении вклада в регуляцию симпатического звена автономной нервной системы (физиологически адекватная стресс-реакция)";
            }
            else
            {
                // Reached only when both values are at least 66.67.
                FuncState = "Истощение управляющих механизмов регуляции физиологических функций организма, дезадаптация";
            }

        }


        public override string ToString()
        {
            // Returns null unless both arrays exist, so a reply without coefficients is not
            // serialized.
            if (Matrix == null || Coefficients == null)
            {
                return null;
            }

            string s = "{\"matrix\":[" + (Matrix?.Length > 0 ? Matrix[0].ToString(CultureInfo.InvariantCulture) : "");
            for (var i = 1; i < Matrix?.Length; i++)
            {
                s += "," + Matrix[i].ToString(CultureInfo.InvariantCulture);
            }

            s += "],\"coefficients\":[";
            s += Coefficients?.Length > 0 ? Coefficients[0].ToString(CultureInfo.InvariantCulture) : "";
            for (var i = 1; i < Coefficients?.Length; i++)
            {
                s += "," + Coefficients[i].ToString(CultureInfo.InvariantCulture);
            }

            // The comma before the closing brace stays, with or without age_group, as in
            // {"matrix":[1,2],"coefficients":[3],}. Fill still reads this because it trims a
            // trailing comma from each value.
            s += "],";

            if (AgeGroup >= 0)
            {
                s += $"\"age_group\":{AgeGroup},";
            }

            s += "}";

            return s;
        }
    }

    public class ServerTokenAnswer : IServerAnswer
    {
        public AnswerStatus Status { get; set; }
        public string Comment { get; set; }
        public string AccessToken { get; private set; }
        public string TokenType { get; private set; }
        public int ExpiresIn { get; private set; }
        /// <summary>
        /// Compares with the local clock. Until Fill sees expires_in, ExpiresTime is
        /// DateTime.MinValue, so the token counts as expired.
        /// </summary>
        public bool IsExpired => DateTime.Now > ExpiresTime;
        private DateTime ExpiresTime { get; set; }
        public string Scope { get; private set; }

        public void Fill(string jsonString)
        {
            // Splitting at both commas and colons makes keys and values alternate:
            // {"access_token":"abc","expires_in":3600} gives "access_token", "abc", "expires_in",
            // 3600 before the quotes are trimmed.
            var pair_arr = jsonString.Trim().Trim(new[] { '}', '{' }).Split(new[] {',', ':'}).ToArray();
            for (var cnt = 0; cnt < pair_arr.Length; cnt++)
            {
                if (pair_arr[cnt].Contains("access_token"))
                {
                    AccessToken = pair_arr[++cnt].Trim(new[] { '\"' });
                }
                if (pair_arr[cnt].Contains("token_type"))
                {
                    TokenType = pair_arr[++cnt].Trim(new[] { '\"' });
                }
                if (pair_arr[cnt].Contains("expires_in"))
                {
                    if (int.TryParse(pair_arr[++cnt].Trim(new[] { '\"' }), out var i))
                    {
                        ExpiresIn = i;
                        // The expiry is fixed when parsing happens: expires_in 3600 sets it one
                        // hour after Fill runs.
                        ExpiresTime = DateTime.Now + TimeSpan.FromSeconds(ExpiresIn);
                    }
                }
                if (pair_arr[cnt].Contains("scope"))
                {
                    Scope = pair_arr[++cnt].Trim(new[] { '\"' });
                }
            }
        }

        public override string ToString()
        {
            // ExpiresIn is written as a quoted string; Fill accepts that because it trims the
            // quotes before parsing.
            return @"{""access_token"":""" + AccessToken +
                   @""",""expires_in"":""" + ExpiresIn +
                   @""",""scope"":""" + Scope +
                   @""",""token_type"":""" + TokenType +
                   @"""}";
        }
    }
}

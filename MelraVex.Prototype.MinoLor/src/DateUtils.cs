/*
 * Formats ages as phrases in years, months and days, choosing word forms from resource strings.
 * GetWordKind picks an index into the four-form word arrays. DateDiff splits an interval into
 * whole years, months and leftover days. GetAgeString joins these, dropping finer units as the age
 * grows.
 */
using System;
using System.Resources;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Содержит вспомогательные функции для работы с датами и временем
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// The order of forms matches GetWordKind's results 0 to 3.
        /// </summary>
        private static string[] yearArray = new string[] { Properties.Resources.StringYear, Properties.Resources.StringYear2, Properties.Resources.StringYears, Properties.Resources.StringYearAlt };
        private static string[] dayArray = new string[] { Properties.Resources.StringDay, Properties.Resources.StringDay2, Properties.Resources.StringDays, Properties.Resources.StringDayAlt };

        /// <summary>
        /// Last digit 1 gives 0 for exactly 1 and 3 for 21, 31, and so on; last digit 2 to 4 gives
        /// 1; other digits, including 0 and negatives, give 2. Numbers ending 11 to 14 are forced
        /// to 2. Examples: 1 gives 0, 21 gives 3, 22 gives 1, 12 gives 2, 25 gives 2.
        /// </summary>
        private static int GetWordKind(long num)
        {
            int res;
            long mod = num % 10;
            switch (mod)
            {
                case 1:
                    res = 0;
                    if (num > 1)
                        res = 3;
                    break;
                case 2:
                case 3:
                case 4:
                    res = 1;
                    break;
                default:
                    res = 2;
                    break;
            }
            if ((10 < num % 100) && !(num % 100 > 14))
            {
                res = 2;
            }
            return res;
        }

        /// <summary>
        /// Склоняет слово «год» в соответствии с переданным числом
        /// </summary>
        public static string GetAgeWord(long num)
        {
            return yearArray[GetWordKind(num)];
        }

        /// <summary>
        /// The later date becomes "to". Calendar months between the dates are counted, and the
        /// count is reduced by one if adding it to the earlier date overshoots. Leftover days come
        /// from the remainder. From the 20th to the 5th three months later, 3 months overshoots, so
        /// the result is 2 months plus the remaining days.
        /// </summary>
        private static void DateDiff(DateTime d1, DateTime d2, ref long d, ref long m, ref long y)
        {
            TimeSpan ts;
            DateTime to;
            if (DateTime.Compare(d1, d2) > 0)
            {
                ts = d1 - d2;
                to = d1;
            }
            else
            {
                ts = d2 - d1;
                to = d2;
            }
            // to minus the absolute span is always the earlier of the two dates.
            DateTime from = to - ts;
            int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (from.AddMonths(months) > to) months--;
            d = (to - from.AddMonths(months)).Days;
            m = months % 12;
            y = months / 12;
        }

        /// <summary>
        /// Возвращает строковое представление возраста пациента в годах, месяцах и днях
        /// </summary>
        public static string GetAgeString(DateTime birthday, DateTime today)
        {
            // A birthday after today returns "-" rather than a negative age.
            if (DateTime.Compare(birthday, today) > 0) return "-";
            //Результат
            long day = 0;
            long month = 0;
            long year = 0;

            string result = "";

            //Считаем разницу
            DateDiff(today, birthday, ref day, ref month, ref year);
            //Формируем строку
            //Строка ввода года
            if (year > 0)
            {
                // Years appear whenever at least one full year has passed.
                result = string.Format("{0:D} " + yearArray[GetWordKind(year)], year);
            }
            else
            {
                result = "";
            }
            //Строка ввода месяца
            if ((year < 7) && (month > 0))
            {
                // Months are added only under 7 years and when nonzero, always with one resource
                // form regardless of the number. When there are no years, the result starts with a
                // space.
                result = result + " " + string.Format("{0:D} " + Properties.Resources.StringMonth, month);
            }
            //Строка ввода дня
            if ((year == 0) && (month < 5))
            {
                // Days appear only under one year with fewer than 5 months, even when zero: 0y 2m
                // 0d gives " 2 <month> 0 <days>", while 3y 4m 10d gives "3 <years> 4 <month>".
                result = result + " " + string.Format("{0:D} " + dayArray[GetWordKind(day)], day);
            }
            return result;
        }
    }
}

/*
 * Computes body mass index from weight and height in centimetres and turns it into a
 * Russian-language category. Analyze picks the male or female threshold table, maps age to a
 * two-year row, and compares the BMI against that row's ascending thresholds. From age 20 on, it
 * uses the fixed adult cut-offs in BmiAnalyzeAdult instead.
 */
using System;

namespace Cardio.Model
{
    public static class BmiTable
    {
        /// <summary>
        /// Height is divided by 100 before squaring, so it is taken in centimetres; e.g. 70 and 175
        /// give 70 / 1.75² ≈ 22.86. A zero height gives Infinity or NaN, not an exception.
        /// </summary>
        public static double Index(double weight, double height) => weight / Math.Pow((height / 100), 2);

        public static string Analyze(int age, bool isMale, double bmi)
        {
            var table = isMale ? MaleTable : FemaleTable;
            var index = 0;

            // Each row covers two ages, matching the bracket comments above the tables; any age of
            // 3 or less, including 0 or negative, falls into row 0, and 20 or more goes to the
            // adult scale.
            if (age <= 3)
                index = 0;
            else if (age <= 5)
                index = 1;
            else if (age <= 7)
                index = 2;
            else if (age <= 9)
                index = 3;
            else if (age <= 11)
                index = 4;
            else if (age <= 13)
                index = 5;
            else if (age <= 15)
                index = 6;
            else if (age <= 17)
                index = 7;
            else if (age <= 19)
                index = 8;
            else
                return BmiAnalyzeAdult(bmi);

            // Thresholds are checked from column 1 up to column 4, and the first one the BMI is
            // below decides the category. For example, a 10-year-old boy with BMI 16.0 gets row 4;
            // he is not below 14.6 but is below 16.5, so the result is "дефицит массы тела". A NaN
            // BMI fails every test and ends as "ожирение".
            if (bmi < table[index, 1])
                return "выраженный дефицит массы тела";

            if (bmi < table[index, 2])
                return "дефицит массы тела";

            if (bmi < table[index, 3])
                return "норма";

            if (bmi < table[index, 4])
                return "избыточная масса тела";

            return "ожирение";
        }
        
        /// <summary>
        /// Unlike the other bounds, 16 itself counts as a severe deficit; e.g. 25.0 is not below
        /// 25, so it is "избыточная масса тела", and 40 or above is grade III.
        /// </summary>
        private static string BmiAnalyzeAdult(double bmi) =>
            bmi <= 16 ? "выраженный дефицит массы тела" :
            bmi < 18.5 ? "дефицит массы тела" :
            bmi < 25 ? "норма" :
            bmi < 30 ? "избыточная масса тела" :
            bmi < 35 ? "ожирение I степени" :
            bmi < 40 ? "ожирение II степени" : "ожирение III степени";

        /* Возраст    Выраженный    Недостаток    Норма   Избыточная      Ожирение
             2 -  3           14,4          15,1     16,3         18,6          19,4
             4 -  5           13,8            15     15,6         17,2          17,8
             6 -  7           13,6            14     15,2         17,5          18,4
             8 -  9           13,7          14,1     15,8         18,7          20,1
            10 - 11           13,9          14,6     16,5         20,3          22,1
            12 - 13           14,5          15,3     17,8         22,4          24,3
            14 - 15           15,7          16,3     19,2         23,9            26
            16 - 17           16,8          17,8     20,5         25,3          27,5
            18 - 19           17,9          18,9     21,8         26,8          28,9 */

        private static double[,] MaleTable =
        {
            {14.4, 15.1, 16.3, 18.6, 19.4},
            {13.8, 15.0, 15.6, 17.2, 17.8},
            {13.6, 14.0, 15.2, 17.5, 18.4},
            {13.7, 14.1, 15.8, 18.7, 20.1},
            {13.9, 14.6, 16.5, 20.3, 22.1},
            {14.5, 15.3, 17.8, 22.4, 24.3},
            {15.7, 16.3, 19.2, 23.9, 26.0},
            {16.8, 17.8, 20.5, 25.3, 27.5},
            {17.9, 18.9, 21.8, 26.8, 28.9}
        };

        /* Возраст    Выраженный    Недостаток    Норма   Избыточная      Ожирение
           2 -  3           14,0            15     16,5           18         19,1
           4 -  5           13,6          14,5       16         17,5           18
           6 -  7           13,0            14     15,1         16,8         18,7
           8 -  9           13,1          14,1     15,8         18,1         20,1
          10 - 11           13,7          14,5     16,8           20           23
          12 - 13           14,6          15,4       18         21,7         25,2
          14 - 15           15,5          16,3     19,1         23,2         27,1
          16 - 17           16,3          17,4     20,5         24,6         28,9
          18 - 19             17          18,2     21,4         25,8         30,2 */

        private static double[,] FemaleTable =
        {
            {14.0, 15.0, 16.5, 18.0, 19.1},
            {13.6, 14.5, 16.0, 17.5, 18.0},
            {13.0, 14.0, 15.1, 16.8, 18.7},
            {13.1, 14.1, 15.8, 18.1, 20.1},
            {13.7, 14.5, 16.8, 20.0, 23.0},
            {14.6, 15.4, 18.0, 21.7, 25.2},
            {15.5, 16.3, 19.1, 23.2, 27.1},
            {16.3, 17.4, 20.5, 24.6, 28.9},
            {17.0, 18.2, 21.4, 25.8, 30.2}
        };
    }
}

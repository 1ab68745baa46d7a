/*
 * Converts between text files of R-R intervals and a synthetic curve. Load reads one interval in
 * milliseconds per line, skipping lines that contain a semicolon, and GenerateCurveByRR turns the
 * intervals into a 500 Hz signal with a triangular spike of height 0.002 at each boundary between
 * intervals. Write produces the same text format from a list of R-wave times, so a file it writes
 * can be read back by Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using MelraVex.Common;
using MelraVex.Curves;

namespace MelraVex.Devices
{
    /// <summary>
    /// Frequency is the sample rate of Data, which Load sets to ImportFreq.
    /// </summary>
    public class RRRecord
    {
        public int Frequency;
        public float[] Data;
    }

    public static class RRFileParser
    {
        public const int ImportFreq = 500;
        private const float ImportAmp = 0.002f;
        private const float ImportRHalf = 0.03f;

        /// <summary>
        /// Генерирование кривых по данным со значениями длины интервалов RR
        /// </summary>
        /// <param name="rrList">Секции с данными</param>
        /// <returns>Сгенерированные значения для кривых</returns>
        public static float[] GenerateCurveByRR(List<float> rrList)
        {
            // Fewer than two intervals give an empty array.
            if (rrList.Count > 1)
            {
                int AoHalf;
                int InBetween = 0;
                int valueCount = 0;
                // With 15 ramp samples this step spans the whole 0.002 amplitude: 0.002 -
                // 0.00013333 * 14 is about 0.00013.
                float deltaStep = Convert.ToSingle(0.00013333333);

                // The array is sized for an average of one second per interval. AddValue doubles
                // it when longer intervals overflow it, and the unused tail is cut off after the
                // loop.
                var values = new float[rrList.Count*ImportFreq];
                for (int i = 0; i < rrList.Count; i++)
                {
                    float intervalSamples = rrList[i]*ImportFreq;
                    // 0.03 s at 500 Hz gives 15 samples per half-spike, and for an interval
                    // shorter than 30 samples the half is cut to half the interval. For example,
                    // 0.8 s is 400 samples: 15 falling, 370 zero and 15 rising.
                    AoHalf = Convert.ToInt32(ImportRHalf*ImportFreq);
                    if (AoHalf*2 > intervalSamples)
                    {

                        AoHalf = Convert.ToInt32(Math.Truncate(intervalSamples/2));
                        InBetween = 0;
                    }
                    else
                    {
                        InBetween = Convert.ToInt32(intervalSamples - AoHalf*2);
                    }
                    // The falling half continues the rising half that ended the previous interval,
                    // forming one spike; the first interval starts with flat zeros instead.
                    if (i > 0)
                        for (int j = 0; j < AoHalf; j++)
                            AddValue(ref values, ref valueCount, ImportAmp - deltaStep * j);
                    else
                        for (int j = 0; j < AoHalf; j++)
                            AddValue(ref values, ref valueCount, 0);
                    for (int j = 0; j < InBetween; j++)
                        AddValue(ref values, ref valueCount, 0);
                    for (int j = AoHalf - 1; j >= 0; j--)
                        AddValue(ref values, ref valueCount, ImportAmp - deltaStep * j);
                    // The last interval gets its falling half plus 250 zero samples, which is half
                    // a second of trailing baseline.
                    if (i == rrList.Count - 1)
                    {
                        for (int j = 0; j < AoHalf; j++)
                            AddValue(ref values, ref valueCount, ImportAmp - deltaStep * j);
                        for (int j = 0; j < 250; j++)
                            AddValue(ref values, ref valueCount, 0);
                    }
                }
                //обрезаем NaN-ные элементы
                if (values.Length > valueCount)
                    Array.Resize(ref values, valueCount);
                return values;
            }
            return new float[0];
        }

        private static void AddValue(ref float[] data, ref int index, float value)
        {
            if (data.Length < index + 1)
                Array.Resize(ref data, data.Length*2);
            data[index] = value;
            index++;
        }

        /// <summary>
        /// Загружает файл с длинами интервалов R-R 
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <returns>экземпляр данных файла с данными о длинах интервалов</returns>
        public static RRRecord Load(string fileName)
        {
            var result = new RRRecord();
            using (var reader = new StreamReader(fileName, Encoding.GetEncoding(1251)))
            {
                string line;
                int value;
                var rrList = new List<float>(300);
                while ((line = reader.ReadLine()) != null)
                {
                    // Any line containing a semicolon, such as the header Write emits, is ignored;
                    // lines that are not whole integers are dropped by TryParse.
                    if (line.Contains(";"))
                        continue;
                    if (Int32.TryParse(line.Trim(), out value))
                        rrList.Add(value/1000f);
                }
                result.Data = GenerateCurveByRR(rrList);
                // A file with fewer than two intervals yields null rather than a record.
                if (rrList.Count > 1)
                {
                    result.Data = GenerateCurveByRR(rrList);
                    result.Frequency = ImportFreq;
                }
                else
                    result = null;
            }
            return result;

        }

        /// <summary>
        /// Записыввет файл с длинами интервалов R-R 
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <param name="qrsTimes">Список меток R-волн</param>
        public static void Write(string fileName, List<double> qrsTimes)
        {
            using (var writer = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
            {
                writer.WriteLine("; MelraVex RR ASCII export file. Version 1.0");
                // Each line is the gap between consecutive times multiplied by 1000 and rounded,
                // so times in seconds become milliseconds; for example, 1.0 and 1.85 give 850.
                // Fewer than two times write only the header.
                for (int i = 1; i < qrsTimes.Count; i++)
                    writer.WriteLine(Convert.ToInt32((qrsTimes[i]-qrsTimes[i-1])*1000).ToString());
            }
        }
    }
}

/*
 * Provides static wrappers for high-pass, low-pass, band-pass and band-reject filtering, plus a
 * three-point moving-average smoother. Each filter overload first checks the arrays, the sampling
 * rate and the cut-off edges, and clips the requested range to both arrays. It then gets
 * Butterworth coefficients from ButterworthIIRF_Designing.GetCoefficients_1_Standard, builds a new
 * IIRFilter from them with double-pass offline filtration switched on, and calls DoFilterDirect.
 * Band overloads swap reversed edges and fall back to a high-pass when the upper edge reaches half
 * the sampling rate. Smooth3_IPP overloads send the interior through an IPP FIR routine with three
 * equal taps, then overwrite the edge samples with averages that repeat the boundary sample.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Простые фильтры
    /// </summary>
    public static class SimpleFilters
    {
        /// <summary>
        /// Whole-array high-pass from source into dest. Unlike the other overloads, a null or empty
        /// source returns silently instead of throwing.
        /// </summary>
        public static void Filtration1HF(float[] source, float[] dest, float cutFreq, float freq, int order)
        {
            if (source == null)
                return;

            if (source.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            // The limit test is a strict greater-than, so a cut-off exactly at half the sampling
            // rate is accepted. With freq = 1000, cutFreq = 500 passes and 500.1 throws.
            if (cutFreq > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            // Coefficients and a new IIRFilter are created on every call, and the class holds no
            // fields, so nothing carries over from one call to the next.
            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.HF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            // Every filter overload in this class sets this flag to true before calling
            // DoFilterDirect.
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest);
        }

        /// <summary>
        /// Range high-pass that filters the samples starting at source[index1] into dest starting
        /// at index2, with count first shrunk to what fits in both arrays.
        /// </summary>
        public static void Filtration1HF(float[] source, int index1, float[] dest, int index2, int count, float cutFreq, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (cutFreq > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            // Start indices are checked with a strict less-than, so an empty array or an index
            // equal to Length throws here. The LF, band-pass and reject range overloads accept an
            // index equal to Length and then return on a zero count.
            if (!(index1 >= 0 && index2 >= 0 && index1 < source.Length && index2 < dest.Length))
            {
                throw new Exception("Один из начальных индексов выходит за границы массива!");
            }
            // Each count is clipped to its own array tail and the smaller one is used. With source
            // length 100, index1 90, dest length 50, index2 45 and count 20: cnt1 = 10, cnt2 = 5,
            // so count = 5.
            int cnt1 = count;
            int cnt2 = count;
            if (index1 + cnt1 > source.Length) cnt1 = source.Length - index1;
            if (index2 + cnt2 > dest.Length) cnt2 = dest.Length - index2;
            count = Math.Min(cnt1, cnt2);
            // After the index check, a clipped value is always positive, so a negative count here
            // can only come from a negative count passed in by the caller.
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;
            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.HF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest, index1, index2, count);
        }

        /// <summary>
        /// In-place variant: the same array is passed as both source and destination, so the output
        /// replaces the input. The array reference itself is never reassigned.
        /// </summary>
        public static void Filtration1HF(ref float[] srcDst, float cutFreq, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (cutFreq > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.HF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(srcDst, srcDst);
        }

        /// <summary>
        /// In-place range high-pass. Index and count are checked before the frequencies, so a bad
        /// index throws its own message even when the frequency arguments are also invalid.
        /// </summary>
        public static void Filtration1HF(ref float[] srcDst, int index, int count, float cutFreq, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Фильтруемый массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (!(index >= 0 && index < srcDst.Length))
            {
                throw new Exception("Начальный индекс выходит за границы массива!");
            }
            // Example: length 100, index 95 and count 10 clip count to 5, the samples from 95 to
            // 99.
            if (index + count > srcDst.Length)count = srcDst.Length - index;
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (cutFreq > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.HF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            // не будем выполнять экстраполяцию т.к. граничные участки композиции могут содержать артефакты
            iirfilter.UseSourseDataForPredictionsOffLine = false;
            // Source and destination offsets are both index, so the filtered range overwrites
            // exactly the samples it was read from and the rest of the array is left as it was.
            iirfilter.DoFilterDirect(srcDst, srcDst, index, index, count);
        }

        /// <summary>
        /// Фильтр нижних частот
        /// </summary>
        /// <param name="source">Входные данные</param>
        /// <param name="dest">Выходные данные</param>
        /// <param name="cutFreq">Частота среза</param>
        /// <param name="freq">Частота дискретизации</param>
        /// <param name="order">Порядок фильтра</param>
        public static void Filtration1LF(float[] source, float[] dest, float cutFreq, float freq, int order)
        {
            // Whole-array low-pass. Unlike the whole-array high-pass, a null array throws here
            // instead of returning.
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            // cnt is used only to spot an empty job and to size the pass-through copy.
            // DoFilterDirect still gets both whole arrays.
            int cnt = source.Length;
            if (cnt > dest.Length)
                cnt = dest.Length;
            if (cnt == 0)
                return;

            // A cut-off at or above half the sampling rate is handled as a pass-through: the first
            // cnt samples are copied unfiltered. With freq = 1000, cutFreq = 500 copies while 499
            // filters.
            if (cutFreq >= 0.5 * freq)
            {
                Array.Copy(source, dest, cnt);
                return;
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest);
        }

        public static void Filtration1LF(float[] source, int index1, float[] dest, int index2, int count, float cutFreq, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            // The start indices may equal the array length. Such a start leaves zero samples after
            // clipping and returns below without filtering.
            if (!(index1 >= 0 && index2 >= 0 && index1 <= source.Length && index2 <= dest.Length))
            {
                throw new Exception("Один из начальных индексов выходит за границы массива!");
            }
            int cnt1 = count;
            int cnt2 = count;
            if (index1 + cnt1 > source.Length) cnt1 = source.Length - index1;
            if (index2 + cnt2 > dest.Length) cnt2 = dest.Length - index2;
            count = Math.Min(cnt1, cnt2);
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;

            // The range pass-through copies only the clipped count of samples, between the two
            // offsets.
            if (cutFreq >= 0.5 * freq)
            {
                Array.Copy(source, index1, dest, index2, count);
                return;
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest, index1, index2, count);
        }

        public static void Filtration1LF(ref float[] srcDst, float cutFreq, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            // With source and destination the same array, a pass-through needs no copy, so the
            // method returns with the array untouched.
            if (cutFreq >= 0.5 * freq)
            {
                return;
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(srcDst, srcDst);
        }

        public static void Filtration1LF(ref float[] srcDst, int index, int count, float cutFreq, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Фильтруемый массив не создан!");

            if (srcDst.Length == 0)
                return;

            // Same range as index >= Length. Because the empty array already returned, index must
            // name an existing sample.
            if (index < 0 || index > srcDst.Length - 1)
            {
                throw new Exception("Начальный индекс выходит за границы массива!");
            }
            // Clipping is done against the single array only, since source and destination are the
            // same.
            if (index + count > srcDst.Length) count = srcDst.Length - index;
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (cutFreq >= 0.5 * freq)
            {
                return;
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, order, 1, (double)freq, (double)cutFreq);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            // не будем выполнять экстраполяцию т.к. граничные участки композиции могут содержать артефакты
            iirfilter.UseSourseDataForPredictionsOffLine = false;
            iirfilter.DoFilterDirect(srcDst, srcDst, index, index, count);
        }


        /// <summary>
        /// Band-pass between lch and hch. The edges may be given in either order because they are
        /// swapped below when reversed.
        /// </summary>
        public static void Filtration1Band(float[] source, float[] dest, float lch, float hch, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            // After the swap, lch is the lower edge, so only lch has to be checked against half
            // the sampling rate. With freq = 1000, lch = 500 throws and 499 goes on.
            if (lch >= 0.5*freq)
            {
                throw new Exception("Нижняя частота среза не может быть больше половины частоты квантования!");
            }
            // An upper edge at or above half the sampling rate leaves the band open at the top, so
            // the work is handed to the matching high-pass overload with lch as its cut-off. That
            // overload does its own null, empty and limit handling.
            if (lch < 0.5 * freq && hch >= 0.5 * freq)
            {
                Filtration1HF(source, dest, lch, freq, 2);
            }
            else 
            {

                // The empty-array check is made only on this band-pass path. The high-pass branch
                // above relies on the checks of the method it calls.
                int cnt = source.Length;
                if (cnt > dest.Length)
                    cnt = dest.Length;
                if (cnt == 0)
                    return;

                // Both edges are passed after the sampling rate, lower edge first, which the
                // earlier swap guarantees.
                double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, order, 1, (double)freq, (double)lch, (double)hch);

                IIRFilter iirfilter = new IIRFilter(_coeffs);
                iirfilter.UseDoublePassOffLineFiltration = true;
                iirfilter.DoFilterDirect(source, dest);
            }
        }

        /// <summary>
        /// Range band-pass. The same edge swap and high-pass fallback apply; the index and count
        /// checks run only on the band-pass path, because the fallback checks them itself.
        /// </summary>
        public static void Filtration1Band(float[] source, int index1, float[] dest, int index2, int count, float lch, float hch, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            if (lch >= 0.5 * freq)
            {
                throw new Exception("Нижняя частота среза не может быть больше половины частоты квантования!");
            }
            if (lch < 0.5 * freq && hch >= 0.5 * freq)
            {
                Filtration1HF(source, index1, dest, index2, count, lch, freq, 2);
            }
            else
            {

                if (!(index1 >= 0 && index2 >= 0 && index1 <= source.Length && index2 <= dest.Length))
                {
                    throw new Exception("Один из начальных индексов выходит за границы массива!");
                }
                int cnt1 = count;
                int cnt2 = count;
                if (index1 + cnt1 > source.Length) cnt1 = source.Length - index1;
                if (index2 + cnt2 > dest.Length) cnt2 = dest.Length - index2;
                // Clipping works as in the range high-pass: the shorter remaining tail of the two
                // arrays sets count.
                count = Math.Min(cnt1, cnt2);
                if (count < 0)
                {
                    throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
                }
                if (count == 0)
                    return;

                double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, order, 1, (double)freq, (double)lch, (double)hch);

                IIRFilter iirfilter = new IIRFilter(_coeffs);
                iirfilter.UseDoublePassOffLineFiltration = true;
                iirfilter.DoFilterDirect(source, dest, index1, index2, count);
            }
        }

        /// <summary>
        /// In-place range band-pass. It checks the array and the frequencies first, then either
        /// falls back to the in-place range high-pass or checks index and count itself.
        /// </summary>
        public static void Filtration1Band(ref float[] srcDst, int index, int count, float lch, float hch, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Фильтруемый массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            if (lch >= 0.5 * freq)
            {
                throw new Exception("Нижняя частота среза не может быть больше половины частоты квантования!");
            }
            if (lch < 0.5 * freq && hch >= 0.5 * freq)
            {
                // The fallback passes the caller's index and count unchanged; the high-pass
                // overload checks and clips them again.
                Filtration1HF(ref srcDst, index, count, lch, freq, order);
            }
            else
            {

                // The index is checked only on this path, so out-of-range indices are reported by
                // the high-pass overload when the fallback is taken.
                if (index < 0 || index >= srcDst.Length)
                {
                    throw new Exception("Начальный индекс выходит за границы массива!");
                }
                if (index + count > srcDst.Length) count = srcDst.Length - index;
                if (count < 0)
                {
                    throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
                }
                if (count == 0)
                    return;

                double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, order, 1, (double)freq, (double)lch, (double)hch);

                IIRFilter iirfilter = new IIRFilter(_coeffs);
                iirfilter.UseDoublePassOffLineFiltration = true;
                // не будем выполнять экстраполяцию т.к. граничные участки композиции могут содержать артефакты
                iirfilter.UseSourseDataForPredictionsOffLine = false;
                iirfilter.DoFilterDirect(srcDst, srcDst, index, count);
            }
        }

        /// <summary>
        /// In-place whole-array band-pass. An empty array returns before any frequency check, so
        /// invalid frequencies go unnoticed for empty input.
        /// </summary>
        public static void Filtration1Band(ref float[] srcDst, float lch, float hch, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Фильтруемый массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            if (lch >= 0.5*freq)
            {
                throw new Exception("Нижняя частота среза не может быть больше половины частоты квантования!");
            }
            if (lch < 0.5 * freq && hch >= 0.5 * freq)
            {
                Filtration1HF(ref srcDst, lch, freq, order);
            }
            else
            {
                double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, order, 1, (double)freq, (double)lch, (double)hch);

                IIRFilter iirfilter = new IIRFilter(_coeffs);
                iirfilter.UseDoublePassOffLineFiltration = true;
                iirfilter.DoFilterDirect(srcDst, srcDst);
            }
        }

        /// <summary>
        /// In-place band-reject. Both edges are checked against half the sampling rate before the
        /// swap, so either order fails the same way. An edge exactly at half the rate is accepted,
        /// and unlike band-pass there is no fallback branch.
        /// </summary>
        public static void Filtration1Reject(float[] srcDst, float lch, float hch, float freq, int order)
        {
            if (srcDst == null)
                throw new Exception("Массив не создан!");

            if (srcDst.Length == 0)
                return;

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            // Example: with freq = 1000, lch = 400 and hch = 501 throws, while 400 and 500 go
            // through to the designer.
            if (hch > 0.5 * freq || lch > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Reject, order, 1, (double)freq, (double)lch, (double)hch);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(srcDst, srcDst);
        }

        /// <summary>
        /// Band-reject from source into dest. The frequency checks come before the empty check, so
        /// invalid frequencies throw even for empty arrays.
        /// </summary>
        public static void Filtration1Reject(float[] source, float[] dest, float lch, float hch, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (hch > 0.5 * freq || lch > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            if (lch > hch)
            {
                float buf = lch;
                lch = hch;
                hch = buf;
            }

            // cnt only detects an empty job. The filter itself still gets both whole arrays.
            int cnt = source.Length;
            if (cnt > dest.Length)
                cnt = dest.Length;
            if (cnt == 0)
                return;

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Reject, order, 1, (double)freq, (double)lch, (double)hch);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest);
        }

        /// <summary>
        /// Range band-reject. It clips count to both arrays as the other range overloads do, after
        /// the frequency checks.
        /// </summary>
        public static void Filtration1Reject(float[] source, int index1, float[] dest, int index2, int count, float lch, float hch, float freq, int order)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Один из массивов не создан!");
            }

            if (freq <= 0)
            {
                throw new Exception("Частота квантования не может быть меньше или равна нулю!");
            }

            if (hch > 0.5 * freq || lch > 0.5 * freq)
            {
                throw new Exception("Частота среза не может быть больше половины частоты квантования!");
            }

            if (!(index1 >= 0 && index2 >= 0 && index1 <= source.Length && index2 <= dest.Length))
            {
                throw new Exception("Один из начальных индексов выходит за границы массива!");
            }
            int cnt1 = count;
            int cnt2 = count;
            if (index1 + cnt1 > source.Length) cnt1 = source.Length - index1;
            if (index2 + cnt2 > dest.Length) cnt2 = dest.Length - index2;
            count = Math.Min(cnt1, cnt2);
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;

            double[][] _coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Reject, order, 1, (double)freq, (double)lch, (double)hch);

            IIRFilter iirfilter = new IIRFilter(_coeffs);
            iirfilter.UseDoublePassOffLineFiltration = true;
            iirfilter.DoFilterDirect(source, dest, index1, index2, count);
        }

        /// <summary>
        /// Сглаживание последовательности для удаления высокочастотных шумов
        /// Последовательность для фильтра [1/3, 1/3, 1/3, ]
        /// </summary>
        /// <param name="source">Входные данные</param>
        /// <param name="dest">Выходные данные</param>
        public static void Smooth3_IPP(float[] source, float[] dest, float[] temp)
        {
            // Three-point moving average into dest. Arrays too short for a full window are copied,
            // and the outer samples use a window that repeats the boundary sample.
            if (source == null || dest == null)
            {
                throw new Exception("Массив источник или массив цель не создан!");
            }

            // Only the overlap of the two arrays is processed; any extra dest elements keep their
            // old values.
            int cnt = Math.Min(source.Length, dest.Length);
            if (cnt == 0)
                return;
            int last = cnt - 1;
            // One or two samples have no full three-sample window, so they are copied as they are.
            if (cnt == 1) dest[0] = source[0];
            else if (cnt == 2)
            {
                dest[0] = source[0];
                dest[1] = source[1];
            }
            else
            {
                // для размера, больше 3f
                if (cnt > 3)
                {
                    // A missing or short scratch buffer is swapped for a local six-element array.
                    // The caller's variable is not changed, because temp is passed by value.
                    if (temp == null || temp.Length < 6)
                    {
                        temp = new float[6];
                    }
                    // All three taps are one third in double precision, so the FIR output is the
                    // plain mean of each window.
                    double dob = (double)1 / (double)3;

                    int prev_index = 0;
                    unsafe
                    {
                        // The source pointer starts one sample in while dest starts at zero, and
                        // cnt - 1 outputs are produced. The first two outputs and the last one are
                        // then overwritten by the explicit edge formulas below.
                        fixed (float* srcPTR = &source[0 + 1])
                        fixed (float* dstPTR = &dest[0])
                        {
                            MelraVex.MathLib.IPPLibrary.IPPSignalProc.ippsFIR64f_Direct_32f(srcPTR, dstPTR, cnt - 1, new double[] { dob, dob, dob }, 3, temp, ref prev_index);
                        }
                    }
                }
                // The edges repeat the boundary sample. For source 3, 6, 9, 12: dest[0] =
                // (3+3+6)/3 = 4, dest[1] = (3+6+9)/3 = 6 and dest[3] = (12+12+9)/3 = 11. With
                // exactly three samples the FIR is skipped and these three lines fill all of dest.
                dest[0] = (source[0] + source[0] + source[1]) / (float)3;
                dest[1] = (source[0] + source[1] + source[2]) / (float)3;
                dest[last] = (source[last] + source[last] + source[last - 1]) / (float)3;
            }
        }

        /// <summary>
        /// Range form of the smoother: it works on count samples from source[index1] into
        /// dest[index2], with count clipped to both arrays as in the range filters.
        /// </summary>
        public static void Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp)
        {
            if (source == null || dest == null)
            {
                throw new Exception("Массив источник или массив цель не создан!");
            }
            // Start indices equal to the array length are accepted; they clip count to zero and
            // return below.
            if (!(index1 >= 0 && index2 >= 0 && index1 <= source.Length && index2 <= dest.Length))
            {
                throw new Exception("Начальный индес выходит за границы массива!");
            }
            int cnt1 = count;
            int cnt2 = count;
            if (index1 + cnt1 > source.Length) cnt1 = source.Length - index1;
            if (index2 + cnt2 > dest.Length) cnt2 = dest.Length - index2;
            count = Math.Min(cnt1, cnt2);
            if (count < 0)
            {
                throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
            }
            if (count == 0)
                return;

            int last = count - 1;
            // With one or two samples there is no full window, so the values are copied straight
            // across between the offsets.
            if (count == 1) dest[index2] = source[index1];
            else if (count == 2)
            {
                dest[index2] = source[index1];
                dest[index2 + 1] = source[index1 + 1];
            }
            else
            {
                // для размера, больше 3f
                if (count > 3)
                {
                    if (temp == null || temp.Length < 6)
                    {
                        temp = new float[6];
                    }
                    double dob = (double)1 / (double)3;

                    int prev_index = 0;
                    unsafe
                    {
                        // Both pointers are taken relative to the caller's offsets, keeping the
                        // same one-sample lead of source over dest as the whole-array overload.
                        fixed (float* srcPTR = &source[index1 + 1])
                        fixed (float* dstPTR = &dest[index2])
                        {
                            MelraVex.MathLib.IPPLibrary.IPPSignalProc.ippsFIR64f_Direct_32f(srcPTR, dstPTR, count - 1, new double[] { dob, dob, dob }, 3, temp, ref prev_index);
                        }
                    }
                }
                // Edge formulas as in the whole-array overload, shifted by index1 and index2. last
                // is count - 1, so the final write lands at dest[index2 + count - 1].
                dest[index2] = (source[index1] + source[index1] + source[index1 + 1]) / (float)3;
                dest[index2+1] = (source[index1] + source[index1 + 1] + source[index1 + 2]) / (float)3;
                dest[index2+last] = (source[index1+last] + source[index1+last] + source[index1+last - 1]) / (float)3;
            }
        }

        /// <summary>
        /// In-place smoother. Fewer than three samples leave the array unchanged; a null array
        /// throws.
        /// </summary>
        public static void Smooth3_IPP(ref float[] SourceDest, float[] temp)
        {
            if (SourceDest == null)
            {
                throw new Exception("Массив источник-цель не создан!");
            }

            int cnt = SourceDest.Length;
            int last = cnt - 1;
            if (cnt < 3)
                return;
                // The three edge values are computed before the in-place FIR overwrites the array,
                // because each formula needs the original samples.
                float val0 = (SourceDest[0] + SourceDest[0] + SourceDest[1]) / (float)3;
                float val1 = (SourceDest[0] + SourceDest[1] + SourceDest[2]) / (float)3;
                float val2 = (SourceDest[last] + SourceDest[last] + SourceDest[last - 1]) / (float)3;
                // для размера, больше 3f
                if (cnt > 3)
                {
                    if (temp == null || temp.Length < 6)
                    {
                        temp = new float[6];
                    }
                    double dob = (double)1 / (double)3;

                    int prev_index = 0;
                    unsafe
                    {
                        fixed (float* dstPTR = &SourceDest[0])
                        {
                            // The in-place FIR runs over all cnt samples, starting at element
                            // zero, with the same one-third taps and scratch-buffer rule as the
                            // other overloads.
                            MelraVex.MathLib.IPPLibrary.IPPSignalProc.ippsFIR64f_Direct_32f_I(dstPTR, cnt, new double[] { dob, dob, dob }, 3, temp, ref prev_index);
                        }
                    }
                }
                // Shifting left by one lines the in-place output up with the other overloads,
                // which read source from index 1. The last slot keeps its old value until val2
                // overwrites it, and with exactly three samples the shift only moves raw values,
                // all of which are then replaced.
                Array.Copy(SourceDest, 1, SourceDest, 0, SourceDest.Length - 1);
                SourceDest[0] = val0;
                SourceDest[1] = val1;
                SourceDest[last] = val2;
        }
    }
}

using System;
using System.Collections.Generic;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib
{
	/// <summary>
	/// Класс, реализующий базовые алгоритмы обработки сигналов 
	/// </summary>
	public static partial class Basic
	{
		#region Конвертирование <-> float|double

		#region конвертирование double -> float

		/// <summary>
		/// Конвертирование одного массива чисел с плавающей точкой double в массив float, 
		/// записываемый в третий переменный массив
		/// </summary>
		/// <param name="source">массив-источник, подготовленный к обработке функцией</param>
		/// <param name="dest">массив-цель, подготовленный к обработке функцией (записываемый, но не обязательно выделенный)</param>
		public static void ConvertArrayDoubleToFloat(Double[] source, Single[] dest)
		{

			if ((source == null) || (dest == null))
			{
				throw new Exception("Массив источник или массив источник-цель не создан!");
			}
			else
			{
				// If either array is empty, dest is left as it was and no exception is raised.
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					// Only the shorter of the two lengths is converted. Elements of dest past that
					// point are left untouched.
					Int32 len = Math.Min(dest.Length, source.Length);
					unsafe
					{
						// fixed pins the arrays so the native pointers stay valid during the call.
						// Taking element 0 needs a non-empty array, hence the length check above.
						fixed (Double* pSource = &(source[0]))
						{
							fixed (Single* pDest = &(dest[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsConvert_64f32f(pSource, pDest, len);
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Конвертирование одного массива чисел с плавающей точкой double в массив float, 
		/// возвращаемый фyнкцией
		/// </summary>
		/// <param name="source">массив-источник, подготовленный к обработке функцией </param>
		/// <returns>массив-цель со значениями равным конвертированным значениям массива-источника</returns>
		public static Single[] ConvertArrayDoubleToFloat(Double[] source)
		{

			if (source == null)
			{
				throw new Exception("Массив-источник не создан!");
			}
			else
			{
				if (source.Length == 0)
				{
					// An empty source gives a new empty array, not null.
					return new Single[0];
				}
				else
				{
					// The result always matches the source length.
					Single[] dest = new Single[source.Length];
					unsafe
					{
						fixed (Double* pSource = &(source[0]))
						{
							fixed (Single* pDest = &(dest[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsConvert_64f32f(pSource, pDest, source.Length);
							}
						}
					}

					return dest;

				}
			}
		}

		#endregion конвертирование double -> float

		#region конвертирование float -> double

		/// <summary>
		/// Конвертирование одного массива чисел с плавающей точкой float в массив double, 
		/// записываемый в третий переменный массив
		/// </summary>
		/// <param name="source"> массив-источник, подготовленный к обработке функцией </param>
		/// <param name="dest"> массив-цель, подготовленный к обработке функцией (записываемый, но не обязательно выделенный) </param>
		public static void ConvertArrayFloatToDouble(Single[] source, Double[] dest)
		{

			if ((source == null) || (dest == null))
			{
				throw new Exception("Массив источник или массив источник-цель не создан!");
			}
			else
			{
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					// Only the common prefix of source and dest is converted.
					Int32 len = Math.Min(dest.Length, source.Length);
					unsafe
					{
						fixed (Single* pSource = &(source[0]))
						{
							fixed (Double* pDest = &(dest[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsConvert_32f64f(pSource, pDest, len);
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Конвертирование одного массива чисел с плавающей точкой float в массив double, 
		/// возвращаемый фyнкцией
		/// </summary>
		/// <param name="source"> массив-источник, подготовленный к обработке функцией </param>
		/// <returns> массив-цель со значениями равным конвертированным значениям массива-источника </returns>
		public static Double[] ConvertArrayFloatToDouble(Single[] source)
		{

			if (source == null)
			{
				throw new Exception("Массив-источник не создан!");
			}
			else
			{
				if (source.Length == 0)
				{
					// An empty source gives an empty array, not null.
					return new Double[0];
				}
				else
				{
					Double[] dest = new Double[source.Length];
					unsafe
					{
						fixed (Single* pSource = &(source[0]))
						{
							fixed (Double* pDest = &(dest[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsConvert_32f64f(pSource, pDest, source.Length);
							}
						}
					}

					return dest;

				}
			}
		}

		#endregion конвертирование float -> double

		#endregion Конвертирование <-> float|double

		#region Пороговая отбраковка массива

		#region Обнуляющая отбраковка массива

		/// <summary>
		/// Выполняет пороговую отбраковку массива по уровню LowBound, заменяя элементы, не проходящие порог 0
		/// </summary>
		/// <param name="source">массив-источник</param>
		/// <param name="dest">массив-приемник</param>
		/// <param name="threshold">уровень отбраковки</param>
		public static void Threshold_LB_IPP(Single[] source, Single[] dest, Single threshold)
		{
			if ((source == null) || (dest == null))
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					// Only the common prefix of source and dest is processed. The rest of dest is
					// not written.
					Int32 elt = Math.Min(source.Length, dest.Length);
					// Elements are compared with "less than" against threshold. In-range elements
					// are copied unchanged.
					IppCmpOp cmp = IppCmpOp.ippCmpLess;
					unsafe
					{
						fixed (Single* pSource = &(source[0]), pDest = &(dest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_32f(pSource, pDest, elt, threshold, cmp);
						}
					}
				}
			}
		}

		/// <summary>
		/// Выполняет пороговую отбраковку массива по уровню LowBound, заменяя элементы, не проходящие порог 0
		/// in-place
		/// </summary>
		/// <param name="SourceDest">массив source-dest</param>
		/// <param name="threshold">уровень отбраковки</param>
		public static void Threshold_LB_IPP(Single[] SourceDest, Single threshold)
		{
			if (SourceDest == null)
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if (SourceDest.Length == 0)
				{
					// do nothing
				}
				else
				{
					Int32 elt = SourceDest.Length;
					IppCmpOp cmp = IppCmpOp.ippCmpLess;
					unsafe
					{
						fixed (Single* pSD = &(SourceDest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_32f_I(pSD, elt, threshold, cmp);

						}
					}
				}
			}
		}

		/// <summary>
		/// Выполняет пороговую отбраковку массива по уровню HighBound, заменяя элементы, не проходящие порог 0
		/// </summary>
		/// <param name="source">массив-источник</param>
		/// <param name="dest">массив-приемник</param>
		/// <param name="threshold">уровень отбраковки</param>
		public static void Threshold_HB_IPP(Single[] source, Single[] dest, Single threshold)
		{
			if ((source == null) || (dest == null))
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					Int32 elt = Math.Min(source.Length, dest.Length);
					// Elements are compared with "greater than" against threshold.
					IppCmpOp cmp = IppCmpOp.ippCmpGreater;
					unsafe
					{
						fixed (Single* pSource = &(source[0]), pDest = &(dest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_32f(pSource, pDest, elt, threshold, cmp);
						}
					}
				}
			}
		}

		/// <summary>
		/// Выполняет пороговую отбраковку массива  по уровню HighBound, заменяя элементы, не проходящие порог 0
		/// in-place
		/// </summary>
		/// <param name="SourceDest">массив source-dest</param>
		/// <param name="threshold">уровень отбраковки</param>
		public static void Threshold_HB_IPP(Single[] SourceDest, Single threshold)
		{
			if (SourceDest == null)
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if (SourceDest.Length == 0)
				{
					// do nothing
				}
				else
				{
					Int32 elt = SourceDest.Length;
					IppCmpOp cmp = IppCmpOp.ippCmpGreater;
					unsafe
					{
						fixed (Single* pSD = &(SourceDest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_32f_I(pSD, elt, threshold, cmp);

						}
					}
				}
			}
		}

		#endregion Обнуляющая отбраковка массива

		#region Выравнивающая (подавляющая, гасящая...) отбраковка
/// <summary>
		/// Порог отбраковки элементов массива: если Source[i] < low то Source[i] = lowVal 
		/// если Source[i] > high то Source[i] = highVal, если low <= Source[i] <=high то 
		/// Source[i] = Source[i] не изменяется 
		/// </summary>
		/// <param name="source">- Массив источник</param>
		/// <param name="dest">- Массив приемник</param>
		/// <param name="lowBound">- Нижняя граница отбраковки</param>
		/// <param name="lowValue">- значение замены для элементов меньше lower</param>
		/// <param name="highBound">- Верхняя граница отбраковки</param>
		/// <param name="highValue">- значение замены для элементов больше higher</param>
		public static void Threshold_IPP(float[] source, float[] dest, Single lowBound, Single lowValue,
										Single highBound, Single highValue)
		{
			if ((source == null) || (dest == null))
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					// Only the common prefix is processed. The rest of dest is not written.
					Int32 elt = Math.Min(source.Length, dest.Length);
					unsafe
					{
						fixed (Single* pSource = &(source[0]), pDest = &(dest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_LTValGTVal_32f(pSource, pDest, elt,
															lowBound, lowValue, highBound, highValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Порог отбраковки элементов массива: если Source[i] < low то Source[i] = lowVal 
		/// если Source[i] > high то Source[i] = highVal, если low <= Source[i] <=high то 
		/// Source[i] = Source[i] не изменяется 
		/// </summary>
		/// <param name="source">- Массив источник</param>
		/// <param name="index"> Индекс элемента, с которого начинается обработка</param>
		/// <param name="count">- Количество обрабатываемых элементов</param>
		/// <param name="dest">- Массив приемник</param>
		/// <param name="lowBound">- Нижняя граница отбраковки</param>
		/// <param name="lowValue">- значение замены для элементов меньше lower</param>
		/// <param name="highBound">- Верхняя граница отбраковки</param>
		/// <param name="highValue">- значение замены для элементов больше higher</param>
		public static void Threshold_IPP(float[] source, Int32 index, Int32 count, float[] dest, Single lowBound, Single lowValue,
										Single highBound, Single highValue)
		{
			if ((source == null) || (dest == null))
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if ((source.Length == 0) || (dest.Length == 0))
				{
					// do nothing
				}
				else
				{
					// dest needs only count elements because output is written from dest[0].
					// source must cover index + count.
					if ((source.Length < (count + index)) || (dest.Length < count))
					{
						throw new Exception("Недостаточная длина одного из массивов");
					}
					if ((index < 0) || (count < 0))
					{
						throw new Exception("Неадекватные начальный индекс или длина");

					}
					else
					{
						unsafe
						{
							// The source pointer starts at element index while the destination
							// starts at 0, so the output is shifted to the front of dest.
							fixed (Single* pSource = &(source[index]), pDest = &(dest[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsThreshold_LTValGTVal_32f(pSource, pDest, count,
																lowBound, lowValue, highBound, highValue);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Порог отбраковки элементов массива: если Source[i] < low то Source[i] = lowVal 
		/// если Source[i] > high то Source[i] = highVal, если low <= Source[i] <=high то 
		/// Source[i] = Source[i] не изменяется 
		/// </summary>
		/// <param name="sourceDest">Массив источник-приемник</param>
		/// <param name="lowBound">- Нижняя граница отбраковки</param>
		/// <param name="lowValue">- значение замены для элементов меньше lower</param>
		/// <param name="highBound">- Верхняя граница отбраковки</param>
		/// <param name="highValue">- значение замены для элементов больше higher</param>
		public static void Threshold_IPP(float[] sourceDest, Single lowBound, Single lowValue,
										Single highBound, Single highValue)
		{
			if (sourceDest == null)
			{
				throw new Exception("Исходный массив не создан!");
			}
			else
			{
				if (sourceDest.Length == 0)
				{
					// do nothing
				}
				else
				{
					Int32 elt = sourceDest.Length;
					unsafe
					{
						fixed (Single* pSD = &(sourceDest[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsThreshold_LTValGTVal_32f_I(pSD, elt,
															lowBound, lowValue, highBound, highValue);
						}
					}
				}
			}
		}

		#endregion Выравнивающая (подавляющая, гасящая...) отбраковка

		#endregion Пороговая отбраковка массива

		#region для IPP

		#region Выбор по моде захватом в высоту заданного окна и диапазона выбранных значений


		/// <summary>
		/// Расчет среднего значения наиболее популярного диапазона(который может быть определен по Гистограмме)
		/// </summary>
		/// <param name="source"> - массив-источник </param>
		/// <param name="min"> - начальная граница гистограммы </param>
		/// <param name="max"> - конечная граница гистограммы </param>
		/// <param name="step"> - величина бинов в Гистограмме </param>
		/// <param name="meanVal"> - выходное значение, полученное после расчетов </param>
		public static Boolean ModeValue(float[] source, Single min, Single max, Single step, out Single meanVal)
		{
			meanVal = 0;
			// ws is the number of whole bins between min and max. The small epsilon stops a ratio
			// that lands just under a whole number from being cut one short. For example, (1.0 -
			// 0) / 0.1 can come out as 9.9999995, which would truncate to 9 without it.
			Int32 ws = (Int32)((max - min) / step + 0.000001);
			// max is lowered to the last whole bin edge, so values past it are skipped instead of
			// indexing beyond the arrays. For example, min 0, max 1.05 and step 0.1 give ws = 10
			// and max = 1.0.
			max = min + ws * step;
			// A non-positive ws means max <= min or the step is wider than the range, so no
			// histogram is built.
			if (ws <= 0)
			{
				return false;
			}
			else
			{
				// The arrays hold ws + 1 slots because a value exactly equal to max maps to index
				// ws.
				Int32[] c = new Int32[ws + 1];
				Single[] m = new Single[ws + 1];
				Int32 i;
				for (i = 0; i < source.Length; i++)
				{
					if (source[i] > max)
					{
						continue;
					}
					if (source[i] < min)
					{
						continue;
					}
					// This uses the same epsilon as ws, so a value sitting on a bin edge falls
					// into the upper bin, and max itself falls into slot ws.
					Int32 j = (Int32)((source[i] - min) / step + 0.000001);
					// The first hit seeds the bin mean directly, which avoids multiplying by a
					// zero count.
					if (c[j] == 0)
					{
						m[j] = source[i];
					}
					else
					{
						// This is a running mean of the bin. For example, a mean of 2 over 3
						// values plus a new value of 6 gives (2*3 + 6) / 4 = 3.
						m[j] = (m[j] * c[j] + source[i]) / (c[j] + 1);
					}
					c[j]++;
				}
				Int32 min1, max1;
				// Only the index of the largest count is used. If every count is zero, the check
				// below returns false.
				CalcMinMax_IPP(c, out min1, out max1);
				// A zero top count means no element fell inside [min, max].
				if (c[max1] == 0)
				{
					return false;
				}
				else
				{
					meanVal = m[max1];
					return true;
				}
			}
		}


		#region Нормированные выходные параметры spread и counts

		/// <summary>
		/// Расчет среднего значения наиболее популярного диапазона(который может быть определен по Гистограмме)
		/// </summary>
		/// <param name="source"> - массив-источник </param>
		/// <param name="min"> - начальная граница гистограммы </param>
		/// <param name="max"> - конечная граница гистограммы </param>
		/// <param name="step"> - величина бинов в Гистограмме </param>
		/// <param name="meanVal"> - выходное значение, полученное после расчетов(диапозон с наибольшим колличеством попаданий) </param>
		/// <param name="spread"> - выходное отношение из колличества попавших в диапозон к к общему колличеству в исходном массиве </param>
		public static Boolean ModeValue(float[] source, Single min, Single max, Single step,
		                                out Single meanVal, out Single spread)
		{
			spread = 0;
			meanVal = 0;
			// Bin count and edge snapping work the same as in the overload above, including the
			// epsilon.
			Int32 ws = (Int32)((max - min) / step + 0.000001);
			max = min + ws * step;

			if (ws <= 0)
			{
				return false;
			}
			else
			{
				Int32[] c = new Int32[ws + 1]; // для подсчета количеств попаданий в диапазон
				Single[] m = new Single[ws + 1]; // прибавлять результат от каждого прохода 
				Int32 i;
				for (i = 0; i < source.Length; i++)
				{
					if (source[i] > max)
					{
						continue;
					}
					if (source[i] < min)
					{
						continue;
					}
					Int32 j = (Int32)((source[i] - min) / step + 0.000001);
					if (c[j] == 0)
					{
						m[j] = source[i];
					}
					else
					{
						m[j] = (m[j] * c[j] + source[i]) / (c[j] + 1);
					}
					c[j]++;
				}
				// Определить max-ное значение в гистограмме
				Int32 min1, max1;
				CalcMinMax_IPP(c, out min1, out max1);
				spread = 0;
				if (c[max1] == 0)
				{
					return false;
				}
				else
				{
					// spread divides by the full source length, including values outside the
					// range. For example, 30 hits among 120 values give 0.25.
					spread = (float)c[max1] / (float)source.Length;
					meanVal = m[max1];
					return true;
				}
			}
		}

		/// <summary>
		/// Расчет среднего значения наиболее популярного диапазона(который может быть определен по Гистограмме)
		/// </summary>
		/// <param name="source"> - массив-источник </param>
		/// <param name="min"> - начальная граница гистограммы </param>
		/// <param name="max"> - конечная граница гистограммы </param>
		/// <param name="step"> - величина бинов в Гистограмме </param>
		/// <param name="meanVal"> - выходное значение, полученное после расчетов(диапозон с наибольшим колличеством попаданий) </param>
		/// <param name="spread"> - выходное отношение из колличества попавших в диапозон к к общему колличеству в исходном массиве </param>
		/// <param name="counts"> - массив битов </param>
		/// <param name="modePos"> модовое (наиболее часто встречающееся) значение гистограммы </param>
		public static Boolean ModeValue(float[] source, Single min, Single max, Single step,
		                                out Single meanVal, out Single spread, out Int32[] counts, out Int32 modePos)
		{
			spread = 0;
			meanVal = 0;
			// Bin count and edge snapping work the same as in the first overload.
			Int32 ws = (Int32)((max - min) / step + 0.000001);
			max = min + ws * step;
			modePos = 0;
			if (ws <= 0)
			{
				// counts is null only when no histogram could be built.
				counts = null;
				return false;
			}
			else
			{
				counts = new Int32[ws + 1]; // для подсчета количеств попаданий в диапазон
				Single[] m = new Single[ws + 1]; // прибавлять результат от каждого прохода 
				Int32 i;
				for (i = 0; i < source.Length; i++)
				{
					if (source[i] > max)
					{
						continue;
					}
					if (source[i] < min)
					{
						continue;
					}
					Int32 j = (Int32)((source[i] - min) / step + 0.000001);
					if (counts[j] == 0)
					{
						m[j] = source[i];
					}
					else
					{
						m[j] = (m[j] * counts[j] + source[i]) / (counts[j] + 1);
					}
					counts[j]++;
				}
				// Определить max-ное значение в гистограмме
				Int32 min1;
				// modePos is the index of the fullest bin. On failure the caller can still read
				// counts.
				CalcMinMax_IPP(counts, out min1, out modePos);
				spread = 0;
				if (counts[modePos] == 0)
				{
					return false;
				}
				else
				{
					// The denominator is the whole array, as in the overload above.
					spread = (float)counts[modePos] / (float)source.Length;
					meanVal = m[modePos];
					return true;
				}
			}
		}

		#endregion


		#endregion Выбор по моде захватом в высоту заданного окна и диапазона выбранных значений

		#region Средние арифметические
		 
		#region Простое усреднение
		/// <summary>
		/// Вычисление среднего арифметического(одномерного) всех значений исходного массива
		/// </summary>
		/// <param name="source">Одномерный исходный массив значений для усреднения</param>
		/// <returns>среднее арифметическое одномерного исходного массива</returns>
		public static Single AverageValue_IPP(Single[] source)
		{
			if (source == null)
			{
				throw new Exception("Массив источник не создан!");
			}
			else
			{
				if (source.Length == 0)
				{
					return 0;
				}
				else
				{
					Single mid = 0;
					// Arrays of up to 80 elements are summed in a managed loop with a Double
					// accumulator. Longer arrays go to ippsMean with the accurate hint.
					if (source.Length > 80)
					{
						unsafe
						{
							fixed (Single* pSource = &(source[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsMean_32f(pSource, source.Length, out mid,
																IppHintAlgorithm.ippAlgHintAccurate);
							}
						}
					}
					else
					{
						Double mid2 = 0;
						for (Int32 cntr = 0; cntr < source.Length; cntr++)
						{
							mid2 += source[cntr];
						}
						return (Single)(mid2 / source.Length);
					}
					return mid;
				}
			}
		}

		/// <summary>
		/// Вычисление среднего арифметического(одномерного) массива от index
		/// длинной в count
		/// </summary>
		/// <param name="source">Одномерный исходный массив значений для усреднения</param>
		/// <param name="index">Смещение с начала массива</param>
		/// <param name="count">Колличество значений</param>
		/// <returns>Среднее арифметическое от a[index] до a[index+count]</returns>
		public static Single AverageValue_IPP(Single[] source, Int32 index, Int32 count)
		{
			if (source == null)
			{
				throw new Exception("Массив не создан!");
			}
			// index must point inside the array even when count is zero.
			if ((index < 0) || (index >= source.Length))
			{
				throw new Exception("Начальный индекс выходит за границы массива!");
			}
			// A range running past the end is clipped, not rejected. For example, length 10, index
			// 7 and count 5 become count 3.
			if ((index + count) > source.Length)
			{
				count = source.Length - index;
			}
			if (count < 0)
			{
				throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
			}
			if (count == 0)
			{
				return 0;
			}
			else
			{
				// The switch between loop and IPP tests the whole array length, not count. A short
				// range in a long array still goes to IPP.
				if (source.Length > 80)
				{
					Single mid = 0;
					unsafe
					{
						fixed (Single* pSource = &(source[index]))
						{
							IppStatus stsRes = IPPSignalProc.ippsMean_32f(pSource, count, out mid,
															IppHintAlgorithm.ippAlgHintAccurate);
						}
					}
					return mid;
				}
				else
				{
					Double mid = 0;
					Int32 maxInd = index + count;
					for (Int32 cntr = index; cntr < maxInd; cntr++)
					{
						mid += source[cntr];
					}
					return (Single)(mid / count);
				}
			}
		}

		/// <summary>
		/// Вычисление среднего арифметического(одномерного) всех значений исходного массива
		/// </summary>
		/// <param name="source">Одномерный исходный массив значений для усреднения</param>
		/// <returns>среднее арифметическое одномерного исходного массива</returns>
		public static Double AverageValue_IPP(Double[] source)
		{
			if (source == null)
			{
				throw new Exception("Массив источник не создан!");
			}
			else
			{
				if (source.Length == 0)
				{
					return 0;
				}
				else
				{
					// The Double version uses the same 80-element switch between loop and IPP.
					if (source.Length > 80)
					{
						Double mid = 0;
						unsafe
						{
							fixed (Double* pSource = &(source[0]))
							{
								IppStatus stsRes = IPPSignalProc.ippsMean_64f(pSource, source.Length, out mid);
							}
						}
						return mid;
					}
					else
					{
						Double mid = 0;
						for (Int32 cntr = 0; cntr < source.Length; cntr++)
						{
							mid += source[cntr];
						}
						return mid / source.Length;
					}

				}
			}
		}

		/// <summary>
		/// Вычисление среднего арифметического(одномерного) массива от index
		/// длинной в count
		/// </summary>
		/// <param name="source">Одномерный исходный массив значений для усреднения</param>
		/// <param name="index">Смещение с начала массива</param>
		/// <param name="count">Колличество значений</param>
		/// <returns>Среднее арифметическое от a[index] до a[index+count]</returns>
		public static Double AverageValue_IPP(Double[] source, Int32 index, Int32 count)
		{
			if (source == null)
			{
				throw new Exception("Массив не создан!");
			}
			if ((index < 0) || (index >= source.Length))
			{
				throw new Exception("Начальный индекс выходит за границы массива!");
			}
			// The range is clipped to the end of the array, as in the Single overload.
			if ((index + count) > source.Length)
			{
				count = source.Length - index;
			}
			if (count < 0)
			{
				throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
			}
			if (count == 0)
			{
				return 0;
			}
			else
			{
				// As in the Single version, the switch depends on the array length, not count.
				if (source.Length > 80)
				{
					Double mid = 0;
					unsafe
					{
						fixed (Double* pSource = &(source[index]))
						{
							IppStatus stsRes = IPPSignalProc.ippsMean_64f(pSource, count, out mid);
						}
					}
					return mid;
				}
				else
				{
					Double mid = 0;
					Int32 maxInd = index + count;
					for (Int32 cntr = index; cntr < maxInd; cntr++)
					{
						mid += source[cntr];
					}
					return mid / count;
				}
			}
		}

		/// <summary>
		/// Вычисление аккумуляционным способом среднего арифметического одномерного массива 
		/// 
		/// </summary>
		/// <param name="prevValue">Среднее предыдущих значений</param>
		/// <param name="nextPeace">массив новых значений</param>
		/// <param name="N">колличество значений, по которым получено предыдущее среднее</param>
		/// <param name="newN">колличество значений, по которым получено текущее среднее</param>
		/// <returns></returns>
		public static Single AverageValue_Accum(Single prevValue, Single[] nextPeace, Int32 N, out Int32 newN)
		{
			newN = N;
			// An empty or null chunk leaves both the mean and the count unchanged.
			if ((nextPeace == null) || (nextPeace.Length == 0))
			{
				return prevValue;
			}
			else
			{
				Single sum = SumArray_IPP(nextPeace);
				newN = N + nextPeace.Length;
				// The previous mean is re-weighted by its count before the new chunk is added. For
				// example, prevValue 2 with N 4, plus a chunk summing to 6 over 2 values, gives (8
				// + 6) / 6 ≈ 2.33.
				return (N * prevValue + sum) / newN;
			}
		}

		/// <summary>
		/// Вычисление аккумуляционным способом среднего арифметического одномерного массива 
		/// (доступное изменение размерности)
		/// </summary>
		/// <param name="prevValue">Среднее предыдущих значений</param>
		/// <param name="nextValue">Новое значение</param>
		/// <param name="N">колличество значений, по которым получено предыдущее среднее</param>
		/// <param name="newN">колличество значений, по которым получено текущее среднее</param>
		/// <returns>Среднее значение</returns>
		public static Single AverageValue_Accum(Single prevValue, Single nextValue, Int32 N, out Int32 newN)
		{
			newN = N + 1;
			// With N = 0 the result is simply nextValue, whatever prevValue holds.
			return (N * prevValue + nextValue) / newN;
		}
		#endregion Простое усреднение

		#region Усреднение массивов 

		/// <summary>
		/// Усреднение массивов значений
		/// </summary>
		/// <param name="source">список массивов</param>
		/// <returns>одномерный массив - среднее арифметическое списка массивов</returns>
		public static Single[] AverageValue(List<Single[]> source)
		{
			if (source == null)
			{
				throw new Exception("Список массивов для усреднения не создан!");
			}
			else
			{
				if (source.Count == 0)
				{
					return new Single[0];
				}
				else if (source.Count == 1)
				{
					// With one array a copy is returned, so the caller cannot change the list
					// entry through the result.
					return source[0].Clone() as Single[];
				}
				else
				{
					// The result length comes from the first array, and every added array is read
					// only for that many elements.
					Single[] res = new Single[source[0].Length];
					for (Int32 i = 0; i < source.Count; i++)
					{
						// res starts at zero and each array is added in place. Division comes once
						// at the end, not per step.
						AddArray_IPP(res, source[i], res.Length);
					}
					MulConst_IPP(res, 1f / source.Count);
					return res;
				}
			}
		}

		/// <summary>
		/// Усреднение массивов значений с учетом индексов требуемых массивов
		/// </summary>
		/// <param name="source">Список требуемых массивов значений</param>
		/// <param name="indexes">Массив индексов требуемых массивов</param>
		/// <returns>одномерный массив - среднее арифметическое всех требуемых массивов</returns>
		public static Single[] AverageValue(List<Single[]> source, Int32[] indexes)
		{
			if (source == null)
			{
				throw new Exception("Список массивов для усреднения не создан!");
			}
			if (indexes == null)
			{
				throw new Exception("Массив индексов усредняемых кривых не создан!");
			}
			else
			{
				if (source.Count == 0)
				{
					return new Single[0];
				}
				else if (indexes.Length == 0)
				{
					// An empty index list returns zeros of the first array's length rather than an
					// empty array.
					return new Single[source[0].Length];
				}
				else if (indexes.Length == 1)
				{
					// A single index returns a copy of that array. Its length may differ from
					// source[0].
					return source[indexes[0]].Clone() as Single[];
				}
				else
				{
					// Several indexes produce a result sized by source[0], not by the indexed
					// arrays.
					Single[] res = new Single[source[0].Length];
					for (Int32 i = 0; i < indexes.Length; i++)
					{
						AddArray_IPP(res, source[indexes[i]], res.Length);
					}
					MulConst_IPP(res, 1f / indexes.Length);
					return res;
				}
			}
		}

		/// <summary>
		/// Усреднение массивов значений с учетом индексов требуемых массивов
		/// </summary>
		/// <param name="source">Список требуемых массивов значений</param>
		/// <param name="indexes">Список индексов требуемых массивов</param>
		/// <returns>одномерный массив - среднее арифметическое всех требуемых массивов</returns>
		public static Single[] AverageValue(List<Single[]> source, List<Int32> indexes)
		{
			if (source == null)
			{
				throw new Exception("Список массивов для усреднения не создан!");
			}
			if (indexes == null)
			{
				throw new Exception("Список индексов усредняемых кривых не создан!");
			}
			else
			{
				if (source.Count == 0)
				{
					return new Single[0];
				}
				else if (indexes.Count == 0)
				{
					// As in the array overload, no indexes yields zeros of the first array's
					// length.
					return new Single[source[0].Length];
				}
				else if (indexes.Count == 1)
				{
					return source[indexes[0]].Clone() as Single[];
				}
				else
				{
					Single[] res = new Single[source[0].Length];
					for (Int32 i = 0; i < indexes.Count; i++)
					{
						AddArray_IPP(res, source[indexes[i]], res.Length);
					}
					MulConst_IPP(res, 1f / indexes.Count);
					return res;
				}
			}
		}

		/// <summary>
		/// Взвешенное усреднение
		/// </summary>
		/// <param name="source">Список требуемых массивов значений</param>
		/// <param name="weights">Список весов для каждого массива</param>
		/// <returns>Взвешенное среднее</returns>
		public static Single[] AverageValue_Weighted(IList<Single[]> source, IList<Single> weights)
		{
			if (source == null)
			{
				throw new Exception("Список массивов для усреднения не создан!");
			}
			if (weights == null)
			{
				throw new Exception("Список весов усредняемых кривых не создан!");
			}
			else
			{
				if (source.Count == 0)
				{
					return new Single[0];
				}
				else
				{
					// Arrays without a matching weight, or weights without a matching array, are
					// ignored.
					Int32 cntSourceAndWeights = Math.Min(source.Count, weights.Count);
					// Определим количество элементов в первом массиве с ненулевым весом
					Int32 cntSourceElements = 0;
					// The result length is taken from the first array whose weight is positive.
					// Leading zero or negative weights do not set it.
					for (Int32 i = 0; i < cntSourceAndWeights; i++)
					{
						if ((Double)weights[i] > 0)
						{
							cntSourceElements = source[i].Length;
							break;
						}
					}
					if (cntSourceElements == 0)
					{
						// When no weight is positive, zeros of the first array's length are
						// returned.
						return new Single[source[0].Length];
					}
					else
					{
						Single[] res = new Single[cntSourceElements];
						Single[] tmp = new Single[cntSourceElements];
						Single totalWeight = 0;
						for (Int32 i = 0; i < cntSourceAndWeights; i++)
						{
							// Only exact zero weights are skipped here. Negative weights still
							// enter both the sum and totalWeight.
							if (weights[i] == 0) continue;
							totalWeight += weights[i];
							// Saxpy_IPP accumulates weight * source[i] into res, so res always
							// holds the running weighted sum.
							Saxpy_IPP(weights[i], source[i], res, res);
						}
						// When totalWeight is not positive the unnormalised weighted sum is
						// returned, which avoids a division by zero or by a negative total.
						if (totalWeight > 0)
						{
							MulConst_IPP(res, 1f / totalWeight);
						}
						return res;
					}
				}
			}
		}

		/// <summary>
		/// Взвешенное усреднение
		/// </summary>
		/// <param name="source">Список требуемых массивов значений</param>
		/// <param name="weights">Список весов для каждого массива</param>
		/// <returns>Взвешенное среднее</returns>
		public static Double[] AverageValue_Weighted(IList<Double[]> source, IList<Double> weights)
		{
			if (source == null)
			{
				throw new Exception("Список массивов для усреднения не создан!");
			}
			if (weights == null)
			{
				throw new Exception("Список весов усредняемых кривых не создан!");
			}
			else
			{
				if (source.Count == 0)
				{
					return new Double[0];
				}
				else
				{
					Int32 cntSourceAndWeights = Math.Min(source.Count, weights.Count);
					// Определим количество элементов в первом массиве с ненулевым весом
					Int32 cntSourceElements = 0;
					for (Int32 i = 0; i < cntSourceAndWeights; i++)
					{
						// The length rule is the same as in the Single overload: the first
						// positive weight decides it.
						if (weights[i] > 0)
						{
							cntSourceElements = source[i].Length;
							break;
						}
					}
					if (cntSourceElements == 0)
					{
						return new Double[source[0].Length];
					}
					else
					{
						Double[] res = new Double[cntSourceElements];
						Double[] tmp = new Double[cntSourceElements];
						Double totalWeight = 0;
						for (Int32 i = 0; i < cntSourceAndWeights; i++)
						{
							// Only exact zero weights are skipped. Negative ones are summed.
							if (weights[i] == 0) continue;
							totalWeight += weights[i];
							Saxpy_IPP(weights[i], source[i], res, res);
						}
						// Normalisation runs only for a positive total, as in the Single overload.
						if (totalWeight > 0)
						{
							MulConst_IPP(res, 1d / totalWeight);
						}
						return res;
					}
				}
			}
		}

		#endregion Усреднение массивов в список List

		#region Выбор элементов по маске и среднее

		/// <summary>
		/// Вычислить среднее по маске
		/// </summary>
		/// <param name="source">массив source</param>
		/// <param name="mask">массив-маска</param>
		/// <param name="passed">проверка результата</param>
		/// <param name="averVal">Выходное вычисленное значение</param>
		/// <returns></returns>
		public static Boolean AverageValue_Mask(Single[] source, Byte[] mask, Byte passed, out Single averVal)
		{
			// Covers the whole source length. The count is then clipped to the mask length inside.
			// A null source fails here, before the null check of the called overload.
			return AverageValue_Mask(source, mask, 0, source.Length, passed, out averVal);
		}

		/// <summary>
		/// Вычислить среднее по маске начиная с index и элементов count
		/// </summary>
		/// <param name="source">массив-источник</param>
		/// <param name="mask">массив-маска</param>
		/// <param name="index">Индекс указывающий на начало обработки в массиве</param>
		/// <param name="count">Количество обрабатываемых элементов</param>
		/// <param name="passed">проверка результата</param>
		/// <param name="averVal">Вычисленное выходное среднее</param>
		/// <returns></returns>
		public static Boolean AverageValue_Mask(Single[] source, Byte[] mask, Int32 index, Int32 count, Byte passed, out Single averVal)
		{
			averVal = 0;
			if ((source == null) || (mask == null))
			{
				throw new Exception("Один из массивов не создан!");
			}
			if ((source.Length == 0) || (mask.Length == 0))
			{
				return false;
			}
			else
			{
				// Начиная с индекса index: идти до конца, если СЧЕТ закончился
				// То если не хватило до конца массива остановимся раньше
				if ((index >= 0) && (index < source.Length) && (index < mask.Length))
				{
				}
				else
				{
					throw new Exception("Начальный индекс выходит за границы массива");
				}
				// A negative count is rejected before clipping, so clipping cannot hide it.
				if (count < 0)
				{
					throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
				}
				// count is clipped against both arrays, so the shorter of source and mask bounds
				// the range.
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if ((index + count) > mask.Length)
				{
					count = mask.Length - index;
				}
				if (count == 0)
				{
					return false;
				}
				else
				{
					Single sum = 0;
					Int32 numPoints = 0;
					Int32 maxInd = index + count;
					for (Int32 i = index; i < maxInd; i++)
					{
						// An element counts only when its mask byte equals passed exactly.
						if (mask[i] == passed)
						{
							numPoints++;
							sum += source[i];
						}
					}
					// A range with no passing mask bytes returns false with averVal 0.
					if (numPoints == 0)
					{
						return false;
					}
					else
					{
						averVal = sum / numPoints;
						return true;
					}
				}
			}
		}

		#endregion Выбор элементов по маске и среднее

		#region среднее по статистической отбраковке (одиночные выбросы и белый шум)
		/// <summary>
		/// Статистическая отбраковка
		/// </summary>
		/// <param name="source">Исходный массив данных </param>
		/// <param name="index">Начальная позиция (отсчет) от которого ищется среднее и проверяются выбивающиеся элементы</param>
		/// <param name="count">Количество отсчетов после index</param>
		/// <param name="k">Граница для того, чтобы определить выскакивает там не элемент или нет</param>
		/// <param name="removed">Долю забракованных отсчетов</param>
		/// <returns></returns>
		public static Single AverageValue_Statistic(Single[] source, Int32 index, Int32 count, Single k, out Single removed)
		{
			if (source == null)
			{
				throw new Exception("Массив-источник не создан!");
			}
			if (source.Length == 0)
			{
				// An empty source reports everything removed and a mean of 0.
				removed = 1; // чтобы совпадало AverageValue_Statistic(source) с предыдущей версией
				return 0;
			}
			else
			{
				if ((index >= 0) && (index < source.Length))
				{
					// do nothing
				}
				else
				{
					throw new Exception("Начальный индекс выходит за границы массива!");
				}
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if (count < 0)
				{
					throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
				}
				if (count == 0)
				{
					removed = 1; // чтобы совпадало AverageValue_Statistic(source) с предыдущей версией
					return 0;
				}
				else
				{
					if (k < 0)
					{
						throw new Exception("Число стандартных отклонений не может быть меньше 0!");
					}
					Single mean, stdDev;
					// The mean and σ are taken over the same clipped range that is filtered below.
					StdDevAndMid_IPP(source, index, count, out mean, out stdDev);
					// The acceptance band is k standard deviations around the mean.
					stdDev = k * stdDev;

					Double sum = 0;
					Int32 pnum = 0;

					Int32 maxInd = index + count;
					for (Int32 i = index; i < maxInd; i++)
					{
						Single tmpval = source[i] - mean;
						tmpval = ((tmpval < 0) ? -tmpval : tmpval);
						// The test is strict "<". With k = 0, or with all values equal (σ = 0), no
						// element passes, and the fallback below applies.
						if (tmpval < stdDev)
						{
							sum += source[i];
							pnum++;
						}
					}
					if (pnum == 0)
					{
						// When every element is rejected, removed is 1 and the plain mean of the
						// range is returned instead of 0.
						removed = 1;
						return AverageValue_IPP(source, index, count);
					}
					else
					{
						// removed is the rejected fraction. For example, 8 kept out of 10 gives
						// 0.2.
						removed = (Single)(count - pnum) / (Single)count;
						return (Single)(sum / pnum);
					}
				}
			}
		}

		/// <summary>
		/// Статистическая отбраковка
		/// </summary>
		/// <param name="source">Исходный массив данных </param>
		/// <param name="k">Граница для того, чтобы определить выскакивает там не элемент или нет</param>
		/// <param name="removed">Долю забракованных отсчетов</param>
		/// <returns>Вычисленное среднее</returns>
		public static Single AverageValue_Statistic(Single[] source, Single k, out Single removed)
		{

			if (source == null)
			{
				throw new Exception("Массив-источник не создан!");
			}
			if (source.Length == 0)
			{
				removed = 1; // чтобы совпадало AverageValue_Statistic(source) с предыдущей версией
				return 0;
			}
			else
			{
				// The full-array form delegates with index 0 and the whole length.
				return AverageValue_Statistic(source, 0, source.Length, k, out removed);
			}
		}

		#endregion среднее по статистической отбраковке (одиночные выбросы и белый шум)

		#endregion Средние арифметические

		#region Стандартное отклонение и дисперсия

		#region Стандартное отклонение

		#region Среднее и Ско обычным методом и через IPP

		/// <summary>
		/// Расчет стандартного отклонения
		/// </summary>
		/// <param name="source">Исходный массив значений</param>
		/// <returns>Вычисленное стандартного отклонения</returns>
		public static Single StdDev_IPP(Single[] source)
		{
			if ((source == null))
			{
				throw new Exception("Массив не создан или имеет нулевую длину!");
			}
			else if (source.Length <= 1)
			{
				return 0;
			}
			else
			{
				// Arrays longer than 10 go to ippsStdDev. Shorter ones use the managed two-pass
				// loop.
				if (source.Length > 10)
				{
					Single sd = 0;
					unsafe
					{
						fixed (Single* pSource = &(source[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsStdDev_32f(pSource, source.Length, out sd,
															IppHintAlgorithm.ippAlgHintAccurate);
						}
					}
					return sd;
				}
				else
				{
					Single mid = AverageValue_IPP(source);
					Double dev = 0;
					for (Int32 cntr = 0; cntr < source.Length; cntr++)
					{
						Double tmpVal = source[cntr] - mid;
						dev += tmpVal * tmpVal;
					}
					// The divisor is n - 1, the sample standard deviation. For example, values 1,
					// 2 and 3 give a mean of 2, squared deviations summing to 2, then 2 / 2 = 1
					// and σ = 1.
					dev /= source.Length - 1;
					return (Single)Math.Sqrt(dev);
				}
			}
		}

		/// <summary>
		/// Расчет стандартного отклонения для массива от Index длинной в Count
		/// </summary>
		/// <param name="source">Исходный массив значений</param>
		/// <param name="index">Смещение с начала массива</param>
		/// <param name="count">Колличество значений</param>
		/// <returns> Вычисленное стандартного отклонения</returns>
		public static Single StdDev_IPP(Single[] source, Int32 index, Int32 count)
		{
			if ((source == null))
			{
				throw new Exception("Массив не создан или имеет нулевую длину!");
			}
			else if (source.Length <= 1)
			{
				return 0;
			}
			else
			{
				if ((index >= 0) && (index < source.Length))
				{
					// do nothing
				}
				else
				{
					throw new Exception("Индекс выходит за границы массива");
				}
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if (count < 0)
				{
					throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
				}
				if (count == 0)
				{
					return 0;
				}
				else
				{
					// The IPP switch here depends on count, unlike the averaging overloads, which
					// use the array length.
					if (count > 10)
					{
						Single sd = 0;
						unsafe
						{
							fixed (Single* pSource = &(source[index]))
							{
								IppStatus stsRes = IPPSignalProc.ippsStdDev_32f(pSource, count, out sd,
																IppHintAlgorithm.ippAlgHintAccurate);
							}
						}
						return sd;
					}
					else
					{
						Single mid = AverageValue_IPP(source, index, count);
						Double dev = 0;
						Int32 maxInd = index + count;
						for (Int32 cntr = index; cntr < maxInd; cntr++)
						{
							Double tmpVal = source[cntr] - mid;
							dev += tmpVal * tmpVal;
						}
						// The divisor is n - 1, as in the whole-array version.
						if (count > 1) dev /= count - 1;
						return (Single)Math.Sqrt(dev);
					}
				}
			}
		}

		/// <summary>
		/// Расчет среднего  и стандартного отклонения для массива через IPP
		/// </summary>
		/// <param name="source">Исходный массив значений</param>
		/// <param name="mean">Вычисляемое значение среднего</param>
		/// <param name="stdDev">Вычисляемое значение стандартного отклонения</param>
		public static void StdDevAndMid_IPP(Single[] source, out Single mean, out Single stdDev)
		{
			if ((source == null))
			{
				throw new Exception("Массив не создан или имеет нулевую длину!");
			}
			mean = 0;
			stdDev = 0;
			// An empty array leaves mean and stdDev at 0.
			if (source.Length == 0)
			{ }
			else if (source.Length == 1)
			{
				// A single element is its own mean with zero spread.
				mean = source[0];
				stdDev = 0;
			}
			else
			{
				if (source.Length > 10)
				{
					unsafe
					{
						fixed (Single* pSource = &(source[0]))
						{
							IppStatus stsRes = IPPSignalProc.ippsMeanStdDev_32f(pSource, source.Length, out mean,
															out stdDev, IppHintAlgorithm.ippAlgHintAccurate);
						}
					}
				}
				else
				{
					mean = AverageValue_IPP(source);
					Double dev = 0;
					for (Int32 cntr = 0; cntr < source.Length; cntr++)
					{
						Double tmpVal = source[cntr] - mean;
						dev += tmpVal * tmpVal;
					}
					// This is the sample (n - 1) variance, matching StdDev_IPP.
					dev /= source.Length - 1;
					stdDev = (Single)Math.Sqrt(dev);
				}
			}
		}

		/// <summary>
		/// Расчет среднего  и стандартного отклонения для массива от index 
		/// длинной в count через IPP
		/// </summary>
		/// <param name="source">Исходный массив значений</param>
		/// <param name="index">Смещение с начала массива</param>
		/// <param name="count">Колличество значений</param>
		/// <param name="mean">Вычисленное среднее</param>
		/// <param name="stdDev">Вычисленное стандартно отклонение</param>
		public static void StdDevAndMid_IPP(Single[] source, Int32 index, Int32 count, out Single mean, out Single stdDev)
		{
			mean = 0;
			stdDev = 0;
			if ((source == null))
			{
				throw new Exception("Массив не создан или имеет нулевую длину!");
			}
			// An empty array returns zeros without checking index.
			if (source.Length == 0)
			{ }
			else
			{
				if ((index >= 0) && (index < source.Length))
				{
					// do nothing
				}
				else
				{
					throw new Exception("Индекс выходит за границы массива");
				}
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if (count < 0)
				{
					throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
				}
				if (count == 0)
				{
					return;
				}
				else if (count == 1)
				{
					mean = source[index];
					stdDev = 0;
				}
				else
				{
					if (count > 10)
					{
						unsafe
						{
							fixed (Single* pSource = &(source[index]))
							{
								IppStatus stsRes = IPPSignalProc.ippsMeanStdDev_32f(pSource, count, out mean, out stdDev,
																IppHintAlgorithm.ippAlgHintAccurate);
							}
						}
					}
					else
					{
						mean = AverageValue_IPP(source, index, count);
						Double dev = 0;
						Int32 maxInd = index + count;
						for (Int32 cntr = index; cntr < maxInd; cntr++)
						{
							Double tmpVal = source[cntr] - mean;
							dev += tmpVal * tmpVal;
						}
						dev /= count - 1;
						stdDev = (Single)Math.Sqrt(dev);

					}
				}
			}
		}

		#endregion Среднее и Ско обычным методом и через IPP

		#region  Ско с учетом маски
		/// <summary>
		/// Расчет стандартного отклонения с учетом маскии START
		/// </summary>
		/// <param name="source">источник для расчетов</param>
		/// <param name="index">смещение в источнике</param>
		/// <param name="count">длина данных от смещения</param>
		/// <param name="mask">маска смежности(0 - не смежно, если не 0 - смежно)</param>
		/// <param name="used">эталонное значение в маске смежности, приравненные к used по IPP = 1, противоположные = 0</param>
		/// <param name="StdDev">Вычисленное ско</param>
		public static Boolean StdDevWithMask(Single[] source, Int32 index, Int32 count,
												Byte[] mask, Byte used, out Single StdDev)
		{

			if ((source == null) || (mask == null))
			{
				throw new Exception("Массив-источник или массив-маска не создан!");
			}
			StdDev = 0;
			if (source.Length == 0)
			{
				return false;
			}
			else
			{
				// index is not range-checked here. The AverageValue_Mask call below throws on a
				// bad index.
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if ((index + count) > mask.Length)
				{
					count = mask.Length - index;
				}
				// A count that clipping made zero or negative returns false before any averaging.
				if (count <= 0)
				{
					return false;
				}
				else
				{
					Single mean;
					// The mean is taken only over elements whose mask matches used, in the same
					// range. False here means nothing matched.
					Boolean resM = AverageValue_Mask(source, mask, index, count, used, out mean);
					if (!resM)
					{
						return false;
					}
					else
					{
						Double dev = 0;
						Int32 cnt = 0;
						Int32 maxInd = index + count;
						for (Int32 cntr = index; cntr < maxInd; cntr++)
						{
							// The same mask test as the mean, so the deviation sum and the mean
							// cover the same elements.
							if (mask[cntr] != used) continue;

							Single tmpVal = source[cntr] - mean;
							dev += tmpVal * tmpVal;
							cnt++;
						}
						if (cnt == 0)
						{
							return false;
						}
						else if (cnt == 1)
						{
							// A single matching element returns true with StdDev left at 0.
							return true;
						}
						else
						{
							// The divisor is cnt - 1, the sample form, consistent with StdDev_IPP.
							dev /= cnt - 1;
							StdDev = (Single)Math.Sqrt(dev);
							return true;
						}

					}

				}
			}
		}

		/// <summary>
		/// Расчет стандартного отклонения с учетом маски END 
		/// </summary>
		/// <param name="source">источник для расчетов</param>
		/// <param name="mask">маска смежности(0 - не смежно, если не 0 - смежно)</param>
		/// <param name="used">эталонное значение в маске смежности, приравненные к used по IPP = 1, противоположные = 0</param>
		/// <param name="StdDev">Вычисленное ско</param>
		public static Boolean StdDevWithMask(Single[] source, Byte[] mask, Byte used, out Single StdDev)
		{
			// Covers the whole source. A null source fails here, before the called overload's
			// check.
			return StdDevWithMask(source, 0, source.Length, mask, used, out StdDev);
		}
		#endregion  Ско с учетом маски

		#region стандартное отклонение Double

		/// <summary>
		/// Расчет стандартного отклонения для массива от index 
		/// длинной в count
		/// </summary>
		/// <param name="source">Исходный массив значений</param>
		/// <param name="index">Смещение с начала массива</param>
		/// <param name="count">Колличество значений</param>
		/// <returns>Вычисленное стандартного отклонения</returns>
		public static Double StdDev_IPP(Double[] source, Int32 index, Int32 count)
		{
			if ((source == null))
			{
				throw new Exception("Массив не создан или имеет нулевую длину!");
			}
			else if (source.Length <= 1)
			{
				return 0;
			}
			else
			{
				if ((index >= 0) && (index < source.Length))
				{
					// do nothing
				}
				else
				{
					throw new Exception("Индекс выходит за границы массива");
				}
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if (count < 0)
				{
					throw new Exception("Число обрабатываемых отсчетов не может быть меньше нуля!");
				}
				if (count == 0)
				{
					return 0;
				}
				else
				{
					// As in the Single overload, the switch depends on count. The loop divides by
					// count - 1.
					if (count > 10)
					{
						Double sd = 0;
						unsafe
						{
							fixed (Double* pSource = &(source[index]))
							{
								IppStatus stsRes = IPPSignalProc.ippsStdDev_64f(pSource, count, out sd);
							}
						}
						return sd;
					}
					else
					{
						Double mid = AverageValue_IPP(source, index, count);
						Double dev = 0;
						Int32 maxInd = index + count;
						for (Int32 cntr = index; cntr < maxInd; cntr++)
						{
							Double tmpVal = source[cntr] - mid;
							dev += tmpVal * tmpVal;
						}
						if (count > 1) dev /= count - 1;
						return Math.Sqrt(dev);
					}
				}
			}
		}

		/// <summary>
		/// Расчет стандартного отклонения для массива от index 
		/// длинной в count
		/// </summary>
		/// <param name="source">Исходный массив</param>
		/// <returns>Вычисленное стандартного отклонения</returns>
		public static Double StdDev_IPP(Double[] source)
		{
			// A null source fails here, before the called overload's null check.
			return StdDev_IPP(source, 0, source.Length);
		}

		#endregion стандартное отклонение Double

		#endregion Стандартное отклонение

		#region  ДИСПЕРСИЯad
		/// <summary>
		/// Вычисление дисперсии изображения
		/// </summary>
		/// <param name="source">Исходный массив</param>
		/// <returns>Дисперсия </returns>
		public static Single Dispersion_IPP(Single[] source)
		{
			// This is the variance as the square of the sample (n - 1) standard deviation.
			Single s = StdDev_IPP(source);
			return s * s;
		}

		/// <summary>
		/// Вычисление дисперсии изображения. Указать поределенный участок массива
		/// </summary>
		/// <param name="source">Исходный массив</param>
		/// <param name="index">Смещение в массиве от начала массива</param>
		/// <param name="count">Длина выборки вычисленная от index(сколько элементов взять)</param>
		/// <returns>Дисперсия от элемента [Index] до элемента [Index+count]</returns>
		public static Single Dispersion_IPP(Single[] source, Int32 index, Int32 count)
		{
			Single s = StdDev_IPP(source, index, count);
			return s * s;
		}

		/// <summary>
		/// Вычисление среднего арифметического и дисперсии изображения
		/// </summary>
		/// <param name="source">Исходный массив</param>
		/// <param name="mean">Выходное среднее арифметическое изображения</param>
		/// <param name="disp">Выходная дисперсия</param>
		public static void Dispersion_IPP(Single[] source, out Single mean, out Single disp)
		{
			Single s;
			// The mean and σ come from the same pass. Variance is σ squared.
			StdDevAndMid_IPP(source, out mean, out s);
			disp = s * s;
		}

		/// <summary>
		/// Расчет среднего арифметического и дисперсии массива 
		/// начиная с элемента source[index] 
		/// до элемента source[index+count] включительно
		/// </summary>
		/// <param name="source">Исходный массив</param>
		/// <param name="index">Смещение в массиве от начала массива</param>
		/// <param name="count">Длина выборки вычисленная от index(сколько элементов взять)</param>
		/// <param name="mean">Выходное среднее арифметическое изображения</param>
		/// <param name="disp">Выходная дисперсия </param>
		public static void Dispersion_IPP(Single[] source, Int32 index, Int32 count,
									out Single mean, out Single disp)
		{
			Single s;
			StdDevAndMid_IPP(source, index, count, out mean, out s);
			disp = s * s;
		}

		/// <summary>
		/// АккумуляционнЫЙ рекуррентный метод расчета дисперсии
		/// </summary>
		/// <param name="x">Новый элемент</param>
		/// <param name="N">Количество элементов, учтённое в Mx и Mx2</param>
		/// <param name="Mx2">Среднее арифметическое квадратов предыдущих значений</param>
		/// <param name="Mx">Среднее арифметическое неквадратов предыдущих значений</param>
		/// <returns>Вычисленное значение дисперсии</returns>
		public static Single Dispersion_Accum(Single x, ref Int32 N, ref Single Mx2, ref Single Mx)
		{
			Single sumN = N + 1;
			// This updates the running means of x and x² by re-weighting with the old count. The
			// order matters: both updates use the old N, which is incremented only afterwards.
			Mx = (N * Mx + x) / sumN;
			Mx2 = (N * Mx2 + x * x) / sumN;
			N = N + 1;
			// This is the population variance E[x²] - E[x]², dividing by N, unlike the n - 1 used
			// by StdDev_IPP. For example, x = 1 then x = 3 gives Mx 2 and Mx2 5, so the variance
			// is 1.
			return Mx2 - Mx * Mx;
		}

		/// <summary>
		/// АккумуляционнЫЙ рекуррентный метод расчета дисперсии в интервале массива (доступное изменение размерности)
		/// </summary>
		/// <param name="source">Массив значений добавляемых в расчет</param>
		/// <param name="index">Смещение в массиве от начала массива</param>
		/// <param name="count">Длина выборки вычисленная от index(сколько элементов взять)</param>
		/// <param name="N">Количество элементов, учтённое в Mx и Mx2</param>
		/// <param name="Mx2">Среднее арифметическое квадратов предыдущих значений</param>
		/// <param name="Mx">Среднее арифметическое неквадратов предыдущих значений</param>
		/// <returns>Вычисленное значение дисперсии</returns>
		public static Single Dispersion_Accum(Single[] source, Int32 index, Int32 count,
												ref Int32 N, ref Single Mx2, ref Single Mx)
		{
			if (source == null || source.Length == 0)
			{
				// With nothing to add, the variance of the state already held is returned
				// unchanged.
				return Mx2 - Mx * Mx;
			}
			else
			{
				if ((index < 0) && (index > source.Length - 1))
				{
					throw new Exception("Начальный индекс выходит за границы массива!");
				}
				// The range is clipped to the end of the array.
				if ((index + count) > source.Length)
				{
					count = source.Length - index;
				}
				if (count == 0)
				{
					return Mx2 - Mx * Mx;
				}
				else
				{
					// The new total count is held as Single for the divisions below.
					Single sumN = N + count;
					Single sum = SumArray_IPP(source, index, count);
					// Mx and Mx2 are updated with the old N before N is replaced, the same order
					// as the single-value version.
					Mx = (N * Mx + sum) / sumN;
					Single tmp = Energy_IPP(source, index, count);
					Mx2 = (N * Mx2 + tmp) / sumN;
					// The Single total is rounded back to the integer count.
					N = Convert.ToInt32(sumN);
					return Mx2 - Mx * Mx;
				}
			}
		}

		#endregion дисперссия

		#region Расчет дисперсии для элементов, указанных маской


		/// <summary>
		/// расчет дисперсии и среднего арифметического для элементов имеющихправильные
		/// метки из исходного массива
		/// </summary>
		/// <param name="source">исходный массив</param>
		/// <param name="mask">массив масок</param>
		/// <param name="passed">правильное состояние маски</param>
		/// <param name="disp">вычисленная дисперсия</param>
		/// <param name="aver">вычисленное среднее</param>
		/// <returns></returns>
		public static Boolean Dispersion_Mask(Single[] source, Byte[] mask, Byte passed,
												out Single disp, out Single aver)
		{
			// Covers the whole source length. A null source fails here.
			return Dispersion_Mask(source, mask, 0, source.Length, passed, out disp, out aver);
		}
		#endregion Расчет дисперсии для элементов, указанных маской 

		#endregion Стандартное отклонение и дисперсия

		#endregion для IPP
	}
}

using System;
using System.Linq;
using MelraVex.MathLib;
using MelraVex.MathLib.Common;
using MelraVex.MathLib.IPPLibrary;
using System.Numerics;

namespace MelraVex.MathLib.Filters
{
	/// <summary>
	/// БИХ-фильтр
	/// </summary>
	public class IIRFilter : Filter
	{
		private double[] coeffs;			/// коэффициенты БИХ-фильтра
		private int coeffsLength;			/// длина массива коэффициентов
		private int tapsLength;			/// длина массива отводов
		private int order_;
		private bool useDoublePassOffLineFiltration = false;
		private int transBufferLength = 1000;
		private double h0 = 0;
		private IntPtr pState = IntPtr.Zero;
		private float[] delayLine;
		private float[] delayLine_;
		private float[] transBuffer;
		private bool resetFlag = false;

		#region Свойства

		public override bool Active
		{
			get
			{
				return active;
			}
			set
			{
				if (value != active)
				{
					active = value;
				}
			}
		}

		/// <summary>
		/// Порядок БИХ-фильтра
		/// </summary>
		public override int Order
		{
			get
			{
				// coeffsLength = 2*(order+1), so the order comes back as half of it minus one.
				return (coeffsLength >> 1) - 1;
			}
		}

		/// <summary>
		/// Длина промежуточного буфера
		/// </summary>
		public int TransBufferLength
		{
			get
			{
				return transBufferLength;
			}
			set
			{
				if (value <= 0)
					throw new Exception("Недопустимое значение длины промежуточного буфера");
				if (value != transBufferLength)
				{
					transBufferLength = value;
				}
			}
		}

		/// <summary>
		/// Использовать двунаправленную фильтрацию для автономного режима?
		/// </summary>
		public bool UseDoublePassOffLineFiltration
		{
			get
			{
				return useDoublePassOffLineFiltration;
			}
			set
			{
				useDoublePassOffLineFiltration = value;
			}
		}
		#endregion Свойства

		#region Методы

		// считывание отсчётов из массива
		int Read(long sourceIndex, float[] buffer, int bufferIndex, int count)
		{
			// The count is clipped to what remains in sourceArray, and the number of samples
			// actually copied is returned.
			long restLength = sourceArray.Length - sourceIndex;
			if (count > restLength)
				count = (int)restLength;
			Array.Copy(sourceArray, sourceIndex, buffer, bufferIndex, count);
			return count;
		}

		/// <summary>
		/// Конструирует объект
		/// </summary>
		/// <param name="coeffs">Массив коэффициентов [2][]</param>
		/// <param name="order">Порядок фильтра</param>
		/// <param name="phaseDelay">Задержка фильтра</param>
		/// <remarks>Каждый массив должен содержать не менее чем order + 1 элементов, а также иметь размер 2*(order + 1)</remarks>
		protected void Create(double[][] coeffs, int order, int phaseDelay)
		{
			if (coeffs == null || coeffs.Length != 2 || order < 1 || coeffs[0].Length < order + 1 ||
				coeffs[1].Length < order + 1 || phaseDelay < 0)
				throw new Exception();
			// Coefficients are stored flat as B[0..order] followed by A[0..order], which is the
			// layout the IPP IIR init call takes with order.
			coeffsLength = (order + 1) << 1;
			this.coeffs = new double[coeffsLength];
			Array.Copy(coeffs[0], 0, this.coeffs, 0, order + 1);
			Array.Copy(coeffs[1], 0, this.coeffs, order + 1, order + 1);
			this.phaseDelay = phaseDelay;
			pState = IntPtr.Zero;
			// h0 is the filter gain at frequency 0. SolveDelayLine uses it as the steady-state
			// output for a constant input.
			h0 = Filter_Designing.GetAFC(coeffs, 1, 0, 1);
		}

		/// <summary>
		/// Конструирует объект
		/// </summary>
		/// <param name="coeffs">Массив коэффициентов [2][]</param>
		protected void Create(double[][] coeffs)
		{
			if (coeffs == null || coeffs.Length != 2)
				throw new Exception();
			int a = coeffs[0].Length;
			int b = coeffs[1].Length;
			// If B and A differ in length, the shorter one is zero-padded at the end so that both
			// describe the same order. B of length 3 with A of length 2 becomes order 2 with A[2]
			// = 0.
			if (a == b)
				Create(coeffs, a - 1, 0);
			else
			{
				int newLength = (a > b ? a : b);
				double[][] newCoeffs = new double[][] { new double[newLength], new double[newLength] };
				Array.Copy(coeffs[0], newCoeffs[0], a);
				Array.Copy(coeffs[1], newCoeffs[1], b);
				Create(newCoeffs, newLength - 1, 0);
			}
		}

		/// <summary>
		/// конструктор
		/// </summary>
		protected IIRFilter()
		{
		}

		/// <summary>
		/// Конструирует объект
		/// </summary>
		/// <param name="coeffs">Массив коэффициентов [2][]</param>
		public IIRFilter(double[][] coeffs)
		{
			Create(coeffs);
		}

		/// <summary>
		/// Конструирует объект
		/// </summary>
		/// <param name="coeffsB">Массив коэффициентов B</param>
		/// <param name="coeffsA">Массив коэффициентов A</param>
		public IIRFilter(double[] coeffsB, double[] coeffsA)
		{
			Create(new double[][] { coeffsB, coeffsA });
		}

		/// <summary>
		/// Конструирует объект
		/// </summary>
		/// <param name="coeffs">Массив коэффициентов [2][]</param>
		/// <param name="order">Порядок фильтра</param>
		/// <param name="phaseDelay">Задержка фильтра</param>
		/// <remarks>Каждый массив должен содержать не менее чем order + 1 элементов, а также иметь размер 2*(order + 1)</remarks>
		public IIRFilter(double[][] coeffs, int order, int phaseDelay)
		{
			Create(coeffs, order, phaseDelay);
		}

		/// <summary>
		/// Освобождает ресурсы фильтра
		/// </summary>
		public override void Complete()
		{
			// Frees the native IPP state that DoFilter holds across calls and sets index to 0, so
			// the next DoFilter primes the filter again.
			if (pState == IntPtr.Zero)
				return;
			if (IPPSignalProc.ippsIIRFree64f_32f(pState) != 0)
				throw new Exception();
			pState = IntPtr.Zero;
			index = 0;
		}

		/// <summary>
		/// Перезапускает фильтр
		/// </summary>
		public override void Reset()
		{
			// Only a flag is set here; the state is rebuilt on the next DoFilter call.
			resetFlag = true;
		}

		private float[] sourceArray;

		// получить массив отводов фильтра
		public double[] GetTaps()
		{
			// The taps are padded by customDelay zeros in front of both the B and the A halves, so
			// the effective order becomes (tapsLength/2) - 1 and the delay is built into the
			// filter itself.
			tapsLength = coeffsLength + (customDelay << 1);
			double[] taps = new double[tapsLength];
			Array.Copy(coeffs, 0, taps, customDelay, coeffsLength);
			order_ = (tapsLength >> 1) - 1;
			// The delay lines grow only when needed, so a shorter order_ later reuses the larger
			// arrays.
			if (delayLine == null || order_ > delayLine.Length)
			{
				delayLine = new float[order_];
				delayLine_ = new float[order_];
			}
			return taps;
		}

		/// <summary>
		/// Builds a start-up input sequence for a constant input level. The first order_ values are
		/// x scaled by h0, the DC gain worked out in Create. A 2*order x 2*order linear system made
		/// from the B and A taps (the A taps with a negated sign) is solved by LU decomposition,
		/// and every other unknown is taken as the settling input. The result has 2*order values:
		/// the solved inputs followed by the original x.
		/// </summary>
		public float[] SolveDelayLine(double[] taps, int order, float[] x)
		{
			float[] y = new float[order];
			for (int i = 0; i < order; i++)
				y[i] = (float)(h0 * x[i]);
			double[,] A;
			A = new double[2 * order, 2 * order];
			for (int r = 0; r < 2; r++)
			{
				for (int s = 0; s <= order; s++)
				{
					double a = taps[(order + 1) * r + s];
					for (int i = 0; i < order; i++)
						A[s + i, (i << 1) + r] = (1 - (r << 1)) * a;
				}
			}
			double[] b = new double[2 * order];
			for (int i = 0; i < order; i++)
			{
				b[2 * i] = x[i];
				b[2 * i + 1] = y[i];
			}
			double[] b_ = new double[2 * order];
			for (int r = 0; r < order; r++)
				for (int i = 0; i < 2 * order; i++)
					b_[order + r] -= A[r, i] * b[i];
			double[] X_ = new double[2 * order];
			double[,] A_ = new double[2 * order, 2 * order];
			int[] idx = new int[2 * order];
			// The IPP small-matrix calls take byte strides; 8 is sizeof(double), and a row stride
			// of 2*order*8 describes the dense row-major A.
			SmallMatrixes.ippmLUDecomp_m_64f(A, 2 * order * 8, 8, idx, A_, 2 * order * 8, 8, 2 * order);
			SmallMatrixes.ippmLUBackSubst_mv_64f(A_, 2 * order * 8, 8, idx, b_, 8, X_, 8, 2 * order);
			float[] round = new float[2 * order];
			for (int i = 0; i < order; i++)
			{
				round[i] = (float)X_[2 * i];
				round[order + i] = x[i];
			}
			return round;
		}

		/// <summary>
		/// Отфильтровывает массив отсчётов
		/// </summary>
		/// <param name="sourceData">Массив отсчётов, подлежащих фильтрации</param>
		/// <param name="destinationData">Массив, куда будут сохранены отфильтрованные отсчёты</param>
		/// <param name="sourceIndex">Начальная позиция в source</param>
		/// <param name="destinationIndex">Начальная позиция в destination</param>
		/// <param name="count">Количество элементов массива, подлежащих фильтрации</param>
		/// <returns>Количество выходных отсчётов</returns>
		public override int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
		{
			if (count == 0) return 0;
			// Проверяем аргументы
			if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0)
				throw new Exception();
			int N = sourceData.Length;
			if (sourceIndex + count > N)
				throw new Exception();

			// Расчёт необходимой длины выходных данных
			int delay = customDelay + phaseDelay;
			// add is the delay modulo downFactor shifted into (-downFactor, 0], so i = index - add
			// starts the decimation phase ahead of index by the part of the delay that downFactor
			// does not divide. With delay = 5 and downFactor = 3, add = 2 - 3 = -1.
			int add = delay % downFactor - downFactor;
			int i = index - add;
			// Output count for this call is the number of decimation points that fall in [i, i +
			// count). With downFactor = 3, i = 2 and count = 5 it is (2+5+2)/3 - (2+2)/3 = 3 - 1 =
			// 2.
			int requiredLength = (i + count + downFactor - 1) / downFactor - (i + downFactor - 1) / downFactor;
			if (destinationIndex + requiredLength > destinationData.Length)
				throw new Exception();

			// Filter state is rebuilt on the first block of a stream (index == 0) or after Reset;
			// every later call continues from the IPP state left by the previous one.
			if ((index == 0) || resetFlag)
			{
				double[] taps = GetTaps();

				// The priming run needs order_ samples to fill the delay line plus
				// transientSegmentLength samples for the transient to settle, so that many samples
				// are extrapolated before sourceIndex.
				int preLongth = order_ + transientSegmentLength;
				// transBuffer is also the scratch buffer for decimated blocks, so it is never
				// shorter than the priming run, the priming run plus phaseDelay, or two decimation
				// periods.
				if (transBufferLength < preLongth)
					transBufferLength = preLongth;
				if (transBufferLength < phaseDelay + preLongth)
					transBufferLength = phaseDelay + preLongth;
				if (transBufferLength < (downFactor << 1))
					transBufferLength = (downFactor << 1);
				if ((transBuffer == null) || (transBuffer.Length != transBufferLength))
					transBuffer = new float[transBufferLength];

				// Произведём прогноз и прогонку на линии задержки
				if (useSourseDataForPredictionsOnLine)
				{
					predictor.SetSequence(sourceData, 0, N);
					predictor.Extrapolate(sourceIndex - preLongth, transBuffer, 0, preLongth);
				}
				else
				{
					int requiredPredictorLength = predictor.CountOfPoints;
					if (sourceIndex + requiredPredictorLength <= N)
						predictor.SetSequence(sourceData, sourceIndex, requiredPredictorLength);
					else
						predictor.SetSequence(sourceData, sourceIndex, N - sourceIndex);
					predictor.Extrapolate(-preLongth, transBuffer, 0, preLongth);
				}

				// Both delay-line copies start as the last order_ predicted samples; pass-through
				// mode emits delayLine as the first order_ output samples of the next block.
				Array.Copy(transBuffer, preLongth - order_, delayLine, 0, order_);
				Array.Copy(transBuffer, preLongth - order_, delayLine_, 0, order_);

				// Определение необходимой прогонки фильтра
				float x = transBuffer[0];
				float[] ff = new float[order_];
				for (int k = 0; k < order_; k++)
					ff[k] = x;
				// SolveDelayLine returns 2*order_ samples, which are run through the new state
				// before the predicted samples are.
				ff = SolveDelayLine(taps, order_, ff);

				unsafe
				{
					// A state left by an earlier stream is freed before the new one is allocated,
					// so reinitializing does not leak native memory.
					if (pState != IntPtr.Zero)
						if (IPPSignalProc.ippsIIRFree64f_32f(pState) != 0)
							throw new Exception();
					pState = IntPtr.Zero;
					if (IPPSignalProc.ippsIIRInitAlloc64f_32f(ref pState, taps, order_, null) != 0)
						throw new Exception();


					// Прогонка
					fixed (float* pff = &ff[0])
					{
						if (IPPSignalProc.ippsIIR64f_32f_I(pff, (order_ << 1), pState) != 0)
							throw new Exception();
					}

					// Перестроение состояния фильтра
					fixed (float* ptrans = &transBuffer[0])
					{
						// Running the predicted samples after the settling sequence leaves the
						// state as if the filter had already processed the signal just before
						// sourceIndex; the filtered values in transBuffer are discarded.
						if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, preLongth, pState) != 0)
							throw new Exception();
					}
				}
				resetFlag = false;
			}

			// Обработка данных
			int viewLong;
			// delayLine_ collects the last order_ input samples seen so far. If the block is
			// shorter than order_, the tail of the old delay line is shifted left and the new
			// samples are appended.
			if (count < order_)
			{
				viewLong = order_ - count;
				Array.Copy(delayLine, count, delayLine_, 0, viewLong);
				Array.Copy(sourceData, sourceIndex, delayLine_, viewLong, count);
			}
			else
				Array.Copy(sourceData, sourceIndex + count - order_, delayLine_, 0, order_);
			// Фильтрация
			if (active)
			{
				if (downFactor == 1)
				{
					unsafe
					{
						// With no decimation IPP writes straight into destinationData, so the
						// output count equals count.
						fixed (float* psourceData = &sourceData[sourceIndex])
						{
							fixed (float* pdestinationData = &destinationData[destinationIndex])
							{
								if (IPPSignalProc.ippsIIR64f_32f(psourceData, pdestinationData, count, pState) != 0)
									throw new Exception();
							}
						}

					}
					index += count;
				}
				else
				{
					// With decimation each block is filtered into transBuffer and only every
					// downFactor-th sample is kept, so blockSize never exceeds transBufferLength.
					int blockSize = transBufferLength;
					unsafe
					{
						fixed (float* psourceData = &sourceData[sourceIndex])
						{
							fixed (float* ptransBuffer = &transBuffer[0])
							{
								int d;
								float* pss = psourceData;
								while (count > 0)
								{
									if (blockSize > count)
										blockSize = count;
									if (IPPSignalProc.ippsIIR64f_32f(pss, ptransBuffer, blockSize, pState) != 0)
										throw new Exception();

									// d is the offset in this block of the first sample to keep.
									// It keeps the decimation phase continuous across blocks and
									// calls because index advances by whole blocks.
									d = downFactor - (index - add) % downFactor;
									if (d == downFactor)
										d = 0;

									for (int l = d; l < blockSize; l += downFactor)
									{
										// Произвести децимацию
										destinationData[destinationIndex] = transBuffer[l];
										destinationIndex++;
									}
									// index counts input samples over the whole stream, and that
									// count drives both the phase here and the re-priming check
									// above.
									index += blockSize;
									count -= blockSize;
									pss += blockSize;
								}
							}
						}
					}
				}
			}
			else
			{
				// Транзитная передача
				int blockSize = transBufferLength;

				// Прогонка фильтра без вывода результата
				unsafe
				{
					viewLong = count;
					fixed (float* psourceData = &sourceData[sourceIndex])
					{
						fixed (float* ptransBuffer = &transBuffer[0])
						{
							float* pss = psourceData;
							while (viewLong > 0)
							{
								if (blockSize > viewLong)
									blockSize = viewLong;
								if (IPPSignalProc.ippsIIR64f_32f(pss, ptransBuffer, blockSize, pState) != 0)
									throw new Exception();
								viewLong -= blockSize;
								pss += blockSize;
							}
						}
					}

					if (downFactor == 1)
					{
						// Pass-through output is the input delayed by order_ samples: the order_
						// samples held from the previous block come first, followed by the start
						// of this block.
						viewLong = count - order_;

						if (viewLong > 0)
						{
							Array.Copy(sourceData, sourceIndex, destinationData, destinationIndex + order_, viewLong);
							Array.Copy(delayLine, 0, destinationData,
								destinationIndex, order_);
						}
						else
							Array.Copy(delayLine, 0, destinationData, destinationIndex, count);
						index += count;
					}
					else
					{
						viewLong = count - order_;
						int di = 0;
						// j tracks the decimation phase over the held delay line followed by the
						// new samples; only samples with j == 0 are kept.
						int j = (index - add) % downFactor;
						int dp;
						// прокачка delayLine
						for (int l = 0; l < order_; l++)
						{
							if (j == 0)
							{
								delayLine[di] = delayLine[l];
								di++;
							}
							j++;
							if (j == downFactor)
								j = 0;
						}

						dp = 0;
						for (int l = 0; l < viewLong; l++)
						{
							if (j == 0)
							{
								if (di < order_)
								{
									delayLine[di] = sourceData[sourceIndex + l];
									di++;
								}
								else
								{
									// Kept samples that do not fit in delayLine are written
									// directly to destinationData after the order_ held samples.
									destinationData[destinationIndex + order_ + dp] = sourceData[sourceIndex + l];
									dp++;
								}
							}
							j++;
							if (j == downFactor)
								j = 0;
						}
						viewLong = requiredLength - order_;
						if (viewLong > 0)
						{
							Array.Copy(delayLine, 0, destinationData, destinationIndex, order_);
						}
						else
							Array.Copy(delayLine, 0, destinationData, destinationIndex, requiredLength);
						index += count;
					}
				}
			}
			// delayLine_ now holds the last order_ inputs and becomes the delay line for the next
			// call in every mode.
			Array.Copy(delayLine_, delayLine, order_);
			return requiredLength;
		}

		/// <summary>
		/// Отфильтровывает массив отсчётов напрямую
		/// </summary>
		/// <param name="sourceData">Массив отсчётов, подлежащих фильтрации</param>
		/// <param name="destinationData">Массив, куда будут сохранены отфильтрованные отсчёты</param>
		/// <param name="sourceIndex">Начальная позиция в source</param>
		/// <param name="destinationIndex">Начальная позиция в destination</param>
		/// <param name="count">Количество элементов массива, подлежащих фильтрации</param>
		/// <returns>Количество выходных отсчётов</returns>
		public override int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count)
		{
			// sourceArray is held only for the length of the call so that Read can act as the read
			// delegate over the array.
			sourceArray = sourceData;
			int v = DoFilterDirect(new FilterReadDelegate(Read), destinationData, sourceIndex, destinationIndex, count);
			sourceArray = null;
			return v;
		}

		/// <summary>
		/// Отфильтровывает массив отсчётов напрямую
		/// </summary>
		/// <param name="sourceData">Массив отсчётов, подлежащих фильтрации</param>
		/// <param name="destinationData">Массив, куда будут сохранены отфильтрованные отсчёты</param>
		/// <param name="sourceIndex">Начальная позиция в source</param>
		/// <param name="destinationIndex">Начальная позиция в destination</param>
		/// <param name="count">Количество элементов массива, подлежащих фильтрации</param>
		/// <returns>Количество выходных отсчётов</returns>
		public override int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count)
		{
			if (count == 0) return 0;
			// Проверяем аргументы
			if (sourceData == null || destinationData == null || sourceIndex < 0 || destinationIndex < 0 || count < 0)
				throw new Exception();
			int N = destinationData.Length;
			int requiredLength = (count + downFactor - 1) / downFactor;
			if (destinationIndex + requiredLength > N)
				throw new Exception();
			double[] taps;
			// Offline filtering uses the stored coefficients without customDelay padding and
			// builds a new IPP state for each call, so it does not depend on or change the online
			// state.
			int trueOrder = (coeffsLength >> 1) - 1;
			int pd = phaseDelay;
			if (active)
				taps = coeffs;
			else
			{
				// In pass-through the taps become B = 1 and A = 1, an identity filter. phaseDelay
				// is set to 0 for the call and restored at the end.
				taps = new double[coeffsLength];
				taps[0] = 1;
				taps[trueOrder + 1] = 1;
				phaseDelay = 0;
			}
			int emptyCount = trueOrder + transientSegmentLength;
			if (transBufferLength < emptyCount)
				transBufferLength = emptyCount;
			if (transBufferLength < phaseDelay + emptyCount)
				transBufferLength = phaseDelay + emptyCount;
			if (transBufferLength < (downFactor << 1))
				transBufferLength = (downFactor << 1);
			// Double pass with decimation filters the whole input in transBuffer before
			// decimating, so the buffer has to hold count plus the priming run.
			if ((downFactor != 1) && useDoublePassOffLineFiltration && (transBufferLength < emptyCount + count))
				transBufferLength = emptyCount + count;
			if ((transBuffer == null) || (transBuffer.Length != transBufferLength))
				transBuffer = new float[transBufferLength];
			IntPtr p = IntPtr.Zero;
			if (IPPSignalProc.ippsIIRInitAlloc64f_32f(ref p, taps, trueOrder, null) != 0)
				throw new Exception();
			unsafe
			{
				// Фильтрация с обращением времени

				if (useDoublePassOffLineFiltration)
				{
					if (downFactor == 1)
					{
						// Подготовка
						SerialAccessReader order1Reader = new SerialAccessReader(predictor, sourceData, sourceIndex, count, emptyCount,
							emptyCount, useSourseDataForPredictionsOffLine);
						// The extrapolated lead-in is filtered first so that the forward pass
						// starts settled; that output is discarded.
						order1Reader.Read(transBuffer, 0, emptyCount);
						fixed (float* ptrans = &transBuffer[0])
						{
							if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, emptyCount, p) != 0)
								throw new Exception();
						}
						int viewLong1 = order1Reader.Read(destinationData, destinationIndex, count);
						// Фильтрация с использованием памяти
						int delta = emptyCount;
						// After the real samples, the reader's extrapolated tail is filtered
						// forward too, so the reverse pass can start from the settled end rather
						// than from a cut.
						if (viewLong1 == count)
							delta = order1Reader.Read(transBuffer, 0, delta);
						fixed (float* pdestinationData = &destinationData[destinationIndex])
						{
							if (IPPSignalProc.ippsIIR64f_32f_I(pdestinationData, viewLong1, p) != 0)
								throw new Exception();

							if (viewLong1 == count)
							{
								if (delta > 0)
								{
									fixed (float* ptrans = &transBuffer[0])
									{
										if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, delta, p) != 0)
											throw new Exception();

										// Переинициализация
										if (IPPSignalProc.ippsIIRFree64f_32f(p) != 0)
											throw new Exception();
										p = IntPtr.Zero;
										// The state is reset between passes. The reversed tail
										// then primes the backward pass before the reversed data
										// are filtered, which cancels the phase shift.
										if (IPPSignalProc.ippsIIRInitAlloc64f_32f(ref p, taps, trueOrder, null) != 0)
											throw new Exception();

										// Реверсирование последнего для фильтра массива
										Array.Reverse(transBuffer, 0, delta);
										// Прогон прогноза в обратном порядке
										if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, delta, p) != 0)
											throw new Exception();
									}
								}
							}
							else // Переинициализация
							{
								if (IPPSignalProc.ippsIIRFree64f_32f(p) != 0)
									throw new Exception();
								p = IntPtr.Zero;
								if (IPPSignalProc.ippsIIRInitAlloc64f_32f(ref p, taps, trueOrder, null) != 0)
									throw new Exception();
							}

							// Обработка данных в обратном порядке
							if (viewLong1 > 0)
							{
								Array.Reverse(destinationData, destinationIndex, viewLong1);
								if (IPPSignalProc.ippsIIR64f_32f_I(pdestinationData, viewLong1, p) != 0)
									throw new Exception();
							}
						}
						// The delta - emptyCount tail samples that go beyond the priming length
						// are counted in the result. With a full tail this equals viewLong1.
						requiredLength = viewLong1 + delta - emptyCount;

						// Реверсирование получившегося результата
						Array.Reverse(destinationData, destinationIndex, requiredLength);
					}
					else
					{
						// Экстраполируем и подготавливаем экстраполированные данные к обработке фильтром
						SerialAccessReader order1Reader = new SerialAccessReader(predictor, sourceData, sourceIndex,
							count, emptyCount, emptyCount, useSourseDataForPredictionsOffLine);
						order1Reader.Read(transBuffer, 0, emptyCount);
						fixed (float* ptrans = &transBuffer[0])
						{
							if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, emptyCount, p) != 0)
								throw new Exception();
						}

						// Фильтрация с использованием памяти
						int delta = order1Reader.Read(transBuffer, 0, count + emptyCount);
						if (delta > 0)
						{
							fixed (float* ptrans = &transBuffer[0])
							{
								if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, delta, p) != 0)
									throw new Exception();
								// Переинициализация
								if (IPPSignalProc.ippsIIRFree64f_32f(p) != 0)
									throw new Exception();
								p = IntPtr.Zero;
								if (IPPSignalProc.ippsIIRInitAlloc64f_32f(ref p, taps, trueOrder, null) != 0)
									throw new Exception();

								// Реверсирование последнего для фильтра массива
								Array.Reverse(transBuffer, 0, delta);
								// Прогон в обратном порядке
								if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, delta, p) != 0)
									throw new Exception();
							}
						}

						// Перенос в destinationData в обратном порядке с децимацией
						delta = delta - emptyCount;
						// Reading transBuffer backward from index delta takes every downFactor-th
						// sample in original time order, undoing the reversal while decimating.
						requiredLength = (delta + downFactor - 1) / downFactor;
						for (int l = 0; l < requiredLength; l++)
						{
							destinationData[destinationIndex + l] = transBuffer[delta];
							delta -= downFactor;
						}
					}
				}
				else
				{
					// Одиночная фильтрация
					if (downFactor == 1)
					{
						SerialAccessReader order1Reader = new SerialAccessReader(predictor, sourceData, sourceIndex,
							count, emptyCount, phaseDelay, useSourseDataForPredictionsOffLine);
						// Single pass reads and discards emptyCount + phaseDelay samples so that
						// the output starts aligned with sourceIndex despite the filter delay.
						order1Reader.Read(transBuffer, 0, emptyCount + phaseDelay);

						fixed (float* ptrans = &transBuffer[0])
						{
							if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, emptyCount + phaseDelay, p) != 0)
								throw new Exception();
						}
						int viewLong1 = order1Reader.Read(destinationData, destinationIndex, count);
						if (viewLong1 > 0)
						{
							fixed (float* pdestinationData = &destinationData[destinationIndex])
							{
								if (IPPSignalProc.ippsIIR64f_32f_I(pdestinationData, viewLong1, p) != 0)
									throw new Exception();
							}
						}
						requiredLength = viewLong1;
					}
					else
					{
						int viewLong1 = transBufferLength;
						int delayAdd = -(emptyCount + phaseDelay);
						int dayAddrange = 0;
						int viewLong3 = destinationIndex;
						SerialAccessReader order1Reader = new SerialAccessReader(predictor, sourceData, sourceIndex,
							count, emptyCount, phaseDelay, useSourseDataForPredictionsOffLine);
						fixed (float* pdestinationData = &destinationData[destinationIndex])
						{
							fixed (float* ptrans = &transBuffer[0])
							{
								// The loop runs until the reader returns a short block. delayAdd
								// skips the lead-in plus phaseDelay samples, and dayAddrange keeps
								// every downFactor-th sample after that.
								while (viewLong1 == transBufferLength) // Чтение всех отсчётов
								{
									viewLong1 = order1Reader.Read(transBuffer, 0, transBufferLength);
									if (viewLong1 > 0)
									{
										if (IPPSignalProc.ippsIIR64f_32f_I(ptrans, viewLong1, p) != 0)
											throw new Exception();
									}
									for (int l = 0; l < viewLong1; l++)
									{
										if (delayAdd >= 0)
										{
											if ((dayAddrange) == 0)
											{
												destinationData[viewLong3] = transBuffer[l];
												viewLong3++;
											}
											dayAddrange++;
											if (dayAddrange == downFactor)
												dayAddrange = 0;
										}
										delayAdd++;
									}
								}
							}
						}
						requiredLength = viewLong3 - destinationIndex;
					}
				}
				if (IPPSignalProc.ippsIIRFree64f_32f(p) != 0)
					throw new Exception();
				// Restores the phaseDelay that pass-through mode set to 0.
				if (!active)
					phaseDelay = pd;
				return requiredLength;
			}
		}
		#endregion
	}

	/// <summary>
	/// Фильтр с двунаправленной (двухпроходной) фильтрацией
	/// </summary>
	public class DoublePassFilter<TSrcVal> : IOfflineFilter<TSrcVal>, IOfflineFilter<TSrcVal, TSrcVal>
	{
		/// <summary>
		/// Минимальный размер буфера для чтения экстраполированного потока (считывания), используемого при прямом проходе
		/// </summary>
		public const int MinReadBufferLength = 100;

		/// <summary>
		/// Длина участка переходного процесса (количество экстраполированных отсчётов)
		/// </summary>
		public int LengthOfTransientZone { get; set; }


		/// <summary>
		/// Распространяющаяся задержка обработки
		/// </summary>
		public double TimeDelay { get { return timeDelay; } }


		/// <summary>
		/// Необходимое количество истинных отсчётов из исходного массива перед исходным массивом
		/// </summary>
		public int LengthOfTrueSrcData_Left { get; set; }
		/// <summary>
		/// Необходимое количество истинных отсчётов из исходного массива после исходного массива
		/// </summary>
		public int LengthOfTrueSrcData_Right { get; set; }

		/// <summary>
		/// Интервал между отсчётами выходного массива (~обратная от частоты дискретизации выходного массива)
		/// </summary>
		public double DstStep { get { return 1; } }
		/// <summary>
		/// Момент времени, соответствующий отсчёту destination[0]
		/// </summary>
		public double DstStartTime { get { return -timeDelay; } }

		/// <summary>
		/// Левый экстраполятор для прямого прохода
		/// </summary>
		public ILeftExtrapolator<TSrcVal> LeftExtrapolator
		{
			get { return leftExtrapolator; }
			set { leftExtrapolator = value; }
		}

		/// <summary>
		/// Правый экстраполятор для прямого прохода
		/// </summary>
		public IRightExtrapolator<TSrcVal> RightExtrapolator
		{
			get { return rightExtrapolator; }
			set { rightExtrapolator = value; }
		}

		IRudimentaryOnlineFilter<TSrcVal> rudimentaryFilter;

		/// <summary>
		/// Длина буфера для чтения экстраполированного потока (считывания), используемого при прямом проходе
		/// </summary>
		public int ReadBufferLength
		{
			get
			{
				return readBufferLength;
			}
			set
			{
				if (value == readBufferLength)
					return;
				// Lengths up to and including MinReadBufferLength are rejected, and the buffer is
				// reallocated only when the value changes.
				if (value <= MinReadBufferLength)
					throw new System.InvalidOperationException();
				readBufferLength = value;
				readBuffer = new TSrcVal[readBufferLength];
			}
		}


		ILeftExtrapolator<TSrcVal> leftExtrapolator;
		IRightExtrapolator<TSrcVal> rightExtrapolator;

		TSrcVal[] readBuffer;


		protected void Init(IRudimentaryOnlineFilter<TSrcVal> rudimentaryFilter, double timeDelay,
			ILeftExtrapolator<TSrcVal> leftExtrapolator, IRightExtrapolator<TSrcVal> rightExtrapolator)
		{
			this.rudimentaryFilter = rudimentaryFilter;
			this.timeDelay = timeDelay;
			this.leftExtrapolator = leftExtrapolator;
			this.rightExtrapolator = rightExtrapolator;
			readBuffer = new TSrcVal[readBufferLength];
		}

		protected DoublePassFilter() { }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="rudimentaryFilter">Фильтр для буферизованной одиночной фильтрации</param>
		/// <param name="timeDelay">Распространяющаяся задержка обработки</param>
		/// <param name="leftExtrapolator">Левый экстраполятор для прямого прохода</param>
		/// <param name="rightExtrapolator">Правый экстраполятор для прямого прохода</param>
		public DoublePassFilter(IRudimentaryOnlineFilter<TSrcVal> rudimentaryFilter, double timeDelay, ILeftExtrapolator<TSrcVal> leftExtrapolator, IRightExtrapolator<TSrcVal> rightExtrapolator)
		{
			Init(rudimentaryFilter, timeDelay, leftExtrapolator, rightExtrapolator);
		}



		double timeDelay = 0;
		int readBufferLength = 1000;


		#region Методы для фильтрации данных из 1-мерного массива в 1-мерный массив


		/// <summary>
		/// Отфильтровывает 1-мерный массив srcData и размещает результат его фильтрации в dstData
		/// </summary>
		/// <param name="srcData">Исходный 1-мерный массив, который требуется отфильтровать</param>
		/// <param name="dstData">Отфильтрованный 1-мерный массив</param>
		/// <returns>Количество сформированных выходных отсчётов</returns>
		/// <remarks>Методом можно воспользоваться только в том случае, если требуемое количество выходных отсчётов вам известно заранее и вы точно выделили достаточно памяти для размещения результата её обработки</remarks>
		public int DoFilter(TSrcVal[] srcData, TSrcVal[] dstData)
		{
			return DoFilter(srcData, dstData, 0, 0, srcData.Length);
		}



		/// <summary>
		/// Отфильтровывает 1-мерный массив srcData и размещает результат его фильтрации в dstData
		/// </summary>
		/// <param name="srcData">Исходный 1-мерный массив, который требуется отфильтровать</param>
		/// <param name="dstData">Отфильтрованный 1-мерный массив</param>
		/// <param name="srcIndex">Индекс первого элемента массива, с которого необходимо начать фильтрацию</param>
		/// <param name="count">Количество отсчётов входного массива, которые требуется отфильтровать</param>
		/// <returns>Количество сформированных выходных отсчётов</returns>
		/// <remarks>Методом можно воспользоваться только в том случае, если требуемое количество выходных отсчётов вам известно заранее и вы точно выделили достаточно памяти для размещения результата её обработки</remarks>
		public int DoFilter(TSrcVal[] srcData, TSrcVal[] dstData, int srcIndex, int count)
		{
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}

		/// <summary>
		/// Отфильтровывает 1-мерный массив srcData и размещает результат его фильтрации в dstData
		/// </summary>
		/// <param name="srcData">Исходный 1-мерный массив, который требуется отфильтровать</param>
		/// <param name="dstData">Отфильтрованный 1-мерный массив</param>
		/// <param name="srcIndex">Индекс первого элемента массива, с которого необходимо начать фильтрацию</param>
		/// <param name="dstIndex">Индекс первого элемента выходного массива</param>
		/// <param name="count">Количество отсчётов входного массива, которые требуется отфильтровать</param>
		/// <returns>Количество сформированных выходных отсчётов</returns>
		/// <remarks>Методом можно воспользоваться только в том случае, если требуемое количество выходных отсчётов вам известно заранее и вы точно выделили достаточно памяти для размещения результата её обработки</remarks>
		public int DoFilter(TSrcVal[] srcData, TSrcVal[] dstData, int srcIndex, int dstIndex, int count)
		{
			// The state is reset so that the forward pass does not depend on earlier calls; the
			// transient zone is then run through the filter on extrapolated data with its output
			// muted.
			rudimentaryFilter.Reset();

			FilteringHelper.MuteFilteringOfTransientZone(rudimentaryFilter, leftExtrapolator, LengthOfTransientZone,
				LengthOfTrueSrcData_Left, LengthOfTrueSrcData_Right, readBuffer, srcData, srcIndex, count);
			rudimentaryFilter.DoFilter(srcData, dstData, srcIndex, dstIndex, count);
			int extensionLength = LengthOfTransientZone;
			TSrcVal[] rightExtension = new TSrcVal[extensionLength];
			if (extensionLength > 0)
			{
				// The filter continues over the right extrapolation, and that output is kept for
				// priming the backward pass.
				FilteringHelper.FilteringOfRightExtrapolation(rudimentaryFilter, rightExtrapolator, LengthOfTrueSrcData_Left,
					LengthOfTrueSrcData_Right, readBuffer, srcData, srcIndex,
					count, rightExtension, 0, extensionLength);
			}
			rudimentaryFilter.Reset();

			if (extensionLength > 0)
			{
				// Backward pass: the reversed right extension primes the state, then the reversed
				// output is filtered and reversed back, giving zero phase. Output length always
				// equals count.
				Array.Reverse(rightExtension, 0, extensionLength);
				rudimentaryFilter.DoMuteFilter(rightExtension, 0, extensionLength);
			}
			Array.Reverse(dstData, dstIndex, count);
			rudimentaryFilter.DoFilterInPlace(dstData, dstIndex, count);
			Array.Reverse(dstData, dstIndex, count);
			return count;
		}

		#endregion

		#region Методы для фильтрации данных из массива с отсчётами произвольной длины в 1-мерный массив


		/// <summary>
		/// Отфильтровывает источник с отсчётами произвольной длины и размещает результат его фильтрации в dstData
		/// </summary>
		/// <param name="srcData">Исходный источник с отсчётами, который требуется отфильтровать</param>
		/// <param name="dstData">Отфильтрованный 1-мерный массив</param>
		/// <returns>Количество сформированных выходных отсчётов</returns>
		/// <remarks>Методом можно воспользоваться только в том случае, если требуемое количество выходных отсчётов вам известно заранее и вы точно выделили достаточно памяти для размещения результата её обработки</remarks>
		public int DoFilter(ReadDelegate<TSrcVal> srcData, TSrcVal[] dstData, long srcIndex, int count)
		{
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}


		/// <summary>
		/// Отфильтровывает источник с отсчётами произвольной длины и размещает результат его фильтрации в dstData
		/// </summary>
		/// <param name="srcData">Исходный источник с отсчётами, который требуется отфильтровать</param>
		/// <param name="dstData">Отфильтрованный 1-мерный массив</param>
		/// <param name="srcIndex">Индекс первого элемента массива, с которого необходимо начать фильтрацию</param>
		/// <param name="dstIndex">Индекс первого элемента выходного массива</param>
		/// <param name="count">Количество отсчётов входного массива, которые требуется отфильтровать</param>
		/// <returns>Количество сформированных выходных отсчётов</returns>
		/// <remarks>Методом можно воспользоваться только в том случае, если требуемое количество выходных отсчётов вам известно заранее и вы точно выделили достаточно памяти для размещения результата её обработки</remarks>
		public int DoFilter(ReadDelegate<TSrcVal> srcData, TSrcVal[] dstData, long srcIndex, int dstIndex, int count)
		{
			return 0;
		}

		#endregion





		/// <summary>
		/// Возвращает минимально требуемую для размещения результата длину выходного массива для данных длины srcLength
		/// </summary>
		public int GetSufficientDstLength(int srcLength)
		{
			return srcLength;
		}
	}





	/// <summary>
	/// Низкоуровневый он-лайн фильтр на основе КИХ
	/// </summary>
	public class OnlineFIRFilter_Float : OnlineFilter<float, float>
	{
		protected OnlineFIRFilter_Float() : base() { }

		public OnlineFIRFilter_Float(double[] coeffs, double timeDelay)
			: base(new RudimentaryFIRFilter_Float(coeffs),
			timeDelay, new LeftExtrapolator_Average_Float(1))
		{
		}
	}



	/// <summary>
	/// Низкоуровневый он-лайн фильтр на основе БИХ
	/// </summary>
	public class OnlineIIRFilter_Float : OnlineFilter<float, float>
	{
		protected OnlineIIRFilter_Float() : base() { }

		public OnlineIIRFilter_Float(double[][] coeffs, double timeDelay)
			: base(new RudimentaryIIRFilter_Float(coeffs),
			timeDelay, new LeftExtrapolator_Average_Float(1))
		{
		}
	}

	/// <summary>
	/// Реализация фильтра Butterworth с вещественными числами на входе выходе и внутреннем представлении
	/// </summary>
	public class OnlineButterworthIIRFilter_Float : OnlineIIRFilter_Float
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="cutoffFrequency">Частота среза</param>
		/// <param name="samplingRate">Частота дискретизации</param>
		/// <param name="order">Порядок</param>
		/// <param name="filterType">Тип фильтрации</param>
		public OnlineButterworthIIRFilter_Float(float cutoffFrequency, float samplingRate, int order, FilterType filterType, double timeDelay = 0)
			: base(ButterworthIIRF_Designing.GetCoefficients_1_Standard(filterType, order, 1,
				samplingRate, cutoffFrequency), timeDelay)
		{
		}
	}



	/// <summary>
	/// Низкоуровневый off-лайн фильтр на основе КИХ
	/// </summary>
	public class OfflineFIRFilter_Float : OfflineFilter<float, float>
	{
		protected OfflineFIRFilter_Float() : base() { }

		public OfflineFIRFilter_Float(double[] coeffs, double timeDelay)
			: base(new RudimentaryFIRFilter_Float(coeffs),
			timeDelay, (int)(timeDelay + 0.5), new LeftExtrapolator_Average_Float(1), new RightExtrapolator_Average_Float(1))
		{
		}
	}

	/// <summary>
	/// Низкоуровневый off-лайн фильтр на основе БИХ
	/// </summary>
	public class OfflineIIRFilter_Float : OfflineFilter<float, float>
	{
		protected OfflineIIRFilter_Float() : base() { }

		public OfflineIIRFilter_Float(double[][] coeffs, double timeDelay)
			: base(new RudimentaryIIRFilter_Float(coeffs),
			timeDelay, (int)(timeDelay + 0.5), new LeftExtrapolator_Average_Float(1), new RightExtrapolator_Average_Float(1))
		{
		}
	}

	/// <summary>
	/// Реализация фильтра Butterworth с вещественными числами на входе выходе и внутреннем представлении
	/// </summary>
	public class OfflineButterworthIIRFilter_Float : OfflineIIRFilter_Float
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="cutoffFrequency">Частота среза</param>
		/// <param name="samplingRate">Частота дискретизации</param>
		/// <param name="order">Порядок</param>
		/// <param name="filterType">Тип фильтрации</param>
		public OfflineButterworthIIRFilter_Float(float cutoffFrequency, float samplingRate, int order, FilterType filterType, double timeDelay = 0)
		{
			double[][] coeffs = ButterworthIIRF_Designing.GetCoefficients_1_Standard(filterType, order, 1,
				samplingRate, cutoffFrequency);
			Init(new RudimentaryIIRFilter_Float(coeffs), timeDelay, (int)(timeDelay + 0.5),
				new LeftExtrapolator_Average_Float(1), new RightExtrapolator_Average_Float(1));
		}
	}



	/// <summary>
	/// Низкоуровневый off-лайн фильтр на основе БИХ
	/// с двойной фильтрацией для повышения качества
	/// </summary>
	public class DoublePassIIRFilter_Float : DoublePassFilter<float>
	{
		protected DoublePassIIRFilter_Float() : base() { }

		public DoublePassIIRFilter_Float(double[][] coeffs, double timeDelay)
			: base(new RudimentaryIIRFilter_Float(coeffs),
			timeDelay, new LeftExtrapolator_Average_Float(1), new RightExtrapolator_Average_Float(1))
		{
		}
	}
}

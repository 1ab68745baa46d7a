/*
 * Smooths a float stream with a weighted average over the most recent samples. Each sample's
 * weight is its time weight multiplied by the rank weight of its position once the window is
 * sorted by value. Construction copies both windows and sizes a power-of-two ring buffer. Reset
 * clears all buffers. The next processing call then fills the history with its first input sample,
 * so the first outputs are not pulled toward zero. DoMuteFilter only advances the history, while
 * DoFilter and DoFilterInPlace also produce one output per input.
 */
using MelraVex.MathLib.Common;
using System;
using System.Numerics;
using System.Linq;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.Filters
{
	/// <summary>
	/// 适用于时间以及排序权重的滤波器。
	/// </summary>
	public class RudimentaryTimeAndRankSmoothingFilter_Float : IRudimentaryOnlineFilter<float>, IRudimentaryOnlineFilter<float, float>
	{
		/// <summary>
		/// Indexed by sample age: entry 0 weights the newest sample and entry mask-1 the oldest.
		/// </summary>
		protected double[] timeWindow;
		/// <summary>
		/// Indexed by sorted position: entry 0 weights the smallest value in the window.
		/// </summary>
		protected double[] rankWindow;
		/// <summary>
		/// Window length, equal to both window arrays' lengths and at least 1.
		/// </summary>
		protected int mask;
		protected double[] xBuffer;
		/// <summary>
		/// Per-sample scratch arrays of length mask. Sorting reorders them together, so each time
		/// weight stays paired with its sample.
		/// </summary>
		protected double[] sortWeightBuffer;
		protected double[] sortBuffer;
		protected int bufferLength;
		protected int bufferMask;
		protected int bufferPos;
		protected bool resetFlag;

		/// <summary>
		/// 初始化滤波器。
		/// </summary>
		/// <param name="timeWindow">时间窗口</param>
		/// <param name="rankWindow">排序权重窗口</param>
		protected void Init(double[] timeWindow, double[] rankWindow)
		{
			if (timeWindow == null || rankWindow == null)
				throw new ArgumentNullException();
			mask = timeWindow.Length;
			if (mask < 1 || rankWindow.Length != mask)
				throw new ArgumentException();

			// Initialize filter window
			this.timeWindow = timeWindow.ToArray();
			this.rankWindow = rankWindow.ToArray();

			// Calculate buffer size and bit mask
			bufferLength = 1;
			// Rounds up to a power of two, for example mask 5 gives 8. This lets indices wrap with
			// a bit AND instead of a modulo.
			while (bufferLength < mask)
				bufferLength <<= 1;
			bufferMask = bufferLength - 1;
			Reset();
		}

		/// <summary>
		/// 初始化滤波器。
		/// </summary>
		/// <param name="timeWindow">时间窗口</param>
		/// <param name="rankWindow">排序权重窗口</param>
		public RudimentaryTimeAndRankSmoothingFilter_Float(float[] timeWindow, float[] rankWindow)
		{
			Init(timeWindow.Select(x => (double)x).ToArray(), rankWindow.Select(x => (double)x).ToArray());
		}

		/// <summary>
		/// 初始化滤波器。
		/// </summary>
		/// <param name="timeWindow">时间窗口</param>
		/// <param name="rankWindow">排序权重窗口</param>
		public RudimentaryTimeAndRankSmoothingFilter_Float(double[] timeWindow, double[] rankWindow)
		{
			Init(timeWindow, rankWindow);
		}

		/// <summary>
		/// 初始化环形缓冲，使用给定值填充当前位置之前的历史数据。
		/// </summary>
		/// <param name="xValue">填充值</param>
		public void InitBuffers(double xValue)
		{
			// Fills the mask-1 slots just behind position 0, for example slots 7, 6, 5, 4 when
			// mask is 5 and the buffer length is 8. The fill is placed relative to 0, which
			// matches bufferPos only right after Reset.
			for (int i = 1; i < mask; i++)
				xBuffer[-i & bufferMask] = xValue;
		}

		/// <summary>
		/// 重置缓冲指针。
		/// </summary>
		public void Reset()
		{
			resetFlag = true;
			bufferPos = 0;
			xBuffer = new double[bufferLength];
			sortWeightBuffer = new double[mask];
			sortBuffer = new double[mask];
		}

		/// <summary>
		/// 数据流处理方法，不返回结果。
		/// </summary>
		/// <param name="srcData">输入数据</param>
		/// <param name="srcIndex">输入偏移</param>
		/// <param name="count">数据长度</param>
		public void DoMuteFilter(float[] srcData, int srcIndex, int count)
		{
			// The first call after Reset primes the history from the first input sample, so
			// srcData must hold at least one element at srcIndex even when count is 0.
			if (resetFlag)
			{
				InitBuffers(srcData[srcIndex]);
				resetFlag = false;
			}
			int iSrc = srcIndex;
			for (int i = 0; i < count; i++)
			{
				// 写入环形缓冲
				xBuffer[bufferPos] = srcData[iSrc];
				iSrc++;

				// 指针前移
				bufferPos++;
				bufferPos &= bufferMask;
			}
		}

		/// <summary>
		/// 数据流处理方法
		/// </summary>
		/// <param name="srcData">输入数据</param>
		/// <param name="dstData">输出数据</param>
		/// <param name="srcIndex">输入偏移</param>
		/// <param name="dstIndex">输出偏移</param>
		/// <param name="count">数据长度</param>
		public void DoFilter(float[] srcData, float[] dstData, int srcIndex, int dstIndex, int count)
		{
			if (resetFlag)
			{
				InitBuffers(srcData[srcIndex]);
				resetFlag = false;
			}
			int iSrc = srcIndex;
			int iDst = dstIndex;
			for (int i = 0; i < count; i++)
			{
				// 写入环形缓冲
				xBuffer[bufferPos] = srcData[iSrc];

				// 构建排序缓冲区
				for (int j = 0; j < mask; j++)
				{
					double w = timeWindow[j];
					sortWeightBuffer[j] = w;
					// j counts back from the newest sample. With bufferPos 1 and j 3, (1-3)&7
					// gives slot 6, wrapping around the ring.
					sortBuffer[j] = xBuffer[(bufferPos - j) & bufferMask];
				}

				// 按升序排序
				Array.Sort(sortBuffer, sortWeightBuffer);

				// 计算加权平均

				double weightSum = 0.0;
				double weightedSum = 0.0;
				for (int j = 0; j < mask; j++)
				{
					// After the keyed sort, sortWeightBuffer[j] holds the time weight of the j-th
					// smallest sample.
					double w = rankWindow[j] * sortWeightBuffer[j];
					weightSum += w;
					weightedSum += w * sortBuffer[j];
				}

				// If the combined weights sum to nearly zero or below, the division is skipped and
				// the unnormalized sum is output.
				if (weightSum > double.Epsilon)
					weightedSum /= weightSum;

				// 输出结果
				dstData[iDst] = (float)weightedSum;

				// 指针前移
				iSrc++;
				iDst++;
				bufferPos++;
				// The write position advances only after the window has been read, so the current
				// sample is at offset 0 in the window.
				bufferPos &= bufferMask;
			}
		}

		/// <summary>
		/// 原位（In-Place）数据流处理方法。
		/// </summary>
		/// <param name="data">输入数据</param>
		/// <param name="index">输入偏移</param>
		/// <param name="count">数据长度</param>
		public void DoFilterInPlace(float[] data, int index, int count)
		{
			if (resetFlag)
			{
				InitBuffers(data[index]);
				resetFlag = false;
			}
			int i = index;
			for (int j = 0; j < count; j++)
			{
				// 写入环形缓冲
				xBuffer[bufferPos] = data[i];

				// 构建排序缓冲区
				for (int j2 = 0; j2 < mask; j2++)
				{
					double w = timeWindow[j2];
					sortWeightBuffer[j2] = w;
					sortBuffer[j2] = xBuffer[(bufferPos - j2) & bufferMask];
				}

				// 按升序排序
				Array.Sort(sortBuffer, sortWeightBuffer);

				// 计算加权平均

				double weightSum = 0.0;
				double weightedSum = 0.0;
				for (int j3 = 0; j3 < mask; j3++)
				{
					// Uses the same computation as DoFilter, except that each result overwrites
					// the input sample it came from.
					double w2 = rankWindow[j3] * sortWeightBuffer[j3];
					weightSum += w2;
					weightedSum += w2 * sortBuffer[j3];
				}

				if (weightSum > double.Epsilon)
					weightedSum /= weightSum;

				// 输出结果（覆盖原输入）
				data[i] = (float)weightedSum;

				// 指针前移
				i++;
				bufferPos++;
				bufferPos &= bufferMask;
			}
		}
	}

}

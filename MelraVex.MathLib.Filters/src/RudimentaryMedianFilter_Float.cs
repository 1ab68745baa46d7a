/*
 * Applies a running median filter to float sample streams, keeping the input history as doubles in
 * a power-of-two circular buffer. Each filtering method stores a sample at bufferPos, copies the
 * newest mask samples into sortBuffer, sorts them and emits the middle element, then advances
 * bufferPos. After Reset, the first call seeds the history with its first sample. History persists
 * across calls, so consecutive calls filter one continuous stream.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    public class RudimentaryMedianFilter_Float : IRudimentaryOnlineFilter<float>, IRudimentaryOnlineFilter<float, float>
    {
        /// <summary>
        /// Window length: the number of most recent samples the median is taken over.
        /// </summary>
        protected int mask;

        protected double[] xBuffer;
        /// <summary>
        /// 用于排序的 buf
        /// </summary>
        protected double[] sortBuffer;
        protected int bufferLength;
        /// <summary>
        /// Because bufferLength is a power of two, AND with this mask gives a wrap-around index
        /// even for negative values; for example, (-1) &amp; 7 is 7.
        /// </summary>
        protected int bufferMask;

        protected int bufferPos;

        protected bool resetFlag; // 用于检测此滤波器是否是在开始时

        protected void Init(int mask)
        {
            if (mask < 1) throw new ArgumentException();
            this.mask = mask;

            // For example, mask 5 doubles 1, 2, 4 up to 8, giving bufferMask 7.
            bufferLength = 1;
            while (bufferLength < mask) bufferLength <<= 1;

            bufferMask = bufferLength - 1;
            Reset();
        }

        /// <param name="mask"> 表示使用 mask 长度的区域求中值</param>
        public RudimentaryMedianFilter_Float(int mask)
        {
            Init(mask);
        }
             

        /// <summary>
        /// 初始化缓存 仅缓存数据被运算使用
        /// </summary>
        /// <param name="xValue"></param>
        public void InitBuffers(double xValue)
        {
            // Fills the mask-1 slots just behind index 0, where bufferPos sits after Reset, so the
            // first windows see this value rather than zeros.
            for (int i = 1; i < mask; i++) xBuffer[(-i) & bufferMask] = xValue;
        }

        /// <summary>
        /// 将滤波器重置(清除其内部缓存)
        /// </summary>
        public void Reset()
        {
            resetFlag = true;

            bufferPos = 0;
            xBuffer = new double[bufferLength];
            sortBuffer = new double[mask];
        }

        /// <summary>
        /// Pushes samples into the history without producing output, so a later DoFilter call
        /// continues the same window.
        /// </summary>
        public void DoMuteFilter(float[] srcData, int srcIndex, int count)
        {
            if (resetFlag)
            {
                // 缓存数据被使用,预先用数组的第一个数据值初始化.
                InitBuffers(srcData[srcIndex]);
                resetFlag = false;
            }

            int srcPos = srcIndex;
            // 对每个数据
            for (int j = 0; j < count; j++)
            {
                // 填入缓存
                xBuffer[bufferPos] = srcData[srcPos];
                srcPos++;
                bufferPos++; bufferPos &= bufferMask;
            }
        }

        public void DoFilter(float[] srcData, float[] dstData, int srcIndex, int dstIndex, int count)
        {
            if (resetFlag)
            {
                // 缓存数据被使用,预先用数组的第一个数据值初始化.
                InitBuffers(srcData[srcIndex]);
                resetFlag = false;
            }

            int srcPos = srcIndex; int dstPos = dstIndex;
            // 对每个数据
            for (int j = 0; j < count; j++)
            {
                // 填入缓存
                xBuffer[bufferPos] = srcData[srcPos];
                double f = 0;
                // Sorting a copy keeps xBuffer in arrival order for later windows.
                for (int i = 0; i < mask; i++) sortBuffer[i] = xBuffer[(bufferPos - i) & bufferMask];
                Array.Sort(sortBuffer);
                // For odd mask this is the true middle; for mask 4 it is index 2, the upper of the
                // two middle values.
                f = sortBuffer[mask >> 1];
                dstData[dstPos] = (float)f;
                srcPos++; dstPos++;
                bufferPos++; bufferPos &= bufferMask;
            }
            
        }

        public void DoFilterInPlace(float[] data, int index, int count)
        {
            if (resetFlag)
            {
                // 缓存数据被使用,预先用数组的第一个数据值初始化.
                InitBuffers(data[index]);
                resetFlag = false;
            }

            int pos = index;
            // 对每个数据
            for (int j = 0; j < count; j++)
            {
                // 填入缓存
                xBuffer[bufferPos] = data[pos];
                double f = 0;
                for (int i = 0; i < mask; i++) sortBuffer[i] = xBuffer[(bufferPos - i) & bufferMask];
                Array.Sort(sortBuffer);
                f = sortBuffer[mask >> 1];
                data[pos] = (float)f;
                pos++;
                bufferPos++;
                bufferPos &= bufferMask;
            }
        }
    }
}

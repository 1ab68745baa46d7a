/*
 * Collects float samples pushed through WriteData, cuts them into blocks of a fixed size and turns
 * each full block into an amplitude spectrum that the chart draws. AnyToFixedSizeDataHandle does
 * the block cutting and calls FT whenever a block fills, so the transform runs inside WriteData on
 * the caller's thread. FT can apply a window held in unmanaged memory, runs the IPP transform and
 * writes scaled magnitudes into resultBuf, the same array the chart was given. Pressing Start
 * builds or reuses the transform, buffers and window and locks the setting controls; pressing Stop
 * unlocks them. SetChannelParams should supply the sampling rate first, because frequency info and
 * chart data are derived from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelraVex.Hardware.MathLib.IPP;
using System.Numerics;
using ipps = MelraVex.Hardware.MathLib.IPP.ipps;
using MelraVex.Hardware.Common;
using System.Runtime.InteropServices;
using System.Drawing;

namespace MelraVex.Hardware.Devices.Controls
{
    public partial class SpectrumForm : Form
    {
        /// <summary>
        /// The member order matches the items of comboBox_WinType, because the combo box's
        /// SelectedIndex is cast straight to this enum.
        /// </summary>
        private enum WinType
        {
            None,
            Bartlett,
            Blackman,
            BlackmanStd,
            BlackmanOpt,
            Hamming,
            WinHann,
            WinKaiser
        };

        /// <summary>
        /// Gathers chunks of any length into a buffer of Count items and calls fullHandler each
        /// time the buffer fills. The handler receives the buffer itself, so it must use the data
        /// before the next Handle call overwrites it.
        /// </summary>
        private class AnyToFixedSizeDataHandle<T>
        {
            private readonly Action<SubArray<T>> fullHandler;
            private readonly T[] buffer;
            private int offset;

            public int Count
            {
                get
                {
                    return buffer.Length;
                }
            }

            public AnyToFixedSizeDataHandle(int count, Action<SubArray<T>> fullHandler)
            {
                // A zero or negative size is rejected, since the buffer could then never fill.
                if (count < 1)
                    throw new ArgumentOutOfRangeException();
                if (fullHandler == null)
                    throw new ArgumentNullException();

                buffer = new T[count];
                this.fullHandler = fullHandler;
            }

            /// <summary>
            /// Only drops the partly filled block; the old items stay in the buffer until they are
            /// overwritten.
            /// </summary>
            public void Reset()
            {
                offset = 0;
            }

            /// <summary>
            /// Each call completes at most one block, so fullHandler runs at most once per call.
            /// </summary>
            public void Handle(SubArray<T> newData)
            {
                int diff = newData.Count - buffer.Length;

                if (diff < 0)
                {
                    // Example: with a 1000-item buffer, offset 800 and a 500-item chunk, remain is
                    // 200. The first 200 items complete the buffer and trigger the handler, and
                    // the other 300 are copied to the start, leaving offset at 300.
                    int remain = buffer.Length - offset;

                    if (newData.Count <= remain)
                    {
                        newData.CopyTo(buffer, offset);

                        if (newData.Count == remain)
                        {
                            offset = 0;
                            fullHandler((SubArray<T>)buffer);
                        }
                        else
                            offset += newData.Count;
                    }
                    else
                    {
                        newData.GetFirstCount(remain).CopyTo(buffer, offset);
                        fullHandler((SubArray<T>)buffer);

                        SubArray<T> remainItems = newData.GetLastAt(remain);
                        remainItems.CopyTo(buffer, 0);

                        offset = remainItems.Count;
                    }
                }
                else if (diff > 0)
                {
                    offset = 0;
                    fullHandler(newData.GetLastAt(diff));
                }
                else
                {
                    // A chunk of exactly the buffer size is passed on without copying, and any
                    // partial block is dropped.
                    offset = 0;
                    fullHandler(newData);
                }
            }
        }

        /// <summary>
        /// Gates WriteData; incoming samples are ignored while this is false.
        /// </summary>
        private bool isRun = false;

        private IppFourierTransform ft;
        private AnyToFixedSizeDataHandle<float> samplesBuf;
        /// <summary>
        /// Holds freqCount complex bins as interleaved real and imaginary floats, hence twice
        /// freqCount in size.
        /// </summary>
        private float[] tempBuf;
        private float[] resultBuf;
        private int transformCounter;

        /// <summary>
        /// Records the window that win currently holds, so that Start can skip rebuilding it.
        /// </summary>
        private WinType winType;
        private int winSamplesCount;
        /// <summary>
        /// win holds the window coefficients and winTempBuf holds the windowed samples. Both are
        /// unmanaged buffers of winSamplesCount floats, or IntPtr.Zero.
        /// </summary>
        private IntPtr win;
        private IntPtr winTempBuf;

        /// <summary>
        /// Normalisation factor 1 / transform length, needed because the transform is created with
        /// no scaling.
        /// </summary>
        private float k;
        private int freqCount;

        private double samplingRate;
        private double freqStepOrMinFreq;

        private string channelName;
        private int channelNumber;
        public SpectrumForm()
        {
            InitializeComponent();

            // Selects "None", which also fires SelectedIndexChanged and hides the alpha controls.
            comboBox_WinType.SelectedIndex = 0;
        }

        #region Методы
        private void button_StartStop_Click(object sender, EventArgs e)
        {
            // Stopping keeps all buffers, so a later Start with the same sample count reuses them.
            if (isRun)
            {
                isRun = false;
                button_StartStop.Text = "Start";
                button_StartStop.BackColor = System.Drawing.Color.Transparent;

                numericUpDown_SamplesCount.Enabled = true;
                numericUpDown_ChannelNumber.Enabled = true;
                comboBox_WinType.Enabled = true;
                numericUpDown_WinAlpha.Enabled = true;
            }
            else
            {
                try
                {
                    int samplesCount = (int)numericUpDown_SamplesCount.Value;
                    // The transform and buffers are rebuilt only when the sample count changed;
                    // otherwise just the partial block is dropped.
                    if (samplesBuf == null || samplesBuf.Count != samplesCount)
                    {
                        if (ft != null)
                            ft.Dispose();

                        ft = IppFourierTransform.Create(samplesCount, IPP_FFT.NODIV_BY_ANY, ippAlgHint.ippAlgHintNone);
                        freqCount = IppFourierTransform.SamplesCountToFreqCount(samplesCount);
                        tempBuf = new float[freqCount << 1];
                        resultBuf = new float[freqCount];
                        k = 1f / ft.Length;

                        samplesBuf = new AnyToFixedSizeDataHandle<float>(samplesCount, FT);

                        // Hands resultBuf to the chart. FT later fills this same array in place
                        // and then calls the chart's Update.
                        spectrumChart11.SetData(resultBuf, samplingRate);
                    }
                    else
                        samplesBuf.Reset();

                    int winIdx = comboBox_WinType.SelectedIndex;
                    // Eight enum members, so only indexes 0 to 7 are valid.
                    if (winIdx < 0 || winIdx > 7)
                        throw new Exception();

                    WinType winType = (WinType)winIdx;
                    if (this.winType != winType || (winType != WinType.None && winSamplesCount != samplesCount))
                    {
                        if (winType == WinType.None)
                            winFreeHGlonbal();
                        else
                        {
                            try
                            {
                                // Unmanaged memory is reallocated only when there was no window or
                                // its length changed. FreeHGlobal does nothing for IntPtr.Zero, so
                                // freeing first works even when nothing was allocated.
                                if (this.winType == WinType.None || winSamplesCount != samplesCount)
                                {
                                    winSamplesCount = samplesCount;
                                    winFreeHGlonbal();
                                    win = Marshal.AllocHGlobal(samplesCount * Marshal.SizeOf<float>());
                                    winTempBuf = Marshal.AllocHGlobal(samplesCount * Marshal.SizeOf<float>());
                                }
                                // The IPP Win functions multiply a vector in place, so filling it
                                // with ones first leaves the bare window coefficients in win.
                                ipps.CheckIppStatus(ipps.ippsSet_32f(1, win, winSamplesCount));

                                switch (winType)
                                {
                                    case WinType.Bartlett:
                                        ipps.CheckIppStatus(ipps.ippsWinBartlett_32f_I(win, winSamplesCount));
                                        break;
                                    case WinType.Blackman:
                                        ipps.CheckIppStatus(ipps.ippsWinBlackman_32f_I(win, winSamplesCount,
                                            (float)numericUpDown_WinAlpha.Value));
                                        break;
                                    case WinType.BlackmanStd:
                                        ipps.CheckIppStatus(ipps.ippsWinBlackmanStd_32f_I(win, winSamplesCount));
                                        break;
                                    case WinType.BlackmanOpt:
                                        ipps.CheckIppStatus(ipps.ippsWinBlackmanOpt_32f_I(win, winSamplesCount));
                                        break;
                                    case WinType.Hamming:
                                        ipps.CheckIppStatus(ipps.ippsWinHamming_32f_I(win, winSamplesCount));
                                        break;
                                    case WinType.WinHann:
                                        ipps.CheckIppStatus(ipps.ippsWinHann_32f_I(win, winSamplesCount));
                                        break;
                                    case WinType.WinKaiser:
                                        ipps.CheckIppStatus(ipps.ippsWinKaiser_32f_I(win, winSamplesCount,
                                            (float)numericUpDown_WinAlpha.Value));
                                        break;
                                    default:
                                        throw new Exception();
                                }
                            }
                            catch
                            {
                                // After a failure the state is set to no window, so FT will not
                                // use a half-built buffer. Only IppStatusException is caught below
                                // and shown; any other exception leaves the handler.
                                this.winType = WinType.None;
                                winFreeHGlonbal();
                                throw;
                            }
                        }

                        this.winType = winType;
                    }

                    transformCounter = 0;
                    label_TransformCounter.Text = string.Empty;
                    button_StartStop.Text = "Stop";
                    button_StartStop.BackColor = System.Drawing.Color.Orange;

                    // The setting controls stay locked while running, so the buffers, window and
                    // transform keep matching the values shown.
                    numericUpDown_SamplesCount.Enabled = false;
                    numericUpDown_ChannelNumber.Enabled = false;
                    comboBox_WinType.Enabled = false;
                    numericUpDown_WinAlpha.Enabled = false;
                    isRun = true;
                }
                catch (IppStatusException exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        /// <summary>
        /// Pointers are zeroed after freeing, so a later call does not free the same memory again.
        /// </summary>
        private void winFreeHGlonbal()
        {
            Marshal.FreeHGlobal(win);
            win = IntPtr.Zero;

            Marshal.FreeHGlobal(winTempBuf);
            winTempBuf = IntPtr.Zero;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            winFreeHGlonbal();
        }

        /// <summary>
        /// Drops the partial block and clears the counter but leaves the running state as it is.
        /// </summary>
        public void Reset()
        {
            if (samplesBuf != null)
                samplesBuf.Reset();
            transformCounter = 0;
            label_TransformCounter.Text = string.Empty;
        }

        public int ChannelNumber { get { return channelNumber; } }
        #endregion


        /// <summary>
        /// Example: a 1000 Hz sampling rate with 1000 samples gives a duration of 1 s and a step of
        /// 1 Hz. If the sampling rate is still 0, the step is 0 and the duration becomes Infinity.
        /// </summary>
        private void updateFreqInfo()
        {
            int samplesCount = (int)numericUpDown_SamplesCount.Value;
            freqStepOrMinFreq = samplingRate / samplesCount;
            label_Info.Text = "Sampling rate (Hz): " + samplingRate + "   Duration (s): " + (samplesCount / samplingRate) + "   Frequence step (Hz): " + freqStepOrMinFreq;
            spectrumChart11.SetData(resultBuf, samplingRate);
        }

        private void numericUpDown_SamplesCount_ValueChanged(object sender, EventArgs e)
        {
            updateFreqInfo();
        }

        public void SetChannelParams(int ChannelNumber, string ChannelName, double SamplingRate)
        {
            channelNumber = ChannelNumber;
            channelName = ChannelName;
            samplingRate = SamplingRate;
            updateFreqInfo();
            this.Text = "Spectrum - # " + channelNumber + " (" + channelName + ")";
        }

        /// <summary>
        /// Unlike the other overload, this one keeps the previous sampling rate and does not
        /// refresh the chart data.
        /// </summary>
        public void SetChannelParams(int ChannelNumber)
        {
            channelNumber = ChannelNumber;
            label_Info.Text = "";
            this.Text = "Spectrum - # " + channelNumber;
        }

        /// <summary>
        /// Called by samplesBuf with each full block. The block length must equal the transform
        /// length. Buffers are pinned only for the duration of the native calls and are released in
        /// finally blocks.
        /// </summary>
        private void FT(SubArray<float> data)
        {
            if (data.Count != ft.Length)
                throw new Exception();

            GCHandle hTempBuf = GCHandle.Alloc(tempBuf, GCHandleType.Pinned);
            IntPtr pTempBuf = hTempBuf.AddrOfPinnedObject();
            try
            {
                GCHandle hData = data.Alloc();
                IntPtr pData = data.GetIntPtr();
                try
                {
                    if (winType != WinType.None)
                    {
                        // With a window, the samples are multiplied into winTempBuf so the
                        // caller's data stays unchanged, and that product is transformed.
                        ipps.CheckIppStatus(ipps.ippsMul_32f(win, pData, winTempBuf, ft.Length));
                        ft.Calculate(winTempBuf, pTempBuf);
                    }
                    else
                        ft.Calculate(pData, pTempBuf);
                }
                finally
                {
                    hData.Free();
                }

                GCHandle hResultBuf = GCHandle.Alloc(resultBuf, GCHandleType.Pinned);
                try
                {
                    // Bin 0 is scaled by 1/N and the other bins by 2/N, giving one-sided
                    // amplitudes. Example: with N = 1000, a sine of amplitude A gives a raw
                    // magnitude near 500·A, and 500·A × 0.002 = A.
                    ipps.CheckIppStatus(ipps.ippsMagnitude_32fc(pTempBuf, hResultBuf.AddrOfPinnedObject(), freqCount));
                    if (freqCount > 1)
                        ipps.CheckIppStatus(ipps.ippsMulC_32f_I(2 * k, Marshal.UnsafeAddrOfPinnedArrayElement(resultBuf, 1), freqCount - 1));
                    resultBuf[0] *= k;
                }
                finally
                {
                    hResultBuf.Free();
                }
            }
            finally
            {
                hTempBuf.Free();
            }

            ++transformCounter;
            label_TransformCounter.Text = transformCounter.ToString();
            // The chart is redrawn from resultBuf, which it already references.
            spectrumChart11.Update();
        }


        /// <summary>
        /// Dropped while stopped or after the form is disposed. Once a block fills, FT runs here
        /// and updates controls from the calling thread.
        /// </summary>
        public void WriteData(SubArray<float> newSamples)
        {
            if (!isRun || this.IsDisposed)
                return;

            samplesBuf.Handle(newSamples);
        }

        private void button_Scale_Click(object sender, EventArgs e)
        {
            // Passes true when the "0 Hz" box is unchecked.
            spectrumChart11.RecalculateScale(!checkBox_Scale0Hz.Checked);
        }

        private void comboBox_Window_SelectedIndexChanged(object sender, EventArgs e)
        {
            int item = comboBox_WinType.SelectedIndex;
            // Alpha is shown only for Blackman and Kaiser, the two window calls above that take
            // the alpha value.
            label4.Visible =
                numericUpDown_WinAlpha.Visible = item == (int)WinType.Blackman || item == (int)WinType.WinKaiser;
        }
    }
}

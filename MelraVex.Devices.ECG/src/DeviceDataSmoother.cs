/*
 * Smooths device output by buffering samples and emitting them in even steps. ProcessData appends
 * each packet's per-channel samples and curve points to queues under one lock, and a timer calls
 * Tick every stepMS. Tick waits until delayMS of channel-0 data has built up, then takes from each
 * channel as many samples as its own sampling rate allows for one step. Curve points are re-timed
 * to the chunk they fall in, and the chunk is raised through ReceiveData. Dispose stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Сглаживание выдачи данных: пакеты устройства (приходящие неравномерно) копятся с задержкой
    /// delayMS и выдаются событием ReceiveData порциями по stepMS - по частоте каждого канала.
    /// </summary>
    public class DeviceDataSmoother : IDisposable
    {
        private readonly SylaRix device;
        private readonly uint stepMS;
        private readonly uint delayMS;
        private readonly object sync = new object();
        private List<float>[] queues;
        private double[] emitCredit;
        private readonly List<KeyValuePair<double, CurvePoint>> points = new List<KeyValuePair<double, CurvePoint>>();
        private long received0, emitted0;
        private bool started;
        private int syncValue;
        private Timer timer;

        /// <summary>
        /// Порция данных, выдаваемая раз в stepMS.
        /// </summary>
        public event ReceiveDataDelegate ReceiveData;

        public DeviceDataSmoother(SylaRix device, uint stepMS, uint delayMS)
        {
            this.device = device;
            // The period is kept at least 1 because a zero period would make the timer fire only
            // once.
            this.stepMS = Math.Max(1, stepMS);
            this.delayMS = delayMS;
            // The timer runs from construction, but Tick does nothing until ProcessData has
            // created the queues.
            timer = new Timer(Tick, null, this.stepMS, this.stepMS);
        }

        private float Rate(int channel)
        {
            DeviceChannelState s = device.GetChannelState(channel);
            return s != null ? s.SampleFrequency : 0;
        }

        /// <summary>
        /// Принимает пакет устройства (отметки - время от начала пакета, с).
        /// </summary>
        public void ProcessData(ReceiveDataArgs e)
        {
            lock (sync)
            {
                // A change in channel count rebuilds the queues and resets the counters, so the
                // start delay applies again.
                if (e.Data != null && (queues == null || queues.Length != e.Data.Length))
                {
                    queues = new List<float>[e.Data.Length];
                    emitCredit = new double[e.Data.Length];
                    for (int i = 0; i < queues.Length; i++) queues[i] = new List<float>();
                    received0 = emitted0 = 0;
                    started = false;
                }
                if (queues == null) return;
                double rate0 = Rate(0);
                if (e.Points != null && rate0 > 0)
                    for (int i = 0; i < e.Points.Count; i++)
                        points.Add(new KeyValuePair<double, CurvePoint>(received0 / rate0 + e.Points[i].Time, e.Points[i]));
                if (e.Data != null)
                    for (int i = 0; i < queues.Length; i++)
                        if (e.Data[i] != null) queues[i].AddRange(e.Data[i]);
                if (e.Data != null && e.Data.Length > 0 && e.Data[0] != null) received0 += e.Data[0].Length;
                syncValue = e.SyncValue;
            }
        }

        private void Tick(object state)
        {
            ReceiveDataArgs args = null;
            lock (sync)
            {
                if (queues == null || queues.Length == 0) return;
                double rate0 = Rate(0);
                if (!started)
                {
                    // Выдача начинается, когда накоплено delayMS данных первого канала.
                    if (rate0 <= 0 || queues[0].Count < rate0 * delayMS / 1000.0) return;
                    started = true;
                }
                float[][] data = new float[queues.Length][];
                for (int i = 0; i < queues.Length; i++)
                {
                    double rate = Rate(i);
                    // The fractional part carries over between ticks. At 250 Hz with a 30 ms step,
                    // 7.5 is added each tick, so 7 samples go out, then 8.
                    emitCredit[i] += rate * stepMS / 1000.0;
                    int n = (int)emitCredit[i];
                    // Накопилось больше двух задержек - догоняем, отдавая лишнее сразу.
                    int excess = queues[i].Count - (int)(rate * delayMS / 1000.0 * 2);
                    if (excess > n) n = excess;
                    if (n > queues[i].Count) n = queues[i].Count;
                    // Clamping at zero stops a catch-up burst from leaving a debt that would stall
                    // later ticks.
                    emitCredit[i] = Math.Max(0, emitCredit[i] - n);
                    data[i] = queues[i].GetRange(0, n).ToArray();
                    queues[i].RemoveRange(0, n);
                }
                CurvePoints chunkPoints = null;
                if (rate0 > 0)
                {
                    // A point belongs to this chunk if it falls before the end of the emitted
                    // channel-0 span. Its time is made relative to the chunk start, and a late
                    // point is clamped to 0.
                    double start = emitted0 / rate0, end = (emitted0 + data[0].Length) / rate0;
                    for (int i = 0; i < points.Count; )
                        if (points[i].Key < end)
                        {
                            if (chunkPoints == null) chunkPoints = new CurvePoints();
                            CurvePoint p = points[i].Value;
                            p.Time = Math.Max(0, points[i].Key - start);
                            chunkPoints.Add(p);
                            points.RemoveAt(i);
                        }
                        else i++;
                }
                emitted0 += data[0].Length;
                if (data[0].Length > 0 || chunkPoints != null)
                    args = new ReceiveDataArgs(data, chunkPoints, syncValue);
            }
            // The event is raised outside the lock so handlers never block ProcessData.
            if (args != null && ReceiveData != null)
                ReceiveData(this, args);
        }

        public void Dispose()
        {
            // Dispose(WaitHandle) signals once running callbacks finish, and the wait is capped at
            // one second.
            Timer t = timer;
            timer = null;
            if (t != null)
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    t.Dispose(done);
                    done.WaitOne(1000);
                }
        }
    }
}

/*
 * Tracks a timed research from wall-clock time. Update recomputes status, countdown and remaining
 * time from the time elapsed since StartTime, and the heart-rate statistics from Pulse. The phases
 * are countdown (NotReady), recording for Duration ms (InProgress, with no end when Duration is
 * 0), then Completed. Completed and Aborted are final. Restart moves StartTime, and GetCopy gives
 * a snapshot with its own lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonPlugin
{
    /// <summary>
    /// Исследование: отсчёт перед началом, запись в течение Duration (мс), затем завершение.
    /// Состояние пересчитывается в Update по времени, прошедшему с StartTime.
    /// </summary>
    public class Research : IResearch
    {
        private readonly long _countDownMs;

        public ResearchStatus Status { get; private set; } = ResearchStatus.NotReady;
        /// <summary>
        /// The countdown is measured from construction until Restart moves this time.
        /// </summary>
        public DateTime StartTime { get; private set; } = DateTime.Now;
        public long Duration { get; }
        public long CountDown { get; private set; }
        public long RemainingTime { get; private set; }

        public double MaxHeartBeat { get; private set; }
        public double MinHeartBeat { get; private set; }
        public double AvgHeartBeat { get; private set; }
        public double CurHeartBeat { get; private set; }

        public List<double> Filtered { get; private set; } = new List<double>();
        public List<int> RRD { get; private set; } = new List<int>();
        public List<double> Pulse { get; private set; } = new List<double>();

        public bool HasData { get; set; }

        /// <param name="duration">Длительность записи, мс</param>
        /// <param name="countDown">Отсчёт перед началом записи, с</param>
        public Research(int duration, int countDown = 8)
        {
            Duration = duration;
            // Converts the countdown from seconds to milliseconds, so the default 8 becomes 8000.
            _countDownMs = countDown * 1000L;
            CountDown = countDown;
        }

        public void Update()
        {
            // Final states are frozen, so the statistics and timers keep their last values.
            if (Status == ResearchStatus.Aborted || Status == ResearchStatus.Completed)
                return;

            // The statistics are refreshed before the HasData check, so they update even in
            // NoData. An empty Pulse list leaves the previous values, which start at 0.
            if (Pulse.Count > 0)
            {
                MaxHeartBeat = Pulse.Max();
                MinHeartBeat = Pulse.Min();
                AvgHeartBeat = Pulse.Average();
                CurHeartBeat = Pulse[Pulse.Count - 1];
            }

            // NoData does not stop the clock. Once HasData is true, the phase is taken from the
            // full time elapsed since StartTime.
            if (!HasData)
            {
                Status = ResearchStatus.NoData;
                CountDown = 0;
                RemainingTime = 0;
                return;
            }

            var elapsed = (long)(DateTime.Now - StartTime).TotalMilliseconds;
            if (elapsed < _countDownMs)
            {
                Status = ResearchStatus.NotReady;
                // Rounds the remaining seconds up. With 8000 ms of countdown and 2500 ms elapsed,
                // (5500 + 999) / 1000 gives 6.
                CountDown = (_countDownMs - elapsed + 999) / 1000;
                RemainingTime = 0;
            }
            else if (Duration == 0 || elapsed < _countDownMs + Duration)
            {
                Status = ResearchStatus.InProgress;
                CountDown = 0;
                // With a Duration of 60000 and 20000 ms elapsed, the remaining time is 8000 +
                // 60000 - 20000 = 48000 ms.
                RemainingTime = Duration == 0 ? 0 : _countDownMs + Duration - elapsed;
            }
            else
            {
                Status = ResearchStatus.Completed;
                CountDown = 0;
                RemainingTime = 0;
            }
        }

        public void Restart()
        {
            StartTime = DateTime.Now;
        }

        public void Cancel()
        {
            // Any status except Completed becomes Aborted, NoData and NotReady included.
            if (Status != ResearchStatus.Completed)
                Status = ResearchStatus.Aborted;
        }

        public Research GetCopy()
        {
            // MemberwiseClone copies the fields shallowly, so the three lists are replaced with
            // copies. Later additions to the original lists then do not reach the snapshot.
            var copy = (Research)MemberwiseClone();
            copy.Filtered = new List<double>(Filtered);
            copy.RRD = new List<int>(RRD);
            copy.Pulse = new List<double>(Pulse);
            return copy;
        }
    }
}

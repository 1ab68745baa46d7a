using System;
using System.Threading;

namespace MelraVex.Devices.PositionSensors
{
    /// <summary>
    /// Таймер; Tick вызывается в рабочем потоке. Stop и Dispose не ждут выполняющегося Tick.
    /// </summary>
    internal class MMTimer : IDisposable
    {
        private Timer timer;

        public event EventHandler Tick;

        public void Start(int intervalMS, bool periodic)
        {
            Stop();
            timer = new Timer(s => Tick?.Invoke(this, EventArgs.Empty), null, intervalMS, periodic ? intervalMS : Timeout.Infinite);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}

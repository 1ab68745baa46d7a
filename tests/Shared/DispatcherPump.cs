using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;

/// <summary>Runs the test thread's dispatcher until a condition holds or the time runs out.</summary>
static class DispatcherPump
{
    public static void PumpUntil(Func<bool> done, int timeoutMs = 5000)
    {
        var watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < timeoutMs)
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(f => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
            Dispatcher.PushFrame(frame);
            Thread.Sleep(5);
        }
    }
}

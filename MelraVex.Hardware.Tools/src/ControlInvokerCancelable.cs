using System;
using System.Windows.Forms;
using System.Threading;

namespace MelraVex.Hardware.Tools
{
  /// <summary>
  /// Можно синхронно вызвать делегат из фонового потока в потоке графических объектов
  /// </summary>
  public class ControlInvokerCancelable<T> : IDisposable
  {
    private readonly Control control;
    private readonly Action<T, Object> method;
    /// <summary>
    /// Volatile because Cancel is called from another thread while the UI thread reads it inside
    /// the wrapped delegate.
    /// </summary>
    private volatile Boolean isCancellationRequested;
    private Boolean isDisposed;
    /// <summary>
    /// Slot 0 holds the wait handle of the current call and slot 1 holds the cancel event, so
    /// WaitAny returns at whichever comes first.
    /// </summary>
    private readonly WaitHandle[] wait = new WaitHandle[2];

    /// <summary>Конструктор. Используйте метод ControlInvokerCancelable</summary>
    /// <param name="control">Сontrol, в контексте потока которого происходит выполнение</param>
    /// <param name="method">Он выполняется в потоке UI, дизайна, тот на контексте которого создавался компонент</param>
    public ControlInvokerCancelable(Control control, Action<T> method)
    {
      if (control == null)
        throw new ArgumentNullException();
      this.control = control;
      // The wrapper checks cancellation again on the UI thread, so a call queued before Cancel
      // never runs the user method.
      this.method = (arg, context) =>
      {
        if (isCancellationRequested)
          return;
        method(arg);
      };
      isCancellationRequested = false;
      wait[1] = new ManualResetEvent(false);
    }

    /// <summary>Cancel this synchronous call to thread</summary>
    public void Cancel()
    {
      if (isDisposed)
        throw new ObjectDisposedException(ToString());
      isCancellationRequested = true;
      ((ManualResetEvent)wait[1]).Set();
    }

    /// <summary>Запустить в потоке окна то, что положили в конструктор</summary>
    /// <param name="arg">Что передать в method</param>
    public void Invoke(T arg, Object context)
    {
      if (isDisposed)
        throw new ObjectDisposedException(ToString());
      if (isCancellationRequested)
        return;
      // BeginInvoke plus a wait, rather than Control.Invoke, lets a blocked caller be released by
      // Cancel even when the UI thread never runs the call.
      IAsyncResult r = control.BeginInvoke(method, new Object[] { arg, context });
      wait[0] = r.AsyncWaitHandle;
      // Calling Invoke from the UI thread itself would block, because the queued call can only run
      // on that same thread.
      int i = System.Threading.WaitHandle.WaitAny(wait);
      // EndInvoke only on completion, which rethrows any exception from the method; after a cancel
      // the queued call is left to finish or skip on its own.
      if (i == 0)
        control.EndInvoke(r);
    }

    /// <summary>Dispose this object, make it closed</summary>
    public void Dispose()
    {
      if (isDisposed)
        return;
      isDisposed = true;
      ((ManualResetEvent)wait[1]).Dispose();
    }
  }
}

/*
 * The wclThread class controls run of a thread and synchronize calls to
 * methods between the main thread and another one by calling them through
 * window message queues .
 *
 * The implemented methods:
 *   OnInitialize, Called after the thread was run and the message loop was started.
 *     If returns false then terminate the thread (should use for
 *     thread specific destruction in case when thread initialization was fail)
 *   OnSignal, called by the thread for a call from the signaling thread.
 *   OnTerminate, called by the thread when termination was requested, before
 *     its window is destroyed and the message loop ends.
 *
 * All methods of the class are synchronous and return an error code
 * if thread is already started (run) or is not started (terminate, signal)
 */

using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace wclCommon
{

  public class wclThread
  {
    private const uint WCL_THREAD_SIGNAL = 1;
    private const uint WCL_THREAD_INIT = 2;
    private const string WCL_THREAD_MESSAGE = "WCL_THREAD_MESSAGE";

    private object FCS;
    private uint FMsg;
    private Thread FThread;
    private ManualResetEvent FThreadInitEvent;
    private int FThreadInitResult;
    private IntPtr FWnd;
    private IntPtr FOldWndProc;
    private wclWinAPI.WindowProc FWndProc;

    private void ThreadProc()
    {
      FThreadInitResult = 0;
      FMsg = wclWinAPI.RegisterWindowMessage(WCL_THREAD_MESSAGE);
      if (FMsg == 0)
        FThreadInitResult = 65543;
      else
      {
        FWnd = wclWinAPI.wclCreateWindow("WindowForMessage");
        if (FWnd == IntPtr.Zero)
        {
          // FMsg is cleared so no state is left half-initialized when the window could not be
          // created.
          FMsg = 0;
          FThreadInitResult = 65544;
        }
        else
        {
          // The delegate is kept in a field because native code calls it through a raw pointer.
          // Without the field it could be garbage collected while the window still uses it.
          FWndProc = new wclWinAPI.WindowProc(WndProc);
          FOldWndProc = wclWinAPI.SetWindowLong(FWnd, wclWinAPI.GWL_WNDPROC,
            Marshal.GetFunctionPointerForDelegate(FWndProc));
        }
      }

      if (FThreadInitResult != 0)
      {
        // On setup failure no loop runs. The thread ends right after releasing Run.
        FThreadInitEvent.Set();
        return;
      }

      // The init request goes through the worker's own queue, so OnInitialize runs on the worker
      // thread inside the message loop and not before it starts.
      wclWinAPI.PostMessage(FWnd, FMsg, new IntPtr(WCL_THREAD_INIT), IntPtr.Zero);

      wclWinAPI.MSG Msg;
      while (wclWinAPI.GetMessage(out Msg, IntPtr.Zero, 0, 0))
      {
        wclWinAPI.TranslateMessage(ref Msg);
        wclWinAPI.DispatchMessage(ref Msg);
      }
    }

    private IntPtr WndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
    {
      switch (uMsg)
      {
        case wclWinAPI.WM_CLOSE:
          {
            // OnTerminate runs while the window and message loop still exist, so it can still
            // process posted work.
            OnTerminate();
            wclWinAPI.wclDestroyWindow(FWnd);
            break;
          }
        case wclWinAPI.WM_DESTROY:
          {
            // The previous window procedure is restored before destruction completes, and the
            // fields are cleared so that Running-based checks and later Run calls start from a
            // blank state.
            wclWinAPI.SetWindowLong(FWnd, wclWinAPI.GWL_WNDPROC, FOldWndProc);
            FOldWndProc = IntPtr.Zero;
            FWndProc = null;
            FMsg = 0;
            FWnd = IntPtr.Zero;

            // This makes GetMessage return false, which ends the loop and the thread.
            wclWinAPI.PostQuitMessage(0);
            break;
          }
        default:
          {
            if (uMsg == FMsg)
            {
              switch ((uint)wParam.ToInt32())
              {
                case WCL_THREAD_SIGNAL:
                  {
                    OnSignal(unchecked((uint)lParam.ToInt32()));
                    break;
                  }

                case WCL_THREAD_INIT:
                  {
                    // The result is written before the event is set, so Run reads the final value
                    // after WaitOne.
                    if (!OnInitialize())
                    {
                      FThreadInitResult = 65545;
                      wclWinAPI.wclDestroyWindow(FWnd);
                    }
                    // The event is set only after OnInitialize returns. On failure, the window
                    // destroy posts WM_QUIT, so the loop ends and Run can join the thread.
                    FThreadInitEvent.Set();
                    break;
                  }
              }
            } else
              return wclWinAPI.DefWindowProc(hwnd, uMsg, wParam, lParam);
            break;
          }
      }

      return IntPtr.Zero;
    }

    /*
     * Called when the thread started, before the main loop start.
     *   Returns:
     *     true - continue processing the loop
     *     false - terminate the thread.
     * Example:
     *   You can check which parts of the code were executed (if were executed a part),
     *   can terminate the thread
     */
    protected virtual bool OnInitialize()
    {
      return true;
    }

    /*
     * Called when a signal message was received from another thread.
     *   Parameters
     *     Id (in) - a value that was passed at a method Signal call as an Id.
     */
    protected virtual void OnSignal(uint Id)
    {
    }

    /*
     * Called when the user require to terminate the thread.
     * Example:
     *   You can destroy some created objects
     */
    protected virtual void OnTerminate()
    {
    }

    /*
     * Creates the class
     */
    public wclThread()
    {
      FCS = new Object();
      FMsg = 0;
      FThread = null;
      FThreadInitEvent = null;
      FThreadInitResult = 0;
      FWnd = IntPtr.Zero;
      FOldWndProc = IntPtr.Zero;
      FWndProc = null;
    }

    /*
     * Runs the thread and the window message loop.
     * Parameters
     *   None.
     * Returns
     *   0 if success, othervise returns an error code
     * Thread safety:
     *   Thread-Safe. Can be called from any thread.
     */
    public int Run()
    {
      lock(FCS)
      {
        if( Running ) return 65538;

        try
        {
          FThreadInitEvent = new ManualResetEvent(false);
        }
        catch
        {
          FThreadInitEvent = null;
        }

        if( FThreadInitEvent == null ) return 65539;

        try
        {
          try
          {
            FThread = new Thread(ThreadProc);
          }
          catch
          {
            FThread = null;
          }

          if( FThread == null ) return 65540;

          FThread.Start();

          // Run keeps the lock while it waits. A call to Running, Signal or Terminate from
          // OnInitialize would block on the lock and never let Run finish.
          FThreadInitEvent.WaitOne();

          // The thread has already ended or is ending on failure, so Join returns and Running
          // stays false.
          if( FThreadInitResult != 0 )
          {
            FThread.Join();
            FThread = null;
          }

          return FThreadInitResult;
        }
        finally
        {
          // This also runs for the early return when thread creation fails. The event exists at
          // that point, since the 65539 return comes before the try.
          FThreadInitEvent.Close();
          FThreadInitEvent = null;
        }
      }
    }

    /*
     * Terminates the thread (sends message about termination to the thread
     * message queue).
     * Parameters
     *   None.
     * Returns
     *   0 if success, othervise returns an error code
     * Thread safety:
     *   Thread-Safe. Can be called from any thread.
     */
    public int Terminate()
    {
      lock(FCS)
      {
        if( !Running ) return 65541;

        wclWinAPI.PostMessage(FWnd, wclWinAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        // The lock is held while joining. OnTerminate therefore must not call Running, Signal or
        // Terminate, or the worker and caller wait on each other forever.
        FThread.Join();
        FThread = null;
        return 0;
      }
    }

    /*
     * Send a signal with data to the thread. As the method PostMessage
     * used, you should wait until message was processed for getting guaranteed
     * response. You cannot pass pointers and references to data as the message
     * will be processed in the other thread, so the data may
     * be invalid. You can pass only an Id as a unique signal identificator
     * and process it in OnSignal.
     * Parameters
     *   Id (in) - unique signal identificator.
     * Returns
     *   0 if success, othervise returns an error code
     * Thread safety:
     *   Thread-Safe. Can be called from any thread.
     */
    public int Signal(uint Id)
    {
      lock(FCS)
      {
        if( !Running ) return 65541;
        
        // A zero result from PostMessage (for example, a full queue) is reported as 65542. The Id
        // is delivered later, and the caller gets no notice that it was processed.
        if( !wclWinAPI.PostMessage(FWnd, FMsg, new IntPtr(WCL_THREAD_SIGNAL),
          new IntPtr(unchecked((int)Id))) )
        {
          return 65542;
        }
        return 0;
      }
    }

    /*
     * Check if the thread is running.
     *
     * Thread safety:
     *   Thread-Safe. Can be called from any thread.
     */
    public bool Running
    {
      get
      {
        lock(FCS)
        {
          // A non-null thread is the only running flag. It is set in Run and cleared only after a
          // join.
          return FThread != null;
        }
      }
    }
  }
}

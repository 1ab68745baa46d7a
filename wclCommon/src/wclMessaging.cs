/*
 * Delivers messages across threads. Message objects carry a category and an id, and receivers
 * queue them and raise OnMessage on the thread that owns a hidden sync window. A per-process
 * broadcaster singleton runs its own window thread, watches device interface arrival and removal,
 * and fans hardware change messages out to subscribed receivers. A receiver calls Open, which
 * builds its sync window and subscribes. Post and Broadcast then queue a clone of the message and
 * post a registered window message, whose handler drains the queue. The broadcaster is created on
 * the first Subscribe and disposed when its reference count reaches zero. A named mutex, made
 * per-process by appending the process id, guards that static state, and SetSyncMethod only works
 * while no broadcaster exists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Diagnostics;

namespace wclCommon
{
  /// <summary>
  /// Base of the library's exceptions; it carries no message text, so callers can tell failures
  /// apart only by subtype.
  /// </summary>
  public class wclException : Exception
  {
    public wclException() : base() {}
  }

  public class wclEInvalidArgument : wclException
  {
    public wclEInvalidArgument() : base() {}
  }

  public class wclECritical : wclException
  {
    public wclECritical() : base() {}
  }

  public class wclEOutOfMemory : wclException
  {
    public wclEOutOfMemory() : base() {}
  }

  /// <summary>
  /// Clone forwards to Duplicate, so every subclass that adds state must override Duplicate or its
  /// clones lose that state; wclMessageReceiver.Post queues such clones.
  /// </summary>
  public abstract class wclObject : ICloneable
  {
    protected abstract object Duplicate();
    public object Clone()
    {
      return Duplicate();
    }

    public wclObject()
    {
    }
  }


  public static class wclHelpers
  {
    /// <summary>
    /// Placed into bits 16 and up of the HRESULT built by HResultFromWin32.
    /// </summary>
    const short FACILITY_WIN32 = 7;
    #region CreateMutex for Delphi Style
    // If use with Unique = true, add System.Diagnostics.Process.GetCurrentProcess().Id.ToString("X8")
    static public Mutex CreateMutex( string Name, bool Unique, bool Own, out bool Exists )
    {
      string MutexName;

      // The process id is appended as 8 hex digits, e.g. id 4660 gives Name + "00001234", so the
      // named mutex is shared only by threads of this process.
      if( Unique )
        MutexName = Name + System.Diagnostics.Process.GetCurrentProcess().Id.ToString( "X8" );
      else
        MutexName = Name;

      // Any exception from the Mutex constructor yields null with Exists false, so every caller
      // must test for null before waiting.
      try
      {
        bool CreatedNew = false;
        Mutex Result = new Mutex( Own, MutexName, out CreatedNew );
        // If a mutex with this name already existed, CreatedNew is false and the caller does not
        // receive initial ownership even when Own is true.
        Exists = !CreatedNew;
        return Result;
      }
      catch
      {
        Exists = false;
        return null;
      }
    }

    static public Mutex CreateMutex( string Name, bool Unique, bool Own = false )
    {
      bool Exists = false;
      return CreateMutex( Name, Unique, Own, out Exists );
    }

    /// <summary>
    /// Calls with just a name and a flag bind to this overload rather than the one with optional
    /// Own, and both end up with Own false.
    /// </summary>
    static public Mutex CreateMutex( string Name, bool Unique )
    {
      return CreateMutex( Name, Unique, false );
    }
    #endregion
    #region Memory Managment and Pointer Manipulation
    /// <summary>
    /// Adds a byte offset using 64-bit arithmetic in 64-bit processes and 32-bit arithmetic
    /// otherwise; a negative off moves the pointer backwards.
    /// </summary>
    static public IntPtr IncPtr( IntPtr p, Int32 off )
    {
      if( IntPtr.Size == 8 )
        return new IntPtr( p.ToInt64() + off );
      else
        return new IntPtr( p.ToInt32() + off );
    }

    static public void ZeroHGlobal( IntPtr p, int Size )
    {
      // A null pointer or a size of zero or less does nothing, so callers may pass a failed
      // allocation straight through.
      if( ( p == IntPtr.Zero ) || ( Size <= 0 ) )
        return;
      for( int i = 0; i < Size; i++ )
        Marshal.WriteByte( p, i, 0 );
    }

    /// <summary>
    /// Returns a zero-filled unmanaged block, or IntPtr.Zero when the allocation throws; the caller
    /// owns the block and frees it with Marshal.FreeHGlobal, as the broadcaster does.
    /// </summary>
    static public IntPtr AllocHGlobal( Int32 Size )
    {
      IntPtr Result;

      try
      {
        Result = Marshal.AllocHGlobal( Size );
      }
      catch
      {
        Result = IntPtr.Zero;
      }
      
      if( Result != IntPtr.Zero )
        ZeroHGlobal( Result, Size );

      return Result;
    }
    #endregion
    #region Failed Helpers
    static public int HResultFromWin32( int Win32Error )
    {
      // Values of zero or below pass through unchanged; otherwise, for example, error 5 becomes 5
      // | 0x70000 | 0x80000000 = 0x80070005.
      return Win32Error <= 0 ? Win32Error : unchecked( (int)( ( Win32Error & 0xFFFF ) | ( FACILITY_WIN32 << 16 ) | 0x80000000L ) );
    }

    static public bool Succeeded( int Status )
    {
      // Only the sign bit is tested, so any negative status counts as a failure and zero or any
      // positive value counts as success.
      return ( Status & unchecked( (int)0x80000000L ) ) == 0;
    }

    static public bool Failed( int Status )
    {
      return ( Status & unchecked( (int)0x80000000L ) ) != 0;
    }
    #endregion
    #region Windows Version
    public enum wclWinVer : int 
    {
      verUnknown = 0, 
      verWinXP = 1,
      verWinVista = 2,
      verWin7 = 3,
      verWin8 = 4,
      verWin81 = 5,
      verWin10 = 6
    };

    private const string KERNEL_LIBRARY_NAME = "kernel32";

    /// <summary>
    /// Classifies the OS by the product version of kernel32.dll in the system directory: 5.x is XP,
    /// 6.0 to 6.3 are Vista to 8.1, and 10.0 is Windows 10; anything else is verUnknown.
    /// </summary>
    static public wclWinVer wclGetWinVer( out ushort Build )
    {
      // Build stays 0 unless the Windows 10 case is matched.
      Build = 0;

      System.Diagnostics.FileVersionInfo FileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo( System.Environment.SystemDirectory + "\\" + KERNEL_LIBRARY_NAME + ".dll" );
      int Major = FileVersion.ProductMajorPart;
      int Minor = FileVersion.ProductMinorPart;

      switch( Major )
      {
        case 6:
          {
            switch( Minor )
            {
              case 0:  return wclWinVer.verWinVista;
              case 1:  return wclWinVer.verWin7;
              case 2:  return wclWinVer.verWin8;
              case 3:  return wclWinVer.verWin81;
            }

            // A major version of 6 with a minor above 3 falls out of the switch and ends as
            // verUnknown.
            break;
          }
        case 5:  return wclWinVer.verWinXP;
        case 10: 
          {
            if( Minor == 0 )
            {
              // The file build part is cast to ushort, so build numbers above 65535 would wrap.
              Build = (ushort)FileVersion.FileBuildPart;
              return wclWinVer.verWin10;
            }

            break;
          }
      }

      return wclWinVer.verUnknown;
    }
    #endregion

    static public ushort LoWord( uint nValue )
    {
      // Example: LoWord(0x12345678) is 0x5678 and HiWord gives 0x1234; LoByte and HiByte split a
      // ushort the same way, 0x1234 giving 0x34 and 0x12.
      return (ushort)( nValue & 0xFFFF );
    }

    static public ushort HiWord( uint nValue )
    {
      return (ushort)( nValue >> 16 );
    }

    static public byte LoByte( ushort nValue )
    {
      return (byte)( nValue & 0xFF );
    }

    static public byte HiByte( ushort nValue )
    {
      return (byte)( nValue >> 8 );
    }
  }

  /// <summary>
  /// Dispose and the finalizer both go through Dispose(bool), which calls the virtual Free at most
  /// once. A subclass that overrides Free must therefore allow it to run on the finalizer thread
  /// when Dispose was never called.
  /// </summary>
  public class wclMessage : wclObject, System.IDisposable
  {
    private bool FDisposed;
    private byte FId;
    private byte FCategory;

    /// <summary>
    /// Category values stored in Category; each category subclass below fixes one of them, and
    /// WCL_MSG_CATEGORY_USER is the value left for user messages.
    /// </summary>
    public const byte WCL_MSG_CATEGORY_SYSTEM = 1;
    public const byte WCL_MSG_CATEGORY_WIFI = 2;
    public const byte WCL_MSG_CATEGORY_BLUETOOTH = 3;
    public const byte WCL_MSG_CATEGORY_IRDA = 4;
    public const byte WCL_MSG_CATEGORY_SERIAL = 5;
    public const byte WCL_MSG_CATEGORY_USB = 6;
    public const byte WCL_MSG_CATEGORY_WII = 7;
    public const byte WCL_MSG_CATEGORY_KINECT = 8;
    public const byte WCL_MSG_CATEGORY_CONNECTION = 9;
    public const byte WCL_MSG_CATEGORY_USER = 200;

    /// <summary>
    /// Id used together with the system category to mark a hardware change message.
    /// </summary>
    public const byte WCL_MSG_ID_SYS_HARDWARE_CHANGED = 1;

    #region Dispose

    private void Dispose(bool Disposing)
    {
      if(FDisposed)
        return;

      Free();
      FDisposed = true;
    }

    protected virtual void Free()
    {
    }

    #endregion

    /// <summary>
    /// Only the id and category are copied, so a subclass with more fields overrides this, as
    /// wclHardwareChangeMessage does.
    /// </summary>
    protected override object Duplicate()
    {
      return new wclMessage(FId, FCategory);
    }

    public wclMessage(byte Id, byte Category)
      : base()
    {
      FId = Id;
      FCategory = Category;
      FDisposed = false;
    }

    // destructor is Finalize in .NET
    ~wclMessage()
    {
        // Dispose(false) still calls Free, so Free runs even when the message was never disposed
        // explicitly.
        Dispose(false);
    }

    // use public method Dispose instead of destructor
    public void Dispose()
    {
        Dispose(true);
        // The FDisposed flag already blocks a second Free; suppressing finalization also spares
        // the finalizer queue.
        GC.SuppressFinalize(this);
    }

    public byte Id
    {
      get { return FId; }
    }

    public byte Category
    {
      get { return FCategory; }
    }
  }

  /// <summary>
  /// Fixes the category to system and leaves the id to the caller; the other category classes
  /// further down follow the same pattern for their own category.
  /// </summary>
  public class wclSystemCategoryMessage : wclMessage
  {
    public wclSystemCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_SYSTEM)
    {
    }
  }

  /// <summary>
  /// Raised by the broadcaster's window procedure on device interface arrival or removal; Inserted
  /// is true for arrival.
  /// </summary>
  public class wclHardwareChangeMessage : wclSystemCategoryMessage
  {
    private Guid FInterfaceClass;
    private Guid FDeviceClass;
    /// <summary>
    /// Instance id in the form derived by the broadcaster: uppercase, with '#' turned into '\'.
    /// </summary>
    private string FInstance;
    private bool FInserted;

    /// <summary>
    /// All four fields are copied, because receivers only ever see clones made through this method.
    /// </summary>
    protected override object Duplicate()
    {
      return new wclHardwareChangeMessage(FInterfaceClass, FDeviceClass, FInstance, FInserted);
    }

    public wclHardwareChangeMessage(Guid InterfaceClass, Guid DeviceClass, string Instance, bool Inserted)
      : base(WCL_MSG_ID_SYS_HARDWARE_CHANGED)
    {
      FInterfaceClass = InterfaceClass;
      FDeviceClass = DeviceClass;
      FInstance = Instance;
      FInserted = Inserted;
    }

    public Guid InterfaceClass
    {
      get { return FInterfaceClass; }
    }

    public Guid DeviceClass
    {
      get { return FDeviceClass; }
    }

    public string Instance
    {
      get { return FInstance; }
    }

    public bool Inserted
    {
      get { return FInserted; }
    }
  }

  public class wclWiFiCategoryMessage : wclMessage
  {
    public wclWiFiCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_WIFI)
    {
    }
  }

  public class wclBluetoothCategoryMessage : wclMessage
  {
    public wclBluetoothCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_BLUETOOTH)
    {
    }
  }

  public class wclIrDACategoryMessage : wclMessage
  {
    public wclIrDACategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_IRDA)
    {
    }
  }

  public class wclSerialCategoryMessage : wclMessage
  {
    public wclSerialCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_SERIAL)
    {
    }
  }

  public class wclUsbCategoryMessage : wclMessage
  {
    public wclUsbCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_USB)
    {
    }
  }

  public class wclWiiCategoryMessage : wclMessage
  {
    public wclWiiCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_WII)
    {
    }
  }

  public class wclKinectCategoryMessage : wclMessage
  {
    public wclKinectCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_KINECT)
    {
    }
  }

  public class wclConnectionCategoryMessage : wclMessage
  {
    public wclConnectionCategoryMessage(byte Id)
      : base(Id, WCL_MSG_CATEGORY_CONNECTION)
    {
    }
  }

  /// <summary>
  /// Lets a consumer receive messages on the thread of its sync window. Open must succeed before
  /// Post accepts anything, and Close undoes Open.
  /// </summary>
  public class wclMessageReceiver
  {
    private const string WCL_MESSAGING_MESSAGE = "WCL_MESSAGING_MESSAGE";
    private const uint WM_CLOSE = 0x0010;
    /// <summary>
    /// wParam marker that tells this receiver's own queue-drain posts apart from other uses of the
    /// registered message.
    /// </summary>
    private static IntPtr WCL_MESSAGE_POST = new IntPtr(1);

    /// <summary>
    /// Copied from the broadcaster's SyncMethod in CreateSyncObj and reset to skDefault by Close.
    /// </summary>
    private wclMessageSynchronizationKind FKind;
    private List<wclMessage> FMessages;
    /// <summary>
    /// Lock object guarding FMessages and the changes to FListening that Close makes, so Post sees
    /// a consistent state.
    /// </summary>
    private object FMessagesCS;
    /// <summary>
    /// Managed id of the thread that called Open; a Post with Sync set from this thread is
    /// delivered directly.
    /// </summary>
    private int FThreadId;
    private Thread FWndThread;
    /// <summary>
    /// Written by the window thread before it sets FWndThreadEvent, and read by CreateSyncObj only
    /// after the wait returns.
    /// </summary>
    private int FWndThreadResult;
    private ManualResetEvent FWndThreadEvent;
    private bool FListening;
    /// <summary>
    /// Id of the registered window message; 0 means no sync object exists.
    /// </summary>
    private uint FMsg;
    private IntPtr FWnd;
    private IntPtr FOldWndProc;
    /// <summary>
    /// Holds the delegate whose function pointer is installed as the window procedure, so the
    /// delegate is not collected while the native window still calls it.
    /// </summary>
    private wclWinAPI.WindowProc FWndProc;
    public event wclMessageEvent OnMessage;

    #region Handlers

    /// <summary>
    /// WM_CLOSE destroys the window, which leads to WM_DESTROY. That restores the old procedure and
    /// posts a quit message to end the owning thread's message loop. The registered message
    /// carrying the post marker drains the queue, and everything else goes to DefWindowProc.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
    {
      switch(uMsg)
      {
        case wclWinAPI.WM_DESTROY:
          DestroySyncWnd();
          wclWinAPI.PostQuitMessage(0);
          return IntPtr.Zero;
        case WM_CLOSE:
          wclWinAPI.wclDestroyWindow(FWnd);
          return IntPtr.Zero;
      }
      if(uMsg == FMsg)
      {
        if(wParam == WCL_MESSAGE_POST)
        {
          ProcessMessages();
          return IntPtr.Zero;
        }
      }
      return wclWinAPI.DefWindowProc(hwnd, uMsg, wParam, lParam);
    }

    #endregion

    private void WndThread()
    {
      // The window is created on this thread, so its messages are dispatched by the loop below.
      FWndThreadResult = CreateSyncWnd();

      // Signals CreateSyncObj, which is blocked until FWndThreadResult holds the creation outcome.
      FWndThreadEvent.Set();

      if(FWndThreadResult != 0)
        return;

      // main message loop
      wclWinAPI.MSG Msg;
      // The loop ends when GetMessage retrieves the quit message posted from WM_DESTROY.
      while(wclWinAPI.GetMessage(out Msg, IntPtr.Zero, 0, 0))
      {
        wclWinAPI.TranslateMessage(ref Msg);
        wclWinAPI.DispatchMessage(ref Msg);
      }
    }

    /// <summary>
    /// Uses the current SyncMethod. With skNone, the window lives on a dedicated thread that runs
    /// its own loop. With any other kind, it is created on the calling thread, so its messages are
    /// processed only while that thread pumps messages.
    /// </summary>
    private int CreateSyncObj()
    {
      FKind = wclMessageBroadcaster.SyncMethod;
      // RegisterWindowMessage returns the same id for the same string in every caller, so all
      // receivers share one message id and are told apart by their windows.
      FMsg = wclWinAPI.RegisterWindowMessage(WCL_MESSAGING_MESSAGE);
      if(FMsg == 0)
        return (int)wclMessagingErrors.WCL_E_CANNOT_REGISTER_WINDOWS_MESSAGE;
      int Result;
      if(FKind == wclMessageSynchronizationKind.skNone)
      {    
        FWndThreadResult = 0;
        try 
        {
          FWndThreadEvent = new ManualResetEvent(false);
        }
        catch 
        {
          FWndThreadEvent = null;
        }
        if(FWndThreadEvent == null)
          Result = (int)wclMessagingErrors.WCL_E_CAN_NOT_SYNC_THREAD;
        else
        {
          try
          {
            FWndThread = new Thread(new ThreadStart(WndThread));
          }
          catch
          {
            FWndThreadEvent = null;
          }
          if(FWndThread == null)
            Result = (int)wclMessagingErrors.WCL_E_CAN_NOT_SYNC_THREAD;
          else
          {
            FWndThread.Start();
            // Blocks until WndThread has tried to create the window, so Result reflects the actual
            // outcome.
            FWndThreadEvent.WaitOne();
            Result = FWndThreadResult;
            if(Result != 0)
            {
              // On failure WndThread returned without entering its loop, so Join completes
              // promptly.
              FWndThread.Join();
              FWndThread = null;
            }
          }
          if(Result != 0)
          {
            FWndThreadEvent.Close();
            FWndThreadEvent = null;
          }
        }
      }
      else
        Result = CreateSyncWnd();
      // Leaves FMsg at 0 after any failure, keeping 0 as the marker for a missing sync object.
      if(Result != 0)
        FMsg = 0;
      return Result;
    }

    /// <summary>
    /// Creates the hidden window and subclasses it by swapping in WndProc, saving the previous
    /// procedure so DestroySyncWnd can restore it; returns 0 on success.
    /// </summary>
    private int CreateSyncWnd()
    {
      FWnd = wclWinAPI.wclCreateWindow("WindowForMessage");
      if(FWnd == IntPtr.Zero)
        return (int)wclMessagingErrors.WCL_E_CAN_NOT_SYNC_THREAD;
      // replace a windows procedure
      FWndProc = new wclWinAPI.WindowProc(WndProc);
      FOldWndProc = wclWinAPI.SetWindowLong(
        FWnd, wclWinAPI.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(FWndProc));
      return 0;
    }

    /// <summary>
    /// With skNone, posting WM_CLOSE makes the window thread destroy its window and quit its loop,
    /// and Join waits for that. The join is skipped when Close runs on that thread itself, for
    /// example from an OnMessage handler. Other kinds tear down the window directly.
    /// </summary>
    private int DestroySyncObj()
    {
      if(FKind == wclMessageSynchronizationKind.skNone)
      {
        // destroy sync. thread
        wclWinAPI.PostMessage(FWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        if(Thread.CurrentThread != FWndThread)
          FWndThread.Join();
        FWndThread = null;
        FWndThreadEvent.Close();
        FWndThreadEvent = null;
        FWndThreadResult = 0;
        FMsg = 0;
        return 0;
      }
      int Result = DestroySyncWnd();
      FMsg = 0;
      return Result;
    }

    /// <summary>
    /// Returns an error if the window is already gone. The old procedure is restored before the
    /// delegate reference is dropped, so the window never calls a released delegate.
    /// </summary>
    private int DestroySyncWnd()
    {
      if(FWnd == IntPtr.Zero)
        return (int)wclMessagingErrors.WCL_E_SYNC_OBJECT_DESTROYED_FIRST;
      // restore old windows procedure
      wclWinAPI.SetWindowLong(FWnd, wclWinAPI.GWL_WNDPROC, FOldWndProc);
      FOldWndProc = IntPtr.Zero;
      FWndProc = null;
      // destroy windows
      if(FKind == wclMessageSynchronizationKind.skService)
        wclWinAPI.wclDestroyWindow(FWnd);
      FWnd = IntPtr.Zero;
      return 0;
    }

    /// <summary>
    /// Posts one drain request per queued message. A single drain empties the whole queue, so later
    /// requests may find it empty.
    /// </summary>
    private int Synchronize()
    {
      if(!wclWinAPI.PostMessage(FWnd, FMsg, WCL_MESSAGE_POST, IntPtr.Zero))
        return (int)wclMessagingErrors.WCL_E_CAN_NOT_POST_MESSAGE;
      return 0;
    }

    /// <summary>
    /// Moves the queued messages into a local list under the lock, then delivers them without
    /// holding it, so handlers and other threads can keep calling Post. Delivery stops early if
    /// Close runs during a handler. The finally block disposes every drained clone, delivered or
    /// not, because the receiver owns them.
    /// </summary>
    private void ProcessMessages()
    {
      if(!FListening)
        return;
      List<wclMessage> Messages = new List<wclMessage>();
      try
      {
        lock(FMessagesCS)
        {
          try
          {
            foreach(wclMessage Message in FMessages)
              Messages.Add(Message);
          }
          finally
          {
            FMessages.Clear();
          }
        }
        foreach(wclMessage Message in Messages)
        {
          if(!FListening)
            break;
          DoMessage(Message);
        }
      }
      finally
      {
        foreach(wclMessage Message in Messages)
          Message.Dispose();
        Messages.Clear();
      }
    }

    /// <summary>
    /// Override point; it runs on the sync window's thread, or on the caller's thread for direct
    /// Sync posts. Handlers must not keep the message, because drained clones are disposed right
    /// after.
    /// </summary>
    protected virtual void DoMessage(wclMessage Message)
    {
      if(OnMessage != null)
        OnMessage(Message);
    }

    public wclMessageReceiver() : base()
    {
      FMessages = new List<wclMessage>();
      FMessagesCS = new object();
      FListening = false;
      OnMessage = null;
      FMsg = 0;
      FWnd = IntPtr.Zero;
      FOldWndProc = IntPtr.Zero;
      FWndProc = null;
      FKind = wclMessageSynchronizationKind.skDefault;
      FWndThread = null;
      FWndThreadResult = 0;
      FWndThreadEvent = null;
      FThreadId = 0;
    }

    /// <summary>
    /// FListening is cleared under the lock so a concurrent Post fails instead of queueing.
    /// Unsubscribing happens before the sync object is destroyed so the broadcaster stops posting
    /// first, and any queued clones are disposed.
    /// </summary>
    public int Close()
    {
      if(!FListening)
        return (int)wclMessagingErrors.WCL_E_MESSAGING_NOT_LISTENING;
      lock(FMessagesCS)
        FListening = false;
      wclMessageBroadcaster.Unsubscribe(this);
      DestroySyncObj();
      FKind = wclMessageSynchronizationKind.skDefault;
      foreach(wclMessage Message in FMessages)
        Message.Dispose();
      FMessages.Clear();
      FThreadId = 0;
      return 0;
    }

    /// <summary>
    /// Builds the sync object first, then marks the receiver as listening and subscribes.
    /// FListening is set before Subscribe, so broadcasts arriving as soon as the receiver is added
    /// are accepted. A failed subscription rolls all of this back.
    /// </summary>
    public int Open()
    {
      if(FListening)
        return (int)wclMessagingErrors.WCL_E_ALREADY_LISTENING;
      int Result = CreateSyncObj();
      if(Result == 0)
      {
        FListening = true;
        FThreadId = Thread.CurrentThread.ManagedThreadId;
        Result = wclMessageBroadcaster.Subscribe(this);
        if(Result != 0)
        {
          DestroySyncObj();
          FListening = false;
          FThreadId = 0;
        }
      }
      return Result;
    }

    /// <summary>
    /// A null message is rejected. A Sync post from the thread that called Open is delivered
    /// directly, while FMessagesCS is held, and without cloning. Otherwise a clone is queued and
    /// the caller keeps ownership of the original in both cases. If posting the drain request
    /// fails, the clone is removed and disposed.
    /// </summary>
    public int Post(wclMessage Message, bool Sync = false)
    {
      if(Message == null)
        return (int)wclCommonErrors.WCL_E_INVALID_ARGUMENT;
      lock(FMessagesCS)
      {
        if(!FListening)
          return (int)wclMessagingErrors.WCL_E_RECEIVER_NOT_LISTENING;
        if(Sync && Thread.CurrentThread.ManagedThreadId == FThreadId)
        {
          DoMessage(Message);
          return 0;
        }
        wclMessage Msg = (wclMessage)Message.Clone();
        FMessages.Add(Msg);
        int Result = Synchronize();
        if(Result != 0)
        {
          FMessages.Remove(Msg);
          Msg.Dispose();
        }
        return Result;
      }
    }

    public bool Listening
    {
      get { return FListening; }
    }
  }

  /// <summary>
  /// Process-wide singleton reached only through the static members. It runs a hidden window on its
  /// own thread that receives device notifications for all interface classes.
  /// </summary>
  public class wclMessageBroadcaster : System.IDisposable
  { 
    private const string WCL_MESSAGE_BROADCASTER_MUTEX = "WCL_MESSAGE_BROADCASTER_MUTEX";
    private const uint WM_CLOSE = 0x0010;
    private const uint DIGCF_ALLCLASSES = 0x00000004;
    private const uint DIGCF_DEVICEINTERFACE = 0x00000010;
    /// <summary>
    /// Capacity, in characters, of the buffer that receives device instance ids.
    /// </summary>
    private const int DEVICE_INSTANCE_ID_LEN = 255;
    /// <summary>
    /// The current singleton, or null; Subscribe, Unsubscribe, Broadcast and SetSyncMethod change
    /// or read it only while holding the named mutex.
    /// </summary>
    private static wclMessageBroadcaster Broadcaster;
    /// <summary>
    /// Counts subscribed receivers plus Broadcast calls in progress; the broadcaster is disposed
    /// when it reaches zero.
    /// </summary>
    private static int RefCnt = 0;

    private bool FDisposed;
    private List<wclMessageReceiver> FReceivers;
    private object FReceiversCS;
    private IntPtr FDevNotify;
    private Thread FThread;
    private ManualResetEvent FThreadEvent;
    private IntPtr FWnd;
    private IntPtr FOldWndProc;
    private wclWinAPI.WindowProc FWndProc;
    private int FError;
    /// <summary>
    /// Read by each receiver when it opens and changed only through SetSyncMethod.
    /// </summary>
    internal static wclMessageSynchronizationKind SyncMethod = wclMessageSynchronizationKind.skDefault;

    #region Handlers

    /// <summary>
    /// Runs on the broadcaster thread. WM_DESTROY unregisters the device notification and restores
    /// the old procedure, then posts the quit message that ends ThreadProc's loop.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
    {
      switch(uMsg)
      {
        case WM_CLOSE:  
          wclWinAPI.wclDestroyWindow(FWnd);
          break;
        case wclWinAPI.WM_DESTROY:
          if(FDevNotify != IntPtr.Zero)
          {
            wclWinAPI.UnregisterDeviceNotification(FDevNotify);
            FDevNotify = IntPtr.Zero;
          }
          wclWinAPI.SetWindowLong(FWnd, wclWinAPI.GWL_WNDPROC, FOldWndProc);
          FOldWndProc = IntPtr.Zero;
          FWndProc = null;
          FWnd = IntPtr.Zero;
          wclWinAPI.PostQuitMessage(0);
          break;
        case wclWinAPI.WM_DEVICECHANGE:
          // Only arrival and remove-complete events are handled; all other device events return
          // zero without action.
          if((wParam.ToInt32() == wclWinAPI.DBT_DEVICEARRIVAL) || (wParam.ToInt32() == wclWinAPI.DBT_DEVICEREMOVECOMPLETE))
          {
            wclWinAPI.DEV_BROADCAST_HDR DbcHdr = (wclWinAPI.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(wclWinAPI.DEV_BROADCAST_HDR));
            // Only interface notifications are handled, and for those lParam is read again as the
            // larger device interface structure.
            if(DbcHdr.dbch_devicetype == wclWinAPI.DBT_DEVTYP_INTERFACE)
            {
              bool Found = false;
              Guid DeviceClass = new Guid();
              wclWinAPI.DEV_BROADCAST_DEVICEINTERFACE DbcIntfHdr = 
                (wclWinAPI.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(wclWinAPI.DEV_BROADCAST_DEVICEINTERFACE));
              bool Inserted = wParam.ToInt32() == wclWinAPI.DBT_DEVICEARRIVAL;
              Guid InterfaceClass = DbcIntfHdr.dbcc_classguid;
              string Instance = DbcIntfHdr.dbcc_name;
              // Example: a name like "\\?\BUS#DEV_01#5&a&0#{class}" drops its first 4 characters,
              // is cut at the last '#', and becomes "BUS\DEV_01\5&A&0". A name without any further
              // '#' is left unconverted.
              if(Instance.Length > 4)
              {
                Instance = Instance.Substring(4, Instance.Length - 4);
                if(Instance.Length > 1)
                {
                  int Count = Instance.LastIndexOf('#');
                  if(Count > -1)
                  {
                    Instance = Instance.Substring(0, Count);
                    Instance = Instance.Replace('#', '\\');
                    Instance = Instance.ToUpper();
                  }
                }
              }
              // Lists the devices under that instance id for the notified interface class; the
              // loop then compares instance ids in uppercase to find the device and read its setup
              // class GUID.
              IntPtr DeviceInfoSet = wclWinAPI.SetupDiGetClassDevs(ref DbcIntfHdr.dbcc_classguid, Instance, IntPtr.Zero, 
                DIGCF_DEVICEINTERFACE | DIGCF_ALLCLASSES);
              if(DeviceInfoSet != wclWinAPI.INVALID_HANDLE_VALUE)
              {
                try
                {
                  IntPtr DevInfoData;
                  // The layout of SP_DEVINFO_DATA depends on pointer size, so the matching struct
                  // is used, and its cbSize is written into the zeroed buffer before enumeration.
                  if(IntPtr.Size == 4) // 32 bit
                  {
                    wclWinAPI.SP_DEVINFO_DATA_32 Data = new wclWinAPI.SP_DEVINFO_DATA_32();
                    Data.cbSize = (uint)Marshal.SizeOf(Data);
                    DevInfoData = wclHelpers.AllocHGlobal((int)Data.cbSize);
                    if(DevInfoData != IntPtr.Zero)
                      Marshal.StructureToPtr(Data, DevInfoData, false);
                  }
                  else // 64 bit
                  {
                    wclWinAPI.SP_DEVINFO_DATA_64 Data = new wclWinAPI.SP_DEVINFO_DATA_64();
                    Data.cbSize = (uint)Marshal.SizeOf(Data);
                    DevInfoData = wclHelpers.AllocHGlobal((int)Data.cbSize);
                    if(DevInfoData != IntPtr.Zero)
                      Marshal.StructureToPtr(Data, DevInfoData, false);
                  }
                  if(DevInfoData != IntPtr.Zero)
                  {
                    try
                    {
                      uint Index = 0;
                      uint InstanceLength;
                      StringBuilder DeviceInstanceID = new StringBuilder(DEVICE_INSTANCE_ID_LEN);
                      while(wclWinAPI.SetupDiEnumDeviceInfo(DeviceInfoSet, Index, DevInfoData))
                      {
                        Index++;
                        InstanceLength = 0;
                        if(wclWinAPI.SetupDiGetDeviceInstanceId(DeviceInfoSet, DevInfoData, DeviceInstanceID,
                          (uint)(DeviceInstanceID.Capacity * 2), ref InstanceLength) && (DeviceInstanceID.ToString().ToUpper() == Instance))
                        {
                          Found = true;
                          if(IntPtr.Size == 4)
                          {
                            DeviceClass = ((wclWinAPI.SP_DEVINFO_DATA_32)Marshal.PtrToStructure(DevInfoData, typeof(wclWinAPI.SP_DEVINFO_DATA_32))).ClassGuid;
                          }
                          else
                          {
                            DeviceClass = ((wclWinAPI.SP_DEVINFO_DATA_64)Marshal.PtrToStructure(DevInfoData, typeof(wclWinAPI.SP_DEVINFO_DATA_64))).ClassGuid;
                          }
                          break;
                        }
                      }
                    }
                    finally
                    {
                      Marshal.FreeHGlobal(DevInfoData);
                    }
                  }
                }
                finally
                {
                  wclWinAPI.SetupDiDestroyDeviceInfoList(DeviceInfoSet);
                }
              }
              // Only a device found in the setup list produces a message. The original is disposed
              // after Broadcast, because receivers queue their own clones.
              if(Found)
              {
                wclMessage Message = new wclHardwareChangeMessage(InterfaceClass, DeviceClass, Instance, Inserted);
                try
                {
                  Broadcast(Message);
                }
                finally
                {
                  Message.Dispose();
                }
              }
            }
            break;
          }
          break;
        default:
          return wclWinAPI.DefWindowProc(hwnd, uMsg, wParam, lParam);
      }
      return IntPtr.Zero;
    }

    #endregion

    // It will be thread method because of windows proc
    private void ThreadProc()
    {
      // Creates the window on this thread and registers for notifications of all device interface
      // classes. The filter buffer is freed right after registration. On any failure FError is set
      // and the loop is never entered.
      FWnd = wclWinAPI.wclCreateWindow("WindowForMessage");
      if(FWnd == IntPtr.Zero)
        FError = (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_BROADCASTER_WINDOW;
      else
      {
        // Register DeviceNotification
        wclWinAPI.DEV_BROADCAST_DEVICEINTERFACE Filter = new wclWinAPI.DEV_BROADCAST_DEVICEINTERFACE();
        Filter.dbcc_size = (uint)Marshal.SizeOf(Filter);
        Filter.dbcc_devicetype = wclWinAPI.DBT_DEVTYP_INTERFACE;
        IntPtr Buffer = wclHelpers.AllocHGlobal(Marshal.SizeOf(Filter));
        if(Buffer == IntPtr.Zero)
          FError = (int)wclCommonErrors.WCL_E_OUTOFMEMORY;
        else
        {
          try 
          {
            Marshal.StructureToPtr(Filter, Buffer, false);
            FDevNotify = wclWinAPI.RegisterDeviceNotification(FWnd, Buffer, wclWinAPI.DEVICE_NOTIFY_WINDOW_HANDLE |
              wclWinAPI.DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
          }
          finally
          {
            Marshal.FreeHGlobal(Buffer);
          }
          if(FDevNotify == IntPtr.Zero)
          {
            // Registration failed before the window procedure was swapped, so the window can be
            // destroyed here with nothing to restore.
            wclWinAPI.wclDestroyWindow(FWnd);
            FWnd = IntPtr.Zero;
            FError = (int)wclMessagingErrors.WCL_E_CANNOT_INSTAL_HARDWARE_HOOK;
          }
          else
          {
            // replace a windows procedure
            FWndProc = new wclWinAPI.WindowProc(WndProc);
            FOldWndProc = wclWinAPI.SetWindowLong(
              FWnd, wclWinAPI.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(FWndProc));
            FError = 0;
          }
        }
      }
      // notify around that we are done with looking for window
      FThreadEvent.Set();
      if(FError != 0)
        return;
      // main message loop
      wclWinAPI.MSG Msg;
      while(wclWinAPI.GetMessage(out Msg, IntPtr.Zero, 0, 0))
      {
        wclWinAPI.TranslateMessage(ref Msg);
        wclWinAPI.DispatchMessage(ref Msg);
      }
    }

    /// <summary>
    /// Adding a receiver that is already in the list is rejected instead of creating a duplicate.
    /// </summary>
    private int InternalSubscribe(wclMessageReceiver Receiver)
    {
      lock(FReceiversCS)
      {
        if(FReceivers.IndexOf(Receiver) > -1)
          return (int)wclMessagingErrors.WCL_E_RECEIVER_ALREADY_ADDED;
        FReceivers.Add(Receiver);
        return 0;
      }
    }

    private int InternalUnsubscribe(wclMessageReceiver Receiver)
    {
      lock(FReceiversCS)
      {
        int Index = FReceivers.IndexOf(Receiver);
        if(Index == -1)
          return (int)wclMessagingErrors.WCL_E_RECEIVER_NOT_FOUND;
        FReceivers.RemoveAt(Index);
        return 0;
      }
    }

    /// <summary>
    /// Under the per-process mutex, creates the broadcaster on first use and disposes it again if
    /// its thread or window failed. Each successful subscription adds one to RefCnt. If the
    /// subscription fails while no other references exist, the new broadcaster is discarded.
    /// </summary>
    internal static int Subscribe(wclMessageReceiver Receiver)
    {
      if(Receiver == null)
        return (int)wclCommonErrors.WCL_E_INVALID_ARGUMENT;
      Mutex Sync = wclHelpers.CreateMutex(wclMessageBroadcaster.WCL_MESSAGE_BROADCASTER_MUTEX, true);
      if(Sync == null)
        return (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_MUTEX;
      try
      {
        Sync.WaitOne(Timeout.Infinite);
        int Result;
        try
        {
          if(Broadcaster == null)
          {
            Broadcaster = new wclMessageBroadcaster();
            Result = Broadcaster.FError;
            if(Result != 0)
            {
              Broadcaster.Dispose();
              Broadcaster = null;
            }
          }
          else
            Result = 0;
          if(Result == 0)
          {
            Result = Broadcaster.InternalSubscribe(Receiver);
            if(Result == 0)
              RefCnt++;
            else
              if(RefCnt == 0)
              {
                Broadcaster.Dispose();
                Broadcaster = null;
              }
          }
          return Result;
        }
        finally
        {
          Sync.ReleaseMutex();
        }
      }
      finally
      {
        Sync.Close();
      }
    }

    /// <summary>
    /// Removes a receiver and drops one reference. If the count is already zero or below, it is set
    /// to 1 and an error is returned without removing the receiver.
    /// </summary>
    internal static int Unsubscribe(wclMessageReceiver Receiver)
    {
      if(Receiver == null)
        return (int)wclCommonErrors.WCL_E_INVALID_ARGUMENT;
      Mutex Sync = wclHelpers.CreateMutex(WCL_MESSAGE_BROADCASTER_MUTEX, true);
      if(Sync == null)
        return (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_MUTEX;
      try
      {
        Sync.WaitOne(Timeout.Infinite);
        wclMessageBroadcaster NeedDestroy = null;
        try
        {
          if(Broadcaster == null)
            return (int)wclMessagingErrors.WCL_E_MESSAGEBROADCASTER_NOT_ASSIGNED;
          if(RefCnt <= 0)
          {
            RefCnt = 1;
            return (int)wclMessagingErrors.WCL_E_MESSAGE_BROADCASTER_RESOURCE_RELEASED;
          }
          int Result = Broadcaster.InternalUnsubscribe(Receiver);
          if(Result == 0)
          {
            RefCnt--;
            if(RefCnt == 0)
            {
              NeedDestroy = Broadcaster;
              Broadcaster = null;
            }
          }
          return Result;
        }
        finally
        {
          // The mutex is released before disposal. Disposal joins the window thread, which may
          // itself be waiting for this mutex inside Broadcast.
          Sync.ReleaseMutex();
          if(NeedDestroy != null)
            NeedDestroy.Dispose();
        }
      }
      finally
      {
        Sync.Close();
      }
    }

    /// <summary>
    /// Posts to every receiver while holding the list lock. Post's result is not checked, so a
    /// receiver that has stopped listening is simply skipped.
    /// </summary>
    private void InternalBroadcast(wclMessage Message)
    {
      lock(FReceiversCS)
      {
        // there could be the following situation
        // We call Post for all the receivers so even if a receiver is removed ( after the lock ) the receiver will receive
        // broadcast message. If receivers are calling execute the method they must take care themselves that everything is
        // finished. The Post function of receiver only posts the message in the message queue of the application it has no
        // other side effect. So there is no need for clear from the broadcaster
        foreach(wclMessageReceiver Rx in FReceivers)
          Rx.Post(Message);
      }
    }

    /// <summary>
    /// Posts WM_CLOSE so the window thread tears itself down and quits, then joins it. The join is
    /// skipped when disposal runs on that thread, for example when a Broadcast from WndProc drops
    /// the last reference. Only explicit disposal drops the receiver list.
    /// </summary>
    private void Dispose(bool Disposing)
    {
      if(FDisposed)
        return;

      if(FThread != null)
      {
        wclWinAPI.PostMessage(FWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        if(Thread.CurrentThread != FThread)
          FThread.Join();
        FThread = null;
      }
      if(Disposing)
      {
        FReceiversCS = null;
        FReceivers.Clear();
        FReceivers = null;
      }
      FDisposed = true;
    }

    /// <summary>
    /// Starts the window thread and blocks until ThreadProc signals, after which FError holds the
    /// outcome that Subscribe checks. The event is needed only for startup, so it is closed at the
    /// end.
    /// </summary>
    public wclMessageBroadcaster() : base()
    {
      FDisposed = false;
      FReceivers = new List<wclMessageReceiver>();
      FReceiversCS = new object();
      FDevNotify = IntPtr.Zero;
      FWndProc = null;
      FOldWndProc = IntPtr.Zero;
      try
      {
        FThreadEvent = new ManualResetEvent(false);
      }
      catch
      {
        FThreadEvent = null;
      }
      if(FThreadEvent == null)
      {
        FError = (int)wclMessagingErrors.WCL_E_DEVICE_NOTIFICATIONS_NOT_WINDOW_HANDLE;
        return;
      }
      FError = 0;
      try
      {
        FThread = new Thread(new ThreadStart(ThreadProc));
      }
      catch
      {
        FThread = null;
      }
      if(FThread == null)
        FError = (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_BROADCASTER_THREAD;
      else
      {
        FThread.Start();
        FThreadEvent.WaitOne(Timeout.Infinite);
        if(FError != 0)
        {
          FThread.Join();
          FThread = null;
        }
      }
      FThreadEvent.Close();
      FThreadEvent = null;
    }

    // destructor is Finalize in .NET
    ~wclMessageBroadcaster()
    {
        Dispose(false);
    }

    // use public method Dispose instead of destructor
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Holds an extra reference during delivery, so a concurrent Unsubscribe cannot dispose the
    /// broadcaster mid-broadcast. The mutex is released while posting. Example: with one receiver
    /// RefCnt goes 1 to 2; if that receiver unsubscribes meanwhile it drops to 1, and the decrement
    /// here reaches 0, so this call disposes the broadcaster.
    /// </summary>
    public static int Broadcast(wclMessage Message)
    {
      if(Message == null)
        return (int)wclCommonErrors.WCL_E_INVALID_ARGUMENT;
      Mutex Sync = wclHelpers.CreateMutex(WCL_MESSAGE_BROADCASTER_MUTEX, true);
      if(Sync == null)
        return (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_MUTEX;
      try
      {
        Sync.WaitOne(Timeout.Infinite);
        try
        {
          if(Broadcaster == null)
            return (int)wclMessagingErrors.WCL_E_MESSAGEBROADCASTER_NOT_ASSIGNED;
          RefCnt++;
        }
        finally
        {
          Sync.ReleaseMutex();
        }
        Broadcaster.InternalBroadcast(Message);
        Sync.WaitOne(Timeout.Infinite);
        wclMessageBroadcaster NeedDestroy = null;
        try
        {
          RefCnt--;
          if(RefCnt == 0)
          {
            NeedDestroy = Broadcaster;
            Broadcaster = null;
          }
        }
        finally
        {
          Sync.ReleaseMutex();
          if(NeedDestroy != null)
            NeedDestroy.Dispose();
        }
        return 0;
      }
      finally
      {
        Sync.Close();
      }
    }

    public static wclMessageSynchronizationKind GetSynchMethod()
    {
      // Read without taking the mutex, so a concurrent SetSyncMethod may change it right after.
      return SyncMethod;
    }

    /// <summary>
    /// Refused while a broadcaster exists, so the synchronization kind changes only between
    /// broadcaster lifetimes.
    /// </summary>
    public static int SetSyncMethod(wclMessageSynchronizationKind Kind)
    {
      Mutex Sync = wclHelpers.CreateMutex(WCL_MESSAGE_BROADCASTER_MUTEX, true);
      if(Sync == null)
        return (int)wclMessagingErrors.WCL_E_CANNOT_CREATE_MUTEX;
      Sync.WaitOne();
      int Result;
      if(Broadcaster != null)
        Result = (int)wclMessagingErrors.WCL_E_MESSAGEBROADCASTER_INSTANCE_ALREADY_CREATED;
      else
      {
        SyncMethod = Kind;
        Result = 0;
      }
      Sync.ReleaseMutex();
      Sync.Close();
      return Result;
    }
  }  
}

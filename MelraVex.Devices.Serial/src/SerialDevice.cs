/*
 * Wraps a serial port as a device that is opened and closed through Active, and either writes at
 * once or, in async mode, queues outgoing buffers for a high-priority background thread. That
 * thread writes one queued command, waits WriteReadPause milliseconds, collects any reply (up to a
 * terminator byte or whatever is buffered), and posts the command/answer pair to the dispatcher
 * captured in Open, where SerialDeviceData is raised. Exceptions on the thread, other than
 * timeouts, are posted the same way as AsyncDataTransferError. Port name, mode and terminator can
 * change only while closed; Close stops the thread once the queue is drained, then disposes the
 * port.
 */
using System;
using System.IO.Ports;
using System.Windows.Threading;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace MelraVex.Devices
{
/// <summary>
/// Raised on the thread that called Open, with command and answer as char-per-byte strings.
/// </summary>
public delegate void SerialDeviceDataHandler(object sender, SerialDeviceDataEventArgs e);
public delegate void AsyncDataTransferErrorHandler(object sender, AsyncDataTransferErrorEventArgs e);

// arg classes ------------------------------------------------------------------------------------
public class SerialDeviceDataEventArgs : EventArgs
{
    public string Command = "";
    public string Answer = "";

    public SerialDeviceDataEventArgs(string command, string answer)
    {
        Command = command;
        Answer = answer;
    }
}

public class AsyncDataTransferErrorEventArgs : EventArgs
{
    public string Message = "";

    public AsyncDataTransferErrorEventArgs(string message)
    {
        Message = message;
    }
}

// SerialDevice -----------------------------------------------------------------------------------
public class SerialDevice
{
    // data members
    // internal
    private bool active;
    /// <summary>
    /// Captured in Open; posted callbacks run only when that thread processes its dispatcher queue.
    /// </summary>
    private Dispatcher dispatcher;
    // protected
    protected Thread PortThread = null;
    /// <summary>
    /// Close clears this to stop the thread, but the loop also waits for the queue to empty, so
    /// already queued commands are still sent.
    /// </summary>
    protected volatile bool ThreadInProcess = false;
    /// <summary>
    /// Holds byte[] copies of pending commands; every access locks OutData because the caller and
    /// the port thread both use it.
    /// </summary>
    protected Queue OutData = new Queue(5);
    /// <summary>
    /// Milliseconds the thread sleeps after each pass before checking for an answer; zero or less
    /// skips the sleep.
    /// </summary>
    protected int WriteReadPause = 100;
    // public
    public volatile bool ResponsingFlag = false;

    // static members ---------------------------------------------------------------------------
    // helpers
    private byte? answerTerminateByte;

    /// <summary>
    /// Keeps only each char's low byte, so chars above 255 lose their high byte; "AT\r" becomes
    /// {0x41, 0x54, 0x0D}, and null gives an empty array.
    /// </summary>
    public static byte[] StringToBuffer(string s)
    {
        if (s == null)
            return new byte[0];
        byte[] res = new byte[s.Length];
        for (int i = 0; i < s.Length; i++)
            res[i] = (byte)s[i];
        return res;
    }

    /// <summary>
    /// Each byte becomes the char with the same code, the reverse of StringToBuffer; null gives "".
    /// </summary>
    public static string BufferToString(byte[] buffer)
    {
        if (buffer == null)
            return "";
        System.Text.StringBuilder sb = new System.Text.StringBuilder(buffer.Length);
        for (int i = 0; i < buffer.Length; i++)
            sb.Append((char)buffer[i]);
        return sb.ToString();
    }

    public static ushort SwapBytes(ushort x)
    {
        // The ushort cast drops bits shifted past 16: 0x1234 << 8 is 0x123400, OR 0x12 gives
        // 0x123412, truncated to 0x3412.
        return (ushort)((x << 8) | (x >> 8));
    }

    // fields and props --------------------------------------------------------------------------
    public event EventHandler Changed;
    public event SerialDeviceDataHandler SerialDeviceData;
    public event AsyncDataTransferErrorHandler AsyncDataTransferError;

    private string portName = "COM1";
    public string PortName
    {
        get { return portName; }
        // Takes effect on the next Open, since Close discards the port and CreatePort builds a new
        // one with this name.
        set { CheckNoActive(); portName = value; }
    }

    /// <summary>
    /// Raised before Port.Open so handlers can adjust Port settings; PostSetupPort follows only a
    /// successful open.
    /// </summary>
    public event EventHandler SetupPort;
    public event EventHandler PostSetupPort;
    public SerialPort Port { get; private set; }

    public bool AsyncMode
    {
        get { return asyncMode; }
        set { if (asyncMode != value) { CheckNoActive(); asyncMode = value; } }
    }
    private bool asyncMode = true;

    public bool Active
    {
        get { return active; }
        // true calls Open and false calls Close, so their exceptions reach the setter; assigning
        // the current value does nothing.
        set { if (active != value) if (!active) Open(); else Close(); }
    }

    public byte? AnswerTerminateByte
    {
        get { return answerTerminateByte; }
        // With null, the thread takes whatever bytes are buffered instead of waiting for a
        // terminator.
        set { if (answerTerminateByte != value) { CheckNoActive(); answerTerminateByte = value; } }
    }

    // ctor -------------------------------------------------------------------------------------
    public SerialDevice() { }

    // methods ----------------------------------------------------------------------------------
    protected void CheckActive()
    {
        if (!active)
            throw new InvalidOperationException("Device is not active");
    }

    protected void CheckNoActive()
    {
        if (active)
            throw new InvalidOperationException("Device is active");
    }

    /// <summary>
    /// When false, Open creates PortThread without starting it, leaving the start to a derived
    /// class.
    /// </summary>
    protected bool AutoStartThread = true;

    public virtual void Open()
    {
        CheckNoActive();
        dispatcher = Dispatcher.CurrentDispatcher;
        ResponsingFlag = false;
        // Drops commands left from an earlier session.
        lock (OutData)
            OutData.Clear();
        if (CreatePort())
        {
            // active is set only after the open and post-setup handlers succeed; on failure the
            // port is closed and discarded before rethrowing, so the device stays inactive.
            try { Port.Open(); OnPostSetupPort(); active = true; }
            catch (Exception ex) { if (Port.IsOpen) Port.Close(); Port = null; throw ex; }
            // ThreadInProcess is set before the thread starts so its loop condition holds on the
            // first check.
            if (asyncMode) { ThreadInProcess = true; PortThread = new Thread(PortThreadProc) { Priority = ThreadPriority.Highest }; if (AutoStartThread) PortThread.Start(); }
        }
    }

    public virtual void Close()
    {
        CheckActive();
        ResponsingFlag = false;
        if (asyncMode)
        {
            ThreadInProcess = false;
            // Blocks until the thread has written every queued command; only then is the port
            // closed.
            PortThread.Join();
            PortThread = null;
        }
        ClosePort();
        active = false;
    }

    private bool CreatePort()
    {
        if (Port == null)
            Port = new SerialPort(PortName, 9600, System.IO.Ports.Parity.None, 8, StopBits.One);
        // Half-second timeouts bound each blocking Read, ReadByte and Write; callers and the
        // thread catch the resulting TimeoutException.
        Port.ReadTimeout = 500;
        Port.WriteTimeout = 500;
        OnSetupPort();
        return (Port != null);
    }

    protected virtual void ClosePort()
    {
        if (Port != null)
        {
            Port.Close();
            Port.Dispose();
            Port = null;
        }
    }

    /// <summary>
    /// In async mode the buffer is copied and queued, so the caller may reuse it at once and the
    /// result is always true; otherwise a write timeout returns false.
    /// </summary>
    public bool WriteBuffer(byte[] buffer)
    {
        CheckActive();
        if (asyncMode)
            lock (OutData)
            {
                byte[] bb = new byte[buffer.Length];
                Array.Copy(buffer, bb, buffer.Length);
                OutData.Enqueue(bb);
            }
        else
        {
            try { Port.Write(buffer, 0, buffer.Length); }
            catch (TimeoutException) { return false; }
        }
        return true;
    }

    /// <summary>
    /// Writes on the calling thread even in async mode.
    /// </summary>
    public bool WriteBufferSync(byte[] buffer)
    {
        CheckActive();
        try { Port.Write(buffer, 0, buffer.Length); }
        catch (TimeoutException) { return false; }
        return true;
    }

    public int ReadBufferSync(byte[] buffer)
    {
        return ReadBufferSync(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Loops until count bytes arrive or a read times out; asking for 10 with 6 arriving in time
    /// returns 6, stored at buffer[offset] onward.
    /// </summary>
    public int ReadBufferSync(byte[] buffer, int offset, int count)
    {
        CheckActive();
        int res = offset;
        try
        {
            while (count > 0)
            {
                int readBytes = Port.Read(buffer, res, count);
                res += readBytes;
                count -= readBytes;
            }
        }
        catch (TimeoutException) { }
        // res is a position in buffer, so offset is subtracted to get the count read.
        return res - offset;
    }

    public bool ReadByteSync(ref byte b)
    {
        CheckActive();
        try { b = (byte)Port.ReadByte(); return true; }
        catch (TimeoutException) { return false; }
    }

    public bool SendString(string s)
    {
        return WriteBuffer(StringToBuffer(s));
    }

    protected bool QueueIsNotEmpty(Queue queue)
    {
        lock (queue)
            return queue.Count > 0;
    }

    protected virtual void PortThreadProc()
    {
        // After ThreadInProcess is cleared, passes continue until every queued command is written.
        while (ThreadInProcess || QueueIsNotEmpty(OutData))
        {
            try
            {
                byte[] commandBuf = null;
                lock (OutData)
                {
                    // At most one command per pass; with an empty queue the pass still polls for
                    // unsolicited data.
                    if (OutData.Count > 0)
                    {
                        commandBuf = OutData.Dequeue() as byte[];
                        Port.Write(commandBuf, 0, commandBuf.Length);
                    }
                }
                if (WriteReadPause > 0)
                {
                         Thread.Sleep(WriteReadPause);
                }
                byte[] answerBuf = null;
                // Reads byte by byte until the last byte equals the terminator or 3 seconds pass;
                // bytes without a terminator are dropped.
                if (answerTerminateByte != null)
                {
                    if (Port.BytesToRead > 0)
                    {
                        var startTime = DateTime.Now;
                        var buffer = new List<byte>();
                        while ((buffer.Count == 0 || buffer[buffer.Count - 1] != answerTerminateByte.Value) && DateTime.Now - startTime < TimeSpan.FromSeconds(3))
                        {
                            // Blocks up to ReadTimeout; a timeout leaves the pass through the
                            // outer catch, discarding bytes collected so far.
                            int b = Port.ReadByte();
                            if (b > -1)
                            {
                                ResponsingFlag = true;
                                buffer.Add((byte)b);
                            }
                        }
                        if (buffer.Count > 0 && buffer[buffer.Count - 1] == answerTerminateByte.Value)
                            answerBuf = buffer.ToArray();
                    }
                }
                else
                {
                    // Each iteration grows answerBuf to fit the bytes now waiting, and the 10 ms
                    // sleep lets trailing bytes arrive; 4 bytes followed by 3 more give a 7-byte
                    // answer.
                    int index = 0;
                    while (Port.BytesToRead > 0)
                    {
                        ResponsingFlag = true;
                        int bytesInPort = Port.BytesToRead;
                        if (answerBuf == null)
                            answerBuf = new byte[bytesInPort];
                        else
                            Array.Resize(ref answerBuf, index + bytesInPort);
                        index += Port.Read(answerBuf, index, bytesInPort);
                        Thread.Sleep(10);
                    }
                    // Trims when Read returned fewer bytes than requested.
                    if (answerBuf != null && answerBuf.Length != index)
                        Array.Resize(ref answerBuf, index);
                }
                // Also fires for a command with no reply or an unsolicited reply; the missing side
                // becomes "".
                if (commandBuf != null || answerBuf != null)
                    OnSerialDeviceDataAsync(BufferToString(commandBuf), BufferToString(answerBuf));

                if (!QueueIsNotEmpty(OutData))
                    ThreadIdle();
            }
            catch (TimeoutException) { }
            catch (Exception ex)
            {
                // Other exceptions are posted to the dispatcher and the loop carries on.
                OnAsyncDataTransferErrorAsync(ex.Message);
            }
        }
    }
    protected DispatcherOperation OnSerialDeviceDataAsync(string command, string answer)
    {
        // Returns at once; the handler runs later on the dispatcher thread.
        return dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)
            (() => { OnSerialDeviceData(command, answer); }));
    }

    protected DispatcherOperation OnAsyncDataTransferErrorAsync(string msg)
    {
        return dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)
            (() => { OnAsyncDataTransferError(msg); }));
    }

    /// <summary>
    /// Runs action on the thread captured by Open.
    /// </summary>
    public DispatcherOperation BeginInvoke(Action action, params object[] args)
    {
        return dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
    }

    /// <summary>
    /// Empty hook for derived classes, called after a pass leaves the queue empty.
    /// </summary>
    protected virtual void ThreadIdle()
    {
    }

    /// <summary>
    /// Virtual so derived classes can handle answers before or instead of raising the event.
    /// </summary>
    protected virtual void OnSerialDeviceData(string command, string answer)
    {
        if (SerialDeviceData != null)
            SerialDeviceData(this, new SerialDeviceDataEventArgs(command, answer));
    }

    protected void OnAsyncDataTransferError(string message)
    {
        if (AsyncDataTransferError != null)
            AsyncDataTransferError(this, new AsyncDataTransferErrorEventArgs(message));
    }

    protected void OnChanged()
    {
        if (Changed != null) Changed(this, EventArgs.Empty);
    }
    protected virtual void OnSetupPort()
    {
        if (SetupPort != null) SetupPort(this, EventArgs.Empty);
    }
    protected virtual void OnPostSetupPort()
    {
        if (PostSetupPort != null) PostSetupPort(this, EventArgs.Empty);
    }
}
}

/*
 * Base for NSUSB2 background transfers. The constructor resolves the endpoint from the pipe
 * number. Start runs the derived ThreadProc on a new high-priority background thread. Stop clears
 * InProcess, can abort the pipe, and joins the thread. Because of that Join, ThreadProc must
 * return once InProcess turns false or the pipe is aborted.
 */
using System.Threading;
using MelraVex.Hardware.Usb;

namespace MelraVex.Devices
{
    /// <summary>
    /// Асинхронная операция с конечной точкой (номер канала = индекс конечной точки текущей
    /// альтернативной установки интерфейса 0); ThreadProc выполняется в собственном потоке.
    /// </summary>
    internal abstract class NSUSB2AsyncOperation
    {
        internal readonly NSUSB2 USB;
        internal readonly int PipeNumber;
        internal USB2TransferType TransferType;
        internal byte[] Buffer;
        internal IUsbEndpoint EndPoint;
        internal AutoResetEvent Event;
        internal int BytesWritten;
        /// <summary>
        /// volatile lets the worker thread see Stop's write without taking a lock.
        /// </summary>
        internal volatile bool InProcess;
        internal string lastErrorInfo;

        private Thread thread;

        internal NSUSB2AsyncOperation(NSUSB2 usb, int pipeNumber)
        {
            USB = usb;
            PipeNumber = pipeNumber;
            EndPoint = usb.GetEndPoint(pipeNumber);
        }

        internal virtual bool CheckEndPoint()
        {
            return EndPoint != null;
        }

        internal abstract void ThreadProc();

        internal void Start()
        {
            InProcess = true;
            thread = new Thread(ThreadProc) { IsBackground = true, Priority = ThreadPriority.Highest };
            thread.Start();
        }

        internal virtual void Stop(bool abortPipe)
        {
            InProcess = false;
            if (abortPipe && EndPoint != null)
                EndPoint.AbortPipe();
            Thread t = thread;
            // Skipping Join when Stop runs on the worker thread itself avoids waiting on its own
            // end.
            if (t != null && t != Thread.CurrentThread)
                t.Join();
            thread = null;
        }
    }
}

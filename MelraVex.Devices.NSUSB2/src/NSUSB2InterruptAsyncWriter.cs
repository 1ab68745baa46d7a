/*
 * Sends one caller-supplied buffer to an interrupt OUT endpoint in a single write, then signals
 * the caller's event.
 */
using System;
using System.Threading;
using MelraVex.Hardware.Usb;

namespace MelraVex.Devices
			{
    internal class NSUSB2InterruptAsyncWriter : NSUSB2AsyncOperation
    {
        internal NSUSB2InterruptAsyncWriter(NSUSB2 usb, int pipeNumber, byte[] buffer, AutoResetEvent e)
            : base(usb, pipeNumber)
        {
            TransferType = USB2TransferType.Interrupt;
            Buffer = buffer;
            Event = e;
        }

        internal override bool CheckEndPoint()
        {
            // Rejects buffers of 65536 bytes or more.
            return ((EndPoint is IUsbEndpointInterruptOut) && (Buffer.Length < 65536));
        }

        internal override void ThreadProc()
        {
            var pout = EndPoint as IUsbEndpointInterruptOut;

            try
            {
                pout.WriteDataThrow(new ArraySegment<byte>(Buffer), out BytesWritten);
                // The event is set only after a write that did not throw. After an exception
                // nothing is signalled, and the caller learns of the failure from no other path
                // here.
                if (Event != null) Event.Set();
            }
            catch (Exception)
            {
            }
        }
    }
			}

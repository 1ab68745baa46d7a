/*
 * Reads an interrupt IN endpoint in a loop into one fixed block buffer. Each non-empty read, and
 * each read failure, goes to the owning device's async data handler.
 */
using System;
using System.Runtime.CompilerServices;
using MelraVex.Hardware.Usb;
using MelraVex.Hardware.Common;

namespace MelraVex.Devices
			{
    internal class NSUSB2InterruptAsyncReader : NSUSB2AsyncOperation
    {
        private ArraySegment<byte> aSegment;

        internal NSUSB2InterruptAsyncReader(NSUSB2 usb, int pipeNumber, int blockSize)
            : base(usb, pipeNumber)
        {
            TransferType = USB2TransferType.Interrupt;
            Buffer = new byte[blockSize];
            aSegment = new ArraySegment<byte>(Buffer);
        }

        internal override bool CheckEndPoint()
        {
            // The block must hold a whole number of packets: blockSize 512 with MaxPacketSize 64
            // passes, while 100 fails.
            return (EndPoint is IUsbEndpointInterruptIn) && (Buffer.Length % EndPoint.UsbEndpointDescriptor.MaxPacketSize == 0);
        }

        internal override void ThreadProc()
        {
            var pin = EndPoint as IUsbEndpointInterruptIn;
            while (InProcess)
                try
                {
                    int len = pin.ReadDataThrow(aSegment);
                    if (len > 0) USB.ProcessAsyncData(this, aSegment.Array, len, 0, USB2DataStatus.OK);
                }
                catch (Exception e)
                {
                    var re = e as DeviceErrorException;
                    // Prefers the device error descriptor's text. The loop then keeps reading, so
                    // one failure does not end the thread.
                    lastErrorInfo = (re != null) ? re.ErrorDescriptor.Message : e.Message;
                    USB.ProcessAsyncData(this, Buffer, 0, 0, USB2DataStatus.ReadError);
                }
        }
    }
			}

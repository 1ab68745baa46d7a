/*
 * Gathers isochronous IN packets into a growing buffer and hands them in batches to the owning
 * device, driven by an IsoEnumeratedReader. ThreadProc sizes the buffer and starts the reader with
 * four callbacks. CheckPacket validates each packet and extracts its microframe number,
 * PacketHandler appends its bytes, ProcessBuffer flushes the batch, and ErrorHandler reports
 * failures. Buffer, bPosition and busCounter are shared across these callbacks, and Stop stops the
 * reader before the base stop runs.
 */
using System;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Usb;

namespace MelraVex.Devices
			{
    internal class NSUSB2IsochronousAsyncReader : NSUSB2AsyncOperation
    {
        private IsoEnumeratedReader reader;
        private int packetsPerURB, urbPerBuffer;

        /// <summary>
        /// Bytes filled in Buffer for the current batch; zero marks the start of a new batch.
        /// </summary>
        private int bPosition;
        private int busCounter;
        private int packetSize;
        private readonly UsbSpeed usbSpeed;

        internal NSUSB2IsochronousAsyncReader(NSUSB2 usb, int pipeNumber, int packetsPerURB, int urbPerBuffer, UsbSpeed usbSpeed)
            : base(usb, pipeNumber)
        {
            this.packetsPerURB = packetsPerURB;
            this.urbPerBuffer = urbPerBuffer;
            this.usbSpeed = usbSpeed;

            TransferType = USB2TransferType.Isochronous;
        }

        internal override void Stop(bool abortPipe)
        {
            // Stops the reader's transfers before the base stop.
            if (reader != null) reader.Stop();
            base.Stop(abortPipe);
        }

        internal override bool CheckEndPoint()
        {
            return (EndPoint is IUsbEndpointIsochronousIn);
        }

        private bool CheckPacket(byte[,] packets, int packetNumber, int packetLength, out int packetMicroframeNumber)
        {
            // Packets shorter than the service header carry no microframe number and are rejected.
            if (packetLength < USB.ServiceInfoSize)
            {
                packetMicroframeNumber = 0;
                return false;
            }

            // The microframe number is 11 bits: the low three bits of byte 1 sit above byte 0, so
            // bytes 0x34 and 0x0D give 0x534.
            packetMicroframeNumber = packets[packetNumber, 1] & 0x07;
            packetMicroframeNumber <<= 8;
            packetMicroframeNumber |= packets[packetNumber, 0];
            return true;
        }

        private void PacketHandler(byte[,] packets, int packetNumber, int packetLength, int packetMicroframeNumber, int previousErrorPacketsCnt)
        {
            // The first packet of a batch records its microframe number, which is later reported
            // with the whole batch.
            if (bPosition == 0) busCounter = packetMicroframeNumber;
            while (Buffer.Length < (bPosition + packetSize)) Array.Resize(ref Buffer, Buffer.Length * 2);
            if (USB.AutoDecode)
            {
                // With auto decode only the payload is kept. The service bytes are skipped when
                // they sit at the packet start.
                int l = packetLength - USB.ServiceInfoSize;
                System.Buffer.BlockCopy(packets, packetSize * packetNumber + ((USB.ServiceInfoLocation == USB2ServiceInfoLocation.Start) ? USB.ServiceInfoSize : 0), Buffer, bPosition, l);
                bPosition += l;
            }
            else
            {
                // Without decoding, whole packetSize rows are copied, service bytes included.
                System.Buffer.BlockCopy(packets, packetSize * packetNumber, Buffer, bPosition, packetSize);
                bPosition += packetSize;
            }
        }

        private void ProcessBuffer()
        {
            USB.ProcessAsyncData(this, Buffer, bPosition, busCounter, USB2DataStatus.OK);
            // Resetting makes the next packet start a new batch and capture a fresh busCounter.
            bPosition = 0;
        }

        private void ErrorHandler(IsoReader.MalfunctionReason malfunctionReason)
        {
            var sc = USB2DataStatus.OK;

            switch (malfunctionReason)
            {
                case IsoReader.MalfunctionReason.ReadError:
                    sc = USB2DataStatus.ReadError;
                    break;
                case IsoReader.MalfunctionReason.DataTimeout:
                    sc = USB2DataStatus.DataTimeout;
                    break;
                case IsoReader.MalfunctionReason.PacketTimeout:
                    sc = USB2DataStatus.WrongPackets;
                    break;
            }

            // Reasons not listed stay OK, and no data goes with the status.
            USB.ProcessAsyncData(this, null, 0, 0, sc);
        }

        internal override void ThreadProc()
        {
            var epin = EndPoint as IUsbEndpointIsochronousIn;
            int ppurb = packetsPerURB;

            // At high speed, a smaller microframe step uses fewer packets per URB. Step 1 with 64
            // packets gives 8, and other steps keep the full count.
            if (usbSpeed == UsbSpeed.High)
                switch (USB.IsoHiSpeedMicroframeStep)
                {
                    case 1:
                        ppurb = packetsPerURB / 8;
                        break;

                    case 2:
                        ppurb = packetsPerURB / 4;
                        break;

                    case 4:
                        ppurb = packetsPerURB / 2;
                        break;
                }

            Buffer = new byte[4095];
            bPosition = 0;
            packetSize = epin.UsbEndpointDescriptor.MaxPacketSize;

            reader =
                        new IsoEnumeratedReader(
                                CheckPacket,
                                PacketHandler, ProcessBuffer, ErrorHandler, null, null,
                                epin,
                                packetsPerURB, urbPerBuffer, ppurb,
                                USB.IsoReadRetryCount, USB.IsoBadPacketCountLimit, USB.IsoHiSpeedMicroframeStep
                            );

            reader.Start(true);
        }
    }
			}

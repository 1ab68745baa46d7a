/*
 * Runs isochronous streaming for a CyUSB device over a pinned ring of fixed-size blocks,
 * QueueBuffer. For an IN endpoint, isoReadThreadFunction keeps empty blocks submitted to the
 * driver as overlapped SEND_NON_EP0_DIRECT requests, and readDataStreamThrow drains the blocks
 * that have completed. QueueBufferUrbsCountEmpty coordinates the two sides: the loop decrements it
 * once per completed block and the reader increments it once per consumed block. The loop owns the
 * submit position and the reader owns QueueBufferTail. For an OUT endpoint, isoWriteThreadFunction
 * sends filled blocks, with one semaphore counting empty blocks and one counting filled blocks,
 * and either loop clears isDataStream when it ends.
 */
namespace MelraVex.Hardware.Usb.Internal
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    using Common;
    using PInvoke = WinAPI.WinKernelAPI;

    internal partial class CyUsbDevice
    {
        /// <summary>
        /// Типы дескрипторов в запросе GET_DESCRIPTOR (старший байт wValue).
        /// </summary>
        enum UsbDescriptorType : byte
        {
            /// <summary>
            /// The value goes in the high byte of wValue, with the descriptor index in the low
            /// byte; for example, string descriptor 2 gives wValue 0x0302.
            /// </summary>
            DEVICE_DESCRIPTOR = 1,
            CONFIGURATION_DESCRIPTOR = 2,
            STRING_DESCRIPTOR = 3,
        }

        partial class CyUsbConfiguration
        {
            partial class CyUsbInterface
            {
                partial class CyUsbInterfaceAlternateSetting
                {
                    partial class CyUsbIsochronousInEndpoint
                    {
                        /// <summary>
                        /// Set by the read loop when it fails; readDataStreamThrow rethrows it on
                        /// every later call, since nothing shown here clears it.
                        /// </summary>
                        private volatile DeviceErrorException threadException;

                        /// <summary>
                        /// Keeps up to _inquirysInPendingQueue empty blocks of the ring submitted to
                        /// the driver (one overlapped and event per slot); each completed block is
                        /// handed to the reader by decrementing QueueBufferUrbsCountEmpty.
                        /// </summary>
                        private unsafe void isoReadThreadFunction()
                        {
                            // The driver and the raw pointers below use fixed addresses, so the
                            // ring stays pinned until the finally block has waited out every
                            // request still in flight.
                            GCHandle pinned = GCHandle.Alloc(QueueBuffer, GCHandleType.Pinned);
                            // Each request in flight owns a distinct block, so more slots than
                            // blocks would be useless; for example, 16 pending and 8 blocks gives
                            // 8 slots.
                            int slots = Math.Min(_inquirysInPendingQueue, InquirysInBuffer);
                            var events = new AutoResetEvent[slots];
                            var overlapped = new PInvoke.SafeOverlapped[slots];
                            int inFlight = 0;
                            int oldestSlot = 0;
                            try
                            {
                                for (int i = 0; i < slots; i++)
                                {
                                    events[i] = new AutoResetEvent(false);
                                    // One event per slot lets the loop wait on a single request
                                    // without being woken by the others.
                                    overlapped[i] = new PInvoke.SafeOverlapped(events[i].SafeWaitHandle.DangerousGetHandle());
                                }
                                // These pointers are shared with readDataStreamThrow, which reads
                                // and advances QueueBufferTail from this same start.
                                QueueBufferBegin = (Byte*)pinned.AddrOfPinnedObject();
                                QueueBufferEnd = QueueBufferBegin + InquirysInBuffer * UrbBlockTotalSize;
                                QueueBufferTail = QueueBufferBegin;
                                Byte* head = QueueBufferBegin;

                                while (!dataStreamStopRequest)
                                {
                                    // Empty blocks not yet submitted: the empty count includes those in flight.
                                    while (inFlight < slots && Volatile.Read(ref QueueBufferUrbsCountEmpty) - inFlight > 0)
                                    {
                                        // Slots are used in FIFO order after the oldest one; for
                                        // example, with 4 slots, oldestSlot 2 and 3 in flight, the
                                        // next slot is (2+3)%4 = 1.
                                        int slot = (oldestSlot + inFlight) % slots;
                                        *((SINGLE_ISO_TRANSFER*)head) = new SINGLE_ISO_TRANSFER(usbEndpointDescriptor.bEndpointAddress, SINGLE_XXX_TRANSFER_SIZE, UrbBlockPacketsDescriptionSize, 0, 0);
                                        overlapped[slot].ClearExceptEvent();
                                        int nBytes;
                                        // The header and packet descriptions are the input, and
                                        // the data area right after them is the output;
                                        // ERROR_IO_PENDING is the normal result of an overlapped
                                        // submission, and any other error ends the stream.
                                        if (!CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandleOverlapped, IOCTL_ADAPT_.SEND_NON_EP0_DIRECT, head, UrbBlockHeaderAndPacketsDescriptonSize,
                                                head + UrbBlockHeaderAndPacketsDescriptonSize, UrbBlockPacketsDataSize, out nBytes, overlapped[slot].GlobalOverlapped))
                                        {
                                            Int32 Win32Error = Marshal.GetLastWin32Error();
                                            if (Win32Error != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING) throw new UsbWin32ErrorNsException(Win32Error);
                                        }
                                        inFlight++;
                                        head += UrbBlockTotalSize;
                                        // Blocks are submitted in ring order, so head always
                                        // points at the block after the newest one in flight.
                                        if (head >= QueueBufferEnd) head = QueueBufferBegin;
                                    }
                                    // Every block holds data the reader has not taken yet.
                                    if (inFlight == 0)
                                    {
                                        // Nothing is pending to wait on, so the loop polls every
                                        // millisecond until the reader frees a block.
                                        Thread.Sleep(1);
                                        continue;
                                    }
                                    int transferred;
                                    // Only the oldest request is awaited, so blocks are handed
                                    // over in submission order, which is the ring order that
                                    // QueueBufferTail follows.
                                    if (!PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped[oldestSlot].GlobalOverlapped, out transferred, true))
                                    {
                                        // Once a stop has been requested, a failed completion ends
                                        // the loop quietly instead of raising an error.
                                        if (dataStreamStopRequest) break;
                                        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                    }
                                    inFlight--;
                                    oldestSlot = (oldestSlot + 1) % slots;
                                    // Publishes the block as filled; for example, with 8 blocks, a
                                    // count of 8 falling to 7 lets the reader take one block.
                                    Interlocked.Decrement(ref QueueBufferUrbsCountEmpty);
                                }
                            }
                            catch (DeviceErrorException ex)
                            {
                                // Kept for the reader, because this loop has no caller to report
                                // the error to.
                                threadException = ex;
                            }
                            finally
                            {
                                // The pipe is aborted by stopDataStream; requests still in flight
                                // must end before the ring is unpinned.
                                for (; inFlight > 0; inFlight--, oldestSlot = (oldestSlot + 1) % slots)
                                {
                                    int transferred;
                                    // The results are ignored; the wait only makes sure the driver
                                    // is finished with each block before it is unpinned.
                                    PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped[oldestSlot].GlobalOverlapped, out transferred, true);
                                }
                                // Events can still be null if creating them failed partway, hence
                                // the null check below.
                                isDataStream = false;
                                foreach (var ev in events)
                                    if (ev != null) ev.Close();
                                pinned.Free();
                            }
                        }

                        /// <summary>
                        /// Non-blocking: takes the oldest completed block, copying its data and
                        /// the Status/Length pair of each packet.
                        /// </summary>
                        protected override unsafe void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty)
                        {
                            if (threadException != null) throw threadException;
                            // A count equal to the ring size means no completed block is waiting;
                            // for example, 8 of 8 empty returns isEmpty.
                            if (Volatile.Read(ref QueueBufferUrbsCountEmpty) >= InquirysInBuffer)
                            {
                                isEmpty = true;
                                return;
                            }
                            isEmpty = false;
                            int blockOffset = (int)(QueueBufferTail - QueueBufferBegin);
                            // Copies UrbBlockPacketsDataSize bytes, so dataBuffer must be a
                            // primitive array with at least that many bytes.
                            Buffer.BlockCopy(QueueBuffer, blockOffset + UrbBlockHeaderAndPacketsDescriptonSize, dataBuffer, 0, UrbBlockPacketsDataSize);
                            // CyUSB ISO_PACKET_INFO: ULONG Status, ULONG Length.
                            uint* info = (uint*)(QueueBufferTail + SINGLE_XXX_TRANSFER_SIZE);
                            // Each packet has two 32-bit words; packet 3, for example, reads
                            // info[6] as Status and info[7] as Length, and descriptionBuffer must
                            // hold PacketsInInquiry entries.
                            for (int i = 0; i < PacketsInInquiry; i++)
                            {
                                descriptionBuffer[i].Status = (USBD_STATUS)info[2 * i];
                                descriptionBuffer[i].Length = (int)info[2 * i + 1];
                            }
                            QueueBufferTail += UrbBlockTotalSize;
                            if (QueueBufferTail >= QueueBufferEnd) QueueBufferTail = QueueBufferBegin;
                            // The count is raised only after copying, because once it rises the
                            // read loop may resubmit this block and the driver may overwrite it.
                            Interlocked.Increment(ref QueueBufferUrbsCountEmpty);
                        }
                    }

                    partial class CyUsbIsochronousOutEndpoint
                    {
                        /// <summary>
                        /// Sends the blocks filled by writeDataStreamThrow in ring order, one at a
                        /// time, and gives each back as empty.
                        /// </summary>
                        private unsafe void isoWriteThreadFunction()
                        {
                            GCHandle pinned = GCHandle.Alloc(QueueBuffer, GCHandleType.Pinned);
                            var completed = new AutoResetEvent(false);
                            try
                            {
                                var overlapped = new PInvoke.SafeOverlapped(completed.SafeWaitHandle.DangerousGetHandle());
                                QueueBufferBegin = (Byte*)pinned.AddrOfPinnedObject();
                                QueueBufferEnd = QueueBufferBegin + InquirysInBuffer * UrbBlockTotalSize;
                                QueueBufferHead = QueueBufferBegin;
                                Byte* tail = QueueBufferBegin;
                                // Hands every block of the ring to the writer as empty before the
                                // first send.
                                QueueBufferEmptyUrbsSemaphore.Release(InquirysInBuffer);
                                while (true)
                                {
                                    QueueBufferRequestUrbsSemaphore.WaitOne();
                                    // A stop is seen only after a wake-up, so ending this loop
                                    // requires a release of the request semaphore with
                                    // dataStreamStopRequest set.
                                    if (dataStreamStopRequest) break;
                                    overlapped.ClearExceptEvent();
                                    // The header with the packet infos is the input buffer, the block's data the output buffer.
                                    int nBytes;
                                    // Only one request is in flight at a time, which keeps the
                                    // blocks going out in the order they were filled.
                                    if (!CyUsbDevice.DeviceIoControl(ownerDevice.deviceHandleOverlapped, IOCTL_ADAPT_.SEND_NON_EP0_DIRECT, tail, UrbBlockHeaderAndPacketsDescriptonSize,
                                            tail + UrbBlockHeaderAndPacketsDescriptonSize, UrbBlockPacketsDataSize, out nBytes, overlapped.GlobalOverlapped))
                                    {
                                        Int32 Win32Error = Marshal.GetLastWin32Error();
                                        if (Win32Error != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING) throw new UsbWin32ErrorNsException(Win32Error);
                                        // A call that succeeded synchronously skips this wait; a
                                        // pending call is waited on and its final status is
                                        // checked.
                                        completed.WaitOne();
                                        if (!PInvoke.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped.GlobalOverlapped, out nBytes, true))
                                            UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                                    }
                                    tail += UrbBlockTotalSize;
                                    if (tail >= QueueBufferEnd) tail = QueueBufferBegin;
                                    // Frees the sent block for writeDataStreamThrow to fill again.
                                    QueueBufferEmptyUrbsSemaphore.Release();
                                }
                            }
                            catch (DeviceErrorException)
                            {
                                // The stream ends; the next write reports it (isDataStream is false).
                            }
                            finally
                            {
                                // Clearing this flag is how a failed stream is reported, since the
                                // caught exception is not kept.
                                isDataStream = false;
                                completed.Close();
                                pinned.Free();
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Reads an isochronous IN endpoint URB by URB, either on a new highest-priority thread or on the
 * caller's thread, and hands each packet to callbacks while tallying USB status outcomes for
 * diagnostics. Start resets the statistics, calls startCallback, resets the pipe and starts
 * streaming, then runs threadMethod. threadMethod polls for a filled URB, sleeping while none is
 * ready, and walks its packets. Successful packets go to packetCallback once the first 8 non-empty
 * ones have been dropped; failed statuses are only counted. Too many empty polls or too many
 * consecutive unaccepted packets end the loop with a timeout. Stop sets the cancel flag and spins
 * until the loop has cleared threadHandler.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;

namespace MelraVex.Hardware.Devices.Base
{
    /// <summary>
    /// Не универсальный класс чтения данных из устройства для модулей ЭМГ.
    /// Сделан из соображений скорости, чтобы можно было работать с кадрами изохронной конечной точки в основном на уровне функций обратного вызова.
    /// </summary>
    public sealed class UsbIsoReader
    {
        /// <summary>
        /// Вызывается при проверке кадра.
        /// Если предоставленные данные не верны - возвращает false, тогда кадр считается испорченным.
        /// </summary>
        private readonly PacketCallback packetCallback;

        /// <summary>
        /// Вызывается при неисправимой ошибке
        /// </summary>
        private readonly Action<DeviceErrorDescriptor> malfunctionCallback;

        /// <summary>
        /// Вызывается при ошибках
        /// </summary>
        private readonly Action<DeviceErrorException> exceptionCallback;

        /// <summary>
        /// Вызывается перед обработкой URB.
        /// Возвращается false - отменяется обработка кадров URB.
        /// </summary>
        private readonly UrbBeginCallback urbBeginCallback;

        /// <summary>
        /// Вызывается после обработки URB.
        /// </summary>
        private readonly Action urbEndCallback;

        /// <summary>
        /// Вызывается перед запуском чтения с устройства
        /// </summary>
        private readonly Action startCallback;

        /// <summary>
        /// Вызывается в момент остановки потока чтения с устройства
        /// </summary>
        private readonly Action stopCallback;

        private readonly IUsbEndpointIsochronousIn endpoint;
        /// <summary>
        /// Number of packets read per StreamReadDataThrow call; sizes the buffer and the info array
        /// in threadMethod.
        /// </summary>
        private readonly int packetsCountInUrb;
        private readonly int urbCountInBuffer;
        /// <summary>
        /// Pause between polls that return no data.
        /// </summary>
        private readonly int noDataSleepTimeInMilliseconds;
        /// <summary>
        /// A count of consecutive empty polls, not a time; the wait is roughly this times
        /// noDataSleepTimeInMilliseconds.
        /// </summary>
        private readonly int readTimeout;
        /// <summary>
        /// Allowed run of consecutive packets that were not accepted, counted across URB
        /// boundaries.
        /// </summary>
        private readonly int packetsTimeout;

        /// <summary>
        /// Non-null from Start until threadMethod's final block; IsRun and Stop watch it from other
        /// threads.
        /// </summary>
        private volatile Thread threadHandler;
        /// <summary>
        /// Checked before each poll and before each packet, so cancellation takes effect within one
        /// packet.
        /// </summary>
        private volatile bool cancelRequest;

        /// <summary>
        /// Конструктор
        /// </summary>
        public UsbIsoReader(PacketCallback packetCallback, Action<DeviceErrorDescriptor> malfunctionCallback, UrbBeginCallback urbBeginCallback, Action urbEndCallback, Action startCallback, Action stopCallback, IUsbEndpointIsochronousIn endpoint, int packetsCountInUrb, int urbCountInBuffer, int noDataSleepTimeInMilliseconds, int readTimeout, int packetsTimeout, Action<DeviceErrorException> exceptionCallback = null)
        {
            // Only the endpoint is required; every callback is checked for null before it is
            // invoked.
            if (endpoint == null) throw new ArgumentNullException(nameof(endpoint));

            this.packetCallback = packetCallback;
            this.malfunctionCallback = malfunctionCallback;
            this.exceptionCallback = exceptionCallback;
            this.urbBeginCallback = urbBeginCallback;
            this.urbEndCallback = urbEndCallback;
            this.startCallback = startCallback;
            this.stopCallback = stopCallback;
            this.endpoint = endpoint;
            this.packetsCountInUrb = packetsCountInUrb;
            this.urbCountInBuffer = urbCountInBuffer;
            this.noDataSleepTimeInMilliseconds = noDataSleepTimeInMilliseconds;
            this.readTimeout = readTimeout;
            this.packetsTimeout = packetsTimeout;
        }

        /// <summary>
        /// Plain counters, replaced with a fresh instance on each Start and written only by the
        /// reading loop.
        /// </summary>
        private struct debugDataStruct
        {
            public Int32 TotalPacketsCount;

            public Int32 PacketUsbStatusError_Total;
            public Int32 PacketUsbStatusError_CRC;
            public Int32 PacketUsbStatusErrorr_NOT_ACCESSED;
            public Int32 PacketUsbStatusError_ISO_NOT_ACCESSED_LATE;
            public Int32 PacketUsbStatusError_ISO_NOT_ACCESSED_BY_HW;
            public Int32 PacketUsbStatusError_ISO_TD_ERROR;
            public Int32 PacketUsbStatusError_ISO_NA_LATE_USBPORT;
            public Int32 PacketUsbStatusError_BABBLE_DETECTED;
            public Int32 PacketUsbStatusError_BUFFER_OVERRUN;
            public Int32 PacketUsbStatusError_BAD_START_FRAME;
            public Int32 PacketUsbStatusError_XACT_ERROR;

            public Int32 PacketUsbStatusError_Other;
            /// <summary>
            /// Holds only the most recent status that fell into the default branch; ToText prints
            /// "none" while it equals USBD_STATUS_SUCCESS.
            /// </summary>
            public USBD_STATUS PacketUsbStatusError_OtherValue;

            public Int32 PacketZeroLength;
            public Int32 PacketContentError;
            public Int32 PacketContentGood;

            public void ToText(StringBuilder sb)
            {
                // Invariant culture keeps the number format independent of the machine locale.
                sb.AppendFormat(CultureInfo.InvariantCulture,
                    "IsoReader statistics:\r\n" +
                    "   total packets count ...................... {0}\r\n" +
                    "   not success status packets count ......... {1}\r\n" +
                    "      USBD_STATUS_CRC ....................... {2}\r\n" +
                    "      USBD_STATUS_NOT_ACCESSED .............. {3}\r\n" +
                    "      USBD_STATUS_ISO_NOT_ACCESSED_LATE ..... {4}\r\n" +
                    "      USBD_STATUS_ISO_NOT_ACCESSED_BY_HW .... {5}\r\n" +
                    "      USBD_STATUS_ISO_TD_ERROR .............. {6}\r\n" +
                    "      USBD_STATUS_ISO_NA_LATE_USBPORT ....... {7}\r\n" +
                    "      USBD_STATUS_BABBLE_DETECTED ........... {8}\r\n" +
                    "      USBD_STATUS_BUFFER_OVERRUN ............ {9}\r\n" +
                    "      USBD_STATUS_BAD_START_FRAME ........... {10}\r\n" +
                    "      USBD_STATUS_XACT_ERROR ................ {11}\r\n" +
                    "      other not success status .............. {12}\r\n" +
                    "      other last not success status value ... {13}\r\n" +
                    "   zero length packets count ................ {14}\r\n" +
                    "   invalid content packets count ............ {15}\r\n" +
                    "   good packets count (8 first rejected) .... {16}\r\n",
                    TotalPacketsCount,
                    PacketUsbStatusError_Total,
                    PacketUsbStatusError_CRC,
                    PacketUsbStatusErrorr_NOT_ACCESSED,
                    PacketUsbStatusError_ISO_NOT_ACCESSED_LATE,
                    PacketUsbStatusError_ISO_NOT_ACCESSED_BY_HW,
                    PacketUsbStatusError_ISO_TD_ERROR,
                    PacketUsbStatusError_ISO_NA_LATE_USBPORT,
                    PacketUsbStatusError_BABBLE_DETECTED,
                    PacketUsbStatusError_BUFFER_OVERRUN,
                    PacketUsbStatusError_BAD_START_FRAME,
                    PacketUsbStatusError_XACT_ERROR,
                    PacketUsbStatusError_Other,
                    PacketUsbStatusError_OtherValue == USBD_STATUS.USBD_STATUS_SUCCESS ? "none" : PacketUsbStatusError_OtherValue.ToString(),
                    PacketZeroLength,
                    PacketContentError,
                    PacketContentGood);
            }

        }

        public void DbgStatisticsText(StringBuilder sb)
        {
            debugData.ToText(sb);
        }

        private debugDataStruct debugData;

        public delegate void MalfunctionCallback(DeviceErrorDescriptor errorDescriptor);

        /// <summary>
        /// True from Start until the loop ends and its final block clears threadHandler.
        /// </summary>
        public bool IsRun { get { return threadHandler != null; } }

        /// <summary>
        /// Returning true accepts the packet; previousErrorPacketsCnt is the number of consecutive
        /// unaccepted packets just before this one.
        /// </summary>
        public delegate bool PacketCallback(byte[] packetBuffer, Int32 packetOffset, Int32 packetLength, Int32 previousErrorPacketsCnt);

        /// <summary>
        /// Returning false skips every packet of the current URB, and urbEndCallback is then not
        /// called for it.
        /// </summary>
        public delegate bool UrbBeginCallback(UrbBeginCallbackArgs args);

        public class UrbBeginCallbackArgs : EventArgs
        {
        }

        public void Start(bool isSynchronous)
        {
            // Only one reading run may be active per instance.
            if (threadHandler != null) throw new InvalidOperationException();

            debugData = new debugDataStruct();

            // startCallback runs before the pipe reset, so a failing stream start is paired with
            // stopCallback below.
            if (startCallback != null) startCallback();

            try
            {
                endpoint.ResetPipeThrow();
                endpoint.StreamStartThrow(urbCountInBuffer, packetsCountInUrb);
            }
            catch (DeviceErrorException)
            {
                // The stream never started, so threadHandler stays null and the failure reaches
                // the caller of Start.
                if (stopCallback != null) stopCallback();
                throw;
            }

            // Cleared only after the stream has started, so a StopRequest made before this point
            // has no effect on the new run.
            cancelRequest = false;

            if (isSynchronous)
            {
                // Assigning the current thread lets Stop detect a call made from inside a
                // callback, which would otherwise wait for itself and never return.
                threadHandler = Thread.CurrentThread;
                // In synchronous mode Start returns only when the loop ends; DeviceErrorException
                // failures are reported through the callbacks rather than thrown.
                threadMethod();
            }
            else
            {
                threadHandler = new Thread(threadMethod);
                threadHandler.Name = "Поток чтения из изохронной конечной точки";
                threadHandler.Priority = ThreadPriority.Highest;
                threadHandler.Start();
            }
        }

        public void Stop()
        {
            // A snapshot is taken so the wait below ends when this particular run finishes, which
            // is when threadHandler is set to null.
            var threadHandlerTmp = threadHandler;
            if (threadHandlerTmp != null)
            {
                // A callback that wants to end the run should call StopRequest instead.
                if (threadHandlerTmp == Thread.CurrentThread) throw new Exception("Вызов данного метода из функции обратного вызова запрещён");
                cancelRequest = true;
                // threadHandler is cleared last in threadMethod, so when Stop returns StreamStop
                // and stopCallback have already run.
                SpinWait.SpinUntil(() => threadHandler != threadHandlerTmp);
            }
        }

        public void StopRequest()
        {
            // Only sets the flag and returns at once, so it can be called from inside a callback.
            cancelRequest = true;
        }


        private void threadMethod()
        {
            var noData = false;
            var packetSize = endpoint.UsbEndpointDescriptor.wMaxPacketSize;
            // One URB's worth of fixed-size slots: packet i starts at i * wMaxPacketSize. For
            // example, 8 packets of 1024 bytes need 8192 bytes, with packet 3 at 3072.
            var packetBuffer = new byte[packetsCountInUrb * packetSize];
            var packetInfos = new UsbIsoPacketInfo[packetsCountInUrb];
            // Holds the number of consecutive packets not accepted; it is reset by an accepted
            // packet and by a dropped startup packet.
            int pcpCnt = 0; // Приходится следить за счётчиком, чтобы если что, можно было принять данные

            var urbBeginArgs = new UrbBeginCallbackArgs();
            Int32 start_packet_error = 8; // Первые 8 кадров после запуска потока с устойства возможно будут битыми

            try
            {
                try
                {
                    while (true)
                    {
                        {
                            // i counts consecutive empty polls for this URB only and restarts at 0
                            // for the next one.
                            var i = 0;
                            while (true)
                            {
                                // Returning runs the outer finally, which stops the stream and
                                // calls stopCallback.
                                if (cancelRequest) return;
                                endpoint.StreamReadDataThrow(packetBuffer, packetInfos, out noData);
                                if (!noData) break;
                                // With readTimeout 100, the 101st consecutive empty poll throws.
                                if (++i > readTimeout) throw new TimeoutNsException(new DeviceErrorDescriptor(111, Resource1.MalfunctionAmplifierTimeoutPackets));
                                Thread.Sleep(noDataSleepTimeInMilliseconds);
                            }

                            // Counts every packet of the URB, including those later skipped by
                            // urbBeginCallback.
                            debugData.TotalPacketsCount += packetsCountInUrb;

                            if (urbBeginCallback != null && !urbBeginCallback(urbBeginArgs)) continue;

                            var packetOffset = 0;
                            for (var packetIndex = 0; packetIndex < packetsCountInUrb; packetIndex++, packetOffset += packetSize)
                            {
                                if (cancelRequest) return;

                                var packetInfo = packetInfos[packetIndex];
                                var packetStatus = packetInfo.Status;
                                var packetLength = packetInfo.Length;


                                if (packetStatus == USBD_STATUS.USBD_STATUS_SUCCESS) // Кадр с корректными данными
                                {
                                    // A plain Exception is not caught by the DeviceErrorException
                                    // handler below; it leaves threadMethod after the finally
                                    // blocks have run.
                                    if (packetLength < 0 || packetLength > packetSize) throw new Exception();

                                    if (packetLength == 0) // Пакет с длинной ноль. Может такое быть?
                                    {
                                        // Zero-length packets do not use up the startup allowance
                                        // and still fall through to increment pcpCnt.
                                        debugData.PacketZeroLength++;
                                    }
                                    else if (start_packet_error > 0) // При старте потока будет игнор кадров
                                    {
                                        start_packet_error--;
                                        // Dropped startup packets also bypass the pcpCnt
                                        // increment, so they can never cause the packet timeout.
                                        pcpCnt = 0;
                                        continue;
                                    }
                                    else
                                    {
                                        // With no packetCallback every non-empty packet after the
                                        // startup ones is accepted.
                                        if (packetCallback == null || packetCallback(packetBuffer, packetOffset, packetLength, pcpCnt)) // Если программа распознала кадр как корректный
                                        {
                                            debugData.PacketContentGood++;
                                            pcpCnt = 0;
                                            continue;
                                        }
                                        else // Программа распознала кадр как испорченный
                                        {
                                            debugData.PacketContentError++;
                                        }
                                    }
                                }
                                else // Кадр нарушил USB стандарт
                                {
                                    // USB status failures are only tallied here; like rejected
                                    // packets, they fall through to extend pcpCnt.
                                    debugData.PacketUsbStatusError_Total++;

                                    switch (packetStatus)
                                    {
                                        case USBD_STATUS.USBD_STATUS_CRC: debugData.PacketUsbStatusError_CRC++; break;
                                        case USBD_STATUS.USBD_STATUS_NOT_ACCESSED: debugData.PacketUsbStatusErrorr_NOT_ACCESSED++; break;
                                        case USBD_STATUS.USBD_STATUS_ISO_NOT_ACCESSED_LATE: debugData.PacketUsbStatusError_ISO_NOT_ACCESSED_LATE++; break;
                                        case USBD_STATUS.USBD_STATUS_ISO_NOT_ACCESSED_BY_HW: debugData.PacketUsbStatusError_ISO_NOT_ACCESSED_BY_HW++; break;
                                        case USBD_STATUS.USBD_STATUS_ISO_TD_ERROR: debugData.PacketUsbStatusError_ISO_TD_ERROR++; break;
                                        case USBD_STATUS.USBD_STATUS_ISO_NA_LATE_USBPORT: debugData.PacketUsbStatusError_ISO_NA_LATE_USBPORT++; break;
                                        case USBD_STATUS.USBD_STATUS_BABBLE_DETECTED: debugData.PacketUsbStatusError_BABBLE_DETECTED++; break;
                                        case USBD_STATUS.USBD_STATUS_BUFFER_OVERRUN: debugData.PacketUsbStatusError_BUFFER_OVERRUN++; break;
                                        case USBD_STATUS.USBD_STATUS_BAD_START_FRAME: debugData.PacketUsbStatusError_BAD_START_FRAME++; break;
                                        case USBD_STATUS.USBD_STATUS_XACT_ERROR: debugData.PacketUsbStatusError_XACT_ERROR++; break;

                                        default:
                                            debugData.PacketUsbStatusError_Other++;
                                            debugData.PacketUsbStatusError_OtherValue = packetStatus;
                                            break;
                                    }
                                }


                                pcpCnt++;
                                // With packetsTimeout 100, the 101st consecutive unaccepted packet
                                // throws, even if the run spans several URBs.
                                if (pcpCnt > packetsTimeout)
                                    throw new TimeoutNsException(new DeviceErrorDescriptor(112, Resource1.MalfunctionAmplifierTimeoutPacketsInvalid));
                            }

                            // Reached only after every packet of the URB has been walked without
                            // cancellation.
                            if (urbEndCallback != null) urbEndCallback();
                        }
                    }
                }
                finally
                {
                    // Runs on cancellation, timeout or any exception, so the stream is stopped and
                    // stopCallback is called before any error callback.
                    endpoint.StreamStop();
                    if (stopCallback != null) stopCallback();
                }
            }
            catch (DeviceErrorException ex)
            {
                // exceptionCallback takes precedence over malfunctionCallback; if neither is set
                // the error is dropped silently.
                if (exceptionCallback != null)
                    exceptionCallback(ex);
                else if (malfunctionCallback != null)
                    malfunctionCallback(ex.ErrorDescriptor);
            }

            finally
            {
                // Clearing the field last releases Stop's wait and allows a new Start.
                threadHandler = null;
            }

        }

    }

}

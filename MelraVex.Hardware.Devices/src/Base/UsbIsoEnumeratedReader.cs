/*
 * Wraps UsbIsoReader so that each packet the caller's check accepts is also tested for continuity
 * of its sequence number. The check callback extracts a packet number. The wrapper expects each
 * number to exceed the previous one by packetNumberStep, modulo 0x4000. It passes the count of
 * skipped steps to packetCallback instead of the inner reader's error count. Any break also calls
 * proceedBufferCallback, which doubles as the inner reader's after-URB callback. Start resets the
 * counters and the previous number before starting the inner reader; the other members delegate to
 * it.
 */
using System;
using System.Text;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;

namespace MelraVex.Hardware.Devices.Base
{
    /// <summary>
    /// Не универсальный класс чтения данных из устройства для модулей ЭМГ.
    /// Модификация UsbIsoReader для проверки номера пакетов, для проверки кадров.
    /// </summary>
    public class UsbIsoEnumeratedReader
    {
        private readonly UsbIsoReader usbIsoReader;

        private readonly int packetNumberStep;
        /// <summary>
        /// -1 means no numbered packet has been seen since Start, so the first one is never treated
        /// as a break.
        /// </summary>
        private int previousPacketNumber;
        /// <summary>
        /// Diagnostic counters for all breaks and for breaks not divisible by the step, reset by
        /// Start and printed by DbgStatisticsText.
        /// </summary>
        Int32 microframeNumberBreakCounter = 0;
        Int32 microframeNumberBreakStepErrorCounter = 0;

        /// <summary>
        /// Проверка кадра на корректность.
        /// Установка порядкового номера кадра в последовательности (для вычисления сбоев потока)
        /// </summary>
        public delegate bool CheckPacketCallback(byte[] packetBuffer, Int32 packetOffset, Int32 packetLength, out Int32 packetNumber);

        /// <summary>
        /// Обработка кадра
        /// </summary>
        public delegate void PacketCallback(byte[] packetBuffer, Int32 packetOffset, Int32 packetLength, Int32 packetNumber, Int32 previousErrorPacketsCnt);

        public UsbIsoEnumeratedReader(
            CheckPacketCallback checkPacketCallback,
            PacketCallback packetCallback,
            Action proceedBufferCallback,
            Action<DeviceErrorDescriptor> malfunctionCallback,
            Action startCallback, Action stopCallback, 
            IUsbEndpointIsochronousIn endpoint, 
            Int32 packetsCountInUrb, Int32 urbCountInBuffer, 
            Int32 noDataSleepTimeInMilliseconds, Int32 readTimeout, Int32 packetsTimeout,
            Int32 packetNumberStep,
            Action<DeviceErrorException> exceptionCallback = null)
        {
            // The step is used as a modulus and divisor below, so zero or negative values are
            // refused.
            if (packetNumberStep < 1) throw new ArgumentOutOfRangeException(nameof(packetNumberStep));

            if (checkPacketCallback == null || packetCallback == null || proceedBufferCallback == null)
                throw new ArgumentNullException();

            // The lambda is the inner reader's packet callback; returning false makes the inner
            // reader count the packet as invalid content and extend its run of unaccepted packets.
            usbIsoReader = new UsbIsoReader((packetBuffer, packetOffset, packetLength, previousErrorPacketsCnt) =>
                {
                    Int32 packetNumber;
                    if (!checkPacketCallback(packetBuffer, packetOffset, packetLength, out packetNumber))
                        return false; // Кадр некорректен.

                    // Подсчет пропущенных кадров
                    Int32 breakStep;
                    if (previousPacketNumber < 0) breakStep = 0;
                    else
                    {
                        // Masking keeps the gap in 14 bits so counter wraparound is not a break:
                        // with step 2, previous 0x3FFE and packet 0 give 0. Previous 10 and packet
                        // 16 give 4, which becomes 2 missed packets after division.
                        breakStep = (packetNumber - previousPacketNumber - packetNumberStep) & 0x3FFF;
                        if (breakStep != 0)
                        {
                            microframeNumberBreakCounter++;
                            proceedBufferCallback();
                            if (breakStep % packetNumberStep != 0)
                            {
                                // The previous number still moves forward so the next packet is
                                // measured against this one, even though this one is rejected.
                                previousPacketNumber = packetNumber;
                                microframeNumberBreakStepErrorCounter++;
                                return false; // Кадр не в последовательности кадров.
                            }
                            breakStep /= packetNumberStep;
                        }
                    }
                    previousPacketNumber = packetNumber;

                    // breakStep is 0 for the first packet and for an unbroken sequence, otherwise
                    // the number of missed step intervals.
                    packetCallback(packetBuffer, packetOffset, packetLength, packetNumber, breakStep);
                    return true;
                }, malfunctionCallback, null/*urbBeginCallback*/, proceedBufferCallback, startCallback, stopCallback, endpoint, packetsCountInUrb, urbCountInBuffer, noDataSleepTimeInMilliseconds, readTimeout, packetsTimeout, exceptionCallback);

            // The lambda reads this field only when packets arrive, which is after Start, so
            // setting it after building the inner reader is enough.
            this.packetNumberStep = packetNumberStep;
        }

        /// <summary>
        /// Counters are reset before the inner Start because in synchronous mode that call runs the
        /// whole read loop before returning.
        /// </summary>
        public void Start(bool isSynchronous)
        {
            microframeNumberBreakCounter = 0;
            microframeNumberBreakStepErrorCounter = 0;
            previousPacketNumber = -1;
            usbIsoReader.Start(isSynchronous);
        }

        public void Stop()
        {
            usbIsoReader.Stop();
        }

        public void StopRequest()
        {
            usbIsoReader.StopRequest();
        }

        public bool IsRun { get { return usbIsoReader.IsRun; } }

        public void DbgStatisticsText(StringBuilder sb)
        {
            usbIsoReader.DbgStatisticsText(sb);
            sb.AppendFormat(
                "IsoEnumeratedReader statistics:\r\n" +
                "   microframe number break count ............ {0}\r\n" +
                "   microframe number break step error count . {1}\r\n",
                microframeNumberBreakCounter,
                microframeNumberBreakStepErrorCounter);
        }
    }
}

/*
 * Tests three isochronous readers against a simulated endpoint 0x82 whose packets each hold a
 * 16-bit number, so the numbers show which packets reached a callback. Start(true) runs on the
 * calling thread until the reader ends the run, so results are checked after it returns. The
 * cases: the first 8 packets are discarded, a stream that stops ends in a timeout, a run of bad
 * packets ends in an error, gaps in numbering are counted, and Stop from another thread ends a
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Usb;
using SimUsb;
using Xunit;

namespace MelraVex.Hardware.Devices.Tests
{
    public class IsoReadersTests
    {
        /// <summary>
        /// Isochronous IN endpoint 0x82 whose packet n carries the 16-bit number (n + firstNumber) * step;
        /// packets up to 'count' are available, later ones never arrive. bad(n) marks a broken packet.
        /// </summary>
        static IUsbEndpointIsochronousIn endpoint(int count, Func<long, bool> bad = null, Func<long, long> number = null)
        {
            var driver = new SimUsbDriver();
            var model = Sim.Add(driver, 1, 1, "ISO", null, Sim.Endpoint(0x82, 1, 8));
            // A null packet never arrives; a bad one is empty with CRC status; others hold
            // number(n), or n, as two bytes in BitConverter order, which value reads back, e.g. n
            // = 8 gives 8.
            model.IsoInSource = (ep, n) => n >= count ? null
                : bad != null && bad(n) ? new SimIsoPacket(new byte[0], USBD_STATUS.USBD_STATUS_CRC)
                : new SimIsoPacket(BitConverter.GetBytes((ushort)(number == null ? n : number(n))));
            return driver.DevicesEnumerator.First().GetUsbEnpoint(null, 0, null, 0).AsIsochronousIn();
        }

        static ushort value(byte[] buffer, int offset) => BitConverter.ToUInt16(buffer, offset);

        [Fact]
        public void UsbIsoReaderDeliversPacketsThenTimesOut()
        {
            var packets = new List<int>();
            DeviceErrorDescriptor error = null;
            int stops = 0;
            var reader = new UsbIsoReader((buf, offset, length, prevErrors) => { packets.Add(value(buf, offset)); return true; },
                e => error = e, null, null, null, () => stops++, endpoint(8 + 16), 4, 2, 1, 3, 5);

            // endpoint(8 + 16) leaves exactly 16 packets after the 8 dropped ones; when they run
            // out the reader reports code 111, calls its stop callback once and stops.
            reader.Start(true);

            // The first 8 packets after the start are dropped.
            Assert.Equal(Enumerable.Range(8, 16), packets);
            Assert.Equal(111, error.ErrorCode);
            Assert.Equal(1, stops);
            Assert.False(reader.IsRun);
        }

        [Fact]
        public void UsbIsoReaderStopsAfterTooManyBadPackets()
        {
            var prevErrors = new List<int>();
            DeviceErrorDescriptor error = null;
            var reader = new UsbIsoReader((buf, offset, length, prev) => { prevErrors.Add(prev); return value(buf, offset) < 12; },
                e => error = e, null, null, null, null, endpoint(100, n => n == 10), 4, 2, 1, 3, 5);

            // prevErrors trace: packets 8 and 9 see 0; 10 is never handed over; 11 sees 1 and
            // passes, so 12 sees 0; 12 to 17 fail and see 0 to 5, and 17 ends the run with code
            // 112.
            reader.Start(true);

            // Packet 10 fails its status, 11 passes, 12.. fail the check: the 6th bad one in a row stops.
            Assert.Equal(new[] { 0, 0, 1, 0, 1, 2, 3, 4, 5 }, prevErrors);
            Assert.Equal(112, error.ErrorCode);
        }

        /// <summary>
        /// Starts a synchronous run on a thread that lives on after it, and tells whether Stop from
        /// this thread returns.
        /// </summary>
        static bool stopEndsSynchronousRun(Action start, Func<bool> isRun, Action stop)
        {
            var release = new ManualResetEventSlim();
            // The thread waits on release after Start returns, so it is still alive when Stop
            // runs.
            var caller = new Thread(() => { start(); release.Wait(); });
            caller.Start();
            try
            {
                Assert.True(SpinWait.SpinUntil(isRun, 5000));
                // Stop runs on a pool thread and gets 5 s to return; false means it did not.
                return Task.Run(stop).Wait(5000);
            }
            finally
            {
                // Released and joined even when an assertion fails, so no thread outlives the
                // test.
                release.Set();
                caller.Join();
            }
        }

        [Fact]
        public void UsbIsoReaderStopEndsSynchronousRun()
        {
            // int.MaxValue packets never run out, so only Stop can end this run.
            var reader = new UsbIsoReader(null, e => { }, null, null, null, null, endpoint(int.MaxValue), 4, 2, 1, 3, 5);
            Assert.True(stopEndsSynchronousRun(() => reader.Start(true), () => reader.IsRun, reader.Stop));
        }

        [Fact]
        public void IsoReaderStopEndsSynchronousRun()
        {
            var reader = new IsoReader(null, r => { }, null, null, () => true, null, endpoint(int.MaxValue), 4, 2, 1, 3, 5);
            Assert.True(stopEndsSynchronousRun(() => reader.Start(true), () => reader.IsRun, reader.Stop));
        }

        [Fact]
        public void EnumeratedReaderCountsMissingPackets()
        {
            var got = new List<(int number, int missing)>();
            int flushes = 0;
            // Packets numbered by 8s; numbers 8 * 14 and 8 * 15 are missing from the stream.
            var reader = new UsbIsoEnumeratedReader(
                (byte[] buf, int offset, int length, out int number) => { number = value(buf, offset); return true; },
                (buf, offset, length, number, missing) => got.Add((number, missing)),
                () => flushes++, e => { }, null, null, endpoint(8 + 12, number: n => 8 * (n < 14 ? n : n + 2)), 4, 2, 1, 3, 5, 8);

            reader.Start(true);

            // Packets 8 to 13 carry 64 to 104; packet 14 carries 8 × 16 = 128, so 112 and 120
            // count as 2 missing; packet 15 carries 136.
            Assert.Equal(new[] { (64, 0), (72, 0), (80, 0), (88, 0), (96, 0), (104, 0), (128, 2), (136, 0) }, got.Take(8));
            Assert.True(flushes >= 1);
        }

        [Fact]
        public void IsoReaderReportsDataTimeout()
        {
            var packets = new List<int>();
            IsoReader.MalfunctionReason? reason = null;
            // IsoReader hands the buffer as a two-dimensional array of packet and byte, so the
            // number is rebuilt from bytes 0 and 1 of packet n.
            var reader = new IsoReader((buf, n, length, prev) => { packets.Add(buf[n, 0] | buf[n, 1] << 8); return true; },
                r => reason = r, null, null, () => true, null, endpoint(8 + 8), 4, 2, 1, 3, 5);

            // false here comes with the DataTimeout reason after packets 8 to 15.
            Assert.False(reader.Start(true));
            Assert.Equal(Enumerable.Range(8, 8), packets);
            Assert.Equal(IsoReader.MalfunctionReason.DataTimeout, reason);
        }
    }
}

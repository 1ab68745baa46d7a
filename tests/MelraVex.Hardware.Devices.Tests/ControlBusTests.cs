/*
 * Tests the framing and answer checks of ControlBusBase through SimControlBus, which carries
 * commands in vendor control requests of a simulated USB device. The bus helper turns each request
 * back into the frame the base built and lets the test's module function choose the answer, so a
 * test can record what was sent and return valid, corrupted or status answers. Slow commands
 * complete only while StatusAnswerReceive_Start has status reading running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Usb;
using SimUsb;
using Xunit;

namespace MelraVex.Hardware.Devices.Tests
{
    /// <summary>
    /// A control bus over the simulated USB device: short commands travel in vendor request 0x10,
    /// long ones in 0x11 (data stage = command frame, answer read by request 0x12); status answers
    /// come from the interrupt endpoint.
    /// </summary>
    class SimControlBus : ControlBusBase
    {
        private readonly IUsbDevice usb;
        public readonly List<DeviceErrorInfo> AsyncErrors = new List<DeviceErrorInfo>();

        /// <summary>
        /// The base gets the device's only endpoint, 0x81, as an interrupt IN pipe; the
        /// slow-command completions are enqueued there.
        /// </summary>
        public SimControlBus(IUsbDevice usb) : base(usb.GetUsbEnpoint(null, 0, null, 0).AsInterruptIn()) { this.usb = usb; }

        protected override void WorkMode_SendShortCommand(ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes) =>
            usb.VendorDeviceRequestInThrow(0x10, wValue, wIndex, buffer, out nBytes);

        /// <summary>
        /// The command goes out in the data stage of request 0x11, then request 0x12 with zero
        /// wValue and wIndex reads the answer, so the simulation keeps the last long frame between
        /// the two.
        /// </summary>
        protected override void SendLongCommandAndReciveAnswer(ushort wValue, ushort wIndex, ArraySegment<byte> cmd, ArraySegment<byte> answer, out int n)
        {
            usb.VendorDeviceRequestOutThrow(0x11, wValue, wIndex, cmd);
            usb.VendorDeviceRequestInThrow(0x12, 0, 0, answer, out n);
        }

        protected override void setIdleMode() { }
        protected override void setWorkMode(IList<int> pollingTable) { }
        protected override void setDebugMode(Debug_ControlBus_DebugModeParams mode) { }
        public override void DebugMode_Send(ArraySegment<byte> buffer) => throw new NotSupportedException();
        public override int DebugMode_Receive(ArraySegment<byte> buffer) => throw new NotSupportedException();
        public override string WorkMode_GetStatusAnswerErrors(bool isClear) => string.Empty;
        protected override void deviceAsyncErrorHandle(DeviceErrorInfo ei) { lock (AsyncErrors) AsyncErrors.Add(ei); }
    }

    public class ControlBusTests
    {
        /// <summary>
        /// Appends the low byte of the sum as checksum: frame(0x35, 0xCD, 0xAB) sums to 0x1AD,
        /// giving 35 CD AB AD.
        /// </summary>
        static byte[] frame(params int[] bytes) => bytes.Select(b => (byte)b).Concat(new[] { (byte)bytes.Sum() }).ToArray();

        /// <summary>Module answers: the test's reply to each short command frame (4 bytes) or long frame.</summary>
        static (SimControlBus, SimUsbDeviceModel) bus(Func<byte[], byte[]> module)
        {
            var driver = new SimUsbDriver();
            byte[] lastLong = null;
            var model = Sim.Add(driver, 1, 1, "BUS", (isIn, req, value, index, data) =>
            {
                if (req == 0x10) return module(new[] { (byte)value, (byte)(value >> 8), (byte)index, (byte)(index >> 8) });
                // The first byte of a long frame travels in wValue, the rest in the data stage; it
                // is kept for the 0x12 request that follows.
                if (req == 0x11) { lastLong = new[] { (byte)value }.Concat(data).ToArray(); return new byte[0]; }
                if (req == 0x12) return module(lastLong);
                return null;
            }, Sim.Endpoint(0x81, 3, 64));
            return (new SimControlBus(driver.DevicesEnumerator.First()), model);
        }

        [Fact]
        public void ShortCommandIsFramedAndItsAnswerChecked()
        {
            byte[] sent = null;
            byte[] answer = frame(0x35, 0xCD, 0xAB);
            var (b, _) = bus(cmd => { sent = cmd; return answer; });

            // The first byte holds the first argument in the high nibble and the third in the low
            // (3, 5 gives 0x35), then 0x1234 low byte first and the checksum 0x35 + 0x34 + 0x12 =
            // 0x7B. The answer's bytes CD AB read as 0xABCD.
            Assert.Equal(0xABCD, b.WorkMode_ShortCmdShortAnswer(3, false, 5, (ushort)0x1234));
            Assert.Equal(new byte[] { 0x35, 0x34, 0x12, 0x7B }, sent);

            // A wrong checksum (0 instead of AD), and next an answer whose first byte differs from
            // the command's, count as malfunctions.
            answer = new byte[] { 0x35, 0xCD, 0xAB, 0 };
            Assert.Throws<MalfunctionNsException>(() => b.WorkMode_ShortCmdShortAnswer(3, false, 5, (ushort)0x1234));
            answer = frame(0x45, 0xCD, 0xAB);
            Assert.Throws<MalfunctionNsException>(() => b.WorkMode_ShortCmdShortAnswer(3, false, 5, (ushort)0x1234));
            // Answering 0x30 instead of 0x35 makes the next two bytes a status, 7, thrown as
            // TStatus.
            answer = frame(0x30, 7, 0);
            Assert.Equal(7, Assert.Throws<ModuleTStatusErrorException>(() => b.WorkMode_ShortCmdShortAnswer(3, false, 5, (ushort)0x1234)).TStatus);
            Assert.Throws<ArgumentOutOfRangeException>(() => b.WorkMode_ShortCmdShortAnswer(3, false, 15, (ushort)0));
        }

        [Fact]
        public void LongCommandWithLongAnswer()
        {
            byte[] sent = null;
            var (b, _) = bus(cmd => { sent = cmd; return frame(0x2F, 2, 0xA1, 0xA2, 0xA3); });
            byte[] received = null;

            b.WorkMode_LongCmdLongAnswer(2, 9, 2, d => { d[0] = 0x11; d[1] = 0x22; }, 3, a => { received = new byte[a.Count]; a.CopyTo(received, 0); });

            Assert.Equal(frame(0x2F, 2, 9, 0x11, 0x22), sent);
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0xA3 }, received);
            Assert.Throws<MalfunctionNsException>(() => b.WorkMode_LongCmdLongAnswer(2, 9, 0, null, 2, a => { }));
        }

        [Fact]
        public void SlowCommandCompletesByStatusEvent()
        {
            SimUsbDeviceModel model = null;
            ushort status = 0;
            var (b, m) = bus(cmd =>
            {
                // Accepted as a slow command (-200 ms), completion reported on the status endpoint.
                model.EnqueueIn(0x81, frame(0x31, (byte)status, (byte)(status >> 8)));
                // The status bytes 38 FF read as 0xFF38, the -200 above; the completion frame is
                // already queued when this answer returns.
                return frame(0x30, 0x38, 0xFF);
            });
            // bus returns the model only after this lambda is built; the lambda reads model only
            // when a command runs, after this assignment.
            model = m;
            b.StatusAnswerReceive_Start();
            try
            {
                Assert.Equal(0, b.WorkMode_ShortCmdShortAnswer(3, true, 5, (ushort)1));
                status = 9;
                Assert.Equal(9, Assert.Throws<ModuleTStatusErrorException>(() => b.WorkMode_ShortCmdShortAnswer(3, true, 5, (ushort)1)).TStatus);
            }
            finally { b.StatusAnswerReceive_Stop(); }
            // Neither completion frame reached deviceAsyncErrorHandle.
            Assert.Empty(b.AsyncErrors);
            // Without the status thread the slow command cannot complete.
            Assert.Throws<MalfunctionNsException>(() => b.WorkMode_ShortCmdShortAnswer(3, true, 5, (ushort)1));
        }
    }
}

/*
 * Tests for the CalviTec plugin pieces: Wake framing with byte stuffing, CRC and addressing, the
 * biquad filter chain and the little-endian byte converter. Each test builds its inputs in place
 * and checks both directions where there are two, so a frame from WakeTx is fed byte by byte into
 * WakeRx.
 */
using System;
using System.Linq;
using CalviTecPlugin;
using Cardio.Model;
using Xunit;
using RxCode = CalviTecPlugin.WakeProtocol.RxCode;

public class CalviTecTests
{
    [Fact]
    public void WakeFramesRoundTripWithStuffingAndCrc()
    {
        var buffer = new byte[64];
        var payload = new byte[] { 1, 0xC0, 0xDB, 7 };
        // WakeTx writes into buffer and returns the frame length, so Take keeps only the bytes it
        // wrote; with address 0 the frame starts C0, command, length.
        var frame = buffer.Take(new WakeProtocol(0).WakeTx(buffer, payload, 4, WakeProtocol.CMD_SEND_DATA, 0)).ToArray();
        // Payload bytes C0 and DB go out as DB DC and DB DD, so the frame grows past 4 payload
        // bytes; the CRC bytes after these 9 are not compared.
        Assert.Equal(new byte[] { 0xC0, 1, 4, 1, 0xDB, 0xDC, 0xDB, 0xDD, 7 }, frame.Take(9));
        // The frame start byte must appear only once, which means stuffing also covers the
        // trailing CRC.
        Assert.Single(frame, b => b == 0xC0);

        var rx = new WakeProtocol(0);
        // WakeRx returns a status per byte, and only the final byte of a complete, valid frame
        // gives ReceiveOk.
        Assert.Equal(RxCode.ReceiveOk, frame.Select(rx.WakeRx).ToArray().Last());
        // The receive buffer holds address, command, length and then the unstuffed payload.
        Assert.Equal(new byte[] { 0, 1, 4, 1, 0xC0, 0xDB, 7 }, rx.GetRxPacket().RxBuf.Take(7));

        var corrupted = (byte[])frame.Clone();
        // Byte 3 is the first payload byte, so flipping a bit changes 1 to 3 and the CRC no longer
        // matches.
        corrupted[3] ^= 2;
        // RxInit resets the receiver so the corrupted frame is parsed from a clean state.
        rx.RxInit(0);
        Assert.Equal(RxCode.ErrorCrc, corrupted.Select(rx.WakeRx).ToArray().Last());

        var addressed = buffer.Take(new WakeProtocol(0).WakeTx(buffer, payload, 4, WakeProtocol.CMD_SERIAL_RESPONSE, 5)).ToArray();
        var own = new WakeProtocol(5);
        Assert.Equal(RxCode.ReceiveOk, addressed.Select(own.WakeRx).ToArray().Last());
        Assert.Equal(WakeProtocol.CMD_SERIAL_RESPONSE, own.GetRxPacket().RxBuf[1]);
        var other = new WakeProtocol(0);
        // A receiver with address 0 must not accept a frame sent to address 5 at any byte.
        Assert.DoesNotContain(RxCode.ReceiveOk, addressed.Select(other.WakeRx));
    }

    /// <summary>
    /// Feeds 6000 samples of a sine at 1000 samples per second, skips the first 4000 to drop the
    /// start-up transient and returns the peak absolute output of the rest.
    /// </summary>
    static double Amplitude(Func<double, double> filter, double hz) =>
        Enumerable.Range(0, 6000).Select(n => filter(Math.Sin(2 * Math.PI * hz * n / 1000))).ToArray().Skip(4000).Max(Math.Abs);

    [Fact]
    public void BiquadChainKeepsTheEcgBandAndNotches50Hz()
    {
        var lowpass = new BiquadFilter(BiquadFilterType.Lowpass, 0.04);
        // After 2000 unit samples the lowpass output must settle at 1 to three decimal places,
        // which means its DC gain is 1.
        Assert.Equal(1, Enumerable.Range(0, 2000).Select(_ => lowpass.Process(1)).ToArray().Last(), 3);
        Assert.InRange(Amplitude(new BiquadManager().GetFloats, 5), 0.95, 1.0);
        Assert.InRange(Amplitude(new BiquadManager().GetFloats, 50), 0, 0.01);
    }

    [Fact]
    public void ByteConverterReadsLittleEndianInt32ThroughTheSampleFilter()
    {
        var converter = new ByteConverter();
        // Three bytes cannot hold one Int32, so the result is null.
        Assert.Null(converter.ResultArray(new byte[3]));
        var filter = new SampleFilter();
        // The expected values are the first two little-endian words (01 02 03 04 gives 0x04030201)
        // fed in order through a fresh SampleFilter; the last 2 of the 10 input bytes are not
        // used.
        var expected = new[] { filter.PutGet(0x04030201), filter.PutGet(0x08070605) };
        Assert.Equal(expected, converter.ResultArray(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }));
    }
}

/*
 * Checks shared helpers: CRC parameter sets against the standard check values for "123456789", a
 * cancellation source that waits for running sections, a cancellable SynchronizationContext
 * invoke, a progress chain, device exception texts and codes, and the IPP Fourier transform's CCS
 * output. The threading tests use real threads and time limits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.MathLib.IPP;
using Xunit;

public class CommonTests
{
    static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

    [Fact]
    public void CrcGivesStandardCheckValues()
    {
        // Compute takes the initial register. The boolean pairs match the reflected (ARC, KERMIT)
        // and unreflected (BUYPASS, BZIP2) variants, and the test applies the final XOR itself
        // where a variant has one.
        Assert.Equal(0x29B1, CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, Check));
        Assert.Equal(0xBB3D, CRC.GetStdAlg(CRC.StdAlgs.CRC16, true, true).Compute(0, Check));        // ARC
        Assert.Equal(0xFEE8, CRC.GetStdAlg(CRC.StdAlgs.CRC16, false, false).Compute(0, Check));      // BUYPASS
        Assert.Equal(0x2189, CRC.GetStdAlg(CRC.StdAlgs.CCITT, true, true).Compute(0, Check));        // KERMIT
        Assert.Equal(0xEA82, CRC.GetStdAlg(CRC.StdAlgs.DNP, true, true).Compute(0, Check) ^ 0xFFFF);
        Assert.Equal(0xCBF43926u, (uint)(CRC.GetStdAlg(CRC.StdAlgs.CRC32, true, true).Compute(-1, Check) ^ -1));
        Assert.Equal(0xFC891918u, (uint)(CRC.GetStdAlg(CRC.StdAlgs.CRC32, false, false).Compute(-1, Check) ^ -1)); // BZIP2
    }

    [Fact]
    public void CancelWaitsForOpenSectionAndRefusesNewOnes()
    {
        var source = new SyncCancellationTokenSource();
        var inSection = new ManualResetEventSlim();
        var ended = false;
        // The section signals and then sleeps 300 ms, so CancelAndWait starts while the section
        // runs and returns only after ended is set.
        var worker = new Thread(() => source.Token.Invoke(a => { inSection.Set(); Thread.Sleep(300); ended = true; }));
        worker.Start();
        inSection.Wait();

        source.CancelAndWait();
        Assert.True(ended);
        Assert.False(source.Sync_TryBegin());
        bool ran = false;
        source.Invoke(a => ran = true);
        Assert.False(ran);
    }

    /// <summary>Runs each posted callback on a thread of its own, where the callback's exception ends.</summary>
    class ThreadPerPostContext : SynchronizationContext
    {
        /// <summary>
        /// Swallowing InvalidOperationException keeps the delegate's exception from ending the
        /// process on the new thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) =>
            new Thread(() => { try { d(state); } catch (InvalidOperationException) { } }).Start();
    }

    [Fact]
    public void CancellableInvokeReturnsWhenTheDelegateThrows()
    {
        using (var source = new CancellationTokenSource())
        {
            var call = Task.Run(() => new ThreadPerPostContext().Invoke<int>(a => { throw new InvalidOperationException(); }, 0, source.Token));
            // The call must return within 5 s even though the delegate throws. The token is
            // cancelled in every case.
            try { Assert.True(call.Wait(5000)); }
            finally { source.Cancel(); }
        }
    }

    [Fact]
    public void ProgressMergerConverterAndFilterChain()
    {
        var reported = new List<int>();
        var filter = new ProgressChangeFilter(reported.Add);
        var converter = new ProgressConverter(100, filter.Report);
        var merger = new ProgressMerger(2, converter.Report);

        // Trace: part 0 at 0.5 with part 1 at 0 gives 0.25, scaled to 25. Reporting 0.5 again
        // gives 25 once more, which the filter drops. Part 1 at 1 gives (0.5 + 1) / 2 = 0.75,
        // reported as 75.
        merger.Report(0, 0.5f);
        merger.CreateReportHandler(0)(0.5f);
        merger.Report(1, 1f);
        Assert.Equal(new[] { 25, 75 }, reported);
        Assert.Throws<ArgumentOutOfRangeException>(() => merger.Report(1, 1.5f));
    }

    [Fact]
    public void DeviceErrorsCarryCodeAndResourceText()
    {
        var malfunction = new DeviceMalfunctionNsException();
        Assert.Equal("Error code: 0x02000005. IsCritical: True. Message: Устройство неисправно.", malfunction.Message);
        Assert.True(malfunction.IsMalfunction);
        Assert.Equal(0x02000003, new DeviceInterfaceErrorNsException().ErrorDescriptor.ErrorCode);
        Assert.Equal("Поддержка данной операции отсутствует", new OperationNotSupportedNsException().ErrorDescriptor.Message);
        Assert.False(new MemoryFullNsException().IsMalfunction);
    }

    [Theory]
    [InlineData(8)]   // FFT
    [InlineData(6)]   // DFT
    public void FourierTransformGivesCcsSpectrum(int n)
    {
        var samples = new float[n];
        // 1 + cos(2πi/n) sums to n at DC and has amplitude n/2 at bin 1. In CCS order (re0, im0,
        // re1, im1, re2) that gives spectrum[0] = n, spectrum[2] = n/2, and zeros at [3] and [4].
        for (int i = 0; i < n; i++) samples[i] = 1 + (float)Math.Cos(2 * Math.PI * i / n);
        var spectrum = new float[n + 2];
        // The native transform takes raw addresses, so both arrays stay pinned until it returns.
        GCHandle hs = GCHandle.Alloc(samples, GCHandleType.Pinned), hd = GCHandle.Alloc(spectrum, GCHandleType.Pinned);
        try
        {
            using (var ft = IppFourierTransform.Create(n, IPP_FFT.NODIV_BY_ANY))
                ft.Calculate(hs.AddrOfPinnedObject(), hd.AddrOfPinnedObject());
        }
        finally { hs.Free(); hd.Free(); }
        Assert.Equal(n, spectrum[0], 3);      // DC
        Assert.Equal(n / 2f, spectrum[2], 3); // bin 1, real part
        Assert.Equal(0, spectrum[3], 3);
        Assert.Equal(0, spectrum[4], 3);
    }
}

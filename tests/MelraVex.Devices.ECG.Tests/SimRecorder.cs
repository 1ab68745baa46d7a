using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelraVex.Devices;
using SimEcgRecorder;
using SimUsb;
using Xunit;

// The tests share NSUSB2.Drivers and run in real time against the simulated recorder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelraVex.Devices.ECG.Tests
{
    /// <summary>A simulated PolySpectrum-8M as the only device NSUSB2 sees.</summary>
    public class SimRecorder : IDisposable
    {
        public static readonly int[] RR = { 800, 650, 900, 720 };

        public readonly SimUsbDriver Driver = new SimUsbDriver();
        public readonly SimPolySpectrum8M Sim;

        public SimRecorder(string serial = "8M-0042")
        {
            Sim = new SimPolySpectrum8M(serial, RR);
            Driver.Add(Sim.Model);
            NSUSB2.Drivers.Clear();
            NSUSB2.Drivers.Add(Driver);
        }

        public void Dispose()
        {
            NSUSB2.Drivers.Remove(Driver);
        }

        /// <summary>Records for ms milliseconds; returns each channel's samples in order.</summary>
        public static List<float>[] Record(IECGDevice device, int ms)
        {
            List<float>[] leads = null;
            ReceiveDataDelegate handler = (s, e) =>
            {
                lock (e.Data)
                {
                    if (leads == null) leads = e.Data.Select(c => new List<float>()).ToArray();
                    for (int i = 0; i < leads.Length; i++) leads[i].AddRange(e.Data[i]);
                }
            };
            device.ReceiveData += handler;
            Assert.True(device.BeginTransmit());
            Thread.Sleep(ms);
            device.StopTransmit();
            device.ReceiveData -= handler;
            return leads;
        }

        /// <summary>Sample indices of the R peaks (local maxima above half a millivolt).</summary>
        public static List<int> Peaks(List<float> lead)
        {
            var peaks = new List<int>();
            for (int i = 1; i < lead.Count - 1; i++)
                if (lead[i] > 0.0005f && lead[i] >= lead[i - 1] && lead[i] > lead[i + 1]) peaks.Add(i);
            return peaks;
        }

        /// <summary>The intervals (ms) follow RR in order from some position, each within 2 ms.</summary>
        public static void AssertFollowsRR(IList<int> intervals)
        {
            Assert.True(intervals.Count >= 3, "too few intervals: " + intervals.Count);
            int start = Array.FindIndex(RR, r => Math.Abs(r - intervals[0]) <= 2);
            Assert.True(start >= 0, "unknown interval " + intervals[0]);
            for (int k = 0; k < intervals.Count; k++)
                Assert.InRange(intervals[k], RR[(start + k) % RR.Length] - 2, RR[(start + k) % RR.Length] + 2);
        }
    }
}

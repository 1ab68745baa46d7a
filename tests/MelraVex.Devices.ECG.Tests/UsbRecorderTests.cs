/*
 * Drives the USB ECG path against the simulated recorder that SimRecorder installs before each
 * test. OpenDevice sets ECG monitoring at the rate nearest 1000 Hz with direct transmission and
 * then opens the device. Record collects the channels, and the tests check lead values, RR
 * intervals, electrode breaks and synchro marks. Fed8M and Fed12E skip USB altogether and pass raw
 * frames straight to the decoder's DataReceived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Common;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    public class UsbRecorderTests : SimRecorder
    {
        private IECGDevice OpenDevice(ECGDeviceDescriptor descriptor)
        {
            IECGDevice device = ECGDevice.CreateDevice(descriptor);
            device.Mode = ECGDeviceMode.Monitoring;
            device.MonitoringMode = ECGDeviceMonitoringMode.ECG;
            // Takes the index of the offered rate nearest 1000 Hz; the test expects exactly 1000.
            device.SetSamplingFrequencyIndex(ECGDevice.GetFrequencyIndex(device.SamplingFrequencies, 1000));
            device.DirectDataTransmition = true;
            Assert.True(device.Open());
            return device;
        }

        [Fact]
        public void EnumeratedRecorderDeliversLeadsWithTheGivenRRIntervals()
        {
            List<ECGDeviceDescriptor> found = ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB);
            ECGDeviceDescriptor descriptor = Assert.Single(found);
            Assert.Equal(typeof(PolySpectrum8M).FullName, descriptor.DeviceType);
            Assert.Equal("8M-0042", descriptor.SerialNumber);
            // A second enumeration must give an equal list.
            Assert.Equal(found, ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB));

            IECGDevice device = OpenDevice(descriptor);
            Assert.IsType<PolySpectrum8M>(device);
            Assert.Equal(1000f, device.SamplingFrequency);
            // Open locks the simulated model and Close releases it.
            Assert.True(Sim.Model.IsLocked);
            List<float>[] leads = Record(device, 4000);
            Assert.Equal(0, Sim.Rate);
            device.Close();
            Assert.False(Sim.Model.IsLocked);

            // There are thirteen channels; the expected values below cover the first twelve.
            Assert.Equal(13, leads.Length);
            List<int> peaks = Peaks(leads[0]);
            AssertFollowsRR(peaks.Zip(peaks.Skip(1), (a, b) => b - a).ToList());
            // ECG mode derives I, II, III, aVR, aVL, aVF, V1..V6 from lead I (1 mV) and lead II (1.5 mV).
            float[] expected = { 1, 1.5f, 0.5f, -1.25f, 0.25f, 1, 1 / 6f, 1 / 6f, 1 / 6f, 1 / 6f, 1 / 6f, 1 / 6f };
            // Volts × 1000 = mV. III = II − I = 0.5, aVR = −(I + II)/2 = −1.25, aVL = (I − III)/2
            // = 0.25, and aVF = (II + III)/2 = 1.
            for (int ch = 0; ch < expected.Length; ch++)
                Assert.InRange(leads[ch][peaks[1]] * 1000, expected[ch] - 0.01f, expected[ch] + 0.01f);
        }

        [Fact]
        public void BrokenElectrodeZeroesTheLeadsThatUseIt()
        {
            Sim.SetBreak(0, true); // electrode L
            IECGDevice device = OpenDevice(ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB)[0]);
            List<float>[] leads = Record(device, 2500);
            device.Close();

            Assert.True(device.IsBreaked(ECGElectrode.L));
            Assert.False(device.IsBreaked(ECGElectrode.F));
            Assert.True(device.IsBreaked(CurveSubType.I));
            Assert.False(device.IsBreaked(CurveSubType.II));
            // After the first 500 vectors the flags are applied: leads through L are zero, lead II is not.
            int from = leads[0].Count - 1500;
            foreach (int ch in new[] { 0, 2, 3, 4, 5, 6, 11 })
                Assert.All(leads[ch].Skip(from), v => Assert.Equal(0f, v));
            // 0.001 V = 1 mV, so lead II keeps its signal.
            Assert.True(leads[1].Skip(from).Max() > 0.001f);
        }

        [Fact]
        public void SynchroInputGivesOneMarkPerPulse()
        {
            Sim.SetSynchro(true);
            IECGDevice device = OpenDevice(ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB)[0]);
            var marks = new List<CurvePointType>();
            // This handler runs alongside Record's handler; every point type of every packet is
            // collected.
            device.ReceiveData += (s, e) => { if (e.Points != null) for (int i = 0; i < e.Points.Count; i++) marks.Add(e.Points[i].Type); };
            Record(device, 1500);
            device.Close();
            // Exactly one mark, of type CSTick, in 1500 ms.
            Assert.Equal(CurvePointType.CSTick, Assert.Single(marks));
        }

        /// <summary>A PolySpectrum-8M whose decoder is fed frames directly, as its USB reader does.</summary>
        private class Fed8M : PolySpectrum8M
        {
            public readonly List<CurvePointType> Marks = new List<CurvePointType>();
            public Fed8M()
            {
                // Attached before any Feed, so marks from every frame are collected.
                ReceiveData += (s, e) => { if (e.Points != null) for (int i = 0; i < e.Points.Count; i++) Marks.Add(e.Points[i].Type); };
                Init();
                Vector = new byte[VectorSize];
            }
            public void Feed(byte[] buffer) { DataReceived(buffer, 0); }
        }

        [Fact]
        public void SynchroBitsOnForFewFramesAtATimeGiveNoMark()
        {
            // Runs of 6 frames with the synchro bit, each below the 10-frame threshold, with gaps.
            var device = new Fed8M();
            // 48 frames form four cycles of 12: the status bit is set for k % 12 = 0..5 and clear
            // for 6..11.
            for (int k = 0; k < 48; k++)
            {
                // Nine two-byte samples followed by a status byte at offset 18.
                byte[] frame = new byte[19];
                for (int j = 0; j < 9; j++) frame[2 * j + 1] = 0x20; // 2048: zero
                frame[18] = (byte)(k % 12 < 6 ? 1 : 0);
                device.Feed(frame);
            }
            Assert.Empty(device.Marks);
        }

        /// <summary>A PolySpectrum-12E at 10 kHz whose decoder is fed vectors directly.</summary>
        private class Fed12E : PolySpectrum12E
        {
            public Fed12E() { FrequencyMode = PS12EFrequencyMode.F10k; Init(); }
            public void Feed(byte[] buffer) { DataReceived(buffer, 0); }
        }

        [Fact]
        public void C7AndC8AreReportedDetachedOnlyAtTheTopOfTheirRange()
        {
            // One vector: C7 at half of the converter range, C8 at its top, everything else zero.
            byte[] vector = new byte[50];
            // Offsets 2 + 8 × 4 = 34 and 2 + 9 × 4 = 38 hold the C7 and C8 values as 4-byte
            // little-endian integers after a 2-byte header.
            BitConverter.GetBytes(0x400000).CopyTo(vector, 2 + 8 * 4);
            BitConverter.GetBytes(0x7FFFFF).CopyTo(vector, 2 + 9 * 4);
            var device = new Fed12E();
            device.Feed(vector);
            Assert.False(device.IsBreaked(ECGElectrode.C7));
            Assert.True(device.IsBreaked(ECGElectrode.C8));
        }

        [Fact]
        public void OpeningAnAbsentSerialFailsAndLeavesTheRecorderFree()
        {
            // The serial differs from the simulated 8M-0042, so Open must throw, leave the device
            // inactive and leave the model unlocked.
            IECGDevice device = ECGDevice.CreateDevice(ECGDeviceDescriptor.CreateUSBDeviceDescriptor<PolySpectrum8M>("8M-9999", false));
            Assert.Throws<ECGDeviceException>(() => device.Open());
            Assert.False(device.Active);
            Assert.False(Sim.Model.IsLocked);
        }
    }
}

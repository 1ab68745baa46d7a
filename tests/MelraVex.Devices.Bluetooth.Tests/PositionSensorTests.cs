/*
 * Tests the position sensor emulator, which replays EDF recordings as sensor data packets, along
 * with the sensor factory and the magnetometer resampler. xUnit builds a new class instance per
 * test, so each emulator test writes its small EDF files into a fresh temp root that Dispose
 * deletes. The constructor points the emulator's static root at that folder with an empty
 * subdirectory prefix. The emulator picks channels by the annotations each file carries. Packets
 * arrive through ReceiveData on a timer, so the tests pump the dispatcher with PumpUntil while
 * they wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using MelraVex.Common;
using MelraVex.Components.Converters;
using MelraVex.Curves;
using MelraVex.Devices.PositionSensors;
using Xunit;
using static DispatcherPump;

namespace MelraVex.Devices.Bluetooth.Tests
{
    // The emulator's files root and its timer are static, so the emulator tests share one class.
    public class PositionSensorEmulatorTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "ps-emulator-" + Guid.NewGuid().ToString("N"));

        public PositionSensorEmulatorTests()
        {
            Directory.CreateDirectory(root);
            EDF.ShowErrorMessages = false;
            PositionSensorEmulator.EmulateFilesDirectoryRoot = root;
            PositionSensorEmulator.EmulateFilesSubdirectoryPrefix = "";
        }

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>Writes an EDF with one channel per frequency (1 s blocks) and "C:…" annotations.</summary>
        string WriteEdf(string name, int seconds, int[] freqs, params string[] annotations)
        {
            string path = Path.Combine(root, name);
            var curves = freqs.Select((f, c) =>
            {
                var curve = new Curve(null) { Frequency = f };
                curve.Write(Enumerable.Range(0, f * seconds).Select(i => (float)Math.Sin(0.05 * i + c)).ToArray());
                return curve;
            }).ToList();
            var events = new CurvePoints();
            foreach (string a in annotations)
                events.Add(new EventCurvePoint(CurvePointType.Event, 0, a, null, 0));
            var edf = new EDF(path, null, curves, events, 0, 0);
            edf.GetCurvePointText += p => ((EventCurvePoint)p).Text;
            edf.Close();
            return path;
        }

        /// <summary>A channel's annotation, with the subtype name as the emulator's code names it.</summary>
        static string Channel(int ch, string subTypeName, int sensorIndex = 0) => $"C:{ch};N:{subTypeName};SI:{sensorIndex}";

        /// <summary>Acc X/Y/Z at 200 Hz and EMG 1 at 2000 Hz, one second.</summary>
        string WriteAccEmg() => WriteEdf("acc-emg.edf", 1, new[] { 200, 200, 200, 2000 },
            Channel(0, "All_CH_101"), Channel(1, "All_CH_102"), Channel(2, "All_CH_103"), Channel(3, "All_CH_301"));

        /// <summary>
        /// Joins every block of a channel in order; blocks are one second long in these files.
        /// </summary>
        static float[] Recorded(EDF edf, int ch) => Enumerable.Range(0, edf.BlocksCount).SelectMany(b => edf.ReadData(ch, b)).ToArray();

        [Fact]
        public void Emulator_ReplaysRecordedSamplesInLoop()
        {
            var edf = new EDF(WriteAccEmg());
            // The file name is resolved against the emulator root set in the constructor.
            var sensor = new PositionSensorEmulator("7", "acc-emg.edf");
            var packets = new List<ReceiveDataArgs>();
            sensor.ReceiveData += (s, e) => packets.Add(e);
            Assert.True(sensor.Open());
            Assert.True(sensor.BeginTransmit());
            PumpUntil(() => packets.Count >= 25);
            Assert.True(packets.Count >= 25);

            Assert.Equal(4, sensor.GetChannelsCount());
            // SyncValue is 0 on the first packet of each pass through the recording and 1 on the
            // following ones.
            Assert.Equal(new[] { 0, 1, 1 }, packets.Take(3).Select(p => p.SyncValue));
            for (int c = 0; c < 4; c++)
            {
                float[] recorded = Recorded(edf, c);
                // A packet holds 1/20 s: 200 Hz gives 10 samples and 2000 Hz gives 100. So 25
                // packets are one full pass (20) plus 5 from the start again, which equals the
                // recording followed by its first 5*n samples.
                int n = c < 3 ? 10 : 100;
                Assert.All(packets, p => Assert.Equal(n, p.Data[c].Length));
                // 20 packets are one second; the 21st starts the recording again.
                float[] replay = packets.Take(25).SelectMany(p => p.Data[c]).ToArray();
                Assert.Equal(recorded.Concat(recorded.Take(5 * n)), replay);
            }

            // Reset rewinds: the next packet with SyncValue 0 carries the first 10 samples again.
            sensor.Reset();
            int mark = packets.Count;
            PumpUntil(() => packets.Skip(mark).Any(p => p.SyncValue == 0));
            var rewound = packets.Skip(mark).First(p => p.SyncValue == 0);
            Assert.Equal(Recorded(edf, 0).Take(10), rewound.Data[0]);

            // PumpUntil with a condition that is never true just pumps for the given time; the
            // first wait lets any packet already due arrive, then the count must not grow.
            sensor.StopTransmit();
            PumpUntil(() => false, 100);
            int stopped = packets.Count;
            PumpUntil(() => false, 200);
            Assert.Equal(stopped, packets.Count);
            edf.Close();
        }

        [Fact]
        public void Emulator_CloseWhileTransmittingStopsTheData()
        {
            WriteAccEmg();
            // CreateSensor with the Emulator model builds a PositionSensorEmulator that keeps the
            // same info object; Open marks it connected at battery level 100.
            var info = new PositionSensorInformation(PositionSensorModel.Emulator, "7");
            var sensor = PositionSensor.CreateSensor(info, "acc-emg.edf", 0);
            Assert.IsType<PositionSensorEmulator>(sensor);
            Assert.Same(info, sensor.SensorInformation);
            int count = 0;
            sensor.ReceiveData += (s, e) => count++;
            sensor.Open();
            Assert.True(info.IsConnected);
            Assert.Equal(100, info.BatteryLevel);
            sensor.BeginTransmit();
            PumpUntil(() => count > 2);
            sensor.Close();
            Assert.False(sensor.Transmitting);
            Assert.False(sensor.Active);
            Assert.False(info.IsConnected);
            PumpUntil(() => false, 100);
            int closed = count;
            PumpUntil(() => false, 200);
            Assert.Equal(closed, count);
        }

        [Fact]
        public void Emulator_OffsetReplaysOnlyTheLastSeconds()
        {
            var edf = new EDF(WriteEdf("two.edf", 2, new[] { 200 }, Channel(0, "All_CH_101")));
            // The third argument picks the sensor index and the fourth the offset: with a
            // two-second file and offset 1, the first packet equals the start of block 1.
            var sensor = new PositionSensorEmulator("7", "two.edf", 0, 1);
            ReceiveDataArgs first = null;
            sensor.ReceiveData += (s, e) => first = first ?? e;
            sensor.Open();
            sensor.BeginTransmit();
            PumpUntil(() => first != null);
            sensor.Close();
            Assert.Equal(edf.ReadData(0, 1).Take(10), first.Data[0]);
            edf.Close();
        }

        [Fact]
        public void Emulator_FindsChannelsByWholeAnnotationFields()
        {
            // Decoys listed first: another sensor index (12 contains 1) and the wide-range X axis.
            WriteEdf("fields.edf", 1, new[] { 100, 200, 400 },
                Channel(0, "All_CH_101", 12), Channel(1, "All_CH_104", 1), Channel(2, "All_CH_101", 1));
            // Sensor index 1 must match SI:1 as a whole field, so SI:12 is skipped; the SI:1
            // channels come back as 101 at 400 Hz before 104 at 200 Hz, following the emulator's
            // own order rather than file order.
            var sensor = new PositionSensorEmulator("7", "fields.edf", 1);
            Assert.Equal(new[] { 400f, 200f }, Enumerable.Range(0, sensor.GetChannelsCount()).Select(i => sensor.GetChannelState(i).SampleFrequency));

            // Axis angles need both 201 and 205; EMG needs 301 or 302.
            WriteEdf("partial.edf", 1, new[] { 100, 1000 }, Channel(0, "All_CH_201"), Channel(1, "All_CH_302"));
            sensor = new PositionSensorEmulator("7", "partial.edf");
            // 201 without 205 leaves AxisAngles off, while 302 alone turns EMG on, so a single
            // channel is counted.
            Assert.False(sensor.AxisAngles);
            Assert.True(sensor.EMG);
            Assert.Equal(1, sensor.GetChannelsCount());

            // Every channel the emulator names, written under those names: all are found, in its order.
            string[] names = { "All_CH_101", "All_CH_102", "All_CH_103", "All_CH_104", "All_CH_105", "All_CH_106",
                "All_CH_107", "All_CH_108", "All_CH_109", "All_CH_110", "All_CH_111", "All_CH_112", "All_CH_201", "All_CH_202",
                "All_CH_203", "All_CH_204", "All_CH_205", "All_CH_206", "All_CH_207", "All_CH_208", "All_CH_301", "All_CH_302" };
            // Frequencies 10, 20, … 220 make each channel identifiable, and the read-back list
            // must equal them in the same order.
            int[] freqs = names.Select((n, c) => 10 * (c + 1)).ToArray();
            WriteEdf("all.edf", 1, freqs, names.Select((n, c) => Channel(c, n)).ToArray());
            sensor = new PositionSensorEmulator("7", "all.edf");
            Assert.Equal(freqs, Enumerable.Range(0, sensor.GetChannelsCount()).Select(i => (int)sensor.GetChannelState(i).SampleFrequency));

            // A missing file throws FileNotFoundException whose FileName combines root, prefix and
            // file name.
            var missing = Assert.Throws<FileNotFoundException>(() => new PositionSensorEmulator("7", "none.edf"));
            Assert.Equal(Path.Combine(root, "", "none.edf"), missing.FileName);
        }

        /// <summary>
        /// Gyroscope may be set to false but not to true on the emulator, BeginTransmit before Open
        /// fails, 150 Hz is not an allowed navigation frequency, a second Open fails, turning EMG
        /// off leaves 3 channels, and options cannot change while transmitting.
        /// </summary>
        [Fact]
        public void Sensor_RulesOfTheBase()
        {
            WriteAccEmg();
            var sensor = new PositionSensorEmulator("7", "acc-emg.edf");
            Assert.Equal("Функция не поддерживается", Assert.Throws<NotSupportedException>(() => sensor.Gyroscope = true).Message);
            sensor.Gyroscope = false;
            Assert.Equal("Датчик не активен", Assert.Throws<InvalidOperationException>(() => sensor.BeginTransmit()).Message);
            Assert.Equal("Frequency (150Hz) is not supported", Assert.Throws<Exception>(() => sensor.NavigationFrequency = 150).Message);

            sensor.Open();
            Assert.Equal("Датчик активен", Assert.Throws<InvalidOperationException>(() => sensor.Open()).Message);
            sensor.EMG = false;
            Assert.Equal(3, sensor.GetChannelsCount());
            sensor.BeginTransmit();
            Assert.Equal("Датчик проводит передачу данных", Assert.Throws<InvalidOperationException>(() => sensor.Accelerometer = false).Message);
            Assert.Equal("Датчик проводит передачу данных", Assert.Throws<InvalidOperationException>(() => sensor.NavigationFrequency = 100).Message);
            sensor.Close();
        }
    }

    public class PositionSensorFactoryTests
    {
        [Fact]
        public void Xsens_FindsNoSensor()
        {
            // With no sensor on COM7, Open throws and the sensor stays Disconnected and inactive.
            var sensor = PositionSensor.CreateSensor(new PositionSensorInformation(PositionSensorModel.Xsens, "X1", "COM7"), null, 0);
            Assert.Equal("Unable to open sensor port", Assert.Throws<Exception>(() => sensor.Open()).Message);
            Assert.Equal(PositionSensorState.Disconnected, sensor.State);
            Assert.False(sensor.Active);
        }
    }

    public class MagnetometerDataResamplerTests
    {
        /// <summary>
        /// Allocates three times the input, enough for the ratios tested (up to 2.5), and trims to
        /// the count Resample returns.
        /// </summary>
        static float[] Resample(MagnetometerDataResampler r, float[] source)
        {
            var result = new float[source.Length * 3];
            int n = r.Resample(source, 0, source.Length, result, 0);
            return result.Take(n).ToArray();
        }

        [Fact]
        public void Upsamples_AConstantSignal()
        {
            var source = Enumerable.Repeat(5f, 300).ToArray();
            // 100 to 200 Hz turns 300 samples into 600; only the last 100 are compared with 5 to
            // two decimals. 250 Hz gives 750, 50 Hz gives 150, and a zero or negative rate throws
            // ArgumentException.
            float[] result = Resample(new MagnetometerDataResampler(100, 200), source);
            Assert.Equal(600, result.Length);
            Assert.All(result.Skip(500), v => Assert.Equal(5f, v, 2));
            Assert.Equal(750, Resample(new MagnetometerDataResampler(100, 250), source).Length);
            Assert.Equal(150, Resample(new MagnetometerDataResampler(100, 50), source).Length);
            Assert.Throws<ArgumentException>(() => new MagnetometerDataResampler(0, 100));
            Assert.Throws<ArgumentException>(() => new MagnetometerDataResampler(100, -1));
        }

        [Fact]
        public void KeepsStateAcrossCallsUntilReset()
        {
            // Feeding two halves through one resampler must give exactly the output of one call
            // over the whole input, so its state carries across calls; after Reset it behaves like
            // a new instance.
            var source = Enumerable.Range(0, 200).Select(i => (float)Math.Sin(i * 0.07)).ToArray();
            float[] whole = Resample(new MagnetometerDataResampler(100, 200), source);
            var split = new MagnetometerDataResampler(100, 200);
            float[] halves = Resample(split, source.Take(100).ToArray()).Concat(Resample(split, source.Skip(100).ToArray())).ToArray();
            Assert.Equal(whole, halves);
            split.Reset();
            Assert.Equal(whole, Resample(split, source));
        }
    }
}

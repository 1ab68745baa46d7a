/*
 * Checks file and encoding helpers with no device attached. An RR file is written and read back
 * into a sampled record. RFC1055 (SLIP) framing is encoded and then decoded from a stream that
 * holds one full frame and an unfinished one. EDF lead names map to curve types, and ECGDevice
 * helpers fall back on a missing file and on frequency ties.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelraVex.Common;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    public class FilesAndCodesTests
    {
        [Fact]
        public void RRFileRoundTripGeneratesPeaksAtTheIntervals()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Beat times 1.0, 1.8 and 2.45 s give intervals of 800 and 650 ms, written after a
                // header line.
                RRFileParser.Write(file, new List<double> { 1.0, 1.8, 2.45 });
                Assert.Equal(new[] { "800", "650" }, File.ReadAllLines(file).Skip(1));
                RRRecord record = RRFileParser.Load(file);
                Assert.Equal(RRFileParser.ImportFreq, record.Frequency);
                // Each R is a two-sample peak at full amplitude; the two R lie 0.65 s = 325 samples apart.
                List<int> peaks = Enumerable.Range(0, record.Data.Length).Where(i => record.Data[i] == 0.002f).ToList();
                // Two R peaks of two samples each give four samples at full amplitude.
                Assert.Equal(4, peaks.Count);
                Assert.Equal(325, peaks[2] - peaks[0]);

                // Two beat times give a single interval, and Load returns null for that file.
                RRFileParser.Write(file, new List<double> { 1.0, 1.8 });
                Assert.Null(RRFileParser.Load(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RFC1055EscapesAndWaitsForTheClosingEnd()
        {
            byte[] encoded = RFC1055.Encode(new byte[] { 1, 0xC0, 0xDB, 2 });
            // 0xC0 becomes DB DC and 0xDB becomes DB DD, with a 0xC0 END byte at both ends of the
            // frame.
            Assert.Equal(new byte[] { 0xC0, 1, 0xDB, 0xDC, 0xDB, 0xDD, 2, 0xC0 }, encoded);

            // The appended C0 07 starts a second frame that never closes.
            byte[] stream = encoded.Concat(new byte[] { 0xC0, 7 }).ToArray();
            int processed;
            Assert.Equal(new byte[] { 1, 0xC0, 0xDB, 2 }, RFC1055.Decode(stream, stream.Length, out processed));
            Assert.Equal(encoded.Length, processed);
            // The two leftover bytes have no closing END, so no frame is decoded.
            Assert.Null(RFC1055.Decode(stream.Skip(processed).ToArray(), 2, out processed));
        }

        [Theory]
        [InlineData("ecg_avr", CurveType.ECG, CurveSubType.aVR)]
        [InlineData("ECG", CurveType.ECG, CurveSubType.UndefinedSimpleLead)]
        [InlineData("Sphygmo Radial", CurveType.Sphygmogram, CurveSubType.Radial)]
        [InlineData("Resp Breath", CurveType.Respiration, CurveSubType.UndefinedRespiration)]
        public void EDFLeadNamesGiveChannelTypes(string name, CurveType type, CurveSubType subType)
        {
            CurveType t;
            CurveSubType s;
            ECGDevice.GetEDFChannelType(name, out t, out s);
            Assert.Equal(type, t);
            Assert.Equal(subType, s);
        }

        [Fact]
        public void HelpersFallBackOnMissingFilesAndTies()
        {
            Assert.Equal("?", ECGDevice.CalculateMD5("no-such-file"));
            // 375 lies 125 from both 250 and 500, and the tie goes to the lower index, 0; 1800
            // lies 200 from 2000 and 800 from 1000, which gives index 2.
            Assert.Equal(0, ECGDevice.GetFrequencyIndex(new List<float> { 250, 500 }, 375));
            Assert.Equal(2, ECGDevice.GetFrequencyIndex(new List<float> { 500, 1000, 2000 }, 1800));
        }
    }
}

/*
 * Checks the EDF and BDF converter by writing a small exam and reading it back. Three 100 Hz
 * curves of 200 samples, two events and patient data go in. Channel names, block layout, date,
 * sample values, inverted breath data, curve type detection, annotations and transliterated
 * patient fields are checked on the way out. Two more tests write a file from a bare channel count
 * and open a damaged header, and every test turns ShowErrorMessages off before touching a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelraVex.Common;
using MelraVex.Components.Converters;
using MelraVex.Curves;
using MelraVex.Prototype.MinoLor;
using Xunit;

public class ConvertersTests
{
    /// <summary>
    /// Builds a curve with no set, at 100 Hz, with 200 samples taken from sample(i), so each curve
    /// lasts 2 s.
    /// </summary>
    static Curve NewCurve(CurveType type, CurveSubType subType, Func<int, float> sample, CurveProperties properties = null)
    {
        var c = new Curve(null) { Type = type, SubType = subType, Frequency = 100, Properties = properties };
        var data = new float[200];
        for (int i = 0; i < data.Length; i++)
            data[i] = sample(i);
        c.Write(data);
        return c;
    }

    [Theory]
    [InlineData(".edf")]
    [InlineData(".bdf")]
    public void WrittenExamReadsBack(string extension)
    {
        EDF.ShowErrorMessages = false;
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        // Repeats every 5 samples over -0.002 to 0.002 in steps of 0.001.
        Func<int, float> ecg = i => 0.001f * ((i % 5) - 2);
        var curves = new List<Curve>
        {
            NewCurve(CurveType.EKG, CurveSubType.EKG_I, ecg),
            NewCurve(CurveType.Breath, CurveSubType.breathPneumo, i => i / 200f, new CurveProperties { Inverse = true }),
            NewCurve(CurveType.Saturation, CurveSubType.SpO2, i => 95, new CurveProperties { Text = "POS" }),
        };
        var events = new CurvePoints();
        events.Add(new EventCurvePoint(CurvePointType.Event, 0.5, "Начало", null, 0.25));
        events.Add(new CurvePoint(CurvePointType.eventComment, 1.5));
        var exam = new NSExam
        {
            ExamDate = new DateTime(2020, 5, 17, 10, 20, 30, DateTimeKind.Utc),
            Patient = new NSPatient { LastName = "Иванов", FirstName = "Пётр", Sex = 1, Birthday = new DateTime(1980, 3, 15) },
        };
        var writer = new EDF(path, exam, curves, events, 0, 0);
        writer.Close();

        var edf = new EDF(path);
        try
        {
            // Three curves give four channels; only the first three names are checked.
            Assert.Equal(4, edf.ChannelsCount);
            Assert.Equal(new[] { "ECG I", "RESP", "SAO2 POS" }, new[] { edf.ChannelNames[0], edf.ChannelNames[1], edf.ChannelNames[2] });
            // 200 samples in blocks of 100 give two blocks, and block 1 holds samples 100 to 199.
            Assert.Equal(2, edf.BlocksCount);
            Assert.Equal(100f, edf.GetFrequency(0));
            Assert.Equal(exam.ExamDateLocal, edf.Date);

            float[] block = edf.ReadData(0, 1);
            // The tolerance is the physical range per digital step, divided by 1000 as the test
            // scales it, and block 1 is compared with ecg(100 + i).
            double step = (edf.RealMax[0] - edf.RealMin[0]) / (edf.DigitMax[0] - edf.DigitMin[0]) / 1000;
            for (int i = 0; i < 100; i++)
                Assert.InRange(block[i], ecg(100 + i) - step, ecg(100 + i) + step);
            // Block 2 is past the end, so ReadData returns null.
            Assert.Null(edf.ReadData(0, 2));

            var breath = new Curve(null);
            edf.ReadData(1, breath);
            var samples = new float[200];
            Assert.Equal(200, breath.Read(0, samples, 200));
            // Sample 150 was written as 150/200 = 0.75.
            Assert.InRange(samples[150], -0.75f - 0.001f, -0.75f + 0.001f);   // written inverted

            var saturation = new Curve(null);
            edf.ReadData(2, saturation);
            Assert.Equal(CurveType.Saturation, saturation.Type);   // SAO2 is tested before POS
            Assert.Equal(CurveUnits.Percent, saturation.Units);

            Assert.Equal(2, edf.Events.Count);
            var note = (EventCurvePoint)edf.Events[0];
            Assert.StartsWith("Начало", note.Text);
            Assert.Equal(0.5, note.Time);
            Assert.Equal(0.25, note.Duration);
            Assert.Equal(1.5, edf.Events[1].Time);
            Assert.Equal("eventComment (eventComment)", edf.Events[1].ToString());   // the type's name as the code names it

            // An exam with an empty patient receives the patient fields read from the header.
            var read = new NSExam { Patient = new NSPatient() };
            edf.ReadCheckupInfo(read);
            Assert.Equal("Ivanov Piotr", read.Patient.LastName);   // transliterated
            Assert.Equal(1, read.Patient.Sex);
            Assert.Equal(new DateTime(1980, 3, 15), read.Patient.Birthday);
        }
        finally
        {
            edf.Close();
            File.Delete(path);
        }
    }

    [Fact]
    public void FileMadeWithAChannelCountIsWrittenOnClose()
    {
        EDF.ShowErrorMessages = false;
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".edf");
        // A writer made from a channel count alone: one channel, with empty info, units and
        // filter, and a block length of 1.
        var writer = new EDF(path, 1) { Info = "", BlockLength = 1 };
        writer.ChannelNames[0] = "EDF Annotations";
        writer.ChannelUnits[0] = "";
        writer.Filters[0] = "";
        try
        {
            writer.Close();
            // Closing with no data leaves only the header, which is 256 bytes plus 256 per
            // channel, so 512 for one channel.
            Assert.Equal(512, new FileInfo(path).Length);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void DamagedHeaderThrowsFileFormatException()
    {
        EDF.ShowErrorMessages = false;
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".edf");
        // An 8-character version field is followed by filler that cannot be read as header fields.
        File.WriteAllText(path, "0       " + new string('x', 400));
        try
        {
            Assert.Throws<FileFormatException>(() => new EDF(path));
        }
        finally
        {
            File.Delete(path);
        }
    }
}

/*
 * Records studies end to end without the UI. A simulated USB recorder plays a fixed R-R list
 * through the plug-in manager, the finished study is copied into a research card and stored, and a
 * local analysis server computes its matrix. The constructor sets up the database and starts a
 * server on a free loopback port with client HW1 registered, and Dispose disposes that server.
 * RecordStudy must run before Analyse, because Analyse reads the stored card's RRD and the
 * patient's age at the study date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AnalysisServer;
using Cardio.Model;
using Cardio.Settings;
using CommonPlugin;
using MelraVex.Devices;
using SimEcgRecorder;
using SimUsb;
using Xunit;

/// <summary>
/// The New-study and analysis jobs as the program joins them (ViewModel: RunNewResearch, CompleteExperiment,
/// SendResearches), without WPF: PluginManager loads Plugins/MelravexPlugin.dll, the simulated recorder
/// plays an R-R list, the study is stored with DataManager and analysed by the stand-in server on 127.0.0.1.
/// </summary>
public class StudyTests : IDisposable
{
    static readonly string Bin = Path.GetDirectoryName(typeof(StudyTests).Assembly.Location);
    readonly int _port;
    readonly Server _server;
    readonly AppSettings _settings;

    public StudyTests()
    {
        Assert.Equal("/tmp/cardio-endtoend-home", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        Directory.SetCurrentDirectory(Bin); // MelravexDevice reads Plugins\dv_cfg.xml from the working folder
        DataManager.CreateDataBase();
        // Port 0 lets the system choose a free loopback port; the listener is stopped at once so
        // the server can bind that same number.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _server = new Server(_port);
        _server.Clients["HW1"] = ("1234", true);
        _server.Start();
        _settings = new AppSettings { ServerHost = "http://127.0.0.1", ServerPort = _port.ToString() };
    }

    public void Dispose() => _server.Dispose();

    /// <summary>Records a study on a recorder playing rr; returns the stored card.</summary>
    ResearchCard RecordStudy(int patientId, int[] rr)
    {
        var driver = new SimUsbDriver();
        var recorder = new SimPolySpectrum8M("8M-0100", rr);
        driver.Add(recorder.Model);
        // The driver list is global, so clearing it drops drivers left by an earlier study and
        // leaves this recorder as the only one found.
        NSUSB2.Drivers.Clear();
        NSUSB2.Drivers.Add(driver);
        var card = new ResearchCard { PatientId = patientId, ProfessionalActivity = "инженер" };
        using (var plugins = new PluginManager(Path.Combine(Bin, "Plugins")))
        try
        {
            Assert.Equal("", plugins.SetCurrentDevice());
            Assert.Equal("8M-0100", plugins.CurrentDevice.SerialNumber);

            // The handler may run on another thread, so the list is locked both when it is written
            // and when it is read.
            var progress = new List<ResearchStatus>();
            var completed = new ManualResetEventSlim();
            plugins.CurrentDevice.ResearchProgressChanged += (s, r) =>
            {
                lock (progress) progress.Add(r.Status);
                if (r.Status == ResearchStatus.Completed) completed.Set();
            };
            PluginManager.ResearchDuration = 6000;
            plugins.CurrentDevice.StartResearchAsync(PluginManager.ResearchDuration);
            Assert.True(completed.Wait(30000));
            // Distinct keeps first-seen order, so repeated reports collapse and the check fixes
            // the order of the three states.
            lock (progress) Assert.Equal("NotReady InProgress Completed", string.Join(" ", progress.Distinct()));
            // The finished study stops the recorder.
            for (var t = 0; t < 3000 && recorder.Rate != 0; t += 50) Thread.Sleep(50);
            // The loop above gives the recorder up to 3 s, in 50 ms steps, to drop its rate to
            // zero after Completed.
            Assert.Equal(0, recorder.Rate);

            // CompleteExperiment: the study into the card, stored.
            IResearch research = plugins.CurrentDevice.GetLastResearch();
            card.DateOfResearch = research.StartTime;
            var points = new List<Cardio.UI_Components.Point>();
            // RRD is a flat list of pairs, and pair i becomes the point (RRD[2i], RRD[2i+1]). With
            // five values, two points are built and the last value is dropped by the integer
            // halving.
            for (var i = 0; i < research.RRD.Count / 2; i++)
                points.Add(new Cardio.UI_Components.Point(research.RRD[2 * i], research.RRD[2 * i + 1]));
            card.RRD = new RrData(points).ToString();
            card.PulseMin = research.MinHeartBeat;
            card.PulseMax = research.MaxHeartBeat;
            card.PulseAvg = research.AvgHeartBeat;
            card.ResearchDuration = (int)research.Duration;
            // A null id from the store is kept as -1 in the card.
            card.Id = DataManager.UpdateResearchData(card) ?? -1;

            // Melravex devices report no DeviceID (the server's hw_id): the program sends nothing.
            var refused = ServerManager.GetMatrix(plugins, _settings, null, "40", card.RRD, true).Result;
            Assert.Equal(AnswerStatus.NotOk, refused.Status);
        }
        finally
        {
            // PluginManager.Dispose only stops its own poll: the plug-in (and its open recorder) is closed here.
            plugins.Plugins.ForEach(p => p.Dispose());
        }
        // If an assert throws, this line is skipped and the driver stays listed until the next
        // RecordStudy clears the list.
        NSUSB2.Drivers.Remove(driver);
        return DataManager.GetResearchData(card.Id);
    }

    /// <summary>SendResearches: the stored study sent with the registered device HW1 (tests/FakePlugin).</summary>
    ServerMatrixAnswer Analyse(ResearchCard card)
    {
        var folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(typeof(FakePlugin.FakeDevice).Assembly.Location, Path.Combine(folder, "FakePlugin.dll"));
        // The variable is set before the manager is built, since the fake plug-in reads it in its
        // constructor; a value of 1 gives the single device HW1 that the server knows.
        Environment.SetEnvironmentVariable("FAKE_PLUGIN_DEVICES", "1");
        using (var plugins = new PluginManager(folder))
        {
            string age = DataManager.GetPatientData(card.PatientId).GetAge(card.DateOfResearch).ToString();
            var answer = ServerManager.GetMatrix(plugins, _settings, null, age, card.RRD, true).Result;
            Assert.Equal(AnswerStatus.Ok, answer.Status);
            card.Matrix = answer.ToString();
            DataManager.UpdateResearchData(card);
            return answer;
        }
    }

    /// <summary>
    /// Parses the stored RRD text back and takes each beat point's Y, truncated to int, as one
    /// interval.
    /// </summary>
    static List<int> Intervals(ResearchCard card) => card.GetRrData().RrBeatPoints().Select(p => (int)p.Y).ToList();

    /// <summary>
    /// Requires four or more intervals that match rr within ±2, starting at the first rr entry near
    /// intervals[0] and wrapping around. For calm with intervals starting at 701, start is 3, so
    /// the following intervals must be near 940, 780, 820 and so on.
    /// </summary>
    static void AssertFollows(int[] rr, List<int> intervals)
    {
        Assert.True(intervals.Count >= 4, "too few intervals: " + intervals.Count);
        int start = Array.FindIndex(rr, r => Math.Abs(r - intervals[0]) <= 2);
        Assert.True(start >= 0);
        for (int k = 0; k < intervals.Count; k++)
            Assert.InRange(intervals[k], rr[(start + k) % rr.Length] - 2, rr[(start + k) % rr.Length] + 2);
    }

    [Fact]
    public void RecordedStudyIsStoredAndAnalysedFromItsIntervals()
    {
        int patient = DataManager.UpdatePatientData(new PatientData
            { Name = "Сидоров", Birthdate = new DateTime(1980, 6, 15), Gender = true, Weight = 80, Height = 180 }).Value;
        // The varied calm rhythm and the near-constant fast one must give different analyses
        // below.
        int[] calm = { 820, 760, 880, 700, 940, 780 };
        int[] fast = { 560, 555, 565, 560 };

        ResearchCard first = RecordStudy(patient, calm);
        List<int> firstIntervals = Intervals(first);
        AssertFollows(calm, firstIntervals);
        ServerMatrixAnswer firstAnswer = Analyse(first);
        // The server's own Compute, run on the same intervals as doubles, gives the answer that
        // the network call must reproduce.
        var expected = Server.Compute(firstIntervals.Select(i => (double)i).ToList());
        Assert.Equal(expected.Matrix, firstAnswer.Matrix);
        Assert.Equal(expected.Coefficients, firstAnswer.Coefficients);
        Assert.Equal(firstAnswer.ToString(), DataManager.GetResearchData(first.Id).Matrix);

        ResearchCard second = RecordStudy(patient, fast);
        AssertFollows(fast, Intervals(second));
        ServerMatrixAnswer secondAnswer = Analyse(second);
        Assert.NotEqual(firstAnswer.Matrix, secondAnswer.Matrix);
        Assert.NotEqual(firstAnswer.Coefficients, secondAnswer.Coefficients);
        Assert.Equal(2, DataManager.GetPatientResearchDataList(patient).Count());
    }
}

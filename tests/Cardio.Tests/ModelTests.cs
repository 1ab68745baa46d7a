/*
 * Tests for the model types behind the study screen and settings: parsing RR text, checking
 * research cards and patients, reading server JSON answers, the BMI table, version comparison and
 * the settings and config file formats. Each test builds its objects from literal input and checks
 * parsed values, error texts or round trips. The settings tests write to a new temporary folder
 * each time, so stored files from other runs cannot affect them.
 */
using System;
using System.IO;
using System.Linq;
using Cardio.Model;
using Cardio.Settings;
using Xunit;

public class ModelTests
{
    [Fact]
    public void RrDataAndResearchCardGiveWhatTheStudyScreenShows()
    {
        // The input mixes CRLF and LF endings with lines of the wrong shape: "  12  34", a line
        // with three numbers and a line with a letter.
        var rr = new RrData("800 0\r\n760 -40\n  12  34\n1 2 3\nx 5\n840 80\n");
        // Only the three well-formed "interval difference" lines are kept, joined with LF.
        Assert.Equal("800 0\n760 -40\n840 80", rr.ToString());
        // Beat points take the first column as Y.
        Assert.Equal(new[] { 800.0, 760, 840 }, rr.RrBeatPoints().Select(p => p.Y));
        // Scatter points pair each interval with the next one, so 3 intervals give 2 points.
        Assert.Equal(new[] { (800.0, 760.0), (760, 840) }, rr.RrScatterPoints().Select(p => (p.X, p.Y)));
        // A card rebuilds the same RrData from its RRD text, and the chaos points come to one per
        // interval.
        Assert.Equal(3, new ResearchCard { RRD = rr.ToString() }.GetRrData().RrChaosPoints().Count);
        Assert.False(new RrData("").IsValid);

        var card = new ResearchCard { BadHabits = true, Drugs = true, ListOfDrugs = "x" };
        // BadHabits is set with no list, and there is no professional activity.
        Assert.False(card.Verify());
        // Those two problems give two newline-terminated messages; Drugs with a list is accepted.
        Assert.Equal(2, card.GetErrorString().Count(c => c == '\n'));
        card.ListOfBadHabits = "курение";
        card.ProfessionalActivity = "инженер";
        Assert.True(card.Verify());
        Assert.Equal("", card.GetErrorString());
    }

    [Fact]
    public void PatientDataRefusesAnEmptyNameAndCountsAge()
    {
        // A name of only whitespace counts as empty.
        var patient = new PatientData { Name = " ", Birthdate = new DateTime(1980, 6, 15), Height = 175, Weight = 70 };
        Assert.False(patient.Verify());
        Assert.Contains("ФИО", patient.GetErrorString());
        patient.Name = "Иванов И.И.";
        Assert.True(patient.Verify());
        Assert.Equal("", patient.GetErrorString());
        // A blank PatientData gives four newline-terminated errors.
        Assert.Equal(4, new PatientData().GetErrorString().Count(c => c == '\n'));

        // Age goes up only on the birthday: 14 June 2021 still gives 40 for a birthdate of 15 June
        // 1980, and 15 June gives 41.
        Assert.Equal(40, patient.GetAge(new DateTime(2021, 6, 14)));
        Assert.Equal(41, patient.GetAge(new DateTime(2021, 6, 15)));
    }

    [Fact]
    public void ServerAnswersParseAndRoundTrip()
    {
        var answer = new ServerMatrixAnswer();
        // Fill reads the matrix point, the coefficients and the age group from JSON.
        answer.Fill("{\"matrix\":[50,80.5],\"coefficients\":[1,2,3,4,5,6,7,8],\"age_group\":3}");
        // Predictors are derived from the 8 coefficients; the state text is chosen from the matrix
        // point.
        Assert.Equal(new[] { 1.0, 5, 22, 8 }, answer.Predictors);
        Assert.Equal(3, answer.AgeGroup);
        Assert.StartsWith("Напряженный уровень", answer.FuncState);

        var copy = new ServerMatrixAnswer();
        // Feeding ToString back into Fill must give the same text and the same state.
        copy.Fill(answer.ToString());
        Assert.Equal(answer.ToString(), copy.ToString());
        Assert.Equal(answer.FuncState, copy.FuncState);

        string Verdict(double a, double b)
        {
            var m = new ServerMatrixAnswer();
            m.Fill($"{{\"matrix\":[{a},{b}],\"coefficients\":[1]}}");
            return m.FuncState;
        }
        var cells = new[] { 10, 50, 90 };
        // A 3 by 3 grid of matrix points at 10, 50 and 90 must give 9 different states, so every
        // cell maps to its own text.
        Assert.Equal(9, cells.SelectMany(b => cells.Select(a => Verdict(a, b))).Distinct().Count());
        var three = new ServerMatrixAnswer();
        // A matrix with three values instead of two gives the undefined state.
        three.Fill("{\"matrix\":[10,10,10],\"coefficients\":[1]}");
        Assert.Equal("Не определено", three.FuncState);

        var token = new ServerTokenAnswer();
        // A token that has never been filled counts as expired.
        Assert.True(token.IsExpired);
        // expires_in comes as a JSON string and is read as an integer.
        token.Fill("{\"access_token\":\"abc\",\"token_type\":\"bearer\",\"expires_in\":\"3600\",\"scope\":\"read\"}");
        Assert.Equal(("abc", "bearer", 3600, "read"), (token.AccessToken, token.TokenType, token.ExpiresIn, token.Scope));
        Assert.False(token.IsExpired);
    }

    [Fact]
    public void BmiTableAndVersionChecker()
    {
        // 70 kg over 1.75 m squared is 22.857, checked to 2 places.
        Assert.Equal(22.86, BmiTable.Index(70, 175), 2);
        Assert.Equal("дефицит массы тела", BmiTable.Analyze(10, true, 15));
        Assert.Equal("норма", BmiTable.Analyze(10, false, 18));
        Assert.Equal("ожирение", BmiTable.Analyze(3, true, 40));

        // A leading "v" is ignored and parts compare as numbers, so 1.10 is newer than 1.9.
        Assert.True(VersionChecker.NeedUpdate("1.9", "v1.10"));
        Assert.False(VersionChecker.NeedUpdate("v1.2", "1.2"));
        Assert.False(VersionChecker.NeedUpdate("2.0", "1.9"));
        // Against "1.0", "1.2.3" must not ask for an update.
        Assert.False(VersionChecker.NeedUpdate("1.0", "1.2.3"));
        // An empty current version always asks for an update.
        Assert.True(VersionChecker.NeedUpdate("", "1.0"));
    }

    [Fact]
    public void AppSettingsKeepTheStoredServerAddress()
    {
        var folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        var defaults = new AppSettings();
        // Loading from a folder with no settings file keeps the built-in host and port.
        defaults.Load(folder);
        Assert.Equal(("https://server.example", "9443"), (defaults.ServerHost, defaults.ServerPort));

        var settings = new AppSettings { ServerHost = "http://127.0.0.1", ServerPort = "8080", ClientCipher = "cipher", ClientID = "id" };
        settings.Save(folder);
        var loaded = new AppSettings();
        Assert.True(loaded.Load(folder));
        // Host, port and cipher come back, but ClientID comes back empty after saving.
        Assert.Equal(("http://127.0.0.1", "8080", "cipher", ""), (loaded.ServerHost, loaded.ServerPort, loaded.ClientCipher, loaded.ClientID));

        // Only Name(type)=value lines inside the braces are read: "bad line" is skipped and C
        // after the closing brace is ignored.
        var props = ConfigFile.LoadPropObject(new StringReader("x\n{ A(int32)=\"5\"\nbad line\nB(point)=1;2\n}\nC(string)=no"));
        Assert.Equal(new[] { "A", "B" }, props.Select(p => p.Name));
        // A point value "1;2" is split on the semicolon, and component 1 is "2".
        Assert.Equal("2", props[1].GetValue(1));
    }

    [Fact]
    public void AppSettingsKeepAStringWithASemicolon()
    {
        var folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        // A string value containing ";" must not be split like a point.
        new AppSettings { ServerHost = "http://127.0.0.1/a;b", ServerPort = "8080" }.Save(folder);
        var loaded = new AppSettings();
        Assert.True(loaded.Load(folder));
        Assert.Equal("http://127.0.0.1/a;b", loaded.ServerHost);
    }
}

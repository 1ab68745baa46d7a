/*
 * Database tests that run against a fresh store for each test and check storing, updating,
 * finding, deleting, exporting and importing patients and studies. The constructor runs before
 * every test, clears the data folder under the test home and calls CreateDataBase, so the tests do
 * not depend on each other. AddPatient and AddStudy insert records and return their ids. The
 * export test writes histories to XML, wipes the data, then reads them back and imports them
 * twice.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Cardio.Model;
using Xunit;

public class DataManagerTests
{
    /// <summary>
    /// The personal folder comes from HOME, which the run settings redirect.
    /// </summary>
    static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

    public DataManagerTests()
    {
        // cardio.runsettings points HOME here; never touch a real user's database
        Assert.Equal("/tmp/cardio-tests-home", Home);
        // Deleting the whole data folder gives each test an empty database.
        if (Directory.Exists(Path.Combine(Home, "PrileTra")))
            Directory.Delete(Path.Combine(Home, "PrileTra"), true);
        DataManager.CreateDataBase();
    }

    static int AddPatient(string name, int year) =>
        DataManager.UpdatePatientData(new PatientData { Name = name, Birthdate = new DateTime(year, 6, 15), Gender = true, Weight = 70, Height = 175 }).Value;

    static ResearchCard AddStudy(int patientId, DateTime date)
    {
        // RRD holds two lines of the form "interval difference", the same text format RrData
        // parses.
        var card = new ResearchCard { PatientId = patientId, DateOfResearch = date, ProfessionalActivity = "инженер", RRD = "800 0\n760 -40" };
        card.Id = DataManager.UpdateResearchData(card).Value;
        return card;
    }

    [Fact]
    public void StoresPatientsAndStudies()
    {
        var ivanov = AddPatient("Иванов", 1980);
        var petrov = AddPatient("Петров", 1990);
        var patient = DataManager.GetPatientData(ivanov);
        Assert.Equal(("Иванов", new DateTime(1980, 6, 15), true, 70.0, 175.0),
            (patient.Name, patient.Birthdate, patient.Gender, patient.Weight, patient.Height));
        patient.Weight = 72;
        // Updating an existing patient must return its existing id and not insert a new row.
        Assert.Equal(ivanov, DataManager.UpdatePatientData(patient));
        // A patient can also be found by name and birthdate.
        Assert.Equal(72, DataManager.GetPatientData("Иванов", new DateTime(1980, 6, 15)).Weight);

        var first = AddStudy(ivanov, new DateTime(2021, 3, 5, 14, 7, 9));
        AddStudy(ivanov, new DateTime(2021, 4, 1, 9, 0, 0));
        var list = DataManager.GetPatientList().ToList();
        Assert.Equal(new[] { "Иванов", "Петров" }, list.Select(p => p.Name));
        // Each list entry carries the date of that patient's latest study.
        Assert.Equal(new DateTime(2021, 4, 1, 9, 0, 0), list[0].DateOfResearch);
        // A patient with no studies gets DateTime.MinValue.
        Assert.Equal(DateTime.MinValue, list[1].DateOfResearch);
        Assert.Equal(new DateTime(2021, 4, 1, 9, 0, 0), DataManager.GetLastPatientResearchData(ivanov).DateOfResearch);
        // A study can be found by patient id and exact date and time.
        Assert.Equal(first.Id, DataManager.GetResearchData(ivanov, first.DateOfResearch).Id);
        Assert.Equal("инженер", DataManager.GetResearchData(first.Id).ProfessionalActivity);

        Assert.True(DataManager.DeleteResearchData(first.Id));
        // One of the two studies is left after the delete.
        Assert.Single(DataManager.GetPatientResearchDataList(ivanov));
        Assert.True(DataManager.DeletePatientData(petrov));
        Assert.Null(DataManager.GetPatientData(petrov));
        // a patient without studies logs an error, and the logger makes its folder
        Assert.True(File.Exists(Path.Combine(Home, "Скрин-Варио", "log.txt")));
    }

    /// <summary>
    /// December 2020 and January 2021 check that "latest" is decided by the full date, not by month
    /// or day alone.
    /// </summary>
    [Fact]
    public void TheLatestStudyIsChosenByDateAcrossAYearEnd()
    {
        var ivanov = AddPatient("Иванов", 1980);
        AddStudy(ivanov, new DateTime(2020, 12, 20, 10, 0, 0));
        var january = AddStudy(ivanov, new DateTime(2021, 1, 10, 10, 0, 0));
        Assert.Equal(january.Id, DataManager.GetLastPatientResearchData(ivanov).Id);
        Assert.Equal(january.DateOfResearch, DataManager.GetPatientList().Single().DateOfResearch);
        // The study list is ordered newest first.
        Assert.Equal(january.Id, DataManager.GetPatientResearchDataList(ivanov).First().Id);
    }

    [Fact]
    public void ExportsAndImportsStudies()
    {
        var ivanov = AddPatient("Иванов", 1980);
        var petrov = AddPatient("Петров", 1990);
        var cards = new[]
        {
            AddStudy(ivanov, new DateTime(2021, 3, 5)), AddStudy(ivanov, new DateTime(2021, 3, 6)),
            AddStudy(petrov, new DateTime(2021, 3, 7)), AddStudy(ivanov, new DateTime(2021, 3, 8))
        };
        // The four cards belong to the first, first, second and first patient, and the result has
        // groups of 2, 1 and 1, so only consecutive cards of one patient are put into one history.
        var overview = DataManager.ExportPatientHistory(cards);
        Assert.Equal(new[] { 2, 1, 1 }, overview.Select(h => h.ResearchCards.Length));
        // The unique name is the patient name followed by the birthdate as dd.MM.yyyy in brackets.
        Assert.Equal("Иванов (15.06.1980)", overview[0].GetUniqName());
        // A full database export gives one history per patient.
        Assert.Equal(2, DataManager.ExportDataBase().Length);

        // The file goes into the data folder that CreateDataBase set up.
        var file = Path.Combine(Home, "PrileTra", "export.aeix");
        using (var stream = File.Create(file))
            new XmlSerializer(overview.GetType()).Serialize(stream, overview);
        DataManager.DeleteAllPatientData();
        Assert.Empty(DataManager.GetPatientList());

        PatientHistory[] imported;
        using (var stream = File.OpenRead(file))
            imported = (PatientHistory[])new XmlSerializer(typeof(PatientHistory[])).Deserialize(stream);
        // The return value is the number of studies imported, here all 4.
        Assert.Equal(4, DataManager.ImportPatientHistory(imported));
        // Importing the same histories again adds nothing, so studies already present are skipped.
        Assert.Equal(0, DataManager.ImportPatientHistory(imported));
        // A history with no data gives -1, not 0.
        Assert.Equal(-1, DataManager.ImportPatientHistory(new PatientHistory()));
        var restored = DataManager.ExportDataBase();
        // After the import the first patient has 3 studies and the second has 1.
        Assert.Equal(new[] { 3, 1 }, restored.Select(h => h.ResearchCards.Length));
        // The newline inside RRD must survive the XML round trip.
        Assert.Equal("800 0\n760 -40", restored[0].ResearchCards[0].RRD);
    }
}

/*
 * Checks the Depository settings store on disk. Values written under a folder path and name are
 * saved per login and configuration to "<login>.<configuration>.NSConfig". Folders under "Common"
 * go to a shared Common.NSConfig that other logins read too. The tests cover typed round trips,
 * defaults for missing values and damaged files, export and import, backups on save, and equality
 * of dock panel states.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using MelraVex.Components.Depository;
using Xunit;

public class DepositoryTests
{
    static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dep-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Sets the Login and Configuration that the settings file name is built from; an instance made
    /// another way must set both to see the same file.
    /// </summary>
    static Depository Open(string dir)
    {
        var d = new Depository(dir);
        d.Login = "user";
        d.Configuration = "Default";
        return d;
    }

    /// <summary>
    /// Int is written twice and only 42 survives; every read goes through a new instance, so each
    /// value must come from the saved file rather than from memory.
    /// </summary>
    [Fact]
    public void SavedValuesAreReadBackByANewInstance()
    {
        string dir = TempFolder();
        var d = Open(dir);
        d.Write("Devices/PS", "Int", 1);
        d.Write("Devices/PS", "Int", 42);
        d.Write("Devices/PS", "Double", 1.25);
        d.Write("Devices/PS", "Float", 2.5f);
        d.Write("Devices/PS", "Text", "строка");
        d.Write("Devices/PS", "Flag", true);
        d.Write("Devices/PS", "Date", new DateTime(2020, 1, 2, 15, 4, 5));
        d.Write("Devices/PS", "Day", DayOfWeek.Friday);
        d.Write("Devices/PS", "Ints", new[] { 1, 2, 3 });
        d.Write("Devices/PS", "Bytes", new byte[] { 7, 8 });
        d.Write("Devices/PS", "Rect", new RectanglePos(1, 2, 3, 4));
        d.Write("Common/Filters", "Frequency", 50);
        d.Save();

        Assert.True(File.Exists(Path.Combine(dir, "user.Default.NSConfig")));
        var r = Open(dir);
        Assert.Equal(42, r.Read("Devices/PS", "Int", 0));
        Assert.Equal(1.25, r.ReadT("Devices/PS", "Double", 0.0));
        Assert.Equal(2.5f, r.Read("Devices/PS", "Float", 0f));
        Assert.Equal("строка", r.Read("Devices/PS", "Text", ""));
        Assert.Equal(true, r.Read("Devices/PS", "Flag", false));
        Assert.Equal(new DateTime(2020, 1, 2, 15, 4, 5), r.Read("Devices/PS", "Date", DateTime.MinValue));
        Assert.Equal(DayOfWeek.Friday, r.Read("Devices/PS", "Day", DayOfWeek.Monday));
        Assert.Equal(new[] { 1, 2, 3 }, (int[])r.Read("Devices/PS", "Ints", null));
        Assert.Equal(new byte[] { 7, 8 }, (byte[])r.Read("Devices/PS", "Bytes", null));
        // RectanglePos is compared through its Bounds rectangle.
        Assert.Equal(new Rectangle(1, 2, 3, 4), ((RectanglePos)r.Read("Devices/PS", "Rect", null)).Bounds);
        Assert.Equal(50, r.Read("Common/Filters", "Frequency", 0));

        // A different login shares the Common folder but not the user values, so Frequency is 50
        // while Int falls back to its default 0.
        var other = new Depository(dir) { Login = "other" };
        other.Configuration = "Default";
        Assert.Equal(50, other.Read("Common/Filters", "Frequency", 0));
        Assert.Equal(0, other.Read("Devices/PS", "Int", 0));
    }

    /// <summary>
    /// An ArrayList inside ObjectData is saved, but reading it back throws DepositoryReadDataError
    /// instead of returning the default.
    /// </summary>
    [Fact]
    public void ObjectOptionOfATypeNoOptionHoldsIsNotRead()
    {
        string dir = TempFolder();
        var d = Open(dir);
        d.Write("A", "list", new Depository.ObjectData(new System.Collections.ArrayList { 1 }));
        d.Save();
        Assert.Throws<DepositoryReadDataError>(() => Open(dir).Read("A", "list", null));
    }

    /// <summary>
    /// Without any Save, Read gives the default both for a missing name and for a folder that was
    /// never written.
    /// </summary>
    [Fact]
    public void MissingValueGivesTheDefault()
    {
        var d = Open(TempFolder());
        d.Write("A", "x", 1);
        Assert.Equal(5, d.Read("A", "Missing", 5));
        Assert.Equal("x", d.Read("No/Such/Folder", "x", "x"));
    }

    /// <summary>
    /// ExportOption writes one option by its full path "A/B/x", and CopyOption duplicates it under
    /// a new name in the same folder. AddFromFile with false keeps the existing 1, while the
    /// default call overwrites it with 7.
    /// </summary>
    [Fact]
    public void ConfigIsExportedImportedAndCopied()
    {
        string dir = TempFolder();
        var d = Open(dir);
        d.Write("A/B", "x", 7);
        string file = Path.Combine(dir, "export.xml");
        d.Export(file);
        string option = Path.Combine(dir, "option.xml");
        d.ExportOption("A/B/x", option);
        d.CopyOption("A/B/x", "y", true);
        Assert.Equal(7, d.Read("A/B", "y", 0));

        var imported = Open(TempFolder());
        imported.Import(file);
        Assert.Equal(7, imported.Read("A/B", "x", 0));

        var added = Open(TempFolder());
        added.Write("A/B", "x", 1);
        added.AddFromFile(option, false);
        Assert.Equal(1, added.Read("A/B", "x", 0));
        added.AddFromFile(option);
        Assert.Equal(7, added.Read("A/B", "x", 0));
    }

    /// <summary>
    /// The first Save creates the files; with SettingsBackupNeeded set, the second Save puts the
    /// previous files into NSConfigBackupDir with a braced tag before the extension, so the user
    /// backup holds 1 while the live file holds 2.
    /// </summary>
    [Fact]
    public void SaveKeepsTheFormerFilesAsBackupWhenAsked()
    {
        string dir = TempFolder();
        var d = Open(dir);
        d.Write("A", "x", 1);
        d.Save();
        d.Write("A", "x", 2);
        Depository.SettingsBackupNeeded = true;
        d.Save();

        string[] backups = Directory.GetFiles(d.NSConfigBackupDir).Select(Path.GetFileName).ToArray();
        Assert.Contains(backups, f => f.StartsWith("Common.{"));
        string userBackup = Directory.GetFiles(d.NSConfigBackupDir, "user.Default.{*}.NSConfig").Single();
        // The two-argument constructor opens one settings file directly by its path.
        Assert.Equal(1, new Depository(userBackup, "").Read("A", "x", 0));
        Assert.Equal(2, Open(dir).Read("A", "x", 0));
    }

    /// <summary>
    /// Unparseable XML does not throw: reads return defaults, and a second instance on the same
    /// folder succeeds as well.
    /// </summary>
    [Fact]
    public void DamagedSettingsFileIsReplacedByDefaults()
    {
        string dir = TempFolder();
        File.WriteAllText(Path.Combine(dir, "user.Default.NSConfig"), "<Options><broken");
        var d = Open(dir);
        Assert.Equal(3, d.Read("A", "x", 3));
        Assert.Equal(3, Open(dir).Read("A", "x", 3));
    }

    [Fact]
    public void DamagedCommonFileIsReplacedByDefaults()
    {
        string dir = TempFolder();
        File.WriteAllText(Path.Combine(dir, "Common.NSConfig"), "<Options><broken");
        var d = Open(dir);
        Assert.Equal(3, d.Read("Common/A", "x", 3));
    }

    /// <summary>
    /// The damaged import file has a valid copy beside it under ExtensionBackupDepository, and
    /// ImportToCommon picks up 7 from that copy.
    /// </summary>
    [Fact]
    public void DamagedCommonFileIsImportedFromItsBackup()
    {
        string dir = TempFolder();
        var d = Open(dir);
        d.Write("Common/A", "x", 7);
        d.Save();
        string file = Path.Combine(dir, "import.NSConfig");
        File.Copy(Path.Combine(dir, "Common.NSConfig"), Path.ChangeExtension(file, Depository.ExtensionBackupDepository));
        File.WriteAllText(file, "<Options><broken");

        var r = Open(TempFolder());
        r.ImportToCommon(file);
        Assert.Equal(7, r.Read("Common/A", "x", 0));
    }

    /// <summary>
    /// Equals and GetHashCode must agree for the clone, judged by the Buff bytes.
    /// </summary>
    [Fact]
    public void DockPanelStatesWithTheSameBytesAreEqual()
    {
        var state = new DockPanelState(null) { Buff = new byte[] { 1, 2, 3 } };
        object copy = state.Clone();
        Assert.True(state.Equals(copy));
        Assert.Equal(state.GetHashCode(), copy.GetHashCode());
    }
}

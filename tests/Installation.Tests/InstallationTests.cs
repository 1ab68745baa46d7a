/*
 * Runs the installer's after-install step against temporary folders and checks three serial-port
 * helpers. The nested Installer only exposes the protected OnAfterInstall, which it calls with an
 * empty state table. Both install paths are static, so the test points them into a fresh temp
 * folder before running the step.
 */
using System;
using System.Collections;
using System.IO;
using InstallationManager;
using MelraVex.Devices;
using Xunit;

public class InstallationTests
{
    class Installer : ProductInstaller
    {
        public void AfterInstall() => OnAfterInstall(new Hashtable());
    }

    static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "inst-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void InstallCopiesOldDataOnlyWhenNewDatabaseIsMissing()
    {
        string home = TempFolder();
        ProductInstaller.OldHeartAssistantPath = Path.Combine(home, "Heart Assistant");
        ProductInstaller.HeartAssistantPath = Path.Combine(home, "Скрин-Варио");
        // The old database has both a file and a subfolder, so the copy must carry the whole tree
        // across.
        Directory.CreateDirectory(Path.Combine(ProductInstaller.OldHeartAssistantPath, "DataBase", "Sub"));
        File.WriteAllText(Path.Combine(ProductInstaller.OldHeartAssistantPath, "DataBase", "dbCardio.db"), "old");
        File.WriteAllText(Path.Combine(ProductInstaller.OldHeartAssistantPath, "DataBase", "Sub", "a.txt"), "a");

        new Installer().AfterInstall();

        string newDb = Path.Combine(ProductInstaller.HeartAssistantPath, "DataBase", "dbCardio.db");
        Assert.Equal("old", File.ReadAllText(newDb));
        Assert.Equal("a", File.ReadAllText(Path.Combine(ProductInstaller.HeartAssistantPath, "DataBase", "Sub", "a.txt")));

        // a second install keeps the data already in the new folder
        File.WriteAllText(newDb, "new");
        new Installer().AfterInstall();
        Assert.Equal("new", File.ReadAllText(newDb));
    }

    [Fact]
    public void SerialDeviceHelpersRoundTrip()
    {
        byte[] buffer = SerialDevice.StringToBuffer("AT+RST");
        Assert.Equal(new byte[] { 65, 84, 43, 82, 83, 84 }, buffer);
        Assert.Equal("AT+RST", SerialDevice.BufferToString(buffer));
        // SwapBytes exchanges the two bytes of a ushort, turning 0x1234 into 0x3412, so applying
        // it twice gives the input back.
        Assert.Equal((ushort)0x3412, SerialDevice.SwapBytes(0x1234));
        Assert.Equal((ushort)0x1234, SerialDevice.SwapBytes(SerialDevice.SwapBytes(0x1234)));
    }
}

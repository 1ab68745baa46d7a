/*
 * Saves audio calibration data as a file, reloads it through the AudioCalibrationManager
 * singleton, and checks interpolation between calibrated frequencies and cloning. A second test
 * stores a conversion table without its 125 Hz row in a Depository file. It then checks that the
 * row comes back on reading while the 125 Hz lookup still gives the same value.
 */
using System;
using System.IO;
using System.Linq;
using MelraVex.Components.Depository;
using MelraVex.Devices;
using Xunit;

public class AudioCalibrationTests
{
    [Fact]
    public void CalibrationFileIsSavedReloadedAndInterpolated()
    {
        string dir = Path.Combine(Path.GetTempPath(), "nac-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // A static setting, so every later Save and Load on Instance uses this fresh directory.
        AudioCalibrationManager.CalibrationFilesDirectory = dir;

        AudioCalibrationData cal = new AudioCalibrationData
        {
            DeviceName = "Amp", DeviceSN = "1", TransducerName = "TDH", TransducerSN = "2",
            TransducerType = TransducerType.InsertPhones, TransducerSoundDelayMs = 0.8f
        };
        // The tone lists come already filled; Single needs exactly one entry at each frequency.
        cal.pureTone.Single(x => x.Freq == 1000).HL = 10;
        cal.pureTone.Single(x => x.Freq == 1500).HL = 20;
        cal.toneBurst.Single(x => x.Freq == 500).NHL = 12;
        cal.toneBurst.Single(x => x.Freq == 750).NHL = 8;
        AudioCalibrationManager.Instance.SaveCalibrationFile(cal);
        // The file name is built from the device and transducer names with their serials.
        Assert.True(File.Exists(Path.Combine(dir, "Amp_SN_1_TDH_SN_2.nac")));

        AudioCalibrationManager.Instance.LoadCalibrationFiles();
        AudioCalibrationData loaded = AudioCalibrationManager.Instance.GetCalibrationDataByGuid(cal.UID);
        Assert.Equal(0.8f, loaded.TransducerSoundDelayMs);
        // 1250 Hz is halfway between 1000 Hz (10) and 1500 Hz (20), so linear interpolation gives
        // 15.
        Assert.Equal(15f, loaded.GetHLFreqCalibration(loaded.pureTone, 1250));
        // 625 Hz is halfway between 500 Hz (12) and 750 Hz (8), which gives 10.
        Assert.Equal(10f, loaded.GetnHLFreqCalibration(loaded.toneBurst, 625));
        Assert.Single(AudioCalibrationManager.Instance.GetCalibrationFilesForDevice("Amp", "1"));

        // the clone has its own lists with the same values
        AudioCalibrationData clone = (AudioCalibrationData)loaded.Clone();
        // A clone gets its own UID, so both copies can be registered side by side.
        Assert.NotEqual(loaded.UID, clone.UID);
        Assert.Equal(11, loaded.pureTone.Count);
        Assert.Equal(11, clone.pureTone.Count);
        Assert.NotSame(loaded.pureTone, clone.pureTone);
        Assert.Equal(15f, clone.GetHLFreqCalibration(clone.pureTone, 1250));
        Assert.Equal(0.8f, clone.TransducerSoundDelayMs);
    }
}

public class AudioAmplitudeConvertingScaleTableTests
{
    [Fact]
    public void OlderTableWithout125HzKeepsItsLookupAt125Hz()
    {
        // A table saved before the 125 Hz row existed: a lookup at 125 Hz took the lowest tone (250 Hz).
        AudioAmplitudeConvertingScaleTable old = new AudioAmplitudeConvertingScaleTable(PhoneType.TDH39);
        // Removing index 3 takes out the 125 Hz row, so index 3 now holds the next row, and that
        // row gets HL 20.
        old.TableList.RemoveAt(3);
        old.TableList[3].HLAmplitude = 20;
        Assert.Equal(20f, old.GetRealCoeffHL(125));

        string file = Path.Combine(Path.GetTempPath(), "aacst-" + Guid.NewGuid().ToString("N") + ".NSConfig");
        Depository.SettingsBackupActive = false;
        var depository = new Depository(file, "");
        depository.Write("Devices", "Table", old);
        depository.Save();
        // A new Depository on the same file reads the saved table back.
        var loaded = (AudioAmplitudeConvertingScaleTable)new Depository(file, "").Read("Devices", "Table", null);

        Assert.Equal(125f, loaded.TableList[3].ToneFrequency);
        // After reading, the table has its 125 Hz row again, yet a lookup at 125 Hz still gives
        // the old result of 20.
        Assert.Equal(20f, loaded.GetRealCoeffHL(125));
    }
}

/*
 * Keeps one shared in-memory catalogue of calibration records loaded from ".nac" files in a
 * configured folder. Records are held both as a list and as a map keyed by UID, so lookups by Guid
 * need no scan. The first read of Instance loads the folder, so CalibrationFilesDirectory must be
 * set before then, or LoadCalibrationFiles called again afterwards. Saving writes a file without
 * changing the catalogue, adding changes the catalogue without writing, and removing does both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;

namespace MelraVex.Devices
{
    public class AudioCalibrationManager
    {
        #region Singleton

        private static AudioCalibrationManager instance = null;

        public static AudioCalibrationManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new AudioCalibrationManager();
                return instance;
            }
        }

        #endregion

        public static string CalibrationFilesDirectory = string.Empty;

        public static bool UseNewCalibrationSystem = false;

        public List<AudioCalibrationData> CalibrationFiles = new List<AudioCalibrationData>();

        private Dictionary<Guid, AudioCalibrationData> calibrationFilesByGuid = new Dictionary<Guid, AudioCalibrationData>();


        private AudioCalibrationManager()
        {
            //Read files
            LoadCalibrationFiles();

        }

        public void LoadCalibrationFiles()
        {
            // The lock object is local to this call, so it only serialises the parallel workers
            // below, which share the list and the map.
            object _lock = new Object();
            CalibrationFiles.Clear();
            calibrationFilesByGuid.Clear();
            string folderName = CalibrationFilesDirectory;
            // With no directory set, both collections are left empty.
            if (!string.IsNullOrEmpty(folderName))
            {
                var files = Directory.EnumerateFiles(folderName, "*.nac");
                Parallel.ForEach(files, fName =>
                {
    
                    // A file that fails to deserialize, or whose UID is already in the map, throws
                    // here and is skipped; in the duplicate case the record has already reached
                    // the list.
                    try
                    {
                        AudioCalibrationData calData = AudioCalibrationData.DeserializeFromJSONFile(fName);
                        if (calData != null)
                        {
                            lock (_lock)
                            {
                                CalibrationFiles.Add(calData);
                                calibrationFilesByGuid.Add(calData.UID, calData);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                });
            }
        }

        public void SaveCalibrationFile(AudioCalibrationData file)
        {
            //Delete previous version if it exists
            string deletePath = Path.Combine(CalibrationFilesDirectory, file.FileName);
            if (File.Exists(deletePath))
                File.Delete(deletePath);

            //Save new file
            string saveFileName = Path.Combine(CalibrationFilesDirectory, file.GeneratedFileName);
            
            // Picks the first free name by appending a counter: if "x.nac" exists it tries
            // "x(1).nac", then "x(2).nac", and so on.
            int count = 1;
            string fileNameOnly = Path.GetFileNameWithoutExtension(saveFileName);
            string extension = Path.GetExtension(saveFileName);
            string path = Path.GetDirectoryName(saveFileName);
            string newSaveFileName = saveFileName;

            while (File.Exists(newSaveFileName))
            {
                string tempFileName = string.Format("{0}({1})", fileNameOnly, count++);
                newSaveFileName = Path.Combine(path, tempFileName + extension);
            }

            AudioCalibrationData.SerializeToJSONFile(file, newSaveFileName);
        }

        public void AddNewCalibrationData(AudioCalibrationData cal)
        {
            CalibrationFiles.Add(cal);
            // Dictionary.Add throws when the UID is already present, after the list has already
            // taken the record.
            calibrationFilesByGuid.Add(cal.UID, cal);
        }

        public void RemoveCalibrationFile(AudioCalibrationData cal)
        {
            CalibrationFiles.Remove(cal);
            calibrationFilesByGuid.Remove(cal.UID);

            string deletePath = Path.Combine(CalibrationFilesDirectory, cal.FileName);
            if (File.Exists(deletePath))
                File.Delete(deletePath);

            cal = null;
        }
        

        public AudioCalibrationData GetCalibrationDataByGuid(Guid guid)
        {
            AudioCalibrationData calfile = null;
            // Returns null when the Guid is unknown.
            calibrationFilesByGuid.TryGetValue(guid, out calfile);
            return calfile;
        }

        public IEnumerable<AudioCalibrationData> GetCalibrationFilesForDevice(string deviceName, string deviceSN)
        {
           // Demo records match any serial number as long as the device name matches.
           return CalibrationFiles.Where(c => c.DeviceName == deviceName && (c.Demo || c.DeviceSN == deviceSN));
        }
        
    }
}

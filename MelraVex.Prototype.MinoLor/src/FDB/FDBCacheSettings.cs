/*
 * Stores the settings of one cached exam as a JSON file named after a folder with a
 * ".cachesettings" suffix, and reads such files back. GetFDBCacheSettingsPath builds that file
 * name from a folder, and Save, both DeleteSettings overloads and LoadForCacheFolder all go
 * through it, so they resolve the same file for the same folder. The parameterless Load instead
 * scans the shared application-data directory and reads every settings file found there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

namespace MelraVex.Prototype.MinoLor.FDB
{
    /// <summary>
    /// Настройки кешируемого исследования
    /// </summary>
    public class FDBCacheSettings
    {
        private string cacheFolder;
        public string CacheFolder
        {
            get { return cacheFolder; }
            set { cacheFolder = value; }
        }


        private string parentDBFolder;
        public string ParentDBFolder
        {
            get { return parentDBFolder; }
            set { parentDBFolder = value; }
        }


        /// <summary>
        /// Holds -1 in a newly constructed instance, and also after loading JSON that lacks this
        /// member, because deserialization starts from the parameterless constructor.
        /// </summary>
        private int deleteAfterDays = -1;
        public int DeleteAfterDays
        {
            get { return deleteAfterDays; }
            set { deleteAfterDays = value; }
        }


        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        public FDBCacheSettings()
        { }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="networkDBPath"></param>
        /// <param name="cacheFolder"></param>
        public FDBCacheSettings(string networkDBPath, string cacheFolder)
        {
            ParentDBFolder = networkDBPath;
            CacheFolder = cacheFolder;
        }

        private static string GetFDBCacheSettingsPath(string examFolder)
        {
            // Takes the directory part of the resolved FDB path and appends the suffix, so the
            // file sits beside that directory. For example, a resolved path C:\A\exam1\x.fdb gives
            // C:\A\exam1.cachesettings.
            return Path.GetDirectoryName(MinoLorCore.GetFDBPathForDir(examFolder)) + ".cachesettings";
        }       

        /// <summary>
        /// Сохранить настройки кеширования
        /// </summary>
        public void Save()
        {
            // The file name comes from CacheFolder, so CacheFolder must be set before saving.
            string ResultFileName = GetFDBCacheSettingsPath(CacheFolder);
            if (File.Exists(ResultFileName))
                File.Delete(ResultFileName);

            // FileStream does not create missing directories, so the parent directory is created
            // first.
            string dir = Path.GetDirectoryName(ResultFileName);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            using (FileStream fs = new FileStream(ResultFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                // The writer is not disposed, so Flush is what moves the buffered JSON into the
                // file before the using block closes the stream.
                StreamWriter w = new StreamWriter(fs);
                // The JSON holds the public read/write properties: CacheFolder, ParentDBFolder and
                // DeleteAfterDays.
                w.Write(JSONHelper.Serializer.Serialize(this));
                w.Flush();
            }
        }

        /// <summary>
        /// Удаляем файл с настойками кеширования
        /// </summary>
        public void DeleteSettings()
        {
            // The path here comes from CacheFolder, as in Save.
            DeleteSettings(CacheFolder);
        }

        /// <summary>
        /// Удаляем файл с настойками кеширования
        /// </summary>
        public static void DeleteSettings(string examFolder)
        {
            // A null folder returns quietly without touching the file system.
            if (examFolder == null)
                return;

            string deleteFileName = GetFDBCacheSettingsPath(examFolder);
            if (File.Exists(deleteFileName))
                File.Delete(deleteFileName);
        }

        /// <summary>
        /// Загрузить настройки из папки куда кешируется исследование
        /// </summary>
        /// <param name="cacheFolder">папка кеширования</param>
        /// <returns></returns>
        public static FDBCacheSettings LoadForCacheFolder(string cacheFolder)
        {
            //считываем фаил настроек
            string settingsPath = GetFDBCacheSettingsPath(cacheFolder);
            return Load(settingsPath);
        }

        /// <summary>
        /// Загрузить из файла
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static FDBCacheSettings Load(string fileName)
        {
            // A missing file gives null rather than an exception. Malformed JSON still throws from
            // Deserialize.
            if (!File.Exists(fileName))
                return null;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                StreamReader r = new StreamReader(fs);
                string data = r.ReadToEnd();

                return JSONHelper.Serializer.Deserialize<FDBCacheSettings>(data);
            }
        }

        /// <summary>
        /// Читаем список всех кешированый исследований
        /// </summary>
        /// <returns></returns>
        public static List<FDBCacheSettings> Load()
        {
            List<FDBCacheSettings> Result = new List<FDBCacheSettings>();

            //читаем из общей папки
            string melravexDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Melravex\\FDB");
            // Returns an empty list when the shared directory does not exist.
            if (!Directory.Exists(melravexDir))
                return Result;

            // Holds file paths, not folders, and GetFiles searches only the top level of the
            // directory.
            string[] cacheRootFolders = Directory.GetFiles(melravexDir, "*.cachesettings");
            if (cacheRootFolders != null && cacheRootFolders.Length > 0)
            {
                foreach (string ff in cacheRootFolders)
                {
                    try
                    {
                        // A file that cannot be read or parsed is skipped by the empty catch. A
                        // file deleted after listing makes Load return null, and that null is
                        // still added to the list.
                        Result.Add(Load(ff));
                    }
                    catch { }
                }
            }

            return Result;
        }
    }
}

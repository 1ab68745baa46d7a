/*
 * Writes timestamped, typed lines to a text file in a folder under the user's documents directory.
 * The three public methods share one instance that is created on the first call. Creating it
 * clears the previous log and writes a version line, so every run starts a fresh file.
 */
using System;
using System.IO;
using System.Reflection;

namespace Cardio.Logger
{
    internal class Logger
    {
        private const string AppName = "Скрин-Варио";
        private static Logger _logger;
        private static readonly string RootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), AppName);
        private static string LogPath => Path.Combine(RootPath, "log.txt");

        public static void LogError(string message)
        {
            GetInstance().Log(MessageType.Error, message);
        }

        public static void LogWarning(string message)
        {
            GetInstance().Log(MessageType.Warning, message);
        }

        public static void LogInfo(string message)
        {
            GetInstance().Log(MessageType.Info, message);
        }

        private static Logger GetInstance()
        {
            // The instance is built only once, so the old log is deleted once per run, not once
            // per message.
            return _logger ?? (_logger = new Logger());
        }

        private void WriteLine(string value)
        {
            try
            {
                using (var sw = File.AppendText(LogPath))
                {
                    sw.WriteLine(value);
                }
            }
            catch (Exception e)
            {
                // If a write fails, the exception goes to the console and the caller does not see
                // it.
                Console.WriteLine(e);
            }
        }

        private void Log(MessageType type, string message)
        {
            // The escaped slashes and colons print as literal characters whatever the culture;
            // tabs separate the fields.
            WriteLine($"[{DateTime.Now:MM\\/dd\\/yyyy h\\:mm\\:ss\\:fff tt}]\t[{type}]\t{message}");
        }

        private enum MessageType
        {
            Info = 1,
            Warning = 2,
            Error = 3,
        }

        private static string VersionInfo => $"{AppName} v{Assembly.GetExecutingAssembly().GetName().Version}";

        private Logger()
        {
            // This has no effect when the folder already exists.
            Directory.CreateDirectory(RootPath);
            if (File.Exists(LogPath))
            {
                File.Delete(LogPath);
            }
            WriteLine(VersionInfo);
        }
    }
}

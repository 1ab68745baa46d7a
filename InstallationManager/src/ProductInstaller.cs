/*
 * Installer hooks that run after install and after uninstall. After install, the old documents
 * folder is copied into the new one if only the old one holds the database, and a Windows Error
 * Reporting LocalDumps key is set for Cardio.exe. After uninstall, that key is removed and the
 * user is asked, in two separate prompts, whether to delete the database and the settings. The
 * chosen subfolders are then deleted. Each step catches its own errors, so a failure never stops
 * the next step or the base call.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;

namespace InstallationManager
{
    /// <summary>
    /// Lets installer tooling find this class and run its overrides as part of setup.
    /// </summary>
    [RunInstaller(true)]
    public class ProductInstaller : Installer
    {
        private IContainer components;

        /// <summary>
        /// Both roots are under the current user's Documents folder; each other path in this class
        /// is built from them.
        /// </summary>
        public static string HeartAssistantPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "Скрин-Варио");
        public static string OldHeartAssistantPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "Heart Assistant");

        public ProductInstaller()
        {
            InitializeComponent();
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            string dbPath = Path.Combine(HeartAssistantPath, @"DataBase\dbCardio.db");
            string oldDbPath = Path.Combine(OldHeartAssistantPath, @"DataBase\dbCardio.db");

            try
            {
                // Migrates only once: the copy is skipped when the new database already exists, so
                // user data already in the new folder is kept.
                if (File.Exists(oldDbPath) && !File.Exists(dbPath))
                {
                    CopyAll(new DirectoryInfo(OldHeartAssistantPath), new DirectoryInfo(HeartAssistantPath));
                }
            }
            catch (Exception ex)
            {
                // The error is only shown; the dump setup below still runs.
                MessageBox.Show(ex.Message);
            }

            // Настройка сбора дампов неуправляемых ошибок
            try
            {
                // The 64-bit registry view makes a 32-bit installer process write the key Windows
                // Error Reporting reads, not the redirected 32-bit copy.
                RegistryKey hklm64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                string defaultSubKeyString = "SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting\\LocalDumps\\Cardio.exe";
                RegistryKey skDefault = hklm64.CreateSubKey(defaultSubKeyString);

                if (skDefault == null)
                {
                    throw new Exception("Can't create registry key: HKEY_LOCAL_MACHINE\\" + defaultSubKeyString);
                }

                string defaultDumpFolder = Path.Combine(HeartAssistantPath, "Dumps");
                skDefault.SetValue("DumpFolder", defaultDumpFolder, RegistryValueKind.ExpandString);
                // DumpCount keeps at most five dumps in the folder; DumpType 2 requests full
                // dumps.
                skDefault.SetValue("DumpCount", 5, RegistryValueKind.DWord);
                skDefault.SetValue("DumpType", 2, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            base.OnAfterInstall(savedState);
        }

        /// <summary>
        /// Recursively mirrors source into target, overwriting files of the same name; files
        /// already in target but absent from source are kept.
        /// </summary>
        static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory also succeeds when the folder already exists.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            // Удаление записей о дампах неуправляемых ошибок
            try
            {
                RegistryKey hklm64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                string localDumpSubKeyString = @"SOFTWARE\Microsoft\Windows\Windows Error Reporting\LocalDumps";
                // CreateSubKey opens LocalDumps, creating it if absent.
                RegistryKey skLocalDump = hklm64.CreateSubKey(localDumpSubKeyString);

                // Checks first so only the Cardio.exe entry is deleted and other programs' dump
                // settings under LocalDumps remain; any error here is ignored.
                if (skLocalDump?.OpenSubKey("Cardio.exe") != null)
                {
                    skLocalDump.DeleteSubKeyTree("Cardio.exe");
                }
            }
            catch (Exception)
            {
            }

            // Удаление базы
            DialogResult result1 = MessageBox.Show("Удалить Базу данных?", "Скрин-Варио",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                MessageBoxOptions.DefaultDesktopOnly);
            // Удаление настроек
            DialogResult result2 = MessageBox.Show("Удалить Настройки приложения?", "Скрин-Варио",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                MessageBoxOptions.DefaultDesktopOnly);

            // Two yes answers delete the whole folder, dumps included. Any other combination
            // deletes only the chosen subfolders plus Dumps, leaving the rest in place.
            if (result1 == DialogResult.Yes && result2 == DialogResult.Yes)
            {
                // Удаление директории с именем программы, если удалены и база и настройки
                try
                {
                    Directory.Delete(HeartAssistantPath, true);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Удаление директории с базой
                if (result1 == DialogResult.Yes)
                {
                    string dbDirPath = Path.Combine(HeartAssistantPath, "DataBase");
                    try
                    {
                        Directory.Delete(dbDirPath, true);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Удаление директории с настройками
                if (result2 == DialogResult.Yes)
                {
                    string settingsDirPath = Path.Combine(HeartAssistantPath, "Settings");
                    try
                    {
                        Directory.Delete(settingsDirPath, true);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Dumps are deleted whatever was answered; a missing folder throws and is ignored.
                string dumpDirPath = Path.Combine(HeartAssistantPath, "Dumps");
                try
                {
                    Directory.Delete(dumpDirPath, true);
                }
                catch
                {
                }
            }

            // Runs even if some deletes failed, because each delete swallows its exception.
            base.OnAfterUninstall(savedState);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so the null check keeps this from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}

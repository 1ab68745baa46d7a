/*
 * Queues per-file cache actions in a SQLite database (cache.info) inside a cache folder and later
 * carries them out: copying cached files to a target folder, deleting them once a retention period
 * has passed, and logging every completed copy in a history table. FDBCacheSynchronizer ticks once
 * a minute on the UI dispatcher. On a background task it opens one FDBCacheTaskManager per
 * configured cache folder and calls PerformTasks. PerformTasks stops overlapping runs with an
 * in-instance flag and a cache.lock file that is refreshed every three minutes and counts as stale
 * after four. A send copies to a ".tmp" file while a one-second timer cancels the copy if the
 * source changes, then moves the result into place, or writes a renamed conflict copy when the
 * target was edited after the last recorded send. Progress and errors go out through static events
 * that carry FDBCacheSyncInfo.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using Timer = System.Timers.Timer;

namespace MelraVex.Prototype.MinoLor.FDB
{
    /// <summary>
    /// Pairs an FDBSyncBadPasswordActionEnum value with a password string; both are fixed at
    /// construction.
    /// </summary>
    public class FDBSynchronizationBadPasswordAction
    {
        public readonly FDBSyncBadPasswordActionEnum Action;
        public readonly string Password;

        public FDBSynchronizationBadPasswordAction(FDBSyncBadPasswordActionEnum action, string password)
        {
            Action = action;
            Password = password;
        }
    }


    #region FDBCacheTask

    /// <summary>
    /// Owns one SQLite connection to cache.info. Tasks keeps at most one pending action per file
    /// name, because FileName is its primary key. History is only appended to and is read back
    /// newest-first.
    /// </summary>
    public class FDBCacheTaskManager : IDisposable
    {
        public const string LoggerName = "FDB";
        public const string CacheTasksFileName = "cache.info";

        private const string TASK_TABLE = "Tasks";

        private const string HISTORY_TABLE = "History";

        private string cacheFolder;

        public string CacheFolder
        {
            get { return cacheFolder; }
            private set { cacheFolder = value; }
        }

        private static readonly ILog Log = LogManager.GetLogger(LoggerName);
        private readonly string cacheInfoFileName;

        /// <summary>
        /// Makes a reentrant PerformTasks call on the same instance return at once; separate
        /// instances and processes are kept apart only by the lock file.
        /// </summary>
        bool Performing = false;

        /// <summary>
        /// Creates an empty database file if none exists yet, then opens it; InitConnection adds
        /// the tables. The folder itself is not created here.
        /// </summary>
        public FDBCacheTaskManager(string cacheFolder)
        {
            CacheFolder = cacheFolder;
            cacheInfoFileName = Path.Combine(cacheFolder, CacheTasksFileName);

            if (!File.Exists(cacheInfoFileName))
                SQLiteConnection.CreateFile(cacheInfoFileName);
            connection = InitConnection();
        }

        internal SQLiteConnection connection;

        /// <summary>
        /// Opens the connection with normal sync mode and a 10000-page cache, then creates both
        /// tables if they are missing, so a fresh or older file is always usable.
        /// </summary>
        internal SQLiteConnection InitConnection()
        {
            SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder()
            {
                DataSource = cacheInfoFileName,
                SyncMode = SynchronizationModes.Normal,
                JournalMode = SQLiteJournalModeEnum.Default,
                CacheSize = 10000
            };
            string connectionString = connectionStringBuilder.ConnectionString;
            // Each run of two backslashes in the built string becomes three, so a path that starts
            // with two backslashes is passed on with three.
            connectionString = connectionString.Replace("\\\\", "\\\\\\");
            SQLiteConnection connection = new SQLiteConnection(connectionString).OpenAndReturn();

            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // Guid holds the ID of the queued task, which lets PerformTask tell whether a
                // file's task was replaced while it was running.
                command.CommandText = @"CREATE TABLE IF NOT EXISTS Tasks (
                        [FileName] NVARCHAR(2048) PRIMARY KEY NOT NULL,
                        [Action] INTEGER NOT NULL,
                        [Guid] NVARCHAR(256) NOT NULL
                        );";
                command.ExecuteNonQuery();
            }
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // The autoincrement Id gives insertion order, and GetLastHistoryItem relies on it
                // to find the newest entry.
                command.CommandText = @"CREATE TABLE IF NOT EXISTS History (
                        [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
                        [FileName] NVARCHAR(2048) NOT NULL,
                        [Action] INTEGER NOT NULL,
                        [FileLastEditDate] DATETIME,
                        [EventDate] DATETIME NOT NULL,
                        [Details] TEXT
                        );";
                command.ExecuteNonQuery();
            }
            return connection;
        }
        /// <summary>
        /// Writes one row. FileLastEditDate may be null when the file did not exist as the item was
        /// built, and a null row then never triggers a conflict in SendCacheFile.
        /// </summary>
        public void AddToHistory(FDBCacheHistoryItem historyItem)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = @"INSERT INTO History (`FileName`, `Action`, `FileLastEditDate`, `EventDate`, `Details`) 
                                         VALUES(@fileName, @action, @fileLastEditDate, @eventDate, @details)";
                command.Parameters.Add("fileName", System.Data.DbType.String).Value = historyItem.FileName;
                command.Parameters.Add("action", System.Data.DbType.Int32).Value = (int)historyItem.Action;
                command.Parameters.Add("eventDate", System.Data.DbType.DateTime).Value = historyItem.EventDate;
                command.Parameters.Add("fileLastEditDate", System.Data.DbType.DateTime).Value = historyItem.FileLastEditDate;
                command.Parameters.Add("details", System.Data.DbType.String).Value = historyItem.Details;
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Returns the newest History row whose FileName matches exactly, or null when there is
        /// none or when any column fails to convert, since that exception is swallowed.
        /// </summary>
        public FDBCacheHistoryItem GetLastHistoryItem(string fileName)
        {
            string sql = @"SELECT `Action`, `EventDate`, `FileLastEditDate`, `Details` FROM History WHERE `FileName` = @fileName ORDER BY `Id` DESC LIMIT 1";

            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.Add("fileName", System.Data.DbType.String).Value = fileName;
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        try
                        {
                            long action = reader.GetFieldValue<long>(0);
                            // Dates are turned to UTC so they can be compared with
                            // LastWriteTimeUtc in SendCacheFile.
                            DateTime eventDate = reader.GetFieldValue<DateTime>(1).ToUniversalTime();
                            DateTime? fileLastEditDate = null;
                            if (!reader.IsDBNull(2))
                                fileLastEditDate = reader.GetFieldValue<DateTime>(2).ToUniversalTime();
                            string details = null;
                            if (!reader.IsDBNull(3))
                                details = reader.GetFieldValue<string>(3);
                            return new FDBCacheHistoryItem(fileName, (FDBCacheHistoryAction)action, eventDate, fileLastEditDate, details);
                        }
                        catch (Exception) { }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Static, so subscribers hear about tasks added by every manager instance. It is raised
        /// only after the transaction commits.
        /// </summary>
        public static event Action<FDBCacheExamTask> NewTaskAdded;
        /// <summary>
        /// Upsert in one transaction. INSERT OR IGNORE creates the row when the file is new, and
        /// the UPDATE then overwrites Action and Guid in both cases. Re-queuing a file therefore
        /// replaces its pending action and ID. If either command throws, the transaction is
        /// disposed without commit and rolls back.
        /// </summary>
        public void AddCacheTask(FDBCacheExamTask task)
        {
            using (var transaction = connection.BeginTransaction())
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = @"INSERT OR IGNORE INTO Tasks (`FileName`, `Action`, `Guid`) 
                                         VALUES(@fileName, @action, @id)";
                    command.Parameters.Add("fileName", System.Data.DbType.String).Value = task.ExamFileName;
                    command.Parameters.Add("action", System.Data.DbType.Int32).Value = (int)task.Action;
                    command.Parameters.Add("id", System.Data.DbType.String).Value = task.ID;
                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE Tasks SET `Action` = @action, `Guid` = @id WHERE `FileName` = @fileName";
                    command.Parameters.Clear();
                    command.Parameters.Add("fileName", System.Data.DbType.String).Value = task.ExamFileName;
                    command.Parameters.Add("action", System.Data.DbType.Int32).Value = (int)task.Action;
                    command.Parameters.Add("id", System.Data.DbType.String).Value = task.ID;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }

            NewTaskAdded?.Invoke(task);
        }
        /// <summary>
        /// Removes the file's row; does nothing if the row is absent.
        /// </summary>
        private void DeleteTask(string examFileName)
        {

            string sql = @"DELETE FROM Tasks WHERE `FileName` = @fileName";

            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.Add("fileName", System.Data.DbType.String).Value = examFileName;
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Takes a snapshot of all queued tasks; a row that fails to read is skipped.
        /// </summary>
        private List<FDBCacheExamTask> GetTasks()
        {
            List<FDBCacheExamTask> tasks = new List<FDBCacheExamTask>();
            string sql = @"SELECT `FileName`, `Action`, `Guid` FROM Tasks";

            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        try
                        {
                            string fileName = reader.GetFieldValue<string>(0);
                            long action = reader.GetFieldValue<long>(1);
                            string id = reader.GetFieldValue<string>(2);
                            // The constructor makes a fresh GUID, which the initializer replaces
                            // with the stored one so IDs match the database.
                            tasks.Add(new FDBCacheExamTask(fileName, (FDBExamCacheAction)action) { ID = id });
                        }
                        catch (Exception) { }
                    }
                }
            }
            return tasks;
        }
        /// <summary>
        /// Re-reads one file's current row, or returns null if it has been removed. Callers use it
        /// because the queue can change between taking the snapshot and doing the work.
        /// </summary>
        public FDBCacheExamTask? GetTask(string fileName)
        {
            string sql = "SELECT `FileName`, `Action`, `Guid` FROM Tasks WHERE `FileName` = @fileName LIMIT 1";
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@fileName", fileName);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        long action = reader.GetFieldValue<long>(1);
                        string id = reader.GetFieldValue<string>(2);
                        return new FDBCacheExamTask(fileName, (FDBExamCacheAction)action) { ID = id };
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A negative lifetime (default -1) means files are never deleted. The flag and the lock
        /// file both guard the run. When another holder's fresh lock is found, it returns without
        /// touching that lock, because Unlock sits only in the inner finally.
        /// </summary>
        public void PerformTasks(string targetFolder, int examLifeTimeAfterSendInDays = -1)
        {
            if (Performing)
                return;
            Performing = true;
            try
            {
                if (CheckLockFile())
                {
                    Log.DebugFormat("Cache tasks are in progress...");
                    return;
                }
                // 1000*60*3 = 180000 ms. A three-minute refresh against the four-minute staleness
                // in CheckLockFile keeps a live run's lock fresh, while a crashed run's lock
                // expires.
                Timer updateLockTimer = new Timer(1000 * 60 * 3);
                // Written once right away, so the lock exists before the first timer tick.
                UpdateLockFile();
                updateLockTimer.Elapsed += (sender, e) =>
                {
                    UpdateLockFile();
                };
                updateLockTimer.Start();
                try
                {
                    var tasks = GetTasks();
                    Log.Debug(string.Format("{0} tasks found", tasks.Count));
                    foreach (FDBCacheExamTask task in tasks)
                    {
                        // A row may have been deleted or replaced since the snapshot, for example
                        // by the recursion in PerformTask; the current version is used, and a
                        // removed one is skipped.
                        FDBCacheExamTask? taskOpt = GetTask(task.ExamFileName);
                        if (taskOpt == null)
                        {
                            continue;
                        }
                        FDBCacheExamTask taskForPerform = taskOpt.Value;
                        PerformTask(taskForPerform, targetFolder, examLifeTimeAfterSendInDays);
                    }
                }
                finally
                {
                    updateLockTimer.Stop();
                    updateLockTimer.Dispose();
                    Unlock();
                }
            }
            finally
            {
                Performing = false;
            }
        }
        /// <summary>
        /// Task is a struct passed by value, so the changes made here to TargetFolder and Action
        /// touch only this copy, never the caller's or the database row.
        /// </summary>
        internal void PerformTask(FDBCacheExamTask task, string targetFolder, int examLifeTimeAfterSendInDays = -1)
        {
            task.TargetFolder = targetFolder;
            Log.Debug(string.Format("Performing {0} of '{1}'", task.Action, task.ExamFileName));
            if (task.Action == FDBExamCacheAction.Delete)
            {
                // Delete waits until LastWriteTimeUtc plus the lifetime has passed. Example: a
                // file last written on day 1 with a lifetime of 7 is deleted on the first run from
                // day 8 on. The started event fires even when the file is not yet due.
                if (examLifeTimeAfterSendInDays < 0)
                    return;
                PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(task, 0d));
                // For a missing file, LastWriteTimeUtc is the year 1601 and File.Delete does not
                // throw, so the task is simply removed.
                FileInfo fi = new FileInfo(task.ExamFileName);
                DateTime date = fi.LastWriteTimeUtc.Add(TimeSpan.FromDays(examLifeTimeAfterSendInDays));

                if (date > DateTime.UtcNow)
                    return;

                File.Delete(task.ExamFileName);
                PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(task, 100));
                DeleteTask(task.ExamFileName);
            }
            else if (task.Action == FDBExamCacheAction.Send ||
                     task.Action == FDBExamCacheAction.SendAndDelete)
            {
                // After the copy, the row is read again. If its ID differs, the file was re-queued
                // or removed during the copy: the newer task is performed instead, or nothing is
                // done if the row is gone. A null row compares unequal to any ID.
                bool result = SendCacheFile(task, targetFolder);
                var taskOpt = GetTask(task.ExamFileName);

                if (taskOpt?.ID != task.ID)
                {
                    if (taskOpt != null)
                        PerformTask(taskOpt.Value, targetFolder, examLifeTimeAfterSendInDays);
                    return;
                }

                // A failed or abandoned copy leaves the task queued for the next run.
                if (!result)
                    return;

                // SendAndDelete turns into a stored Delete task with the same ID and is tried
                // right away. The file is deleted only if its lifetime has already passed;
                // otherwise the Delete task waits for later runs.
                if (task.Action == FDBExamCacheAction.SendAndDelete)
                {
                    task.Action = FDBExamCacheAction.Delete;
                    AddCacheTask(task);
                    PerformTask(task, targetFolder, examLifeTimeAfterSendInDays);
                }
                else
                {
                    DeleteTask(task.ExamFileName);
                }
            }
        }
        /// <summary>
        /// Returns true only when the source was copied unchanged and moved to the target. Every
        /// failure is caught, reported through PerformTaskEvent and returned as false.
        /// </summary>
        private bool SendCacheFile(FDBCacheExamTask sendTask, string targetFolder)
        {
            string sourceFile;
            string targetFileName;
            string tempFileName;
            if (sendTask.Action == FDBExamCacheAction.Delete)
                return false;

            sourceFile = sendTask.ExamFileName;
            // Maps the cache path onto the target folder, case-insensitively. Example: cacheFolder
            // "C:\Cache", source "c:\cache\a\x.db", target "D:\DB" gives "D:\DB\a\x.db".
            targetFileName = Regex.Replace(sourceFile, Regex.Escape(cacheFolder), targetFolder, RegexOptions.IgnoreCase);
            tempFileName = targetFileName + ".tmp";

            try
            {
                PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(sendTask, 0d));
                if (File.Exists(tempFileName))
                    File.Delete(tempFileName);
                CancellationTokenSource cts = new CancellationTokenSource();
                DateTime sourceFileLastEditDate = new FileInfo(sourceFile).LastWriteTimeUtc;
                bool targetFileExists = File.Exists(targetFileName);

                // Polls each second. It cancels the copy if the source's write time moves, or if a
                // target that existed at the start disappears.
                Timer changeWatchTimer = new Timer(1000);
                changeWatchTimer.Start();
                changeWatchTimer.Elapsed += delegate
                {
                    DateTime curLastEditDate = new FileInfo(sourceFile).LastWriteTimeUtc;
                    if (curLastEditDate != sourceFileLastEditDate || (targetFileExists && !File.Exists(targetFileName)))
                        cts.Cancel();
                };

                bool successCopy = false;
                try
                {
                    try
                    {
                        using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (FileStream outputStream = new FileStream(tempFileName, FileMode.Create, FileAccess.ReadWrite))
                        {
                            // On cancel, CopyStreamTo throws OperationCanceledException, which the
                            // catch below turns into successCopy = false.
                            CopyStreamTo(sourceStream, outputStream, cancellationToken: cts.Token);
                            successCopy = true;
                        }
                    }
                    catch
                    {
                        successCopy = false;
                    }
                }
                finally
                {
                    changeWatchTimer.Stop();
                }

                try
                {

                    // Checks again after the copy, to catch a change made during the last second
                    // that the timer had not yet seen.
                    DateTime curFileDate = new FileInfo(sourceFile).LastWriteTimeUtc;
                    if (successCopy && curFileDate == sourceFileLastEditDate)
                    {
                        PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(sendTask, FDBCacheEventParam.BeforeUpdateFile));
                        bool conflictCopy = false;
                        string conflictCopyDetails = null;
                        long? oldSize = null;
                        try
                        {

                            // Conflict test: if History recorded the target's write time at our
                            // last send and the target is now more than one second newer, someone
                            // else edited it. Example: recorded 10:00:00.000 and current
                            // 10:00:00.800 gives an overwrite; current 10:05 gives a conflict
                            // copy. With no history, or a null recorded date, the target is
                            // overwritten.
                            if (File.Exists(targetFileName))
                            {
                                FDBCacheHistoryItem historyItem = GetLastHistoryItem(targetFileName);

                                FileInfo targetFi = new FileInfo(targetFileName);
                                DateTime targetFileLastEditDate = targetFi.LastWriteTimeUtc;
                                oldSize = targetFi.Length;

                                if (historyItem != null && (targetFileLastEditDate - historyItem.FileLastEditDate) > TimeSpan.FromSeconds(1))
                                {
                                    conflictCopy = true;
                                    conflictCopyDetails = string.Format("Last saved file date: {0:dd:MM:yyyy HH:mm:ss.fff}; Actual target file: {1:dd:MM:yyyy HH:mm:ss.fff} ({2} bytes)", historyItem.FileLastEditDate, targetFileLastEditDate, oldSize);
                                }

                                if (!conflictCopy)
                                    File.Delete(targetFileName);
                                else
                                {
                                    // Builds "name (text).conflict.ext" from the resource text,
                                    // then "(text 2)", "(text 3)" and so on until a free name is
                                    // found, so the other edit is never overwritten.
                                    string fileExt = Path.GetExtension(targetFileName);
                                    string fileNamePart = targetFileName.Replace(fileExt, "");
                                    targetFileName = fileNamePart + " (" + Properties.Resources.str_ConflictCopy + ").conflict" + fileExt;
                                    int index = 2;
                                    while (File.Exists(targetFileName))
                                        targetFileName = $"{fileNamePart} ({Properties.Resources.str_ConflictCopy} {index++}).conflict{fileExt}";
                                }
                            }
                            // Moves the finished temp file to the chosen name; the old target was
                            // deleted above unless a conflict name was picked.
                            File.Move(tempFileName, targetFileName);

                        }
                        finally
                        {
                            // These events fire even when the move throws; the exception then
                            // reaches the outer catch, which reports the error.
                            PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(sendTask, FDBCacheEventParam.AfterUpdateFile));
                            PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(sendTask, 100));
                        }

                        // The history row takes the moved file's current write time, which becomes
                        // the baseline for the next conflict test on this target path.
                        if (!conflictCopy)
                            AddToHistory(new FDBCacheHistoryItem(targetFileName, FDBCacheHistoryAction.Sent,
                                $"File size changed from {(oldSize != null ? oldSize.ToString() : "<none>")} to {new FileInfo(targetFileName).Length} bytes"));
                        else
                            AddToHistory(new FDBCacheHistoryItem(targetFileName, FDBCacheHistoryAction.ConflictCopy, conflictCopyDetails));

                        Log.Debug("File '" + sourceFile + "' successfuly copied.");
                        return true;
                    }
                    else
                    {
                        Log.Debug("File '" + sourceFile + "' was changed while copying.");
                        return false;
                    }
                }
                finally
                {
                    // Removes the temp file on every path, including a cancelled or changed copy.
                    if (File.Exists(tempFileName))
                        File.Delete(tempFileName);
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to copy file '" + sourceFile + "'." + Environment.NewLine + e.GetErrorDetails());
                PerformTaskEvent?.Invoke(new FDBCacheSyncInfo(sendTask, e));
                return false;
            }
        }
        /// <summary>
        /// Copies in 4096-byte chunks and reads inputStream.Length, so the input must be seekable.
        /// Cancellation is checked after each chunk is written, so at most one chunk is written
        /// after the cancel. onCopyData gets each chunk size with the total, then a final (total,
        /// total).
        /// </summary>
        private static void CopyStreamTo(Stream inputStream, Stream outputStream, CancellationToken? cancellationToken = default, Action<long, long> onCopyData = default)
        {
            long len = inputStream.Length;
            byte[] buf = new byte[4096];
            while (true)
            {
                int read = inputStream.Read(buf, 0, 4096);
                if (read == 0)
                    break;
                outputStream.Write(buf, 0, read);
                onCopyData?.Invoke(read, len);
                cancellationToken?.ThrowIfCancellationRequested();
            }
            onCopyData?.Invoke(len, len);
        }


        /// <summary>
        /// Static, so it reports progress and errors from every manager instance.
        /// </summary>
        public static event Action<FDBCacheSyncInfo> PerformTaskEvent;
        /// <summary>
        /// Returns true when a lock file younger than four minutes exists. An older lock counts as
        /// left over from a stopped run: it is deleted, and false is returned.
        /// </summary>
        private bool CheckLockFile()
        {
            string lockFileName = Path.Combine(cacheFolder, "cache.lock");
            if (File.Exists(lockFileName))
            {
                FileInfo fi = new FileInfo(lockFileName);
                if (DateTime.UtcNow - fi.LastWriteTimeUtc < TimeSpan.FromMinutes(4))
                    return true;
                else
                    File.Delete(lockFileName);
            }
            return false;
        }
        /// <summary>
        /// Deletes and recreates the file so its write time becomes now. CreateNew throws if the
        /// file reappears between the two steps.
        /// </summary>
        private void UpdateLockFile()
        {
            string lockFileName = Path.Combine(cacheFolder, "cache.lock");
            if (File.Exists(lockFileName))
                File.Delete(lockFileName);
            using (FileStream fs = new FileStream(lockFileName, FileMode.CreateNew, FileAccess.ReadWrite)) { }
        }
        /// <summary>
        /// Failures are only logged, so the finally block in PerformTasks still finishes and the
        /// run ends.
        /// </summary>
        private void Unlock()
        {
            try
            {
                string lockFileName = Path.Combine(cacheFolder, "cache.lock");
                if (File.Exists(lockFileName))
                    File.Delete(lockFileName);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to delete lock file.", ex);
            }
        }

        /// <summary>
        /// Closes the connection; methods that use it after this will fail.
        /// </summary>
        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }
    }
    /// <summary>
    /// Event payload. The progress constructor sets Param only for 0 (SyncStarted) and 100
    /// (SyncFinished); other values keep the enum default. The error constructor always sets
    /// SyncError.
    /// </summary>
    public class FDBCacheSyncInfo
    {
        public readonly FDBCacheExamTask Task;
        public readonly double Progress;
        public readonly Exception Error;
        public readonly FDBCacheEventParam Param;

        public FDBCacheSyncInfo(FDBCacheExamTask task, double progress)
        {
            Task = task;
            Progress = progress;
            if (progress == 0)
                Param = FDBCacheEventParam.SyncStarted;
            else if (progress == 100)
                Param = FDBCacheEventParam.SyncFinished;
        }
        public FDBCacheSyncInfo(FDBCacheExamTask task, Exception error)
        {
            Task = task;
            Error = error;
            Param = FDBCacheEventParam.SyncError;
        }
        public FDBCacheSyncInfo(FDBCacheExamTask task, FDBCacheEventParam param)
        {
            Task = task;
            Param = param;
        }
    }
    /// <summary>
    /// Value type: every copy carries its own Action, ID and TargetFolder. Each construction makes
    /// a new GUID ID. TargetFolder is never stored in the database and is set only while the task
    /// runs.
    /// </summary>
    public struct FDBCacheExamTask
    {
        public readonly string ExamFileName;
        public FDBExamCacheAction Action;
        public string ID;
        public string TargetFolder;

        public FDBCacheExamTask(string examFileName, FDBExamCacheAction action)
        {
            this.ExamFileName = examFileName;
            this.Action = action;
            this.ID = Guid.NewGuid().ToString();
            this.TargetFolder = string.Empty;
        }
    }
    #endregion
    #region FDBCacheSynchronizer
    /// <summary>
    /// Reading Application.Current.Dispatcher in a field initializer means an instance can be built
    /// only while a WPF Application exists.
    /// </summary>
    public class FDBCacheSynchronizer
    {
        internal static readonly ILog Log = LogManager.GetLogger(FDBCacheTaskManager.LoggerName);
        DispatcherTimer timer;
        Dispatcher dispatcher = Application.Current.Dispatcher;
        CancellationTokenSource cancellationTokenSource = null;
        public FDBCacheSynchronizer()
        {

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMinutes(1);
            timer.Tick += Timer_Tick;
        }


        private void Timer_Tick(object sender, EventArgs e)
        {
            StartSynchronization();

        }

        public static event Action<FDBCacheExamTask, double> TaskProgress;

        /// <summary>
        /// Settings load on the calling thread, while the work runs as a thread-pool task. A new
        /// task starts on every call even if one is still running. Each one makes fresh managers,
        /// so only the lock file keeps two runs from working on the same folder.
        /// </summary>
        public void StartSynchronization()
        {
            var settingsList = FDBCacheSettings.Load();
            cancellationTokenSource = new CancellationTokenSource();
            var task = new Task(() =>
            {
                foreach (var settings in settingsList)
                {
                    try
                    {
                        using (FDBCacheTaskManager cte = new FDBCacheTaskManager(settings.CacheFolder))
                        {
                            int deleteAfterDays = settings.DeleteAfterDays;
                            // -1 is kept, so nothing is deleted; values below -1 become 0, so
                            // files are deleted on the first run after sending. Example: -5 gives
                            // 0.
                            if (deleteAfterDays < -1)
                                deleteAfterDays = 0;
                            cte.PerformTasks(settings.ParentDBFolder, deleteAfterDays);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Errors are handled per folder, so a failing cache folder does not stop
                        // the remaining ones.
                        Log.Error("Error during sync cache '" + settings.CacheFolder + "'. " + Environment.NewLine + " " + exc.GetErrorDetails(3));
                    }
                }
            });
            task.Start();
        }





        /// <summary>
        /// Restarting the timer resets its one-minute interval before the immediate run.
        /// </summary>
        public void Start()
        {
            timer.Stop();
            timer.Start();
            StartSynchronization();
        }
        public void Stop()
        {
            timer.Stop();
            cancellationTokenSource?.Cancel();
        }
    }

    #endregion
    #region Util



    /// <summary>
    /// The public constructor stamps the current UTC time and reads the file's current write time
    /// if it exists; any error leaves that time null. The internal one rebuilds a stored row.
    /// </summary>
    public class FDBCacheHistoryItem
    {
        public readonly string FileName;
        public readonly DateTime EventDate;
        public readonly FDBCacheHistoryAction Action;
        public readonly DateTime? FileLastEditDate;
        public readonly string Details;

        public FDBCacheHistoryItem(string fileName, FDBCacheHistoryAction action, string details = null)
        {
            FileName = fileName;
            EventDate = DateTime.UtcNow;
            Action = action;

            try
            {
                if (File.Exists(fileName))
                    FileLastEditDate = new FileInfo(fileName).LastWriteTimeUtc;
            }
            catch { }

            Details = details;
        }
        internal FDBCacheHistoryItem(string fileName, FDBCacheHistoryAction action, DateTime eventDate, DateTime? fileLastEditDate, string details)
        {
            // Only items read back from the database carry a lower-cased name; new items keep the
            // name as given.
            FileName = fileName.ToLower();
            EventDate = eventDate;
            Action = action;
            FileLastEditDate = fileLastEditDate;
            Details = details;
        }
    }


    #endregion
}

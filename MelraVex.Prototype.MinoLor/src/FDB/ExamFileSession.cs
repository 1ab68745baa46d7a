/*
 * Wraps one exam file, a SQLite-backed container of named streams, in a session that opens the
 * storage on first use and closes it once no explicit opens and no open streams remain. Public
 * stream calls and OpenSession share one lock-guarded counter, so each OpenSession should be
 * paired with a CloseSession; Dispose zeroes the counter before its close check. On close in Auto
 * mode, the exam XML and patient streams are written if anything changed, then the storage is
 * disposed and Closed is raised. After a successful save, closing may also re-encrypt the file
 * with the connection's password and move a new exam's file and its .nslock file to a generated
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using MelraVex.Prototype.MinoLor.SQLiteFileStorage;
using MelraVex.Prototype.MinoLor;
using MelraVex.Prototype.MinoLor.Properties;
using MelraVex.Prototype.MinoLor.Common;

namespace MelraVex.Prototype.MinoLor.FDB
{
    public class ExamFileSession : IDisposable
    {
        /// <summary>
        /// Key of the exam's XML description inside the storage; ReadExamFromFile reads it, Save
        /// rewrites it, and the stream-info sync in Save skips it.
        /// </summary>
        public const string ExamInfoFileName = "ExamInfo.xml";
        /// <summary>
        /// Key prefixes built by GetStreamEntryKey; Save and SavePatientStreams use the patient
        /// prefix to tell patient streams from exam streams.
        /// </summary>
        public const string ExamDataFolder = "ExamData";
        public const string PatientDataFolder = "PatientData";

        /// <summary>
        /// OpenSession calls not yet matched by CloseSession; while above zero the session stays
        /// open. It is clamped at zero and reset by a forced close and by Dispose.
        /// </summary>
        private int explicitOpenSessionCount = 0;

        private object sessionLockObject = new object();
        /// <summary>
        /// Set for the duration of the close path, so a re-entrant call, such as the StreamClosed
        /// handler firing while a forced close shuts streams, returns at once.
        /// </summary>
        private bool closingSession = false;

        /// <summary>
        /// Auto makes closing the session call Save; the static ReadExamFromFile sets its temporary
        /// session to Manual so reading never writes.
        /// </summary>
        public ExamFileSessionSaveMode SaveMode { get; set; } = ExamFileSessionSaveMode.Auto;

        /// <summary>
        /// Null whenever the session is closed, which is exactly what SessionIsOpened tests.
        /// </summary>
        SQLiteFileStorage.SQLiteFileStorage examFileStorage;

        public Guid Guid { get { return exam.Guid; } }
        public NSExam Exam
        {
            get { return exam; }
            private set { exam = value; }
        }

        public string ExamFilePath
        {
            get { return examFilePath; }
            private set { examFilePath = value; }
        }

        /// <summary>
        /// Falls back to an empty string when no password is stored; this is the value
        /// OpenSessionInternal hands to Create or Open.
        /// </summary>
        public string Password { get { return exam.FDBInfo.Password ?? ""; } }

        public bool ReadOnly
        {
            get { return readOnly; }
            private set { readOnly = value; }
        }

        private NSExam exam;
        private string examFilePath;
        private bool readOnly;

        /// <summary>
        /// Wraps an exam already in memory without opening the storage; FDBInfo is created only
        /// when missing, taking the password from the exam's connection if there is one.
        /// </summary>
        public ExamFileSession(NSExam exam, string examFilePath, bool readOnly)
        {
            Exam = exam;
            if (exam.FDBInfo == null)
                exam.FDBInfo = new NSExamFDBInfo(exam, examFilePath, exam.Connection?.FDBPassword);
            this.readOnly = readOnly;
            ExamFilePath = examFilePath;
        }

        /// <summary>
        /// Loads the exam through a temporary read-only session and keeps that instance; any
        /// failure, including a null result, surfaces as ArgumentException with the cause as inner
        /// exception.
        /// </summary>
        public ExamFileSession(string examFilePath, string password = "", bool readOnly = false)
        {
            try
            {
                Exam = ReadExamFromFile(examFilePath, true , password);
                if (Exam == null)
                    throw new ArgumentException(Resources.str_ExamDataNotFoundInFile);
            }
            catch (Exception ex) {
                throw new ArgumentException(Resources.str_ExamDataNotFoundInFile, ex);
            }

            if (exam.FDBInfo == null)
                exam.FDBInfo = new NSExamFDBInfo(exam, examFilePath, exam.Connection?.FDBPassword);
            ExamFilePath = examFilePath;
            this.readOnly = readOnly;
        }


        public bool SessionIsOpened => examFileStorage != null;

        private void ThrowIfSessionClosed()
        {
            if (!SessionIsOpened)
                throw new Exception("Exam file's session is closed!");
        }

        /// <summary>
        /// Example: ("photo.jpg", true) gives "PatientData/photo.jpg"; an empty key yields the bare
        /// prefix "ExamData/" or "PatientData/".
        /// </summary>
        public static string GetStreamEntryKey(string streamKey, bool patientStream = false)
        {
            string pfx = patientStream ? PatientDataFolder : ExamDataFolder;
            return pfx + "/" + streamKey;
        }

        public bool StreamExists(string streamKey)
        {
            // Implicit open leaves the counter untouched, so the session stays open until a stream
            // close, CloseSession or Dispose runs the close check.
            OpenSessionInternal();
            return examFileStorage.StreamExists(streamKey);
        }

        public SQLiteFileStream OpenStream(string streamKey, bool readOnly = false)
        {
            OpenSessionInternal();
            // When the returned stream is closed, the handler below may close the whole session if
            // no OpenSession is outstanding.
            return examFileStorage.OpenStream(streamKey, readOnly);
        }

        public SQLiteFileStream CreateStream(string streamKey, bool throwExceptionIfExisits = true)
        {
            OpenSessionInternal();
            return examFileStorage.CreateStream(streamKey, throwExceptionIfExisits);
        }




        /// <summary>
        /// Subscribed in OpenSessionInternal; runs the close check without decrementing, so an
        /// implicitly opened session closes and auto-saves once no streams are open at that moment.
        /// </summary>
        private void ExamFileStorage_StreamClosed(SQLiteFileStorage.SQLiteFileStorage fileStorage, SQLiteFileStream closedStream)
        {

            CloseSessionIfRequested();
        }

        /// <summary>
        /// Any failure, including failing to open the storage, gives false rather than an
        /// exception.
        /// </summary>
        public bool DeleteStream(string streamKey)
        {
            try
            {
                OpenSessionInternal();
                examFileStorage.DeleteStream(streamKey);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set by every explicit OpenSession and never cleared; HasChanges compares edit dates with
        /// the file only when it is true.
        /// </summary>
        private bool ExamDataOpened = false;
        public void OpenSession()
        {
            OpenSessionInternal(true);
        }

        private void OpenSessionInternal(bool incrementExplicitOpenSessionCount = false)
        {
            lock (sessionLockObject)
            {
                if (incrementExplicitOpenSessionCount)
                {
                    explicitOpenSessionCount++;
                    ExamDataOpened = true;
                }

                // Counting before this check lets nested OpenSession calls merely increment on an
                // already open storage.
                if (SessionIsOpened) return;
            
                string fdbPath = Path.GetDirectoryName(ExamFilePath);
                if (!Directory.Exists(fdbPath)) Directory.CreateDirectory(fdbPath);
                // The folder watcher is locked only around creating or opening the file and
                // unlocked in finally even if that throws.
                FileDBFolderListener.LockChangesWatcher();
                try
                {

                    // A file is created only for a writable session of a new exam whose file does
                    // not exist yet; every other case opens the existing file, read-only if
                    // requested.
                    if (!readOnly && exam.IsNew && !File.Exists(ExamFilePath))
                        examFileStorage = SQLiteFileStorage.SQLiteFileStorage.Create(ExamFilePath, Password, false);
                    else
                        examFileStorage = SQLiteFileStorage.SQLiteFileStorage.Open(ExamFilePath, Password, readOnly);

                    examFileStorage.StreamClosed += ExamFileStorage_StreamClosed;
                }
                finally
                {
                    FileDBFolderListener.UnLockChangesWatcher();
                }

                // Copies the storage's password back, so Password reflects what the file actually
                // uses.
                exam.FDBInfo.Password = examFileStorage.Password;
            }
        }

        /// <summary>
        /// Undoes one OpenSession; force zeroes the counter and closes any streams still open
        /// instead of leaving the session open.
        /// </summary>
        public void CloseSession(bool force = false)
        {
            CloseSessionIfRequested(force, true);
        }

        /// <summary>
        /// The answer to the re-password question for this session: null means not asked yet, false
        /// stops it being asked again.
        /// </summary>
        private bool? needSaveExamWithNewPassword = null;
        /// <summary>
        /// Called with the file path, the file's password and the connection's password; no
        /// delegate or a null result counts as yes.
        /// </summary>
        public static FilePasswordChangedDelegate NeedSaveExamWithNewPasswordDelegate;
        /// <summary>
        /// Set after a Save that threw nothing; only then does closing attempt the password change
        /// and the rename of a new exam's file.
        /// </summary>
        private bool FileWasSaved = false;

        private void CloseSessionIfRequested(bool force = false, bool decrementExplicitOpenSessionCount = false)
        {
            // Tested before taking the lock, so a call made from inside the close path on the same
            // thread returns instead of running the close again.
            if (closingSession) return;

            lock (sessionLockObject)
            {
                if (decrementExplicitOpenSessionCount)
                {
                    explicitOpenSessionCount--;
                    if (force)
                        explicitOpenSessionCount = 0;
                    // Example: CloseSession with no matching OpenSession takes 0 to -1, clamped
                    // back to 0.
                    if (explicitOpenSessionCount < 0) explicitOpenSessionCount = 0;
                }

                if (explicitOpenSessionCount > 0 || (!SessionIsOpened)) return;

                closingSession = true;
                try
                {
                    // Without force, open streams keep the session open and the close is retried
                    // when a stream closes; with force, a copy of the streams is iterated so the
                    // collection may change during closing.
                    if (examFileStorage.OpenedStreams.Count > 0)
                    {
                        if (force)
                        {
                            List<Stream> sl = new List<Stream>(examFileStorage.OpenedStreams.Values);
                            foreach (SQLiteFileStream stream in sl)
                            {
                                stream.Close();
                                SQLiteFileStorage.SQLiteFileStorage.Log.Warn("Stream '" + stream.Key + "' of exam file '" + examFileStorage.FileName + "' closed forcedly on disposing file storage!");
                            }
                        }
                        else return;
                    }

                    try
                    {
                        // If Save throws, the finally still disposes the storage and raises
                        // Closed, but the exception then propagates and the password and rename
                        // step is skipped.
                        if (SaveMode == ExamFileSessionSaveMode.Auto)
                            Save();
                    }
                    finally
                    {
                        examFileStorage.Dispose();
                        examFileStorage = null;
                        // The cached file copy belongs to this open; clearing it makes HasChanges
                        // read the file again after the next open.
                        examFromFileCache = null;
                        if (Closed != null) Closed(this);
                    }
                    #region update SavedExam with actual password
                    // Runs after the storage is disposed, so ChangePassword and File.Move work on
                    // a closed file.
                    if (FileWasSaved && (exam.Connection != null))
                    {
                        try
                        {
                            FileDBFolderListener.LockChangesWatcher();
                            bool fileDateWasChanged = false;

                            // Example: file password "a", connection password "b", flag null: the
                            // delegate is asked once; on true the file is re-encrypted to "b" and
                            // FDBInfo updated, on false later closes skip the question.
                            if ((Password != exam.Connection?.FDBPassword) && (needSaveExamWithNewPassword != false))
                            {
                                if (!needSaveExamWithNewPassword.HasValue)
                                    needSaveExamWithNewPassword = NeedSaveExamWithNewPasswordDelegate?.Invoke(ExamFilePath, Password, exam.Connection?.FDBPassword) ?? true;
                                if (needSaveExamWithNewPassword == true)
                                {
                                    string newPassword = exam.Connection?.FDBPassword;
                                    if (SQLiteFileStorage.SQLiteFileStorage.ChangePassword(ExamFilePath, Password, newPassword))
                                    {
                                        exam.FDBInfo.Password = newPassword;

                                        fileDateWasChanged = true;
                                    }
                                }
                            }

                            //Move New exam file from temporary folder and rename it to new data
                            if (exam.IsNew)
                            {
                                // The comparison ignores case, so a path differing only in case
                                // causes no move.
                                string newPath = exam.GenerateFDBExamFileName(true);
                                if (!string.Equals(newPath, exam.FDBInfo.FileName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Taken from the old path before the move, so the lock file
                                    // can follow the data file.
                                    string oldLockFilePath = Path.ChangeExtension(exam.FDBInfo.FileName, ".nslock");
                                    try
                                    {
                                        // A failed move is swallowed; the path fields then keep
                                        // the old name.
                                        File.Move(exam.FDBInfo.FileName, newPath);
                                        ExamFilePath = newPath;
                                        exam.FDBInfo.FileName = newPath;
                                        fileDateWasChanged = true;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    //Move Lock file
                                    try
                                    {
                                        if (File.Exists(oldLockFilePath))
                                            File.Move(oldLockFilePath, Path.ChangeExtension(exam.FDBInfo.FileName, ".nslock"));
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                            // FDB info is written again only if the password or the file name
                            // actually changed.
                            if (fileDateWasChanged) SaveFDBInfo();
                        }
                        finally
                        {

                            FileDBFolderListener.UnLockChangesWatcher();
                        }
                    }
                    #endregion
                }
                finally
                {
                    // Cleared in every exit from the close path, including the early return while
                    // streams are open.
                    closingSession = false;
                }
            }
        }

        public event Action<ExamFileSession> Closed;

        /// <summary>
        /// Reads the exam XML from the open storage; a missing stream or any error other than a
        /// wrong password gives null, while InvalidPasswordException is rethrown.
        /// </summary>
        internal NSExam ReadExamFromFile(bool loadDetails = true)
        {
            if (examFileStorage.StreamExists(ExamInfoFileName))
                try
                {
                    using (SQLiteFileStream strExam = examFileStorage.OpenStream(ExamInfoFileName, true))
                    {
                        NSExam exam = NSObject.LoadFromXml<NSExam>(strExam, loadDetails);
                        // HasChanges compares these rounded dates with the in-memory exam's dates.
                        exam.LastEditDate = MinoLorCore.NSUtcDateTimeType.Round(exam.LastEditDate);
                        exam.Patient.LastEditDate = MinoLorCore.NSUtcDateTimeType.Round(exam.Patient.LastEditDate);

                        // Order matters: the next line builds the loaded exam's FDBInfo from
                        // Password, which this line has just set to the storage's password.
                        this.exam.FDBInfo.Password = examFileStorage.Password;
                        exam.FDBInfo = new NSExamFDBInfo(exam, ExamFilePath, Password);
                        return exam;
                    }
                }
                catch (InvalidPasswordException)
                {
                    throw;
                }
                catch (Exception)
                {
                    return null;
                }
            else return null;
        }

        /// <summary>
        /// The throwaway session is read-only and Manual, and its implicit open leaves the counter
        /// at zero, so disposing it closes the file without writing.
        /// </summary>
        public static NSExam ReadExamFromFile(string fileName, bool loadDetails, string password = null)
        {
            NSExam exam = new NSExam();
            exam.FDBInfo = new NSExamFDBInfo(exam, fileName, password);

            using (ExamFileSession session = new ExamFileSession(exam, fileName, true))
            {
                session.SaveMode = ExamFileSessionSaveMode.Manual;
                session.OpenSessionInternal();
                return session.ReadExamFromFile(loadDetails);
            }
        }

        private NSExam examFromFileCache;
        /// <summary>
        /// Read from the file at most once per open; HasChanges uses it as the baseline and Save
        /// replaces it with a copy of what it wrote.
        /// </summary>
        private NSExam ExamFromFileCache
        {
            get
            {
                if (examFromFileCache == null)
                    examFromFileCache = ReadExamFromFile(true);
                return examFromFileCache;
            }
        }

        private bool HasChanges
        {
            get
            {
                // True if the storage reports changes or, after an explicit OpenSession, the
                // exam's or patient's edit date differs from the file copy; a null file copy
                // compares unequal and counts as changed.
                return ((examFileStorage?.HasChanges ?? false) ||
                        (ExamDataOpened && ((ExamFromFileCache?.LastEditDate != Exam.LastEditDate) || (ExamFromFileCache?.Patient?.LastEditDate != Exam.Patient.LastEditDate))));
            }
        }

        /// <summary>
        /// Process-wide set of exam Guids for which Save does nothing.
        /// </summary>
        static HashSet<Guid> lockSaveDataExamGuids = new HashSet<Guid>();

        public static void LockSaveData(NSExam exam)
        {
            if (exam == null) return;
            if (lockSaveDataExamGuids.Contains(exam.Guid)) return;
            lockSaveDataExamGuids.Add(exam.Guid);
        }

        public static void UnLockSaveData(NSExam exam)
        {
            if (exam == null) return;
            if (!lockSaveDataExamGuids.Contains(exam.Guid)) return;
            lockSaveDataExamGuids.Remove(exam.Guid);
        }

        /// <summary>
        /// Expects a non-null exam, unlike the two methods above.
        /// </summary>
        public static bool CheckSaveDataLocked(NSExam exam)
        {
            return lockSaveDataExamGuids.Contains(exam.Guid);
        }

        private bool IsSaveDataLocked => CheckSaveDataLocked(exam);

        public void Save()
        {
            // The lock test comes first, so a locked exam returns silently even on a closed
            // session.
            if (IsSaveDataLocked) return; 
            ThrowIfSessionClosed();
            if (!HasChanges) return;
            try
            {
                FileDBFolderListener.LockChangesWatcher();
                bool saveErrorOccured = false;
                try
                {
                    // Writes the exam XML, then patient streams, then commits the storage; any
                    // failure is logged and rethrown.
                    using (SQLiteFileStream strExam = examFileStorage.OpenStream(ExamInfoFileName, false, true))
                    {
                        this.exam.SaveToXml(strExam);
                    }

                    //save patient streams
                    SavePatientStreams();
                    examFileStorage.Save();
                }
                catch (Exception ex)
                {
                    saveErrorOccured = true;
                    MinoLorCore.Log.Error($"Error while saving exam '{exam}' occured", ex);
                    throw ex;
                }
                finally
                {
                    // Set only when all three writes succeeded; closing relies on it.
                    if (!saveErrorOccured) FileWasSaved = true;
                }

                // Taken after the storage commit, so it reflects the written file.
                exam.FDBInfo.FileLastEditDate = File.GetLastWriteTimeUtc(ExamFilePath);
                SaveFDBInfo();

                #region повторить информацию по потокам текущего исследования в связанном объекте
                // Copies length and edit date from saved exam streams into the exam's list and
                // drops entries with no saved stream; errors here are swallowed so Save still
                // succeeds. Example: list A (length 10) and B, file holds only A with length 12: A
                // becomes 12, B is dropped, SaveStreamsInfo runs.
                try
                {
                    if (exam.Connection != null)
                    {
                        var slist = examFileStorage.GetSavedStreamInfoList();
                        var sd = new Dictionary<string, SQLiteStreamInfo>();
                        var exstreams = new List<NSStreamInfo>();

                        // An empty key yields "PatientData/", the prefix of every patient stream.
                        string patientStreamKeyPrefix = GetStreamEntryKey("", true);

                        foreach (var si in slist)
                        {
                            if (si.StreamKey == ExamInfoFileName) continue;
                            if (si.StreamKey.StartsWith(patientStreamKeyPrefix)) continue; //patient streams are skipped
                            sd.Add(si.StreamKey, si);
                        }

                        bool exStreamListWasChanged = false;
                        foreach (var si in exam.Streams)
                        {
                            SQLiteStreamInfo sqlSi;
                            if (!sd.TryGetValue(si.StreamKey, out sqlSi)) continue;


                            if (si.StreamLength != sqlSi.Length)
                            {
                                si.StreamLength = sqlSi.Length;
                                si.LastEditDate = sqlSi.LastEditDate;
                                exStreamListWasChanged = true;
                            }
                            exstreams.Add(si);
                        }
                        if (exstreams.Count != exam.Streams.Count)
                            exStreamListWasChanged = true;

                        if (exStreamListWasChanged)
                        {
                            exam.Streams.Clear();
                            exam.Streams.AddRange(exstreams);
                            exam.SaveStreamsInfo();
                        }
                    }
                }
                catch
                {

                }
                #endregion

                // Round-trips the saved exam through XML as the new baseline, so the edit-date
                // comparison in HasChanges finds no difference until the next edit.
                using (MemoryStream examDataCacheStream = new MemoryStream())
                {
                    Exam.SaveToXml(examDataCacheStream);
                    examDataCacheStream.Seek(0, SeekOrigin.Begin);
                    examFromFileCache = NSExam.LoadFromXml(examDataCacheStream);
                }
            }
            finally
            {
                FileDBFolderListener.UnLockChangesWatcher();
            }
        }

        private void SaveFDBInfo()
        {
            exam.SaveFDBInfo();
        }

        private void SavePatientStreams()
        {
            // Baseline from the last read or save; when null, every patient stream is written.
            var filePtStreams = examFromFileCache?.Patient;

            var patientStreamKeysInDB = new HashSet<string>();
            string patientFolder = GetStreamEntryKey("", true);


            foreach (var patientStreamInfo in exam.Patient.Streams)
            {
                patientStreamKeysInDB.Add(patientStreamInfo.StreamKey);

                // The photo is skipped when depersonalizing, but its key was already recorded, so
                // a copy already in the file survives the cleanup below.
                if ((exam.Connection?.DepersonalizeExamFile ?? false) && (patientStreamInfo.StreamKey == "patient.photo.key.jpg")) continue;

                NSStreamInfo patientStreamInfoInExamFile = filePtStreams?.Streams?.FirstOrDefault(si => si.StreamKey == patientStreamInfo.StreamKey);

                // An equal edit date means the file already holds this version.
                if (patientStreamInfoInExamFile?.LastEditDate == patientStreamInfo.LastEditDate)
                {
                    continue;
                }

                using (var strDest = examFileStorage.OpenStream(patientFolder + patientStreamInfo.StreamKey, false, true))
                {
                    using (var strSrc = exam.Patient.GetStream(patientStreamInfo.StreamKey, true))
                    {
                        // Truncating first means a shorter source leaves no old bytes behind.
                        strDest.SetLength(0);
                        strSrc.CopyTo(strDest);
                    }
                }
            }

            // Deletes patient streams in the file whose key the patient no longer lists.
            var namesInFile = examFileStorage.GetStreamNames();
            foreach (var nameInFile in namesInFile)
            {
                if (!nameInFile.StartsWith(patientFolder)) continue;

                var nameWithoutPrefix = nameInFile.Replace(patientFolder, "");
                if (patientStreamKeysInDB.Contains(nameWithoutPrefix)) continue;

                examFileStorage.DeleteStream(nameInFile);

            }
        }

        public void Dispose()
        {
            // Zeroing the counter keeps unmatched OpenSession calls from blocking the close; open
            // streams still block it, since force is false.
            explicitOpenSessionCount = 0;
            CloseSessionIfRequested();
        }
    }
}

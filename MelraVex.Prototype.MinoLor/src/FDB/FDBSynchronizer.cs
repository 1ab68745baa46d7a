/*
 * Keeps the exam database of an FDB connection in step with the .nsexam files and subfolders under
 * its local data folder. A folder listener raises FilesChanged when files are created, deleted or
 * renamed, and for edits only when no open exam session holds the file, unless the static lock
 * counter is above zero. Synchronize, called separately, snapshots the database's exams and diffs
 * them against the files on disk. It then deletes exams whose files vanished, reads new or changed
 * files into exams and patients, and mirrors folders as cards. Synchronize and Dispose serialize
 * on one lock object.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using MelraVex.Prototype.MinoLor.SQLiteFileStorage;
using log4net;

namespace MelraVex.Prototype.MinoLor.FDB
{
    /// <summary>
    /// Owns one folder listener for the connection's data folder. Synchronize and Dispose both take
    /// lockObject, so a disposal waits for a running synchronization, and later calls to
    /// Synchronize return at once.
    /// </summary>
    public class FDBSynchronizer : IDisposable
    {
        public const string LoggerName = "FDB";
        internal static readonly ILog Log = LogManager.GetLogger(LoggerName);

        #region Private Vars

        private MinoLorCore connection;
        private FileDBFolderListener changeWatcher;
        private object lockObject = new object();
        /// <summary>
        /// Folder paths that EnsureCardPathExist consults to skip card creation.
        /// SynchronizeChangedExamData replaces it with an empty set at the start of every batch.
        /// </summary>
        private HashSet<string> existingCardPathsCache = new HashSet<string>();
        /// <summary>
        /// Passwords that have opened an exam file. They are kept for the life of this instance and
        /// tried on every later file after its stored password and the connection password, so one
        /// successful password also serves files read afterwards.
        /// </summary>
        private HashSet<string> SuccessPasswordsCache = new HashSet<string>();
        /// <summary>
        /// Static, so the first context captured by SyncContext is shared by every synchronizer in
        /// the process.
        /// </summary>
        private static SynchronizationContext syncContext = null;
        /// <summary>
        /// Static counter shared by all instances. While it is above zero, OnExamFilesChanged drops
        /// every event, and dropped events are not replayed when it returns to zero.
        /// </summary>
        private static int FilesChangedLockCount = 0;

        #endregion

        #region Public Props and Methods

        public MinoLorCore Connection
        {
            get => connection;
            private set => connection = value;
        }

        #endregion

        #region .Ctor and Init

        /// <summary>
        /// Only FDB connections are accepted; any other provider throws NotSupportedException
        /// before a listener is created. The listener watches the local data folder for ".nsexam"
        /// files and reports through OnExamFilesChanged and OnFileWatcherError. It also receives
        /// SyncContext, so constructing the first synchronizer resolves and caches that context.
        /// </summary>
        public FDBSynchronizer(MinoLorCore connection)
        {
            if (connection.ProviderType != DBProviderType.FDB) throw new NotSupportedException($"FDBSynchronizer does not support {connection.ProviderType} database type!");

            Connection = connection;
            changeWatcher = new FileDBFolderListener(connection.GetLocalDataPath(), ".nsexam", OnExamFilesChanged, OnFileWatcherError, SyncContext);
            changeWatcher.PrepareLastDateTimeFunc = MinoLorCore.NSUtcDateTimeType.Round;
        }

        /// <summary>
        /// Resolves the context once and caches it. It takes the calling thread's context if there
        /// is one, otherwise the context seen inside a call made through the WPF application
        /// dispatcher, otherwise one reached by creating a Windows Forms control and invoking
        /// through it. Later reads return the cached value, even when they come from another
        /// thread.
        /// </summary>
        internal static SynchronizationContext SyncContext
        {
            get
            {
                if (syncContext != null) return syncContext;
                if (SynchronizationContext.Current != null)
                {
                    syncContext = SynchronizationContext.Current;
                }
                else
                {
                    //зачернитесь тут, если у вас не WPF или не Windows Forms
                    var uiDispatcher = System.Windows.Application.Current?.Dispatcher;
                    if (uiDispatcher != null)
                    {
                        // Dispatcher.Invoke runs the lambda on the dispatcher's thread and blocks
                        // until it finishes, so syncContext is set before the getter returns.
                        uiDispatcher.Invoke(() => syncContext = SynchronizationContext.Current);
                    }
                    else
                    {
                        // Without a WPF application, a Windows Forms control is created so that
                        // Invoke has a window handle to marshal through. The lambda then reads the
                        // context that is current on the thread running it.
                        var control = new Control();
                        control.CreateControl();
                        control.Invoke(new Action(() => syncContext = SynchronizationContext.Current));
                    }
                }
                return syncContext;
            }
        }

        /// <summary>
        /// Calls nest: two Lock calls need two Unlock calls before events pass again.
        /// </summary>
        public static void LockFilesChangedEvent()
        {
            FilesChangedLockCount++;
        }

        /// <summary>
        /// Unlocking at zero does nothing, so the counter never goes below zero.
        /// </summary>
        public static void UnlockFilesChangedEvent()
        {
            if (FilesChangedLockCount == 0) return;
            FilesChangedLockCount--;
        }

        /// <summary>
        /// Raised without arguments, so handlers learn only that something under the data folder
        /// changed or that the listener failed.
        /// </summary>
        public event System.Action FilesChanged;

        #endregion

        #region Change watcher event handlers

        /// <summary>
        /// Created, deleted and renamed events are forwarded at once. A Changed event is forwarded
        /// only when an exam file manager exists and no active session's exam file path starts with
        /// the changed path, both compared in lower case. For example, an edit to C:\Data\a.nsexam
        /// while a session holds c:\data\a.nsexam is not forwarded.
        /// </summary>
        private void OnExamFilesChanged(FileSystemEventArgs e)
        {
            if (FilesChangedLockCount > 0) return;
            if (e.ChangeType != WatcherChangeTypes.Changed)
            {
                FilesChanged?.Invoke();
                return;
            }

            if (connection.ExamFileManager != null)
            {
                var sessions = connection.ExamFileManager.ActiveSessions.Values;
                var pathLower = e.FullPath.ToLowerInvariant();
                if (!sessions.Any(s => s.ExamFilePath.ToLowerInvariant().StartsWith(pathLower)))
                {
                    FilesChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Listener errors are forwarded as ordinary change notifications, so subscribers cannot
        /// tell an error from a change.
        /// </summary>
        private void OnFileWatcherError(ErrorEventArgs e)
        {
            FilesChanged?.Invoke();
        }
        #endregion

        #region Synchronize

        /// <summary>
        /// Holds one projected exam row of the snapshot. The array layout follows the Select in
        /// LoadSnapshot: 0 exam id, 1 exam Guid, 2 global Guid from the FDB info, 3 file name, 4
        /// file edit date, 5 patient id, 6 parent card id, 7 to 9 first, middle and last name, 10
        /// exam date, 11 password. Index 6 is read only by LoadSnapshot's card filter.
        /// </summary>
        internal class ExamSnapshotItem
        {
            internal readonly int ExamId;
            internal readonly Guid ExamGuid;
            internal readonly Guid ExamGuidInFile;
            internal readonly string ExamFileName;
            internal readonly DateTime FileLastEditDate;
            internal readonly int PatientId;
            internal readonly DateTime ExamDate;
            internal readonly string PatientFIO;
            internal readonly string Password = string.Empty;

            internal ExamSnapshotItem(object[] data)
            {
                // A null in any value-typed column makes its unboxing cast throw; LoadSnapshot
                // catches that and skips the row.
                ExamId = (int) data[0];
                ExamGuid = (Guid) data[1];
                ExamGuidInFile = (Guid) data[2];
                ExamFileName = data[3] as string;
                FileLastEditDate = (DateTime)data[4];
                PatientId = (int) data[5];
                PatientFIO = NSPatient.GenerateFIO(data[7] as string, data[8] as string, data[9] as string);
                ExamDate = (DateTime)data[10];
                // The `as string` cast yields null for a missing password, replacing the
                // empty-string initializer. The per-file password list later turns null into an
                // empty string.
                Password = data[11] as string;
            }

            /// <summary>
            /// Used as the ObjectDescription of the deletion history item, in the form "FIO - local
            /// date and time".
            /// </summary>
            internal string ExamDescription => $"{PatientFIO} - {ExamDate.ToLocalTime()}";
        }

        /// <summary>
        /// Database view of the exams in scope for one synchronization, built entirely in the
        /// constructor. SnapshotDict and FileLastEditDateDict share the same keys, the exam file
        /// name in lower case. The second is passed to the listener's FindChanges as the last known
        /// file dates. The first lets deletion and update find the exam row for a file.
        /// </summary>
        internal class ExamSnapshot
        {
            private MinoLorCore connection;

            internal MinoLorCore Connection
            {
                get => connection;
            }

            internal NSCard RootCard;
            internal bool Recursive;
            internal Dictionary<string, ExamSnapshotItem> SnapshotDict = new Dictionary<string, ExamSnapshotItem>();
            internal Dictionary<string, DateTime> FileLastEditDateDict = new Dictionary<string, DateTime>();
            /// <summary>
            /// LoadSnapshot overwrites this; true means the history table already had rows when the
            /// snapshot was taken.
            /// </summary>
            internal bool CacheInitialized = true;

            public ExamSnapshot(MinoLorCore connection, NSCard rootCard, bool recursive,
                CancellationToken? cancellationToken)
            {
                this.connection = connection;
                RootCard = rootCard;
                Recursive = recursive;
                LoadSnapshot(cancellationToken);
            }

            /// <summary>
            /// Walks the cards depth-first, running one query per card, and returns the root (when
            /// asked) followed by each child and its subtree. Id 0 stands for the top level, whose
            /// cards have no parent. Example: root 5 with children 7 and 8, and 9 under 7, gives
            /// [5, 7, 9, 8] if the query lists 7 before 8.
            /// </summary>
            private List<int> GetInnerCardIdList(ISession session, int rootCardId, bool includeRoot)
            {
                var ids = new List<int>();
                if (includeRoot) ids.Add(rootCardId);
                var qi = session.QueryOver<NSCard>();
                if (rootCardId == 0) qi = qi.Where(card => card.ParentCard == null);
                else qi = qi.Where(card => card.ParentCard.Id == rootCardId);
                var childCardIds = qi.Select(card => card.Id).List<int>();
                foreach (var childCardId in childCardIds)
                    ids.AddRange(GetInnerCardIdList(session, childCardId, true));

                return ids;
            }

            private List<int> GetChildren(Dictionary<int, HashSet<int>> cardTree, int parentId)
            {
                var children = new List<int>();
                HashSet<int> childrenSet;
                cardTree.TryGetValue(parentId, out childrenSet);
                if (childrenSet != null)
                {
                    foreach (var child in childrenSet)
                    {
                        children.Add(child);
                        children.AddRange(GetChildren(cardTree, child));
                    }
                }

                return children;
            }

            /// <summary>
            /// Non-recursive scope takes exams directly in RootCard, or exams with no parent card
            /// when RootCard is null. Recursive scope with a card takes exams in that card or any
            /// card below it. Recursive scope without a card applies no filter and takes every
            /// exam. Both joins are QueryOver's default inner joins, so exams lacking FDB info or a
            /// patient are not loaded.
            /// </summary>
            private void LoadSnapshot(CancellationToken? cancellationToken)
            {
                using (var stub = connection.GetSession())
                {
                    var session = stub.Session;
                    NSExamFDBInfo fdbInfo = null;
                    NSPatient patient = null;
                    HashSet<int> innerCards = null;

                    var query = session.QueryOver<NSExam>()
                        .JoinAlias(e => e.FDBInfo, () => fdbInfo)
                        .JoinAlias(e => e.Patient, () => patient);
                    if (!Recursive)
                    {
                        if (RootCard == null) query.Where(exam => exam.ParentCard == null);
                        else
                        {
                            var parentCardId = RootCard.Id;
                            query.Where(exam => exam.ParentCard.Id == parentCardId);
                        }
                    }
                    else if (RootCard != null)
                    {
                        var ids = GetInnerCardIdList(session, RootCard?.Id ?? 0, true);
                        // Under 300 ids the card filter becomes an SQL IN clause. At 300 or more,
                        // the ids go into innerCards and rows are filtered in memory below, which
                        // keeps the query's parameter list short.
                        if (ids.Count < 300)
                            query.Where(Restrictions.In("ParentCard.Id", ids.ToArray()));
                        else innerCards = new HashSet<int>(ids);
                    }

                    // The projection order fixes the array layout read by ExamSnapshotItem and by
                    // the card filter's item[6].
                    var data = query.Select(e => e.Id, e => e.Guid, e => fdbInfo.GlobalGuid, e => fdbInfo.FileName, e => fdbInfo.FileLastEditDate,
                        e => patient.Id, e => e.ParentCard.Id, e => patient.FirstName, e => patient.MiddleName, e => patient.LastName,
                        e => e.ExamDate, e => fdbInfo.Password)
                        .List<object[]>();
                    foreach (var item in data)
                    {
                        try
                        {
                            // Only the in-memory path sets innerCards. A row with no parent card
                            // id is tested as card 0.
                            if (innerCards != null)
                            {
                                int itemCardId = 0;
                                if (item[6] != null) itemCardId = (int)item[6];
                                if (!innerCards.Contains(itemCardId)) continue;
                            }
                            var snapshotItem = new ExamSnapshotItem(item);
                            var key = snapshotItem.ExamFileName.ToLowerInvariant();
                            // Dictionary.Add throws on a second row with the same lower-case file
                            // name, and the empty catch below skips that row, so the first row for
                            // a file wins. Rows with a null file name or uncastable values are
                            // skipped the same way.
                            SnapshotDict.Add(key, snapshotItem);
                            FileLastEditDateDict.Add(key, snapshotItem.FileLastEditDate);
                            cancellationToken?.ThrowIfCancellationRequested();
                        }
                        catch { }
                    }

                    //Если в таблице NSHistory нет записей, то значит база только-только создана и мы сейчас в состоянии инициализации кэша. 
                    CacheInitialized = session.QueryOver<NSHistoryItem>().RowCount() > 0;
                }
            }
        }

        /// <summary>
        /// Holds the result of comparing disk folders with card rows: cards whose folders are gone,
        /// and folder paths that have no card.
        /// </summary>
        internal class CardsChangeInfo
        {
            internal List<NSCard> CardsToDelete = new List<NSCard>();
            internal List<string> NewCardPaths = new List<string>();
        }

        /// <summary>
        /// Serialized by lockObject. The steps run in order: snapshot the database, find file
        /// changes, and return early if nothing may or needs to be applied. Then vanished exams are
        /// deleted, new and changed files are read, and cards are synced to folders. Progress goes
        /// to progressHandler on a 0 to 100 scale. fileBadPasswordFunc is asked when no known
        /// password opens a file.
        /// </summary>
        public void Synchronize(NSCard card, bool recursive, CancellationToken? cancellationToken = null,
            Action<double, string> progressHandler = null,
            Func<string, FDBSynchronizationBadPasswordAction> fileBadPasswordFunc = null)
        {
            lock (lockObject)
            {
                // A null listener means Dispose has run, so synchronization does nothing.
                if (changeWatcher == null) return;
                if (card != null && !MinoLorCore.AreEqual(card.Connection, connection))
                    throw new ArgumentException(
                        "FDB Synchronization error. Card's connection must be the same as connection of FDB Synchronizer!");

                var examSnapshot = new ExamSnapshot(connection, card, recursive, cancellationToken);
                var lastModifiedFiles = examSnapshot.FileLastEditDateDict;

                cancellationToken?.ThrowIfCancellationRequested();

                // Sets the folder to scan: the card's path under the data folder, or the data
                // folder itself when no card is given.
                var cardPath = Path.Combine(changeWatcher.FolderPath, card?.GetCardPath() ?? string.Empty);
                Dictionary<string, DateTime> newFiles = new Dictionary<string, DateTime>();
                Dictionary<string, DateTime> changedFiles = new Dictionary<string, DateTime>();
                HashSet<string> deletedFiles = new HashSet<string>();

                // Here the connection's own database file is the only tracked file. It counts as
                // changed unless its UTC write time equals the date stored under its lower-case
                // path in the snapshot. When the file is missing or unchanged, the method returns
                // without touching cards.
                if (connection.IsNSExamConnection)
                {
                    var sb = new ConnectionStringBuilder(connection.ConnectionString);
                    var dbPath = sb.DatabaseName;

                    if (!File.Exists(dbPath)) return;

                    var curDatabaseDate = File.GetLastWriteTimeUtc(dbPath);
                    DateTime lastDbDate; 
                    if (lastModifiedFiles.TryGetValue(dbPath.ToLowerInvariant(), out lastDbDate) && curDatabaseDate == lastDbDate)
                        return;

                    changedFiles.Add(dbPath, curDatabaseDate);
                }
                else
                {
                    // Each callback replaces the matching empty collection with the listener's
                    // result; a callback that is never invoked leaves its collection empty. The
                    // listener is asked not to raise watcher events for what this scan finds.
                    changeWatcher.FindChanges(cardPath, lastModifiedFiles, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly, triggerFileWatcherEvents: false,
                        foundNewFiles: _newFiles => { newFiles = _newFiles; },
                        foundChangedFiles: _changedFiles => { changedFiles = _changedFiles; },
                        foundDeletedFiles: _deletedFiles => { deletedFiles = _deletedFiles; });
                }

                // Whenever the connection has an active session, this returns before any write,
                // including the card sync.
                if (connection.GetActiveSession() != null) return; //Проверено, что сразу после последнего сохранения список файлов в таблице истории соответствует содержимому БД.

                // When no file changed, only the folder and card structure is reconciled.
                if (deletedFiles.Count + changedFiles.Count + newFiles.Count == 0)
                {
                    SyncCardChanges();
                    return;
                }

                Log.Debug($"{deletedFiles.Count} deleted files, {changedFiles.Count} changed and {newFiles.Count} new files detected");
                // Union of changed and new file keys; a file reported as both counts once.
                var changedOrNewFiles = new HashSet<string>(changedFiles.Keys);
                foreach (var newFile in newFiles.Keys) changedOrNewFiles.Add(newFile);

                // Each deletion weighs 0.2 and each update weighs 1, and the weights are
                // normalized to sum to 1. The total is never zero here because the early return
                // above handles the all-zero case. Example: 10 deleted and 4 new or changed files
                // give 2 and 4, so deletion fills 0 to 33.3 and updating fills 33.3 to 100.
                var deleteWeight = deletedFiles.Count * 0.2;
                var updateWeight = changedOrNewFiles.Count * 1d;
                var totalWeight = deleteWeight + updateWeight;
                deleteWeight /= totalWeight;
                updateWeight /= totalWeight;
                var progress = 0d;
                // The current user's name is swapped for the sync user while changes are written,
                // so history items created here carry that name. The finally block restores it
                // even after cancellation or errors.
                var origUser = connection.CurrentUser.Username;
                try
                {
                    connection.CurrentUser.Username = NSUser.FileSyncUser;

                    // When the history table was empty at snapshot time, a logon history item is
                    // written first. The same CacheInitialized value is later passed to
                    // SaveExamData as the ModifiedByNSSync flag.
                    if (!examSnapshot.CacheInitialized)
                        connection.AddToHistory(new NSHistoryItem(null, connection.CurrentUser, NSHistoryEventType.UserLogon));

                    if (deletedFiles.Count > 0)
                    {
                        // SynchronizeDelete reports 100 once, at its end, so this progress jumps
                        // straight to deleteWeight times 100.
                        SynchronizeDelete(examSnapshot, deletedFiles, cancellationToken, (deleteProgress, deletedExamCount) =>
                        {
                            progress = deleteProgress * deleteWeight;
                            progressHandler?.Invoke(progress,
                                string.Format(Properties.Resources.str_FDBSyncDeleteMessage, deletedExamCount,
                                    deletedFiles.Count));
                        });
                    }

                    if (changedOrNewFiles.Count > 0)
                    {
                        // Captured once so that each update report adds to the progress deletion
                        // left behind instead of compounding.
                        var startUpdateProgress = progress;
                        SynchronizeChangedExamData(examSnapshot, changedOrNewFiles, fileBadPasswordFunc, cancellationToken,
                            (updateProgress, updatedExamCount) =>
                            {
                                progress = startUpdateProgress + updateProgress * updateWeight;
                                progressHandler?.Invoke(progress,
                                    string.Format(Properties.Resources.str_FDBSyncUpdateMessage, updatedExamCount,
                                        changedOrNewFiles.Count));
                            });
                    }

                    SyncCardChanges();
                    // Final report at 100 with an empty message.
                    progressHandler?.Invoke(100, "");
                }
                finally
                {
                    connection.CurrentUser.Username = origUser;
                }
            }
        }

        #endregion

        #region DeleteOutdatedLockFiles

        /// <summary>
        /// Рекурсивно удаляет из папки все устаревшие .nsLock файлы
        /// </summary>
        public void DeleteOutdatedLockFiles(string folder = null)
        {
            // Every failure is swallowed, from the folder scan down to single deletes. The method
            // therefore never throws, and files it could not delete stay in place.
            try
            {
                var rootFolder = folder ?? connection.GetLocalDataPath();
                if (!Directory.Exists(rootFolder)) return;

                var files = Directory.GetFiles(rootFolder, "*", SearchOption.AllDirectories);

                var existingFiles = new HashSet<string>();
                foreach (var file in files)
                {
                    try
                    {
                        var fi = new FileInfo(file);
                        // The extension is compared case-insensitively, so ".nsLock" and ".NSLOCK"
                        // both match.
                        if (string.Equals(Path.GetExtension(fi.FullName), ".nslock", StringComparison.OrdinalIgnoreCase))
                            existingFiles.Add(fi.FullName);
                    }
                    catch (Exception) { }
                }
                //Удаляем все неиспользуемые файлы блокировки на обнаруженных экземплярах 
                foreach (var filePath in existingFiles)
                {
                    // The connection is asked for the lock entry of each file. Only files for
                    // which it returns null are deleted; files that still have an entry stay.
                    var clockEntry = connection.GetLockObject(filePath, false);
                    if (clockEntry == null)
                    {
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region Card changes synchronization

        /// <summary>
        /// Matches every subfolder of the data folder against every card row. Cards that a patient
        /// refers to, and all their ancestors, are protected: they are never deleted, and their
        /// paths are left out of the known set. Other cards are deleted when their folder is
        /// missing. Folders whose lower-case path matches no remaining card become new card paths.
        /// </summary>
        private CardsChangeInfo GetCardsInfo()
        {
            var cardsInfo = new CardsChangeInfo();
            // Keys are lower-case full paths used for comparison. Values keep the on-disk
            // spelling, which is what new cards are created from.
            var newCardPaths = new Dictionary<string, string>();
            //Сканируем папки на изменения структуры
            var baseDir = new DirectoryInfo(changeWatcher.FolderPath);
            var dirs = baseDir.GetDirectories("*", SearchOption.AllDirectories);
            if (dirs != null)
                foreach (var dir in dirs)
                    newCardPaths.Add(dir.FullName.ToLowerInvariant(), dir.FullName);

            using (var stub = connection.GetSession())
            {
                var session = stub.Session;
                NSCard cardAlias = null;
                
                // Finds the cards that at least one patient names as its parent card, using an
                // EXISTS subquery on NSPatient.
                var existingCardAliasIdsWithExams = 
                    session.QueryOver<NSCard>(() => cardAlias)
                        .WithSubquery.WhereExists(QueryOver.Of<NSPatient>()
                            .Where(p => p.ParentCard != null && p.ParentCard.Id == cardAlias.Id)
                            .Select(p => p.Id))
                        .List();

                var parentIdsWithExamsInChild = new HashSet<int>();
                foreach (var item in existingCardAliasIdsWithExams)
                {
                    var curCard = item;
                    // Walks from each such card up to the root. Meeting an id already in the set
                    // stops the walk, because that card's ancestors were added when it was first
                    // reached. Example: cards 3 and 4 sit under 2, which sits under 1; starting
                    // from 3 adds 3, 2 and 1, then starting from 4 adds 4 and stops at 2.
                    while (curCard != null)
                    {
                        if (!parentIdsWithExamsInChild.Contains(curCard.Id))
                            parentIdsWithExamsInChild.Add(curCard.Id);
                        else break; //если по id карты уже добавлн ПРЕДЫДУЩИЙ ПАРЕНТ в хэшсет, то закругляемся дальше циклиться можно
                        curCard = curCard.ParentCard;
                    }
                }

                var existingCardsInDB = session.QueryOver<NSCard>().List();

                //Cохраняем старые пути в списке, чтоьы не дублировать запросы
                var existingPathListInDB = new HashSet<string>();
                foreach (var item in existingCardsInDB)
                {
                    // Protected cards are skipped here, so a folder at a protected card's path is
                    // also listed as new. EnsureCardPathExist then finds the existing card by name
                    // rather than inserting another.
                    if (parentIdsWithExamsInChild.Contains(item.Id)) continue;
                    var itemPathInsensitive =
                        Path.Combine(changeWatcher.FolderPath, item.GetCardPath()).ToLowerInvariant();
                    existingPathListInDB.Add(itemPathInsensitive);
                    //Такой папки может физически не существовать
                    if (!newCardPaths.ContainsKey(itemPathInsensitive))
                        cardsInfo.CardsToDelete.Add(item);
                }

                //ищем новые пути в списке папок на диске. По оставщемуся в списке существующих путей БД и списку по диску, будем понимать какие пути к карточкам новые 
                foreach (var itemKey in newCardPaths.Keys)
                    if (!existingPathListInDB.Contains(itemKey))
                        cardsInfo.NewCardPaths.Add(newCardPaths[itemKey]);
            }
            return cardsInfo;
        }

        /// <summary>
        /// Deletes card rows for missing folders, then creates cards for new folders, each step in
        /// its own stateless session and transaction.
        /// </summary>
        private void SyncCardChanges()
        {
            var cardsInfo = GetCardsInfo();
            //Если есть папки, которых больше нет на диске, то нужно посчитать и удалить их карточки и то, что с ними связано.
            if (cardsInfo.CardsToDelete.Count > 0)
            {
                using (var stat = connection.SessionFactory.OpenStatelessSession())
                {
                    using (var cmd = stat.Connection.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA foreign_keys = OFF;";
                        cmd.ExecuteNonQuery();
                    }

                    var tr = stat.BeginTransaction();
                    var trashbinParamName = "trashbin";

                    // Cards are first flagged with Trashbin so the deletes below can select them
                    // with one subquery instead of an id list. That subquery takes every card
                    // whose flag is true.
                    foreach(var existingCard in cardsInfo.CardsToDelete)
                        stat.CreateQuery($"update NSCard card set card.Trashbin = :{trashbinParamName} where card.Id = :id")
                            .SetParameter(trashbinParamName, true)
                            .SetParameter("id", existingCard.Id).ExecuteUpdate();

                    var selectDeleteCardsIdSubquery = $"select c.Id from NSCard c where c.Trashbin = :{trashbinParamName}";

                    // Deletes the rows of the named table whose Card is a flagged card; the table
                    // name is spliced into the HQL text.
                    Func<string, int> delete = tableName =>
                        stat.CreateQuery($"delete from {tableName} o where o.Card.Id in ({selectDeleteCardsIdSubquery})")
                            .SetParameter(trashbinParamName, true).ExecuteUpdate();

                    //Все ниже перечисленное - это попытка больше не использоватьт ON DELETE CASCADE во всех FK. При этом, по-хорошему это должно быть 
                    // в ВСЕХ таблицах, к которым идут ссылки CardId, а последующими изменениями пользователей или улучшениями этот список может расширяться.
                    delete("NSCardParameter");
                    delete("NSCardStreamInfo");
                    stat.CreateQuery($"delete from NSObjectTagLink t where (t.ObjectId in ({selectDeleteCardsIdSubquery})) and t.ObjectType = :objectType")
                        .SetParameter(trashbinParamName, true)
                        .SetParameter("objectType", NSObjectType.Card)
                            .ExecuteUpdate();
                    // Cards are deleted last, after the parameters, stream infos and tag links
                    // that reference them.
                    stat.CreateQuery($"delete from NSCard c where c.Trashbin = :{trashbinParamName}")
                        .SetParameter(trashbinParamName, true).ExecuteUpdate();

                    tr.Commit();

                    using (var cmd = stat.Connection.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA foreign_keys = ON;";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            //Если есть новые папки на диске, то в них может быть обнаружевашиеся exam-файлы, для которых нужно создать карточку в БД(в изменившихся файлах тоже может попасться совсем новая папка, надо зачекать заранее)
            if (cardsInfo.NewCardPaths.Count > 0)
            {
                // Each new folder path is turned into its chain of cards. Missing ancestors are
                // created too, and existing ones are reused through a case-insensitive name match.
                using (var session = connection.SessionFactory.OpenStatelessSession())
                {
                    var tr = session.BeginTransaction();
                    //Мы создаем карточки по пути, но для создания не по пути, а "с нуля" так и надо, потому что мы создаем котоначало только без карточек.
                    foreach (var path in cardsInfo.NewCardPaths)
                    {
                        EnsureCardPathExist(path, true, session);
                    }
                    tr.Commit();
                }
            }
        }

        #endregion

        #region Service methods
        /// <summary>
        /// Removes the exams of vanished files and any patient left with no exams, writes deletion
        /// history for both, then deletes those patients' stream files. All row changes run in one
        /// transaction, with foreign key checks turned off around it as in SyncCardChanges.
        /// Progress is reported once, at the end, as 100 together with the number of exams plus
        /// patients removed.
        /// </summary>
        private void SynchronizeDelete(ExamSnapshot examSnapshot, HashSet<string> deletedFiles, CancellationToken? cancellationToken, Action<double, int> deleteProgress)
        {
            if (deletedFiles.Count == 0)
            {
                deleteProgress?.Invoke(100, 0);
                return;
            }

            Log.Debug($"Deleting of {deletedFiles.Count} exams started");
            // Maps each patient id to its FIO, one entry per patient. The FIO later becomes the
            // description of that patient's deletion history item.
            var deletedPatientIds = new Dictionary<int, string>();
            var deletedExams = new List<ExamSnapshotItem>();

            foreach (var file in deletedFiles)
            {
                if (!examSnapshot.SnapshotDict.TryGetValue(file, out var examSnapshotItem)) return;
                deletedExams.Add(examSnapshotItem);
                var patientId = examSnapshotItem.PatientId;
                if (!deletedPatientIds.ContainsKey(patientId))
                    deletedPatientIds.Add(patientId, examSnapshotItem.PatientFIO);
            }

            using (var stat = connection.SessionFactory.OpenStatelessSession())
            {
                using (var cmd = stat.Connection.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA foreign_keys = OFF;";
                    cmd.ExecuteNonQuery();
                }

                var tr = stat.BeginTransaction();
                var trashbinParamName = "trashbin";

                foreach (var deletedExam in deletedExams)
                    stat.CreateQuery($"update NSExam exam set exam.Trashbin = :{trashbinParamName} where exam.Id = :id")
                        .SetParameter(trashbinParamName, true)
                        .SetParameter("id", deletedExam.ExamId).ExecuteUpdate();

                var selectDeleteExamsIdSubquery = $"select e.Id from NSExam e where e.Trashbin = :{trashbinParamName}";
                // A patient is flagged only when it has at least one flagged exam and no unflagged
                // one, that is, when every exam it has is being deleted. Example: a patient with
                // exams A and B who loses only A's file keeps B and is not flagged.
                stat.CreateQuery($"update NSPatient p set p.Trashbin = :{trashbinParamName} where " 
                    + $"EXISTS (select e.Id from NSExam e where e.Trashbin = :{trashbinParamName} and e.Patient.Id = p.Id) and "
                    + $"NOT EXISTS (select e.Id from NSExam e where e.Trashbin != :{trashbinParamName} and e.Patient.Id = p.Id)")
                    .SetParameter(trashbinParamName, true).ExecuteUpdate();

                // The id and Guid of every flagged patient are read before the rows are deleted,
                // because history items and stream file names need them afterwards.
                var emptyExamPatientsData = stat.QueryOver<NSPatient>()
                    .Where(p => p.Trashbin).Select(p => p.Id, p => p.Guid).List<object[]>();

                Func<string, int> delete = tableName =>
                    stat.CreateQuery($"delete from {tableName} o where o.Exam.Id in ({selectDeleteExamsIdSubquery})")
                        .SetParameter(trashbinParamName, true).ExecuteUpdate();

                //Все ниже перечисленное - это попытка больше не использоватьт ON DELETE CASCADE во всех FK. При этом, по-хорошему это должно быть 
                // в ВСЕХ таблицах, к которым идут ссылки ExamId, а последующими изменениями пользователей или улучшениями этот список может расширяться.
                delete("NSExamParameter");
                delete("NSExamStatItem");
                delete("NSExamStreamInfo");
                delete("NSExamFDBInfo");
                stat.CreateQuery($"delete from NSObjectTagLink t where (t.ObjectId in ({selectDeleteExamsIdSubquery})) and t.ObjectType = :objectType")
                    .SetParameter(trashbinParamName, true)
                    .SetParameter("objectType", NSObjectType.Exam)
                        .ExecuteUpdate();
                // Exams are deleted only after all the rows that reference them.
                stat.CreateQuery($"delete from NSExam e where e.Trashbin = :{trashbinParamName}")
                    .SetParameter(trashbinParamName, true).ExecuteUpdate();

                // The exam rows are gone by now, so transient NSExam objects rebuilt from the
                // snapshot carry the id, Guid and file info into the history items.
                foreach (var deletedExam in deletedExams)
                {
                    var exam = new NSExam();
                    exam.Id = deletedExam.ExamId;
                    exam.Guid = deletedExam.ExamGuid;
                    exam.FDBInfo = new NSExamFDBInfo(exam, deletedExam.ExamFileName, deletedExam.Password);
                    var historyItem = new NSHistoryItem(exam, connection.CurrentUser, NSHistoryEventType.ObjectDeleted)
                    { ObjectDescription = deletedExam.ExamDescription };
                    stat.Insert(historyItem);
                    MinoLorCore.NotifyHistoryChanged(connection, historyItem);
                }

                var selectDeletePatientsIdSubquery = $"select p.Id from NSPatient p where p.Trashbin = :{trashbinParamName}";
                delete = tableName =>
                    stat.CreateQuery($"delete from {tableName} o where o.Patient.Id in ({selectDeletePatientsIdSubquery})")
                        .SetParameter(trashbinParamName, true).ExecuteUpdate();
                
                //Все ниже перечисленное - это попытка больше не использоватьт ON DELETE CASCADE во всех FK. При этом, по-хорошему это должно быть 
                // в ВСЕХ таблицах, к которым идут ссылки PatientId, а последующими изменениями пользователей или улучшениями этот список может расширяться.
                delete("NSPatientParameter");
                delete("NSPatientStatItem");
                delete("NSPatientStreamInfo");
                stat.CreateQuery($"delete from NSObjectTagLink t where (t.ObjectId in ({selectDeletePatientsIdSubquery})) and t.ObjectType = :objectType")
                .SetParameter(trashbinParamName, true)
                .SetParameter("objectType", NSObjectType.Patient)
                    .ExecuteUpdate();

                stat.CreateQuery($"delete from NSPatient p where p.Trashbin = :{trashbinParamName}")
                        .SetParameter(trashbinParamName, true).ExecuteUpdate();

                var deletedPatientGuids = new HashSet<Guid>();
                foreach (var item in emptyExamPatientsData)
                {
                    var patient = new NSPatient();
                    patient.Id = (int)item[0];
                    patient.Guid = (Guid)item[1];
                    deletedPatientGuids.Add(patient.Guid);
                    // A flagged patient that is not in deletedPatientIds gets a null description.
                    deletedPatientIds.TryGetValue(patient.Id, out var patientDescription);
                    var historyItem = new NSHistoryItem(patient, connection.CurrentUser, NSHistoryEventType.ObjectDeleted)
                    { ObjectDescription = patientDescription };
                    stat.Insert(historyItem);
                    MinoLorCore.NotifyHistoryChanged(connection, historyItem);
                }

                tr.Commit();

                using (var cmd = stat.Connection.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA foreign_keys = ON;";
                    cmd.ExecuteNonQuery();
                }

                var dataDir = connection.GetLocalDataPath();
                // Stream files live in an NSData folder beside the path GetFDBPathForDir returns.
                // They are named with the patient Guid followed by an underscore. Each deleted
                // patient's files are removed, and failures are ignored.
                var streamsDir = Path.Combine(Path.GetDirectoryName(MinoLorCore.GetFDBPathForDir(dataDir)), "NSData");
                if (Directory.Exists(streamsDir))
                {
                    foreach (var patientGuid in deletedPatientGuids)
                    {
                        var streams = Directory.EnumerateFiles(streamsDir, patientGuid + "_*");
                        foreach (var filePath in streams)
                        {
                            try
                            {
                                File.Delete(filePath);
                            }
                            catch { }
                        }
                    }
                }

                deleteProgress?.Invoke(100, deletedExams.Count + emptyExamPatientsData.Count);
            }

            Log.Debug($"Deleting of {deletedFiles.Count} exams finished");
        }

        /// <summary>
        /// Reads each changed or new file in turn and reports progress per file. A SkipAll answer
        /// lasts for this batch only. Files skipped for lack of a working password are passed to
        /// SynchronizeDelete in the finally block, so their exams leave the database even when the
        /// loop ends early through cancellation.
        /// </summary>
        private void SynchronizeChangedExamData(ExamSnapshot examSnapshot, HashSet<string> changedFiles,
            Func<string, FDBSynchronizationBadPasswordAction> fileBadPasswordFunc,
            CancellationToken? cancellationToken = null, Action<double, int> updateProgress = null)
        {
            skipAllBadPasswords = false;

            Log.Debug($"Updating/creating of {changedFiles.Count} exams started");

            Action<double> nestedProgress = null;
            int updateCounter = 1;
            if (updateProgress != null)
            {
                var changedExamCount = changedFiles.Count;
                // Maps one file's 0 to 100 progress onto the batch, using the 1-based index of the
                // current file. Example: with 4 files, the third file at 50 gives 50 * 3 / 4 =
                // 37.5, and at 100 it gives 75.
                nestedProgress = childProgress => { updateProgress(childProgress * updateCounter / changedExamCount, updateCounter); };
            }

            // A fresh set for each batch.
            existingCardPathsCache = new HashSet<string>();
            var skippedFiles = new HashSet<string>();
            try
            {
                foreach (var file in changedFiles)
                {
                    SynchronizeChangedExamData(examSnapshot, file, fileBadPasswordFunc, fileName => skippedFiles.Add(fileName), cancellationToken, nestedProgress);
                    updateCounter++;
                    cancellationToken?.ThrowIfCancellationRequested();
                }
            }
            finally
            {
                SynchronizeDelete(examSnapshot, skippedFiles, null, null);
            }

            Log.Debug($"Updating/creating finished");
        }

        /// <summary>
        /// Returns the deepest card for a file's folder, or for a folder itself when isDirPath is
        /// true, creating missing cards level by level. The data folder prefix is removed
        /// case-insensitively, with Regex.Escape keeping its backslashes literal, and the remainder
        /// is split on both kinds of slash. Example: data folder D:\Exams and file
        /// D:\Exams\Clinic\Ward2\x.nsexam give the parts Clinic and Ward2. A file directly in the
        /// data folder yields no parts and a null card.
        /// </summary>
        private NSCard EnsureCardPathExist(string fileName, bool isDirPath, IStatelessSession session)
        {
            var dir = isDirPath ? fileName : Path.GetDirectoryName(fileName);
            if (existingCardPathsCache.Contains(dir)) return null;
            var path = System.Text.RegularExpressions.Regex.Replace(dir, System.Text.RegularExpressions.Regex.Escape(connection.GetLocalDataPath()), "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var pathParts = new List<string>(path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries));
            if (pathParts.Count == 0)
                return null;

            var parentCard = (NSCard) null;
            foreach (var cardName in pathParts)
            {
                var criterion = new Conjunction();
                if (parentCard == null)
                    criterion.Add<NSCard>(c => c.ParentCard == null);
                else criterion.Add<NSCard>(c => c.ParentCard.Id == parentCard.Id);
                // InsensitiveLike matches the card name without regard to case. SingleOrDefault
                // throws when more than one sibling matches.
                criterion.Add(Restrictions.InsensitiveLike(Projections.Property<NSCard>(c => c.CardName), cardName));
                var existingCard = session.QueryOver<NSCard>().Where(criterion).SingleOrDefault();
                if (existingCard == null)
                {
                    existingCard = new NSCard(connection, cardName, parentCard);
                    session.Insert(existingCard);
                }
                parentCard = existingCard;
            }
            return parentCard;
        }

        //Узнаем, был ли уже высещен запрос пароля для файла в этот момент синхронизации
        private bool skipAllBadPasswords = false;

        /// <summary>
        /// Reads one exam file and applies it in a single stateless transaction: card chain,
        /// patient if newer, exam, then any patient left without exams. Cancellation is rethrown,
        /// and other errors are logged with the file's changes left uncommitted. Progress always
        /// ends at 100 through the finally block.
        /// </summary>
        private void SynchronizeChangedExamData(ExamSnapshot examSnapshot, string changedFile,
            Func<string, FDBSynchronizationBadPasswordAction> fileBadPasswordFunc,
            Action<string> fileWithBadPasswordSkipped,
            CancellationToken? cancellationToken = null,
            Action<double> updateProgress = null)
        {
            // A missing snapshot entry marks the file as a new exam.
            examSnapshot.SnapshotDict.TryGetValue(changedFile, out var existingExamInfo);
            using (var session = connection.SessionFactory.OpenStatelessSession())
            {
                try
                {
                    var isNewExam = existingExamInfo == null;
                    var transaction = session.BeginTransaction();

                    // Cards inserted here belong to this file's transaction.
                    NSCard examCardOwner = EnsureCardPathExist(changedFile, false, session);
                    NSExam incomingExam = null;

                    // Builds the password candidates without duplicates, with null treated as
                    // empty. They are, in order: the exam's stored password (or the connection
                    // password for a new file), the connection password, then every cached
                    // password that has worked before.
                    var passwords = new HashSet<string>();
                    Action<string> addPswd = pswd =>
                    {
                        if (pswd == null) pswd = string.Empty;
                        if (!passwords.Contains(pswd)) passwords.Add(pswd);
                    };
                    addPswd(existingExamInfo?.Password ?? Connection.FDBPassword);
                    addPswd(Connection.FDBPassword);
                    foreach (var pswd in SuccessPasswordsCache) addPswd(pswd);

                    // Reversed into a stack so that Pop returns the candidates in the set's
                    // enumeration order. Example: stored "a", connection "b" and cache {"a", "c"}
                    // give a set of three, which are tried one after another.
                    var passwordsStack = new Stack<string>(passwords.Reverse());
                    var password = passwordsStack.Pop();
                    while (true)
                    {
                        try
                        {
                            incomingExam = ExamFileSession.ReadExamFromFile(changedFile, false, password);
                            break;
                        }
                        catch (SQLiteFileStorage.InvalidPasswordException)
                        {
                            //Пробуем другие пароли
                            if (passwordsStack.Count > 0) password = passwordsStack.Pop();
                            else
                            {
                                // When the candidates are used up, the file is skipped without
                                // asking if SkipAll was chosen earlier in the batch or no callback
                                // was given. Otherwise the callback decides. Cancel aborts the
                                // whole synchronization, and SkipAll skips this file and later
                                // ones. TryAgain retries with the given password and asks again if
                                // that fails too. Any other answer skips.
                                var shouldSkip = false;
                                if (skipAllBadPasswords || fileBadPasswordFunc == null)
                                    shouldSkip = true;
                                else
                                {
                                    var action = fileBadPasswordFunc(changedFile);
                                    if (action.Action == FDBSyncBadPasswordActionEnum.Cancel)
                                        throw new OperationCanceledException(); //пользователь решил отменить операцию синхронизации
                                    if (action.Action == FDBSyncBadPasswordActionEnum.SkipAll)
                                    {
                                        skipAllBadPasswords = true;
                                        shouldSkip = true;
                                    }
                                    else if (action.Action == FDBSyncBadPasswordActionEnum.TryAgain)
                                    {
                                        password = action.Password;
                                    }
                                    else shouldSkip = true;
                                }

                                if (shouldSkip)
                                {
                                    // The skipped file is reported back so the batch can delete
                                    // its exam; the return still runs the finally block.
                                    fileWithBadPasswordSkipped?.Invoke(changedFile);
                                    return;
                                }
                            }
                        }
                    }

                    if (incomingExam == null) return; //на всякий случай, вроде сюда не должно попасть
                    // The password actually stored in the file is cached for later files and saved
                    // on the exam below.
                    password = incomingExam.FDBInfo?.Password;
                    if (password != null && !SuccessPasswordsCache.Contains(password)) SuccessPasswordsCache.Add(password);


                    // Patients are matched across files by Guid. A new patient is placed in the
                    // card of the file's folder.
                    var patient = connection.GetObject<NSPatient>(incomingExam.Patient.Guid);
                    if (patient == null)
                        patient = new NSPatient(connection, examCardOwner);

                    // The patient is rewritten only when it is new or the file's copy has a later
                    // edit date. Otherwise the local patient stays as it is and only the exam
                    // changes.
                    if (patient.IsNew || incomingExam.Patient.LastEditDate > patient.LastEditDate)
                    {
                        var dataDir = connection.GetLocalDataPath();
                        var streamsDir = Path.Combine(Path.GetDirectoryName(MinoLorCore.GetFDBPathForDir(dataDir)), "NSData");
                        //Удаляем прежние файлы таких стримов
                        foreach(var prevStream in patient.Streams)
                        {
                            // The patient's old stream files are deleted, and the list is cleared,
                            // before the incoming data is copied in.
                            var prevFilePath = Path.Combine(streamsDir, MinoLorCore.GetStreamFileName(patient, prevStream.StreamKey));
                            if (File.Exists(prevFilePath))
                                File.Delete(prevFilePath);
                        }
                        patient.streams.Clear();

                        // The incoming patient is given the local patient's current parent card
                        // Guid before its data is copied over. The local patient then takes the
                        // incoming Guid.
                        incomingExam.Patient.SyncParentCardGuid = patient.ParentCard?.Guid;
                        incomingExam.Patient.CopySyncDataTo(patient);
                        patient.Guid = incomingExam.Patient.Guid;

                        if (patient.Streams.Count > 0 && !Directory.Exists(streamsDir)) Directory.CreateDirectory(streamsDir);
                        // Copies each patient stream out of the exam file into NSData, under the
                        // name GetStreamFileName gives for this patient and key, opening the file
                        // with the same password that read the exam.
                        using (var fileStorage = SQLiteFileStorage.SQLiteFileStorage.Open(changedFile, password, true))
                            foreach (var stream in patient.Streams)
                            {
                                var streamEntryKey = ExamFileSession.GetStreamEntryKey(stream.StreamKey, true);
                                var outputFileName = Path.Combine(streamsDir,
                                    MinoLorCore.GetStreamFileName(patient, stream.StreamKey));
                                using (var inputStream = fileStorage.OpenStream(streamEntryKey, true, false))
                                using (var outputStream = File.OpenWrite(outputFileName))
                                    inputStream.CopyTo(outputStream);
                            }

                        SavePatientData(session, patient);
                        // Marks half of this file's progress once the patient is stored.
                        updateProgress?.Invoke(50);
                    }

                    cancellationToken?.ThrowIfCancellationRequested();

                    NSExam exam = null;
                    NSPatient orphanPatient = null;
                    // A new exam takes the file's Guid unless the database already holds an exam
                    // with that Guid. In that case it gets a fresh Guid, which is also stored as
                    // the FDB info's local Guid.
                    if (isNewExam)
                    {
                        exam = new NSExam(patient, examCardOwner);
                        exam.Guid = incomingExam.Guid;
                        exam.FDBInfo = new NSExamFDBInfo(exam, changedFile, password);
                        var curExam = connection.GetLightObjectByGuid(incomingExam.Guid, NSObjectTypeFilter.Exam);
                        if (curExam != null)
                        {
                            exam.Guid = Guid.NewGuid();
                            exam.FDBInfo.LocalGuid = exam.Guid;
                        }
                    }
                    else
                    {
                        // An existing exam follows the file to its current folder's card and
                        // records a differing file Guid as its global Guid. When the file names
                        // another patient, the exam switches to that patient, and the old one is
                        // kept for the orphan check below.
                        exam = connection.GetObject<NSExam>(existingExamInfo.ExamId);
                        exam.ParentCard = examCardOwner;
                        if (exam.Guid != incomingExam.Guid)
                            exam.FDBInfo.GlobalGuid = incomingExam.Guid;

                        if (exam.Patient.Guid != patient.Guid)
                        {
                            orphanPatient = exam.Patient;
                            exam.Patient = patient;
                        }
                    }

                    // The file's UTC write time becomes the stored edit date, which later
                    // snapshots hand to the listener to decide whether the file has changed again.
                    exam.FDBInfo.FileLastEditDate = File.GetLastWriteTimeUtc(changedFile);
                    exam.FDBInfo.Password = password;
                    incomingExam.SyncParentCardGuid = examCardOwner?.Guid;
                    incomingExam.CopySyncDataTo(exam);

                    SaveExamData(session, exam, examSnapshot.CacheInitialized);

                    //Сирота-пациент удалился? Нужно это отразить в истории
                    if (orphanPatient != null &&
                        session.QueryOver<NSExam>().Where(e => e.Patient.Id == orphanPatient.Id).RowCount() == 0)
                    {
                        // The count above runs inside the open transaction, so it already sees the
                        // exam moved to the new patient. The old patient is removed with its
                        // parameter, stat item and stream info rows, and its deletion is written
                        // to history.
                        DoDeletePatientData(session, orphanPatient);
                        session.Delete(orphanPatient);
                        var deleteHistoryItem = new NSHistoryItem(orphanPatient, connection.CurrentUser, NSHistoryEventType.ObjectDeleted);
                        session.Insert(deleteHistoryItem);
                        MinoLorCore.NotifyHistoryChanged(connection, deleteHistoryItem);
                    }

                    transaction.Commit();
                    updateProgress?.Invoke(100);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation has to reach the batch loop, so it is not logged and swallowed
                    // like other errors.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other error ends this file only. Its transaction is not committed, and
                    // the batch continues with the next file.
                    Log.Error("Error during updating exam from file '" + changedFile + "' occured: " + ex.GetErrorDetails(3, true));
                }
                finally
                {
                    updateProgress?.Invoke(100);
                }
            }

            
        }

        
        /// <summary>
        /// Writes an exam and its FDB info, then replaces its parameters, stat items and stream
        /// infos. An Id of 0 means a new exam. For an existing exam, the old child rows are deleted
        /// first, and every item is then reinserted from the in-memory lists. The history item is
        /// tagged with the file name.
        /// </summary>
        private void SaveExamData(IStatelessSession session, NSExam exam, bool markAsModifiedExternal)
        {
            var isNew = exam.Id == 0;
            exam.ModifiedByNSSync = markAsModifiedExternal;
            if (isNew)
            {
                session.Insert(exam);
                session.Insert(exam.FDBInfo);
            }
            else
            {
                session.Update(exam);
                session.Update(exam.FDBInfo);
                session.CreateQuery("delete from NSExamParameter where ExamId = :objectId").SetParameter("objectId", exam.Id).ExecuteUpdate();
                session.CreateQuery("delete from NSExamStatItem where ExamId = :objectId").SetParameter("objectId", exam.Id).ExecuteUpdate();
                session.CreateQuery("delete from NSExamStreamInfo where ExamId = :objectId").SetParameter("objectId", exam.Id).ExecuteUpdate();
            }
            foreach (var param in exam.parameters)
                session.Insert(new NSExamParameter(exam, param));
            foreach (var param in exam.statItems)
                session.Insert(new NSExamStatItem(exam, param));
            foreach (var stream in exam.streams)
                session.Insert(new NSExamStreamInfo(exam, stream));

            var historyItem = new NSHistoryItem(exam, connection.CurrentUser, isNew ? NSHistoryEventType.ObjectCreated : NSHistoryEventType.ObjectModified) { Tag = exam.FDBInfo?.FileName };
            session.Insert(historyItem);
            MinoLorCore.NotifyHistoryChanged(connection, historyItem);

            if (isNew) Log.Debug("Exam '" + exam.ToString() + "' created");
            else Log.Debug("Exam data updated (" + exam.ToString() + ")");
        }

        /// <summary>
        /// Clears the patient's parameter, stat item and stream info rows by patient id, leaving
        /// the patient row itself.
        /// </summary>
        private void DoDeletePatientData(IStatelessSession session, NSPatient patient)
        {
            session.CreateQuery("delete from NSPatientParameter where PatientId = :objectId").SetParameter("objectId", patient.Id).ExecuteUpdate();
            session.CreateQuery("delete from NSPatientStatItem where PatientId = :objectId").SetParameter("objectId", patient.Id).ExecuteUpdate();
            session.CreateQuery("delete from NSPatientStreamInfo where PatientId = :objectId").SetParameter("objectId", patient.Id).ExecuteUpdate();
        }

        /// <summary>
        /// Follows the same insert-or-replace pattern as SaveExamData. Id 0 inserts; otherwise the
        /// row is updated and its child rows are deleted and rebuilt from the in-memory lists. A
        /// created or modified history item follows.
        /// </summary>
        private void SavePatientData(IStatelessSession session, NSPatient patient)
        {
            var isNew = patient.Id == 0;
            if (isNew)
                session.Insert(patient);
            else
            {
                session.Update(patient);
                DoDeletePatientData(session, patient);
            }
            foreach (var param in patient.parameters)
                session.Insert(new NSPatientParameter(patient, param));
            foreach (var param in patient.statItems)
                session.Insert(new NSPatientStatItem(patient, param));
            foreach (var stream in patient.streams)
                session.Insert(new NSPatientStreamInfo(patient, stream));
            var historyItem = new NSHistoryItem(patient, connection.CurrentUser,
                isNew ? NSHistoryEventType.ObjectCreated : NSHistoryEventType.ObjectModified);
            session.Insert(historyItem);
            MinoLorCore.NotifyHistoryChanged(connection, historyItem);

            if (isNew) Log.Debug("Patient '" + patient.FIO + "' created");
            else Log.Debug("Patient data updated (" + patient.FIO + ")");
        }

        #endregion

        private bool disposing = false;
        /// <summary>
        /// Taking lockObject makes Dispose wait for a running Synchronize, and clearing the
        /// listener makes later Synchronize calls return at once. The disposing flag turns a nested
        /// call during this disposal into a no-op. It is cleared afterwards, so a later Dispose
        /// runs again but finds no listener.
        /// </summary>
        public void Dispose()
        {
            if (disposing) return;
            disposing = true;
            try
            {
                lock (lockObject)
                {
                    changeWatcher?.Dispose();
                    changeWatcher = null;
                }
            }
            finally
            {
                disposing = false;
            }
        }
        
    }
}

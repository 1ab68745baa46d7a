using System;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Тип БД (провайдер); в строке подключения задается по имени.
    /// </summary>
    public enum DBProviderType
    {
        SQLite,
        MySQL,
        MsSQL,
        MDB,
        FDB
    }

    /// <summary>
    /// Thrown when the current user lacks the rights for an operation.
    /// </summary>
    public class DBNotEnoughRightsException : Exception
    {
        public DBNotEnoughRightsException(string message) : base(message) { }
    }
}

namespace MelraVex.Prototype.MinoLor.FDB
{
    /// <summary>
    /// Choice after a wrong exam file password during synchronization.
    /// </summary>
    public enum FDBSyncBadPasswordActionEnum
    {
        TryAgain,
        SkipAll,
        Cancel
    }

    /// <summary>
    /// Queued cache task (stored as its number in cache.info).
    /// </summary>
    public enum FDBExamCacheAction
    {
        Send,
        SendAndDelete,
        Delete
    }

    /// <summary>
    /// Cache history entry kind (stored as its number in cache.info).
    /// </summary>
    public enum FDBCacheHistoryAction
    {
        Sent,
        ConflictCopy
    }

    /// <summary>
    /// Stage reported by FDBCacheTaskManager.PerformTaskEvent.
    /// </summary>
    public enum FDBCacheEventParam
    {
        SyncStarted,
        SyncFinished,
        SyncError,
        BeforeUpdateFile,
        AfterUpdateFile
    }
}

/*
 * Keeps streams in SQLite as one row per stream in _Streams, with the content split into rows in
 * _Chunks keyed by stream key and chunk index. Edits go to a schema attached as "tmp" through
 * WriteChunkToTemp and UpdateStreamInfoInTemp, and StreamExists looks in tmp before main. A save
 * moves tmp into the main database in steps: UpdateStreamChangedChunksFromTemp,
 * SyncStreamInfoFromTemp, UpdateStreamDeletedChunksFromTemp and ClearChangesInTemp. The trim step
 * measures against main's _Streams sizes, so it needs stream info copied first. The per-connection
 * table temp._StreamsInfo holds save locks, which those steps filter out when useLocks is set;
 * triggers keep chunk rows in line with stream size.
 */
namespace MelraVex.Prototype.MinoLor.SQLiteFileStorage.ConnectionExtensions
{
    using System;
    using System.IO;
    using System.Data;
    using System.Data.SQLite;    
    /// <summary>
    /// Extension methods on SQLiteConnection. Each creates and disposes its own SQLiteCommand, and
    /// none opens or closes the connection, so the caller must pass an open connection with the
    /// needed schemas already attached.
    /// </summary>
    internal static class SQLiteFileStorageConnectionExtensions
    {
        #region File System Creating

        /// <summary>
        /// Создание таблицы "_Streams" в БД dbName, если её ещё нет
        /// </summary>
        internal static void CreateStreamsTable(this SQLiteConnection connection, string dbName)
        {
            // dbName is inserted into the SQL as text, not as a parameter, so it must be the name
            // of an attached schema such as main or tmp.
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // IF NOT EXISTS on both statements lets this run again on an existing schema
                // without error. The primary key allows one row per stream key, which the INSERT
                // OR IGNORE statements below rely on.
                string sql = $@"CREATE TABLE IF NOT EXISTS {dbName}._Streams (
                        [Key] NVARCHAR(2048) PRIMARY KEY NOT NULL,
                        [MimeType] NVARCHAR(2048) NULL,
                        [CreateDate] DATETIME NOT NULL,
                        [LastEditDate] DATETIME NOT NULL,                        
                        [Size] INTEGER NOT NULL
                        );
                        CREATE INDEX IF NOT EXISTS {dbName}.stream_size_index ON _Streams(`Size`);";
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Создание таблицы "_Chunks" в БД dbName, если её ещё нет
        /// </summary>
        internal static void CreateChunksTable(this SQLiteConnection connection, string dbName)
        {
            // As with _Streams, dbName is inserted as schema text. The composite primary key
            // (StreamKey, Index) allows only one row per chunk position. REPLACE in
            // WriteChunkToTemp and the insert trigger on the main database both rely on this.
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                string sql = $@"CREATE TABLE IF NOT EXISTS {dbName}._Chunks (
                        [StreamKey] NVARCHAR(2048) NOT NULL,
                        [Index] INTEGER NOT NULL,
                        [Size] INTEGER,
                        [Data] BLOB,                        
                        PRIMARY KEY (`StreamKey`,`Index`)
                        );
                        CREATE INDEX IF NOT EXISTS {dbName}.chunkindex_index ON _Chunks(`Index`);
                        CREATE INDEX IF NOT EXISTS {dbName}.chunk_streamkey_index ON _Chunks(`StreamKey`)";
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }

            // Only the literal name "main" skips the Size index; any other schema, tmp included,
            // gets one.
            if (dbName != "main")
            {
                //Индекс по размеру создаётся только не для основной базы
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    string sql = $@"CREATE INDEX IF NOT EXISTS {dbName}.chunk_size_index ON _Chunks(`Size`);";
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Используется для обеспечения целосности данных в таблицах 
        /// Устанавливаются триггеры для автоматического изменения размера стрима при обновлении его чанков
        /// И триггер для обновления существующих чанков в основной базе
        /// </summary>
        internal static void CreateTableTriggers(this SQLiteConnection connection, string dbName)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // The trigger is created in dbName and acts on that schema's tables. When a
                // stream's Size shrinks, chunks past the new last index are removed, using integer
                // division. For a chunk size of 4096, a new Size of 5000 gives (5000 - 1) / 4096 =
                // 1, so chunks 2 and up go. A new Size of 0 maps to -1, so every chunk of the
                // stream goes.
                string sql = string.Format(@"CREATE TRIGGER IF NOT EXISTS {0}.trim_size_trigger
                    AFTER UPDATE OF Size ON {1}
                    FOR EACH ROW
                    WHEN NEW.Size < OLD.Size
                    BEGIN
                        DELETE FROM {2} WHERE StreamKey = OLD.[Key] AND [Index] > (CASE NEW.Size WHEN 0 THEN -1 ELSE (NEW.Size - 1) / {3} END);
                    END;", dbName, "_Streams", "_Chunks", SQLiteFileStorage.ChunkSize);

                command.CommandText = sql;
                command.ExecuteNonQuery();
            }

            // The update trigger is only created for the schema named by SQLiteFileStorage.DbName,
            // compared as text with dbName.
            if (dbName == SQLiteFileStorage.DbName)
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    // Before an insert into _Chunks, an existing row with the same key and index
                    // gets the new Size and Data. The insert itself then collides with the primary
                    // key. With INSERT OR IGNORE, as in UpdateStreamChangedChunksFromTemp, the
                    // collision is dropped, so the pair works as an update-or-insert that keeps
                    // the existing row.
                    string sql = $@"CREATE TRIGGER IF NOT EXISTS update_chunk_trigger
                        BEFORE INSERT ON _Chunks
                        FOR EACH ROW
                        WHEN EXISTS (SELECT 1 FROM _Chunks WHERE StreamKey = NEW.StreamKey AND [Index] = NEW.[Index] LIMIT 1)
                        BEGIN
                            UPDATE _Chunks SET Size = NEW.Size, Data = NEW.Data
                            WHERE StreamKey = NEW.StreamKey AND [Index] = NEW.[Index];
                        END;";
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Таблица _StreamsInfo содержит уникальные ключи стримов и состояние из блокировки на сохранении
        /// </summary>
        internal static void CreateSaveLocksTempTable(this SQLiteConnection connection)
        {
            // The temp schema belongs to this connection alone, so every connection has its own
            // lock table and must create it before SetStreamLockSave or any useLocks query runs.
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = @"CREATE TABLE IF NOT EXISTS temp._StreamsInfo (
                    [Key] NVARCHAR(2048) PRIMARY KEY NOT NULL,                    
                    [LockSave] BOOLEAN NOT NULL
                    );";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens dbFileName as a URI with mode=rwc, meaning read-write and created if missing, and
        /// with a private cache. Single quotes in the name are doubled so that a file name with an
        /// apostrophe stays inside the SQL string literal.
        /// </summary>
        internal static void AttachDatabase(this SQLiteConnection connection, string dbFileName, string dbName)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $@"ATTACH DATABASE 'file:{dbFileName?.Replace("'", "''")}?mode=rwc&cache=private' AS {dbName}; 
                    PRAGMA tmp.synchronous = OFF;
                    PRAGMA tmp.journal_mode = OFF;";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Attaches a database under dbName without a file path. As in AttachDatabase, dbName is
        /// inserted as SQL text.
        /// </summary>
        internal static void AttachTempDatabase(this SQLiteConnection connection, string dbName)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $@"ATTACH DATABASE '' AS {dbName};";
                command.ExecuteNonQuery();
            }
        }
        
#endregion File System Creating

        #region Stream Changes

        internal static void SetThreadsNumber(this SQLiteConnection connection, int count) 
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $"PRAGMA threads = {count}";
                command.ExecuteNonQuery();
            }
        }
        
        internal static void SetAutoVacuumMode(this SQLiteConnection connection, SQLiteAutoVacuumMode mode)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = "PRAGMA auto_vacuum";
                SQLiteAutoVacuumMode val = SQLiteAutoVacuumMode.Off;
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                        val = (SQLiteAutoVacuumMode)reader.GetFieldValue<long>(0);
                }

                if (val != mode)
                {
                    command.CommandText = $"PRAGMA auto_vacuum = {(int)mode};";
                    command.ExecuteNonQuery();
                }
            }
        }

        internal static void ExecuteVacuum(this SQLiteConnection connection, bool incremental)
        {
            // A full VACUUM rebuilds the whole file. SQLite refuses it inside an open transaction,
            // so it runs on its own.
            if (!incremental)
            {
                using (var command = new SQLiteCommand(connection))
                {
                    command.CommandText = "Vacuum";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                using (var transaction = connection.BeginTransaction())
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "PRAGMA incremental_vacuum";
                        using (SQLiteDataReader rdr = command.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                            }
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// REPLACE inserts the row or overwrites it for streamKey, so calling again with false
        /// releases the lock. Rows are never removed here. Needs CreateSaveLocksTempTable to have
        /// run on this connection.
        /// </summary>
        internal static void SetStreamLockSave(this SQLiteConnection connection, string streamKey, bool isLocked)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $@"REPLACE INTO temp._StreamsInfo (`Key`, `LockSave`) VALUES(@streamKey, @lockSave)";
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.Parameters.Add("lockSave", DbType.Boolean).Value = isLocked;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Проверяет временную и основную бд на наличие стрима
        /// </summary>
        internal static bool StreamExists(this SQLiteConnection connection, string streamKey)
        {
            // Checks tmp first and short-circuits, so main is only queried when tmp has no row for
            // the key.
            return StreamExists(connection, "tmp", streamKey) || StreamExists(connection, "main", streamKey);
        }

        /// <summary>
        /// Проверяет записан ли поток в базу dbName
        /// </summary>
        private static bool StreamExists(this SQLiteConnection connection, string dbName, string streamKey)
        {
            // Read-only connections never query tmp and report the stream as absent there.
            if (ReadOnly(connection) && dbName == "tmp")
                return false;

            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $"SELECT `Key` FROM {dbName}._Streams WHERE Key = @key";
                command.Parameters.AddWithValue("@key", streamKey);
                using (SQLiteDataReader rdr = command.ExecuteReader())
                {
                    // Only whether a row exists matters; the selected value is not read.
                    return rdr.HasRows;
                }
            }
        }

        /// <summary>
        /// Получение списка ключей стримов из временной и основной базы
        /// </summary>
        internal static System.Collections.Generic.HashSet<string> GetStreamKeys(this SQLiteConnection connection)
        {
            var result = new System.Collections.Generic.HashSet<string>();
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // The unqualified _Streams is resolved by SQLite's schema search order. UNION
                // removes keys found in both schemas, and read-only connections leave out tmp
                // entirely.
                command.CommandText = "SELECT `Key` FROM _Streams";
                if (!ReadOnly(connection))
                    command.CommandText += " UNION SELECT `Key` FROM tmp._Streams";

                using (SQLiteDataReader rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        result.Add(rdr.GetFieldValue<string>(0));
                    }
                }
            }
            return result;
        }
            
        /// <summary>
        /// Создание записи о новом потоке
        /// </summary>
        internal static void CreateStream(this SQLiteConnection connection, string dbName, string streamKey)
        {
            // Both dates get the same UtcNow value. INSERT OR IGNORE leaves an existing row
            // untouched, including its dates and Size. MimeType stays NULL, which
            // TryReadStreamInfo returns as an empty string.
            var currentDate = DateTime.UtcNow;
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $@"INSERT OR IGNORE INTO {dbName}._Streams (`Key`, `CreateDate`, `LastEditDate`, `Size`) 
                                         VALUES(@key, @createDate, @lastEditDate, @size)";
                command.Parameters.Add("key", DbType.String).Value = streamKey;
                command.Parameters.Add("createDate", DbType.DateTime).Value = currentDate;
                command.Parameters.Add("lastEditDate", DbType.DateTime).Value = currentDate;
                command.Parameters.Add("size", DbType.UInt64).Value = 0;
                command.ExecuteNonQuery();
            }
        }

        internal static void DeleteStream(this SQLiteConnection connection, string streamKey)
        {
            // Chunks and the stream row are deleted in one transaction, so a failure rolls back
            // both. Table names are unqualified, so SQLite picks the schema by its search order,
            // and rows with the same key in other schemas stay.
            using (var trans = connection.BeginTransaction())
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = @"DELETE FROM _Chunks WHERE `StreamKey` = @key";
                    command.Parameters.Add("key", DbType.String).Value = streamKey;
                    command.ExecuteNonQuery();
                }

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = @"DELETE FROM _Streams WHERE Key = @key";
                    command.Parameters.Add("key", DbType.String).Value = streamKey;
                    command.ExecuteNonQuery();
                }

                trans.Commit();
            }
        }
    
        /// <summary>
        /// Чтение информации о потоке из базы dbName
        /// </summary>
        /// <returns>true если поток присутствует в базе</returns>
        internal static bool TryReadStreamInfo(this SQLiteConnection connection, string dbName,
            string streamKey, ref string mimeType, ref DateTime createDate, ref DateTime lastEditDate, ref long size)
        {
            // Same read-only rule as StreamExists: tmp is not consulted.
            if (ReadOnly(connection) && dbName == "tmp")
                return false;

            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $"SELECT `MimeType`, `CreateDate`, `LastEditDate`, `Size` FROM {dbName}._Streams WHERE `Key` = @key";
                command.Parameters.Add("key", DbType.String).Value = streamKey;
                using (SQLiteDataReader rdr = command.ExecuteReader())
                {
                    // The ref arguments are assigned only when a row is found. On false they keep
                    // whatever the caller passed in.
                    if (rdr.Read())
                    {
                        mimeType = !rdr.IsDBNull(0) ? rdr.GetFieldValue<string>(0) : string.Empty;
                        // Dates are passed through ToUniversalTime, matching the UtcNow values
                        // written by CreateStream.
                        createDate = rdr.GetFieldValue<DateTime>(1).ToUniversalTime();
                        lastEditDate = rdr.GetFieldValue<DateTime>(2).ToUniversalTime();
                        size = rdr.GetFieldValue<long>(3);
                        return true;
                    }
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Чтение ключей, size и last edit date стримов из основной базы
        /// </summary>
        internal static System.Collections.Generic.List<SQLiteStreamInfo> ReadSavedStreamInfo(this SQLiteConnection connection)
        {
            // Reads every row of the unqualified _Streams. Note the SQLiteStreamInfo constructor
            // takes key, size, then date, not the column order of the SELECT.
            var result = new System.Collections.Generic.List<SQLiteStreamInfo>();
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = "SELECT `Key`, `LastEditDate`, `Size` FROM _Streams";
                using (SQLiteDataReader rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var key = rdr.GetFieldValue<string>(0);
                        var editDate = rdr.GetFieldValue<DateTime>(1).ToUniversalTime();
                        var size = rdr.GetFieldValue<long>(2);
                        result.Add(new SQLiteStreamInfo(key, size, editDate));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Создание записи о потоке, информация о котором уже существует
        /// </summary>
        internal static void SyncStreamInfoToTemp(this SQLiteConnection connection, string streamKey, string mimeType,
            DateTime createDate, DateTime lastEditDate, long size)
        {
            // Does nothing on read-only connections. INSERT OR IGNORE keeps a row that is already
            // in tmp, so info copied from main never overwrites pending tmp values.
            if (ReadOnly(connection))
                return;

            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = $@"INSERT OR IGNORE INTO tmp._Streams (`Key`, `CreateDate`, `LastEditDate`, `Size`, `MimeType`) 
                            VALUES(@key, @createDate, @lastEditDate, @size, @mimeType)";
                command.Parameters.Add("key", DbType.String).Value = streamKey;
                command.Parameters.Add("createDate", DbType.DateTime).Value = createDate;
                command.Parameters.Add("lastEditDate", DbType.DateTime).Value = lastEditDate;
                command.Parameters.Add("size", DbType.UInt64).Value = size;
                command.Parameters.Add("mimeType", DbType.String).Value = mimeType;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Изменение информации о потоке во временной бд
        /// </summary>
        internal static void UpdateStreamInfoInTemp(this SQLiteConnection connection, string streamKey, long size, DateTime? lastEditDate = null)
        {
            // Affects only an existing tmp row; an unknown key updates nothing. If tmp has the
            // trim trigger, lowering Size here deletes tmp chunks past the new end.
            string sql = $@"UPDATE tmp._Streams SET `LastEditDate` = @lastEditDate, `Size` = @size WHERE `Key` = @key";

            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                // A null date becomes the current UTC time.
                lastEditDate = lastEditDate ?? DateTime.UtcNow;
                command.Parameters.Add("key", DbType.String).Value = streamKey;                
                command.Parameters.Add("lastEditDate", DbType.DateTime).Value = lastEditDate.Value;
                command.Parameters.Add("size", DbType.Int64).Value = size;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Перезапись информации о потоках во временной базе в основную базу
        /// </summary>
        internal static void SyncStreamInfoFromTemp(this SQLiteConnection connection, string streamKey, bool useLocks)
        {
            //Процедура должна выполняться только после SyncChunks
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            //Критерии поиска записей о стримах, в соответствии с которыми будет произведено обновление основной бд
            string condition = null;
            // With a key, only that stream is matched; otherwise every key present in tmp._Streams
            // is matched. Either way condition is non-empty from here on, so the later emptiness
            // checks always add their connectors.
            if (!string.IsNullOrWhiteSpace(streamKey))
                condition = "`Key` = @streamKey";
            else //Выбираем обновленные ключи для обновления
                condition = "`Key` IN (SELECT `Key` FROM tmp._Streams)";

            if (useLocks)
            {
                //Не обновляем стримы с блокировкой
                if (!string.IsNullOrEmpty(condition))
                    condition += " AND ";
                // Excludes keys whose lock row has LockSave = 1. A key with no lock row, or with
                // LockSave = 0, passes.
                condition += "`Key` NOT IN (SELECT si.[Key] FROM temp._StreamsInfo as si WHERE si.[LockSave] = 1)";
            }

            if (!string.IsNullOrEmpty(condition))
                condition = "WHERE " + condition;

            //Создаем еще неообавленные стримы в основной базе
            //Нужно, т.к. основная база может сохраняться без предварительного копирования stream info
            string sqlUpdateInfo;
            // Rows are created in main for the given key, or for every key from GetStreamKeys
            // (main and tmp), before the update. Locks are not checked here. Because CreateStream
            // ignores existing rows, main values stay until the UPDATE below.
            if (!string.IsNullOrEmpty(streamKey))
                connection.CreateStream(SQLiteFileStorage.DbName, streamKey);
            else
            {
                var keys = connection.GetStreamKeys();
                foreach (var key in keys)
                    connection.CreateStream(SQLiteFileStorage.DbName, key);
            }

            // A row-value UPDATE copies CreateDate, LastEditDate and Size from the tmp row with
            // the same key; MimeType is not copied. A Size that drops below its old value fires
            // trim_size_trigger if it exists in main, deleting main chunks past the new end.
            sqlUpdateInfo = $@"UPDATE {SQLiteFileStorage.DbName}._Streams SET (`CreateDate`, `LastEditDate`, `Size`) = 
                (SELECT `CreateDate`, `LastEditDate`, `Size` FROM tmp._Streams WHERE `Key` = {SQLiteFileStorage.DbName}._Streams.`Key`) " + condition;
            
            using (SQLiteCommand command = new SQLiteCommand(sqlUpdateInfo, connection))
            {                
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.ExecuteNonQuery();
            }

            sw.Stop();
            SQLiteFileStorage.Log.Debug($"Stream info copied from temp ({sw.ElapsedMilliseconds} ms)");
        }

        /// <summary>
        /// Перезапись чанков из временной бд в основную
        /// </summary>
        internal static void UpdateStreamChangedChunksFromTemp(this SQLiteConnection connection, string streamKey, bool useLocks)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            string condition = null;
            // Without a key and without locks, condition stays null and every tmp chunk is copied.
            if (!string.IsNullOrWhiteSpace(streamKey))
                condition = "`StreamKey` = @streamKey";

            if (useLocks)
            {
                //Не сохраняем стримы с блокировкой
                if (!string.IsNullOrEmpty(condition))
                    condition += " AND ";
                condition += "`StreamKey` NOT IN (SELECT si.[Key] FROM temp._StreamsInfo as si WHERE si.[LockSave] = 1)";
            }

            // The leading AND attaches the filters after the fixed Size > 0 test in the SELECT.
            if (!string.IsNullOrEmpty(condition))
                condition = "AND " + condition;

            // Zero-size tmp rows are never copied. For chunks already in main,
            // update_chunk_trigger overwrites Size and Data and INSERT OR IGNORE drops the
            // conflicting insert; new positions are inserted.
            string sqlUpdateChunk = $@"INSERT OR IGNORE INTO {SQLiteFileStorage.DbName}._Chunks (`StreamKey`, `Index`, `Size`, `Data`)
                SELECT `StreamKey`, `Index`, `Size`, `Data` FROM tmp._Chunks WHERE `Size` > 0 " + condition;

            using (SQLiteCommand command = new SQLiteCommand(sqlUpdateChunk, connection))
            {
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.ExecuteNonQuery();
            }

            sw.Stop();
            SQLiteFileStorage.Log.Debug($"UpdateStreamChangedChunksFromTemp({streamKey}) - {sw.ElapsedMilliseconds} ms" + Environment.NewLine + sqlUpdateChunk);
        }

        /// <summary>
        /// Удаление из основной бд чанков, выходящих за размер стрима
        /// </summary>
        internal static void UpdateStreamDeletedChunksFromTemp(this SQLiteConnection connection, string streamKey, bool useLocks)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            string condition = null;
            // With no key, only streams present in tmp._Streams are trimmed, so streams that were
            // never edited keep their main chunks.
            if (!string.IsNullOrWhiteSpace(streamKey))
                condition = "`StreamKey` = @streamKey";
            else //Выбираем обновленные ключи для обновления
                condition = "`StreamKey` IN (SELECT `Key` FROM tmp._Streams)";

            if (useLocks)
            {
                //Не сохраняем стримы с блокировкой
                if (!string.IsNullOrEmpty(condition))
                    condition += " AND ";
                condition += "`StreamKey` NOT IN (SELECT si.[Key] FROM temp._StreamsInfo as si WHERE si.[LockSave] = 1)";
            }

            // The trailing AND joins the filters to the index test written in the format string.
            if (!string.IsNullOrEmpty(condition))
                condition += " AND";

            // Each main chunk's index is compared with a cut-off computed from the owning stream's
            // Size in main._Streams, correlated through StreamKey. For a chunk size of 4096 and
            // Size 10000, the cut-off is 9999 / 4096 = 2, so indexes 3 and up are deleted; Size 0
            // gives -1, deleting all. With no stream row, the subquery is NULL and nothing is
            // deleted.
            string sqlDeleteChunk = string.Format(@"DELETE FROM main.{0} WHERE {1} `Index` >  
                (SELECT CASE `Size` WHEN 0 THEN -1 ELSE (`Size` - 1)/{2} END FROM main.{3} AS s WHERE s.`Key` = `StreamKey`)", "_Chunks", condition, SQLiteFileStorage.ChunkSize, "_Streams");

            using (SQLiteCommand command = new SQLiteCommand(sqlDeleteChunk, connection))
            {
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.ExecuteNonQuery();
            }

            sw.Stop();
            SQLiteFileStorage.Log.Debug($"UpdateStreamDeletedChunksFromTemp({streamKey}) - {sw.ElapsedMilliseconds} ms" + Environment.NewLine + sqlDeleteChunk);
        }
        
        /// <summary>
        /// Очистка таблицы с изменениями для целевого стрима
        /// </summary>
        /// <param name="streamKey">Ключ стрима, для которого нужно произвести очистку, или пустая строка чтобы произвести очистку всех стримов</param>
        internal static void ClearChangesInTemp(this SQLiteConnection connection, string streamKey, bool useLocks)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            string condition = null;
            // Without a key and without locks, condition stays null and every tmp chunk is
            // deleted.
            if (!string.IsNullOrWhiteSpace(streamKey))
                condition = "`StreamKey` = @streamKey";

            if (useLocks)
            {
                //Не очищаем стримы с блокировкой
                if (!string.IsNullOrEmpty(condition))
                    condition += " AND ";
                condition += "`StreamKey` NOT IN (SELECT si.[Key] FROM temp._StreamsInfo as si WHERE si.[LockSave] = 1)";
            }

            if (!string.IsNullOrEmpty(condition))
                condition = "WHERE " + condition;

            // Only tmp._Chunks rows are removed. tmp._Streams rows stay, so StreamExists and
            // GetStreamKeys still report those streams.
            string sqlClearChanges = @"DELETE FROM tmp._Chunks " + condition;
            using (SQLiteCommand clearChanges = new SQLiteCommand(sqlClearChanges, connection))
            {
                clearChanges.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                clearChanges.ExecuteNonQuery();
            }

            sw.Stop();
            SQLiteFileStorage.Log.Debug($"ClearChangesInTemp({streamKey}) - {sw.ElapsedMilliseconds} ms" + Environment.NewLine + sqlClearChanges);
        }

#endregion Stream Changes

        #region Chunk Actions
        
        /// <summary>
        /// Считывание данных чанка
        /// </summary>
        internal static bool TryReadChunk(this SQLiteConnection connection, string dbName, string streamKey, long chunkIndex, ref DataChunk chunk)
        {
            if (ReadOnly(connection) && dbName == "tmp")
                return false;

            // Rows with Size 0 are treated as absent, matching the Size > 0 filter used when
            // copying chunks to main.
            string sql = "SELECT `StreamKey`, `Index`, `Size`, `Data` FROM " + dbName + "._Chunks WHERE `StreamKey` = @streamKey AND `Index` = @index AND `Size` > 0 LIMIT 1";
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.Parameters.Add("index", DbType.Int64).Value = chunkIndex;
                
                using (SQLiteDataReader rdr = command.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        var sk = rdr.GetFieldValue<string>(0);
                        var index = rdr.GetFieldValue<long>(1);
                        var size = (int)rdr.GetFieldValue<long>(2); 
                        var buffer = rdr.GetFieldValue<byte[]>(3);                        

                        // A chunk just loaded matches its stored row, so it is marked as having no
                        // changes.
                        chunk.HasChanges = false;
                        chunk.StreamKey = sk;
                        chunk.Index = index;
                        chunk.Size = size;
                        // Start and End are byte offsets in the stream. For a chunk size of 4096,
                        // index 2 and Size 100 give Start 8192 and End 8292.
                        chunk.Start = index * SQLiteFileStorage.ChunkSize;
                        chunk.End = chunk.Start + chunk.Size;
                        // An existing Data array is reused, and only a null one gets a full
                        // ChunkSize buffer. Only the first Size bytes are overwritten; the rest
                        // keep their earlier contents.
                        if (chunk.Data == null)
                            chunk.Data = new byte[SQLiteFileStorage.ChunkSize];
                        Array.Copy(buffer, chunk.Data, size);
                        return true;
                    }
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Удаляет все чанки, продолжая индексацию после указанного
        /// </summary>
        internal static void DeleteStreamChunksInTemp(this SQLiteConnection connection, string streamKey, long index)
        {
            // Only tmp is touched. Chunks with an index above index are deleted and the chunk at
            // index stays; passing -1 removes them all.
            string sql = "DELETE FROM tmp._Chunks WHERE `StreamKey` = @streamKey AND `Index` > @index";
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.Add("streamKey", DbType.String).Value = streamKey;
                command.Parameters.Add("index", DbType.Int64).Value = index;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Запись байтового массива, содержащего чанк во временную таблицу
        /// </summary>
        internal static void WriteChunkToTemp(this SQLiteConnection connection, ref DataChunk chunk)
        {
            //Последний чанк может быть меньше массива, тогда записывается только его заполненная часть
            string sql = $@"REPLACE INTO tmp._Chunks (`StreamKey`, `Index`, `Size`, `Data`) 
                VALUES(@streamKey, @index, @size, @data)";
            // REPLACE overwrites any row at the same key and index, so rewriting a chunk never
            // produces a duplicate.
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.Add("streamKey", DbType.String).Value = chunk.StreamKey;
                command.Parameters.Add("index", DbType.Int64).Value = chunk.Index;
                command.Parameters.Add("size", DbType.Int32).Value = chunk.Size;

                byte[] buffer = chunk.Data;
                // A full chunk is stored from chunk.Data directly. A shorter one is copied to an
                // array of exactly Size bytes; a Size of 0 stores an empty blob, which reads and
                // copies to main both skip.
                if (chunk.Size < SQLiteFileStorage.ChunkSize)
                {
                    buffer = new byte[chunk.Size];
                    Array.Copy(chunk.Data, buffer, chunk.Size);
                }
                command.Parameters.Add("data", DbType.Binary).Value = buffer;

                command.ExecuteNonQuery();
            }
        }

#endregion Chunk Actions

        /// <summary>
        /// Проверка на доступ к файлу только для чтения
        /// </summary>
        internal static bool ReadOnly(this SQLiteConnection connection)
        {
            // Read-only state comes from SQLiteFileStorage.IsReadOnly. It decides whether tmp is
            // queried in StreamExists, GetStreamKeys, TryReadStreamInfo and TryReadChunk, and
            // whether SyncStreamInfoToTemp writes anything.
            return SQLiteFileStorage.IsReadOnly(connection);
        }
    }
}

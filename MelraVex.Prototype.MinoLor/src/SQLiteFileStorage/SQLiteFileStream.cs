/*
 * Presents one stored stream as a seekable .NET Stream whose bytes live in a SQLite database as
 * fixed-size chunks, with only one chunk held in memory at a time. Read and Write copy bytes to
 * and from currentChunk. When the position leaves that chunk, SetPosition writes the chunk to the
 * temp table if it changed, then loads the target chunk from "tmp", then from "main", or starts an
 * empty one. Flush writes the chunk, updates the stream info in the temp table and raises Changed.
 * Save also asks the storage to persist the stream unless it is save-locked.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using MelraVex.Prototype.MinoLor.SQLiteFileStorage.ConnectionExtensions;

namespace MelraVex.Prototype.MinoLor.SQLiteFileStorage
{
    public class SQLiteFileStream : Stream, MelraVex.Prototype.Database.IDBStream
    {
        /// <summary>
        /// Chunk index is position / 261120; for example, position 300000 gives index 1, chunk
        /// start 261120 and an offset in the chunk of 38880.
        /// </summary>
        private const int DataChunkSize = 261120;

        private SQLiteFileStorage storage;
        public Guid GUID { get; } = Guid.NewGuid();
        
        private SQLiteConnection connection;
        private bool readOnly = false;
        /// <summary>
        /// Logical stream length, loaded by ReadStreamInfo and raised by Write or changed by
        /// SetLength; it can exceed the bytes held in currentChunk.
        /// </summary>
        private long length = 0;

        /// <summary>
        /// Set by Write and WriteChunk; while it is false Flush does nothing.
        /// </summary>
        private bool modified = false;
        private DataChunk currentChunk;
        /// <summary>
        /// Always streamPosition minus currentChunk.Start, recomputed by every SetPosition call.
        /// </summary>
        private int posInChunk;
        private string key;
        private long streamPosition;

        internal SQLiteFileStream (SQLiteFileStorage storage, string streamKey, bool readOnly)
        {
            this.storage = storage;
            this.connection = storage.connection;

            this.key = streamKey;
            this.readOnly = readOnly;

            // Must come before SetPosition(0) so the stored length is known; SetPosition then
            // loads chunk 0 or starts a new one.
            ReadStreamInfo();
            SetPosition(0);
        }

        public bool SaveLock
        {
            get { return storage.IsSaveLocked(key); }
            set { storage.LockSave(key, value); }
        }

        public string Key
        {
            get { return key; }
            private set { key = value; }
        }

        public string MimeType
        {
            get;
            private set;
        }

        public DateTime CreateDate
        {
            get;
            private set;
        }

        public DateTime LastEditDate
        {
            get;
            private set;
        }

        /// <summary>
        /// Вызывает Flush() и, если сохранение не заблокировано, сохраняет поток в БД
        /// </summary>
        public void Save()
        {
            if (readOnly) return;

            Flush();
            
            // Flush has already pushed the changes to the temp table, so a save lock skips only
            // storage.Save.
            if (SaveLock) return;

            storage.Save(key);
        }

        /// <summary>
        /// Объектное событие закрытия потока
        /// </summary>
        public event EventHandler Closing;
        /// <summary>
        /// Объектное событие изменений в потоке
        /// </summary>
        public event MelraVex.Prototype.Database.DBStreamChanged Changed;
        

        #region Реализация Stream

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return !readOnly; }
        }

        public override long Length
        {
            get { return length; }
        }

        public override long Position
        {
            get
            {
                return streamPosition;
            }
            set
            {
                // Skipping an unchanged value avoids a needless chunk check or reload.
                if (streamPosition == value) return;
                SetPosition(value);
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            if (origin == SeekOrigin.Begin)
                this.Position = offset;
            else if (origin == SeekOrigin.Current)
                this.Position = this.Position + offset;
            else if (origin == SeekOrigin.End)
                this.Position = this.Length + offset;
            // A target past Length grows the stream with zero bytes through SetPosition and
            // SetLength, and a negative target becomes 0, so the returned Position can differ from
            // the request.
            return this.Position;
        }

        public override void SetLength(long value)
        {
            if (value == Length) return;

            long originalPosition = this.Position;

            // Увеличение размера потока - поток будет заполнен нулевыми байтами
            if (value > length)
            {   
                // Вставка точки, с которой начинаем увеличивать размер потока
                SetPosition(length);

                // Заполнение нулевыми байтами
                byte[] zeroBytes = new byte[DataChunkSize * 2];
                // bytesLeft is recomputed from length, which each Write raises. The buffer is two
                // chunks long and Write splits it at chunk boundaries; for example, length 100 and
                // value 600000 give writes of 522240 and then 77660 bytes.
                long bytesLeft = value - length;
                // Groups the chunk writes made when Write crosses chunk boundaries into one
                // commit; the final in-memory chunk is written by the Flush after the commit.
                using (var transaction = connection.BeginTransaction())
                {
                    while (bytesLeft > 0)
                    {
                        this.Write(zeroBytes, 0, (int)Math.Min(bytesLeft, zeroBytes.Length));
                        bytesLeft = value - length;
                    }
                    transaction.Commit();
                }
                Flush();
            }
            // Усечение размера потока
            else
            {
                // Value is below length here, so SetPosition moves to the chunk holding the new
                // end without extending; value 300000 gives chunk start 261120 and Size 38880.
                this.SetPosition(value);
                // Clamped so restoring the position below cannot grow the stream again.
                if (originalPosition > value) originalPosition = value;

                currentChunk.Size = (int)(streamPosition - currentChunk.Start);
                WriteChunk(ref currentChunk);
                length = value;

                modified = true;
                Flush();
            }

            // When growing, the original position is at most the old length, so restoring it does
            // not trigger another extension.
            this.SetPosition(originalPosition);
        }

        /// <summary>
        /// Записывает текущий пакет во временную таблицу, обновляет сведения о потоке и генерирует событие Changed
        /// </summary>
        public override void Flush()
        {
            if (!modified)  return;
            WriteChunk(ref currentChunk);

            this.LastEditDate = DateTime.UtcNow;

            // Records the new length and edit time in the temp table; storage.HasChanges then
            // marks the storage as having unsaved data.
            connection.UpdateStreamInfoInTemp(Key, Length, LastEditDate);

            if (Changed != null) Changed(this);

            modified = false;
            storage.HasChanges = true;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesToRead = count;

            while (streamPosition < length && bytesToRead > 0)
            {
                // Limited by the bytes left in the chunk and in the stream; posInChunk 261000 with
                // Size 261120 and count 500 copies 120 bytes here and 380 from the next chunk.
                int bytesToReadFromChunk = Math.Min(bytesToRead, currentChunk.Size - posInChunk);
                bytesToReadFromChunk = (int)Math.Min(bytesToReadFromChunk, Length - streamPosition);
                // Stops instead of looping forever when the chunk holds fewer bytes than length
                // implies.
                if (bytesToReadFromChunk <= 0) break;

                Buffer.BlockCopy(currentChunk.Data, posInChunk, buffer, offset, bytesToReadFromChunk);

                bytesToRead -= bytesToReadFromChunk;
                offset += bytesToReadFromChunk;

                // The Position setter loads the next chunk once the copy reaches the end of this
                // one.
                this.Position += bytesToReadFromChunk;
            }

            // Returns the number of bytes copied, which is 0 at or past the end of the stream.
            return count - bytesToRead;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            int bytesToWrite = count;
            while (bytesToWrite > 0)
            {
                // Room is measured against the full chunk capacity, not Size; Size only grows to
                // cover the highest byte written.
                int bytesToWriteToChunk = Math.Min(bytesToWrite, DataChunkSize - posInChunk);
                
                if (bytesToWriteToChunk > 0)
                {
                    if (currentChunk.Size < posInChunk + bytesToWriteToChunk)
                            currentChunk.Size = posInChunk + bytesToWriteToChunk;

                    currentChunk.End = currentChunk.Start + currentChunk.Size;
                    
                    currentChunk.HasChanges = true;
                    modified = true;
                }

                // The stream grows to the end of the written range, never shrinks here.
                if (length < currentChunk.End)
                    length = currentChunk.End;

                Buffer.BlockCopy(buffer, offset, currentChunk.Data, posInChunk, bytesToWriteToChunk);

                bytesToWrite -= bytesToWriteToChunk;
                offset += bytesToWriteToChunk;

                // Passing true skips the extend-through-SetLength branch. When a chunk is filled
                // exactly, the new position is the next chunk's start, so SetPosition writes this
                // chunk and loads or starts the next.
                SetPosition(Position + bytesToWriteToChunk, true);
            }
        }

        public override void Close()
        {
            // Flushes while the connection is still set, before it is cleared; Closing is raised
            // last.
            Flush();

            base.Close();

            connection = null;

            if (Closing != null) Closing(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
        #region Вспомогательные методы

        /// <summary>
        /// Начинает новый пакет данных в конце потока
        /// </summary>
        private void SetNewChunk()
        {
            currentChunk.HasChanges = true;

            currentChunk.StreamKey = Key;
            // The new chunk covers the chunk boundary at or below length; for example, length
            // 300000 gives Index 1 and Start 261120.
            currentChunk.Index = length / DataChunkSize;
            currentChunk.Start = currentChunk.Index * DataChunkSize;
            currentChunk.Size = 0;
            currentChunk.End = length;

            // An existing buffer is reused; old bytes stay in it, but Size 0 means Read copies
            // none of them.
            if (currentChunk.Data == null) currentChunk.Data = new byte[DataChunkSize];
        }

        private void ReadStreamInfo()
        {
            string mimeType = null;
            DateTime createDate = DateTime.Now;
            DateTime editDate = DateTime.Now;
            long length = this.length;

            // The temp table is checked first, so unsaved edits take precedence over "main". If
            // neither table has the key, the properties keep their defaults and length stays 0.
            if (
                connection.TryReadStreamInfo("tmp", key, out mimeType, out createDate, out editDate, out length) ||
                connection.TryReadStreamInfo("main", key, out mimeType, out createDate, out editDate, out length)
                )
            {
                MimeType = mimeType;
                CreateDate = createDate;
                LastEditDate = editDate;
                this.length = length;

                // Copies the found info into the temp table, where Flush later updates it.
                connection.SyncStreamInfoToTemp(Key, MimeType, CreateDate, LastEditDate, Length);
            }
        }

        /// <summary>
        /// Устанавливает позицию файла в потоке; пишет пакет
        /// </summary>
        private void SetPosition(long pos, bool ignoreLengthLimit = false)
        {
            // A target past the end first grows the stream with zeros, so pos equals the new
            // Length.
            if (!ignoreLengthLimit && pos > Length)
            {    
                this.SetLength(pos);
                pos = Length;
            }
            if (pos < 0) pos = 0;

            // A changed chunk is written only when the target lies outside its capacity range.
            if (currentChunk.HasChanges && (pos < currentChunk.Start || pos >= currentChunk.Start + DataChunkSize))
                WriteChunk(ref currentChunk);

            try
            {
                // The target falls within the chunk already loaded, so only the offsets in the
                // finally block change.
                if(currentChunk.Data != null && pos >= currentChunk.Start && pos < currentChunk.Start + DataChunkSize) 
                    return;

                // Targets past length, reachable only with ignoreLengthLimit, skip the lookup and
                // get a new chunk.
                if (pos <= length)
                {
                    long dataIndex = pos / DataChunkSize;

                    if (connection.TryReadChunk("tmp", key, dataIndex, ref currentChunk))
                        return;

                    if (connection.TryReadChunk("main", key, dataIndex, ref currentChunk))
                        return;
                }

                SetNewChunk();
            }
            finally
            {
                // Runs on every exit path, so streamPosition and posInChunk always match the chunk
                // now loaded.
                streamPosition = pos;
                posInChunk = (int)(pos - currentChunk.Start);
            }
        }

        /// <summary>
        /// Записывает пакет во временную таблицу, помечает поток как изменённый, но не вызывает Flush();
        /// </summary>
        /// <param name="chunk"></param>
        private void WriteChunk(ref DataChunk chunk)
        {
            connection.WriteChunkToTemp(ref chunk);

            // Clearing HasChanges stops SetPosition from rewriting the chunk, and modified makes
            // the next Flush update the stream info.
            chunk.HasChanges = false;
            modified = true;
        } 

        #endregion
    }
}

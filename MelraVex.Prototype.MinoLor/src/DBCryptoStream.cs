/*
 * Presents an encrypted source as an ordinary read/write FileStream over a plaintext buffer file.
 * The constructor opens the buffer, and LoadStream decrypts the whole source into it. Writes go to
 * the buffer and set streamModified; Apply re-encrypts the entire buffer over the source on Flush
 * or Close. Changed fires after a save only when something was written since the last load or
 * save. Both directions use CryptographyHelper's default-password provider with zero padding, so
 * the buffer keeps trailing padding bytes and its length is a multiple of the block size.
 */
using MelraVex.Prototype.Database;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Thrown by LoadStream when the open function returns null.
    /// </summary>
    public class DBCryptoSourceStreamException : Exception
    {
    }

    /// <summary>
    /// !!! Данный поток при каждом сохранении (Flush, Close) перезаписывает исходный поток целиком !!!
    /// </summary>
    public class DBCryptoStream : FileStream, IDBStream
    {
        bool deleteBufferFileAfterClose = false;
        string key;
        bool readOnly;

        public string Key => key;
        public bool ReadOnly => readOnly;

        /// <summary>
        /// Called anew for each load and each save, and the returned stream is disposed after use,
        /// so it must hand back a fresh stream every time.
        /// </summary>
        Func<Stream> openSourceStreamFunc;

        /// <summary>
        /// Blocks re-entrant loading and, through CanWrite, lets LoadStream fill the buffer even on
        /// a read-only stream.
        /// </summary>
        bool loading = false;

        string fileName = null;

        /// <summary>
        /// Length of the encrypted source, reported by Length once the buffer is closed.
        /// </summary>
        long sourceLength = 0;

        /// <summary>
        /// The buffer file is opened OpenOrCreate with shared read/write, and LoadStream runs here,
        /// so the stream is already populated when the constructor returns.
        /// </summary>
        public DBCryptoStream(string decryptedDataFileName, Func<Stream> openStreamFunc, string key, bool readOnly, bool deleteBufferFileAfterClose)
            : base(decryptedDataFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite)
        {
            this.key = key;
            this.readOnly = readOnly;
            this.deleteBufferFileAfterClose = deleteBufferFileAfterClose;
            openSourceStreamFunc = openStreamFunc;
            LoadStream();
        }

        void LoadStream()
        {
            if (loading) return;
            loading = true;
            try
            {
                var cryptoProvider = CryptographyHelper.GetCryptoProvider();
                cryptoProvider.Padding = PaddingMode.Zeros;
                using (var sourceStream = openSourceStreamFunc())
                {
                    if (sourceStream == null) throw new DBCryptoSourceStreamException();
                    sourceLength = sourceStream.Length;
                    // The buffer is rewound and truncated first so that plaintext left in an
                    // existing file at this path does not survive past the new end.
                    Seek(0, SeekOrigin.Begin);
                    SetLength(0);
                    using (var stream = new CryptoStream(sourceStream, cryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        stream.CopyTo(this);
                    }
                    // Cleared after the copy because SetLength and CopyTo above went through the
                    // overridden write members and marked the stream modified.
                    streamModified = false;
                    Seek(0, SeekOrigin.Begin);
                    fileName = Name;
                }
            }
            finally
            {
                loading = false;
            }
        }

        bool streamModified;
        private bool isClosed = false;

        void Apply()
        {
            // With nothing written, or on a read-only stream, the source is left untouched.
            if (!streamModified || readOnly) return;

            using (var sourceStream = openSourceStreamFunc())
            {
                // The source is truncated and rewritten in full, never patched in place.
                sourceStream.SetLength(0);
                var cryptoProvider = CryptographyHelper.GetCryptoProvider();
                cryptoProvider.Padding = PaddingMode.Zeros;
                using (var stream = new CryptoStream(sourceStream, cryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // The caller's position is saved and restored in finally, because the full
                    // copy moves the cursor to the end.
                    var p = this.Position;
                    try
                    {
                        Seek(0, SeekOrigin.Begin);
                        CopyTo(stream);
                        stream.Flush();
                        sourceLength = sourceStream.Length;
                    }
                    finally
                    {
                        Position = p;
                    }
                }
                // Length is read again after the CryptoStream is disposed, since its final block
                // is only written then; if the source can no longer report it, the earlier value
                // stays.
                try
                {
                    sourceLength = sourceStream.Length;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes on a closed or read-only stream are rejected; successful ones mark the buffer for
        /// re-encryption.
        /// </summary>
        public override void Write(byte[] array, int offset, int count)
        {
            if (!CanWrite) throw new InvalidOperationException("You can't write this stream");
            base.Write(array, offset, count);
            streamModified = true;
        }

        public override void WriteByte(byte value)
        {
            if (!CanWrite) throw new InvalidOperationException("You can't write this stream");
            base.WriteByte(value);
            streamModified = true;
        }

        public override void SetLength(long value)
        {
            // An unchanged length returns early, so it neither throws on a read-only stream nor
            // marks the buffer modified.
            if (base.Length == value) return;
            if (!CanWrite) throw new InvalidOperationException("You can't write this stream");
            base.SetLength(value);
            streamModified = true;
        }

        /// <summary>
        /// Throws on a read-only stream instead of doing nothing. OnChanged must run before the
        /// flag is cleared, because it checks streamModified.
        /// </summary>
        public override void Flush()
        {
            if (!CanWrite) throw new InvalidOperationException("You can't write this stream");
            Apply();
            base.Flush();
            OnChanged();
            streamModified = false;
        }

        public override long Length
        {
            get
            {
                // After Close this reports the encrypted source size, not the plaintext size.
                if (isClosed) return sourceLength;
                try
                {
                    return base.Length;
                }
                catch
                {
                    return sourceLength;
                }
            }
        }
        public override bool CanRead => !isClosed;
        public override bool CanWrite => !isClosed && (!readOnly || loading);

        /// <summary>
        /// A second Close does nothing. Apply runs before base.Close because it reads the buffer.
        /// Handlers are dropped after the final notification, and buffer deletion errors are
        /// ignored.
        /// </summary>
        public override void Close()
        {
            if (isClosed) return;
            Apply();
            base.Close();
            OnChanged();
            Changed = null;
            isClosed = true;
            if (deleteBufferFileAfterClose && File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                }
            }
        }

        public event DBStreamChanged Changed;
        /// <summary>
        /// Raised only when something was written since the last load or save.
        /// </summary>
        protected void OnChanged()
        {
            if (streamModified)
            {
                Changed?.Invoke(this);
            }
        }
    }
}

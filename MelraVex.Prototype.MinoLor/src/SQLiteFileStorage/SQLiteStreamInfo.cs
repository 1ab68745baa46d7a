/*
 * Immutable value pairing a stream key with its length and last edit time, all set once by the
 * constructor.
 */
using System;

namespace MelraVex.Prototype.MinoLor.SQLiteFileStorage
{
    public struct SQLiteStreamInfo
    {
        public readonly string StreamKey;
        public readonly long Length;
        public readonly DateTime LastEditDate;

        public SQLiteStreamInfo(string streamKey, long length, DateTime lastEditDate)
        {
            StreamKey = streamKey;
            Length = length;
            LastEditDate = lastEditDate;
        }
    }
}

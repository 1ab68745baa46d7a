using System;

namespace MelraVex.Prototype.MinoLor.SQLiteFileStorage
{
    /// <summary>
    /// A value type: callers pass it by ref so that the stream's own field is updated, not a copy.
    /// </summary>
    internal struct DataChunk
    {
        internal bool HasChanges;
        internal string StreamKey;
        internal long Index;
        internal long Start; //Индекс первого байта в пакете
        internal long End; //Индекс байта, следующего за последним в пакете
        /// <summary>
        /// Number of bytes in use within Data, at most one chunk.
        /// </summary>
        internal Int32 Size;
        internal byte[] Data; //Сам массив байтов

        public override string ToString()
        {
            return String.Format("DataChunk (Index: {0}; Size: {1}; Start: {2}; End: {3})", Index, Size, Start, End);
        }
    }
}

using System.IO;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// File names of the database core used by the connection string builder and the FDB cache.
    /// (The core itself, sessions and entity model, is not in the repository.)
    /// </summary>
    public class MinoLorCore
    {
        /// <summary>
        /// Name of the SQLite database file inside a database folder.
        /// </summary>
        public static readonly string SQLiteDefaultDBFileName = "MinoLor.db";

        /// <summary>
        /// Path of the file database (FDB) kept in the given folder.
        /// </summary>
        public static string GetFDBPathForDir(string dir)
        {
            return Path.Combine(dir, "MinoLor.fdb");
        }
    }
}

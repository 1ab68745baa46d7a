/*
 * Defines an exception type carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace MelraVex.Prototype.MinoLor.Common
{
    public class DatabaseConnectionError : Exception
    {
        public DatabaseConnectionError(string errorString) : base(errorString) { }
        public DatabaseConnectionError(string errorString, Exception innerException) : base(errorString, innerException) { }
    }
}

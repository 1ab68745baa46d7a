/*
 * Registers SQLite overrides through SQLiteFunction attributes: a NOCASE collation and UPPER/LOWER
 * scalars that use .NET case mapping instead of SQLite's ASCII-only built-ins.
 */
using System;
using System.Globalization;
using System.Data.SQLite;


namespace MelraVex.Prototype.MinoLor
{
    [SQLiteFunction(Name = "NOCASE", FuncType = FunctionType.Collation)]
    public class SQLiteCaseInsensitiveCollation : SQLiteFunction
    {
        /// <summary>
        /// Comparisons ignore case under ru-RU culture rules, whatever the thread culture is.
        /// </summary>
        static readonly CultureInfo _cultureInfo = CultureInfo.CreateSpecificCulture("ru-RU");

        public override int Compare(string x, string y)
        {
            return string.Compare(x, y, _cultureInfo, CompareOptions.IgnoreCase);
        }
    }

    [SQLiteFunction(Name = "UPPER", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class UpperSQLiteFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // Non-text arguments such as numbers, blobs or NULL return null; text is upper-cased
            // with the current culture, as LOWER below does for lower case.
            string s = args[0] as string;
            return s?.ToUpper();
        }
    }

    [SQLiteFunction(Name = "LOWER", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class LowerSQLiteFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string s = args[0] as string;
            return s?.ToLower();
        }
    }
}

/*
 * Small string helpers for length limiting and turning arbitrary text into a usable file name.
 */
using System;
using System.Collections.Generic;


namespace MelraVex.Prototype.MinoLor
{
    public static class StringHelper
    {
         /// <summary>
         /// Null input or a negative maxLength returns the input unchanged; otherwise the text is
         /// cut to at most maxLength characters, e.g. "abcdef" with 3 gives "abc".
         /// </summary>
         public static string Truncate(this string stringValue, int maxLength = 255)
        {
            if (stringValue == null || maxLength < 0)
                return stringValue;

            if (stringValue.Length > maxLength)
            {
                stringValue = stringValue.Substring(0, maxLength);
            }

            return stringValue;
        }

        /// <summary>
        /// Очищает полученную строку от запрещённыx в имени файла символов
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            // Every character the platform reports as invalid in file names becomes '_'; a null
            // fileName throws here.
            HashSet<char> invalidFileNameChars = new HashSet<char>(System.IO.Path.GetInvalidFileNameChars());
            foreach (char c in invalidFileNameChars)
            {
                fileName = fileName.Replace(c, '_');
            }
            // ':', '\' and '/' are replaced explicitly as well, then surrounding whitespace is
            // trimmed.
            fileName = fileName.Replace(":", "_").Replace("\\", "_").Replace("/", "_").Trim();
            return fileName;
        }
    }
}

/*
 * Defines two exceptions with localized resource messages, one for an invalid EDF version and one
 * that wraps a reading failure.
 */
using System;
using MelraVex.Components.Converters.Properties;

namespace MelraVex.Components.Converters
{
    public class EDFVersionException : ApplicationException
    {
        public EDFVersionException()
            : base(Resources.str_VersionNotValid)
        {
        }
    }

    public class EDFReadingException : ApplicationException
    {
        /// <summary>
        /// A null innerException throws NullReferenceException here, because its Message is read to
        /// build the text.
        /// </summary>
        public EDFReadingException(Exception innerException)
            : base(Resources.str_ReadingError + innerException.Message, innerException)
        {
        }
    }
}

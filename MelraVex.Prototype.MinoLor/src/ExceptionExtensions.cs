/*
 * Extension that flattens an exception and its inner chain into one display text, optionally with
 * a stack trace.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.Prototype.MinoLor
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// levels counts messages including the outer one, so levels=2 adds only the first inner
        /// message, and any negative value means no limit. An inner message equal to its parent's
        /// is skipped. DBNotEnoughRightsException returns only its own message, with no stack
        /// trace.
        /// </summary>
        public static string GetErrorDetails(this Exception ex, int levels = -1, bool stackTrace = true)
        {
            string res = ex.Message;
            if (ex is DBNotEnoughRightsException) return res;
            int i = 1;
            while ((ex.InnerException != null) && ((i < levels) || (levels < 0)))
            {
                if (ex.Message != ex.InnerException.Message)
                {
                    res += Environment.NewLine + ex.InnerException.Message;
                }
                ex = ex.InnerException;
                i++;
            }

            // When the deepest exception reached is an AggregateException and the limit allows,
            // the full ToString of each inner exception is appended.
            if (ex is AggregateException && ((i < levels) || (levels < 0)))
            {
                res += Environment.NewLine + "Aggregate Inner Exceptions" + Environment.NewLine + Environment.NewLine;
                foreach (var aggEx in ((AggregateException)ex).InnerExceptions)
                {
                    res += aggEx.ToString() + Environment.NewLine;
                }
            }

            // The stack trace comes from the last exception walked, not the outermost one.
            if (stackTrace)
                res += Environment.NewLine + "Stack Trace: " + Environment.NewLine + ex.StackTrace;

            return res;
        }
    }
}

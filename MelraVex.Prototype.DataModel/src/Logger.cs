/*
 * Gives this assembly's code one shared log4net logger under a fixed name.
 */
using log4net;

namespace MelraVex.Prototype.DataModel
{
    internal static class Logger
    {
        public const string LoggerName = "MelraVex.Prototype.DataModel";
        /// <summary>
        /// Created once when the class is first used; log4net configuration can target it by
        /// LoggerName.
        /// </summary>
        internal static readonly ILog Log = LogManager.GetLogger(LoggerName);
    }
}

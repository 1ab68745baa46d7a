using System;

namespace MelraVex.Components.Depository
{
    /// <summary>
    /// Thrown when a stored option cannot be read; the message names that option.
    /// </summary>
    public class DepositoryReadDataError : Exception
    {
        public DepositoryReadDataError(string optionName) : base(string.Format(Properties.Resources.str_ReadDataError, optionName))
        {
        }

        public DepositoryReadDataError(string optionName, Exception ex) : base(string.Format(Properties.Resources.str_ReadDataError, optionName), ex)
        {
        }
    }
}

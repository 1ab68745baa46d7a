using System.ComponentModel;
using MelraVex.Hardware.Common;
using static MelraVex.Hardware.WinAPI.WinCommon;


namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// A generic exception class that is thrown when calling a function of Win API, 
    /// which returns result as a code. It notifies of an abnormal command completion. 
    /// </summary>
    /// <seealso href="http://msdn.microsoft.com/en-us/library/ms681381.aspx">System Error Codes</seealso>
    public class UsbWin32ErrorNsException : MalfunctionNsException
    {
        /// <summary>
        /// A Win32 error code of the exception.
        /// </summary>
        public readonly WinErrors Win32Error;


        /// <summary>
        /// Creates an instance using the specified Win32 error code.
        /// </summary>
        /// <param name="error">A Win32 error code.</param>
        public UsbWin32ErrorNsException(int error)
            : base(new DeviceErrorDescriptor(
                0x01000001, "USB error (WinError " + error + " " + (WinErrors)error + " " +
                    new Win32Exception(error).Message + ")"))
        {
            // The raw code is kept as the enum type even when it has no named member; the message
            // above already holds the number, the enum name and the system text, so callers can
            // match on this field instead of parsing text.
            Win32Error = (WinErrors)error;
        }
    }
}

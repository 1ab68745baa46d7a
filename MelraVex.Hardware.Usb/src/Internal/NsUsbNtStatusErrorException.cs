using MelraVex.Hardware.Common;
using static MelraVex.Hardware.WinAPI.WinCommon;


namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// A generic exception class that is thrown when calling a function of NT API, 
    /// which returns result as a code. It notifies of an abnormal command completion.
    /// </summary>
    /// <see href="http://msdn.microsoft.com/en-us/library/windows/hardware/ff538834.aspx">
    /// NTSTATUS Values (WDK kernel-mode driver reference)</see>
    public class NsUsbNtStatusErrorException : MalfunctionNsException
    {
        /// <summary>
        /// An NT status code of the exception.
        /// </summary>
        public readonly NTSTATUS NtStatus;


        /// <summary>
        /// Creates an instance using the specified NT status code.
        /// </summary>
        /// <param name="ntStatus">An NT status code.</param>
        public NsUsbNtStatusErrorException(NTSTATUS ntStatus)
            : base(new DeviceErrorDescriptor(
                0x01000002, "USB error (NTSTATUS " + (int)ntStatus + ", " + ntStatus + ")"))
        {
            // The message puts the numeric value before the enum name, because an NTSTATUS with no
            // named member prints only as its number. The field keeps the exact status for callers
            // that branch on particular kernel results.
            NtStatus = ntStatus;
        }
    }
}

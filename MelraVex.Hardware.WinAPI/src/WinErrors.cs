/*
 * Names for Win32 GetLastError codes, so a value from Marshal.GetLastWin32Error can be cast to
 * WinErrors and shown by name.
 */
namespace MelraVex.Hardware.WinAPI
{
    public static partial class WinCommon
    {
        /// <summary>
        /// Win32 system error codes (GetLastError) that the USB layer reports by name.
        /// </summary>
        public enum WinErrors : int
        {
            ERROR_SUCCESS = 0,
            ERROR_INVALID_FUNCTION = 1,
            ERROR_FILE_NOT_FOUND = 2,
            ERROR_ACCESS_DENIED = 5,
            ERROR_INVALID_HANDLE = 6,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_NOT_READY = 21,
            ERROR_BAD_COMMAND = 22,
            ERROR_GEN_FAILURE = 31,
            ERROR_INVALID_PARAMETER = 87,
            /// <summary>
            /// WinUSB pipe reads and writes fail with this code when the pipe's transfer timeout
            /// expires.
            /// </summary>
            ERROR_SEM_TIMEOUT = 121,
            ERROR_INSUFFICIENT_BUFFER = 122,
            ERROR_OPERATION_ABORTED = 995,
            ERROR_IO_INCOMPLETE = 996,
            ERROR_IO_PENDING = 997,
            ERROR_DEVICE_NOT_CONNECTED = 1167,
        }
    }
}

/*
 * Lists USB host stack status codes as named int values, grouped as success, pending, transfer
 * errors, host errors and codes reserved for the host controller driver. Values above 0x7FFFFFFF
 * are cast with unchecked because the underlying type is int. As a result, SUCCESS is zero,
 * PENDING is positive and every other member is negative.
 */
namespace MelraVex.Hardware.Usb
{
    public enum USBD_STATUS
    {
        USBD_STATUS_SUCCESS = 0x00000000,
        USBD_STATUS_PENDING = 0x40000000,
    
        /// <summary>
        /// unchecked((int)0xC0000000) gives -1073741824; without unchecked the compiler rejects the
        /// constant as out of int range.
        /// </summary>
        USBD_STATUS_ERROR = unchecked((int)0xC0000000),
        USBD_STATUS_CRC = unchecked((int)0xC0000001),
        USBD_STATUS_BTSTUFF = unchecked((int)0xC0000002),
        USBD_STATUS_DATA_TOGGLE_MISMATCH = unchecked((int)0xC0000003),
        USBD_STATUS_STALL_PID = unchecked((int)0xC0000004),
        USBD_STATUS_DEV_NOT_RESPONDING = unchecked((int)0xC0000005),
        USBD_STATUS_PID_CHECK_FAILURE = unchecked((int)0xC0000006),
        USBD_STATUS_UNEXPECTED_PID = unchecked((int)0xC0000007),
        USBD_STATUS_DATA_OVERRUN = unchecked((int)0xC0000008),
        USBD_STATUS_DATA_UNDERRUN = unchecked((int)0xC0000009),
        USBD_STATUS_RESERVED1 = unchecked((int)0xC000000A),
        USBD_STATUS_RESERVED2 = unchecked((int)0xC000000B),
        USBD_STATUS_BUFFER_OVERRUN = unchecked((int)0xC000000C),
        USBD_STATUS_BUFFER_UNDERRUN = unchecked((int)0xC000000D),
    
        /// <summary>
        /// 0xC000000E has no member, so a raw status with that value still casts to USBD_STATUS but
        /// prints as a number and fails Enum.IsDefined.
        /// </summary>
        USBD_STATUS_NOT_ACCESSED = unchecked((int)0xC000000F),
        USBD_STATUS_FIFO = unchecked((int)0xC0000010),
        USBD_STATUS_XACT_ERROR = unchecked((int)0xC0000011),
        USBD_STATUS_BABBLE_DETECTED = unchecked((int)0xC0000012),
        USBD_STATUS_DATA_BUFFER_ERROR = unchecked((int)0xC0000013),
    
        // This is used internally by the client transfer functions
        USBD_STATUS_ENDPOINT_HALTED = unchecked((int)0xC0000030),
    
        ////////////////////////////////////////////////////////////////////////////
        // HOST Error macros
        // driver xlates these to synthetic error code values
        USBD_STATUS_INVALID_URB_FUNCTION = unchecked((int)0x80000200),
        /// <summary>
        /// This group starts with 0x8. For example, 0x80000300 becomes -2147482880, still negative
        /// but different from the 0xC members in its leading hex digit.
        /// </summary>
        USBD_STATUS_INVALID_PARAMETER = unchecked((int)0x80000300),
        USBD_STATUS_ERROR_BUSY = unchecked((int)0x80000400),
        USBD_STATUS_REQUEST_FAILED = unchecked((int)0x80000500),
        USBD_STATUS_INVALID_PIPE_HANDLE = unchecked((int)0x80000600),
        USBD_STATUS_NO_BANDWIDTH = unchecked((int)0x80000700),
        USBD_STATUS_INTERNAL_HC_ERROR = unchecked((int)0x80000800),
        USBD_STATUS_ERROR_SHORT_TRANSFER = unchecked((int)0x80000900),
        /// <summary>
        /// From here the host error group switches to the 0xC prefix, so the leading digit alone
        /// cannot separate host errors from transfer errors.
        /// </summary>
        USBD_STATUS_BAD_START_FRAME = unchecked((int)0xC0000A00),
        USBD_STATUS_ISOCH_REQUEST_FAILED = unchecked((int)0xC0000B00),
        USBD_STATUS_FRAME_CONTROL_OWNED = unchecked((int)0xC0000C00),
        USBD_STATUS_FRAME_CONTROL_NOT_OWNED = unchecked((int)0xC0000D00),
        USBD_STATUS_NOT_SUPPORTED = unchecked((int)0xC0000E00),
        USBD_STATUS_INAVLID_CONFIGURATION_DESCRIPTOR = unchecked((int)0xC0000F00),
        USBD_STATUS_INSUFFICIENT_RESOURCES = unchecked((int)0xC0001000),
        USBD_STATUS_SET_CONFIG_FAILED = unchecked((int)0xC0002000),
        USBD_STATUS_BUFFER_TOO_SMALL = unchecked((int)0xC0003000),
        USBD_STATUS_INTERFACE_NOT_FOUND = unchecked((int)0xC0004000),
        USBD_STATUS_INAVLID_PIPE_FLAGS = unchecked((int)0xC0005000),
        USBD_STATUS_TIMEOUT = unchecked((int)0xC0006000),
        USBD_STATUS_DEVICE_GONE = unchecked((int)0xC0007000),
        USBD_STATUS_STATUS_NOT_MAPPED = unchecked((int)0xC0008000),
    
        //
        // WARNING: Reserved for HCD use.
        //
        USBD_STATUS_CANCELED = unchecked((int)0xC0010000),
        /// <summary>
        /// These reserved codes differ only in the 0x000F0000 digit, from 1 for CANCELED to 5 for
        /// ISO_NOT_ACCESSED_LATE.
        /// </summary>
        USBD_STATUS_ISO_NOT_ACCESSED_BY_HW = unchecked((int)0xC0020000),
        USBD_STATUS_ISO_TD_ERROR = unchecked((int)0xC0030000),
        USBD_STATUS_ISO_NA_LATE_USBPORT = unchecked((int)0xC0040000),
        USBD_STATUS_ISO_NOT_ACCESSED_LATE = unchecked((int)0xC0050000),
    }
}

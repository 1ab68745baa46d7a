/*
 * Holds the control codes passed as dwIoControlCode to the DeviceIoControl overloads in
 * EzUsbInterop. The driver picks the operation by the exact value, so a changed or mistyped
 * constant sends a different request.
 */
namespace MelraVex.Hardware.Usb.Internal
{
    internal struct IOCTL_EZUSB
    {
        private const uint EZUSB_IOCTL_INDEX = 0x800;

        public const uint GET_PIPE_INFO                 = 0x222000;
        public const uint GET_DEVICE_DESCRIPTOR         = 0x222004;
        public const uint GET_CONFIGURATION_DESCRIPTOR  = 0x222008;

        public const uint VENDOR_REQUEST                = 0x222014;
        public const uint ANCHOR_DOWNLOAD               = 0x22201C;
        /// <summary>
        /// The codes do not rise in even steps of four, as 0x222035 after 0x22201C and 0x222040
        /// after 0x22203D show, so a new entry cannot be worked out from its neighbours.
        /// </summary>
        public const uint RESETPIPE                     = 0x222035;
        public const uint ABORTPIPE                     = 0x22203D;
        public const uint SETINTERFACE                  = 0x222040;

        public const uint GET_STRING_DESCRIPTOR         = 0x222044;
        public const uint BULK_READ                     = 0x22204E;
        public const uint BULK_WRITE                    = 0x222051;

        public const uint GET_CURRENT_FRAME_NUMBER      = 0x222054; 

        public const uint VENDOR_OR_CLASS_REQUEST       = 0x222059;
        public const uint START_ISO_STREAM              = 0x222078;
        public const uint STOP_ISO_STREAM               = 0x22207C;
        public const uint READ_ISO_BUFFER               = 0x222082;
        public const uint GET_DRIVER_VERSION            = 0x222074;

        public const uint START_INTERRUPT_STREAM        = 0x22208A;
        public const uint STOP_INTERRUPT_STREAM         = 0x22208C;

        public const uint LOCK                          = 0x2220A0;
        public const uint UNLOCK                        = 0x2220A4;
    }
}

using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Тип передачи данных.
    /// </summary>
    internal enum ControlTransferDirection : byte
    {
        /// <summary>
        /// Unlike USB_SETUP_PAKET_REQ_TYPE, these values are unshifted small numbers, not bits
        /// already placed in the request-type byte.
        /// </summary>
        Host2Device = 0x00,
        Device2Host = 0x01,
    }

    /// <summary>
    /// Тип команд.
    /// </summary>
    internal enum ControlTransferRequestType : byte
    {
        /// <summary>
        /// Value 0x00-0x03 matches the two type bits before they are shifted left by 5.
        /// </summary>
        Standart = 0x00,
        Class = 0x01,
        Vendor = 0x02,
        Reserved = 0x03,
    }

    /// <summary>
    /// Тип, к которому адресована команда.
    /// </summary>
    internal enum ControlTransferRecipient : byte
    {
        /// <summary>
        /// Only three recipients are listed; the setup-packet value Other (0x03) has no member
        /// here.
        /// </summary>
        Device = 0x00,
        Interface = 0x01,
        Endpoint = 0x02,
    }

    /// <summary>
    /// Пакет с описателем запроса передачи по прерываниям, передаваемый драйверу USB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct INTERRUPT_TRANSFER_CONTROL
    {
        /// <summary>
        /// Номер точки доступа.
        /// </summary> 
        internal uint pipeNum;

        /// <summary>
        /// Хэндл объекта события выбранной точки доступа.
        /// </summary>
        internal uint hEvent;
    }
}

using System;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Описывает биты поля типа запроса setup-пакета.
    /// </summary>
    [Flags]
    internal enum USB_SETUP_PAKET_REQ_TYPE : byte
    {
        /// <summary>
        /// Bit 7 gives the direction; combine one value from each group with bitwise OR, for
        /// example DeviceToHost | Type_Vendor | Recipient_Device = 0xC0.
        /// </summary>
        HostToDevice = 0x00,
        DeviceToHost = 0x80,

        /// <summary>
        /// Bits 6-5 hold the type, so only one of these four values may be combined into a request
        /// type.
        /// </summary>
        Type_Standard = 0x00, // (00) - стандартный запрос.
        Type_Class = 0x20, // (01) - специфический для класса запрос.
        Type_Vendor = 0x40, // (10) - специфический для производителя запрос.
        Type_Reserved = 0x60, // (11) - зарезервировано.

        /// <summary>
        /// Bits 4-0 hold the recipient; zero-valued members such as this one cannot be detected
        /// with HasFlag.
        /// </summary>
        Recipient_Device = 0x00, // (00000) - устройство.
        Recipient_Interface = 0x01, // (00001) - интерфейс.
        Recipient_Endpoint = 0x02,  // (00010) - конечная точка.
        Recipient_Other = 0x03,   // (00011) - другое.
    }
}

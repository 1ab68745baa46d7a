/*
 * Names the bRequest codes of USB 2.0 standard requests. Values 2 and 4 have no member, so casting
 * either gives an unnamed value.
 */
namespace MelraVex.Hardware.Usb
{
    //Стандартные запросы (Chapter 9 USB 2.0 spec)
    internal enum UsbStandardRequestCode : byte
    {
        GET_STATUS = 0x00,
        CLEAR_FEATURE = 0x01,
        SET_FEATURE = 0x03,
        SET_ADDRESS = 0x05,
        GET_DESCRIPTOR = 0x06,
        SET_DESCRIPTOR = 0x07,
        GET_CONFIGURATION = 0x08,
        SET_CONFIGURATION = 0x09,
        GET_INTERFACE = 0x0A,
        SET_INTERFACE = 0x0B,
        SYNC_FRAME = 0x0C, 
    }
}

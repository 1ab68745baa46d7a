using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Usb.Internal
{
    /* Пакет загрузки данных в память чипа.
     * USHORT Offset - 16 битный адрес смещения памяти чипа */
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct ANCHOR_DOWNLOAD_CONTROL
    {
        /// <summary>
        /// Pack = 2 keeps the layout aligned to the 16-bit fields the driver expects.
        /// </summary>
        internal ushort Offset;
    }

    /// <summary>
    /// Пакет с описателем запроса производителя.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct VENDOR_REQUEST_IN
    {
        /// <summary>
        /// With Pack = 2 a padding byte follows bRequest, so the structure is 10 bytes; the field
        /// order must not change.
        /// </summary>
        internal byte bRequest;
        internal ushort wValue;
        internal ushort wIndex;
        internal ushort wLength;
        /// <summary>
        /// Direction is a byte flag separate from the setup request-type bits.
        /// </summary>
        internal byte direction;
        internal byte bData;
    }
}

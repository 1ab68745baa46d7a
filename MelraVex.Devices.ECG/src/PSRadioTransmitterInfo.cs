/*
 * Describes a transmitter's serial number, type, firmware version and build date and time,
 * byte-packed for native marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PSRadioTransmitterInfo
    {
        public UInt16 SerialNumber;
        public PSRadioTransmitterType TransmitterType;
        public UInt16 ProgVersion;

        /// <summary>
        /// Held inline as a fixed 11-character field, terminator included.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 11)]
        public string ProgDate;

        Byte Reserved;

        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 8)]
        public string ProgTime;
    }
}

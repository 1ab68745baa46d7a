/*
 * Status bit flags, and two packed packets that each start with the four-byte sized header and end
 * with a two-byte checksum.
 */
using System;
using System.Runtime.InteropServices;

using MelraVex.MathLib.Filters;

using MelraVex.Curves;
using MelraVex.MathLib.Common;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// The bits combine; for example, Monitoring together with SDCardPresent gives 0x05.
    /// </summary>
    [Flags]
    public enum EscargotStatus : ushort
    {
        None = 0,
        Monitoring = 0x01,
        PacemakerControl = 0x02,
        SDCardPresent = 0x04,
        SDCardRecording = 0x08,
        USBPower  = 0x10,
        SDCardRecordingWhenConnectionLost = 0x20,
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct EscargotStatusPacket
    {
        public BTECG_PacketHeaderWithSize Header;
        public EscargotStatus Status;
        /// <summary>
        /// This field is private but is still part of the marshalled layout, which makes the packet
        /// 8 bytes: header 4, status 2, checksum 2.
        /// </summary>
        ushort CheckSum;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct EscargotWiFiRSSIPacket
    {
        public BTECG_PacketHeaderWithSize Header;
        public byte SignalQuality;
        /// <summary>
        /// The packet is 7 bytes: header 4, quality 1, checksum 2.
        /// </summary>
        ushort CheckSum;
    }
}

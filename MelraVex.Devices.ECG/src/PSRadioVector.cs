/*
 * Receives one decoded radio frame from the native decoder, byte-packed so fields follow its
 * output order without padding.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PSRadioVector
    {
        internal UInt32 State;
        internal UInt32 WrongBitsCount;
        internal UInt32 LockState;
        internal UInt32 ReceiveLevel;
        internal UInt16 TransmitterSN;
        internal UInt16 ChannelNumber;
        internal UInt32 TransmitterPower;
        internal UInt32 BreakAndButtonInfo;

        /// <summary>
        /// Held inline as exactly 21 Int32 samples, 84 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        internal Int32[] Data;
    }
}

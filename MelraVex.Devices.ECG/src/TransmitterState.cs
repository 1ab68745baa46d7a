/*
 * Describes a transmitter's frequency codes, test code and mode flags in byte-packed layout for
 * native interop.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    /// <summary>
    /// Flags combine bitwise in one byte; for example SAW | FLASH is 5.
    /// </summary>
    [Flags]
    public enum PSRadioTransmitterFlags : byte
    {
        SAW          = 1 << 0,
        TEST_CODE    = 1 << 1,
        FLASH        = 1 << 2,
        FLASH_250HZ  = 1 << 3,
        TR_250HZ     = 1 << 4,
        RF_ENABLED   = 1 << 5
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PSRadioTransmitterState
    {
        /// <summary>
        /// Held inline as exactly 10 bytes.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] FreqCodes;
        public byte TestCode;
        public PSRadioTransmitterFlags Flags;
    }
}

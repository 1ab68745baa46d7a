/*
 * Holds a receiver's radio channel and frequency mode in byte-packed layout for native interop.
 */
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PSRadioReceiverState
    {
        public PSRadioChannel RadioChannel;
        public PSRadioFreqMode FreqMode;
        
        byte Reserved;
    }
}

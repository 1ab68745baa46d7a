/*
 * Names the transmitter kind as a 16-bit value; 1 is unassigned.
 */
namespace MelraVex.Devices
{
    public enum PSRadioTransmitterType : ushort
    {
        BCC = 0,
        /* reserved */
        XEMICS = 2
    }
}

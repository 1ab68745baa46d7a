/*
 * Handler signature for NINDEXEvent, taking the sender and an NINDEXEventArgs.
 */
namespace MelraVex.Devices
{
    public delegate void NINDEXEventHandler(object sender, NINDEXEventArgs e);
}

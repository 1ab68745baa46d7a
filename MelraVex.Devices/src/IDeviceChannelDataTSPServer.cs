/*
 * Exposes an enabled flag, a port and a channel number, and raises NINDEXEvent.
 */
namespace MelraVex.Devices
{
    public interface IDeviceChannelDataTSPServer
    {
        bool Enabled { get; set; }
        int Port { get; set; }
        int ChannelNum { get; set; }
        event NINDEXEventHandler NINDEXEvent;
    }
}

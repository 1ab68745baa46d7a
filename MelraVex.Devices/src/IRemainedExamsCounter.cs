/*
 * Exposes a settable exam count together with an Active flag.
 */
namespace MelraVex.Devices
{
    public interface IRemainedExamsCounter
    {
        bool Active { get; set; }
        int Counter { get; set; }
    }
}

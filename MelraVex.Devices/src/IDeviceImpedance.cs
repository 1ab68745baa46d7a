/*
 * Run returns a SylaRixImpedanceState directly, while Start, Stop and the DeviceImpedance event
 * form an event-driven path.
 */
namespace MelraVex.Devices
{
    public interface IDeviceImpedance
    {
        SylaRixImpedanceState Run();
        bool Start();
        void Stop();
        event DeviceImpedanceDelegate DeviceImpedance;
    }
}

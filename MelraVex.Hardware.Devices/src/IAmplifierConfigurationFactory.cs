/*
 * Contract for obtaining a monitoring configuration through a single debug factory method.
 */
namespace MelraVex.Hardware.Devices
{
    public interface IAmplifierConfigurationFactory
    {
        IAmplifierMonitoringCfg Dbg_FactoryMonitoringCfg();
    }
}

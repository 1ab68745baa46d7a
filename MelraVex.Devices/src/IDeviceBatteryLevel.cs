/*
 * Battery level can be read on demand or received through BatteryLevelChanged.
 */
namespace MelraVex.Devices
{
    public interface IDeviceBatteryLevel
    {
        float GetBatteryLevel();
        event BatteryLevelChangedDelegate BatteryLevelChanged;
    }
}

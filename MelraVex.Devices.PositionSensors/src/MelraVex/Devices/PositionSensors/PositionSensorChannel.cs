/*
 * Holds one sensor channel's state: sample frequency plus curve type and subtype, with the other
 * numeric state fields zero and the flag false.
 */
using MelraVex.Common;

namespace MelraVex.Devices.PositionSensors
{
    /// <summary>
    /// Канал датчика положения.
    /// </summary>
    public class PositionSensorChannel
    {
        public PositionSensorChannel(CurveType curveType, CurveSubType curveSubType, string name, int frequency, CurveUnits units)
        {
            ChannelState = new DeviceChannelState(frequency, 0, 0, 0, false, curveType, curveSubType);
        }

        public DeviceChannelState ChannelState { get; }
    }
}

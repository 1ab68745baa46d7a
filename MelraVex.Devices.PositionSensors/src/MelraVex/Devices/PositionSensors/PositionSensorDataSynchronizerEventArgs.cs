/*
 * An event argument type for the data synchronizer event; it carries no data.
 */
using System;

namespace MelraVex.Devices.PositionSensors
{
    public class PositionSensorDataSynchronizerEventArgs : EventArgs
    {
    }
}

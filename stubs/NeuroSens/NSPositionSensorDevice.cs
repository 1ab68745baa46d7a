// Stand-in for the NeuroSens position-sensor device (NSPositionSensorDevice), whose driver is not in the
// repository: no device is ever reached, so Open reports that there is no connection to the sensor and
// the state stays Disconnected. It has no abilities and no channels. Compiled into
// MelraVex.Devices.PositionSensors.
using System;

using MelraVex.Devices.PositionSensors.Properties;

namespace MelraVex.Devices.PositionSensors
{
    public class NSPositionSensorDevice : PositionSensor
    {
        public NSPositionSensorDevice(string serialNumber) : base(serialNumber, 0)
        {
        }

        public override string GetName() => "NeuroSens";

        protected override PositionSensorAbilities GetAbilities() => PositionSensorAbilities.None;

        protected override void SetupChannels()
        {
        }

        public override bool Open()
        {
            CheckActive(false);
            throw new Exception(Resources.str_NoDeviceConnection);
        }

        public override PositionSensorState State => PositionSensorState.Disconnected;

        public override string Description => string.Format("NeuroSens [{0}] ({1})", SerialNo, State);

        public override string StatusText => State.ToString();

        public override int NavigationFrequency
        {
            get { return 0; }
            set { throw new Exception(string.Format("Frequency ({0}Hz) is not supported", value)); }
        }

        public override int[] NavigationFrequencies => new int[0];
    }
}

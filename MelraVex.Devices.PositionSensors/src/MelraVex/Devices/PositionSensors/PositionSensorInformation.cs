/*
 * Holds a position sensor's identity and its latest condition. Model, serial number and port are
 * fixed at construction, while electrode breaks, the per-channel EMG break flags, battery and
 * signal levels and connection status are settable.
 */
namespace MelraVex.Devices.PositionSensors
{
    /// <summary>
    /// Описание датчика положения и его текущее состояние (батарея, связь, обрывы электродов ЭМГ).
    /// </summary>
    public class PositionSensorInformation
    {
        /// <summary>
        /// PortName stays null when no port name is passed.
        /// </summary>
        public PositionSensorInformation(PositionSensorModel model, string serialNumber, string portName = null)
        {
            Model = model;
            SerialNumber = serialNumber;
            PortName = portName;
        }

        public PositionSensorModel Model { get; }
        public string SerialNumber { get; }
        public string PortName { get; }

        /// <summary>
        /// A flags value, so several broken electrodes combine; NoBreaks is 0.
        /// </summary>
        public PositionSensorEMGElectrodeBreaks EMGElectrodeBreaks { get; set; }
        public bool EMG1BreakState { get; set; }
        public bool EMG2BreakState { get; set; }
        public float BatteryLevel { get; set; }
        public float SignalLevel { get; set; }
        public bool IsConnected { get; set; }
    }
}

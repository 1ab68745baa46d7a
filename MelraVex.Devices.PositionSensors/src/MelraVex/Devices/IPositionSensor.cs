/*
 * Declares the contract for a motion sensor: read-only abilities and identity, switchable data
 * sources and EMG filter options, and calls for Wi-Fi settings, impedance mode and
 * orientation-filter reset.
 */
using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Describes the position (motion) sensor.
    /// </summary>
    public interface IPositionSensor
    {
        /// <summary>
        /// A flags value whose bits combine: Accelerometer|Gyroscope is 0x05, and None (0) means no
        /// ability.
        /// </summary>
        PositionSensorAbilities Abilities { get; }
        Guid ID { get; }
        Guid GroupID { get; set; }

        bool Accelerometer { get; set; }
        bool WideRangeAccelerometer { get; set; }
        bool Gyroscope { get; set; }
        bool Magnetometer { get; set; }
        bool AxisAngles { get; set; }
        bool EMG { get; set; }
        bool UseDataStorage { get; set; }

        MelraVex.Devices.PositionSensors.PositionSensorInformation SensorInformation { get; set; }

        void ReadWiFiSettings(out string ssid, out string password);
        void WriteWiFiSettings(string ssid, string password);
        void SetImpedanceMode(bool state);
        void ResetOrientationFilter();

        float EmgHFFilterFrequency { get; set; }
        bool EmgLFFiltersEnabled { get; set; }
        string RecordName { get; set; }
    }
}

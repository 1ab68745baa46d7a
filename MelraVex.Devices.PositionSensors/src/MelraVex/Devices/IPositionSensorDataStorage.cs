using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Describes the data storage (SD-card) of the position sensor.
    /// </summary>
    public interface IPositionSensorDataStorage
    {
        void Open();
        void Close();
        /// <summary>
        /// Both Start methods return nothing. Table entries and record data arrive through the
        /// RecordHeader and RecordLoading events below, so subscribe before starting.
        /// </summary>
        void StartRecordTableLoading();
        void StartRecordLoading(PositionSensorRecordInfo recordInfo);
        void CancelRecordLoading();
        void FormatRecordTable();

        bool IsOpened { get; }
        bool IsRecordLoading { get; }
        bool IsCardPresent { get; }

        event RecordInfoHandler RecordHeader;
        event RecordLoadingHandler RecordLoading;
    }

    /// <summary>
    /// Describes abilities of the position sensor.
    /// </summary>
    [Flags]
    public enum PositionSensorAbilities : uint
    {
        /// <summary>Has no abilities.</summary>
        None = 0,
        /// <summary>Has accelerometer (lowrange).</summary>
        Accelerometer = 0x01,
        /// <summary>Has wide-range accelerometer.</summary>
        WideRangeAccelerometer = 0x02,
        /// <summary>Has gyroscope.</summary>
        Gyroscope = 0x04,
        /// <summary>Has magnetometer.</summary>
        Magnetometer = 0x08,
        /// <summary>Calculates axis angles.</summary>
        AxisAngles = 0x10,
        /// <summary>Has EMG sensor.</summary>
        EMG = 0x20,
        /// <summary>Has ECG sensor.</summary>
        ECG = 0x40,
        /// <summary>Has ability to store data on SD-card.</summary>
        DataStorage = 0x80
    }

    /// <summary>
    /// Represents the position sensor's record loading status enumeration.
    /// </summary>
    public enum PositionSensorRecordLoadingStatus
    {
        /// <summary>Record loading is active.</summary>
        Loading = 0,
        /// <summary>Record loading is cancelled.</summary>
        Cancelled = 1,
        /// <summary>Record loading is successfully completed.</summary>
        Completed = 2
    }

    /// <summary>
    /// Handlers get the sender, so one handler can serve several storages and tell them apart.
    /// </summary>
    public delegate void RecordInfoHandler(object sender, PositionSensorRecordInfoArgs e);
    public delegate void RecordLoadingHandler(object sender, PositionSensorRecordLoadingArgs e);
}

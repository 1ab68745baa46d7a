using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Common;

using NSPS = MelraVex.Devices.PositionSensors;
using Props = MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    /// Обёртка для двухканального рукава миограмм
    /// </summary>
    public class NeuroSens : IECGDevice, IBatteryStatus, IWiFiStatus
    {
        /// <summary>
        /// Код устройства для идентификации TCP-клиентов на сервере
        /// </summary>
        public const ushort NetworkDeviceCode = 3;

        /// <summary>
        /// Объект, предоставляющий внутренний интерфейс доступа к устройству
        /// </summary>
        private NSPS.PositionSensor sensor;

        /// <summary>
        /// Two EMG channels; the order matches the channel index given to GetChannelState.
        /// </summary>
        private CurveSubType[] ECG_SubTypes = new CurveSubType[] { CurveSubType.EMG1, CurveSubType.EMG2 };

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="serialNumber">Серийный номер прибора</param>
        public NeuroSens(string serialNumber)
        {
            // Only EMG from the sensor is used here; the file name and 0.0 are passed as given to
            // CreateSensor.
            sensor = NSPS.PositionSensor.CreateSensor(new NSPS.PositionSensorInformation(NSPS.PositionSensorModel.NeuroSens, serialNumber), "Emulation.edf", 0.0);

            sensor.ReceiveData += Sensor_ReceiveData;

            // Kept as a fixed list taken once at construction; SetSamplingFrequencyIndex indexes
            // the same sensor list.
            SamplingFrequencies = sensor.EMGFrequencies.Select(f => Convert.ToSingle(f)).ToList();
        }

        /// <summary>
        /// Перенаправление событий устройства внешним подписчикам
        /// </summary>
        private void Sensor_ReceiveData(object sender, ReceiveDataArgs e)
        {
            // Data is only passed on while Active is set, so inactive devices stay silent even if
            // the sensor sends data.
            if (Active)
                ReceiveData?.Invoke(this, e);
        }

        #region IECGDevice members

        public override string ToString() => DisplayName + " (" + SerialNo + ")";

        /// <summary>
        /// Открыть прибор
        /// </summary>
        public bool Open()
        {
            // Motion sensors are turned off and only EMG with a 0.05 Hz high-pass filter is
            // enabled; this is done only after a successful open.
            bool res = sensor.Open();
            if (res)
            {
                sensor.Accelerometer = false;
                sensor.Gyroscope = false;
                sensor.Magnetometer = false;
                sensor.AxisAngles = false;
                sensor.EmgLFFiltersEnabled = false;
                sensor.EmgHFFiltersEnabled = true;
                sensor.EmgHFFilterFrequency = 0.05f;
                sensor.EMG = true;
            }

            return res;
        }

        /// <summary>
        /// Начать передачу данных от прибора
        /// </summary>
        public bool BeginTransmit() => sensor.BeginTransmit();

        /// <summary>
        /// Остановить передачу данных от прибора
        /// </summary>
        public void StopTransmit() => sensor.StopTransmit();

        /// <summary>
        /// Закрыть прибор
        /// </summary>
        public void Close() => sensor.Close();

        /// <summary>
        /// Получение количества каналов прибора
        /// </summary>
        /// <returns>количество каналов</returns>
        public int GetChannelsCount()
        {
            return 2;
        }

        /// <summary>
        /// N and R belong to channel 1 and Y and P to channel 2; ElectrodeBreaks returns flags in
        /// this same order.
        /// </summary>
        private static ECGElectrode[] electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.Y, ECGElectrode.P };

        /// <summary>
        /// Получить состояние канала прибора
        /// </summary>
        /// <param name="index">номер канала</param>
        /// <returns>состояние</returns>
        public DeviceChannelState GetChannelState(int index)
        {
            // Only ECG mode is possible, because MonitoringMode always returns ECG; the index must
            // be 0 or 1.
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                    return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
            }

            return null;
        }

        /// <summary>
        /// Получить состояние отведения прибора
        /// </summary>
        /// <param name="electrode">отведение</param>
        /// <returns>состояние</returns>
        public bool IsBreaked(ECGElectrode electrode)
        {
            switch (electrode)
            {
                case ECGElectrode.N:
                    return sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel1Negative);/// Отсоединён ли отрицательный электрод канала 1
                case ECGElectrode.R:
                    return sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel1Positive);/// Отсоединён ли положительный электрод канала 1
                case ECGElectrode.Y:
                    return sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel2Negative);/// Отсоединён ли отрицательный электрод канала 2
                case ECGElectrode.P:
                    return sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel2Positive);/// Отсоединён ли положительный электрод канала 2
                default:
                    return false;
            }
        }

        /// <summary>
        /// Получить состояние отведения прибора
        /// </summary>
        /// <param name="cType">тип отведения</param>
        /// <returns>состояние</returns>
        public bool IsBreaked(CurveSubType cType)
        {
            switch (cType)
            {
                case CurveSubType.EMG1:
                    return sensor.SensorInformation.EMG1BreakState;
                case CurveSubType.EMG2:
                    return sensor.SensorInformation.EMG2BreakState;
            }

            return false;
        }

        /// <summary>
        /// Инициировать сброс фильтров
        /// </summary>
        public void ResetFilters() => sensor.ResetFilters();

        public void SetSamplingFrequencyIndex(int index)
        {
            // The index must be valid for EMGFrequencies; an out-of-range index throws.
            sensor.EMGFrequency = sensor.EMGFrequencies[index];
        }

        #endregion

        #region IECGDevice specific virtual property set

        public bool SupportsMonitoringMode(ECGDeviceMonitoringMode mMode) => mMode == ECGDeviceMonitoringMode.ECG;

        #endregion

        #region IECGDevice properties

        /// <summary>
        /// Получение названия устройства
        /// </summary>
        public string DeviceName => sensor.DeviceName;

        /// <summary>
        /// Получение отображаемого названия устройства
        /// </summary>
        public string DisplayName => Props.Resources.str_NeuroSens;

        /// <summary>
        /// Получение версии прибора
        /// </summary>
        public string DeviceVersion => "1.0";

        /// <summary>
        /// Серийный номер прибора
        /// </summary>
        public string SerialNo => sensor.SensorInformation.SerialNumber;

        /// <summary>
        /// Порт подключения прибора
        /// </summary>
        public ECGDevicePort Port
        {
            // Port, Mode and MonitoringMode are fixed values; their setters ignore what is
            // written.
            get { return ECGDevicePort.Network; }
            set { }
        }

        /// <summary>
        /// Режим работы прибора
        /// </summary>
        public ECGDeviceMode Mode
        {
            get { return ECGDeviceMode.Monitoring; }
            set { }
        }

        /// <summary>
        /// Режим мониторинга прибора
        /// </summary>
        public ECGDeviceMonitoringMode MonitoringMode
        {
            get { return ECGDeviceMonitoringMode.ECG; }
            set { }
        }

        /// <summary>
        /// Допустимые режимы мониторинга
        /// </summary>
        public ECGDeviceMonitoringMode[] MonitoringModes
        {
            get { return new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG }; }
        }

        /// <summary>
        /// Частота дискретизации
        /// </summary>
        public float SamplingFrequency => sensor.EMGFrequency;

        /// <summary>
        /// Получение набора поддерживаемых прибором частот дискретизации
        /// </summary>
        public List<float> SamplingFrequencies { get; }

        /// <summary>
        /// Получение / установка состояния работы прибора
        /// </summary>
        public bool Active
        {
            // Active is kept on the sensor itself, so Sensor_ReceiveData sees the same flag.
            get => sensor.Active;
            set => sensor.Active = value;
        }

        /// <summary>
        /// Получение состояния передачи данных
        /// </summary>
        public bool Transmitting => sensor.Transmitting;

        /// <summary>
        /// Получение / установка непрерывного режима работы
        /// </summary>
        public bool DirectDataTransmition
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Получение набора отведений устройства
        /// </summary>
        public ECGElectrode[] Electrodes => electrodes;

        /// <summary>
        /// Получение набора состояний отведений устройства
        /// </summary>
        public bool[] ElectrodeBreaks
        {
            get
            {
                // Flags are read fresh on each call and given in the same order as Electrodes.
                return new bool[]
                {
                                    sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel1Negative), /// Отсоединён ли отрицательный электрод канала 1
                                    sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel1Positive), /// Отсоединён ли положительный электрод канала 1
                                    sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel2Negative), /// Отсоединён ли отрицательный электрод канала 2
                                    sensor.SensorInformation.EMGElectrodeBreaks.HasFlag(NSPS.PositionSensorEMGElectrodeBreaks.Channel2Positive)  /// Отсоединён ли положительный электрод канала 2
                };
            }
        }

        /// <summary>
        /// Получение набора состояний отведений устройства
        /// </summary>
        public bool[] LeadBreaks
        {
            get { return new bool[] { sensor.SensorInformation.EMG1BreakState, sensor.SensorInformation.EMG2BreakState }; }
        }
        #endregion

        #region IECGDevice properties COMSpecific

        /// <summary>
        /// Получение / установка названия COM-порта
        /// </summary>
        public string SerialPortName
        {
            get { return ""; }
            set { }
        }
        #endregion

        #region IECGDevice properties BTSpecific

        /// <summary>
        /// Получение / установка аппаратного адреса устройства Bluetooth
        /// </summary>
        public long BTAddress
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Получение / установка имени сервера Bluetooth-устройства
        /// </summary>
        public string BTServerName
        {
            get { return ""; }
            set { }
        }
        #endregion

        #region IECGDevice events

        /// <summary>
        /// Событие ошибки работы прибора
        /// </summary>
        public event DeviceErrorDelegate DeviceError;

        /// <summary>
        /// Событие приёма данных от устройства
        /// </summary>
        public event ReceiveDataDelegate ReceiveData;

        /// <summary>
        /// Событие отправки прибором данных об импедансах
        /// </summary>
        public event ImpedanceDataDelegate ImpedanceData;
        #endregion

        #region IBatteryStatus Members

        public bool BatteryActive
        {
            // Battery and Wi-Fi values fall back to false or 0 when the sensor or its information
            // is null.
            get { return !(sensor == null || sensor.SensorInformation == null); }
        }

        public int BatteryCharge
        {
            get { return sensor != null && sensor.SensorInformation != null ? Convert.ToInt32(sensor.SensorInformation.BatteryLevel) : 0; }
        }

        #endregion

        #region IWiFiStatus Members

        public bool WiFiConnected
        {
            get { return sensor != null && sensor.SensorInformation != null ? sensor.SensorInformation.IsConnected : false; }
        }

        public int WiFiRSSI
        {
            // RSSI is always 0; only the signal level percent comes from the sensor.
            get { return 0; }
        }

        public int WiFiSignalQualityPercent
        {
            get { return sensor != null && sensor.SensorInformation != null ? Convert.ToInt32(sensor.SensorInformation.SignalLevel) : 0; }
        }

        #endregion
    }
}

/*
 * Base for position sensors. CreateSensor picks the concrete class by model and attaches the
 * description. The constructor captures the creating thread's dispatcher and turns on each channel
 * the subclass reports in GetAbilities. After that, a channel setter accepts only a channel listed
 * there, refuses any change while transmitting, and calls SetupChannels after a real change. The
 * battery, signal and state helpers copy current values into SensorInformation when one is
 * attached, and Close stops transmission before the base close.
 */
using System;
using System.Linq;
using System.Windows.Threading;

using MelraVex.Devices.PositionSensors.Properties;

namespace MelraVex.Devices.PositionSensors
{
    /// <summary>
    /// Базовый класс датчика положения (эмулятор, Xsens, NeuroSens). Флаги каналов (Accelerometer…EMG)
    /// начинаются с возможностей датчика; данные приходят через событие ReceiveData.
    /// </summary>
    public abstract class PositionSensor : SylaRix
    {
        protected Dispatcher dispatcher;
        protected float batteryLevel;
        protected float signalLevel;
        protected bool accelerometer;
        protected bool wideRangeAccelerometer;
        protected bool gyroscope;
        protected bool magnetometer;
        protected bool axisAngles;
        protected bool emg;

        /// <summary>
        /// Starts at 0, and that value is not checked against EMGFrequencies until a new value is
        /// set.
        /// </summary>
        private int emgFrequency;

        /// <summary>
        /// Данные доставляются через диспетчер потока, создавшего датчик.
        /// </summary>
        protected PositionSensor(string serialNumber, int deviceIndex) : base(serialNumber)
        {
            // CurrentDispatcher creates a dispatcher for this thread if it has none, so the
            // captured one always belongs to the constructing thread.
            dispatcher = Dispatcher.CurrentDispatcher;

            // GetAbilities is called from the base constructor, before the subclass constructor
            // body runs, so it must not rely on fields set there.
            PositionSensorAbilities abilities = GetAbilities();
            accelerometer = abilities.HasFlag(PositionSensorAbilities.Accelerometer);
            wideRangeAccelerometer = abilities.HasFlag(PositionSensorAbilities.WideRangeAccelerometer);
            gyroscope = abilities.HasFlag(PositionSensorAbilities.Gyroscope);
            magnetometer = abilities.HasFlag(PositionSensorAbilities.Magnetometer);
            axisAngles = abilities.HasFlag(PositionSensorAbilities.AxisAngles);
            emg = abilities.HasFlag(PositionSensorAbilities.EMG);
        }

        /// <summary>
        /// Создаёт датчик по модели из описания; описание сохраняется в SensorInformation.
        /// </summary>
        public static PositionSensor CreateSensor(PositionSensorInformation info, string edfFile, double emulationLastSecondsToUse)
        {
            PositionSensor sensor;
            // Emulator and Xsens get their own classes, and every other model becomes an NS
            // device. Only the emulator uses edfFile and the seconds limit, and it always gets
            // device index 0.
            switch (info.Model)
            {
                case PositionSensorModel.Emulator:
                    sensor = new PositionSensorEmulator(info.SerialNumber, edfFile, 0, emulationLastSecondsToUse);
                    break;
                case PositionSensorModel.Xsens:
                    sensor = new XsensPositionSensor(info.SerialNumber, info.PortName);
                    break;
                default:
                    sensor = new NSPositionSensorDevice(info.SerialNumber);
                    break;
            }
            // This is set only after construction, so SensorInformation is still null inside
            // constructors; the On…Changed helpers check for that.
            sensor.SensorInformation = info;
            return sensor;
        }

        protected abstract PositionSensorAbilities GetAbilities();
        protected abstract void SetupChannels();

        public abstract PositionSensorState State { get; }
        public abstract string Description { get; }
        public abstract string StatusText { get; }
        public abstract int NavigationFrequency { get; set; }
        public abstract int[] NavigationFrequencies { get; }

        /// <summary>
        /// The base list is empty, so setting EMGFrequency throws for every value unless a subclass
        /// overrides the list.
        /// </summary>
        public virtual int[] EMGFrequencies => new int[0];

        public virtual int EMGFrequency
        {
            get { return emgFrequency; }
            set
            {
                // Example: with EMGFrequencies {500, 1000}, setting 750 throws and leaves the old
                // value in place.
                if (!EMGFrequencies.Contains(value))
                    throw new Exception(string.Format("Frequency ({0}Hz) is not supported", value));
                emgFrequency = value;
            }
        }

        public virtual float EmgHFFilterFrequency { get; set; }
        public bool EmgLFFiltersEnabled { get; set; }
        public bool EmgHFFiltersEnabled { get; set; }

        public PositionSensorInformation SensorInformation { get; set; }

        public bool Accelerometer
        {
            get { return accelerometer; }
            set { SetChannels(ref accelerometer, value, PositionSensorAbilities.Accelerometer); }
        }

        public bool WideRangeAccelerometer
        {
            get { return wideRangeAccelerometer; }
            set { SetChannels(ref wideRangeAccelerometer, value, PositionSensorAbilities.WideRangeAccelerometer); }
        }

        public bool Gyroscope
        {
            get { return gyroscope; }
            set { SetChannels(ref gyroscope, value, PositionSensorAbilities.Gyroscope); }
        }

        public bool Magnetometer
        {
            get { return magnetometer; }
            set { SetChannels(ref magnetometer, value, PositionSensorAbilities.Magnetometer); }
        }

        public bool AxisAngles
        {
            get { return axisAngles; }
            set { SetChannels(ref axisAngles, value, PositionSensorAbilities.AxisAngles); }
        }

        public bool EMG
        {
            get { return emg; }
            set { SetChannels(ref emg, value, PositionSensorAbilities.EMG); }
        }

        /// <summary>
        /// Включить можно только имеющийся у датчика канал; выключить можно любой. Меняется только
        /// вне передачи данных.
        /// </summary>
        private void SetChannels(ref bool channel, bool value, PositionSensorAbilities ability)
        {
            // This check comes first, so a setter throws while transmitting even when the value
            // would not change.
            CheckTransmitting(false);
            // Abilities are read again on every call. Turning a channel off never fails this
            // check.
            if (value && !GetAbilities().HasFlag(ability))
                throw new NotSupportedException(Resources.str_FeatureIsNotSupported);
            // SetupChannels runs only when the value actually changes.
            if (channel != value)
            {
                channel = value;
                SetupChannels();
            }
        }

        /// <summary>
        /// Останавливает передачу, пока датчик ещё активен, затем закрывает его.
        /// </summary>
        public override void Close()
        {
            // If StopTransmit throws, base.Close is not reached and the device stays open.
            if (Transmitting)
                StopTransmit();
            base.Close();
        }

        protected void CheckActive(bool active)
        {
            // The message names the state the caller needed: requiring active on an inactive
            // sensor gives "not active".
            if (Active != active)
                throw new InvalidOperationException(active ? Resources.str_DeviceIsNotActive : Resources.str_DeviceIsActive);
        }

        protected void CheckTransmitting(bool transmitting)
        {
            if (Transmitting != transmitting)
                throw new InvalidOperationException(transmitting ? Resources.str_DeviceIsNotTransmitting : Resources.str_DeviceIsTransmitting);
        }

        protected void OnBatteryLevelChanged()
        {
            if (SensorInformation != null)
                SensorInformation.BatteryLevel = batteryLevel;
        }

        protected void OnSignalLevelChanged()
        {
            if (SensorInformation != null)
                SensorInformation.SignalLevel = signalLevel;
        }

        protected void OnStateChaged()
        {
            if (SensorInformation != null)
                SensorInformation.IsConnected = State == PositionSensorState.Connected || State == PositionSensorState.Transmitting;
        }
    }
}

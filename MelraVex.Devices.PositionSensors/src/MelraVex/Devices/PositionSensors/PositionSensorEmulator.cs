/*
 * Plays back recorded signals from an EDF file as if they came from a live position sensor.
 * SetEDFFile loads the recording and derives the abilities from the channel subtypes that its
 * curve events name. SetupChannels then reads each available channel into its own in-memory
 * buffer, starting at an optional offset from the end. BeginTransmit adds the instance to a static
 * list that one shared 50 ms timer walks, and on each tick GenerateDeviceData reads one interval's
 * worth of samples per channel and posts them to the dispatcher. The timer is created with the
 * first transmitting emulator and disposed when the last one stops.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Threading;
using System.IO;

using MelraVex.Common;
using MelraVex.Components;
using MelraVex.Components.Converters;




namespace MelraVex.Devices.PositionSensors
{
    public class PositionSensorEmulator : PositionSensor
    {
        /// <summary>
        /// Joined with Path.Combine in front of every name passed to SetEDFFile(string) and used in
        /// SignalFilesDirectory; being static, a change affects all instances.
        /// </summary>
        public static string EmulateFilesDirectoryRoot = "SensorEmulatorFiles";
        public static string EmulateFilesSubdirectoryPrefix = "";


        /// <summary>
        /// The navigation list is what NavigationFrequency accepts and the EMG list is what
        /// EMGFrequency accepts; the instance defaults take the second entry of each.
        /// </summary>
        private static int[] NaviFreqs = new int[] { 100, 200 };
        private static int[] EMGFreqs = new int[] { 1000, 2000 };

        /// <summary>
        /// Tick period of the shared timer, also used to size each packet: a channel delivers
        /// SampleFrequency * 50 / 1000 samples per tick.
        /// </summary>
        private const int TimerIntervalMS = 50;


        /// <summary>
        /// Emulators currently transmitting; this list object is also the lock that guards both
        /// itself and the static timer.
        /// </summary>
        private static List<PositionSensorEmulator> activeSensors = new List<PositionSensorEmulator>(5);
        private static MMTimer timer = null;

        private List<PositionSensorChannel> channels = new List<PositionSensorChannel>();
        /// <summary>
        /// One buffer per entry in channels at the same index; AddChannel adds to both lists
        /// together only on success, so they stay aligned.
        /// </summary>
        private List<LoopBuffer<float>> dataBuffers = new List<LoopBuffer<float>>();
        private PositionSensorState sensorState = PositionSensorState.Disconnected;
        private int navigationFrequency = NaviFreqs[1];
        private int emgFrequency = EMGFreqs[1];
        private EDF edf;
        private int edfSensorIndex;
        private bool isReset;
        /// <summary>
        /// Guards channels and dataBuffers between SetupChannels and the timer-driven
        /// GenerateDeviceData.
        /// </summary>
        private object dataLatch = new object();
        /// <summary>
        /// Start of playback in seconds from the beginning of the recording; 0 plays the whole
        /// file.
        /// </summary>
        private double offsetInSeconds;
        private PositionSensorAbilities abilities;



        /// <summary>
        /// Registers a sensor for ticks, ignoring duplicates, and starts the shared timer on the
        /// first registration.
        /// </summary>
        private static void AddActiveSensor(PositionSensorEmulator sensor)
        {
            lock (activeSensors)
            {
                if (!activeSensors.Contains(sensor))
                    activeSensors.Add(sensor);
                if (timer == null)
                {
                    timer = new MMTimer();
                    timer.Tick += TimerTick;
                    timer.Start(TimerIntervalMS, true);
                }
            }
        }

        /// <summary>
        /// When no sensor remains, the timer is stopped, unhooked, disposed and nulled, so a later
        /// AddActiveSensor creates a fresh one.
        /// </summary>
        private static void RemoveActiveSensor(PositionSensorEmulator sensor)
        {
            lock (activeSensors)
            {
                if (activeSensors.Contains(sensor))
                    activeSensors.Remove(sensor);
                if (activeSensors.Count == 0)
                {
                    timer.Stop();
                    timer.Tick -= TimerTick;
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        /// <summary>
        /// Runs on the timer callback; holding the list lock keeps sensors from being added or
        /// removed mid-iteration, and delivery itself is only queued to the dispatcher.
        /// </summary>
        private static void TimerTick(object sender, EventArgs e)
        {
            lock (activeSensors)
            {
                foreach (PositionSensorEmulator sensor in activeSensors)
                    sensor.GenerateDeviceData();
            }
        }

        /// <summary>
        /// Rewinds every transmitting emulator together, so several recordings restart in step.
        /// </summary>
        public static void ResetAll()
        {
            lock (activeSensors)
            {
                foreach (PositionSensorEmulator sensor in activeSensors)
                    sensor.Reset();
            }
        }



        public PositionSensorEmulator(string serialNumber, string edfFile, int edfSensorIndex = 0, double emulationLastSecondsToUse = 0) :
            base(serialNumber, 0)
        {
            SetEDFFile(edfFile, edfSensorIndex, emulationLastSecondsToUse);
        }

        public PositionSensorEmulator(string serialNumber, EDF edfFile, int edfSensorIndex = 0, double emulationLastSecondsToUse = 0) :
            base(serialNumber, 0)
        {
            SetEDFFile(edfFile, edfSensorIndex, emulationLastSecondsToUse);
        }

        /// <summary>
        /// Replaces the playback source, stopping transmission first because the buffers are
        /// rebuilt; a null EDF throws FileNotFoundException. Ability flags are combined with |= and
        /// not cleared here.
        /// </summary>
        public void SetEDFFile(EDF edfFile, int edfSensorIndex = 0, double emulationLastSecondsToUse = 0)
        {
            if (Transmitting)
                StopTransmit();
            this.edfSensorIndex = edfSensorIndex;

            if (edfFile == null)
                throw new FileNotFoundException("EDF file not found.");
            edf = edfFile;

            // Duration in seconds is block length times block count, for example 1 s blocks times
            // 600 blocks gives 600 s.
            this.EDFDataDuration = TimeSpan.FromSeconds(edf.BlockLength * edf.BlocksCount);

            // With a positive emulationLastSecondsToUse only the tail is played: 600 s of data
            // with 120 s requested gives an offset of 480 s.
            offsetInSeconds = emulationLastSecondsToUse > 0 ? this.EDFDataDuration.TotalSeconds - emulationLastSecondsToUse : 0;

            if (EDFChannelExists(CurveSubType.All_CH_101))
            {
                abilities |= PositionSensorAbilities.Accelerometer;
                accelerometer = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_104))
            {
                abilities |= PositionSensorAbilities.WideRangeAccelerometer;
                wideRangeAccelerometer = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_107))
            {
                abilities |= PositionSensorAbilities.Gyroscope;
                gyroscope = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_110))
            {
                abilities |= PositionSensorAbilities.Magnetometer;
                magnetometer = true;
            }
            // Axis angles need both the first axis-angle subtype and the first quaternion subtype,
            // while EMG needs either EMG channel.
            if (EDFChannelExists(CurveSubType.All_CH_201) && EDFChannelExists(CurveSubType.All_CH_205))
            {
                abilities |= PositionSensorAbilities.AxisAngles;
                axisAngles = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_301) || EDFChannelExists(CurveSubType.All_CH_302))
            {
                abilities |= PositionSensorAbilities.EMG;
                emg = true;
            }

            SetupChannels();
        }

        /// <summary>
        /// Same steps as the EDF overload, except that it opens the file itself.
        /// </summary>
        public void SetEDFFile(string edfFile, int edfSensorIndex = 0, double emulationLastSecondsToUse = 0)
        {
            if (Transmitting)
                StopTransmit();
            this.edfSensorIndex = edfSensorIndex;

            // The name is resolved under the static root and prefix, and a missing file throws
            // before the current EDF is replaced.
            string edfFileName = Path.Combine(EmulateFilesDirectoryRoot, EmulateFilesSubdirectoryPrefix, edfFile);
            if (!File.Exists(edfFileName))
                throw new FileNotFoundException("EDF file not found.", edfFileName);

            edf = new EDF(edfFileName);
            this.EDFDataDuration = TimeSpan.FromSeconds(edf.BlockLength * edf.BlocksCount);

            offsetInSeconds = emulationLastSecondsToUse > 0 ? this.EDFDataDuration.TotalSeconds - emulationLastSecondsToUse : 0;

            if (EDFChannelExists(CurveSubType.All_CH_101))
            {
                abilities |= PositionSensorAbilities.Accelerometer;
                accelerometer = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_104))
            {
                abilities |= PositionSensorAbilities.WideRangeAccelerometer;
                wideRangeAccelerometer = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_107))
            {
                abilities |= PositionSensorAbilities.Gyroscope;
                gyroscope = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_110))
            {
                abilities |= PositionSensorAbilities.Magnetometer;
                magnetometer = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_201) && EDFChannelExists(CurveSubType.All_CH_205))
            {
                abilities |= PositionSensorAbilities.AxisAngles;
                axisAngles = true;
            }
            if (EDFChannelExists(CurveSubType.All_CH_301) || EDFChannelExists(CurveSubType.All_CH_302))
            {
                abilities |= PositionSensorAbilities.EMG;
                emg = true;
            }

            SetupChannels();
        }


        public override string ToString()
        {
            return Description;
        }

        public override string GetName()
        {
            return "Sensor Emulator";
        }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        protected override PositionSensorAbilities GetAbilities()
        {
            return abilities;
        }

        public string SignalFilesDirectory
        {
            get
            {
                // Per-serial-number folder under the same root and prefix that are used for EDF
                // files.
                return Path.Combine(EmulateFilesDirectoryRoot, EmulateFilesSubdirectoryPrefix, serialNo);
            }
        }

        public override int GetChannelsCount()
        {
            return channels.Count;
        }

        public override DeviceChannelState GetChannelState(int index)
        {
            return channels[index].ChannelState;
        }



        private bool EDFChannelExists(CurveSubType subType)
        {
            return GetEDFChannel(subType) > -1;
        }

        /// <summary>
        /// Scans curve-point events whose text starts with C: for the subtype and the current
        /// edfSensorIndex, and returns the number after the colon in the first field. An event
        /// reading C:5;N:All_CH_101;SI:0 yields 5 for All_CH_101 and sensor index 0. Returns -1
        /// when nothing matches, and a number that does not parse moves the scan on to the next
        /// event.
        /// </summary>
        private int GetEDFChannel(CurveSubType subType)
        {
            for (int i = 0; i < edf.Events.Count; i++)
            {
                EventCurvePoint ecp;
                if ((ecp = edf.Events[i] as EventCurvePoint) != null)
                {
                    // The N: and SI: fields must match whole ';'-separated fields, so a subtype name
                    // that is a prefix of another, or an index such as 1 against 12, does not match.
                    // The first match wins.
                    string[] fields = ecp.Text.Split(';');
                    if (ecp.Text.StartsWith("C:") && fields.Contains(string.Format("N:{0}", subType)) && fields.Contains(string.Format("SI:{0}", edfSensorIndex)))
                    {
                        int channel;
                        if (int.TryParse(ecp.Text.Split(';')[0].Split(':')[1], out channel))
                            return channel;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Loads the channel's remaining signal into a new buffer and registers the channel at the
        /// EDF's own sample rate. It returns false and adds nothing when the subtype is absent;
        /// SetupChannels ignores the result, so that subtype simply gets no channel.
        /// </summary>
        private bool AddChannel(CurveType cType, CurveSubType subType, string name, CurveUnits units)
        {
            int edfChannel = GetEDFChannel(subType);
            if (edfChannel == -1)
                return false;

            LoopBuffer<float> dataBuffer = new LoopBuffer<float>();
            int frequency = Convert.ToInt32(edf.GetFrequency(edfChannel));
            // First block for the playback offset: 480 s at 100 Hz with 100 ticks per block starts
            // at block 480.
            int firstBlock = Convert.ToInt32(offsetInSeconds * frequency / edf.TicksInBlock[edfChannel]);
            int i = firstBlock;
            // Reads consecutive blocks until ReadData returns null, growing the buffer by each
            // block and writing it at the previous end.
            while (true)
            {
                float[] data = edf.ReadData(edfChannel, i);
                if (data != null)
                {
                    dataBuffer.Length += data.Length;
                    dataBuffer.Position = dataBuffer.Length - data.Length;
                    dataBuffer.Write(data, 0, data.Length);
                    i++;
                }
                else
                    break;
            }

            channels.Add(new PositionSensorChannel(cType, subType, name, frequency, units));

            // Rewound so that playback starts at the first loaded sample, which is the offset
            // point.
            dataBuffer.Position = 0;
            dataBuffers.Add(dataBuffer);

            return true;
        }

        /// <summary>
        /// Rebuilds both lists under dataLatch, so a timer tick never sees them half built. The
        /// order of the groups here fixes the channel index order of every data array sent.
        /// </summary>
        protected override void SetupChannels()
        {
            lock (dataLatch)
            {
                channels.Clear();
                dataBuffers.Clear();

                if (Accelerometer)
                {
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_101, "Low Noise Accelerometer X", CurveUnits.CU_ACC_G);
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_102, "Low Noise Accelerometer Y", CurveUnits.CU_ACC_G);
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_103, "Low Noise Accelerometer Z", CurveUnits.CU_ACC_G);
                }
                if (WideRangeAccelerometer)
                {
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_104, "Wide Range Accelerometer X", CurveUnits.CU_ACC_G);
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_105, "Wide Range Accelerometer Y", CurveUnits.CU_ACC_G);
                    AddChannel(CurveType.CT_ACC, CurveSubType.All_CH_106, "Wide Range Accelerometer Z", CurveUnits.CU_ACC_G);
                }
                if (Gyroscope)
                {
                    AddChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_107, "Gyroscope X", CurveUnits.CU_ANGULAR_SPD_DEG);
                    AddChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_108, "Gyroscope Y", CurveUnits.CU_ANGULAR_SPD_DEG);
                    AddChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_109, "Gyroscope Z", CurveUnits.CU_ANGULAR_SPD_DEG);
                }
                if (Magnetometer)
                {
                    AddChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_110, "Magnetometer X", CurveUnits.CU_MF);
                    AddChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_111, "Magnetometer Y", CurveUnits.CU_MF);
                    AddChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_112, "Magnetometer Z", CurveUnits.CU_MF);
                }
                if (AxisAngles)
                {
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_201, "Axis Angle A", CurveUnits.CU_D);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_202, "Axis Angle X", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_203, "Axis Angle Y", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_204, "Axis Angle Z", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_205, "Quaternion 0", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_206, "Quaternion 1", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_207, "Quaternion 2", CurveUnits.CU_NONE);
                    AddChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_208, "Quaternion 3", CurveUnits.CU_NONE);
                }
                if (EMG)
                {
                    AddChannel(CurveType.CT_EMG, CurveSubType.All_CH_301, "EMG CH1", CurveUnits.CU_EMG_MV);
                    AddChannel(CurveType.CT_EMG, CurveSubType.All_CH_302, "EMG CH2", CurveUnits.CU_EMG_MV);
                }
            }
        }

        /// <summary>
        /// Marks the emulator active and connected with full battery and signal; no hardware is
        /// involved. isReset makes the first packet report no packet loss.
        /// </summary>
        public override bool Open()
        {
            CheckActive(false);

            active = true;
            SetupChannels();
            SetState(PositionSensorState.Connected);

            batteryLevel = 100;
            OnBatteryLevelChanged();
            signalLevel = 100;
            OnSignalLevelChanged();

            isReset = true;

            return true;
        }

        /// <summary>
        /// Runs base close first, then drops the state and levels to zero and empties the channel
        /// list.
        /// </summary>
        public override void Close()
        {
            base.Close();
            SetState(PositionSensorState.Disconnected);

            batteryLevel = 0;
            OnBatteryLevelChanged(); 
            signalLevel = 0;
            OnSignalLevelChanged();

            channels.Clear();
        }

        /// <summary>
        /// State change and timer registration happen only if the base accepts the transmit;
        /// registration comes last, so the first tick already sees Transmitting.
        /// </summary>
        public override bool BeginTransmit()
        {
            CheckActive(true);
            CheckTransmitting(false);

            if (base.BeginTransmit())
            {
                SetState(PositionSensorState.Transmitting);
                isReset = true;
                AddActiveSensor(this);
                return true;
            }
            else
                return false;
        }

        public override void StopTransmit()
        {
            CheckActive(true);
            CheckTransmitting(true);

            // Unregistered before leaving Transmitting; RemoveActiveSensor takes the same list
            // lock as TimerTick, so it waits for any tick in progress.
            RemoveActiveSensor(this);

            SetState(PositionSensorState.Connected);

            base.StopTransmit();
        }

        private void GenerateDeviceData()
        {
            if (Transmitting)
            {
                lock (dataLatch)
                {
                    bool dataRead = false;

                    float[][] data = new float[channels.Count][];
                    for (int c = 0; c < channels.Count; c++)
                    {
                        // Samples per tick: 200 Hz gives 200 * 50 / 1000 = 10, and a 2000 Hz
                        // channel gives 100.
                        int count = Convert.ToInt32(channels[c].ChannelState.SampleFrequency * TimerIntervalMS / 1000.0f);
                        data[c] = new float[count];
                        dataBuffers[c].Read(data[c], 0, count);
                        // A packet is sent when at least one channel asked for samples.
                        dataRead |= count > 0;
                    }

                    if (dataRead)
                    {
                        // The first packet after Open, BeginTransmit or Reset passes 0 as packet
                        // loss, and every later one passes 1.
                        int packetLoss = isReset ? 0 : 1;
                        isReset = false;
                        // Queued on the dispatcher, so OnReceiveData runs there later and not on
                        // the timer thread; each tick allocates new arrays, so the posted data is
                        // not reused.
                        dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ReceiveDataArgs>(OnReceiveData), new ReceiveDataArgs(data, null, packetLoss));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the state-changed notification only on an actual change.
        /// </summary>
        private void SetState(PositionSensorState state)
        {
            if (sensorState != state)
            {
                sensorState = state;
                OnStateChaged();
            }
        }

        /// <summary>
        /// Buffers are rewound to the playback start only while transmitting; otherwise only the
        /// packet-loss flag is reset.
        /// </summary>
        public override void Reset()
        {
            isReset = true;
            if (Transmitting)
            {
                for (int c = 0; c < dataBuffers.Count; c++)
                    dataBuffers[c].Position = 0;
            }
        }

        public override PositionSensorState State
        {
            get
            {
                return sensorState;
            }
        }

        public override string Description
        {
            get
            {
                return "Sensor Emulator [" + SerialNo + "] (" + State.ToString() + ")";
            }
        }

        public override string StatusText
        {
            get
            {
                return State.ToString();
            }
        }

        public override int NavigationFrequency
        {
            get
            {
                return navigationFrequency;
            }
            // Accepted only while not transmitting and only if listed in NaviFreqs. An accepted
            // change rebuilds the channels, whose rates still come from the EDF.
            set
            {
                CheckTransmitting(false);

                if (navigationFrequency != value)
                {
                    if (NavigationFrequencies.Contains(value))
                    {
                        navigationFrequency = value;
                        SetupChannels();
                    }
                    else
                        throw new Exception(string.Format("Frequency ({0}Hz) is not supported", value));
                }
            }
        }

        public override int[] NavigationFrequencies
        {
            get
            {
                return NaviFreqs;
            }
        }

        public override int EMGFrequency
        {
            get
            {
                return emgFrequency;
            }
            // Same checks as NavigationFrequency, but the value is only stored and the channels
            // are not rebuilt.
            set
            {
                CheckTransmitting(false);

                if (emgFrequency != value)
                {
                    if (EMGFrequencies.Contains(value))
                    {
                        emgFrequency = value;
                    }
                    else
                        throw new Exception(string.Format("Frequency ({0}Hz) is not supported", value));
                }
            }
        }

        public override int[] EMGFrequencies
        {
            get
            {
                return EMGFreqs;
            }
        }

        /// <summary>
        /// Fixed at 20; assignments have no effect.
        /// </summary>
        public override float EmgHFFilterFrequency
        {
            get
            {
                return 20;
            }
            set
            {
            }
        }


        /// <summary>
        /// Length of the whole loaded recording, computed by SetEDFFile before the playback offset
        /// is applied.
        /// </summary>
        public TimeSpan EDFDataDuration
        {
            get;
            private set;
        }
    }
}

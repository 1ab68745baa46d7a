/*
 * Drives an Xsens motion tracker through the XDA library bindings as a position sensor. Open
 * connects a serial port through one static XsControl, puts the device into configuration mode and
 * requests quaternion, acceleration, rate-of-turn and magnetic-field output at the navigation
 * rate. BeginTransmit switches the device to measurement mode and StopTransmit switches it back.
 * Live packets arrive through DeviceDataCallback on the library's thread, are copied and posted to
 * the dispatcher, and DataReceived turns each one into one sample per channel in the order
 * SetupChannels builds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

using MelraVex.Common;
using XDA;




namespace MelraVex.Devices.PositionSensors
{
    internal class XsensPositionSensor : PositionSensor
    {
        /// <summary>
        /// Shared by every instance, so all sensors open their ports through one control object.
        /// </summary>
        private static XsControl xsControl = new XsControl();
        /// <summary>
        /// Only 100 Hz is offered, and navigationFrequency starts at 100, so setting any other
        /// value throws.
        /// </summary>
        private static int[] NaviFreqs = new int[] { 100 };


        private string serialPortName;
        private XsPortInfo portInfo;
        private XsDevice device;
        private int navigationFrequency = 100;
        private PositionSensorState state = PositionSensorState.Disconnected;
        /// <summary>
        /// Held so the same callback can be removed, added again and finally disposed.
        /// </summary>
        private DeviceDataCallback dataCallback;

        private List<PositionSensorChannel> channels = new List<PositionSensorChannel>();



        /// <summary>
        /// Lists each scanned port with a non-empty name, taking the device ID as serial number and
        /// the port name for connecting. A scan error is shown in a message box, and the devices
        /// gathered before it are still returned.
        /// </summary>
        public static List<PositionSensorInformation> DiscoverDevices()
        {
            List<PositionSensorInformation> sensors = new List<PositionSensorInformation>();
            
            try
            {
                XsPortInfoArray ports = XsScanner.scanPorts();
                for (uint i = 0; i < ports.size(); i++)
                {
                    XsPortInfo portInfo = ports.at(i);
                    if (portInfo.portName().toString() != "")                         
                        sensors.Add(new PositionSensorInformation(PositionSensorModel.Xsens, 
                            portInfo.deviceId().toXsString().toString(),
                            portInfo.portName().toString()));
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

            return sensors;
        }




        /// <summary>
        /// Only stores the port name; nothing is opened until Open.
        /// </summary>
        public XsensPositionSensor(string serialNumber, string serialPortName) :
            base(serialNumber, 0)
        {
            this.serialPortName = serialPortName;
        }

        public override string ToString()
        {
            return Description;
        }

        public override string GetName()
        {
            return "Xsens Sensor";
        }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        /// <summary>
        /// Fixed set matching the four measurement outputs that Open configures.
        /// </summary>
        protected override PositionSensorAbilities GetAbilities()
        {
            return PositionSensorAbilities.Accelerometer |
                   PositionSensorAbilities.Gyroscope |
                   PositionSensorAbilities.Magnetometer |
                   PositionSensorAbilities.AxisAngles;
        }

        public override int GetChannelsCount()
        {
            return channels.Count;
        }

        public override DeviceChannelState GetChannelState(int index)
        {
            return channels[index].ChannelState;
        }



        /// <summary>
        /// Every channel runs at navigationFrequency, and the groups are added in the order
        /// DataReceived fills them, so both methods must change together.
        /// </summary>
        protected override void SetupChannels()
        {
            channels.Clear();

            if (Accelerometer)
            {
                channels.Add(new PositionSensorChannel(CurveType.CT_ACC, CurveSubType.All_CH_101, "Accelerometer X", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ACC, CurveSubType.All_CH_102, "Accelerometer Y", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ACC, CurveSubType.All_CH_103, "Accelerometer Z", navigationFrequency, CurveUnits.CU_EMG_MV));
            }
            if (Gyroscope)
            {
                channels.Add(new PositionSensorChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_107, "Gyroscope X", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_108, "Gyroscope Y", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ANGULAR_SPD, CurveSubType.All_CH_109, "Gyroscope Z", navigationFrequency, CurveUnits.CU_EMG_MV));
            }
            if (Magnetometer)
            {
                channels.Add(new PositionSensorChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_110, "Magnetometer X", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_111, "Magnetometer Y", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_MAGNETIC, CurveSubType.All_CH_112, "Magnetometer Z", navigationFrequency, CurveUnits.CU_EMG_MV));
            }
            if (AxisAngles)
            {
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_201, "Axis Angle A", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_202, "Axis Angle X", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_203, "Axis Angle Y", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_204, "Axis Angle Z", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_205, "Quaternion 0", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_206, "Quaternion 1", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_207, "Quaternion 2", navigationFrequency, CurveUnits.CU_EMG_MV));
                channels.Add(new PositionSensorChannel(CurveType.CT_ORIENTATION, CurveSubType.All_CH_208, "Quaternion 3", navigationFrequency, CurveUnits.CU_EMG_MV));
            }
        }

        public override bool Open()
        {
            CheckActive(false);

            SetupChannels();

            // Connecting is raised before any port work; on failure the catch block sets
            // Disconnected.
            SetState(PositionSensorState.Connecting);

            try
            {
                // Opens the discovered port at 115200 baud.
                portInfo = new XsPortInfo(new XsString(serialPortName), XsBaudRate.XBR_115k2);

                if (!xsControl.openPort(portInfo))
                    throw new Exception("Unable to open sensor port");

                device = new XsDevice(xsControl.device(portInfo.deviceId()));
                dataCallback = new DeviceDataCallback(this);
                device.addCallbackHandler(dataCallback);

                // The device is put in configuration mode before setOutputConfiguration and stays
                // there until BeginTransmit.
                if (!device.gotoConfig())
                    throw new Exception("Unable to configurate sensor");

                XsOutputConfigurationArray configArray = new XsOutputConfigurationArray();
                // Counter, fine sample time and status word are given 0 as rate, while the four
                // measurement outputs use navigationFrequency, which is 100 with the only
                // supported value.
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_PacketCounter, 0));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_SampleTimeFine, 0));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_Quaternion, Convert.ToUInt16(navigationFrequency)));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_Acceleration, Convert.ToUInt16(navigationFrequency)));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_RateOfTurn, Convert.ToUInt16(navigationFrequency)));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_MagneticField, Convert.ToUInt16(navigationFrequency)));
                configArray.push_back(new XsOutputConfiguration(XsDataIdentifier.XDI_StatusWord, 0));

                if (!device.setOutputConfiguration(configArray))
                    throw new Exception("Unable to set output configuration");

                // The sensor is marked active only after every step has succeeded.
                active = true;
                SetState(PositionSensorState.Connected);

                return true;

            }
            catch (Exception err)
            {
                // Releases whatever was acquired before the failure, then rethrows, so a failed
                // Open leaves nothing open.
                FreeResources();
                SetState(PositionSensorState.Disconnected);
                throw err;
            }

        }

        /// <summary>
        /// Each resource is null-checked and nulled after release, so a second call does nothing.
        /// The port is closed only when a device was obtained.
        /// </summary>
        private void FreeResources()
        {
            if (device != null)
            {
                xsControl.closePort(portInfo);
                device.Dispose();
                device = null;
            }

            if (portInfo != null)
            {
                portInfo.Dispose();
                portInfo = null;
            }
            if (dataCallback != null)
            {
                dataCallback.Dispose();
                dataCallback = null;
            }
        }
    
        /// <summary>
        /// Transmission is stopped first, so the device is back in configuration mode and the
        /// callback is removed before resources are released; base.Close runs last.
        /// </summary>
        public override void Close()
        {
            CheckActive(true);

            if (Transmitting)
                StopTransmit();

            batteryLevel = 0;
            OnBatteryLevelChanged();

            active = false;

            FreeResources();

            SetState(PositionSensorState.Disconnected);

            channels.Clear();

            base.Close();
        }

        public override bool BeginTransmit()
        {
            CheckActive(true);
            CheckTransmitting(false);

            // Removing before adding keeps the handler from being registered twice if it is still
            // attached.
            device.removeCallbackHandler(dataCallback);
            device.addCallbackHandler(dataCallback);

            if (!device.gotoMeasurement())  
                throw new Exception("Unable to set measurement mode");

            
            // State and battery change before the base call, and the base result is returned.
            SetState(PositionSensorState.Transmitting);

            batteryLevel = 100;
            OnBatteryLevelChanged();

            return base.BeginTransmit();
        }

        public override void StopTransmit()
        {
            CheckActive(true);
            CheckTransmitting(true);

            // A failure throws before the state or the base transmit flag changes, leaving the
            // sensor Transmitting.
            if (!device.gotoConfig())
                throw new Exception("Unable to configurate sensor");

            // The handler is removed here and added again in BeginTransmit.
            device.removeCallbackHandler(dataCallback);

            SetState(PositionSensorState.Connected);

            base.StopTransmit();
        }

        /// <summary>
        /// Called on the library's callback thread for each live packet.
        /// </summary>
        internal void DataHandler(XsDataPacket packet)
        {
            // It is recommended to cache the packet here (XsThreadedDevice::addLiveCallbackHandler comment)
            // packet is destructed in the extern module, but XsDataPacket copy constructor makes another instance
            // and so another values
            dispatcher.BeginInvoke(new Action<XsDataPacket>(DataReceived), new XsDataPacket(packet));
        }

        /// <summary>
        /// Runs on the dispatcher thread; packets arriving after StopTransmit are dropped, and the
        /// copied packet is disposed in either case.
        /// </summary>
        private void DataReceived(XsDataPacket packet)
        {
            if (Transmitting)
            {
                XsEuler euler = packet.orientationEuler();
                XsCalibratedData calData = packet.calibratedData();

                // One single-sample array per channel; index marks the first slot of the next
                // enabled group.
                float[][] data = new float[channels.Count][];
                for (int i = 0; i < data.Length; i++)
                    data[i] = new float[1];

                int index = 0;

                if (Accelerometer)
                {
                    for (uint y = 0; y < 3; y++)
                        data[index + y][0] = Convert.ToSingle(calData.m_acc.value(y));
                    index += 3;
                }
                if (Gyroscope)
                {
                    for (uint y = 0; y < 3; y++)
                        data[index + y][0] = Convert.ToSingle(calData.m_gyr.value(y));
                    index += 3;
                }
                if (Magnetometer)
                {
                    for (uint y = 0; y < 3; y++)
                        data[index + y][0] = Convert.ToSingle(calData.m_mag.value(y));
                    index += 3;
                }
                if (AxisAngles)
                {
                    // Roll, pitch and yaw go to the slots after Axis Angle A, which stays 0. With
                    // all four abilities index is 9 here, so slots 10 to 12 get the angles and the
                    // quaternion w, x, y, z fills 13 to 16, 17 channels in total.
                    data[index + 1][0] = Convert.ToSingle(euler.roll());
                    data[index + 2][0] = Convert.ToSingle(euler.pitch());
                    data[index + 3][0] = Convert.ToSingle(euler.yaw());
                    index += 4;
                    
                    XsQuaternion q = packet.orientationQuaternion();
                    data[index + 0][0] = Convert.ToSingle(q.w());
                    data[index + 1][0] = Convert.ToSingle(q.x());
                    data[index + 2][0] = Convert.ToSingle(q.y());
                    data[index + 3][0] = Convert.ToSingle(q.z());
                }

                // Called directly because this already runs on the dispatcher; packet loss is
                // always passed as 0.
                OnReceiveData(new ReceiveDataArgs(data, null, 0));
                
            }
            packet.Dispose();
        }

        private void SetState(PositionSensorState state)
        {
            if (this.state != state)
            {
                this.state = state;
                OnStateChaged();
            }
        }

        /// <summary>
        /// No state to rewind for this device, so this does nothing.
        /// </summary>
        public override void Reset()
        {
            
        }

        public override PositionSensorState State
        {
            get { return state; }
        }

        public override string Description
        {
            get
            {
                return string.Format("Xsens Sensor [{0}] ({1})", SerialNo, State);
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
    }

    /// <summary>
    /// Forwards the library's live-data callback to the owning sensor; info responses are ignored.
    /// </summary>
    internal class DeviceDataCallback : XsCallback
    {
        private XsensPositionSensor sensor;

        public DeviceDataCallback(XsensPositionSensor sensor)
        {
            this.sensor = sensor;
        }

        protected override void onLiveDataAvailable(SWIGTYPE_p_XsDevice dev, XsDataPacket packet)
        {
            sensor.DataHandler(packet);            
        }

        protected override void onInfoResponse(SWIGTYPE_p_XsDevice dev, XsInfoRequest request)
        {
        }
    }
}

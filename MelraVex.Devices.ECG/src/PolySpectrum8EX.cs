/*
 * Drives an eight-channel ECG recorder over Bluetooth, a serial line or a Bluetooth client. It
 * starts the port reader, runs a timer that sends text commands, decodes the incoming byte stream
 * into samples and derives output curves for the selected monitoring mode. DataReceived assembles
 * frames whose first byte has its top bit set and decodes absolute, incremental, temperature,
 * battery and lost-frame records into the shared data array. It then writes one or more output
 * samples per frame into OutBuffer, filters them and raises OnReceiveData. The timer handshake
 * waits on firstPacket, which DataReceived sets, and Init resets that and all decoder state before
 * each session.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using MelraVex.Common;
using MelraVex.MathLib.Filters;
using System.Globalization;

namespace MelraVex.Devices
{
    /// <summary>
    /// Implements IBatteryStatus through BatteryActive and BatteryCharge; BatteryCharge is filled
    /// from battery frames that the timer requests.
    /// </summary>
    public class PolySpectrum8EX : ECGDevice, IBatteryStatus
    {

        #region Static

        public static string DeviceNameSign = "PS-8/EX";
        /// <summary>
        /// Scale from decoded integer counts to output units; all eight electrode channels and the
        /// resp value in data[8] are multiplied by it.
        /// </summary>
        private static readonly float Discrete = 1.33e-6f;
        /// <summary>
        /// Magnitude above which a channel is flagged broken: 261888 counts, about 0.3483 after
        /// scaling by Discrete. Absolute frames can decode up to ±1048575 counts, so larger
        /// readings still reach this test.
        /// </summary>
        private static readonly float BreakLimit = Discrete * 261888;
        /// <summary>
        /// Selectable rates in Hz. SamplingFrequency indexes this list by the numeric value of
        /// frequencyMode, so the list order must match that enum.
        /// </summary>
        private static readonly List<float> PS8EXFreqs = new List<float>() { 250, 500, 1000 };

        /// <summary>
        /// Asks the device storage for serial numbers stored for this device type on the Bluetooth
        /// port.
        /// </summary>
        public static string[] GetSerialNumbers()
        {
            return ECGDeviceStorage.FindDeviceSerialNumbers<PolySpectrum8EX>(ECGDevicePort.Bluetooth).ToArray();
        }

        /// <summary>
        /// Splits on spaces and dashes and returns the fifth piece, or an empty string when there
        /// are fewer than five. For example "A-B C D E" splits into A, B, C, D, E and returns "E".
        /// Empty pieces from adjacent separators still count toward the position.
        /// </summary>
        public static string ExtractSerial(string name)
        {
            string[] s = name.Split(new char[] { ' ', '-' });
            if (s.Length > 4)
                return s[4];
            else
                return "";            
        }

        #endregion

        #region Load/Save

        #endregion
            
        #region ConstructingAndInitializing

        public PolySpectrum8EX()
            : base()
        {
            Initialize();
        }

        public PolySpectrum8EX(string serialNo)
            : base(serialNo)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors run this after the base constructor, so these defaults replace any the
        /// base set: ECG mode, Bluetooth port and a 15 ms data smoother.
        /// </summary>
        private void Initialize()
        {
            MonitoringMode = ECGDeviceMonitoringMode.ECG;
            Port = ECGDevicePort.Bluetooth;
            DataSmootherStepMS = 15;
            UseDataSmoother = true;
        }

        #endregion

        #region Common

        /// <summary>
        /// Finds the stored Bluetooth descriptor for serialNo and copies its BTAddress. When none
        /// is found it returns false and leaves BTAddress unchanged.
        /// </summary>
        public override bool Detect()
        {   
            ECGDeviceDescriptor d = ECGDeviceStorage.FindDevice<PolySpectrum8EX>(ECGDevicePort.Bluetooth, serialNo);          
            if (d != null)
                BTAddress = d.BTAddress;
            return d != null;
        }

        #endregion

        #region Init

        /// <summary>
        /// Latest decoded value per source: indices 0-7 are the eight electrode channels, 8 the
        /// scaled resp value and 9 the temperature. Values persist between frames and calls,
        /// because incremental frames add to them and lost-frame padding repeats them.
        /// </summary>
        private float[] data = new float[10];
        /// <summary>
        /// Defaults to 1000 Hz. It is read by SamplingFrequency and by Timer_Elapsed when choosing
        /// the start command.
        /// </summary>
        private PS8EXFrequencyMode frequencyMode = PS8EXFrequencyMode.F1000;

        /// <summary>
        /// Each subtype table gives the output channel order for one monitoring mode. Its length
        /// equals the count GetChannelsCount returns for that mode, and its order matches the
        /// OutBuffer writes in DataReceived. Every table ends with the HR and battery subtypes.
        /// </summary>
        private readonly MelraVex.Common.CurveSubType[] ECG_SubTypes = new CurveSubType[] { 
              CurveSubType.LeadI, CurveSubType.LeadII, CurveSubType.LeadIII, CurveSubType.LeadAVR, CurveSubType.LeadAVL, CurveSubType.LeadAVF, CurveSubType.LeadV1, CurveSubType.LeadV2,
              CurveSubType.LeadV3, CurveSubType.LeadV4, CurveSubType.LeadV5, CurveSubType.LeadV6, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] Frank_SubTypes = new CurveSubType[] { 
             CurveSubType.ChestFranklX, CurveSubType.ChestFranklY, CurveSubType.ChestFranklZ, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] Nehb_SubTypes = new CurveSubType[] { 
            CurveSubType.NehbD, CurveSubType.NehbA, CurveSubType.NehbJ, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] SPHG4_SubTypes = new CurveSubType[] { 
            CurveSubType.LeadI, CurveSubType.LeadII, CurveSubType.LeadIII, CurveSubType.LeadAVR, CurveSubType.LeadAVL, CurveSubType.LeadAVF,
            CurveSubType.SPHGChannel1, CurveSubType.SPHGChannel2, CurveSubType.SPHGChannel3, CurveSubType.SPHGChannel0, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        /// <summary>
        /// Cabrera order lists the limb leads as aVL, I, -aVR, II, aVF, III; DataReceived computes
        /// -aVR as (I+II)/2.
        /// </summary>
        private readonly MelraVex.Common.CurveSubType[] ECG_Cabrera_SubTypes = new CurveSubType[] { 
            CurveSubType.LeadAVL, CurveSubType.LeadI, CurveSubType.LeadMinusAVR, CurveSubType.LeadII, CurveSubType.LeadAVF, CurveSubType.LeadIII,
            CurveSubType.LeadV1, CurveSubType.LeadV2, CurveSubType.LeadV3, CurveSubType.LeadV4, CurveSubType.LeadV5, CurveSubType.LeadV6,
            CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] ECG_SlopakPartilla_SubTypes = new CurveSubType[] { 
            CurveSubType.PartillaR_V6, CurveSubType.PartillaR_V5, CurveSubType.PartillaR_V4, CurveSubType.PartillaR_V3, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] ECG_McFeeParungao_SubTypes = new CurveSubType[] { 
            CurveSubType.McFeeParungao_V2, CurveSubType.McFeeParungao_V5, CurveSubType.McFeeParungao_V6, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        private readonly MelraVex.Common.CurveSubType[] DirectChannels_SubTypes = new CurveSubType[] { 
              CurveSubType.LeadI, CurveSubType.LeadII, CurveSubType.ChannelDirect2, CurveSubType.ChannelDirect3, CurveSubType.ChannelDirect4, CurveSubType.ChannelDirect5, 
              CurveSubType.ChannelDirect6, CurveSubType.ChannelDirect7, CurveSubType.CurveHR, CurveSubType.CurveBatt };

        /// <summary>
        /// Only for the Bluetooth port and a SerialNo that parses as an integer of 50 or less does
        /// this assign a fixed PinCode on BD. Other ports, larger numbers and non-numeric serials
        /// leave it as is.
        /// </summary>
        protected override void SetupPort()
        {
            int serNo; 
            if (Port == ECGDevicePort.Bluetooth && int.TryParse(SerialNo, out serNo) && serNo <= 50)
                BD.PinCode = "<BT_PIN>";
        }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        /// <summary>
        /// Check the current port selection
        /// </summary>
        /// <returns>true if has current port, false else</returns>
        protected override bool CheckPort()
        {
            return Port == ECGDevicePort.Bluetooth || Port == ECGDevicePort.Serial || Port == ECGDevicePort.BTClient;        
        }
        /// <summary>
        /// Lists eight modes, each with a case in GetChannelsCount, SetElectrodes, GetChannelState
        /// and the output switch in DataReceived.
        /// </summary>
        protected override void SetMonitoringModes()
        {
            monitoringModes = new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG, ECGDeviceMonitoringMode.ECG_Frank, ECGDeviceMonitoringMode.ECG_Nehb, ECGDeviceMonitoringMode.ECG_SPHG4, ECGDeviceMonitoringMode.ECG_Cabrera, 
                ECGDeviceMonitoringMode.ECG_SlopakPartilla, ECGDeviceMonitoringMode.ECG_McFeeParungao, ECGDeviceMonitoringMode.DirectChannels };
        }

        public override string GetName()
        {
            return Properties.Resources.str_PolySpectrum8EX;
        }

        /// <summary>
        /// Counts include the two trailing HR and battery channels; a mode without a case returns
        /// 0.
        /// </summary>
        public override int GetChannelsCount()
        {
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    return 14;
                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    return 5;
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    return 12;
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    return 6;
                case ECGDeviceMonitoringMode.DirectChannels:
                    return 10;
                default: return 0;
            }
        }

        /// <summary>
        /// Modes using chest electrodes get all ten, Nehb and SPHG4 only the four limb electrodes,
        /// and Slopak-Partilla N, R and C2-C6. A mode without a case leaves electrodes untouched.
        /// </summary>
        protected override void SetElectrodes() {
            switch (MonitoringMode) {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                case ECGDeviceMonitoringMode.DirectChannels:
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F, ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 }; 
                break;
                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F };
                    break;
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:                    
                    electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };  
                    break;
            }
        }

        /// <summary>
        /// Index must be below GetChannelsCount() for the current mode, since it indexes the
        /// subtype table directly and a larger one throws. Signal channels get the ECG settings,
        /// the second-to-last channel Resp with 20 and the last channel CurveType.Other. The 0.05,
        /// 20 and 35 values match the cutoffs Init adds per curve type.
        /// </summary>
        public override DeviceChannelState GetChannelState(int index)
        {
            switch (MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                    if (index < 12)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
                    else if (index == 12)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, ECG_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0.0f, 20.0f, false, CurveType.Other, ECG_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Frank:
                    if (index < 3)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, Frank_SubTypes[index]);
                    else if (index == 3)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, Frank_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, Frank_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Nehb:
                    if (index < 3)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, Nehb_SubTypes[index]);
                    else if (index == 3)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, Nehb_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, Nehb_SubTypes[index]);
                // SPHG4 has four groups: six limb leads, four SPHG channels typed ECG_SPHG with
                // 35, then the Resp and Other channels.
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    if (index < 6)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, SPHG4_SubTypes[index]);
                    else if (index < 10)
                        return new DeviceChannelState(SamplingFrequency, 35f, 0.05f, 0.6f, false, CurveType.ECG_SPHG, SPHG4_SubTypes[index]);
                    else if (index == 10)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, SPHG4_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, SPHG4_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    if (index < 12)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index]);
                    else if (index == 12)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, ECG_Cabrera_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, ECG_Cabrera_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    if (index < 4)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_SlopakPartilla_SubTypes[index]);
                    else if (index == 4)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, ECG_SlopakPartilla_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, ECG_SlopakPartilla_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    if (index < 3)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_McFeeParungao_SubTypes[index]);
                    else if (index == 3)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, ECG_McFeeParungao_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, ECG_McFeeParungao_SubTypes[index]);
                case ECGDeviceMonitoringMode.DirectChannels:
                    if (index < 8)
                        return new DeviceChannelState(SamplingFrequency, 0.0f, 0.05f, 0.6f, false, CurveType.ECG, DirectChannels_SubTypes[index]);
                    else if (index == 8)
                        return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.Resp, DirectChannels_SubTypes[index]);
                    else
                        return new DeviceChannelState(SamplingFrequency, 0f, 0f, 20.0f, false, CurveType.Other, DirectChannels_SubTypes[index]);
                default: return null;
            }
        }

        #endregion

        #region Work      

        /// <summary>
        /// Previous absolute-frame resp value in raw units. It is emitted on the next absolute
        /// frame and is the starting point of the interpolation.
        /// </summary>
        private int lastBr = 0;
        /// <summary>
        /// currentBr is the interpolated resp value, stepped by brDelta on each incremental frame;
        /// currentTemp comes from temperature frames and feeds data[9].
        /// </summary>
        private float currentTemp = 0, brDelta = 0, currentBr = 0;
        /// <summary>
        /// Timer tick count: 100 ms ticks before the start command, 1 s ticks after it. Volatile
        /// because Timer_Elapsed runs on a thread-pool thread.
        /// </summary>
        volatile private int timerCounter = 0;
        /// <summary>
        /// DataReceived sets firstPacket, or the timer forces it after about 3 s, and it gates the
        /// start command. modeCommandSended makes that command go out once per session.
        /// </summary>
        volatile private bool firstPacket = false, modeCommandSended = false;        
        /// <summary>
        /// Samples still inside a data break. DataBreakDetected loads it with one second of
        /// samples, missed frames add to it, and each output sample takes one off. While it is
        /// positive, absolute frames mark N, R and all channels as broken.
        /// </summary>
        private int lostPacketTicksCounter = 0;
        /// <summary>
        /// Break length in seconds; at 500 Hz it covers 500 samples.
        /// </summary>
        private const float LostPacketBrakeInterval = 1f;
        private System.Timers.Timer timer = null;

        /// <summary>
        /// Absolute frame, 27 bytes: start token, low resp byte, missed-frame count, then 3 bytes
        /// per channel for 8 channels. Its size equals the VectorSize set in Init, which is the
        /// largest frame.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EXAbsFrame
        {
            internal byte StartToken;
            internal byte BRLow;
            internal byte FrMissed;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            internal byte[] ChData;
        }

        /// <summary>
        /// Incremental frame, 17 bytes: the start token, whose low four bits carry the missed-frame
        /// count, and a 2-byte signed delta per channel.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EXIncFrame
        {
            internal byte StartToken;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            internal byte[] ChDeltas;
        }

        /// <summary>
        /// Temperature frame: start token followed by a fixed-length text value parsed with the
        /// invariant culture.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EXTempFrame
        {
            internal byte StartToken;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            internal string TempStr;
        }

        /// <summary>
        /// Battery frame: start token followed by a fixed-length text value parsed as an integer
        /// charge.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EXBattFrame
        {
            internal byte StartToken;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            internal string BattStr;
        }

        /// <summary>
        /// Lost-frames frame, 3 bytes: a 14-bit count split over two 7-bit bytes, low part first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EXLostFramesFrame
        {
            internal byte StartToken;
            internal byte LostCount0;
            internal byte LostCount1;
        }

        /// <summary>
        /// Starts the reader for the current port only if the base call succeeds, then a 100 ms
        /// timer that drives the command handshake. The serial path starts only when SD is a
        /// PS8EXSerialDevice.
        /// </summary>
        public override bool BeginTransmit()
        {
            bool result = base.BeginTransmit();
            if (result)
            {
                switch (Port)
                {
                    case ECGDevicePort.Bluetooth: BD.StartAsyncReading();
                        break;
                    case ECGDevicePort.Serial:
                        PS8EXSerialDevice sd = SD as PS8EXSerialDevice;
                        if (sd != null) sd.Start();
                        break;
                    case ECGDevicePort.BTClient: BTClient.StartAsyncReading();
                        break;
                }
                timer = new System.Timers.Timer() { Interval = 100 };
                timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
                timer.Start();
            }
            return result;
        }

         /// <summary>
         /// Stops the timer on entry and restarts it on exit, so ticks never overlap while commands
         /// are sent. Once firstPacket is set, the first tick sends the start command for
         /// frequencyMode and switches to 1 s ticks; every later tick polls temperature.
         /// </summary>
         private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Stop();
            if (Active)
            {
                if (firstPacket && !modeCommandSended)
                {
                    switch (frequencyMode)
                    {
                        case PS8EXFrequencyMode.F250:
                            SendCommand("EBX_ON_8000_250");
                            break;
                        case PS8EXFrequencyMode.F500:
                            SendCommand("EBX_ON_8000_500");
                            break;
                        default:
                            SendCommand("EBX_ON_8000_1000");
                            break;
                    }
                    modeCommandSended = true;
                    // Switch to 1 s ticks for temperature and battery polling.
                    timer.Interval = 1000;
                    timerCounter = 0;
                }
                else
                {
                    timerCounter++;
                    if (firstPacket)
                    {
                        // The embedded carriage return sends two commands in one write. With
                        // timerCounter running 1 to 10, battery is requested on the first of every
                        // ten ticks, about every 10 s.
                        SendCommand(timerCounter == 1 ? "EBX_TEMP\rEBX_BATT" : "EBX_TEMP");
                        if (timerCounter == 10) 
                            timerCounter = 0;                    
                    }
                    else
                        if (timerCounter > 30)
                        {
                            // More than 30 ticks without data (about 3.1 s at 100 ms) counts as
                            // data arriving, so the next tick sends the start command anyway.
                            firstPacket = true;
                            timerCounter = 0;
                        }
                }                
            }
            timer.Start();
        }

        /// <summary>
        /// Acts only while Transmitting. Stop errors from the Bluetooth readers are swallowed so
        /// base.StopTransmit and timer disposal still run. EBX_OFF goes last and is written only if
        /// SendCommand still finds the port open.
        /// </summary>
        public override void StopTransmit()
        {
            if (Transmitting)
            {
                try
                {
                    switch (Port)
                    {
                        case ECGDevicePort.Bluetooth: BD.StopAsyncReading();
                            break;
                        case ECGDevicePort.BTClient: BTClient.StopAsyncReading();
                            break;
                    }
                }
                catch (Exception) { }
                base.StopTransmit();
                timer.Dispose();
                timer = null;
                SendCommand("EBX_OFF");
            }
        }

        /// <summary>
        /// Frames the command with carriage returns on both sides, e.g. "EBX_OFF" becomes
        /// "\rEBX_OFF\r". Returns true when the port was open or active and the write was issued.
        /// Returns false when it was not or when any exception occurred; the error is not passed
        /// on.
        /// </summary>
        private bool SendCommand(string command)
        {
            try
            {
                string wString = "\r" + command + "\r";               
                switch (Port)
                {
                    case ECGDevicePort.Bluetooth:
                        if (BD.IsOpened)
                        {
                            BD.WriteString(wString);
                            return true;
                        }
                        break;                   
                    case ECGDevicePort.Serial:
                        if (SD.Active)
                        {
                            PS8EXSerialDevice sd = SD as PS8EXSerialDevice;
                            if (sd != null) sd.WriteString(wString);
                            return true;
                        }
                        break;
                    case ECGDevicePort.BTClient:
                        if (BTClient.IsOpened)
                        {
                            BTClient.WriteString(wString);
                            return true;
                        }
                        break;                    
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Supplies a PS8EXSerialDevice bound to this instance; BeginTransmit and SendCommand cast
        /// SD back to that type.
        /// </summary>
        protected override SerialDevice CreateSerialDevice()
        {
            return new PS8EXSerialDevice(this);
        }

        /// <summary>
        /// Doubles every channel array and keeps the samples already written, so 10 slots grow to
        /// 20, 40 and so on. Called when the write index reaches the end.
        /// </summary>
        private void IncreaseOutBuffer()
        {
            for (int i = 0; i < OutBuffer.Length; i++)
                Array.Resize(ref OutBuffer[i], OutBuffer[i].Length * 2);
        }

        /// <summary>
        /// Internal entry that passes a raw buffer to DataReceived with usbBusCounter 0.
        /// </summary>
        internal void ProcessData(byte[] buffer)
        {
            DataReceived(buffer, 0);
        }

        /// <summary>
        /// Returns true only when no break is in progress (counter at 0), so one break note marks
        /// the start of a gap rather than each missed frame. Either way it reloads the counter to
        /// SamplingFrequency × LostPacketBrakeInterval, e.g. 1000 at 1000 Hz, before the caller
        /// adds the missed frames.
        /// </summary>
        private bool DataBreakDetected()
        {
            bool result = lostPacketTicksCounter == 0;
            lostPacketTicksCounter = Convert.ToInt32(SamplingFrequency * LostPacketBrakeInterval);
            return result;
        }

        /// <summary>
        /// Scans bytes one at a time: a byte above 127 starts a frame. The bytes collected in
        /// Vector are decoded only when the next start byte arrives, so the last frame of a buffer
        /// is decoded on a later call. i counts output samples in this call and times break notes
        /// at i / SamplingFrequency seconds.
        /// </summary>
        protected override void DataReceived(byte[] buffer, int usbBusCounter)
        {
            // The first buffer of at least 52 bytes only flags that data is flowing and is
            // discarded; this lets Timer_Elapsed send the start command.
            if (!firstPacket && buffer.Length >= 52)
            {
                firstPacket = true;
                return;
            }
            if (!Active || OutBuffer == null) return;
            firstPacket = true;
            CurvePoints notes = null;
            int i, bPtr, count;
            // Each call starts with 10-slot channel arrays, grown while writing and trimmed to i
            // at the end.
            for (i = 0; i < OutBuffer.Length; i++)
                Array.Resize(ref OutBuffer[i], 10);
            i = 0;
            bPtr = 0;
            count = buffer.Length;
            while (bPtr < count)
            {
                if (buffer[bPtr] > 127)                     // start marker detection
                {
                    // A frame is already collected, so decode it before this start byte begins the
                    // next one.
                    if (VPosition > 0)
                    {
                        uint curValue;
                        int framesCount = 0;
                        EXAbsFrame absFrame;
                        EXIncFrame incFrame;
                        EXTempFrame tempFrame;
                        EXBattFrame battFrame;
                        EXLostFramesFrame lostFramesFrame;
                        // Bits 4-6 of the start token select the frame type. Types 2, 6 and 7 have
                        // no case, so their bytes are dropped with framesCount 0.
                        switch ((Vector[0] >> 4) & 0x07)
                        {
                            case 0: 
                                // A length mismatch means bytes were lost. continue without
                                // advancing bPtr re-reads this start byte with VPosition 0, so it
                                // begins a new frame.
                                if (VPosition != Marshal.SizeOf(typeof(EXAbsFrame)))
                                {
                                    VPosition = 0;
                                    SyncCounter++;
                                    continue;
                                }
                                absFrame = NSUtils.BufferToObject<EXAbsFrame>(Vector, 0);
                                if (absFrame.FrMissed > 0)
                                    if (DataBreakDetected())
                                    {
                                        if (notes == null) notes = new CurvePoints();
                                        notes.Add(new CurvePoint(CurvePointType.BreakNote, (double)i / SamplingFrequency));
                                    }
                                lostPacketTicksCounter += absFrame.FrMissed;
                                // Break state while in a gap or when bit 3 of the start token is
                                // set; it is applied to N and R and ORed into every channel.
                                bool propBreak = lostPacketTicksCounter > 0 || ((absFrame.StartToken & 0x08) > 0);
                                SetBreake(ECGElectrode.N, propBreak);
                                SetBreake(ECGElectrode.R, propBreak);                                                               
                                for (int k = 0; k < 8; k++)
                                {
                                    // Each channel is 21 bits from three 7-bit bytes, low first,
                                    // with bit 20 as the sign. Example: bytes 0, 0, 0x40 give
                                    // 0x100000, which extends to -1048576; times Discrete that is
                                    // about -1.3946, beyond BreakLimit.
                                    curValue = (uint)(absFrame.ChData[k * 3] + (absFrame.ChData[k * 3 + 1] << 7) + (absFrame.ChData[k * 3 + 2] << 14));
                                    if ((curValue & 0x100000) != 0)
                                        curValue |= 0xfff00000;                                   
                                    data[k] = (int)(curValue) * Discrete;
                                    bool breake = (Math.Abs(data[k]) > BreakLimit) | propBreak;
                                    // Channel k maps to electrodes L, F, C1 to C6 in that order.
                                    switch (k) 
                                    {
                                        case 0: SetBreake(ECGElectrode.L, breake);
                                            break;
                                        case 1: SetBreake(ECGElectrode.F, breake);
                                            break;
                                        case 2: SetBreake(ECGElectrode.C1, breake);
                                            break;
                                        case 3: SetBreake(ECGElectrode.C2, breake);
                                            break;
                                        case 4: SetBreake(ECGElectrode.C3, breake);
                                            break;
                                        case 5: SetBreake(ECGElectrode.C4, breake);
                                            break;
                                        case 6: SetBreake(ECGElectrode.C5, breake);
                                            break;
                                        case 7: SetBreake(ECGElectrode.C6, breake);
                                            break;                                        
                                    }
                                }
                                // Resp value: the start token's low three bits sit above BRLow to
                                // form a 10-bit number, offset by 512 and scaled by 10. Example:
                                // low bits 5 and BRLow 32 give (640 + 32 - 512) × 10 = 1600.
                                curValue = (uint)((((Vector[0] & 0x07) << 7) + absFrame.BRLow - 512) * 10);
                                // Output lags one absolute frame: the previous value is emitted
                                // now, and incremental frames step currentBr by one fiftieth of
                                // the change, reaching the new value after 50 of them.
                                brDelta = ((int)curValue - lastBr) / 50.0f;                                
                                currentBr = lastBr;
                                data[8] = lastBr * Discrete;
                                lastBr = (int)curValue;
                                data[9] = currentTemp;
                                // The current frame plus one repeat per missed frame, so gaps are
                                // padded with the latest values.
                                framesCount = absFrame.FrMissed + 1;
                                break;
                            case 1: 
                                if (VPosition != Marshal.SizeOf(typeof(EXIncFrame)))
                                {
                                    VPosition = 0;
                                    SyncCounter++;
                                    continue;
                                }                                  
                                incFrame = NSUtils.BufferToObject<EXIncFrame>(Vector, 0);               
                                for (int k = 0; k < 8; k++)
                                {
                                    // Each delta is 14 bits from two 7-bit bytes with sign bit 13.
                                    // Example: 0x7F, 0x7F give 0x3FFF, which extends to -1, one
                                    // Discrete step down.
                                    curValue = (uint)(incFrame.ChDeltas[k * 2] + (incFrame.ChDeltas[k * 2 + 1] << 7));
                                    if ((curValue & 0x2000) != 0)
                                        curValue |= 0xffffe000;
                                    data[k] += (int)curValue * Discrete;
                                    // Incremental frames have no break bit, so the N state left by
                                    // the last absolute frame stands in for it.
                                    bool breake = (Math.Abs(data[k]) > BreakLimit) || IsBreaked(ECGElectrode.N);
                                    switch (k) 
                                    {
                                        case 0: SetBreake(ECGElectrode.L, breake);
                                            break;
                                        case 1: SetBreake(ECGElectrode.F, breake);
                                            break;
                                        case 2: SetBreake(ECGElectrode.C1, breake);
                                            break;
                                        case 3: SetBreake(ECGElectrode.C2, breake);
                                            break;
                                        case 4: SetBreake(ECGElectrode.C3, breake);
                                            break;
                                        case 5: SetBreake(ECGElectrode.C4, breake);
                                            break;
                                        case 6: SetBreake(ECGElectrode.C5, breake);
                                            break;
                                        case 7: SetBreake(ECGElectrode.C6, breake);
                                            break;                                        
                                    }
                                }              
                                currentBr += brDelta;
                                data[8] = currentBr * Discrete;
                                data[9] = currentTemp;                                
                                // The low four bits of the start token count missed frames, 0 to
                                // 15.
                                int missed = incFrame.StartToken & 0x0f;                                                                
                                if (missed > 0)
                                    if (DataBreakDetected())
                                    {
                                        if (notes == null) notes = new CurvePoints();
                                        notes.Add(new CurvePoint(CurvePointType.BreakNote, (double)i / SamplingFrequency));
                                    }
                                lostPacketTicksCounter += missed;
                                framesCount = missed + 1;
                                break;
                            case 3: 
                                if (VPosition != Marshal.SizeOf(typeof(EXTempFrame)))
                                {
                                    VPosition = 0;
                                    SyncCounter++;
                                    continue;
                                }
                                tempFrame = NSUtils.BufferToObject<EXTempFrame>(Vector, 0);
                                // Error text or a value that fails to parse sets the temperature
                                // to 0. Temperature frames produce no output sample.
                                if (tempFrame.TempStr.StartsWith("Err"))
                                    currentTemp = 0;
                                else
                                {
                                    try { currentTemp = Convert.ToSingle(tempFrame.TempStr, CultureInfo.InvariantCulture); }
                                    catch { currentTemp = 0; }
                                }
                                break;
                            case 4: 
                                if (VPosition != Marshal.SizeOf(typeof(EXBattFrame)))
                                {
                                    VPosition = 0;
                                    SyncCounter++;
                                    continue;
                                }
                                battFrame = NSUtils.BufferToObject<EXBattFrame>(Vector, 0);
                                // Convert.ToInt32 on a string parses with the current culture; a
                                // failure gives 0. Battery frames produce no output sample.
                                try { BatteryCharge = Convert.ToInt32(battFrame.BattStr); }
                                catch { BatteryCharge = 0; }
                                break;
                            case 5: 
                                if (VPosition != Marshal.SizeOf(typeof(EXLostFramesFrame)))
                                {
                                    VPosition = 0;
                                    SyncCounter++;
                                    continue;
                                }
                                lostFramesFrame = NSUtils.BufferToObject<EXLostFramesFrame>(Vector, 0);
                                // Example: LostCount1 = 2 and LostCount0 = 5 give (2 << 7) + 5 =
                                // 261 repeated samples of the last values, and start a break if
                                // none is running.
                                framesCount = ((lostFramesFrame.LostCount1 & 0x7f) << 7) + (lostFramesFrame.LostCount0 & 0x7f);
                                if (framesCount > 0)
                                {
                                    if (DataBreakDetected())
                                    {
                                        if (notes == null) notes = new CurvePoints();
                                        notes.Add(new CurvePoint(CurvePointType.BreakNote, (double)i / SamplingFrequency));
                                    }
                                    lostPacketTicksCounter += framesCount;
                                }
                                break;
                        }
                        // Writes framesCount samples of the current data; the mode switch derives
                        // each output channel in the order of that mode's subtype table.
                        for (int curFrame = 0; curFrame < framesCount; curFrame++)
                        {
                            if (i > OutBuffer[0].Length - 1)
                                IncreaseOutBuffer();
                            switch (MonitoringMode)
                            {
                                // Limb leads come from data[0] (I) and data[1] (II): III = II - I,
                                // aVR = -(I+II)/2, aVL = I - II/2, aVF = II - I/2. V1 to V6 are
                                // data[2..7] minus (I+II)/3. Example: I = 1, II = 2 give III = 1,
                                // aVR = -1.5, aVL = 0, aVF = 1.5.
                                case ECGDeviceMonitoringMode.ECG:
                                    OutBuffer[0][i] = data[0];
                                    OutBuffer[1][i] = data[1];
                                    OutBuffer[2][i] = data[1] - data[0];
                                    OutBuffer[3][i] = -(data[0] + data[1]) / 2.0f;
                                    OutBuffer[4][i] = data[0] - data[1] / 2.0f;
                                    OutBuffer[5][i] = data[1] - data[0] / 2.0f;
                                    for (int j = 6; j < 12; j++)
                                        OutBuffer[j][i] = data[j - 4] - (data[0] + data[1]) / 3.0f;
                                    OutBuffer[12][i] = data[8] ;
                                    OutBuffer[13][i] = data[9];
                                    break;
                                // Frank X, Y and Z are fixed weighted sums of data[1] to data[7];
                                // data[0] is not used.
                                case ECGDeviceMonitoringMode.ECG_Frank:
                                    OutBuffer[0][i] = data[5] * 0.6084f + data[4] * 0.1716f - data[2] * 0.7800f;
                                    OutBuffer[1][i] = data[1] * 0.6500f + data[6] * 0.3500f - data[7] * 1.0000f;
                                    OutBuffer[2][i] = data[5] * 0.1305f + data[6] * 0.7395f - data[2] * 0.2610f - data[3] * 0.3741f - data[4] * 0.2349f;
                                    OutBuffer[3][i] = data[8];
                                    OutBuffer[4][i] = data[9];
                                    break;
                                case ECGDeviceMonitoringMode.ECG_Nehb:
                                    OutBuffer[0][i] = data[0];
                                    OutBuffer[1][i] = data[1];
                                    OutBuffer[2][i] = data[1] - data[0];
                                    OutBuffer[3][i] = data[8];
                                    OutBuffer[4][i] = data[9];
                                    break;
                                // SPHG channels are data[2], data[3], data[5] and data[6] minus
                                // data[7]; data[4] is not used.
                                case ECGDeviceMonitoringMode.ECG_SPHG4:
                                    OutBuffer[0][i] = data[0];
                                    OutBuffer[1][i] = data[1];
                                    OutBuffer[2][i] = data[1] - data[0];
                                    OutBuffer[3][i] = -(data[0] + data[1]) / 2.0f;
                                    OutBuffer[4][i] = data[0] - data[1] / 2.0f;
                                    OutBuffer[5][i] = data[1] - data[0] / 2.0f;
                                    OutBuffer[6][i] = data[2] - data[7];
                                    OutBuffer[7][i] = data[3] - data[7];                                    
                                    OutBuffer[8][i] = data[5] - data[7];
                                    OutBuffer[9][i] = data[6] - data[7];
                                    OutBuffer[10][i] = data[8];
                                    OutBuffer[11][i] = data[9];
                                    break;
                                case ECGDeviceMonitoringMode.ECG_Cabrera:
                                    OutBuffer[0][i] = data[0] - data[1] / 2.0f;
                                    OutBuffer[1][i] = data[0];                       
                                    OutBuffer[2][i] = (data[0] + data[1]) / 2.0f;
                                    OutBuffer[3][i] = data[1];
                                    OutBuffer[4][i] = data[1] - data[0] / 2.0f;
                                    OutBuffer[5][i] = data[1] - data[0];
                                    for (int j = 6; j < 12; j++)
                                        OutBuffer[j][i] = data[j - 4] - (data[0] + data[1]) / 3.0f;
                                    OutBuffer[12][i] = data[8];
                                    OutBuffer[13][i] = data[9];
                                    break;
                                // Outputs are data[7] minus data[3] through data[6], in V6 to V3
                                // order.
                                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                                    OutBuffer[0][i] = data[7] - data[3];
                                    OutBuffer[1][i] = data[7] - data[4];
                                    OutBuffer[2][i] = data[7] - data[5];
                                    OutBuffer[3][i] = data[7] - data[6];
                                    OutBuffer[4][i] = data[8];
                                    OutBuffer[5][i] = data[9];
                                    break;
                                // The V2 output is the mean of data[2..4], V5 the mean of data[5]
                                // and data[6], and V6 is data[7] as is.
                                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                                    OutBuffer[0][i] = (data[2] + data[3] + data[4])/3;
                                    OutBuffer[1][i] = (data[5] + data[6])/2;
                                    OutBuffer[2][i] = data[7];
                                    OutBuffer[3][i] = data[8];
                                    OutBuffer[4][i] = data[9];
                                    break;
                                // All ten data values pass through unchanged, including resp and
                                // temperature.
                                case ECGDeviceMonitoringMode.DirectChannels:
                                    for (int j = 0; j < 10; j++)
                                        OutBuffer[j][i] = data[j];
                                    break;
                            }
                            i++;
                            // Each emitted sample uses up one tick of the break interval.
                            if (lostPacketTicksCounter > 0)
                                lostPacketTicksCounter--;
                        }
                        VPosition = 0;
                    }
                }
                else
                    if (VPosition == 0)
                    {
                        // Stray bytes outside a frame: skip to the next start byte. If none
                        // remains, the rest of the buffer is dropped.
                        SyncCounter++;
                        while (buffer[bPtr] < 128 && bPtr < count - 1)
                            bPtr++;
                        if (buffer[bPtr] < 128)
                        {
                            break;
                        }
                    }
                // A frame longer than Vector drops this byte and restarts collection, and the
                // overlong frame is never decoded.
                if (VPosition < Vector.Length)
                {
                    Vector[VPosition] = buffer[bPtr];
                    VPosition++;
                }
                else
                    VPosition = 0;
                bPtr++;                
            }
            // Trims to the samples written; a call that wrote none leaves empty arrays.
            if (i < OutBuffer[0].Length)
                for (int j = 0; j < OutBuffer.Length; j++)
                    Array.Resize(ref OutBuffer[j], i);
            // Filtering runs on the trimmed buffer before listeners receive it with any break
            // notes.
            DoFiltering();
            OnReceiveData(new ReceiveDataArgs(OutBuffer, notes, 0));   
        }
        #endregion

        #region FilterInit

        /// <summary>
        /// Runs base.Init first, then resets decoder, handshake and break state so a new session
        /// waits for data again before sending the start command. VectorSize 27 fits the largest
        /// frame.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            VectorSize = 27;
            lastBr = 0;
            currentTemp = 0;
            brDelta = 0;
            currentBr = 0;
            BatteryCharge = 0;
            timerCounter = 0;
            firstPacket = false;
            modeCommandSended = false;
            lostPacketTicksCounter = 0;
            for (int i = 0; i < data.Length ; i++ )
                data[i] = 0;
            // set per channel initialization:
            for (int i = 0; i < state.ChannelsCount; i++)
            {                
                CurveType curveType = state.ChannelStates[i].CurveType;
                CurveSubType curveSubType = state.ChannelStates[i].CurveSubType;
                // Every non-Other channel gets a 0.05 Hz first-order high-pass. ECG_SPHG channels
                // add a second-order 35 Hz low-pass and Resp channels a 20 Hz one.
                if (curveType != CurveType.Other)
                    AddFilter(new IIRFilterFirstOrder(0.05f, SamplingFrequency, FilterType.HF), i);
                switch (curveType)              
                {                                        
                    case CurveType.ECG_SPHG:
                        AddFilter(new IIRFilterButterworth(35f, SamplingFrequency, 2, FilterType.LF), i);
                   break;
                    case CurveType.Resp:
                        AddFilter(new IIRFilterButterworth(20f, SamplingFrequency, 2, FilterType.LF), i);
                   break;
                }   
            }
        }
        #endregion

        #region Battery

        /// <summary>
        /// Battery level is reported only on the Bluetooth port, although battery frames are
        /// decoded on any port.
        /// </summary>
        public bool BatteryActive
        {
            get { return Port == ECGDevicePort.Bluetooth; }
        }

        public int BatteryCharge { get; private set; }
        #endregion

        #region SamplingFreq

        /// <summary>
        /// The setter calls CheckNoActive before storing. The stored mode picks the start command
        /// and the sampling rate.
        /// </summary>
        public PS8EXFrequencyMode FrequencyMode
        {
            get { return frequencyMode; }
            set
            {
                CheckNoActive();
                frequencyMode = value;
            }
        }

        /// <summary>
        /// Returns PS8EXFreqs at the enum's numeric value, so a value outside 0 to 2 throws.
        /// </summary>
        public override float SamplingFrequency
        {
            get { return PS8EXFreqs[(byte)frequencyMode]; }
        }

        public override List<float> SamplingFrequencies
        {
            get { return PS8EXFreqs; }
        }

        /// <summary>
        /// Casts the index straight to the enum, so index 1 makes SamplingFrequency return
        /// PS8EXFreqs[1] = 500.
        /// </summary>
        public override void SetSamplingFrequencyIndex(int index)
        {
            FrequencyMode = (PS8EXFrequencyMode)index;
        }

        #endregion
    }
}

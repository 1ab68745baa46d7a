/*
 * Drives a USB acquisition device at a fixed 1000 Hz. BeginTransmit starts isochronous reading and
 * sends a command sequence that depends on the mode, and DataReceived routes each received block
 * to a decoder chosen by the monitoring mode. In the ECG-style modes each 26-byte vector yields
 * eight signed 24-bit channels, which are combined into the leads of the selected system, one
 * sample per vector. In the two phono modes, twelve 5-byte vectors form a frame holding twelve
 * phono samples plus one sample of four slower channels; the phono data is pre-filtered, copied
 * into band channels, filtered and reduced 12:1. Init sets the vector size and per-channel filters
 * that the decoders rely on, and StopTransmit ends reading and drops the phono state.
 */
namespace MelraVex.Devices
{
    using MelraVex.Common;
    using MelraVex.MathLib.Filters;
    using MelraVex.Devices.Properties;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Besides the base buffers, the only state kept between DataReceived calls is the phono frame
    /// assembly (phonoData, ecgSfgData, dataPosition) and the phono pre-filters, and these exist
    /// only in the two phono modes.
    /// </summary>
    public class PolySpectrum12 : ECGDevice
    {
        /// <summary>
        /// Channel labels for ECG mode. GetChannelState indexes this array by output channel, so
        /// its order must match the OutBuffer indexes DoECGMode writes: I, II, III, aVR, aVL and
        /// aVF at 0-5, then V1-V6 at 6-11.
        /// </summary>
        private CurveSubType[] ECG_12_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.aVR, CurveSubType.aVL, CurveSubType.aVF, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6 };
        /// <summary>
        /// Scale applied to every decoded signed 24-bit count. For example, a raw count of 1000
        /// becomes 1000 × 1.185E-07 = 1.185E-04; the result is negated for ECG and slow phono
        /// channels but not for phono samples.
        /// </summary>
        private const float Discrete = 1.185E-07f;
        /// <summary>
        /// Cabrera order as DoECGMode writes it. Index 2 (DI) holds (I+II)/2, which is the negation
        /// of the aVR value that ECG mode computes.
        /// </summary>
        private CurveSubType[] ECG_Cabrera_SubTypes = new CurveSubType[] { CurveSubType.aVL, CurveSubType.I, CurveSubType.DI, CurveSubType.II, CurveSubType.aVF, CurveSubType.III, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6 };
        /// <summary>
        /// Labels for the three Frank outputs, which DoECGMode builds as weighted sums of the raw
        /// channels.
        /// </summary>
        private CurveSubType[] ECG_Frank_SubTypes = new CurveSubType[] { CurveSubType.X, CurveSubType.Y, CurveSubType.Z };
        private CurveSubType[] ECG_McFeeParungao_SubTypes = new CurveSubType[] { CurveSubType.DXf, CurveSubType.DYf, CurveSubType.DZf };
        private CurveSubType[] ECG_Nehb_SubTypes = new CurveSubType[] { CurveSubType.GT, CurveSubType.PT, CurveSubType.RT };
        private CurveSubType[] ECG_SlopakPartilla_SubTypes = new CurveSubType[] { CurveSubType.S1, CurveSubType.S2, CurveSubType.S3, CurveSubType.S4 };
        /// <summary>
        /// SPHG4 layout. GetChannelState reports indexes 0-5 as ECG, 6-9 as SFG and 10 as Rheo,
        /// matching the eleven outputs DoECGMode writes for this mode.
        /// </summary>
        private CurveSubType[] ECG_SPHG4_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.aVR, CurveSubType.aVL, CurveSubType.aVF, CurveSubType.SFGx, CurveSubType.SFGy, CurveSubType.SFGz, CurveSubType.Vx, CurveSubType.SFGg };
        /// <summary>
        /// PS12_PHCG_SPHG layout of 13 channels: ECG at 0-5, SFG at 6-7 and phonogram at 8-12.
        /// DoPhonoMode writes raw phono samples to index 12 and fills the band channels 8-11 by
        /// copying it.
        /// </summary>
        private CurveSubType[] Phono_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.aVR, CurveSubType.aVL, CurveSubType.aVF, CurveSubType.Vx, CurveSubType.Vx, CurveSubType.PhonoLow, CurveSubType.PhonoMedium, CurveSubType.PhonoHigh, CurveSubType.PhonoAudible, CurveSubType.PhonoRaw };
        /// <summary>
        /// Seismo-mode layout of nine channels: SFG at 0-2, phonogram at 3-7 with the raw phono
        /// target at 7, and Seismo at 8.
        /// </summary>
        private CurveSubType[] Phono_Seismo_SubTypes = new CurveSubType[] { CurveSubType.SFGx, CurveSubType.SFGy, CurveSubType.SFGz, CurveSubType.PhonoLow, CurveSubType.PhonoMedium, CurveSubType.PhonoHigh, CurveSubType.PhonoAudible, CurveSubType.PhonoRaw, CurveSubType.Seismo };
        /// <summary>
        /// Nine coefficients for the symmetric FIR that Init adds to every non-phonogram channel.
        /// The array length also sets the phono delay line: 9 - 25 / 12 = 7.
        /// </summary>
        private static double[] FIRFilterCoeffs = new double[] { 0.0015276683261618018, -0.010165576823055744, -0.014747456647455692, 0.026759931817650795, 0.027237851172685623, -0.07834391295909882, -0.03920091316103935, 0.30788955092430115, 0.5440476536750793 };
        /// <summary>
        /// Raw phono bytes of one frame: 12 samples × 3 bytes = 36. They are filled in arrival
        /// order at dataPosition * 3.
        /// </summary>
        private byte[] phonoData;
        /// <summary>
        /// Slow-channel bytes of one frame: 4 channels × 3 bytes = 12. Each vector contributes one
        /// byte, placed by its counter byte modulo 12.
        /// </summary>
        private byte[] ecgSfgData;
        /// <summary>
        /// Number of vectors already gathered into the current phono frame (0-11). It survives
        /// between DataReceived calls, so one frame can span two USB blocks.
        /// </summary>
        private int dataPosition;
        /// <summary>
        /// Twenty-five coefficients for the symmetric FIR that is the first phono pre-filter, run
        /// at the 12000 Hz phono rate.
        /// </summary>
        private static double[] PhonoFIRFilterCoeffs = new double[] { -0.005572896916419268, -0.00041178998071700335, 0.0014336883323267102, 0.004510699771344662, 0.008453021757304668, 0.012575428932905197, 0.015949154272675514, 0.017561398446559906, 0.01653524860739708, 0.012377834878861904, 0.005190292838960886, -0.004214651882648468, -0.014324987307190895, -0.023096656426787376, -0.02826331928372383, -0.027738753706216812, -0.020041346549987793, -0.004659007769078016, 0.017729688435792923, 0.04523482546210289, 0.07495471835136414, 0.10337324440479279, 0.1268933266401291, 0.14241191744804382, 0.14783169329166412 };
        /// <summary>
        /// Applied in index order to the raw phono channel before it is copied to the band
        /// channels. The filters are kept across calls, so their state carries from block to block.
        /// </summary>
        private Filter[] phonoPreFilters;
        /// <summary>
        /// DirectChannels labels. GetChannelsCount returns this array's length (8), and DoECGMode
        /// copies the eight decoded channels straight to these outputs.
        /// </summary>
        private CurveSubType[] DirectChannels_SubTypes = new CurveSubType[] { CurveSubType.I, CurveSubType.II, CurveSubType.Direct1, CurveSubType.Direct2, CurveSubType.Direct3, CurveSubType.Direct4, CurveSubType.Direct5, CurveSubType.Direct6 };

        public PolySpectrum12()
        {
            // Both constructors set the same defaults through Initialize: the PS12 PID, ECG mode
            // and the USB port.
            this.Initialize();
        }

        public PolySpectrum12(string serialNo) : base(serialNo)
        {
            this.Initialize();
        }

        /// <summary>
        /// The same for every mode. Phono channels are sampled at twelve times this rate internally
        /// and are reduced to it by ResamplePhonoChannel before delivery.
        /// </summary>
        public override float SamplingFrequency
        {
            get
            {
                return 1000f;
            }
        }

        public override List<float> SamplingFrequencies
        {
            get
            {
                return new List<float>() { 1000f };
            }
        }

        /// <summary>
        /// Returns false without sending anything when already transmitting. Reading starts before
        /// any command byte is sent. Then 0xc0 is sent, followed by a mode byte: 2 for both phono
        /// modes, 3 for Impedance and 1 otherwise. The result of the base BeginTransmit is
        /// returned.
        /// </summary>
        public override bool BeginTransmit()
        {
            if (base.Transmitting)
            {
                return false;
            }
            base.StartUSBAsyncIsoReading();
            base.USB.SendByte(0xc0);
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    base.USB.SendByte(2);
                    break;

                // These two modes send the same mode byte as plain ECG, then two more bytes after
                // a 100 ms pause.
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                case ECGDeviceMonitoringMode.PS12_ECG_Breath:
                    base.USB.SendByte(1);
                    Thread.Sleep(100);
                    base.USB.SendByte(0xc2);
                    base.USB.SendByte(0x40);
                    break;

                case ECGDeviceMonitoringMode.Impedance:
                    base.USB.SendByte(3);
                    break;

                default:
                    base.USB.SendByte(1);
                    break;
            }
            return base.BeginTransmit();
        }

        protected override bool CheckPort()
        {
            return (base.Port == ECGDevicePort.USB);
        }

        /// <summary>
        /// Every mode not named here, including all ECG-style lead systems, goes to DoECGMode,
        /// which picks the lead formulas itself.
        /// </summary>
        protected override void DataReceived(byte[] buffer, int usbBusCounter)
        {
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    this.DoPhonoMode(buffer, usbBusCounter);
                    break;

                case ECGDeviceMonitoringMode.Impedance:
                    this.DoImpedanceMode(buffer, usbBusCounter);
                    break;

                default:
                    this.DoECGMode(buffer, usbBusCounter);
                    break;
            }
        }

        /// <summary>
        /// Decodes each vector into eight raw channels and writes one sample per vector to every
        /// OutBuffer channel using the current mode's formulas. It then sets electrode-break flags,
        /// trims the buffers, runs the base filters and raises OnReceiveData. Nothing is raised
        /// when no vector was decoded.
        /// </summary>
        private void DoECGMode(byte[] buffer, int usbBusCounter)
        {
            float[] values = new float[8];
            // Estimates how many vectors this call yields by adding base.VPosition to the new byte
            // count before dividing by the vector size. For example, VPosition 10 plus 512 bytes
            // with VectorSize 26 gives 522 / 26 = 20.
            int length = (base.VPosition + buffer.Length) / base.VectorSize;
            for (int j = 0; j < base.OutBuffer.Length; j++)
            {
                Array.Resize<float>(ref base.OutBuffer[j], length);
            }
            int index = 0;
            int count = buffer.Length;
            // Each pass handles the vector that GetVector has placed in base.Vector. The index <
            // length test keeps writes inside the buffers sized above.
            while (base.GetVector(buffer, ref count))
            {
                if (index < length)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        // Channel k occupies three big-endian bytes starting at 23 - 3k, so
                        // channel 0 is bytes 23-25 and channel 7 is bytes 2-4. Bytes 0 and 1 are
                        // not read here.
                        int position = 23 - (k * 3);
                        int sample = (((base.Vector[position] << 8) + base.Vector[position + 1]) << 8) + base.Vector[position + 2];
                        // Sign-extends the 24-bit value to 32 bits. Bytes FF FF FE give 0xFFFFFE =
                        // 16777214, and setting the top byte yields -2, so values[k] becomes 2 ×
                        // Discrete after negation.
                        if (sample > 0x7fffff)
                        {
                            sample |= -16777216;
                        }
                        values[k] = -sample * Discrete;
                    }
                    switch (base.MonitoringMode)
                    {
                        case ECGDeviceMonitoringMode.ECG:
                            base.OutBuffer[0][index] = values[0];
                            base.OutBuffer[1][index] = values[1];
                            base.OutBuffer[2][index] = values[1] - values[0];
                            base.OutBuffer[3][index] = -(values[0] + values[1]) / 2f;
                            base.OutBuffer[4][index] = values[0] - (values[1] / 2f);
                            base.OutBuffer[5][index] = values[1] - (values[0] / 2f);
                            // Raw channels 2-7 become V1-V6 after (I+II)/3 is subtracted from
                            // each. With I = 1.0 and II = 0.5, the amount subtracted is 0.5.
                            for (int lead = 6; lead < 12; lead++)
                            {
                                base.OutBuffer[lead][index] = values[lead - 4] - ((values[0] + values[1]) / 3f);
                            }
                            break;

                        // Each Frank output is a fixed weighted sum of raw channels, so changing a
                        // weight affects only that one output.
                        case ECGDeviceMonitoringMode.ECG_Frank:
                            base.OutBuffer[0][index] = ((values[5] * 0.6084f) + (values[4] * 0.1716f)) - (values[2] * 0.78f);
                            base.OutBuffer[1][index] = ((values[1] * 0.65f) + (values[6] * 0.35f)) - values[7];
                            base.OutBuffer[2][index] = ((((values[5] * 0.1305f) + (values[6] * 0.7395f)) - (values[2] * 0.261f)) - (values[3] * 0.3741f)) - (values[4] * 0.2349f);
                            break;

                        case ECGDeviceMonitoringMode.ECG_Nehb:
                            base.OutBuffer[0][index] = values[0];
                            base.OutBuffer[1][index] = values[1];
                            base.OutBuffer[2][index] = values[1] - values[0];
                            break;

                        // Outputs 6-9 are raw channels 2, 3, 5 and 6 taken relative to raw channel
                        // 7, and output 10 is raw channel 4 negated.
                        case ECGDeviceMonitoringMode.ECG_SPHG4:
                            base.OutBuffer[0][index] = values[0];
                            base.OutBuffer[1][index] = values[1];
                            base.OutBuffer[2][index] = values[1] - values[0];
                            base.OutBuffer[3][index] = -(values[0] + values[1]) / 2f;
                            base.OutBuffer[4][index] = values[0] - (values[1] / 2f);
                            base.OutBuffer[5][index] = values[1] - (values[0] / 2f);
                            base.OutBuffer[6][index] = values[2] - values[7];
                            base.OutBuffer[7][index] = values[3] - values[7];
                            base.OutBuffer[8][index] = values[5] - values[7];
                            base.OutBuffer[9][index] = values[6] - values[7];
                            base.OutBuffer[10][index] = -values[4];
                            break;

                        case ECGDeviceMonitoringMode.PS12_ECG_Breath:
                            break;

                        // Uses the same limb leads as ECG mode in the order aVL, I, (I+II)/2, II,
                        // aVF, III. The chest channels use the same formula as ECG mode.
                        case ECGDeviceMonitoringMode.ECG_Cabrera:
                            base.OutBuffer[0][index] = values[0] - (values[1] / 2f);
                            base.OutBuffer[1][index] = values[0];
                            base.OutBuffer[2][index] = (values[0] + values[1]) / 2f;
                            base.OutBuffer[3][index] = values[1];
                            base.OutBuffer[4][index] = values[1] - (values[0] / 2f);
                            base.OutBuffer[5][index] = values[1] - values[0];
                            for (int lead = 6; lead < 12; lead++)
                            {
                                base.OutBuffer[lead][index] = values[lead - 4] - ((values[0] + values[1]) / 3f);
                            }
                            break;

                        // Each output is raw channel 7 minus one of raw channels 3-6.
                        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                            base.OutBuffer[0][index] = values[7] - values[3];
                            base.OutBuffer[1][index] = values[7] - values[4];
                            base.OutBuffer[2][index] = values[7] - values[5];
                            base.OutBuffer[3][index] = values[7] - values[6];
                            break;

                        // Output 0 averages raw channels 2-4, output 1 averages raw channels 5 and
                        // 6, and output 2 is raw channel 7 unchanged.
                        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                            base.OutBuffer[0][index] = ((values[2] + values[3]) + values[4]) / 3f;
                            base.OutBuffer[1][index] = (values[5] + values[6]) / 2f;
                            base.OutBuffer[2][index] = values[7];
                            break;

                        case ECGDeviceMonitoringMode.DirectChannels:
                            for (int channel = 0; channel < 8; channel++)
                            {
                                base.OutBuffer[channel][index] = values[channel];
                            }
                            break;
                    }
                    index++;
                }
            }
            // Break flags are taken from values, which still holds the last vector decoded in this
            // call, not an average over the block.
            if (index > 0)
            {
                // Raw channel k belongs to the electrode at the same position: L, F, then C1-C6.
                ECGElectrode[] channelElectrodes = new ECGElectrode[] { ECGElectrode.L, ECGElectrode.F, ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
                bool allBroken = true;
                for (int k = 0; k < 8; k++)
                {
                    // A channel whose magnitude is at or above 0.25 marks its electrode as broken.
                    bool broken = Math.Abs(values[k]) >= 0.25;
                    if (!broken)
                    {
                        allBroken = false;
                    }
                    base.SetBreake(channelElectrodes[k], broken);
                }
                // N and R have no channel of their own, so they are marked broken only when every
                // one of the eight channels is.
                base.SetBreake(ECGElectrode.N, allBroken);
                base.SetBreake(ECGElectrode.R, allBroken);
                // Trims each channel to the samples actually written, so receivers never see the
                // unwritten tail left by the length estimate.
                if (index < base.OutBuffer[0].Length)
                {
                    for (int j = 0; j < base.OutBuffer.Length; j++)
                    {
                        Array.Resize<float>(ref base.OutBuffer[j], index);
                    }
                }
                // The filters added in Init run before the buffers are passed to OnReceiveData.
                base.DoFiltering();
                base.OnReceiveData(new ReceiveDataArgs(base.OutBuffer, null, usbBusCounter));
            }
        }

        private void DoImpedanceMode(byte[] buffer, int usbBusCounter)
        {
        }

        /// <summary>
        /// Assembles frames of twelve 5-byte vectors. In each vector, bytes 1-3 are one phono
        /// sample and byte 4 is one byte of the four slow channels. Each completed frame gives one
        /// sample on every non-phonogram channel and twelve raw phono samples. After the loop,
        /// phonogram channels are reduced 12:1, so every channel is delivered with index samples.
        /// </summary>
        private void DoPhonoMode(byte[] buffer, int usbBusCounter)
        {
            float[] values = new float[4];
            // Frame estimate: VPosition 0, 600 bytes and 5-byte vectors give 120 vectors and 10
            // frames. One more is added for a frame partly filled by the previous call, making 11.
            // Phonogram channels get 12 slots per frame, here 132.
            int length = (((base.VPosition + buffer.Length) / base.Vector.Length) / 12) + 1;
            for (int j = 0; j < base.OutBuffer.Length; j++)
            {
                if (base.state.ChannelStates[j].CurveType != CurveType.Phonogram)
                {
                    Array.Resize<float>(ref base.OutBuffer[j], length);
                }
                else
                {
                    Array.Resize<float>(ref base.OutBuffer[j], length * 12);
                }
            }
            int index = 0;
            // Raw phono samples go to the PhonoRaw slot: channel 12 in PS12_PHCG_SPHG and channel
            // 7 in the seismo mode.
            int phonoChannel = (base.MonitoringMode == ECGDeviceMonitoringMode.PS12_PHCG_SPHG) ? 12 : 7;
            int count = buffer.Length;
            while (base.GetVector(buffer, ref count))
            {
                Array.Copy(base.Vector, 1, this.phonoData, this.dataPosition * 3, 3);
                // Slow bytes are placed by the counter in byte 0 modulo 12, while phono bytes go
                // by arrival order through dataPosition. The frame still closes after twelve
                // vectors whatever the counters were.
                this.ecgSfgData[base.Vector[0] % 12] = base.Vector[4];
                this.dataPosition++;
                if (this.dataPosition == 12)
                {
                    // The 12 slow bytes decode as four big-endian 24-bit samples, with the same
                    // sign extension and negation as in DoECGMode.
                    for (int k = 0; k < 4; k++)
                    {
                        int position = k * 3;
                        int sample = (((this.ecgSfgData[position] << 8) + this.ecgSfgData[position + 1]) << 8) + this.ecgSfgData[position + 2];
                        if (sample > 0x7fffff)
                        {
                            sample |= -16777216;
                        }
                        values[k] = -sample * Discrete;
                    }
                    if (index < length)
                    {
                        if (base.MonitoringMode == ECGDeviceMonitoringMode.PS12_PHCG_SPHG)
                        {
                            base.OutBuffer[0][index] = values[0];
                            base.OutBuffer[1][index] = values[1];
                            base.OutBuffer[2][index] = values[1] - values[0];
                            base.OutBuffer[3][index] = -(values[0] + values[1]) / 2f;
                            base.OutBuffer[4][index] = values[0] - (values[1] / 2f);
                            base.OutBuffer[5][index] = values[1] - (values[0] / 2f);
                            base.OutBuffer[6][index] = -values[2];
                            base.OutBuffer[7][index] = -values[3];
                        }
                        else
                        {
                            // Seismo mode: SFGx and SFGy are raw slow channels 2 and 3 negated,
                            // SFGz is raw channel 1, and Seismo at index 8 is raw channel 0.
                            base.OutBuffer[0][index] = -values[2];
                            base.OutBuffer[1][index] = -values[3];
                            base.OutBuffer[2][index] = values[1];
                            base.OutBuffer[8][index] = values[0];
                        }
                        // The frame's twelve phono samples go to consecutive slots index*12
                        // through index*12+11. Unlike the slow channels, they are not negated.
                        for (int k = 0; k < 12; k++)
                        {
                            int position = k * 3;
                            int sample = (((this.phonoData[position] << 8) + this.phonoData[position + 1]) << 8) + this.phonoData[position + 2];
                            if (sample > 0x7fffff)
                            {
                                sample |= -16777216;
                            }
                            base.OutBuffer[phonoChannel][(index * 12) + k] = sample * Discrete;
                        }
                        index++;
                    }
                    // Resets only when a frame completes, so a partial frame carries over to the
                    // next call.
                    this.dataPosition = 0;
                }
            }
            if (index > 0)
            {
                // Trims every channel to the frames actually completed, keeping phonogram channels
                // at twelve samples per frame.
                if (index < base.OutBuffer[0].Length)
                {
                    for (int j = 0; j < base.OutBuffer.Length; j++)
                    {
                        if (base.state.ChannelStates[j].CurveType != CurveType.Phonogram)
                        {
                            Array.Resize<float>(ref base.OutBuffer[j], index);
                        }
                        else
                        {
                            Array.Resize<float>(ref base.OutBuffer[j], index * 12);
                        }
                    }
                }
                // The pre-filters run in place on the raw channel before the copy below, so every
                // band channel starts from the same pre-filtered data at the 12000 Hz rate.
                for (int k = 0; k < this.phonoPreFilters.Length; k++)
                {
                    this.phonoPreFilters[k].DoFilter(base.OutBuffer[phonoChannel], base.OutBuffer[phonoChannel]);
                }
                for (int j = 0; j < base.OutBuffer.Length; j++)
                {
                    CurveSubType subType = base.state.ChannelStates[j].CurveSubType;
                    // The range test selects PhonoLow through PhonoAudible and depends on those
                    // subtypes being declared consecutively in CurveSubType.
                    if ((subType >= CurveSubType.PhonoLow) && (subType <= CurveSubType.PhonoAudible))
                    {
                        Array.Copy(base.OutBuffer[phonoChannel], base.OutBuffer[j], base.OutBuffer[phonoChannel].Length);
                    }
                }
                // The base filters now run on the band channels at twelve samples per frame,
                // matching the 12000 Hz rate Init gives the phono band filters.
                base.DoFiltering();
                // Every phonogram channel, including the raw one, is reduced 12:1, so its length
                // equals index like the other channels. PhonoHigh and PhonoAudible keep an
                // absolute-peak envelope; the others keep a signed peak.
                for (int j = 0; j < base.OutBuffer.Length; j++)
                {
                    if (base.state.ChannelStates[j].CurveType == CurveType.Phonogram)
                    {
                        CurveSubType subType = base.state.ChannelStates[j].CurveSubType;
                        this.ResamplePhonoChannel(ref base.OutBuffer[j], (subType == CurveSubType.PhonoHigh) || (subType == CurveSubType.PhonoAudible));
                    }
                }
                base.OnReceiveData(new ReceiveDataArgs(base.OutBuffer, null, usbBusCounter));
            }
        }

        /// <summary>
        /// index must be below GetChannelsCount for the mode, otherwise the label-array lookup
        /// throws; modes not listed return null. Every channel reports 1000 Hz, phonograms
        /// included, since they are delivered after 12:1 reduction. Init reads the curve types
        /// given here to choose each channel's filters. The second argument is 35 for SFG and 20
        /// for Rheo, the same values as the low-pass cutoffs Init adds for those types.
        /// </summary>
        public override DeviceChannelState GetChannelState(int index)
        {
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_12_SubTypes[index]);

                case ECGDeviceMonitoringMode.ECG_Frank:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_Frank_SubTypes[index]);

                case ECGDeviceMonitoringMode.ECG_Nehb:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_Nehb_SubTypes[index]);

                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    if (index < 6)
                    {
                        return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_SPHG4_SubTypes[index]);
                    }
                    if (index < 10)
                    {
                        return new DeviceChannelState(1000f, 35f, 0.05f, 0.6f, false, CurveType.SFG, this.ECG_SPHG4_SubTypes[index]);
                    }
                    return new DeviceChannelState(1000f, 20f, 0.05f, 0.6f, false, CurveType.Rheo, this.ECG_SPHG4_SubTypes[index]);

                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                    if (index < 6)
                    {
                        return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.Phono_SubTypes[index]);
                    }
                    if (index >= 8)
                    {
                        return new DeviceChannelState(1000f, 0f, 0f, 0.6f, false, CurveType.Phonogram, this.Phono_SubTypes[index]);
                    }
                    return new DeviceChannelState(1000f, 35f, 0.05f, 0.6f, false, CurveType.SFG, this.Phono_SubTypes[index]);

                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    if (index < 3)
                    {
                        return new DeviceChannelState(1000f, 35f, 0.05f, 0.6f, false, CurveType.SFG, this.Phono_Seismo_SubTypes[index]);
                    }
                    if (index < 8)
                    {
                        return new DeviceChannelState(1000f, 0f, 0f, 0.6f, false, CurveType.Phonogram, this.Phono_Seismo_SubTypes[index]);
                    }
                    return new DeviceChannelState(1000f, 260f, 0.05f, 0.6f, false, CurveType.Seismo, this.Phono_Seismo_SubTypes[index]);

                case ECGDeviceMonitoringMode.PS12_ECG_Breath:
                    return new DeviceChannelState();

                case ECGDeviceMonitoringMode.Impedance:
                    return new DeviceChannelState();

                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_Cabrera_SubTypes[index]);

                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_SlopakPartilla_SubTypes[index]);

                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.ECG_McFeeParungao_SubTypes[index]);

                case ECGDeviceMonitoringMode.DirectChannels:
                    return new DeviceChannelState(1000f, 0f, 0.05f, 0.6f, false, CurveType.ECG, this.DirectChannels_SubTypes[index]);
            }
            return null;
        }

        /// <summary>
        /// Lists the serial numbers NSUSB2 reports for the PS12 product ID. The method is static,
        /// so it can be called before any instance exists.
        /// </summary>
        public static string[] GetSerialNumbers()
        {
            return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS12);
        }

        /// <summary>
        /// Each count must match the outputs the decoders write and the label array GetChannelState
        /// indexes. Returns 0 for modes not listed.
        /// </summary>
        public override int GetChannelsCount()
        {
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.PS12_ECG_Breath:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                    return 12;

                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    return 3;

                case ECGDeviceMonitoringMode.ECG_SPHG4:
                    return 11;

                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                    return 13;

                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    return 9;

                case ECGDeviceMonitoringMode.Impedance:
                    return 10;

                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    return 4;

                case ECGDeviceMonitoringMode.DirectChannels:
                    return this.DirectChannels_SubTypes.Length;
            }
            return 0;
        }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        public override string GetName()
        {
            return Resources.str_PolySpectrum12;
        }

        /// <summary>
        /// Runs the base Init first, then sets the vector size: 5 bytes for the phono modes and
        /// Impedance, and 26 (0x1a) otherwise, which covers the eight 3-byte channels at bytes
        /// 2-25. The filter loop reads base.state channel types, so filters follow whatever layout
        /// the current mode reports.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    base.VectorSize = 5;
                    base.MaxSyncValue = 0xef;
                    break;

                case ECGDeviceMonitoringMode.Impedance:
                    base.VectorSize = 5;
                    break;

                default:
                    base.VectorSize = 0x1a;
                    base.MaxSyncValue = 0xff;
                    break;
            }
            this.dataPosition = 0;
            if ((base.MonitoringMode == ECGDeviceMonitoringMode.PS12_PHCG_SPHG) || (base.MonitoringMode == ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO))
            {
                // Frame buffers and pre-filters exist only in the phono modes. StopTransmit sets
                // them to null, so DoPhonoMode needs Init to have run again before the next phono
                // data arrives.
                this.phonoData = new byte[0x24];
                this.ecgSfgData = new byte[0xc];
                this.phonoPreFilters = new Filter[3];
                this.phonoPreFilters[0] = new FIRFilter(PhonoFIRFilterCoeffs, FIRKind.Symmetric);
                // After the FIR come a first-order 20 Hz high-pass and a 50 Hz rejector, both
                // designed for 12000 Hz, which is twelve samples per 1000 Hz output sample.
                this.phonoPreFilters[1] = new IIRFilterFirstOrder(20f, 12000f, FilterType.HF);
                this.phonoPreFilters[2] = new IIRFilterRejector(50f, 45f, 12000f);
            }
            for (int j = 0; j < base.state.ChannelsCount; j++)
            {
                CurveType curveType = base.state.ChannelStates[j].CurveType;
                if (curveType != CurveType.Phonogram)
                {
                    // Every non-phonogram channel gets the shared FIR plus a first-order 0.05 Hz
                    // high-pass at 1000 Hz.
                    base.AddFilter(new FIRFilter(FIRFilterCoeffs, FIRKind.Symmetric), j);
                    base.AddFilter(new IIRFilterFirstOrder(0.05f, 1000f, FilterType.HF), j);
                }
                else
                {
                    // Phonogram channels get a delay line instead. With integer division its
                    // length is 9 - 25 / 12 = 9 - 2 = 7 samples.
                    base.AddFilter(new DelayLine(FIRFilterCoeffs.Length - (PhonoFIRFilterCoeffs.Length / 12)), j);
                }
                // SFG and Rheo channels get an extra second-order low-pass at 35 Hz and 20 Hz
                // respectively. ECG and Seismo channels get no extra filter here.
                switch (curveType)
                {
                    case CurveType.SFG:
                        base.AddFilter(new IIRFilterButterworth(35f, 1000f, 2, FilterType.LF), j);
                        break;

                    case CurveType.Rheo:
                        base.AddFilter(new IIRFilterButterworth(20f, 1000f, 2, FilterType.LF), j);
                        break;

                    case CurveType.Phonogram:
                        // Band filters for each phono subtype, all designed for 12000 Hz.
                        // PhonoAudible stacks two identical 800 Hz high-pass stages, and PhonoRaw
                        // gets no band filter.
                        switch (base.state.ChannelStates[j].CurveSubType)
                        {
                            case CurveSubType.PhonoLow:
                                base.AddFilter(new IIRFilterFirstOrder(300f, 12000f, FilterType.LF), j);
                                base.AddFilter(new IIRFilterFirstOrder(20f, 12000f, FilterType.LF), j);
                                break;

                            case CurveSubType.PhonoMedium:
                                base.AddFilter(new IIRFilterFirstOrder(100f, 12000f, FilterType.HF), j);
                                base.AddFilter(new IIRFilterFirstOrder(700f, 12000f, FilterType.LF), j);
                                break;

                            case CurveSubType.PhonoHigh:
                                base.AddFilter(new IIRFilterFirstOrder(500f, 12000f, FilterType.HF), j);
                                break;

                            case CurveSubType.PhonoAudible:
                                base.AddFilter(new IIRFilterFirstOrder(800f, 12000f, FilterType.HF), j);
                                base.AddFilter(new IIRFilterFirstOrder(800f, 12000f, FilterType.HF), j);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The eleven modes this device offers.
        /// </summary>
        protected override void SetMonitoringModes()
        {
            base.monitoringModes = new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG, ECGDeviceMonitoringMode.ECG_Frank, ECGDeviceMonitoringMode.ECG_Nehb, ECGDeviceMonitoringMode.ECG_SPHG4, ECGDeviceMonitoringMode.PS12_ECG_Breath, ECGDeviceMonitoringMode.PS12_PHCG_SPHG, ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO, ECGDeviceMonitoringMode.ECG_Cabrera, ECGDeviceMonitoringMode.ECG_SlopakPartilla, ECGDeviceMonitoringMode.ECG_McFeeParungao, ECGDeviceMonitoringMode.DirectChannels };
        }

        /// <summary>
        /// The electrode set depends on the mode. It is the full ten-electrode set for the
        /// 12-lead-style modes, only N, R, L and F for the limb-only and phono modes, and no L or F
        /// for SlopakPartilla.
        /// </summary>
        protected override void SetElectrodes()
        {
            switch (base.MonitoringMode)
            {
                case ECGDeviceMonitoringMode.ECG:
                case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.PS12_ECG_Breath:
                case ECGDeviceMonitoringMode.Impedance:
                case ECGDeviceMonitoringMode.ECG_Cabrera:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                case ECGDeviceMonitoringMode.DirectChannels:
                    base.electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F, ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
                    break;

                case ECGDeviceMonitoringMode.ECG_Nehb:
                case ECGDeviceMonitoringMode.ECG_SPHG4:
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG:
                case ECGDeviceMonitoringMode.PS12_PHCG_SPHG_SEISMO:
                    base.electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F };
                    break;

                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    base.electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
                    break;
            }
        }

        private void Initialize()
        {
            base.PID = ECGDeviceUSBPIDs.PID_PS12;
            base.MonitoringMode = ECGDeviceMonitoringMode.ECG;
            base.Port = ECGDevicePort.USB;
        }

        /// <summary>
        /// Reduces a channel 12:1 in place. Each block of twelve samples becomes one value written
        /// at index / 12, which never lies ahead of the block being read, and the array is then cut
        /// to a twelfth. With envelope set, the value is the largest absolute sample; otherwise it
        /// is the largest-magnitude sample with its sign, the first winning ties. For example, a
        /// block with 0.1, -0.5 and 0.3 (the rest smaller) gives 0.5 or -0.5. The length must be a
        /// multiple of 12, which every resize in DoPhonoMode provides.
        /// </summary>
        private void ResamplePhonoChannel(ref float[] buffer, bool envelope)
        {
            int index = 0;
            float peak = 0f;
            while (index < buffer.Length)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (envelope)
                    {
                        if (i == 0)
                        {
                            peak = Math.Abs(buffer[index]);
                            continue;
                        }
                        if (peak < Math.Abs(buffer[index + i]))
                        {
                            peak = Math.Abs(buffer[index + i]);
                        }
                        continue;
                    }
                    if (i == 0)
                    {
                        peak = buffer[index];
                        continue;
                    }
                    if (Math.Abs(peak) < Math.Abs(buffer[index + i]))
                    {
                        peak = buffer[index + i];
                    }
                }
                buffer[index / 12] = peak;
                index += 12;
            }
            Array.Resize<float>(ref buffer, buffer.Length / 12);
        }

        /// <summary>
        /// Does nothing unless transmitting. It stops the base transmission, sends 0xc0 then 0,
        /// stops USB reading, and drops the phono buffers and pre-filters, so a later phono session
        /// uses new ones built by Init.
        /// </summary>
        public override void StopTransmit()
        {
            if (base.Transmitting)
            {
                base.StopTransmit();
                base.USB.SendByte(0xc0);
                base.USB.SendByte(0);
                base.StopUSBAsyncIsoReading();
                this.phonoPreFilters = null;
                this.phonoData = null;
                this.ecgSfgData = null;
            }
        }
    }
}

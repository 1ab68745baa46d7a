/*
 * Turns the USB byte stream of the PolySpectrum-8 family into per-channel samples. BeginTransmit
 * starts reading and sends the start commands. DataReceived collects bytes into 18-byte vectors,
 * takes the first six bytes after each start as an info block, and splits every later vector into
 * nine signed raw channels, from which it derives the rows of the current monitoring mode. Partial
 * vectors and the sync state carry over between calls in the inherited Vector, VPosition and
 * SyncPosition fields.
 */
using MelraVex.Common;
using MelraVex.MathLib.Filters;
using System;
using System.Collections.Generic;

using Resources = MelraVex.Devices.Properties.Resources;

namespace MelraVex.Devices
{
    /// <summary>
    /// Прибор, работающий по протоколу ДВУ USB Polyspectrum-8 (и его версии .MICRO)
    /// </summary>
    public abstract class PolySpectrum8Ancestor : ECGDevice
    {
        /// <summary>
        /// Scale applied after centring: a raw count of 2048 maps to 0.0, and lower counts give
        /// negative values.
        /// </summary>
        internal static readonly float Discrete = 2.8810787e-06f;

        /// <summary>
        /// Cleared by BeginTransmit so that each new transmission starts with an info block; set
        /// once that block is consumed.
        /// </summary>
        private bool infoBlockReaded;
        private PS8InfoBlock infoBlock;

        protected PolySpectrum8Ancestor()
        {
        }

        /// <summary>
        /// Конструктор по указанному серийному номеру прибора.
        /// </summary>
        /// <param name="serialNo">серийный номер прибора</param>
        protected PolySpectrum8Ancestor(string serialNo)
            : base(serialNo)
        {
        }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        protected override bool CheckPort()
        {
            return Port == ECGDevicePort.USB;
        }
        protected override void Init()
        {
            base.Init();

            // Nine channels of two bytes each; the parsing in DataReceived depends on this size.
            VectorSize = 18;

            // EEG channels get a HighFreq Butterworth filter at 35 and EMG channels one at 20.
            // Rheo channels get a LowFreq first-order filter at 10 and, unless the subtype is
            // RheoPlet, a HighFreq Butterworth at 100. ECG channels get no filter here.
            for (int i = 0; i < state.ChannelsCount; i++)
                switch (state.ChannelStates[i].CurveType)
                {
                    case CurveType.EEG:
                        AddFilter(new IIRFilterButterworth(35, SamplingFrequency, 2, FilterType.HighFreq), i);
                        break;
                    case CurveType.EMG:
                        AddFilter(new IIRFilterButterworth(20, SamplingFrequency, 2, FilterType.HighFreq), i);
                        break;
                    case CurveType.Rheo:
                        AddFilter(new IIRFilterFirstOrder(10, SamplingFrequency, FilterType.LowFreq), i);
                        if (state.ChannelStates[i].CurveSubType != CurveSubType.RheoPlet)
                        {
                            AddFilter(new IIRFilterButterworth(100, SamplingFrequency, 2, FilterType.HighFreq), i);
                        }
                        break;
                }
        }

        /// <summary>
        /// Начать передачу данных от прибора
        /// </summary>
        /// <returns></returns>
        public override bool BeginTransmit()
        {
            // Returns false and does nothing while already transmitting. The sleeps block the
            // caller for about 200 ms in total.
            if (!Transmitting)
            {
                infoBlockReaded = false;
                StartUSBAsyncIsoReading();
                System.Threading.Thread.Sleep(150);
                USB.SendByte(0x10); //0x10 - сброс таймера
                System.Threading.Thread.Sleep(50);
                USB.SendByte(0x21); //0x21 - синхронизация
                return base.BeginTransmit();
            }
            return false;
        }

        /// <summary>
        /// Остановить передачу данных от прибора
        /// </summary>
        public override void StopTransmit()
        {
            // The base stop runs before the stop command is sent and before reading ends; the 1 s
            // sleep blocks the caller.
            if (Transmitting)
            {
                base.StopTransmit();
                USB.SendByte(0x20); //0x20 - стоп
                StopUSBAsyncIsoReading();
                System.Threading.Thread.Sleep(1000);
            }
        }
        
        protected override void DataReceived(byte[] buffer, int usbBusCounter)
        {
            float[] cns = new float[9];
            // Rows are grown to the vectors this buffer can complete plus one: VPosition 10 with a
            // 64-byte buffer gives (10 + 64) / 18 + 1 = 5. Array.Resize keeps existing values.
            int count = (VPosition + buffer.Length) / VectorSize + 1;

            for (int j = 0; j < OutBuffer.Length; j++)
                Array.Resize(ref OutBuffer[j], count);
            int dataIndex = 0;

            int ubLength = buffer.Length;
            // Each pass copies only as many bytes as the current vector still needs; buffer.Length
            // − ubLength is the read offset into buffer.
            while (ubLength > 0)
            {
                int length = VectorSize - VPosition;
                if (length > ubLength) length = ubLength;

                Array.Copy(buffer, buffer.Length - ubLength, Vector, VPosition, length);
                VPosition += length;
                ubLength -= length;

                if (VPosition == VectorSize)
                {
                    // The device number is little-endian in bytes 1 and 2. Bytes from 6 onward
                    // shift to the front (Array.Copy handles the overlap) and VPosition drops from
                    // 18 to 12, so these bytes start the next vector and no sample is produced
                    // from this one.
                    if (!infoBlockReaded)
                    {
                        infoBlock.Header = Vector[0];
                        infoBlock.DeviceNumber = (ushort)(Vector[1] + (Vector[2] << 8));
                        infoBlock.DeviceVersion = Vector[3];
                        Array.Copy(Vector, 6, Vector, 0, Vector.Length - 6);
                        VPosition -= 6;
                        infoBlockReaded = true;
                    }
                    else
                    {
                        VPosition = 0;

                        // Per channel, the low six bits of the second byte are the high half of a
                        // 12-bit count, and its bit 0x40 flags a break. Example: bytes 0x05 and
                        // 0x61 set the break flag and give (33 << 6) | 5 = 2117, so the value is
                        // 69 × Discrete.
                        for (int i = 0; i < 9; i++)
                        {
                            bool breaked = (Vector[i * 2 + 1] & 0x40) != 0;
                            // Channels 0 to 7 map to F, L and C1 to C6; channel 8 sets the same
                            // state on both N and R.
                            switch (i)
                            {
                                case 0:
                                    SetBreake(ECGElectrode.F, breaked);
                                    break;
                                case 1:
                                    SetBreake(ECGElectrode.L, breaked);
                                    break;
                                case 2:
                                    SetBreake(ECGElectrode.C1, breaked);
                                    break;
                                case 3:
                                    SetBreake(ECGElectrode.C2, breaked);
                                    break;
                                case 4:
                                    SetBreake(ECGElectrode.C3, breaked);
                                    break;
                                case 5:
                                    SetBreake(ECGElectrode.C4, breaked);
                                    break;
                                case 6:
                                    SetBreake(ECGElectrode.C5, breaked);
                                    break;
                                case 7:
                                    SetBreake(ECGElectrode.C6, breaked);
                                    break;
                                case 8:
                                    SetBreake(ECGElectrode.N, breaked);
                                    SetBreake(ECGElectrode.R, breaked);
                                    break;
                            }
                            cns[i] = (((((Vector[i * 2 + 1] & 0x3F) << 6) | (Vector[i * 2] & 0x3F)) - 2048) * Discrete);
                        }
                        switch (MonitoringMode)
                        {
                            case ECGDeviceMonitoringMode.ECG:
                                OutBuffer[0][dataIndex] = (cns[1]);
                                OutBuffer[1][dataIndex] = (cns[0]);
                                OutBuffer[2][dataIndex] = (cns[0] - cns[1]);
                                OutBuffer[3][dataIndex] = (-(cns[1] + cns[0]) / 2);
                                OutBuffer[4][dataIndex] = (cns[1] - cns[0] / 2);
                                OutBuffer[5][dataIndex] = (cns[0] - cns[1] / 2);
                                // Chest rows are raw channels 2 to 7, each minus (I + II) / 3.
                                if ((this as PolySpectrum8) != null)
                                {
                                    for (int i = 6; i < 12; i++)
                                        OutBuffer[i][dataIndex] = cns[i - 4] - (cns[1] + cns[0]) / 3;
                                    OutBuffer[12][dataIndex] = cns[8];
                                }
                                else if ((this as VNSMicro) != null)
                                {
                                    OutBuffer[6][dataIndex] = cns[8];
                                }
                                break;
                            // X, Y and Z are fixed weighted sums of raw channels 0 and 2 to 7.
                            case ECGDeviceMonitoringMode.ECG_Frank:
                                OutBuffer[0][dataIndex] = (cns[5] * 0.6084f + cns[4] * 0.1716f - cns[2] * 0.78f);
                                OutBuffer[1][dataIndex] = ((cns[0] * 0.65f + cns[6] * 0.35f - cns[7]));
                                OutBuffer[2][dataIndex] = (cns[5] * 0.1305f + cns[6] * 0.7395f - cns[2] * 0.261f - cns[3] * 0.3741f - cns[4] * 0.2349f);
                                OutBuffer[3][dataIndex] = (cns[8]); 
                                break;
                            case ECGDeviceMonitoringMode.ECG_Nehb:
                                OutBuffer[0][dataIndex] = (cns[1]);
                                OutBuffer[1][dataIndex] = (cns[0]);
                                OutBuffer[2][dataIndex] = (cns[0] - cns[1]);
                                if (this is PolySpectrum8 || this is VNSMicro)
                                    OutBuffer[3][dataIndex] = (cns[8]);
                                break;
                            case ECGDeviceMonitoringMode.ECG_SPHG4:
                                OutBuffer[0][dataIndex] = (cns[1]);
                                OutBuffer[1][dataIndex] = (cns[0]);
                                OutBuffer[2][dataIndex] = (cns[0] - cns[1]);
                                OutBuffer[3][dataIndex] = (-(cns[1] + cns[0]) / 2);
                                OutBuffer[4][dataIndex] = (cns[1] - cns[0] / 2);
                                OutBuffer[5][dataIndex] = (cns[0] - cns[1] / 2);
                                OutBuffer[6][dataIndex] = (cns[2] - cns[7]);
                                OutBuffer[7][dataIndex] = (cns[3] - cns[7]);
                                OutBuffer[8][dataIndex] = (cns[5] - cns[7]);
                                OutBuffer[9][dataIndex] = (cns[6] - cns[7]);
                                OutBuffer[10][dataIndex] = (cns[8]);
                                break;
                            case ECGDeviceMonitoringMode.ECG_Cabrera:
                                OutBuffer[0][dataIndex] = (cns[1] - cns[0] / 2);
                                OutBuffer[1][dataIndex] = (cns[1]);
                                OutBuffer[2][dataIndex] = ((cns[1] + cns[0]) / 2);
                                OutBuffer[3][dataIndex] = (cns[0]);
                                OutBuffer[4][dataIndex] = (cns[0] - cns[1] / 2);
                                OutBuffer[5][dataIndex] = (cns[0] - cns[1]);
                                if (this is PolySpectrum8)
                                {
                                    for (int i = 6; i < 12; i++)
                                        OutBuffer[i][dataIndex] = cns[i - 4] - (cns[1] + cns[0]) / 3;
                                    OutBuffer[12][dataIndex] = cns[8];
                                }
                                else if (this is VNSMicro)
                                {
                                    OutBuffer[6][dataIndex] = cns[8];
                                }
                                break;
                            case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                                OutBuffer[0][dataIndex] = (cns[7] - cns[3]);
                                OutBuffer[1][dataIndex] = (cns[7] - cns[4]);
                                OutBuffer[2][dataIndex] = (cns[7] - cns[5]);
                                OutBuffer[3][dataIndex] = (cns[7] - cns[6]);
                                OutBuffer[4][dataIndex] = (cns[8]);
                                break;
                            case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                                // Means of raw channels 2 to 4 and 5 to 6, then raw channels 7 and
                                // 8.
                                OutBuffer[0][dataIndex] = ((cns[2] + cns[3] + cns[4]) / 3);
                                OutBuffer[1][dataIndex] = ((cns[5] + cns[6]) / 2);
                                OutBuffer[2][dataIndex] = (cns[7]);
                                OutBuffer[3][dataIndex] = (cns[8]);
                                break;
                            case ECGDeviceMonitoringMode.DirectChannels:
                                OutBuffer[0][dataIndex] = (cns[1]);
                                OutBuffer[1][dataIndex] = (cns[0]);
                                for (int i = 2; i < 9; i++)
                                    OutBuffer[i][dataIndex] = (cns[i]);
                                break;
                        }

                        dataIndex++;
                        // If the byte at SyncPosition is below 64 and SyncPosition is not 0,
                        // VPosition becomes VectorSize − SyncPosition, so the next vector
                        // completes after SyncPosition more bytes. Example: SyncPosition 5 gives
                        // VPosition 13. Otherwise SyncPosition moves on by one and wraps from 18
                        // to 0, so one offset is tested per vector.
                        if (Vector[SyncPosition] < 64)
                        {
                            if (SyncPosition > 0)
                            {
                                SyncCounter++;
                                VPosition = VectorSize - SyncPosition;
                                SyncPosition = 0;
                            }
                        }
                        else
                        {
                            SyncPosition++;
                            if (SyncPosition == VectorSize) SyncPosition = 0;
                        }
                    }
                }
            }

            // No call happens without a full sample; otherwise rows are cut to dataIndex before
            // filtering.
            if (dataIndex > 0)
            {
                if (dataIndex < OutBuffer[0].Length)
                {
                    for (int k = 0; k < OutBuffer.Length; k++)
                        Array.Resize(ref OutBuffer[k], dataIndex);
                }
                DoFiltering();
                OnReceiveData(new ReceiveDataArgs(OutBuffer, null, usbBusCounter));
            }
        }

        /// <summary>
        /// Инициировать сброс фильтров
        /// </summary>
        public override void ResetFilters()
        {
            CheckActive();
            // Decimal 50, that is 0x32, sent after CheckActive.
            USB.SendByte(50); //сброс фильтров
        }

        /// <summary>
        /// Init builds its filters with this value; SamplingFrequencies returns a new one-item list
        /// on each read.
        /// </summary>
        public override float SamplingFrequency
        {
            get { return 2000f; }
        }

        public override List<float> SamplingFrequencies
        {
            get { return new List<float> { 2000f }; }
        }
    }
}

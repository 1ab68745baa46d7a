/*
 * Common base for a family of USB ECG devices: it picks the sampling frequency, starts and stops
 * the isochronous USB stream, and turns the stream into output curves. BeginTransmit sends a
 * frequency code byte and then starts async reading. After that, DataReceived gets byte chunks of
 * any length and rebuilds 19-byte vectors, keeping Vector and VPosition between calls. Each vector
 * holds nine 12-bit channels plus a status byte. The channels are mapped to output curves
 * according to MonitoringMode and the concrete subclass, electrode breaks and CS ticks are
 * tracked, and the result is filtered and raised through OnReceiveData.
 */
using MelraVex.Common;
using MelraVex.MathLib.Filters;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MelraVex.Devices
{
  public abstract class PolySpectrum8MAncestor : ECGDevice
  {
    #region CTor

    public PolySpectrum8MAncestor()
    {

    }

    public PolySpectrum8MAncestor(string serialNo) : base(serialNo)
    {

    }

    #endregion

    #region Overrides

    protected override string GetDeviceVersion()
    {
      return "1.0";
    }

    protected override bool CheckPort()
    {
      return Port == ECGDevicePort.USB;
    }

    protected override void SetupPort()
    {
      UseUSBAltSetting = true;

      USB.ServiceInfoSize = 3;
    }

    #endregion

    #region Channels

    /// <summary>
    /// Scale factors that turn a bias-removed channel count into output units. DiscreteEMG works
    /// out to 5 / 4096 / 1000.
    /// </summary>
    internal static readonly float DiscreteECG = 2.8803756e-06f;
    internal static readonly float DiscreteEMG = (float)(5.0 / Math.Pow(2, 12) / 1000);
    internal static readonly float DiscretePG = 1.0005764e-05f;

    /// <summary>
    /// Number of consecutive vectors with CS bits set that must pass before a CSTick is reported;
    /// the tick time is moved back by the same count.
    /// </summary>
    private static readonly int CSThreshold = 10;

    /// <summary>
    /// Indexed by the FrequencyMode value cast to byte, so the order must match the enum and
    /// FreqCodes.
    /// </summary>
    private static readonly List<float> PS8MFreqs = new List<float> { 500f, 1000f, 2000f, 4000f };

    /// <summary>
    /// Same list without 4000 Hz; it is offered to every subclass except PsychoTestPolygraf.
    /// </summary>
    private static readonly List<float> PS8MFreqsECG = new List<float> { 500f, 1000f, 2000f };

    /// <summary>
    /// Command byte sent in BeginTransmit, indexed by the same mode value as PS8MFreqs.
    /// </summary>
    private static readonly byte[] FreqCodes = new byte[]{35, 34, 33, 42};

    /// <summary>
    /// The CS run state is kept across DataReceived calls, so a run that spans two chunks is still
    /// counted as one.
    /// </summary>
    private int csTickCounter;
    private bool lastCSState;

    /// <summary>
    /// Counts vectors in the current break window; the window length, breakeCounterLimit, is set in
    /// BeginTransmit to 1000 at 4000 Hz and 500 otherwise.
    /// </summary>
    private int breakeCounter;

    private int breakeCounterLimit;

    /// <summary>
    /// Latched break flag per channel: a break seen in any vector of the window is reported when
    /// the window closes.
    /// </summary>
    private bool[] breakes = new bool[9];

    /// <summary>
    /// VectorSize is 19 because the nine channels take bytes 0..17 as even/odd pairs and byte 18 is
    /// the status byte. A second-order Butterworth low-pass is added at 35 Hz for Other curves and
    /// at 20 Hz for ECG_ST curves; other curve types get no filter here.
    /// </summary>
    protected override void Init()
    {
      base.Init();

      VectorSize = 19;

      lastCSState = false;
      csTickCounter = 0;

      //тут местный ФНЧ
      for(int i = 0; i < state.ChannelsCount; i++)
      {
        switch(state.ChannelStates[i].CurveType)
        {
          case CurveType.Other:
            AddFilter(new IIRFilterButterworth(35f, SamplingFrequency, 2, FilterType.LF), i);
            break;
          case CurveType.ECG_ST:
            AddFilter(new IIRFilterButterworth(20f, SamplingFrequency, 2, FilterType.LF), i);
            break;
        }
      }
    }

    /// <summary>
    /// Returns false when already transmitting. Otherwise it sends the frequency code before
    /// starting the reads, and the result comes from the base class.
    /// </summary>
    public override bool BeginTransmit()
    {
      if(!Transmitting)
      {
        breakeCounterLimit = (FrequencyMode == PS8MFrequencyMode.F4000) ? 1000 : 500;

        USB.SendByte(FreqCodes[(byte)FrequencyMode]);

        StartUSBAsyncIsoReading();

        return base.BeginTransmit();
      }
      else
        return false;
    }

    /// <summary>
    /// The base stop runs first, then command byte 32 is sent, then USB reading stops.
    /// </summary>
    public override void StopTransmit()
    {
      if(Transmitting)
      {
        base.StopTransmit();

        USB.SendByte(32);

        StopUSBAsyncIsoReading();
      }
    }

    protected override void DataReceived(byte[] buffer, int usbBusCounter)
    {
      const int bias = 0x800;

      int arr_pos;
      
      CurvePoints points = null;

      float[] data = new float[9];

      // Sizes the outputs for the vectors that can complete, plus a margin of two. For example,
      // VPosition 5 with 100 new bytes gives 105 / 19 + 2 = 7. The size is doubled at 4000 Hz
      // because PsychoTestPolygraf writes two samples per vector in that mode.
      int size = (VPosition + buffer.Length) / VectorSize + 2;

      if(frequencyMode == PS8MFrequencyMode.F4000)
        size *= 2;

      for(int i = 0; i < OutBuffer.Length; i++)
        Array.Resize(ref OutBuffer[i], size);

      arr_pos = 0;

      int bytesLeft = buffer.Length;

      // Fills the current vector from the chunk; a partial vector stays in Vector with VPosition
      // and is finished by the next call.
      while(bytesLeft > 0)
      {
        int l = VectorSize - VPosition;

        if(l > bytesLeft) l = bytesLeft;

        Array.Copy(buffer, buffer.Length - bytesLeft, Vector, VPosition, l);

        VPosition += l;
        bytesLeft -= l;

        if(VPosition == VectorSize)
        {
          VPosition = 0;

          for(int j = 0; j < 9; j++)
          {
            // Bit 6 of each odd byte is the break flag for that channel; once set, it stays set
            // until the window ends.
            if(!breakes[j])
              breakes[j] = ((Vector[2 * j + 1] & 64) == 64);

            if(j == 8)
            {
              breakeCounter++;

              // Channel 8 breaks N, R and every other electrode. Channels 0..7 map to L, F and
              // C1..C6.
              if(breakeCounter == breakeCounterLimit)
              {
                SetBreake(ECGElectrode.N, breakes[8]);
                SetBreake(ECGElectrode.R, breakes[8]);
                SetBreake(ECGElectrode.L, breakes[0] || breakes[8]);
                SetBreake(ECGElectrode.F, breakes[1] || breakes[8]);
                SetBreake(ECGElectrode.C1, breakes[2] || breakes[8]);
                SetBreake(ECGElectrode.C2, breakes[3] || breakes[8]);
                SetBreake(ECGElectrode.C3, breakes[4] || breakes[8]);
                SetBreake(ECGElectrode.C4, breakes[5] || breakes[8]);
                SetBreake(ECGElectrode.C5, breakes[6] || breakes[8]);
                SetBreake(ECGElectrode.C6, breakes[7] || breakes[8]);

                breakeCounter = 0;

                Array.Clear(breakes, 0, 9);
              }
            }

            // The low six bits of the odd byte are the high half and the low six bits of the even
            // byte are the low half, giving 0..4095; subtracting 0x800 centres this on zero. For
            // example, odd 0x20 and even 0x01 give (32 << 6) | 1 = 2049, minus 2048 = 1.
            data[j] = (((Vector[2 * j + 1] & 63) << 6) | (Vector[2 * j] & 63)) - (float)bias;
          }

          if(arr_pos < size)
          {
            switch(MonitoringMode)
            {
              case ECGDeviceMonitoringMode.ECG:
                if(this is PsychoTestPolygraf)
                {
                  // At 4000 Hz each vector carries two samples in groups of four channels (ECG,
                  // ECG, EMG, PG): sample i uses data[4i..4i+3], and data[8] is not used. Together
                  // with the increment after the switch, arr_pos advances by two per vector.
                  if(frequencyMode == PS8MFrequencyMode.F4000)
                  {
                    for(int i = 0; i < 2; i++)
                    {
                      OutBuffer[0][arr_pos + i] = data[1 + i * 4] * DiscreteECG;
                      OutBuffer[1][arr_pos + i] = data[0 + i * 4] * DiscreteECG;
                      OutBuffer[2][arr_pos + i] = (data[0 + i * 4] - data[1 + i * 4]) * DiscreteECG;
                      OutBuffer[3][arr_pos + i] = -(data[1 + i * 4] + data[0 + i * 4]) / 2.0f * DiscreteECG;
                      OutBuffer[4][arr_pos + i] = (data[1 + i * 4] - data[0 + i * 4] / 2.0f) * DiscreteECG;
                      OutBuffer[5][arr_pos + i] = (data[0 + i * 4] - data[1 + i * 4] / 2.0f) * DiscreteECG;
                      OutBuffer[6][arr_pos + i] = data[2 + i * 4] * DiscreteEMG;
                      OutBuffer[7][arr_pos + i] = data[3 + i * 4] * DiscretePG;
                    }

                    arr_pos++;
                  }
                  else
                  {
                    OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                    OutBuffer[1][arr_pos] = data[0] * DiscreteECG;
                    OutBuffer[2][arr_pos] = (data[0] - data[1]) * DiscreteECG;
                    OutBuffer[3][arr_pos] = -(data[1] + data[0]) / 2.0f * DiscreteECG;
                    OutBuffer[4][arr_pos] = (data[1] - data[0] / 2.0f) * DiscreteECG;
                    OutBuffer[5][arr_pos] = (data[0] - data[1] / 2.0f) * DiscreteECG;
                    OutBuffer[6][arr_pos] = data[3] * DiscreteEMG;
                    OutBuffer[7][arr_pos] = data[8] * DiscretePG;
                  }
                }
                else
                {
                  OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                  OutBuffer[1][arr_pos] = data[0] * DiscreteECG;
                  OutBuffer[2][arr_pos] = (data[0] - data[1]) * DiscreteECG;
                  OutBuffer[3][arr_pos] = -(data[1] + data[0]) / 2.0f * DiscreteECG;
                  OutBuffer[4][arr_pos] = (data[1] - data[0] / 2.0f) * DiscreteECG;
                  OutBuffer[5][arr_pos] = (data[0] - data[1] / 2.0f) * DiscreteECG;

                  // PolySpectrum8M adds outputs 6..11, each being data[2..7] minus a third of
                  // (data[0]+data[1]), and puts PG at output 12. VNSMicroM puts PG at output 6.
                  // Other subclasses get the six limb outputs only.
                  if(this is PolySpectrum8M)
                  {
                    for(int i = 6; i < 6 + 6; i++)
                      OutBuffer[i][arr_pos] = (data[i - 4] - (data[1] + data[0]) / 3.0f) * DiscreteECG;

                    OutBuffer[12][arr_pos] = data[8] * DiscretePG;
                  }
                  else
                  {
                    if(this is VNSMicroM)
                      OutBuffer[6][arr_pos] = data[8] * DiscretePG;
                  }
                }
                break;

              // Three outputs are fixed weighted sums of the channels; PG goes to output 3.
              case ECGDeviceMonitoringMode.ECG_Frank:
                OutBuffer[0][arr_pos] = (data[5] * 0.6084f + data[4] * 0.1716f - data[2] * 0.780f) * DiscreteECG;
                OutBuffer[1][arr_pos] = (data[0] * 0.6500f + data[6] * 0.3500f - data[7]) * DiscreteECG;
                OutBuffer[2][arr_pos] = (data[5] * 0.1305f + data[6] * 0.7395f - data[2] * 0.2610f - data[3] * 0.3741f - data[4] * 0.2349f) * DiscreteECG;
                OutBuffer[3][arr_pos] = data[8] * DiscretePG;
                break;

              case ECGDeviceMonitoringMode.ECG_Nehb:
                if(this is PsychoTestPolygraf)
                {
                  if(frequencyMode == PS8MFrequencyMode.F4000)
                  {
                    for(int i = 0; i < 2; i++)
                    {
                      OutBuffer[0][arr_pos + i] = data[1 + i * 4] * DiscreteECG;
                      OutBuffer[1][arr_pos + i] = data[0 + i * 4] * DiscreteECG;
                      OutBuffer[2][arr_pos + i] = (data[0 + i * 4] - data[1 + i * 4]) * DiscreteECG;
                      OutBuffer[3][arr_pos + i] = data[2 + i * 4] * DiscreteEMG;
                      OutBuffer[4][arr_pos + i] = data[3 + i * 4] * DiscretePG;
                    }

                    arr_pos++;
                  }
                  else
                  {
                    OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                    OutBuffer[1][arr_pos] = data[0] * DiscreteECG;
                    OutBuffer[2][arr_pos] = (data[0] - data[1]) * DiscreteECG;
                    OutBuffer[3][arr_pos] = data[3] * DiscreteEMG;
                    OutBuffer[4][arr_pos] = data[8] * DiscretePG;
                  }
                }
                else
                {
                  OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                  OutBuffer[1][arr_pos] = data[0] * DiscreteECG;
                  OutBuffer[2][arr_pos] = (data[0] - data[1]) * DiscreteECG;

                  if(this is PolySpectrum8M || this is VNSMicroM)
                    OutBuffer[3][arr_pos] = data[8] * DiscretePG;
                }
                break;

              // Outputs 6..9 are channels 2, 3, 5 and 6, each measured against channel 7.
              case ECGDeviceMonitoringMode.ECG_SPHG4:
                OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                OutBuffer[1][arr_pos] = data[0] * DiscreteECG;
                OutBuffer[2][arr_pos] = (data[0] - data[1]) * DiscreteECG;
                OutBuffer[3][arr_pos] = -(data[1] + data[0]) / 2.0f * DiscreteECG;
                OutBuffer[4][arr_pos] = (data[1] - data[0] / 2.0f) * DiscreteECG;
                OutBuffer[5][arr_pos] = (data[0] - data[1] / 2.0f) * DiscreteECG;
                OutBuffer[6][arr_pos] = (data[2] - data[7]) * DiscreteECG;
                OutBuffer[7][arr_pos] = (data[3] - data[7]) * DiscreteECG;
                OutBuffer[8][arr_pos] = (data[5] - data[7]) * DiscreteECG;
                OutBuffer[9][arr_pos] = (data[6] - data[7]) * DiscreteECG;
                OutBuffer[10][arr_pos] = data[8] * DiscretePG;
                break;

              // The same limb values in the order aVL, I, −aVR, II, aVF, III, with the same
              // subclass extras as the ECG mode.
              case ECGDeviceMonitoringMode.ECG_Cabrera:
                OutBuffer[0][arr_pos] = (data[1] - data[0] / 2.0f) * DiscreteECG;
                OutBuffer[1][arr_pos] = data[1] * DiscreteECG;
                OutBuffer[2][arr_pos] = (data[1] + data[0]) / 2.0f * DiscreteECG;
                OutBuffer[3][arr_pos] = data[0] * DiscreteECG;
                OutBuffer[4][arr_pos] = (data[0] - data[1] / 2.0f) * DiscreteECG;
                OutBuffer[5][arr_pos] = (data[0] - data[1]) * DiscreteECG;

                if(this is PolySpectrum8M)
                {
                  for(int i = 6; i < 6 + 6; i++)
                    OutBuffer[i][arr_pos] = (data[i - 4] - (data[1] + data[0]) / 3.0f) * DiscreteECG;

                  OutBuffer[12][arr_pos] = data[8] * DiscretePG;
                }
                else
                {
                  if(this is VNSMicroM)
                    OutBuffer[6][arr_pos] = data[8] * DiscretePG;
                }
                break;

              // Channel 7 minus each of channels 3..6.
              case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                OutBuffer[0][arr_pos] = (data[7] - data[3]) * DiscreteECG;
                OutBuffer[1][arr_pos] = (data[7] - data[4]) * DiscreteECG;
                OutBuffer[2][arr_pos] = (data[7] - data[5]) * DiscreteECG;
                OutBuffer[3][arr_pos] = (data[7] - data[6]) * DiscreteECG;

                OutBuffer[4][arr_pos] = data[8] * DiscretePG;
                break;

              // The mean of channels 2..4, the mean of channels 5 and 6, and channel 7.
              case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                OutBuffer[0][arr_pos] = (data[2] + data[3] + data[4]) / 3.0f * DiscreteECG;
                OutBuffer[1][arr_pos] = (data[5] + data[6]) / 2.0f * DiscreteECG;
                OutBuffer[2][arr_pos] = data[7] * DiscreteECG;
                OutBuffer[3][arr_pos] = data[8] * DiscretePG;
                break;

              // Raw channels with 0 and 1 swapped, as in the other modes; PG goes to output 8.
              case ECGDeviceMonitoringMode.DirectChannels:
                OutBuffer[0][arr_pos] = data[1] * DiscreteECG;
                OutBuffer[1][arr_pos] = data[0] * DiscreteECG;

                for(int j = 2; j < 8; j++)
                  OutBuffer[j][arr_pos] = data[j] * DiscreteECG;

                OutBuffer[8][arr_pos] = data[8] * DiscretePG;
                break;
            }
          }

          arr_pos++;

          // A byte below 64 at SyncPosition counts as aligned. Otherwise SyncPosition moves on one
          // byte per vector, wrapping at VectorSize.
          if(Vector[SyncPosition] < 64)
          {
            // The CS bits are the low three bits of the status byte, or the low two in ECG_SPHG4.
            // A tick is reported once per run, after more than 10 set vectors, at (arr_pos − 10) /
            // SamplingFrequency seconds into this chunk; for example, arr_pos 40 at 1000 Hz gives
            // 0.030 s.
            if((Vector[18] & ((MonitoringMode != ECGDeviceMonitoringMode.ECG_SPHG4) ? 7 : 3)) != 0x00)
            {
              csTickCounter++;

              if(!lastCSState && (csTickCounter > CSThreshold))
              {
                if(points == null)
                  points = new CurvePoints();

                points.Add(new CurvePoint(CurvePointType.CSTick, (double)(arr_pos - CSThreshold) / SamplingFrequency));

                lastCSState = true;
              }
            }
            else
            {
              // A vector with the bits clear must come before another tick can be reported.
              if(lastCSState)
              {
                lastCSState = false;
              }

              csTickCounter = 0;
            }

            // Realigns the stream. For example, SyncPosition 3 sets VPosition to 16, so the next
            // vector completes after 3 more bytes, which moves the frame boundary by that many
            // bytes. SyncCounter counts these shifts.
            if(SyncPosition > 0)
            {
              SyncCounter++;

              VPosition = VectorSize - SyncPosition;

              SyncPosition = 0;
            }
          }
          else
          {
            SyncPosition++;

            if(SyncPosition == VectorSize)
              SyncPosition = 0;
          }
        }
      }

      if(arr_pos > 0)
      {
        // Trims every output to the number of samples written, so that DoFiltering and listeners
        // never see the unused margin.
        if(arr_pos < OutBuffer[0].Length)
        {
          for(int i = 0; i < OutBuffer.Length; i++)
            Array.Resize(ref OutBuffer[i], arr_pos);
        }

        DoFiltering();
      }

      // Data is also raised when no samples were written but a CS tick was found.
      if(arr_pos > 0 || points != null)
        OnReceiveData(new ReceiveDataArgs(OutBuffer, points, usbBusCounter));
    }

    public override void ResetFilters()
    {
      for(int i = 1; i < 9; i++)
      {
        // Sends eight command bytes, (i << 4) | 9 for i = 1..8, that is 0x19 through 0x89, with 2
        // ms between them.
        USB.SendByte(Convert.ToByte(i << 4 | 9));
        Thread.Sleep(2);
      }
    }

    private PS8MFrequencyMode frequencyMode = PS8MFrequencyMode.F2000;

    public PS8MFrequencyMode FrequencyMode
    {
      get { return frequencyMode; }
      // Can be set only while the device is inactive. F4000 is turned into F2000 for every
      // subclass except PsychoTestPolygraf.
      set
      {
        CheckNoActive();

        if(value == PS8MFrequencyMode.F4000 && !(this is PsychoTestPolygraf))
          value = PS8MFrequencyMode.F2000;

        frequencyMode = value;
      }
    }

    public override float SamplingFrequency
    {
      get { return PS8MFreqs[(byte)frequencyMode]; }
    }

    public override List<float> SamplingFrequencies
    {
      get
      {
        if(this is PsychoTestPolygraf)
          return PS8MFreqs;
        else
          return PS8MFreqsECG;
      }
    }

    /// <summary>
    /// The index is cast straight to the enum, so positions in SamplingFrequencies must line up
    /// with the enum values; the coercion in the setter still applies.
    /// </summary>
    public override void SetSamplingFrequencyIndex(int index)
    {
      FrequencyMode = (PS8MFrequencyMode)index;
    }

    #endregion
  }
}

/*
 * Drives a 12-channel ECG recorder over USB, Bluetooth or the network, turning its packet stream
 * into per-mode lead curves with event marks. Raw bytes from the base class arrive in
 * DataReceived, which appends them to Vector and pulls packets with GetPacket until none remain.
 * ECG packets are decoded into nine raw channels (eight electrodes plus a pulse channel) and
 * scaled into the data arrays, while battery, Wi-Fi, pacemaker and patient-button packets update
 * state or queue events. The leads for the current MonitoringMode are then derived into OutBuffer,
 * electrode-break flags are set, filtering runs, and the batch goes out through OnReceiveData.
 * Init must run before streaming because it resets the frame counter, pulse ramp base and pending
 * event lists that DataReceived relies on.
 */
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using MelraVex.Common;
using MelraVex.Curves;
using MelraVex.MathLib.Filters;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MelraVex.Devices
{
  /// <summary>
  ///   Устройство "Эшкарше" ("Эскарго") предназначено для регистрации 12
  /// канальной ЭКГ в стандартных отведениях. 
  /// </summary>
  public class Escargot : BTECGDeviceBase, IWiFiStatus
  {
    /// <summary>
    /// Assigned to IPDeviceType in Initialize and sent as the command argument by
    /// SetWiFiWriteSDMode.
    /// </summary>
    public const ushort NetworkDeviceCode = 2;

    public static string DeviceNameSign = "EsCarGot";

    /// <summary>
    /// A decoded electrode sample at or above this level, already scaled by Discrete, marks that
    /// electrode as broken in DataReceived.
    /// </summary>
    static float BreakLevel = 8388607 * Discrete;

    /// <summary>
    /// Together with MaxRSSILevel bounds the linear map from the raw Wi-Fi byte to a 0–100 quality
    /// percent.
    /// </summary>
    static float MinRSSILevel = 170;
    static float MaxRSSILevel = 220;

    /// <summary>
    /// For output slot ch, DataReceived reads intData[ChannelsRemapTable[ch]], so data[0] takes raw
    /// channel 2, data[1] raw channel 3, and so on; the last entry keeps the pulse channel at index
    /// 8.
    /// </summary>
    static byte[] ChannelsRemapTable = new byte[] { 2, 3, 1, 7, 6, 4, 5, 0, 8 };

    /// <summary>
    /// Возвращает серийные номера устройств Эшкарше, доступных на компьютере
    /// </summary>
    public static string[] GetSerialNumbers()
    {
      // Results from USB, Bluetooth and network lookups are concatenated as they are, so a device
      // seen on several ports appears once per port.
      List<string> fList = new List<string>();
      fList.AddRange(NSUSB2.EnumerateSerialNumbers(ECGDeviceUSBPIDs.PID_Escargot));
      fList.AddRange(ECGDeviceStorage.FindDeviceSerialNumbers<Escargot>(ECGDevicePort.Bluetooth));
      fList.AddRange(ECGDeviceStorage.FindDeviceSerialNumbers<Escargot>(ECGDevicePort.Network));
      return fList.ToArray();
    }

    /// <summary>
    /// Импортирует запись выполненную на устройстве в режиме непрерывной записи в карту памяти
    /// </summary>
    /// <returns></returns>
    public static BTECG_Record ImportRecord()
    {
      // Shows a folder picker and returns the imported record, or null when the dialog is
      // cancelled or the import throws.
      using (FolderBrowserDialog OpenDialog = new FolderBrowserDialog())
      {
        OpenDialog.Description = Properties.Resources.str_SelectEscargotFlashDataFolder;
        if (OpenDialog.ShowDialog() == DialogResult.OK)
        {
          Cursor oldCursor = Cursor.Current;
          Cursor.Current = Cursors.WaitCursor;
          try
          {
            return new FlashRecordImporter().ImportRecord(OpenDialog.SelectedPath);
          }
          catch (System.Exception)
          {
            // Restoring the cursor here as well puts the normal cursor back before the modal
            // warning appears, not only after it closes.
            Cursor.Current = oldCursor;
            MessageBox.Show(Properties.Resources.str_RecordLoadError, Properties.Resources.str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            Cursor.Current = oldCursor;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Last decoded raw value of each of the nine device channels. It persists between DataReceived
    /// calls because 8- and 16-bit codes are deltas added to it, so a stream can continue across
    /// packets and calls.
    /// </summary>
    private int[] intData = new int[9];
    /// <summary>
    /// Nine scaled sample arrays, one per remapped channel, indexed by the sample position within
    /// the current DataReceived call; they are allocated on first use and only grow.
    /// </summary>
    private float[][] data = new float[9][];

    /// <summary>
    /// Frame numbers of pacemaker marks waiting until the stream has passed them; they are emptied
    /// by DataReceived and cleared by Init.
    /// </summary>
    List<uint> cStimulus = new List<uint>();
    /// <summary>
    /// Frame numbers of patient-button presses, held and released in the same way as cStimulus.
    /// </summary>
    List<uint> patientButtonEvents = new List<uint>();
    /// <summary>
    /// Sample positions within the current batch at which packet or frame order broke; each is
    /// emitted as an event and removed.
    /// </summary>
    List<uint> syncErrors = new List<uint>();
    #region Списки подтипов кривых для каждого из режимов работы

    // 12 отведений, затем откуда-то пиксы
    private CurveSubType[] ECG_SubTypes = new CurveSubType[] {
      CurveSubType.Channel1,
      CurveSubType.Channel2,
      CurveSubType.Channel3,
      CurveSubType.Channel4,
      CurveSubType.Channel5,
      CurveSubType.Channel6,
      CurveSubType.Channel7,
      CurveSubType.Channel8,
      CurveSubType.Channel9,
      CurveSubType.Channel10,
      CurveSubType.Channel11,
      CurveSubType.Channel12,
      CurveSubType.PulsSignal,   
    };
    // 3 отведения, затем пиксы
    private CurveSubType[] Frank_SubTypes = new CurveSubType[] {
      CurveSubType.Channel42,   
      CurveSubType.Channel43,   
      CurveSubType.Channel44,
      CurveSubType.PulsSignal,   
    };
    // 3 отведения, затем пиксы
    private CurveSubType[] Nehb_SubTypes = new CurveSubType[] {
      CurveSubType.Channel45,   
      CurveSubType.Channel46,   
      CurveSubType.Channel47,
      CurveSubType.PulsSignal,   
    };
    // 10 отведений, затем пиксы
    private CurveSubType[] SPHG4_SubTypes = new CurveSubType[] {
      CurveSubType.Channel1,   
      CurveSubType.Channel2,   
      CurveSubType.Channel3,
      CurveSubType.Channel4,   
      CurveSubType.Channel5,   
      CurveSubType.Channel6,
      CurveSubType.Channel_IIs,   
      CurveSubType.Channel_III,   
      CurveSubType.Channel_AVL,   
      CurveSubType.Channel_AVR,
      CurveSubType.PulsSignal,   
    };
    // 12 отведений, затем пиксы
    private CurveSubType[] ECG_Cabrera_SubTypes = new CurveSubType[] {
      CurveSubType.Channel5,
      CurveSubType.Channel1,
      CurveSubType.Channel48,
      CurveSubType.Channel2,
      CurveSubType.Channel6,
      CurveSubType.Channel3,
      CurveSubType.Channel7,
      CurveSubType.Channel8,
      CurveSubType.Channel9,
      CurveSubType.Channel10,
      CurveSubType.Channel11,
      CurveSubType.Channel12,
      CurveSubType.PulsSignal,   
    };
    // 4 отведения, затем пиксы
    private CurveSubType[] ECG_SlopakPartilla_SubTypes = new CurveSubType[] {
      CurveSubType.Channel49,   
      CurveSubType.Channel50,   
      CurveSubType.Channel51,   
      CurveSubType.Channel52,
      CurveSubType.PulsSignal,   
    };

    // 3 отведения, затем пиксы
    private CurveSubType[] ECG_McFeeParungao_SubTypes = new CurveSubType[] {
      CurveSubType.Channel53,   
      CurveSubType.Channel54,   
      CurveSubType.Channel55,
      CurveSubType.PulsSignal,   
    };
    // 8 отведений, затем пиксы
    private CurveSubType[] DirectChannels_SubTypes = new CurveSubType[] {
      CurveSubType.Channel1,  
      CurveSubType.Channel2,   
      CurveSubType.Channel500,   
      CurveSubType.Channel501,   
      CurveSubType.Channel502,   
      CurveSubType.Channel503,   
      CurveSubType.Channel504,   
      CurveSubType.Channel505,
      CurveSubType.PulsSignal,   
    };
    #endregion
    /// <summary>
    /// Создает экземпляр объекта "Эшкарше"
    /// </summary>
    public Escargot()
      : base()
    {
      // Both constructors share this setup so PID, network type, smoothing and default port are
      // identical whatever the serial number.
      Initialize();
    }

    private void Initialize()
    {
      PID = ECGDeviceUSBPIDs.PID_Escargot;
      IPDeviceType = NetworkDeviceCode;
      // Flash import turns this off again in InitForFlashImport.
      UseDataSmoother = true;
      // Bluetooth is the default port; callers switch to USB or Network by changing Port
      // afterwards.
      Port = ECGDevicePort.Bluetooth;
    }
    
    public Escargot(string serialNo)
      : base(serialNo)
    {
      Initialize();
    }

    protected override bool CheckPort()
    {
      // Only these three ports pass; any other Port value is rejected by the base class check.
      return Port == ECGDevicePort.USB || Port == ECGDevicePort.Bluetooth || Port == ECGDevicePort.Network;
    }

    /// <summary>
    /// Обнаруживает устройство "Эшкарше" с заданным серийным номером в списке доступных на компьютере Bluetooth-устройств 
    /// </summary>
    /// <returns></returns>
    public override bool Detect()
    {
      // Besides reporting presence, the Bluetooth branch copies the stored Bluetooth address into
      // BTAddress so a later connection uses it.
      switch (Port)
      {
        case ECGDevicePort.USB:
          List<string> devList = NSUSB2.EnumerateSerialNumbers(PID);
          // A null enumeration counts as not found rather than throwing.
          return devList != null && devList.Contains(SerialNo);
        case ECGDevicePort.Bluetooth:
          ECGDeviceDescriptor descrBt = ECGDeviceStorage.FindDevice<Escargot>(ECGDevicePort.Bluetooth, serialNo);
          if (!(descrBt is null)) BTAddress = descrBt.BTAddress;
          return !(descrBt is null);
        case ECGDevicePort.Network:
          return ECGDeviceStorage.FindDevice<Escargot>(ECGDevicePort.Network, serialNo) != null;
        default: return false;
      }
    }

    /// <summary>
    /// Возвращает наименование устройства "Эшкарше". Оно будет отображаться в списке доступных устройств в главном меню программы.
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
      return Properties.Resources.str_Escargot;
    }

    protected override void Init()
    {
      base.Init();
      if (Port == ECGDevicePort.Network)
      {
        // The pause lets packets queued before this start reach the TCP queue, so the following
        // clear discards them and decoding begins on fresh packets.
        Thread.Sleep(200); // загрузка ранее полученных пакетов ЭКГ и синхронизация с потоком пакетов
        TCPD.ClearIncomingData();         // очищение очереди входящих пакетов
      }
      // Zero means no frame number has been seen yet; DataReceived then adopts the first received
      // number instead of flagging a sequence break.
      frameNumber = 0;
      batteryCharge = 0;
      rssi = 0;
      wifiQualityPercent = 0;
      // Resetting the ramp base makes the first pulse ramp start from zero.
      lastPGValue = 0;

      cStimulus.Clear();
      patientButtonEvents.Clear();
      syncErrors.Clear();
    }

    /// <summary>
    /// Prepares for decoding stored data: state is reset, the receive buffer is emptied, and
    /// smoothing is disabled.
    /// </summary>
    void InitForFlashImport()
    {
      Init();
      Vector = new byte[0];
      VPosition = 0;
      UseDataSmoother = false;
    }

    /// <summary>
    /// Задает список режимов работы устройства.
    /// </summary>
    protected override void SetMonitoringModes()
    {
      // The order here is the order of modes offered; each listed mode has matching cases in
      // GetChannelsCount, GetChannelState and the lead derivation in DataReceived.
      monitoringModes = new ECGDeviceMonitoringMode[]
        {
          ECGDeviceMonitoringMode.ECG,
          ECGDeviceMonitoringMode.ECG_Frank,
          ECGDeviceMonitoringMode.ECG_Nehb,
          ECGDeviceMonitoringMode.ECG_SPHG4,
          ECGDeviceMonitoringMode.ECG_Cabrera,
          ECGDeviceMonitoringMode.ECG_SlopakPartilla,
          ECGDeviceMonitoringMode.ECG_McFeeParungao,
          ECGDeviceMonitoringMode.DirectChannels,
        };            
    }

    /// <summary>
    /// Возвращает число измерительных каналов устройства в текущем режиме 
    /// измерения(отображения на экране компьютера).
    /// </summary>
    /// <returns></returns>
    public override int GetChannelsCount()
    {
      // Each count is the number of derived leads plus one pulse slot, and equals the length of
      // that mode's subtype array; an unlisted mode gives 0.
      switch (MonitoringMode)
      {
        case ECGDeviceMonitoringMode.ECG:
        case ECGDeviceMonitoringMode.ECG_Cabrera:
          return 13; // 12 ЭКГ и пиксы    
        case ECGDeviceMonitoringMode.ECG_Frank:
        case ECGDeviceMonitoringMode.ECG_Nehb:
        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
          return 4; // 3 ЭКГ и пиксы    
        case ECGDeviceMonitoringMode.ECG_SPHG4:
          return 11; // 10 ЭКГ и пиксы    
        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
          return 5; // 4 ЭКГ и пиксы    
        case ECGDeviceMonitoringMode.DirectChannels:
          return 9; // 8 ЭКГ и пиксы    
        default: return 0;
      }
    }

    public override DeviceChannelState GetChannelState(int index)
    {
      // Every lead uses the same parameters apart from the 35 versus 20 value and the curve type;
      // the last index of each mode is the pulse curve. An index beyond the mode's subtype array
      // throws from the array access, and an unlisted mode returns null.
      switch (MonitoringMode)
      {
        case ECGDeviceMonitoringMode.ECG:
          if (index < 12)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, ECG_SubTypes[index]);
          else
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, ECG_SubTypes[index]);

        case ECGDeviceMonitoringMode.ECG_Frank:
          if (index < 3)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, Frank_SubTypes[index]);
          else 
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, Frank_SubTypes[index]);

        case ECGDeviceMonitoringMode.ECG_Nehb:
          if (index < 3)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, Nehb_SubTypes[index]);
          else
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, Nehb_SubTypes[index]);
          
        case ECGDeviceMonitoringMode.ECG_SPHG4:
          // In this mode indexes 0–5 are plain ECG, 6–9 are flagged ECG_Augment, and 10 is pulse.
          if (index < 6)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, SPHG4_SubTypes[index]);
          else if (index < 10)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG_Augment, SPHG4_SubTypes[index]);
          else
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, SPHG4_SubTypes[index]);

        case ECGDeviceMonitoringMode.ECG_Cabrera:
          if (index < 12)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, ECG_Cabrera_SubTypes[index]);
          else
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, ECG_Cabrera_SubTypes[index]);

        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
          if (index < 4)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, ECG_SlopakPartilla_SubTypes[index]);
          else 
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, ECG_SlopakPartilla_SubTypes[index]);

        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
          if (index < 3)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, ECG_McFeeParungao_SubTypes[index]);
          else 
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, ECG_McFeeParungao_SubTypes[index]);

        case ECGDeviceMonitoringMode.DirectChannels:
          if (index < 8)
            return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, MelraVex.Common.CurveType.ECG, DirectChannels_SubTypes[index]);
          else
            return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, MelraVex.Common.CurveType.PulsSignal, DirectChannels_SubTypes[index]);

        default: return null;
      }
    }

    /// <summary>
    /// Pulse value at the end of the previous 20-sample block, used as the starting point of the
    /// next linear ramp.
    /// </summary>
    private float lastPGValue;
    /// <summary>
    /// Number of the next frame expected from the device: after each ECG packet it is set to the
    /// packet's first frame number plus its frame count.
    /// </summary>
    private uint frameNumber;

    /// <summary>
    /// Raw signal byte from the latest Wi-Fi status packet, exposed through WiFiRSSI.
    /// </summary>
    private int rssi;
    private int wifiQualityPercent;

    /// <summary>
    /// Appends the chunk to Vector, decodes every complete packet, derives the mode's leads for the
    /// decoded samples and raises OnReceiveData once per call when at least one sample was
    /// produced.
    /// </summary>
    protected override void DataReceived(byte[] buffer, int usbBusCounter)
    {
      // Vector grows only when the free space after VPosition is smaller than the incoming chunk;
      // the new size is exactly VPosition plus the chunk length.
      if (Vector.Length - VPosition < buffer.Length) Array.Resize<byte>(ref Vector, VPosition + buffer.Length);
      Array.Copy(buffer, 0, Vector, VPosition, buffer.Length);
      VPosition += buffer.Length;

      // обработать пакеты
      uint packetSSCounter = 0;
      // Holds the first two bytes of the last ECG packet in this call; its bits drive the
      // electrode-break flags after the loop.
      ushort skipData = 0;
      uint startFrameNumber = frameNumber;
      // The arrays are created once; each of the nine starts with 100 entries and is doubled on
      // demand while writing.
      if (data[0] == null)
        for (int i = 0; i < data.Length; i++) data[i] = new float[(i < 9) ? 100 : 1000];

      while (true)
      {
        // GetPacket may itself raise SyncCounter; comparing before and after records that break at
        // the current sample position.
        int prevSyncCounter = SyncCounter;
        BTECG_Packet packet = GetPacket();
        if (prevSyncCounter != SyncCounter) syncErrors.Add(packetSSCounter);
        if (packet != null)
        {
          switch (packet.Header.PacketType)
          {
            case BTECG_PacketType.ECG:
              // ECG packet layout: bytes 0–1 status bits, 2–5 number of the first frame, 6 frame
              // count, then frame data from byte 7.
              skipData = BitConverter.ToUInt16(packet.Data, 0);
              // Номер фрейма данных
              uint newFrameNumber = BitConverter.ToUInt32(packet.Data, 2);
              byte FrameCount = packet.Data[6];        // количество фреймов в пакете
              if (frameNumber == 0) frameNumber = newFrameNumber;
              // For example, if the previous packet started at frame 500 with 20 frames,
              // frameNumber is 520; a packet starting at 523 is flagged as a break but decoding
              // still continues with its data.
              if (newFrameNumber != frameNumber)
              {
                SyncCounter++;     // нарушена последовательность пакетов
                syncErrors.Add(packetSSCounter);
              }
              frameNumber = newFrameNumber + FrameCount;
              // The first frame of a packet has no mask in the data and is read with 0xFFFF, that
              // is, full 24-bit values for all eight channels; later frames start with a 16-bit
              // mask.
              ushort ChMask = 0xFFFF;
              int dataPtr = 7;
              for (uint i = 0; i < FrameCount; i++)      // цикл по фреймам ЭКГ
              {
                if (i != 0)
                {
                  // A following mask needs two bytes; if they are not there the packet is treated
                  // as ended early and decoding of it stops.
                  if (dataPtr >= packet.Data.Length - 1)
                  {
                    SyncCounter++;     // нарушена последовательность данных ненормальное окончание пакета
                    syncErrors.Add(packetSSCounter);
                    break;             // переход к монтажу пакетов ЭКГ
                  }
                  ChMask = BitConverter.ToUInt16(packet.Data, dataPtr); ;
                  dataPtr += 2;
                }
                bool dataErr = false;
                for (int ch = 0; ch < 8; ch++)      // цикл по каналам ЭКГ
                {
                  // Two bits per channel, channel 0 in the top bits: ch 0 shifts by 14, ch 7 by 0.
                  // Code 0 keeps the previous value, 1 and 2 add an 8- or 16-bit signed delta, and
                  // 3 replaces the value with an absolute 24-bit one.
                  switch ((ChMask >> (7 - ch) * 2) & 3) // ch
                  {
                    case 1:  // 8bit signed 
                      if (dataPtr >= packet.Data.Length) { dataErr = true; break; }
                      intData[ch] += (sbyte)packet.Data[dataPtr];
                      dataPtr++;
                      break;
                    case 2:  // 16bit signed 
                      if (dataPtr >= packet.Data.Length - 1) { dataErr = true; break; }
                      intData[ch] += BitConverter.ToInt16(packet.Data, dataPtr);
                      dataPtr += 2;
                      break;
                    case 3:  // 24bit signed 
                      if (dataPtr >= packet.Data.Length - 2) { dataErr = true; break; }
                      // The three bytes are little-endian; when bit 23 is set the top byte is
                      // filled with ones so the value sign-extends, e.g. bytes FF FF FF become -1.
                      uint d = (((uint)packet.Data[dataPtr + 2]) << 16) + (((uint)packet.Data[dataPtr + 1]) << 8) + packet.Data[dataPtr];
                      if ((d & 0x800000) != 0) d = d | 0xFF000000;
                      intData[ch] = (int)d;
                      dataPtr += 3;
                      break;
                    default: break;
                  }
                }
                // The inner break only leaves the switch, so a short read is reported here and
                // stops decoding of this packet.
                if (dataErr)
                {
                  SyncCounter++;     // нарушена последовательность данных ненормальное окончание пакета
                  syncErrors.Add(packetSSCounter);
                  break; // переход к монтажу пакетов ЭКГ
                }
                // After every 20th frame the packet carries a 16-bit pulse value; between those
                // frames intData[8] keeps its last value.
                if ((i + 1) % 20 == 0)
                {
                  if (dataPtr >= packet.Data.Length - 1)
                  {
                    SyncCounter++;     // нарушена последовательность данных ненормальное окончание пакета
                    syncErrors.Add(packetSSCounter);
                    break; // переход к монтажу пакетов ЭКГ
                  }
                  intData[8] = BitConverter.ToInt16(packet.Data, dataPtr);
                  dataPtr += 2;
                }
                // to Microvolts
                // Запись данных в локальный массив данных
                for (int ch = 0; ch < intData.Length; ch++)
                {
                  // Doubling keeps resizes rare: 100 entries grow to 200 when sample 100 is
                  // written, and so on.
                  if (data[ch].Length < packetSSCounter + 1) Array.Resize(ref data[ch], data[ch].Length * 2);
                  // The eight electrode channels are scaled by Discrete and the pulse channel by
                  // PGDiscrete.
                  data[ch][packetSSCounter] = intData[ChannelsRemapTable[ch]] * ((ch < 8) ? Discrete : PGDiscrete);
                }
                packetSSCounter++;   // увеличить счетчик отметок времени
                // The 20-sample grid counts from the start of this call, not from the device's
                // frame numbers.
                if (packetSSCounter % 20 == 0)
                {
                  // равномерный монтаж отметок ЭКГ для каждых 20 отсчетов
                  float dv = (data[8][(int)packetSSCounter - 1] - lastPGValue) / 20;
                  for (int k = 0; k < 19; k++)
                    data[8][packetSSCounter - 20 + k] = lastPGValue + (k + 1) * dv;
                  lastPGValue = data[8][packetSSCounter - 1];
                }
              }
              break;
            case BTECG_PacketType.Battery:
              // анализ данных об уровне заряда батарей
              batteryCharge = BitConverter.ToInt16(packet.Data, 0);

              // Raw values from 2400 up to 4000 map linearly onto 10–100 percent; for example 3200
              // gives (800/1600)*90+10 = 55. Below 2400 reports 10 and from 4000 up reports 100.
              if (batteryCharge < 2400) batteryCharge = 10; //Аккумулятор разряжен
              else if (batteryCharge >= 4000) batteryCharge = 100; //Аккумулятор заряжен
              else //Калибровка емкости аккумулятора
                batteryCharge = Convert.ToInt32((batteryCharge - 2400) / 1600f * 90 + 10);
              break;
            case BTECG_PacketType.PacemakerFormData:
              // анализ поступивших пакетов отметок о расположении маркеров
              uint newStimulus = BitConverter.ToUInt32(packet.Data, 0);
              cStimulus.Add(newStimulus);
              break;
            case BTECG_PacketType.WiFiStatus:
              rssi = packet.Data[0];
              // Values from 170 to 220 map linearly onto 0–100; for example 195 gives (25/50)*100
              // = 50. The division is done in float because the bounds are float.
              if (rssi > MaxRSSILevel) wifiQualityPercent = 100;
              else if (rssi < MinRSSILevel) wifiQualityPercent = 0;
              else wifiQualityPercent = Convert.ToInt32((rssi - MinRSSILevel) / (MaxRSSILevel - MinRSSILevel) * 100);
              break;
            case BTECG_PacketType.PatientButtonData:
              patientButtonEvents.Add(BitConverter.ToUInt32(packet.Data, 0));
              break;
          }
        }
        else break;
      }

      if (packetSSCounter != 0)
      {
        // обновить выходной буфер
        for (int ch = 0; ch < OutBuffer.Length; ch++) Array.Resize<float>(ref OutBuffer[ch], (int)packetSSCounter);
        // монтаж отведений и запись в выходной буфер
        for (int i = 0; i < (int)packetSSCounter; i++)
          switch (MonitoringMode)
          {
            // Derived from data[0] and data[1]: with 1.0 and 1.5, slots 2–5 are 0.5, -1.25, 0.25
            // and 1.0. Slots 6–11 take data[2]..data[7] minus one third of data[0]+data[1].
            case ECGDeviceMonitoringMode.ECG:
              OutBuffer[0][i] = data[0][i];
              OutBuffer[1][i] = data[1][i];
              OutBuffer[2][i] = data[1][i] - data[0][i];
              OutBuffer[3][i] = -(data[0][i] + data[1][i]) / 2;
              OutBuffer[4][i] = data[0][i] - data[1][i] / 2;
              OutBuffer[5][i] = data[1][i] - data[0][i] / 2;
              for (int Ch = 6; Ch < 12; Ch++)
                OutBuffer[Ch][i] = data[Ch - 4][i] - (data[0][i] + data[1][i]) / 3;
              OutBuffer[12][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_Frank:
              // Each output is a fixed weighted sum of remapped electrode channels; the weights
              // are used as they stand.
              OutBuffer[0][i] = (data[5][i] * 0.6084f) + (data[4][i] * 0.1716f) - (data[2][i] * 0.78f);
              OutBuffer[1][i] = (data[1][i] * 0.65f) + (data[6][i] * 0.35f) - data[7][i];
              OutBuffer[2][i] = (data[5][i] * 0.1305f) + (data[6][i] * 0.7395f) - (data[2][i] * 0.261f) - (data[3][i] * 0.3741f) - (data[4][i] * 0.2349f);
              OutBuffer[3][i] = data[8][i];//Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_Nehb:
              OutBuffer[0][i] = data[0][i];
              OutBuffer[1][i] = data[1][i];
              OutBuffer[2][i] = data[1][i] - data[0][i];
              OutBuffer[3][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_SPHG4:
              OutBuffer[0][i] = data[0][i];
              OutBuffer[1][i] = data[1][i];
              OutBuffer[2][i] = data[1][i] - data[0][i];
              OutBuffer[3][i] = -(data[0][i] + data[1][i]) / 2;
              OutBuffer[4][i] = data[0][i] - data[1][i] / 2;
              OutBuffer[5][i] = data[1][i] - data[0][i] / 2;
              // Slots 6–9 are electrode channels 2, 3, 5 and 6, each referenced to data[7].
              OutBuffer[6][i] = data[2][i] - data[7][i];
              OutBuffer[7][i] = data[3][i] - data[7][i];
              OutBuffer[8][i] = data[5][i] - data[7][i];
              OutBuffer[9][i] = data[6][i] - data[7][i];
              OutBuffer[10][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_Cabrera:
              // Uses the same derivations as plain ECG mode in a different order, except slot 2,
              // which is the positive half-sum of data[0] and data[1] while ECG mode's slot 3 is
              // the negative one.
              OutBuffer[0][i] = data[0][i] - data[1][i] / 2;
              OutBuffer[1][i] = data[0][i];
              OutBuffer[2][i] = (data[0][i] + data[1][i]) / 2;
              OutBuffer[3][i] = data[1][i];
              OutBuffer[4][i] = data[1][i] - data[0][i] / 2;
              OutBuffer[5][i] = data[1][i] - data[0][i];
              for (int Ch = 6; Ch < 12; Ch++)
                OutBuffer[Ch][i] = data[Ch - 4][i] - (data[0][i] + data[1][i]) / 3;
              OutBuffer[12][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
              // Every lead here is data[7] minus one of the electrode channels 3 to 6.
              OutBuffer[0][i] = data[7][i] - data[3][i];
              OutBuffer[1][i] = data[7][i] - data[4][i];
              OutBuffer[2][i] = data[7][i] - data[5][i];
              OutBuffer[3][i] = data[7][i] - data[6][i];
              OutBuffer[4][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.ECG_McFeeParungao:
              OutBuffer[0][i] = (data[2][i] + data[3][i] + data[4][i]) / 3;
              OutBuffer[1][i] = (data[5][i] + data[6][i]) / 2;
              OutBuffer[2][i] = data[7][i];
              OutBuffer[3][i] = data[8][i]; //Пиксы.
              break;
            case ECGDeviceMonitoringMode.DirectChannels:
              for (int Ch = 0; Ch < 8; Ch++)
                OutBuffer[Ch][i] = data[Ch][i];
              OutBuffer[8][i] = data[8][i]; //Пиксы.
              break;
          }

        // N and R are flagged together, only when all eight status bits masked by 0xFF0 are set.
        SetBreake(ECGElectrode.N, (skipData & 0xFF0) == 0xFF0);
        SetBreake(ECGElectrode.R, (skipData & 0xFF0) == 0xFF0);
        // Other electrodes are flagged by their own status bit or when the last sample of the
        // batch reaches BreakLevel; earlier samples in the batch are not checked.
        SetBreake(ECGElectrode.L, ((skipData & 0b1000000) > 0) || (data[0][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.F, ((skipData & 0b10000000) > 0) || (data[1][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C1, ((skipData & 0b100000) > 0) || (data[2][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C4, ((skipData & 0b100000000000) > 0) || (data[3][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C3, ((skipData & 0b10000000000) > 0) || (data[4][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C6, ((skipData & 0b100000000) > 0) || (data[5][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C5, ((skipData & 0b1000000000) > 0) || (data[6][(int)packetSSCounter - 1] >= BreakLevel));
        SetBreake(ECGElectrode.C2, ((skipData & 0b10000) > 0) || (data[7][(int)packetSSCounter - 1] >= BreakLevel));
        DoFiltering();
        CurvePoints Event = null;
        // Marks are kept in arrival order and are released only while the front one is below
        // frameNumber, the first frame after this batch.
        while (cStimulus.Count > 0 && cStimulus[0] < frameNumber)
        {
          if (Event == null) Event = new CurvePoints();
          // The offset assumes one sample per frame counted back from the batch end: with
          // frameNumber 1100, 100 samples and a mark at frame 1050, the point lies at
          // 50/SamplingFrequency seconds.
          Event.Add(new CurvePoint(CurvePointType.Event11, (Convert.ToDouble(cStimulus[0]) - frameNumber + packetSSCounter) / SamplingFrequency));
          cStimulus.RemoveAt(0);
        }
        while (patientButtonEvents.Count > 0 && patientButtonEvents[0] < frameNumber)
        {
          if (Event == null) Event = new CurvePoints();
          Event.Add(new CurvePoint(CurvePointType.PatientEvent, (Convert.ToDouble(patientButtonEvents[0]) - frameNumber + packetSSCounter) / SamplingFrequency));
          patientButtonEvents.RemoveAt(0);
        }
        while (syncErrors.Count > 0)
        {
          if (Event == null) Event = new CurvePoints();
          // Sync breaks are already sample positions within this batch, so they only need dividing
          // by the sampling frequency.
          Event.Add(new CurvePoint(CurvePointType.Event1003, Convert.ToDouble((float)syncErrors[0] / SamplingFrequency)));
          syncErrors.RemoveAt(0);
        }
        // Stimulus, button and sync events are added in separate passes, so sorting puts the mixed
        // list in order.
        if (Event != null)
          Event.Sort();
        OnReceiveData(new ReceiveDataArgs(OutBuffer, Event, usbBusCounter));
      }
    }

    #region WiFiSettingsPacket

    /// <summary>
    /// Returns the text before the first newline, or the whole string when it has none.
    /// </summary>
    private string TrimString(string s)
    {
      var SubStr = s.Split(new char[] { '\n' });
      return SubStr.Length > 0 ? SubStr[0] : s;
    }

    /// <summary>
    /// Запрашивает настройки SSID и Password из устройства.
    /// </summary>
    public void ReadWiFiSettings(out string ssid, out string password)
    {
      // Needs an active connection in Programming mode over Bluetooth; otherwise an exception is
      // thrown before anything is sent.
      CheckActive();
      CheckMode(ECGDeviceMode.Programming);
      if (Port != ECGDevicePort.Bluetooth)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      ssid = "";
      password = "";
      SendCommand(BTECG_PacketType.ReadWiFiSettings, 0);
      // The reply is read once after this fixed wait; if fewer bytes than a whole settings packet
      // have arrived, the method throws.
      Thread.Sleep(1000); // wait for device response
      byte[] packet = new byte[Marshal.SizeOf(typeof(EscargotWiFiSettingsPacket))];
      if (BD.Read(packet, 0, packet.Length) == packet.Length)
      {
        var EscargotWiFiSettings = NSUtils.BufferToObject<EscargotWiFiSettingsPacket>(packet, 0);
        ssid = TrimString(EscargotWiFiSettings.SSID);
        password = TrimString(EscargotWiFiSettings.Password);
      }
      else
        throw new ECGDeviceException(Properties.Resources.str_UnableToReadSettings);
    }
    /// <summary>
    /// Записывает настройки SSID и Password в устройство.
    /// </summary>
    public void WriteWiFiSettings(string ssid, string password)
    {
      CheckActive();
      CheckMode(ECGDeviceMode.Programming);
      if (Port != ECGDevicePort.Bluetooth)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      // The settings go out as one packet built from the struct's memory layout; the long pause
      // afterwards gives the device time to restart.
      byte[] packet = NSUtils.ObjectToBuffer(new EscargotWiFiSettingsPacket(ssid, password));
      BD.Write(packet, 0, packet.Length);
      Thread.Sleep(4000); //wait for device restart after settings modification
    }

    /// <summary>
    /// Записывает серийный номер устройства.
    /// </summary>
    public void WriteSerialNumber(uint sn)
    {
      CheckActive();
      CheckMode(ECGDeviceMode.Programming);
      if (Port != ECGDevicePort.Bluetooth)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      // Follows the same Programming-mode, Bluetooth-only write-and-wait sequence as
      // WriteWiFiSettings.
      byte[] packet = NSUtils.ObjectToBuffer(new EscargotSerialNumberPacket(sn));
      BD.Write(packet, 0, packet.Length);
      Thread.Sleep(4000); //wait for device restart after settings modification
    }

    /// <summary>
    /// Запрашивает статус устройства.
    /// </summary>
    public EscargotStatus ReadStatus()
    {
      CheckActive();
      if (Port != ECGDevicePort.Bluetooth && Port != ECGDevicePort.Network)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      // Works over Bluetooth or the network; the reply is read from the stream of the port in use
      // after a short wait and must fill a whole status packet.
      SendCommand(BTECG_PacketType.ReadStatus, 0);
      Thread.Sleep(50); //wait for device response
      byte[] packet = new byte[Marshal.SizeOf(typeof(EscargotStatusPacket))];
      if ((Port == ECGDevicePort.Bluetooth ? BD.Read(packet, 0, packet.Length) : TCPD.Read(packet, 0, packet.Length)) == packet.Length)
        return NSUtils.BufferToObject<EscargotStatusPacket>(packet, 0).Status;
      else
        throw new ECGDeviceException(Properties.Resources.str_UnableToReadStatus);
    }

    public void SetHolterMode(bool state)
    {
      CheckActive();
      if (Port != ECGDevicePort.Bluetooth)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      // Bluetooth-only; sends the start or stop record command with argument 3, then waits a
      // second.
      SendCommand(state ? BTECG_PacketType.StartRecord : BTECG_PacketType.StopRecord, 3);
      Thread.Sleep(1000); //wait for device restart after settings modification
    }

    public void SetWiFiWriteSDMode(bool state)
    {
      CheckActive();
      if (Port != ECGDevicePort.Network)
        throw new ECGDeviceException(Properties.Resources.str_InvalidDevicePort);
      // Network-only counterpart of SetHolterMode; the command carries NetworkDeviceCode as its
      // argument.
      SendCommand(state ? BTECG_PacketType.StartRecord : BTECG_PacketType.StopRecord, NetworkDeviceCode);
      Thread.Sleep(1000); //wait for device restart after settings modification
    }

    /// <summary>
    /// True whenever the network port is selected; it does not query the link.
    /// </summary>
    public bool WiFiConnected => Port== ECGDevicePort.Network;

    public int WiFiRSSI => rssi;

    /// <summary>
    /// Last percent computed from a Wi-Fi status packet; it is reset to 0 by Init.
    /// </summary>
    public int WiFiSignalQualityPercent => wifiQualityPercent;
    #endregion

    #region Flash import

    private class FlashRecordImporter
    {
      public BTECG_Record ImportRecord(string path)
      {
        return new BTECG_Record();
      }

      private void Device_ReceiveData(object sender, ReceiveDataArgs e)
      {
      }
    }
    #endregion
  }
}

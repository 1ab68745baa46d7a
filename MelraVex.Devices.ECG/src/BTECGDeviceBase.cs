using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    /// <summary>
    /// Пакет протокола BTECG: заголовок с размером и данные (без контрольной суммы).
    /// </summary>
    public class BTECG_Packet
    {
        public BTECG_PacketHeaderWithSize Header;
        public byte[] Data;
    }

    /// <summary>
    /// Запись, импортированная из памяти устройства.
    /// </summary>
    public class BTECG_Record
    {
    }

    /// <summary>
    /// Пакет записи настроек Wi-Fi (он же ответ на ReadWiFiSettings). Длины полей в коде не указаны:
    /// 32 байта SSID и 64 байта пароля (наибольшие длины в Wi-Fi).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct EscargotWiFiSettingsPacket
    {
        public BTECG_PacketHeaderWithSize Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string SSID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Password;
        ushort CheckSum;

        public EscargotWiFiSettingsPacket(string ssid, string password)
        {
            Header = BTECGDeviceBase.MakeHeader(BTECG_PacketType.WriteWiFiSettings, 32 + 64);
            SSID = ssid;
            Password = password;
            CheckSum = 0;
            CheckSum = BTECGDeviceBase.CalcCheckSum(NSUtils.ObjectToBuffer(this), Marshal.SizeOf(this) - 2);
        }
    }

    /// <summary>
    /// Пакет записи серийного номера.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EscargotSerialNumberPacket
    {
        public BTECG_PacketHeaderWithSize Header;
        public uint SerialNumber;
        ushort CheckSum;

        public EscargotSerialNumberPacket(uint serialNumber)
        {
            Header = BTECGDeviceBase.MakeHeader(BTECG_PacketType.SetSerialNumber, 4);
            SerialNumber = serialNumber;
            CheckSum = 0;
            CheckSum = BTECGDeviceBase.CalcCheckSum(NSUtils.ObjectToBuffer(this), Marshal.SizeOf(this) - 2);
        }
    }

    /// <summary>
    /// ЭКГ-устройство с пакетным протоколом BTECG (Bluetooth, сеть): пакет - заголовок
    /// BTECG_PacketHeaderWithSize, данные и контрольная сумма (ushort).
    /// </summary>
    /// <remarks>
    /// Код не задаёт значение маркера начала пакета, что считает PacketSize, вид контрольной суммы и
    /// раскладку команды: здесь маркер - StartMarker, PacketSize - число байт данных между заголовком
    /// и контрольной суммой, сумма - сумма байт по модулю 2^16 (при приёме не проверяется), команда -
    /// заголовок, параметр int32 и сумма.
    /// </remarks>
    public abstract class BTECGDeviceBase : ECGDevice, IBatteryStatus
    {
        /// <summary>Маркер начала пакета (значение в коде не указано).</summary>
        public const byte StartMarker = 0xA5;

        private const int HeaderSize = 4;
        private const int CheckSumSize = 2;
        /// <summary>Наибольший размер данных пакета, больший считается сбоем синхронизации.</summary>
        private const int MaxPacketSize = 4096;

        /// <summary>Вес отсчёта ЭКГ, В ("to Microvolts": отсчёт - 1 мкВ; в коде не указан).</summary>
        protected static readonly float Discrete = 1e-6f;
        /// <summary>Вес отсчёта канала 8 (в коде не указан).</summary>
        protected static readonly float PGDiscrete = 1e-6f;

        private static readonly List<float> Frequencies = new List<float> { 1000, 2000, 4000, 8000, 16000, 500, 250 };

        protected int batteryCharge;

        private BTECG_FrequencyMode frequencyMode = BTECG_FrequencyMode.fm1kHz;

        protected BTECGDeviceBase() { }
        protected BTECGDeviceBase(string serialNo) : base(serialNo) { }

        /// <summary>
        /// Серийный номер из имени Bluetooth-устройства: последнее слово имени (формат имени в коде
        /// не указан).
        /// </summary>
        public static string ExtractSerial(string name)
        {
            string[] s = name.Split(new char[] { ' ', '-', '_' }, StringSplitOptions.RemoveEmptyEntries);
            return s.Length > 1 ? s[s.Length - 1] : "";
        }

        internal static BTECG_PacketHeaderWithSize MakeHeader(BTECG_PacketType type, int size)
        {
            return new BTECG_PacketHeaderWithSize { StartMarker = StartMarker, PacketType = type, PacketSize = (ushort)size };
        }

        internal static ushort CalcCheckSum(byte[] buffer, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += buffer[i];
            return (ushort)sum;
        }

        public BTECG_FrequencyMode FrequencyMode
        {
            get { return frequencyMode; }
            set { CheckNoActive(); frequencyMode = value; }
        }

        /// <summary>Частоты в порядке значений BTECG_FrequencyMode.</summary>
        public override List<float> SamplingFrequencies { get { return Frequencies; } }

        public override float SamplingFrequency { get { return Frequencies[(int)frequencyMode]; } }

        public override void SetSamplingFrequencyIndex(int index)
        {
            FrequencyMode = (BTECG_FrequencyMode)index;
        }

        public bool BatteryActive { get { return Active; } }

        public int BatteryCharge { get { return batteryCharge; } }

        protected override string GetDeviceVersion()
        {
            return "1.0";
        }

        protected override bool CheckMode(ECGDeviceMode mode)
        {
            return mode == ECGDeviceMode.Monitoring || mode == ECGDeviceMode.Programming;
        }

        /// <summary>
        /// Электроды, о которых пакеты ЭКГ сообщают обрывы.
        /// </summary>
        protected override void SetElectrodes()
        {
            electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F,
                ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6 };
        }

        /// <summary>
        /// Посылает команду с параметром (Bluetooth или сеть; для других портов способ передачи в коде
        /// не указан, и команда не посылается).
        /// </summary>
        protected void SendCommand(BTECG_PacketType type, int parameter)
        {
            byte[] packet = new byte[HeaderSize + 4 + CheckSumSize];
            NSUtils.ObjectToBuffer(MakeHeader(type, 4)).CopyTo(packet, 0);
            BitConverter.GetBytes(parameter).CopyTo(packet, HeaderSize);
            BitConverter.GetBytes(CalcCheckSum(packet, HeaderSize + 4)).CopyTo(packet, HeaderSize + 4);
            switch (Port)
            {
                case ECGDevicePort.Bluetooth: BD.Write(packet, 0, packet.Length); break;
                case ECGDevicePort.Network: TCPD.Write(packet); break;
            }
        }

        /// <summary>
        /// Извлекает из накопленных данных (Vector[0..VPosition)) очередной пакет; null, если полного
        /// пакета ещё нет. Байты до маркера пропускаются, каждый увеличивает SyncCounter.
        /// </summary>
        protected BTECG_Packet GetPacket()
        {
            int skip = 0;
            BTECG_Packet packet = null;
            while (VPosition - skip >= HeaderSize)
            {
                int size = Vector[skip + 2] | (Vector[skip + 3] << 8);
                if (Vector[skip] != StartMarker || size > MaxPacketSize)
                {
                    skip++;
                    SyncCounter++;
                    continue;
                }
                if (VPosition - skip < HeaderSize + size + CheckSumSize)
                    break;
                packet = new BTECG_Packet();
                packet.Header = NSUtils.BufferToObject<BTECG_PacketHeaderWithSize>(Vector, skip);
                packet.Data = new byte[size];
                Array.Copy(Vector, skip + HeaderSize, packet.Data, 0, size);
                skip += HeaderSize + size + CheckSumSize;
                break;
            }
            if (skip > 0)
            {
                Array.Copy(Vector, skip, Vector, 0, VPosition - skip);
                VPosition -= skip;
            }
            return packet;
        }

        public override bool BeginTransmit()
        {
            if (Transmitting) return false;
            SendCommand(BTECG_PacketType.SetSamplingFrequency, (int)frequencyMode);
            SendCommand(BTECG_PacketType.StartMonitoring, 0);
            switch (Port)
            {
                case ECGDevicePort.Bluetooth: BD.StartAsyncReading(); break;
                case ECGDevicePort.Network: TCPD.StartAsyncReading(); break;
            }
            return base.BeginTransmit();
        }

        public override void StopTransmit()
        {
            if (!Transmitting) return;
            base.StopTransmit();
            switch (Port)
            {
                case ECGDevicePort.Bluetooth: BD.StopAsyncReading(); break;
                case ECGDevicePort.Network: TCPD.StopAsyncReading(); break;
            }
            SendCommand(BTECG_PacketType.StopMonitoring, 0);
        }
    }
}

using System;
using System.Collections.Generic;
using MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    /// Запись ЭКГ, загруженная из памяти передатчика (DialogPSRadioImport).
    /// </summary>
    public class PSRadioRecord
    {
        public string DeviceModel;
        public string DeviceSerial;
        public int Frequency;
        public DateTime Date;
        public float[][] Data;
    }

    /// <summary>
    /// Приёмник полиспектрального радиомагнитофона (USB, PID 0x8421).
    /// </summary>
    /// <remarks>
    /// Обмен с приёмником по USB (чтение и запись настроек радиоканала, поток данных) в коде не
    /// описан: ReadState/WriteState возвращают false, данные не декодируются.
    /// </remarks>
    public class PolySpectrumRadio : ECGDevice, IPSRadioDevice
    {
        /// <summary>Вес отсчёта, В (значение в коде не указано).</summary>
        public static readonly float Discrete = 1e-6f;

        private static readonly List<float> Frequencies = new List<float> { 250, 500 };

        private PSRadioFreqMode freqMode = PSRadioFreqMode.Freq_500;

        public new static string[] GetSerialNumbers()
        {
            return GetSerials(ECGDeviceUSBPIDs.PID_PSRadio);
        }

        /// <summary>
        /// Серийные номера приёмников с данным PID в видимом виде.
        /// </summary>
        public static string[] GetSerials(ushort pid)
        {
            return Array.ConvertAll(NSUSB2.EnumSerials(pid), RealSerialToVisual);
        }

        /// <summary>
        /// Видимый вид серийного номера ("ProductTag"); правило преобразования в коде не указано,
        /// номер остаётся как есть.
        /// </summary>
        public static string RealSerialToVisual(string serial)
        {
            return serial;
        }

        public PolySpectrumRadio()
        {
            Initialize();
        }

        public PolySpectrumRadio(string serialNo) : base(serialNo)
        {
            Initialize();
        }

        private void Initialize()
        {
            PID = ECGDeviceUSBPIDs.PID_PSRadio;
            Port = ECGDevicePort.USB;
        }

        public override string GetName()
        {
            return Resources.str_PpolySpectrumRadio;
        }

        public string Name { get { return GetName(); } }

        public bool IsTransmitter { get { return false; } }

        public override bool Setup()
        {
            return DialogPSRReceiverSettings.Setup(this);
        }

        /// <summary>Читает настройки радиоканала приёмника (обмен в коде не описан).</summary>
        public bool ReadState(ref PSRadioReceiverState state)
        {
            return false;
        }

        /// <summary>Записывает настройки радиоканала приёмника (обмен в коде не описан).</summary>
        public bool WriteState(PSRadioReceiverState state)
        {
            return false;
        }

        protected override bool CheckPort()
        {
            return Port == ECGDevicePort.USB;
        }

        protected override void SetMonitoringModes()
        {
            monitoringModes = new ECGDeviceMonitoringMode[] { ECGDeviceMonitoringMode.ECG };
        }

        protected override void SetElectrodes()
        {
        }

        public override List<float> SamplingFrequencies { get { return Frequencies; } }

        public override float SamplingFrequency { get { return Frequencies[(int)freqMode]; } }

        public override void SetSamplingFrequencyIndex(int index)
        {
            CheckNoActive();
            freqMode = (PSRadioFreqMode)index;
        }
    }

    /// <summary>
    /// Передатчик полиспектрального радиомагнитофона, сконфигурированный как регистратор: записи
    /// в его памяти загружаются через DialogPSRadioImport.
    /// </summary>
    /// <remarks>
    /// Открывается через NSUSB2 по PID и серийному номеру; команды чтения памяти и сведений в коде не
    /// описаны: ReadRAT возвращает пустой список, остальные операции - false.
    /// </remarks>
    public class PolySpectrumRadioTransmitter : IPSRadioDevice
    {
        /// <summary>PID передатчика (в коде не указан; по аналогии с парой 0x8424/0x8425 версии V).</summary>
        static readonly ushort PSR_PID = 0x8420;

        protected string name;
        protected ushort pid;
        private readonly string serialNo;
        private NSUSB2 usb;

        public static string[] GetSerialNumbers()
        {
            return NSUSB2.EnumSerials(PSR_PID);
        }

        public PolySpectrumRadioTransmitter(string serialNo)
        {
            this.serialNo = serialNo;
            name = Resources.str_PpolySpectrumRadio;
            pid = PSR_PID;
        }

        public bool Active
        {
            get { return usb != null; }
            set
            {
                if (value == Active) return;
                if (value)
                {
                    NSUSB2 u = new NSUSB2();
                    u.PID = pid;
                    u.SerialNumber = serialNo;
                    u.Active = true;
                    usb = u;
                }
                else
                {
                    usb.Close();
                    usb = null;
                }
            }
        }

        public string SerialNo { get { return serialNo; } }

        public string Name { get { return name; } }

        public bool IsTransmitter { get { return true; } }

        /// <summary>У передатчика нет настроек, описанных в коде.</summary>
        public bool Setup()
        {
            return false;
        }

        /// <summary>Список записей в памяти передатчика.</summary>
        public List<PSRRecordInfo> ReadRAT()
        {
            return new List<PSRRecordInfo>();
        }

        public bool ReadFlashBlock(ushort blockNumber, byte[] buffer)
        {
            return false;
        }

        public bool EraseFlash(bool confirm)
        {
            return false;
        }

        public bool ReadInfo(ref PSRadioTransmitterInfo info)
        {
            return false;
        }
    }
}

/*
 * PSRRecordInfo is a packed struct describing one stored recording: its block range, sampling
 * frequency and start time, exposed as a DateTime, a duration and a display string.
 * PolySpectrumRadioV is a PolySpectrumRadio receiver that sets its USB product id in both
 * constructors, lists serial numbers for that id, and reports a fixed name and version.
 */
using System;
using MelraVex.Common;
using System.Runtime.InteropServices;
using MelraVex.Curves;
using MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the int fields in declared order with no padding
    /// between them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PSRRecordInfo
    {
        public int StartBlockNumber;
        public int BlockCount;
        public int Freq;
        /// <summary>
        /// Though private, it still takes four bytes between Freq and Sec in the layout.
        /// </summary>
        private int Reserved;
        public int Sec;
        public int Minute;
        public int Hour;
        public int Day;
        public int Month;
        public int DayOfWeek;
        public int Year;


        public DateTime Date
        {
            get
            {
                try
                {
                    return new DateTime(Year, Month, Day, Hour, Minute, Sec);
                }
                catch (Exception)
                {
                    // Out-of-range fields, such as Month 0, make the constructor throw, and
                    // MinValue is returned instead.
                    return DateTime.MinValue;
                }
            }
        }

        public TimeSpan Time
        {
            get
            {
                // The duration is BlockCount times 8960 divided by Freq, rounded to whole seconds;
                // for example, 100 blocks at 500 Hz give 1792 seconds.
                return TimeSpan.FromSeconds(Convert.ToInt32((BlockCount * 8960.0f) / Freq));
            }
        }

        public override string ToString()
        {
            return string.Format("{0}  [{1}] {2}", Date, Time, string.Format(Resources.str_HzFormat, Freq));
        }
    }

    /// <summary>
    /// Приёмник PolySpectrumRadioV.
    /// </summary>
    public class PolySpectrumRadioV : PolySpectrumRadio
    {
        /// <summary>
        /// Возвращает список серийных номеров.
        /// </summary>
        public static string[] GetSerialNumbers()
        {
            return PolySpectrumRadio.GetSerials(ECGDeviceUSBPIDs.PID_PSRadioV);
        }

        /// <summary>
        /// Возвращает имя устройства.
        /// </summary>
        public override string GetName()
        {
            return Resources.str_PpolySpectrumRadioV;
        }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PolySpectrumRadioV()
        {
            Initialize();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PolySpectrumRadioV(string serialNo)
            : base(serialNo)
        {
            Initialize();
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        private void Initialize()
        {
            // Both constructors call this method, so PID is set whichever constructor is used.
            PID = ECGDeviceUSBPIDs.PID_PSRadioV;
        }

        /// <summary>
        /// Запрашивает версию устройства.
        /// </summary>
        /// <returns>Версия устройства.</returns>
        protected override string GetDeviceVersion()
        {
            return "1.0";
        }
    }
}

using MelraVex.Curves;
using MelraVex.Devices.Properties;

namespace MelraVex.Devices
{
    /// <summary>
    ///  Передатчик для PolySpectrumRadioV.
    /// </summary>
    public class PolySpectrumRadioVTransmitter : PolySpectrumRadioTransmitter
    {
        /// <summary>
        /// Идентификатор устройства.
        /// </summary>
        static readonly ushort PSRV_PID = 0x8424;

        /// <summary>
        /// Возвращает список серийных номеров.
        /// </summary>
        /// <returns>массив серийных номеров.</returns>
        public static string[] GetSerialNumbers()
        {
            // The transmitter has its own PID, which differs from the receiver's 0x8425.
            return NSUSB2.EnumSerials(PSRV_PID);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="serialNo">Серийный номер устройства</param>
        public PolySpectrumRadioVTransmitter(string serialNo) : base(serialNo)
        {
            // The transmitter reports the receiver's display name.
            name = Resources.str_PpolySpectrumRadioV;
            // Overrides the base PID after the base constructor has run.
            pid = PSRV_PID;
        }
    }
}

/*
 * Signature of TemperatureMeasureEvent; it passes only the measured temperature and no sender.
 */
namespace MelraVex.Devices
{
    public delegate void TemperatureMeasureEventDelegate(float temperature);
}

/*
 * Temperature can be polled with GetTemperature or received through TemperatureMeasureEvent,
 * alongside a double period and an enabled flag.
 */
namespace MelraVex.Devices
{
    public interface ITemperatureSensor
    {
        double GetPeriod();
        void SetPeriod(double period);
        bool GetEnabled();
        void SetEnabled(bool value);
        float GetTemperature();
        event TemperatureMeasureEventDelegate TemperatureMeasureEvent;
        bool CanWorkDuringAcquisition { get; }
    }
}

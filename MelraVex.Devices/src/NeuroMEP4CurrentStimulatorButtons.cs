/*
 * Five current-stimulator buttons, each with a fixed index from 0 through 4.
 */
namespace MelraVex.Devices
{
    public enum NeuroMEP4CurrentStimulatorButtons //NeuroMEP 4 button numbers
    {
        StartStimulation = 0,
        Plus = 1,
        Minus = 2,
        Pause = 3,
        Polaryty = 4
    }
}

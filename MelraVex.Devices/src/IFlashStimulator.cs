/*
 * Flash stimulator contract with IStimulator's device-level members, but with a single duration
 * and a single side instead of per-sub-stimulus settings. It has a count setter but no count
 * getter, and its SetFrequency returns nothing where IStimulator's returns bool.
 */
using System.Windows.Controls;

namespace MelraVex.Devices
{
    public interface IFlashStimulator
    {
        void SetStimulusCount(int count);
        float GetFrequency();
        void SetFrequency(float value);
        void StartStimulation();
        void StopStimulation();
        float GetStimulusDuration();
        bool SetStimulusDuration(float value);
        bool GetEnabled();
        void SetEnabled(bool value);
        StimulusSide GetStimulusSide();
        void SetStimulusSide(StimulusSide value);
        bool ChangeDuration(int steps);
        bool ChangeFrequency(int steps);
        void SetState(SylaRixState state);
        SylaRixState GetState();
        string GetName();
    }
}

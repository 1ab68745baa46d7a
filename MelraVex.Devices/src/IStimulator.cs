/*
 * Generic stimulator contract, split into whole-device members and per-sub-stimulus members. The
 * device-level members cover the sub-stimulus and stimulus counts, frequency, start and stop, the
 * enabled flag, state and name. Every other method takes a subStimulusNumber, so each sub-stimulus
 * has its own output, polarity, amplitude, duration, offset, side and train settings.
 * StimulusFeedbackEvent is the only event.
 */
using MelraVex.Common;

namespace MelraVex.Devices
{
    public interface IStimulator
    {
        /// <summary>
        /// SetSubStimulusCount returns bool while SetStimulusCount returns nothing, so only the
        /// former gives the caller a result to check.
        /// </summary>
        int GetSubStimulusCount();
        bool SetSubStimulusCount(int subStimulusCount);
        int GetStimulusCount();
        void SetStimulusCount(int count);
        float GetFrequency();
        bool ChangeFrequency(int steps);
        bool SetFrequency(float value);
        void StartStimulation();
        void StopStimulation();
        bool GetEnabled();
        void SetEnabled(bool value);
        void SetState(SylaRixState state);
        SylaRixState GetState();
        string GetName();
        CurvePointType GetCurvePointType(int subStimulusNumber);
        bool GetStimulusEnabled(int subStimulusNumber);
        void SetStimulusEnabled(int subStimulusNumber, bool enabled);
        int GetOutCount(int subStimulusNumber);
        int GetCurrentOut(int subStimulusNumber);
        bool SetCurrentOut(int subStimulusNumber, int outNumber);
        string GetCurrentOutName(int subStimulusNumber);
        StimulatorSocketType GetCurrentOutSocketType(int subStimulusNumber);
        StimulusPolarity[] GetAvailablePolarities(int subStimulusNumber);
        void SetPolarity(int subStimulusNumber, StimulusPolarity polarity);
        StimulusPolarity GetPolarity(int subStimulusNumber);
        /// <summary>
        /// Callers have several amplitude checks to use first: HasAmplitude, CanUserChangeAmplitude
        /// and the minimum and maximum getters; GetAmplitudeUnits gives the unit of the float
        /// values.
        /// </summary>
        bool HasAmplitude(int subStimulusNumber);
        bool CanUserChangeAmplitude(int subStimulusNumber);
        float GetAmplitude(int subStimulusNumber);
        void SetAmplitude(int subStimulusNumber, float amplitude);
        bool ChangeAmplitude(int subStimulusNumber, int steps);
        float GetMinAmplitude(int subStimulusNumber);
        float GetMaxAmplitude(int subStimulusNumber);
        CurveUnits GetAmplitudeUnits(int subStimulusNumber);
        float GetDuration(int subStimulusNumber);
        bool SetDuration(int subStimulusNumber, float duration);
        bool ChangeDuration(int subStimulusNumber, int steps);
        float GetStimulusOffset(int subStimulusNumber);
        bool ChangeStimulusOffset(int subStimulusNumber, int steps);
        bool SetStimulusOffset(int subStimulusNumber, float offset);
        StimulusSide GetSide(int subStimulusNumber);
        bool SetSide(int subStimulusNumber, StimulusSide side);
        bool GetTrigInEnabled(int subStimulusNumber);
        /// <summary>
        /// Train settings for each sub-stimulus are gated by GetTrainStimulationAvailable; the
        /// count setter and the interval setter both return bool.
        /// </summary>
        bool GetTrainStimulationAvailable(int subStimulusNumber);
        int GetTrainStimulusCount(int subStimulusNumber);
        float GetTrainStimulusInterval(int subStimulusNumber);
        bool SetTrainStimulusCount(int subStimulusNumber, int count);
        bool SetTrainStimulusInterval(int subStimulusNumber, float interval);

        event StimulusFeedbackDelegate StimulusFeedbackEvent;
    }
}

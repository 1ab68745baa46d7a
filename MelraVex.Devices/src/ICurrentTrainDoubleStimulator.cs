/*
 * Extends ICurrentStimulator so that a train of first stimuli can be paired with a second stimulus
 * that has its own settings. The first stimulus gains a train count and a train frequency, and
 * each has minimum and maximum getters. The second stimulus has its own amplitude, duration,
 * polarity, output, interval and list of available polarities. Each stimulus can be locked, and
 * each can be bound to a stimulator number, separately from the other.
 */
namespace MelraVex.Devices
{
    public interface ICurrentTrainDoubleStimulator : ICurrentStimulator
    {
        // First stimulus
        int GetStimulusCountInTrain();
        void SetStimulusCountInTrain(int count);
        int GetMaximumStimulusCountInTrain();
        int GetMinimumStimulusCountInTrain();
        float GetStimulusFrequencyInTrain();
        void SetStimulusFrequencyInTrain(float frequency);
        float GetMaximumStimulusFrequencyInTrain();
        float GetMinimumStimulusFrequencyInTrain();
        // Second stimulus
        float GetSecondStimulusAmplitude();
        void SetSecondStimulusAmplitude(float amplitude);
        /// <summary>
        /// The Change methods take an integer step count instead of an absolute value; only these
        /// methods, SetSecondStimulusDuration and the stimulator-number setters return bool.
        /// </summary>
        bool ChangeSecondStimulusAmplitude(int steps);
        float GetSecondStimulusDuration();
        bool SetSecondStimulusDuration(float duration);
        bool ChangeSecondStimulusDuration(int steps);
        StimulusPolarity GetSecondStimulusPolarity();
        void SetSecondStimulusPolarity(StimulusPolarity polarity);
        int GetSecondStimulusOut();
        void SetSecondStimulusOut(int currentOut);
        int GetSecondStimulusOutCount();
        float GetSecondStimulusInterval();
        void SetSecondStimulusInterval(float interval);
        float GetMinimumSecondStimulusInterval();
        float GetMaximumSecondStimulusInterval();
        bool ChangeSecondStimulusInterval(int steps);
        StimulusPolarity[] GetSecondStimulusAvailablePolarities();
        bool GetFirstStimulatorLocked();
        void SetFirstStimulatorLocked(bool locked);
        bool GetSecondStimulatorLocked();
        void SetSecondStimulatorLocked(bool locked);
        int GetFirstStimulCurrentStimulatorNumber();
        int GetSecondStimulCurrentStimulatorNumber();
        bool SetFirstStimulCurrentStimulatorNumber(int stimulatorNumber);
        bool SetSecondStimulCurrentStimulatorNumber(int stimulatorNumber);
    }
}

/*
 * Extends ICurrentStimulator with members that set and read the active stimulus number.
 */
namespace MelraVex.Devices
{
    public interface IMultiChannelCurrentStimulator : ICurrentStimulator
    {
        void SetActiveStimulNum(int stimulNum);
        int GetActiveStimulNum();
    }
}

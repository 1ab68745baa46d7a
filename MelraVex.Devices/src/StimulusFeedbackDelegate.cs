/*
 * Signature of IStimulator.StimulusFeedbackEvent, which carries a StimulusFeedbackArgs.
 */
namespace MelraVex.Devices
{
    public delegate void StimulusFeedbackDelegate(object sender, StimulusFeedbackArgs args);
}

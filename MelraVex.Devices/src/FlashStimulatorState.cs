/*
 * Flash stimulator state: adds a serialized frequency, stimulus duration and stimulus side to the
 * base state, and counts two states equal only when the base comparison and all three fields
 * match.
 */
using System;

using MelraVex.Common;

namespace MelraVex.Devices
{
    [Serializable]
    public class FlashStimulatorState : StimulatorState
    {
        [Serialize]
        public float Frequency;
        [Serialize]
        public float StimulusDuration;

        [Serialize]
        public StimulusSide StimulusSide;

        protected FlashStimulatorState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        public FlashStimulatorState() : base()
        { }

        public override bool IsEqual(SylaRixState state)
        {
            if (!base.IsEqual(state))
                return false;
            // If state passes the base check but is not a FlashStimulatorState, this cast throws
            // InvalidCastException.
            FlashStimulatorState other = (FlashStimulatorState)state;
            return base.IsEqual(state) && Frequency == other.Frequency && StimulusDuration == other.StimulusDuration && StimulusSide == other.StimulusSide;
        }
    }
}

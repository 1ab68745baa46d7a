/*
 * Stimulation modes, marked [Serializable]; Unknown is -1, and the named modes are explicitly
 * numbered 0 through 8, which fixes the integer for each mode.
 */
using System;

namespace MelraVex.Devices
{
    [Serializable]
    public enum StimulationModeEnum
    {
        Unknown = -1,
        SingleStimulation = 0,
        TrainStimulation = 1,
        DoubleStimulation = 2,
        BurstStimulation = 3,
        TripleStimulation = 4,
        MultiChannelStimulation = 5,
        QuattroStimulation = 6,
        RampTrainStimulation = 7,
        SweepTrainStimulation = 8
    }
}

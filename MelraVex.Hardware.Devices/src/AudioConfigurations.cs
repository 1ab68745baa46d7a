/*
 * Describes what a stimulator can do, as a set of read-only capability records. Each class keeps
 * its limits in readonly fields, which are filled once in its constructor. The audio, phono and
 * shape classes form a chain on top of StimulatorCapabilities: each constructor first passes its
 * first arguments to the base constructor, then copies its own fields from one matching
 * state-capabilities object. So building an AudioShapeStimulatorCapabilities needs three objects:
 * a StimulatorCapabilities, an AudioStimulatorStateCapabilities and an
 * AudioShapeStimulatorStateCapabilities.
 */
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Holds the limits of the shape stimulator as the caller supplies them.
    /// AudioShapeStimulatorCapabilities later copies each of its eight fields one by one.
    /// </summary>
    public class AudioShapeStimulatorStateCapabilities
    {
        public readonly ReadOnlyCollection<AudioOutDescription> SupportedOutDescriptions;
        public readonly int RatioMax;
        public readonly int MaxSamplesCountInModeNormal;
        public readonly int MaxSamplesCountInModeAdditional;
        public readonly int MaxSamplesCountInModeAdditionalK;
        public readonly int MaxSamplesCountInModeContinuously;
        public readonly int AdditionalStimuleIndex;
        public readonly ReadOnlyCollection<double> SupportedSamplesFrequences;

        /// <summary>
        /// The parameters have the same names as the fields, so every assignment below needs
        /// "this.". Without it, each parameter would be assigned to itself and all fields would
        /// keep their default values.
        /// </summary>
        public AudioShapeStimulatorStateCapabilities(ReadOnlyCollection<AudioOutDescription> SupportedOutDescriptions,
            int RatioMax,
            int MaxSamplesCountInModeNormal,
            int MaxSamplesCountInModeAdditional,
            int MaxSamplesCountInModeAdditionalK,
            int MaxSamplesCountInModeContinuously,
            int AdditionalStimuleIndex,
            ReadOnlyCollection<double> SupportedSamplesFrequences)
        {
            this.SupportedOutDescriptions = SupportedOutDescriptions;
            this.RatioMax = RatioMax;
            this.MaxSamplesCountInModeNormal = MaxSamplesCountInModeNormal;
            this.MaxSamplesCountInModeAdditional = MaxSamplesCountInModeAdditional;
            this.MaxSamplesCountInModeAdditionalK = MaxSamplesCountInModeAdditionalK;
            this.MaxSamplesCountInModeContinuously = MaxSamplesCountInModeContinuously;
            this.AdditionalStimuleIndex = AdditionalStimuleIndex;
            this.SupportedSamplesFrequences = SupportedSamplesFrequences;
        }
    }

    /// <summary>
    /// Adds the noise and stimulus regulation limits to the general stimulator capabilities.
    /// </summary>
    public class AudioStimulatorCapabilities : StimulatorCapabilities
    {
        public readonly double StimuleValueRegulationRange;
        public readonly double NoiseValueRegulationRange;
        public readonly bool NoiseSeparateAttenuation;
        public readonly bool NoiseSeparateEnabling;
        public readonly bool NoiseMaskingIpsilateral;

        /// <summary>
        /// The base part is built from stimulatorCapabilities first, then the five audio values are
        /// read. If audioStimulatorStateCapabilities is null, the first of those reads throws
        /// NullReferenceException.
        /// </summary>
        public AudioStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities,
            AudioStimulatorStateCapabilities audioStimulatorStateCapabilities)
            : base(stimulatorCapabilities)
        {
            this.NoiseSeparateAttenuation = audioStimulatorStateCapabilities.NoiseSeparateAttenuation;
            this.NoiseSeparateEnabling = audioStimulatorStateCapabilities.NoiseSeparateEnabling;
            this.NoiseMaskingIpsilateral = audioStimulatorStateCapabilities.NoiseMaskingIpsilateral;
            this.StimuleValueRegulationRange = audioStimulatorStateCapabilities.StimuleValueRegulationRange;
            this.NoiseValueRegulationRange = audioStimulatorStateCapabilities.NoiseValueRegulationRange;
        }
    }

    /// <summary>
    /// Adds limits on pulse duration and pulse count on top of the audio capabilities.
    /// </summary>
    public class PhonoStimulatorCapabilities : AudioStimulatorCapabilities
    {
        public readonly double PulseDurationMin;
        public readonly double PulseDurationMax;
        public readonly int PulseDurationLevelsCount;
        public readonly int PulseCountMax;

        /// <summary>
        /// Construction runs in this order: StimulatorCapabilities, then the audio fields through
        /// the base constructor, then the four pulse fields below.
        /// </summary>
        public PhonoStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities,
            AudioStimulatorStateCapabilities audioStimulatorStateCapabilities,
            PhonoStimulatorStateCapabilities phonoStimulatorStateCapabilities)
            : base(stimulatorCapabilities, audioStimulatorStateCapabilities)
        {
            this.PulseDurationMin = phonoStimulatorStateCapabilities.PulseDurationMin;
            this.PulseDurationMax = phonoStimulatorStateCapabilities.PulseDurationMax;
            this.PulseDurationLevelsCount = phonoStimulatorStateCapabilities.PulseDurationLevelsCount;
            this.PulseCountMax = phonoStimulatorStateCapabilities.PulseCountMax;
        }
    }

    /// <summary>
    /// Has the same eight fields as AudioShapeStimulatorStateCapabilities, together with everything
    /// inherited from the audio capabilities.
    /// </summary>
    public class AudioShapeStimulatorCapabilities : AudioStimulatorCapabilities
    {
        public readonly ReadOnlyCollection<double> SupportedSamplesFrequences;
        public readonly ReadOnlyCollection<AudioOutDescription> SupportedOutDescriptions;
        public readonly int RatioMax;
        public readonly int MaxSamplesCountInModeNormal;
        public readonly int MaxSamplesCountInModeAdditional;
        public readonly int MaxSamplesCountInModeAdditionalK;
        public readonly int MaxSamplesCountInModeContinuously;
        public readonly int AdditionalStimuleIndex;

        public AudioShapeStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities,
            AudioStimulatorStateCapabilities audioStimulatorStateCapabilities,
            AudioShapeStimulatorStateCapabilities audioShapeStimulatorStateCapabilities)
            : base(stimulatorCapabilities, audioStimulatorStateCapabilities)
        {
            // The two ReadOnlyCollection fields are copied as references. This object and the
            // state object share the same collection instances and show the same elements.
            this.SupportedOutDescriptions = audioShapeStimulatorStateCapabilities.SupportedOutDescriptions;
            this.RatioMax = audioShapeStimulatorStateCapabilities.RatioMax;
            this.MaxSamplesCountInModeNormal = audioShapeStimulatorStateCapabilities.MaxSamplesCountInModeNormal;
            this.MaxSamplesCountInModeAdditional = audioShapeStimulatorStateCapabilities.MaxSamplesCountInModeAdditional;
            this.MaxSamplesCountInModeAdditionalK = audioShapeStimulatorStateCapabilities.MaxSamplesCountInModeAdditionalK;
            this.MaxSamplesCountInModeContinuously = audioShapeStimulatorStateCapabilities.MaxSamplesCountInModeContinuously;
            this.AdditionalStimuleIndex = audioShapeStimulatorStateCapabilities.AdditionalStimuleIndex;
            this.SupportedSamplesFrequences = audioShapeStimulatorStateCapabilities.SupportedSamplesFrequences;
        }
    }
}

/*
 * Audio-stimulator capability groups and a description of one audio output. The two capability
 * classes store their constructor arguments unchanged in readonly fields, with no range checks.
 * AudioOutDescription wraps a single output type.
 */
using System;

namespace MelraVex.Hardware.Devices
{
	public class AudioStimulatorStateCapabilities
	{
		public readonly double StimuleValueRegulationRange;
		public readonly double NoiseValueRegulationRange;
		public readonly bool NoiseSeparateAttenuation;
		public readonly bool NoiseSeparateEnabling;
		public readonly bool NoiseMaskingIpsilateral;

		/// <summary>
		/// Parameter order differs from field order: the three noise flags come before the two
		/// ranges.
		/// </summary>
		public AudioStimulatorStateCapabilities(bool NoiseSeparateAttenuation, bool NoiseSeparateEnabling, bool NoiseMaskingIpsilateral,
			double StimuleValueRegulationRange, double NoiseValueRegulationRange)
		{
			this.NoiseSeparateAttenuation = NoiseSeparateAttenuation;
			this.NoiseSeparateEnabling = NoiseSeparateEnabling;
			this.NoiseMaskingIpsilateral = NoiseMaskingIpsilateral;
			this.StimuleValueRegulationRange = StimuleValueRegulationRange;
			this.NoiseValueRegulationRange = NoiseValueRegulationRange;
		}
	}

	public class PhonoStimulatorStateCapabilities
	{
		public readonly double PulseDurationMin;
		public readonly double PulseDurationMax;
		public readonly int PulseDurationLevelsCount;
		public readonly int PulseCountMax;

		public PhonoStimulatorStateCapabilities(double PulseDurationMin, double PulseDurationMax, int PulseDurationLevelsCount,
			int PulseCountMax)
		{
			this.PulseDurationMin = PulseDurationMin;
			this.PulseDurationMax = PulseDurationMax;
			this.PulseDurationLevelsCount = PulseDurationLevelsCount;
			this.PulseCountMax = PulseCountMax;
		}
	}

	public class AudioOutDescription
	{
		/// <summary>
		/// Unlike the other fields in this file, OutType is not readonly and can be changed after
		/// construction.
		/// </summary>
		public AudioOutTypeEnum OutType;

		public AudioOutDescription(AudioOutTypeEnum OutType)
		{
			this.OutType = OutType;
		}

		/// <summary>
		/// Formats the enum value, so the result is the member name, or the number when the value
		/// matches no named member.
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0}", OutType);
		}
	}
}

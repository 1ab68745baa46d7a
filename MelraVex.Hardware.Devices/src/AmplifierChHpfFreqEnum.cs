namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// High-pass cutoff choices for an amplifier channel; members run in rising frequency order
	/// from zero, so the stored ordinal follows that order.
	/// </summary>
	public enum AmplifierChHpfFreqEnum
	{
		/// <summary>
		/// 0.2 Hz
		/// </summary>
		F_0_2Hz,
		/// <summary>
		/// 2 Hz
		/// </summary>
		F_2Hz,
		/// <summary>
		/// 20 Hz
		/// </summary>
		F_20Hz
	}
}

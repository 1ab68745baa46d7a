/*
 * Maps a channel type to the unit text of its signal.
 */
namespace MelraVex.Hardware.Devices
{
	public static class ChannelTypeExtensions
	{
		/// <summary>
		/// Единица измерения сигнала канала данного типа; для None - пустая строка.
		/// </summary>
		public static string ToUnit(this ChannelType channelType)
		{
			switch (channelType)
			{
				// All of these types are measured in microvolts.
				case ChannelType.EEG:
				case ChannelType.EEG_DC:
				case ChannelType.EMG:
				case ChannelType.ECG:
				case ChannelType.EOG:
				case ChannelType.EffortAbdominal:
				case ChannelType.EffortChest:
				case ChannelType.Snore:
				case ChannelType.BreathPneumo:
				case ChannelType.BreathTermo:
				case ChannelType.PhotoPG:
				case ChannelType.OaeProbe:
					return "µV";
				case ChannelType.DCInput: return "mV";
				case ChannelType.Temperature: return "°C";
				case ChannelType.Accelerometer: return "g";
				case ChannelType.PulseOximetrySaturation:
				case ChannelType.PulseOximetryBloodIndex:
					return "%";
				case ChannelType.PulseOximetryPulse: return "1/min";
				// Any value not listed above, including None, yields an empty string.
				default: return string.Empty;
			}
		}
	}
}

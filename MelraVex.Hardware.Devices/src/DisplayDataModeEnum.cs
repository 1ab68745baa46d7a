namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Формат передаваемых на дисплей данных
	/// (bpp)
	/// </summary>
	public enum DisplayDataModeEnum
	{
		/// <summary>
		/// цвета  3-3-2
		/// </summary>
		RGB_8_332 = 0,
		/// <summary>
		/// цвета  4-4-4
		/// </summary>
		RGB_12_444_444 = 1,
		/// <summary>
		/// цвета  5-6-5
		/// </summary>
		RGB_16_565 = 2,
		/// <summary>
		/// цвета  6-6-6
		/// </summary>
		RGB_18_666 = 3,
		/// <summary>
		/// цвета  8-8-8
		/// </summary>
		RGB_24_888 = 4
	}
}

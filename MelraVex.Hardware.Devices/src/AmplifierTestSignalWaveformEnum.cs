namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Формы генератора тестового сигнала
	/// </summary>
	public enum AmplifierTestSignalWaveformEnum
	{
		/// <summary>
		/// прямоугольник (меандр)
		/// </summary>
		Square,
		/// <summary>
		/// синусоида
		/// </summary>
		Sinusoidal
	}
}

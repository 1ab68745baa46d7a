namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Режим стимуляции
	/// </summary>
	public enum CurrentStimulatorExtModeEnum
	{
		/// <summary>
		/// Одиночный стимул
		/// </summary>
		Normal,
		/// <summary>
		/// Операющий стимул
		/// </summary>
		DoublePulsed,
		/// <summary>
		/// Cерия стимулов
		/// </summary>
		Train
	}
}

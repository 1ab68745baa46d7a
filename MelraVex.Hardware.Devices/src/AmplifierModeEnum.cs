namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Режим работы
	/// </summary>
	public enum AmplifierModeEnum
	{
		/// <summary>
		/// сигнал
		/// </summary>
		Signal,
		/// <summary>
		/// калибровка
		/// </summary>
		Calibration,
		/// <summary>
		/// импеданс
		/// </summary>
		Impedance
	}
}

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Коды событий от вилки стимулятора
	/// </summary>
	public enum ForkStimulatorEventEnum : byte
	{
		/// <summary>
		/// вилка подключена
		/// </summary>
		Connect = 128,
		/// <summary>
		/// вилка отключена
		/// </summary>
		Disconnect = 64,
		/// <summary>
		/// Each code is a single distinct bit, so several events may arrive combined in one byte
		/// and should be tested with bit masks rather than by equality.
		/// </summary>
		Increment = 8,
		Decrement = 2,
		Run = 4,
		Pulse = 1,
		Flip = 16
	}
}

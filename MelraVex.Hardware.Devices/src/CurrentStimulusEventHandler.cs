namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик события генерации стимула
	/// </summary>
	public delegate void CurrentStimulusEventHandler(object sender, float current);
}

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик события генерации стимула для расш. токового стимулятора
	/// </summary>
	public delegate void CurrentStimulusExtEventHandler(object sender, float current, bool isPaired);
}

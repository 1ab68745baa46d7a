namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик события от вилки стимулятора
	/// </summary>
	public delegate void ForkStimulatorEventHandler(object sender, ForkStimulatorEventEnum code);
}

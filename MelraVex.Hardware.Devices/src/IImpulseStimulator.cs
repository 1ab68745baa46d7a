namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// интерфейс задания параметров импульсных стимуляторов
	/// </summary>
	public interface IImpulseStimulator
	{
		/// <summary>
		/// диапазоны возможных значений параметров испульса, которые могут быть заданы с помощью свойств этого класса;
		/// если вызов метода ValidateStimulator возвращает значение false, это значит, что возможности стимулятора
		/// не соответствуют этим требованиям и нужно ввести более ограниченный набор допустимых параметров
		/// </summary>
		ImpulseStimulatorStateCapabilities Capabilities { get; }
		
		/// <summary>
		/// длительность импульса в мс
		/// </summary>
		double ImpulseDuration { get; set; }
	}
}

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Общий интерфейс для расширенных токовых стимуляторов
	/// </summary>
	public interface ICurrentStimulatorExt : ICurrentStimulator, IStimulator, IModuleOnOff, IModule, IGrouping, IImpulseStimulator
	{
		/// <summary>
		/// диапазоны возможных значений параметров испульса/серии, которые могут быть заданы с помощью свойств этого класса;
		/// если вызов метода ValidateStimulator возвращает значение false, это значит, что возможности стимулятора
		/// не соответствуют этим требованиям и нужно ввести более ограниченный набор допустимых параметров
		/// </summary>
		CurrentStimulatorStateExtCapabilities Capabilities { get; }

		/// <summary>
		/// Событие генерации стимула
		/// </summary>
		event CurrentStimulusExtEventHandler CurrentStimulExtEvent;

		/// <summary>
		/// режим стимуляции
		/// </summary>
		CurrentStimulatorExtModeEnum Mode { get; set; }
		
		/// <summary>
		/// количество порций для серии импульсов
		/// </summary>
		int TrainPulseCount { get; set; }
		
		/// <summary>
		/// интервал между дополнительными импульсами в операющем актикратном стимулификаторе в мс
		/// </summary>
		double AdditionalPulseInterval { get; set; }
		
		/// <summary>
		/// интервал между порциями для серии в мс
		/// </summary>
		double TrainPulseInterval { get; set; }

		/// <summary>
		/// длительность дополнительного импульса в мс
		/// </summary>
		double AdditionalPulseDuration { get; set; }

		/// <summary>
		/// значения амплитуды дополнительного импульса в мА
		/// </summary>
		double AdditionalPulseValue { get; set; }

		/// <summary>
		/// выход (1 или 2), по которому будет вестись дополнительная стимуляция,
		/// выход 0 запрещен
		/// </summary>
		int AdditionalPulseOutputNumber { get; set; }

		/// <summary>
		/// обратная полярность дополнительного импульса
		/// </summary>
		bool AdditionalPulseInversingPolarity { get; set; }
	}
}

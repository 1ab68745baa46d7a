namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Общий интерфейс для токовых стимуляторов
    /// </summary>
    public interface ICurrentStimulator : IStimulator, IModuleOnOff, IModule, IGrouping, IImpulseStimulator
    {
        /// <summary>
        /// диапазоны возможных значений параметров испульса/серии, которые могут быть заданы с помощью свойств этого класса;
        /// если вызов метода ValidateStimulator возвращает значение false, это значит, что возможности стимулятора
        /// не соответствуют этим требованиям и нужно ввести более ограниченный набор допустимых параметров
        /// </summary>
        CurrentStimulatorStateCapabilities Capabilities { get; }

        /// <summary>
        /// Событие генерации стимула
        /// </summary>
        event CurrentStimulusEventHandler CurrentStimulEvent;

        /// <summary>
        /// Событие о правильном подключении вилки
        /// </summary>
        event ForkStimulatorEventHandler ForkStimulatorEvent;

        /// <summary>
        /// Voltage event from the stimulator, kept separate from the stimulus and fork events.
        /// </summary>
        event VoltageEventHandler VoltageEvent;

        /// <summary>
        /// значения амплитуды одиночного импульса в мА
        /// </summary>
        double Value { get; set; }

        /// <summary>
        /// выход для подключения стимулятора (1 или 2),
        /// выход 0 запрещен
        /// </summary>
        int OutputNumber { get; set; }
        /// <summary>
        /// обратная полярность импульса
        /// </summary>
        bool InversingPolarity { get; set; }
    }
}

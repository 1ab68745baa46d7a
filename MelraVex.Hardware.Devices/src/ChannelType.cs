namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Типы каналов
	/// </summary>
	public enum ChannelType
	{
		/// <summary>
		/// не подключен
		/// </summary>
		None,
		/// <summary>
		/// Электроэнцефалография
		/// </summary>
		EEG,
		/// <summary>
		/// Электроэнцефалография
		/// (обопорот с постоянной составляющей)
		/// </summary>
		EEG_DC,
		/// <summary>
		/// Электромиография
		/// </summary>
		EMG,
		/// <summary>
		/// Электрокардиография
		/// </summary>
		ECG,
		/// <summary>
		/// Электроокулография
		/// </summary>
		EOG,
		/// <summary>
		/// Термометрия
		/// </summary>
		Temperature,
		/// <summary>
		/// Пневмография живота
		/// </summary>
		EffortAbdominal,
		/// <summary>
		/// Пневмография грудной клетки
		/// </summary>
		EffortChest,
		/// <summary>
		/// Храп
		/// </summary>
		Snore,
		/// <summary>
		/// Акселерометр
		/// </summary>
		Accelerometer,
        /// <summary>
        /// Аккустический зонд для регистрации КВ сов
        /// </summary>
        OaeProbe,
		/// <summary>
		/// Постоянное напряжение (сигнал получен от тестового генератора)
		/// </summary>
		DCInput,
        /// <summary>
        /// Пневмотренд
        /// </summary>
        BreathPneumo,
        /// <summary>
        /// Термотренд
        /// </summary>
        BreathTermo,
        /// <summary>
        /// Фотоплетизмограмма
        /// </summary>
        PhotoPG,
        /// <summary>
        /// Сатурация (%)
        /// </summary>
        PulseOximetrySaturation,
        /// <summary>
        /// Пульс
        /// </summary>
        PulseOximetryPulse,
        /// <summary>
        /// Perfusion Index
        /// </summary>
        PulseOximetryBloodIndex,
        /// <summary>
        /// количество видов каналов
        /// </summary>
        ItemsCount
	}
}

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Общий интерфейс для акустических стимуляторов (досрочная версия, нет примера 
	/// использования и акустических стимуляторов вообще)
	/// Изменения, которые нужны для СМЭГа, необходимо внести и в старую версию.
	/// </summary>
	public interface IAudioStimulator : IStimulator, IModuleOnOff, IModule, IGrouping
	{
		/// <summary>
		/// диапазоны возможных значений параметров испульса/серии, которые могут быть заданы с помощью свойств этого класса;
		/// если вызов метода ValidateStimulator возвращает значение false, это значит, что возможности стимулятора
		/// не соответствуют этим требованиям и нужно ввести более ограниченный набор допустимых параметров
		/// </summary>
		AudioStimulatorCapabilities Capabilities { get; }

		#region Усиление шума

		/// <summary>
		/// When false, noise gains should not be set below zero.
		/// </summary>
		bool CapSupportNegGain { get; }
		/// <summary>
		/// Noise gain for both sides, with left and right gains below for per-side control.
		/// </summary>
		double NoiseGain { get; set; }

		double NoiseGainLeft { get; set; }

		double NoiseGainRight { get; set; }
		#endregion
		#region Включение шума

		/// <summary>
		/// Noise enable for both sides, with per-side enables below.
		/// </summary>
		bool NoiseEnable { get; set; }
		bool NoiseEnableLeft { get; set; }
		bool NoiseEnableRight { get; set; }


		#endregion

	}
}

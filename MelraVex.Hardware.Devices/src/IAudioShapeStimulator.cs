using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Общий интерфейс акустических стимуляторов с возможностью ввода формы стимула
	/// </summary>
    public interface IAudioShapeStimulator : IAudioStimulator, IStimulator, IModuleOnOff, IModule, IGrouping, ISideSelectableStimulator
	{
		/// <summary>
		/// диапазоны возможных значений параметров испульса/серии, которые могут быть заданы с помощью свойств этого класса;
		/// если вызов метода ValidateStimulator возвращает значение false, это значит, что возможности стимулятора
		/// не соответствуют этим требованиям и нужно ввести более ограниченный набор допустимых параметров
		/// </summary>
		AudioShapeStimulatorCapabilities Capabilities { get; }

		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить стимулятор
		/// (в нормальном режиме)
		/// </summary>
		void SetShapeAndModeNormal(double[] SamplesBuffer);

		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить стимулятор
		/// (в паренормальном режиме)
		/// </summary>
		void SetShapeAndModeAdditional(double[] SamplesBuffer, double[] SamplesBufferAdditional);

		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить стимулятор
		/// (в паренормальном режиме с повторением только дополнения каждый K-ый стимул)
		/// </summary>
		void SetShapeAndModeAdditional(int K, double[] SamplesBuffer);


		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить стимулятор
		/// (режим непрерывной генерации с разными буферами для старта и остановки)
		/// </summary>
		void SetShapeAndModeContinuously(double[] SamplesBuffer, double[] SamplesBufferAdditional);

		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить стимулятор
		/// (режим непрерывной генерации)
		/// </summary>
		[System.Obsolete("Необходимо использовать вариант метода с тремя параметрами!!!")]
		void SetShapeAndModeContinuously(double[] SamplesBuffer);

		/// <summary>
		/// задать сэмплы для амплитуд генерируемого сигнала и включить 
		/// стимулятор в режиме непрерывной генерации (для адаптива)
		/// </summary>
		void SetShapeAndModeContinuously(double[] SamplesBufferStart, double[] SamplesBuffer, double[] SamplesBufferStop);

        /// <summary>
        /// Master mode takes eight sample buffers: L0 to L3 for the left side and R4 to R7 for the
        /// right, matching the MasterGain and MasterEnable properties below.
        /// </summary>
        void SetShapeAndModeMaster(double[] samplesBufferL0, double[] samplesBufferL1, double[] samplesBufferL2, double[] samplesBufferL3, double[] samplesBufferR4, double[] samplesBufferR5, double[] samplesBufferR6, double[] samplesBufferR7);
        /// <summary>
        /// Second master mode takes four buffers, whose gains are set through
        /// ModeMaster2_SetSideAndGain.
        /// </summary>
        void SetShapeAndModeMaster2(double[] samplesBuffer0, double[] samplesBuffer1, double[] samplesBuffer2, double[] samplesBuffer3);

		/// <summary>
		/// Усиление для функции SetShapeAndModeNormal и SetShapeAndModeContinuously
		/// </summary>
		double StimuleGain { get; set; }

		/// <summary>
		/// Усиление для функции SetShapeAndModeAdditional
		/// </summary>
		double StimuleAdditionalGain { get; set; }
        /// <summary>
        /// Polarity settings for the generated signal; the inverse and flip settings are separate
        /// properties.
        /// </summary>
        bool IsInversePolarity { get; set; }
        bool IsFlipPolarity { get; set; }
		/// <summary>
		/// задать дробность семплов шума (для задания несущей частоты)
		/// </summary>
		int Ratio { get; set; }

		/// <summary>
		/// Index into the supported sample frequencies given by the capabilities.
		/// </summary>
		int SamplesFrequenceIndex { get; set; }

        /// <summary>
        /// Есть возможность разделить выходы
        /// </summary>
        bool CapSeparateOutputControl { get; }

        /// <summary>
        /// Selects one output type for both sides; the two-argument overload sets left and right
        /// separately where CapSeparateOutputControl allows it.
        /// </summary>
        void SetOutput(AudioOutTypeEnum value);

        void SetOutput(AudioOutTypeEnum left, AudioOutTypeEnum right);

        /// <summary>
        /// Only values listed here should be passed to SetOutput.
        /// </summary>
        ReadOnlyCollection<AudioOutTypeEnum> CapSupportedOutputs { get; }

        /// <summary>
        /// A null gain leaves that gain unchanged; waitForCompletion defaults to false, so the call
        /// can return before the device applies the change.
        /// </summary>
        void ModeMaster2_SetSideAndGain(StimulationSideEnum stimulationSide, double? gain0, double? gain1, double? gain2, double? gain3, double? gainNoise, bool waitForCompletion = false);

        /// <summary>
        /// Per-buffer gains and enables for master mode, matching the order of the
        /// SetShapeAndModeMaster buffer parameters.
        /// </summary>
        double MasterGainL0 { get; set; }
        double MasterGainL1 { get; set; }
        double MasterGainL2 { get; set; }
        double MasterGainL3 { get; set; }
        double MasterGainR4 { get; set; }
        double MasterGainR5 { get; set; }
        double MasterGainR6 { get; set; }
        double MasterGainR7 { get; set; }

        bool MasterEnableL0 { get; set; }
        bool MasterEnableL1 { get; set; }
        bool MasterEnableL2 { get; set; }
        bool MasterEnableL3 { get; set; }
        bool MasterEnableR4 { get; set; }
        bool MasterEnableR5 { get; set; }
        bool MasterEnableR6 { get; set; }
        bool MasterEnableR7 { get; set; }
	}

  
}

	namespace MelraVex.Hardware.MathLib.IPP
{
	/// <summary>
	/// Настройки Фурье преобразования.
	/// </summary>
	public enum IPP_FFT
	{
		/// <summary>
		/// Укороченное прямое Фурье преобразование (Данные делятся на N).
		/// </summary>
		DIV_FWD_BY_N = 1,

		/// <summary>
		/// Укороченное обратное Фурье преобразование (Данные делятся на N).
		/// </summary>
		DIV_INV_BY_N = 2,

		/// <summary>
		/// Унитарное Фурье преобразование (Данные делятся на SQRT(N)).
		/// </summary>
		DIV_BY_SQRTN = 4,

		/// <summary>
		/// Полное Фурье преобразование (Данные не делятся ни на что).
		/// </summary>
		NODIV_BY_ANY = 8
	}
}

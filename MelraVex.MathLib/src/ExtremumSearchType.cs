namespace MelraVex.MathLib
{
	/// <summary>
	/// Строгость определения максимума функции
	/// </summary>
	public enum ExtremumSearchType
	{
		/// <summary>
		/// Строгое определение максимума с помощью неравенства
		/// </summary>
		Strict,
		/// <summary>
		/// Нестрогое определение максимума функции (y[i-1] <= y[i] > y[i+1]) || (y[i-1] < y[i] >= y[i+1])
		/// </summary>
		NonStrict
	}
}

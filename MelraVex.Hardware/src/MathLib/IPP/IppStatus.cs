namespace MelraVex.Hardware.MathLib.IPP
{
	/// <summary>
	/// Результат функций IPP: 0 - успех, отрицательные значения - ошибки.
	/// </summary>
	public enum IppStatus : int
	{
		NoErr = 0,
		SizeErr = -6,
		NullPtrErr = -8,
	}

	/// <summary>
	/// Подсказка IPP о выборе алгоритма (быстрый или точный).
	/// </summary>
	public enum ippAlgHint
	{
		None = 0,
		ippAlgHintNone = 0,
		Fast = 1,
		Accurate = 2,
	}
}

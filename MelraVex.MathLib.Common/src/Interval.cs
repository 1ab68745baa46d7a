
namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Класс интервала
	/// </summary>
	public class Interval<T> : IInterval<T>
	{
		/// <summary>
		/// Точка-начало интервала
		/// </summary>
		public T Begin { get; }

		/// <summary>
		/// Точка-конец интервала
		/// </summary>
		public T End { get; }

		/// <summary>
		/// Инициализирует экземпляр интервала
		/// </summary>
		/// <param name="begin">Точка-начало интервала</param>
		/// <param name="end">Точка-конец интервала</param>
		public Interval(T begin, T end)
		{
			// Begin and End are stored as given, with no ordering check. Equals is not overridden,
			// so equality is by reference.
			Begin = begin;
			End = end;
		}
	}
}


namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Класс точки как начала или конца интервала
	/// </summary>
	/// <typeparam name="T">Тип значений, на основе которых выполняется сравнение</typeparam>
	public class BoundaryPoint<T> : IBoundaryPoint<T>
	{
		/// <summary>
		/// Значение точки, на основе которого выполняется сравнение
		/// </summary>
		public T Value { get; protected set; }

		/// <summary>
		/// Вид точки - начало или конец интервала
		/// </summary>
		public BoundaryPointKindEnum Kind { get; protected set; }

		/// <summary>
		/// Инициализирует экземпляр класса
		/// </summary>
		/// <param name="value">Значение точки</param>
		/// <param name="kind">Местоположение точки - в начале или конце интервала</param>
		public BoundaryPoint(T value, BoundaryPointKindEnum kind)
		{
			// Kind records whether Value opens or closes an interval, so two points with equal
			// Value can still be told apart by their role.
			Value = value;
			Kind = kind;
		}
	}
}

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Предоставляет методы клонирования экземпляра объекта <see cref="T"/>
	/// </summary>
	public interface ICloneable<T>
	{
		/// <summary>
		/// Создает глубокую копию текущего экземпляра объекта, которая может быть изменена
		/// </summary>
		/// <returns>Копию текущего экземпляра объекта, которую можно менять</returns>
		T Clone();

		/// <summary>
		/// Создает глубокую копию текущего экземпляра объекта 
		/// с возможностью задания поведения свойства ReadOnly для всех создаваемых объектов.
		/// </summary>
		/// <param name="token">Токен, позволяющий создавать read-only коллекции при клонировании</param>
		/// <returns>Копию текущего экземпляра объекта</returns>
		T Clone(ReadOnlyToken token);
	}
}

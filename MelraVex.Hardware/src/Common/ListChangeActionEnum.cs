namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Определяет возможные действия при событии Changed, подписанного на переменную типа ComponentCollection или подобного класса
	/// </summary>
	/// <seealso cref="ComponentCollection"/>
	public enum ListChangeActionEnum
	{
		/// <summary>
		/// Добавление нового элемента в список
		/// </summary>
		Add,

		/// <summary>
		/// Удаление элемента из списка
		/// </summary>
		Delete
	}
}

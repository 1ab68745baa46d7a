namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Тип отладочного сообщения
	/// </summary>
	public enum DebugMsgTypeEnum
	{
		/// <summary>
		/// ошибка
		/// </summary>
		Error,
		/// <summary>
		/// успешное выполнение
		/// </summary>
		Success,
		/// <summary>
		/// требует внимания
		/// </summary>
		Attention,
		/// <summary>
		/// просто сообщение
		/// </summary>
		Message,
		/// <summary>
		/// дополнительные сообщения (для отображения с помощью отступа)
		/// </summary>
		Submessage
	}
}

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик отладочных сообщений от класса
	/// </summary>
	public delegate void DbgMessagesListener(object sender, DebugMsgEventArgs e);
}

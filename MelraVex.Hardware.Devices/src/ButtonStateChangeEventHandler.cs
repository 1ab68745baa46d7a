using System;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик события изменения состояния кнопки клавиатуры
	/// </summary>
    [Obsolete("В новых разработках необходимо использовать IControlPanel")]
    public delegate void ButtonStateChangeEventHandler(object sender, ButtonStateChangeEventArgs e);
}

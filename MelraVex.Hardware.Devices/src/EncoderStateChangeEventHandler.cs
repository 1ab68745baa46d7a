using System;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Обработчик события изменения состояния энкодера
	/// </summary>
    [Obsolete("В новых разработках необходимо использовать IControlPanel")]
    public delegate void EncoderStateChangeEventHandler(object sender, EncoderStateChangeEventArgs e);
}

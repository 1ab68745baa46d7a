using MelraVex.Hardware.WinAPI;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Интерфейс callback, который возвращает счетчик <see cref="RefreshManager"/>
	/// </summary>
	public interface IRefreshManagerCallback
	{
		/// <summary>
		/// Функция, которая должна вызывать процедуру, отправляющую управляющую сообщение устройств
		/// </summary>
		void Refresh();

		/// <summary>
		/// Срабатывает в случае, если в системе произошло событие, 
		/// связанное с устройством.
		/// </summary>
		/// <param name="FileName">Имя файла с LPT устройством</param>
		/// <returns>Значение true, если устройство с именем, определяемым параметром FileName, найдено; в противном случае — значение false. 
		/// Если возвращает значение true, то, вызвавший RefreshManager, не будет вызывать обновление</returns>
		bool Notify(string FileName, WinUserAPI.WM_DEVICECHANGE_WPARAM WPARAM);

	}
}

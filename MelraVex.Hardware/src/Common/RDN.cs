using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static MelraVex.Hardware.WinAPI.WinUserAPI;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Регистратор и обработчик событий, связанных с подключением-отключением устройств.
	/// </summary>
	public class RDN : IDisposable
	{
		/// <summary>
		/// Подписка.
		/// </summary>
		private SafeNotifyHandle notifyHandle;
		/// <summary>
		/// GUID отслеживаемого интерфейса/класса.
		/// </summary>
		private readonly Guid ifcGuid;

		/// <summary>
		/// Осуществляет подписку на получение системных сообщений о событиях добавления-удаления устройств.
		/// </summary>
		/// <param name="handle">Дескриптор окна, обрабатывающего события. Используется функцией RegisterDeviceNotification.</param>
		/// <param name="ifcGuid">GUID отслеживаемого интерфейса/класса.</param>
		public RDN( IntPtr handle, Guid ifcGuid )
		{
			// The GUID is kept so that Check can ignore notifications belonging to other interface
			// classes.
			this.ifcGuid = ifcGuid;

			// The filter limits the notifications that Windows sends to device interfaces of the
			// given class.
			var NotificationFilter = new DEV_BROADCAST_DEVICEINTERFACE( ifcGuid );
			// The window handle has to stay valid for as long as the subscription exists; Dispose
			// releases the subscription.
			notifyHandle = RegisterDeviceNotification( handle, NotificationFilter, DEVICE_NOTIFY_.DEVICE_NOTIFY_WINDOW_HANDLE );
		}

		/// <summary>
		/// Осуществляет отписку от системных сообщений о событиях добавления-удаления устройств.
		/// </summary>
		public void Dispose()
		{
			// Setting the handle to null afterwards makes a repeated Dispose call do nothing.
			if( notifyHandle != null )
			{
				notifyHandle.Close();
				notifyHandle = null;
			}
		}

		/// <summary>
		/// Обрабатывает системные сообщений о событиях добавления-удаления устройств.
		/// </summary>
		/// <param name="m">Системное сообщение, обрабатываемое окном.</param>
		/// <returns>Возвращает значение, показывающее, было ли обработано сообщение.</returns>
		public bool Check( ref Message m )
		{
			if( m.Msg == WM_DEVICECHANGE )
			{
				// The common header is read first, because only its device type tells which larger
				// structure LParam actually points to.
				var hdr = (DEV_BROADCAST_HDR)m.GetLParam( typeof( DEV_BROADCAST_HDR ) );
				if( hdr != null && hdr.dbcc_devicetype == DBT_DEVTYP_.DBT_DEVTYP_DEVICEINTERFACE )
				{
					hdr = null;
					// The second read is safe only after the device type has been checked against
					// the interface type.
					var iface = (DEV_BROADCAST_DEVICEINTERFACE)m.GetLParam( typeof( DEV_BROADCAST_DEVICEINTERFACE ) );

					if( iface.dbcc_classguid == ifcGuid )
					{
						// The device name is a variable-length string starting at the dbcc_name
						// offset, so it is read from the raw pointer and not from the marshalled
						// struct.
						string path = Marshal.PtrToStringAuto( new IntPtr( m.LParam.ToInt64() + DEV_BROADCAST_DEVICEINTERFACE.Marshal_OffsetOf_dbcc_name.ToInt64() ) ).ToUpper();
						var wparam = (WM_DEVICECHANGE_WPARAM)m.WParam.ToInt32();
						// The message counts as handled only for the tracked class; all other
						// messages return false and are passed on.
						return true;
					}
				}
			}
			return false;
		}
	}
}

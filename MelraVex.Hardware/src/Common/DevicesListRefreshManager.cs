using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MelraVex.Hardware.WinAPI;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Not thread-safe. WM_DEVICECHANGE arrives in WndProc on the thread that owns SyncControl's
	/// handle, which needs a message loop.
	/// </summary>
	public static class DevicesListRefreshManager
	{
		public static readonly Control SyncControl;
		static DevicesListRefreshManager()
		{
			SyncControl = new MyControl();
			// The window handle is created in the static constructor, on the thread that first
			// touches this class.
			SyncControl.CreateControl();
		}

		/// <summary>
		/// Re-registers every listener on the control's window and calls Refresh on each; a repeat
		/// call with the same handle does nothing.
		/// </summary>
		public static void AutoRefreshStart()
		{
			WndHandle = SyncControl.Handle;
		}

		public static void AutoRefreshStop()
		{
			WndHandle = IntPtr.Zero;
		}

		private class MyControl : Control
		{
			protected override void WndProc(ref Message m)
			{
				if (m.Msg == WinUserAPI.WM_DEVICECHANGE)
				{
					// Only the header is marshalled first, so the device type can be checked
					// before reading the larger struct. Messages without an lParam give a null
					// header.
					var HdrData = (WinUserAPI.DEV_BROADCAST_HDR)m.GetLParam(typeof(WinUserAPI.DEV_BROADCAST_HDR));
					if (HdrData != null)
					{
						if (HdrData.dbcc_devicetype == WinUserAPI.DBT_DEVTYP_.DEVICE_INTERFACE)
						{
							HdrData = null;
							var data = (WinUserAPI.DEV_BROADCAST_DEVICEINTERFACE)m.GetLParam(typeof(WinUserAPI.DEV_BROADCAST_DEVICEINTERFACE)); ;
							for (int i = infoList.Count - 1; i >= 0; i--) // В обратном порядке из-за удаления элементов по ходу перебора
							{
								RegisterInfo info = infoList[i];
								var iFace = (IRefreshManagerCallback)info.Callback.Target;
								if (iFace != null)
								{
									if (data.dbcc_classguid == info.DriverGuid)
									{
										// dbcc_name is a variable-length string after the fixed
										// fields, so it is read at lParam plus its field offset.
										// Upper-casing gives listeners a single casing to compare.
										string dbcc_name_UC = (Marshal.PtrToStringAuto(new IntPtr(m.LParam.ToInt64() + WinUserAPI.DEV_BROADCAST_DEVICEINTERFACE.Marshal_OffsetOf_dbcc_name.ToInt64()))).ToUpper();
										var wParam = (WinUserAPI.WM_DEVICECHANGE_WPARAM)m.WParam.ToInt32();
										// A listener returning true stops delivery. Because the
										// scan runs newest-first, earlier registrations then get
										// nothing.
										if (iFace.Notify(dbcc_name_UC, wParam))
										{
											break;
										}
									}
								}
								else
								{
									if (info.NotifyHandle != null)
									{
										info.NotifyHandle.Close();
										info.NotifyHandle = null;
									}
									infoList.RemoveAt(i);
								}
							}
						}
					}
				}
				base.WndProc(ref m);
			}
		}

		private class RegisterInfo
		{
			public Guid DriverGuid; // Переменная должна быть обязательно.
			public WinUserAPI.SafeNotifyHandle NotifyHandle; // Переменная может оставаться равной null.
			/// <summary>
			/// A weak reference, so a listener collected without Unregister is not kept alive; its
			/// entry and handle are dropped on the next pass.
			/// </summary>
			public WeakReference Callback;
		}

		private static List<RegisterInfo> infoList = new List<RegisterInfo>();
		private static IntPtr wndHandle;
		private static IntPtr WndHandle
		{
			get { return wndHandle; }
			set
			{
				if (value == wndHandle) return;
				wndHandle = value;
				// Old registrations are always closed first. New ones are created only for a
				// non-zero handle, so stopping just closes them.
				for (int i = infoList.Count - 1; i >= 0; i--) // В обратном порядке из-за удаления элементов по ходу перебора
				{
					RegisterInfo info = infoList[i];
					// Закрываем старую регистрацию нотификаций, если она была
					if (info.NotifyHandle != null)
					{
						info.NotifyHandle.Close();
						info.NotifyHandle = null;
					}
					var iFace = (IRefreshManagerCallback)info.Callback.Target;
					if (iFace == null)
					{
						infoList.RemoveAt(i);
					}
					else
					{
						if (wndHandle != IntPtr.Zero)
						{
							// Создаём нотификации
							var filter = new WinUserAPI.DEV_BROADCAST_DEVICEINTERFACE(info.DriverGuid);
							info.NotifyHandle = WinUserAPI.RegisterDeviceNotification(wndHandle, filter, WinUserAPI.DEVICE_NOTIFY_.DEVICE_NOTIFY_WINDOW_HANDLE);
							iFace.Refresh();
						}
					}
				}
			}
		}

		public static readonly Guid GuidAllUsb = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED"); // Мы ищем в USB любые устройства - независимо от драйвера

		/// <summary>
		/// Calls Refresh on every live listener whether or not auto refresh is on.
		/// </summary>
		public static void Refresh()
		{
			for (int i = infoList.Count - 1; i >= 0; i--) // В обратном порядке из-за удаления элементов по ходу перебора
			{
				RegisterInfo info = infoList[i];
				var iFace = (IRefreshManagerCallback)info.Callback.Target;
				if (iFace != null)
				{
					iFace.Refresh();
				}
				else
				{
					// Закрываем регистрацию нотификаций
					if (info.NotifyHandle != null)
					{
						info.NotifyHandle.Close();
						info.NotifyHandle = null;
					}
					infoList.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Регистрация callback-а для данного драйвера устройства (DriverGuind)
		/// НЕ потокобезопасен.
		/// </summary>
		/// <param name="Callback">Объект, у которого надо опрашивать список устройств при изменении их на шине</param>
		/// <param name="DriverGuind">Драйвер устройств, которые нас интересуют в ситуации, когда callback-а интересует один драйвер</param>
		public static void Register(IRefreshManagerCallback Callback, Guid DriverGuind)
		{
			if (Callback == null) throw new System.ArgumentNullException();
			var info = new RegisterInfo();
			info.DriverGuid = DriverGuind;
			info.Callback = new WeakReference(Callback);
			// Если включён авторефрешинг - сразу же регистрируем нотификации и делаем авторефрешинг
			if (wndHandle != IntPtr.Zero)
			{
				// Создаём нотификации
				var filter = new WinUserAPI.DEV_BROADCAST_DEVICEINTERFACE(DriverGuind);
				info.NotifyHandle = WinUserAPI.RegisterDeviceNotification(wndHandle, filter, WinUserAPI.DEVICE_NOTIFY_.DEVICE_NOTIFY_WINDOW_HANDLE);
				Callback.Refresh();
			}
			infoList.Add(info);
		}

		/// <summary>
		/// "Разрегистрация" callback-а
		/// НЕ потокобезопасен.
		/// </summary>
		/// <param name="Callback">Объект, у которого надо опрашивать список устройств при изменении их на шине</param>
		public static void Unregister(IRefreshManagerCallback Callback)
		{
			if (Callback == null) throw new System.ArgumentNullException();
			for (int i = infoList.Count - 1; i >= 0; i--) // В обратном порядке из-за удаления элементов по ходу перебора
			{
				RegisterInfo info = infoList[i];
				var iFace = (IRefreshManagerCallback)info.Callback.Target;
				// Removes every entry of this callback, for all GUIDs, plus any dead entries; the
				// match is by reference.
				if (iFace == null || iFace == Callback)
				{
					// Закрываем регистрацию нотификаций
					if (info.NotifyHandle != null)
					{
						info.NotifyHandle.Close();
						info.NotifyHandle = null;
					}
					infoList.RemoveAt(i);
				}
			}
		}
	}
}

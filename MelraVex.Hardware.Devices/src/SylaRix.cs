using System;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Базовый класс открытого устройства: серийный номер, обработчик асинхронных ошибок и закрытие.
	/// Наследники освобождают свои ресурсы в переопределённом deviceClose и обязательно вызывают базовый метод.
	/// </summary>
	public abstract class SylaRix : IDisposable
	{
		/// <summary>
		/// Аргументы конструктора устройства.
		/// </summary>
		public class ConstructorArgs
		{
			public readonly string SerialNumber;
			public readonly AsyncAction<DeviceErrorInfo> AsyncErrorHandler;
			public readonly bool IsDebugOpen;

			public ConstructorArgs(string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool isDebugOpen)
			{
				SerialNumber = serialNumber;
				AsyncErrorHandler = asyncErrorHandler;
				IsDebugOpen = isDebugOpen;
			}
		}

		private bool isDisposed = false;

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		protected SylaRix(ConstructorArgs args)
		{
			if (args == null) throw new ArgumentNullException(nameof(args));
		}

		/// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
		protected void ThrowIfDeviceClosed() { if (isDisposed) throw new ObjectDisposedException(GetType().FullName); }

		/// <summary>
		/// Переопределённые методы обязаны вызвать базовый: он отмечает устройство закрытым.
		/// </summary>
		protected virtual void deviceClose()
		{
			isDisposed = true;
		}

		/// <summary>
		/// Повторный вызов ничего не делает.
		/// </summary>
		public void Close()
		{
			if (isDisposed)
				return;

			deviceClose();

			if (!isDisposed)
				throw new Exception("Переопределённый метод deviceClose не выполнил вызов базового метода.");
		}

		void IDisposable.Dispose() { Close(); }
	}
}

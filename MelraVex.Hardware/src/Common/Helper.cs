using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Сообщения об ошибках в окнах WinForms.
	/// </summary>
	public static class Helper
	{
		/// <summary>
		/// Text of the exception and of its inner exceptions, one per line.
		/// </summary>
		public static string ExceptionCreateMessageText(Exception ex)
		{
			var sb = new StringBuilder();
			for (var e = ex; e != null; e = e.InnerException)
			{
				if (sb.Length > 0) sb.AppendLine();
				sb.Append(e.GetType().Name).Append(": ").Append(e.Message);
			}
			return sb.ToString();
		}

		public static void ExceptionShowMessageBox(Exception ex, string caption)
		{
			MessageBox.Show(ExceptionCreateMessageText(ex), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void DeviceSyncError_Show(this DeviceErrorException ex, Control owner, string caption = "Error")
		{
			MessageBox.Show(owner, ExceptionCreateMessageText(ex), caption, MessageBoxButtons.OK,
				ex.ErrorDescriptor.IsCritical ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Shows an error reported by an asynchronous operation on the control's thread; the
		/// reporting thread waits for the box to close unless the info says otherwise.
		/// </summary>
		public static void DeviceAsyncError_Handle(DeviceErrorInfo errorInfo, Control owner, string caption)
		{
			if (owner.IsDisposed) return;
			Action show = () =>
			{
				string text = errorInfo.AsyncException != null ? ExceptionCreateMessageText(errorInfo.AsyncException) : errorInfo.Descriptor.ToString();
				MessageBox.Show(owner, text, caption, MessageBoxButtons.OK,
					errorInfo.Descriptor.IsCritical ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
			};
			if (!owner.InvokeRequired) show();
			else if (errorInfo.DbgDoNotBlockThread) owner.BeginInvoke(show);
			else owner.Invoke(show);
		}

		public static object[] EnumGetValues(Type enumType)
		{
			return Enum.GetValues(enumType).Cast<object>().ToArray();
		}
	}
}

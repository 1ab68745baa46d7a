using System.Net.Sockets;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Генерируемое исключительное состояние при попытке открыть устройство, занятое другим приложением
	/// </summary>
	public class DeviceIsLockedNsException : NotMalfunctionNsException
	{
		public DeviceIsLockedNsException()
			: base(new DeviceErrorDescriptor("Устройство занято другим приложением"))
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при ошибке сетевого соединения с прибором
	/// </summary>
	public class DeviceSocketErrorNsException : DeviceInterfaceErrorNsException
	{
		public DeviceSocketErrorNsException(SocketException innerException)
			: base(new DeviceErrorDescriptor(0x02000003, Resource1.DeviceInterfaceError + " (" + innerException.SocketErrorCode + ")"), innerException)
		{
		}
	}
}

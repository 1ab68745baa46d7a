namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// для устройств с интерфейсом группирования
	/// </summary>
	public interface IGrouping
	{
		/// <summary>
		/// устройство соединено с интерфейсом группирования
		/// </summary>
		bool Group { get; set; }
	}
}

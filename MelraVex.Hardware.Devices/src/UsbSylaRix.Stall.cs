namespace MelraVex.Hardware.Devices.Base
{
	public abstract partial class UsbSylaRix
	{
		/// <summary>
		/// Вызывается после ошибки запроса к устройству. Устройства, умеющие сообщать причину STALL,
		/// переопределяют метод и вбрасывают StallException; по умолчанию исходная ошибка остаётся.
		/// </summary>
		protected virtual void usbCheckStall() { }
	}
}

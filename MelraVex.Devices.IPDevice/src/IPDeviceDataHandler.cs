namespace MelraVex.Devices
{
    /// <summary>
    /// Обработчик данных, полученных из сетевого устройства в асинхронном режиме
    /// </summary>
    public delegate void IPDeviceDataHandler(object sender, byte[] buffer);
}

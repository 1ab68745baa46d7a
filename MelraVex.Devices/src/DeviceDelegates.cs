namespace MelraVex.Devices
{
    /// <summary>
    /// Обработчик ошибки устройства (SylaRix.DeviceError)
    /// </summary>
    public delegate void DeviceErrorDelegate(object sender, DeviceErrorArgs e);

    /// <summary>
    /// Обработчик замены стимулятора устройства (SylaRix.DeviceStimulatorReplaced)
    /// </summary>
    public delegate void DeviceStimulatorReplacedDelegate(object sender);

    /// <summary>
    /// Обработчик результата измерения импеданса (IDeviceImpedance.DeviceImpedance)
    /// </summary>
    public delegate void DeviceImpedanceDelegate(object sender, DeviceImpedanceArgs e);

    /// <summary>
    /// Обработчик изменения уровня заряда батареи (IDeviceBatteryLevel.BatteryLevelChanged)
    /// </summary>
    public delegate void BatteryLevelChangedDelegate(object sender, float batteryLevel);
}

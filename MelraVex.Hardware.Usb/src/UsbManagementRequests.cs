namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Запросы производителя (bRequest) блокировки устройства.
    /// </summary>
    public enum kManagementDeviceLockUnlock : byte
    {
        kDeviceLock = 0xC1,
        kDeviceUnlock = 0xC2,
    }

    /// <summary>
    /// Запрос производителя (bRequest) скорости работы устройства.
    /// </summary>
    public enum kManagementGetDeviceSpeed : byte
    {
        kGetDeviceSpeed = 0xC3,
    }
}

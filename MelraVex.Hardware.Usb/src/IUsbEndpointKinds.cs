namespace MelraVex.Hardware.Usb
{
    /// <summary>Точка доступа типа Bulk на вход (устройство -> хост).</summary>
    public interface IUsbEndpointBulkIn : IUsbEndpointBulkOrInterruptIn { }

    /// <summary>Точка доступа типа Interrupt на вход (устройство -> хост).</summary>
    public interface IUsbEndpointInterruptIn : IUsbEndpointBulkOrInterruptIn { }

    /// <summary>Точка доступа типа Bulk на выход (хост -> устройство).</summary>
    public interface IUsbEndpointBulkOut : IUsbEndpointBulkOrInterruptOut { }

    /// <summary>Точка доступа типа Interrupt на выход (хост -> устройство).</summary>
    public interface IUsbEndpointInterruptOut : IUsbEndpointBulkOrInterruptOut { }
}

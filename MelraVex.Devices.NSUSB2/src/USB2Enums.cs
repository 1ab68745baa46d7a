namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Состояние данных, переданных событием NSUSB2.DeviceData
    /// </summary>
    public enum USB2DataStatus
    {
        OK,
        ReadError,
        DataTimeout,
        WrongPackets
    }

    /// <summary>
    /// Тип передачи асинхронной операции NSUSB2
    /// </summary>
    public enum USB2TransferType
    {
        Interrupt,
        Isochronous
    }

    /// <summary>
    /// Положение служебной информации в изохронном пакете
    /// </summary>
    public enum USB2ServiceInfoLocation
    {
        Start,
        End
    }
}

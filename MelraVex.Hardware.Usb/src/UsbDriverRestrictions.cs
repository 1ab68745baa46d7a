using System;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Описывает возможности, ограничения или нестабильность USB драйвера как программного обеспечения.
    /// </summary>
    [Flags]
    public enum UsbDriverRestrictions
    {
        /// <summary>
        /// Драйвер не позволяет получать номер текущего фрейма на USB шине.
        /// </summary>
        IsoTransferFrameNumber = 0x01,
        /// <summary>
        /// Драйвер не позволяет осуществлять выбор конфигурации.
        /// </summary>
        ConfigurationSelection = 0x02,
        /// <summary>
        /// Драйвер не позволяет работать сразу с несколькими USB интерфейсами.
        /// </summary>
        MultipleInterfaces = 0x04,
        /// <summary>
        /// Драйвер не позволяет одновременно выполнять несколько изохронных передач.
        /// </summary>
        IsoTransferMultiple = 0x08,
        /// <summary>
        /// Драйвер не позволяет выполнять изохронную передачу через точку доступа типа Out (хост -> устройство).
        /// </summary>
        IsoTransferOut = 0x10,
        /// <summary>
        /// Драйвер устанавливает по умолчанию для точек доступа параметр RequestTimeOut (таймаут между запросом и ответом запроса).
        /// </summary>
        DefaultEndpointRequestTimeOut = 0x20,

        /// <summary>
        /// Equals IsoTransferMultiple | IsoTransferOut (0x08 | 0x10 = 0x18 would be wrong); 0x50 is
        /// 0x40 | 0x10, so it also sets the unnamed 0x40 bit.
        /// </summary>
        IsoTransfer = 0x50,

        /// <summary>
        /// Separate bit from IsoTransferFrameNumber (0x01); checks for frame-number support must
        /// test the bit actually used by the caller.
        /// </summary>
        FrameNumber = 0x80,

        /// <summary>
        /// Драйвер не позволяет блокировать устройство.
        /// </summary>
        Locking = 0x100,

        /// <summary>
        /// Set when GetUsbSpeed is not permitted; GetUsbSpeed then throws UsbRestrictionException.
        /// </summary>
        UsbSpeed = 0x200,
    }
}

/*
 * Gathers the message texts for exceptions raised by IUsbDevice operations, so every throw site
 * shares one wording.
 */
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Тексты исключений, выбрасываемых функциями интерфейса IUsbDevice.
    /// </summary>
    internal static class UsbDeviceExceptionStrings
    {
        public const string ConfigurationError = "Всегда установлена первая конфигурация. Сменить конфигурацию невозможно.";
        public const string StreamNotStarted   = "Поток передачи данных не запущен.";
        /// <summary>
        /// 65535 is the largest value a ushort length field such as wLength in VENDOR_REQUEST_IN
        /// can hold.
        /// </summary>
        public const string TransferSizeBiggerThan65535 = "Количество данных не должно превышать 65535 байт.";
        public const string OnlyInterfaceIndexZero = "Драйвер позволяет работать только с USB интерфейсом имеющим индекс 0.";
    }
}

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Длина дескрипторов для каждого типа дескриптора.
    /// </summary>
    public static class UsbDescriptorLength
    {
        // Дескриптор типа USB_DEVICE_DESCRIPTOR имеет размер 18 байт
        public const int DEVICE = 18;
        // Дескриптор типа USB_CONFIGURATION_DESCRIPTOR имеет размер 9 байт
        public const int CONFIGURATION = 9;
        // Дескриптор типа USB_INTERFACE_DESCRIPTOR размер 9 байт
        public const int INTERFACE = 9;
        // Дескриптор типа USB_ENDPOINT_DESCRIPTOR размер 7 байт
        public const int ENDPOINT = 7;
        // Дескриптор типа USB_DEVICE_QUALIFIER_DESCRIPTOR размер 10 байт
        public const int DEVICE_QUALIFIER = 10;
        // Описатель USB_OTHERSPEED_CONFIGURATION_DESCRIPTOR имеет аналогичную структуру размер 9 байт
        public const int OTHER_SPEED_CONFIGURATION = 9;
    }
}

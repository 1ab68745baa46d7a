/*
 * Names the bDescriptorType byte values of standard USB descriptors, from 1 for DEVICE to 8 for
 * INTERFACE_POWER.
 */
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Стандартные типы дескрипторов.
    /// </summary>
    public enum UsbStandardDescriptorType : byte
    {
        DEVICE = 0x01,
        CONFIGURATION = 0x02,
        STRING = 0x03,
        INTERFACE = 0x04,
        ENDPOINT = 0x05,
        DEVICE_QUALIFIER = 0x06,
        OTHER_SPEED_CONFIGURATION = 0x07,
        INTERFACE_POWER = 0x08
    }
}

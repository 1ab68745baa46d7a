/*
 * Malfunction exception whose error descriptor wraps the given message, and which also keeps the
 * supplied 16-bit TStatus value as a public field.
 */
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
    public class ModuleTStatusErrorException: MalfunctionNsException
    {
        public readonly ushort TStatus;

        public ModuleTStatusErrorException(ushort TStatus,string message)
        : base(new DeviceErrorDescriptor(message))
        {
            this.TStatus = TStatus;
        }
    }
}

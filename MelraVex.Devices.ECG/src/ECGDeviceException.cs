/*
 * Exception subclass that only forwards a message string to Exception.
 */
using System;

namespace MelraVex.Devices
{
    public class ECGDeviceException : Exception
    {
        public ECGDeviceException(string message)
            : base(message)
        {
        }
    }
}

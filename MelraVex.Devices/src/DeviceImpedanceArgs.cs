using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Представляет данные о состоянии сопротивления, возвращаемые событием DataReceived
    /// </summary>
    public class DeviceImpedanceArgs : EventArgs
    {
        /// <summary>
        /// State is left at its default until the sender sets it.
        /// </summary>
        public DeviceImpedanceArgs()
        {

        }

        /// <summary>
        /// Состояние сопротивления
        /// </summary>
        public SylaRixImpedanceState State;

    }
}

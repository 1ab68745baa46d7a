/*
 * Declares the contract for a network device type: a numeric type identifier plus a blocking Open
 * and a task-returning OpenAsync, both of which find a device by serial number over IP and return
 * a connected SylaRix. The two open methods take the same arguments, so a caller can switch
 * between them without other changes. Only Open lists OperationCanceledException among its
 * documented exceptions.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace MelraVex.Hardware.Devices
{
    namespace Base
    {
        public interface INetSylaRixType
		{
            /// <summary>
            /// Numeric identifier of the device type. The implementation in
            /// NetSylaRix.BaseNetDeviceType only accepts values from 1 to 0x7FFF and sends the
            /// value with the top bit set in its discovery packet.
            /// </summary>
            ushort DeviceTypeId { get; }

            /// <exception cref="System.OperationCanceledException">System.OperationCanceledException</exception>
			/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
			/// <exception cref="ArgumentException">ArgumentException</exception>
			/// <exception cref="UdpIoNsSocketException">UdpIoNsSocketException</exception>
			/// <exception cref="UdpIoDatagramTooLargeNsException">UdpIoDatagramTooLargeNsException</exception>
			/// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
			/// <exception cref="DeviceSocketErrorNsException">DeviceSocketErrorNsException</exception>
			SylaRix Open(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug);

            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
			/// <exception cref="ArgumentException">ArgumentException</exception>
			/// <exception cref="UdpIoNsSocketException">UdpIoNsSocketException</exception>
			/// <exception cref="UdpIoDatagramTooLargeNsException">UdpIoDatagramTooLargeNsException</exception>
			/// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
			/// <exception cref="DeviceSocketErrorNsException">DeviceSocketErrorNsException</exception>
			Task<SylaRix> OpenAsync(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug);
        }
    }
}

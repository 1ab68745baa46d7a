/*
 * Opens network devices with a UDP discovery handshake. A BaseNetDeviceType subclass builds a
 * 26-byte request that holds the type id, the serial number, a freshly bound TCP listener port and
 * the local IPv4 address. It sends the request to the device address or to broadcast, resending
 * every second until the device connects back to that listener or the token is cancelled. The
 * accepted TCP socket is wrapped in NetConstructorArgs and passed to the subclass's constructor
 * method, and the resulting NetSylaRix owns the socket and closes it in deviceClose. Static
 * helpers convert serial numbers between strings and a fixed 12-byte zero-padded ASCII field.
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
        /// <summary>Содержит базовые определения по сетевым устройствам Нейрософта</summary>
        public abstract class NetSylaRix : SylaRix
        {
            /// <summary>
            /// Максимально возможная длина серийного номера
            /// </summary>
            public const int SerialNumberMaxSize = 12;

            /// <summary>
            /// Reads a serial number from a fixed 12-byte field, stopping at the first zero byte.
            /// For example, bytes 'A','B','1','2',0,... give "AB12", a zero first byte gives an
            /// empty string, and twelve printable bytes give all twelve characters. It returns null
            /// if any byte before the terminator is outside 0x20..0x7E.
            /// </summary>
            public static string SerialNumberBytesToString(byte[] buffer, int offset)
            {
                if (buffer == null) throw new ArgumentNullException(nameof(buffer));
                // The whole 12-byte field must fit in the buffer even when the string is shorter,
                // because the loop may read up to SerialNumberMaxSize bytes.
                if (offset + SerialNumberMaxSize > buffer.Length) throw new ArgumentException("(offset + SerialNumberMaxSize(=12)) > buffer.Length");
                char[] chars = new char[SerialNumberMaxSize];
                int length;
                for (length = 0; length < SerialNumberMaxSize; length++)
                {
                    byte buffByte = buffer[offset + length];
                    if (buffByte == 0)
                    {
                        break;
                    }
                    if (buffByte < 32 || buffByte > 126) return null;
                    chars[length] = (char)buffByte;
                }
                // length is either the index of the zero terminator or SerialNumberMaxSize when
                // the loop ran to the end.
                return new string(chars, 0, length);
            }

            /// <summary>
            /// Writes the inverse of SerialNumberBytesToString: 1 to 12 printable ASCII characters,
            /// zero-padded to exactly 12 bytes. Characters are checked as they are written, so when
            /// a bad character throws, the bytes before it are already in the buffer.
            /// </summary>
            public static void SerialNumberStringToBytes(string deviceSerialNumber, byte[] buffer, int offset)
            {
                if (deviceSerialNumber == null || deviceSerialNumber.Length < 1 || deviceSerialNumber.Length > SerialNumberMaxSize)
                    throw new ArgumentException("The length of the device serial number must be not less than 1 nor more than SerialNumberMaxSize(=12) characters.");
                if (offset + SerialNumberMaxSize > buffer.Length) throw new ArgumentException("(offset + SerialNumberMaxSize(=12)) > buffer.Length");
                // Clearing first supplies the zero padding that SerialNumberBytesToString treats
                // as the terminator. A 4-character serial leaves bytes 4..11 at zero.
                Array.Clear(buffer, offset, SerialNumberMaxSize);
                for (int i = 0; i < deviceSerialNumber.Length; i++)
                {
                    ushort chCode = deviceSerialNumber[i];
                    if (chCode < 32 || chCode > 126) throw new ArgumentException("All characters of the device serial number must have a code from 0x20 to 0x7E inclusive");
                    buffer[offset + i] = (byte)chCode;
                }
            }

            /// <summary>
            /// Applies the same rules as SerialNumberStringToBytes, but returns the error message
            /// instead of throwing, and null when the string is acceptable.
            /// </summary>
            public static string DbgCheckSerialNumberString(string deviceSerialNumber)
            {
                if (deviceSerialNumber == null || deviceSerialNumber.Length < 1 || deviceSerialNumber.Length > SerialNumberMaxSize)
                    return "The length of the device serial number must be not less than 1 nor more than SerialNumberMaxSize(=12) characters.";
                for (int i = 0; i < deviceSerialNumber.Length; i++)
                {
                    ushort chCode = deviceSerialNumber[i];
                    if (chCode < 32 || chCode > 126) return "All characters of the device serial number must have a code from 0x20 to 0x7E inclusive";
                }
                return null;
            }

            /// <summary>
            /// Connected TCP socket that the device accepted back during open. This object owns it
            /// from construction until deviceClose.
            /// </summary>
            protected readonly Socket workSocket;

            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            protected NetSylaRix(NetConstructorArgs args) : base(args)
            {
                workSocket = args.Socket;
            }

            protected override void deviceClose()
            {
                // The socket is closed before the base class finishes its own close.
                workSocket.Close();
                base.deviceClose();
            }

            /// <summary>
            /// Constructor arguments for network devices. They add the required connected socket to
            /// the common serial number, error handler and debug flag.
            /// </summary>
            protected class NetConstructorArgs : ConstructorArgs
            {
                public readonly Socket Socket;

                /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
                public NetConstructorArgs(Socket socket, string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool isDebugOpen)
                    : base(serialNumber, asyncErrorHandler, isDebugOpen)
                {
                    if (socket == null) throw new ArgumentNullException(nameof(socket));
                    Socket = socket;
                }
            }

            /// <summary>
            /// Base for concrete network device types. It validates the type id once, implements
            /// both open paths on top of the private open handshake, and leaves building the device
            /// object to the subclass through constructor.
            /// </summary>
            protected abstract class BaseNetDeviceType : INetSylaRixType, ISylaRixType
            {
                private readonly ushort netDeviceTypeId;
                private readonly string deviceTypeName;

                public BaseNetDeviceType(ushort netDeviceTypeId, string deviceTypeName)
                {
                    // The upper bound keeps the top bit free, because open sends the id ORed with
                    // 0x8000. For example, 0x0005 goes out as 0x8005.
                    if (netDeviceTypeId < 0x0001 || netDeviceTypeId > 0x7FFF) throw new ArgumentOutOfRangeException(nameof(netDeviceTypeId), "Значение должно лежать в диапазоне от 1 до 0x7FFF включительно!");
                    this.netDeviceTypeId = netDeviceTypeId;
                    this.deviceTypeName = deviceTypeName;
                }

                ushort INetSylaRixType.DeviceTypeId
                {
                    get { return netDeviceTypeId; }
                }

                string ISylaRixType.DeviceTypeName
                {
                    get { return deviceTypeName; }
                }

                SylaRixConnectionType ISylaRixType.DeviceConnectionType
                {
                    get { return SylaRixConnectionType.Network; }
                }

                /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
                /// <exception cref="ArgumentException">ArgumentException</exception>
                /// <exception cref="UdpIoNsSocketException">UdpIoNsSocketException</exception>
                /// <exception cref="UdpIoDatagramTooLargeNsException">UdpIoDatagramTooLargeNsException</exception>
                /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
                /// <exception cref="DeviceSocketErrorNsException">DeviceSocketErrorNsException</exception>
                /// <exception cref="OperationCanceledException">OperationCanceledException</exception>
                SylaRix INetSylaRixType.Open(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
                {
                    // Both arguments are checked here, on the caller's thread, before any socket
                    // is created. Only IPv4 local addresses are accepted, because the packet has
                    // room for exactly four address bytes.
                    if (deviceSerialNumber == null) throw new ArgumentNullException(nameof(deviceSerialNumber));
                    if (localAddress.AddressFamily != AddressFamily.InterNetwork) throw new ArgumentException("Адрес должен быть AddressFamily.InterNetwork", nameof(localAddress));
                    byte[] packet = new byte[26];
                    // The serial number goes into packet bytes 6..17. An invalid serial throws
                    // ArgumentException here, before any network activity.
                    SerialNumberStringToBytes(deviceSerialNumber, packet, 6);
                    return open(packet, deviceSerialNumber, deviceAddress, localAddress, cancellationToken, asyncErrorHandler, debug);
                }

                /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
                /// <exception cref="ArgumentException">ArgumentException</exception>
                /// <exception cref="UdpIoNsSocketException">UdpIoNsSocketException</exception>
                /// <exception cref="UdpIoDatagramTooLargeNsException">UdpIoDatagramTooLargeNsException</exception>
                /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
                /// <exception cref="DeviceSocketErrorNsException">DeviceSocketErrorNsException</exception>
                Task<SylaRix> INetSylaRixType.OpenAsync(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
                {
                    // Validation and serial encoding run synchronously, so argument errors are
                    // thrown directly from OpenAsync instead of being stored in the returned task.
                    if (deviceSerialNumber == null) throw new ArgumentNullException(nameof(deviceSerialNumber));
                    if (localAddress.AddressFamily != AddressFamily.InterNetwork) throw new ArgumentException("Адрес должен быть AddressFamily.InterNetwork", nameof(localAddress));
                    byte[] packet = new byte[26];
                    SerialNumberStringToBytes(deviceSerialNumber, packet, 6);
                    // The handshake blocks in WaitAny, so it runs as a LongRunning task on the
                    // default scheduler. Passing the token to StartNew means an already-cancelled
                    // token cancels the task without running open.
                    return Task<SylaRix>.Factory.StartNew(() =>
                        {
                            return open(packet, deviceSerialNumber, deviceAddress, localAddress, cancellationToken, asyncErrorHandler, debug);
                        }, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                }

                /// <exception cref="UdpIoNsSocketException">UdpIoNsSocketException</exception>
                /// <exception cref="UdpIoDatagramTooLargeNsException">UdpIoDatagramTooLargeNsException</exception>
                /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
                /// <exception cref="DeviceSocketErrorNsException">DeviceSocketErrorNsException</exception>
                /// <exception cref="OperationCanceledException">OperationCanceledException</exception>
                /// <exception cref="Exception">Exception</exception>
                private SylaRix open(byte[] packet, string deviceSerialNumber,
                    IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken,
                    AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
                {
                    // Performs the discovery handshake. It binds a UDP client and a TCP listener
                    // to the local address on ephemeral ports, advertises the listener port in the
                    // request packet, and returns the device built on the first connection the
                    // listener accepts. A SocketException from any step is rethrown as
                    // DeviceSocketErrorNsException. Cancellation and constructor exceptions pass
                    // through unchanged.
                    try
                    {
                        using (UdpClient udpClient = new UdpClient(new IPEndPoint(localAddress, 0)))
                        {
                            // A null deviceAddress means the request is sent to the IPv4 broadcast
                            // address on the fixed device port instead of to a single host.
                            udpClient.Connect(new IPEndPoint(deviceAddress == null ? IPAddress.Broadcast : deviceAddress, 44234));

                            TcpListener tcpListener = new TcpListener(localAddress, 0);
                            // The listener must be started before the packet is sent, because the
                            // packet carries its port and the device connects back to it.
                            tcpListener.Start();
                            try
                            {
                                int deviceStreamListenerPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                                // формируем пакет
                                packet[0x00] = 0x3C; //Преамбула, открывающий символ
                                packet[0x01] = 0x4E; // 'N'
                                packet[0x02] = 0x53; // 'S'
                                packet[0x03] = 0x3E; //Преамбула, закрывающий символ
                                // Bytes 4..5 carry the device type id with the top bit set.
                                BinaryConverter.FromInt16_LittleEndian(packet, 4, (ushort)(0x8000 | netDeviceTypeId));
                                // 12 байтов - номер устройства - через SerialNumberStringToBytes
                                BinaryConverter.FromInt16_LittleEndian(packet, 18, (ushort)deviceStreamListenerPort); // номер аллоцированного порта
                                byte[] tmpAddrArr = localAddress.GetAddressBytes();
                                if (tmpAddrArr.Length != 4) throw new Exception("Ну не может этого быть!!!"); // For localAddress.AddressFamily = AddressFamily.InterNetwork
                                // Bytes 20..23 carry the local IPv4 address, with its four bytes
                                // written in the reverse of GetAddressBytes order. Byte 24 is
                                // cleared to zero.
                                packet[0x14] = tmpAddrArr[3]; // В пакете адрес - задом наперёд ...
                                packet[0x15] = tmpAddrArr[2];
                                packet[0x16] = tmpAddrArr[1];
                                packet[0x17] = tmpAddrArr[0];
                                packet[0x18] = 0;
                                // Checksum over bytes 4..24. The byte sum wraps modulo 256 and is
                                // then negated, so bytes 4..25 together sum to zero. For example,
                                // a running sum of 0x34 gives 0xCC, and 0x34 + 0xCC = 0x100, which
                                // wraps to 0.
                                byte sum = 0; // контрольная сумма
                                { int i = 0x04;
                                while (i < 0x19) sum += packet[i++];
                                sum = (byte)(-sum); }
                                packet[0x19] = sum;

                                // The accept is started before the first send, so a fast reply
                                // from the device is not missed.
                                IAsyncResult allocEndPointAsyncResult = tcpListener.BeginAcceptSocket(null, null);
                                int n = udpClient.Send(packet, packet.Length);

                                while (true) //retry_send_loop:
                                {
                                    // WaitAny waits up to 1000 ms. It returns the lowest signalled
                                    // index, so cancellation wins if it arrives together with a
                                    // connection. A timeout resends the same packet and waits
                                    // again, and this repeats with no retry limit.
                                    switch (WaitHandle.WaitAny(new WaitHandle[] { cancellationToken.WaitHandle, allocEndPointAsyncResult.AsyncWaitHandle }, 1000))
                                    {
                                        case 0:
                                            throw new OperationCanceledException(cancellationToken);
                                        case 1:
                                            Socket coomSocket = tcpListener.EndAcceptSocket(allocEndPointAsyncResult);
                                            try
                                            {
                                                // Ownership of the accepted socket passes to the new
                                                // device. If the subclass constructor throws, the
                                                // socket is closed here, because nothing else refers
                                                // to it.
                                                return constructor(new NetConstructorArgs(coomSocket, deviceSerialNumber, asyncErrorHandler, debug));
                                            }
                                            catch
                                            {
                                                coomSocket.Close();
                                                throw;
                                            }
                                        case WaitHandle.WaitTimeout:
                                            n = udpClient.Send(packet, 26);
                                            break;
                                        default: throw new Exception("Всё пропело!!! [ть м/ф/в сложносочинённое предложение в страду падежа двух склонённых к вам номеров рифленной одеялом рыбы +(только я что вона как)]");
                                    }
                                }
                            }
                            finally
                            {
                                // Stopping the listener releases its port whether open returns,
                                // throws or is cancelled. The socket already accepted is separate
                                // and stays open.
                                tcpListener.Stop();
                            }
                        }
                    }
                    catch (SocketException se)
                    {
                        throw new DeviceSocketErrorNsException(se);
                    }
                }

                /// <summary>
                /// Implemented by each concrete type to create its device from the accepted socket.
                /// On an exception, open closes the socket.
                /// </summary>
                protected abstract NetSylaRix constructor(NetConstructorArgs args);

                public abstract string DebugParseEnumDetail(ArraySegment<byte> data);
            }
        }
    }
}

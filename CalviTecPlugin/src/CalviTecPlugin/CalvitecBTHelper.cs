/*
 * Defines a handler signature that takes a sender and a port string.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace CalviTecPlugin
{
	public delegate void BTDeviceEventHandler(object sender, string port);
}

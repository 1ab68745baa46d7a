/*
 * Handler signature for received data, taking the sender and a ReceiveDataArgs.
 */
using System.IO.Ports;
using System.Security.Permissions;

namespace MelraVex.Devices
{
    public delegate void ReceiveDataDelegate(object sender, ReceiveDataArgs e);
}

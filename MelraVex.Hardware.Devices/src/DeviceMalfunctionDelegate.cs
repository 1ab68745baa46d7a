/*
 * Callback signature for reporting a device malfunction code, its criticality and message.
 */
namespace MelraVex.Hardware.Devices
{
  public delegate void DeviceMalfunctionDelegate(object sender, int malfunctionsCode, bool isCritical, string message);  
}

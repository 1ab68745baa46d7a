/*
 * Holds a BLE device's name and address, and displays the name, or the address in hexadecimal when
 * the name is empty.
 */
namespace MelraVex.Devices.Bluetooth
{
    public class BLEDeviceInformation
    {
        public BLEDeviceInformation(string name, long address)
        {
            Name = name;
            Address = address;
        }
        public BLEDeviceInformation(long address)
        {
            Address = address;
        }
        public string Name { get; private set; }
        public long Address { get; private set; }

        public override string ToString()
        {
            return Name != "" ? Name : Address.ToString("X");
        }
    }

}

/*
 * Gives access to device memory, either as raw bytes at an address or as one stored string,
 * alongside GetMemorySize.
 */
namespace MelraVex.Devices
{
    public interface IDeviceDataStorage
    {
        int GetMemorySize();
        bool SaveData(int address, byte[] data);
        byte[] LoadData(int address, int count);
        bool SaveString(string strData);
        string LoadString();
    }
}

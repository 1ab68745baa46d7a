/*
 * Exposes the SiUtil.dll native functions through P/Invoke and adds a few helpers for listing
 * adapters and programming a device over USB or a COM port. In the helpers a negative return code
 * is a failure: they stop at the first failing call, turn its code into text with GetErrorMsg and
 * store that text in the static ErrorMessage, returning null or false. Strings sent to the native
 * side are null-terminated byte arrays.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools
{
    /// <summary>
    /// Static wrapper; ErrorMessage is the only state and is overwritten on each failure a helper
    /// records.
    /// </summary>
    public static class SiliconLabsUtil
    {
        #region Connect and Disconnect Functions

        /// <summary>
        /// Defaults apply when arguments are omitted; ProgrammDevice passes ecProtocol 1 and
        /// boudRateIndex 1.
        /// </summary>
        [DllImport("SiUtil.dll")]
        public static extern int Connect(int comPortNum = 1, int disableDialogBoxes = 0, int ecProtocol = 0, int boudRateIndex = 0);

        [DllImport("SiUtil.dll")]
        public static extern int Disconnect(int comPortNum = 1);

        /// <summary>
        /// serialNumber is a null-terminated byte string, as built in ProgrammDeviceUSB.
        /// </summary>
        [DllImport("SiUtil.dll")]
        public static extern int ConnectUSB(byte[] serialNumber = null, int ecProtocol = 0, int powerTarget = 0, int disableDialogBoxes = 0);

        [DllImport("SiUtil.dll")]
        public static extern int DisconnectUSB();

        [DllImport("SiUtil.dll")]
        public static extern bool Connected();

        #endregion

        #region Programm Functions

        /// <summary>
        /// downloadFileName must be a null-terminated byte string; the helpers pass deviceErase 1
        /// and LockFlash 1.
        /// </summary>
        [DllImport("SiUtil.dll")]
        public static extern int Download(byte[] downloadFileName, int deviceErase = 0, int disableDialogBoxes = 0, int downloadScratchPadSFLE = 0, int bankSelect = -1, 
            int LockFlash = 0, int persistFlash = 1);

        #endregion

        #region Get Functions

        [DllImport("SiUtil.dll")]
        public static extern int ISupportBanking(ref int supportedBanks);

        [DllImport("SiUtil.dll")]
        public static extern int GetSAFirmwareVersion();

        [DllImport("SiUtil.dll")]
        public static extern int GetUSBFirmwareVersion();

        [DllImport("SiUtil.dll")]
        public static extern IntPtr GetDLLVersion();

        [DllImport("SiUtil.dll")]
        public static extern int GetDeviceName(ref System.IntPtr deviceName);

        [DllImport("SiUtil.dll")]
        public static extern int GetRAMMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int GetXRAMMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int GetCodeMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int SetRAMMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int SetXRAMMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int SetCodeMemory(byte[] ptrMem, int startAddress, uint length);

        [DllImport("SiUtil.dll")]
        public static extern int SetTargetGo();

        [DllImport("SiUtil.dll")]
        public static extern int SetTargetHalt();

        [DllImport("SiUtil.dll")]
        public static extern int USBDebugDevices(ref UInt32 devices);

        /// <summary>
        /// Returns a native pointer to the serial string through serialNum; this needs unsafe code,
        /// and GetUsbAdapterSerialNumbers copies from that pointer.
        /// </summary>
        [DllImport("SiUtil.dll")]
        public static extern unsafe int GetUSBDeviceSN(uint deviceNum, byte** serialNum);

        [DllImport("SiUtil.dll")]
        public static extern int GetUSBDLLVersion(ref System.IntPtr versionString);

        #endregion

        #region Erase Functions

        [DllImport("SiUtil.dll")]
        public static extern int FLASHErase(int comPort = 1, int disableDialogBoxes = 0, int ecProtocol = 0);

        [DllImport("SiUtil.dll")]
        public static extern int FLASHEraseUSB(byte[] serialNum, int disableDialogBoxes = 0, int ecProtocol = 0);

        #endregion

        #region JTAG Functions

        [DllImport("SiUtil.dll")]
        public static extern int SetJTAGDeviceAndConnect(int comPort = 1, int disableDialogBoxes = 0, byte devicesBerforeTarget = 0, byte devicesAfterTarget = 0,
            UInt16 IRBitsBeforeTarget = 0, UInt16 IRBitsAfterTarget = 0);

        /// <summary>
        /// An overload of the same C# name, mapped to the USB export through EntryPoint and told
        /// apart by its byte[] first parameter.
        /// </summary>
        [DllImport("SiUtil.dll", EntryPoint = "SetJTAGDeviceAndConnectUSB")]
        public static extern int SetJTAGDeviceAndConnect(byte[] serialNum, int powerTarget = 0, int disableDialogBoxes = 0, byte devicesBerforeTarget = 0, byte devicesAfterTarget = 0,
            UInt16 IRBitsBeforeTarget = 0, UInt16 IRBitsAfterTarget = 0);

        #endregion

        #region Error Functions

        /// <summary>
        /// Returns a pointer to native error text for a code; WriteErrorMessage copies from it.
        /// </summary>
        [DllImport("SiUtil.dll")]
        public static extern IntPtr GetErrorMsg(int errorCode);

        /// <summary>
        /// Text of the last failure recorded by a helper; it is not cleared when a later call
        /// succeeds.
        /// </summary>
        public static string ErrorMessage { get; private set; }
        #endregion

        /// <summary>
        /// Returns one serial-number string per attached USB debug adapter, in device index order,
        /// or null if the count or any serial lookup fails.
        /// </summary>
        public static unsafe string[] GetUsbAdapterSerialNumbers()
        {
            uint nDevices = 0;
            int rv;

            if ((rv = SiliconLabsUtil.USBDebugDevices(ref nDevices)) < 0)
            {
                SiliconLabsUtil.WriteErrorMessage(rv);
                return null;
            }

            // An array sized from the native count; a count of zero gives an empty array, not
            // null.
            string[] devSerialNumbers = new string[nDevices];

            for (uint i = 0; i < nDevices; i++)
            {
                string serialNum = "";
                byte* serialNumPtr;
                
                if ((rv = SiliconLabsUtil.GetUSBDeviceSN(i, &serialNumPtr)) < 0)
                {
                    SiliconLabsUtil.WriteErrorMessage(rv);
                    return null;
                }

                // Scans forward from the pointer to the terminating zero byte to find how many
                // bytes to copy.
                int len = 0;
                while (serialNumPtr[++len] != 0) ;
                byte[] serialBytes = new byte[len];
                Marshal.Copy(new IntPtr(serialNumPtr), serialBytes, 0, len);

                // The copied bytes are decoded as UTF-8.
                serialNum = System.Text.Encoding.UTF8.GetString(serialBytes);
                devSerialNumbers[i] = serialNum;
            }

            return devSerialNumbers;
        }

        /// <summary>
        /// Lists COM port names from the system, for picking the comPort argument of
        /// ProgrammDevice.
        /// </summary>
        public static string[] GetSerialPortsNames()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Connects to the adapter with the given serial, downloads the hex file with erase and
        /// flash lock, starts the target and disconnects; returns true only if every step returns a
        /// non-negative code.
        /// </summary>
        public static bool ProgrammDeviceUSB(string hexFileName, string adapterSerNum)
        {
            int rv;

            // Code page 1251 plus an appended "\0" give the null-terminated byte strings the
            // native functions take.
            byte[] serNumByte = System.Text.Encoding.GetEncoding(1251).GetBytes(adapterSerNum + "\0");
            byte[] hexNameByte = System.Text.Encoding.GetEncoding(1251).GetBytes(hexFileName + "\0");
            
            // With && a failure stops the chain, and rv keeps the code of the step that failed for
            // WriteErrorMessage.
            if ((rv = SiliconLabsUtil.ConnectUSB(serNumByte, 1)) >= 0 &&
                (rv = SiliconLabsUtil.Download(hexNameByte, 1, 0, LockFlash: 1)) >= 0 &&
                (rv = SiliconLabsUtil.SetTargetGo()) >= 0 &&
                (rv = SiliconLabsUtil.DisconnectUSB()) >= 0)
            {
                return true;
            }

            SiliconLabsUtil.WriteErrorMessage(rv);
            return false;
        }

        /// <summary>
        /// The same sequence as ProgrammDeviceUSB over a numbered COM port, disconnecting from that
        /// same port at the end.
        /// </summary>
        public static bool ProgrammDevice(string hexFileName, int comPort)
        {
            int rv;

            byte[] hexNameByte = System.Text.Encoding.GetEncoding(1251).GetBytes(hexFileName + "\0");

            if ((rv = SiliconLabsUtil.Connect(comPort, 0, 1, 1)) >= 0 &&
                (rv = SiliconLabsUtil.Download(hexNameByte, 1, 0, LockFlash: 1)) >= 0 &&
                (rv = SiliconLabsUtil.SetTargetGo()) >= 0 &&
                (rv = SiliconLabsUtil.Disconnect(comPort)) >= 0)
            {
                return true;
            }

            SiliconLabsUtil.WriteErrorMessage(rv);
            return false;
        }

        /// <summary>
        /// Copies a fixed 100 bytes of native error text and decodes them as UTF-8 into
        /// ErrorMessage.
        /// </summary>
        private static void WriteErrorMessage(int errorCode)
        {
            byte[] errorBuffer = new byte[100];

            IntPtr intPtrMessage = SiliconLabsUtil.GetErrorMsg(errorCode);
            Marshal.Copy(intPtrMessage, errorBuffer, 0, errorBuffer.Length);
            SiliconLabsUtil.ErrorMessage = System.Text.Encoding.UTF8.GetString(errorBuffer);
        }
    }
}

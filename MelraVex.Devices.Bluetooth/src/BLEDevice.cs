/*
 * Discovers Bluetooth Low Energy devices and opens GATT connections through the wclBluetooth
 * library, keeping one manager and one radio in static fields. The static constructor decides from
 * the Windows build number whether BLE is usable. Every public entry that needs the radio runs
 * Initialize first, which opens the manager once and picks the radio. Discovery results arrive
 * through the manager's device-found event and are passed on as BLEDeviceFound events, and
 * Deinitialize closes the manager and unhooks that event.
 */
using Microsoft.Win32;
using System;
using System.Security.AccessControl;
using wclBluetooth;
using MelraVex.Devices.Bluetooth.Properties;
using wclCommunication;
using System.Security.Principal;

namespace MelraVex.Devices.Bluetooth
{
    public delegate void BLEDeviceFoundHadler(BLEDeviceInformation device);
    public static class BLEDevice
    {
        static wclBluetoothManager manager = null;
        static wclBluetoothRadio radio = null;
        static BLEDevice()
        {
            try
            {
                // Any failure here, such as a missing key or a value that does not parse, is
                // swallowed and leaves IsBLESupported false.
                using (RegistryKey RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", RegistryRights.ExecuteKey))
                {
                    IsBLESupported = Int32.Parse(RK.GetValue("CurrentBuild").ToString()) >= 16299;
                }
            }
            catch { };
        }

        public static bool IsBLESupported { get; private set; }
        static void Initialize()
        {
            if (!IsBLESupported)
                throw new Exception(Resources.str_BLE_API_IsUnsupported);
            if (manager == null)
            {
                try
                {
                    manager = new wclBluetoothManager();
                    manager.OnDeviceFound += Manager_OnDeviceFound;
                    manager.Open();

                    // The first radio whose ApiName is "Microsoft" is used. If there is none, or
                    // it is not available, Deinitialize clears the manager, so the next call
                    // builds it again from scratch.
                    for (int i = 0; i < manager.Count; i++)
                        if (manager[i].ApiName == "Microsoft")
                        {
                            radio = manager[i];
                            break;
                        }

                    if (radio == null || !radio.Available)
                        throw new Exception(Resources.str_RadioNotFound);
                }
                catch (Exception E)
                {
                    Deinitialize();
                    throw E;
                }
            }
        }
        public static void StartDeviceDiscovering(byte timeOutSeconds = 10)
        {
            Initialize();
            if (radio != null && radio.Available)
            {
                // Locking the radio keeps a discovery start from overlapping the
                // check-and-terminate in StopDiscovering on another thread.
                lock (radio)
                    radio.Discover(timeOutSeconds, wclBluetoothDiscoverKind.dkBle);
            }
            else
                throw new Exception(Resources.str_RadioNotFound);
        }
        public static event BLEDeviceFoundHadler BLEDeviceFound;

        public static void StopDiscovering()
        {
            if (radio != null)
                lock (radio)
                {
                    if (radio.Discovering)
                        radio.Terminate();
                }
        }

        public static void Deinitialize()
        {
            if (manager != null)
            {
                manager.OnDeviceFound -= Manager_OnDeviceFound;
                if (manager.Active)
                    manager.Close();
                manager = null;
            }
        }

        /// <summary>
        /// Returns as soon as connecting has begun. The outcome is reported to connectCallback, and
        /// the caller owns the returned client.
        /// </summary>
        public static wclGattClient CreateDeviceAndStartConnecting(BLEDeviceInformation deviceInformation, wclClientConnectionConnectEvent connectCallback)
        {
            Initialize();
            wclGattClient gattClient = new wclGattClient();
            gattClient.Address = deviceInformation.Address;
            gattClient.OnConnect += connectCallback;
            gattClient.Connect(radio);
            return gattClient;
        }
        private static void Manager_OnDeviceFound(object sender, wclBluetoothRadio radio, long address)
        {
            // Devices whose remote name cannot be read are dropped rather than reported.
            if (radio.GetRemoteName(address, out string name) == wclErrors.WCL_E_SUCCESS)
                BLEDeviceFound?.Invoke(new BLEDeviceInformation(name, address));
        }
    }
}

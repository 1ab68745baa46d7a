/*
 * Keeps a registry of device types, each filed under a category, and decides which connected
 * device unit to instantiate. Presence comes from a static GetSerialNumbers method found by
 * reflection on each type, and a unit is identified by the type's short name plus a serial number.
 * The current selection is made through DevicesListForm, or automatically when only one unit is
 * present. It is saved to Depository.CurrentDepository together with the list of present units.
 * CreateDevice() compares that saved list with the units present now and asks again when they
 * differ; each created device gets its saved state applied through LoadSettings.
 */
using System;
using System.Collections.Generic;
using MelraVex.Components.Depository;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;

namespace MelraVex.Devices
{
    /// <summary>
    /// Represents a list of devices
    /// Contains device type and category
    /// </summary>
    public class DeviceManager
    {
        internal Depository depository;
        /// <summary>
        /// Parallel with categories: entry i of both lists comes from one registration, and
        /// GetDevices relies on that pairing.
        /// </summary>
        public List<Type> devices = new List<Type>();
        public List<string> categories = new List<string>();

        /// <summary>
        /// Short type name (Type.Name) of the selected device, empty when nothing is selected;
        /// paired with currentSerialNo below.
        /// </summary>
        private string currentDevice = "";
        private string currentSerialNo = "";

        /// <summary>
        /// Create device list
        /// </summary>
        /// <param name="depository">Depository instance to use</param>
        public DeviceManager(Depository depository)
        {
            this.depository = depository;
        }

        /// <summary>
        /// Add list of devices
        /// </summary>
        /// <param name="category">device category</param>
        /// <param name="types">list of elements</param>
        public void RegisterDevices(string category, Type[] types)
        {
            foreach (Type type in types)
                RegisterDevice(category, type);
        }

        /// <summary>
        /// Add device to category
        /// </summary>
        /// <param name="category"></param>
        /// <param name="type"></param>
        public void RegisterDevice(string category, Type type)
        {
            // Duplicates are kept, so the same type may appear under several categories.
            devices.Add(type);
            categories.Add(category);
        }

        /// <summary>
        /// List of unique device categories
        /// </summary>
        /// <returns></returns>
        public string[] GetCategories()
        {
            // Keeps categories in first-registration order with repeats removed; for example,
            // registrations under "A", "B", "A" give ["A", "B"].
            ArrayList result = new ArrayList();
            foreach (string cat in this.categories)
            {
                if (result.IndexOf(cat) < 0)
                    result.Add(cat);
            }
            return (string[])result.ToArray(typeof(string));
        }

        /// <summary>
        /// Create device instance
        /// </summary>
        /// <param name="device">device type</param>
        /// <param name="serialNo">device serial number</param>
        /// <returns>device instance or null</returns>
        public SylaRix CreateDevice(Type device, string serialNo)
        {
            SylaRix result = null;
            try
            {
                // A type that reports no serials is treated as absent, and no instance is made.
                string[] serialNumbers = GetDeviceSerialNumbers(device);
                if (serialNumbers == null || serialNumbers.Length == 0)
                    return null;
                // An empty serial selects the parameterless constructor, which leaves the choice
                // of unit to the device class.
                if (serialNo == "")
                {
                    result = (SylaRix)Activator.CreateInstance(device);
                    if (result != null)
                        LoadSettings(result);
                    return result;
                }
                foreach (string sn in serialNumbers)
                    if (sn == serialNo)
                    {
                        // Only a serial that the type currently reports is passed to the
                        // one-string constructor; an unknown serial falls through to null.
                        result = (SylaRix)Activator.CreateInstance(device , serialNo);
                        if (result != null)
                            LoadSettings(result);
                        return result;
                    }
            }
            catch
            {
                // Any failure, including a constructor that throws or a failed cast to SylaRix, is
                // turned into null.
                return null;
            }
            return null;
        }

        /// <summary>
        /// Apply saved device state
        /// </summary>
        /// <param name="device"></param>
        public void LoadSettings(SylaRix device)
        {
            // Saved state sits in section "Devices" under the device's DeviceName; without a
            // current depository or a saved entry, the device keeps its defaults.
            if(Depository.CurrentDepository!=null)
            {
                SylaRixState state = (SylaRixState)Depository.CurrentDepository.Read("Devices", device.DeviceName, null);
                if (state != null)
                    device.SetDeviceState(state);
            }
        }

        /// <summary>
        /// find device index
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public int IndexOf(string typeName)
        {
            // Matches on the short name only and returns the first registration; when nothing
            // matches it returns -1, which makes devices[-1] throw in the callers, where the
            // exception becomes null.
            foreach(Type type in this.devices)
                if(type.Name == typeName)
                    return devices.IndexOf(type);
            return -1;
        }
        /// <summary>
        /// Create instance of selected device
        /// </summary>
        /// <returns>device instance</returns>
        public SylaRix CreateDevice()
        {
            try
            {
                if (devices.Count == 0)
                    return null;
                // When the present units differ from those saved last time, or the selection no
                // longer fits, the user is asked again; SelectDevice(false) takes a lone unit
                // without showing a dialog.
                if (configChanged())
                {
                    if (this.SelectDevice(false) == SelectDeviceResult.OK)
                        return this.CreateDevice(
                            devices[IndexOf(currentDevice)],
                            currentSerialNo);
                    return null;
                }
                return CreateDevice(
                    devices[IndexOf(currentDevice)],
                    currentSerialNo);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Create instance of selected device
        /// </summary>
        /// <returns>device instance</returns>
        public SylaRix CreateCurrentDevice()
        {
            try
            {
                // Unlike CreateDevice(), this skips the configChanged check and uses the stored
                // selection as it is.
                return this.CreateDevice(devices[IndexOf(currentDevice)],
                    currentSerialNo);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Indicates if the device is connected
        /// </summary>
        /// <param name="device">device type</param>
        /// <returns>true if the device is connected</returns>
        public bool Present(Type device)
        {
            // A failed lookup returns an empty array and so counts as absent.
            string[] serialNum = GetDeviceSerialNumbers(device);
            if (serialNum == null || serialNum.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Create instance of connected device
        /// </summary>
        /// <param name="device">device type</param>
        /// <returns>device instance</returns>
        public SylaRix CreateDevice(Type device)
        {
            try
            {
                SylaRix result = null;
                ArrayList items = new ArrayList();
                string[] serialNumbers = GetDeviceSerialNumbers(device);
                if (serialNumbers == null || serialNumbers.Length == 0)
                    return null;
                // With one unit, the parameterless constructor is used and the stored selection is
                // left unchanged.
                if (serialNumbers.Length == 1)
                    result = (SylaRix)Activator.CreateInstance(device);
                else
                {
                    // With several units, the remembered serial is tried first, so the list is
                    // shown only when it matches none of them.
                    if (currentSerialNo != "")
                        result = CreateDevice(device, currentSerialNo);
                    if (result != null)
                        return result;
                    // This instance only supplies the display text for each list entry.
                    result = (SylaRix)Activator.CreateInstance(device);
                    foreach (string sn in serialNumbers)
                        items.Add(result + " (" + sn + ")");
                    int index = DevicesListForm.SelectDevice(items, 0);
                    if (index >= 0)
                    {
                        result = (SylaRix)Activator.CreateInstance(device, serialNumbers[index]);
                        // The new choice is kept in memory only; SaveSettings is not called here.
                        this.currentDevice = result.GetType().Name;
                        this.currentSerialNo = serialNumbers[index];
                    }
                    else
                        result = null;
                }
                if (result != null)
                    LoadSettings(result);
                return result;
            }
            catch
            {
                return null;
            }
        }

        public SylaRix CreateDevice(string category)
        {
            return null;
        }
        /// <summary>
        /// Read device serial numbers
        /// </summary>
        /// <param name="device">device type</param>
        /// <returns>list of serial numbers, or null</returns>
        public string[] GetDeviceSerialNumbers(Type device)
        {
            try
            {
                // Calls a static GetSerialNumbers with no arguments, public or not;
                // FlattenHierarchy lets it be found on a base class as well.
                return (string[])device.InvokeMember("GetSerialNumbers",
                    BindingFlags.Static | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.FlattenHierarchy |
                    BindingFlags.InvokeMethod, null, null, null);
            }
            catch
            {
                // A missing method, an exception inside it or a result that is not string[] all
                // give an empty array; a null returned by the method passes through, so callers
                // test for both.
                return new string[] { };
            }
        }
        /// <summary>
        /// Show devices selection form
        /// </summary>
        /// <returns></returns>
        public SelectDeviceResult SelectDevice(bool showOneDevice)
        {
            return this.SelectDevice("", showOneDevice);
        }
        /// <summary>
        /// Show devices selection form
        /// </summary>
        /// <returns></returns>
        public SelectDeviceResult SelectDevice(string category, bool showOneDevice)
        {
            int selectedIndex = -1;
            ArrayList items = new ArrayList();
            ArrayList instances = new ArrayList();
            ArrayList serials = new ArrayList();
            List<Type> deviceTypes = this.devices;
            // An empty category means all registered types.
            if (category != "")
                deviceTypes = GetDevices(category);
            foreach (Type type in deviceTypes)
            {
                string[] serialNumbers = GetDeviceSerialNumbers(type);
                if (serialNumbers != null)
                    foreach (string sn in serialNumbers)
                    {
                        // One instance per unit, built with its serial, supplies the list text
                        // "instance (serial)".
                        SylaRix instance = (SylaRix)Activator.CreateInstance(type, sn);
                        // The preselected entry is the last one whose type name or serial matches
                        // the current selection, and stays -1 when none does.
                        if (instance.GetType().Name == currentDevice)
                            selectedIndex = items.Count;
                        if (sn == currentSerialNo)
                            selectedIndex = items.Count;
                        items.Add(instance + " (" + sn + ")");
                        instances.Add(instance);
                        serials.Add(sn);
                    }
            }
            if (instances.Count == 0)
                return SelectDeviceResult.NoDevice;
            // A lone unit is taken without a dialog unless showOneDevice is set; a failure while
            // saving is ignored here, but not after a choice made in the dialog.
            if (instances.Count == 1 && !showOneDevice)
            {
                this.currentDevice = instances[0].GetType().Name;
                this.currentSerialNo = (string)serials[0];
                try
                {
                    SaveSettings();
                }
                catch
                {
                }
                return SelectDeviceResult.OK;
            }
            // Returns the chosen index, or a negative value when the dialog is cancelled.
            selectedIndex = DevicesListForm.SelectDevice(items, selectedIndex);
            if (selectedIndex >= 0)
            {
                this.currentDevice = instances[selectedIndex].GetType().Name;
                this.currentSerialNo = (string)serials[selectedIndex];
                SaveSettings();
                return SelectDeviceResult.OK;
            }
            else
                return SelectDeviceResult.Cancel;
        }

        /// <summary>
        /// Returns the list of devices in category
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public List<Type> GetDevices(string category)
        {
            List<Type> result = new List<Type>();
            // Walks both parallel lists by index, so the result keeps registration order.
            for (int i = 0; i < devices.Count; i++)
                if (categories[i] == category)
                    result.Add((devices[i]));
            return result;
        }
        /// <summary>
        /// Returns control, that may be added to options form
        /// </summary>
        /// <param name="category"></param>
        /// <returns>control or null
        /// </returns>
        public UserControl GetSettingsPanel(string category)
        {
            if (category == "")
                return null;
            DeviceManagerSettingsControl result = new DeviceManagerSettingsControl(this, category);
            // A category whose control builds no panels gives null, so callers can skip adding it.
            if (result.PanelsCount == 0)
                return null;
            return result;
        }


        /// <summary>
        /// Returns device by index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Type GetDeviceType(int index)
        {
            return devices[index];
        }

        /// <summary>
        /// Save device manager state
        /// </summary>
        public void SaveSettings()
        {
            if(Depository.CurrentDepository!=null)
            {
                Depository.CurrentDepository.Write("DeviceManager","CurrentDevice",currentDevice);
                Depository.CurrentDepository.Write("DeviceManager","CurrentSerialNo",currentSerialNo);
                // Storing the present-unit list lets configChanged detect units added or removed
                // since this save.
                Depository.CurrentDepository.Write("DeviceManager","Devices",getActiveDeviceDescriptors());
            }
        }


        private MelraVex.Common.SerializedList<string> getActiveDeviceDescriptors()
        {
            // Example: a type named Amp that reports serials "7" and "9" adds "Amp(7)" and
            // "Amp(9)"; types with no units add nothing.
            MelraVex.Common.SerializedList<string> l = new MelraVex.Common.SerializedList<string>();
            foreach(Type devType in this.devices)
            {
                string[] snl = GetDeviceSerialNumbers(devType);
                if(snl != null)
                {
                    foreach(string sn in snl)
                        l.Add(devType.Name+"("+sn+")");
                }
            }
            return l;
        }

        public MelraVex.Common.SerializedList<string> GetActiveDeviceDescriptors()
        {
            return getActiveDeviceDescriptors();
        }

        /// <summary>
        /// Load device manager state
        /// </summary>
        public void LoadSettings()
        {
            if(Depository.CurrentDepository!=null)
            {
                // Missing entries default to empty strings, which configChanged treats as no
                // selection.
                this.currentDevice = (string)Depository.CurrentDepository.Read("DeviceManager","CurrentDevice","");
                this.currentSerialNo = (string)Depository.CurrentDepository.Read("DeviceManager","CurrentSerialNo","");
            }
        }

        /// <summary>
        /// Changes the selection in memory only; SaveSettings must be called to persist it.
        /// </summary>
        public void SetCurrentDevice(string deviceName, string serialNo)
        {
            this.currentDevice = deviceName;
            this.currentSerialNo = serialNo;
        }

        /// <summary>
        /// Returns true in four cases: the saved and present unit lists differ in size or content;
        /// no device is selected; no saved entry contains the current name as a substring; or the
        /// selection's "name(serial)" is not present now. Example: saved ["Amp(7)"] against present
        /// ["Amp(7)", "Amp(9)"] differ in count, so the user is asked again. Any exception, such as
        /// a missing depository or no saved list, also counts as a change.
        /// </summary>
        private bool configChanged()
        {
            try
            {
                MelraVex.Common.SerializedList<string> savedState =
                    (MelraVex.Common.SerializedList<string>)Depository.CurrentDepository.Read("DeviceManager", "Devices", null);
                MelraVex.Common.SerializedList<string> currentState = getActiveDeviceDescriptors();
                if (savedState.Count != currentState.Count)
                    return true;
                bool currentDeviceFound = false;
                foreach (string item in savedState)
                {
                    if (currentState.IndexOf(item) < 0)
                        return true;
                    if (item.Contains(currentDevice))
                        currentDeviceFound = true;
                }
                if (currentDevice == "" || !currentDeviceFound)
                    return true;
                if (!currentState.Contains(currentDevice + "(" + currentSerialNo + ")"))
                    return true;
                return false;
            }
            catch
            {
                return true;
            }
        }
        /// <summary>
        /// Return device type, associated with index
        /// </summary>
        public Type this[int Index]
        {
            get
            {
                // Throws for any index outside 0 to DeviceCount - 1, as List<T> does.
                return (devices[Index]);
            }
        }

        public int DeviceCount
        {
            get
            {
                return devices.Count;
            }
        }

        public string CurrentDevice
        {
            get
            {
                return currentDevice;
            }
        }

        public string CurrentSerialNumber
        {
            get
            {
                return currentSerialNo;
            }
        }
        /// <summary>
        /// Returns control, that may be added to options form
        /// </summary>
        /// <returns>settings panel</returns>
        public virtual UserControl GetSettingsPanel()
        {
            // Unlike GetSettingsPanel(category), this passes an empty category, and it is virtual
            // so a subclass can return its own panel.
            DeviceManagerSettingsControl result = new DeviceManagerSettingsControl(this, "");
            if (result.PanelsCount == 0)
                return null;
            return result;
        }
        public IEnumerator GetEnumerator()
        {
            // Lets foreach run over the registered device types in registration order.
            return this.devices.GetEnumerator();
        }
    }
}

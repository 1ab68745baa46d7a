using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using MelraVex.Common;
using System.Windows;
using MelraVex.WPFComponents.ScalableWindows;
using System.Windows.Controls;

namespace MelraVex.Devices
{
    [Serializable]
    public class SylaRixImpedanceState : SimpleSerializedData
    {
        [Serialize]
        public string DeviceName;

        protected SylaRixImpedanceState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        public SylaRixImpedanceState() : base() { }
        /// <summary>
        /// The base versions return null or do nothing, so callers must handle a null control,
        /// string list or channel state.
        /// </summary>
        public virtual System.Windows.Forms.UserControl GetControl()
        {
            return null;
        }
        public virtual void ShowDialog()
        {
        }
        public virtual System.Windows.Controls.UserControl GetControlWPF()
        {
            return null;
        }
        public virtual void ShowDialogWPF()
        {
        }
        public virtual SerializedList<string> GetStrings()
        {
            
            return null;
        }
        public virtual SylaRixChannelImpedanceState GetChannelImpedanceState(int channelNum)
        {
            return null;
        }
    }
    public class SylaRix
    {
        public virtual bool SynchronizationEnabled { get; set; } = true;
        protected bool transmitting; 		// Идет ли в данный момент передача данных
        protected bool emulation = false;			// Работает ли в данный момент в режиме эмуляции
        protected string serialNo = "";
        protected string LastErrorText;
        private int lastReceivedSyncValue;
        private TimeSpan lastReceivedSyncValueTime;
        protected bool active;
        private bool enabled = true;
        protected bool showErrorMessages = true;
        private bool errorMessageActive = false;

        public SylaRix()
        {
            active = false;
            serialNo = "";
        }
        public SylaRix(string serialNo):this()
        {
            this.serialNo = serialNo;
        }

        protected virtual string GetDeviceName()
        {
            return this.GetType().Name;
        }
        protected virtual string GetDeviceVersion()
        {
            return "";
        }
        /// <summary>
        /// This is recomputed on every read through GetDeviceName, which in the base returns the
        /// runtime type name.
        /// </summary>
        public string DeviceName { get { return GetDeviceName(); } }
        public string DeviceVersion { get { return GetDeviceVersion(); } }
        public virtual UInt16 DevicePID { get { return 0; } }

        /// <summary>
        /// Returns the string representing the device.
        /// </summary>
        /// <returns>Name of the device</returns>
        public override string ToString()
        {
            return GetName();
        }

        // SylaRix interface
        public static string[] GetSerialNumbers()
        {
            return new string[0];
        }

        #region "Events"
        /// <summary>
        /// A callback function, that is invoked upon receiving new block of data from the device
        /// </summary>
        public event ReceiveDataDelegate ReceiveData;

        /// <summary>
        /// A callback function, that is invoked upon receiving new data packet from the device
        /// </summary>
        public event ReceiveDataDelegate ReceiveDataDirect;

        protected virtual void OnReceiveData(ReceiveDataArgs e)
        {
            // The sync value is taken when it grows, or when it jumps by more than 1000 either
            // way, so a large drop counts as a counter restart. Example: last 500, incoming 499 is
            // ignored; last 5000, incoming 10 is taken because the gap is 4990.
            if ((lastReceivedSyncValue < e.SyncValue) || (Math.Abs(lastReceivedSyncValue - e.SyncValue) > 1000))
            {
                lastReceivedSyncValue = e.SyncValue;
                // This is the local time of day, so it wraps back to zero at midnight.
                lastReceivedSyncValueTime = DateTime.Now.TimeOfDay;
            }
            // Handlers run synchronously on the thread that delivered the data, after the sync
            // value is updated.
            if (ReceiveData != null)
                ReceiveData(this, e);
        }

        public float GetDataLength(ReceiveDataArgs e)
        {
            // Returns the length in seconds of the first channel that has data: sample count
            // divided by that channel's rate. For example, 250 samples at 500 Hz gives 0.5. It
            // returns 0 when no channel has data, and a rate of 0 gives infinity because the
            // division is in float.
            for (int i = 0; i < GetChannelsCount(); i++)
                if (e.Data[i] != null)
                    return (((float)e.Data[i].Length) / GetChannelState(i).SampleFrequency);
            return 0;
        }

        protected virtual void OnReceiveDataDirect(ReceiveDataArgs e)
        {
            if (ReceiveDataDirect != null)
                ReceiveDataDirect(this, e);

        }
        /// <summary>
        /// A callback function, that is invoked when no more data will be received. I.e in user has stopped the game or device is closing
        /// </summary>
        public event EventHandler ReceiveDataFinished;
        protected void OnReceiveDataFinished(EventArgs e)
        {
            if (ReceiveDataFinished != null)
                ReceiveDataFinished(this, e);
        }

        /// <summary>
        /// A callback function, that is invoked then any of the device settings have been modified (i.e. device has been closed or opened)
        /// </summary>
        public event EventHandler DeviceSettingsChanged;
        protected virtual void OnDeviceSettingsChanged(EventArgs e)
        {
            if (DeviceSettingsChanged != null)
                DeviceSettingsChanged(this, e);
        }

        /// <summary>
        /// A callback function that is invoked when a device error is encountered
        /// </summary>
        public event DeviceErrorDelegate DeviceError;

        /// <summary>
        /// A callback function that is invoked when a device stimulator is replaced with the new analogue or when the new device is being connected substituting the existing one
        /// </summary>
        public event DeviceStimulatorReplacedDelegate DeviceStimulatorReplaced;
        protected void OnDeviceStimulatorReplaced()
        {
            if (DeviceStimulatorReplaced != null)
                DeviceStimulatorReplaced(this);
        }
#endregion "Events"

        public bool Emulation { get { return emulation; } set { SetEmulation(value); } }
        protected virtual void SetEmulation(bool value)
        {
            // Emulation can change only while the device is inactive. Otherwise the assignment is
            // ignored without notice.
            if (!Active)
                this.emulation = value;
        }

        public string SerialNo { get { return serialNo; } }

        public virtual bool ShowErrorMessages { get { return showErrorMessages; } set { showErrorMessages = value; } }

        protected virtual void OnDeviceError(DeviceErrorArgs e)
        {
            if (DeviceError != null)
                DeviceError(this, e);
        }

        protected virtual void OutErrorMessage(string errorText)
        {
            LastErrorText = errorText;
            // The flag stops a second message box from opening while one is already shown, for
            // example when another error is reported during the modal loop. LastErrorText is still
            // updated in that case.
            if (ShowErrorMessages && !errorMessageActive)
            {
                errorMessageActive = true;
                try
                {
                    NSMessageBox.Show(errorText, this.ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // This is in finally so the flag is cleared even if Show throws; otherwise no
                    // message would ever be shown again.
                    errorMessageActive = false;
                }
            }
        }

        /// <summary>
        /// Is device working?
        /// </summary>
        public virtual bool Active
        {
            get { return active; }
            set
            {
                // Setting the current value does nothing. Otherwise the value toggles through
                // Close or Open, and Open's result is ignored, so Active can stay false.
                if (value == active)
                    return;
                if (active)
                    Close();
                else
                    Open();
            }
        }

        /// <summary>Is device transmitting?</summary>
        public bool Transmitting { get { return transmitting; } }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Performs device reset
        /// </summary>
        public virtual void Reset()
        {
        }
        /// <summary>
        /// SylaRix standard function
        /// </summary>
        /// <returns>The name of the device</returns>
        public virtual string GetName()
        {
            return this.GetType().Name;
        }
        /// <summary>
        /// A number of data channels
        /// </summary>
        public virtual int GetChannelsCount()
        {
            return 0;
        }
        public int GetEnabledChannelsCount()
        {
            int res = 0;
            for (int i = 0; i < GetChannelsCount(); i++)
            {
                DeviceChannelState channelState = GetChannelState(i);
                // Channels with a null state are skipped and not counted.
                if (channelState != null)
                    if (channelState.Enabled)
                        res++;
            }

            return res;
        }
        public virtual DeviceChannelState GetChannelState(int index)
        {
            return null;
        }
        public virtual void SetChannelState(int index, DeviceChannelState state)
        {
        }
        /// <summary>
        /// Clear states of all channel filters
        /// </summary>
        public virtual void ResetFilters()
        {
        }
        public virtual float GetFilterRe()
        {
            return 0;
        }

        public virtual bool Detect()
        {
            return false;
        }

        /// <summary>
        /// Opens device
        /// </summary>
        public virtual bool Open()
        {
            return false;
        }

        /// <summary>
        /// Closes device
        /// </summary>
        public virtual void Close()
        {
            // The base Close only clears active. It neither stops transmission nor raises any
            // event.
            active = false;
        }

        /// <summary>
        /// Starts transfering of data
        /// </summary>
        public virtual bool BeginTransmit()
        {
            // The base sets the flag without touching hardware and always reports success.
            transmitting = true;
            return true;
        }
        /// <summary>
        /// Stops transfering of data
        /// </summary>
        public virtual void StopTransmit()
        {
            transmitting = false;

            // This fires every time, even if no transfer was running.
            OnReceiveDataFinished(new EventArgs());
        }

        public virtual System.Windows.Forms.UserControl GetSetupControl()
        {
            return null;
        }

        public virtual WPFSetupControl GetWPFSetupControl() 
        {
            return null;
        }

        public virtual SylaRix FindDevice(string name)
        {
            // The base device matches only itself, by exact case-sensitive name.
            if (DeviceName == name)
                return this;
            else
                return null;
        }

        public virtual bool Setup()
        {
            SetupDlg setup = new SetupDlg(this);
            // Any result other than OK, such as Cancel or closing the window, gives false.
            if (setup.ShowDialog() == DialogResult.OK)
                return true;
            else
                return false;
        }

        public virtual bool SetupWPF()
        {
            SetupDlgWPF setup = new SetupDlgWPF(this);
            // ShowDialog returns bool?, so both null and false give false.
            return setup.ShowDialog() == true;
        }

        public virtual SylaRixState GetDeviceState()
        {
            return null;
        }
        public virtual bool SetDeviceState(SylaRixState state)
        {
            return false;
        }

        public virtual void SetChannelEnable(int index, bool enable)
        {
        }

        // Returns interface (or NULL, if interface is not supported by this device)
        public virtual object GetDeviceInterface(Type type)
        {
            // Interfaces are matched by simple name only, so same-named interfaces in different
            // namespaces also match. A null type throws NullReferenceException.
            if (GetType().GetInterface(type.Name) != null)
                return this;
            else
                return null;
        }
        public virtual object[] GetDeviceInterfaces(Type type)
        {
            if (GetType().GetInterface(type.Name) != null)
                return new object[] { this };
            else
                return new object[0];
        }
        public virtual object[] GetUniqueDeviceInterfaces(Type type)
        {
            // Duplicates are judged by ToString, which for SylaRix is GetName. The first object
            // with each name is kept, in the original order.
            object[] allInterfaces = GetDeviceInterfaces(type);
            List<object> res = new List<object>();
            List<string> resStr = new List<string>();
            foreach (object cur in allInterfaces)
                if (!resStr.Contains(cur.ToString()))
                {
                    res.Add(cur);
                    resStr.Add(cur.ToString());
                }
            return res.ToArray();
        }
        public virtual void LockDevice()
        {
        }
        public virtual void UnLockDevice()
        {
        }
        public string GetLastErrorText()
        {
            return LastErrorText;
        }

        public virtual Type[] FindInterfaces(TypeFilter filter, object filterCriteria)
        {
            return this.GetType().FindInterfaces(filter, filterCriteria);
        }
        public virtual void ExecuteTest()
        {

        }
        public virtual IStimulator[] GetStimulators()
        {
            return new IStimulator[] {};
        }
        public virtual IStimulator GetStimulator(SylaRixState state)
        {
            // The device is found by the state's DeviceName, then the stimulator whose state has
            // the same runtime type name, ignoring namespace. The first match wins, and null means
            // no device or no matching stimulator.
            SylaRix device = FindDevice(state.DeviceName);
            if (device != null)
            {
                IStimulator[] stims = device.GetStimulators();
                foreach (IStimulator cur in stims)
                    if (cur.GetState().GetType().Name == state.GetType().Name)
                        return cur;
            }
            
            return null;
        }
        public virtual IStimulator GetActiveStimulator()
        {
            IStimulator[] stims = GetStimulators();
            
            // Returns the first enabled stimulator in the order GetStimulators returns them, or
            // null if none is enabled.
            foreach (IStimulator cur in stims)
                if (cur.GetEnabled())
                    return cur;
            return null;
        }
        /// <summary>
        /// These hold the last sync value accepted by OnReceiveData, or 0 and TimeSpan.Zero before
        /// any data arrives.
        /// </summary>
        public int GetLastReceivedSyncValue { get { return lastReceivedSyncValue; } }
        public TimeSpan GetLastReceivedSyncValueTime { get { return lastReceivedSyncValueTime; } }
    } // SylaRix
}

/*
 * Holds the editable settings of one device channel for WPF binding and raises PropertyChanged
 * when a value actually changes. Assigning a DeviceChannelState copies its rejector flag. It also
 * passes its input range, filter values and sample frequency, each with its option list, through
 * WPFSetupControl.RoundByList. Replacing an option list re-runs that selection, and
 * UpdateListValues re-runs it on demand. The option lists start from static defaults and are
 * virtual so derived classes can supply their own.
 */
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;

namespace MelraVex.Devices
{
    public class DeviceChannelInfo: INotifyPropertyChanged
    {
        #region Fields

        private DeviceChannelState channelState;
        private int channelIndex;
        /// <summary>
        /// InputRange, HFF, LFF and Rejector stay null until a channel state is assigned or a
        /// binding sets them, while SampleFreq reads 0 instead.
        /// </summary>
        private float? inputRange;
        private float? hff;
        private float? lff;
        private bool? rejector;
        private RejectorFilterType? rejectorType;
        /// <summary>
        /// Starts as a descriptor wrapping null rather than a null reference, so HiRejectorEnabled
        /// can read Enabled before any descriptor is supplied.
        /// </summary>
        private NullableHightHarmonicsRejectorDescriptor hiRejector = new NullableHightHarmonicsRejectorDescriptor(null);
        private float sampleFreq;

        private bool commonSettings = false;

        /// <summary>
        /// The static factories build a new List on every call, so each instance owns its lists and
        /// changing one channel's list leaves others untouched.
        /// </summary>
        private List<float> inputRangeList = GetDefaultInputRangeList();
        private List<float> hffList = GetDefaultHFFList();
        private List<float> lffList = GetDefaultLFFList();
        private List<float> sampleFreqList = GetDefaultSampleFreqList();

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Leaves ChannelState null, so the channel reads as disabled and nothing is selected from
        /// a state. This is the only place IsCommonSettings becomes true.
        /// </summary>
        public DeviceChannelInfo()
        {
            IsCommonSettings = true;
        }

        /// <summary>
        /// Field initializers have already filled the option lists, so assigning ChannelState first
        /// can select values against them. An Unknown rejector type ends up stored as Recursive.
        /// </summary>
        public DeviceChannelInfo(DeviceChannelState channelState, int channelIndex, RejectorFilterType rejectorType, HightHarmonicsRejectorDescriptor hiRejector)
        {
            ChannelState= channelState;
            RejectorType = rejectorType;
            HiRejector = new NullableHightHarmonicsRejectorDescriptor(hiRejector);
            ChannelIndex = channelIndex;
        }

        #endregion Constructor

        #region Properties

        public DeviceChannelState ChannelState 
        { 
            get { return channelState; } 
            // Each derived value goes through its public setter, so listeners hear only the values
            // that change. A null state leaves the previous values in place.
            private set
            {
                channelState = value;
                if (channelState != null)
                {
                    InputRange = SelectInputRange(channelState.InputRange);
                    HFF = SelectHFF(channelState.FilterLo);
                    LFF = SelectLFF(channelState.FilterHi);
                    SampleFreq = SelectSampleFreq(channelState.SampleFrequency);

                    Rejector = channelState.FilterReEnabled;
                }
            }
        }

        public int ChannelIndex 
        { 
            get { return channelIndex; } 
            private set { channelIndex = value; } 
        }

        public bool ChannelIsEnabled
        {
            // False while no channel state has been assigned.
            get { return ChannelState != null && ChannelState.Enabled; }
        }

        public bool IsCommonSettings
        {
            get { return commonSettings; } 
            private set { commonSettings = value; }
        }

        public float? InputRange
        {
            get { return inputRange; }
            set
            {
                // The lifted comparison treats null and any number as different. So the first
                // assignment of 0.5 after null raises InputRange, while assigning 0.5 again raises
                // nothing.
                if (inputRange != value)
                {
                    inputRange = value;
                    OnPropertyChanged("InputRange");
                }
            }
        }

        public static List<float> GetDefaultInputRangeList()
        {
            return new List<float>(new float[]{0.0002f, 0.0005f, 0.001f, 0.002f, 0.005f, 0.01f, 0.02f, 0.05f, 0.1f});
        }

        /// <summary>
        /// Replacing the list re-selects InputRange from the stored state before announcing the new
        /// list, so bindings see a value chosen against the list now in force.
        /// </summary>
        public virtual List<float> InputRangeList
        {
            get { return inputRangeList; }
            set
            {
                inputRangeList = value;
                if (channelState != null)
                    InputRange = SelectInputRange(channelState.InputRange);
                OnPropertyChanged("InputRangeList");
            }
        }

        /// <summary>
        /// Derived classes can override this mapping. The base passes the raw value and
        /// InputRangeList to WPFSetupControl.RoundByList.
        /// </summary>
        protected virtual float SelectInputRange(float inputRangeValue)
        {
            return WPFSetupControl.RoundByList(inputRangeValue, InputRangeList);
        }

        public static List<float> GetDefaultHFFList()
        {
            return new List<float>(new float[] { 0.05f, 0.1f, 0.2f, 0.3f, 0.5f, 1, 2, 3, 5, 10, 20, 30, 50, 100, 200, 300, 500, 1000, 2000, 3000, 5000 });
        }

        public virtual List<float> HFFList
        {
            get { return hffList; }
            set
            {
                hffList = value;
                // Same order as InputRangeList: HFF is re-selected from the state's FilterLo
                // before HFFList is announced.
                if (channelState != null)
                    HFF = SelectHFF(channelState.FilterLo);
                OnPropertyChanged("HFFList");
            }
        }

        public virtual float? HFF
        {
            get { return hff; }
            set
            {
                if (hff != value)
                {
                    hff = value;
                    OnPropertyChanged("HFF");
                }
            }
        }

        protected virtual float SelectHFF(float hffValue)
        {
            return WPFSetupControl.RoundByList(hffValue, HFFList);
        }

        public static List<float> GetDefaultLFFList()
        {
            return new List<float>(new float[] { 10, 20, 30, 35, 50, 75, 100, 150, 200, 300, 500, 1000, 2000, 3000, 5000, 10000 });
        }

        public virtual List<float> LFFList
        {
            get { return lffList; }
            set
            {
                lffList = value;
                if (channelState != null)
                    LFF = SelectLFF(channelState.FilterHi);
                OnPropertyChanged("LFFList");
            }
        }

        public float? LFF
        {
            get { return lff; }
            set
            {
                if (lff != value)
                {
                    lff = value;
                    OnPropertyChanged("LFF");
                }
            }
        }

        protected virtual float SelectLFF(float lffValue)
        {
            return WPFSetupControl.RoundByList(lffValue, LFFList);
        }

        public bool? Rejector
        {
            get { return rejector; }
            set
            {
                if (rejector != value)
                {
                    rejector = value;
                    OnPropertyChanged("Rejector");
                }
            }
        }

        public RejectorFilterType? RejectorType
        {
            get { return rejectorType; }
            set
            {
                if (rejectorType != value)
                {
                    rejectorType = value;
                    // Unknown is never kept. Setting it while Recursive is stored enters this
                    // branch because the values differ, stores Recursive again and still raises
                    // RejectorType.
                    if (rejectorType == RejectorFilterType.Unknown)
                        rejectorType = RejectorFilterType.Recursive;
                    OnPropertyChanged("RejectorType");
                }
            }
        }

        /// <summary>
        /// Reads and writes straight through to HiRejector.Enabled, so it follows whichever
        /// descriptor HiRejector currently holds.
        /// </summary>
        public bool? HiRejectorEnabled
        {
            get { return HiRejector.Enabled; }
            set
            {
                if (HiRejector.Enabled != value)
                {
                    HiRejector.Enabled = value;
                    OnPropertyChanged("HiRejectorEnabled");
                }
            }
        }

        public NullableHightHarmonicsRejectorDescriptor HiRejector
        {
            get { return hiRejector; }
            set
            {
                if (hiRejector != value)
                {
                    hiRejector = value;
                    OnPropertyChanged("HiRejector");
                }
            }
        }


        public static List<float> GetDefaultSampleFreqList()
        {
            return new List<float>(new float[] { 200, 500, 1000, 2000, 5000, 10000, 20000, 40000 });
        }

        public virtual List<float> SampleFreqList
        {
            get { return sampleFreqList; }
            set
            {
                sampleFreqList = value;
                if (channelState != null)
                    SampleFreq = SelectSampleFreq(channelState.SampleFrequency);
                OnPropertyChanged("SampleFreqList");
            }
        }

        public virtual float SampleFreq
        {
            get { return sampleFreq; }
            set
            {
                if (sampleFreq != value)
                {
                    sampleFreq = value;
                    OnPropertyChanged("SampleFreq");
                }
            }
        }

        protected virtual float SelectSampleFreq(float sampleFreqValue)
        {
            return WPFSetupControl.RoundByList(sampleFreqValue, SampleFreqList);
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// With a state, all four values are re-selected against the current lists, and each setter
        /// raises only on change. Without a state, the option lists are re-announced so bindings
        /// read them again.
        /// </summary>
        public void UpdateListValues()
        {        
            if(channelState != null)
            {
                InputRange = SelectInputRange(channelState.InputRange);
                HFF = SelectHFF(channelState.FilterLo);
                LFF = SelectLFF(channelState.FilterHi);
                SampleFreq = SelectSampleFreq(channelState.SampleFrequency);
            }
            else
            {
                OnPropertyChanged("HFFList");
                OnPropertyChanged("LFFList");
                OnPropertyChanged("SampleFreqList");
            }
        }


        public void EditHiRejector()
        {
            // Both null and false skip the dialog, so the editor opens only for an explicitly
            // enabled rejector.
            if (HiRejectorEnabled == true)
            {
                HiRejectorEditorWPF hiRejectorEditorWindow = new HiRejectorEditorWPF(HiRejector);
                if (hiRejectorEditorWindow.ShowDialog() == true) 
                {
                    // Raised only when the dialog returns true. HiRejector keeps the same
                    // descriptor reference here, so this notification is what prompts bindings to
                    // read it again.
                    OnPropertyChanged("HiRejector");
                }
            }
        }

        #endregion Methods

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Checked first so that raising with no subscribers does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged
    }
}

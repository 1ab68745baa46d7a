/*
 * Backs a WPF dialog that edits eight nullable on/off flags of a
 * NullableHightHarmonicsRejectorDescriptor. When constructed with a descriptor, the window copies
 * its flags into its own bindable properties and binds to itself through DataContext; it writes
 * the flags back only when Button_Click runs. The tri-state AllEnabled property both sums up and
 * sets all eight flags, and a lock flag keeps its change notification to a single event during
 * bulk updates.
 */
using System.Windows;
using System.ComponentModel;
using MelraVex.WPFComponents.ScalableWindows;

namespace MelraVex.Devices
{
    /// <summary>
    /// Логика взаимодействия для HighRejectorEditorWPF.xaml
    /// </summary>
    public partial class HiRejectorEditorWPF : ScalableWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// The descriptor being edited; it is changed only in Button_Click, so closing the window
        /// any other way leaves it as it was.
        /// </summary>
        NullableHightHarmonicsRejectorDescriptor hiRejector;
        /// <summary>
        /// Loads the XAML only: no descriptor and no DataContext are set.
        /// </summary>
        public HiRejectorEditorWPF()
        {
            InitializeComponent();
        }
        public HiRejectorEditorWPF(NullableHightHarmonicsRejectorDescriptor hiRejector)
        {
            InitializeComponent();
            HiRejector = hiRejector;
            // Bindings in the XAML resolve against this window's own properties.
            this.DataContext = this;
            InitializeOwner(null);
        }
        
        public NullableHightHarmonicsRejectorDescriptor HiRejector
        {
            get { return hiRejector; }
            // Copies the eight flags with the lock set, so AllEnabled is raised once at the end
            // instead of once per changed flag. A null value leaves the current flags untouched.
            private set
            {
                hiRejector = value;
                if(hiRejector!=null)
                {
                    lockNotifyAllEnabledChanged = true;
                    Enabled100Hz120Hz = hiRejector.Enabled100Hz120Hz;
                    Enabled150Hz180Hz = hiRejector.Enabled150Hz180Hz;
                    Enabled200Hz240Hz = hiRejector.Enabled200Hz240Hz;
                    Enabled250Hz300Hz = hiRejector.Enabled250Hz300Hz;
                    Enabled300Hz360Hz = hiRejector.Enabled300Hz360Hz;
                    Enabled350Hz420Hz = hiRejector.Enabled350Hz420Hz;
                    Enabled400Hz480Hz = hiRejector.Enabled400Hz480Hz;
                    Enabled450Hz540Hz = hiRejector.Enabled450Hz540Hz;
                    lockNotifyAllEnabledChanged = false;
                    NotifyAllEnabledChanged();
                }
            }
        }

        /// <summary>
        /// True when DeviceConstants.NotchFilterFrequency exceeds 50, e.g. 60 gives true and 50
        /// gives false; it raises no change event.
        /// </summary>
        public bool Is60HzNotchFilterFrequency
        {
            get {return DeviceConstants.NotchFilterFrequency > 50f; }
        }

        /// <summary>
        /// While true, NotifyAllEnabledChanged does nothing; callers set it around bulk flag
        /// updates and then notify once.
        /// </summary>
        bool lockNotifyAllEnabledChanged=false;
        private void NotifyAllEnabledChanged()
        {
            if (lockNotifyAllEnabledChanged)
                return;
            OnPropertyChanged("AllEnabled");
        }

        public bool? AllEnabled
        {
            get 
            {
                // Returns the common value when all eight flags agree, otherwise null; seven true
                // and one false give null, and eight nulls also give null.
                bool? res = Enabled100Hz120Hz;
                if ((res != Enabled150Hz180Hz) || (res != Enabled200Hz240Hz) || (res != Enabled250Hz300Hz) || (res != Enabled300Hz360Hz) || (res != Enabled350Hz420Hz) || (res != Enabled400Hz480Hz) || (res != Enabled450Hz540Hz))
                    res = null;
                return res;
            }
            set 
            {
                // Each flag whose value changes still raises its own event, but AllEnabled is
                // raised once after all eight are set. Setting null sets every flag to null.
                lockNotifyAllEnabledChanged = true;
                Enabled100Hz120Hz = value;
                Enabled150Hz180Hz = value;
                Enabled200Hz240Hz = value;
                Enabled250Hz300Hz = value;
                Enabled300Hz360Hz = value;
                Enabled350Hz420Hz = value;
                Enabled400Hz480Hz = value;
                Enabled450Hz540Hz = value;
                lockNotifyAllEnabledChanged = false;
                NotifyAllEnabledChanged();
            }
        }

       bool? enabled100Hz120Hz;
        public bool? Enabled100Hz120Hz
        {
            get { return enabled100Hz120Hz; }
            set 
            {
                // The event is raised only on a real change; with lifted comparison, null versus
                // false counts as one. The seven setters below follow the same pattern.
                if (enabled100Hz120Hz != value)
                {
                    enabled100Hz120Hz = value;
                    OnPropertyChanged("Enabled100Hz120Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled150Hz180Hz;
        public bool? Enabled150Hz180Hz
        {
            get { return enabled150Hz180Hz; }
            set 
            {
                if (enabled150Hz180Hz != value)
                {
                    enabled150Hz180Hz = value;
                    OnPropertyChanged("Enabled150Hz180Hz");
                    NotifyAllEnabledChanged();
                }
          }
        }
    
        bool? enabled200Hz240Hz;
        public bool? Enabled200Hz240Hz
        {
            get { return enabled200Hz240Hz; }
            set 
            {
                if (enabled200Hz240Hz != value)
                {
                    enabled200Hz240Hz = value;
                    OnPropertyChanged("Enabled200Hz240Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled250Hz300Hz;
        public bool? Enabled250Hz300Hz
        {
            get { return enabled250Hz300Hz; }
            set 
            {
                if (enabled250Hz300Hz != value)
                {
                    enabled250Hz300Hz = value;
                    OnPropertyChanged("Enabled250Hz300Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled300Hz360Hz;
        public bool? Enabled300Hz360Hz
        {
            get { return enabled300Hz360Hz; }
            set 
            {
                if (enabled300Hz360Hz != value)
                {
                    enabled300Hz360Hz = value;
                    OnPropertyChanged("Enabled300Hz360Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled350Hz420Hz;
        public bool? Enabled350Hz420Hz
        {
            get { return enabled350Hz420Hz; }
            set 
            {
                if (enabled350Hz420Hz != value)
                {
                    enabled350Hz420Hz = value;
                    OnPropertyChanged("Enabled350Hz420Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled400Hz480Hz;
        public bool? Enabled400Hz480Hz
        {
            get { return enabled400Hz480Hz; }
            set 
            {
                if (enabled400Hz480Hz != value)
                {
                    enabled400Hz480Hz = value;
                    OnPropertyChanged("Enabled400Hz480Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }
    
        bool? enabled450Hz540Hz;
        public bool? Enabled450Hz540Hz
        {
            get { return enabled450Hz540Hz; }
            set 
            {
                if (enabled450Hz540Hz != value)
                {
                    enabled450Hz540Hz = value;
                    OnPropertyChanged("Enabled450Hz540Hz");
                    NotifyAllEnabledChanged();
                }
            }
        }

        
        /// <summary>
        /// Writes all eight flags back to the descriptor, then sets DialogResult, which closes a
        /// window opened with ShowDialog.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            hiRejector.Enabled100Hz120Hz = Enabled100Hz120Hz;
            hiRejector.Enabled150Hz180Hz = Enabled150Hz180Hz;
            hiRejector.Enabled200Hz240Hz = Enabled200Hz240Hz;
            hiRejector.Enabled250Hz300Hz = Enabled250Hz300Hz;
            hiRejector.Enabled300Hz360Hz = Enabled300Hz360Hz;
            hiRejector.Enabled350Hz420Hz = Enabled350Hz420Hz;
            hiRejector.Enabled400Hz480Hz = Enabled400Hz480Hz;
            hiRejector.Enabled450Hz540Hz = Enabled450Hz540Hz;

            this.DialogResult = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the delegate is skipped, so the event is read twice: once for the null check and
        /// once for the call.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
        }
    }
}

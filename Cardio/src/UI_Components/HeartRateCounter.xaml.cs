/*
 * Displays a maximum, minimum and current heart rate; each setter passes its property name to
 * OnPropertyChanged so bindings in the control's XAML refresh.
 */
using Cardio.View;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Interaction logic for HeartRateCounter.xaml
    /// </summary>
    public partial class HeartRateCounter : AUserControl
    {
        public HeartRateCounter()
        {
            InitializeComponent();
            // Making the control its own DataContext lets the XAML bind straight to MaxHeartBeat,
            // MinHeartBeat and CurHeartBeat.
            DataContext = this;
        }


        int _maxHeartBeat = 0;
        public int MaxHeartBeat
        {
            get { return _maxHeartBeat; }
            set { _maxHeartBeat = value; OnPropertyChanged("MaxHeartBeat"); }
        }

        int _minHeartBeat = 0;
        public int MinHeartBeat
        {
            get { return _minHeartBeat; }
            set { _minHeartBeat = value; OnPropertyChanged("MinHeartBeat"); }
        }

        int _curHeartBeat = 0;
        public int CurHeartBeat
        {
            get { return _curHeartBeat; }
            set { _curHeartBeat = value; OnPropertyChanged("CurHeartBeat"); }
        }
        
        
        /// <summary>
        /// Assigns the values in this order and raises one notification per value; nothing checks
        /// that min &lt;= cur &lt;= max.
        /// </summary>
        public void SetHeartBeats(int max, int min, int cur)
        {
            MaxHeartBeat = max;
            MinHeartBeat = min;
            CurHeartBeat = cur;
        }

        
    }
}

/*
 * WPF user control displaying a minutes:seconds reading, which callers update by calling SetTime.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Interaction logic for Timer.xaml
    /// </summary>
    public partial class Timer : UserControl
    {
        public Timer()
        {
            InitializeComponent();
        }

        public void SetTime(long min, long sec)
        {
            // Only seconds are zero-padded to two digits, so SetTime(3, 5) shows "3:05".
            Value.Content = string.Format("{0}:{1:D2}", min, sec);
        }
    }
}

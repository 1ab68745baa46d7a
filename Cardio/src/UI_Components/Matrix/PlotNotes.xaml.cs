using System.Windows.Controls;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for PlotNotes.xaml
    /// </summary>
    public partial class PlotNotes
    {
        /// <summary>
        /// Holds three PlotLabel rows; callers fill them through their own SetFields.
        /// </summary>
        public PlotNotes()
        {
            InitializeComponent();
        }
    }
}

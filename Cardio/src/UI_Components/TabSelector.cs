/*
 * Row of five tab labels. A click highlights the clicked label, moves the Point marker under it
 * and raises ItemClicked with its position: 0 for Cardio, 1 Scatter, 2 Chaos, 3 Rating and 4
 * Matrix. The constructor selects Cardio at start, before any caller can subscribe, so that first
 * selection raises no event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cardio.View;
using Cardio.ViewModel;

namespace Cardio.UI_Components
{
    public partial class TabSelector : AUserControl
    {
        public event UserControlHandler ItemClicked;

        public TabSelector()
        {
            InitializeComponent();
            Label_Clicked(this.Cardio, null);
        }

        private int GetIndex(Label item)
        {
            if (item == this.Cardio)
            {
                return 0;
            }

            if (item == Scatter)
            {
                return 1;
            }

            if (item == Chaos)
            {
                return 2;
            }

            if (item == Rating)
            {
                return 3;
            }

            if (item == this.Matrix)
            {
                return 4;
            }

            // Any other label gives -1, and Label_Clicked then raises no event.
            return -1;
        }

        private void ResetAllFonts()
        {
            foreach (var label in new[] { this.Cardio, Scatter, Chaos, Rating, this.Matrix })
            {
                // Resets every tab to the base look first, so only the clicked tab ends up
                // highlighted.
                label.Foreground = (Brush)Application.Current.FindResource("BlueColor");
                label.Style = (Style)Application.Current.FindResource("BaseFont");
            }
        }

        private void Label_Clicked(object sender, MouseButtonEventArgs e)
        {
            // A sender that is not a Label is ignored.
            if (!(sender is Label label))
            {
                return;
            }

            ResetAllFonts();
            // Copying the clicked label's margin and width lines the marker up under it.
            this.Point.Margin = label.Margin;
            this.Point.Width = label.Width;
            label.Foreground = (Brush)Application.Current.FindResource("MiddleBlueColor");
            label.Style = (Style)Application.Current.FindResource("BoldFont");

            var index = GetIndex(label);
            if (index >= 0)
            {
                ItemClicked?.Invoke(this, new UserControlHandlerArgs(index));
            }
        }
    }
}

/*
 * Places a numbered, coloured dot with a tooltip at a point given in percent of the pane, using
 * star-sized rows and columns around it.
 */
using System.Windows.Controls;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for MultiMatrixDot.xaml
    /// </summary>
    public partial class MultiMatrixDot
    {
        public MultiMatrixDot()
        {
            InitializeComponent();
        }

        public void Set(double x, double y, int colorCode, string message, int number)
        {
            Dot.Color = ColorHelper.MakeBrush(ColorHelper.GetColor(colorCode), false);
            Dot.ToolTip = message;

            // y counts up from the bottom, so x = 30, y = 80 gives columns 30:70 and rows 20:80,
            // putting the dot 30% across and 80% up.
            Pane.RowDefinitions[0] = new RowDefinition { Height = new System.Windows.GridLength(100.0 - y, System.Windows.GridUnitType.Star) };
            Pane.RowDefinitions[1] = new RowDefinition { Height = new System.Windows.GridLength(y, System.Windows.GridUnitType.Star) };

            Pane.ColumnDefinitions[0] = new ColumnDefinition { Width = new System.Windows.GridLength(x, System.Windows.GridUnitType.Star) };
            Pane.ColumnDefinitions[1] = new ColumnDefinition { Width = new System.Windows.GridLength(100.0 - x, System.Windows.GridUnitType.Star) };

            Dot.CounterLabel.Content = number.ToString();
        }
    }
}

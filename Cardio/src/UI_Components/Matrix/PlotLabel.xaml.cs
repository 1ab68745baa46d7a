/*
 * Fills a label with text, a coloured dot and an optional corner mark; the overloads differ only
 * in whether the dot colour comes as a ColorHelper colour code or a ready brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for PlotLabel.xaml
    /// </summary>
    public partial class PlotLabel
    {
        public PlotLabel()
        {
            InitializeComponent();
        }

        public void SetFields(string text, int colorCode, bool showCorner)
        {
            Message.Text = text;
            // Hidden rather than Collapsed keeps the corner's layout space, so labels line up
            // either way.
            Corner.Visibility = showCorner ? Visibility.Visible : Visibility.Hidden;
            var color = ColorHelper.GetColor(colorCode);
            Dot.Background = new SolidColorBrush(color);
        }

        public void SetFields(string text, System.Windows.Media.Brush brush, bool showCorner)
        {
            Message.Text = text;
            Corner.Visibility = showCorner ? Visibility.Visible : Visibility.Hidden;
            Dot.Background = brush;
        }
    }



}

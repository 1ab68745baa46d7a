/*
 * Legend entry showing a dash-prefixed caption beside a coloured dot, forwarding the mouse
 * entering and leaving it as ItemFocused and ItemUnfocused events.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for PlotLegend.xaml
    /// </summary>
    public partial class PlotLegend
    {
        public delegate void ElementFocusedHandler(object sender, MouseEventArgs args);
        public event ElementFocusedHandler ItemFocused;
        public event ElementFocusedHandler ItemUnfocused;

        public PlotLegend()
        {
            InitializeComponent();
        }

        public void SetFields(string text, System.Windows.Media.Color color)
        {
            Block.Text = "- " + text;
            Dot.Fill = new SolidColorBrush(color);
        }
        private void UIElement_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // The legend itself is passed as sender, not the inner element under the mouse, so
            // handlers can tell which entry fired; with no subscribers nothing happens.
            ItemFocused?.Invoke(this, e);
        }

        private void UIElement_OnMouseLeave(object sender, MouseEventArgs e)
        {
            ItemUnfocused?.Invoke(this, e);
        }
    }
}

/*
 * Lays out bars with axis labels in the Pane grid, where a variant number (0, 1 or 2) passed to
 * BarsDefinition picks the fixed label sizes, font size, an extra row, a margin shift, the dot
 * colour and gradient backgrounds. Bar proportions come from the caller, and label text is set
 * separately through VerticalValues and HorizontalValues. The two fields let BarsDefinition run
 * repeatedly without stacking rows or compounding the margin shift.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for MatrixBars.xaml
    /// </summary>
    public partial class MatrixBars
    {
        /// <summary>
        /// Set by the first variant-1 call; once non-null no further row is added.
        /// </summary>
        private RowDefinition _additionalRow;
        /// <summary>
        /// Pane's margin before the first variant-2 call, so every shift is measured from it.
        /// </summary>
        private System.Windows.Thickness? _baseMargin;

        public MatrixBars()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One brush goes to both the dot and the dotted line so they match.
        /// </summary>
        private SolidColorBrush DotColor
        {
            set
            {
                Dot.Color = value;
                DottedLine.Stroke = value;
            }
        }

        public void VerticalValues(string val1, string val2)
        {
            Ver1.Content = val1;
            Ver2.Content = val2;
        }

        public void HorizontalValues(string val)
        {
            Hor2.Content = val;
        }

        /// <summary>
        /// Rows fill bottom-up: row3 sizes the top row and row1 the third, so row1 is the lowest
        /// band. Columns 2 and 3 split the free width in column1:column2 ratio.
        /// </summary>
        public void BarsDefinition(double row1, double row2, double row3, double column1, double column2, int number = 0)
        {
            Pane.RowDefinitions[0] = new RowDefinition { Height = new System.Windows.GridLength(row3, System.Windows.GridUnitType.Star) };
            Pane.RowDefinitions[1] = new RowDefinition { Height = new System.Windows.GridLength(row2, System.Windows.GridUnitType.Star) };
            Pane.RowDefinitions[2] = new RowDefinition { Height = new System.Windows.GridLength(row1, System.Windows.GridUnitType.Star) };

            // Variant 2 gets a 60-pixel label row, the others 40; only variant 0 keeps the next
            // label row at 40 rather than 20.
            var firstLabelVerticalSize = (number == 2) ? 60 : 40;

            Pane.RowDefinitions[3] = new RowDefinition { Height = new System.Windows.GridLength(firstLabelVerticalSize) };

            var thirdLabelVerticalSize = (number == 0) ? 40 : 20;

            Pane.RowDefinitions[4] = new RowDefinition { Height = new System.Windows.GridLength(thirdLabelVerticalSize)};

            // The first call with number 1 adds another row; later calls reuse it and the other
            // variants never remove it.
            if (number == 1 && _additionalRow == null)
            {
                var additional = new RowDefinition
                {
                    Height = new System.Windows.GridLength(20)
                };

                _additionalRow = additional;
                Pane.RowDefinitions.Add(additional);
            }

            // Variant 0 keeps a 40-pixel first column; variant 1 widens the second to 60.
            var firstColVerticalSize = (number == 0) ? 40 : 20;
            Pane.ColumnDefinitions[0] = new ColumnDefinition { Width = new System.Windows.GridLength(firstColVerticalSize) };
            var secondSecondColSize = (number == 1) ? 60 : 40;
            Pane.ColumnDefinitions[1] = new ColumnDefinition { Width = new System.Windows.GridLength(secondSecondColSize) };

            Pane.ColumnDefinitions[2] = new ColumnDefinition { Width = new System.Windows.GridLength(column1, System.Windows.GridUnitType.Star) };
            Pane.ColumnDefinitions[3] = new ColumnDefinition { Width = new System.Windows.GridLength(column2, System.Windows.GridUnitType.Star) };

            // With number 2 the margin is shifted 20 to the right of its original value; the other
            // sides are kept.
            if (number == 2)
            {
                if (_baseMargin == null) _baseMargin = Pane.Margin;
                var margin = _baseMargin.Value;
                Pane.Margin = new System.Windows.Thickness(margin.Left + 20, margin.Top, margin.Right, margin.Bottom);
                DotColor = new SolidColorBrush(SecondColor);
            }

            // Variants 1 and 2 set font size 10; a later variant-0 call leaves that size
            // unchanged.
            if (number != 0)
            {
                Hor2.FontSize = 10;
                Ver1.FontSize = 10;
                Ver2.FontSize = 10;
            }

            // Only variant 2 asks ColorHelper for gradient backgrounds.
            var gradient = number == 2;
            Hor2.Background = ColorHelper.MakeBrush(ColorHor2, gradient);
            Ver1.Background = ColorHelper.MakeBrush(ColorVer1, gradient);
            Ver2.Background = ColorHelper.MakeBrush(ColorVer2, gradient);
        }

        private static System.Windows.Media.Color SecondColor => ColorHelper.GetColor(0xFF7070);

        private static System.Windows.Media.Color ColorVer1 => ColorHelper.GetColor(0xF4B183);
        private static System.Windows.Media.Color ColorVer2 => ColorHelper.GetColor(0xE6708F);
        private static System.Windows.Media.Color ColorHor1 => ColorHelper.GetColor(0x000000);
        private static System.Windows.Media.Color ColorHor2 => ColorHelper.GetColor(0x70C0);

    }
}

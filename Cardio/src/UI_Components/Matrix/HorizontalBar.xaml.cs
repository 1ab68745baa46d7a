/*
 * Draws a bar split into four coloured, labelled segments, laid out as star-sized columns of the
 * Panel grid. SetNormal shows a fixed reference split with range captions, and SetValues sizes the
 * segments from four supplied values. Each call rebuilds all four columns, captions and
 * backgrounds, so the last call wins.
 */
using System;
using System.Windows.Controls;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for HorizontalBar.xaml
    /// </summary>
    public partial class HorizontalBar
    {
        /// <summary>
        /// Smallest star width a visible segment gets, so a tiny value still leaves room for its
        /// caption.
        /// </summary>
        private const double MinUiValue = 5;

        public HorizontalBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Formats with up to two decimals and no trailing zeros, in the current culture: 12.345
        /// gives "12.35%" and 5 gives "5%".
        /// </summary>
        private string PercentView(double value)
        {
            return $"{value:0.##}%";
        }

        /// <summary>
        /// Star widths 42:45:12:8 are relative, so they need not sum to 100, and the captions are
        /// fixed text rather than derived from them.
        /// </summary>
        public void SetNormal()
        {
            Panel.ColumnDefinitions[0] = new ColumnDefinition { Width = new System.Windows.GridLength(42, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[1] = new ColumnDefinition { Width = new System.Windows.GridLength(45, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[2] = new ColumnDefinition { Width = new System.Windows.GridLength(12, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[3] = new ColumnDefinition { Width = new System.Windows.GridLength(8, System.Windows.GridUnitType.Star) };

            First.Content = "до 42%";
            Second.Content = "42-50%";
            Third.Content = "7-12%";
            Fourth.Content = "0-2,5%";

            First.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0x70C0), false);
            Second.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0x548235), false);
            Third.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0xF4B183), false);
            Fourth.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0xE6708F), false);
        }

        /// <summary>
        /// Anything below 0.01, negatives included, becomes 0 so the segment vanishes; otherwise
        /// the width is raised to at least MinUiValue, e.g. 0.005 gives 0, 2 gives 5 and 30 stays
        /// 30.
        /// </summary>
        private double CheckUiValue(double value)
        {
            if (value < 0.01)
                return 0;
            return Math.Max(MinUiValue, value);
        }

        public void SetValues(double v1, double v2, double v3, double v4, bool gradient)
        {
            double p1, p2, p3, p4;

            // With a zero sum each segment gets width 1, giving four equal quarters instead of
            // four zero-width columns.
            if (Math.Abs(v1 + v2 + v3 + v4) < double.Epsilon)
            {
                const double whole = 1;
                p1 = whole;
                p2 = whole;
                p3 = whole;
                p4 = whole;
            }
            else
            {
                p1 = CheckUiValue(v1);
                p2 = CheckUiValue(v2);
                p3 = CheckUiValue(v3);
                p4 = CheckUiValue(v4);
            }

            Panel.ColumnDefinitions[0] = new ColumnDefinition { Width = new System.Windows.GridLength(p1, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[1] = new ColumnDefinition { Width = new System.Windows.GridLength(p2, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[2] = new ColumnDefinition { Width = new System.Windows.GridLength(p3, System.Windows.GridUnitType.Star) };
            Panel.ColumnDefinitions[3] = new ColumnDefinition { Width = new System.Windows.GridLength(p4, System.Windows.GridUnitType.Star) };

            // Captions show the raw values, so a segment widened to 5 still reads its true
            // percentage.
            First.Content = PercentView(v1);
            Second.Content = PercentView(v2);
            Third.Content = PercentView(v3);
            Fourth.Content = PercentView(v4);

            First.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0x70C0), gradient);
            Second.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0x548235), gradient);
            Third.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0xF4B183), gradient);
            Fourth.Background = ColorHelper.MakeBrush(ColorHelper.GetColor(0xE6708F), gradient);

        }
    }
}

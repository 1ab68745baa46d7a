/*
 * Shows one or two rating profiles as ColoredRatingSeries, where a value's position decides its
 * color band, and sums each profile's bands onto a horizontal bar. AddPoints builds the series,
 * assigns a brush per index, accumulates four band totals and records the series in _firstRating
 * or _secondRating. SetAloneValue and SetValues run it on the UI thread and show the warning
 * instead of the chart when data is missing. SetLegend labels the bands and either names both
 * profiles or collapses the unused legend rows. Entering one profile's item dims the other
 * profile's label, bar and series.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cardio.UI_Components.LiveChart;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;

namespace Cardio.UI_Components
{
    public partial class PlotRatio : View.AUserControl
    {
        public PlotRatio()
        {
            InitializeComponent();
            StartUp();
        }

        /// <summary>
        /// Exclusive upper index bounds of the color bands: indices 0-2 are blue, 3-5 green, 6-7
        /// rose and 8-14 magenta, and later indices get no brush.
        /// </summary>
        private const int BlueIndex = 3;
        private const int GreenIndex = 6;
        private const int RoseIndex = 8;
        private const int MagentaIndex = 15;

        /// <summary>
        /// Band colors as hex values passed to ColorHelper.GetColor.
        /// </summary>
        private const int BlueRatingColor = 0x0070C0;
        private const int GreenRatingColor = 0x548235;
        private const int RoseRatingColor = 0xF4B183;
        private const int MagentaRatingColor = 0xE6708F;

        private void StartUp()
        {
            Charting.For<Point>(Mappers.Xy<Point>()
                .X(model => model.X)
                .Y(model => model.Y));

            SeriesCollection = new SeriesCollection();

            // X labels are shifted by one, so index 0 reads as 1; Y values show up to two decimals
            // with a percent sign, e.g. 12.5 as "12.5%".
            MapAxisX.LabelFormatter = value => $"{value + 1}";
            MapAxisY.LabelFormatter = value => $"{value:0.##}%";
            EmptyFormatter = value => "";

            // The chart stays hidden behind the warning until a setter adds data.
            ShowWarning(true);
            DataContext = this;
        }

        public Func<Double, String> EmptyFormatter { get; set; }
        public SeriesCollection SeriesCollection { get; set; }


        /// <summary>
        /// Appends an invisible series, turns animations off and forces an update without
        /// restarting the view.
        /// </summary>
        public void LockForRender()
        {
            AddFakeChart();
            Panel.DisableAnimations = true;
            Panel.Update(false, true);
        }

        /// <summary>
        /// A series with a single zero value, transparent text, zero width and zero opacity, so it
        /// adds nothing visible to the plot.
        /// </summary>
        private void AddFakeChart()
        {
            var fakeSeries = new StackedColumnSeries
            {
                PointGeometry = null,
                DataLabels = true,
                LabelsPosition = BarLabelPosition.Top,
                FontSize = 12,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(Colors.Transparent),
                Width = 0,
                MaxColumnWidth = 0,
                Values = new ChartValues<Double> {0,}
            };

            fakeSeries.Opacity = 0;
            Panel.Series.Add(fakeSeries);
        }

        private void SetLegend(bool isAlone, String first, String second)
        {
            // SetLegend is called from inside the setters' own Dispatcher.Invoke; Invoke on the
            // owning thread runs the delegate directly.
            Dispatcher.Invoke(() =>
            {
                Info.First.SetFields("Уровень дисбаланса регуляции", BlueRatingColor, !isAlone);
                Info.Second.SetFields("Уровень вегетативного баланса", GreenRatingColor, !isAlone);
                // The third band spans two colors, so MixedBrush splits its swatch into rose and
                // magenta halves.
                Info.Third.SetFields("Уровень напряжения регуляторных систем",
                    MixedBrush(RoseRatingColor, MagentaRatingColor), !isAlone);

                // A single profile needs no per-profile names, so rows 0, 2 and 3 of Legend
                // collapse to zero height.
                if (isAlone)
                {
                    Legend.RowDefinitions[0] = new RowDefinition {
                        Height = new GridLength(0)
                    };
                    Legend.RowDefinitions[2] = new RowDefinition {
                        Height = new GridLength(0)
                    };
                    Legend.RowDefinitions[3] = new RowDefinition {
                        Height = new GridLength(0)
                    };
                }
                else
                {
                    FirstLabel.Text = first;
                    SecondLabel.Text = second;
                }
            });
        }

        public void SetAloneValue(System.Collections.Generic.IEnumerable<double> points)
        {
            Dispatcher.Invoke(() =>
            {
                SetLegend(true, null, null);

                // Number 0 marks the single-profile case, with larger label font and the first
                // series and bar slots.
                var done = AddPoints(points, 0);
                ShowWarning(!done);
            });
        }

        public void SetValues(System.Collections.Generic.IEnumerable<double> pointsBase,
            System.Collections.Generic.IEnumerable<double> pointsSecond, String first, String second)
        {
            Dispatcher.Invoke(() =>
            {
                SetLegend(false, first, second);

                // If the base set is empty, && skips the second set; any series already added
                // stays in SeriesCollection while the warning hides the pane.
                var done = AddPoints(pointsBase, 1);
                done = done && AddPoints(pointsSecond, 2);

                ShowWarning(!done);
            });
        }

        private void ShowWarning(Boolean show)
        {
            if (show)
            {
                Pane.Visibility = Visibility.Hidden;
                Warning.Visibility = Visibility.Visible;
            }
            else
            {
                Pane.Visibility = Visibility.Visible;
                Warning.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Both stops sit at offset 0.5, so the horizontal gradient is a hard edge: the left half
        /// is color1 and the right half is color2.
        /// </summary>
        private GradientBrush MixedBrush(Int32 color1, Int32 color2) =>
            new LinearGradientBrush
            {
                StartPoint = new System.Windows.Point(0, 0),
                EndPoint = new System.Windows.Point(1, 0),
                GradientStops = new GradientStopCollection(new[]
                {
                    new GradientStop(ColorHelper.GetColor(color1), 0.5),
                    new GradientStop(ColorHelper.GetColor(color2), 0.5)
                })
            };

        /// <summary>
        /// Set by AddPoints and read by the hover helpers, which act only when two series exist.
        /// </summary>
        private ColoredRatingSeries _firstRating;
        private ColoredRatingSeries _secondRating;

        /// <summary>
        /// Returns false and adds nothing when points is null or empty. Number 2 selects the second
        /// slots and passes true to MakeBrush and the bar; 0 and 1 use the first slots, with 0
        /// enlarging the labels.
        /// </summary>
        private Boolean AddPoints(System.Collections.Generic.IEnumerable<Double> points, Int32 number)
        {
            var second = number == 2;
            var data = points?.ToArray();
            if (data == null || !data.Any()) return false;

            var firstLevel = 0.0;
            var secondLevel = 0.0;
            var roseLevel = 0.0;
            var magentaLevel = 0.0;

            var stairSeries = new ColoredRatingSeries
            {
                PointGeometry = null,
                DataLabels = true,
                LabelsPosition = BarLabelPosition.Top,
                FontSize = number == 0 ? 18 : 12,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ColorHelper.GetColor(0)),
                Values = new ChartValues<Double>(data)
            };

            // Each index gets its band's brush and adds its value to that band's sum. E.g. with
            // ten values, 0-2 go to firstLevel, 3-5 to secondLevel, 6-7 to roseLevel and 8-9 to
            // magentaLevel.
            for (var i = 0; i < data.Length; i++)
            {
                Brush brush = null;

                switch (i)
                {
                    case var _ when i < BlueIndex:
                        brush = ColorHelper.MakeBrush(ColorHelper.GetColor(BlueRatingColor), second);
                        firstLevel += data[i];
                        break;
                    case var _ when i < GreenIndex:
                        brush = ColorHelper.MakeBrush(ColorHelper.GetColor(GreenRatingColor), second);
                        secondLevel += data[i];
                        break;
                    case var _ when i < RoseIndex:
                        brush = ColorHelper.MakeBrush(ColorHelper.GetColor(RoseRatingColor), second);
                        roseLevel += data[i];
                        break;
                    case var _ when i < MagentaIndex:
                        brush = ColorHelper.MakeBrush(ColorHelper.GetColor(MagentaRatingColor), second);
                        magentaLevel += data[i];
                        break;
                }

                // Indices 15 and above store a null brush, which SetSeriesOpacity skips.
                stairSeries.Brushes.Add(i, brush);
            }

            // The series is kept so the hover handlers can dim it later, and its band totals go to
            // FirstBar or SecondBar.
            SeriesCollection.Add(stairSeries);
            if (second)
                _secondRating = stairSeries;
            else
                _firstRating = stairSeries;

            (second ? SecondBar : FirstBar).SetValues(firstLevel, secondLevel, roseLevel, magentaLevel, second);
            return true;
        }

        // Events
        private void First_OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Entering the first item dims everything belonging to the second profile.
            Hide(SecondLabel, SecondBar, _secondRating);
        }

        private void Second_OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Hide(FirstLabel, FirstBar, _firstRating);
        }

        private void Item_OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            UnhideAll();
        }

        private void Hide(TextBlock block, Matrix.HorizontalBar bar, ColoredRatingSeries ratingSeries)
        {
            // Hovering has no effect with fewer than two series, as in the single-profile view.
            if (SeriesCollection.Count < 2) return;

            block.Opacity = 0.2;
            bar.Opacity = 0.2;

            SetSeriesOpacity(ratingSeries, 0.2);
        }

        private void SetSeriesOpacity(ColoredRatingSeries ratingSeries, Double value)
        {
            // Changes opacity on the existing brushes and the label foreground, so the colors and
            // data labels fade together.
            foreach (var brush in ratingSeries.Brushes)
                if (brush.Value != null)
                    brush.Value.Opacity = value;

            ratingSeries.Foreground.Opacity = value;
        }

        private void UnhideAll()
        {
            // The same guard as Hide, so the single-profile view is never touched. Otherwise it
            // restores both labels, bars and series.
            if (SeriesCollection.Count < 2) return;

            FirstLabel.Opacity = 1;
            SecondLabel.Opacity = 1;

            FirstBar.Opacity = 1;
            SecondBar.Opacity = 1;

            SetSeriesOpacity(_firstRating, 1);
            SetSeriesOpacity(_secondRating, 1);
        }
    }
}

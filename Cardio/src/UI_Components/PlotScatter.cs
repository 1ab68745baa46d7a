/*
 * Scatter chart control that draws one or two point sets as cross markers over five reference
 * lines from the origin, with slopes 0.8 to 1.2. SetAloneValue and SetValues build the series on
 * the UI thread through Dispatcher.Invoke. Each Points call widens the shared _maxPoint, which is
 * the data's maximum plus 10%. SupportLines then reads _maxPoint to size the reference lines and
 * the axis maxima, so Points must run first. Axis_OnRangeChanged keeps panning and zooming inside
 * [0, _maxPoint] and never lets a span shrink below one fifth of that extent. Hovering a legend
 * label dims the other series and its label; leaving the label restores both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cardio.UI_Components.Matrix;
using Cardio.View;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Events;
using LiveCharts.Wpf;

namespace Cardio.UI_Components
{
    public partial class PlotScatter : AUserControl
    {
        private ScatterSeries _firstLine;
        private ScatterSeries _secondLine;
        /// <summary>
        /// Starts at double.MinValue in both coordinates, meaning "no data yet", and only grows
        /// while series are built.
        /// </summary>
        private Point _maxPoint;

        public PlotScatter()
        {
            InitializeComponent();
            StartUp();
        }

        private void StartUp()
        {
            Charting.For<Point>(Mappers.Xy<Point>().X(model => model.X).Y(model => model.Y), SeriesOrientation.All);
            DateTimeFormatter = value => string.Format("{0:#0.0}", value);
            SeriesCollection = new SeriesCollection();
            _maxPoint = new Point(double.MinValue, double.MinValue);
            DataContext = this;

            Label1.ItemFocused += Label1OnItemFocused;
            Label2.ItemFocused += Label2OnItemFocused;
            Label1.ItemUnfocused += LabelOnItemUnfocused;
            Label2.ItemUnfocused += LabelOnItemUnfocused;
        }

        private void LabelOnItemUnfocused(object sender, MouseEventArgs args)
        {
            UnhideAll();
        }

        private void Label1OnItemFocused(object sender, MouseEventArgs args)
        {
            // Hovering the first label fades the second series and its label to 20% opacity.
            HideBar(_secondLine, Label2);
        }

        private void Label2OnItemFocused(object sender, MouseEventArgs args)
        {
            HideBar(_firstLine, Label1);
        }

        private void HideBar(ScatterSeries line, PlotLegend label)
        {
            // Sets the opacity of the series' stroke brush, which also draws its cross markers.
            line.Stroke.Opacity = 0.2;
            label.Opacity = 0.2;
        }

        private void UnhideAll()
        {
            _firstLine.Stroke.Opacity = 1d;
            _secondLine.Stroke.Opacity = 1d;
            Label1.Opacity = 1d;
            Label2.Opacity = 1d;
        }

        public System.Func<double, string> DateTimeFormatter { get; set; }

        public SeriesCollection SeriesCollection { get; set; }

        private static Color BaseColor => ColorHelper.GetColor(12718);

        private static Color MinorColor => ColorHelper.GetColor(506436);

        public void SetAloneValue(List<Point> data)
        {
            Dispatcher.Invoke(() =>
            {
                _firstLine = Points(data, BaseColor);
                SeriesCollection.Add(_firstLine);
                // Collapses the second row of Pane to zero height when only one series is shown.
                // SetValues leaves the row as it is and fills the legend instead.
                Pane.RowDefinitions[1] = new System.Windows.Controls.RowDefinition { Height = new GridLength(0d) };
                SupportLines();
                // Runs the clamp once after the axes are set, inside the dispatcher call.
                Axis_OnRangeChanged(null);
            });
        }

        public void SetValues(List<Point> data1, List<Point> data2, string title1, string title2)
        {
            Dispatcher.Invoke(() =>
            {
                _firstLine = Points(data1, BaseColor);
                _secondLine = Points(data2, MinorColor);
                SeriesCollection.Add(_firstLine);
                SeriesCollection.Add(_secondLine);
                // The two-series path fills both legend labels. Unlike SetAloneValue, it does not
                // run the axis clamp right away.
                SetLegend(title1, title2);
                SupportLines();
            });
        }

        private ScatterSeries Points(List<Point> points, Color color)
        {
            var series = new ScatterSeries
            {
                PointGeometry = DefaultGeometries.Cross,
                StrokeThickness = 1d,
                Stroke = new SolidColorBrush(color),
                MaxPointShapeDiameter = 10d,
                MinPointShapeDiameter = 5d,
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>()
            };

            // A null or empty list gives an empty series and leaves _maxPoint untouched.
            var array = points?.ToArray();
            if (array == null || !array.Any())
            {
                return series;
            }

            // Widens the shared limits before the points are added, so SupportLines sees every
            // series built so far.
            UpdateLimits(array, 0.1);
            series.Values.AddRange(array);
            return series;
        }

        private void UpdateLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null)
            {
                return;
            }

            // Each maximum gets a margin of percent of itself. With a maximum X of 50 and Y of 40,
            // the limits become 55 and 44.
            var maxX = data.Select(p => p.X).Max();
            var maxY = data.Select(p => p.Y).Max();
            var marginX = maxX * percent;
            var marginY = maxY * percent;
            maxX += marginX;
            maxY += marginY;

            // Keeps the larger value across calls, so with two series the limits cover whichever
            // data reaches further.
            if (_maxPoint.X < maxX)
            {
                _maxPoint.X = maxX;
            }

            if (_maxPoint.Y < maxY)
            {
                _maxPoint.Y = maxY;
            }
        }

        private void SetLegend(string title1, string title2)
        {
            Label1.SetFields(title1, BaseColor);
            Label2.SetFields(title2, MinorColor);
        }

        private void SupportLines()
        {
            // If no series added data, the limits fall back to the origin, so the reference lines
            // and both axes collapse to 0.
            if (_maxPoint.X == double.MinValue || _maxPoint.Y == double.MinValue)
            {
                _maxPoint = new Point(0d, 0d);
            }

            // Each triple is one segment from the origin to (maxX, maxX × k), followed by a NaN
            // point separating it from the next. With maxX 55 the segments end at Y 55, 49.5, 44,
            // 60.5 and 66; the Y axis maximum can cut the steeper ones off.
            var lines = new List<Point>
            {
                new Point(0d, 0d), new Point(_maxPoint.X, _maxPoint.X), new Point(double.NaN, double.NaN),
                new Point(0d, 0d), new Point(_maxPoint.X, _maxPoint.X * 0.9), new Point(double.NaN, double.NaN),
                new Point(0d, 0d), new Point(_maxPoint.X, _maxPoint.X * 0.8), new Point(double.NaN, double.NaN),
                new Point(0d, 0d), new Point(_maxPoint.X, _maxPoint.X * 1.1), new Point(double.NaN, double.NaN),
                new Point(0d, 0d), new Point(_maxPoint.X, _maxPoint.X * 1.2), new Point(double.NaN, double.NaN)
            };

            var series = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0d,
                StrokeThickness = 0.7,
                Stroke = (Brush)Application.Current.Resources["LightBlueColor"],
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>()
            };
            series.Values.AddRange(lines);
            SeriesCollection.Add(series);

            // Opens the view on the full extent, from 0 to the padded maxima.
            Panel.AxisX[0].MaxValue = _maxPoint.X;
            Panel.AxisX[0].MinValue = 0d;
            Panel.AxisY[0].MaxValue = _maxPoint.Y;
            Panel.AxisY[0].MinValue = 0d;
        }

        /// <summary>
        /// Runs on axis range changes and once, with null arguments, after SetAloneValue; the
        /// arguments are not read.
        /// </summary>
        private void Axis_OnRangeChanged(RangeChangedEventArgs eventargs)
        {
            var axisX = Panel.AxisX[0];
            var axisY = Panel.AxisY[0];

            // Clamps each axis to [0, _maxPoint] so the view cannot pan past the data area.
            if (axisX.MaxValue > _maxPoint.X)
            {
                axisX.MaxValue = _maxPoint.X;
            }

            if (axisX.MinValue < 0d)
            {
                axisX.MinValue = 0d;
            }

            if (axisY.MaxValue > _maxPoint.Y)
            {
                axisY.MaxValue = _maxPoint.Y;
            }

            if (axisY.MinValue < 0d)
            {
                axisY.MinValue = 0d;
            }

            // Limits zoom to five times the full extent. With _maxPoint.X 55 the minimum X span is
            // 11, so a zoom to 20..25 becomes 17..28 around the same centre 22.5.
            const double zoomLimit = 5d;
            var minRangeX = System.Math.Abs(_maxPoint.X - 0d) / zoomLimit;
            var minRangeY = System.Math.Abs(_maxPoint.Y - 0d) / zoomLimit;

            if (System.Math.Abs(axisX.MaxValue - axisX.MinValue) < minRangeX)
            {
                var centerX = (axisX.MaxValue + axisX.MinValue) / 2d;
                axisX.MinValue = centerX - minRangeX / 2d;
                axisX.MaxValue = centerX + minRangeX / 2d;
            }

            if (System.Math.Abs(axisY.MaxValue - axisY.MinValue) < minRangeY)
            {
                var centerY = (axisY.MaxValue + axisY.MinValue) / 2d;
                axisY.MinValue = centerY - minRangeY / 2d;
                axisY.MaxValue = centerY + minRangeY / 2d;
            }

            // Redraws the chart so the adjusted limits take effect.
            Panel.Update(false, false);
        }

        /// <summary>
        /// Detaches the four label handlers attached in StartUp before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            Label1.ItemFocused -= Label1OnItemFocused;
            Label2.ItemFocused -= Label2OnItemFocused;
            Label1.ItemUnfocused -= LabelOnItemUnfocused;
            Label2.ItemUnfocused -= LabelOnItemUnfocused;
            base.Dispose();
        }
    }
}

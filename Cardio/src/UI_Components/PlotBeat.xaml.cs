/*
 * Draws one or two point series as straight, unsmoothed lines on a LiveCharts chart and keeps a
 * running bounding box of all plotted data, padded vertically by a tenth of each series' Y span.
 * The range-changed handler clamps the visible window to that box and widens any window narrower
 * than a fifth of the data extent. Hovering a legend entry dims the other series and its legend,
 * and leaving the entry restores full opacity. Series are added through the dispatcher, so callers
 * need not be on the UI thread. Handlers subscribed in StartUp are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Events;
using LiveCharts.Helpers;
using LiveCharts.Wpf;
using LiveCharts.Wpf.Charts.Base;
using Cardio.UI_Components.Matrix;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Логика взаимодействия для PlotBeat.xaml
    /// </summary>
    public partial class PlotBeat
    {
        /// <summary>
        /// Null until SetAloneValue or SetValues runs, which is why UnhideAll checks both fields
        /// before touching their strokes.
        /// </summary>
        private LineSeries _firstLine;
        private LineSeries _secondLine;

        public PlotBeat()
        {
            InitializeComponent();
            StartUp();
        }

        public void LockForRender()
        {
            Panel.Zoom = ZoomingOptions.None;
            Panel.DisableAnimations = true;
            // Turns off zooming and animations, then refreshes the chart so it stays fixed in its
            // current view.
            Panel.Update(false, true);
        }

        private void StartUp()
        {
            // Registers a LiveCharts-wide mapping so every ChartValues<Point> plots Point.X
            // against Point.Y.
            Charting.For<Point>(Mappers.Xy<Point>()
                .X(model => model.X)
                .Y(model => model.Y));

            MapAxisX.LabelFormatter = value =>
                $"{value}";
            MapAxisY.LabelFormatter = value =>
                $"{value:#0.0}";

            SeriesCollection = new SeriesCollection();
            // The limits start at opposite extremes so the first UpdateLimits call replaces all
            // four values.
            _minPoint = new Point(double.MaxValue, double.MaxValue);
            _maxPoint = new Point(double.MinValue, double.MinValue);

            // Lets bindings on this control resolve SeriesCollection.
            DataContext = this;

            Label1.ItemFocused += Label1OnItemFocused;
            Label2.ItemFocused += Label2OnItemFocused;

            Label1.ItemUnfocused += LabelOnItemUnfocused;
            Label2.ItemUnfocused += LabelOnItemUnfocused;
        }

        private void LabelOnItemUnfocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            UnhideAll();
        }

        /// <summary>
        /// Focusing the first legend entry dims the second series and its legend, leaving the first
        /// at full opacity.
        /// </summary>
        private void Label1OnItemFocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            HideBar(_secondLine, Label2);
        }

        private void Label2OnItemFocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            HideBar(_firstLine, Label1);
        }

        private void HideBar(LineSeries line, PlotLegend label)
        {
            line.Stroke.Opacity = 0.2;
            label.Opacity = 0.2;
        }

        private void UnhideAll()
        {
            if (_firstLine != null)
                _firstLine.Stroke.Opacity = 1;
            if (_secondLine != null)
                _secondLine.Stroke.Opacity = 1;
            Label1.Opacity = 1;
            Label2.Opacity = 1;
        }


        public SeriesCollection SeriesCollection { get; set; }

        private static Color BaseColor => ColorHelper.GetColor(0x0031AE);
        private static Color MinorColor => ColorHelper.GetColor(0x07BA44);

        /// <summary>
        /// Plots a single series without setting a legend, and collapses the pane's row at index 1
        /// to zero height.
        /// </summary>
        public void SetAloneValue(List<Point> data)
        {
            Dispatcher.Invoke(() =>
            {
                _firstLine = Points(data, BaseColor);
                SeriesCollection.Add(_firstLine);

                this.Pane.RowDefinitions[1] = new System.Windows.Controls.RowDefinition() {Height = new System.Windows.GridLength(0)};
            });
        }

        public void SetValues(List<Point> data1, List<Point> data2, string title1, string title2)
        {
            Dispatcher.Invoke(() =>
            {
                // New series are appended to the existing ones, so earlier series stay on the
                // chart and the limits only grow across calls.
                _firstLine = Points(data1, BaseColor);
                _secondLine = Points(data2, MinorColor);
                SeriesCollection.Add(_firstLine);
                SeriesCollection.Add(_secondLine);
                SetLegend(title1, title2);
            });
        }

        private void SetLegend(string title1, string title2)
        {
            Label1.SetFields(title1, BaseColor);
            Label2.SetFields(title2, MinorColor);
        }

        private LineSeries Points(IEnumerable<Point> points, Color color)
        {
            // Each series is drawn without point markers, smoothing or fill, in the given colour.
            var line = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(color),
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>()
            };
            // Materialising the input lets UpdateLimits enumerate it four times without re-running
            // a lazy source. Null or empty input returns an empty series and leaves the limits
            // unchanged.
            var pointsArr = points?.ToArray();
            if (pointsArr == null || !pointsArr.Any())
                return line;
            UpdateLimits(pointsArr);
            line.Values.AddRange(pointsArr);
            return line;
        }

        private Point _minPoint;

        private Point _maxPoint;

        private void UpdateLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null) return;
            var maxX = data.Select(p => p.X).Max();
            var maxY = data.Select(p => p.Y).Max();
            var minX = data.Select(p => p.X).Min();
            var minY = data.Select(p => p.Y).Min();
            // Only Y is padded. For example, Y values from 2 to 6 give a range of 0.4, so the Y
            // limits become 1.6 to 6.4, while X keeps its exact min and max.
            var range = Math.Abs(maxY - minY) * percent;
            minY -= range;
            maxY += range;

            // Each bound only widens, so the box always covers every series plotted so far.
            if (_minPoint.X > minX)
                _minPoint.X = minX;
            if (_minPoint.Y > minY)
                _minPoint.Y = minY;
            if (_maxPoint.X < maxX)
                _maxPoint.X = maxX;
            if (_maxPoint.Y < maxY)
                _maxPoint.Y = maxY;
        }

        private void Axis_OnRangeChanged(RangeChangedEventArgs eventargs)
        {
            // First clamps the visible window inside the data box, then enforces a minimum span.
            if (Panel.AxisX[0].MaxValue > _maxPoint.X) Panel.AxisX[0].MaxValue = _maxPoint.X;
            if (Panel.AxisX[0].MinValue < _minPoint.X) Panel.AxisX[0].MinValue = _minPoint.X;
            if (Panel.AxisY[0].MaxValue > _maxPoint.Y) Panel.AxisY[0].MaxValue = _maxPoint.Y;
            if (Panel.AxisY[0].MinValue < _minPoint.Y) Panel.AxisY[0].MinValue = _minPoint.Y;

            var maxXLabels = 5d;
            // The minimum visible span on each axis is a fifth of the data extent. For example, X
            // data from 0 to 100 gives 20, so a window of 40 to 45 is recentred at 42.5 and
            // widened to 32.5 to 52.5.
            var minRangeX = Math.Abs(_maxPoint.X - _minPoint.X) / maxXLabels;
            var minRangeY = Math.Abs(_maxPoint.Y - _minPoint.Y) / maxXLabels;

            if (Math.Abs(Panel.AxisX[0].MaxValue - Panel.AxisX[0].MinValue) < minRangeX)
            {
                var center = (Panel.AxisX[0].MaxValue + Panel.AxisX[0].MinValue) / 2d;
                Panel.AxisX[0].MinValue = center - minRangeX / 2;
                Panel.AxisX[0].MaxValue = center + minRangeX / 2;
            }

            if (Math.Abs(Panel.AxisY[0].MaxValue - Panel.AxisY[0].MinValue) < minRangeY)
            {
                var center = (Panel.AxisY[0].MaxValue + Panel.AxisY[0].MinValue) / 2d;
                Panel.AxisY[0].MinValue = center - minRangeY / 2;
                Panel.AxisY[0].MaxValue = center + minRangeY / 2;
            }

            Panel.Update(false, false);
        }

        /// <summary>
        /// Unsubscribes the legend handlers that StartUp attached before releasing the base
        /// control.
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

/*
 * Draws one or two LiveCharts line series of 2-D points and keeps the chart's axes inside the
 * padded bounding box of all data added so far. SetValues or SetAloneValue build each series
 * through Points, which widens the shared _minPoint/_maxPoint limits via UpdateLimits.
 * Axis_OnRangeChanged then clamps the axes to those limits and redraws. Hovering one legend entry
 * dims the other line and its legend, and leaving restores full opacity. Series are added through
 * Dispatcher.Invoke, so the setters may be called from threads other than the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Events;
using LiveCharts.Wpf;
using Cardio.UI_Components.Matrix;

namespace Cardio.UI_Components
{
    public partial class PlotChaos : View.AUserControl
    {
        /// <summary>
        /// Both setters assign _firstLine, but only SetValues assigns _secondLine; the hover
        /// handlers change the stroke opacity of these series.
        /// </summary>
        private LineSeries _firstLine;
        private LineSeries _secondLine;

        /// <summary>
        /// Padded bounding box of every data set added so far; UpdateLimits only ever widens it,
        /// and nothing in this class resets it.
        /// </summary>
        private Point _minPoint, _maxPoint;

        public PlotChaos()
        {
            InitializeComponent();
            StartUp();
        }

        private void StartUp()
        {
            // Registers a global mapper so LiveCharts plots a Point by its X and Y fields, which
            // the ChartValues<Point> built in Points rely on.
            Charting.For<Point>(Mappers.Xy<Point>()
                .X(model => model.X)
                .Y(model => model.Y));

            // Formats axis values with one decimal place, e.g. 3.14159 as "3.1".
            DateTimeFormatter = value => $"{value:#0.0}";  
            SeriesCollection = new SeriesCollection();
            // Starting at the opposite extremes lets the first UpdateLimits call replace all four
            // values with real data.
            _minPoint = new Point(Double.MaxValue, Double.MaxValue);
            _maxPoint = new Point(Double.MinValue, Double.MinValue);

            // Makes this control its own binding source, so bindings can reach its public
            // properties.
            DataContext = this;

            // Hovering a legend entry dims the other series, and leaving either entry restores
            // both.
            Label1.ItemFocused += Label1OnItemFocused;
            Label2.ItemFocused += Label2OnItemFocused;

            Label1.ItemUnfocused += LabelOnItemUnfocused;
            Label2.ItemUnfocused += LabelOnItemUnfocused;
        }

        private void LabelOnItemUnfocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            UnhideAll();
        }

        private void Label1OnItemFocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            HideBar(_secondLine, Label2);
        }

        private void Label2OnItemFocused(object sender, System.Windows.Input.MouseEventArgs args)
        {
            HideBar(_firstLine, Label1);
        }

        /// <summary>
        /// Changes the opacity of the existing stroke brush, so the chart shows the change without
        /// rebuilding the series.
        /// </summary>
        private void HideBar(LineSeries line, PlotLegend label)
        {
            line.Stroke.Opacity = 0.2;
            label.Opacity = 0.2;
        }

        private void UnhideAll()
        {
            _firstLine.Stroke.Opacity = 1;
            _secondLine.Stroke.Opacity = 1;
            Label1.Opacity = 1;
            Label2.Opacity = 1;
        }

        public Func<double, string> DateTimeFormatter { get; set; }
        public SeriesCollection SeriesCollection { get; set; }

        public void SetAloneValue(List<Point> data)
        {
            Dispatcher.Invoke(() =>
            {
                _firstLine = Points(data, BaseColor);

                SeriesCollection.Add(_firstLine);
                // With a single series, the second row of Pane collapses to zero height.
                Pane.RowDefinitions[1] = new RowDefinition {Height = new GridLength(0)};

                // Clamps the axes to the new limits; the argument is never read, so null is
                // passed.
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
                SetLegend(title1, title2);

                Axis_OnRangeChanged(null);
            });
        }

        private void SetLegend(string title1, string title2)
        {
            Label1.SetFields(title1, BaseColor);
            Label2.SetFields(title2, MinorColor);
        }

        /// <summary>
        /// Builds a line with straight segments, no point markers and an empty value list; null or
        /// empty input returns that empty series and leaves the limits untouched.
        /// </summary>
        private LineSeries Points(List<Point> points, Color color)
        {
            var line1 = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(color),
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>(),
            };

            var data = points?.ToArray();
            if (data == null || !data.Any()) return line1;

            UpdateLimits(data);

            line1.Values.AddRange(data);
            return line1;
        }

        /// <summary>
        /// Pads the data's bounding box by a fraction percent of its width and height on each side,
        /// then merges it into _minPoint/_maxPoint. E.g. X from 0 to 10 with 0.1 gives a delta of 1
        /// and a range of -1..11. Max and Min throw on an empty sequence, which is why Points
        /// passes only non-empty data.
        /// </summary>
        private void UpdateLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null) return;

            var xMax = data.Select(p => p.X).Max();
            var yMax = data.Select(p => p.Y).Max();
            var xMin = data.Select(p => p.X).Min();
            var yMin = data.Select(p => p.Y).Min();

            var deltaY = Math.Abs(yMax - yMin) * percent;
            var deltaX = Math.Abs(xMax - xMin) * percent;
            xMin -= deltaX;
            xMax += deltaX;
            yMin -= deltaY;
            yMax += deltaY;

            // Only widening is applied, so the limits cover every series added so far.
            if (_minPoint.X > xMin) _minPoint.X = xMin;
            if (_minPoint.Y > yMin) _minPoint.Y = yMin;
            if (_maxPoint.X < xMax) _maxPoint.X = xMax;
            if (_maxPoint.Y < yMax) _maxPoint.Y = yMax;
        }

        /// <summary>
        /// Keeps the axis window inside the data limits and no narrower than a fifth of the full
        /// data range on each axis, then redraws the chart.
        /// </summary>
        private void Axis_OnRangeChanged(RangeChangedEventArgs eventargs)
        {
            if (Panel.AxisX[0].MaxValue > _maxPoint.X)
                Panel.AxisX[0].MaxValue = _maxPoint.X;
            if (Panel.AxisX[0].MinValue < _minPoint.X)
                Panel.AxisX[0].MinValue = _minPoint.X;

            if (Panel.AxisY[0].MaxValue > _maxPoint.Y)
                Panel.AxisY[0].MaxValue = _maxPoint.Y;
            if (Panel.AxisY[0].MinValue < _minPoint.Y)
                Panel.AxisY[0].MinValue = _minPoint.Y;

            // Example: limits of -1..11 give minXDelta 2.4, so a window of 4..5 (width 1) is
            // re-centred on 4.5 and becomes 3.3..5.7.
            const double partsCount = 5;
            var minXDelta = Math.Abs(_maxPoint.X - _minPoint.X) / partsCount;
            var minYDelta = Math.Abs(_maxPoint.Y - _minPoint.Y) / partsCount;

            if (Math.Abs(Panel.AxisX[0].MaxValue - Panel.AxisX[0].MinValue) < minXDelta)
            {
                var middle = (Panel.AxisX[0].MaxValue + Panel.AxisX[0].MinValue) / 2;
                Panel.AxisX[0].MinValue = middle - minXDelta / 2;
                Panel.AxisX[0].MaxValue = middle + minXDelta / 2;
            }

            if (Math.Abs(Panel.AxisY[0].MaxValue - Panel.AxisY[0].MinValue) < minYDelta)
            {
                var middle = (Panel.AxisY[0].MaxValue + Panel.AxisY[0].MinValue) / 2;
                Panel.AxisY[0].MinValue = middle - minYDelta / 2;
                Panel.AxisY[0].MaxValue = middle + minYDelta / 2;
            }

            Panel.Update();
        }

        /// <summary>
        /// Detaches the legend handlers before the base cleanup, so the labels no longer call into
        /// this control.
        /// </summary>
        public override void Dispose()
        {
            Label1.ItemFocused -= Label1OnItemFocused;
            Label2.ItemFocused -= Label2OnItemFocused;
            Label1.ItemUnfocused -= LabelOnItemUnfocused;
            Label2.ItemUnfocused -= LabelOnItemUnfocused;
            base.Dispose();
        }

        /// <summary>
        /// The colors are rebuilt on each access; the line and the legend read the same property,
        /// so each series matches its legend entry.
        /// </summary>
        private static Color BaseColor => ColorHelper.GetColor(0x0031AE);
        private static Color MinorColor => ColorHelper.GetColor(0x07BA44);
    }
}

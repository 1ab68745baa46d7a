/*
 * Plots one RrData set in three LiveCharts charts, Panel, PanelChaos and PanelScatter, as a beat
 * line, a chaos line and a scatter plot with diagonal guide lines. SetAloneValue moves the work
 * onto the UI thread and hands each point set to its Add method. Each Add method appends a series
 * to that chart's SeriesCollection, adds a hidden single-value ColoredRatingSeries at the first X,
 * and then sets fixed axis limits from the data plus a margin. DataContext is the control itself,
 * so bindings reach the collections and formatters. The Show methods switch which chart is
 * visible, and LockForRender turns off animations on all three.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using Cardio.Model;
using Cardio.UI_Components.LiveChart;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Interaction logic for PlotBeatRender.xaml
    /// </summary>
    public partial class PlotBeatRender
    {
        public PlotBeatRender()
        {
            InitializeComponent();

            StartUp();
        }

        private void StartUp()
        {
            // Registers a global X/Y mapper for Point, so the ChartValues<Point> used below plot
            // each point's X and Y. It runs again every time a control is constructed.
            Charting.For<Point>(Mappers.Xy<Point>()
                .X(model => model.X)
                .Y(model => model.Y));

            // The cardio X axis shows values as they are. The other axes round to one decimal, so
            // 12.34 shows as "12.3".
            MapAxisX.LabelFormatter = value => $"{value}";
            MapAxisY.LabelFormatter = value => $"{value:#0.0}";

            MapAxisChaosX.LabelFormatter = value => $"{value:#0.0}";
            MapAxisChaosY.LabelFormatter = value => $"{value:#0.0}";
            MapAxisScatterX.LabelFormatter = value => $"{value:#0.0}";
            MapAxisScatterY.LabelFormatter = value => $"{value:#0.0}";

            // Returns an empty string for any value and is exposed as a property for bindings that
            // should show no labels.
            EmptyFormatter = value => "";

            // The collections are created before DataContext is set because these auto-properties
            // raise no change notification, so bindings must find them already filled in.
            SeriesCollection = new SeriesCollection();
            SeriesCollectionChaos = new SeriesCollection();
            SeriesCollectionScatter = new SeriesCollection();
            DataContext = this;
        }

        public Func<double, string> EmptyFormatter { get; set; }

        public SeriesCollection SeriesCollection { get; set; }

        public SeriesCollection SeriesCollectionChaos { get; set; }

        public SeriesCollection SeriesCollectionScatter { get; set; }

        /// <summary>
        /// Disables animations and forces an immediate redraw of all three charts, passing true as
        /// the force argument.
        /// </summary>
        public void LockForRender()
        {
            Panel.DisableAnimations  = true;
            Panel.Update(false, true);
            PanelChaos.DisableAnimations  = true;
            PanelChaos.Update(false, true);
            PanelScatter.DisableAnimations  = true;
            PanelScatter.Update(false, true);
        }

        public void SetAloneValue(RrData data)
        {
            // Invoke runs synchronously on the dispatcher thread, which series collections bound
            // to charts require. The Add results are ignored, so an empty point set just leaves
            // that chart unchanged.
            Dispatcher.Invoke(() =>
            {
                AddChaosPoints(data.RrChaosPoints());
                AddScatterPoints(data.RrScatterPoints());
                AddCardioPoints(data.RrBeatPoints());
            });
        }

        private bool AddScatterPoints(IEnumerable<Point> points)
        {
            // Converting to an array once stops the source from being enumerated again by Any, Max
            // and the [0] index.
            var values = points?.ToArray();
            if (values == null || !values.Any()) return false;

            var series = new ScatterSeries
            {
                PointGeometry = DefaultGeometries.Cross,
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(ColorHelper.GetColor(12718)),
                MaxPointShapeDiameter = 10,
                MinPointShapeDiameter = 5,
                Fill = Brushes.Transparent,
                Foreground = new SolidColorBrush(ColorHelper.GetColor(0)),
                Values = new ChartValues<Point>(values)
            };
            SeriesCollectionScatter.Add(series);

            // The larger of these two maxima sets how far the guide lines reach.
            var max_x = values.Select(p => p.X).Max();
            var max_y = values.Select(p => p.Y).Max();
            SupportLines(max_x, max_y);

            AddFakeLine(SeriesCollectionScatter, values[0].X);

            UpdateScatterLimits(values);
            return true;
        }

        private void SupportLines(double maxX, double maxY)
        {
            // Draws five lines from the origin in one series, with slopes 1, 0.9, 0.8, 1.1 and
            // 1.2. The NaN points split the series into separate segments. Example: maxX 800 and
            // maxY 900 give max 1800, so the end points are (1800,1800), (1800,1620), (1800,1440),
            // (1800,1980) and (1800,2160).
            var max = maxX > maxY ? maxX : maxY;
            // Doubling makes the lines run past the axis maximum that UpdateScatterLimits sets,
            // which is only 10% above the data. The chart clips them at the edge.
            max *= 2;

            var values = new List<Point>
            {
                new Point(0,0),
                new Point(max,max),
                new Point(double.NaN,double.NaN),

                new Point(0,0),
                new Point(max,max*0.9),
                new Point(double.NaN,double.NaN),

                new Point(0,0),
                new Point(max,max*0.8),
                new Point(double.NaN,double.NaN),

                new Point(0,0),
                new Point(max,max*1.1),
                new Point(double.NaN,double.NaN),

                new Point(0,0),
                new Point(max,max*1.2),
                new Point(double.NaN,double.NaN)
            };

            var series = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0,
                StrokeThickness = 0.7,
                Stroke = (Brush)System.Windows.Application.Current.Resources["LightBlueColor"],
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>()
            };
            series.Values.AddRange(values);
            SeriesCollectionScatter.Add(series);
        }

        /// <summary>
        /// Keeps the lower limits at 0 so the origin, where the guide lines start, stays in view.
        /// Only the upper limits are padded. Example: X data up to 900 gives an X range of 0 to
        /// 990. Max throws on an empty sequence, so callers pass only non-empty data.
        /// </summary>
        private void UpdateScatterLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null) return;


            double maxX = data.Select(p => p.X).Max();
            double maxY = data.Select(p => p.Y).Max();


            double minX = 0;
            double minY = 0;


            double heightPerc = Math.Abs(maxY - minY) * percent;
            double weightPerc = Math.Abs(maxX - minX) * percent;


            maxX += weightPerc;
            maxY += heightPerc;

            Axis_OnRangeChanged(PanelScatter, minX, maxX, minY, maxY);
        }


        private bool AddChaosPoints(IEnumerable<Point> points)
        {
            var values = points?.ToArray();
            if (values == null || !values.Any()) return false;

            var series = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(ColorHelper.GetColor(12718)),
                Foreground = new SolidColorBrush(ColorHelper.GetColor(0)),
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>(values)
            };
            SeriesCollectionChaos.Add(series);

            AddFakeLine(SeriesCollectionChaos, values[0].X);

            UpdateChaosLimits(values);

            return true;
        }

        /// <summary>
        /// Pads both ends by 10% of the data span. Example: X from 600 to 1000 has a span of 400
        /// and a pad of 40, giving 560 to 1040. If every value is equal the span is 0, so min
        /// equals max.
        /// </summary>
        private void UpdateChaosLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null) return;


            double maxX = data.Select(p => p.X).Max();
            double maxY = data.Select(p => p.Y).Max();


            double minX = data.Select(p => p.X).Min();
            double minY = data.Select(p => p.Y).Min();


            double heightPerc = Math.Abs(maxY - minY) * percent;
            double weightPerc = Math.Abs(maxX - minX) * percent;


            minX -= weightPerc;
            maxX += weightPerc;
            minY -= heightPerc;
            maxY += heightPerc;

            Axis_OnRangeChanged(PanelChaos, minX, maxX, minY, maxY);
        }

        public void ShowCardio()
        {
            Panel.Visibility = Visibility.Visible;
            PanelChaos.Visibility = Visibility.Hidden;
            PanelScatter.Visibility = Visibility.Hidden;
        }

        public void ShowChaos()
        {
            Panel.Visibility = Visibility.Hidden;
            PanelChaos.Visibility = Visibility.Visible;
            PanelScatter.Visibility = Visibility.Hidden;
        }

        public void ShowScatter()
        {
            Panel.Visibility = Visibility.Hidden;
            PanelChaos.Visibility = Visibility.Hidden;
            PanelScatter.Visibility = Visibility.Visible;
        }

        private bool AddCardioPoints(IEnumerable<Point> points)
        {
            var values = points?.ToArray();
            if (values == null || !values.Any()) return false;

            var series = new LineSeries
            {
                PointGeometry = null,
                LineSmoothness = 0,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(ColorHelper.GetColor(12718)),
                Foreground = new SolidColorBrush(ColorHelper.GetColor(0)),
                Fill = Brushes.Transparent,
                Values = new ChartValues<Point>(values)
            };
            SeriesCollection.Add(series);

            AddFakeLine(SeriesCollection, values[0].X);

            UpdateCardioLimits(values);

            return true;
        }

        /// <summary>
        /// Adds a series with the single value x and its data label on top. It is registered with
        /// brush key 0, then made fully transparent, label included.
        /// </summary>
        private void AddFakeLine(SeriesCollection collection, double x)
        {
            var serFirst = new ColoredRatingSeries
            {
                PointGeometry = null,
                DataLabels = true,
                LabelsPosition = BarLabelPosition.Top,
                FontSize = 12,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ColorHelper.GetColor(0)),
                Values = new ChartValues<double> { x }
            };
            serFirst.Brushes.Add(0,ColorHelper.MakeBrush(ColorHelper.GetColor(12718),false));
            collection.Add(serFirst);
            // The opacity is set after the brush is added, because SetSeriesOpacity only changes
            // the brushes present at the time of the call.
            SetSeriesOpacity(serFirst, 0.0);
        }

        /// <summary>
        /// X limits match the data exactly, and only Y is padded. Example: Y from 0.2 to 1.2 has a
        /// span of 1.0 and a pad of 0.1, giving 0.1 to 1.3.
        /// </summary>
        private void UpdateCardioLimits(IEnumerable<Point> data, double percent = 0.1)
        {
            if (data == null) return;


            double maxX = data.Select(p => p.X).Max();
            double maxY = data.Select(p => p.Y).Max();


            double minX = data.Select(p => p.X).Min();
            double minY = data.Select(p => p.Y).Min();


            double heightPerc = Math.Abs(maxY - minY) * percent;

            minY -= heightPerc;
            maxY += heightPerc;

            Axis_OnRangeChanged(Panel, minX, maxX, minY, maxY);
        }

        /// <summary>
        /// Writes fixed limits to the first X and first Y axis, so each chart must already have at
        /// least one of each. The call to Update then redraws without asking for the limits to be
        /// recalculated.
        /// </summary>
        private void Axis_OnRangeChanged(CartesianChart chart, double minX, double maxX, double minY, double maxY)
        {
            chart.AxisX[0].MaxValue = maxX;
            chart.AxisX[0].MinValue = minX;

            chart.AxisY[0].MaxValue = maxY;
            chart.AxisY[0].MinValue = minY;

            chart.Update(updateLimits: false, forceUpdate: false);
        }

        private void SetSeriesOpacity(ColoredRatingSeries ratingSeries, double value)
        {

            // Changes the Opacity of each brush in place. Every series that shares one of these
            // brush instances therefore fades as well.
            foreach (var pair in ratingSeries.Brushes)
            {
                pair.Value.Opacity = value;
            }
            // Foreground was created as a new SolidColorBrush in AddFakeLine, so its opacity can
            // be changed without affecting other series.
            ratingSeries.Foreground.Opacity = value;
        }
    }
}

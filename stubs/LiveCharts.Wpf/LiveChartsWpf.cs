// Stand-in for the LiveCharts.Wpf 0.9 controls (the real library is not served here): chart, axes
// and series with the properties Cardio sets; they hold their values and draw nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Definitions.Points;
using LiveCharts.Events;

namespace LiveCharts.Wpf.Charts.Base
{
    /// <summary>
    /// Chart, axis and series controls that only store what is set on them; nothing is drawn.
    /// </summary>
    public abstract class Chart : UserControl
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(Chart));

        protected Chart()
        {
            Series = new SeriesCollection();
            AxisX = new AxesCollection();
            AxisY = new AxesCollection();
        }

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public AxesCollection AxisX { get; set; }
        public AxesCollection AxisY { get; set; }
        public bool DisableAnimations { get; set; }
        public bool Hoverable { get; set; }
        public object DataTooltip { get; set; }
        public ZoomingOptions Zoom { get; set; }

        /// <summary>
        /// LiveCharts redraws the chart here; this stub ignores both flags and does nothing.
        /// </summary>
        public void Update(bool updateLimits = false, bool forceUpdate = false)
        {
        }
    }
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : Charts.Base.Chart
    {
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));

        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public double MaxValue
        {
            get => (double)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        public Func<double, string> LabelFormatter
        {
            get => (Func<double, string>)GetValue(LabelFormatterProperty);
            set => SetValue(LabelFormatterProperty, value);
        }

        /// <summary>
        /// Never raised in this stub, while LiveCharts raises it when the axis range changes.
        /// </summary>
        public event RangeChangedHandler RangeChanged;
    }

    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty ValuesProperty =
            DependencyProperty.Register(nameof(Values), typeof(IChartValues), typeof(Series));

        protected Series() { }

        /// <summary>
        /// The configuration is ignored here, whereas LiveCharts uses it to map the values.
        /// </summary>
        protected Series(object configuration) { }

        public IChartValues Values
        {
            get => (IChartValues)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; }
        public Geometry PointGeometry { get; set; }
        public bool DataLabels { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
    }

    public class LineSeries : Series
    {
        public double LineSmoothness { get; set; }
    }

    public class ScatterSeries : Series
    {
        public double MaxPointShapeDiameter { get; set; }
        public double MinPointShapeDiameter { get; set; }
    }

    public enum BarLabelPosition { Top, Parallel, Perpendicular, Merged }

    public class ColumnSeries : Series
    {
        public ColumnSeries() { }

        public ColumnSeries(object configuration) : base(configuration) { }

        public BarLabelPosition LabelsPosition { get; set; }
        public double MaxColumnWidth { get; set; }

        /// <summary>
        /// Returns null, where LiveCharts creates a view for the point.
        /// </summary>
        public virtual IChartPointView GetPointView(ChartPoint point, string label) => null;
    }

    public class StackedColumnSeries : ColumnSeries
    {
    }

    public static class DefaultGeometries
    {
        public static readonly Geometry Cross = Geometry.Parse("M0,0 L1,1 M0,1 L1,0");
    }
}

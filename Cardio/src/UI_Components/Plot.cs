/*
 * Line chart control that keeps time/value points in a bound ChartValues collection and keeps its
 * X axis limits up to date. Points are either appended, where AxisMax only moves right to reach
 * the newest time, or fed through ChangePoints, which uses the list as a ring buffer of MaxIndex
 * slots and overwrites old values once it is full. The control is its own DataContext, so each
 * time ChartValues is replaced, OnPropertyChanged must follow for the binding to see the new
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using Cardio.View;
using LiveCharts;
using LiveCharts.Configurations;

namespace Cardio.UI_Components
{
    public partial class Plot : AUserControl
    {
        private int _index;
        private double _axisMax;
        private double _axisMin;

        public Plot()
        {
            InitializeComponent();
            StartUp();
        }

        private void StartUp()
        {
            AxisMin = 0d;
            AxisMax = 60d;
            // AxisStep holds the initial 60-wide window, which Reset restores as AxisMax.
            AxisStep = AxisMax - AxisMin;
            _index = 0;

            Charting.For<Point>(Mappers.Xy<Point>().X(model => model.Time).Y(model => model.Value), SeriesOrientation.All);
            ChartValues = new ChartValues<Point>();
            DateTimeFormatter = value => string.Format("{0:#0.0}", value);
            DataContext = this;
        }

        public System.Func<double, string> DateTimeFormatter { get; set; }

        public ChartValues<Point> ChartValues { get; set; }

        /// <summary>
        /// The difference is cast to int before the multiply; with the defaults this is (int)(60 -
        /// 0) * 1000 = 60000 slots.
        /// </summary>
        private int MaxIndex => (int)(AxisMax - AxisMin) * 1000;

        public void Reset()
        {
            ChartValues.Clear();
            AxisMax = AxisStep;
        }

        public void ChangePoints(IEnumerable<Point> points)
        {
            var values = ChartValues.ToList();
            foreach (var point in points)
            {
                // Fills the list until MaxIndex entries exist, then reuses slots at _index. With
                // 60000 slots, the 60001st point overwrites slot 0.
                if (values.Count < MaxIndex)
                {
                    values.Add(point);
                }
                else
                {
                    // Only Value is replaced; the slot keeps the Time of the point first stored
                    // there, so the X positions stay fixed once the buffer is full.
                    values[_index].Value = point.Value;
                }

                // Wraps the write position back to 0 after the last slot.
                _index = (_index + 1) % MaxIndex;
            }

            // Assigns a new collection and raises OnPropertyChanged, so the XAML binding picks up
            // the new collection.
            ChartValues = new ChartValues<Point>(values);
            OnPropertyChanged("ChartValues");
            Panel.Update(true, false);
        }

        public void AddPoints(IEnumerable<Point> points)
        {
            // Materialises the sequence once, so the checks and AddRange below do not enumerate it
            // again.
            var array = points as Point[] ?? points.ToArray();
            if (array.Length == 0)
            {
                return;
            }

            // A single point goes through AddPoint, which adds in place instead of rebuilding the
            // collection.
            if (array.Count() == 1)
            {
                AddPoint(array.First());
                return;
            }

            var values = ChartValues.ToList();
            values.AddRange(array);
            ChartValues = new ChartValues<Point>(values);
            OnPropertyChanged("ChartValues");
            // Uses the last element's Time for the axis, so the new points are expected in
            // increasing time order.
            SetAxisLimits(array.Last().Time);
        }

        /// <summary>
        /// Keys become times and values become values. AddPoint(double, double) neither notifies
        /// nor moves the axis, so the limit is set once from the last key. The input is enumerated
        /// up to three times.
        /// </summary>
        public void AddPoints(IEnumerable<KeyValuePair<int, int>> points)
        {
            if (!points.Any())
            {
                return;
            }

            foreach (var pair in points)
            {
                AddPoint(pair.Key, pair.Value);
            }

            SetAxisLimits(points.Last().Key);
        }

        public void AddPoint(Point point)
        {
            ChartValues.Add(point);
            OnPropertyChanged("ChartValues");
            SetAxisLimits(point.Time);
        }

        /// <summary>
        /// Adds straight into the current collection without raising OnPropertyChanged or updating
        /// the axis limits.
        /// </summary>
        public void AddPoint(double x, double y)
        {
            var point = new Point { Time = x, Value = y };
            ChartValues.Add(point);
        }

        public double AxisStep { get; set; }

        public double AxisMax
        {
            get => _axisMax;
            set
            {
                _axisMax = value;
                OnPropertyChanged("AxisMax");
            }
        }

        public double AxisMin
        {
            get => _axisMin;
            set
            {
                _axisMin = value;
                OnPropertyChanged("AxisMin");
            }
        }

        /// <summary>
        /// Only ever widens the axis. Starting from AxisMax 60, a last time of 75 sets it to 75,
        /// while 30 leaves it at 60. Only Reset lowers it again.
        /// </summary>
        private void SetAxisLimits(double last)
        {
            if (last >= AxisMax)
            {
                AxisMax = last;
            }
        }

        public class Point
        {
            public double Time { get; set; }
            public double Value { get; set; }
        }
    }
}

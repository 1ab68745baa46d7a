// Stand-in for the LiveCharts 0.9 core types (the real library is not served here): the members
// Cardio uses, plain collections and no-op mappers; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    /// <summary>
    /// Core LiveCharts types as plain collections and empty shells; Charting.For registers nothing.
    /// </summary>
    public enum SeriesOrientation { All, Horizontal, Vertical }

    public enum ZoomingOptions { None, X, Y, Xy }

    public interface IChartValues : IList
    {
        void AddRange(IEnumerable<object> values);
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
        public ChartValues() { }

        public ChartValues(IEnumerable<T> values) : base(values) { }

        void IChartValues.AddRange(IEnumerable<object> values)
        {
            foreach (var value in values)
                Add((T)value);
        }
    }

    public class SeriesCollection : ObservableCollection<Wpf.Series>
    {
    }

    public class ChartPoint
    {
        public int Key { get; set; }
    }

    public static class Charting
    {
        public static void For<T>(object config, SeriesOrientation orientation = SeriesOrientation.All)
        {
        }
    }
}

namespace LiveCharts.Configurations
{
    public class CartesianMapper<T>
    {
        /// <summary>
        /// LiveCharts stores the X and Y functions here; this stub discards them.
        /// </summary>
        public CartesianMapper<T> X(Func<T, double> predicate) => this;

        public CartesianMapper<T> Y(Func<T, double> predicate) => this;
    }

    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>() => new CartesianMapper<T>();
    }
}

namespace LiveCharts.Events
{
    public class RangeChangedEventArgs : EventArgs
    {
    }

    public delegate void RangeChangedHandler(RangeChangedEventArgs eventArgs);
}

namespace LiveCharts.Definitions.Points
{
    public interface IChartPointView
    {
    }
}

namespace LiveCharts.Helpers
{
    public static class Extentions
    {
    }
}

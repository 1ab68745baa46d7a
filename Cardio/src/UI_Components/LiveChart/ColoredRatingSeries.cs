#region

using System.Collections.Generic;
using System.Windows.Media;
using LiveCharts.Wpf;

#endregion

namespace Cardio.UI_Components.LiveChart
{
    /// <summary>
    /// Особый тип графика с возможностью размечивания столбцов по цвету.
    /// По сути это обычный график, но цвет выбирается по ключу каждой точки данных.
    /// </summary>
    internal class ColoredRatingSeries : ColumnSeries
    {
        #region

        /// <summary>
        /// Словарь для хранения ключей и соответствующих им цветов.
        /// </summary>
        public Dictionary<int, Brush> Brushes = new Dictionary<int, Brush>();

        #endregion

        #region

        /// <summary>
        /// Starts with an empty Brushes dictionary, so until keys are added every point gets a null
        /// Fill.
        /// </summary>
        public ColoredRatingSeries()
        {
        }

        public ColoredRatingSeries(object configuration) : base(configuration)
        {
        }

        #endregion

        /// <summary>
        /// Переопределяем метод с целью внесения корректив в окраску.
        /// </summary>
        /// <param name="point">Точка данных.</param>
        /// <param name="label">Лэйбл, если необходимо.</param>
        /// <returns>Представление точки.</returns>
        public override LiveCharts.Definitions.Points.IChartPointView GetPointView(LiveCharts.ChartPoint point, string label)
        {
            // Fill is set for each point just before its view is built, so each column takes the
            // brush for its own key. A key missing from Brushes sets Fill to null and does not
            // fall back to an earlier colour.
            Fill = Brushes.ContainsKey(point.Key) ? Brushes[point.Key] : null;
            return base.GetPointView(point, label);
        }
    }
}

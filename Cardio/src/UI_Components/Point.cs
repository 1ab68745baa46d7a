/*
 * Mutable X/Y pair used as the data point of the scatter chart.
 */
namespace Cardio.UI_Components
{
    public class Point
    {
        public Point()
        {
        }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

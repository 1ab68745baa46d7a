/*
 * Immutable description of one dot: its X and Y coordinates, a message and a number, all set once
 * by the constructor.
 */
namespace Cardio.UI_Components.Matrix
{
    public class DotInfo
    {
        public DotInfo(double x, double y, string message, int number)
        {
            X = x;
            Y = y;
            Message = message;
            Number = number;
        }

        public double X { get; }
        public double Y { get; }
        public string Message { get; }

        public int Number { get; }
    }
}

namespace MelraVex.Common
{
    /// <summary>
    /// Handler for time navigation events. The arguments come in a TimeNavigateEventArgs.
    /// </summary>
    public delegate void TimeNavigateHandler(object sender, TimeNavigateEventArgs args);

    /// <summary>
    /// Интерфейс обработчика навигации по времени
    /// </summary>
    public interface ITimeNavigateProcessor
    {
        /// <summary>
        /// Принимает абсолютное время навигации
        /// </summary>
        /// <param name="time">Время</param>
        void NavigateTo(double time);
    }

    /// <summary>
    /// Arguments of a time navigation event: the absolute time and the kind of navigation.
    /// </summary>
    public class TimeNavigateEventArgs : System.EventArgs
    {
        public TimeNavigateEventArgs(double time, TimeNavigateEventFlags flags)
        {
            Time = time;
            Flags = flags;
        }

        public double Time { get; private set; }

        public TimeNavigateEventFlags Flags { get; private set; }
    }
}

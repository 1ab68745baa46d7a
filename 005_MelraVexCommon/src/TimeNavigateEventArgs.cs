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
}

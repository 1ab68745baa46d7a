using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Представляет параметры события прогресса.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="progress">Прогресс 0-1</param>
        public ProgressEventArgs(float progress)
        {
            // The value is stored as given and is not clamped to the 0-1 range.
            this.Progress = progress;
        }

        /// <summary>
        /// Прогресс, 0-1
        /// </summary>
        public float Progress { get; }
        /// <summary>
        /// Указывает, необходимо ли отменить операцию.
        /// </summary>
        public bool Cancel { get; set; }
    }
}

using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Представляет информацию об ошибки, возвращаемую событием DeviceError
    /// </summary>
    public class DeviceErrorArgs : EventArgs
    {
        public DeviceErrorArgs()
        {
        }

        /// <summary>
        /// Critical stays false and Tag stays null unless the caller sets them.
        /// </summary>
        public DeviceErrorArgs(int error, string text)
        {
            Error = error;
            Text = text;
        }

        /// <summary>
        /// Код ошибки
        /// </summary>
        public int Error;

        /// <summary>
        /// Текст ошибки
        /// </summary>
        public string Text;

        /// <summary>
        /// Флаг, превращающий эту ошибку в критическую
        /// </summary>
        public bool Critical = false;

        /// <summary>
        /// Дополнительные данные об ошибке
        /// </summary>
        public object Tag = null;
    }
}

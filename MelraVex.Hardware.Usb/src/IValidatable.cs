using System;

namespace MelraVex.Hardware.Usb
{
    /// <summary>
    /// Элемент, который может стать недоступным в процессе выполнения.
    /// </summary>
    public interface IValidatable
    {
        /// <summary>
        /// Определяет, существует ли объект USB устройства. Если возвращает false, то необходимо пересоздать объекты.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Происходит при изменнении значения IsValid.
        /// </summary>
        event EventHandler IsValidChanged;
    }
}

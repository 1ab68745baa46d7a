namespace MelraVex.Devices
{
    /// <summary>
    /// Состояние клавиши
    /// </summary>
    public enum SylaRixKeyStatesEnum
    {
        /// <summary>
        /// Неизвестное состояние
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Нажата
        /// </summary>
        Down = 1,
        /// <summary>
        /// Отпущена
        /// </summary>
        Up = 2,
        /// <summary>
        /// Прокрутка
        /// </summary>
        Turned = 3
    }


    /// <summary>
    /// A struct, so a default instance has Key Unknown, KeyState Unknown and Turned 0, which means
    /// no turn.
    /// </summary>
    public struct SylaRixKeyboardEventArgs
    {
        /// <summary>
        /// Клавиша
        /// </summary>
        public SylaRixKeysEnum Key;
        /// <summary>
        /// Состояние
        /// </summary>
        public SylaRixKeyStatesEnum KeyState;
        /// <summary>
        /// Количество щелчков колесом при прокрутке ручки. 
        /// Если больше нуля – ручка крутилась вперед.
        /// Если меньше нуля – назад.
        /// Если равно нулю, значит, прокрутки не было и поле не заполнено
        /// </summary>
        public int Turned;
        /// <summary>
        /// Дополнительная информация к событию
        /// </summary>
        public object ExtraData;
        /// <summary>
        /// Было ли нажато с Ctrl
        /// </summary>
        public bool Ctrl;
        /// <summary>
        /// Было ли нажато с Alt
        /// </summary>
        public bool Alt;
    }

    /// <summary>
    /// The sender is typed as SylaRix, not object, unlike the other delegates here.
    /// </summary>
    public delegate void SylaRixKeyboardEventDelegate(SylaRix sender, SylaRixKeyboardEventArgs e);
}

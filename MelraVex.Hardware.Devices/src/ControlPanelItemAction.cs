namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Вид действия, совершенного над элементом управления.
    /// </summary>
    public enum ControlPanelItemAction
    {
        /// <summary>
        /// Отпусткание клавиши.
        /// </summary>
        Up,

        /// <summary>
        /// Нажатие на клавишу.
        /// </summary>
        Down,

        /// <summary>
        /// Энкодер или коллиматор нажат или вращен в произвольном направлении.
        /// </summary>
        PressOrRotate
    }
}

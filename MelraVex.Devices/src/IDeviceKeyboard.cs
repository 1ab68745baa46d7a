namespace MelraVex.Devices
{
    /// <summary>
    /// Front-panel keys and knobs raise one event; see SylaRixKeyboardEventArgs.
    /// </summary>
    public interface IDeviceKeyboard
    {
        event SylaRixKeyboardEventDelegate KeyboardEvent;
    }
}

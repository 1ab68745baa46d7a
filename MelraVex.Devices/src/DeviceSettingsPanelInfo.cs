namespace MelraVex.Devices
{
    /// <summary>
    /// Панель настроек (WPF) одного устройства и его имя
    /// </summary>
    public class DeviceSettingsPanelInfo
    {
        public DeviceSettingsPanelInfo(SylaRix device)
        {
            SettingsPanel = device.GetWPFSetupControl();
            Name = device.ToString();
        }

        public WPFSetupControl SettingsPanel { get; private set; }

        public string Name { get; private set; }
    }
}

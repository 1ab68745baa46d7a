/*
 * Builds a tabbed settings panel with one tab per device type of a category, creating a device
 * instance per type only to obtain its setup control. The devices and panels lists are filled in
 * parallel, so index i in both refers to the same device, which Accept depends on. On Accept each
 * panel applies its settings first, and then that device's state is written to the current
 * depository.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Common;
using MelraVex.Components.Depository;

namespace MelraVex.Devices
{
    /// <summary>
    /// Панели настроек подключенных устройств категории (пустая категория - все устройства),
    /// по вкладке на устройство. Принятые настройки сохраняются в "Devices/&lt;DeviceName&gt;",
    /// откуда их читает DeviceManager.LoadSettings.
    /// </summary>
    public class DeviceManagerSettingsControl : UserControl, ISettingsPanel
    {
        /// <summary>
        /// Holds only the devices that produced a panel, keeping its indexes aligned with panels.
        /// </summary>
        private readonly List<SylaRix> devices = new List<SylaRix>();
        private readonly List<UserControl> panels = new List<UserControl>();

        public DeviceManagerSettingsControl(DeviceManager manager, string category)
        {
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            Size size = new Size(0, 0);
            foreach (Type type in category == "" ? manager.devices : manager.GetDevices(category))
            {
                // A null device or a null panel skips the type, so PanelsCount can be lower than
                // the number of types.
                SylaRix device = manager.CreateDevice(type, "");
                UserControl panel = device != null ? device.GetSetupControl() : null;
                if (panel == null)
                    continue;
                devices.Add(device);
                panels.Add(panel);
                TabPage page = new TabPage(device.ToString());
                page.Controls.Add(panel);
                tabs.TabPages.Add(page);
                size = new Size(Math.Max(size.Width, panel.Width), Math.Max(size.Height, panel.Height));
            }
            Controls.Add(tabs);
            Size = new Size(size.Width + 8, size.Height + 26);
        }

        public int PanelsCount
        {
            get { return panels.Count; }
        }

        public bool Accept()
        {
            // On a rejection the loop returns at once: devices before it are already saved, and
            // later ones are neither applied nor saved.
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i] is ISettingsPanel && !((ISettingsPanel)panels[i]).Accept())
                    return false;
                SylaRixState state = devices[i].GetDeviceState();
                // A null state or no current depository skips the write, but the loop continues.
                if (state != null && Depository.CurrentDepository != null)
                    Depository.CurrentDepository.Write("Devices", devices[i].DeviceName, state);
            }
            return true;
        }
    }
}

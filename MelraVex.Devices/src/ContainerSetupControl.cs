/*
 * Builds one tabbed settings panel from the devices enumerated by a container device, with a tab
 * for each device whose GetSetupControl returns a control. The control is sized to fit the largest
 * panel, and Accept passes through to those panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Панели настроек устройств контейнера, по вкладке на устройство
    /// </summary>
    public class ContainerSetupControl : UserControl, ISettingsPanel
    {
        internal readonly List<UserControl> panels = new List<UserControl>();

        public ContainerSetupControl(ContainerDevice device)
        {
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            Size size = new Size(0, 0);
            foreach (SylaRix dev in device)
            {
                UserControl panel = dev.GetSetupControl();
                if (panel == null)
                    continue;
                panels.Add(panel);
                TabPage page = new TabPage(dev.ToString());
                page.Controls.Add(panel);
                tabs.TabPages.Add(page);
                // Width and height are maximised separately, so panels of 300x200 and 250x240 give
                // 300x240 here and 308x266 after the padding below.
                size = new Size(Math.Max(size.Width, panel.Width), Math.Max(size.Height, panel.Height));
            }
            Controls.Add(tabs);
            Size = new Size(size.Width + 8, size.Height + 26);
        }

        /// <summary>
        /// Применяет настройки всех панелей; false - если какая-либо панель их не приняла
        /// </summary>
        public bool Accept()
        {
            // Stops at the first panel that rejects, leaving later panels unapplied; panels
            // without ISettingsPanel are skipped, and an empty list returns true.
            foreach (UserControl panel in panels)
                if (panel is ISettingsPanel && !((ISettingsPanel)panel).Accept())
                    return false;
            return true;
        }
    }
}

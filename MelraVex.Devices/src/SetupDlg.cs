/*
 * Wraps a settings UserControl in a fixed-size modal dialog. The control comes either from a
 * SylaRix device's GetSetupControl or directly from the caller. The dialog is resized to fit the
 * control, and OK asks the control to accept its changes before the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Common;

namespace MelraVex.Devices
{
    public partial class SetupDlg : Form
    {
        private UserControl panel;

        private SylaRix device;

        public SetupDlg()
        {
            InitializeComponent();
        }

        public SetupDlg(SylaRix device)
        {
            InitializeComponent();

            this.device = device;
            // A null control leaves the dialog empty.
            panel = device.GetSetupControl();
            if (panel != null)
            {
                // Grows the dialog by the difference between the control and the placeholder
                // panel. Example: a 400x300 dialog with a 300x200 panel_Main and a 350x260 control
                // becomes 450x360.
                Size = new Size(Size.Width + (panel.Width - panel_Main.Width),
                    Size.Height + (panel.Height - panel_Main.Height));
                panel_Main.Controls.Add(panel);

                panel.SizeChanged += new EventHandler(panel_SizeChanged);
            }
        }

        public SetupDlg(UserControl panel)
        {
            InitializeComponent();

            this.panel = panel;
            if (panel != null)
            {
                Size = new Size(Size.Width + (panel.Width - panel_Main.Width),
                    Size.Height + (panel.Height - panel_Main.Height));
                panel_Main.Controls.Add(panel);
                panel.SizeChanged += new EventHandler(panel_SizeChanged);
            }
        }

        /// <summary>
        /// Applies the same growth rule each time the hosted control changes size.
        /// </summary>
        void panel_SizeChanged(object sender, EventArgs e)
        {
            Size = new Size(Size.Width + (panel.Width - panel_Main.Width),
                    Size.Height + (panel.Height - panel_Main.Height));
        }

        /// <summary>
        /// Accept is called only on controls implementing ISettingsPanel, and its result is
        /// ignored; the dialog closes through the OK DialogResult either way.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (panel != null)
            {
                if (panel is ISettingsPanel)
                    ((ISettingsPanel)panel).Accept();

            }

        }
    }
}

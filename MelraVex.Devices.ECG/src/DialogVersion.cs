/*
 * Shows a modal window with the file name, the version and the MD5 hash of the running assembly.
 * All values are read when the window is built.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MelraVex.Devices
{
    /// <summary>
    /// Окно с версией и контрольной суммой (MD5) библиотеки устройств.
    /// </summary>
    public class DialogVersion : Form
    {
        private DialogVersion()
        {
            // Location is the assembly's path on disk, so the hash covers the file actually
            // loaded.
            string file = Assembly.GetExecutingAssembly().Location;
            Label label = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = String.Format("{0}\n{1}\nMD5: {2}", System.IO.Path.GetFileName(file), ECGDevice.SoftwareVersion, ECGDevice.CalculateMD5(file))
            };
            // The button's DialogResult closes the modal dialog, and AcceptButton lets Enter do
            // the same.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 120);
        }

        public static void ShowVersion()
        {
            // The using block disposes the form once ShowDialog returns.
            using (DialogVersion dlg = new DialogVersion())
                dlg.ShowDialog();
        }
    }
}

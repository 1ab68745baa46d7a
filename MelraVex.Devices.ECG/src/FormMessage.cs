using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Devices
{
    /// <summary>
    /// Окно с сообщением на время длительной операции (поиск устройств, чтение списка записей):
    /// ShowStatic показывает его, Dispose закрывает.
    /// </summary>
    public class FormMessage : Form
    {
        public FormMessage(string message)
        {
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = message });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 80);
        }

        /// <summary>
        /// Показывает окно с сообщением и сразу возвращает его.
        /// </summary>
        public static FormMessage ShowStatic(string message)
        {
            FormMessage form = new FormMessage(message);
            form.Show();
            form.Refresh();
            return form;
        }
    }
}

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
        private readonly Label label;

        public FormMessage(string message)
        {
            label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = message };
            Controls.Add(label);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 80);
        }

        public string Message
        {
            get { return label.Text; }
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && Visible) Close();
            base.Dispose(disposing);
        }
    }
}

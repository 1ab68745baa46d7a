/*
 * Shows a wait dialog with no control box and a marquee progress bar. Its OnClosing override
 * refuses every close request unless the form's DialogResult is OK, so only setting OK can dismiss
 * it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
    public class CancellationProcessForm : Form
    {

        private ProgressBar progressBar1;

        private IContainer components = null;

        public CancellationProcessForm()
        {
            InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            e.Cancel = DialogResult != DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(279, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // CancellationProcessForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(303, 76);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CancellationProcessForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Waiting for cancellation of the operation";
            this.ResumeLayout(false);
        }
    }
}

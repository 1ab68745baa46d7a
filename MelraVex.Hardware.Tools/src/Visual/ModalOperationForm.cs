/*
 * Runs a caller-supplied operation on a background thread while a modal dialog shows its
 * description, a log text box and a progress bar. The operation receives two callbacks, one
 * appending a log line and one setting the progress percent, both marshalled through the
 * SynchronizationContext captured on the thread that called ModalOperationRun. When the operation
 * returns or throws, the dialog switches to a finished state and sets closingEnable, the only
 * state in which OnClosing lets the form close. Before that, a close request either invokes the
 * optional cancellation handler once or shows a warning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
    /// <summary>
    /// The operation form with progress bar
    /// </summary>
    public class ModalOperationForm : Form
    {
        /// <summary>
        /// Allows closing the operation form
        /// </summary>
        private bool closingEnable = false;

        /// <summary>
        /// Called function to end the operation for forced interruption
        /// </summary>
        private Action cancellationHandler = null;
        private Label label_Description;
        private Panel panel_Cancel;
        private Button button_Cancel;
        private ProgressBar progressBar_Progress;
        private TextBox textBox_Log;
        private Panel panel_Log;
        private Panel panel_Progress;

        private IContainer components = null;

        /// <summary>
        /// Private, so the form is only created through ModalOperationRun.
        /// </summary>
        private ModalOperationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Running operation on the form with progress display
        /// </summary>
        /// <param name="operationDescription">Operation description</param>
        /// <param name="progressStyle">Progress style</param>
        /// <param name="cancellationHandler">Cancellation operation handler (Action)</param>
        /// <param name="operationHandler">Operation handler, receives a log writer and a progress setter</param>
        public static void ModalOperationRun(string operationDescription, ProgressBarStyle progressStyle, Action cancellationHandler, Action<Action<string>, Action<int>> operationHandler)
        {
            if (operationHandler == null) throw new ArgumentNullException("operationHandler");

             using (ModalOperationForm mof = new ModalOperationForm())
             {
                 mof.Text = "Working ...";
                 mof.progressBar_Progress.Style = progressStyle;
                 mof.cancellationHandler = cancellationHandler;
                 mof.panel_Cancel.Visible = cancellationHandler != null;
                 mof.label_Description.Text = operationDescription;


                 // Captured on the calling thread before the worker starts, so every Send from the
                 // worker runs its UI update on that thread and blocks the worker until the update
                 // finishes.
                 SynchronizationContext sc = SynchronizationContext.Current;
                 new Thread(() =>
                 {
                     try
                     {
                         operationHandler(text => sc.Send(arg => { mof.textBox_Log.AppendText(text + Environment.NewLine); }, null), percent => sc.Send(arg => mof.progressBar_Progress.Value = percent, null));
                     }
                     catch (Exception exc)
                     {
                         // An exception from the operation is only written to the log; the
                         // completion step below still runs.
                         sc.Send(arg => { mof.textBox_Log.AppendText(String.Format("Exception: {0}", exc)); }, null);
                     }

                     sc.Send(arg =>
                     {
                         // In continuous style the bar is hidden only once it reaches 100, so an
                         // unfinished bar stays visible.
                         if (mof.progressBar_Progress.Style == ProgressBarStyle.Marquee || mof.progressBar_Progress.Value == 100) mof.panel_Progress.Visible = false;
                         mof.Text = "The operation is completed";
                         mof.button_Cancel.Text = "Ok";
                         mof.button_Cancel.Enabled = true;
                         mof.panel_Cancel.Visible = true;
                         // From here on, OnClosing lets a close from the Ok button or the window
                         // pass.
                         mof.closingEnable = true;

                     }, null);                    
                 }).Start();

                 mof.ShowDialog();
             }
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            if (!closingEnable)
            {
                // button_Cancel has DialogResult Cancel and is the form's CancelButton, so
                // clicking it or pressing Escape leads here. The first request with a handler
                // calls that handler and disables the button; any later request, or any request
                // when there is no handler, only shows the warning.
                if (cancellationHandler == null || !button_Cancel.Enabled) MessageBox.Show("Please wait for the completion of the operation!", "Operation canceling", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    Text = "Forced termination of operations ...";
                    button_Cancel.Enabled = false;
                    cancellationHandler();
                }

                // Every close before completion is refused, whether or not cancellation was
                // requested.
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);
            }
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
            this.label_Description = new Label();
            this.panel_Cancel = new Panel();
            this.button_Cancel = new Button();
            this.progressBar_Progress = new ProgressBar();
            this.textBox_Log = new TextBox();
            this.panel_Log = new Panel();
            this.panel_Progress = new Panel();
            this.panel_Cancel.SuspendLayout();
            this.panel_Log.SuspendLayout();
            this.panel_Progress.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Description
            // 
            this.label_Description.AutoSize = true;
            this.label_Description.Dock = DockStyle.Top;
            this.label_Description.Location = new Point(10, 10);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new Size(0, 13);
            this.label_Description.TabIndex = 0;
            // 
            // panel_Cancel
            // 
            this.panel_Cancel.Controls.Add(this.button_Cancel);
            this.panel_Cancel.Dock = DockStyle.Bottom;
            this.panel_Cancel.Location = new Point(10, 399);
            this.panel_Cancel.Name = "panel_Cancel";
            this.panel_Cancel.Size = new Size(604, 33);
            this.panel_Cancel.TabIndex = 1;
            this.panel_Cancel.Visible = false;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(477, 10);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(127, 23);
            this.button_Cancel.TabIndex = 0;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // progressBar_Progress
            // 
            this.progressBar_Progress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar_Progress.Location = new Point(0, 10);
            this.progressBar_Progress.Name = "progressBar_Progress";
            this.progressBar_Progress.Size = new Size(604, 23);
            this.progressBar_Progress.TabIndex = 2;
            // 
            // textBox_Log
            // 
            this.textBox_Log.Dock = DockStyle.Fill;
            this.textBox_Log.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.textBox_Log.Location = new Point(0, 10);
            this.textBox_Log.Multiline = true;
            this.textBox_Log.Name = "textBox_Log";
            this.textBox_Log.ReadOnly = true;
            this.textBox_Log.ScrollBars = ScrollBars.Both;
            this.textBox_Log.Size = new Size(604, 333);
            this.textBox_Log.TabIndex = 3;
            this.textBox_Log.WordWrap = false;
            // 
            // panel_Log
            // 
            this.panel_Log.Controls.Add(this.textBox_Log);
            this.panel_Log.Dock = DockStyle.Fill;
            this.panel_Log.Location = new Point(10, 23);
            this.panel_Log.Name = "panel_Log";
            this.panel_Log.Padding = new Padding(0, 10, 0, 0);
            this.panel_Log.Size = new Size(604, 343);
            this.panel_Log.TabIndex = 4;
            // 
            // panel_Progress
            // 
            this.panel_Progress.Controls.Add(this.progressBar_Progress);
            this.panel_Progress.Dock = DockStyle.Bottom;
            this.panel_Progress.Location = new Point(10, 366);
            this.panel_Progress.Name = "panel_Progress";
            this.panel_Progress.Size = new Size(604, 33);
            this.panel_Progress.TabIndex = 1;
            // 
            // ModalOperationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(624, 442);
            this.Controls.Add(this.panel_Log);
            this.Controls.Add(this.panel_Progress);
            this.Controls.Add(this.panel_Cancel);
            this.Controls.Add(this.label_Description);
            this.MinimumSize = new Size(320, 240);
            this.Name = "ModalOperationForm";
            this.Padding = new Padding(10);
            this.StartPosition = FormStartPosition.CenterParent;
            this.panel_Cancel.ResumeLayout(false);
            this.panel_Log.ResumeLayout(false);
            this.panel_Log.PerformLayout();
            this.panel_Progress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

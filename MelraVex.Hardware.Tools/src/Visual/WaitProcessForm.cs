/*
 * Defines a small fixed-size waiting window with a marquee progress bar and a Cancel button, meant
 * to show that an action is running. The code here only builds the controls and starts, tracks and
 * ends no work itself. Whoever shows the form must close it or read Cancel from its DialogResult.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
  public class WaitProcessForm : Form
  {
    public WaitProcessForm ()
    {
      InitializeComponent();
    }

    ProgressBar progressBar1;
    Button button_Cancel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    IContainer components = null;

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent ()
    {
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.button_Cancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(12, 12);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(279, 23);
      // Marquee style animates without a Value, so no progress amount has to be supplied.
      this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar1.TabIndex = 1;
      // 
      // button_Cancel
      // 
      this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Cancel.Location = new System.Drawing.Point(197, 41);
      this.button_Cancel.Name = "button_Cancel";
      this.button_Cancel.Size = new System.Drawing.Size(94, 23);
      this.button_Cancel.TabIndex = 2;
      this.button_Cancel.Text = "Cancel";
      this.button_Cancel.UseVisualStyleBackColor = true;
      // 
      // WaitProcessForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_Cancel;
      this.ClientSize = new System.Drawing.Size(303, 76);
      // With no control box the title bar has no close button, so Cancel or Esc is the user's way
      // to dismiss the window.
      this.ControlBox = false;
      this.Controls.Add(this.button_Cancel);
      this.Controls.Add(this.progressBar1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "WaitProcessForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Waiting for execution of action";
      this.ResumeLayout(false);

    }

  }
}

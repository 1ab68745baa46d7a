/*
 * Shows a block of text in a modal, read-only window with an Ok button. Callers use the static
 * ShowDialod, which builds a TextForm, sets its caption and text box, blocks until the window
 * closes and then disposes it. The constructor is private, so this class gives no other way to
 * create one.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
  public class TextForm : Form
  {
    System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Private, so instances come only from ShowDialod inside this class.
    /// </summary>
    TextForm ()
    {
      InitializeComponent();
    }

    public static void ShowDialod (string Caption, string Text)
    {
      // The using block disposes the form and its controls once ShowDialog returns, because a form
      // shown modally is not disposed when it closes.
      using (TextForm Form = new TextForm()) {
        Form.Text = Caption;
        Form.textBox_Text.Text = Text;
        // Blocks the caller until the user presses Ok or Esc or closes the window; the returned
        // DialogResult is not used.
        Form.ShowDialog();
      }
    }

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent ()
    {
      this.textBox_Text = new System.Windows.Forms.TextBox();
      this.button_Ok = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBox_Text
      // 
      this.textBox_Text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox_Text.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.textBox_Text.Location = new System.Drawing.Point(0, 0);
      // Multiline with both scroll bars and no word wrap, so long lines keep their layout and
      // scroll sideways instead of breaking.
      this.textBox_Text.Multiline = true;
      this.textBox_Text.Name = "textBox_Text";
      this.textBox_Text.ReadOnly = true;
      this.textBox_Text.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.textBox_Text.Size = new System.Drawing.Size(624, 403);
      this.textBox_Text.TabIndex = 1;
      this.textBox_Text.WordWrap = false;
      // 
      // button_Ok
      // 
      this.button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      // Together with CancelButton below, this lets both Esc and the Ok button close the dialog.
      this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Ok.Location = new System.Drawing.Point(485, 409);
      this.button_Ok.Name = "button_Ok";
      this.button_Ok.Size = new System.Drawing.Size(127, 23);
      this.button_Ok.TabIndex = 0;
      this.button_Ok.Text = "Ok";
      this.button_Ok.UseVisualStyleBackColor = true;
      // 
      // TextForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_Ok;
      this.ClientSize = new System.Drawing.Size(624, 444);
      this.Controls.Add(this.button_Ok);
      this.Controls.Add(this.textBox_Text);
      this.Name = "TextForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    private System.Windows.Forms.TextBox textBox_Text;
    private System.Windows.Forms.Button button_Ok;

  }
}

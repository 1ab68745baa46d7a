/*
 * Edits one 16-bit unsigned number through three views kept in step: a decimal spinner, a
 * hexadecimal spinner and sixteen check boxes, one per bit. The value field is the shared state.
 * The Value setter, the check box handler and the two spinner handlers each update it and then
 * push it to the other views. Writing a control's Value or Checked raises its change event, so
 * isUser is cleared around every such write. The handlers then ignore events the code causes and
 * react only to the user's edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
  /// <summary>
  /// Declares no event of its own, so code that embeds the control reads Value to learn what the
  /// user entered.
  /// </summary>
  public class UshortControl : UserControl
  {
    public UshortControl ()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Gets or sets the edited number. The full ushort range 0 to 65535 fits, which matches the
    /// spinners' Maximum of 65535 and their default Minimum of 0.
    /// </summary>
    public ushort Value {
      get {
        return value;
      }
      set {
        // Does nothing when the number is unchanged, so setting the current value raises no
        // control events. The initial 0 already matches the spinners' default value and the
        // unchecked boxes.
        if (this.value != value) {
          this.value = value;

          // Clearing isUser first makes the spinner and check box handlers fired by the writes
          // below return at once. None of them can then rewrite value or the other views in the
          // middle of the update.
          isUser = false;
          // The chained assignment writes the hex spinner first and then the decimal one. The
          // ushort converts to decimal implicitly and never exceeds the 65535 Maximum, so neither
          // write throws.
          numericUpDown_UInt16.Value = numericUpDown_UInt16Hex.Value = value;
          refreshCheckBoxes();
          // Restored only after both spinners and all sixteen boxes show the new number, so later
          // user edits are handled again.
          isUser = true;
        }
      }
    }

    /// <summary>
    /// Shared CheckedChanged handler of all sixteen bit boxes. It rebuilds the whole number from
    /// every box instead of toggling only the sender's bit, so the result depends only on the
    /// boxes' current states.
    /// </summary>
    void checkBox_Dx_CheckedChanged(object sender, EventArgs e)
    {
      if (isUser) {
        // Each box Dn adds bit 2^n. For example, D0 and D4 checked with all others clear give 0x01
        // | 0x10 = 0x11, which the spinners then show as 17 and 11. D15 alone gives 0x8000 =
        // 32768.
        value =
          (ushort)((checkBox_D0.Checked ? 1 : 0) |
                   (checkBox_D1.Checked ? 2 : 0) |
                   (checkBox_D2.Checked ? 4 : 0) |
                   (checkBox_D3.Checked ? 8 : 0) |
                   (checkBox_D4.Checked ? 0x10 : 0) |
                   (checkBox_D5.Checked ? 0x20 : 0) |
                   (checkBox_D6.Checked ? 0x40 : 0) |
                   (checkBox_D7.Checked ? 0x80 : 0) |
                   (checkBox_D8.Checked ? 0x100 : 0) |
                   (checkBox_D9.Checked ? 0x200 : 0) |
                   (checkBox_D10.Checked ? 0x400 : 0) |
                   (checkBox_D11.Checked ? 0x800 : 0) |
                   (checkBox_D12.Checked ? 0x1000 : 0) |
                   (checkBox_D13.Checked ? 0x2000 : 0) |
                   (checkBox_D14.Checked ? 0x4000 : 0) |
                   (checkBox_D15.Checked ? 0x8000 : 0));
        // The check boxes are left alone because they are already the source. Only the spinners
        // are updated, with isUser cleared so their ValueChanged handlers do not call
        // refreshCheckBoxes.
        isUser = false;
        numericUpDown_UInt16.Value = numericUpDown_UInt16Hex.Value = value;
        isUser = true;
      }
    }

    /// <summary>
    /// Runs when the user changes the decimal spinner. It copies that value to the hex spinner,
    /// stores it and sets the bit boxes to match.
    /// </summary>
    void numericUpDown_UInt16_ValueChanged(object sender, EventArgs e)
    {
      if (isUser) {
        isUser = false;
        // The inner assignment sets the hex spinner and yields the same decimal, which is then
        // cast to ushort. The cast stays within ushort because both spinners are limited to
        // 0..65535. For example, 4660 puts 1234 in the hex spinner and checks D2, D4, D5, D9 and
        // D12.
        value = (ushort)(numericUpDown_UInt16Hex.Value = numericUpDown_UInt16.Value);
        refreshCheckBoxes();
        isUser = true;
      }
    }

    /// <summary>
    /// Mirror of the decimal handler for the hex spinner: the decimal spinner receives the value
    /// and the bit boxes follow.
    /// </summary>
    void numericUpDown_UInt16Hex_ValueChanged(object sender, EventArgs e)
    {
      if (isUser) {
        isUser = false;
        // isUser is already cleared here, so the decimal spinner's ValueChanged raised by this
        // write returns at once.
        value = (ushort)(numericUpDown_UInt16.Value = numericUpDown_UInt16Hex.Value);
        refreshCheckBoxes();
        isUser = true;
      }
    }

    /// <summary>
    /// Sets each box Dn from bit n of value; for example, 0x8001 checks D15 and D0 and clears the
    /// rest. Each write can raise CheckedChanged, so every caller clears isUser first. Otherwise
    /// the box handler would rebuild value from a half-refreshed set of boxes, and the remaining
    /// lines would use that changed value.
    /// </summary>
    void refreshCheckBoxes ()
    {
      checkBox_D0.Checked = (value & 1) != 0;
      checkBox_D1.Checked = (value & 2) != 0;
      checkBox_D2.Checked = (value & 4) != 0;
      checkBox_D3.Checked = (value & 8) != 0;
      checkBox_D4.Checked = (value & 0x10) != 0;
      checkBox_D5.Checked = (value & 0x20) != 0;
      checkBox_D6.Checked = (value & 0x40) != 0;
      checkBox_D7.Checked = (value & 0x80) != 0;
      checkBox_D8.Checked = (value & 0x100) != 0;
      checkBox_D9.Checked = (value & 0x200) != 0;
      checkBox_D10.Checked = (value & 0x400) != 0;
      checkBox_D11.Checked = (value & 0x800) != 0;
      checkBox_D12.Checked = (value & 0x1000) != 0;
      checkBox_D13.Checked = (value & 0x2000) != 0;
      checkBox_D14.Checked = (value & 0x4000) != 0;
      checkBox_D15.Checked = (value & 0x8000) != 0;
    }

    /// <summary>
    /// The number shown by all three views. Only the handlers and the Value setter write it, and
    /// each then brings the other views in line.
    /// </summary>
    ushort value;
    /// <summary>
    /// True while no code-driven update is running. Each handler checks it first and acts only on
    /// changes the user makes.
    /// </summary>
    bool isUser = true;

    NumericUpDown numericUpDown_UInt16Hex;
    NumericUpDown numericUpDown_UInt16;
    CheckBox checkBox_D4;
    CheckBox checkBox_D5;
    CheckBox checkBox_D0;
    CheckBox checkBox_D6;
    CheckBox checkBox_D1;
    CheckBox checkBox_D7;
    CheckBox checkBox_D2;
    CheckBox checkBox_D3;
    Label label1;
    CheckBox checkBox_D11;
    CheckBox checkBox_D10;
    CheckBox checkBox_D15;
    CheckBox checkBox_D9;
    CheckBox checkBox_D14;
    CheckBox checkBox_D8;
    CheckBox checkBox_D13;
    CheckBox checkBox_D12;

    /// <summary>
    /// Stays null because InitializeComponent adds nothing to it; Dispose checks for null before
    /// using it.
    /// </summary>
    IContainer components = null;

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the two spinners, the sixteen bit boxes and the HEX label, and places them. It wires
    /// every box to checkBox_Dx_CheckedChanged and each spinner to its own ValueChanged handler.
    /// </summary>
    void InitializeComponent ()
    {
      this.numericUpDown_UInt16Hex = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown_UInt16 = new System.Windows.Forms.NumericUpDown();
      this.checkBox_D4 = new System.Windows.Forms.CheckBox();
      this.checkBox_D5 = new System.Windows.Forms.CheckBox();
      this.checkBox_D0 = new System.Windows.Forms.CheckBox();
      this.checkBox_D6 = new System.Windows.Forms.CheckBox();
      this.checkBox_D1 = new System.Windows.Forms.CheckBox();
      this.checkBox_D7 = new System.Windows.Forms.CheckBox();
      this.checkBox_D2 = new System.Windows.Forms.CheckBox();
      this.checkBox_D3 = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.checkBox_D11 = new System.Windows.Forms.CheckBox();
      this.checkBox_D10 = new System.Windows.Forms.CheckBox();
      this.checkBox_D15 = new System.Windows.Forms.CheckBox();
      this.checkBox_D9 = new System.Windows.Forms.CheckBox();
      this.checkBox_D14 = new System.Windows.Forms.CheckBox();
      this.checkBox_D8 = new System.Windows.Forms.CheckBox();
      this.checkBox_D13 = new System.Windows.Forms.CheckBox();
      this.checkBox_D12 = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UInt16Hex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UInt16)).BeginInit();
      // The BeginInit calls just above hold the spinners in initialisation until the matching
      // EndInit calls near the end. SuspendLayout likewise holds layout until every control is
      // placed.
      this.SuspendLayout();
      // 
      // numericUpDown_UInt16Hex
      // 
      this.numericUpDown_UInt16Hex.Hexadecimal = true;
      this.numericUpDown_UInt16Hex.Location = new System.Drawing.Point(251, 53);
      // Maximum is 65535, the largest ushort, so any value a user can enter fits the cast in the
      // handlers; the hex spinner shows it as FFFF.
      this.numericUpDown_UInt16Hex.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_UInt16Hex.Name = "numericUpDown_UInt16Hex";
      this.numericUpDown_UInt16Hex.Size = new System.Drawing.Size(54, 20);
      this.numericUpDown_UInt16Hex.TabIndex = 22;
      this.numericUpDown_UInt16Hex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericUpDown_UInt16Hex.ValueChanged += new System.EventHandler(this.numericUpDown_UInt16Hex_ValueChanged);
      // 
      // numericUpDown_UInt16
      // 
      this.numericUpDown_UInt16.Location = new System.Drawing.Point(251, 14);
      this.numericUpDown_UInt16.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_UInt16.Name = "numericUpDown_UInt16";
      this.numericUpDown_UInt16.Size = new System.Drawing.Size(54, 20);
      this.numericUpDown_UInt16.TabIndex = 23;
      this.numericUpDown_UInt16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericUpDown_UInt16.ValueChanged += new System.EventHandler(this.numericUpDown_UInt16_ValueChanged);
      // 
      // checkBox_D4
      // 
      this.checkBox_D4.AutoSize = true;
      // Boxes sit in two rows of eight at y 5 and y 42, with the caption above the tick. Within a
      // row, x falls as the bit number rises, so the most significant bit is leftmost, as in a
      // written binary number.
      this.checkBox_D4.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D4.Location = new System.Drawing.Point(96, 42);
      this.checkBox_D4.Name = "checkBox_D4";
      this.checkBox_D4.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D4.TabIndex = 19;
      this.checkBox_D4.Text = "D4";
      this.checkBox_D4.UseVisualStyleBackColor = true;
      this.checkBox_D4.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D5
      // 
      this.checkBox_D5.AutoSize = true;
      this.checkBox_D5.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D5.Location = new System.Drawing.Point(65, 42);
      this.checkBox_D5.Name = "checkBox_D5";
      this.checkBox_D5.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D5.TabIndex = 18;
      this.checkBox_D5.Text = "D5";
      this.checkBox_D5.UseVisualStyleBackColor = true;
      this.checkBox_D5.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D0
      // 
      this.checkBox_D0.AutoSize = true;
      this.checkBox_D0.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D0.Location = new System.Drawing.Point(220, 42);
      this.checkBox_D0.Name = "checkBox_D0";
      this.checkBox_D0.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D0.TabIndex = 21;
      this.checkBox_D0.Text = "D0";
      this.checkBox_D0.UseVisualStyleBackColor = true;
      this.checkBox_D0.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D6
      // 
      this.checkBox_D6.AutoSize = true;
      this.checkBox_D6.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D6.Location = new System.Drawing.Point(34, 42);
      this.checkBox_D6.Name = "checkBox_D6";
      this.checkBox_D6.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D6.TabIndex = 20;
      this.checkBox_D6.Text = "D6";
      this.checkBox_D6.UseVisualStyleBackColor = true;
      this.checkBox_D6.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D1
      // 
      this.checkBox_D1.AutoSize = true;
      this.checkBox_D1.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D1.Location = new System.Drawing.Point(189, 42);
      this.checkBox_D1.Name = "checkBox_D1";
      this.checkBox_D1.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D1.TabIndex = 15;
      this.checkBox_D1.Text = "D1";
      this.checkBox_D1.UseVisualStyleBackColor = true;
      this.checkBox_D1.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D7
      // 
      this.checkBox_D7.AutoSize = true;
      this.checkBox_D7.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D7.Location = new System.Drawing.Point(3, 42);
      this.checkBox_D7.Name = "checkBox_D7";
      this.checkBox_D7.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D7.TabIndex = 14;
      this.checkBox_D7.Text = "D7";
      this.checkBox_D7.UseVisualStyleBackColor = true;
      this.checkBox_D7.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D2
      // 
      this.checkBox_D2.AutoSize = true;
      this.checkBox_D2.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D2.Location = new System.Drawing.Point(158, 42);
      this.checkBox_D2.Name = "checkBox_D2";
      this.checkBox_D2.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D2.TabIndex = 17;
      this.checkBox_D2.Text = "D2";
      this.checkBox_D2.UseVisualStyleBackColor = true;
      this.checkBox_D2.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D3
      // 
      this.checkBox_D3.AutoSize = true;
      this.checkBox_D3.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D3.Location = new System.Drawing.Point(127, 42);
      this.checkBox_D3.Name = "checkBox_D3";
      this.checkBox_D3.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D3.TabIndex = 16;
      this.checkBox_D3.Text = "D3";
      this.checkBox_D3.UseVisualStyleBackColor = true;
      this.checkBox_D3.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      // Placed just right of the hex spinner to mark it as the hexadecimal view.
      this.label1.Location = new System.Drawing.Point(311, 58);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(29, 13);
      this.label1.TabIndex = 24;
      this.label1.Text = "HEX";
      // 
      // checkBox_D11
      // 
      this.checkBox_D11.AutoSize = true;
      this.checkBox_D11.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D11.Location = new System.Drawing.Point(124, 5);
      this.checkBox_D11.Name = "checkBox_D11";
      this.checkBox_D11.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D11.TabIndex = 16;
      this.checkBox_D11.Text = "D11";
      this.checkBox_D11.UseVisualStyleBackColor = true;
      this.checkBox_D11.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D10
      // 
      this.checkBox_D10.AutoSize = true;
      this.checkBox_D10.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D10.Location = new System.Drawing.Point(155, 5);
      this.checkBox_D10.Name = "checkBox_D10";
      this.checkBox_D10.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D10.TabIndex = 17;
      this.checkBox_D10.Text = "D10";
      this.checkBox_D10.UseVisualStyleBackColor = true;
      this.checkBox_D10.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D15
      // 
      this.checkBox_D15.AutoSize = true;
      this.checkBox_D15.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      // D15 starts the top row at the left edge. The top row sits level with the decimal spinner,
      // and the bottom row sits level with the hex spinner.
      this.checkBox_D15.Location = new System.Drawing.Point(0, 5);
      this.checkBox_D15.Name = "checkBox_D15";
      this.checkBox_D15.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D15.TabIndex = 14;
      this.checkBox_D15.Text = "D15";
      this.checkBox_D15.UseVisualStyleBackColor = true;
      this.checkBox_D15.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D9
      // 
      this.checkBox_D9.AutoSize = true;
      this.checkBox_D9.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D9.Location = new System.Drawing.Point(189, 5);
      this.checkBox_D9.Name = "checkBox_D9";
      this.checkBox_D9.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D9.TabIndex = 15;
      this.checkBox_D9.Text = "D9";
      this.checkBox_D9.UseVisualStyleBackColor = true;
      this.checkBox_D9.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D14
      // 
      this.checkBox_D14.AutoSize = true;
      this.checkBox_D14.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D14.Location = new System.Drawing.Point(31, 5);
      this.checkBox_D14.Name = "checkBox_D14";
      this.checkBox_D14.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D14.TabIndex = 20;
      this.checkBox_D14.Text = "D14";
      this.checkBox_D14.UseVisualStyleBackColor = true;
      this.checkBox_D14.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D8
      // 
      this.checkBox_D8.AutoSize = true;
      this.checkBox_D8.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D8.Location = new System.Drawing.Point(220, 5);
      this.checkBox_D8.Name = "checkBox_D8";
      this.checkBox_D8.Size = new System.Drawing.Size(25, 31);
      this.checkBox_D8.TabIndex = 21;
      this.checkBox_D8.Text = "D8";
      this.checkBox_D8.UseVisualStyleBackColor = true;
      this.checkBox_D8.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D13
      // 
      this.checkBox_D13.AutoSize = true;
      this.checkBox_D13.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D13.Location = new System.Drawing.Point(62, 5);
      this.checkBox_D13.Name = "checkBox_D13";
      this.checkBox_D13.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D13.TabIndex = 18;
      this.checkBox_D13.Text = "D13";
      this.checkBox_D13.UseVisualStyleBackColor = true;
      this.checkBox_D13.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // checkBox_D12
      // 
      this.checkBox_D12.AutoSize = true;
      this.checkBox_D12.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.checkBox_D12.Location = new System.Drawing.Point(93, 5);
      this.checkBox_D12.Name = "checkBox_D12";
      this.checkBox_D12.Size = new System.Drawing.Size(31, 31);
      this.checkBox_D12.TabIndex = 19;
      this.checkBox_D12.Text = "D12";
      this.checkBox_D12.UseVisualStyleBackColor = true;
      this.checkBox_D12.CheckedChanged += new System.EventHandler(this.checkBox_Dx_CheckedChanged);
      // 
      // UInt16Control
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.numericUpDown_UInt16Hex);
      this.Controls.Add(this.numericUpDown_UInt16);
      this.Controls.Add(this.checkBox_D12);
      this.Controls.Add(this.checkBox_D4);
      this.Controls.Add(this.checkBox_D13);
      this.Controls.Add(this.checkBox_D5);
      this.Controls.Add(this.checkBox_D8);
      this.Controls.Add(this.checkBox_D14);
      this.Controls.Add(this.checkBox_D0);
      this.Controls.Add(this.checkBox_D9);
      this.Controls.Add(this.checkBox_D6);
      this.Controls.Add(this.checkBox_D15);
      this.Controls.Add(this.checkBox_D1);
      this.Controls.Add(this.checkBox_D10);
      this.Controls.Add(this.checkBox_D7);
      this.Controls.Add(this.checkBox_D11);
      this.Controls.Add(this.checkBox_D2);
      this.Controls.Add(this.checkBox_D3);
      // Name is set to the string UInt16Control, not the class name, so anything that finds the
      // control by Name must use this string.
      this.Name = "UInt16Control";
      this.Size = new System.Drawing.Size(345, 80);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UInt16Hex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UInt16)).EndInit();
      // Layout resumes only after EndInit has finished the spinners' initialisation, and
      // PerformLayout then applies the suspended layout in one pass.
      this.ResumeLayout(false);
      this.PerformLayout();

    }

  }
}

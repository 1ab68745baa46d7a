/*
 * Keeps one byte value in step across eight bit check boxes and two up-down fields, one decimal
 * and one hexadecimal, both limited to 0 to 255. An edit in any of these views recomputes the
 * stored byte and pushes it to the other views, and the Value property does the same when code
 * sets it. The shared isUser flag is cleared around every update the control makes to its own
 * children, so the change events those updates raise are ignored and do not feed back into the
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools.Visual
{
    /// <summary>
    /// Elemet for set value one byte 
    /// </summary>
    public class ByteControl : UserControl
    {
        /// <summary>
        /// Value of byte
        /// </summary>
        private byte value;

        private CheckBox checkBox_D4;
        private CheckBox checkBox_D5;
        private CheckBox checkBox_D0;
        private CheckBox checkBox_D6;
        private CheckBox checkBox_D1;
        private CheckBox checkBox_D7;
        private CheckBox checkBox_D2;
        private CheckBox checkBox_D3;
        private NumericUpDown numericUpDown_Byte;
        private NumericUpDown numericUpDown_ByteHex;
        private Label label1;
        /// <summary>
        /// False while this control itself writes to its child controls; every handler does nothing
        /// then, which stops updates from bouncing between views.
        /// </summary>
        private bool isUser = true;

        private IContainer components = null;

        public ByteControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Getting and set value of bytes
        /// </summary>
        public byte Value
        {
            get
            {
                return value;
            }
            set
            {
                // Cleared before touching the child controls, because each assignment below raises
                // a change event that must be ignored.
                isUser = false;
                
                this.value = value;

                refreshCheckBoxes();
                numericUpDown_Byte.Value = value;
                numericUpDown_ByteHex.Value = value;
                isUser = true;
            }
        }


        private void checkBox_Dx_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // Each checked box adds its bit weight; for example, D0, D2 and D7 checked give 1
                // + 4 + 128 = 133.
                value = (byte)(
                            (checkBox_D0.Checked ? 1 : 0) |
                            (checkBox_D1.Checked ? 2 : 0) |
                            (checkBox_D2.Checked ? 4 : 0) |
                            (checkBox_D3.Checked ? 8 : 0) |
                            (checkBox_D4.Checked ? 16 : 0) |
                            (checkBox_D5.Checked ? 32 : 0) |
                            (checkBox_D6.Checked ? 64 : 0) |
                            (checkBox_D7.Checked ? 128 : 0)
                            );

                isUser = false;
                // The chained assignment sets the hex field first and then the decimal field, both
                // to the new byte.
                numericUpDown_Byte.Value = numericUpDown_ByteHex.Value = value;
                isUser = true;
            }
        }

        private void numericUpDown_Byte_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                isUser = false;
                // The decimal field's value is copied to the hex field and then cast to byte; the
                // fields' 0 to 255 range keeps the cast in range.
                value = (byte)(numericUpDown_ByteHex.Value = numericUpDown_Byte.Value);

                refreshCheckBoxes();
                isUser = true;    
            }
        }

        private void numericUpDown_ByteHex_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                isUser = false;
                
                value = (byte)(numericUpDown_Byte.Value = numericUpDown_ByteHex.Value);
                
                refreshCheckBoxes();

                isUser = true;
            }
        }


        /// <summary>
        /// Sets each box from one bit of value; for 133 this checks only D0, D2 and D7. Callers
        /// clear isUser first so the resulting CheckedChanged events are ignored.
        /// </summary>
        private void refreshCheckBoxes()
        {
            checkBox_D0.Checked = (value & 1) != 0;
            checkBox_D1.Checked = (value & 2) != 0;
            checkBox_D2.Checked = (value & 4) != 0;
            checkBox_D3.Checked = (value & 8) != 0;
            checkBox_D4.Checked = (value & 16) != 0;
            checkBox_D5.Checked = (value & 32) != 0;
            checkBox_D6.Checked = (value & 64) != 0;
            checkBox_D7.Checked = (value & 128) != 0;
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
            this.checkBox_D4 = new CheckBox();
            this.checkBox_D5 = new CheckBox();
            this.checkBox_D0 = new CheckBox();
            this.checkBox_D6 = new CheckBox();
            this.checkBox_D1 = new CheckBox();
            this.checkBox_D7 = new CheckBox();
            this.checkBox_D2 = new CheckBox();
            this.checkBox_D3 = new CheckBox();
            this.numericUpDown_Byte = new NumericUpDown();
            this.numericUpDown_ByteHex = new NumericUpDown();
            this.label1 = new Label();
            ((ISupportInitialize)(this.numericUpDown_Byte)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_ByteHex)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_D4
            // 
            this.checkBox_D4.AutoSize = true;
            this.checkBox_D4.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D4.Location = new Point(96, 10);
            this.checkBox_D4.Name = "checkBox_D4";
            this.checkBox_D4.Size = new Size(25, 31);
            this.checkBox_D4.TabIndex = 10;
            this.checkBox_D4.Text = "D4";
            this.checkBox_D4.UseVisualStyleBackColor = true;
            this.checkBox_D4.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D5
            // 
            this.checkBox_D5.AutoSize = true;
            this.checkBox_D5.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D5.Location = new Point(65, 10);
            this.checkBox_D5.Name = "checkBox_D5";
            this.checkBox_D5.Size = new Size(25, 31);
            this.checkBox_D5.TabIndex = 9;
            this.checkBox_D5.Text = "D5";
            this.checkBox_D5.UseVisualStyleBackColor = true;
            this.checkBox_D5.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D0
            // 
            this.checkBox_D0.AutoSize = true;
            this.checkBox_D0.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D0.Location = new Point(220, 10);
            this.checkBox_D0.Name = "checkBox_D0";
            this.checkBox_D0.Size = new Size(25, 31);
            this.checkBox_D0.TabIndex = 12;
            this.checkBox_D0.Text = "D0";
            this.checkBox_D0.UseVisualStyleBackColor = true;
            this.checkBox_D0.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D6
            // 
            this.checkBox_D6.AutoSize = true;
            this.checkBox_D6.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D6.Location = new Point(34, 10);
            this.checkBox_D6.Name = "checkBox_D6";
            this.checkBox_D6.Size = new Size(25, 31);
            this.checkBox_D6.TabIndex = 11;
            this.checkBox_D6.Text = "D6";
            this.checkBox_D6.UseVisualStyleBackColor = true;
            this.checkBox_D6.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D1
            // 
            this.checkBox_D1.AutoSize = true;
            this.checkBox_D1.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D1.Location = new Point(189, 10);
            this.checkBox_D1.Name = "checkBox_D1";
            this.checkBox_D1.Size = new Size(25, 31);
            this.checkBox_D1.TabIndex = 6;
            this.checkBox_D1.Text = "D1";
            this.checkBox_D1.UseVisualStyleBackColor = true;
            this.checkBox_D1.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D7
            // 
            this.checkBox_D7.AutoSize = true;
            this.checkBox_D7.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D7.Location = new Point(3, 10);
            this.checkBox_D7.Name = "checkBox_D7";
            this.checkBox_D7.Size = new Size(25, 31);
            this.checkBox_D7.TabIndex = 5;
            this.checkBox_D7.Text = "D7";
            this.checkBox_D7.UseVisualStyleBackColor = true;
            this.checkBox_D7.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D2
            // 
            this.checkBox_D2.AutoSize = true;
            this.checkBox_D2.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D2.Location = new Point(158, 10);
            this.checkBox_D2.Name = "checkBox_D2";
            this.checkBox_D2.Size = new Size(25, 31);
            this.checkBox_D2.TabIndex = 8;
            this.checkBox_D2.Text = "D2";
            this.checkBox_D2.UseVisualStyleBackColor = true;
            this.checkBox_D2.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // checkBox_D3
            // 
            this.checkBox_D3.AutoSize = true;
            this.checkBox_D3.CheckAlign = ContentAlignment.BottomCenter;
            this.checkBox_D3.Location = new Point(127, 10);
            this.checkBox_D3.Name = "checkBox_D3";
            this.checkBox_D3.Size = new Size(25, 31);
            this.checkBox_D3.TabIndex = 7;
            this.checkBox_D3.Text = "D3";
            this.checkBox_D3.UseVisualStyleBackColor = true;
            this.checkBox_D3.CheckedChanged += new EventHandler(this.checkBox_Dx_CheckedChanged);
            // 
            // numericUpDown_Byte
            // 
            this.numericUpDown_Byte.Location = new Point(251, 3);
            this.numericUpDown_Byte.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_Byte.Name = "numericUpDown_Byte";
            this.numericUpDown_Byte.Size = new Size(54, 20);
            this.numericUpDown_Byte.TabIndex = 13;
            this.numericUpDown_Byte.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown_Byte.ValueChanged += new EventHandler(this.numericUpDown_Byte_ValueChanged);
            // 
            // numericUpDown_ByteHex
            // 
            this.numericUpDown_ByteHex.Hexadecimal = true;
            this.numericUpDown_ByteHex.Location = new Point(251, 29);
            this.numericUpDown_ByteHex.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_ByteHex.Name = "numericUpDown_ByteHex";
            this.numericUpDown_ByteHex.Size = new Size(54, 20);
            this.numericUpDown_ByteHex.TabIndex = 13;
            this.numericUpDown_ByteHex.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown_ByteHex.ValueChanged += new EventHandler(this.numericUpDown_ByteHex_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(311, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "HEX";
            // 
            // ByteControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDown_ByteHex);
            this.Controls.Add(this.numericUpDown_Byte);
            this.Controls.Add(this.checkBox_D4);
            this.Controls.Add(this.checkBox_D5);
            this.Controls.Add(this.checkBox_D0);
            this.Controls.Add(this.checkBox_D6);
            this.Controls.Add(this.checkBox_D1);
            this.Controls.Add(this.checkBox_D7);
            this.Controls.Add(this.checkBox_D2);
            this.Controls.Add(this.checkBox_D3);
            this.Name = "ByteControl";
            this.Size = new Size(345, 52);
            ((ISupportInitialize)(this.numericUpDown_Byte)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_ByteHex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}

namespace MelraVex.Hardware.Devices.Controls
{
    partial class UsbFrameNumberPulserControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label_Capbilities = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown_FrameNumber = new System.Windows.Forms.NumericUpDown();
            this.button_Pulse = new System.Windows.Forms.Button();
            this.label_PreviousNotCompleted = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FrameNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Capbilities
            // 
            this.label_Capbilities.AutoSize = true;
            this.label_Capbilities.Location = new System.Drawing.Point(6, 31);
            this.label_Capbilities.Name = "label_Capbilities";
            this.label_Capbilities.Size = new System.Drawing.Size(52, 13);
            this.label_Capbilities.TabIndex = 48;
            this.label_Capbilities.Text = "Capability";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "USB frame number";
            // 
            // numericUpDown_FrameNumber
            // 
            this.numericUpDown_FrameNumber.Location = new System.Drawing.Point(108, 6);
            this.numericUpDown_FrameNumber.Maximum = new decimal(new int[] {
            2047,
            0,
            0,
            0});
            this.numericUpDown_FrameNumber.Name = "numericUpDown_FrameNumber";
            this.numericUpDown_FrameNumber.Size = new System.Drawing.Size(86, 20);
            this.numericUpDown_FrameNumber.TabIndex = 1;
            this.numericUpDown_FrameNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // button_Pulse
            // 
            this.button_Pulse.Location = new System.Drawing.Point(200, 6);
            this.button_Pulse.Name = "button_Pulse";
            this.button_Pulse.Size = new System.Drawing.Size(118, 23);
            this.button_Pulse.TabIndex = 0;
            this.button_Pulse.Text = "Pulse";
            this.button_Pulse.UseVisualStyleBackColor = false;
            this.button_Pulse.Click += new System.EventHandler(this.button_Pulse_Click);
            // 
            // label_PreviousNotCompleted
            // 
            this.label_PreviousNotCompleted.AutoSize = true;
            this.label_PreviousNotCompleted.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_PreviousNotCompleted.Location = new System.Drawing.Point(6, 47);
            this.label_PreviousNotCompleted.Margin = new System.Windows.Forms.Padding(3);
            this.label_PreviousNotCompleted.Name = "label_PreviousNotCompleted";
            this.label_PreviousNotCompleted.Size = new System.Drawing.Size(158, 15);
            this.label_PreviousNotCompleted.TabIndex = 54;
            this.label_PreviousNotCompleted.Text = "Previous pulse is not completed";
            // 
            // UsbFrameNumberPulserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.label_PreviousNotCompleted);
            this.Controls.Add(this.label_Capbilities);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDown_FrameNumber);
            this.Controls.Add(this.button_Pulse);
            this.Enabled = false;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UsbFrameNumberPulserControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(324, 68);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FrameNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_Pulse;
        private System.Windows.Forms.NumericUpDown numericUpDown_FrameNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_Capbilities;
        private System.Windows.Forms.Label label_PreviousNotCompleted;
    }
}

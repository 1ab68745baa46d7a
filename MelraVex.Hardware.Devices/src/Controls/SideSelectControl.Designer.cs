namespace MelraVex.Hardware.Devices.Controls
{
	partial class SideSelectControl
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
			this.radioButton_SideRight = new System.Windows.Forms.RadioButton();
			this.radioButton_SideBoth = new System.Windows.Forms.RadioButton();
			this.radioButton_SideLeft = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// radioButton_SideRight
			// 
			this.radioButton_SideRight.AutoSize = true;
			this.radioButton_SideRight.Location = new System.Drawing.Point(175, 3);
			this.radioButton_SideRight.Name = "radioButton_SideRight";
			this.radioButton_SideRight.Size = new System.Drawing.Size(50, 17);
			this.radioButton_SideRight.TabIndex = 2;
			this.radioButton_SideRight.Text = "Right";
			this.radioButton_SideRight.UseVisualStyleBackColor = true;
			this.radioButton_SideRight.CheckedChanged += new System.EventHandler(this.radioButton_SideRight_CheckedChanged);
			// 
			// radioButton_SideBoth
			// 
			this.radioButton_SideBoth.AutoSize = true;
			this.radioButton_SideBoth.Checked = true;
			this.radioButton_SideBoth.Location = new System.Drawing.Point(124, 3);
			this.radioButton_SideBoth.Name = "radioButton_SideBoth";
			this.radioButton_SideBoth.Size = new System.Drawing.Size(47, 17);
			this.radioButton_SideBoth.TabIndex = 1;
			this.radioButton_SideBoth.TabStop = true;
			this.radioButton_SideBoth.Text = "Both";
			this.radioButton_SideBoth.UseVisualStyleBackColor = true;
			this.radioButton_SideBoth.CheckedChanged += new System.EventHandler(this.radioButton_SideBoth_CheckedChanged);
			// 
			// radioButton_SideLeft
			// 
			this.radioButton_SideLeft.AutoSize = true;
			this.radioButton_SideLeft.Location = new System.Drawing.Point(61, 3);
			this.radioButton_SideLeft.Name = "radioButton_SideLeft";
			this.radioButton_SideLeft.Size = new System.Drawing.Size(43, 17);
			this.radioButton_SideLeft.TabIndex = 0;
			this.radioButton_SideLeft.Text = "Left";
			this.radioButton_SideLeft.UseVisualStyleBackColor = true;
			this.radioButton_SideLeft.CheckedChanged += new System.EventHandler(this.radioButton_SideLeft_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Side:";
			// 
			// SideSelectControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.radioButton_SideRight);
			this.Controls.Add(this.radioButton_SideBoth);
			this.Controls.Add(this.radioButton_SideLeft);
			this.Name = "SideSelectControl";
			this.Size = new System.Drawing.Size(241, 24);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.RadioButton radioButton_SideRight;
		private System.Windows.Forms.RadioButton radioButton_SideBoth;
		private System.Windows.Forms.RadioButton radioButton_SideLeft;
		private System.Windows.Forms.Label label1;
	}
}

namespace MelraVex.Hardware.Devices.Controls
{
	partial class ScaleControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.radioButton = new System.Windows.Forms.RadioButton();
			this.label_Unit = new System.Windows.Forms.Label();
			this.numericComboBox = new MelraVex.Hardware.Tools.Visual.NumericComboBox();
			this.SuspendLayout();
			// 
			// radioButton
			// 
			this.radioButton.Location = new System.Drawing.Point(1, 1);
			this.radioButton.Margin = new System.Windows.Forms.Padding(1);
			this.radioButton.Name = "radioButton";
			this.radioButton.Size = new System.Drawing.Size(109, 21);
			this.radioButton.TabIndex = 18;
			this.radioButton.UseVisualStyleBackColor = true;
			this.radioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// label_Unit
			// 
			this.label_Unit.Location = new System.Drawing.Point(208, 1);
			this.label_Unit.Margin = new System.Windows.Forms.Padding(1);
			this.label_Unit.Name = "label_Unit";
			this.label_Unit.Size = new System.Drawing.Size(49, 21);
			this.label_Unit.TabIndex = 17;
			this.label_Unit.Text = "?/mm";
			this.label_Unit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericComboBox
			// 
			this.numericComboBox.FormattingEnabled = true;
			this.numericComboBox.Location = new System.Drawing.Point(112, 1);
			this.numericComboBox.Margin = new System.Windows.Forms.Padding(1);
			this.numericComboBox.Name = "numericComboBox";
			this.numericComboBox.Size = new System.Drawing.Size(94, 21);
			this.numericComboBox.TabIndex = 19;
			this.numericComboBox.NumericValueChanged += new System.EventHandler(this.numericComboBox_NumericValueChanged);
			// 
			// ScaleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.numericComboBox);
			this.Controls.Add(this.radioButton);
			this.Controls.Add(this.label_Unit);
			this.Name = "ScaleControl";
			this.Size = new System.Drawing.Size(258, 23);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.RadioButton radioButton;
		private System.Windows.Forms.Label label_Unit;
		private MelraVex.Hardware.Tools.Visual.NumericComboBox numericComboBox;
	}
}

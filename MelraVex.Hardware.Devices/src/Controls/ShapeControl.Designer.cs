namespace MelraVex.Hardware.Devices.Controls
{
	partial class ShapeControl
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
			this.groupBox_Period = new System.Windows.Forms.GroupBox();
			this.numericUpDown_PriodCount = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label_PeriodSec = new System.Windows.Forms.Label();
			this.label_PeriodFreq = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBox_Waveform = new System.Windows.Forms.ComboBox();
			this.groupBox_Duration = new System.Windows.Forms.GroupBox();
			this.numericUpDown_DurationSamples = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label_DurationSec = new System.Windows.Forms.Label();
			this.groupBox_Period.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PriodCount)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox_Duration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DurationSamples)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_Period
			// 
			this.groupBox_Period.Controls.Add(this.numericUpDown_PriodCount);
			this.groupBox_Period.Controls.Add(this.label3);
			this.groupBox_Period.Controls.Add(this.label_PeriodSec);
			this.groupBox_Period.Controls.Add(this.label_PeriodFreq);
			this.groupBox_Period.Controls.Add(this.label7);
			this.groupBox_Period.Controls.Add(this.label8);
			this.groupBox_Period.Location = new System.Drawing.Point(96, 81);
			this.groupBox_Period.Name = "groupBox_Period";
			this.groupBox_Period.Size = new System.Drawing.Size(159, 99);
			this.groupBox_Period.TabIndex = 2;
			this.groupBox_Period.TabStop = false;
			this.groupBox_Period.Text = "Periodicity";
			// 
			// numericUpDown_PriodCount
			// 
			this.numericUpDown_PriodCount.DecimalPlaces = 6;
			this.numericUpDown_PriodCount.Location = new System.Drawing.Point(6, 19);
			this.numericUpDown_PriodCount.Maximum = new decimal(new int[] {
			1000000,
			0,
			0,
			0});
			this.numericUpDown_PriodCount.Minimum = new decimal(new int[] {
			25,
			0,
			0,
			131072});
			this.numericUpDown_PriodCount.Name = "numericUpDown_PriodCount";
			this.numericUpDown_PriodCount.Size = new System.Drawing.Size(91, 20);
			this.numericUpDown_PriodCount.TabIndex = 2;
			this.numericUpDown_PriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_PriodCount.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown_PriodCount.ValueChanged += new System.EventHandler(this.numericUpDown_PriodCount_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(103, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "periods";
			// 
			// label_PeriodSec
			// 
			this.label_PeriodSec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_PeriodSec.Location = new System.Drawing.Point(6, 70);
			this.label_PeriodSec.Name = "label_PeriodSec";
			this.label_PeriodSec.Size = new System.Drawing.Size(91, 20);
			this.label_PeriodSec.TabIndex = 5;
			this.label_PeriodSec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_PeriodFreq
			// 
			this.label_PeriodFreq.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_PeriodFreq.Location = new System.Drawing.Point(6, 44);
			this.label_PeriodFreq.Name = "label_PeriodFreq";
			this.label_PeriodFreq.Size = new System.Drawing.Size(91, 20);
			this.label_PeriodFreq.TabIndex = 5;
			this.label_PeriodFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(103, 74);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "sec";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(103, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(20, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Hz";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboBox_Waveform);
			this.groupBox2.Location = new System.Drawing.Point(3, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(87, 177);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Waveform";
			// 
			// comboBox_Waveform
			// 
			this.comboBox_Waveform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Waveform.FormattingEnabled = true;
			this.comboBox_Waveform.Location = new System.Drawing.Point(6, 19);
			this.comboBox_Waveform.Name = "comboBox_Waveform";
			this.comboBox_Waveform.Size = new System.Drawing.Size(75, 21);
			this.comboBox_Waveform.TabIndex = 7;
			// 
			// groupBox_Duration
			// 
			this.groupBox_Duration.Controls.Add(this.numericUpDown_DurationSamples);
			this.groupBox_Duration.Controls.Add(this.label9);
			this.groupBox_Duration.Controls.Add(this.label6);
			this.groupBox_Duration.Controls.Add(this.label_DurationSec);
			this.groupBox_Duration.Location = new System.Drawing.Point(96, 3);
			this.groupBox_Duration.Name = "groupBox_Duration";
			this.groupBox_Duration.Size = new System.Drawing.Size(159, 72);
			this.groupBox_Duration.TabIndex = 1;
			this.groupBox_Duration.TabStop = false;
			this.groupBox_Duration.Text = "Duration";
			// 
			// numericUpDown_DurationSamples
			// 
			this.numericUpDown_DurationSamples.Location = new System.Drawing.Point(6, 19);
			this.numericUpDown_DurationSamples.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown_DurationSamples.Name = "numericUpDown_DurationSamples";
			this.numericUpDown_DurationSamples.Size = new System.Drawing.Size(91, 20);
			this.numericUpDown_DurationSamples.TabIndex = 0;
			this.numericUpDown_DurationSamples.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_DurationSamples.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown_DurationSamples.ValueChanged += new System.EventHandler(this.numericUpDown_DurationSamples_ValueChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(103, 21);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(45, 13);
			this.label9.TabIndex = 5;
			this.label9.Text = "samples";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(103, 47);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "sec";
			// 
			// label_DurationSec
			// 
			this.label_DurationSec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_DurationSec.Location = new System.Drawing.Point(6, 43);
			this.label_DurationSec.Name = "label_DurationSec";
			this.label_DurationSec.Size = new System.Drawing.Size(91, 20);
			this.label_DurationSec.TabIndex = 5;
			this.label_DurationSec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ShapeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.groupBox_Period);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox_Duration);
			this.Name = "ShapeControl";
			this.Size = new System.Drawing.Size(258, 183);
			this.groupBox_Period.ResumeLayout(false);
			this.groupBox_Period.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PriodCount)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox_Duration.ResumeLayout(false);
			this.groupBox_Duration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DurationSamples)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBox_Period;
		private System.Windows.Forms.NumericUpDown numericUpDown_PriodCount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox_Duration;
		private System.Windows.Forms.NumericUpDown numericUpDown_DurationSamples;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label_PeriodSec;
		private System.Windows.Forms.Label label_PeriodFreq;
		private System.Windows.Forms.Label label_DurationSec;
		private System.Windows.Forms.ComboBox comboBox_Waveform;
	}
}

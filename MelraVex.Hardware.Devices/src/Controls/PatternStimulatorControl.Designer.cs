namespace MelraVex.Hardware.Devices.Controls
{
	partial class PatternStimulatorControl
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
			this.comboBox_PatternType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_PatternPointType = new System.Windows.Forms.ComboBox();
			this.button_Pattern1 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).BeginInit();
			this.panel_Next2.SuspendLayout();
			this.panel_Next1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Next2
			// 
			this.panel_Next2.AutoSize = true;
			this.panel_Next2.Controls.Add(this.label1);
			this.panel_Next2.Controls.Add(this.button_Pattern1);
			this.panel_Next2.Controls.Add(this.comboBox_PatternPointType);
			this.panel_Next2.Controls.Add(this.comboBox_PatternType);
			this.panel_Next2.Controls.Add(this.label2);
			this.panel_Next2.Size = new System.Drawing.Size(408, 60);
			// 
			// panel_Next1
			// 
			this.panel_Next1.Size = new System.Drawing.Size(593, 161);
			// 
			// comboBox_PatternType
			// 
			this.comboBox_PatternType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_PatternType.FormattingEnabled = true;
			this.comboBox_PatternType.Items.AddRange(new object[] {
			"64 x 48",
			"32 x 24",
			"16 x 12",
			"8 x 6",
			"4 x 3"});
			this.comboBox_PatternType.Location = new System.Drawing.Point(71, 7);
			this.comboBox_PatternType.Name = "comboBox_PatternType";
			this.comboBox_PatternType.Size = new System.Drawing.Size(121, 21);
			this.comboBox_PatternType.TabIndex = 0;
			this.comboBox_PatternType.SelectedIndexChanged += new System.EventHandler(this.comboBox_PatternType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Field type:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(224, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Point size:";
			// 
			// comboBox_PatternPointType
			// 
			this.comboBox_PatternPointType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_PatternPointType.FormattingEnabled = true;
			this.comboBox_PatternPointType.Items.AddRange(new object[] {
			"Small",
			"Middle",
			"Big"});
			this.comboBox_PatternPointType.Location = new System.Drawing.Point(284, 7);
			this.comboBox_PatternPointType.Name = "comboBox_PatternPointType";
			this.comboBox_PatternPointType.Size = new System.Drawing.Size(121, 21);
			this.comboBox_PatternPointType.TabIndex = 0;
			this.comboBox_PatternPointType.SelectedIndexChanged += new System.EventHandler(this.comboBox_PatternPointType_SelectedIndexChanged);
			// 
			// button_Pattern1
			// 
			this.button_Pattern1.Location = new System.Drawing.Point(3, 34);
			this.button_Pattern1.Name = "button_Pattern1";
			this.button_Pattern1.Size = new System.Drawing.Size(227, 23);
			this.button_Pattern1.TabIndex = 4;
			this.button_Pattern1.Text = "1. Stimuls quantity: maximum; period 500 ms";
			this.button_Pattern1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.button_Pattern1.UseVisualStyleBackColor = true;
			this.button_Pattern1.Click += new System.EventHandler(this.button_Pattern1_Click);
			// 
			// PatternStimulatorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "PatternStimulatorControl";
			this.Size = new System.Drawing.Size(616, 190);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).EndInit();
			this.panel_Next2.ResumeLayout(false);
			this.panel_Next2.PerformLayout();
			this.panel_Next1.ResumeLayout(false);
			this.panel_Next1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox_PatternType;
		private System.Windows.Forms.ComboBox comboBox_PatternPointType;
		private System.Windows.Forms.Button button_Pattern1;
		private System.Windows.Forms.Label label1;
	}
}

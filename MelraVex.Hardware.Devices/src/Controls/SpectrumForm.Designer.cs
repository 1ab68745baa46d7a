namespace MelraVex.Hardware.Devices.Controls
{
    partial class SpectrumForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_WinType = new System.Windows.Forms.ComboBox();
            this.checkBox_Scale0Hz = new System.Windows.Forms.CheckBox();
            this.button_Scale = new System.Windows.Forms.Button();
            this.label_TransformCounter = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_WinAlpha = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ChannelNumber = new System.Windows.Forms.NumericUpDown();
            this.label_Info = new System.Windows.Forms.Label();
            this.button_StartStop = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown_SamplesCount = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.spectrumChart11 = new SpectrumChart1();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WinAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChannelNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SamplesCount)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.comboBox_WinType);
            this.panel1.Controls.Add(this.checkBox_Scale0Hz);
            this.panel1.Controls.Add(this.button_Scale);
            this.panel1.Controls.Add(this.label_TransformCounter);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.numericUpDown_WinAlpha);
            this.panel1.Controls.Add(this.numericUpDown_ChannelNumber);
            this.panel1.Controls.Add(this.label_Info);
            this.panel1.Controls.Add(this.button_StartStop);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.numericUpDown_SamplesCount);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(589, 88);
            this.panel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(181, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Alpha:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Window:";
            // 
            // comboBox_WinType
            // 
            this.comboBox_WinType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WinType.FormattingEnabled = true;
            this.comboBox_WinType.Items.AddRange(new object[] {
            "None",
            "Bartlett",
            "Blackman",
            "BlackmanStd",
            "BlackmanOpt",
            "Hamming",
            "WinHann",
            "WinKaiser"});
            this.comboBox_WinType.Location = new System.Drawing.Point(58, 58);
            this.comboBox_WinType.Name = "comboBox_WinType";
            this.comboBox_WinType.Size = new System.Drawing.Size(117, 21);
            this.comboBox_WinType.TabIndex = 9;
            this.comboBox_WinType.SelectedIndexChanged += new System.EventHandler(this.comboBox_Window_SelectedIndexChanged);
            // 
            // checkBox_Scale0Hz
            // 
            this.checkBox_Scale0Hz.AutoSize = true;
            this.checkBox_Scale0Hz.Location = new System.Drawing.Point(87, 33);
            this.checkBox_Scale0Hz.Name = "checkBox_Scale0Hz";
            this.checkBox_Scale0Hz.Size = new System.Drawing.Size(48, 17);
            this.checkBox_Scale0Hz.TabIndex = 8;
            this.checkBox_Scale0Hz.Text = "0 Hz";
            this.checkBox_Scale0Hz.UseVisualStyleBackColor = true;
            // 
            // button_Scale
            // 
            this.button_Scale.Location = new System.Drawing.Point(3, 29);
            this.button_Scale.Name = "button_Scale";
            this.button_Scale.Size = new System.Drawing.Size(75, 23);
            this.button_Scale.TabIndex = 1;
            this.button_Scale.Text = "Scale";
            this.button_Scale.UseVisualStyleBackColor = true;
            this.button_Scale.Click += new System.EventHandler(this.button_Scale_Click);
            // 
            // label_TransformCounter
            // 
            this.label_TransformCounter.AutoSize = true;
            this.label_TransformCounter.Location = new System.Drawing.Point(280, 34);
            this.label_TransformCounter.Name = "label_TransformCounter";
            this.label_TransformCounter.Size = new System.Drawing.Size(0, 13);
            this.label_TransformCounter.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "#:";
            // 
            // numericUpDown_WinAlpha
            // 
            this.numericUpDown_WinAlpha.DecimalPlaces = 3;
            this.numericUpDown_WinAlpha.Location = new System.Drawing.Point(224, 59);
            this.numericUpDown_WinAlpha.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_WinAlpha.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numericUpDown_WinAlpha.Name = "numericUpDown_WinAlpha";
            this.numericUpDown_WinAlpha.Size = new System.Drawing.Size(77, 20);
            this.numericUpDown_WinAlpha.TabIndex = 5;
            this.numericUpDown_WinAlpha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_WinAlpha.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDown_ChannelNumber
            // 
            this.numericUpDown_ChannelNumber.Location = new System.Drawing.Point(170, 32);
            this.numericUpDown_ChannelNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_ChannelNumber.Name = "numericUpDown_ChannelNumber";
            this.numericUpDown_ChannelNumber.Size = new System.Drawing.Size(104, 20);
            this.numericUpDown_ChannelNumber.TabIndex = 5;
            this.numericUpDown_ChannelNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_Info
            // 
            this.label_Info.AutoSize = true;
            this.label_Info.Location = new System.Drawing.Point(280, 8);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(0, 13);
            this.label_Info.TabIndex = 4;
            // 
            // button_StartStop
            // 
            this.button_StartStop.Location = new System.Drawing.Point(3, 3);
            this.button_StartStop.Name = "button_StartStop";
            this.button_StartStop.Size = new System.Drawing.Size(75, 23);
            this.button_StartStop.TabIndex = 3;
            this.button_StartStop.Text = "Start";
            this.button_StartStop.UseVisualStyleBackColor = true;
            this.button_StartStop.Click += new System.EventHandler(this.button_StartStop_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(84, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Samples count:";
            // 
            // numericUpDown_SamplesCount
            // 
            this.numericUpDown_SamplesCount.Location = new System.Drawing.Point(170, 6);
            this.numericUpDown_SamplesCount.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDown_SamplesCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SamplesCount.Name = "numericUpDown_SamplesCount";
            this.numericUpDown_SamplesCount.Size = new System.Drawing.Size(104, 20);
            this.numericUpDown_SamplesCount.TabIndex = 1;
            this.numericUpDown_SamplesCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_SamplesCount.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_SamplesCount.ValueChanged += new System.EventHandler(this.numericUpDown_SamplesCount_ValueChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.spectrumChart11);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 88);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(589, 318);
            this.panel2.TabIndex = 0;
            // 
            // spectrumChart11
            // 
            this.spectrumChart11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spectrumChart11.Location = new System.Drawing.Point(0, 0);
            this.spectrumChart11.Name = "spectrumChart11";
            this.spectrumChart11.Size = new System.Drawing.Size(589, 318);
            this.spectrumChart11.TabIndex = 0;
            // 
            // SpectrumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 406);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SpectrumForm";
            this.Text = "SpectrumForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WinAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChannelNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SamplesCount)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown_SamplesCount;
        private System.Windows.Forms.Button button_StartStop;
        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.NumericUpDown numericUpDown_ChannelNumber;
        private SpectrumChart1 spectrumChart11;
        private System.Windows.Forms.Label label_TransformCounter;
        private System.Windows.Forms.Button button_Scale;
        private System.Windows.Forms.CheckBox checkBox_Scale0Hz;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_WinType;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown numericUpDown_WinAlpha;
    }
}

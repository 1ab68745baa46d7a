namespace MelraVex.Hardware.Devices.Controls
{
    partial class CurrentStimulatorExtControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_LogOnExt = new System.Windows.Forms.CheckBox();
            this.label_AdditionalPulseIndex = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numericUpDownRich_TrainPulseInterval =
                new MelraVex.Hardware.Devices.Controls.NumericUpDownRich();
            this.numericUpDown_TrainPulseCount = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownRich_AdditionalPulseCurrent =
                new MelraVex.Hardware.Devices.Controls.NumericUpDownRich();
            this.numericUpDownRich_AdditionalPulseDuration =
                new MelraVex.Hardware.Devices.Controls.NumericUpDownRich();
            this.numericUpDownRich_AdditionalPulseInterval =
                new MelraVex.Hardware.Devices.Controls.NumericUpDownRich();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox_AdditionalPulseInversingPolarity = new System.Windows.Forms.CheckBox();
            this.numericUpDown_AdditionalPulseOutputNumber = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_Mode = new System.Windows.Forms.ComboBox();
            this.button_AdditionalPulseClearLog = new System.Windows.Forms.Button();
            this.textBox_DoublePulsedImpulseCurrentEvents = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.button_Pattern1 = new System.Windows.Forms.Button();
            this.panel_Next3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_StimulsCount)).BeginInit();
            this.panel_Next2.SuspendLayout();
            this.panel_Next1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_TrainPulseCount)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_AdditionalPulseOutputNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Next3
            // 
            this.panel_Next3.AutoSize = true;
            this.panel_Next3.Controls.Add(this.label8);
            this.panel_Next3.Controls.Add(this.checkBox_LogOnExt);
            this.panel_Next3.Controls.Add(this.button_Pattern1);
            this.panel_Next3.Controls.Add(this.label_AdditionalPulseIndex);
            this.panel_Next3.Controls.Add(this.groupBox1);
            this.panel_Next3.Controls.Add(this.button_AdditionalPulseClearLog);
            this.panel_Next3.Controls.Add(this.comboBox_Mode);
            this.panel_Next3.Controls.Add(this.groupBox2);
            this.panel_Next3.Controls.Add(this.textBox_DoublePulsedImpulseCurrentEvents);
            this.panel_Next3.Margin = new System.Windows.Forms.Padding(6);
            this.panel_Next3.Size = new System.Drawing.Size(812, 291);
            // 
            // numericUpDown_StimulsCount
            // 
            this.numericUpDown_StimulsCount.Margin = new System.Windows.Forms.Padding(96, 85, 96, 85);
            // 
            // panel_Next2
            // 
            this.panel_Next2.Size = new System.Drawing.Size(893, 472);
            // 
            // panel_Next1
            // 
            this.panel_Next1.Size = new System.Drawing.Size(893, 573);
            // 
            // checkBox_LogOnExt
            // 
            this.checkBox_LogOnExt.AutoSize = true;
            this.checkBox_LogOnExt.Location = new System.Drawing.Point(685, 32);
            this.checkBox_LogOnExt.Name = "checkBox_LogOnExt";
            this.checkBox_LogOnExt.Size = new System.Drawing.Size(124, 17);
            this.checkBox_LogOnExt.TabIndex = 62;
            this.checkBox_LogOnExt.Text = "Enable log of current";
            this.checkBox_LogOnExt.UseVisualStyleBackColor = true;
            this.checkBox_LogOnExt.CheckedChanged +=
                new System.EventHandler(this.checkBox_LogOnExt_CheckedChanged);
            // 
            // label_AdditionalPulseIndex
            // 
            this.label_AdditionalPulseIndex.AutoSize = true;
            this.label_AdditionalPulseIndex.Location = new System.Drawing.Point(3, 235);
            this.label_AdditionalPulseIndex.Name = "label_AdditionalPulseIndex";
            this.label_AdditionalPulseIndex.Size = new System.Drawing.Size(178, 13);
            this.label_AdditionalPulseIndex.TabIndex = 56;
            this.label_AdditionalPulseIndex.Text = "Index of additional stimulus events is";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numericUpDownRich_TrainPulseInterval);
            this.groupBox2.Controls.Add(this.numericUpDown_TrainPulseCount);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Location = new System.Drawing.Point(3, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(302, 73);
            this.groupBox2.TabIndex = 61;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Train stimulation parameters";
            // 
            // numericUpDownRich_TrainPulseInterval
            // 
            this.numericUpDownRich_TrainPulseInterval.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_TrainPulseInterval.Location = new System.Drawing.Point(96, 19);
            this.numericUpDownRich_TrainPulseInterval.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_TrainPulseInterval.Name = "numericUpDownRich_TrainPulseInterval";
            this.numericUpDownRich_TrainPulseInterval.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_TrainPulseInterval.TabIndex = 60;
            this.numericUpDownRich_TrainPulseInterval.ValueChanged +=
                new System.EventHandler(this.numericUpDownRich_TrainPulseInterval_ValueChanged);
            // 
            // numericUpDown_TrainPulseCount
            // 
            this.numericUpDown_TrainPulseCount.Location = new System.Drawing.Point(96, 45);
            this.numericUpDown_TrainPulseCount.Name = "numericUpDown_TrainPulseCount";
            this.numericUpDown_TrainPulseCount.Size = new System.Drawing.Size(112, 20);
            this.numericUpDown_TrainPulseCount.TabIndex = 58;
            this.numericUpDown_TrainPulseCount.TextAlign =
                System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_TrainPulseCount.ValueChanged +=
                new System.EventHandler(this.numericUpDown_TrainPulseCount_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 47);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 13);
            this.label7.TabIndex = 50;
            this.label7.Text = "Impulse count:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(64, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Interval, ms:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericUpDownRich_AdditionalPulseCurrent);
            this.groupBox1.Controls.Add(this.numericUpDownRich_AdditionalPulseDuration);
            this.groupBox1.Controls.Add(this.numericUpDownRich_AdditionalPulseInterval);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkBox_AdditionalPulseInversingPolarity);
            this.groupBox1.Controls.Add(this.numericUpDown_AdditionalPulseOutputNumber);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Location = new System.Drawing.Point(3, 109);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(302, 123);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Pairwise stimulation parameters";
            // 
            // numericUpDownRich_AdditionalPulseCurrent
            // 
            this.numericUpDownRich_AdditionalPulseCurrent.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_AdditionalPulseCurrent.Location = new System.Drawing.Point(96, 73);
            this.numericUpDownRich_AdditionalPulseCurrent.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_AdditionalPulseCurrent.Name = "numericUpDownRich_AdditionalPulseCurrent";
            this.numericUpDownRich_AdditionalPulseCurrent.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_AdditionalPulseCurrent.TabIndex = 61;
            this.numericUpDownRich_AdditionalPulseCurrent.ValueChanged +=
                new System.EventHandler(this.numericUpDownRich_AdditionalPulseCurrent_ValueChanged);
            // 
            // numericUpDownRich_AdditionalPulseDuration
            // 
            this.numericUpDownRich_AdditionalPulseDuration.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_AdditionalPulseDuration.Location = new System.Drawing.Point(96, 45);
            this.numericUpDownRich_AdditionalPulseDuration.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_AdditionalPulseDuration.Name = "numericUpDownRich_AdditionalPulseDuration";
            this.numericUpDownRich_AdditionalPulseDuration.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_AdditionalPulseDuration.TabIndex = 61;
            this.numericUpDownRich_AdditionalPulseDuration.ValueChanged +=
                new System.EventHandler(this.numericUpDownRich_AdditionalPulseDuration_ValueChanged);
            // 
            // numericUpDownRich_AdditionalPulseInterval
            // 
            this.numericUpDownRich_AdditionalPulseInterval.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_AdditionalPulseInterval.Location = new System.Drawing.Point(96, 17);
            this.numericUpDownRich_AdditionalPulseInterval.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_AdditionalPulseInterval.Name = "numericUpDownRich_AdditionalPulseInterval";
            this.numericUpDownRich_AdditionalPulseInterval.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_AdditionalPulseInterval.TabIndex = 61;
            this.numericUpDownRich_AdditionalPulseInterval.ValueChanged +=
                new System.EventHandler(this.numericUpDownRich_AdditionalPulseInterval_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 54;
            this.label11.Text = "Duration, ms:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 50;
            this.label9.Text = "Current, mA:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Interval, ms:";
            // 
            // checkBox_AdditionalPulseInversingPolarity
            // 
            this.checkBox_AdditionalPulseInversingPolarity.AutoSize = true;
            this.checkBox_AdditionalPulseInversingPolarity.CheckAlign =
                System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_AdditionalPulseInversingPolarity.Location = new System.Drawing.Point(113, 98);
            this.checkBox_AdditionalPulseInversingPolarity.Name =
                "checkBox_AdditionalPulseInversingPolarity";
            this.checkBox_AdditionalPulseInversingPolarity.Size = new System.Drawing.Size(92, 17);
            this.checkBox_AdditionalPulseInversingPolarity.TabIndex = 47;
            this.checkBox_AdditionalPulseInversingPolarity.Text = "Invert polarity:";
            this.checkBox_AdditionalPulseInversingPolarity.UseVisualStyleBackColor = true;
            this.checkBox_AdditionalPulseInversingPolarity.CheckedChanged +=
                new System.EventHandler(
                    this.checkBox_AdditionalInversePolarity_CheckedChanged);
            // 
            // numericUpDown_AdditionalPulseOutputNumber
            // 
            this.numericUpDown_AdditionalPulseOutputNumber.Location = new System.Drawing.Point(56, 97);
            this.numericUpDown_AdditionalPulseOutputNumber.Name =
                "numericUpDown_AdditionalPulseOutputNumber";
            this.numericUpDown_AdditionalPulseOutputNumber.Size = new System.Drawing.Size(51, 20);
            this.numericUpDown_AdditionalPulseOutputNumber.TabIndex = 46;
            this.numericUpDown_AdditionalPulseOutputNumber.ValueChanged +=
                new System.EventHandler(
                    this.numericUpDown_AdditionalOutputNumber_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 99);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 13);
            this.label10.TabIndex = 52;
            this.label10.Text = "Output:";
            // 
            // comboBox_Mode
            // 
            this.comboBox_Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Mode.FormattingEnabled = true;
            this.comboBox_Mode.Items.AddRange(new object[] {
            "ordinary",
            "pairwise",
            "train"});
            this.comboBox_Mode.Location = new System.Drawing.Point(99, 3);
            this.comboBox_Mode.Name = "comboBox_Mode";
            this.comboBox_Mode.Size = new System.Drawing.Size(206, 21);
            this.comboBox_Mode.TabIndex = 59;
            this.comboBox_Mode.SelectedIndexChanged +=
                new System.EventHandler(this.comboBox_Mode_SelectedIndexChanged);
            // 
            // button_AdditionalPulseClearLog
            // 
            this.button_AdditionalPulseClearLog.Location = new System.Drawing.Point(685, 3);
            this.button_AdditionalPulseClearLog.Name = "button_AdditionalPulseClearLog";
            this.button_AdditionalPulseClearLog.Size = new System.Drawing.Size(87, 23);
            this.button_AdditionalPulseClearLog.TabIndex = 57;
            this.button_AdditionalPulseClearLog.Text = "Clear log";
            this.button_AdditionalPulseClearLog.UseVisualStyleBackColor = true;
            this.button_AdditionalPulseClearLog.Click +=
                new System.EventHandler(this.button_AdditionalPulseClearLog_Click);
            // 
            // textBox_DoublePulsedImpulseCurrentEvents
            // 
            this.textBox_DoublePulsedImpulseCurrentEvents.Font = new System.Drawing.Font(
                "Courier New", 8.25F, 
                System.Drawing.FontStyle.Regular, 
                System.Drawing.GraphicsUnit.Point, 
                ((byte)(204)));
            this.textBox_DoublePulsedImpulseCurrentEvents.Location = new System.Drawing.Point(311, 3);
            this.textBox_DoublePulsedImpulseCurrentEvents.Multiline = true;
            this.textBox_DoublePulsedImpulseCurrentEvents.Name =
                "textBox_DoublePulsedImpulseCurrentEvents";
            this.textBox_DoublePulsedImpulseCurrentEvents.ReadOnly = true;
            this.textBox_DoublePulsedImpulseCurrentEvents.ScrollBars =
                System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_DoublePulsedImpulseCurrentEvents.Size = new System.Drawing.Size(368, 256);
            this.textBox_DoublePulsedImpulseCurrentEvents.TabIndex = 56;
            this.textBox_DoublePulsedImpulseCurrentEvents.WordWrap = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 13);
            this.label8.TabIndex = 50;
            this.label8.Text = "Stumulation mode:";
            // 
            // button_Pattern1
            // 
            this.button_Pattern1.Location = new System.Drawing.Point(3, 265);
            this.button_Pattern1.Name = "button_Pattern1";
            this.button_Pattern1.Size = new System.Drawing.Size(381, 23);
            this.button_Pattern1.TabIndex = 50;
            this.button_Pattern1.Text
                = "1. Stimuli quantity: maximum; period: 10 ms; duration: 100 us; current: 100 mA";
            this.button_Pattern1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern1.UseVisualStyleBackColor = true;
            this.button_Pattern1.Click += new System.EventHandler(this.button_Pattern1_Click);
            // 
            // CurrentStimulatorExtControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CurrentStimulatorExtControl";
            this.Size = new System.Drawing.Size(893, 602);
            this.panel_Next3.ResumeLayout(false);
            this.panel_Next3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_StimulsCount)).EndInit();
            this.panel_Next2.ResumeLayout(false);
            this.panel_Next2.PerformLayout();
            this.panel_Next1.ResumeLayout(false);
            this.panel_Next1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_TrainPulseCount)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)
            (this.numericUpDown_AdditionalPulseOutputNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox
            checkBox_AdditionalPulseInversingPolarity;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDown_AdditionalPulseOutputNumber;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox
            textBox_DoublePulsedImpulseCurrentEvents;
        private System.Windows.Forms.Button
            button_AdditionalPulseClearLog;
        private System.Windows.Forms.NumericUpDown numericUpDown_TrainPulseCount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_Mode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_AdditionalPulseIndex;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button button_Pattern1;
        private System.Windows.Forms.CheckBox checkBox_LogOnExt;
        private NumericUpDownRich numericUpDownRich_TrainPulseInterval;
        private NumericUpDownRich numericUpDownRich_AdditionalPulseInterval;
        private NumericUpDownRich numericUpDownRich_AdditionalPulseDuration;
        private NumericUpDownRich numericUpDownRich_AdditionalPulseCurrent;
    }
}

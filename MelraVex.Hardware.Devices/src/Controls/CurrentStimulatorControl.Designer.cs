namespace MelraVex.Hardware.Devices.Controls
{
    partial class CurrentStimulatorControl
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_ClearLog = new System.Windows.Forms.Button();
            this.label_PlusMinusR = new System.Windows.Forms.Label();
            this.label_PlusMinusL = new System.Windows.Forms.Label();
            this.label_Down = new System.Windows.Forms.Label();
            this.label_Up = new System.Windows.Forms.Label();
            this.label_3Point = new System.Windows.Forms.Label();
            this.label_Point = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_InversePolarity = new System.Windows.Forms.CheckBox();
            this.numericUpDown_OutputNumber = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_ForkStimulatorEvents = new System.Windows.Forms.TextBox();
            this.textBox_ImpulseCurrentEvents = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.numericUpDownRich_Current = new MelraVex.Hardware.Devices.Controls.NumericUpDownRich();
            this.textBox_Voltage = new System.Windows.Forms.TextBox();
            this.checkBox_LogOn = new System.Windows.Forms.CheckBox();
            this.panel_Next3 = new System.Windows.Forms.Panel();
            this.checkBox_LogVoltage = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).BeginInit();
            this.panel_Next2.SuspendLayout();
            this.panel_Next1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_OutputNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Next2
            // 
            this.panel_Next2.AutoSize = true;
            this.panel_Next2.Controls.Add(this.panel_Next3);
            this.panel_Next2.Controls.Add(this.textBox_Voltage);
            this.panel_Next2.Controls.Add(this.numericUpDownRich_Current);
            this.panel_Next2.Controls.Add(this.textBox_ImpulseCurrentEvents);
            this.panel_Next2.Controls.Add(this.label3);
            this.panel_Next2.Controls.Add(this.textBox_ForkStimulatorEvents);
            this.panel_Next2.Controls.Add(this.numericUpDown_OutputNumber);
            this.panel_Next2.Controls.Add(this.checkBox_LogVoltage);
            this.panel_Next2.Controls.Add(this.checkBox_LogOn);
            this.panel_Next2.Controls.Add(this.label_3Point);
            this.panel_Next2.Controls.Add(this.label_Point);
            this.panel_Next2.Controls.Add(this.label2);
            this.panel_Next2.Controls.Add(this.label_PlusMinusL);
            this.panel_Next2.Controls.Add(this.label_Down);
            this.panel_Next2.Controls.Add(this.label_Up);
            this.panel_Next2.Controls.Add(this.button_ClearLog);
            this.panel_Next2.Controls.Add(this.checkBox_InversePolarity);
            this.panel_Next2.Controls.Add(this.label_PlusMinusR);
            this.panel_Next2.Size = new System.Drawing.Size(893, 278);
            // 
            // panel_Next1
            // 
            this.panel_Next1.Size = new System.Drawing.Size(893, 379);
            // 
            // button_ClearLog
            // 
            this.button_ClearLog.Location = new System.Drawing.Point(209, 66);
            this.button_ClearLog.Name = "button_ClearLog";
            this.button_ClearLog.Size = new System.Drawing.Size(111, 23);
            this.button_ClearLog.TabIndex = 30;
            this.button_ClearLog.Text = "Clear logs";
            this.button_ClearLog.UseVisualStyleBackColor = true;
            this.button_ClearLog.Click += new System.EventHandler(this.button_ClearLog_Click);
            // 
            // label_PlusMinusR
            // 
            this.label_PlusMinusR.BackColor = System.Drawing.Color.Silver;
            this.label_PlusMinusR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_PlusMinusR.Location = new System.Drawing.Point(87, 97);
            this.label_PlusMinusR.Margin = new System.Windows.Forms.Padding(3);
            this.label_PlusMinusR.Name = "label_PlusMinusR";
            this.label_PlusMinusR.Size = new System.Drawing.Size(33, 23);
            this.label_PlusMinusR.TabIndex = 35;
            this.label_PlusMinusR.Text = "-/+";
            this.label_PlusMinusR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PlusMinusL
            // 
            this.label_PlusMinusL.BackColor = System.Drawing.Color.Silver;
            this.label_PlusMinusL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_PlusMinusL.Location = new System.Drawing.Point(9, 97);
            this.label_PlusMinusL.Margin = new System.Windows.Forms.Padding(3);
            this.label_PlusMinusL.Name = "label_PlusMinusL";
            this.label_PlusMinusL.Size = new System.Drawing.Size(33, 23);
            this.label_PlusMinusL.TabIndex = 37;
            this.label_PlusMinusL.Text = "-/+";
            this.label_PlusMinusL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Down
            // 
            this.label_Down.BackColor = System.Drawing.Color.Silver;
            this.label_Down.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Down.Location = new System.Drawing.Point(48, 149);
            this.label_Down.Margin = new System.Windows.Forms.Padding(0);
            this.label_Down.Name = "label_Down";
            this.label_Down.Size = new System.Drawing.Size(33, 23);
            this.label_Down.TabIndex = 36;
            this.label_Down.Text = "v";
            this.label_Down.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Up
            // 
            this.label_Up.BackColor = System.Drawing.Color.Silver;
            this.label_Up.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Up.Location = new System.Drawing.Point(48, 126);
            this.label_Up.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label_Up.Name = "label_Up";
            this.label_Up.Size = new System.Drawing.Size(33, 23);
            this.label_Up.TabIndex = 31;
            this.label_Up.Text = "^";
            this.label_Up.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_3Point
            // 
            this.label_3Point.BackColor = System.Drawing.Color.Silver;
            this.label_3Point.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_3Point.Location = new System.Drawing.Point(48, 97);
            this.label_3Point.Margin = new System.Windows.Forms.Padding(3);
            this.label_3Point.Name = "label_3Point";
            this.label_3Point.Size = new System.Drawing.Size(33, 23);
            this.label_3Point.TabIndex = 32;
            this.label_3Point.Text = "***";
            this.label_3Point.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Point
            // 
            this.label_Point.BackColor = System.Drawing.Color.Silver;
            this.label_Point.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Point.Location = new System.Drawing.Point(48, 68);
            this.label_Point.Margin = new System.Windows.Forms.Padding(3);
            this.label_Point.Name = "label_Point";
            this.label_Point.Size = new System.Drawing.Size(33, 23);
            this.label_Point.TabIndex = 34;
            this.label_Point.Text = "*";
            this.label_Point.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 43;
            this.label3.Text = "Current, mA:";
            // 
            // checkBox_InversePolarity
            // 
            this.checkBox_InversePolarity.AutoSize = true;
            this.checkBox_InversePolarity.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_InversePolarity.Location = new System.Drawing.Point(109, 43);
            this.checkBox_InversePolarity.Name = "checkBox_InversePolarity";
            this.checkBox_InversePolarity.Size = new System.Drawing.Size(92, 17);
            this.checkBox_InversePolarity.TabIndex = 33;
            this.checkBox_InversePolarity.Text = "Invert polarity:";
            this.checkBox_InversePolarity.UseVisualStyleBackColor = true;
            this.checkBox_InversePolarity.CheckedChanged += new System.EventHandler(this.checkBox_InversePolarity_CheckedChanged);
            // 
            // numericUpDown_OutputNumber
            // 
            this.numericUpDown_OutputNumber.Location = new System.Drawing.Point(52, 42);
            this.numericUpDown_OutputNumber.Name = "numericUpDown_OutputNumber";
            this.numericUpDown_OutputNumber.Size = new System.Drawing.Size(51, 20);
            this.numericUpDown_OutputNumber.TabIndex = 29;
            this.numericUpDown_OutputNumber.ValueChanged += new System.EventHandler(this.numericUpDown_OutputNumber_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 45;
            this.label2.Text = "Output:";
            // 
            // textBox_ForkStimulatorEvents
            // 
            this.textBox_ForkStimulatorEvents.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_ForkStimulatorEvents.Location = new System.Drawing.Point(326, 7);
            this.textBox_ForkStimulatorEvents.Multiline = true;
            this.textBox_ForkStimulatorEvents.Name = "textBox_ForkStimulatorEvents";
            this.textBox_ForkStimulatorEvents.ReadOnly = true;
            this.textBox_ForkStimulatorEvents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_ForkStimulatorEvents.Size = new System.Drawing.Size(204, 157);
            this.textBox_ForkStimulatorEvents.TabIndex = 46;
            this.textBox_ForkStimulatorEvents.WordWrap = false;
            // 
            // textBox_ImpulseCurrentEvents
            // 
            this.textBox_ImpulseCurrentEvents.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_ImpulseCurrentEvents.Location = new System.Drawing.Point(530, 7);
            this.textBox_ImpulseCurrentEvents.Multiline = true;
            this.textBox_ImpulseCurrentEvents.Name = "textBox_ImpulseCurrentEvents";
            this.textBox_ImpulseCurrentEvents.ReadOnly = true;
            this.textBox_ImpulseCurrentEvents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_ImpulseCurrentEvents.Size = new System.Drawing.Size(208, 157);
            this.textBox_ImpulseCurrentEvents.TabIndex = 47;
            this.textBox_ImpulseCurrentEvents.WordWrap = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // numericUpDownRich_Current
            // 
            this.numericUpDownRich_Current.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_Current.Location = new System.Drawing.Point(87, 12);
            this.numericUpDownRich_Current.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_Current.Name = "numericUpDownRich_Current";
            this.numericUpDownRich_Current.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_Current.TabIndex = 65;
            this.numericUpDownRich_Current.ValueChanged += new System.EventHandler(this.numericUpDownRich_Current_ValueChanged);
            // 
            // textBox_Voltage
            // 
            this.textBox_Voltage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_Voltage.Location = new System.Drawing.Point(738, 7);
            this.textBox_Voltage.Multiline = true;
            this.textBox_Voltage.Name = "textBox_Voltage";
            this.textBox_Voltage.ReadOnly = true;
            this.textBox_Voltage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Voltage.Size = new System.Drawing.Size(152, 157);
            this.textBox_Voltage.TabIndex = 64;
            this.textBox_Voltage.WordWrap = false;
            // 
            // checkBox_LogOn
            // 
            this.checkBox_LogOn.AutoSize = true;
            this.checkBox_LogOn.Location = new System.Drawing.Point(194, 94);
            this.checkBox_LogOn.Name = "checkBox_LogOn";
            this.checkBox_LogOn.Size = new System.Drawing.Size(124, 17);
            this.checkBox_LogOn.TabIndex = 63;
            this.checkBox_LogOn.Text = "Enable log of current";
            this.checkBox_LogOn.UseVisualStyleBackColor = true;
            this.checkBox_LogOn.CheckedChanged += new System.EventHandler(this.checkBox_LogOn_CheckedChanged);
            // 
            // panel_Next3
            // 
            this.panel_Next3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_Next3.Location = new System.Drawing.Point(0, 175);
            this.panel_Next3.Name = "panel_Next3";
            this.panel_Next3.Size = new System.Drawing.Size(200, 100);
            this.panel_Next3.TabIndex = 66;
            // 
            // checkBox_LogVoltage
            // 
            this.checkBox_LogVoltage.AutoSize = true;
            this.checkBox_LogVoltage.Location = new System.Drawing.Point(194, 117);
            this.checkBox_LogVoltage.Name = "checkBox_LogVoltage";
            this.checkBox_LogVoltage.Size = new System.Drawing.Size(126, 17);
            this.checkBox_LogVoltage.TabIndex = 63;
            this.checkBox_LogVoltage.Text = "Enable log of voltage";
            this.checkBox_LogVoltage.UseVisualStyleBackColor = true;
            this.checkBox_LogVoltage.CheckedChanged += new System.EventHandler(this.checkBox_LogVoltage_CheckedChanged);
            // 
            // CurrentStimulatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CurrentStimulatorControl";
            this.Size = new System.Drawing.Size(893, 408);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).EndInit();
            this.panel_Next2.ResumeLayout(false);
            this.panel_Next2.PerformLayout();
            this.panel_Next1.ResumeLayout(false);
            this.panel_Next1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_OutputNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_ClearLog;
        private System.Windows.Forms.Label label_PlusMinusR;
        private System.Windows.Forms.Label label_PlusMinusL;
        private System.Windows.Forms.Label label_Down;
        private System.Windows.Forms.Label label_Up;
        private System.Windows.Forms.Label label_3Point;
        private System.Windows.Forms.Label label_Point;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox_InversePolarity;
        private System.Windows.Forms.NumericUpDown numericUpDown_OutputNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_ForkStimulatorEvents;
        private System.Windows.Forms.TextBox textBox_ImpulseCurrentEvents;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox checkBox_LogOn;
        private System.Windows.Forms.TextBox textBox_Voltage;
        protected NumericUpDownRich numericUpDownRich_Current;
        protected System.Windows.Forms.Panel panel_Next3;
        private System.Windows.Forms.CheckBox checkBox_LogVoltage;
    }
}

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
    partial class StimulatorControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.numericUpDownRich_Duration = new NumericUpDownRich();
            this.label4 = new System.Windows.Forms.Label();
            this.sideSelectControl = new SideSelectControl();
            this.numericUpDown_StimulsCount = new System.Windows.Forms.NumericUpDown();
            this.label_ParamLimit = new System.Windows.Forms.Label();
            this.label_PowerLimit = new System.Windows.Forms.Label();
            this.label_SyncOutLineNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_SyncInLinesNumbers = new System.Windows.Forms.ComboBox();
            this.numericUpDownRich_SynchroDelay = new NumericUpDownRich();
            this.numericUpDownRich_Period = new NumericUpDownRich();
            this.radioButton_Endless = new System.Windows.Forms.RadioButton();
            this.radioButton_Quantity = new System.Windows.Forms.RadioButton();
            this.label_StimuleIndex = new System.Windows.Forms.Label();
            this.checkBox_Group = new System.Windows.Forms.CheckBox();
            this.label_PeriodMin = new System.Windows.Forms.Label();
            this.label_PeriodMax = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_IsStimulation = new System.Windows.Forms.Label();
            this.button_StimulationEnd = new System.Windows.Forms.Button();
            this.button_StimulationBegin = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel_Next2 = new System.Windows.Forms.Panel();
            this.checkBox_Sync = new System.Windows.Forms.CheckBox();
            this.panel_Stim = new System.Windows.Forms.Panel();
            this.panel_Next1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).BeginInit();
            this.panel_Stim.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Next1
            // 
            this.panel_Next1.AutoSize = true;
            this.panel_Next1.Controls.Add(this.panel_Stim);
            this.panel_Next1.Controls.Add(this.numericUpDownRich_Duration);
            this.panel_Next1.Controls.Add(this.panel_Next2);
            this.panel_Next1.Controls.Add(this.label4);
            this.panel_Next1.Controls.Add(this.sideSelectControl);
            this.panel_Next1.Controls.Add(this.button_StimulationBegin);
            this.panel_Next1.Controls.Add(this.label_ParamLimit);
            this.panel_Next1.Controls.Add(this.button_StimulationEnd);
            this.panel_Next1.Controls.Add(this.label_PowerLimit);
            this.panel_Next1.Controls.Add(this.label_IsStimulation);
            this.panel_Next1.Controls.Add(this.label_SyncOutLineNumber);
            this.panel_Next1.Controls.Add(this.label5);
            this.panel_Next1.Controls.Add(this.label3);
            this.panel_Next1.Controls.Add(this.label2);
            this.panel_Next1.Controls.Add(this.comboBox_SyncInLinesNumbers);
            this.panel_Next1.Controls.Add(this.label_PeriodMax);
            this.panel_Next1.Controls.Add(this.numericUpDownRich_SynchroDelay);
            this.panel_Next1.Controls.Add(this.label_PeriodMin);
            this.panel_Next1.Controls.Add(this.numericUpDownRich_Period);
            this.panel_Next1.Controls.Add(this.checkBox_Group);
            this.panel_Next1.Controls.Add(this.label_StimuleIndex);
            this.panel_Next1.Size = new System.Drawing.Size(593, 201);
            // 
            // numericUpDownRich_Duration
            // 
            this.numericUpDownRich_Duration.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_Duration.Location = new System.Drawing.Point(88, 76);
            this.numericUpDownRich_Duration.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.numericUpDownRich_Duration.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownRich_Duration.Name = "numericUpDownRich_Duration";
            this.numericUpDownRich_Duration.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_Duration.TabIndex = 63;
            this.numericUpDownRich_Duration.ValueChanged += new System.EventHandler(this.numericUpDownRich_Duration_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 62;
            this.label4.Text = "Duration, ms:";
            // 
            // sideSelectControl
            // 
            this.sideSelectControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sideSelectControl.Location = new System.Drawing.Point(284, 75);
            this.sideSelectControl.Name = "sideSelectControl";
            this.sideSelectControl.Size = new System.Drawing.Size(241, 24);
            this.sideSelectControl.TabIndex = 3;
            this.sideSelectControl.SideChanged += new System.EventHandler(this.sideSelectControl1_SideChanged);
            // 
            // numericUpDown_StimulsCount
            // 
            this.numericUpDown_StimulsCount.Location = new System.Drawing.Point(120, 3);
            this.numericUpDown_StimulsCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_StimulsCount.Name = "numericUpDown_StimulsCount";
            this.numericUpDown_StimulsCount.Size = new System.Drawing.Size(82, 20);
            this.numericUpDown_StimulsCount.TabIndex = 33;
            this.numericUpDown_StimulsCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_StimulsCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_StimulsCount.Enter += new System.EventHandler(this.numericUpDown_StimulsCount_Enter);
            // 
            // label_ParamLimit
            // 
            this.label_ParamLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_ParamLimit.Location = new System.Drawing.Point(561, 64);
            this.label_ParamLimit.Name = "label_ParamLimit";
            this.label_ParamLimit.Size = new System.Drawing.Size(24, 10);
            this.label_ParamLimit.TabIndex = 48;
            this.label_ParamLimit.Text = "Time";
            this.label_ParamLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_PowerLimit
            // 
            this.label_PowerLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_PowerLimit.Location = new System.Drawing.Point(561, 53);
            this.label_PowerLimit.Name = "label_PowerLimit";
            this.label_PowerLimit.Size = new System.Drawing.Size(24, 10);
            this.label_PowerLimit.TabIndex = 48;
            this.label_PowerLimit.Text = "Power";
            this.label_PowerLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_SyncOutLineNumber
            // 
            this.label_SyncOutLineNumber.AutoSize = true;
            this.label_SyncOutLineNumber.Location = new System.Drawing.Point(445, 57);
            this.label_SyncOutLineNumber.Name = "label_SyncOutLineNumber";
            this.label_SyncOutLineNumber.Size = new System.Drawing.Size(93, 13);
            this.label_SyncOutLineNumber.TabIndex = 47;
            this.label_SyncOutLineNumber.Text = "Output sync line is";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(285, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 47;
            this.label3.Text = "Input sync line:";
            // 
            // comboBox_SyncInLinesNumbers
            // 
            this.comboBox_SyncInLinesNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SyncInLinesNumbers.FormattingEnabled = true;
            this.comboBox_SyncInLinesNumbers.Location = new System.Drawing.Point(376, 53);
            this.comboBox_SyncInLinesNumbers.Name = "comboBox_SyncInLinesNumbers";
            this.comboBox_SyncInLinesNumbers.Size = new System.Drawing.Size(63, 21);
            this.comboBox_SyncInLinesNumbers.TabIndex = 46;
            this.comboBox_SyncInLinesNumbers.SelectedIndexChanged += new System.EventHandler(this.comboBox_SyncInLinesNumbers_SelectedIndexChanged);
            // 
            // numericUpDownRich_SynchroDelay
            // 
            this.numericUpDownRich_SynchroDelay.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_SynchroDelay.Location = new System.Drawing.Point(88, 52);
            this.numericUpDownRich_SynchroDelay.Name = "numericUpDownRich_SynchroDelay";
            this.numericUpDownRich_SynchroDelay.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_SynchroDelay.TabIndex = 45;
            this.numericUpDownRich_SynchroDelay.ValueChanged += new System.EventHandler(this.numericUpDownRich_SynchroDelay_ValueChanged);
            // 
            // numericUpDownRich_Period
            // 
            this.numericUpDownRich_Period.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.numericUpDownRich_Period.Location = new System.Drawing.Point(88, 28);
            this.numericUpDownRich_Period.Name = "numericUpDownRich_Period";
            this.numericUpDownRich_Period.Size = new System.Drawing.Size(191, 22);
            this.numericUpDownRich_Period.TabIndex = 44;
            this.numericUpDownRich_Period.ValueChanged += new System.EventHandler(this.numericUpDownRich_Period_ValueChanged);
            // 
            // radioButton_Endless
            // 
            this.radioButton_Endless.AutoSize = true;
            this.radioButton_Endless.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.radioButton_Endless.Location = new System.Drawing.Point(214, 5);
            this.radioButton_Endless.Name = "radioButton_Endless";
            this.radioButton_Endless.Size = new System.Drawing.Size(36, 17);
            this.radioButton_Endless.TabIndex = 3;
            this.radioButton_Endless.TabStop = true;
            this.radioButton_Endless.Text = "∞";
            this.radioButton_Endless.UseVisualStyleBackColor = true;
            // 
            // radioButton_Quantity
            // 
            this.radioButton_Quantity.AutoSize = true;
            this.radioButton_Quantity.Location = new System.Drawing.Point(3, 3);
            this.radioButton_Quantity.Name = "radioButton_Quantity";
            this.radioButton_Quantity.Size = new System.Drawing.Size(114, 17);
            this.radioButton_Quantity.TabIndex = 3;
            this.radioButton_Quantity.TabStop = true;
            this.radioButton_Quantity.Text = "Quantitative mode:";
            this.radioButton_Quantity.UseVisualStyleBackColor = true;
            // 
            // label_StimuleIndex
            // 
            this.label_StimuleIndex.AutoSize = true;
            this.label_StimuleIndex.Location = new System.Drawing.Point(373, 30);
            this.label_StimuleIndex.Name = "label_StimuleIndex";
            this.label_StimuleIndex.Size = new System.Drawing.Size(109, 13);
            this.label_StimuleIndex.TabIndex = 39;
            this.label_StimuleIndex.Text = "Stimule event index is";
            // 
            // checkBox_Group
            // 
            this.checkBox_Group.AutoSize = true;
            this.checkBox_Group.Location = new System.Drawing.Point(532, 29);
            this.checkBox_Group.Name = "checkBox_Group";
            this.checkBox_Group.Size = new System.Drawing.Size(55, 17);
            this.checkBox_Group.TabIndex = 38;
            this.checkBox_Group.Text = "Group";
            this.checkBox_Group.UseVisualStyleBackColor = true;
            this.checkBox_Group.CheckedChanged += new System.EventHandler(this.checkBox_Group_CheckedChanged);
            // 
            // label_PeriodMin
            // 
            this.label_PeriodMin.AutoSize = true;
            this.label_PeriodMin.Font = new System.Drawing.Font("Courier New", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_PeriodMin.Location = new System.Drawing.Point(282, 39);
            this.label_PeriodMin.Name = "label_PeriodMin";
            this.label_PeriodMin.Size = new System.Drawing.Size(20, 8);
            this.label_PeriodMin.TabIndex = 37;
            this.label_PeriodMin.Text = "min";
            // 
            // label_PeriodMax
            // 
            this.label_PeriodMax.AutoSize = true;
            this.label_PeriodMax.Font = new System.Drawing.Font("Courier New", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_PeriodMax.Location = new System.Drawing.Point(282, 28);
            this.label_PeriodMax.Name = "label_PeriodMax";
            this.label_PeriodMax.Size = new System.Drawing.Size(20, 8);
            this.label_PeriodMax.TabIndex = 37;
            this.label_PeriodMax.Text = "max";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 37;
            this.label2.Text = "Delay, ms:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 13);
            this.label5.TabIndex = 37;
            this.label5.Text = "Period, ms:";
            // 
            // label_IsStimulation
            // 
            this.label_IsStimulation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_IsStimulation.Location = new System.Drawing.Point(515, 2);
            this.label_IsStimulation.Name = "label_IsStimulation";
            this.label_IsStimulation.Size = new System.Drawing.Size(75, 23);
            this.label_IsStimulation.TabIndex = 28;
            this.label_IsStimulation.Text = "Stimulation";
            this.label_IsStimulation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_StimulationEnd
            // 
            this.button_StimulationEnd.Location = new System.Drawing.Point(429, 2);
            this.button_StimulationEnd.Name = "button_StimulationEnd";
            this.button_StimulationEnd.Size = new System.Drawing.Size(80, 23);
            this.button_StimulationEnd.TabIndex = 32;
            this.button_StimulationEnd.Text = "Stop";
            this.button_StimulationEnd.UseVisualStyleBackColor = true;
            this.button_StimulationEnd.Click += new System.EventHandler(this.button_StimulationEnd_Click);
            // 
            // button_StimulationBegin
            // 
            this.button_StimulationBegin.Location = new System.Drawing.Point(343, 2);
            this.button_StimulationBegin.Name = "button_StimulationBegin";
            this.button_StimulationBegin.Size = new System.Drawing.Size(80, 23);
            this.button_StimulationBegin.TabIndex = 31;
            this.button_StimulationBegin.Text = "Start";
            this.button_StimulationBegin.UseVisualStyleBackColor = true;
            this.button_StimulationBegin.Click += new System.EventHandler(this.button_StimulationBegin_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 0;
            this.toolTip1.ReshowDelay = 100;
            // 
            // panel_Next2
            // 
            this.panel_Next2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_Next2.Location = new System.Drawing.Point(0, 101);
            this.panel_Next2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Next2.Name = "panel_Next2";
            this.panel_Next2.Size = new System.Drawing.Size(200, 100);
            this.panel_Next2.TabIndex = 3;
            // 
            // checkBox_Sync
            // 
            this.checkBox_Sync.AutoSize = true;
            this.checkBox_Sync.Location = new System.Drawing.Point(256, 6);
            this.checkBox_Sync.Name = "checkBox_Sync";
            this.checkBox_Sync.Size = new System.Drawing.Size(82, 17);
            this.checkBox_Sync.TabIndex = 64;
            this.checkBox_Sync.Text = "Slave mode";
            this.checkBox_Sync.UseVisualStyleBackColor = true;
            // 
            // panel_Stim
            // 
            this.panel_Stim.Controls.Add(this.radioButton_Quantity);
            this.panel_Stim.Controls.Add(this.checkBox_Sync);
            this.panel_Stim.Controls.Add(this.radioButton_Endless);
            this.panel_Stim.Controls.Add(this.numericUpDown_StimulsCount);
            this.panel_Stim.Location = new System.Drawing.Point(0, 0);
            this.panel_Stim.Name = "panel_Stim";
            this.panel_Stim.Size = new System.Drawing.Size(337, 25);
            this.panel_Stim.TabIndex = 65;
            // 
            // StimulatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "StimulatorControl";
            this.Size = new System.Drawing.Size(616, 230);
            this.panel_Next1.ResumeLayout(false);
            this.panel_Next1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).EndInit();
            this.panel_Stim.ResumeLayout(false);
            this.panel_Stim.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_IsStimulation;
        private System.Windows.Forms.Button button_StimulationEnd;
        private System.Windows.Forms.Button button_StimulationBegin;
        private System.Windows.Forms.CheckBox checkBox_Group;
        private System.Windows.Forms.Label label_StimuleIndex;
        private System.Windows.Forms.Label label_PeriodMin;
        private System.Windows.Forms.Label label_PeriodMax;
        protected System.Windows.Forms.NumericUpDown numericUpDown_StimulsCount;
        protected System.Windows.Forms.RadioButton radioButton_Quantity;
        private System.Windows.Forms.Label label2;
        protected NumericUpDownRich numericUpDownRich_Period;
        private NumericUpDownRich numericUpDownRich_SynchroDelay;
        private System.Windows.Forms.Label label_SyncOutLineNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_SyncInLinesNumbers;
        private System.Windows.Forms.Label label_ParamLimit;
        private System.Windows.Forms.Label label_PowerLimit;
        private System.Windows.Forms.ToolTip toolTip1;
        protected SideSelectControl sideSelectControl;
        protected NumericUpDownRich numericUpDownRich_Duration;
        private System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Panel panel_Next2;
        private System.Windows.Forms.CheckBox checkBox_Sync;
        private System.Windows.Forms.Panel panel_Stim;
        protected System.Windows.Forms.RadioButton radioButton_Endless;
    }
}

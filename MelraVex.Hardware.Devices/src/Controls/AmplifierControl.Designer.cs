namespace MelraVex.Hardware.Devices.Controls
{
    partial class AmplifierControl
    {
        private System.Windows.Forms.NumericUpDown numericUpDown_BufferingPeriodsCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_DataPeriod;
        private System.Windows.Forms.Label label4;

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
        /// Метод необходим для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmplifierControl));
            this.label1 = new System.Windows.Forms.Label();
            this.button_MonitoringStartStop = new System.Windows.Forms.Button();
            this.numericUpDown_BufferingPeriodsCount = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_DataPeriod = new System.Windows.Forms.NumericUpDown();
            this.button_SelectChannels = new System.Windows.Forms.Button();
            this.label_MissingSamples = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label_SelectedChannels = new System.Windows.Forms.Label();
            this.checkBox_Group = new System.Windows.Forms.CheckBox();
            this.comboBox_CalibrationFreq = new System.Windows.Forms.ComboBox();
            this.comboBox_AdcSet = new System.Windows.Forms.ComboBox();
            this.checkBox_Calibration = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.timerRefreshInfo = new System.Windows.Forms.Timer(this.components);
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.label_ActiveChannelsCountMax = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel_Parameters = new System.Windows.Forms.Panel();
            this.label_Parameters = new System.Windows.Forms.Label();
            this.channelsControl1 = new ChannelsControl();
            this.tabControl_K = new System.Windows.Forms.TabControl();
            this.tabPage_Monitoring = new System.Windows.Forms.TabPage();
            this.comboBox_XScaleMonitoring = new System.Windows.Forms.ComboBox();
            this.numericUpDown_Interval = new System.Windows.Forms.NumericUpDown();
            this.comboBox_YScaleMonitoring = new System.Windows.Forms.ComboBox();
            this.dataPlotter = new DataPlotter();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel_ChannelFilters = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_Rejector = new System.Windows.Forms.CheckBox();
            this.button_Flt_02_20 = new System.Windows.Forms.Button();
            this.button_Flt_Off = new System.Windows.Forms.Button();
            this.button_Flt_1_100 = new System.Windows.Forms.Button();
            this.button_Flt_10_500 = new System.Windows.Forms.Button();
            this.button_Flt_200_20000 = new System.Windows.Forms.Button();
            this.button_Flt_20_10000 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkBox_AutoStop = new System.Windows.Forms.CheckBox();
            this.button_ResetInfo = new System.Windows.Forms.Button();
            this.numericUpDown_IntervalMax = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_IntervalMin = new System.Windows.Forms.NumericUpDown();
            this.label_Info = new System.Windows.Forms.Label();
            this.tabPage_Histogram = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.button_FreqJob = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDown_ChannelNumber = new System.Windows.Forms.NumericUpDown();
            this.comboBox_PointsCount = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button_Maxs = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.impedanceControl1 = new ImpedanceControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.impedanceCalculatorControl1 = new ImpedanceCalculatorControl();
            this.button_ImpedanceStartStop = new System.Windows.Forms.Button();
            this.label_Impedance = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel_Next1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BufferingPeriodsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DataPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel_Parameters.SuspendLayout();
            this.tabControl_K.SuspendLayout();
            this.tabPage_Monitoring.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Interval)).BeginInit();
            this.tabControl3.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IntervalMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IntervalMin)).BeginInit();
            this.tabPage_Histogram.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChannelNumber)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Next1
            // 
            this.panel_Next1.Controls.Add(this.splitContainer1);
            this.panel_Next1.Controls.Add(this.panel2);            
            this.panel_Next1.Size = new System.Drawing.Size(1148, 703);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "ADC operation mode:";
            // 
            // button_MonitoringStartStop
            // 
            this.button_MonitoringStartStop.Location = new System.Drawing.Point(3, 3);
            this.button_MonitoringStartStop.Name = "button_MonitoringStartStop";
            this.button_MonitoringStartStop.Size = new System.Drawing.Size(61, 23);
            this.button_MonitoringStartStop.TabIndex = 30;
            this.button_MonitoringStartStop.Text = "Start";
            this.button_MonitoringStartStop.UseVisualStyleBackColor = true;
            this.button_MonitoringStartStop.Click += new System.EventHandler(this.button_MonitoringStartStop_Click);
            // 
            // numericUpDown_BufferingPeriodsCount
            // 
            this.numericUpDown_BufferingPeriodsCount.Location = new System.Drawing.Point(492, 52);
            this.numericUpDown_BufferingPeriodsCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_BufferingPeriodsCount.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown_BufferingPeriodsCount.Name = "numericUpDown_BufferingPeriodsCount";
            this.numericUpDown_BufferingPeriodsCount.Size = new System.Drawing.Size(79, 20);
            this.numericUpDown_BufferingPeriodsCount.TabIndex = 23;
            this.numericUpDown_BufferingPeriodsCount.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // numericUpDown_DataPeriod
            // 
            this.numericUpDown_DataPeriod.Location = new System.Drawing.Point(492, 30);
            this.numericUpDown_DataPeriod.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_DataPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_DataPeriod.Name = "numericUpDown_DataPeriod";
            this.numericUpDown_DataPeriod.Size = new System.Drawing.Size(79, 20);
            this.numericUpDown_DataPeriod.TabIndex = 23;
            this.numericUpDown_DataPeriod.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // button_SelectChannels
            // 
            this.button_SelectChannels.Location = new System.Drawing.Point(564, 2);
            this.button_SelectChannels.Name = "button_SelectChannels";
            this.button_SelectChannels.Size = new System.Drawing.Size(70, 23);
            this.button_SelectChannels.TabIndex = 29;
            this.button_SelectChannels.Text = "Channels:";
            this.button_SelectChannels.UseVisualStyleBackColor = true;
            this.button_SelectChannels.Click += new System.EventHandler(this.button_SelectChannels_Click);
            // 
            // label_MissingSamples
            // 
            this.label_MissingSamples.AutoSize = true;
            this.label_MissingSamples.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_MissingSamples.Location = new System.Drawing.Point(577, 30);
            this.label_MissingSamples.Name = "label_MissingSamples";
            this.label_MissingSamples.Size = new System.Drawing.Size(112, 14);
            this.label_MissingSamples.TabIndex = 25;
            this.label_MissingSamples.Text = "Missing samples";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(352, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Buffering (periods):";
            // 
            // label_SelectedChannels
            // 
            this.label_SelectedChannels.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_SelectedChannels.Location = new System.Drawing.Point(640, 2);
            this.label_SelectedChannels.Name = "label_SelectedChannels";
            this.label_SelectedChannels.Size = new System.Drawing.Size(122, 23);
            this.label_SelectedChannels.TabIndex = 28;
            this.label_SelectedChannels.Text = "Selected channels";
            this.label_SelectedChannels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_SelectedChannels.Visible = false;
            // 
            // checkBox_Group
            // 
            this.checkBox_Group.AutoSize = true;
            this.checkBox_Group.Location = new System.Drawing.Point(250, 53);
            this.checkBox_Group.Name = "checkBox_Group";
            this.checkBox_Group.Size = new System.Drawing.Size(55, 17);
            this.checkBox_Group.TabIndex = 4;
            this.checkBox_Group.Text = "Group";
            this.checkBox_Group.UseVisualStyleBackColor = true;
            this.checkBox_Group.CheckedChanged += new System.EventHandler(this.checkBox_Group_CheckedChanged);
            // 
            // comboBox_CalibratonFreq
            // 
            this.comboBox_CalibrationFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CalibrationFreq.FormattingEnabled = true;
            this.comboBox_CalibrationFreq.Location = new System.Drawing.Point(177, 49);
            this.comboBox_CalibrationFreq.Name = "comboBox_CalibrationFreq";
            this.comboBox_CalibrationFreq.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.comboBox_CalibrationFreq.Size = new System.Drawing.Size(67, 21);
            this.comboBox_CalibrationFreq.TabIndex = 0;
            this.comboBox_CalibrationFreq.SelectedIndexChanged += new System.EventHandler(this.comboBox_CalibratonFreq_SelectedIndexChanged);
            // 
            // comboBox_AdcSet
            // 
            this.comboBox_AdcSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_AdcSet.FormattingEnabled = true;
            this.comboBox_AdcSet.Location = new System.Drawing.Point(184, 3);
            this.comboBox_AdcSet.Name = "comboBox_AdcSet";
            this.comboBox_AdcSet.Size = new System.Drawing.Size(374, 21);
            this.comboBox_AdcSet.TabIndex = 22;
            this.comboBox_AdcSet.SelectedIndexChanged += new System.EventHandler(this.comboBox_AdcSet_SelectedIndexChanged);
            // 
            // checkBox_Calibration
            // 
            this.checkBox_Calibration.AutoSize = true;
            this.checkBox_Calibration.Location = new System.Drawing.Point(3, 53);
            this.checkBox_Calibration.Name = "checkBox_Calibration";
            this.checkBox_Calibration.Size = new System.Drawing.Size(151, 17);
            this.checkBox_Calibration.TabIndex = 27;
            this.checkBox_Calibration.Text = "The calibration signal (Hz):";
            this.checkBox_Calibration.UseVisualStyleBackColor = true;
            this.checkBox_Calibration.CheckedChanged += new System.EventHandler(this.checkBox_Calibration_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(352, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Refresh period (ms):";
            // 
            // timer_RefreshInfo
            // 
            this.timerRefreshInfo.Interval = 1000;
            this.timerRefreshInfo.Tick += new System.EventHandler(this.timer_RefreshInfo_Tick);
            // 
            // label_ActiveChannelsCountMax
            // 
            this.label_ActiveChannelsCountMax.AutoSize = true;
            this.label_ActiveChannelsCountMax.Location = new System.Drawing.Point(768, 7);
            this.label_ActiveChannelsCountMax.Name = "label_ActiveChannelsCountMax";
            this.label_ActiveChannelsCountMax.Size = new System.Drawing.Size(179, 13);
            this.label_ActiveChannelsCountMax.TabIndex = 33;
            this.label_ActiveChannelsCountMax.Text = "Maximum number of active channels";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 75);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel_Parameters);
            this.splitContainer1.Panel1.Controls.Add(this.channelsControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl_K);
            this.splitContainer1.Size = new System.Drawing.Size(1148, 628);
            this.splitContainer1.SplitterDistance = 63;
            this.splitContainer1.TabIndex = 32;
            // 
            // panel_Parameters
            // 
            this.panel_Parameters.AutoScroll = true;
            this.panel_Parameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel_Parameters.Controls.Add(this.label_Parameters);
            this.panel_Parameters.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_Parameters.Location = new System.Drawing.Point(323, 0);
            this.panel_Parameters.Name = "panel_Parameters";
            this.panel_Parameters.Size = new System.Drawing.Size(402, 63);
            this.panel_Parameters.TabIndex = 0;
            // 
            // label_Parameters
            // 
            this.label_Parameters.AutoSize = true;
            this.label_Parameters.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_Parameters.Location = new System.Drawing.Point(1, 0);
            this.label_Parameters.Name = "label_Parameters";
            this.label_Parameters.Size = new System.Drawing.Size(371, 28);
            this.label_Parameters.TabIndex = 8;
            this.label_Parameters.Text = "Channel|Peak-to-Peak(mV)|  Average(mV)|      RMS(mV)\r\n-------+----------------+" +
                "-------------+-------------";
            // 
            // channelsControl1
            // 
            this.channelsControl1.AutoScroll = true;
            this.channelsControl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.channelsControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.channelsControl1.Location = new System.Drawing.Point(0, 0);
            this.channelsControl1.Name = "channelsControl1";
            this.channelsControl1.Size = new System.Drawing.Size(323, 63);
            this.channelsControl1.TabIndex = 28;
            // 
            // tabControl_K
            // 
            this.tabControl_K.Controls.Add(this.tabPage_Monitoring);
            this.tabControl_K.Controls.Add(this.tabPage_Histogram);
            this.tabControl_K.Controls.Add(this.tabPage4);
            this.tabControl_K.Controls.Add(this.tabPage3);
            this.tabControl_K.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_K.Location = new System.Drawing.Point(0, 0);
            this.tabControl_K.Name = "tabControl_K";
            this.tabControl_K.SelectedIndex = 0;
            this.tabControl_K.Size = new System.Drawing.Size(1148, 561);
            this.tabControl_K.TabIndex = 31;
            // 
            // tabPage_Monitoring
            // 
            this.tabPage_Monitoring.Controls.Add(this.comboBox_XScaleMonitoring);
            this.tabPage_Monitoring.Controls.Add(this.numericUpDown_Interval);
            this.tabPage_Monitoring.Controls.Add(this.comboBox_YScaleMonitoring);
            this.tabPage_Monitoring.Controls.Add(this.dataPlotter);
            this.tabPage_Monitoring.Controls.Add(this.tabControl3);
            this.tabPage_Monitoring.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Monitoring.Name = "tabPage_Monitoring";
            this.tabPage_Monitoring.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Monitoring.Size = new System.Drawing.Size(1140, 535);
            this.tabPage_Monitoring.TabIndex = 0;
            this.tabPage_Monitoring.Text = "Monitoring";
            this.tabPage_Monitoring.UseVisualStyleBackColor = true;
            // 
            // comboBox_XScaleMonitoring
            // 
            this.comboBox_XScaleMonitoring.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_XScaleMonitoring.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_XScaleMonitoring.FormattingEnabled = true;
            this.comboBox_XScaleMonitoring.Items.AddRange(new object[] {
            "10  sec/mm",
            "5 sec/mm",
            "2 sec/mm",
            "1 sec/mm",
            "0,5 sec/mm",
            "0,2 sec/mm",
            "0,1 sec/mm",
            "50 ms/mm",
            "20 ms/mm",
            "10 ms/mm",
            "5 ms/mm",
            "2 ms/mm",
            "1 ms/mm",
            "0,5 ms/mm",
            "0,2 ms/mm",
            "0,1 ms/mm",
            "50 us/mm",
            "40 us/mm",
            "20 us/mm",
            "10 us/mm",
            "5 us/mm",
            "2 us/mm",
            "1 us/mm"});
            this.comboBox_XScaleMonitoring.Location = new System.Drawing.Point(746, 6);
            this.comboBox_XScaleMonitoring.Name = "comboBox_XScaleMonitoring";
            this.comboBox_XScaleMonitoring.Size = new System.Drawing.Size(111, 21);
            this.comboBox_XScaleMonitoring.TabIndex = 8;
            this.comboBox_XScaleMonitoring.SelectedIndexChanged += new System.EventHandler(this.comboBox_XScale_SelectedIndexChanged);
            // 
            // numericUpDown_Interval
            // 
            this.numericUpDown_Interval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown_Interval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_Interval.Location = new System.Drawing.Point(564, 7);
            this.numericUpDown_Interval.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.numericUpDown_Interval.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDown_Interval.Name = "numericUpDown_Interval";
            this.numericUpDown_Interval.Size = new System.Drawing.Size(59, 20);
            this.numericUpDown_Interval.TabIndex = 1;
            this.numericUpDown_Interval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_Interval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_Interval.ValueChanged += new System.EventHandler(this.numericUpDown_Interval_ValueChanged);
            // 
            // comboBox_YScaleMonitoring
            // 
            this.comboBox_YScaleMonitoring.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_YScaleMonitoring.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_YScaleMonitoring.FormattingEnabled = true;
            this.comboBox_YScaleMonitoring.Items.AddRange(new object[] {
            "10 nV/mm",
            "20 nV/mm",
            "50 nV/mm",
            "100 nV/mm",
            "200 nV/mm",
            "500 nV/mm",
            "1 uV/mm",
            "2 uV/mm",
            "5 uV/mm",
            "10 uV/mm",
            "20 uV/mm",
            "50 uV/mm",
            "100 uV/mm",
            "200 uV/mm",
            "500 uV/mm",
            "1 mV/mm",
            "2 mV/mm",
            "5 mV/mm",
            "10 mV/mm",
            "20 mV/mm",
            "50 mV/mm",
            "100 mV/mm",
            "200 mV/mm",
            "500 mV/mm"});
            this.comboBox_YScaleMonitoring.Location = new System.Drawing.Point(629, 6);
            this.comboBox_YScaleMonitoring.Name = "comboBox_YScaleMonitoring";
            this.comboBox_YScaleMonitoring.Size = new System.Drawing.Size(111, 21);
            this.comboBox_YScaleMonitoring.TabIndex = 8;
            this.comboBox_YScaleMonitoring.SelectedIndexChanged += new System.EventHandler(this.comboBox_YScale_SelectedIndexChanged);
            // 
            // dataPlotter
            // 
            this.dataPlotter.BackColor = System.Drawing.Color.White;
            this.dataPlotter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dataPlotter.BackgroundImage")));
            this.dataPlotter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataPlotter.Location = new System.Drawing.Point(3, 3);
            this.dataPlotter.MeasureAmplitudeUnitName = "V";
            this.dataPlotter.MinimumSize = new System.Drawing.Size(2, 2);
            this.dataPlotter.Name = "dataPlotter";
            this.dataPlotter.Size = new System.Drawing.Size(856, 529);
            this.dataPlotter.TabIndex = 31;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage1);
            this.tabControl3.Controls.Add(this.tabPage2);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControl3.Location = new System.Drawing.Point(859, 3);
            this.tabControl3.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(278, 529);
            this.tabControl3.TabIndex = 32;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel_ChannelFilters);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(270, 503);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Software filters";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel_ChannelFilters
            // 
            this.panel_ChannelFilters.AutoScroll = true;
            this.panel_ChannelFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ChannelFilters.Location = new System.Drawing.Point(3, 76);
            this.panel_ChannelFilters.Name = "panel_ChannelFilters";
            this.panel_ChannelFilters.Size = new System.Drawing.Size(264, 424);
            this.panel_ChannelFilters.TabIndex = 32;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox_Rejector);
            this.panel1.Controls.Add(this.button_Flt_02_20);
            this.panel1.Controls.Add(this.button_Flt_Off);
            this.panel1.Controls.Add(this.button_Flt_1_100);
            this.panel1.Controls.Add(this.button_Flt_10_500);
            this.panel1.Controls.Add(this.button_Flt_200_20000);
            this.panel1.Controls.Add(this.button_Flt_20_10000);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 73);
            this.panel1.TabIndex = 31;
            // 
            // checkBox_Rejector
            // 
            this.checkBox_Rejector.AutoSize = true;
            this.checkBox_Rejector.Location = new System.Drawing.Point(3, 55);
            this.checkBox_Rejector.Name = "checkBox_Rejector";
            this.checkBox_Rejector.Size = new System.Drawing.Size(76, 17);
            this.checkBox_Rejector.TabIndex = 1;
            this.checkBox_Rejector.Text = "50 Hz filter";
            this.checkBox_Rejector.UseVisualStyleBackColor = true;
            this.checkBox_Rejector.CheckedChanged += new System.EventHandler(this.checkBox_Rejector_CheckedChanged);
            // 
            // button_Flt_02_20
            // 
            this.button_Flt_02_20.Location = new System.Drawing.Point(1, 28);
            this.button_Flt_02_20.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_02_20.Name = "button_Flt_02_20";
            this.button_Flt_02_20.Size = new System.Drawing.Size(69, 23);
            this.button_Flt_02_20.TabIndex = 0;
            this.button_Flt_02_20.Text = "0 ... 20 Hz";
            this.button_Flt_02_20.UseVisualStyleBackColor = true;
            this.button_Flt_02_20.Click += new System.EventHandler(this.button_Flt_02_20_Click);
            // 
            // button_Flt_Off
            // 
            this.button_Flt_Off.Location = new System.Drawing.Point(1, 3);
            this.button_Flt_Off.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_Off.Name = "button_Flt_Off";
            this.button_Flt_Off.Size = new System.Drawing.Size(69, 23);
            this.button_Flt_Off.TabIndex = 0;
            this.button_Flt_Off.Text = "Off";
            this.button_Flt_Off.UseVisualStyleBackColor = true;
            this.button_Flt_Off.Click += new System.EventHandler(this.button_Flt_Off_Click);
            // 
            // button_Flt_1_100
            // 
            this.button_Flt_1_100.Location = new System.Drawing.Point(72, 3);
            this.button_Flt_1_100.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_1_100.Name = "button_Flt_1_100";
            this.button_Flt_1_100.Size = new System.Drawing.Size(82, 23);
            this.button_Flt_1_100.TabIndex = 0;
            this.button_Flt_1_100.Text = "1 ... 100 Hz";
            this.button_Flt_1_100.UseVisualStyleBackColor = true;
            this.button_Flt_1_100.Click += new System.EventHandler(this.button_Flt_1_100_Click);
            // 
            // button_Flt_10_500
            // 
            this.button_Flt_10_500.Location = new System.Drawing.Point(72, 28);
            this.button_Flt_10_500.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_10_500.Name = "button_Flt_10_500";
            this.button_Flt_10_500.Size = new System.Drawing.Size(82, 23);
            this.button_Flt_10_500.TabIndex = 0;
            this.button_Flt_10_500.Text = "10 ... 500 Hz";
            this.button_Flt_10_500.UseVisualStyleBackColor = true;
            this.button_Flt_10_500.Click += new System.EventHandler(this.button_Flt_10_500_Click);
            // 
            // button_Flt_200_20000
            // 
            this.button_Flt_200_20000.Location = new System.Drawing.Point(156, 28);
            this.button_Flt_200_20000.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_200_20000.Name = "button_Flt_200_20000";
            this.button_Flt_200_20000.Size = new System.Drawing.Size(98, 23);
            this.button_Flt_200_20000.TabIndex = 0;
            this.button_Flt_200_20000.Text = "200 ... 20000 Hz";
            this.button_Flt_200_20000.UseVisualStyleBackColor = true;
            this.button_Flt_200_20000.Click += new System.EventHandler(this.button_Flt_200_20000_Click);
            // 
            // button_Flt_20_10000
            // 
            this.button_Flt_20_10000.Location = new System.Drawing.Point(156, 3);
            this.button_Flt_20_10000.Margin = new System.Windows.Forms.Padding(1);
            this.button_Flt_20_10000.Name = "button_Flt_20_10000";
            this.button_Flt_20_10000.Size = new System.Drawing.Size(98, 23);
            this.button_Flt_20_10000.TabIndex = 0;
            this.button_Flt_20_10000.Text = "20 ... 10000 Hz";
            this.button_Flt_20_10000.UseVisualStyleBackColor = true;
            this.button_Flt_20_10000.Click += new System.EventHandler(this.button_Flt_20_10000_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Controls.Add(this.checkBox_AutoStop);
            this.tabPage2.Controls.Add(this.button_ResetInfo);
            this.tabPage2.Controls.Add(this.numericUpDown_IntervalMax);
            this.tabPage2.Controls.Add(this.numericUpDown_IntervalMin);
            this.tabPage2.Controls.Add(this.label_Info);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(270, 503);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Events";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkBox_AutoStop
            // 
            this.checkBox_AutoStop.AutoSize = true;
            this.checkBox_AutoStop.Location = new System.Drawing.Point(174, 87);
            this.checkBox_AutoStop.Name = "checkBox_AutoStop";
            this.checkBox_AutoStop.Size = new System.Drawing.Size(68, 17);
            this.checkBox_AutoStop.TabIndex = 31;
            this.checkBox_AutoStop.Text = "Autostop";
            this.checkBox_AutoStop.UseVisualStyleBackColor = true;
            // 
            // button_ResetInfo
            // 
            this.button_ResetInfo.Location = new System.Drawing.Point(174, 6);
            this.button_ResetInfo.Name = "button_ResetInfo";
            this.button_ResetInfo.Size = new System.Drawing.Size(75, 23);
            this.button_ResetInfo.TabIndex = 11;
            this.button_ResetInfo.Text = "Reset";
            this.button_ResetInfo.UseVisualStyleBackColor = true;
            this.button_ResetInfo.Click += new System.EventHandler(this.button_ResetInfo_Click);
            // 
            // numericUpDown_IntervalMax
            // 
            this.numericUpDown_IntervalMax.Location = new System.Drawing.Point(174, 61);
            this.numericUpDown_IntervalMax.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown_IntervalMax.Name = "numericUpDown_IntervalMax";
            this.numericUpDown_IntervalMax.Size = new System.Drawing.Size(75, 20);
            this.numericUpDown_IntervalMax.TabIndex = 30;
            this.numericUpDown_IntervalMax.ValueChanged += new System.EventHandler(this.numericUpDown_IntervalMax_ValueChanged);
            // 
            // numericUpDown_IntervalMin
            // 
            this.numericUpDown_IntervalMin.Location = new System.Drawing.Point(174, 35);
            this.numericUpDown_IntervalMin.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown_IntervalMin.Name = "numericUpDown_IntervalMin";
            this.numericUpDown_IntervalMin.Size = new System.Drawing.Size(75, 20);
            this.numericUpDown_IntervalMin.TabIndex = 30;
            this.numericUpDown_IntervalMin.ValueChanged += new System.EventHandler(this.numericUpDown_IntervalMin_ValueChanged);
            // 
            // label_Info
            // 
            this.label_Info.AutoSize = true;
            this.label_Info.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_Info.Location = new System.Drawing.Point(5, 3);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(13, 13);
            this.label_Info.TabIndex = 10;
            this.label_Info.Text = "_";
            // 
            // tabPage_Histogram
            // 
            this.tabPage_Histogram.Controls.Add(this.panel4);
            this.tabPage_Histogram.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Histogram.Name = "tabPage_Histogram";
            this.tabPage_Histogram.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Histogram.Size = new System.Drawing.Size(1140, 535);
            this.tabPage_Histogram.TabIndex = 1;
            this.tabPage_Histogram.Text = "The frequency domain";
            this.tabPage_Histogram.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.button_FreqJob);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.numericUpDown_ChannelNumber);
            this.panel4.Controls.Add(this.comboBox_PointsCount);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.button_Maxs);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1134, 29);
            this.panel4.TabIndex = 6;
            // 
            // button_FreqJob
            // 
            this.button_FreqJob.Location = new System.Drawing.Point(3, 3);
            this.button_FreqJob.Name = "button_FreqJob";
            this.button_FreqJob.Size = new System.Drawing.Size(128, 23);
            this.button_FreqJob.TabIndex = 1;
            this.button_FreqJob.Text = "Analyse";
            this.button_FreqJob.UseVisualStyleBackColor = true;
            this.button_FreqJob.Click += new System.EventHandler(this.button1_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(282, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 5;
            this.label10.Text = "Number:";
            // 
            // numericUpDown_ChannelNumber
            // 
            this.numericUpDown_ChannelNumber.Location = new System.Drawing.Point(329, 6);
            this.numericUpDown_ChannelNumber.Name = "numericUpDown_ChannelNumber";
            this.numericUpDown_ChannelNumber.Size = new System.Drawing.Size(47, 20);
            this.numericUpDown_ChannelNumber.TabIndex = 3;
            // 
            // comboBox_PointsCount
            // 
            this.comboBox_PointsCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PointsCount.FormattingEnabled = true;
            this.comboBox_PointsCount.Items.AddRange(new object[] {
            "2048",
            "4096",
            "8192",
            "16384",
            "32768",
            "65536",
            "131072",
            "262144",
            "524288",
            "1048576"});
            this.comboBox_PointsCount.Location = new System.Drawing.Point(192, 5);
            this.comboBox_PointsCount.Name = "comboBox_PointsCount";
            this.comboBox_PointsCount.Size = new System.Drawing.Size(84, 21);
            this.comboBox_PointsCount.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(137, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Samples:";
            // 
            // button_Maxs
            // 
            this.button_Maxs.Location = new System.Drawing.Point(416, 3);
            this.button_Maxs.Name = "button_Maxs";
            this.button_Maxs.Size = new System.Drawing.Size(154, 23);
            this.button_Maxs.TabIndex = 4;
            this.button_Maxs.Text = "Maximums";
            this.button_Maxs.UseVisualStyleBackColor = true;
            this.button_Maxs.Click += new System.EventHandler(this.button_Maxs_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.impedanceControl1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(1140, 535);
            this.tabPage4.TabIndex = 2;
            this.tabPage4.Text = "Impedance";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // impedanceControl1
            // 
            this.impedanceControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.impedanceControl1.ImpElectrodeNames = null;
            this.impedanceControl1.Location = new System.Drawing.Point(3, 3);
            this.impedanceControl1.Margin = new System.Windows.Forms.Padding(0);
            this.impedanceControl1.Name = "impedanceControl1";
            this.impedanceControl1.Size = new System.Drawing.Size(1134, 529);
            this.impedanceControl1.TabIndex = 27;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.impedanceCalculatorControl1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1140, 535);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "Tools";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // impedanceCalculatorControl1
            // 
            this.impedanceCalculatorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.impedanceCalculatorControl1.Location = new System.Drawing.Point(3, 3);
            this.impedanceCalculatorControl1.Name = "impedanceCalculatorControl1";
            this.impedanceCalculatorControl1.Size = new System.Drawing.Size(1134, 529);
            this.impedanceCalculatorControl1.TabIndex = 0;
            // 
            // button_ImpedanceStartStop
            // 
            this.button_ImpedanceStartStop.Location = new System.Drawing.Point(3, 27);
            this.button_ImpedanceStartStop.Name = "button_ImpedanceStartStop";
            this.button_ImpedanceStartStop.Size = new System.Drawing.Size(61, 23);
            this.button_ImpedanceStartStop.TabIndex = 34;
            this.button_ImpedanceStartStop.Text = "Start";
            this.button_ImpedanceStartStop.UseVisualStyleBackColor = true;
            this.button_ImpedanceStartStop.Click += new System.EventHandler(this.button_ImpedanceStartStop_Click);
            // 
            // label_Impedance
            // 
            this.label_Impedance.AutoSize = true;
            this.label_Impedance.Location = new System.Drawing.Point(70, 32);
            this.label_Impedance.Name = "label_Impedance";
            this.label_Impedance.Size = new System.Drawing.Size(59, 13);
            this.label_Impedance.TabIndex = 35;
            this.label_Impedance.Text = "impedance";
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.button_MonitoringStartStop);
            this.panel2.Controls.Add(this.label_Impedance);
            this.panel2.Controls.Add(this.checkBox_Group);
            this.panel2.Controls.Add(this.button_ImpedanceStartStop);
            this.panel2.Controls.Add(this.comboBox_CalibrationFreq);
            this.panel2.Controls.Add(this.label_ActiveChannelsCountMax);
            this.panel2.Controls.Add(this.label_SelectedChannels);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.comboBox_AdcSet);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.numericUpDown_BufferingPeriodsCount);
            this.panel2.Controls.Add(this.label_MissingSamples);
            this.panel2.Controls.Add(this.checkBox_Calibration);
            this.panel2.Controls.Add(this.numericUpDown_DataPeriod);
            this.panel2.Controls.Add(this.button_SelectChannels);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1148, 75);
            this.panel2.TabIndex = 36;
            // 
            // AmplifierControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "AmplifierControl";
            this.Size = new System.Drawing.Size(1148, 732);
            this.panel_Next1.ResumeLayout(false);
            this.panel_Next1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BufferingPeriodsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DataPeriod)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel_Parameters.ResumeLayout(false);
            this.panel_Parameters.PerformLayout();
            this.tabControl_K.ResumeLayout(false);
            this.tabPage_Monitoring.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Interval)).EndInit();
            this.tabControl3.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IntervalMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_IntervalMin)).EndInit();
            this.tabPage_Histogram.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ChannelNumber)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox_AdcSet;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_CalibrationFreq;
        private System.Windows.Forms.CheckBox checkBox_Group;
        private System.Windows.Forms.Label label_Parameters;
        private System.Windows.Forms.TabControl tabControl_K;
        private System.Windows.Forms.TabPage tabPage_Monitoring;
        private System.Windows.Forms.ComboBox comboBox_YScaleMonitoring;
        private System.Windows.Forms.NumericUpDown numericUpDown_Interval;
        private System.Windows.Forms.TabPage tabPage_Histogram;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button_Maxs;
        private System.Windows.Forms.Button button_FreqJob;
        private System.Windows.Forms.NumericUpDown numericUpDown_ChannelNumber;
        private System.Windows.Forms.ComboBox comboBox_PointsCount;
        private System.Windows.Forms.Timer timerRefreshInfo;
        private System.Windows.Forms.Label label_MissingSamples;
        private System.Windows.Forms.Panel panel_Parameters;
        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Button button_ResetInfo;
        private System.Windows.Forms.CheckBox checkBox_Calibration;
        private System.Windows.Forms.ComboBox comboBox_XScaleMonitoring;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.NumericUpDown numericUpDown_IntervalMax;
        private System.Windows.Forms.NumericUpDown numericUpDown_IntervalMin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Flt_02_20;
        private System.Windows.Forms.Button button_Flt_Off;
        private System.Windows.Forms.Button button_Flt_1_100;
        private System.Windows.Forms.Button button_Flt_10_500;
        private System.Windows.Forms.Button button_Flt_200_20000;
        private System.Windows.Forms.Panel panel_ChannelFilters;
        private System.Windows.Forms.Button button_Flt_20_10000;
        private DataPlotter dataPlotter;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.Windows.Forms.CheckBox checkBox_Rejector;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label_SelectedChannels;
        private System.Windows.Forms.Button button_SelectChannels;
        private System.Windows.Forms.Button button_MonitoringStartStop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private ImpedanceControl impedanceControl1;
        private System.Windows.Forms.CheckBox checkBox_AutoStop;
        private ChannelsControl channelsControl1;
        private System.Windows.Forms.Label label_ActiveChannelsCountMax;
        private System.Windows.Forms.TabPage tabPage3;
        private ImpedanceCalculatorControl impedanceCalculatorControl1;
        private System.Windows.Forms.Button button_ImpedanceStartStop;
        private System.Windows.Forms.Label label_Impedance;
        private System.Windows.Forms.Panel panel2;
    }
}

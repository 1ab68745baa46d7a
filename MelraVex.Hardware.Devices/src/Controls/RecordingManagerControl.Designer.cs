namespace MelraVex.Hardware.Devices.Controls
{
  partial class RecordingManagerControl
  {
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.label_PayloadSize = new System.Windows.Forms.Label();
      this.numericUpDown_PayloadSize = new System.Windows.Forms.NumericUpDown();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.textBox_MemoryInfo = new System.Windows.Forms.TextBox();
      this.button_GetMemoryInfo = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.button_RecCalculateSize = new System.Windows.Forms.Button();
      this.button_RecCreateNew = new System.Windows.Forms.Button();
      this.button_RecDeleteAll = new System.Windows.Forms.Button();
      this.button_ExamLoadImp = new System.Windows.Forms.Button();
      this.button_RecLoad = new System.Windows.Forms.Button();
      this.button_RecReadTemplate = new System.Windows.Forms.Button();
      this.button_RecDelete = new System.Windows.Forms.Button();
      this.button_RecEnumerate = new System.Windows.Forms.Button();
      this.listBox_RecList = new System.Windows.Forms.ListBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.button_TemplateRead = new System.Windows.Forms.Button();
      this.button_TemplateWrite = new System.Windows.Forms.Button();
      this.button_TemplateDelete = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.groupBox_Rec = new System.Windows.Forms.GroupBox();
      this.button_ExamGetInfo = new System.Windows.Forms.Button();
      this.button_ExamBegin = new System.Windows.Forms.Button();
      this.button_ExamEnd = new System.Windows.Forms.Button();
      this.dateTimePicker_ExamDeferredStart = new System.Windows.Forms.DateTimePicker();
      this.dateTimePicker_ExamAutoStop = new System.Windows.Forms.DateTimePicker();
      this.checkBox_ExamDeferredStart = new System.Windows.Forms.CheckBox();
      this.checkBox_ExamAutoStop = new System.Windows.Forms.CheckBox();
      this.groupBox_Template = new System.Windows.Forms.GroupBox();
      this.panel_TemplateCfg = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.button_IsMemoryAvailable = new System.Windows.Forms.Button();
      this.numericUpDown_ExamNum = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.button_ExamSetCurrent = new System.Windows.Forms.Button();
      this.button_ExamResetCurrent = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PayloadSize)).BeginInit();
      this.groupBox4.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox_Rec.SuspendLayout();
      this.groupBox_Template.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExamNum)).BeginInit();
      this.SuspendLayout();
      // 
      // label_PayloadSize
      // 
      this.label_PayloadSize.AutoSize = true;
      this.label_PayloadSize.Location = new System.Drawing.Point(8, 5);
      this.label_PayloadSize.Name = "label_PayloadSize";
      this.label_PayloadSize.Size = new System.Drawing.Size(191, 13);
      this.label_PayloadSize.TabIndex = 15;
      this.label_PayloadSize.Text = "The number of bytes of additional data:";
      // 
      // numericUpDown_PayloadSize
      // 
      this.numericUpDown_PayloadSize.Location = new System.Drawing.Point(205, 3);
      this.numericUpDown_PayloadSize.Name = "numericUpDown_PayloadSize";
      this.numericUpDown_PayloadSize.Size = new System.Drawing.Size(56, 20);
      this.numericUpDown_PayloadSize.TabIndex = 14;
      this.numericUpDown_PayloadSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.textBox_MemoryInfo);
      this.groupBox4.Controls.Add(this.button_GetMemoryInfo);
      this.groupBox4.Location = new System.Drawing.Point(3, 600);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(239, 76);
      this.groupBox4.TabIndex = 13;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Information about memory (free / total)";
      // 
      // textBox_MemoryInfo
      // 
      this.textBox_MemoryInfo.Location = new System.Drawing.Point(6, 19);
      this.textBox_MemoryInfo.Name = "textBox_MemoryInfo";
      this.textBox_MemoryInfo.ReadOnly = true;
      this.textBox_MemoryInfo.Size = new System.Drawing.Size(229, 20);
      this.textBox_MemoryInfo.TabIndex = 1;
      // 
      // button_GetMemoryInfo
      // 
      this.button_GetMemoryInfo.Location = new System.Drawing.Point(6, 45);
      this.button_GetMemoryInfo.Name = "button_GetMemoryInfo";
      this.button_GetMemoryInfo.Size = new System.Drawing.Size(229, 23);
      this.button_GetMemoryInfo.TabIndex = 0;
      this.button_GetMemoryInfo.Text = "Refresh";
      this.button_GetMemoryInfo.UseVisualStyleBackColor = true;
      this.button_GetMemoryInfo.Click += new System.EventHandler(this.button_GetMemoryInfo_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.button_RecCalculateSize);
      this.groupBox2.Controls.Add(this.button_RecCreateNew);
      this.groupBox2.Controls.Add(this.button_RecDeleteAll);
      this.groupBox2.Controls.Add(this.button_ExamLoadImp);
      this.groupBox2.Controls.Add(this.button_RecLoad);
      this.groupBox2.Controls.Add(this.button_RecReadTemplate);
      this.groupBox2.Controls.Add(this.button_RecDelete);
      this.groupBox2.Controls.Add(this.button_RecEnumerate);
      this.groupBox2.Controls.Add(this.listBox_RecList);
      this.groupBox2.Location = new System.Drawing.Point(3, 167);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(239, 315);
      this.groupBox2.TabIndex = 10;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "List of exam";
      // 
      // button_RecCalculateSize
      // 
      this.button_RecCalculateSize.Location = new System.Drawing.Point(92, 106);
      this.button_RecCalculateSize.Name = "button_RecCalculateSize";
      this.button_RecCalculateSize.Size = new System.Drawing.Size(143, 23);
      this.button_RecCalculateSize.TabIndex = 1;
      this.button_RecCalculateSize.Text = "Calculate size";
      this.button_RecCalculateSize.UseVisualStyleBackColor = true;
      this.button_RecCalculateSize.Click += new System.EventHandler(this.button_RecCalculateSize_Click);
      // 
      // button_RecCreateNew
      // 
      this.button_RecCreateNew.Location = new System.Drawing.Point(92, 181);
      this.button_RecCreateNew.Name = "button_RecCreateNew";
      this.button_RecCreateNew.Size = new System.Drawing.Size(143, 23);
      this.button_RecCreateNew.TabIndex = 1;
      this.button_RecCreateNew.Text = "Create new exam";
      this.button_RecCreateNew.UseVisualStyleBackColor = true;
      this.button_RecCreateNew.Click += new System.EventHandler(this.button_RecCreateNew_Click);
      // 
      // button_RecDeleteAll
      // 
      this.button_RecDeleteAll.Location = new System.Drawing.Point(92, 246);
      this.button_RecDeleteAll.Name = "button_RecDeleteAll";
      this.button_RecDeleteAll.Size = new System.Drawing.Size(143, 23);
      this.button_RecDeleteAll.TabIndex = 1;
      this.button_RecDeleteAll.Text = "Delete all";
      this.button_RecDeleteAll.UseVisualStyleBackColor = true;
      this.button_RecDeleteAll.Click += new System.EventHandler(this.button_ExamsDeleteAll_Click);
      // 
      // button_ExamLoadImp
      // 
      this.button_ExamLoadImp.Location = new System.Drawing.Point(92, 48);
      this.button_ExamLoadImp.Name = "button_ExamLoadImp";
      this.button_ExamLoadImp.Size = new System.Drawing.Size(143, 23);
      this.button_ExamLoadImp.TabIndex = 1;
      this.button_ExamLoadImp.Text = "Load Impedance";
      this.button_ExamLoadImp.UseVisualStyleBackColor = true;
      this.button_ExamLoadImp.Click += new System.EventHandler(this.button_ExamLoadImp_Click);
      // 
      // button_RecLoad
      // 
      this.button_RecLoad.Location = new System.Drawing.Point(92, 19);
      this.button_RecLoad.Name = "button_RecLoad";
      this.button_RecLoad.Size = new System.Drawing.Size(143, 23);
      this.button_RecLoad.TabIndex = 1;
      this.button_RecLoad.Text = "Load";
      this.button_RecLoad.UseVisualStyleBackColor = true;
      this.button_RecLoad.Click += new System.EventHandler(this.button_RecLoad_Click);
      // 
      // button_RecReadTemplate
      // 
      this.button_RecReadTemplate.Location = new System.Drawing.Point(92, 77);
      this.button_RecReadTemplate.Name = "button_RecReadTemplate";
      this.button_RecReadTemplate.Size = new System.Drawing.Size(143, 23);
      this.button_RecReadTemplate.TabIndex = 1;
      this.button_RecReadTemplate.Text = "Read template";
      this.button_RecReadTemplate.UseVisualStyleBackColor = true;
      this.button_RecReadTemplate.Click += new System.EventHandler(this.button_RecReadTemplate_Click);
      // 
      // button_RecDelete
      // 
      this.button_RecDelete.Location = new System.Drawing.Point(92, 135);
      this.button_RecDelete.Name = "button_RecDelete";
      this.button_RecDelete.Size = new System.Drawing.Size(143, 23);
      this.button_RecDelete.TabIndex = 1;
      this.button_RecDelete.Text = "Delete";
      this.button_RecDelete.UseVisualStyleBackColor = true;
      this.button_RecDelete.Click += new System.EventHandler(this.button_ExamDelete_Click);
      // 
      // button_RecEnumerate
      // 
      this.button_RecEnumerate.Location = new System.Drawing.Point(92, 286);
      this.button_RecEnumerate.Name = "button_RecEnumerate";
      this.button_RecEnumerate.Size = new System.Drawing.Size(143, 23);
      this.button_RecEnumerate.TabIndex = 1;
      this.button_RecEnumerate.Text = "Refresh list";
      this.button_RecEnumerate.UseVisualStyleBackColor = true;
      this.button_RecEnumerate.Click += new System.EventHandler(this.button_RecEnumerate_Click);
      // 
      // listBox_RecList
      // 
      this.listBox_RecList.FormatString = "0000";
      this.listBox_RecList.FormattingEnabled = true;
      this.listBox_RecList.Location = new System.Drawing.Point(6, 19);
      this.listBox_RecList.Name = "listBox_RecList";
      this.listBox_RecList.ScrollAlwaysVisible = true;
      this.listBox_RecList.Size = new System.Drawing.Size(80, 290);
      this.listBox_RecList.Sorted = true;
      this.listBox_RecList.TabIndex = 0;
      this.listBox_RecList.SelectedIndexChanged += new System.EventHandler(this.listBox_RecList_SelectedIndexChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.button_TemplateRead);
      this.groupBox3.Controls.Add(this.button_TemplateWrite);
      this.groupBox3.Controls.Add(this.button_TemplateDelete);
      this.groupBox3.Location = new System.Drawing.Point(3, 488);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(239, 106);
      this.groupBox3.TabIndex = 11;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Common template";
      // 
      // button_TemplateRead
      // 
      this.button_TemplateRead.Location = new System.Drawing.Point(6, 19);
      this.button_TemplateRead.Name = "button_TemplateRead";
      this.button_TemplateRead.Size = new System.Drawing.Size(229, 23);
      this.button_TemplateRead.TabIndex = 1;
      this.button_TemplateRead.Text = "Read";
      this.button_TemplateRead.UseVisualStyleBackColor = true;
      this.button_TemplateRead.Click += new System.EventHandler(this.button_TemplateRead_Click);
      // 
      // button_TemplateWrite
      // 
      this.button_TemplateWrite.Location = new System.Drawing.Point(6, 48);
      this.button_TemplateWrite.Name = "button_TemplateWrite";
      this.button_TemplateWrite.Size = new System.Drawing.Size(229, 23);
      this.button_TemplateWrite.TabIndex = 1;
      this.button_TemplateWrite.Text = "Write";
      this.button_TemplateWrite.UseVisualStyleBackColor = true;
      this.button_TemplateWrite.Click += new System.EventHandler(this.button_TemplateWrite_Click);
      // 
      // button_TemplateDelete
      // 
      this.button_TemplateDelete.Location = new System.Drawing.Point(6, 77);
      this.button_TemplateDelete.Name = "button_TemplateDelete";
      this.button_TemplateDelete.Size = new System.Drawing.Size(229, 23);
      this.button_TemplateDelete.TabIndex = 1;
      this.button_TemplateDelete.Text = "Delete";
      this.button_TemplateDelete.UseVisualStyleBackColor = true;
      this.button_TemplateDelete.Click += new System.EventHandler(this.button_TemplateDelete_Click);
      // 
      // panel1
      // 
      this.panel1.AutoScroll = true;
      this.panel1.Controls.Add(this.groupBox_Rec);
      this.panel1.Controls.Add(this.groupBox_Template);
      this.panel1.Controls.Add(this.button_IsMemoryAvailable);
      this.panel1.Controls.Add(this.numericUpDown_ExamNum);
      this.panel1.Controls.Add(this.groupBox2);
      this.panel1.Controls.Add(this.label7);
      this.panel1.Controls.Add(this.groupBox3);
      this.panel1.Controls.Add(this.groupBox4);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Enabled = false;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(873, 778);
      this.panel1.TabIndex = 16;
      // 
      // groupBox_Rec
      // 
      this.groupBox_Rec.AutoSize = true;
      this.groupBox_Rec.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.groupBox_Rec.Controls.Add(this.button_ExamResetCurrent);
      this.groupBox_Rec.Controls.Add(this.button_ExamSetCurrent);
      this.groupBox_Rec.Controls.Add(this.button_ExamGetInfo);
      this.groupBox_Rec.Controls.Add(this.button_ExamBegin);
      this.groupBox_Rec.Controls.Add(this.button_ExamEnd);
      this.groupBox_Rec.Controls.Add(this.dateTimePicker_ExamDeferredStart);
      this.groupBox_Rec.Controls.Add(this.dateTimePicker_ExamAutoStop);
      this.groupBox_Rec.Controls.Add(this.checkBox_ExamDeferredStart);
      this.groupBox_Rec.Controls.Add(this.checkBox_ExamAutoStop);
      this.groupBox_Rec.Location = new System.Drawing.Point(3, 31);
      this.groupBox_Rec.Name = "groupBox_Rec";
      this.groupBox_Rec.Size = new System.Drawing.Size(239, 130);
      this.groupBox_Rec.TabIndex = 18;
      this.groupBox_Rec.TabStop = false;
      this.groupBox_Rec.Text = "Exam";
      // 
      // button_ExamGetInfo
      // 
      this.button_ExamGetInfo.Location = new System.Drawing.Point(4, 90);
      this.button_ExamGetInfo.Margin = new System.Windows.Forms.Padding(1);
      this.button_ExamGetInfo.Name = "button_ExamGetInfo";
      this.button_ExamGetInfo.Size = new System.Drawing.Size(74, 23);
      this.button_ExamGetInfo.TabIndex = 1;
      this.button_ExamGetInfo.Text = "Get info";
      this.button_ExamGetInfo.UseVisualStyleBackColor = true;
      this.button_ExamGetInfo.Click += new System.EventHandler(this.button_ExamGetInfo_Click);
      // 
      // button_ExamBegin
      // 
      this.button_ExamBegin.Location = new System.Drawing.Point(4, 65);
      this.button_ExamBegin.Margin = new System.Windows.Forms.Padding(1);
      this.button_ExamBegin.Name = "button_ExamBegin";
      this.button_ExamBegin.Size = new System.Drawing.Size(110, 23);
      this.button_ExamBegin.TabIndex = 1;
      this.button_ExamBegin.Text = "Begin";
      this.button_ExamBegin.UseVisualStyleBackColor = true;
      this.button_ExamBegin.Click += new System.EventHandler(this.button_ExamBegin_Click);
      // 
      // button_ExamEnd
      // 
      this.button_ExamEnd.Location = new System.Drawing.Point(125, 65);
      this.button_ExamEnd.Margin = new System.Windows.Forms.Padding(1);
      this.button_ExamEnd.Name = "button_ExamEnd";
      this.button_ExamEnd.Size = new System.Drawing.Size(110, 23);
      this.button_ExamEnd.TabIndex = 1;
      this.button_ExamEnd.Text = "End";
      this.button_ExamEnd.UseVisualStyleBackColor = true;
      this.button_ExamEnd.Click += new System.EventHandler(this.button_ExamEnd_Click);
      // 
      // dateTimePicker_ExamDeferredStart
      // 
      this.dateTimePicker_ExamDeferredStart.CustomFormat = "dd'.'MM'.'yyyy    HH':'mm";
      this.dateTimePicker_ExamDeferredStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dateTimePicker_ExamDeferredStart.Location = new System.Drawing.Point(101, 17);
      this.dateTimePicker_ExamDeferredStart.Margin = new System.Windows.Forms.Padding(1);
      this.dateTimePicker_ExamDeferredStart.Name = "dateTimePicker_ExamDeferredStart";
      this.dateTimePicker_ExamDeferredStart.Size = new System.Drawing.Size(134, 20);
      this.dateTimePicker_ExamDeferredStart.TabIndex = 1;
      this.dateTimePicker_ExamDeferredStart.Visible = false;
      // 
      // dateTimePicker_ExamAutoStop
      // 
      this.dateTimePicker_ExamAutoStop.CustomFormat = "dd'.'MM'.'yyyy    HH':'mm";
      this.dateTimePicker_ExamAutoStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dateTimePicker_ExamAutoStop.Location = new System.Drawing.Point(101, 39);
      this.dateTimePicker_ExamAutoStop.Margin = new System.Windows.Forms.Padding(1);
      this.dateTimePicker_ExamAutoStop.Name = "dateTimePicker_ExamAutoStop";
      this.dateTimePicker_ExamAutoStop.Size = new System.Drawing.Size(134, 20);
      this.dateTimePicker_ExamAutoStop.TabIndex = 1;
      this.dateTimePicker_ExamAutoStop.Visible = false;
      // 
      // checkBox_ExamDeferredStart
      // 
      this.checkBox_ExamDeferredStart.AutoSize = true;
      this.checkBox_ExamDeferredStart.Location = new System.Drawing.Point(4, 20);
      this.checkBox_ExamDeferredStart.Name = "checkBox_ExamDeferredStart";
      this.checkBox_ExamDeferredStart.Size = new System.Drawing.Size(93, 17);
      this.checkBox_ExamDeferredStart.TabIndex = 14;
      this.checkBox_ExamDeferredStart.Text = "Deferred start:";
      this.checkBox_ExamDeferredStart.UseVisualStyleBackColor = true;
      this.checkBox_ExamDeferredStart.CheckedChanged += new System.EventHandler(this.checkBox_RecDeferredStart_CheckedChanged);
      // 
      // checkBox_ExamAutoStop
      // 
      this.checkBox_ExamAutoStop.AutoSize = true;
      this.checkBox_ExamAutoStop.Location = new System.Drawing.Point(4, 42);
      this.checkBox_ExamAutoStop.Name = "checkBox_ExamAutoStop";
      this.checkBox_ExamAutoStop.Size = new System.Drawing.Size(74, 17);
      this.checkBox_ExamAutoStop.TabIndex = 14;
      this.checkBox_ExamAutoStop.Text = "Auto stop:";
      this.checkBox_ExamAutoStop.UseVisualStyleBackColor = true;
      this.checkBox_ExamAutoStop.CheckedChanged += new System.EventHandler(this.checkBox_RecAutoStop_CheckedChanged);
      // 
      // groupBox_Template
      // 
      this.groupBox_Template.AutoSize = true;
      this.groupBox_Template.Controls.Add(this.panel_TemplateCfg);
      this.groupBox_Template.Controls.Add(this.panel2);
      this.groupBox_Template.Location = new System.Drawing.Point(248, 3);
      this.groupBox_Template.Name = "groupBox_Template";
      this.groupBox_Template.Size = new System.Drawing.Size(320, 269);
      this.groupBox_Template.TabIndex = 17;
      this.groupBox_Template.TabStop = false;
      this.groupBox_Template.Text = "Template";
      // 
      // panel_TemplateCfg
      // 
      this.panel_TemplateCfg.AutoSize = true;
      this.panel_TemplateCfg.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel_TemplateCfg.Location = new System.Drawing.Point(3, 16);
      this.panel_TemplateCfg.Name = "panel_TemplateCfg";
      this.panel_TemplateCfg.Size = new System.Drawing.Size(314, 224);
      this.panel_TemplateCfg.TabIndex = 1;
      // 
      // panel2
      // 
      this.panel2.AutoSize = true;
      this.panel2.Controls.Add(this.numericUpDown_PayloadSize);
      this.panel2.Controls.Add(this.label_PayloadSize);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(3, 240);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(314, 26);
      this.panel2.TabIndex = 0;
      // 
      // button_IsMemoryAvailable
      // 
      this.button_IsMemoryAvailable.Location = new System.Drawing.Point(9, 682);
      this.button_IsMemoryAvailable.Name = "button_IsMemoryAvailable";
      this.button_IsMemoryAvailable.Size = new System.Drawing.Size(229, 23);
      this.button_IsMemoryAvailable.TabIndex = 16;
      this.button_IsMemoryAvailable.Text = "Is memory available?";
      this.button_IsMemoryAvailable.UseVisualStyleBackColor = true;
      this.button_IsMemoryAvailable.Click += new System.EventHandler(this.button_IsMemoryAvailable_Click);
      // 
      // numericUpDown_ExamNum
      // 
      this.numericUpDown_ExamNum.Location = new System.Drawing.Point(104, 5);
      this.numericUpDown_ExamNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDown_ExamNum.Name = "numericUpDown_ExamNum";
      this.numericUpDown_ExamNum.Size = new System.Drawing.Size(134, 20);
      this.numericUpDown_ExamNum.TabIndex = 15;
      this.numericUpDown_ExamNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericUpDown_ExamNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(4, 7);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(74, 13);
      this.label7.TabIndex = 16;
      this.label7.Text = "Exam number:";
      // 
      // button_ExamSetCurrent
      // 
      this.button_ExamSetCurrent.Location = new System.Drawing.Point(85, 90);
      this.button_ExamSetCurrent.Margin = new System.Windows.Forms.Padding(1);
      this.button_ExamSetCurrent.Name = "button_ExamSetCurrent";
      this.button_ExamSetCurrent.Size = new System.Drawing.Size(74, 23);
      this.button_ExamSetCurrent.TabIndex = 1;
      this.button_ExamSetCurrent.Text = "Set current";
      this.button_ExamSetCurrent.UseVisualStyleBackColor = true;
      this.button_ExamSetCurrent.Click += new System.EventHandler(this.button_ExamSetCurrent_Click);
      // 
      // button_ExamResetCurrent
      // 
      this.button_ExamResetCurrent.Location = new System.Drawing.Point(161, 90);
      this.button_ExamResetCurrent.Margin = new System.Windows.Forms.Padding(1);
      this.button_ExamResetCurrent.Name = "button_ExamResetCurrent";
      this.button_ExamResetCurrent.Size = new System.Drawing.Size(74, 23);
      this.button_ExamResetCurrent.TabIndex = 1;
      this.button_ExamResetCurrent.Text = "No current";
      this.button_ExamResetCurrent.UseVisualStyleBackColor = true;
      this.button_ExamResetCurrent.Click += new System.EventHandler(this.button_ExamResetCurrent_Click);
      // 
      // RecordingManagerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel1);
      this.Name = "RecordingManagerControl";
      this.Size = new System.Drawing.Size(873, 778);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PayloadSize)).EndInit();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.groupBox_Rec.ResumeLayout(false);
      this.groupBox_Rec.PerformLayout();
      this.groupBox_Template.ResumeLayout(false);
      this.groupBox_Template.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExamNum)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label label_PayloadSize;
    private System.Windows.Forms.NumericUpDown numericUpDown_PayloadSize;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.TextBox textBox_MemoryInfo;
    private System.Windows.Forms.Button button_GetMemoryInfo;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button button_RecCalculateSize;
    private System.Windows.Forms.Button button_RecCreateNew;
    private System.Windows.Forms.Button button_RecDeleteAll;
    private System.Windows.Forms.Button button_RecLoad;
    private System.Windows.Forms.Button button_RecReadTemplate;
    private System.Windows.Forms.Button button_RecDelete;
    private System.Windows.Forms.Button button_RecEnumerate;
    private System.Windows.Forms.ListBox listBox_RecList;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Button button_TemplateRead;
    private System.Windows.Forms.Button button_TemplateWrite;
    private System.Windows.Forms.Button button_TemplateDelete;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button button_IsMemoryAvailable;
    private System.Windows.Forms.Button button_ExamLoadImp;
    private System.Windows.Forms.GroupBox groupBox_Template;
    private System.Windows.Forms.Panel panel_TemplateCfg;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.GroupBox groupBox_Rec;
    private System.Windows.Forms.Button button_ExamGetInfo;
    private System.Windows.Forms.Button button_ExamBegin;
    private System.Windows.Forms.Button button_ExamEnd;
    private System.Windows.Forms.DateTimePicker dateTimePicker_ExamDeferredStart;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.DateTimePicker dateTimePicker_ExamAutoStop;
    private System.Windows.Forms.CheckBox checkBox_ExamDeferredStart;
    private System.Windows.Forms.CheckBox checkBox_ExamAutoStop;
    public System.Windows.Forms.NumericUpDown numericUpDown_ExamNum;
    private System.Windows.Forms.Button button_ExamSetCurrent;
    private System.Windows.Forms.Button button_ExamResetCurrent;
  }
}

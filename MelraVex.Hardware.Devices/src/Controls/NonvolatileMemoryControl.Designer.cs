namespace MelraVex.Hardware.Devices.Controls
{
	partial class NonvolatileMemoryControl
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

		#region Код, автоматически созданный серверной программой Component Designer

		/// <summary> 
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.button_Save = new System.Windows.Forms.Button();
			this.radioButton_0xFF = new System.Windows.Forms.RadioButton();
			this.button_Load = new System.Windows.Forms.Button();
			this.radioButton_0123 = new System.Windows.Forms.RadioButton();
			this.radioButton_0x00 = new System.Windows.Forms.RadioButton();
			this.radioButton_0xAA = new System.Windows.Forms.RadioButton();
			this.radioButton_0x55 = new System.Windows.Forms.RadioButton();
			this.textBox_Load = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label_Size = new System.Windows.Forms.Label();
			this.numericUpDown_LoadCount = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SaveCount = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_LoadAddr = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SaveAddr = new System.Windows.Forms.NumericUpDown();
			this.checkBox_AsHEX = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LoadCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SaveCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LoadAddr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SaveAddr)).BeginInit();
			this.SuspendLayout();
			// 
			// button_Save
			// 
			this.button_Save.Location = new System.Drawing.Point(177, 18);
			this.button_Save.Name = "button_Save";
			this.button_Save.Size = new System.Drawing.Size(144, 23);
			this.button_Save.TabIndex = 0;
			this.button_Save.Text = "Save";
			this.button_Save.UseVisualStyleBackColor = true;
			this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
			// 
			// radioButton_0xFF
			// 
			this.radioButton_0xFF.AutoSize = true;
			this.radioButton_0xFF.Location = new System.Drawing.Point(116, 45);
			this.radioButton_0xFF.Name = "radioButton_0xFF";
			this.radioButton_0xFF.Size = new System.Drawing.Size(48, 17);
			this.radioButton_0xFF.TabIndex = 5;
			this.radioButton_0xFF.TabStop = true;
			this.radioButton_0xFF.Text = "0xFF";
			this.radioButton_0xFF.UseVisualStyleBackColor = true;
			// 
			// button_Load
			// 
			this.button_Load.Location = new System.Drawing.Point(177, 67);
			this.button_Load.Name = "button_Load";
			this.button_Load.Size = new System.Drawing.Size(144, 23);
			this.button_Load.TabIndex = 0;
			this.button_Load.Text = "Load";
			this.button_Load.UseVisualStyleBackColor = true;
			this.button_Load.Click += new System.EventHandler(this.button_Load_Click);
			// 
			// radioButton_0123
			// 
			this.radioButton_0123.AutoSize = true;
			this.radioButton_0123.Location = new System.Drawing.Point(224, 45);
			this.radioButton_0123.Name = "radioButton_0123";
			this.radioButton_0123.Size = new System.Drawing.Size(79, 17);
			this.radioButton_0123.TabIndex = 5;
			this.radioButton_0123.TabStop = true;
			this.radioButton_0123.Text = "0, 1, 2, 3 ...";
			this.radioButton_0123.UseVisualStyleBackColor = true;
			// 
			// radioButton_0x00
			// 
			this.radioButton_0x00.AutoSize = true;
			this.radioButton_0x00.Location = new System.Drawing.Point(170, 45);
			this.radioButton_0x00.Name = "radioButton_0x00";
			this.radioButton_0x00.Size = new System.Drawing.Size(48, 17);
			this.radioButton_0x00.TabIndex = 5;
			this.radioButton_0x00.TabStop = true;
			this.radioButton_0x00.Text = "0x00";
			this.radioButton_0x00.UseVisualStyleBackColor = true;
			// 
			// radioButton_0xAA
			// 
			this.radioButton_0xAA.AutoSize = true;
			this.radioButton_0xAA.Location = new System.Drawing.Point(60, 45);
			this.radioButton_0xAA.Name = "radioButton_0xAA";
			this.radioButton_0xAA.Size = new System.Drawing.Size(50, 17);
			this.radioButton_0xAA.TabIndex = 5;
			this.radioButton_0xAA.TabStop = true;
			this.radioButton_0xAA.Text = "0xAA";
			this.radioButton_0xAA.UseVisualStyleBackColor = true;
			// 
			// radioButton_0x55
			// 
			this.radioButton_0x55.AutoSize = true;
			this.radioButton_0x55.Checked = true;
			this.radioButton_0x55.Location = new System.Drawing.Point(6, 45);
			this.radioButton_0x55.Name = "radioButton_0x55";
			this.radioButton_0x55.Size = new System.Drawing.Size(48, 17);
			this.radioButton_0x55.TabIndex = 5;
			this.radioButton_0x55.TabStop = true;
			this.radioButton_0x55.Text = "0x55";
			this.radioButton_0x55.UseVisualStyleBackColor = true;
			// 
			// textBox_Load
			// 
			this.textBox_Load.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.textBox_Load.Location = new System.Drawing.Point(6, 94);
			this.textBox_Load.Multiline = true;
			this.textBox_Load.Name = "textBox_Load";
			this.textBox_Load.ReadOnly = true;
			this.textBox_Load.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Load.Size = new System.Drawing.Size(402, 368);
			this.textBox_Load.TabIndex = 3;
			this.textBox_Load.WordWrap = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(88, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Quantity:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Address:";
			// 
			// label_Size
			// 
			this.label_Size.AutoSize = true;
			this.label_Size.Location = new System.Drawing.Point(174, 3);
			this.label_Size.Name = "label_Size";
			this.label_Size.Size = new System.Drawing.Size(13, 13);
			this.label_Size.TabIndex = 2;
			this.label_Size.Text = "_";
			// 
			// numericUpDown_LoadCount
			// 
			this.numericUpDown_LoadCount.Location = new System.Drawing.Point(91, 68);
			this.numericUpDown_LoadCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown_LoadCount.Name = "numericUpDown_LoadCount";
			this.numericUpDown_LoadCount.Size = new System.Drawing.Size(80, 20);
			this.numericUpDown_LoadCount.TabIndex = 1;
			this.numericUpDown_LoadCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_LoadCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numericUpDown_SaveCount
			// 
			this.numericUpDown_SaveCount.Location = new System.Drawing.Point(91, 19);
			this.numericUpDown_SaveCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown_SaveCount.Name = "numericUpDown_SaveCount";
			this.numericUpDown_SaveCount.Size = new System.Drawing.Size(80, 20);
			this.numericUpDown_SaveCount.TabIndex = 1;
			this.numericUpDown_SaveCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_SaveCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numericUpDown_LoadAddr
			// 
			this.numericUpDown_LoadAddr.Location = new System.Drawing.Point(6, 68);
			this.numericUpDown_LoadAddr.Name = "numericUpDown_LoadAddr";
			this.numericUpDown_LoadAddr.Size = new System.Drawing.Size(80, 20);
			this.numericUpDown_LoadAddr.TabIndex = 1;
			this.numericUpDown_LoadAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_LoadAddr.ValueChanged += new System.EventHandler(this.numericUpDown_Load_Address_ValueChanged);
			// 
			// numericUpDown_SaveAddr
			// 
			this.numericUpDown_SaveAddr.Location = new System.Drawing.Point(6, 19);
			this.numericUpDown_SaveAddr.Name = "numericUpDown_SaveAddr";
			this.numericUpDown_SaveAddr.Size = new System.Drawing.Size(80, 20);
			this.numericUpDown_SaveAddr.TabIndex = 1;
			this.numericUpDown_SaveAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown_SaveAddr.ValueChanged += new System.EventHandler(this.numericUpDown_Save_Address_ValueChanged);
			// 
			// checkBox_AsHEX
			// 
			this.checkBox_AsHEX.AutoSize = true;
			this.checkBox_AsHEX.Location = new System.Drawing.Point(344, 45);
			this.checkBox_AsHEX.Name = "checkBox_AsHEX";
			this.checkBox_AsHEX.Size = new System.Drawing.Size(63, 17);
			this.checkBox_AsHEX.TabIndex = 9;
			this.checkBox_AsHEX.Text = "As HEX";
			this.checkBox_AsHEX.UseVisualStyleBackColor = true;
			this.checkBox_AsHEX.CheckedChanged += new System.EventHandler(this.checkBox_AsHEX_CheckedChanged);
			// 
			// NonvolatileMemoryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox_AsHEX);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button_Save);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.radioButton_0x00);
			this.Controls.Add(this.radioButton_0xFF);
			this.Controls.Add(this.numericUpDown_SaveCount);
			this.Controls.Add(this.textBox_Load);
			this.Controls.Add(this.numericUpDown_LoadAddr);
			this.Controls.Add(this.label_Size);
			this.Controls.Add(this.radioButton_0xAA);
			this.Controls.Add(this.button_Load);
			this.Controls.Add(this.radioButton_0123);
			this.Controls.Add(this.radioButton_0x55);
			this.Controls.Add(this.numericUpDown_LoadCount);
			this.Controls.Add(this.numericUpDown_SaveAddr);
			this.Enabled = false;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "NonvolatileMemoryControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(413, 467);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LoadCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SaveCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LoadAddr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SaveAddr)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button button_Load;
		private System.Windows.Forms.Button button_Save;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label_Size;
		private System.Windows.Forms.NumericUpDown numericUpDown_SaveCount;
		private System.Windows.Forms.NumericUpDown numericUpDown_SaveAddr;
		private System.Windows.Forms.TextBox textBox_Load;
		private System.Windows.Forms.RadioButton radioButton_0xFF;
		private System.Windows.Forms.RadioButton radioButton_0123;
		private System.Windows.Forms.RadioButton radioButton_0x00;
		private System.Windows.Forms.RadioButton radioButton_0xAA;
		private System.Windows.Forms.RadioButton radioButton_0x55;
		private System.Windows.Forms.NumericUpDown numericUpDown_LoadCount;
		private System.Windows.Forms.NumericUpDown numericUpDown_LoadAddr;
		private System.Windows.Forms.CheckBox checkBox_AsHEX;
	}
}

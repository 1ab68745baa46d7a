namespace MelraVex.Hardware.Tools.Visual
{
	partial class Msp430FlashBasedBslProtocolControl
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
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button_Command_RX_Data_Block = new System.Windows.Forms.Button();
			this.checkBox_Command_RX_Data_Block_Fast = new System.Windows.Forms.CheckBox();
			this.button_Command_TX_Data_Block = new System.Windows.Forms.Button();
			this.button_Command_RX_Password_Default = new System.Windows.Forms.Button();
			this.button_Command_RX_Password = new System.Windows.Forms.Button();
			this.comboBox_BslBaudRate = new System.Windows.Forms.ComboBox();
			this.button_Command_Change_Baud_Rate = new System.Windows.Forms.Button();
			this.label_TX_Buffer_Size = new System.Windows.Forms.Label();
			this.label_TX_BSL_Version = new System.Windows.Forms.Label();
			this.label_CRC_Value = new System.Windows.Forms.Label();
			this.checkBox_LengthAsHex = new System.Windows.Forms.CheckBox();
			this.checkBox_AddressAsHEX = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown_Length = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown_Address = new System.Windows.Forms.NumericUpDown();
			this.button_Command_Unlock_and_Lock_Info = new System.Windows.Forms.Button();
			this.button_Command_TX_Buffer_Size = new System.Windows.Forms.Button();
			this.button_Command_TX_BSL_Version = new System.Windows.Forms.Button();
			this.button_Command_Load_PC = new System.Windows.Forms.Button();
			this.button_Command_Mass_Erase = new System.Windows.Forms.Button();
			this.button_Command_CRC_Check = new System.Windows.Forms.Button();
			this.button_Command_Erase_Segment = new System.Windows.Forms.Button();
			this.button_GenerateBslExitSequence = new System.Windows.Forms.Button();
			this.button_GenerateBslEntrySequence = new System.Windows.Forms.Button();
			this.panel_InterfaceAssignation = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Length)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Address)).BeginInit();
			this.panel_InterfaceAssignation.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_Command_RX_Data_Block
			// 
			this.button_Command_RX_Data_Block.Location = new System.Drawing.Point(3, 244);
			this.button_Command_RX_Data_Block.Name = "button_Command_RX_Data_Block";
			this.button_Command_RX_Data_Block.Size = new System.Drawing.Size(138, 23);
			this.button_Command_RX_Data_Block.TabIndex = 11;
			this.button_Command_RX_Data_Block.Text = "RX Data Block";
			this.button_Command_RX_Data_Block.UseVisualStyleBackColor = true;
			this.button_Command_RX_Data_Block.Click += new System.EventHandler(this.button_Command_RX_Data_Block_Click);
			// 
			// checkBox_Command_RX_Data_Block_Fast
			// 
			this.checkBox_Command_RX_Data_Block_Fast.AutoSize = true;
			this.checkBox_Command_RX_Data_Block_Fast.Location = new System.Drawing.Point(147, 248);
			this.checkBox_Command_RX_Data_Block_Fast.Name = "checkBox_Command_RX_Data_Block_Fast";
			this.checkBox_Command_RX_Data_Block_Fast.Size = new System.Drawing.Size(43, 17);
			this.checkBox_Command_RX_Data_Block_Fast.TabIndex = 10;
			this.checkBox_Command_RX_Data_Block_Fast.Text = "fast";
			this.checkBox_Command_RX_Data_Block_Fast.UseVisualStyleBackColor = true;
			// 
			// button_Command_TX_Data_Block
			// 
			this.button_Command_TX_Data_Block.Location = new System.Drawing.Point(3, 215);
			this.button_Command_TX_Data_Block.Name = "button_Command_TX_Data_Block";
			this.button_Command_TX_Data_Block.Size = new System.Drawing.Size(187, 23);
			this.button_Command_TX_Data_Block.TabIndex = 9;
			this.button_Command_TX_Data_Block.Text = "TX Data Block";
			this.button_Command_TX_Data_Block.UseVisualStyleBackColor = true;
			this.button_Command_TX_Data_Block.Click += new System.EventHandler(this.button_Command_TX_Data_Block_Click);
			// 
			// button_Command_RX_Password_Default
			// 
			this.button_Command_RX_Password_Default.Location = new System.Drawing.Point(3, 463);
			this.button_Command_RX_Password_Default.Name = "button_Command_RX_Password_Default";
			this.button_Command_RX_Password_Default.Size = new System.Drawing.Size(187, 23);
			this.button_Command_RX_Password_Default.TabIndex = 8;
			this.button_Command_RX_Password_Default.Text = "RX Password 0xFF x 16";
			this.button_Command_RX_Password_Default.UseVisualStyleBackColor = true;
			this.button_Command_RX_Password_Default.Click += new System.EventHandler(this.button_Command_RX_Password_Default_Click);
			// 
			// button_Command_RX_Password
			// 
			this.button_Command_RX_Password.Location = new System.Drawing.Point(3, 434);
			this.button_Command_RX_Password.Name = "button_Command_RX_Password";
			this.button_Command_RX_Password.Size = new System.Drawing.Size(187, 23);
			this.button_Command_RX_Password.TabIndex = 8;
			this.button_Command_RX_Password.Text = "RX Password 33 from HEX";
			this.button_Command_RX_Password.UseVisualStyleBackColor = true;
			this.button_Command_RX_Password.Click += new System.EventHandler(this.button_Command_RX_Password_Click);
			// 
			// comboBox_BslBaudRate
			// 
			this.comboBox_BslBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_BslBaudRate.FormattingEnabled = true;
			this.comboBox_BslBaudRate.Location = new System.Drawing.Point(3, 407);
			this.comboBox_BslBaudRate.Name = "comboBox_BslBaudRate";
			this.comboBox_BslBaudRate.Size = new System.Drawing.Size(75, 21);
			this.comboBox_BslBaudRate.TabIndex = 7;
			// 
			// button_Command_Change_Baud_Rate
			// 
			this.button_Command_Change_Baud_Rate.Location = new System.Drawing.Point(84, 405);
			this.button_Command_Change_Baud_Rate.Name = "button_Command_Change_Baud_Rate";
			this.button_Command_Change_Baud_Rate.Size = new System.Drawing.Size(106, 23);
			this.button_Command_Change_Baud_Rate.TabIndex = 6;
			this.button_Command_Change_Baud_Rate.Text = "Change Baud Rate";
			this.button_Command_Change_Baud_Rate.UseVisualStyleBackColor = true;
			this.button_Command_Change_Baud_Rate.Click += new System.EventHandler(this.button_Command_Change_Baud_Rate_Click);
			// 
			// label_TX_Buffer_Size
			// 
			this.label_TX_Buffer_Size.AutoSize = true;
			this.label_TX_Buffer_Size.Location = new System.Drawing.Point(3, 381);
			this.label_TX_Buffer_Size.Name = "label_TX_Buffer_Size";
			this.label_TX_Buffer_Size.Size = new System.Drawing.Size(13, 13);
			this.label_TX_Buffer_Size.TabIndex = 5;
			this.label_TX_Buffer_Size.Text = "?";
			// 
			// label_TX_BSL_Version
			// 
			this.label_TX_BSL_Version.AutoSize = true;
			this.label_TX_BSL_Version.Location = new System.Drawing.Point(3, 352);
			this.label_TX_BSL_Version.Name = "label_TX_BSL_Version";
			this.label_TX_BSL_Version.Size = new System.Drawing.Size(13, 13);
			this.label_TX_BSL_Version.TabIndex = 5;
			this.label_TX_BSL_Version.Text = "?";
			// 
			// label_CRC_Value
			// 
			this.label_CRC_Value.AutoSize = true;
			this.label_CRC_Value.Location = new System.Drawing.Point(3, 162);
			this.label_CRC_Value.Name = "label_CRC_Value";
			this.label_CRC_Value.Size = new System.Drawing.Size(13, 13);
			this.label_CRC_Value.TabIndex = 5;
			this.label_CRC_Value.Text = "?";
			// 
			// checkBox_LengthAsHex
			// 
			this.checkBox_LengthAsHex.AutoSize = true;
			this.checkBox_LengthAsHex.Location = new System.Drawing.Point(128, 103);
			this.checkBox_LengthAsHex.Name = "checkBox_LengthAsHex";
			this.checkBox_LengthAsHex.Size = new System.Drawing.Size(62, 17);
			this.checkBox_LengthAsHex.TabIndex = 4;
			this.checkBox_LengthAsHex.Text = "as HEX";
			this.checkBox_LengthAsHex.UseVisualStyleBackColor = true;
			this.checkBox_LengthAsHex.CheckedChanged += new System.EventHandler(this.checkBox_LengthAsHex_CheckedChanged);
			// 
			// checkBox_AddressAsHEX
			// 
			this.checkBox_AddressAsHEX.AutoSize = true;
			this.checkBox_AddressAsHEX.Location = new System.Drawing.Point(128, 77);
			this.checkBox_AddressAsHEX.Name = "checkBox_AddressAsHEX";
			this.checkBox_AddressAsHEX.Size = new System.Drawing.Size(62, 17);
			this.checkBox_AddressAsHEX.TabIndex = 4;
			this.checkBox_AddressAsHEX.Text = "as HEX";
			this.checkBox_AddressAsHEX.UseVisualStyleBackColor = true;
			this.checkBox_AddressAsHEX.CheckedChanged += new System.EventHandler(this.checkBox_AddressAsHEX_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 104);
			this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			// 
			// numericUpDown_Length
			// 
			this.numericUpDown_Length.Location = new System.Drawing.Point(54, 102);
			this.numericUpDown_Length.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.numericUpDown_Length.Name = "numericUpDown_Length";
			this.numericUpDown_Length.Size = new System.Drawing.Size(68, 20);
			this.numericUpDown_Length.TabIndex = 2;
			this.numericUpDown_Length.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 78);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Address:";
			// 
			// numericUpDown_Address
			// 
			this.numericUpDown_Address.Location = new System.Drawing.Point(54, 76);
			this.numericUpDown_Address.Maximum = new decimal(new int[] {
            16777215,
            0,
            0,
            0});
			this.numericUpDown_Address.Name = "numericUpDown_Address";
			this.numericUpDown_Address.Size = new System.Drawing.Size(68, 20);
			this.numericUpDown_Address.TabIndex = 2;
			this.numericUpDown_Address.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// button_Command_Unlock_and_Lock_Info
			// 
			this.button_Command_Unlock_and_Lock_Info.Location = new System.Drawing.Point(3, 289);
			this.button_Command_Unlock_and_Lock_Info.Name = "button_Command_Unlock_and_Lock_Info";
			this.button_Command_Unlock_and_Lock_Info.Size = new System.Drawing.Size(187, 23);
			this.button_Command_Unlock_and_Lock_Info.TabIndex = 1;
			this.button_Command_Unlock_and_Lock_Info.Text = "Unlock and Lock Info";
			this.button_Command_Unlock_and_Lock_Info.UseVisualStyleBackColor = true;
			this.button_Command_Unlock_and_Lock_Info.Click += new System.EventHandler(this.button_Command_Unlock_and_Lock_Info_Click);
			// 
			// button_Command_TX_Buffer_Size
			// 
			this.button_Command_TX_Buffer_Size.Location = new System.Drawing.Point(84, 376);
			this.button_Command_TX_Buffer_Size.Name = "button_Command_TX_Buffer_Size";
			this.button_Command_TX_Buffer_Size.Size = new System.Drawing.Size(106, 23);
			this.button_Command_TX_Buffer_Size.TabIndex = 1;
			this.button_Command_TX_Buffer_Size.Text = "TX Buffer Size";
			this.button_Command_TX_Buffer_Size.UseVisualStyleBackColor = true;
			this.button_Command_TX_Buffer_Size.Click += new System.EventHandler(this.button_Command_TX_Buffer_Size_Click);
			// 
			// button_Command_TX_BSL_Version
			// 
			this.button_Command_TX_BSL_Version.Location = new System.Drawing.Point(84, 347);
			this.button_Command_TX_BSL_Version.Name = "button_Command_TX_BSL_Version";
			this.button_Command_TX_BSL_Version.Size = new System.Drawing.Size(106, 23);
			this.button_Command_TX_BSL_Version.TabIndex = 1;
			this.button_Command_TX_BSL_Version.Text = "TX BSL Version";
			this.button_Command_TX_BSL_Version.UseVisualStyleBackColor = true;
			this.button_Command_TX_BSL_Version.Click += new System.EventHandler(this.button_Command_TX_BSL_Version_Click);
			// 
			// button_Command_Load_PC
			// 
			this.button_Command_Load_PC.Location = new System.Drawing.Point(3, 186);
			this.button_Command_Load_PC.Name = "button_Command_Load_PC";
			this.button_Command_Load_PC.Size = new System.Drawing.Size(187, 23);
			this.button_Command_Load_PC.TabIndex = 1;
			this.button_Command_Load_PC.Text = "Load PC";
			this.button_Command_Load_PC.UseVisualStyleBackColor = true;
			this.button_Command_Load_PC.Click += new System.EventHandler(this.button_Command_Load_PC_Click);
			// 
			// button_Command_Mass_Erase
			// 
			this.button_Command_Mass_Erase.Location = new System.Drawing.Point(3, 318);
			this.button_Command_Mass_Erase.Name = "button_Command_Mass_Erase";
			this.button_Command_Mass_Erase.Size = new System.Drawing.Size(187, 23);
			this.button_Command_Mass_Erase.TabIndex = 1;
			this.button_Command_Mass_Erase.Text = "Mass Erase";
			this.button_Command_Mass_Erase.UseVisualStyleBackColor = true;
			this.button_Command_Mass_Erase.Click += new System.EventHandler(this.button_Command_Mass_Erase_Click);
			// 
			// button_Command_CRC_Check
			// 
			this.button_Command_CRC_Check.Location = new System.Drawing.Point(84, 157);
			this.button_Command_CRC_Check.Name = "button_Command_CRC_Check";
			this.button_Command_CRC_Check.Size = new System.Drawing.Size(106, 23);
			this.button_Command_CRC_Check.TabIndex = 1;
			this.button_Command_CRC_Check.Text = "CRC Check";
			this.button_Command_CRC_Check.UseVisualStyleBackColor = true;
			this.button_Command_CRC_Check.Click += new System.EventHandler(this.button_Command_CRC_Check_Click);
			// 
			// button_Command_Erase_Segment
			// 
			this.button_Command_Erase_Segment.Location = new System.Drawing.Point(3, 128);
			this.button_Command_Erase_Segment.Name = "button_Command_Erase_Segment";
			this.button_Command_Erase_Segment.Size = new System.Drawing.Size(187, 23);
			this.button_Command_Erase_Segment.TabIndex = 1;
			this.button_Command_Erase_Segment.Text = "Erase Segment";
			this.button_Command_Erase_Segment.UseVisualStyleBackColor = true;
			this.button_Command_Erase_Segment.Click += new System.EventHandler(this.button_Command_Erase_Segment_Click);
			// 
			// button_GenerateBslExitSequence
			// 
			this.button_GenerateBslExitSequence.Location = new System.Drawing.Point(3, 32);
			this.button_GenerateBslExitSequence.Name = "button_GenerateBslExitSequence";
			this.button_GenerateBslExitSequence.Size = new System.Drawing.Size(187, 23);
			this.button_GenerateBslExitSequence.TabIndex = 0;
			this.button_GenerateBslExitSequence.Text = "Generate BSL exit sequence";
			this.button_GenerateBslExitSequence.UseVisualStyleBackColor = true;
			this.button_GenerateBslExitSequence.Click += new System.EventHandler(this.button_GenerateBslExitSequence_Click);
			// 
			// button_GenerateBslEntrySequence
			// 
			this.button_GenerateBslEntrySequence.Location = new System.Drawing.Point(3, 3);
			this.button_GenerateBslEntrySequence.Name = "button_GenerateBslEntrySequence";
			this.button_GenerateBslEntrySequence.Size = new System.Drawing.Size(187, 23);
			this.button_GenerateBslEntrySequence.TabIndex = 0;
			this.button_GenerateBslEntrySequence.Text = "Generate BSL entry sequence";
			this.button_GenerateBslEntrySequence.UseVisualStyleBackColor = true;
			this.button_GenerateBslEntrySequence.Click += new System.EventHandler(this.button_GenerateBslEntrySequence_Click);
			// 
			// panel_InterfaceAssignation
			// 
			this.panel_InterfaceAssignation.AutoSize = true;
			this.panel_InterfaceAssignation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_RX_Data_Block);
			this.panel_InterfaceAssignation.Controls.Add(this.checkBox_Command_RX_Data_Block_Fast);
			this.panel_InterfaceAssignation.Controls.Add(this.button_GenerateBslEntrySequence);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_TX_Data_Block);
			this.panel_InterfaceAssignation.Controls.Add(this.button_GenerateBslExitSequence);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_RX_Password_Default);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_Erase_Segment);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_RX_Password);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_CRC_Check);
			this.panel_InterfaceAssignation.Controls.Add(this.comboBox_BslBaudRate);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_Mass_Erase);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_Change_Baud_Rate);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_Load_PC);
			this.panel_InterfaceAssignation.Controls.Add(this.label_TX_Buffer_Size);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_TX_BSL_Version);
			this.panel_InterfaceAssignation.Controls.Add(this.label_TX_BSL_Version);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_TX_Buffer_Size);
			this.panel_InterfaceAssignation.Controls.Add(this.label_CRC_Value);
			this.panel_InterfaceAssignation.Controls.Add(this.button_Command_Unlock_and_Lock_Info);
			this.panel_InterfaceAssignation.Controls.Add(this.checkBox_LengthAsHex);
			this.panel_InterfaceAssignation.Controls.Add(this.numericUpDown_Address);
			this.panel_InterfaceAssignation.Controls.Add(this.checkBox_AddressAsHEX);
			this.panel_InterfaceAssignation.Controls.Add(this.label1);
			this.panel_InterfaceAssignation.Controls.Add(this.label2);
			this.panel_InterfaceAssignation.Controls.Add(this.numericUpDown_Length);
			this.panel_InterfaceAssignation.Enabled = false;
			this.panel_InterfaceAssignation.Location = new System.Drawing.Point(0, 0);
			this.panel_InterfaceAssignation.Margin = new System.Windows.Forms.Padding(0);
			this.panel_InterfaceAssignation.Name = "panel_InterfaceAssignation";
			this.panel_InterfaceAssignation.Size = new System.Drawing.Size(193, 489);
			this.panel_InterfaceAssignation.TabIndex = 2;
			// 
			// Msp430FlashBasedBslProtocolControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.panel_InterfaceAssignation);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "Msp430FlashBasedBslProtocolControl";
			this.Size = new System.Drawing.Size(193, 489);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Length)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Address)).EndInit();
			this.panel_InterfaceAssignation.ResumeLayout(false);
			this.panel_InterfaceAssignation.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button button_GenerateBslExitSequence;
		private System.Windows.Forms.Button button_GenerateBslEntrySequence;
		private System.Windows.Forms.CheckBox checkBox_AddressAsHEX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDown_Address;
		private System.Windows.Forms.Button button_Command_Unlock_and_Lock_Info;
		private System.Windows.Forms.Button button_Command_Mass_Erase;
		private System.Windows.Forms.Button button_Command_CRC_Check;
		private System.Windows.Forms.Button button_Command_Erase_Segment;
		private System.Windows.Forms.Label label_CRC_Value;
		private System.Windows.Forms.CheckBox checkBox_LengthAsHex;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Length;
		private System.Windows.Forms.Button button_Command_TX_BSL_Version;
		private System.Windows.Forms.Button button_Command_Load_PC;
		private System.Windows.Forms.Button button_Command_TX_Buffer_Size;
		private System.Windows.Forms.Label label_TX_Buffer_Size;
		private System.Windows.Forms.Label label_TX_BSL_Version;
		private System.Windows.Forms.Button button_Command_Change_Baud_Rate;
		private System.Windows.Forms.ComboBox comboBox_BslBaudRate;
		private System.Windows.Forms.Button button_Command_RX_Password;
		private System.Windows.Forms.Button button_Command_TX_Data_Block;
		private System.Windows.Forms.CheckBox checkBox_Command_RX_Data_Block_Fast;
		private System.Windows.Forms.Button button_Command_RX_Data_Block;
		private System.Windows.Forms.Panel panel_InterfaceAssignation;
		private System.Windows.Forms.Button button_Command_RX_Password_Default;
	}
}

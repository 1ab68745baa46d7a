/*
 * Wraps an assigned MSP430 flash BSL protocol object in a panel of buttons, each sending one
 * bootloader command. The panel stays disabled until the BSL property holds a non-null object.
 * Every command handler takes its address and length from the two numeric fields, calls the
 * matching protocol method, and shows any result in a label. A BslException is shown in an error
 * box and a DeviceErrorException through the sync-error display. The password and data-block
 * handlers also move bytes between files and the device, and remember the last path chosen in each
 * kind of dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Tools.Visual
{
	public partial class Msp430FlashBasedBslProtocolControl : UserControl
	{
		/// <summary>
		/// Null until BSL is set. The handlers call it without a null check, because the setter
		/// keeps the panel that holds their buttons disabled while it is null.
		/// </summary>
		private Msp430FlashBasedBslProtocol bslInterface = null;
		/// <summary>
		/// Last Intel HEX file picked for the password command, so the next open dialog starts
		/// there; null before the first pick.
		/// </summary>
		private string lastHexFileFullName = null;
		/// <summary>
		/// Last file the TX Data Block result was saved to.
		/// </summary>
		private string lastTxFileFullName = null;
		/// <summary>
		/// Last file the RX Data Block payload was read from.
		/// </summary>
		private string lastRxFileFullName = null;
		public Msp430FlashBasedBslProtocolControl()
		{
			this.InitializeComponent();
			// Lists every BslBaudRate value. Selecting the first one, together with the
			// DropDownList style, means the Change Baud Rate handler always unboxes a real enum
			// value from SelectedItem.
			this.comboBox_BslBaudRate.Items.AddRange(Common.Helper.EnumGetValues(typeof(Msp430FlashBasedBslProtocol.BslBaudRate)));
			this.comboBox_BslBaudRate.SelectedIndex = 0;
		}
		/// <summary>
		/// Hidden from the designer's property grid. Assigning the same instance again does
		/// nothing; any other assignment enables the panel only when the new value is non-null.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Msp430FlashBasedBslProtocol BSL
		{
			get { return this.bslInterface; }
			set
			{
				if (this.bslInterface == value) return;
				this.bslInterface = value;

				this.panel_InterfaceAssignation.Enabled = (value != null);
			}
		}
		private void button_GenerateBslEntrySequence_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.GenerateBslEntrySequence(); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_GenerateBslExitSequence_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.GenerateBslExitSequence(); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}

		private void button_Command_Erase_Segment_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.Command_Erase_Segment((int)this.numericUpDown_Address.Value); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_CRC_Check_Click(object sender, EventArgs e)
		{
			try
			{
				ushort value = this.bslInterface.Command_CRC_Check((int)this.numericUpDown_Address.Value, (int)this.numericUpDown_Length.Value);
				// Unpadded hex, so a checksum of 5 shows as 0x5 and 0x1A2B as 0x1A2B.
				this.label_CRC_Value.Text = string.Format("0x{0:X}", value);
			}
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_Load_PC_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.Command_Load_PC((int)this.numericUpDown_Address.Value); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_Unlock_and_Lock_Info_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.Command_Unlock_and_Lock_Info(); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_Mass_Erase_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.Command_Mass_Erase(); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_TX_BSL_Version_Click(object sender, EventArgs e)
		{
			try
			{
				byte[] value = this.bslInterface.Command_TX_BSL_Version();
				// Uses only the first four reply bytes, each as unpadded hex; a reply of 2, 1, 10,
				// 0 shows as "2,1,A,0".
				this.label_TX_BSL_Version.Text = string.Format("{0:X},{1:X},{2:X},{3:X}", value[0],value[1],value[2],value[3]);
			}
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_TX_Buffer_Size_Click(object sender, EventArgs e)
		{
			try
			{
				ushort value = this.bslInterface.Command_TX_Buffer_Size();
				// Shown in decimal, unlike the CRC and version labels.
				this.label_TX_Buffer_Size.Text = value.ToString();
			}
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_Change_Baud_Rate_Click(object sender, EventArgs e)
		{
			try
			{ this.bslInterface.Command_Change_Baud_Rate((Msp430FlashBasedBslProtocol.BslBaudRate)this.comboBox_BslBaudRate.SelectedItem); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		/// <summary>
		/// Builds a password from the bytes a HEX file places at 0xFFE0–0xFFFF and sends it.
		/// Cancelling the dialog, an IO error or a parse error each return before anything is sent.
		/// </summary>
		private void button_Command_RX_Password_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.FileName = this.lastHexFileFullName;
				if (dlg.ShowDialog() != DialogResult.OK) return;
				this.lastHexFileFullName = dlg.FileName;
			}
			IntelHEX.DataBlock[] blocks;
			try
			{
				using (System.IO.FileStream stream = System.IO.File.OpenRead(this.lastHexFileFullName))
				{ blocks = IntelHEX.Parse(stream); }
			}
			catch (System.IO.IOException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return;
			}
			catch (IntelHEX.ErrorException ex)
			{
				ex.ErrorDescription.DebugShowMessage();
				return;
			}
			// Merges the parsed blocks so that bytes split across several records can be copied
			// from one block.
			blocks = IntelHEX.CombineBlocks(blocks);

			// Each byte the file does not cover stays 0xFF. The copy steps below only write
			// indices 0–31, so the 33rd byte is always 0xFF.
			byte[] password = new byte[33];
			password.Fill((byte)0xFF);
			foreach (IntelHEX.DataBlock block in blocks)
				if (block.Address < 0x00010000UL)
				{
					int count = block.Data.Length;
					int address = (int)block.Address;
					// A block that starts below 0xFFE0 is trimmed at the front. At 0xFFD0 with 48
					// bytes, skip is 16 and count is 32, so data[16..47] fill password[0..31]. A
					// block that ends before 0xFFE0 gives count ≤ 0 and is skipped.
					if (address < 0xFFE0)
					{
						int skip = 0xFFE0 - address;
						count -= skip;
						if (count > 0)
						{
							if (count > 32) count = 32;
							Array.Copy(block.Data, skip, password, 0, count);
						}
					}
					else
					{
						// A block inside the range lands at its offset. At 0xFFF0 with 20 bytes,
						// targetIndex is 16 and count is cut to 16, filling password[16..31].
						int targetIndex = address - 0xFFE0;
						if (count > 32 - targetIndex) count = 32 - targetIndex;
						Array.Copy(block.Data, 0, password, targetIndex, count);
					}
				}
			try { this.bslInterface.Command_RX_Password(new ArraySegment<byte>(password)); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_RX_Password_Default_Click(object sender, EventArgs e)
		{
			try
			{
				// A fixed 16-byte all-0xFF password, unlike the 33-byte buffer the HEX-file
				// variant sends.
				byte[] password = new byte[16];
				password.Fill((byte)0xFF);
				this.bslInterface.Command_RX_Password(new ArraySegment<byte>(password));
			}
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}
		private void button_Command_TX_Data_Block_Click(object sender, EventArgs e)
		{
			// A length of 0 gives an empty buffer.
			int length = (int)this.numericUpDown_Length.Value;
			byte[] data = new byte[length];
			// The device reply fills data. If the command fails, the handler returns before the
			// save dialog opens; cancelling that dialog discards the bytes read.
			try
			{ this.bslInterface.Command_TX_Data_Block((int)this.numericUpDown_Address.Value, length, new ArraySegment<byte>(data)); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); return; }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); return; }

			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.FileName = this.lastTxFileFullName;
				if (dlg.ShowDialog() != DialogResult.OK) return;
				this.lastTxFileFullName = dlg.FileName;
			}
			try { System.IO.File.WriteAllBytes(this.lastTxFileFullName, data); }
			catch (System.IO.IOException ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
		}
		private void button_Command_RX_Data_Block_Click(object sender, EventArgs e)
		{
			byte[] data;
			// A length of 0 skips the file dialog and sends an empty block.
			int size = (int)this.numericUpDown_Length.Value;
			if (size == 0) data = new byte[0];
			else
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.FileName = this.lastRxFileFullName;
					if (dlg.ShowDialog() != DialogResult.OK) return;
					this.lastRxFileFullName = dlg.FileName;
				}
				try
				{
					using (System.IO.FileStream stream = System.IO.File.OpenRead(this.lastRxFileFullName))
					{
						// The payload is cut to the file's size. A length of 256 with a 100-byte
						// file sends 100 bytes.
						if (size > stream.Length) size = (int)stream.Length;
						data = new byte[size];
						stream.Read(data, 0, size);
					}
				}
				catch (System.IO.IOException ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message);
					return;
				}
			}
			// The fast checkbox state is passed through unchanged to the protocol call.
			try { this.bslInterface.Command_RX_Data_Block((int)this.numericUpDown_Address.Value, new ArraySegment<byte>(data), this.checkBox_Command_RX_Data_Block_Fast.Checked); }
			catch (Msp430FlashBasedBslProtocol.BslException ex) { Common.Helper.ExceptionShowMessageBox(ex, "Error"); }
			catch (Common.DeviceErrorException dee) { Common.Helper.DeviceSyncError_Show(dee, this, "Sync error"); }
		}

		/// <summary>
		/// Switches only how the address is displayed and typed; Value stays the same.
		/// </summary>
		private void checkBox_AddressAsHEX_CheckedChanged(object sender, EventArgs e)
		{
			this.numericUpDown_Address.Hexadecimal = this.checkBox_AddressAsHEX.Checked;
		}
		/// <summary>
		/// Switches only how the length is displayed and typed; Value stays the same.
		/// </summary>
		private void checkBox_LengthAsHex_CheckedChanged(object sender, EventArgs e)
		{
			this.numericUpDown_Length.Hexadecimal = this.checkBox_LengthAsHex.Checked;
		}
	}
}

/*
 * Lets the user write a fill pattern to a byte range of a memory module and read a range back as a
 * hex dump. moduleSet takes the IMemory interface from the module and bounds the address and count
 * fields by its capacity. The address handlers then lower the count limit so a range cannot pass
 * the end. Save and Load both go through that interface and report device errors via
 * DeviceSyncError_Show. moduleClear drops the interface.
 */
using System;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
	internal partial class NonvolatileMemoryControl : ModuleBaseControl
	{
		public NonvolatileMemoryControl()
		{
			InitializeComponent();
		}

private IMemory moduleInterface;

public override bool IsGroupOther { get { return true; } }

protected override void moduleSet(IModule module, bool moduleState)
{
	base.moduleSet(module,moduleState);
	// This is assigned before the maxima below are set. Lowering an address maximum can clamp that
	// field's value and fire its ValueChanged handler, which reads moduleInterface.
	moduleInterface=(IMemory)module.InterfacePlus;

	numericUpDown_SaveCount.Maximum =
	numericUpDown_LoadCount.Maximum = moduleInterface.CapSize;
	numericUpDown_SaveAddr.Maximum = moduleInterface.CapSize-1;
	numericUpDown_LoadAddr.Maximum = moduleInterface.CapSize-1;
	label_Size.Text = $"Max {moduleInterface.CapSize} byte(s)";
	if(moduleState)
	{
		numericUpDown_SaveCount.Value = 1;
		numericUpDown_LoadCount.Value = moduleInterface.CapSize;
	}
}
protected override void moduleClear()
{
	textBox_Load.Text = null;
	moduleInterface = null;
	base.moduleClear();
}
private void button_Save_Click(object sender, EventArgs e)
{
	int count = (int)numericUpDown_SaveCount.Value;
	var buffer = new byte[count];
	if     ( radioButton_0123.Checked )
	{
		// The byte cast wraps the counter, so position 300 gets 44.
		for(int i = 0; i < count; i++) buffer[i] = (byte)i;
	}
	else
	{
		byte data;
		if     ( radioButton_0x00.Checked ) data = 0x00;
		else if( radioButton_0x55.Checked ) data = 0x55;
		else if( radioButton_0xAA.Checked ) data = 0xAA;
		else if( radioButton_0xFF.Checked ) data = 0xFF;
		else throw new Exception();
		buffer.Fill(data);
	}
	try { moduleInterface.Save( (int)numericUpDown_SaveAddr.Value, buffer.ArrSeg() ); }
	catch (Common.DeviceErrorException exc) { exc.DeviceSyncError_Show(this, "Sync error"); }
}
private void button_Load_Click(object sender, EventArgs e)
{
	int addr  = (int)numericUpDown_LoadAddr.Value;
	int count = (int)numericUpDown_LoadCount.Value;
	var buffer = new byte[count];

	try { moduleInterface.Load(addr, buffer.ArrSeg()); }
	catch (Common.DeviceErrorException exc) { exc.DeviceSyncError_Show(this, "Sync error"); return; }

	var strHex = new System.Text.StringBuilder( (count/16+1)*51 );
	for(int i=0; i<count; i++)
	{
		// Each row of 16 bytes starts with its offset from the start of the read, not the device
		// address. A 20-byte read gives rows 0000 and 0010, and the second row has four bytes.
		if( (i&15) == 0 ) strHex.AppendFormat("{0:X4}:", i);
		strHex.AppendFormat(" {0:X2}", buffer[i]);
		if( (i&15) == 15) strHex.AppendLine();
	}
	textBox_Load.Text = strHex.ToString();
}
private void numericUpDown_Save_Address_ValueChanged(object sender, EventArgs e)
{
	// Keeps address plus count within capacity: with CapSize 256 and address 250, the count tops
	// out at 6.
	numericUpDown_SaveCount.Maximum = moduleInterface.CapSize - (int)numericUpDown_SaveAddr.Value;
}
private void numericUpDown_Load_Address_ValueChanged(object sender, EventArgs e)
{
	numericUpDown_LoadCount.Maximum = moduleInterface.CapSize - (int)numericUpDown_LoadAddr.Value;
}
private void checkBox_AsHEX_CheckedChanged(object sender, EventArgs e)
{
	bool state = checkBox_AsHEX.Checked;
	numericUpDown_LoadAddr.Hexadecimal  = state;
	numericUpDown_SaveAddr.Hexadecimal  = state;
	numericUpDown_LoadCount.Hexadecimal = state;
	numericUpDown_SaveCount.Hexadecimal = state;
}
	}
}

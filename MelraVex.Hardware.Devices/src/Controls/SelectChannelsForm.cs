/*
 * Lets the user tick channel indexes 0..channelsCount-1, with those in selectedChannels ticked in
 * advance, and returns the ticked indexes. OK is enabled only while between one and
 * maxSelectedCount channels are ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Выбор активных каналов из channelsCount; OK доступна, пока выбрано от одного до maxSelectedCount каналов.
	/// </summary>
	public class SelectChannelsForm : Form
	{
		private readonly int maxSelectedCount;
		private CheckedListBox checkedListBox;
		private Button button_OK;

		public SelectChannelsForm(int channelsCount, int maxSelectedCount, int[] selectedChannels)
		{
			this.maxSelectedCount = maxSelectedCount;
			checkedListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "checkedListBox" };
			// A null selectedChannels leaves every item unticked, and entries outside the range
			// have no effect.
			for (int i = 0; i < channelsCount; i++)
				checkedListBox.Items.Add(i, selectedChannels != null && Array.IndexOf(selectedChannels, i) >= 0);
			// ItemCheck fires before the check state changes, so refreshOK is deferred with
			// BeginInvoke until CheckedIndices shows the new state.
			checkedListBox.ItemCheck += (s, e) => BeginInvoke(new Action(refreshOK));
			button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Name = "button_OK" };
			var button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			Controls.Add(checkedListBox);
			Controls.Add(button_OK);
			Controls.Add(button_Cancel);
			AcceptButton = button_OK;
			CancelButton = button_Cancel;
			Text = "Active channels";
			StartPosition = FormStartPosition.CenterParent;
			// Sets the starting state: with nothing ticked in advance, OK starts disabled.
			refreshOK();
		}

		private void refreshOK()
		{
			int count = checkedListBox.CheckedIndices.Count;
			// With maxSelectedCount 4, ticking a fifth channel disables OK. A maxSelectedCount of
			// 0 keeps OK disabled.
			button_OK.Enabled = count > 0 && count <= maxSelectedCount;
		}

		public ICollection<int> GetSelectedChannels()
		{
			var result = new List<int>();
			// Indexes come in ascending order and equal the channel numbers, because item i holds
			// i.
			foreach (int index in checkedListBox.CheckedIndices)
				result.Add(index);
			return result;
		}
	}
}

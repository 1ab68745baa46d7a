/*
 * Shows one table row per amplifier channel, with combo boxes for range, low and high pass-band
 * frequency and a Null checkbox, and keeps them in step with the IChannel objects. ModuleSet
 * rebuilds the rows only when the channel count changes. For each channel it then either loads the
 * lists and selections from the channel or writes the panel's selections back, with fill loading
 * each list and choosing the index. Handlers on each row write user changes straight to the
 * channel, but only while isUser is true. ModuleSet clears that flag during its own updates, and
 * ModuleClear clears it and disables the panel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Настройка каналов усилителя: по строке на канал - диапазон, нижняя и верхняя частоты полосы
	/// пропускания и отключение канала. moduleState: true - значения читаются из каналов, false -
	/// выбранные в панели значения (если они есть среди возможных) записываются в каналы.
	/// </summary>
	public class ChannelsControl : UserControl
	{
		private class ChannelRow
		{
			public Label Label;
			public ComboBox Range, LoFreq, HiFreq;
			public CheckBox IsNull;
		}

		private ReadOnlyCollection<IChannel> channels;
		/// <summary>
		/// Starts empty, so the first ModuleSet with at least one channel builds the rows. With
		/// zero channels nothing is built.
		/// </summary>
		private ChannelRow[] rows = new ChannelRow[0];
		/// <summary>
		/// Gates every row handler. It is false while code changes the controls, so those changes
		/// are not written back to the channels.
		/// </summary>
		private bool isUser;
		private TableLayoutPanel table;

		public ChannelsControl()
		{
			table = new TableLayoutPanel();
			table.AutoSize = true;
			table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			table.ColumnCount = 5;
			table.Dock = DockStyle.Top;
			table.Name = "table";
			Controls.Add(table);
			Name = "ChannelsControl";
		}

		public void ModuleSet(ReadOnlyCollection<IChannel> channels, bool moduleState)
		{
			if (channels == null) throw new ArgumentNullException(nameof(channels));
			// Cleared before fill sets SelectedIndex, because those changes would otherwise fire
			// the handlers, which use the old channels field.
			isUser = false;
			if (rows.Length != channels.Count)
				rowsCreate(channels.Count);
			for (int i = 0; i < channels.Count; i++)
			{
				IChannel channel = channels[i];
				ChannelRow row = rows[i];
				row.Label.Text = channel.Index.ToString();
				// The Null checkbox is editable only for channels that support it.
				row.IsNull.Enabled = channel.CapNull;
				if (moduleState)
				{
					fill(row.Range, channel.CapRanges, channel.RangeIndex, true);
					fill(row.LoFreq, channel.CapPassBandLoFreqs, channel.PassBandLoFreqIndex, true);
					fill(row.HiFreq, channel.CapPassBandHiFreqs, channel.PassBandHiFreqIndex, true);
					row.IsNull.Checked = channel.IsNull;
				}
				else
				{
					channel.RangeIndex = fill(row.Range, channel.CapRanges, channel.RangeIndex, false);
					channel.PassBandLoFreqIndex = fill(row.LoFreq, channel.CapPassBandLoFreqs, channel.PassBandLoFreqIndex, false);
					channel.PassBandHiFreqIndex = fill(row.HiFreq, channel.CapPassBandHiFreqs, channel.PassBandHiFreqIndex, false);
					// A channel without null support keeps its own value, and the checkbox is made
					// to mirror it.
					if (channel.CapNull) channel.IsNull = row.IsNull.Checked;
					else row.IsNull.Checked = channel.IsNull;
				}
			}
			// Assigned after the loop. The handlers read this field when they fire, so from here
			// on they reach the new channels.
			this.channels = channels;
			Enabled = true;
			isUser = true;
		}

		public void ModuleClear()
		{
			isUser = false;
			channels = null;
			Enabled = false;
		}

		/// <summary>
		/// Заполняет список возможными значениями и возвращает выбранный индекс: channelIndex при
		/// moduleState, иначе прежний выбор, если он остаётся допустимым.
		/// </summary>
		private static int fill(ComboBox comboBox, ReadOnlyCollection<float> values, int channelIndex, bool moduleState)
		{
			// The previous selection is read before Clear, which empties the list and loses it.
			int index = comboBox.SelectedIndex;
			comboBox.Items.Clear();
			if (values != null)
				foreach (float v in values)
					comboBox.Items.Add(v);
			// Example: the old selection is 2 and the new list has 3 values, so without
			// moduleState index 2 is kept. If the list has only 2 values, 2 is out of range and
			// channelIndex is used instead. A null list leaves the box empty, so channelIndex is
			// used.
			if (moduleState || index < 0 || index >= comboBox.Items.Count)
				index = channelIndex;
			// An index outside the list shows no selection. The returned value is still that
			// index, so in write mode the channel keeps its own setting.
			comboBox.SelectedIndex = index < comboBox.Items.Count ? index : -1;
			return index;
		}

		private void rowsCreate(int count)
		{
			table.SuspendLayout();
			table.Controls.Clear();
			rows = new ChannelRow[count];
			for (int i = 0; i < count; i++)
			{
				// Each row's handlers need their own copy of the loop counter. The for variable i
				// is shared by all iterations, so closures over it would all see the final count.
				int index = i;
				var row = new ChannelRow
				{
					Label = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
					Range = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 },
					LoFreq = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 },
					HiFreq = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 },
					IsNull = new CheckBox { AutoSize = true, Text = "Null" },
				};
				row.Range.SelectedIndexChanged += (s, e) => { if (isUser) channels[index].RangeIndex = row.Range.SelectedIndex; };
				row.LoFreq.SelectedIndexChanged += (s, e) => { if (isUser) channels[index].PassBandLoFreqIndex = row.LoFreq.SelectedIndex; };
				row.HiFreq.SelectedIndexChanged += (s, e) => { if (isUser) channels[index].PassBandHiFreqIndex = row.HiFreq.SelectedIndex; };
				row.IsNull.CheckedChanged += (s, e) => { if (isUser) channels[index].IsNull = row.IsNull.Checked; };
				// The five controls fill exactly one row of the 5-column table, which places them
				// in order.
				table.Controls.AddRange(new Control[] { row.Label, row.Range, row.LoFreq, row.HiFreq, row.IsNull });
				rows[i] = row;
			}
			table.ResumeLayout();
		}
	}
}

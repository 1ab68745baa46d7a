/*
 * A user control that pairs a radio button, a numeric drop-down of scale values and a
 * per-millimetre unit label for one channel type. Setting ChannelType fills in the button caption
 * and the unit. Choosing or typing a scale raises ScaleChanged with the parsed number. Checking
 * the button raises CheckedSet, so a parent can treat several of these controls as one choice.
 */
using MelraVex.Hardware.Tools.Visual;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	internal partial class ScaleControl : UserControl
	{
		/// <summary>
		/// 45 preset scales in a 1-2-5 series, nine per decade, from 1e-9 up to 500e3.
		/// </summary>
		private static readonly string[] defaultScales = { "1e-9", "2e-9", "5e-9", "10e-9", "20e-9", "50e-9", "100e-9", "200e-9", "500e-9",
																							"1e-6", "2e-6", "5e-6", "10e-6", "20e-6", "50e-6", "100e-6", "200e-6", "500e-6",
																							"1e-3", "2e-3", "5e-3", "10e-3", "20e-3", "50e-3", "100e-3", "200e-3", "500e-3",
																							"1", "2", "5", "10", "20", "50", "100", "200", "500",
																							"1e3", "2e3", "5e3", "10e3", "20e3", "50e3", "100e3", "200e3", "500e3" };

		public ScaleControl()
		{
			InitializeComponent();
			numericComboBox.Items.AddRange(defaultScales);
			// Index 27 is the first entry of the fourth row, "1", so a new control starts at unit
			// scale.
			numericComboBox.SelectedIndex = 27;
		}

		private ChannelType _channelType = ChannelType.None;
		[DefaultValue(typeof(ChannelType), "None")]
		public ChannelType ChannelType
		{
			get { return _channelType; }
			set
			{
				_channelType = value;
				// None clears the button caption, but the unit label is still rebuilt from ToUnit.
				if (value == ChannelType.None)
					radioButton.Text = String.Empty;
				else
					radioButton.Text = value.ToString();
				label_Unit.Text = value.ToUnit() + "/mm";
			}
		}

		[DefaultValue("0")]
		public string ScaleText
		{
			get { return numericComboBox.Text; }
			set { numericComboBox.Text = value; }
		}

		public double GetScaleValue()
		{
			// The number parsed by the combo box from its current text, the same value that
			// ScaleChanged reports.
			return numericComboBox.NumericValueGet();
		}

		public event Action<ScaleControl, double> ScaleChanged;

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Fires only on the change to checked, not when the button becomes unchecked.
			if (CheckedSet != null && radioButton.Checked) CheckedSet(this);
		}

		public event Action<ScaleControl> CheckedSet;

		[DefaultValue(false)]
		public bool Checked
		{
			get { return radioButton.Checked; }
			set { radioButton.Checked = value; }
		}

		private void numericComboBox_NumericValueChanged(object sender, EventArgs e)
		{
			// Raised only when there are subscribers; the value is parsed again at the time of the
			// event.
			if (ScaleChanged != null) ScaleChanged(this, numericComboBox.NumericValueGet());
		}
	}
}

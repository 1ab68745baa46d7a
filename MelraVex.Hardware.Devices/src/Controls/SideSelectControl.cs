/*
 * Offers three radio buttons for choosing a stimulation side and mirrors the checked one in the
 * side field, raising SideChanged whenever a button becomes checked, whether by a click or through
 * the Side setter.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	[DefaultProperty("Side")]
	[DefaultEvent("SideChanged")]
	public partial class SideSelectControl : UserControl
	{
		public SideSelectControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Starts as Both to match the button the designer checks.
		/// </summary>
		private StimulationSideEnum side = StimulationSideEnum.Both;
		[DefaultValue(StimulationSideEnum.Both)]
		public StimulationSideEnum Side
		{
			get { return side; }
			set
			{
				// Checking a button fires its CheckedChanged handler, which stores the side again
				// and raises SideChanged; assigning the side already shown checks no new button,
				// so no event is raised.
				side = value;
				switch (value)
				{
					case StimulationSideEnum.Left : radioButton_SideLeft.Checked = true; break;
					case StimulationSideEnum.Right: radioButton_SideRight.Checked = true; break;
					case StimulationSideEnum.Both : radioButton_SideBoth.Checked = true; break;
					default:
						throw new Exception();
				}
			}
		}
		public event EventHandler SideChanged;
		private void OnSideChanged()
		{
			if (SideChanged != null) SideChanged(this, EventArgs.Empty);
		}
		private void radioButton_SideLeft_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				side = StimulationSideEnum.Left;
				OnSideChanged();
			}
		}
		private void radioButton_SideBoth_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				side = StimulationSideEnum.Both;
				OnSideChanged();
			}
		}
		private void radioButton_SideRight_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				side = StimulationSideEnum.Right;
				OnSideChanged();
			}
		}
	}
}

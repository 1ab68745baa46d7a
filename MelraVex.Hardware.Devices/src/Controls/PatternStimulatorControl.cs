/*
 * Connects a pattern stimulator module to the inherited stimulator panel. Two drop-down lists pick
 * the field grid and the point size, and a preset button fills in the run settings. moduleSet
 * either loads the lists from the module or pushes their choices into it, and the change handlers
 * forward later picks. Each list's selected index is cast straight to its enum, so item order must
 * match the enum values.
 */
using System;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	public partial class PatternStimulatorControl : StimulatorControl
	{
		/// <summary>
		/// Module currently shown; set by moduleSet and reset to null by moduleClear.
		/// </summary>
		IPatternStimulator stimulatorInterface;

		public PatternStimulatorControl()
		{
			InitializeComponent();
			// Start on the first item of each list so a valid index exists to cast before any
			// module is set.
			comboBox_PatternType.SelectedIndex = 0;
			comboBox_PatternPointType.SelectedIndex = 0;
		}

		protected override void moduleClear()
		{
			stimulatorInterface = null;
			base.moduleClear();
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
			// The cast below throws if the module does not implement IPatternStimulator.
			base.moduleSet(module, moduleState);
			stimulatorInterface = (IPatternStimulator)module;
			// True copies the module's settings into the lists; false keeps the lists and writes
			// their choices into the module.
			if (moduleState)
			{
				comboBox_PatternType.SelectedIndex = (int)stimulatorInterface.FieldType;
				comboBox_PatternPointType.SelectedIndex = (int)stimulatorInterface.PointSize;
			}
			else
			{
				stimulatorInterface.FieldType = (PatternTypeEnum)comboBox_PatternType.SelectedIndex;
				stimulatorInterface.PointSize = (PatternPointSizeEnum)comboBox_PatternPointType.SelectedIndex;
			}
		}

		private void comboBox_PatternType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Acts only when isUser is set, so index changes made in code do not write back to the
			// module.
			if (isUser) stimulatorInterface.FieldType = (PatternTypeEnum)comboBox_PatternType.SelectedIndex;
		}

		private void comboBox_PatternPointType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.PointSize = (PatternPointSizeEnum)comboBox_PatternPointType.SelectedIndex;
		}

		private void button_Pattern1_Click(object sender, EventArgs e)
		{
			// Run mode changes only while no stimulation runs: endless mode wins when its button
			// is enabled, otherwise the count is set to its maximum.
			if (!stimulatorInterface.StimulationIsRun)
			{
				if (radioButton_Endless.Enabled) radioButton_Endless.Checked = true;
				else
				{
					numericUpDown_StimulsCount.Value = numericUpDown_StimulsCount.Maximum;
					radioButton_Quantity.Checked = true;
				}
			}
			// The period is set to 500 even while a stimulation is running.
			numericUpDownRich_Period.Value = 500;
		}
	}
}

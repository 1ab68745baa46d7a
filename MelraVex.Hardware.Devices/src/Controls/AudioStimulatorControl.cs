/*
 * Extends the stimulator panel with noise switches. It shows one common checkbox, or separate left
 * and right checkboxes when the stimulator's capabilities say noise is enabled per side. moduleSet
 * either loads the checkboxes from the stimulator or pushes their current state to it. The
 * CheckedChanged handlers forward user clicks only while the inherited isUser flag is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Панель акустического стимулятора: к общей панели стимулятора добавляет включение шума.
	/// Совместные или раздельные (левый/правый) элементы показываются по возможностям стимулятора.
	/// Наследники размещают свои элементы в panel_Next3.
	/// </summary>
	public class AudioStimulatorControl : StimulatorControl
	{
		private IAudioStimulator stimulatorInterface;

		protected Panel panel_Next3;
		protected CheckBox checkBox_NoiseEnable;
		protected CheckBox checkBox_NoiseEnableLeft;
		protected CheckBox checkBox_NoiseEnableRight;
		private System.ComponentModel.IContainer components = null;

		public AudioStimulatorControl()
		{
			InitializeComponent();
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);
			// Direct cast, so a module that does not implement IAudioStimulator throws here.
			stimulatorInterface = (IAudioStimulator)module;
			AudioStimulatorCapabilities capabilities = stimulatorInterface.Capabilities;

			// Exactly one mode is visible: the common checkbox, or the left and right pair.
			checkBox_NoiseEnable.Visible = !capabilities.NoiseSeparateEnabling;
			checkBox_NoiseEnableLeft.Visible = checkBox_NoiseEnableRight.Visible = capabilities.NoiseSeparateEnabling;

			// When reading, all three checkboxes are loaded whatever their visibility. When
			// writing, only the properties of the visible mode are sent to the stimulator.
			if (moduleState)
			{
				checkBox_NoiseEnable.Checked = stimulatorInterface.NoiseEnable;
				checkBox_NoiseEnableLeft.Checked = stimulatorInterface.NoiseEnableLeft;
				checkBox_NoiseEnableRight.Checked = stimulatorInterface.NoiseEnableRight;
			}
			else
			{
				if (capabilities.NoiseSeparateEnabling)
				{
					stimulatorInterface.NoiseEnableLeft = checkBox_NoiseEnableLeft.Checked;
					stimulatorInterface.NoiseEnableRight = checkBox_NoiseEnableRight.Checked;
				}
				else
					stimulatorInterface.NoiseEnable = checkBox_NoiseEnable.Checked;
			}
		}

		protected override void moduleClear()
		{
			stimulatorInterface = null;
			base.moduleClear();
		}

		private void checkBox_NoiseEnable_CheckedChanged(object sender, EventArgs e)
		{
			// Skipped unless isUser is true, so setting Checked in code does not write back to the
			// stimulator.
			if (isUser) stimulatorInterface.NoiseEnable = checkBox_NoiseEnable.Checked;
		}

		private void checkBox_NoiseEnableLeft_CheckedChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.NoiseEnableLeft = checkBox_NoiseEnableLeft.Checked;
		}

		private void checkBox_NoiseEnableRight_CheckedChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.NoiseEnableRight = checkBox_NoiseEnableRight.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds the checkboxes to the inherited panel_Next2, which exists because the base
		/// constructor has run before this one. panel_Next3 sits below them at y 54, for subclasses
		/// to use.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_NoiseEnable = new CheckBox();
			this.checkBox_NoiseEnableLeft = new CheckBox();
			this.checkBox_NoiseEnableRight = new CheckBox();
			this.panel_Next3 = new Panel();
			this.panel_Next2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Next2
			// 
			this.panel_Next2.AutoSize = true;
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnable);
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnableLeft);
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnableRight);
			this.panel_Next2.Controls.Add(this.panel_Next3);
			// 
			// checkBox_NoiseEnable
			// 
			this.checkBox_NoiseEnable.AutoSize = true;
			this.checkBox_NoiseEnable.Location = new Point(4, 6);
			this.checkBox_NoiseEnable.Name = "checkBox_NoiseEnable";
			this.checkBox_NoiseEnable.Text = "Noise";
			this.checkBox_NoiseEnable.CheckedChanged += new EventHandler(this.checkBox_NoiseEnable_CheckedChanged);
			// 
			// checkBox_NoiseEnableLeft
			// 
			this.checkBox_NoiseEnableLeft.AutoSize = true;
			this.checkBox_NoiseEnableLeft.Location = new Point(4, 30);
			this.checkBox_NoiseEnableLeft.Name = "checkBox_NoiseEnableLeft";
			this.checkBox_NoiseEnableLeft.Text = "Noise left";
			this.checkBox_NoiseEnableLeft.CheckedChanged += new EventHandler(this.checkBox_NoiseEnableLeft_CheckedChanged);
			// 
			// checkBox_NoiseEnableRight
			// 
			this.checkBox_NoiseEnableRight.AutoSize = true;
			this.checkBox_NoiseEnableRight.Location = new Point(120, 30);
			this.checkBox_NoiseEnableRight.Name = "checkBox_NoiseEnableRight";
			this.checkBox_NoiseEnableRight.Text = "Noise right";
			this.checkBox_NoiseEnableRight.CheckedChanged += new EventHandler(this.checkBox_NoiseEnableRight_CheckedChanged);
			// 
			// panel_Next3
			// 
			this.panel_Next3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.panel_Next3.Location = new Point(0, 54);
			this.panel_Next3.Margin = new Padding(0);
			this.panel_Next3.Name = "panel_Next3";
			this.panel_Next3.Size = new Size(200, 100);
			// 
			// AudioStimulatorControl
			// 
			this.Name = "AudioStimulatorControl";
			this.panel_Next2.ResumeLayout(false);
			this.panel_Next2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Панель акустического стимулятора: к общей панели стимулятора добавляет включение и усиление шума.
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
		private NumericUpDown numericUpDown_NoiseGain;
		private NumericUpDown numericUpDown_NoiseGainLeft;
		private NumericUpDown numericUpDown_NoiseGainRight;
		private Label label_Noise;
		private System.ComponentModel.IContainer components = null;

		public AudioStimulatorControl()
		{
			InitializeComponent();
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);
			stimulatorInterface = (IAudioStimulator)module;
			AudioStimulatorCapabilities capabilities = stimulatorInterface.Capabilities;

			checkBox_NoiseEnable.Visible = !capabilities.NoiseSeparateEnabling;
			checkBox_NoiseEnableLeft.Visible = checkBox_NoiseEnableRight.Visible = capabilities.NoiseSeparateEnabling;
			numericUpDown_NoiseGain.Visible = !capabilities.NoiseSeparateAttenuation;
			numericUpDown_NoiseGainLeft.Visible = numericUpDown_NoiseGainRight.Visible = capabilities.NoiseSeparateAttenuation;

			// Отрицательное усиление допускается, только если стимулятор его поддерживает.
			decimal max = (decimal)capabilities.NoiseValueRegulationRange;
			decimal min = stimulatorInterface.CapSupportNegGain ? -max : 0;
			foreach (NumericUpDown n in new[] { numericUpDown_NoiseGain, numericUpDown_NoiseGainLeft, numericUpDown_NoiseGainRight })
			{
				n.Minimum = min;
				n.Maximum = max;
			}

			if (moduleState)
			{
				checkBox_NoiseEnable.Checked = stimulatorInterface.NoiseEnable;
				checkBox_NoiseEnableLeft.Checked = stimulatorInterface.NoiseEnableLeft;
				checkBox_NoiseEnableRight.Checked = stimulatorInterface.NoiseEnableRight;
				numericUpDown_NoiseGain.Value = (decimal)stimulatorInterface.NoiseGain;
				numericUpDown_NoiseGainLeft.Value = (decimal)stimulatorInterface.NoiseGainLeft;
				numericUpDown_NoiseGainRight.Value = (decimal)stimulatorInterface.NoiseGainRight;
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
				if (capabilities.NoiseSeparateAttenuation)
				{
					stimulatorInterface.NoiseGainLeft = (double)numericUpDown_NoiseGainLeft.Value;
					stimulatorInterface.NoiseGainRight = (double)numericUpDown_NoiseGainRight.Value;
				}
				else
					stimulatorInterface.NoiseGain = (double)numericUpDown_NoiseGain.Value;
			}
		}

		protected override void moduleClear()
		{
			stimulatorInterface = null;
			base.moduleClear();
		}

		private void checkBox_NoiseEnable_CheckedChanged(object sender, EventArgs e)
		{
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

		private void numericUpDown_NoiseGain_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.NoiseGain = (double)numericUpDown_NoiseGain.Value;
		}

		private void numericUpDown_NoiseGainLeft_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.NoiseGainLeft = (double)numericUpDown_NoiseGainLeft.Value;
		}

		private void numericUpDown_NoiseGainRight_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) stimulatorInterface.NoiseGainRight = (double)numericUpDown_NoiseGainRight.Value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label_Noise = new Label();
			this.checkBox_NoiseEnable = new CheckBox();
			this.checkBox_NoiseEnableLeft = new CheckBox();
			this.checkBox_NoiseEnableRight = new CheckBox();
			this.numericUpDown_NoiseGain = new NumericUpDown();
			this.numericUpDown_NoiseGainLeft = new NumericUpDown();
			this.numericUpDown_NoiseGainRight = new NumericUpDown();
			this.panel_Next3 = new Panel();
			this.panel_Next2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Next2
			// 
			this.panel_Next2.AutoSize = true;
			this.panel_Next2.Controls.Add(this.label_Noise);
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnable);
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnableLeft);
			this.panel_Next2.Controls.Add(this.checkBox_NoiseEnableRight);
			this.panel_Next2.Controls.Add(this.numericUpDown_NoiseGain);
			this.panel_Next2.Controls.Add(this.numericUpDown_NoiseGainLeft);
			this.panel_Next2.Controls.Add(this.numericUpDown_NoiseGainRight);
			this.panel_Next2.Controls.Add(this.panel_Next3);
			// 
			// label_Noise
			// 
			this.label_Noise.AutoSize = true;
			this.label_Noise.Location = new Point(4, 7);
			this.label_Noise.Name = "label_Noise";
			this.label_Noise.Text = "Noise:";
			// 
			// checkBox_NoiseEnable
			// 
			this.checkBox_NoiseEnable.AutoSize = true;
			this.checkBox_NoiseEnable.Location = new Point(88, 6);
			this.checkBox_NoiseEnable.Name = "checkBox_NoiseEnable";
			this.checkBox_NoiseEnable.Text = "Enable";
			this.checkBox_NoiseEnable.CheckedChanged += new EventHandler(this.checkBox_NoiseEnable_CheckedChanged);
			// 
			// checkBox_NoiseEnableLeft
			// 
			this.checkBox_NoiseEnableLeft.AutoSize = true;
			this.checkBox_NoiseEnableLeft.Location = new Point(88, 30);
			this.checkBox_NoiseEnableLeft.Name = "checkBox_NoiseEnableLeft";
			this.checkBox_NoiseEnableLeft.Text = "Left";
			this.checkBox_NoiseEnableLeft.CheckedChanged += new EventHandler(this.checkBox_NoiseEnableLeft_CheckedChanged);
			// 
			// checkBox_NoiseEnableRight
			// 
			this.checkBox_NoiseEnableRight.AutoSize = true;
			this.checkBox_NoiseEnableRight.Location = new Point(284, 30);
			this.checkBox_NoiseEnableRight.Name = "checkBox_NoiseEnableRight";
			this.checkBox_NoiseEnableRight.Text = "Right";
			this.checkBox_NoiseEnableRight.CheckedChanged += new EventHandler(this.checkBox_NoiseEnableRight_CheckedChanged);
			// 
			// numericUpDown_NoiseGain
			// 
			this.numericUpDown_NoiseGain.DecimalPlaces = 1;
			this.numericUpDown_NoiseGain.Location = new Point(160, 4);
			this.numericUpDown_NoiseGain.Name = "numericUpDown_NoiseGain";
			this.numericUpDown_NoiseGain.Size = new Size(82, 20);
			this.numericUpDown_NoiseGain.ValueChanged += new EventHandler(this.numericUpDown_NoiseGain_ValueChanged);
			// 
			// numericUpDown_NoiseGainLeft
			// 
			this.numericUpDown_NoiseGainLeft.DecimalPlaces = 1;
			this.numericUpDown_NoiseGainLeft.Location = new Point(160, 28);
			this.numericUpDown_NoiseGainLeft.Name = "numericUpDown_NoiseGainLeft";
			this.numericUpDown_NoiseGainLeft.Size = new Size(82, 20);
			this.numericUpDown_NoiseGainLeft.ValueChanged += new EventHandler(this.numericUpDown_NoiseGainLeft_ValueChanged);
			// 
			// numericUpDown_NoiseGainRight
			// 
			this.numericUpDown_NoiseGainRight.DecimalPlaces = 1;
			this.numericUpDown_NoiseGainRight.Location = new Point(356, 28);
			this.numericUpDown_NoiseGainRight.Name = "numericUpDown_NoiseGainRight";
			this.numericUpDown_NoiseGainRight.Size = new Size(82, 20);
			this.numericUpDown_NoiseGainRight.ValueChanged += new EventHandler(this.numericUpDown_NoiseGainRight_ValueChanged);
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

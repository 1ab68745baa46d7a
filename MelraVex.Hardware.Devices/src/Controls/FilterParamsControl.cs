/*
 * Edits one channel's filter: a check box turns it on or off, and two numeric fields hold the
 * lower and upper cutoff in Hz. Toggling the check box raises FilterIsEnableChange directly.
 * Cutoff edits go through paramsChanged, which raises FilterParamsChange only when the pair passes
 * the range check. The isUser flag is false during construction and during FilterChangeFreqMinMax,
 * so the per-field ValueChanged events are ignored then, and a programmatic update raises at most
 * one event after both fields are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Параметры фильтра одного канала: включение, нижняя и верхняя частоты среза (Гц; нижняя 0 -
	/// фильтр нижних частот). FilterParamsChange возникает только для допустимых частот:
	/// 0 &lt;= FilterFreqMin &lt; FilterFreqMax &lt; FilterSamplingFreq / 2.
	/// </summary>
	public class FilterParamsControl : UserControl
	{
		private readonly int filterIndex;
		private readonly double filterSamplingFreq;
		private CheckBox checkBox_Enable;
		private NumericUpDown numericUpDown_Min;
		private NumericUpDown numericUpDown_Max;
		private bool isUser;

		public event EventHandler FilterIsEnableChange;
		public event EventHandler FilterParamsChange;

		public FilterParamsControl(int filterIndex, double filterSamplingFreq, string name)
		{
			this.filterIndex = filterIndex;
			this.filterSamplingFreq = filterSamplingFreq;
			InitializeComponent();
			checkBox_Enable.Text = name;
			// По умолчанию - фильтр нижних частот на четверти частоты опроса.
			numericUpDown_Max.Value = (decimal)Math.Round(filterSamplingFreq / 4, 3);
			// Set only after the default maximum is written, so construction raises no
			// FilterParamsChange.
			isUser = true;
		}

		public int FilterIndex { get { return filterIndex; } }
		public double FilterSamplingFreq { get { return filterSamplingFreq; } }
		public double FilterFreqMin { get { return (double)numericUpDown_Min.Value; } }
		public double FilterFreqMax { get { return (double)numericUpDown_Max.Value; } }

		public bool FilterIsEnable
		{
			get { return checkBox_Enable.Checked; }
			set { checkBox_Enable.Checked = value; }
		}

		public void FilterChangeFreqMinMax(double freqMin, double freqMax)
		{
			isUser = false;
			// NumericUpDown throws ArgumentOutOfRangeException for values outside 0..1000000, and
			// then isUser is left false.
			numericUpDown_Min.Value = (decimal)freqMin;
			numericUpDown_Max.Value = (decimal)freqMax;
			isUser = true;
			paramsChanged();
		}

		private void paramsChanged()
		{
			// Example with a 1000 Hz sampling rate: 0.5..40 passes, but 0..500 fails because the
			// upper cutoff must stay below 500.
			if (FilterFreqMin >= 0 && FilterFreqMin < FilterFreqMax && FilterFreqMax < filterSamplingFreq / 2)
				FilterParamsChange?.Invoke(this, EventArgs.Empty);
		}

		private void checkBox_Enable_CheckedChanged(object sender, EventArgs e)
		{
			FilterIsEnableChange?.Invoke(this, EventArgs.Empty);
		}

		private void numericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) paramsChanged();
		}

		private void InitializeComponent()
		{
			this.checkBox_Enable = new CheckBox();
			this.numericUpDown_Min = new NumericUpDown();
			this.numericUpDown_Max = new NumericUpDown();
			((System.ComponentModel.ISupportInitialize)this.numericUpDown_Min).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDown_Max).BeginInit();
			this.SuspendLayout();
			// checkBox_Enable
			this.checkBox_Enable.Location = new Point(1, 1);
			this.checkBox_Enable.Name = "checkBox_Enable";
			this.checkBox_Enable.Size = new Size(96, 20);
			this.checkBox_Enable.CheckedChanged += new EventHandler(this.checkBox_Enable_CheckedChanged);
			// numericUpDown_Min
			this.numericUpDown_Min.DecimalPlaces = 3;
			this.numericUpDown_Min.Location = new Point(99, 1);
			this.numericUpDown_Min.Maximum = 1000000;
			this.numericUpDown_Min.Name = "numericUpDown_Min";
			this.numericUpDown_Min.Size = new Size(82, 20);
			this.numericUpDown_Min.TextAlign = HorizontalAlignment.Right;
			this.numericUpDown_Min.ValueChanged += new EventHandler(this.numericUpDown_ValueChanged);
			// numericUpDown_Max
			this.numericUpDown_Max.DecimalPlaces = 3;
			this.numericUpDown_Max.Location = new Point(183, 1);
			this.numericUpDown_Max.Maximum = 1000000;
			this.numericUpDown_Max.Name = "numericUpDown_Max";
			this.numericUpDown_Max.Size = new Size(82, 20);
			this.numericUpDown_Max.TextAlign = HorizontalAlignment.Right;
			this.numericUpDown_Max.ValueChanged += new EventHandler(this.numericUpDown_ValueChanged);
			// FilterParamsControl
			this.Controls.Add(this.checkBox_Enable);
			this.Controls.Add(this.numericUpDown_Min);
			this.Controls.Add(this.numericUpDown_Max);
			this.Name = "FilterParamsControl";
			this.Size = new Size(267, 22);
			((System.ComponentModel.ISupportInitialize)this.numericUpDown_Min).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDown_Max).EndInit();
			this.ResumeLayout(false);
		}
	}
}

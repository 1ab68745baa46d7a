/*
 * Lets the user pick a waveform, a length in samples and a number of periods, and turns that
 * choice into an array of samples. The two spinners' ValueChanged handlers and the
 * ShapeSamplesFrequence setter call refresh, which recomputes the duration, frequency and period
 * labels from the shared sample-rate field. ShapeGenerate reads the current controls and passes
 * their values to the static overload, which builds the array; the static overload can also be
 * called without a control.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
	internal partial class ShapeControl : UserControl
	{
		/// <summary>
		/// Fixed sample table for the Click waveform; it is cloned on use, so its length, not the
		/// requested sample count, sets the size of a Click result.
		/// </summary>
		private static readonly double[] clickShape = new double[] {1, 0.469830508474576, 0.222372881355932, 0.124745762711864, 0.0976271186440678, 0.104406779661017, 0.129491525423729, 0.16271186440678, -0.791864406779661, -0.234983050847458, 0.040271186440678, 0.166779661016949, 0.214915254237288, 0.221694915254237, 0.203389830508475, 0.171525423728814, 0.132203389830508, 0.0901694915254237, 0.0494915254237288, 0.0135593220338983, -0.016271186440678, -0.0393220338983051, -0.0535593220338983, -0.0589830508474576, -0.0576271186440678, -0.0511864406779661, -0.0410169491525424, -0.0284745762711864, -0.016271186440678, -0.00650847457627119, 0.000135593220338983, 0.0023728813559322, 0.000135593220338983, -0.00610169491525424, -0.0159322033898305, -0.0288135593220339, -0.0427118644067797, -0.0559322033898305, -0.0677966101694915, -0.0772881355932203, -0.0827118644067797, -0.0847457627118644, -0.0833898305084746, -0.0779661016949152, -0.0705084745762712, -0.0610169491525424, -0.0508474576271187, -0.0413559322033898, -0.0325423728813559, -0.0257627118644068, -0.0216949152542373, -0.02, -0.0193220338983051, -0.0183050847457627, -0.0169491525423729, -0.015593220338983, -0.0142372881355932, -0.0128813559322034, -0.0115254237288136, -0.0101694915254237, -0.0088135593220339, -0.00745762711864407, -0.00610169491525424, -0.00474576271186441, -0.00338983050847458, -0.00203389830508475, -0.000677966101694915 };

		/// <summary>
		/// The spinner handlers call refresh only while this is true.
		/// </summary>
		private bool isUser = true;
		/// <summary>
		/// Sample rate shared by refresh; at its starting value of 1 the labels treat one sample as
		/// one second.
		/// </summary>
		private double shapeSamplesFrequence = 1;

		public ShapeControl()
		{
			InitializeComponent();
			comboBox_Waveform.Items.AddRange(Helper.EnumGetValues(typeof(WaveformType)));
			// Selecting the first entry gives ShapeGenerate a SelectedItem to cast to
			// WaveformType.
			comboBox_Waveform.SelectedIndex = 0;
		}
		/// <summary>
		/// Truncates the spinner value, while ShapeDurationSamples and refresh add 0.5 first.
		/// </summary>
		public int SampleCount()
		{
			return (int)numericUpDown_DurationSamples.Value;
		}
		private void refresh()
		{
			int samplesCount = (int)(numericUpDown_DurationSamples.Value +((decimal)0.5));
			double periodsCount = (double)numericUpDown_PriodCount.Value;
			// Example: rate 1000, 500 samples and 2 periods give x = 1000 * 2 / 500 = 4 Hz, a
			// duration of 0.5 sec and a period of 0.25 sec.
			double x = shapeSamplesFrequence * periodsCount / samplesCount;
			label_DurationSec.Text = string.Format("{0:N9}", samplesCount / shapeSamplesFrequence);
			label_PeriodFreq.Text = string.Format("{0:N6}", x);
			label_PeriodSec.Text = string.Format("{0:N9}", 1 / x);
		}
		public double ShapeSamplesFrequence
		{
			get { return shapeSamplesFrequence; }
			set
			{
				shapeSamplesFrequence = value;
				// Calls refresh without the isUser check, so the labels follow every new rate.
				refresh();
			}
		}
		public int ShapeDurationSamplesMax
		{
			get { return (int)numericUpDown_DurationSamples.Maximum; }
			set { numericUpDown_DurationSamples.Maximum = value; }
		}
		public int ShapeDurationSamples
		{
			get
			{
				return (int)(numericUpDown_DurationSamples.Value +((decimal)0.5));
			}
			set
			{
				// Raises the maximum first because NumericUpDown throws for a Value above Maximum;
				// setting Value fires ValueChanged and so refresh.
				if (value > ShapeDurationSamplesMax) ShapeDurationSamplesMax = value;
				numericUpDown_DurationSamples.Value = (decimal)value;
			}
		}
		public double ShapePeriodsCount
		{
			get { return (double)numericUpDown_PriodCount.Value; }
			set { numericUpDown_PriodCount.Value = (decimal)value; }
		}

		public double[] ShapeGenerate()
		{
			int samplesCount = (int)(numericUpDown_DurationSamples.Value +((decimal)0.5));
			double periodsCount = (double)numericUpDown_PriodCount.Value;
			// The cast works because the combo items are the WaveformType values added in the
			// constructor.
			WaveformType curveType = (WaveformType)comboBox_Waveform.SelectedItem;
			return ShapeGenerate(curveType, samplesCount, periodsCount);
		}

		/// <summary>
		/// For the periodic shapes sample i sits at fraction i / samplesCount of the length, so the
		/// last sample stops one step short of completing periodsCount periods. A count of zero
		/// gives an empty array.
		/// </summary>
		public static double[] ShapeGenerate(WaveformType curveType, int samplesCount, double periodsCount)
		{
			double[] data = new double[samplesCount];

			switch (curveType)
			{
				case WaveformType.Sinus:
					{
						// Example: 4 samples and 1 period give the sine of 0, π/2, π and 3π/2,
						// that is 0, 1, 0, -1 up to rounding.
						double koeff = 2 * Math.PI * periodsCount;
						for (int i = 0; i < samplesCount; i++)
							data[i] = Math.Sin(koeff * i / samplesCount);
					}
					break;
				case WaveformType.NegSinus:
					{
						double koeff = 2 * Math.PI * periodsCount;
						for (int i = 0; i < samplesCount; i++)
							data[i] = -Math.Sin(koeff * i / samplesCount);
					}
					break;
				case WaveformType.Cosinus:
					{
						double koeff = 2 * Math.PI * periodsCount;
						for (int i = 0; i < samplesCount; i++)
							data[i] = Math.Cos(koeff * i / samplesCount);
					}
					break;
				case WaveformType.NegCosinus:
					{
						double koeff = 2 * Math.PI * periodsCount;
						for (int i = 0; i < samplesCount; i++)
							data[i] = -Math.Cos(koeff * i / samplesCount);
					}
					break;
				case WaveformType.Meandr:
					{
						// koeff is samples per period, tested with a floating-point remainder; 8
						// samples and 2 periods give koeff 4 and +1, +1, -1, -1, +1, +1, -1, -1.
						double koeff = samplesCount / periodsCount;
						for (int i = 0; i < samplesCount; i++)
						{
							if (i % koeff < 0.5 * koeff)
								data[i] = +1;
							else
								data[i] = -1;
						}
					}
					break;
				case WaveformType.NegToPosOne:
					// One sample would make the step 2.0 / 0, so it is set to 0 directly.
					if (samplesCount == 1)
						data[0] = 0;
					else
					{
						// Ramp from -1 at the first sample to +1 at the last; 5 samples give -1,
						// -0.5, 0, 0.5, 1.
						double koeff = 2.0 / (samplesCount - 1);
						for (int i = 0; i < samplesCount; i++)
							data[i] = koeff * i - 1;
					}
					break;
				case WaveformType.NegPosNegPosOne:
					for (int i = 0; i < samplesCount; i++)
					{
						if ((i & 1) == 0)
							data[i] = 1;
						else
							data[i] = -1;
					}
					break;
				case WaveformType.PosOne:
					for (int i = 0; i < samplesCount; i++)
						data[i] = 1;
					break;
				case WaveformType.Zero:
					for (int i = 0; i < samplesCount; i++)
						data[i] = 0;
					break;
				case WaveformType.NegOne:
					for (int i = 0; i < samplesCount; i++)
						data[i] = -1;
					break;
				case WaveformType.Click:
					// Ignores samplesCount and periodsCount; the clone keeps callers from altering
					// the shared static table.
					data = (double[])clickShape.Clone();
					break;
				default:
					throw new Exception();
			}
			return data;
		}

		private void numericUpDown_DurationSamples_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) refresh();
		}

		private void numericUpDown_PriodCount_ValueChanged(object sender, EventArgs e)
		{
			if (isUser) refresh();
		}

		/// <summary>
		/// Hides the period group when its button becomes checked; the duration group is made
		/// visible on every call, checked or not.
		/// </summary>
		private void radioButton_TypeNoPeriod_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				groupBox_Period.Visible = false;
			groupBox_Duration.Visible = true;
		}

		private void radioButton_TypePeriod_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				groupBox_Period.Visible = true;
			groupBox_Duration.Visible = true;
		}

		private void radioButton_TypeNoPeriodNoDuration_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				groupBox_Period.Visible = false;
			groupBox_Duration.Visible = false;
		}

		public enum WaveformType
		{
			Sinus,
			NegSinus,
			Cosinus,
			NegCosinus,
			Meandr,
			NegToPosOne,
			NegPosNegPosOne,
			PosOne,
			Zero,
			NegOne,
			Click
		}
	}
}

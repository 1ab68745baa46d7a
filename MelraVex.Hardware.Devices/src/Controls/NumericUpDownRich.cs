using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// NumericUpDown с фиксированным шагом: значение приводится к ближайшему Minimum + n * FixedStep
	/// (в пределах Minimum..Maximum); FixedStep = 0 - без привязки.
	/// </summary>
	public class NumericUpDownRich : NumericUpDown
	{
		private decimal fixedStep;

		[DefaultValue(typeof(decimal), "0")]
		public decimal FixedStep
		{
			get { return fixedStep; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
				fixedStep = value;
				if (value > 0)
				{
					Increment = value;
					Value = toStep(Value);
				}
			}
		}

		private decimal toStep(decimal value)
		{
			if (fixedStep <= 0) return value;
			decimal result = Minimum + Math.Round((value - Minimum) / fixedStep) * fixedStep;
			if (result > Maximum) result -= fixedStep;
			return result < Minimum ? Minimum : result;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			decimal value = toStep(Value);
			// Присваивание вызовет OnValueChanged повторно уже с приведённым значением.
			if (value != Value)
				Value = value;
			else
				base.OnValueChanged(e);
		}
	}
}

/*
 * Computes each channel's impedance from a known test current. Config stores the channel names and
 * a getter, and builds one list row per name. Calculate asks the getter to fill an array sized to
 * the names; if it reports data, each voltage swing is divided by the current and written into the
 * matching row.
 */
using System;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Расчёт импеданса по размаху сигнала: при подаче на вход тестового тока известного размаха
	/// импеданс каждого канала равен размаху напряжения (В), делённому на размах тока.
	/// Config задаёт имена каналов и функцию, заполняющую массив последними размахами напряжения
	/// (возвращает false, если данных нет).
	/// </summary>
	public class ImpedanceCalculatorControl : UserControl
	{
		private string[] names;
		private Func<double[], bool> peakToPeakGetter;
		private NumericUpDown numericUpDown_Current;
		private Button button_Calculate;
		private ListView listView;

		public ImpedanceCalculatorControl()
		{
			var label = new Label { Text = "Test current (peak-to-peak), uA:", AutoSize = true, Location = new System.Drawing.Point(3, 7) };
			numericUpDown_Current = new NumericUpDown { Location = new System.Drawing.Point(180, 4), DecimalPlaces = 3, Minimum = 0.001m, Maximum = 100000, Value = 1, Name = "numericUpDown_Current" };
			button_Calculate = new Button { Text = "Calculate", Location = new System.Drawing.Point(310, 3), Name = "button_Calculate" };
			button_Calculate.Click += button_Calculate_Click;
			var panel = new Panel { Dock = DockStyle.Top, Height = 30 };
			panel.Controls.AddRange(new Control[] { label, numericUpDown_Current, button_Calculate });
			listView = new ListView { Dock = DockStyle.Fill, View = View.Details, Name = "listView" };
			listView.Columns.Add("Channel", 120);
			listView.Columns.Add("Impedance, kOhm", 200);
			Controls.Add(listView);
			Controls.Add(panel);
			Name = "ImpedanceCalculatorControl";
		}

		public void Config(string[] names, Func<double[], bool> peakToPeakGetter)
		{
			this.names = names;
			this.peakToPeakGetter = peakToPeakGetter;
			listView.Items.Clear();
			foreach (string name in names)
				listView.Items.Add(new ListViewItem(new[] { name, string.Empty }));
		}

		private void button_Calculate_Click(object sender, EventArgs e)
		{
			// Nothing happens before Config has been called.
			if (names == null) return;
			var peakToPeak = new double[names.Length];
			// A false result leaves the previously shown values untouched.
			if (!peakToPeakGetter(peakToPeak)) return;
			// The field is in microamperes, and its Minimum of 0.001 keeps the divisor above zero.
			double current = (double)numericUpDown_Current.Value * 1E-6;
			// Row i matches names[i] because Config built exactly one row per name in the same
			// order. Example: 0.05 V with 1 uA gives 0.05 / 1E-6 = 50000 Ohm, shown as 50.0.
			for (int i = 0; i < names.Length; i++)
				listView.Items[i].SubItems[1].Text = (peakToPeak[i] / current / 1000).ToString("F1");
		}
	}
}

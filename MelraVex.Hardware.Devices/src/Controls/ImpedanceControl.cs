/*
 * Lists electrode impedances in kOhm. Setting ImpElectrodeNames rebuilds one blank row per name.
 * Either ImpImpedances overload writes each array element into the second column of the matching
 * row, with "?" for missing values. The complex overload shows the magnitude and the phase in
 * degrees.
 */
using System.Collections.ObjectModel;
using System.Numerics;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Таблица импедансов электродов (кОм); электрод без измеренного значения показывается как "?".
	/// </summary>
	public class ImpedanceControl : UserControl
	{
		private ListView listView;
		private Label label_Frequence;
		private ReadOnlyCollection<string> impElectrodeNames;
		private double impMeasureFrequence;

		public ImpedanceControl()
		{
			listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Name = "listView" };
			listView.Columns.Add("Electrode", 120);
			listView.Columns.Add("Impedance, kOhm", 200);
			label_Frequence = new Label { Dock = DockStyle.Top, AutoSize = true, Name = "label_Frequence" };
			Controls.Add(listView);
			Controls.Add(label_Frequence);
			Name = "ImpedanceControl";
		}

		public ReadOnlyCollection<string> ImpElectrodeNames
		{
			get { return impElectrodeNames; }
			set
			{
				impElectrodeNames = value;
				// Every assignment, even of the same collection or null, wipes the values shown.
				ImpClear();
			}
		}

		public double ImpMeasureFrequence
		{
			get { return impMeasureFrequence; }
			set
			{
				impMeasureFrequence = value;
				label_Frequence.Text = string.Format("Measuring frequency: {0} Hz", value);
			}
		}

		public void ImpClear()
		{
			listView.Items.Clear();
			if (impElectrodeNames != null)
				foreach (string name in impElectrodeNames)
					listView.Items.Add(new ListViewItem(new[] { name, string.Empty }));
		}

		public void ImpImpedances(AmplifierImpedanceData data)
		{
			// Values are in Ohm, so 2500 shows as 2.5.
			for (int i = 0; i < data.Data.Length; i++)
				show(i, data.Data[i].HasValue ? (data.Data[i].Value / 1000).ToString("F1") : "?");
		}

		public void ImpImpedances(AmplifierImpedanceComplexData data)
		{
			// Magnitude is divided by 1000 and Phase is converted from radians to degrees: 1500
			// Ohm at -pi/4 shows as "1.5 (-45.0°)".
			for (int i = 0; i < data.Data.Length; i++)
				show(i, data.Data[i].HasValue ? string.Format("{0:F1} ({1:F1}°)", data.Data[i].Value.Magnitude / 1000, data.Data[i].Value.Phase * 180 / System.Math.PI) : "?");
		}

		private void show(int index, string text)
		{
			// Data longer than the named rows gets extra rows named by their index: index 5 with
			// three rows adds rows "3", "4" and "5".
			while (listView.Items.Count <= index)
				listView.Items.Add(new ListViewItem(new[] { listView.Items.Count.ToString(), string.Empty }));
			listView.Items[index].SubItems[1].Text = text;
		}
	}
}

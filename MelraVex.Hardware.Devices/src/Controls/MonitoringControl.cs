/*
 * Hosts a DataPlotter that draws monitoring samples and a bottom label that lists electrode
 * impedances. Configure turns a DbgMonitoringCfg into per-channel plot parameters, sets the base
 * sampling rate and the event channel count on the plotter, then clears both outputs. WriteData
 * passes non-empty sample blocks of either data format to the plotter. WriteImpedance rewrites the
 * label from the latest values, and WriteClear resets both outputs.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Отображение данных мониторинга (DataPlotter) и импеданса, измеренного во время мониторинга.
	/// Configure задаёт каналы, WriteData/WriteImpedance выводят данные, WriteClear очищает вывод.
	/// </summary>
	public class MonitoringControl : UserControl
	{
		/// <summary>
		/// Расстояние между осями соседних каналов, мм.
		/// </summary>
		private const float CHANNELS_STEP_IN_MILLIMETERS = 15;

		private DataPlotter dataPlotter;
		private Label label_Impedance;
		private System.ComponentModel.IContainer components = null;

		public MonitoringControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Имена электродов, для которых приходят значения импеданса (в том же порядке).
		/// </summary>
		public ReadOnlyCollection<string> AllImpElectrodeNames { get; set; }

		public void Configure(DbgMonitoringCfg cfg)
		{
			if (cfg == null) throw new ArgumentNullException(nameof(cfg));
			// Names, scales and dividers are read with the same index, so the scale and divider
			// collections need at least as many items as the names.
			int count = cfg.ChannelsNames.Count;
			var channels = new DataPlotter.ChannelParams[count];
			// Channel axes sit 15 mm apart, with the first 15 mm in: channel 0 at 15 mm and
			// channel 2 at 45 mm.
			for (int i = 0; i < count; i++)
				channels[i] = new DataPlotter.ChannelParams(cfg.ChannelsNames[i], (i + 1) * CHANNELS_STEP_IN_MILLIMETERS, cfg.ChannelsScales[i], cfg.ChannelsFreqDividers[i]);
			dataPlotter.SamplesRateInSamplesPerSecond = cfg.SamplesRate;
			dataPlotter.Configure(channels, cfg.EventChannelsCount);
			WriteClear();
		}

		public void WriteData(AmplifierMonitoringDataOld data)
		{
			// Empty blocks are dropped and never reach the plotter.
			if (data.Data.SamplesCount > 0)
				dataPlotter.WriteData(data.Data);
		}

		public void WriteData(AmplifierMonitoringData data)
		{
			if (data.Data.SamplesCount > 0)
				dataPlotter.WriteData(data);
		}

		/// <summary>
		/// Значение без измерения показывается как "?".
		/// </summary>
		public void WriteImpedance(MonitoringImpedanceData data)
		{
			var sb = new StringBuilder("Impedance, kOhm:");
			for (int i = 0; i < data.Data.Length; i++)
			{
				// Electrodes past the end of the name list, or all electrodes when no names are
				// set, are labelled by their index.
				string name = AllImpElectrodeNames != null && i < AllImpElectrodeNames.Count ? AllImpElectrodeNames[i] : i.ToString();
				// Values are in Ohm, so 4700 appears as 4.7.
				sb.AppendFormat("  {0}: {1}", name, data.Data[i].HasValue ? (data.Data[i].Value / 1000).ToString("F1") : "?");
			}
			label_Impedance.Text = sb.ToString();
		}

		public void WriteClear()
		{
			dataPlotter.WriteClear();
			label_Impedance.Text = string.Empty;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dataPlotter = new DataPlotter();
			this.label_Impedance = new Label();
			this.SuspendLayout();
			// 
			// dataPlotter
			// 
			this.dataPlotter.BackColor = Color.White;
			this.dataPlotter.BorderStyle = BorderStyle.FixedSingle;
			this.dataPlotter.Dock = DockStyle.Fill;
			this.dataPlotter.MeasureAmplitudeUnitName = "V";
			this.dataPlotter.MinimumSize = new Size(2, 2);
			this.dataPlotter.Name = "dataPlotter";
			this.dataPlotter.TabIndex = 0;
			// 
			// label_Impedance
			// 
			this.label_Impedance.AutoSize = true;
			this.label_Impedance.Dock = DockStyle.Bottom;
			this.label_Impedance.Name = "label_Impedance";
			this.label_Impedance.TabIndex = 1;
			// 
			// MonitoringControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.dataPlotter);
			this.Controls.Add(this.label_Impedance);
			this.Name = "MonitoringControl";
			this.Size = new Size(640, 480);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

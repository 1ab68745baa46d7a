/*
 * Shows a module's debug statistics in a read-only monospace text box, filled once at construction
 * and then again on each one-second tick of a Forms timer, which runs on the UI thread so
 * refreshText can set the text directly.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Окно отладочной статистики модуля (IModule.DbgStatisticsText), обновляется раз в секунду.
	/// </summary>
	public class DebugInfoForm : Form
	{
		private readonly IModule module;
		private TextBox textBox;
		private Timer timer;

		public DebugInfoForm(IModule module)
		{
			if (module == null) throw new ArgumentNullException(nameof(module));
			this.module = module;
			textBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9), Name = "textBox" };
			Controls.Add(textBox);
			timer = new Timer { Interval = 1000 };
			timer.Tick += (s, e) => refreshText();
			Text = module.ModuleDescription.Name + " - debug information";
			Size = new System.Drawing.Size(480, 600);
			// Filled before the timer starts so the window is not blank for the first second.
			refreshText();
			timer.Start();
		}

		private void refreshText()
		{
			// A new builder each time: the module appends its text to it, and the text box content
			// is replaced whole, so only the latest snapshot is shown.
			var sb = new StringBuilder();
			module.DbgStatisticsText(sb);
			textBox.Text = sb.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}

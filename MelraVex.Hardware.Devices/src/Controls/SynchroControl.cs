/*
 * Two WinForms panels that bind check boxes and drop-down lists to a synchro input module and a
 * synchro output module. Each panel receives its module through moduleSet. When moduleState is
 * true, the panel reads the module's current settings. When it is false, the panel writes its own
 * settings into the module. After that, each change handler passes an edit to the module only
 * while the inherited isUser flag is set. moduleClear drops the module reference before the base
 * class clears.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Controls;
using MelraVex.Hardware.Tools;
using MelraVex.Hardware.Usb;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Shows the input module's event index and, when there is one, its output line. It also
	/// mirrors the module's enable and invert flags.
	/// </summary>
	public class SynchroInControl : ModuleBaseControl
	{
		private ISynchroIn moduleInInterface;

		private CheckBox checkBox_InInverse;
		private CheckBox checkBox_InEnable;
		private Label label_StimuleIndex;
		private Label label_SyncOutLineNumber;

		public SynchroInControl()
		{
			InitializeComponent();
		}
		public override bool IsGroupOther
		{
			get
			{
				return true;
			}
		}
		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);

			// The cast throws if the module passed in is not an ISynchroIn.
			moduleInInterface = (ISynchroIn)module;



			label_StimuleIndex.Text = "Event index number is " + moduleInInterface.CapStimuleIndex.ToString();
			int outLineNumber = moduleInInterface.CapSyncOutLineNumber;
			// A negative line number hides the label. For example, -1 hides it, while 3 shows it
			// with the number 3 appended.
			if (outLineNumber < 0)
				label_SyncOutLineNumber.Visible = false;
			else
			{
				label_SyncOutLineNumber.Visible = true;
				label_SyncOutLineNumber.Text = string.Format("Output line nuber is {0}", outLineNumber);
			}


			if (moduleState)
			{
				checkBox_InEnable.Checked = moduleInInterface.Enable;
				checkBox_InInverse.Checked = moduleInInterface.InversePolarity;
			}
			else
			{
				// Polarity is written to the module before Enable.
				moduleInInterface.InversePolarity = checkBox_InInverse.Checked;
				moduleInInterface.Enable = checkBox_InEnable.Checked;
			}
		}
		protected override void moduleClear()
		{
			moduleInInterface = null;
			base.moduleClear();
		}

		private void checkBox_InInverse_CheckedChanged(object sender, EventArgs e)
		{
			// Without isUser set, the Checked assignments made in moduleSet are not written back
			// here.
			if (isUser)
				moduleInInterface.InversePolarity = checkBox_InInverse.Checked;
		}
		private void checkBox_InEnable_CheckedChanged(object sender, EventArgs e)
		{
			if (isUser)
				moduleInInterface.Enable = checkBox_InEnable.Checked;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_InInverse = new System.Windows.Forms.CheckBox();
			this.checkBox_InEnable = new System.Windows.Forms.CheckBox();
			this.label_SyncOutLineNumber = new System.Windows.Forms.Label();
			this.label_StimuleIndex = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkBox_InInverse
			// 
			this.checkBox_InInverse.AutoSize = true;
			this.checkBox_InInverse.Location = new System.Drawing.Point(6, 29);
			this.checkBox_InInverse.Name = "checkBox_InInverse";
			this.checkBox_InInverse.Size = new System.Drawing.Size(53, 17);
			this.checkBox_InInverse.TabIndex = 0;
			this.checkBox_InInverse.Text = "Invert";
			this.checkBox_InInverse.UseVisualStyleBackColor = true;
			this.checkBox_InInverse.CheckedChanged += new System.EventHandler(this.checkBox_InInverse_CheckedChanged);
			// 
			// checkBox_InEnable
			// 
			this.checkBox_InEnable.AutoSize = true;
			this.checkBox_InEnable.Location = new System.Drawing.Point(6, 6);
			this.checkBox_InEnable.Name = "checkBox_InEnable";
			this.checkBox_InEnable.Size = new System.Drawing.Size(59, 17);
			this.checkBox_InEnable.TabIndex = 0;
			this.checkBox_InEnable.Text = "Enable";
			this.checkBox_InEnable.UseVisualStyleBackColor = true;
			this.checkBox_InEnable.CheckedChanged += new System.EventHandler(this.checkBox_InEnable_CheckedChanged);
			// 
			// label_SyncOutLineNumber
			// 
			this.label_SyncOutLineNumber.AutoSize = true;
			this.label_SyncOutLineNumber.Location = new System.Drawing.Point(3, 71);
			this.label_SyncOutLineNumber.Margin = new System.Windows.Forms.Padding(3);
			this.label_SyncOutLineNumber.Name = "label_SyncOutLineNumber";
			this.label_SyncOutLineNumber.Size = new System.Drawing.Size(96, 13);
			this.label_SyncOutLineNumber.TabIndex = 3;
			this.label_SyncOutLineNumber.Text = "Output line number";
			// 
			// label_StimuleIndex
			// 
			this.label_StimuleIndex.AutoSize = true;
			this.label_StimuleIndex.Location = new System.Drawing.Point(3, 52);
			this.label_StimuleIndex.Margin = new System.Windows.Forms.Padding(3);
			this.label_StimuleIndex.Name = "label_StimuleIndex";
			this.label_StimuleIndex.Size = new System.Drawing.Size(101, 13);
			this.label_StimuleIndex.TabIndex = 3;
			this.label_StimuleIndex.Text = "Event index number";
			// 
			// SynchroInControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox_InInverse);
			this.Controls.Add(this.checkBox_InEnable);
			this.Controls.Add(this.label_SyncOutLineNumber);
			this.Controls.Add(this.label_StimuleIndex);
			this.Enabled = false;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SynchroInControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(146, 98);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion
	}

	/// <summary>
	/// Panel for an output module: enable, invert, a pulse duration chosen from the module's
	/// supported list, and an input line chosen from its supported line numbers.
	/// </summary>
	class SynchroOutControl : ModuleBaseControl
	{
		private ISynchroOut moduleInInterface;
		private ComboBox comboBox_OutDuration;
		private Label label2;
		private CheckBox checkBox_OutInverse;
		private CheckBox checkBox_OutEnable;
		private Label label3;
		private ComboBox comboBox_SyncInLinesNumbers;

		public SynchroOutControl()
		{
			InitializeComponent();
		}
		public override bool IsGroupOther
		{
			get
			{
				return true;
			}
		}
		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);

			moduleInInterface = (ISynchroOut)module;

			#region "Указанный список длительностей импульса
			// The old selection is read before Clear, because Clear resets SelectedIndex to -1.
			int lastindex = comboBox_OutDuration.SelectedIndex;
			var items = comboBox_OutDuration.Items;
			items.Clear();

			foreach (double d in moduleInInterface.CapSupportedImpulseDurations)
				items.Add(string.Format("{0,9:N3}", d * 1E6));

			// With moduleState false and a previous index that fits the new list, that index is
			// written to the module first and then shown. Otherwise the list shows the module's
			// own ImpulseDurationIndex.
			if (!moduleState && lastindex >= 0 && lastindex < items.Count)
				comboBox_OutDuration.SelectedIndex = moduleInInterface.ImpulseDurationIndex = lastindex;
			else
				comboBox_OutDuration.SelectedIndex = moduleInInterface.ImpulseDurationIndex;
			#endregion

			#region "Указанный список линий входного синхро сигнала
			lastindex = comboBox_SyncInLinesNumbers.SelectedIndex;
			items = comboBox_SyncInLinesNumbers.Items;
			items.Clear();

			// The list holds the supported line numbers themselves, but the module is given the
			// position in that list, not the line number.
			foreach (int d in moduleInInterface.CapSupportedSyncLinesNumbers)
				items.Add(d);

			// Same rule as for durations: keep an in-range previous choice and push it to the
			// module, or else adopt SynchronousLineIndex.
			if (!moduleState && lastindex >= 0 && lastindex < items.Count)
				comboBox_SyncInLinesNumbers.SelectedIndex = moduleInInterface.SynchronousLineIndex = lastindex;
			else
				comboBox_SyncInLinesNumbers.SelectedIndex = moduleInInterface.SynchronousLineIndex;
			#endregion

			#region "Указанный включение и инверсия уже установлена в модуле
			if (moduleState)
			{
				checkBox_OutEnable.Checked = moduleInInterface.Enable;
				checkBox_OutInverse.Checked = moduleInInterface.InversePolarity;
			}
			else
			{
				moduleInInterface.InversePolarity = checkBox_OutInverse.Checked;
				// Polarity is set before Enable, in the same order as the input panel.
				moduleInInterface.Enable = checkBox_OutEnable.Checked;
			} 
			#endregion
		}
		protected override void moduleClear()
		{
			moduleInInterface = null;
			base.moduleClear();
		}

		private void checkBox_OutInverse_CheckedChanged(object sender, EventArgs e)
		{
			if (isUser)
				moduleInInterface.InversePolarity = checkBox_OutInverse.Checked;
		}
		private void checkBox_OutEnable_CheckedChanged(object sender, EventArgs e)
		{
			if (isUser)
				moduleInInterface.Enable = checkBox_OutEnable.Checked;
		}
		/// <summary>
		/// The list's position maps straight to ImpulseDurationIndex, since items were added in
		/// CapSupportedImpulseDurations order.
		/// </summary>
		private void comboBox_OutDuration_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isUser)
				moduleInInterface.ImpulseDurationIndex = comboBox_OutDuration.SelectedIndex;
		}
		/// <summary>
		/// The list's position maps straight to SynchronousLineIndex, in
		/// CapSupportedSyncLinesNumbers order.
		/// </summary>
		private void comboBox_SyncInLinesNumbers_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isUser)
				moduleInInterface.SynchronousLineIndex = comboBox_SyncInLinesNumbers.SelectedIndex;
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox_OutDuration = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBox_OutInverse = new System.Windows.Forms.CheckBox();
			this.checkBox_OutEnable = new System.Windows.Forms.CheckBox();
			this.comboBox_SyncInLinesNumbers = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox_OutDuration
			// 
			this.comboBox_OutDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_OutDuration.FormattingEnabled = true;
			this.comboBox_OutDuration.Location = new System.Drawing.Point(133, 46);
			this.comboBox_OutDuration.Name = "comboBox_OutDuration";
			this.comboBox_OutDuration.Size = new System.Drawing.Size(115, 21);
			this.comboBox_OutDuration.TabIndex = 1;
			this.comboBox_OutDuration.SelectedIndexChanged += new System.EventHandler(this.comboBox_OutDuration_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(36, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(91, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Pulse duration, us";
			// 
			// checkBox_OutInverse
			// 
			this.checkBox_OutInverse.AutoSize = true;
			this.checkBox_OutInverse.Location = new System.Drawing.Point(6, 29);
			this.checkBox_OutInverse.Name = "checkBox_OutInverse";
			this.checkBox_OutInverse.Size = new System.Drawing.Size(53, 17);
			this.checkBox_OutInverse.TabIndex = 0;
			this.checkBox_OutInverse.Text = "Invert";
			this.checkBox_OutInverse.UseVisualStyleBackColor = true;
			this.checkBox_OutInverse.CheckedChanged += new System.EventHandler(this.checkBox_OutInverse_CheckedChanged);
			// 
			// checkBox_OutEnable
			// 
			this.checkBox_OutEnable.AutoSize = true;
			this.checkBox_OutEnable.Location = new System.Drawing.Point(6, 6);
			this.checkBox_OutEnable.Name = "checkBox_OutEnable";
			this.checkBox_OutEnable.Size = new System.Drawing.Size(59, 17);
			this.checkBox_OutEnable.TabIndex = 0;
			this.checkBox_OutEnable.Text = "Enable";
			this.checkBox_OutEnable.UseVisualStyleBackColor = true;
			this.checkBox_OutEnable.CheckedChanged += new System.EventHandler(this.checkBox_OutEnable_CheckedChanged);
			// 
			// comboBox_SyncInLinesNumbers
			// 
			this.comboBox_SyncInLinesNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_SyncInLinesNumbers.FormattingEnabled = true;
			this.comboBox_SyncInLinesNumbers.Location = new System.Drawing.Point(133, 73);
			this.comboBox_SyncInLinesNumbers.Name = "comboBox_SyncInLinesNumbers";
			this.comboBox_SyncInLinesNumbers.Size = new System.Drawing.Size(114, 21);
			this.comboBox_SyncInLinesNumbers.TabIndex = 49;
			this.comboBox_SyncInLinesNumbers.SelectedIndexChanged += new System.EventHandler(this.comboBox_SyncInLinesNumbers_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(39, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 13);
			this.label3.TabIndex = 48;
			this.label3.Text = "Input line number";
			// 
			// SynchroOutControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBox_SyncInLinesNumbers);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.checkBox_OutEnable);
			this.Controls.Add(this.comboBox_OutDuration);
			this.Controls.Add(this.checkBox_OutInverse);
			this.Controls.Add(this.label2);
			this.Enabled = false;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SynchroOutControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(254, 98);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Hosts a log view for an IControlPanel module. When a module is set, it enables the Start/Stop
 * button and places the visual the module creates into panel_Visual. Start hands the module two
 * wrapped callbacks. The first appends one numbered log line per ControlPanelData event and
 * forwards the event to the visual. The second turns the button red and passes the error to
 * Helper. moduleClear resets the button, drops the module and disposes the visual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
	public class ControlPanelControl : ModuleBaseControl
	{
		/// <summary>
		/// Assigned by moduleSet and nulled by moduleClear; calling moduleSet again without a clear
		/// in between throws InvalidOperationException.
		/// </summary>
		IControlPanel moduleInterface;

		/// <summary>
		/// Running number shown in the first log column; controlPanelClearLog resets it to 0, so
		/// the next event is numbered 1.
		/// </summary>
		int logLineCounter;

		/// <summary>
		/// Becomes true only after Start returns without DeviceErrorException; the button's text
		/// and colour always change together with it.
		/// </summary>
		bool isStarted;

		ControlPanelVisualBaseControl contorlVisual;

		public ControlPanelControl()
		{
			InitializeComponent();
		}

		public override bool IsResizingAdapted
		{
			get { return true; }
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);

			if (moduleInterface != null)
				throw new InvalidOperationException();

			moduleInterface = (IControlPanel)module;
			// Runs before the visual is created, so here contorlVisual is still null and only the
			// counter and text box are reset.
			controlPanelClearLog();
			button_ControlPanel_StartStop.Enabled = true;

			contorlVisual = moduleInterface.Debug_CreateVisual();
			if (contorlVisual != null)
				contorlVisual.Parent = panel_Visual;
		}

		protected override void moduleClear()
		{
			if (moduleInterface != null)
			{
				// Puts the button back to its Start look, so the next moduleSet begins in the
				// stopped state.
				if (isStarted)
					controlPanelDefault();

				moduleInterface = null;
				button_ControlPanel_StartStop.Enabled = false;

				if (contorlVisual != null)
				{
					// Detached from panel_Visual first, so the panel no longer holds a disposed
					// child.
					contorlVisual.Parent = null;
					contorlVisual.Dispose();
					contorlVisual = null;
				}
			}

			base.moduleClear();
		}

		private void controlPanelClearLog()
		{
			logLineCounter = 0;
			textBox_ControlPanel_Log.Clear();

			if (contorlVisual != null)
				contorlVisual.ControlPanelClear();
		}

		private void button_ControlPanel_Clear_Click(object sender, EventArgs e)
		{
			controlPanelClearLog();
		}

		private void controlPanelDefault()
		{
			button_ControlPanel_StartStop.Text = "Start";
			button_ControlPanel_StartStop.BackColor = SystemColors.Control;
			isStarted = false;
		}

		private void button_ControlPanel_StartStop_Click(object sender, EventArgs e)
		{
			if (isStarted)
			{
				try
				{
					moduleInterface.Stop();
				}
				catch (DeviceErrorException ex)
				{
					Helper.DeviceSyncError_Show(ex, this, "Sync error");
				}
				// Runs whether or not Stop threw, so after a stop attempt the button always reads
				// Start again.
				controlPanelDefault();
			}
			else
			{
				if (checkBox_ClearBeforeStart.Checked)
					controlPanelClearLog();

				try
				{
					moduleInterface.Start(
						ThreadSynchronization.CreateWrapperForSynchronousInvoke2<ControlPanelData>(
						delegate(ControlPanelData args)
						{
							// With counter 7, each line begins with "    7 | " (the number
							// right-aligned in five characters), then ItemId left-padded to 25
							// characters, " | ", and ItemAction.
							logLineCounter++;
							textBox_ControlPanel_Log.AppendText(string.Format(
								"{0,5} | {1,-25} | {2}{3}",
								logLineCounter,
								args.ItemId,
								args.ItemAction,
								Environment.NewLine));

							if (contorlVisual != null)
								contorlVisual.ShowContorlPanelEvent(args);
						}),
						ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>(
						delegate(DeviceErrorInfo args)
						{
							// The red colour stays until Stop resets the button or a later
							// successful Start sets it to Lime.
							button_ControlPanel_StartStop.BackColor = Color.Red;
							Helper.DeviceAsyncError_Handle(args, this, "Control panel async error");
						}));
				}
				catch (DeviceErrorException ex)
				{
					Helper.DeviceSyncError_Show(ex, this, "Sync error");
					// Returning here leaves isStarted false and the button still reading Start, so
					// the next click tries Start again.
					return;
				}

				button_ControlPanel_StartStop.Text = "Stop";
				button_ControlPanel_StartStop.BackColor = Color.Lime;
				isStarted = true;
			}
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_ClearBeforeStart = new System.Windows.Forms.CheckBox();
			this.panel_Visual = new System.Windows.Forms.Panel();
			this.button_ControlPanel_StartStop = new System.Windows.Forms.Button();
			this.textBox_ControlPanel_Log = new System.Windows.Forms.TextBox();
			this.button_ControlPanel_Clear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBox_ClearBeforeStart
			// 
			this.checkBox_ClearBeforeStart.AutoSize = true;
			this.checkBox_ClearBeforeStart.Checked = true;
			this.checkBox_ClearBeforeStart.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_ClearBeforeStart.Location = new System.Drawing.Point(262, 6);
			this.checkBox_ClearBeforeStart.Name = "checkBox_ClearBeforeStart";
			this.checkBox_ClearBeforeStart.Size = new System.Drawing.Size(106, 17);
			this.checkBox_ClearBeforeStart.TabIndex = 5;
			this.checkBox_ClearBeforeStart.Text = "Clear before start";
			this.checkBox_ClearBeforeStart.UseVisualStyleBackColor = true;
			// 
			// panel_Visual
			// 
			this.panel_Visual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.panel_Visual.AutoScroll = true;
			this.panel_Visual.Location = new System.Drawing.Point(397, 32);
			this.panel_Visual.Name = "panel_Visual";
			this.panel_Visual.Size = new System.Drawing.Size(392, 537);
			this.panel_Visual.TabIndex = 4;
			// 
			// button_ControlPanel_StartStop
			// 
			this.button_ControlPanel_StartStop.Enabled = false;
			this.button_ControlPanel_StartStop.Location = new System.Drawing.Point(3, 3);
			this.button_ControlPanel_StartStop.Name = "button_ControlPanel_StartStop";
			this.button_ControlPanel_StartStop.Size = new System.Drawing.Size(123, 23);
			this.button_ControlPanel_StartStop.TabIndex = 1;
			this.button_ControlPanel_StartStop.Text = "Start";
			this.button_ControlPanel_StartStop.UseVisualStyleBackColor = true;
			this.button_ControlPanel_StartStop.Click += new System.EventHandler(this.button_ControlPanel_StartStop_Click);
			// 
			// textBox_ControlPanel_Log
			// 
			this.textBox_ControlPanel_Log.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.textBox_ControlPanel_Log.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.textBox_ControlPanel_Log.Location = new System.Drawing.Point(3, 32);
			this.textBox_ControlPanel_Log.Multiline = true;
			this.textBox_ControlPanel_Log.Name = "textBox_ControlPanel_Log";
			this.textBox_ControlPanel_Log.ReadOnly = true;
			this.textBox_ControlPanel_Log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_ControlPanel_Log.Size = new System.Drawing.Size(388, 534);
			this.textBox_ControlPanel_Log.TabIndex = 3;
			this.textBox_ControlPanel_Log.WordWrap = false;
			// 
			// button_ControlPanel_Clear
			// 
			this.button_ControlPanel_Clear.Location = new System.Drawing.Point(132, 3);
			this.button_ControlPanel_Clear.Name = "button_ControlPanel_Clear";
			this.button_ControlPanel_Clear.Size = new System.Drawing.Size(123, 23);
			this.button_ControlPanel_Clear.TabIndex = 2;
			this.button_ControlPanel_Clear.Text = "Clear";
			this.button_ControlPanel_Clear.UseVisualStyleBackColor = true;
			this.button_ControlPanel_Clear.Click += new System.EventHandler(this.button_ControlPanel_Clear_Click);
			// 
			// ControlPanelControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.checkBox_ClearBeforeStart);
			this.Controls.Add(this.panel_Visual);
			this.Controls.Add(this.button_ControlPanel_StartStop);
			this.Controls.Add(this.textBox_ControlPanel_Log);
			this.Controls.Add(this.button_ControlPanel_Clear);
			this.Name = "ControlPanelControl";
			this.Size = new System.Drawing.Size(789, 569);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Button button_ControlPanel_StartStop;
		private TextBox textBox_ControlPanel_Log;
		private Button button_ControlPanel_Clear;
		private Panel panel_Visual;
		private CheckBox checkBox_ClearBeforeStart;
	}
}

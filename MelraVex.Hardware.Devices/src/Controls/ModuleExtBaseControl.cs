/*
 * A WinForms control that puts a bar on top of the base module panel, with an on/off button, a
 * debug-info link and an optional state-indication checkbox, and leaves panel_Next1 below it for
 * subclass content. moduleSet binds the module through IModuleOnOff and enables the bar. The
 * button turns the module on with an error callback wrapped by ThreadSynchronization and then
 * calls afterModuleOn; before turning it off it calls beforeModuleOff. moduleClear closes the
 * debug window, switches off a module this panel turned on, and drops the interface before the
 * base clear runs.
 */
namespace MelraVex.Hardware.Devices.Controls
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using MelraVex.Hardware.Common;
	using MelraVex.Hardware.Devices.Controls;

	public class ModuleExtBaseControl : ModuleBaseControl
	{
		private IModuleOnOff moduleInterface = null;
		/// <summary>
		/// Set to true only after ModuleOn returns without a sync error. It goes back to false
		/// through moduleDefault, on the off click or in moduleClear.
		/// </summary>
		private bool moduleIsOn = false;
		private DebugInfoForm debugInfoForm = null;
		/// <summary>
		/// Both flags are reset just before their hook runs and checked right after it, to find out
		/// whether an override reached the base method.
		/// </summary>
		private bool moduleOnBaseMethodIsCalled = false;
		private bool moduleOffBaseMethodIsCalled = false;
		private Panel panel_Module;
		private Button button_ModuleOnOff;
		private LinkLabel linkLabel1;
		/// <summary>
		/// Docked to fill the area below the 29-pixel bar; subclasses put their content here.
		/// </summary>
		protected Panel panel_Next1;
		private CheckBox checkBox_StateIndication;
		private System.ComponentModel.IContainer components = null;

		public ModuleExtBaseControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Helper for subclasses: shows a message and returns false while this panel has not
		/// switched the module on.
		/// </summary>
		protected bool checkModuleOn()
		{
			if (moduleIsOn)
				return true;
			else
			{
				MessageBox.Show("You must switch on module!");
				return false;
			}
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);

			// Explicit cast: a module that lacks IModuleOnOff throws InvalidCastException here.
			moduleInterface = (IModuleOnOff)module;

			IStateIndicatorEnabler sie = module as IStateIndicatorEnabler;
			if (sie != null)
			{
				checkBox_StateIndication.Visible = true;
				// When moduleState is true the module's setting fills the checkbox; otherwise the
				// checkbox value is pushed to the module.
				if (moduleState)
					checkBox_StateIndication.Checked = sie.StateIndicationEnable;
				else
					sie.StateIndicationEnable = checkBox_StateIndication.Checked;
			}
			else
				checkBox_StateIndication.Visible = false;

			// The designer creates the bar disabled, so the on/off button is usable only while a
			// module is bound. moduleClear disables it again.
			panel_Module.Enabled = true;
		}

		protected override void moduleClear()
		{
			panel_Module.Enabled = false;
			// Closed before the module is unbound, so the window does not outlive the module it
			// shows.
			if (debugInfoForm != null)
			{
				debugInfoForm.Close();
				debugInfoForm = null;
			}
			// This switches the module off and resets this panel's state and button.
			if (moduleIsOn)
			{
				try
				{
					moduleInterface.ModuleOff();
				}
				catch (DeviceErrorException er)
				{
					Helper.DeviceSyncError_Show(er, this, "Sync error");
				}
				moduleDefault();
			}
			// Set to null after the off call, so a late async callback fails its null check and is
			// dropped.
			moduleInterface = null;
			base.moduleClear();
		}

		/// <summary>
		/// Overrides must call this base method, or the click handler throws after the module is
		/// already on.
		/// </summary>
		protected virtual void afterModuleOn()
		{
			moduleOnBaseMethodIsCalled = true;
		}

		/// <summary>
		/// Runs while the module is still on and moduleInterface is set. moduleClear switches the
		/// module off without calling this hook.
		/// </summary>
		protected virtual void beforeModuleOff()
		{
			moduleOffBaseMethodIsCalled = true;
		}

		/// <summary>
		/// Resets only this panel's state and button; it never calls the module.
		/// </summary>
		private void moduleDefault()
		{
			moduleIsOn = false;
			button_ModuleOnOff.Text = "Turn on";
			button_ModuleOnOff.BackColor = SystemColors.Control;
		}

		private void button_ModuleOnOff_Click(object sender, EventArgs e)
		{
			if (moduleIsOn)
			{
				// The flag detects whether an override of beforeModuleOff called base; if not, the
				// throw leaves the module on.
				moduleOffBaseMethodIsCalled = false;
				beforeModuleOff();
				if (moduleOffBaseMethodIsCalled == false)
					throw new Exception();
				try
				{
					moduleInterface.ModuleOff();
				}
				catch (DeviceErrorException er)
				{
					Helper.DeviceSyncError_Show(er, this, "Sync error");
				}
				// Runs even after a sync error, so the panel always shows the module as off.
				moduleDefault();
			}
			else
			{
				// moduleIsOn belongs to this panel, while ModuleIsOn covers the whole module.
				if (moduleInterface.ModuleIsOn)
				{
					MessageBox.Show("The module is already turned on through another control. To do this, you need to turn off the module in the control in which it was turned on.");
				}
				else
				{
					try
					{
						moduleInterface.ModuleOn(ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>((errInfo) =>
						{
							// Drops errors that arrive after this panel turned the module off or
							// was cleared.
							if ((moduleInterface != null) && (moduleIsOn))
							{
								if (errInfo.Descriptor.IsCritical)
									button_ModuleOnOff.BackColor = Color.Red;
								Helper.DeviceAsyncError_Handle(errInfo, this, moduleInterface.ModuleDescription.Name + " async error");
							}
						}));
					}
					catch (DeviceErrorException er)
					{
						Helper.DeviceSyncError_Show(er, this, "Sync error");
						return;
					}
					// Reached only when ModuleOn did not throw. Errors passed to the callback
					// before this line are dropped, because moduleIsOn is still false.
					moduleIsOn = true;
					button_ModuleOnOff.Text = "Turn off";
					button_ModuleOnOff.BackColor = Color.Lime;
					moduleOnBaseMethodIsCalled = false;
					afterModuleOn();
					// Throwing here leaves the module on and the button showing "Turn off".
					if (moduleOnBaseMethodIsCalled == false)
						throw new Exception();
				}
			}
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (moduleInterface != null)
			{
				// Reuses the open window; a closed one is disposed and gets recreated.
				if ((debugInfoForm == null) || (debugInfoForm.IsDisposed))
				{
					// This cast holds because moduleInterface was assigned from the IModule given
					// to moduleSet.
					debugInfoForm = new DebugInfoForm((IModule)moduleInterface);
					debugInfoForm.Show();
				}
				debugInfoForm.WindowState = FormWindowState.Normal;
				debugInfoForm.Focus();
			}
		}

		private void checkBox_StateIndication_CheckedChanged(object sender, EventArgs e)
		{
			// The cast works because the checkbox is visible only when moduleSet found
			// IStateIndicatorEnabler. Changes are forwarded only while isUser is true.
			if (isUser)
				((IStateIndicatorEnabler)moduleInterface).StateIndicationEnable = checkBox_StateIndication.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The control itself also starts with Enabled = false.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel_Module = new System.Windows.Forms.Panel();
			this.checkBox_StateIndication = new System.Windows.Forms.CheckBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.button_ModuleOnOff = new System.Windows.Forms.Button();
			this.panel_Next1 = new System.Windows.Forms.Panel();
			this.panel_Module.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Module
			// 
			this.panel_Module.Controls.Add(this.checkBox_StateIndication);
			this.panel_Module.Controls.Add(this.linkLabel1);
			this.panel_Module.Controls.Add(this.button_ModuleOnOff);
			this.panel_Module.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Module.Enabled = false;
			this.panel_Module.Location = new System.Drawing.Point(0, 0);
			this.panel_Module.Margin = new System.Windows.Forms.Padding(0);
			this.panel_Module.Name = "panel_Module";
			this.panel_Module.Size = new System.Drawing.Size(150, 29);
			this.panel_Module.TabIndex = 1;
			// 
			// checkBox_StateIndication
			// 
			this.checkBox_StateIndication.AutoSize = true;
			this.checkBox_StateIndication.Location = new System.Drawing.Point(473, 7);
			this.checkBox_StateIndication.Name = "checkBox_StateIndication";
			this.checkBox_StateIndication.Size = new System.Drawing.Size(99, 17);
			this.checkBox_StateIndication.TabIndex = 31;
			this.checkBox_StateIndication.Text = "State indication";
			this.checkBox_StateIndication.UseVisualStyleBackColor = true;
			this.checkBox_StateIndication.CheckedChanged += new System.EventHandler(this.checkBox_StateIndication_CheckedChanged);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(374, 8);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(93, 13);
			this.linkLabel1.TabIndex = 30;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Debug information";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// button_ModuleOnOff
			// 
			this.button_ModuleOnOff.Location = new System.Drawing.Point(3, 3);
			this.button_ModuleOnOff.Name = "button_ModuleOnOff";
			this.button_ModuleOnOff.Size = new System.Drawing.Size(105, 23);
			this.button_ModuleOnOff.TabIndex = 27;
			this.button_ModuleOnOff.Text = "Turn on";
			this.button_ModuleOnOff.Click += new System.EventHandler(this.button_ModuleOnOff_Click);
			// 
			// panel_Next1
			// 
			this.panel_Next1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel_Next1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Next1.Location = new System.Drawing.Point(0, 29);
			this.panel_Next1.Margin = new System.Windows.Forms.Padding(0);
			this.panel_Next1.Name = "panel_Next1";
			this.panel_Next1.Size = new System.Drawing.Size(150, 121);
			this.panel_Next1.TabIndex = 3;
			// 
			// ModuleExtBaseControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.panel_Next1);
			this.Controls.Add(this.panel_Module);
			this.Enabled = false;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ModuleExtBaseControl";
			this.panel_Module.ResumeLayout(false);
			this.panel_Module.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}

/*
 * Adds an On/Off button in panel_Top that switches an IModuleOnOff module and enables panel_Fill
 * only while the module is on. Subclasses hook AfterSuccessfulModuleOn and AfterModuleOff and must
 * call the base implementation. The click handler clears isBaseMethodInvoked before each hook and
 * throws if the flag is still false afterwards. Clearing the module while it is on switches it off
 * and resets the UI without calling AfterModuleOff.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
	public class ModuleOnOff_Control : ModuleBaseExt_Control
	{
		IModuleOnOff module;

		bool isModuleOn;
		private Button button_ModuleOnOff;

		bool isBaseMethodInvoked;

		private IContainer components = null;

		public ModuleOnOff_Control()
		{
			InitializeComponent();
		}

		protected override void moduleSet(IModule value, bool moduleState)
		{
			base.moduleSet(value, moduleState);

			module = (IModuleOnOff)value;
		}

		protected override void moduleClear()
		{
			// This switches the module off and resets the button and panel.
			if (isModuleOn)
			{
				try
				{
					module.ModuleOff();
				}
				catch (DeviceErrorException ex)
				{
					Helper.DeviceSyncError_Show(ex, this, "Sync error");
				}

				moduleDefault();
			}

			module = null;

			base.moduleClear();
		}

		private void button_ModuleOnOff_Click(object sender, EventArgs e)
		{
			if (isModuleOn)
			{
				try
				{
					module.ModuleOff();
				}
				catch (DeviceErrorException ex)
				{
					Helper.DeviceSyncError_Show(ex, this, "Sync error");
				}

				// Runs even if ModuleOff threw, so the button shows On again and panel_Fill is
				// disabled.
				moduleDefault();

				isBaseMethodInvoked = false;

				AfterModuleOff();

				if (!isBaseMethodInvoked)
					throw new Exception();
			}
			else
			{
				// If ModuleIsOn is true while this control's isModuleOn is false, the module was
				// switched on elsewhere, so this control refuses rather than taking it over.
				if (module.ModuleIsOn)
				{
					MessageBox.Show(@"The module is already turned on through another control. To do this, you need to turn off the module in the control in which it was turned on");
					return;
				}

				try
				{
					module.ModuleOn(ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>(
						delegate(DeviceErrorInfo errInfo)
						{
							// Only critical errors turn the button red; every error, critical or
							// not, goes to Helper with the module name in the caption.
							if (errInfo.Descriptor.IsCritical)
								button_ModuleOnOff.BackColor = Color.Red;
							Helper.DeviceAsyncError_Handle(errInfo, this, module.ModuleDescription.Name + " async error");
						}));
				}
				catch (DeviceErrorException ex)
				{
					Helper.DeviceSyncError_Show(ex, this, "Sync error");
					return;
				}

				// Reached only when ModuleOn returned normally; a sync error returns above and
				// leaves the button and panel unchanged.
				isModuleOn = true;
				button_ModuleOnOff.Text = "Off";
				button_ModuleOnOff.BackColor = Color.Lime;
				panel_Fill.Enabled = true;

				isBaseMethodInvoked = false;

				AfterSuccessfulModuleOn();

				if (!isBaseMethodInvoked)
					throw new Exception();
			}
		}

		private void moduleDefault()
		{
			isModuleOn = false;
			button_ModuleOnOff.Text = "On";
			button_ModuleOnOff.BackColor = SystemColors.Control;
			panel_Fill.Enabled = false;
		}

		protected virtual void AfterSuccessfulModuleOn()
		{
			isBaseMethodInvoked = true;
		}

		protected virtual void AfterModuleOff()
		{
			isBaseMethodInvoked = true;
		}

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
			this.button_ModuleOnOff = new System.Windows.Forms.Button();
			this.panel_Top.SuspendLayout();
			this.panel_Module.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Fill
			// 
			this.panel_Fill.Enabled = false;
			this.panel_Fill.Location = new System.Drawing.Point(0, 29);
			this.panel_Fill.Size = new System.Drawing.Size(640, 451);
			// 
			// panel_Top
			// 
			this.panel_Top.Controls.Add(this.button_ModuleOnOff);
			this.panel_Top.Size = new System.Drawing.Size(640, 29);
			// 
			// button_ModuleOnOff
			// 
			this.button_ModuleOnOff.Location = new System.Drawing.Point(3, 3);
			this.button_ModuleOnOff.Name = "button_ModuleOnOff";
			this.button_ModuleOnOff.Size = new System.Drawing.Size(104, 23);
			this.button_ModuleOnOff.TabIndex = 0;
			this.button_ModuleOnOff.Text = "On";
			this.button_ModuleOnOff.UseVisualStyleBackColor = false;
			this.button_ModuleOnOff.Click += new System.EventHandler(this.button_ModuleOnOff_Click);
			// 
			// ModuleOnOff_Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ModuleOnOff_Control";
			this.panel_Top.ResumeLayout(false);
			this.panel_Module.ResumeLayout(false);
			this.panel_Module.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Two layers of module host controls. ModuleBase2Control docks a panel_Module that is enabled only
 * while a module is set. ModuleBaseExt_Control splits that panel into an auto-sized panel_Top
 * strip and a scrolling panel_Fill below it, for subclasses to fill with their own controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	public class ModuleBaseExt_Control : ModuleBase2Control
	{
		protected Panel panel_Fill, panel_Top;

		private System.ComponentModel.IContainer components = null;

		public ModuleBaseExt_Control()
		{
			InitializeComponent();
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
			this.panel_Top = new System.Windows.Forms.Panel();
			this.panel_Fill = new System.Windows.Forms.Panel();
			this.panel_Module.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Module
			// 
			this.panel_Module.Controls.Add(this.panel_Fill);
			this.panel_Module.Controls.Add(this.panel_Top);
			// 
			// panel_Top
			// 
			this.panel_Top.AutoSize = true;
			this.panel_Top.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Top.Location = new System.Drawing.Point(0, 0);
			this.panel_Top.Name = "panel_Top";
			this.panel_Top.Size = new System.Drawing.Size(640, 0);
			this.panel_Top.TabIndex = 0;
			// 
			// panel_Fill
			// 
			this.panel_Fill.AutoScroll = true;
			this.panel_Fill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Fill.Location = new System.Drawing.Point(0, 0);
			this.panel_Fill.Name = "panel_Fill";
			this.panel_Fill.Size = new System.Drawing.Size(640, 480);
			this.panel_Fill.TabIndex = 1;
			// 
			// ModuleBaseExt_Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ModuleBaseExt_Control";
			this.panel_Module.ResumeLayout(false);
			this.panel_Module.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}

	public class ModuleBase2Control : ModuleBaseControl
	{
		protected Panel panel_Module;

		private System.ComponentModel.IContainer components = null;

		public ModuleBase2Control()
		{
			InitializeComponent();
		}

		protected override void moduleSet(IModule value, bool moduleState)
		{
			base.moduleSet(value, moduleState);

			// Enabled only after the base has accepted the module, and disabled in moduleClear
			// before the base clears it, so child controls cannot be used while no module is held.
			panel_Module.Enabled = true;
		}

		protected override void moduleClear()
		{
			panel_Module.Enabled = false;

			base.moduleClear();
		}

		public override bool IsResizingAdapted
		{
			get { return true; }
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
			this.panel_Module = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel_Module
			// 
			this.panel_Module.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Module.Enabled = false;
			this.panel_Module.Location = new System.Drawing.Point(0, 0);
			this.panel_Module.Name = "panel_Module";
			this.panel_Module.Size = new System.Drawing.Size(640, 480);
			this.panel_Module.TabIndex = 0;
			// 
			// ModuleBase_Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel_Module);
			this.Name = "ModuleBase_Control";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);

		}

		#endregion
	}

}

/*
 * Module control whose designer setup switches AutoSize off, so it keeps its assigned size rather
 * than resizing to fit its contents.
 */
namespace MelraVex.Hardware.Devices.Controls
{
	public class ModuleNoAutoSizeControl : ModuleExtBaseControl
	{
		private System.ComponentModel.IContainer components = null;

		public ModuleNoAutoSizeControl()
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

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AutoScaleDimensions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			// 
			// AutoSize
			// 
			this.AutoSize = false;
			this.Name = "ModuleNoAutoSizeControl";
			this.ResumeLayout(false);

		}
	}
}

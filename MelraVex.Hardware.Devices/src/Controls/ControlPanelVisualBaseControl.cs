using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Base class for an optional visualizer supplied by a control panel module.
	/// ControlPanelControl forwards every event and every log clear to it. The default methods do
	/// nothing.
	/// </summary>
	public class ControlPanelVisualBaseControl : UserControl
	{
		public ControlPanelVisualBaseControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Called for each control panel event, after its log line has been appended.
		/// </summary>
		public virtual void ShowContorlPanelEvent(ControlPanelData args)
		{
		}

		public virtual void ControlPanelClear()
		{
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}

/*
 * Adds an amplifier panel to the module on/off control and passes module changes and power
 * notifications on to it. Setting up and switching on run the base step first and then the panel.
 * Clearing and switching off notify the panel first and then the base.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls {
	/// <summary>
	/// ModuleOnOff_Control with amplifier control.
	/// </summary>
	/// <remarks>
	/// Создан с целью уменьшения накапливания дубликата контрола с кодом.
	/// </remarks>
	internal class AmplifierModuleOnOff_Control : ModuleOnOff_Control {

		private Amplifier_Base_Control amplifierBaseControl1;
		private IContainer components = null;

		public AmplifierModuleOnOff_Control() {
			InitializeComponent();
		}

		protected override void moduleSet( IModule module, bool moduleState ) {
			base.moduleSet( module, moduleState );
			// The cast throws InvalidCastException if the module does not implement
			// IAmplifierBase1.
			amplifierBaseControl1.AmplifierIfc_Set( (IAmplifierBase1)module );
		}

		protected override void moduleClear() {
			amplifierBaseControl1.AmplifierIfc_Clear();
			base.moduleClear();
		}

		protected override void AfterSuccessfulModuleOn() {
			base.AfterSuccessfulModuleOn();
			amplifierBaseControl1.AfterSuccessfulModuleOn();
		}

		protected override void AfterModuleOff() {
			amplifierBaseControl1.AfterModuleOff();
			base.AfterModuleOff();
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Docks the amplifier panel so it fills panel_Fill, with layout suspended while it is
		/// added.
		/// </summary>
		private void InitializeComponent() {
			this.amplifierBaseControl1 = new MelraVex.Hardware.Devices.Controls.Amplifier_Base_Control();
			this.panel_Fill.SuspendLayout();
			this.panel_Module.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Fill
			// 
			this.panel_Fill.Controls.Add( this.amplifierBaseControl1 );
			this.amplifierBaseControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.amplifierBaseControl1.Location = new System.Drawing.Point( 0, 0 );
			this.amplifierBaseControl1.Name = "amplifierBaseControl1";
			this.amplifierBaseControl1.Size = new System.Drawing.Size( 640, 451 );
			this.amplifierBaseControl1.TabIndex = 0;
			// 
			// Amplifier_Control
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Amplifier_Control";
			this.panel_Fill.ResumeLayout( false );
			this.panel_Module.ResumeLayout( false );
			this.panel_Module.PerformLayout();
			this.ResumeLayout( false );
		}
		#endregion

	}	// end of AmplifierModuleOnOff_Control class
}

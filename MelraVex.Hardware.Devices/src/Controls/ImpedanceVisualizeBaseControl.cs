/*
 * Base user control for impedance views: each configuration and display hook is a virtual no-op,
 * so a derived control overrides only the hooks it supports and callers can invoke the rest
 * without checks.
 */
namespace MelraVex.Hardware.Devices.Controls
{
	using System.Windows.Forms;
	using MelraVex.Hardware.Common;
	using System.Numerics;

	public class ImpedanceVisualizeBaseControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public ImpedanceVisualizeBaseControl()
		{
			InitializeComponent();
		}

		public virtual void ImpedanceCfgChangeSetEnableState(bool enabled)
		{
		}

		public virtual void ImpedanceCfgGet(IAmplifierImpedanceCfg cfg)
		{
		}

		public virtual void ImpedanceCfgSet(IAmplifierImpedanceCfg cfg)
		{
		}

		public virtual void ImpedanceCfgApply(IAmplifierImpedanceCfg cfg)
		{
		}

		public void ImpedanceDisplay(AmplifierImpedanceData data)
		{
			// The static type of Data selects which array overload runs, so a derived control
			// overriding that overload also receives data passed in wrapped form.
			ImpedanceDisplay(data.Data);
		}

		public virtual void ImpedanceDisplay(float?[] data)
		{
		}

		public virtual void ImpedanceDisplay(Complex?[] data)
		{
		}

		public virtual void ImpedanceClear()
		{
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}

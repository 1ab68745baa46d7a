/*
 * A module panel for a USB frame-number pulser. When a module is attached, it lists the module's
 * output line, SOF-to-pulse delay and event index. The Pulse button then fires a pulse at the
 * frame number chosen in the spinner. The designer starts the control disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
    public partial class UsbFrameNumberPulserControl : ModuleBaseControl
    {
        IUsbFrameNumberPulser moduleInInterface = null;

        public override bool IsGroupOther { get { return true; } }

        public UsbFrameNumberPulserControl()
        {
            InitializeComponent();
        }

        protected override void moduleSet(IModule module, bool moduleState)
        {
            base.moduleSet(module, moduleState);

            // Throws InvalidCastException if the attached module does not implement
            // IUsbFrameNumberPulser.
            moduleInInterface = (IUsbFrameNumberPulser)module;
            // The delay is multiplied by 1E6 for the microsecond display, so 0.0000125 is shown as
            // "12.500 us".
            label_Capbilities.Text = string.Format("Output line is {0}. Delay is {1:F3} us. Event index is {2}.",
                moduleInInterface.CapSyncOutLineNumber, moduleInInterface.CapSofToPulseDelay * 1E6, moduleInInterface.CapEventIndex);
        }
        protected override void moduleClear()
        {
            moduleInInterface = null;
            base.moduleClear();
        }

        private void button_Pulse_Click(object sender, EventArgs e)
        {
            bool isCompleted;
            try
            {
                // The spinner allows only whole numbers from 0 to 2047, so the cast to int loses
                // nothing.
                moduleInInterface.Pulse((int)numericUpDown_FrameNumber.Value, out isCompleted);
            }
            catch (DeviceErrorException X)
            {
                Helper.DeviceSyncError_Show(X, this);
                return;
            }
            label_PreviousNotCompleted.BackColor = isCompleted ? Color.Orange : BackColor;
        }
    }
}

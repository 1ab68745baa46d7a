/*
 * A dialog that shows an update target's description and version, asks the device for its current
 * firmware state, and flashes it. Each outcome is shown through the state label's text and color.
 * F must be called first to supply the IUpdateDevice, because both button handlers use it without
 * a null check. Only DeviceErrorException is caught, and each failure is reported through
 * Helper.DeviceSyncError_Show with this form as owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
    public partial class UpdateUsbMcuForm : Form
    {
        private IUpdateDevice UpdateIfc = null;

        public UpdateUsbMcuForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the device for later button clicks and fills the description and actual-version
        /// labels from it once.
        /// </summary>
        public void F(IUpdateDevice arg)
        {
            UpdateIfc = arg;

            label_Description.Text = arg.Description;
            label_ActualVersion.Text = arg.ActualVersion;
        }

        private void button_GetState_Click(object sender, EventArgs e)
        {
            Update.State t;
            try
            {
                t = UpdateIfc.GetCurrentState();
                // A null state means the device could not report its version, shown in orange.
                // Otherwise yellow means an update is needed and lime means the firmware is
                // current, with the device's version appended in parentheses.
                if (t == null)
                {
                    label_CurrentState.Text = "It is impossible to determine";
                    label_CurrentState.BackColor = Color.Orange;
                }
                else
                {
                    label_CurrentState.Text = (t.IsNeedUpdate ? "Need update" : "Actual") + " (" + t.CurrentVersion + ")";
                    label_CurrentState.BackColor = (t.IsNeedUpdate ? Color.Yellow : Color.Lime);
                }
            }
            catch (DeviceErrorException X)
            {
                label_CurrentState.Text = "Malfunction during getting state";
                label_CurrentState.BackColor = Color.Red;
                Helper.DeviceSyncError_Show(X, this);
                return;
            }
        }

        private void button_Update_Click(object sender, EventArgs e)
        {
            // Repainting right away makes the orange background visible before Flash runs on the
            // UI thread.
            this.BackColor = Color.Orange;
            this.Refresh();
            try
            {
                // The progress and message callbacks are empty, so nothing changes on screen while
                // flashing runs.
                UpdateIfc.Flash(
                    (int arg) => { },
                    (string msg) => { }
                    );
                label_CurrentState.Text = "Updated";
                label_CurrentState.BackColor = Color.Lime;
                this.BackColor = SystemColors.Control;

                MessageBox.Show("Programming has been successfully completed./Программирование успешно завершено.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (DeviceErrorException X)
            {
                // The background is restored on failure as well, so the form does not stay orange.
                this.BackColor = SystemColors.Control;
                label_CurrentState.Text = "Malfunction during updating";
                label_CurrentState.BackColor = Color.Red;
                Helper.DeviceSyncError_Show(X, this);
                return;
            }
        }

        private void UpdateUsbMcuForm_Load(object sender, EventArgs e)
        {

        }
    }
}

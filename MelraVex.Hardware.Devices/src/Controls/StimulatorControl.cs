/*
 * Binds a stimulator module to the child controls built in InitializeComponent. moduleSet reads
 * the module's capabilities to set ranges, steps and visibility, then copies each setting either
 * from the device into the controls or from the controls into the device, depending on
 * moduleState. The event handlers write user edits back to the device only while the inherited
 * isUser flag is true. The controls show milliseconds and the device takes seconds, so values are
 * multiplied by 1000 going in and by 0.001 or divided by 1000 coming out. The isStimulation setter
 * locks the start controls while stimulation runs and notifies subclasses through OnStimChanged.
 */
#region

using System;
using System.Windows.Forms;
using MelraVex.Hardware.Common;

#endregion

namespace MelraVex.Hardware.Devices.Controls
{
    public partial class StimulatorControl : ModuleExtBaseControl
    {
        public StimulatorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned in moduleSet and set to null in moduleClear; handlers cast it to the optional
        /// side and impulse interfaces.
        /// </summary>
        private IStimulator stimulatorInterface;

        /// <summary>
        /// When moduleState is true the device's values are loaded into the controls; when false
        /// the controls' current values are written to the device.
        /// </summary>
        protected override void moduleSet(IModule module, bool moduleState)
        {
            base.moduleSet(module, moduleState);
            // A direct cast, so a module that is not an IStimulator throws InvalidCastException
            // here.
            stimulatorInterface = (IStimulator) module;
            StimulatorCapabilities capabilities = stimulatorInterface.Capabilities;

            numericUpDown_StimulsCount.Maximum = capabilities.StimulsCountMax;

            // Capabilities are in seconds; for example a 0.005 s minimum period becomes a 5 ms
            // minimum.
            numericUpDownRich_Period.Minimum = (decimal) (capabilities.StimulationPeriodMin*1000);
            numericUpDownRich_Period.Maximum = (decimal) (capabilities.StimulationPeriodMax*1000);
            numericUpDownRich_Period.FixedStep = (decimal) (capabilities.StimulationPeriodStep*1000);
            // Formats in a 15-character right-aligned field with three decimals, so 0.5 shows as
            // "0.500" padded on the left.
            label_PeriodMin.Text = string.Format("{0,15:N3}", capabilities.StimulationPeriodMin*1000);
            label_PeriodMax.Text = string.Format("{0,15:N3}", capabilities.StimulationPeriodMax*1000);

            label_StimuleIndex.Text = "Stimule event index is " + capabilities.StimuleIndex;

            radioButton_Quantity.Enabled = capabilities.SupportQuantityStimulation;
            radioButton_Endless.Enabled = capabilities.SupportEndlessStimulation;
            // Endless mode is preselected whenever it is supported; otherwise quantity mode is
            // checked, even if that button is disabled.
            radioButton_Quantity.Checked = !capabilities.SupportEndlessStimulation;
            radioButton_Endless.Checked = capabilities.SupportEndlessStimulation;


            // Синхро:

            // Синхро линия выхода
            if (capabilities.SyncOutLineNumber < 0) label_SyncOutLineNumber.Visible = false;
            else
            {
                // A negative SyncOutLineNumber hides this label.
                label_SyncOutLineNumber.Visible = true;
                label_SyncOutLineNumber.Text = string.Format("Output sync line is {0}",
                    capabilities.SyncOutLineNumber);
            }

            // Синхро линии входа
            if (capabilities.SupportedSyncInLinesNumbers != null)
            {
                // The range is applied before the value is loaded or read, so the delay is checked
                // against this module's limits.
                numericUpDownRich_SynchroDelay.Minimum = (decimal) (capabilities.SynchronousDelayMin*1000);
                numericUpDownRich_SynchroDelay.Maximum = (decimal) (capabilities.SynchronousDelayMax*1000);
                if (moduleState) numericUpDownRich_SynchroDelay.Value = (decimal) (stimulatorInterface.SynchronousDelay*1000);
                else stimulatorInterface.SynchronousDelay = (double)numericUpDownRich_SynchroDelay.Value/1000;
                numericUpDownRich_SynchroDelay.FixedStep = (decimal) (capabilities.SynchronousDelayStep*1000);
                numericUpDownRich_SynchroDelay.Enabled = true;
                label2.Enabled = true;
                label3.Enabled = true;
                comboBox_SyncInLinesNumbers.Enabled = true;
                checkBox_Sync.Enabled = true;
                // The selection is saved first because clearing Items resets SelectedIndex to -1.
                int selInd = comboBox_SyncInLinesNumbers.SelectedIndex;
                comboBox_SyncInLinesNumbers.Items.Clear();
                foreach (int item in capabilities.SupportedSyncInLinesNumbers)
                    comboBox_SyncInLinesNumbers.Items.Add(item);
                // When pushing to the device, a previous selection that still fits the new list is
                // kept and written to the device in the same chained assignment; otherwise the
                // device's SynchronousLineIndex is shown, and an index outside the list makes
                // SelectedIndex throw ArgumentOutOfRangeException.
                if (!moduleState && selInd >= 0 && selInd < comboBox_SyncInLinesNumbers.Items.Count)
                    comboBox_SyncInLinesNumbers.SelectedIndex = stimulatorInterface.SynchronousLineIndex = selInd;
                else
                    comboBox_SyncInLinesNumbers.SelectedIndex = stimulatorInterface.SynchronousLineIndex;
            }
            else
            {
                // Without input sync lines slave mode is also unchecked, so StimulationStart then
                // receives false for it.
                numericUpDownRich_SynchroDelay.Enabled = false;
                label2.Enabled = false;
                label3.Enabled = false;
                comboBox_SyncInLinesNumbers.Enabled = false;
                checkBox_Sync.Enabled = false;
                checkBox_Sync.Checked = false;
            }


            // Параметры стимуляции
            if (moduleState)
            {
                numericUpDownRich_Period.Value = (decimal) (stimulatorInterface.StimulationPeriod*1000);
                checkBox_Group.Checked = stimulatorInterface.Group;
            }
            else
            {
                stimulatorInterface.StimulationPeriod = (double)numericUpDownRich_Period.Value/1000;
                stimulatorInterface.Group = checkBox_Group.Checked;
            }
            // Runs after period and group are synced so the limit indicators match the new
            // settings.
            refrashLimiting();

            // Выбор стороны
            var sideSelectableStimulator = stimulatorInterface as ISideSelectableStimulator;
            // The side selector is shown only for modules that implement
            // ISideSelectableStimulator.
            if (sideSelectableStimulator != null)
            {
                sideSelectControl.Visible = true;
                if (moduleState) sideSelectControl.Side = sideSelectableStimulator.StimulationSide;
                else sideSelectableStimulator.StimulationSide = sideSelectControl.Side;
            }
            else
                sideSelectControl.Visible = false;

            // Длительность стимульного импульса
            var impulseStimulator = stimulatorInterface as IImpulseStimulator;
            if (impulseStimulator != null)
            {
                ImpulseStimulatorStateCapabilities impulseStimulatorStateCapabilities = impulseStimulator.Capabilities;
                numericUpDownRich_Duration.Minimum =
                    (decimal) (impulseStimulatorStateCapabilities.ImpulseDurationMin*1000);
                numericUpDownRich_Duration.Maximum =
                    (decimal) (impulseStimulatorStateCapabilities.ImpulseDurationMax*1000);

                if (moduleState)
                    numericUpDownRich_Duration.Value = (decimal) (impulseStimulator.ImpulseDuration*1000);
                else
                    impulseStimulator.ImpulseDuration = (double)numericUpDownRich_Duration.Value/1000;
                // Step is the range split into LevelsCount - 1 intervals, in ms: min 0.0001 s, max
                // 0.0011 s and 11 levels give 0.0001 s, i.e. 0.1 ms. With one level the double
                // division gives infinity or NaN and the decimal cast throws OverflowException.
                double step = (impulseStimulatorStateCapabilities.ImpulseDurationMax -
                               impulseStimulatorStateCapabilities.ImpulseDurationMin)/
                              (impulseStimulatorStateCapabilities.ImpulseDurationLevelsCount - 1)*1000;
                numericUpDownRich_Duration.FixedStep = (decimal) step;
                numericUpDownRich_Duration.Visible = true;
                label4.Visible = true;
            }
            else
            {
                numericUpDownRich_Duration.Visible = false;
                label4.Visible = false;
            }






            // Attaching to a device that is already stimulating disables Start and the mode panel
            // at once.
            isStimulation = stimulatorInterface.StimulationIsRun;
        }


        protected override void moduleClear()
        {
            // The lock state is reset before the interface reference is dropped.
            isStimulation = false;
            stimulatorInterface = null;
            base.moduleClear();
        }





        /// <summary>
        /// RemoveAll clears old tooltips first; each non-null ParamLimit or PowerLimit string
        /// becomes that label's tooltip and turns it red, while null leaves it transparent. Needs
        /// stimulatorInterface to be non-null.
        /// </summary>
        protected void refrashLimiting()
        {
            toolTip1.RemoveAll();
            if (stimulatorInterface.ParamLimit!=null)
                toolTip1.SetToolTip(label_ParamLimit, stimulatorInterface.ParamLimit);
            if (stimulatorInterface.PowerLimit!=null)
                toolTip1.SetToolTip(label_PowerLimit, stimulatorInterface.PowerLimit);
            label_ParamLimit.BackColor = stimulatorInterface.ParamLimit != null ? System.Drawing.Color.Red : System.Drawing.Color.Transparent;
            label_PowerLimit.BackColor = stimulatorInterface.PowerLimit != null ? System.Drawing.Color.Red : System.Drawing.Color.Transparent;
        }


        protected override void beforeModuleOff()
        {
            // Clears the running state before the base class turns the module off.
            isStimulation = false;
            base.beforeModuleOff();
        }


        // Управление доступностью элементов управления, в зависимости от состояния стимуляции
        bool isStimulation
        {
            // Write-only; true paints the label orange and disables Start and panel_Stim (mode,
            // count, slave mode) but leaves Stop enabled.
            set
            {
                label_IsStimulation.BackColor = value ? System.Drawing.Color.Orange : System.Drawing.SystemColors.Control;
                panel_Stim.Enabled= !value;
                button_StimulationBegin.Enabled = !value;
                OnStimChanged(value);
            }
        }


        /// <summary>
        /// Событие: Изменилось состояние стимуляции
        /// </summary>
        protected virtual void OnStimChanged(bool stimState)
        {
        }


        #region Обработка событий элементов управления


        private void button_StimulationBegin_Click(object sender, EventArgs e)
        {
            // Does nothing unless checkModuleOn reports the module is on.
            if (!checkModuleOn()) return;
            try
            {
                if (radioButton_Endless.Checked)
                    stimulatorInterface.StimulationStart(checkBox_Sync.Checked);
                else
                    stimulatorInterface.StimulationStart(
                        (int)numericUpDown_StimulsCount.Value, checkBox_Sync.Checked);
                // Reached only when StimulationStart did not throw; a DeviceErrorException is
                // shown and leaves the controls unlocked, while other exception types propagate.
                isStimulation = true;
            }
            catch (DeviceErrorException ex)
            {
            	Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
        }

        private void button_StimulationEnd_Click(object sender, EventArgs e)
        {
            try
            {
                stimulatorInterface.StimulationStop();
            }
            catch (DeviceErrorException ex)
            {
				Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
            // Runs even after a failed stop, so the controls are unlocked either way.
            isStimulation = false;
        }



        private void checkBox_Group_CheckedChanged(object sender, EventArgs e)
        {
            // The isUser guard keeps assignments made in moduleSet from being sent back to the
            // device.
            if (isUser)
                stimulatorInterface.Group = checkBox_Group.Checked;
        }


        private void numericUpDown_StimulsCount_Enter(object sender, EventArgs e)
        {
            // Entering the count box switches to quantity mode so the typed count is used by
            // Start.
            if (isUser) radioButton_Quantity.Checked = true;
        }


        private void numericUpDownRich_Period_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // Converts ms to seconds, e.g. 20 ms becomes 0.02 s, then refreshes the limit
                // indicators.
                stimulatorInterface.StimulationPeriod = (double)numericUpDownRich_Period.Value * 0.001;
                refrashLimiting();
            }
        }

        private void numericUpDownRich_SynchroDelay_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
                stimulatorInterface.SynchronousDelay =
                    (double)numericUpDownRich_SynchroDelay.Value * 0.001;
        }

        private void comboBox_SyncInLinesNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sends the position in the list, not the line number shown in it.
            if (isUser)
                stimulatorInterface.SynchronousLineIndex = comboBox_SyncInLinesNumbers.SelectedIndex;
        }


        private void sideSelectControl1_SideChanged(object sender, EventArgs e)
        {
            // The side control is visible only for ISideSelectableStimulator modules; for any
            // other module this direct cast throws InvalidCastException.
            if (isUser)
                ((ISideSelectableStimulator) stimulatorInterface).StimulationSide =
                    sideSelectControl.Side;
        }


        private void numericUpDownRich_Duration_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                ((IImpulseStimulator) stimulatorInterface).ImpulseDuration =
                    (double)numericUpDownRich_Duration.Value*0.001;
                // The new duration is sent first so the limit indicators reflect it.
                refrashLimiting();
            }
        }


        #endregion
    }
}

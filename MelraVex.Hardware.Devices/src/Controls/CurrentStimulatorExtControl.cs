/*
 * Extends the base current stimulator panel with extended stimulator settings: an additional pulse
 * (interval, duration, current, output, polarity), a train (pulse count and interval), a mode
 * selector, and a log of stimulus current events. moduleSet casts the module to
 * ICurrentStimulatorExt and sizes each numeric control's range from the capability structures.
 * Depending on moduleState, it then either copies the module's values into the controls or pushes
 * the controls' values into the module, and subscribes to CurrentStimulExtEvent. The value
 * handlers write each change to the module only when isUser is true, then call refrashLimiting.
 * The module holds times in seconds; the controls show milliseconds.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MelraVex.Hardware.Devices.Controls
{
    /// <summary>
    /// UI модуля расширенного биполярного токового стимулятора
    /// </summary>
    partial class CurrentStimulatorExtControl : CurrentStimulatorControl
    {
        /// <summary>
        /// Интерфейс токового стимулятора связанного модуля
        /// </summary>
        private ICurrentStimulatorExt stimulatorInterface;

        /// <summary>
        /// Счётчик эвентов о новом токе (для логирования)
        /// </summary>
        private int impulseCurrentEventCounter;

        /// <summary>
        /// Read on the thread that raises CurrentStimulExtEvent; when false, incoming events are
        /// dropped rather than queued.
        /// </summary>
        private bool curLogEnable = false;

        /// <summary>
        /// Конструктор
        /// </summary>
        public CurrentStimulatorExtControl()
        {
            // Creates the controls and wires their handlers; the fields below are used only after
            // this has run.
            InitializeComponent();

            // Selects "ordinary" so the mode list never has index -1 when moduleSet later casts
            // SelectedIndex to CurrentStimulatorExtModeEnum.
            comboBox_Mode.SelectedIndex = 0;
        }

        protected override void moduleClear()
        {
            // Unsubscribing has to come before the reference is cleared, because the -= needs the
            // live interface.
            stimulatorInterface.CurrentStimulExtEvent -= value_DoublePulsedCurrentStimulEvent;
            stimulatorInterface = null;

            base.moduleClear();
        }

        protected override void moduleSet(IModule module, bool moduleState)
        {
            // The base call runs first, so base state is in place before the extended settings are
            // applied.
            base.moduleSet(module, moduleState);

            // Throws InvalidCastException if the module does not implement ICurrentStimulatorExt;
            // the same module is also cast to IImpulseStimulator and ICurrentStimulator below.
            stimulatorInterface = (ICurrentStimulatorExt)module;

            ImpulseStimulatorStateCapabilities impulseStimulatorStateCapabilities =
                ((IImpulseStimulator)module).Capabilities;
            CurrentStimulatorStateCapabilities currentStimulateStateCapabilities =
                ((ICurrentStimulator)module).Capabilities;
            CurrentStimulatorStateExtCapabilities currentStimulatorStateExtCapabilities =
                stimulatorInterface.Capabilities;

            label_AdditionalPulseIndex.Text = "Index of additional stimulus events is" +
                currentStimulatorStateExtCapabilities.AdditionalStimuleIndex.ToString();

            // Длительность дополнительного импульса
            numericUpDownRich_AdditionalPulseDuration.Minimum =
                (decimal)(impulseStimulatorStateCapabilities.ImpulseDurationMin * 1e3);
            numericUpDownRich_AdditionalPulseDuration.Maximum =
                (decimal)(impulseStimulatorStateCapabilities.ImpulseDurationMax * 1e3);
            // Step equals one hardware level in ms. Example: a duration range of 0.0001 to 0.001 s
            // with 10 levels gives (0.0009 / 9) × 1e3 = 0.1 ms.
            numericUpDownRich_AdditionalPulseDuration.FixedStep =
                (decimal)((impulseStimulatorStateCapabilities.ImpulseDurationMax -
                impulseStimulatorStateCapabilities.ImpulseDurationMin) /
                (impulseStimulatorStateCapabilities.ImpulseDurationLevelsCount - 1) * 1e3);

            // Сила тока дополнительного импульса
            numericUpDownRich_AdditionalPulseCurrent.Minimum =
                (decimal)currentStimulateStateCapabilities.ValueMin;
            numericUpDownRich_AdditionalPulseCurrent.Maximum =
                (decimal)currentStimulateStateCapabilities.ValueMax;
            // Current is not scaled: the module's value and the control's value share the same
            // unit.
            numericUpDownRich_AdditionalPulseCurrent.FixedStep =
                (decimal)((currentStimulateStateCapabilities.ValueMax -
                currentStimulateStateCapabilities.ValueMin) /
                (currentStimulateStateCapabilities.ValueLevelsCount - 1));

            // Количество каналов дополнительного импульса
            numericUpDown_AdditionalPulseOutputNumber.Minimum = 0;
            // Outputs are numbered from zero, so a device with 4 outputs allows 0 to 3.
            numericUpDown_AdditionalPulseOutputNumber.Maximum =
                (decimal)(currentStimulateStateCapabilities.OutputCount - 1);

            // With a single output the only valid number is 0, so the control is locked.
            if (currentStimulateStateCapabilities.OutputCount == 1)
            {
                numericUpDown_AdditionalPulseOutputNumber.Enabled = false;
            }

            // Инверсия полярности дополнительного импульса
            checkBox_AdditionalPulseInversingPolarity.Checked =
                stimulatorInterface.AdditionalPulseInversingPolarity;


            numericUpDownRich_AdditionalPulseInterval.Minimum =
                (decimal)(currentStimulatorStateExtCapabilities.AdditionalPulseIntervalMin * 1e3);
            numericUpDownRich_AdditionalPulseInterval.Maximum =
                (decimal)(currentStimulatorStateExtCapabilities.AdditionalPulseIntervalMax * 1e3);
            // Same formula as the duration step: (max − min) / (levels − 1), converted from
            // seconds to ms.
            numericUpDownRich_AdditionalPulseInterval.FixedStep =
                (decimal)((currentStimulatorStateExtCapabilities.AdditionalPulseIntervalMax -
                currentStimulatorStateExtCapabilities.AdditionalPulseIntervalMin) /
                (currentStimulatorStateExtCapabilities.AdditionalPulseIntervalLevelsCount - 1) * 1e3);

            // A train needs at least two pulses; the upper bound comes from the device.
            numericUpDown_TrainPulseCount.Minimum = 2;
            numericUpDown_TrainPulseCount.Maximum =
                currentStimulatorStateExtCapabilities.TrainPulseCountMax;

            numericUpDownRich_TrainPulseInterval.Minimum =
                (decimal)(currentStimulatorStateExtCapabilities.TrainPulseIntervalMin * 1e3);
            numericUpDownRich_TrainPulseInterval.Maximum =
                (decimal)(currentStimulatorStateExtCapabilities.TrainPulseIntervalMax * 1e3);
            numericUpDownRich_TrainPulseInterval.FixedStep =
                (decimal)((currentStimulatorStateExtCapabilities.TrainPulseIntervalMax -
                currentStimulatorStateExtCapabilities.TrainPulseIntervalMin) /
                (currentStimulatorStateExtCapabilities.TrainPulseIntervalLevelsCount - 1) * 1e3);

            // All ranges are set above before any Value assignment, because a NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside Minimum..Maximum.
            if (moduleState)
            {
                // The module is the source here: its seconds are converted to ms for display.
                numericUpDownRich_AdditionalPulseDuration.Value =
                    (decimal)(stimulatorInterface.AdditionalPulseDuration * 1e3);
                numericUpDownRich_AdditionalPulseCurrent.Value =
                    (decimal)stimulatorInterface.AdditionalPulseValue;
                numericUpDown_AdditionalPulseOutputNumber.Value =
                    stimulatorInterface.AdditionalPulseOutputNumber;
                numericUpDownRich_AdditionalPulseInterval.Value =
                    (decimal)(stimulatorInterface.AdditionalPulseInterval * 1e3);


                // The module's count must lie within 2..TrainPulseCountMax, or the NumericUpDown
                // throws.
                numericUpDown_TrainPulseCount.Value = stimulatorInterface.TrainPulseCount;
                numericUpDownRich_TrainPulseInterval.Value =
                    (decimal)(stimulatorInterface.TrainPulseInterval * 1e3);

                // The mode enum's underlying values are used as list indices: 0 ordinary, 1
                // pairwise, 2 train.
                comboBox_Mode.SelectedIndex =
                    (int)stimulatorInterface.Mode;
            }
            else
            {
                // The controls are the source here: the values already on screen are written into
                // the module, with ms converted back to seconds.
                stimulatorInterface.AdditionalPulseDuration =
                    (double)numericUpDownRich_AdditionalPulseDuration.Value / 1e3;
                stimulatorInterface.AdditionalPulseValue =
                    (double)numericUpDownRich_AdditionalPulseCurrent.Value;
                stimulatorInterface.AdditionalPulseOutputNumber =
                    (int)numericUpDown_AdditionalPulseOutputNumber.Value;
                stimulatorInterface.AdditionalPulseInterval =
                    (double)numericUpDownRich_AdditionalPulseInterval.Value / 1e3;


                stimulatorInterface.TrainPulseCount =
                    (int)numericUpDown_TrainPulseCount.Value;
                stimulatorInterface.TrainPulseInterval =
                    (double)numericUpDownRich_TrainPulseInterval.Value / 1e3;

                stimulatorInterface.Mode =
                    (CurrentStimulatorExtModeEnum)comboBox_Mode.SelectedIndex;
            }
            // The mode can be changed only while no stimulation is running; this state is read
            // only when a module is set.
            comboBox_Mode.Enabled = !stimulatorInterface.StimulationIsRun;

            // Подписываемся на событие запуска дополнительного импульса
            stimulatorInterface.CurrentStimulExtEvent += value_DoublePulsedCurrentStimulEvent;

            // Numbering restarts for the new module, but the existing log text is kept.
            impulseCurrentEventCounter = 0;
        }

        /// <summary>
        /// Обработчик события завершения дополнительных стимулов
        /// </summary>
        /// <param name="sender">Модуль, вызвавший событие</param>
        /// <param name="current">Test impulse current</param>
        /// <param name="isPaired">True if impulse is paired</param>
        private void value_DoublePulsedCurrentStimulEvent(object sender, float current, bool isPaired)
        {
            // The event may arrive off the UI thread, so the append is posted with BeginInvoke.
            // The counter is therefore changed only on the UI thread, in order with the clear
            // button.
            if (curLogEnable)
            this.BeginInvoke((ThreadStart)(() =>
                {
                    // Example: counter 3, paired, current 1.5 gives "   3: Additional stimulus
                    // 1.500000000 mA". The index is padded to 4 characters and the current to 16,
                    // with 9 decimals.
                    textBox_DoublePulsedImpulseCurrentEvents.AppendText(
                        string.Format("{0,4}: {1} stimulus {2,16:N9} mA{3}",
                        impulseCurrentEventCounter, isPaired ? "Additional" : "Main", current,
                        Environment.NewLine)
                    );
                    ++impulseCurrentEventCounter;
                }));
        }

        private void button_AdditionalPulseClearLog_Click(object sender, EventArgs e)
        {
            // Resets numbering together with the text, so the next logged event is numbered 0.
            impulseCurrentEventCounter = 0;
            textBox_DoublePulsedImpulseCurrentEvents.Clear();
        }

        // Инверсия полярности дополнительного импульса
        private void checkBox_AdditionalInversePolarity_CheckedChanged(object sender, EventArgs e)
        {
            // The check skips the write when the box changes while isUser is false.
            if (isUser)
            stimulatorInterface.AdditionalPulseInversingPolarity =
                checkBox_AdditionalPulseInversingPolarity.Checked;
        }

        // Количество каналов дополнительного импульса
        private void numericUpDown_AdditionalOutputNumber_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            stimulatorInterface.AdditionalPulseOutputNumber =
                (int)numericUpDown_AdditionalPulseOutputNumber.Value;
        }

        private void comboBox_Mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // The selected index is cast straight to the enum, so the list order must match
                // the enum values.
                stimulatorInterface.Mode =
                    (CurrentStimulatorExtModeEnum)comboBox_Mode.SelectedIndex;
                // Called after the module already holds the new mode.
                refrashLimiting();
            }
        }

        private void checkBox_LogOnExt_CheckedChanged(object sender, EventArgs e)
        {
            // Affects only events that arrive after the change; entries already in the log stay.
            curLogEnable = checkBox_LogOnExt.Checked;
        }

        private void button_Pattern1_Click(object sender, EventArgs e)
        {
            // The stimulus count settings are changed only when idle; period, duration and current
            // are set either way.
            if (!stimulatorInterface.StimulationIsRun)
            {
                // Endless mode is preferred. When it is disabled, the largest allowed count is
                // used instead.
                if (radioButton_Endless.Enabled)
                    radioButton_Endless.Checked = true;
                else
                {
                    numericUpDown_StimulsCount.Value =
                            numericUpDown_StimulsCount.Maximum;
                    radioButton_Quantity.Checked = true;
                }
            }

            // десять мс в секунду == сто гц частота стимуляции
            numericUpDownRich_Period.Value = 10;
            // сто микросекунд длительность импульса
            numericUpDownRich_Duration.Value = (decimal)0.1;
            // сто миллиампер амплитуда импульса
            numericUpDownRich_Current.Value = 100;
        }

        private void numericUpDownRich_TrainPulseInterval_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // The control shows ms and the module takes seconds: 5 ms becomes 0.005.
                stimulatorInterface.TrainPulseInterval =
                    (double)numericUpDownRich_TrainPulseInterval.Value * 1e-3;
                refrashLimiting();
            }
        }

        private void numericUpDown_TrainPulseCount_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // The NumericUpDown range of 2..TrainPulseCountMax keeps the cast value within
                // what the device allows.
                stimulatorInterface.TrainPulseCount =
                    (int)numericUpDown_TrainPulseCount.Value;
                refrashLimiting();
            }
        }

        private void numericUpDownRich_AdditionalPulseInterval_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // The value is converted from ms to seconds before being written to the module.
                stimulatorInterface.AdditionalPulseInterval =
                    (double)numericUpDownRich_AdditionalPulseInterval.Value * 1e-3;
                refrashLimiting();
            }
        }

        private void numericUpDownRich_AdditionalPulseDuration_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // Duration is shown in ms, so 0.1 becomes 0.0001 s in the module.
                stimulatorInterface.AdditionalPulseDuration =
                    (double)numericUpDownRich_AdditionalPulseDuration.Value * 1e-3;
                refrashLimiting();
            }
        }

        private void numericUpDownRich_AdditionalPulseCurrent_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // Passed unscaled, matching the unscaled range set in moduleSet.
                stimulatorInterface.AdditionalPulseValue =
                    (double)numericUpDownRich_AdditionalPulseCurrent.Value;
                refrashLimiting();
            }
        }
    }
}

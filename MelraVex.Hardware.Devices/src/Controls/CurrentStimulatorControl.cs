/*
 * Binds a current-stimulator module to the WinForms controls laid out in the designer part.
 * moduleSet sizes the controls from the module's capabilities, copies state in one direction or
 * the other, and subscribes three device events; moduleClear removes those subscriptions and drops
 * the interface. The event handlers post their work through BeginInvoke to append numbered lines
 * to three read-only logs. A fork event also lights one or more button labels gold until the 250
 * ms timer tick returns them to silver. Edits made in the controls reach the device only while
 * isUser is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;



namespace MelraVex.Hardware.Devices.Controls
{
    internal partial class CurrentStimulatorControl : StimulatorControl
    {
        // интерфейс нашего модуля
        private ICurrentStimulator stimulatorInterface;

        /// <summary>
        /// Line numbers for the voltage, current and fork logs. They are incremented inside the
        /// posted delegates and reset by moduleSet and button_ClearLog_Click.
        /// </summary>
        private int voltageEventCounter;
        private int impulseCurrentEventCounter;
        private int forkStimulatorEventCounter;

        /// <summary>
        /// Written by the log checkboxes and read in the device event handlers. Those handlers may
        /// run on another thread, which is why they post to the control with BeginInvoke.
        /// </summary>
        private volatile bool currentLogEnable = false;
        private volatile bool voltageLogEnable = false;

        public CurrentStimulatorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each removal passes a new delegate; it matches the subscription because delegates
        /// compare by target and method. The handlers are removed before the interface is set to
        /// null.
        /// </summary>
        protected override void moduleClear()
        {
            // отписать наш модуль от событий
            stimulatorInterface.CurrentStimulEvent -= new CurrentStimulusEventHandler(value_CurrentStimulEvent);
            stimulatorInterface.ForkStimulatorEvent -= new ForkStimulatorEventHandler(value_ForkStimulatorEvent);
            stimulatorInterface.VoltageEvent -= new VoltageEventHandler(device_curDebugVoltage);
            stimulatorInterface = null;
            base.moduleClear();
        }

        protected override void moduleSet(IModule module, bool moduleState)
        {
            base.moduleSet(module, moduleState);
            // Throws InvalidCastException if the module does not implement ICurrentStimulator.
            stimulatorInterface = (ICurrentStimulator)module;

            // получить его характеристики и настроить элементы управления
            CurrentStimulatorStateCapabilities capabilities = stimulatorInterface.Capabilities;
            numericUpDown_OutputNumber.Minimum = 0;
            // Outputs are numbered from zero, so an OutputCount of 4 allows 0..3. A single output
            // leaves only 0, and the spinner is disabled.
            numericUpDown_OutputNumber.Maximum = capabilities.OutputCount - 1;
            if (capabilities.OutputCount == 1)
                numericUpDown_OutputNumber.Enabled = false;

            // задать и установить допустимые границы и состояние
            numericUpDownRich_Current.Minimum = (decimal)capabilities.ValueMin;
            numericUpDownRich_Current.Maximum = (decimal)capabilities.ValueMax;
            // Step between adjacent current levels. For example, ValueMin 0, ValueMax 10 and
            // ValueLevelsCount 11 give (10 − 0) / 10 = 1 mA.
            numericUpDownRich_Current.FixedStep = (decimal)((capabilities.ValueMax - capabilities.ValueMin) / (capabilities.ValueLevelsCount - 1));

            // When moduleState is true, the device's state is copied into the controls. Otherwise
            // the current control values are written to the device.
            if (moduleState)
            {
                numericUpDown_OutputNumber.Value = stimulatorInterface.OutputNumber;
                checkBox_InversePolarity.Checked = stimulatorInterface.InversingPolarity;
                numericUpDownRich_Current.Value = (decimal)stimulatorInterface.Value;
            }
            else
            {
                stimulatorInterface.OutputNumber = (int)numericUpDown_OutputNumber.Value;
                stimulatorInterface.InversingPolarity = checkBox_InversePolarity.Checked;
                stimulatorInterface.Value = (double)numericUpDownRich_Current.Value;
            }

            // подписать наш модуль на события

            forkStimulatorEventCounter = 0;
            // Counters are zeroed before each subscription so the first logged line is numbered 0.
            stimulatorInterface.ForkStimulatorEvent += new ForkStimulatorEventHandler(value_ForkStimulatorEvent);

            voltageEventCounter = 0;
            stimulatorInterface.VoltageEvent += new VoltageEventHandler(device_curDebugVoltage);

            impulseCurrentEventCounter = 0;
            stimulatorInterface.CurrentStimulEvent += new CurrentStimulusEventHandler(value_CurrentStimulEvent);
        }

        private void device_curDebugVoltage(object sender, float value)
        {
            // When logging is off, the event is dropped rather than queued. The counter is read
            // when the posted delegate runs on the UI thread.
            if (voltageLogEnable)
                this.BeginInvoke(new ThreadStart(delegate()
                {
                    textBox_Voltage.AppendText(string.Format("{0,4}: {1,8:N3}V{2}", voltageEventCounter, value, Environment.NewLine));
                    voltageEventCounter++;
                }));
        }

        private void value_CurrentStimulEvent(object sender, float ImpulseCurrent)
        {
            if (currentLogEnable)
                this.BeginInvoke(new ThreadStart(delegate()
                {
                    // A value of 2.5 as the fourth entry gives "   3:      2.500000000 mA", with
                    // N9 padded to 16 characters.
                    textBox_ImpulseCurrentEvents.AppendText(string.Format("{0,4}: {1,16:N9} mA{2}", impulseCurrentEventCounter, ImpulseCurrent, Environment.NewLine));
                    impulseCurrentEventCounter++;
                }));
        }

        private void value_ForkStimulatorEvent(object sender, ForkStimulatorEventEnum code)
        {
            // Fork events are always logged and highlighted, whatever the log checkboxes say. Flip
            // lights both -/+ labels.
            this.BeginInvoke(new ThreadStart(delegate()
            {
                // обработка кнопок
                switch (code)
                {
                    case ForkStimulatorEventEnum.Pulse: label_Point.BackColor = Color.Gold; break;
                    case ForkStimulatorEventEnum.Run: label_3Point.BackColor = Color.Gold; break;
                    case ForkStimulatorEventEnum.Flip: label_PlusMinusL.BackColor = label_PlusMinusR.BackColor = Color.Gold; break;
                    case ForkStimulatorEventEnum.Increment: label_Up.BackColor = Color.Gold; break;
                    case ForkStimulatorEventEnum.Decrement: label_Down.BackColor = Color.Gold; break;
                }
                // Starts the timer whose tick clears the highlight.
                timer1.Enabled = true;

                textBox_ForkStimulatorEvents.AppendText(string.Format("{0,4}: {1}{2}", forkStimulatorEventCounter, code, Environment.NewLine));
                forkStimulatorEventCounter++;
            }));
        }

        private void checkBox_InversePolarity_CheckedChanged(object sender, EventArgs e)
        {
            // The device is updated only while isUser is true, so values set from code in
            // moduleSet are not sent back to the device through this handler.
            if (isUser)
                stimulatorInterface.InversingPolarity = checkBox_InversePolarity.Checked;
        }

        private void numericUpDown_OutputNumber_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
                stimulatorInterface.OutputNumber = (int)numericUpDown_OutputNumber.Value;
        }

        private void button_ClearLog_Click(object sender, EventArgs e)
        {
            // Resets numbering together with the logs. The logging flags stay as they are.
            forkStimulatorEventCounter = 0;
            impulseCurrentEventCounter = 0;
            voltageEventCounter = 0;
            textBox_ForkStimulatorEvents.Clear();
            textBox_ImpulseCurrentEvents.Clear();
            textBox_Voltage.Clear();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so it acts as a one-shot per highlight. All six labels
            // are reset, whichever ones were lit.
            timer1.Enabled = false;
            label_Point.BackColor = label_3Point.BackColor = label_PlusMinusL.BackColor = label_PlusMinusR.BackColor = label_Up.BackColor = label_Down.BackColor = Color.Silver;
        }

        private void checkBox_LogOn_CheckedChanged(object sender, EventArgs e)
        {
            currentLogEnable = checkBox_LogOn.Checked;
        }

        private void checkBox_LogVoltage_CheckedChanged(object sender, EventArgs e)
        {
            voltageLogEnable = checkBox_LogVoltage.Checked;
        }

        private void numericUpDownRich_Current_ValueChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                // The new current is written to the device before refrashLimiting runs.
                stimulatorInterface.Value = (double)numericUpDownRich_Current.Value;
                refrashLimiting();
            }
        }
    }
}

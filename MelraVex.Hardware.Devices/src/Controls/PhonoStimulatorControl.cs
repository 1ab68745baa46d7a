/*
 * Binds an IPhonoStimulator device to a two-sided WinForms panel: a left and a right group each
 * hold a Mean and a NoMean set of polarity, flip, level, pulse-duration and pulse-count inputs,
 * plus one IsMean checkbox per side. moduleSet is the entry point. It uses the device's
 * capabilities to set the input ranges, then either copies device values into the controls or
 * control values into the device, and finally redraws the four derived frequency and period
 * readouts. After that, each change handler pushes one edited value straight to the device, and
 * duration or count edits also redraw their readouts and call refrashLimiting. The five pattern
 * buttons share SetPatternBase and differ only in the level they put on all four level inputs.
 */
using MelraVex.MathLib.Filters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
    /// <summary>
    /// Элемент управления для прибора.
    /// </summary>
    public class PhonoStimulatorControl : AudioStimulatorControl
    {
        /// <summary>
        /// Интерфейс прибора.
        /// </summary>
        private IPhonoStimulator stimulatorInterface;

        #region Инициализация.
        /// <summary>
        /// Создание объекта.
        /// </summary>
        public PhonoStimulatorControl()
        {
            // Creates the child controls, places them into panel_Next3 and the two group boxes,
            // and subscribes every change handler below. The pulse-count inputs get a minimum and
            // starting value of 1 here, while the device-dependent ranges arrive later in
            // moduleSet.
            InitializeComponent();
        }
        /// <summary>
        /// Очистка объекта.
        /// </summary>
        protected override void moduleClear()
        {
            // Drops the device reference before the base class clears its own state. Every handler
            // and refrash method reads this field, so it stays null until the next moduleSet call.
            stimulatorInterface = null;
            base.moduleClear();
        }
        /// <summary>
        /// Определение объекта.
        /// </summary>
        /// <param name="module">Новый объект.</param>
        /// <param name="moduleState">Значение, указывающее состояние объекта: true - читать из объекта; false - записывать в объект.</param>
        protected override void moduleSet(IModule module, bool moduleState)
        {
            // The base class receives the module first. The explicit cast below throws
            // InvalidCastException if the module does not implement IPhonoStimulator.
            base.moduleSet(module, moduleState);
            stimulatorInterface = (IPhonoStimulator)module;
          
            PhonoStimulatorCapabilities capabilities = stimulatorInterface.Capabilities;

            // Spacing between duration levels, converted from seconds to microseconds and used as
            // the spin step of all four duration inputs. For example, a minimum of 0.00001 s, a
            // maximum of 0.00101 s and 101 levels give (0.001 / 100) * 1000000 = 10 µs per click.
            double stepPulseDuration = (capabilities.PulseDurationMax - capabilities.PulseDurationMin) / (capabilities.PulseDurationLevelsCount - 1) * 1000000;

            // Ranges are set before any Value is assigned because NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside Minimum..Maximum. Each level input
            // runs from 0 to StimuleValueRegulationRange.
            numericUpDown_LevelMeanLeft.Minimum = 0;
            numericUpDown_LevelMeanLeft.Maximum = (decimal)capabilities.StimuleValueRegulationRange;
            numericUpDown_LevelNoMeanLeft.Minimum = 0;
            numericUpDown_LevelNoMeanLeft.Maximum = (decimal)capabilities.StimuleValueRegulationRange;

            // Only the upper bound of the pulse counts comes from the device; the lower bound of 1
            // is the designer setting.
            numericUpDown_PulseCountMeanLeft.Maximum = capabilities.PulseCountMax;
            numericUpDown_PulseCountNoMeanLeft.Maximum = capabilities.PulseCountMax;

            // The device stores durations in seconds and the inputs show microseconds, so each
            // bound is multiplied by 1000000; for example, 0.0002 s appears as 200.
            numericUpDown_PulseDurationMeanLeft.Minimum = (decimal)(capabilities.PulseDurationMin * 1000000);
            numericUpDown_PulseDurationMeanLeft.Maximum = (decimal)(capabilities.PulseDurationMax * 1000000);
            numericUpDown_PulseDurationMeanLeft.Increment = (decimal)stepPulseDuration;
            numericUpDown_PulseDurationNoMeanLeft.Minimum = (decimal)(capabilities.PulseDurationMin * 1000000);
            numericUpDown_PulseDurationNoMeanLeft.Maximum = (decimal)(capabilities.PulseDurationMax * 1000000);
            numericUpDown_PulseDurationNoMeanLeft.Increment = (decimal)stepPulseDuration;


            // The right side gets exactly the ranges of the left, since both sides share one
            // capabilities object.
            numericUpDown_LevelMeanRight.Minimum = 0;
            numericUpDown_LevelMeanRight.Maximum = (decimal)capabilities.StimuleValueRegulationRange;
            numericUpDown_LevelNoMeanRight.Minimum = 0;
            numericUpDown_LevelNoMeanRight.Maximum = (decimal)capabilities.StimuleValueRegulationRange;

            numericUpDown_PulseCountMeanRight.Maximum = capabilities.PulseCountMax;
            numericUpDown_PulseCountNoMeanRight.Maximum = capabilities.PulseCountMax;

            numericUpDown_PulseDurationMeanRight.Minimum = (decimal)(capabilities.PulseDurationMin * 1000000);
            numericUpDown_PulseDurationMeanRight.Maximum = (decimal)(capabilities.PulseDurationMax * 1000000);
            numericUpDown_PulseDurationMeanRight.Increment = (decimal)stepPulseDuration;
            numericUpDown_PulseDurationNoMeanRight.Minimum = (decimal)(capabilities.PulseDurationMin * 1000000);
            numericUpDown_PulseDurationNoMeanRight.Maximum = (decimal)(capabilities.PulseDurationMax * 1000000);
            numericUpDown_PulseDurationNoMeanRight.Increment = (decimal)stepPulseDuration;

            // The two branches mirror each other member by member. A new device parameter needs a
            // line in both branches and its own change handler.
            if (moduleState == true)
            {
                checkBox_DirectionMeanLeft.Checked = stimulatorInterface.PolarityMeanLeft;
                checkBox_DirectionNoMeanLeft.Checked = stimulatorInterface.PolarityNoMeanLeft;
                checkBox_FlipMeanLeft.Checked = stimulatorInterface.FlipMeanLeft;
                checkBox_FlipNoMeanLeft.Checked = stimulatorInterface.FlipNoMeanLeft;

                numericUpDown_LevelMeanLeft.Value = (decimal)stimulatorInterface.ValueMeanLeft;
                numericUpDown_LevelNoMeanLeft.Value = (decimal)stimulatorInterface.ValueNoMeanLeft;

                numericUpDown_PulseCountMeanLeft.Value = stimulatorInterface.PulseCountMeanLeft;
                numericUpDown_PulseCountNoMeanLeft.Value = stimulatorInterface.PulseCountNoMeanLeft;
                // Device seconds become control microseconds. A device value outside the range set
                // above would make this assignment throw.
                numericUpDown_PulseDurationMeanLeft.Value = (decimal)(stimulatorInterface.PulseDurationMeanLeft * 1000000);
                numericUpDown_PulseDurationNoMeanLeft.Value = (decimal)(stimulatorInterface.PulseDurationNoMeanLeft * 1000000);

                checkBox_DirectionMeanRight.Checked = stimulatorInterface.PolarityMeanRight;
                checkBox_DirectionNoMeanRight.Checked = stimulatorInterface.PolarityNoMeanRight;
                checkBox_FlipMeanRight.Checked = stimulatorInterface.FlipMeanRight;
                checkBox_FlipNoMeanRight.Checked = stimulatorInterface.FlipNoMeanRight;

                numericUpDown_LevelMeanRight.Value = (decimal)stimulatorInterface.ValueMeanRight;
                numericUpDown_LevelNoMeanRight.Value = (decimal)stimulatorInterface.ValueNoMeanRight;

                numericUpDown_PulseCountMeanRight.Value = stimulatorInterface.PulseCountMeanRight;
                numericUpDown_PulseCountNoMeanRight.Value = stimulatorInterface.PulseCountNoMeanRight;
                numericUpDown_PulseDurationMeanRight.Value = (decimal)(stimulatorInterface.PulseDurationMeanRight * 1000000);
                numericUpDown_PulseDurationNoMeanRight.Value = (decimal)(stimulatorInterface.PulseDurationNoMeanRight * 1000000);

                checkBox_IsMeanLeft.Checked = stimulatorInterface.IsMeanLeft;
                checkBox_IsMeanRight.Checked = stimulatorInterface.IsMeanRight;
            }
            else
            {
                stimulatorInterface.PolarityMeanLeft = checkBox_DirectionMeanLeft.Checked;
                stimulatorInterface.PolarityNoMeanLeft = checkBox_DirectionNoMeanLeft.Checked;
                stimulatorInterface.FlipMeanLeft = checkBox_FlipMeanLeft.Checked;
                stimulatorInterface.FlipNoMeanLeft = checkBox_FlipNoMeanLeft.Checked;

                stimulatorInterface.ValueMeanLeft = (double)numericUpDown_LevelMeanLeft.Value;
                stimulatorInterface.ValueNoMeanLeft = (double)numericUpDown_LevelNoMeanLeft.Value;

                stimulatorInterface.PulseCountMeanLeft = (int)numericUpDown_PulseCountMeanLeft.Value;
                stimulatorInterface.PulseCountNoMeanLeft = (int)numericUpDown_PulseCountNoMeanLeft.Value;
                // Control microseconds are divided back to seconds, the inverse of the read
                // branch.
                stimulatorInterface.PulseDurationMeanLeft = (double)numericUpDown_PulseDurationMeanLeft.Value / 1000000;
                stimulatorInterface.PulseDurationNoMeanLeft = (double)numericUpDown_PulseDurationNoMeanLeft.Value / 1000000;

                stimulatorInterface.PolarityMeanRight = checkBox_DirectionMeanRight.Checked;
                stimulatorInterface.PolarityNoMeanRight = checkBox_DirectionNoMeanRight.Checked;
                stimulatorInterface.FlipMeanRight = checkBox_FlipMeanRight.Checked;
                stimulatorInterface.FlipNoMeanRight = checkBox_FlipNoMeanRight.Checked;

                stimulatorInterface.ValueMeanRight = (double)numericUpDown_LevelMeanRight.Value;
                stimulatorInterface.ValueNoMeanRight = (double)numericUpDown_LevelNoMeanRight.Value;

                stimulatorInterface.PulseCountMeanRight = (int)numericUpDown_PulseCountMeanRight.Value;
                stimulatorInterface.PulseCountNoMeanRight = (int)numericUpDown_PulseCountNoMeanRight.Value;
                stimulatorInterface.PulseDurationMeanRight = (double)numericUpDown_PulseDurationMeanRight.Value / 1000000;
                stimulatorInterface.PulseDurationNoMeanRight = (double)numericUpDown_PulseDurationNoMeanRight.Value / 1000000;

                stimulatorInterface.IsMeanLeft = checkBox_IsMeanLeft.Checked;
                stimulatorInterface.IsMeanRight = checkBox_IsMeanRight.Checked;
            }


            // The readouts are computed from the device properties, not from the controls, so in
            // both branches they show what the device now holds.
            refrashNoMeanLeft();
            refrashMeanLeft();
            refrashNoMeanRight();
            refrashMeanRight();
        }
        #endregion

        #region Обработчики событий.
        /// <summary>
        /// Handlers whose names lack Left are attached to the left-side controls. Each handler
        /// writes to the device only while isUser is true. Level, polarity and flip handlers redraw
        /// no readouts, because those values do not enter the readout formulas.
        /// </summary>
        private void checkBox_DirectionNoMean_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.PolarityNoMeanLeft = checkBox_DirectionNoMeanLeft.Checked;
        }
        private void checkBox_DirectionMean_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.PolarityMeanLeft = checkBox_DirectionMeanLeft.Checked;
        }
        private void checkBox_FlipNoMean_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.FlipNoMeanLeft = checkBox_FlipNoMeanLeft.Checked;
        }
        private void checkBox_FlipMean_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.FlipMeanLeft = checkBox_FlipMeanLeft.Checked;
        }
        private void numericUpDown_LevelNoMean_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.ValueNoMeanLeft = (double)numericUpDown_LevelNoMeanLeft.Value;
        }
        private void numericUpDown_LevelMean_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.ValueMeanLeft = (double)numericUpDown_LevelMeanLeft.Value;
        }
        /// <summary>
        /// Builds the two readouts of the left NoMean set from device values: frequency = 0.5 /
        /// duration in Hz and period = 2 * 1000 * duration * count in ms. With 0.0002 s and 10
        /// pulses this gives 2500.000 Hz and 4.000 ms, each right-aligned in a 16-character field
        /// with three decimals. A duration of 0 makes the double division yield infinity rather
        /// than throw.
        /// </summary>
        private void refrashNoMeanLeft()
        {
            double period = 2 * 1000 * stimulatorInterface.PulseDurationNoMeanLeft * stimulatorInterface.PulseCountNoMeanLeft;
            double frequency = 0.5 / stimulatorInterface.PulseDurationNoMeanLeft;
            label_NomeanLeft.Text = String.Format("{0,16:N3} Hz", frequency);
            label_DurNomeanLeft.Text = String.Format("{0,16:N3} ms", period);
        }
        /// <summary>
        /// Same formulas as refrashNoMeanLeft, applied to the left Mean set and its two labels.
        /// </summary>
        private void refrashMeanLeft()
        {
            double period = 2 * 1000 * stimulatorInterface.PulseDurationMeanLeft * stimulatorInterface.PulseCountMeanLeft;
            double frequency = 0.5 / stimulatorInterface.PulseDurationMeanLeft;
            label_MeanLeft.Text = String.Format("{0,16:N3} Hz", frequency);
            label_DurMeanLeft.Text = String.Format("{0,16:N3} ms", period);
        }
        /// <summary>
        /// Same formulas as refrashNoMeanLeft, applied to the right NoMean set.
        /// </summary>
        private void refrashNoMeanRight()
        {
            double period = 2 * 1000 * stimulatorInterface.PulseDurationNoMeanRight * stimulatorInterface.PulseCountNoMeanRight;
            double frequency = 0.5 / stimulatorInterface.PulseDurationNoMeanRight;
            label_NomeanRight.Text = String.Format("{0,16:N3} Hz", frequency);
            label_DurNomeanRight.Text = String.Format("{0,16:N3} ms", period);
        }
        /// <summary>
        /// Same formulas as refrashNoMeanLeft, applied to the right Mean set.
        /// </summary>
        private void refrashMeanRight()
        {
            double period = 2 * 1000 * stimulatorInterface.PulseDurationMeanRight * stimulatorInterface.PulseCountMeanRight;
            double frequency = 0.5 / stimulatorInterface.PulseDurationMeanRight;
            label_MeanRight.Text = String.Format("{0,16:N3} Hz", frequency);
            label_DurMeanRight.Text = String.Format("{0,16:N3} ms", period);
        }
        /// <summary>
        /// Attached to the left NoMean duration input. It converts microseconds to seconds with *
        /// 0.000001, the same factor as the division in moduleSet. It then redraws the matching
        /// readouts before calling refrashLimiting, so the readouts already reflect the new value.
        /// </summary>
        private void numericUpDown_PulseDurationNoMean_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseDurationNoMeanLeft = (double)numericUpDown_PulseDurationNoMeanLeft.Value * 0.000001;
                refrashNoMeanLeft();
                refrashLimiting();
            }
        }
        /// <summary>
        /// Same sequence as the left NoMean duration handler, for the left Mean set.
        /// </summary>
        private void numericUpDown_PulseDurationMeanLeft_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseDurationMeanLeft = (double)numericUpDown_PulseDurationMeanLeft.Value * 0.000001;
                refrashMeanLeft();
                refrashLimiting();
            }
        }
        /// <summary>
        /// Attached to the left NoMean count input. The count inputs keep the default DecimalPlaces
        /// of 0, so the cast to int loses nothing. The readout redraw and refrashLimiting follow as
        /// for durations.
        /// </summary>
        private void numericUpDown_PulseCountNoMean_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseCountNoMeanLeft = (int)numericUpDown_PulseCountNoMeanLeft.Value;
                refrashNoMeanLeft();
                refrashLimiting();
            }
        }
        /// <summary>
        /// Same sequence as the left NoMean count handler, for the left Mean set.
        /// </summary>
        private void numericUpDown_PulseCountMeanLeft_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseCountMeanLeft = (int)numericUpDown_PulseCountMeanLeft.Value;
                refrashMeanLeft();
                refrashLimiting();
            }
        }
        /// <summary>
        /// Attached to checkBox_IsMeanLeft, despite the name.
        /// </summary>
        private void checkBox_IsMean_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.IsMeanLeft = checkBox_IsMeanLeft.Checked;
        }
        /// <summary>
        /// The right-side handlers follow the left-side ones one for one, using the Right device
        /// members and right-side labels.
        /// </summary>
        private void checkBox_DirectionNoMeanRight_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.PolarityNoMeanRight = checkBox_DirectionNoMeanRight.Checked;
        }
        private void checkBox_DirectionMeanRight_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.PolarityMeanRight = checkBox_DirectionMeanRight.Checked;
        }
        private void checkBox_FlipNoMeanRight_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.FlipNoMeanRight = checkBox_FlipNoMeanRight.Checked;
        }
        private void checkBox_FlipMeanRight_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.FlipMeanRight = checkBox_FlipMeanRight.Checked;
        }
        private void numericUpDown_LevelNoMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.ValueNoMeanRight = (double)numericUpDown_LevelNoMeanRight.Value;
        }
        private void numericUpDown_LevelMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.ValueMeanRight = (double)numericUpDown_LevelMeanRight.Value;
        }
        /// <summary>
        /// Writes seconds, redraws the right NoMean readouts, then calls refrashLimiting, as the
        /// left duration handler does.
        /// </summary>
        private void numericUpDown_PulseDurationNoMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseDurationNoMeanRight = (double)numericUpDown_PulseDurationNoMeanRight.Value * 0.000001;
                refrashNoMeanRight();
                refrashLimiting();
            }
        }
        private void numericUpDown_PulseDurationMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseDurationMeanRight = (double)numericUpDown_PulseDurationMeanRight.Value * 0.000001;
                refrashMeanRight();
                refrashLimiting();
            }
        }
        /// <summary>
        /// Right-side twin of the left NoMean count handler; the int cast and the redraw order are
        /// the same.
        /// </summary>
        private void numericUpDown_PulseCountNoMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseCountNoMeanRight = (int)numericUpDown_PulseCountNoMeanRight.Value;
                refrashNoMeanRight();
                refrashLimiting();
            }
        }
        private void numericUpDown_PulseCountMeanRight_ValueChanged(object sender, EventArgs e)
        {
            if (isUser == true)
            {
                stimulatorInterface.PulseCountMeanRight = (int)numericUpDown_PulseCountMeanRight.Value;
                refrashMeanRight();
                refrashLimiting();
            }
        }
        private void checkBox_IsMeanRight_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser == true) stimulatorInterface.IsMeanRight = checkBox_IsMeanRight.Checked;
        }
        /// <summary>
        /// Applies the settings shared by all five patterns through the controls. Each changed
        /// Value or Checked raises its handler, and that handler's isUser check decides whether the
        /// device is written at once.
        /// </summary>
        private void SetPatternBase()
        {
            // The stimulus-count mode is left alone while stimulation runs. Otherwise Endless is
            // chosen when it is enabled. If it is not, the count is raised to its Maximum before
            // Quantity is checked, which matches the maximum quantity named on the pattern
            // buttons.
            if (!stimulatorInterface.StimulationIsRun)
            {
                if(radioButton_Endless.Enabled)
                radioButton_Endless.Checked = true;
                else
                {
                    numericUpDown_StimulsCount.Value = numericUpDown_StimulsCount.Maximum;
                    radioButton_Quantity.Checked = true;
                }
            }

            // numericUpDownRich_Period and sideSelectControl come from the base class, and 100
            // must lie inside the period input's range.
            numericUpDownRich_Period.Value = 100;

            sideSelectControl.Side = StimulationSideEnum.Both;
            // Noise is switched off through the single checkbox when that checkbox is visible, and
            // otherwise through both per-side checkboxes.
            if (checkBox_NoiseEnable.Visible)
                checkBox_NoiseEnable.Checked = false;
            else
            {
                checkBox_NoiseEnableLeft.Checked = false;
                checkBox_NoiseEnableRight.Checked = false;
            }


            // The chained assignment sets the right-most control first and passes the same 200 µs
            // along the chain. The value 200 must lie within the duration range set in moduleSet,
            // or the assignment throws.
            numericUpDown_PulseDurationNoMeanLeft.Value = numericUpDown_PulseDurationMeanLeft.Value = 
                numericUpDown_PulseDurationNoMeanRight.Value = numericUpDown_PulseDurationMeanRight.Value = 200;
            // All four pulse counts become 10, which must not exceed PulseCountMax.
            numericUpDown_PulseCountNoMeanLeft.Value = numericUpDown_PulseCountMeanLeft.Value =
                numericUpDown_PulseCountNoMeanRight.Value = numericUpDown_PulseCountMeanRight.Value = 10;

            // Both sides are switched to the Mean set, so each raises its IsMean handler if the
            // state changes.
            checkBox_IsMeanLeft.Checked = checkBox_IsMeanRight.Checked = true;
        }
        private void button_Pattern1_Click(object sender, EventArgs e)
        {
            // SetPatternBase runs first so the shared settings are in place before the level is
            // set. The level 116 must not exceed StimuleValueRegulationRange, or the Value setter
            // throws.
            SetPatternBase();
            numericUpDown_LevelMeanLeft.Value = numericUpDown_LevelMeanRight.Value =
                numericUpDown_LevelNoMeanLeft.Value = numericUpDown_LevelNoMeanRight.Value = 116;

        }
        private void button_Pattern2_Click(object sender, EventArgs e)
        {
            // Shared settings first, then level 110 on all four level inputs.
            SetPatternBase();
            numericUpDown_LevelMeanLeft.Value = numericUpDown_LevelMeanRight.Value =
                numericUpDown_LevelNoMeanLeft.Value = numericUpDown_LevelNoMeanRight.Value = 110;
        }
        private void button_Pattern3_Click(object sender, EventArgs e)
        {
            // Shared settings first, then level 100 on all four level inputs.
            SetPatternBase();
            numericUpDown_LevelMeanLeft.Value = numericUpDown_LevelMeanRight.Value =
                numericUpDown_LevelNoMeanLeft.Value = numericUpDown_LevelNoMeanRight.Value = 100;
        }
        private void button_Pattern4_Click(object sender, EventArgs e)
        {
            // Shared settings first, then level 80 on all four level inputs.
            SetPatternBase();
            numericUpDown_LevelMeanLeft.Value = numericUpDown_LevelMeanRight.Value =
                numericUpDown_LevelNoMeanLeft.Value = numericUpDown_LevelNoMeanRight.Value = 80;

        }
        private void button_Pattern5_Click(object sender, EventArgs e)
        {
            // Shared settings first, then level 60 on all four level inputs.
            SetPatternBase();
            numericUpDown_LevelMeanLeft.Value = numericUpDown_LevelMeanRight.Value =
                numericUpDown_LevelNoMeanLeft.Value = numericUpDown_LevelNoMeanRight.Value = 60;
        }
        #endregion

        #region Дизайн.
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение, указывающее, следует ли освободить управляемые ресурсы; в противном случае — false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not during
            // finalization. The base call then disposes the control and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Код, автоматически созданный конструктором компонентов
        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_LevelMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.checkBox_DirectionMeanLeft = new System.Windows.Forms.CheckBox();
            this.numericUpDown_LevelNoMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.checkBox_DirectionNoMeanLeft = new System.Windows.Forms.CheckBox();
            this.checkBox_FlipMeanLeft = new System.Windows.Forms.CheckBox();
            this.checkBox_FlipNoMeanLeft = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDown_PulseDurationNoMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_PulseDurationMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox_Right = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.numericUpDown_LevelNoMeanRight = new System.Windows.Forms.NumericUpDown();
            this.label_NomeanRight = new System.Windows.Forms.Label();
            this.label_DurNomeanRight = new System.Windows.Forms.Label();
            this.numericUpDown_PulseDurationMeanRight = new System.Windows.Forms.NumericUpDown();
            this.checkBox_FlipMeanRight = new System.Windows.Forms.CheckBox();
            this.label_DurMeanRight = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label_MeanRight = new System.Windows.Forms.Label();
            this.checkBox_DirectionMeanRight = new System.Windows.Forms.CheckBox();
            this.checkBox_IsMeanRight = new System.Windows.Forms.CheckBox();
            this.checkBox_DirectionNoMeanRight = new System.Windows.Forms.CheckBox();
            this.numericUpDown_PulseCountNoMeanRight = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LevelMeanRight = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_PulseCountMeanRight = new System.Windows.Forms.NumericUpDown();
            this.checkBox_FlipNoMeanRight = new System.Windows.Forms.CheckBox();
            this.numericUpDown_PulseDurationNoMeanRight = new System.Windows.Forms.NumericUpDown();
            this.groupBox_Left = new System.Windows.Forms.GroupBox();
            this.label_DurMeanLeft = new System.Windows.Forms.Label();
            this.label_MeanLeft = new System.Windows.Forms.Label();
            this.label_DurNomeanLeft = new System.Windows.Forms.Label();
            this.label_NomeanLeft = new System.Windows.Forms.Label();
            this.checkBox_IsMeanLeft = new System.Windows.Forms.CheckBox();
            this.numericUpDown_PulseCountMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_PulseCountNoMeanLeft = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.button_Pattern1 = new System.Windows.Forms.Button();
            this.button_Pattern2 = new System.Windows.Forms.Button();
            this.button_Pattern3 = new System.Windows.Forms.Button();
            this.button_Pattern4 = new System.Windows.Forms.Button();
            this.button_Pattern5 = new System.Windows.Forms.Button();
            this.panel_Next3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).BeginInit();
            this.panel_Next2.SuspendLayout();
            this.panel_Next1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelMeanLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelNoMeanLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationNoMeanLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationMeanLeft)).BeginInit();
            this.groupBox_Right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelNoMeanRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationMeanRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountNoMeanRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelMeanRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountMeanRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationNoMeanRight)).BeginInit();
            this.groupBox_Left.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountMeanLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountNoMeanLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Next3
            // 
            this.panel_Next3.AutoSize = true;
            this.panel_Next3.Controls.Add(this.groupBox_Right);
            this.panel_Next3.Controls.Add(this.label9);
            this.panel_Next3.Controls.Add(this.button_Pattern5);
            this.panel_Next3.Controls.Add(this.label4);
            this.panel_Next3.Controls.Add(this.groupBox_Left);
            this.panel_Next3.Controls.Add(this.button_Pattern2);
            this.panel_Next3.Controls.Add(this.label17);
            this.panel_Next3.Controls.Add(this.label7);
            this.panel_Next3.Controls.Add(this.button_Pattern3);
            this.panel_Next3.Controls.Add(this.button_Pattern4);
            this.panel_Next3.Controls.Add(this.label2);
            this.panel_Next3.Controls.Add(this.label8);
            this.panel_Next3.Controls.Add(this.button_Pattern1);
            this.panel_Next3.Size = new System.Drawing.Size(656, 374);
            // 
            // panel_Next2
            // 
            this.panel_Next2.Size = new System.Drawing.Size(656, 474);
            // 
            // panel_Next1
            // 
            this.panel_Next1.Size = new System.Drawing.Size(656, 575);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(121, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Тип стимуляции:";
            // 
            // numericUpDown_LevelMeanLeft
            // 
            this.numericUpDown_LevelMeanLeft.DecimalPlaces = 3;
            this.numericUpDown_LevelMeanLeft.Location = new System.Drawing.Point(115, 81);
            this.numericUpDown_LevelMeanLeft.Name = "numericUpDown_LevelMeanLeft";
            this.numericUpDown_LevelMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_LevelMeanLeft.TabIndex = 1;
            this.numericUpDown_LevelMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_LevelMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_LevelMean_ValueChanged);
            // 
            // checkBox_DirectionMeanLeft
            // 
            this.checkBox_DirectionMeanLeft.AutoSize = true;
            this.checkBox_DirectionMeanLeft.Location = new System.Drawing.Point(159, 35);
            this.checkBox_DirectionMeanLeft.Name = "checkBox_DirectionMeanLeft";
            this.checkBox_DirectionMeanLeft.Size = new System.Drawing.Size(15, 14);
            this.checkBox_DirectionMeanLeft.TabIndex = 2;
            this.checkBox_DirectionMeanLeft.UseVisualStyleBackColor = true;
            this.checkBox_DirectionMeanLeft.CheckedChanged += new System.EventHandler(this.checkBox_DirectionMean_CheckedChanged);
            // 
            // numericUpDown_LevelNoMeanLeft
            // 
            this.numericUpDown_LevelNoMeanLeft.DecimalPlaces = 3;
            this.numericUpDown_LevelNoMeanLeft.Location = new System.Drawing.Point(6, 81);
            this.numericUpDown_LevelNoMeanLeft.Name = "numericUpDown_LevelNoMeanLeft";
            this.numericUpDown_LevelNoMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_LevelNoMeanLeft.TabIndex = 1;
            this.numericUpDown_LevelNoMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_LevelNoMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_LevelNoMean_ValueChanged);
            // 
            // checkBox_DirectionNoMeanLeft
            // 
            this.checkBox_DirectionNoMeanLeft.AutoSize = true;
            this.checkBox_DirectionNoMeanLeft.Location = new System.Drawing.Point(50, 35);
            this.checkBox_DirectionNoMeanLeft.Name = "checkBox_DirectionNoMeanLeft";
            this.checkBox_DirectionNoMeanLeft.Size = new System.Drawing.Size(15, 14);
            this.checkBox_DirectionNoMeanLeft.TabIndex = 2;
            this.checkBox_DirectionNoMeanLeft.UseVisualStyleBackColor = true;
            this.checkBox_DirectionNoMeanLeft.CheckedChanged += new System.EventHandler(this.checkBox_DirectionNoMean_CheckedChanged);
            // 
            // checkBox_FlipMeanLeft
            // 
            this.checkBox_FlipMeanLeft.AutoSize = true;
            this.checkBox_FlipMeanLeft.Location = new System.Drawing.Point(159, 58);
            this.checkBox_FlipMeanLeft.Name = "checkBox_FlipMeanLeft";
            this.checkBox_FlipMeanLeft.Size = new System.Drawing.Size(15, 14);
            this.checkBox_FlipMeanLeft.TabIndex = 2;
            this.checkBox_FlipMeanLeft.UseVisualStyleBackColor = true;
            this.checkBox_FlipMeanLeft.CheckedChanged += new System.EventHandler(this.checkBox_FlipMean_CheckedChanged);
            // 
            // checkBox_FlipNoMeanLeft
            // 
            this.checkBox_FlipNoMeanLeft.AutoSize = true;
            this.checkBox_FlipNoMeanLeft.Location = new System.Drawing.Point(50, 58);
            this.checkBox_FlipNoMeanLeft.Name = "checkBox_FlipNoMeanLeft";
            this.checkBox_FlipNoMeanLeft.Size = new System.Drawing.Size(15, 14);
            this.checkBox_FlipNoMeanLeft.TabIndex = 2;
            this.checkBox_FlipNoMeanLeft.UseVisualStyleBackColor = true;
            this.checkBox_FlipNoMeanLeft.CheckedChanged += new System.EventHandler(this.checkBox_FlipNoMean_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(137, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Significant";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Volume, dB:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Nonsignificant";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 114);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Impulse duration, us:";
            // 
            // numericUpDown_PulseDurationNoMeanLeft
            // 
            this.numericUpDown_PulseDurationNoMeanLeft.DecimalPlaces = 3;
            this.numericUpDown_PulseDurationNoMeanLeft.Location = new System.Drawing.Point(6, 107);
            this.numericUpDown_PulseDurationNoMeanLeft.Name = "numericUpDown_PulseDurationNoMeanLeft";
            this.numericUpDown_PulseDurationNoMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseDurationNoMeanLeft.TabIndex = 1;
            this.numericUpDown_PulseDurationNoMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseDurationNoMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_PulseDurationNoMean_ValueChanged);
            // 
            // numericUpDown_PulseDurationMeanLeft
            // 
            this.numericUpDown_PulseDurationMeanLeft.DecimalPlaces = 3;
            this.numericUpDown_PulseDurationMeanLeft.Location = new System.Drawing.Point(115, 107);
            this.numericUpDown_PulseDurationMeanLeft.Name = "numericUpDown_PulseDurationMeanLeft";
            this.numericUpDown_PulseDurationMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseDurationMeanLeft.TabIndex = 1;
            this.numericUpDown_PulseDurationMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseDurationMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_PulseDurationMeanLeft_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Polarity changing:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Polarity:";
            // 
            // groupBox_Right
            // 
            this.groupBox_Right.Controls.Add(this.label16);
            this.groupBox_Right.Controls.Add(this.numericUpDown_LevelNoMeanRight);
            this.groupBox_Right.Controls.Add(this.label_NomeanRight);
            this.groupBox_Right.Controls.Add(this.label_DurNomeanRight);
            this.groupBox_Right.Controls.Add(this.numericUpDown_PulseDurationMeanRight);
            this.groupBox_Right.Controls.Add(this.checkBox_FlipMeanRight);
            this.groupBox_Right.Controls.Add(this.label_DurMeanRight);
            this.groupBox_Right.Controls.Add(this.label15);
            this.groupBox_Right.Controls.Add(this.label_MeanRight);
            this.groupBox_Right.Controls.Add(this.checkBox_DirectionMeanRight);
            this.groupBox_Right.Controls.Add(this.checkBox_IsMeanRight);
            this.groupBox_Right.Controls.Add(this.checkBox_DirectionNoMeanRight);
            this.groupBox_Right.Controls.Add(this.numericUpDown_PulseCountNoMeanRight);
            this.groupBox_Right.Controls.Add(this.numericUpDown_LevelMeanRight);
            this.groupBox_Right.Controls.Add(this.numericUpDown_PulseCountMeanRight);
            this.groupBox_Right.Controls.Add(this.checkBox_FlipNoMeanRight);
            this.groupBox_Right.Controls.Add(this.numericUpDown_PulseDurationNoMeanRight);
            this.groupBox_Right.Location = new System.Drawing.Point(376, 3);
            this.groupBox_Right.Name = "groupBox_Right";
            this.groupBox_Right.Size = new System.Drawing.Size(223, 223);
            this.groupBox_Right.TabIndex = 11;
            this.groupBox_Right.TabStop = false;
            this.groupBox_Right.Text = "Right side";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(21, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(74, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Nonsignificant";
            // 
            // numericUpDown_LevelNoMeanRight
            // 
            this.numericUpDown_LevelNoMeanRight.DecimalPlaces = 3;
            this.numericUpDown_LevelNoMeanRight.Location = new System.Drawing.Point(6, 81);
            this.numericUpDown_LevelNoMeanRight.Name = "numericUpDown_LevelNoMeanRight";
            this.numericUpDown_LevelNoMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_LevelNoMeanRight.TabIndex = 1;
            this.numericUpDown_LevelNoMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_LevelNoMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_LevelNoMeanRight_ValueChanged);
            // 
            // label_NomeanRight
            // 
            this.label_NomeanRight.AutoSize = true;
            this.label_NomeanRight.Location = new System.Drawing.Point(3, 156);
            this.label_NomeanRight.Name = "label_NomeanRight";
            this.label_NomeanRight.Size = new System.Drawing.Size(13, 13);
            this.label_NomeanRight.TabIndex = 9;
            this.label_NomeanRight.Text = "_";
            // 
            // label_DurNomeanRight
            // 
            this.label_DurNomeanRight.AutoSize = true;
            this.label_DurNomeanRight.Location = new System.Drawing.Point(3, 180);
            this.label_DurNomeanRight.Name = "label_DurNomeanRight";
            this.label_DurNomeanRight.Size = new System.Drawing.Size(13, 13);
            this.label_DurNomeanRight.TabIndex = 9;
            this.label_DurNomeanRight.Text = "_";
            // 
            // numericUpDown_PulseDurationMeanRight
            // 
            this.numericUpDown_PulseDurationMeanRight.DecimalPlaces = 3;
            this.numericUpDown_PulseDurationMeanRight.Location = new System.Drawing.Point(115, 107);
            this.numericUpDown_PulseDurationMeanRight.Name = "numericUpDown_PulseDurationMeanRight";
            this.numericUpDown_PulseDurationMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseDurationMeanRight.TabIndex = 1;
            this.numericUpDown_PulseDurationMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseDurationMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_PulseDurationMeanRight_ValueChanged);
            // 
            // checkBox_FlipMeanRight
            // 
            this.checkBox_FlipMeanRight.AutoSize = true;
            this.checkBox_FlipMeanRight.Location = new System.Drawing.Point(159, 58);
            this.checkBox_FlipMeanRight.Name = "checkBox_FlipMeanRight";
            this.checkBox_FlipMeanRight.Size = new System.Drawing.Size(15, 14);
            this.checkBox_FlipMeanRight.TabIndex = 2;
            this.checkBox_FlipMeanRight.UseVisualStyleBackColor = true;
            this.checkBox_FlipMeanRight.CheckedChanged += new System.EventHandler(this.checkBox_FlipMeanRight_CheckedChanged);
            // 
            // label_DurMeanRight
            // 
            this.label_DurMeanRight.AutoSize = true;
            this.label_DurMeanRight.Location = new System.Drawing.Point(112, 180);
            this.label_DurMeanRight.Name = "label_DurMeanRight";
            this.label_DurMeanRight.Size = new System.Drawing.Size(13, 13);
            this.label_DurMeanRight.TabIndex = 9;
            this.label_DurMeanRight.Text = "_";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(137, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Significant";
            // 
            // label_MeanRight
            // 
            this.label_MeanRight.AutoSize = true;
            this.label_MeanRight.Location = new System.Drawing.Point(112, 156);
            this.label_MeanRight.Name = "label_MeanRight";
            this.label_MeanRight.Size = new System.Drawing.Size(13, 13);
            this.label_MeanRight.TabIndex = 9;
            this.label_MeanRight.Text = "_";
            // 
            // checkBox_DirectionMeanRight
            // 
            this.checkBox_DirectionMeanRight.AutoSize = true;
            this.checkBox_DirectionMeanRight.Location = new System.Drawing.Point(159, 35);
            this.checkBox_DirectionMeanRight.Name = "checkBox_DirectionMeanRight";
            this.checkBox_DirectionMeanRight.Size = new System.Drawing.Size(15, 14);
            this.checkBox_DirectionMeanRight.TabIndex = 2;
            this.checkBox_DirectionMeanRight.UseVisualStyleBackColor = true;
            this.checkBox_DirectionMeanRight.CheckedChanged += new System.EventHandler(this.checkBox_DirectionMeanRight_CheckedChanged);
            // 
            // checkBox_IsMeanRight
            // 
            this.checkBox_IsMeanRight.AutoSize = true;
            this.checkBox_IsMeanRight.Location = new System.Drawing.Point(72, 201);
            this.checkBox_IsMeanRight.Name = "checkBox_IsMeanRight";
            this.checkBox_IsMeanRight.Size = new System.Drawing.Size(75, 17);
            this.checkBox_IsMeanRight.TabIndex = 7;
            this.checkBox_IsMeanRight.Text = "Significant";
            this.checkBox_IsMeanRight.UseVisualStyleBackColor = true;
            this.checkBox_IsMeanRight.CheckedChanged += new System.EventHandler(this.checkBox_IsMeanRight_CheckedChanged);
            // 
            // checkBox_DirectionNoMeanRight
            // 
            this.checkBox_DirectionNoMeanRight.AutoSize = true;
            this.checkBox_DirectionNoMeanRight.Location = new System.Drawing.Point(50, 35);
            this.checkBox_DirectionNoMeanRight.Name = "checkBox_DirectionNoMeanRight";
            this.checkBox_DirectionNoMeanRight.Size = new System.Drawing.Size(15, 14);
            this.checkBox_DirectionNoMeanRight.TabIndex = 2;
            this.checkBox_DirectionNoMeanRight.UseVisualStyleBackColor = true;
            this.checkBox_DirectionNoMeanRight.CheckedChanged += new System.EventHandler(this.checkBox_DirectionNoMeanRight_CheckedChanged);
            // 
            // numericUpDown_PulseCountNoMeanRight
            // 
            this.numericUpDown_PulseCountNoMeanRight.Location = new System.Drawing.Point(6, 133);
            this.numericUpDown_PulseCountNoMeanRight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountNoMeanRight.Name = "numericUpDown_PulseCountNoMeanRight";
            this.numericUpDown_PulseCountNoMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseCountNoMeanRight.TabIndex = 6;
            this.numericUpDown_PulseCountNoMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseCountNoMeanRight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountNoMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_PulseCountNoMeanRight_ValueChanged);
            // 
            // numericUpDown_LevelMeanRight
            // 
            this.numericUpDown_LevelMeanRight.DecimalPlaces = 3;
            this.numericUpDown_LevelMeanRight.Location = new System.Drawing.Point(115, 81);
            this.numericUpDown_LevelMeanRight.Name = "numericUpDown_LevelMeanRight";
            this.numericUpDown_LevelMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_LevelMeanRight.TabIndex = 1;
            this.numericUpDown_LevelMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_LevelMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_LevelMeanRight_ValueChanged);
            // 
            // numericUpDown_PulseCountMeanRight
            // 
            this.numericUpDown_PulseCountMeanRight.Location = new System.Drawing.Point(115, 133);
            this.numericUpDown_PulseCountMeanRight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountMeanRight.Name = "numericUpDown_PulseCountMeanRight";
            this.numericUpDown_PulseCountMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseCountMeanRight.TabIndex = 5;
            this.numericUpDown_PulseCountMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseCountMeanRight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_PulseCountMeanRight_ValueChanged);
            // 
            // checkBox_FlipNoMeanRight
            // 
            this.checkBox_FlipNoMeanRight.AutoSize = true;
            this.checkBox_FlipNoMeanRight.Location = new System.Drawing.Point(50, 58);
            this.checkBox_FlipNoMeanRight.Name = "checkBox_FlipNoMeanRight";
            this.checkBox_FlipNoMeanRight.Size = new System.Drawing.Size(15, 14);
            this.checkBox_FlipNoMeanRight.TabIndex = 2;
            this.checkBox_FlipNoMeanRight.UseVisualStyleBackColor = true;
            this.checkBox_FlipNoMeanRight.CheckedChanged += new System.EventHandler(this.checkBox_FlipNoMeanRight_CheckedChanged);
            // 
            // numericUpDown_PulseDurationNoMeanRight
            // 
            this.numericUpDown_PulseDurationNoMeanRight.DecimalPlaces = 3;
            this.numericUpDown_PulseDurationNoMeanRight.Location = new System.Drawing.Point(6, 107);
            this.numericUpDown_PulseDurationNoMeanRight.Name = "numericUpDown_PulseDurationNoMeanRight";
            this.numericUpDown_PulseDurationNoMeanRight.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseDurationNoMeanRight.TabIndex = 1;
            this.numericUpDown_PulseDurationNoMeanRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseDurationNoMeanRight.ValueChanged += new System.EventHandler(this.numericUpDown_PulseDurationNoMeanRight_ValueChanged);
            // 
            // groupBox_Left
            // 
            this.groupBox_Left.Controls.Add(this.label6);
            this.groupBox_Left.Controls.Add(this.numericUpDown_LevelNoMeanLeft);
            this.groupBox_Left.Controls.Add(this.numericUpDown_PulseDurationMeanLeft);
            this.groupBox_Left.Controls.Add(this.checkBox_FlipMeanLeft);
            this.groupBox_Left.Controls.Add(this.label3);
            this.groupBox_Left.Controls.Add(this.label_DurMeanLeft);
            this.groupBox_Left.Controls.Add(this.checkBox_DirectionMeanLeft);
            this.groupBox_Left.Controls.Add(this.label_MeanLeft);
            this.groupBox_Left.Controls.Add(this.checkBox_DirectionNoMeanLeft);
            this.groupBox_Left.Controls.Add(this.label_DurNomeanLeft);
            this.groupBox_Left.Controls.Add(this.numericUpDown_LevelMeanLeft);
            this.groupBox_Left.Controls.Add(this.label_NomeanLeft);
            this.groupBox_Left.Controls.Add(this.checkBox_FlipNoMeanLeft);
            this.groupBox_Left.Controls.Add(this.numericUpDown_PulseDurationNoMeanLeft);
            this.groupBox_Left.Controls.Add(this.checkBox_IsMeanLeft);
            this.groupBox_Left.Controls.Add(this.numericUpDown_PulseCountMeanLeft);
            this.groupBox_Left.Controls.Add(this.numericUpDown_PulseCountNoMeanLeft);
            this.groupBox_Left.Location = new System.Drawing.Point(147, 3);
            this.groupBox_Left.Name = "groupBox_Left";
            this.groupBox_Left.Size = new System.Drawing.Size(223, 223);
            this.groupBox_Left.TabIndex = 10;
            this.groupBox_Left.TabStop = false;
            this.groupBox_Left.Text = "Left size";
            // 
            // label_DurMeanLeft
            // 
            this.label_DurMeanLeft.AutoSize = true;
            this.label_DurMeanLeft.Location = new System.Drawing.Point(112, 179);
            this.label_DurMeanLeft.Name = "label_DurMeanLeft";
            this.label_DurMeanLeft.Size = new System.Drawing.Size(13, 13);
            this.label_DurMeanLeft.TabIndex = 9;
            this.label_DurMeanLeft.Text = "_";
            // 
            // label_MeanLeft
            // 
            this.label_MeanLeft.AutoSize = true;
            this.label_MeanLeft.Location = new System.Drawing.Point(112, 156);
            this.label_MeanLeft.Name = "label_MeanLeft";
            this.label_MeanLeft.Size = new System.Drawing.Size(13, 13);
            this.label_MeanLeft.TabIndex = 9;
            this.label_MeanLeft.Text = "_";
            // 
            // label_DurNomeanLeft
            // 
            this.label_DurNomeanLeft.AutoSize = true;
            this.label_DurNomeanLeft.Location = new System.Drawing.Point(3, 179);
            this.label_DurNomeanLeft.Name = "label_DurNomeanLeft";
            this.label_DurNomeanLeft.Size = new System.Drawing.Size(13, 13);
            this.label_DurNomeanLeft.TabIndex = 9;
            this.label_DurNomeanLeft.Text = "_";
            // 
            // label_NomeanLeft
            // 
            this.label_NomeanLeft.AutoSize = true;
            this.label_NomeanLeft.Location = new System.Drawing.Point(3, 156);
            this.label_NomeanLeft.Name = "label_NomeanLeft";
            this.label_NomeanLeft.Size = new System.Drawing.Size(13, 13);
            this.label_NomeanLeft.TabIndex = 9;
            this.label_NomeanLeft.Text = "_";
            // 
            // checkBox_IsMeanLeft
            // 
            this.checkBox_IsMeanLeft.AutoSize = true;
            this.checkBox_IsMeanLeft.Location = new System.Drawing.Point(75, 201);
            this.checkBox_IsMeanLeft.Name = "checkBox_IsMeanLeft";
            this.checkBox_IsMeanLeft.Size = new System.Drawing.Size(75, 17);
            this.checkBox_IsMeanLeft.TabIndex = 7;
            this.checkBox_IsMeanLeft.Text = "Significant";
            this.checkBox_IsMeanLeft.UseVisualStyleBackColor = true;
            this.checkBox_IsMeanLeft.CheckedChanged += new System.EventHandler(this.checkBox_IsMean_CheckedChanged);
            // 
            // numericUpDown_PulseCountMeanLeft
            // 
            this.numericUpDown_PulseCountMeanLeft.Location = new System.Drawing.Point(115, 133);
            this.numericUpDown_PulseCountMeanLeft.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountMeanLeft.Name = "numericUpDown_PulseCountMeanLeft";
            this.numericUpDown_PulseCountMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseCountMeanLeft.TabIndex = 5;
            this.numericUpDown_PulseCountMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseCountMeanLeft.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_PulseCountMeanLeft_ValueChanged);
            // 
            // numericUpDown_PulseCountNoMeanLeft
            // 
            this.numericUpDown_PulseCountNoMeanLeft.Location = new System.Drawing.Point(6, 133);
            this.numericUpDown_PulseCountNoMeanLeft.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountNoMeanLeft.Name = "numericUpDown_PulseCountNoMeanLeft";
            this.numericUpDown_PulseCountNoMeanLeft.Size = new System.Drawing.Size(103, 20);
            this.numericUpDown_PulseCountNoMeanLeft.TabIndex = 6;
            this.numericUpDown_PulseCountNoMeanLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_PulseCountNoMeanLeft.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_PulseCountNoMeanLeft.ValueChanged += new System.EventHandler(this.numericUpDown_PulseCountNoMean_ValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 140);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(80, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "Samples count:";
            // 
            // button_Pattern1
            // 
            this.button_Pattern1.Location = new System.Drawing.Point(5, 232);
            this.button_Pattern1.Name = "button_Pattern1";
            this.button_Pattern1.Size = new System.Drawing.Size(648, 23);
            this.button_Pattern1.TabIndex = 5;
            this.button_Pattern1.Text = "1. Stimulus quantity: maximum; period: 100 ms; noise: off; value: 116 dB; duration: 200 us; " +
    "pulse quantity: 10; type: significant";
            this.button_Pattern1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern1.UseVisualStyleBackColor = true;
            this.button_Pattern1.Click += new System.EventHandler(this.button_Pattern1_Click);
            // 
            // button_Pattern2
            // 
            this.button_Pattern2.Location = new System.Drawing.Point(5, 261);
            this.button_Pattern2.Name = "button_Pattern2";
            this.button_Pattern2.Size = new System.Drawing.Size(648, 23);
            this.button_Pattern2.TabIndex = 5;
            this.button_Pattern2.Text = "2. Stimulus quantity: maximum; period: 100 ms; noise: off; value: 110 dB; duration: 200 us; " +
    "pulse quantity: 10; type: significant";
            this.button_Pattern2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern2.UseVisualStyleBackColor = true;
            this.button_Pattern2.Click += new System.EventHandler(this.button_Pattern2_Click);
            // 
            // button_Pattern3
            // 
            this.button_Pattern3.Location = new System.Drawing.Point(5, 290);
            this.button_Pattern3.Name = "button_Pattern3";
            this.button_Pattern3.Size = new System.Drawing.Size(648, 23);
            this.button_Pattern3.TabIndex = 5;
            this.button_Pattern3.Text = "3. Stimulus quantity: maximum; period: 100 ms; noise: off; value: 100 dB; duration: 200 us; " +
    "pulse quantity: 10; type: significant";
            this.button_Pattern3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern3.UseVisualStyleBackColor = true;
            this.button_Pattern3.Click += new System.EventHandler(this.button_Pattern3_Click);
            // 
            // button_Pattern4
            // 
            this.button_Pattern4.Location = new System.Drawing.Point(5, 319);
            this.button_Pattern4.Name = "button_Pattern4";
            this.button_Pattern4.Size = new System.Drawing.Size(648, 23);
            this.button_Pattern4.TabIndex = 5;
            this.button_Pattern4.Text = "4. Stimulus quantity: maximum; period: 100 ms; noise: off; value: 80 dB; duration: 200 us; " +
    "pulse quantity: 10; type: significant";
            this.button_Pattern4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern4.UseVisualStyleBackColor = true;
            this.button_Pattern4.Click += new System.EventHandler(this.button_Pattern4_Click);
            // 
            // button_Pattern5
            // 
            this.button_Pattern5.Location = new System.Drawing.Point(5, 348);
            this.button_Pattern5.Name = "button_Pattern5";
            this.button_Pattern5.Size = new System.Drawing.Size(648, 23);
            this.button_Pattern5.TabIndex = 5;
            this.button_Pattern5.Text = "5. Stimulus quantity: maximum; period: 100 ms; noise: off; value: 60 dB; duration: 200 us; " +
    "pulse quantity: 10; type: significant";
            this.button_Pattern5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button_Pattern5.UseVisualStyleBackColor = true;
            this.button_Pattern5.Click += new System.EventHandler(this.button_Pattern5_Click);
            // 
            // PhonoStimulatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "PhonoStimulatorControl";
            this.Size = new System.Drawing.Size(656, 604);
            this.panel_Next3.ResumeLayout(false);
            this.panel_Next3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StimulsCount)).EndInit();
            this.panel_Next2.ResumeLayout(false);
            this.panel_Next2.PerformLayout();
            this.panel_Next1.ResumeLayout(false);
            this.panel_Next1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelMeanLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelNoMeanLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationNoMeanLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationMeanLeft)).EndInit();
            this.groupBox_Right.ResumeLayout(false);
            this.groupBox_Right.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelNoMeanRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationMeanRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountNoMeanRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LevelMeanRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountMeanRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseDurationNoMeanRight)).EndInit();
            this.groupBox_Left.ResumeLayout(false);
            this.groupBox_Left.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountMeanLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PulseCountNoMeanLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// These are designer-held controls. Each left Mean and NoMean member has a Right twin at
        /// the same position in groupBox_Right, and the handlers are tied to them by name in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_FlipNoMeanLeft;
        private System.Windows.Forms.CheckBox checkBox_DirectionNoMeanLeft;
        private System.Windows.Forms.NumericUpDown numericUpDown_LevelNoMeanLeft;
        private System.Windows.Forms.CheckBox checkBox_FlipMeanLeft;
        private System.Windows.Forms.CheckBox checkBox_DirectionMeanLeft;
        private System.Windows.Forms.NumericUpDown numericUpDown_LevelMeanLeft;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseDurationMeanLeft;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseDurationNoMeanLeft;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseDurationNoMeanRight;
        private System.Windows.Forms.CheckBox checkBox_FlipNoMeanRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_LevelMeanRight;
        private System.Windows.Forms.CheckBox checkBox_DirectionNoMeanRight;
        private System.Windows.Forms.CheckBox checkBox_DirectionMeanRight;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox checkBox_FlipMeanRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseDurationMeanRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_LevelNoMeanRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseCountNoMeanRight;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseCountNoMeanLeft;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseCountMeanRight;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numericUpDown_PulseCountMeanLeft;
        private System.Windows.Forms.CheckBox checkBox_IsMeanRight;
        private System.Windows.Forms.CheckBox checkBox_IsMeanLeft;
        /// <summary>
        /// The Nomean and Mean labels show the frequency readout and the DurNomean and DurMean
        /// labels show the period readout. Only the refrash methods write them, after the
        /// designer's placeholder text.
        /// </summary>
        private System.Windows.Forms.Label label_NomeanLeft;
        private System.Windows.Forms.Label label_NomeanRight;
        private System.Windows.Forms.Label label_MeanRight;
        private System.Windows.Forms.Label label_MeanLeft;
        private System.Windows.Forms.Label label_DurNomeanRight;
        private System.Windows.Forms.Label label_DurMeanRight;
        private System.Windows.Forms.Label label_DurMeanLeft;
        private System.Windows.Forms.Label label_DurNomeanLeft;
        private System.Windows.Forms.Button button_Pattern1;
        private System.Windows.Forms.Button button_Pattern2;
        private System.Windows.Forms.Button button_Pattern3;
        private System.Windows.Forms.Button button_Pattern4;
        private System.Windows.Forms.Button button_Pattern5;
        /// <summary>
        /// The two group boxes contain the left and right control sets, and panel_Next3 holds them
        /// together with the pattern buttons and the row captions.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_Right;
        private GroupBox groupBox_Left;
        #endregion
    }
}

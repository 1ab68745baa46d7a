/*
 * A WinForms panel for an amplifier module that shows the device's settings, runs monitoring and
 * impedance measurement, and displays live per-channel statistics. moduleSet fills the controls
 * from the module's capabilities. When moduleState is true it copies the device's settings into
 * the UI; when false it pushes the UI's retained choices to the device. It then calls
 * adcModeRefresh, which sizes every per-channel array, filter and plot channel to the current
 * channel set. During monitoring, samplesStimulsDataEventSyncHandler filters each packet in place,
 * feeds the counters, accumulators, FFT capture and plotter, and timer_RefreshInfo_Tick swaps the
 * accumulators under lock(this) once a second and prints them. Monitoring and impedance share the
 * configuration lock done by cfgChangeDisable and cfgChangeEnable.
 */
using System;
using System.Windows.Forms;
using MelraVex.Hardware;
using System.Drawing;
using MelraVex.Hardware.Devices;
using System.Threading;
using MelraVex.MathLib.Filters;
using MelraVex.Hardware.Common;
using System.Linq;

using System.Collections.Generic;

using System.Text;
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices.Controls
{
    public partial class AmplifierControl : ModuleExtBaseControl
    {
        /// <summary>
        /// Set by moduleSet and set to null at the end of moduleClear, so every handler that
        /// dereferences it depends on a module being attached.
        /// </summary>
        IAmplifier moduleInterface;
        
        /// <summary>
        /// Channel list saved by moduleClear from the outgoing module; moduleSet reapplies it to
        /// the next module when moduleState is false.
        /// </summary>
        IList<int> selectedChannels;
        
        /// <summary>
        /// The Y scale starts at the last item (500 mV/mm) and the FFT size at the first (2048).
        /// The interval bounds are copied here because the designer never assigns a Value to those
        /// two boxes, so their ValueChanged handlers have not filled the fields.
        /// </summary>
        public AmplifierControl()
        {
            InitializeComponent();

            comboBox_YScaleMonitoring.SelectedIndex = comboBox_YScaleMonitoring.Items.Count - 1;
            comboBox_PointsCount.SelectedIndex = 0;
            intervalMin = (int)numericUpDown_IntervalMin.Value;
            intervalMax = (int)numericUpDown_IntervalMax.Value;
        }

        public override bool IsResizingAdapted
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// channelsIndexes maps a position in the packet's ChannelsSamples to a device channel
        /// number, and channelsCount is its length. Both are set only in adcModeRefresh, and
        /// channelsCount sizes every per-channel array below.
        /// </summary>
        int channelsCount;
        IList<int> channelsIndexes;

        #region Работа в реальном времени

        /// <summary>
        /// Accumulators since the last timer tick, filled by the data handler. Min and max start at
        /// double.MaxValue and double.MinValue so that the first sample replaces both.
        /// </summary>
        double[] curves_min;
        double[] curves_max;
        double[] curves_sum;
        double[] curves_sum_squ;

        /// <summary>
        /// Snapshots taken under lock in timer_RefreshInfo_Tick. T_Curves_MaxMin is also copied out
        /// by the callback given to impedanceCalculatorControl1.
        /// </summary>
        double[] T_Curves_MaxMin;
        double[] T_Curves_Sum;
        double[] T_Curves_Sum_Squ;

        /// <summary>
        /// Seconds from the last event of the previous packet to that packet's end. The value -1
        /// means unknown, so the first event after a start, a reset or a gap in the data starts the
        /// chain instead of being paired with an earlier one.
        /// </summary>
        private double intervalFromLastStimulToEndPaket = -1;

        /// <summary>
        /// The last value holds the most recent nonzero gap size, and the total sums all gaps;
        /// afterModuleOn zeroes both.
        /// </summary>
        private double lastMissingSamplesCount = 0;
        private double totalMissingSamplesCount = 0;


        #endregion

        /// <summary>
        /// The order matters: the calibration, the ADC mode list and AdcModeIndex must all be
        /// settled before adcModeRefresh reads CapAdcModes[AdcModeIndex] to size the arrays and the
        /// plotter.
        /// </summary>
        protected override void moduleSet(IModule module, bool moduleState)
        {
            base.moduleSet(module, moduleState);

            moduleInterface = (IAmplifier)module;

            label_ActiveChannelsCountMax.Text = string.Format("Maximum number of active channels is {0}", moduleInterface.ActiveChannelsCountMax);

            impedanceControl1.ImpElectrodeNames = moduleInterface.DbgAllImpedanceElectrodeNames;


            channelsControl1.ModuleSet(moduleInterface.Channels, moduleState);

            // The calibration controls are enabled only when the module lists at least one
            // calibration frequency; otherwise they are disabled and unchecked.
            if (moduleInterface.CapSupportedCalibrationFreq.Count >0)
            {

                // The index is read before comboBoxInit clears the items, because clearing a
                // ComboBox resets SelectedIndex to -1.
                int indx = comboBox_CalibrationFreq.SelectedIndex;
                comboBoxInit(comboBox_CalibrationFreq, moduleInterface.CapSupportedCalibrationFreq);
                comboBox_CalibrationFreq.Enabled = true;
                checkBox_Calibration.Enabled = true;

                if (moduleState)
                {
                    comboBox_CalibrationFreq.SelectedIndex = moduleInterface.CalibrationFreqIndex;
                    checkBox_Calibration.Checked = moduleInterface.IsCalibration;
                }
                else
                {
                    // The previous selection survives only if it fits the new list. For example,
                    // an old index of 3 with a two-item list falls back to the module's
                    // CalibrationFreqIndex, while an index of 1 is written to both the module and
                    // the combo by the chained assignment.
                    if (indx < 0 || indx >= comboBox_CalibrationFreq.Items.Count)
                        comboBox_CalibrationFreq.SelectedIndex = moduleInterface.CalibrationFreqIndex;
                    else
                        comboBox_CalibrationFreq.SelectedIndex = moduleInterface.CalibrationFreqIndex = indx;

                    // In UI-to-device mode the checkbox is the source of truth for calibration.
                    moduleInterface.IsCalibration = checkBox_Calibration.Checked;

                }
            }
            else
            {
                comboBox_CalibrationFreq.Enabled = false;
                checkBox_Calibration.Enabled = false;
                checkBox_Calibration.Checked = false;
            }


            // The ADC mode selection is saved before Items.Clear resets it, so it can be restored
            // below once AdcModeIndex is known.
            int adc_mode = comboBox_AdcSet.SelectedIndex;
            comboBox_AdcSet.Items.Clear();
            foreach (AdcModeDescription adcModeDescription in moduleInterface.CapAdcModes)
                comboBox_AdcSet.Items.Add(adcModeDescription.ToString());


            // A null result skips both the restore step and the label update.
            IList<int> channels = moduleInterface.ActiveChannelsCreateArray();
            if (channels != null)
            {
                // Saved channels that the new module lacks are dropped. For example, saved {0, 5,
                // 9} with CapChannelsCount 8 becomes {0, 5}, which is then selected on the device.
                if (!moduleState && (selectedChannels != null))
                {
                    List<int> arr = new List<int>();
                    int cnt = moduleInterface.CapChannelsCount;
                    foreach (int ch in selectedChannels)
                        if (ch < cnt)
                            arr.Add(ch);
                    channels = arr;
                    moduleInterface.ActiveChannelsSelect(channels);
                }

                // The label shows each channel preceded by a space, for example " 0 5".
                StringBuilder sb = new StringBuilder();
                foreach (int ch in channels)
                    sb.AppendFormat(" {0}", ch);
                label_SelectedChannels.Text = sb.ToString();
            }



            // A negative CapImpedanceMeasureFreq is treated as no impedance support, which
            // disables the start button.
            if (moduleInterface.CapImpedanceMeasureFreq < 0)
            {
                label_Impedance.Text = "Impedance measurement not supported";
                button_ImpedanceStartStop.Enabled = false;
            }
            else
            {
                impedanceControl1.ImpMeasureFrequence = moduleInterface.CapImpedanceMeasureFreq;
                label_Impedance.Text = string.Format("мeasuring the impedance at the frequency of {0} Hz.", moduleInterface.CapImpedanceMeasureFreq.ToString());
                button_ImpedanceStartStop.Enabled = true;
            }


            // The FFT channel box covers device channel numbers; for example, 32 channels allow 0
            // to 31. fftAddSamples aborts if the chosen channel is not active.
            numericUpDown_ChannelNumber.Maximum = moduleInterface.CapChannelsCount - 1;

            if (moduleState)
            {
                checkBox_Group.Checked = moduleInterface.Group;
                comboBox_AdcSet.SelectedIndex = moduleInterface.AdcModeIndex;
            }
            else
            {
                moduleInterface.Group = checkBox_Group.Checked;
                
                // This uses the same fallback as the calibration index: an out-of-range saved mode
                // takes the module's AdcModeIndex, otherwise the saved mode is written to the
                // module.
                if (adc_mode < 0 || adc_mode >= comboBox_AdcSet.Items.Count)
                    comboBox_AdcSet.SelectedIndex = (moduleInterface.AdcModeIndex);
                else
                    comboBox_AdcSet.SelectedIndex = moduleInterface.AdcModeIndex = adc_mode;
            }


            // Channel selection is offered only for modes whose ChannelsIndexes is null, that is,
            // modes that use the device's active-channel list instead of a fixed set.
            button_SelectChannels.Visible = label_SelectedChannels.Visible = moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex].ChannelsIndexes == null;

            adcModeRefresh();

            dataPlotter.Enabled = true;
            timerRefreshInfo.Enabled = true;
        }

        /// <summary>
        /// The channel selection has to be read before moduleInterface is set to null, since
        /// ActiveChannelsCreateArray is called on it.
        /// </summary>
        protected override void moduleClear()
        {
            toDefault();

            selectedChannels = moduleInterface.ActiveChannelsCreateArray();


            timerRefreshInfo.Enabled = false;

            channelsControl1.ModuleClear();



            moduleInterface = null;

            base.moduleClear();
        }

        /// <summary>
        /// This resets only the UI run state and the config lock; it does not call MonitoringStop
        /// or ImpedanceStop itself.
        /// </summary>
        private void toDefault()
        {
            if (monitoringIsRun)
                setMonitoringIsNotRun();
            if (impIsRun)
                setImpIsNotRun();

            cfgChangeEnable();
        }

        protected override void afterModuleOn()
        {
            base.afterModuleOn();

            // The missing-sample counters restart each time the module is switched on.
            lastMissingSamplesCount = 0;
            totalMissingSamplesCount = 0;
        }

        protected override void beforeModuleOff()
        {
            toDefault();

            base.beforeModuleOff();
        }

        /// <summary>Инициализация комбо-бокса (заполнение возможных значений)</summary>
        private void comboBoxInit(ComboBox cb, ReadOnlyCollection<float> c)
        {
            // Items are added in collection order, so an item's index equals its index in the
            // collection; the handlers pass SelectedIndex straight to CalibrationFreqIndex.
            cb.Items.Clear();
            foreach (float v in c)
                cb.Items.Add(v.ToString());
        }

        /// <summary>
        /// The selection is written to the module only when isUser is true, so selections made by
        /// moduleSet do not write back through this handler.
        /// </summary>
        private void comboBox_CalibratonFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isUser)
                moduleInterface.CalibrationFreqIndex = comboBox_CalibrationFreq.SelectedIndex;
        }


        private void checkBox_Group_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser)
                moduleInterface.Group = checkBox_Group.Checked;
        }

        /// <summary>
        /// Rebuilds all per-channel state for the current ADC mode: the channel map, the
        /// accumulator arrays, the rejector and band filters, the filter editor controls and the
        /// plotter channels. It must run whenever the mode or the active channel set changes,
        /// before packets for the new layout arrive.
        /// </summary>
        private void adcModeRefresh()
        {
            AdcModeDescription adcMode = moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex];

            if (adcMode.ChannelsIndexes == null)
                channelsIndexes = moduleInterface.ActiveChannelsCreateArray();
            else
                channelsIndexes = adcMode.ChannelsIndexes;
            channelsCount = channelsIndexes.Count;

            // The sample rate both configures the plotter's time axis and serves as the sampling
            // frequency for every filter built below.
            double freq = dataPlotter.SamplesRateInSamplesPerSecond = adcMode.Frequence;

            curves_min = new double[channelsCount];
            curves_max = new double[channelsCount];
            curves_sum = new double[channelsCount];
            curves_sum_squ = new double[channelsCount];

            T_Curves_MaxMin = new double[channelsCount];
            T_Curves_Sum = new double[channelsCount];
            T_Curves_Sum_Squ = new double[channelsCount];


            // The rebuilt rejectors take their Active state from the checkbox, while filtersEnable
            // is a new array that starts with every entry false.
            bool re_filtr_enable = checkBox_Rejector.Checked;
            re_filters = new Filter[channelsCount];
            filters = new Filter[channelsCount];
            filtersEnable = new bool[channelsCount];
            // The old editors are disposed, which removes them from panel_ChannelFilters before
            // the new set is added.
            if (filterControls != null)
                foreach (FilterParamsControl filterControl in filterControls)
                    filterControl.Dispose();
            filterControls = new FilterParamsControl[channelsCount];

            // The loop runs backward because a Dock.Top control added later is placed above
            // earlier ones, so position 0 ends up at the top of the panel.
            for (int inx = channelsCount - 1; inx >= 0; inx--)
            {
                re_filters[inx] = new IIRFilterRejector(50, 40, (float)freq);
                re_filters[inx].Active = re_filtr_enable;

                FilterParamsControl filterCtrl = new FilterParamsControl(inx, freq, channelsIndexes[inx].ToString());
                filterCtrl.Dock = DockStyle.Top;
                filterCtrl.Parent = panel_ChannelFilters;
                filterCtrl.FilterParamsChange += new EventHandler(filterControl_FilterParamsChange);
                filterCtrl.FilterIsEnableChange += new EventHandler(filterControl_FilterIsEnableChange);
                filters[inx] = CreateFilter(filterCtrl);
                filterControls[inx] = filterCtrl;
            }

            // Curves are stacked by the Interval step. For example, a step of 30 places channels
            // at 30, 60 and 90.
            float interval = translateIndexToUnitsPerMillimeter[comboBox_YScaleMonitoring.SelectedIndex];
            int curveStepY = (int)numericUpDown_Interval.Value;
            int yCal = curveStepY;
            DataPlotter.ChannelParams[] dataPlotterChannels = new DataPlotter.ChannelParams[channelsCount];
            for (int i = 0; i < channelsCount; i++)
            {
                dataPlotterChannels[i] = new DataPlotter.ChannelParams(channelsIndexes[i].ToString(), yCal, interval, 1);
                yCal += curveStepY;
                curves_min[i] = double.MaxValue;
                curves_max[i] = double.MinValue;
                curves_sum[i] = 0;
                curves_sum_squ[i] = 0;
            }
            dataPlotter.Configure(dataPlotterChannels, moduleInterface.CapEventChannelsCount);

            // The first time, the index is -1; setting it to 9 (10 ms/mm) raises
            // SelectedIndexChanged, which applies the scale. Later calls reapply the current
            // choice directly.
            if (comboBox_XScaleMonitoring.SelectedIndex < 0)
                comboBox_XScaleMonitoring.SelectedIndex = 9;
            else
                setChannelsCurvesTimeScaleMonitoring();

            refreshImpedanceControlConfig();
        }

        /// <summary>
        /// A FilterFreqMin of 0 selects a low-pass design at FilterFreqMax; any other minimum
        /// selects a band design between the two. The "0 ... 20 Hz" preset therefore gives a
        /// low-pass filter. The new filter is Reset, so it starts with no history.
        /// </summary>
        private Filter CreateFilter(FilterParamsControl filterControl)
        {
            double[][] filter;
            if (filterControl.FilterFreqMin == 0)
                filter = MelraVex.MathLib.Filters.ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.LF, 4, 1, filterControl.FilterSamplingFreq, filterControl.FilterFreqMax);
            else
                filter = MelraVex.MathLib.Filters.ButterworthIIRF_Designing.GetCoefficients_1_Standard(FilterType.Band, 4, 1, filterControl.FilterSamplingFreq, filterControl.FilterFreqMin, filterControl.FilterFreqMax);

            Filter f = new IIRFilter(filter[0], filter[1]);
            f.Reset();
            return f;
        }

        private void filterControl_FilterIsEnableChange(object sender, EventArgs e)
        {
            FilterParamsControl filterControl = (FilterParamsControl)sender;
            // The same lock(this) is held by the timer tick while it snapshots the accumulators.
            lock (this)
            {
                filtersEnable[filterControl.FilterIndex] = filterControl.FilterIsEnable;
            }
        }

        private void filterControl_FilterParamsChange(object sender, EventArgs e)
        {
            // The filter is designed outside the lock; only the array slot swap happens inside it.
            Filter f = CreateFilter((FilterParamsControl)sender);

            lock (this)
            {
                filters[((FilterParamsControl)sender).FilterIndex] = f;
            }
        }

        #region Обработка тестовых сообщений

        /// <summary>
        /// One counter per event Index from 0 to 9; events with a higher Index are not counted.
        /// </summary>
        int[] totalStimulsCounter = new int[10];

        /// <summary>
        /// This overload ignores the cancellation token and forwards the data to the
        /// single-argument handler.
        /// </summary>
        private void samplesStimulsDataEventSyncHandler(CancellationToken ct, AmplifierMonitoringDataOld args)
        {
            samplesStimulsDataEventSyncHandler(args);
        }

        /// <summary>
        /// The steps must stay in this order because filtering overwrites ChannelsSamples in place.
        /// Every later step (duplicate checks, statistics, FFT capture and plotting) therefore sees
        /// the filtered samples.
        /// </summary>
        private void samplesStimulsDataEventSyncHandler(AmplifierMonitoringDataOld args)
        {
            if (args.Data.MissingSamplesCount != 0)
            {
                lastMissingSamplesCount = args.Data.MissingSamplesCount;
                totalMissingSamplesCount += args.Data.MissingSamplesCount;
            }


            int packetSampleCount = args.Data.SamplesCount;
            int packetStimulsCount = args.Data.StimulsCount;

            // Counts events since monitoring started; the autostop check at the end reads it.
            autoStopCounter += packetStimulsCount;


            for (int i = 0; i < channelsCount; i++)
            {
                // The rejector's DoFilter is called for every channel and its Active flag follows
                // checkBox_Rejector. The band filter runs only when filtersEnable is set. Both
                // write back into the same array.
                re_filters[i].DoFilter(args.Data.ChannelsSamples[i], args.Data.ChannelsSamples[i], 0, 0, packetSampleCount);
                if (filtersEnable[i])
                    filters[i].DoFilter(args.Data.ChannelsSamples[i], args.Data.ChannelsSamples[i], 0, 0, packetSampleCount);
            }


            // stimulInx counts down while i counts up, so each of the packet's packetStimulsCount
            // events is visited once.
            for (int stimulInx = packetStimulsCount, i = 0; stimulInx > 0; stimulInx--, i++)
            {
                var stimul = args.Data.Stimuls[i];
                if (stimul.Index < totalStimulsCounter.Length)
                    totalStimulsCounter[stimul.Index]++;
            }


            #region 
            if (args.Data.ChannelsSamples != null)
            {
                foreach (var chSamples in args.Data.ChannelsSamples)
                {
                    // Across all channels, samplesDoubling1 counts samples equal to the one
                    // before, and samplesDoubling2 counts a pattern where the values at i and i-1
                    // repeat those at i-2 and i-3. Both checks stay within one packet.
                    for (int i = 1; i < packetSampleCount; i++)
                    {
                        if (chSamples[i] == chSamples[i - 1])
                            samplesDoubling1++;
                        if (i >= 3)
                            if ((chSamples[i] == chSamples[i - 2]) && (chSamples[i - 1] == chSamples[i - 3]))
                                samplesDoubling2++;
                    }
                }



                // Only channel 0 is used here. The code measures the distance between successive
                // positions where a sample equals its predecessor, and counts distances strictly
                // between intervalMin and intervalMax. prevSample and prevPosition carry over
                // between packets.
                var samples = args.Data.ChannelsSamples[0];
                for (int i = 0; i < packetSampleCount; i++)
                {
                    var sample = samples[i];
                    if (prevSample == sample)
                    {
                        if (isPrevPosition)
                        {
                            int currentInterval = i - prevPosition;
                            if (currentInterval > intervalMin && currentInterval < intervalMax)
                                samplesStatistics.Update(currentInterval);
                        }

                        isPrevPosition = true;
                        prevPosition = i;
                    }
                    prevSample = sample;
                }
                // This makes the last repeat position relative to the next packet. For example, a
                // repeat at 90 in a 100-sample packet becomes -10, so a repeat at 15 in the next
                // packet gives an interval of 25.
                if (isPrevPosition)
                    prevPosition -= packetSampleCount;
            }
            #endregion


            // A gap in the data makes the last-event distance unknown, so the next event is not
            // paired across the gap.
            if (args.Data.MissingSamplesCount != 0)
                intervalFromLastStimulToEndPaket = -1;

            // Offsets are in seconds from the packet start. For example, in a packet of 1000
            // samples at 1000 Hz with its last event at 0.8, 0.2 s remains; if the next packet's
            // first event is at 0.3, the recorded interval is 0.5.
            if (packetStimulsCount == 0)
            {
                if (intervalFromLastStimulToEndPaket >= 0)
                    intervalFromLastStimulToEndPaket += (double)packetSampleCount / moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex].Frequence;
            }
            else
            {
                if (intervalFromLastStimulToEndPaket >= 0)
                    intervalalsStatistics.Update(args.Data.Stimuls[0].Offset + intervalFromLastStimulToEndPaket);
                for (int i = 1; i < packetStimulsCount; i++)
                    intervalalsStatistics.Update(args.Data.Stimuls[i].Offset - args.Data.Stimuls[i - 1].Offset);

                intervalFromLastStimulToEndPaket = (double)packetSampleCount / moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex].Frequence - args.Data.Stimuls[packetStimulsCount - 1].Offset;
            }


            // Curve_Count counts samples per channel, not across channels, so the timer divides
            // each channel's sums by it directly.
            for (int i = 0; i < channelsCount; i++)
            {
                float[] channel = args.Data.ChannelsSamples[i];
                for (int sampleInx = 0; sampleInx < packetSampleCount; sampleInx++)
                {
                    float val = channel[sampleInx];
                    if (val < curves_min[i])
                        curves_min[i] = val;
                    if (val > curves_max[i])
                        curves_max[i] = val;
                    curves_sum[i] += val;
                    curves_sum_squ[i] += val * val;
                }
            }
            Curve_Count += packetSampleCount;


            fftAddSamples(args.Data.ChannelsSamples);


            dataPlotter.WriteData(args.Data);


            // When Autostop is checked, monitoring stops once more than five events have arrived
            // since the start, and the button returns to Start.
            if (checkBox_AutoStop.Checked)
            {
                if (autoStopCounter > 5)
                {
                    moduleInterface.MonitoringStop();
                    setMonitoringIsNotRun();
                }
            }
        }


        #endregion
        float[] synchCurveData = new float[1000];

        /// <summary>
        /// A small frequency table of distinct values. An incoming value within 1e-15 of a stored
        /// one increments that entry's count. A new distinct value is dropped once the fixed
        /// capacity is full, and the lookup is a linear search.
        /// </summary>
        class IntervalalsStatistics
        {
            int interval_cnt_len = 0;
            Interval[] intervals;


            public IntervalalsStatistics(int size)
            {
                intervals = new Interval[size];
            }

            public int ElementsCount { get { return interval_cnt_len; } }

            /// <summary>
            /// Only the length is reset; later Update calls overwrite the old slots.
            /// </summary>
            public void Clear()
            {
                interval_cnt_len = 0;
            }

            public void Update(double interval)
            {
                for (int i = 0; i < interval_cnt_len; i++)
                {
                    if (Math.Abs(intervals[i].interval - interval) < 1e-15)
                    {
                        intervals[i].cont++;
                        return;
                    }
                }
                if (interval_cnt_len < intervals.Length)
                {
                    intervals[interval_cnt_len] = new Interval(interval);
                    interval_cnt_len++;
                }
            }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("Total events with an interval:");
                for (int i = 0; i < interval_cnt_len; i++)
                    builder.AppendFormat("  {0:F18} - {1}\n", intervals[i].interval, intervals[i].cont);
                return builder.ToString();
            }


            struct Interval
            {
                public double interval;
                public int cont;
                public Interval(double interval)
                {
                    this.interval = interval;
                    this.cont = 1;
                }
            }
        }

        /// <summary>
        /// The first table tracks event-to-event times in seconds and the second tracks repeat
        /// distances in samples; each holds up to 10 distinct values.
        /// </summary>
        IntervalalsStatistics intervalalsStatistics = new IntervalalsStatistics(10);
        IntervalalsStatistics samplesStatistics = new IntervalalsStatistics(10);

        float prevSample = 0;
        /// <summary>
        /// False means there is no earlier repeat to measure from. The Reset button and the
        /// interval bound handlers clear it.
        /// </summary>
        bool isPrevPosition = false;


        /// <summary>
        /// Runs every 1000 ms while a module is set. The event and duplicate text is rebuilt on
        /// every tick, while the channel table changes only when samples arrived since the last
        /// tick.
        /// </summary>
        private void timer_RefreshInfo_Tick(object sender, EventArgs e)
        {
            StringBuilder builder = new StringBuilder();



            builder.Length = 0;
            builder.AppendLine("Total events with the index:");
            for (int i = 0; i < totalStimulsCounter.Length; i++)
                builder.AppendFormat("  {0} - {1}\n", i, totalStimulsCounter[i]);
            builder.AppendFormat("Duplicate samples {0} _ {1}\n", samplesDoubling1, samplesDoubling2);
            builder.Append(intervalalsStatistics.ToString());
            builder.Append(samplesStatistics.ToString());
            label_Info.Text = builder.ToString();
            label_MissingSamples.Text = string.Format("Missing samples quantity:\r\n   at last time ...... {0}\r\n   total ............. {1}", lastMissingSamplesCount, totalMissingSamplesCount);


            int K;
            // The sums are copied and cleared as one step under the lock, so the filter-change
            // handlers, which also lock this, never run in the middle of the swap.
            lock (this)
            {
                K = Curve_Count;
                if (K > 0)
                {
                    Array.Copy(curves_sum, T_Curves_Sum, channelsCount);
                    Array.Copy(curves_sum_squ, T_Curves_Sum_Squ, channelsCount);
                    Array.Clear(curves_sum, 0, channelsCount);
                    Array.Clear(curves_sum_squ, 0, channelsCount);
                    for (int i = 0; i < channelsCount; i++)
                    {

                        T_Curves_MaxMin[i] = curves_max[i] - curves_min[i];
                        curves_min[i] = double.MaxValue;
                        curves_max[i] = double.MinValue;
                    }
                    K = Curve_Count;
                    Curve_Count = 0;
                }
            }

            // With K equal to 0 the table keeps its previous contents instead of dividing by zero.
            if (K > 0)
            {
                
                builder.Length = 0;
                builder.Append("Channel|Peak-to-Peak(mV)|  Average(mV)|      RMS(mV)\n-------+----------------+-------------+-------------\n");
                for (int i = 0; i < channelsCount; i++)
                {
                    // The RMS column is the square root of the mean of squares minus the squared
                    // mean. For example, samples of 0.001 and 0.003 give a mean of 0.002, a mean
                    // square of 5e-6 and a result of 0.001, shown as 1 after the ×1000 scaling to
                    // the mV columns.
                    double e_average = T_Curves_Sum[i] / K;
                    builder.AppendFormat("{0,7}|{1,16:N6}|{2,13:N6}|{3,13:N5}\n", channelsIndexes[i], T_Curves_MaxMin[i]*1000.0, e_average * 1000.0, Math.Sqrt(T_Curves_Sum_Squ[i] / K - e_average * e_average)*1000.0);
                }


                label_Parameters.Text = builder.ToString();
            }
        }

        private void comboBox_AdcSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isUser)
            {
                int adc_mode = comboBox_AdcSet.SelectedIndex;
                moduleInterface.AdcModeIndex = adc_mode;

                // As in moduleSet, channel selection is shown only for modes without a fixed
                // channel list.
                button_SelectChannels.Visible = label_SelectedChannels.Visible = moduleInterface.CapAdcModes[adc_mode].ChannelsIndexes == null;

                adcModeRefresh();

                refreshImpedanceControlConfig();
            }

        }

        /// <summary>
        /// Labels the impedance calculator with the channel numbers of the combo's selected mode.
        /// Its callback copies the latest peak-to-peak snapshot into the caller's array and returns
        /// true; that array must be at least channelsCount long.
        /// </summary>
        private void refreshImpedanceControlConfig()
        {
            IList<int> chs = moduleInterface.CapAdcModes[comboBox_AdcSet.SelectedIndex].ChannelsIndexes;
            if (chs == null)
                chs = moduleInterface.ActiveChannelsCreateArray();

            int cnt = chs.Count;
            string[] names = new string[cnt];
            int idx = 0;
            foreach (int ch in chs)
            {
                names[idx] = ch.ToString();
                idx++;
            }

            impedanceCalculatorControl1.Config(names, arr =>
            {
                Array.Copy(T_Curves_MaxMin, arr, T_Curves_MaxMin.Length);
                return true;
            });
        }

        /// <summary>
        /// Collects fftPointsCountTotal samples of one channel across packets into fftData. On
        /// completion it transforms them in place, turns the result into scaled magnitudes and
        /// shrinks fftData to half the point count.
        /// </summary>
        void fftAddSamples(float[][] data)
        {
            if (fftStart)
            {
                // data holds only the active channels, so the device channel number is mapped to
                // its position among them.
                int channelIndex = channelsIndexes.IndexOf(fftChannelNumber);
                // If the chosen channel is not active, the capture is cancelled and the button and
                // cursor are restored.
                if (channelIndex < 0)
                {
                    fftStart = false;
                    button_FreqJob.Enabled = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
                float[] channel = data[channelIndex];
                int count = channel.Length;
                // The last packet contributes only the remainder. For example, with 2048 points
                // and 1000-sample packets, 1000, 1000 and then 48 samples are copied.
                if (count > fftPointsCount)
                {
                    count = fftPointsCount;
                    fftPointsCount = 0;
                }
                else
                {
                    fftPointsCount -= count;
                }

                Array.Copy(channel, 0, fftData, fftPosition, count);
                fftPosition += count;

                if (fftPointsCount <= 0)
                {
                    // Bin i corresponds to freq_sampl*i/N. For example, at 1000 Hz with N = 2048,
                    // bin 1 is about 0.49 Hz.
                    int fftCount = fftPointsCountTotal / 2;

                    float[] freqs = new float[fftCount];

                    float freq_sampl = moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex].Frequence;
                    for (int i = 0; i < fftCount; i++)
                        freqs[i] = freq_sampl * i / fftPointsCountTotal;

                    // After the transform, element 0 is zeroed, element 1 is scaled into kk, and
                    // the data from index 2 on is read as real and imaginary pairs.
                    realfft.realfastfouriertransform(ref fftData, fftPointsCountTotal, false);

                    //нулевая
                    fftData[0] = 0;


                    //крайняя
                    double kk = fftK * fftData[1];

                    // Each pair's magnitude times fftK is written back in order. For N = 2048, the
                    // pairs at 2 to 2047 fill indexes 1 to 1023. The later Resize to fftCount
                    // (1024) keeps indexes 0 to 1023.
                    int index = 1, fftIndex = 2;
                    for (int i = fftCount - 1; i > 0; i--)
                    {
                        double re = fftData[fftIndex];
                        fftIndex++;
                        double im = fftData[fftIndex];
                        fftIndex++;
                        fftData[index] = fftK * Math.Sqrt(re * re + im * im);
                        index++;
                    }

                    //крайняя
                    fftData[index] = kk;

                    Array.Resize(ref fftData, fftCount);
                    fftStart = false;
                    button_FreqJob.Enabled = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }



        /// <summary>
        /// Arms a capture. The point count comes from the combo text, the channel from the number
        /// box, and the scale factor from tabl at the same combo index; for 2048 points, fftK is
        /// 10000/5.6, about 1785.7. Nothing happens until packets reach fftAddSamples.
        /// </summary>
        void selectedBand()
        {
            string s = (string)comboBox_PointsCount.SelectedItem;

            if (s == null)
                return;

            fftPointsCountTotal = fftPointsCount = int.Parse(s);
            fftData = new double[fftPointsCount];
            fftChannelNumber = (int)numericUpDown_ChannelNumber.Value;
            fftK = 10000.0 / tabl[comboBox_PointsCount.SelectedIndex];

            fftPosition = 0;
            fftStart = true;
            button_FreqJob.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// fftPointsCount counts the samples still needed, fftPointsCountTotal the requested size,
        /// and fftPosition the next write index in fftData.
        /// </summary>
        double[] fftData;
        bool fftStart;
        int fftChannelNumber;
        int fftPointsCount;
        int fftPointsCountTotal;
        int fftPosition;

        double fftK;


        /// <summary>
        /// Holds one entry per comboBox_PointsCount item, in the same order.
        /// </summary>
        static double[] tabl = new double[]{ 5.6, 11.2, 21.2, 34.6, 82.2, 122.8, 358.1, 698.2, 1255.8, 2108.2 };
        private void button1_Click(object sender, EventArgs e)
        {
            selectedBand();
        }

        private void button_Maxs_Click(object sender, EventArgs e)
        {
           
        }




        /// <summary>
        /// Clears the event and interval statistics. The missing-sample counters and the
        /// per-channel accumulators are left unchanged.
        /// </summary>
        private void button_ResetInfo_Click(object sender, EventArgs e)
        {
            Array.Clear(totalStimulsCounter, 0, totalStimulsCounter.Length);


            intervalFromLastStimulToEndPaket = -1;

            intervalalsStatistics.Clear();
            samplesStatistics.Clear();
            isPrevPosition = false;
            samplesDoubling1 = 0;
            samplesDoubling2 = 0;
        }

        private void checkBox_Calibration_CheckedChanged(object sender, EventArgs e)
        {
            if (isUser)
                moduleInterface.IsCalibration = checkBox_Calibration.Checked;
        }

        Filter[] filters;
        bool[] filtersEnable;
        FilterParamsControl[] filterControls;

        Filter[] re_filters;

        /// <summary>
        /// Indexed in parallel with the comboBox_XScaleMonitoring items, so item i's text and entry
        /// i must stay in step.
        /// </summary>
        private static readonly float[] translateIndexToSecondPerMillimeter = new float[]
        {
            10,  //10 sec/mm
            5,   //5 sec/mm
            2,   //2 sec/mm
            1,    //1 sec/mm
            0.5f, //0,5 sec/mm
            0.2f, //0,2 sec/mm
            0.1f,  //0,1 sec/mm
            0.05f,  //50 ms/mm 
            0.02f,  //20 ms/mm 
            0.01f,  //10 ms/mm 
            0.005f,   //5 ms/mm 
            0.002f,   //2 ms/mm 
            0.001f,   //1 ms/mm 
            0.0005f,   //0,5 ms/mm 
            0.0002f,   //0,2 ms/mm 
            0.0001f,  //0,1 ms/mm 
            50e-6f,   //50 us/mm 
            40e-6f,   //40 us/mm 
            20e-6f,   //20 us/mm 
            10e-6f,   //10 us/mm 
            5e-6f,   //5 us/mm 
            2e-6f,  //2 us/mm 
            1e-6f //1 us/mm 
        };

        /// <summary>
        /// Indexed in parallel with the comboBox_YScaleMonitoring items; the values are in volts
        /// per millimetre.
        /// </summary>
        private static readonly float[] translateIndexToUnitsPerMillimeter = new float[]
        {
            10e-9f, //10 nV/mm 
            20e-9f,    //20 nV/mm 
            50e-9f,    //50 nV/mm 
            100e-9f,    //100 nV/mm 
            200e-9f, //200 nV/mm 
            500e-9f,    //500 nV/mm 
            1e-6f,    //1 uV/mm 
            2e-6f,    //2 uV/mm 
            5e-6f,    //5 uV/mm 
            10e-6f, //10 uV/mm 
            20e-6f,   //20 uV/mm 
            50e-6f,   //50 uV/mm 
            100e-6f,    //100 uV/mm 
            200e-6f,    //200 uV/mm 
            500e-6f, //500 uV/mm 
            1e-3f,    //1 mV/mm 
            2e-3f,    //2 mV/mm 
            5e-3f,    //5 mV/mm 
            10e-3f, //10 mV/mm 
            20e-3f,   //20 mV/mm 
            50e-3f,    //50 mV/mm 
            100e-3f,    //100 mV/mm 
            200e-3f,    //200 mV/mm 
            500e-3f, //500 mV/mm 
        };

        private void setChannelsCurvesTimeScaleMonitoring()
        {
            int indx = comboBox_XScaleMonitoring.SelectedIndex;
            dataPlotter.TimeScaleInSecondsPerMillimeter = translateIndexToSecondPerMillimeter[indx];
        }

        private void comboBox_XScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            setChannelsCurvesTimeScaleMonitoring();
        }


        /// <summary>
        /// Applies the new amplitude scale to every channel and to the plotter's measuring scale.
        /// </summary>
        private void setChannelsCurvesScaleMonitoring()
        {
            float interval = translateIndexToUnitsPerMillimeter[comboBox_YScaleMonitoring.SelectedIndex];
            for (int i = channelsCount - 1; i >= 0; i--)
                dataPlotter.SetChannelScale(i, interval);
            dataPlotter.MeasureAmplitudeScaleInUnitsPerMillimeter = interval;
        }

        private void comboBox_YScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            setChannelsCurvesScaleMonitoring();
        }

        /// <summary>
        /// Repositions the curves with the same stacking rule as adcModeRefresh, without rebuilding
        /// the channels.
        /// </summary>
        private void setChannelsCurvesDistance()
        {
            int curveStepY = (int)numericUpDown_Interval.Value;
            int yCal = curveStepY;
            for (int i = 0; i < channelsCount; i++)
            {
                dataPlotter.SetChannelPosition(i, yCal);
                yCal += curveStepY;
            }
        }

        private void numericUpDown_Interval_ValueChanged(object sender, EventArgs e)
        {
            setChannelsCurvesDistance();
        }


        int intervalMin;
        int intervalMax;
        /// <summary>
        /// The two boxes bound each other: the minimum becomes the max box's Minimum and the
        /// maximum becomes the min box's Maximum. Clearing isPrevPosition makes the next repeat
        /// start a fresh measurement under the new bounds.
        /// </summary>
        private void numericUpDown_IntervalMin_ValueChanged(object sender, EventArgs e)
        {
            intervalMin = (int)numericUpDown_IntervalMin.Value;
            numericUpDown_IntervalMax.Minimum = numericUpDown_IntervalMin.Value;
            isPrevPosition = false;
        }

        private void numericUpDown_IntervalMax_ValueChanged(object sender, EventArgs e)
        {
            intervalMax = (int)numericUpDown_IntervalMax.Value;
            numericUpDown_IntervalMin.Maximum = numericUpDown_IntervalMax.Value;
            isPrevPosition = false;
        }

        /// <summary>
        /// The preset buttons act only through each FilterParamsControl. filters and filtersEnable
        /// change only in that control's FilterParamsChange and FilterIsEnableChange handlers
        /// above.
        /// </summary>
        private void button_Flt_Off_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                filter.FilterIsEnable = false;
            }
        }

        private void button_Flt_1_100_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                filter.FilterChangeFreqMinMax(1, 100);
                filter.FilterIsEnable = true;
            }
        }

        private void button_Flt_10_500_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                filter.FilterChangeFreqMinMax(10, 500);
                filter.FilterIsEnable = true;
            }
        }

        private void button_Flt_02_20_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                // A minimum of 0 makes CreateFilter choose the low-pass design.
                filter.FilterChangeFreqMinMax(0, 20);
                filter.FilterIsEnable = true;
            }
        }

        private void button_Flt_200_20000_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                filter.FilterChangeFreqMinMax(200, 20000);
                filter.FilterIsEnable = true;
            }
        }

        private void button_Flt_20_10000_Click(object sender, EventArgs e)
        {
            foreach (FilterParamsControl filter in filterControls)
            {
                filter.FilterChangeFreqMinMax(20, 10000);
                filter.FilterIsEnable = true;
            }
        }

        private void checkBox_Rejector_CheckedChanged(object sender, EventArgs e)
        {
            bool val = checkBox_Rejector.Checked;
            // Rejectors are toggled live on every channel, without rebuilding them.
            foreach (Filter f in re_filters)
                f.Active = val;
        }

        private void button_SelectChannels_Click(object sender, EventArgs e)
        {
            // The dialog starts from the device's current selection. After OK, the label is
            // rebuilt from the device's selection, and the per-channel state is rebuilt only when
            // the current mode uses the active-channel list.
            SelectChannelsForm f = new SelectChannelsForm(moduleInterface.CapChannelsCount, moduleInterface.CapChannelsCount, moduleInterface.ActiveChannelsCreateArray());
            if (f.ShowDialog() == DialogResult.OK)
            {
                moduleInterface.ActiveChannelsSelect(f.GetSelectedChannels());

                StringBuilder sb = new StringBuilder();
                foreach (int ch in moduleInterface.ActiveChannelsCreateArray())
                    sb.AppendFormat(" {0}", ch);
                label_SelectedChannels.Text = sb.ToString();

                if (moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex].ChannelsIndexes == null)
                    adcModeRefresh();
            }
        }


        /// <summary>
        /// autoStopCounter counts events since start, and prevPosition is the last repeat position
        /// relative to the current packet.
        /// </summary>
        int autoStopCounter;
        int prevPosition;

        int Curve_Count = 0;

        int samplesDoubling1 = 0;
        int samplesDoubling2 = 0;

        /// <summary>
        /// Stopping updates the UI first, unlocks the configuration only if impedance is idle, and
        /// then stops the device; a device error is shown but the UI stays stopped. Starting checks
        /// exclusivity and the channel limit, resets the per-run state, and marks the run state
        /// only after MonitoringStart succeeds.
        /// </summary>
        private void button_MonitoringStartStop_Click(object sender, EventArgs e)
        {
            if (!checkModuleOn())
                return;

            if (monitoringIsRun)
            {
                setMonitoringIsNotRun();
                if (!impIsRun)
                    cfgChangeEnable();
                try
                {
                    moduleInterface.MonitoringStop();
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                }
            }
            else
            {
                if (impIsRun && !moduleInterface.CapMonitoringAndImpedanceSimultaneously)
                {
                    MessageBox.Show("Not possible during the impedance measurement!");
                    return;
                }

                AdcModeDescription adcMode = moduleInterface.CapAdcModes[moduleInterface.AdcModeIndex];
                // This local channelsCount shadows the field and counts the channels the mode will
                // deliver, so it can be checked against ActiveChannelsCountMax.
                int channelsCount = adcMode.ChannelsIndexes == null ? (moduleInterface.ActiveChannelsCreateArray().Length) : adcMode.ChannelsIndexes.Count;
                if (channelsCount > moduleInterface.ActiveChannelsCountMax)
                {
                    MessageBox.Show("Selected channels greater than supported!");
                    return;
                }


                dataPlotter.WriteClear();

                autoStopCounter = 0;


                intervalFromLastStimulToEndPaket = -1;

                try
                {
                    var synchronouslyEventHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<AmplifierMonitoringDataOld>(
                            new Action<AmplifierMonitoringDataOld>(samplesStimulsDataEventSyncHandler)
                        );
                    var synchronouslyErrorHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>(
                            errInfo =>
                            {
                                // A critical asynchronous error turns the button red but does not
                                // change the running state.
                                if (errInfo.Descriptor.IsCritical)
                                    button_MonitoringStartStop.BackColor = Color.Red;
                                Helper.DeviceAsyncError_Handle(errInfo, this, "Monitoring async error");
                            }
                        );
                    // Passes the refresh period and the buffering period count from the boxes,
                    // which default to 24 and 256 within ranges of 1 to 1000 and 2 to 1000.
                    moduleInterface.MonitoringStart(synchronouslyEventHandler, synchronouslyErrorHandler, (int)numericUpDown_DataPeriod.Value, (int)numericUpDown_BufferingPeriodsCount.Value);
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                    return;
                }

                monitoringIsRun = true;

                cfgChangeDisable();


                // The period boxes are locked while running, and setMonitoringIsNotRun unlocks
                // them again.
                numericUpDown_BufferingPeriodsCount.Enabled = numericUpDown_DataPeriod.Enabled = false;
                button_MonitoringStartStop.Text = "Stop";

                button_MonitoringStartStop.BackColor = Color.Lime;
            }
        }

        bool monitoringIsRun;
        bool impIsRun;
        private void setMonitoringIsNotRun()
        {
            monitoringIsRun = false;
            numericUpDown_BufferingPeriodsCount.Enabled
                = numericUpDown_DataPeriod.Enabled
                = true;
            button_MonitoringStartStop.Text = "Start";

            button_MonitoringStartStop.BackColor = SystemColors.Control;
        }


        private void setImpIsNotRun()
        {
            impIsRun = false;
            button_ImpedanceStartStop.Text = "Start";

            button_ImpedanceStartStop.BackColor = SystemColors.Control;
        }

        private void impAsyncErrorHandle(DeviceErrorInfo args)
        {
            button_ImpedanceStartStop.BackColor = Color.Red;
            Helper.DeviceAsyncError_Handle(args, this, "Impedance async error");
        }

        /// <summary>
        /// The outer catch covers ImpedanceStart: if it throws, impIsRun stays false and the
        /// configuration stays unlocked.
        /// </summary>
        private void button_ImpedanceStartStop_Click(object sender, EventArgs e)
        {
            if (!checkModuleOn())
                return;

            try
            {
                if (impIsRun)
                {
                    setImpIsNotRun();
                    if (!monitoringIsRun)
                        cfgChangeEnable();
                    try
                    {
                        moduleInterface.ImpedanceStop();
                    }
                    catch (DeviceErrorException ex)
                    {
                        Helper.DeviceSyncError_Show(ex, this, "Sync error");
                    }
                }
                else
                {
                    if (monitoringIsRun && !moduleInterface.CapMonitoringAndImpedanceSimultaneously)
                    {
                        MessageBox.Show("Not possible during the monitoring!");
                        return;
                    }


                    impedanceControl1.ImpClear();

                    // CapImpedanceComplex chooses which data type the device delivers, so the
                    // matching ImpImpedances overload is wrapped. The null configuration is cast
                    // to choose the ImpedanceStart overload.
                    if (moduleInterface.CapImpedanceComplex)
                    {
                        var synchronouslyImpComplexHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<AmplifierImpedanceComplexData>(
                                new Action<AmplifierImpedanceComplexData>(impedanceControl1.ImpImpedances)
                            );
                        var synchronouslyErrorHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>(impAsyncErrorHandle);

                        ((IAmplifierBase0)moduleInterface).ImpedanceStart((IAmplifierImpedanceCfg)null, synchronouslyImpComplexHandler, synchronouslyErrorHandler);
                    }
                    else
                    {
                        var synchronouslyImpHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<AmplifierImpedanceData>(
                                new Action<AmplifierImpedanceData>(impedanceControl1.ImpImpedances)
                            );
                        var synchronouslyErrorHandler = ThreadSynchronization.CreateWrapperForSynchronousInvoke2<DeviceErrorInfo>(impAsyncErrorHandle);

                        ((IAmplifierBase0)moduleInterface).ImpedanceStart((IAmplifierImpedanceCfg)null, synchronouslyImpHandler, synchronouslyErrorHandler);
                    }


                    impIsRun = true;
                    button_ImpedanceStartStop.Text = "Stop";

                    button_ImpedanceStartStop.BackColor = Color.Lime;

                    cfgChangeDisable();
                }
            }
            catch (DeviceErrorException ex)
            {
                Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
        }

        /// <summary>
        /// Locks or unlocks the ADC mode and channel selection. The start/stop handlers unlock only
        /// when the other activity is not running.
        /// </summary>
        private void cfgChangeEnable()
        {
            label_SelectedChannels.Enabled = comboBox_AdcSet.Enabled = button_SelectChannels.Enabled = true;
        }

        private void cfgChangeDisable()
        {
            label_SelectedChannels.Enabled = comboBox_AdcSet.Enabled = button_SelectChannels.Enabled = false;
        }
    }
}

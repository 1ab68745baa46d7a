/*
 * Draws a sweeping multi-channel plot in which each block of samples passed to WriteData is
 * written at a moving carriage that wraps from the right edge back to the left. Each curve channel
 * is reduced to one min/max pair per pixel column, stored in arrays as wide as the control. Event
 * channels keep one flag per column, and gaps in sample numbering mark columns as missing.
 * Configure builds the channel state and the context menu, OnSizeChanged resizes every column
 * array, and OnPaint draws the shading, curves, axes, event strip, carriage, measuring crosshair
 * and status text through a GDI device context. Mouse handlers use shared drag state to move the
 * view, a single channel or the event strip, or to measure between two points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Hardware.WinAPI;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
    /// <summary>
    /// Элемент управления предназначен для отображения данных.
    /// </summary>
    public partial class DataPlotter : UserControl
    {
        #region Приватные

        /// <summary>
        /// Half-height in pixels of the band around a channel axis in which a left press grabs that
        /// channel: OnMouseDown accepts a press when its Y is within 5 pixels of the axis.
        /// </summary>
        private const int CHANNEL_SELECT_OVER = 5;
        /// <summary>
        /// Height in pixels of one event row, so the event strip is EventsChannelsCount times 12
        /// pixels tall, and mouse hit-testing and OnPaint both use that total.
        /// </summary>
        private const int EVENT_CHANNEL_HIGHT_IN_PIXELS = 12;
        /// <summary>
        /// Every public millimetre value is converted with this factor; for example 0.01 s/mm
        /// becomes 0.0025 s per pixel and a 25 mm channel position becomes 100 pixels.
        /// </summary>
        private const int PIXELS_PER_MILLIMETER = 4;

        /// <summary>
        /// Top-left strip where the status text is drawn; it is invalidated whenever the position
        /// or measurement text may change, so that only this area repaints.
        /// </summary>
        private static readonly Rectangle MESSAGE_RECT = new Rectangle(0, 0, 400, 16 + 2);

        /// <summary>
        /// Drawing state for one curve channel: axis position and scale, circular arrays of
        /// per-column extremes, the accumulator for the column still being filled, and the value
        /// range used by OnPaint to skip channels outside the clip area.
        /// </summary>
        private class ChannelProperties
        {
            #region Public

            public string ChannelName;
            public float ChannelPositionInPixels;
            /// <summary>
            /// Number of base samples per channel sample; WriteData holds each channel value for
            /// this many base-sample steps, so a channel with divider 4 supplies a quarter as many
            /// values as SamplesCount.
            /// </summary>
            public uint FreqDivider;

            /// <summary>
            /// A value v is drawn at y = ChannelPositionInPixels - v * scale, so larger values sit
            /// higher; for example axis 200, scale 40 and v 2.5 give y 100.
            /// </summary>
            public float ChannelScaleInPixelsPerUnit;
            /// <summary>
            /// Indexed by pixel column and as long as the viewport is wide; an empty column holds
            /// Single.MinValue as its max and Single.MaxValue as its min, which makes its top lie
            /// below its bottom so OnPaint skips it.
            /// </summary>
            public float[] ColumnsMaxsInUnits;
            public float[] ColumnsMinsInUnits;
            /// <summary>
            /// Extremes of the column that is only partly filled when several samples share a
            /// column; they are kept between WriteData calls so that a column spanning two blocks
            /// gets samples from both.
            /// </summary>
            public float NewColumnMax = Single.MinValue;
            public float NewColumnMin = Single.MaxValue;
            /// <summary>
            /// Set in the divided-channel path after a column is written, so that the next new
            /// channel value restarts the accumulator instead of being merged with the previous
            /// column's extremes.
            /// </summary>
            public bool NewColumnUpdate;
            /// <summary>
            /// Value range used for clipping in OnPaint; it starts at zero, so the range includes
            /// the axis until the first wrap replaces it with the range actually seen.
            /// </summary>
            public float TotalMin = 0;
            public float TotalMax = 0;
            /// <summary>
            /// Range gathered since the last wrap of the carriage; TotalMinMaxWrap promotes it to
            /// TotalMin/TotalMax and then resets it to the empty sentinels.
            /// </summary>
            public float NewTotalMin = Single.MaxValue;
            public float NewTotalMax = Single.MinValue;

            /// <summary>
            /// Widens both the running sweep range and the displayed range with one column's
            /// extremes; the displayed range only grows here and can only shrink at a wrap.
            /// </summary>
            public void TotalMinMaxUpdate(float newColumnMin, float newColumnMax)
            {
                if (newColumnMin < NewTotalMin)
                    NewTotalMin = newColumnMin;

                if (newColumnMax > NewTotalMax)
                    NewTotalMax = newColumnMax;

                if (newColumnMin < TotalMin)
                    TotalMin = newColumnMin;

                if (newColumnMax > TotalMax)
                    TotalMax = newColumnMax;
            }

            /// <summary>
            /// Per-sample form used when each sample fills whole columns, so no column min/max pair
            /// exists yet.
            /// </summary>
            public void TotalMinMaxUpdate(float sample)
            {
                if (sample < NewTotalMin)
                    NewTotalMin = sample;

                if (sample > NewTotalMax)
                    NewTotalMax = sample;

                if (sample < TotalMin)
                    TotalMin = sample;
                else if (sample > TotalMax)
                    TotalMax = sample;
            }

            /// <summary>
            /// Called each time a column pointer passes the right edge: the range seen during the
            /// finished sweep becomes the displayed range, so old extremes that have been
            /// overwritten stop widening the clip test.
            /// </summary>
            public void TotalMinMaxWrap()
            {
                TotalMin = NewTotalMin;
                TotalMax = NewTotalMax;
                NewTotalMin = float.MaxValue;
                NewTotalMax = float.MinValue;
            }

            /// <summary>
            /// Верхняя координата вертикальной линии для указанного столбца.
            /// </summary>
            /// <param name="x">Номер столбца пиксела.</param>
            /// <returns>Координата вертикальной линии для указанного столбца.</returns>
            public int ColumnTopAt(int x)
            {
                // Float-to-int conversion is clamped because empty columns hold sentinel extremes
                // whose product with the scale lies far outside the Int32 range; an empty column's
                // top therefore becomes Int32.MaxValue.
                float columnPosition = ChannelPositionInPixels - ColumnsMaxsInUnits[x] * ChannelScaleInPixelsPerUnit;
                if (columnPosition >= 2147483648.0)
                    return Int32.MaxValue;
                else if (columnPosition <= -2147483648.0)
                    return Int32.MinValue;
                else
                    return (int)columnPosition;
            }

            /// <summary>
            /// Нижняя координата вертикальной линии для указанного столбца.
            /// </summary>
            /// <param name="x">Номер столбца пиксела.</param>
            /// <returns>Координата вертикальной линии для указанного столбца.</returns>
            public int ColumnBottomAt(int x)
            {
                // Same mapping as ColumnTopAt but from the column minimum; an empty column's
                // bottom becomes Int32.MinValue, so top is greater than bottom.
                float columnPosition = ChannelPositionInPixels - ColumnsMinsInUnits[x] * ChannelScaleInPixelsPerUnit;
                if (columnPosition >= 2147483648.0)
                    return Int32.MaxValue;
                else if (columnPosition <= -2147483648.0)
                    return Int32.MinValue;
                else
                    return (int)columnPosition;
            }

            /// <summary>
            /// Верхняя координата кривой.
            /// </summary>
            public int TotalTopInPixels
            {
                get
                {
                    // Uses TotalMax, so a larger maximum gives a smaller y, which is the upper
                    // screen edge of the channel's drawn range.
                    float topPosition = ChannelPositionInPixels - TotalMax * ChannelScaleInPixelsPerUnit;
                    if (topPosition > 2147483648.0)
                        return Int32.MaxValue;
                    else if (topPosition < -2147483648.0)
                        return Int32.MinValue;
                    else
                        return (int)topPosition;
                }
            }

            /// <summary>
            /// Нижняя координата кривой.
            /// </summary>
            public int TotalBottomInPixels
            {
                get
                {
                    // Uses TotalMin, giving the lower screen edge of the channel's drawn range;
                    // OnPaint compares it with the clip rectangle after subtracting the viewport
                    // offset.
                    float bottomPosition = ChannelPositionInPixels - TotalMin * ChannelScaleInPixelsPerUnit;
                    if (bottomPosition > 2147483648.0)
                        return Int32.MaxValue;
                    else if (bottomPosition < -2147483648.0)
                        return Int32.MinValue;
                    else
                        return (int)bottomPosition;
                }
            }

            /// <summary>
            /// Returns the channel to the state Configure leaves it in: every column empty, no
            /// partial column, displayed range back to zero and the sweep range empty.
            /// </summary>
            public void Clear()
            {
                ColumnsMinsInUnits.Fill(Single.MaxValue);
                ColumnsMaxsInUnits.Fill(Single.MinValue);
                NewColumnMin = Single.MaxValue;
                NewColumnMax = Single.MinValue;
                NewColumnUpdate = false;
                TotalMin = 0;
                TotalMax = 0;
                NewTotalMin = Single.MaxValue;
                NewTotalMax = Single.MinValue;
            }

            #endregion
        }

        /// <summary>
        /// Background colour while the control has focus; OnLostFocus restores white.
        /// </summary>
        private static readonly Color SELECTED_COLOR = Color.LightYellow;

        /// <summary>
        /// Curve channels in Configure order; the index matches the sample buffer index in
        /// WriteData and the context menu item index minus 4.
        /// </summary>
        private readonly List<ChannelProperties> curvesChannels = new List<ChannelProperties>();
        /// <summary>
        /// One flag array per event channel, each as long as the viewport is wide; a true entry
        /// means an event fell in that pixel column.
        /// </summary>
        private bool[][] eventsChannels = new bool[0][];

        /// <summary>
        /// Vertical scroll offset subtracted from channel axes and curves when drawing; the event
        /// strip and the crosshair are not shifted by it.
        /// </summary>
        private int viewPortPositionInPixels = 0;
        /// <summary>
        /// With the defaults of 1000 samples/s and 0.0025 s per pixel, one pixel column spans 2.5
        /// base samples.
        /// </summary>
        private double samplesRateInSamplesPerSecond = 1000;
        private double timeScaleInSecondsPerPixel = 0.0025;

        private string measureAmplitudeUnit = "m";
        /// <summary>
        /// Used only to turn the vertical distance of the measuring crosshair into a value in the
        /// status text; it does not affect how curves are scaled.
        /// </summary>
        private double measureAmplitudeScaleInUnitsPerPixel = 0.00025;

        /// <summary>
        /// Mouse location at the left press; every drag computes its new position from the offset
        /// against this point, and the wheel handler shifts it to keep a drag consistent after a
        /// nudge.
        /// </summary>
        private Point moveModeMouseLocationStart;
        private bool isViewPortMoveMode;
        /// <summary>
        /// Viewport offset and event strip position at the left press, so that a drag moves them
        /// relative to where they started.
        /// </summary>
        private int mouseDownViewPortPosition;
        private int mouseDownEventsPositionPosition;

        /// <summary>
        /// Channel grabbed by the current left drag, or null; OnPaint also draws this channel's
        /// axis with the bold pen.
        /// </summary>
        private ChannelProperties movedChannel;
        private float mouseDownChannelPosition;

        /// <summary>
        /// Corners of the right-button measurement; measure mode starts only when the mouse moves
        /// with the right button held, not on the press itself.
        /// </summary>
        private Point measureModeLocationStart;
        private Point measureModeLocationCurrent;
        private bool isMeasureMode;

        /// <summary>
        /// Top of the event strip in client pixels, independent of the viewport offset.
        /// </summary>
        private int eventsPositionInPixels;

        /// <summary>
        /// One flag per pixel column, set where a gap in sample numbering left no data; OnPaint
        /// shades these columns.
        /// </summary>
        private bool[] columnsMissingState;

        /// <summary>
        /// Cached client size; all column arrays have its width, and OnSizeChanged updates it only
        /// after the arrays have been resized, because the resize step needs the old width.
        /// </summary>
        private Size viewPortSizeInPixels;
        /// <summary>
        /// Base samples per pixel column; WriteData uses the reciprocal as the width of one sample
        /// in pixels.
        /// </summary>
        private double samplesPerPixel;
        /// <summary>
        /// Fractional x where the next sample is written; WriteData keeps it in the range from 0 up
        /// to the viewport width by taking it modulo the width.
        /// </summary>
        private double carriagePositionInPixels;

        /// <summary>
        /// Reused container: the SamplesStimulsDataEventArgs overload writes its fields on every
        /// call and the obsolete overload replaces its Data object.
        /// </summary>
        private readonly AmplifierMonitoringData amplifierMonitoringData = new AmplifierMonitoringData();
        /// <summary>
        /// False after Configure or WriteClear, so the first block after a reset starts the
        /// numbering instead of being compared with an old expected number.
        /// </summary>
        private bool ifSampleNumber = false;
        /// <summary>
        /// FirstSampleNumber expected for the next block; a later number is treated as a gap of the
        /// difference.
        /// </summary>
        private ulong sampleNumber = 0;
        private bool isEventsGraphMoveMode;

        /// <summary>
        /// After a change of sample rate or time scale, drops every partial column accumulator
        /// because it was built for the old column width, then recomputes samplesPerPixel; columns
        /// already stored are not rescaled.
        /// </summary>
        private void refrashSamplesPerPixel()
        {
            foreach (ChannelProperties channel in curvesChannels)
            {
                channel.NewColumnMax = Single.MinValue;
                channel.NewColumnMin = Single.MaxValue;
            }

            // For example 2000 samples/s at 0.005 s per pixel gives 10 base samples per column.
            samplesPerPixel = samplesRateInSamplesPerSecond * timeScaleInSecondsPerPixel;
        }

        #endregion

        #region Public

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DataPlotter"/>.
        /// </summary>
        public DataPlotter()
        {
            // Must run first because the menu items used below are created there.
            InitializeComponent();

            // At this point the client size comes from the designer size, so the initial column
            // arrays match it until OnSizeChanged resizes them.
            viewPortSizeInPixels = ClientSize;
            samplesPerPixel = samplesRateInSamplesPerSecond * timeScaleInSecondsPerPixel;
            BackgroundImage = Resource1.GraphPaperBrown;
            toolStripMenuItem_GraphPaper.Checked = true;

            // Allocated here so OnPaint can index it before any Configure call.
            columnsMissingState = new bool[viewPortSizeInPixels.Width];
        }

        [DefaultValue("m"), Description("Name of the unit for measuring the amplitude.")]
        public string MeasureAmplitudeUnitName
        {
            get { return measureAmplitudeUnit; }
            set { measureAmplitudeUnit = value; }
        }

        [DefaultValue(0.001), Description("The scale for measuring the amplitude of the default (units/mm).")]
        public double MeasureAmplitudeScaleInUnitsPerMillimeter
        {
            get
            {
                // The default 0.00025 units per pixel times 4 gives 0.001 units/mm, matching the
                // DefaultValue attribute.
                return measureAmplitudeScaleInUnitsPerPixel * PIXELS_PER_MILLIMETER;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("The scale must be greater than zero!");
                // Stored per pixel; for example 0.002 units/mm becomes 0.0005 units per pixel.
                measureAmplitudeScaleInUnitsPerPixel = value / PIXELS_PER_MILLIMETER;
            }
        }

        [DefaultValue(1000d), Description("Frequency (samples/sec).")]
        public double SamplesRateInSamplesPerSecond
        {
            get
            {
                return samplesRateInSamplesPerSecond;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("The value you set must be greater than zero!");
                samplesRateInSamplesPerSecond = value;
                // Changing the rate changes the column width in samples, so partial columns are
                // reset.
                refrashSamplesPerPixel();
            }
        }

        [DefaultValue(0.01d), Description("Scale time (sec/mm).")]
        public double TimeScaleInSecondsPerMillimeter
        {
            get
            {
                // The default 0.0025 s per pixel times 4 gives 0.01 s/mm, matching the
                // DefaultValue attribute.
                return timeScaleInSecondsPerPixel * PIXELS_PER_MILLIMETER;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("The value you set must be greater than zero!");
                // For example 0.02 s/mm becomes 0.005 s per pixel, which at 1000 samples/s makes 5
                // samples per column.
                timeScaleInSecondsPerPixel = value / PIXELS_PER_MILLIMETER;
                refrashSamplesPerPixel();
            }
        }

        /// <summary>
        /// Converts units/mm to pixels per unit, for example 0.5 units/mm gives 4 / 0.5 = 8 pixels
        /// per unit; the index must be below ChannelsCount, and stored columns keep their values
        /// while only the drawing scale changes.
        /// </summary>
        public void SetChannelScale(int ChannelIndex, float ScaleInUnitsPerMillimeter)
        {
            if (ScaleInUnitsPerMillimeter <= 0)
                throw new ArgumentOutOfRangeException("ScaleInUnitsPerMillimeter", "The scale of the channel must be greater than zero!");
            curvesChannels[ChannelIndex].ChannelScaleInPixelsPerUnit = PIXELS_PER_MILLIMETER / ScaleInUnitsPerMillimeter;
            Invalidate();
        }

        /// <summary>
        /// The position is the axis y in millimetres before the viewport offset is applied; for
        /// example 25 mm puts the axis at 100 pixels.
        /// </summary>
        public void SetChannelPosition(int ChannelIndex, float PositionInMillimeters)
        {
            curvesChannels[ChannelIndex].ChannelPositionInPixels = PositionInMillimeters * PIXELS_PER_MILLIMETER;
            Invalidate();
        }

        [Browsable(false)]
        public int ChannelsCount
        {
            get
            {
                return curvesChannels.Count;
            }
        }

        [Browsable(false)]
        public int EventsChannelsCount
        {
            get
            {
                return eventsChannels.Length;
            }
        }

        /// <summary>
        /// True whenever any background image is set; setting it chooses the focused or unfocused
        /// graph paper image and keeps the menu check mark in step, the same way as menu item 0.
        /// </summary>
        [DefaultValue(true), Description("Признак отображения миллиметровки.")]
        public bool ShowGraphPapper
        {
            get
            {
                return (BackgroundImage != null);
            }
            set
            {
                if (value)
                {
                    toolStripMenuItem_GraphPaper.Checked = true;
                    if (BackgroundImage == null)
                    {
                        if (Focused)
                            BackgroundImage = Resource1.GraphPaperBrownSelected;
                        else
                            BackgroundImage = Resource1.GraphPaperBrown;
                    }
                }
                else
                {
                    toolStripMenuItem_GraphPaper.Checked = false;
                    if (BackgroundImage != null)
                        BackgroundImage = null;
                }
            }
        }

        /// <summary>
        /// Immutable channel description for Configure; the constructor rejects a scale of zero or
        /// less and a divider below 1.
        /// </summary>
        public class ChannelParams
        {
            public readonly string Name;
            public readonly float PositionInMillimeters;
            public readonly float ScaleInUnitsPerMillimeter;
            public readonly uint FreqDivider;

            public ChannelParams(string Name, float PositionInMillimeters, float ScaleInUnitsPerMillimeter, uint FreqDivider)
            {
                if (ScaleInUnitsPerMillimeter <= 0)
                    throw new ArgumentException("Масштаб канала должен быть больше нуля!");
                if (FreqDivider < 1)
                    throw new ArgumentOutOfRangeException("FreqDivider");

                this.Name = Name;
                this.PositionInMillimeters = PositionInMillimeters;
                this.ScaleInUnitsPerMillimeter = ScaleInUnitsPerMillimeter;
                this.FreqDivider = FreqDivider;
            }
        }

        /// <summary>
        /// Rebuilds all channel state: carriage back to the left edge, numbering restarted, the old
        /// channel menu entries removed, and new column and event arrays sized to the current
        /// viewport width. WriteData then expects one sample buffer per configured channel in this
        /// order.
        /// </summary>
        public void Configure(ChannelParams[] channels, int eventsChannelsCount)
        {
            SuspendLayout();

            carriagePositionInPixels = 0;

            ifSampleNumber = false;

            // Keeps only the four fixed items at indices 0 to 3, which
            // contextMenuStrip1_ItemClicked relies on when mapping later indices to channels.
            if (curvesChannels.Count > 0)
            {
                curvesChannels.Clear();

                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.AddRange(
                    new ToolStripItem[]{
                        toolStripMenuItem_GraphPaper,
                        toolStripMenuItem_Begin,
                        toolStripMenuItem_EventsToTop,
                        toolStripSeparator1
                    });
            }
            // Missing-column marks from the previous configuration are dropped; the array keeps
            // its length.
            columnsMissingState.Clear();

            if (channels != null && channels.Length > 0)
            {
                contextMenuStrip1.SuspendLayout();
                foreach (ChannelParams cp in channels)
                {
                    // The same checks as the ChannelParams constructor are repeated for each entry
                    // before the channel is added.
                    if (cp.ScaleInUnitsPerMillimeter <= 0)
                        throw new ArgumentException("Масштаб канала должен быть больше нуля!");
                    if (cp.FreqDivider < 1)
                        throw new ArgumentException("Делитель опорной частоты должен быть больше или равен единице!");

                    ChannelProperties channelProperties = new ChannelProperties();
                    channelProperties.ChannelName = cp.Name;
                    channelProperties.FreqDivider = cp.FreqDivider;
                    // For example 30 mm becomes an axis at 120 pixels, and 0.25 units/mm becomes 4
                    // / 0.25 = 16 pixels per unit.
                    channelProperties.ChannelPositionInPixels = cp.PositionInMillimeters * PIXELS_PER_MILLIMETER;
                    channelProperties.ChannelScaleInPixelsPerUnit = PIXELS_PER_MILLIMETER / cp.ScaleInUnitsPerMillimeter;
                    // Both arrays start with empty-column sentinels so nothing is drawn until data
                    // arrives.
                    channelProperties.ColumnsMinsInUnits = new float[viewPortSizeInPixels.Width];
                    channelProperties.ColumnsMaxsInUnits = new float[viewPortSizeInPixels.Width];
                    channelProperties.ColumnsMinsInUnits.Fill(Single.MaxValue);
                    channelProperties.ColumnsMaxsInUnits.Fill(Single.MinValue);
                    curvesChannels.Add(channelProperties);
                    // Appended after the four fixed items, so channel i gets menu index i + 4.
                    contextMenuStrip1.Items.Add(String.Format("Go to channel \"{0}\"", cp.Name));
                }
                contextMenuStrip1.ResumeLayout();
            }

            // Fresh arrays start with every column false, that is without events.
            eventsChannels = new bool[eventsChannelsCount][];
            for (int cntEvChan = 0; cntEvChan < eventsChannelsCount; cntEvChan++)
                eventsChannels[cntEvChan] = new bool[viewPortSizeInPixels.Width];

            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// Erases everything plotted while keeping the configuration: carriage at the left edge,
        /// all columns empty, no events, no missing marks, and numbering restarts with the next
        /// block.
        /// </summary>
        public void WriteClear()
        {
            ifSampleNumber = false;
            carriagePositionInPixels = 0;
            columnsMissingState.Clear();
            foreach (ChannelProperties channelProperties in curvesChannels)
                channelProperties.Clear();
            if (eventsChannels != null)
            {
                foreach (bool[] events in eventsChannels)
                    events.Clear();
            }
            Invalidate();
        }

        /// <summary>
        /// Записывает данные на диаграмму.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        public void WriteData(SamplesStimulsDataEventArgs data)
        {
            // Adapts the stimulus event arguments to the monitoring format; with no per-channel
            // counts the count checks in the core overload are skipped, and there are no sample
            // events.
            amplifierMonitoringData.Data.SynchronizationNumber = data.SynchronizationNumber;
            amplifierMonitoringData.Data.ChannelsSamplesBuffers = data.ChannelsSamples;
            amplifierMonitoringData.Data.SamplesCount = data.SamplesCount;
            amplifierMonitoringData.Data.EventsBuffer = data.Stimuls;
            amplifierMonitoringData.Data.EventsCount = data.StimulsCount;
            amplifierMonitoringData.Data.FirstSampleState = null;
            amplifierMonitoringData.Data.ChannelsSamplesCount = null;
            amplifierMonitoringData.Data.SampleEventsBuffer = null;
            amplifierMonitoringData.Data.SampleEventsCount = 0;

            // The first block after a reset counts from zero.
            if (!ifSampleNumber)
            {
                sampleNumber = 0;
                ifSampleNumber = true;
            }
            // This format carries no absolute sample number, so one is built from the running
            // expected number plus the reported gap; for example expected 5000 and 200 missing
            // gives 5200, which the core overload turns back into a 200-sample gap.
            if (data.MissingSamplesCount > 0)
                amplifierMonitoringData.Data.FirstSampleNumber = sampleNumber + (ulong)data.MissingSamplesCount;
            else
                amplifierMonitoringData.Data.FirstSampleNumber = sampleNumber;

            WriteData(amplifierMonitoringData);
        }

        [Obsolete]
        public void WriteData(SamplesEventsCallbackArgs data)
        {
            // Replaces the shared Data object with the caller's arguments.
            amplifierMonitoringData.Data = data;
            WriteData(amplifierMonitoringData);
        }

        /// <summary>
        /// Core writer. It first advances the carriage over any numbering gap, then clears the
        /// columns the new block will cover, places events, reduces each channel's samples into
        /// columns from the carriage onward, and finally moves the carriage and invalidates only
        /// the changed strip.
        /// </summary>
        public void WriteData(AmplifierMonitoringData data)
        {
            if (data.Data.SamplesCount <= 0)
                throw new ArgumentException("Количество базовых отсчётов должно быть больше нуля!");

            // For example 2.5 samples per pixel gives a sample width of 0.4 pixels; with 0.2
            // samples per pixel a sample is 5 pixels wide.
            double sampleWidthInPixels = 1.0 / samplesPerPixel;
            // For example 500 samples at 0.4 pixels each span 200 pixels.
            double newDataWidthInPixels = data.Data.SamplesCount * sampleWidthInPixels;
            // Kept to compute the repaint area after the carriage has moved.
            int carriagePositionOld = (int)carriagePositionInPixels;

            ulong missingSamples;
            if (ifSampleNumber)
            {
                // A block numbered before the expected number is placed straight after the
                // previous data, with no gap.
                if (data.Data.FirstSampleNumber < sampleNumber)
                    missingSamples = 0;
                else
                    missingSamples = data.Data.FirstSampleNumber - sampleNumber;
            }
            else
            {
                ifSampleNumber = true;
                missingSamples = 0;
            }
            // Next expected number; for example first sample 5200 and 500 samples give 5700.
            sampleNumber = data.Data.FirstSampleNumber + (uint)data.Data.SamplesCount;

            double missingWidthInPixels;
            // A numbering gap moves the carriage forward by the gap's width; skipped columns are
            // marked missing and their old data removed.
            if (missingSamples != 0)
            {
                missingWidthInPixels = missingSamples * sampleWidthInPixels;
                double newCarriagePosition = carriagePositionInPixels + missingWidthInPixels;
                // A gap at least one screen wide leaves no old data worth keeping: every column is
                // marked missing and all channels are cleared.
                if (missingWidthInPixels >= viewPortSizeInPixels.Width)
                {
                    columnsMissingState.Fill(true);
                    foreach (bool[] events in eventsChannels)
                        events.Clear();
                    foreach (ChannelProperties curvesChannel in curvesChannels)
                        curvesChannel.Clear();
                }
                else
                {
                    // Whole-column span of the gap; for example carriage 310.6 and a 20-pixel gap
                    // on a 320-pixel view give start 310, end 330 and length 20.
                    int missingStart = (int)carriagePositionInPixels;
                    int missingEnd = (int)newCarriagePosition;
                    int missingLength = missingEnd - missingStart;
                    if (missingLength > 0)
                    {
                        // Columns from the start to the right edge; in that example 10, so the
                        // remaining 10 wrap to columns 0 to 9 as leftCol.
                        int rightCol = viewPortSizeInPixels.Width - missingStart;
                        int leftCol;
                        if (missingLength > rightCol)
                        {
                            leftCol = missingLength - rightCol;
                        }
                        else
                        {
                            rightCol = missingLength;
                            leftCol = 0;
                        }
                        columnsMissingState.ArrSeg(missingStart, rightCol).Fill(true);
                        if (leftCol > 0)
                            columnsMissingState.ArrSeg(0, leftCol).Fill(true);

                        // True only when the carriage lies exactly on a column boundary, so the
                        // start column holds no partial data and is cleared with the rest;
                        // otherwise that partly filled column keeps its events and gets the
                        // pending accumulator written into it.
                        bool ifNew = (missingStart == carriagePositionInPixels);

                        foreach (bool[] events in eventsChannels)
                        {
                            if (ifNew)
                                events.ArrSeg(missingStart, rightCol).Clear();
                            else if (rightCol > 1)
                                events.ArrSeg(missingStart + 1, rightCol - 1).Clear();
                            if (leftCol > 0)
                                events.ArrSeg(0, leftCol).Clear();
                        }
                        foreach (ChannelProperties curvesChannel in curvesChannels)
                        {
                            curvesChannel.ColumnsMaxsInUnits.ArrSeg(missingStart, rightCol).Fill(Single.MinValue);
                            curvesChannel.ColumnsMinsInUnits.ArrSeg(missingStart, rightCol).Fill(Single.MaxValue);

                            if (!ifNew)
                            {
                                // Writes the unfinished column's extremes into the start column
                                // before the gap, then empties the accumulator so samples after
                                // the gap start a new column.
                                curvesChannel.ColumnsMaxsInUnits[missingStart] = curvesChannel.NewColumnMax;
                                curvesChannel.ColumnsMinsInUnits[missingStart] = curvesChannel.NewColumnMin;
                                curvesChannel.NewColumnMax = Single.MinValue;
                                curvesChannel.NewColumnMin = Single.MaxValue;
                            }

                            if (leftCol > 0)
                            {
                                curvesChannel.ColumnsMinsInUnits.ArrSeg(0, leftCol).Fill(Single.MaxValue);
                                curvesChannel.ColumnsMaxsInUnits.ArrSeg(0, leftCol).Fill(Single.MinValue);
                            }
                        }

                        // A gap that runs past the right edge ends a sweep in the same way a wrap
                        // during drawing does.
                        if (missingEnd >= viewPortSizeInPixels.Width)
                        {
                            foreach (ChannelProperties curvesChannel in curvesChannels)
                                curvesChannel.TotalMinMaxWrap();
                        }
                    }
                    else
                        columnsMissingState[missingStart] = true;
                }
                // In the example 330.6 modulo 320 puts the carriage at 10.6.
                carriagePositionInPixels = newCarriagePosition % viewPortSizeInPixels.Width;
            }
            else
                missingWidthInPixels = 0;

            // How far the block is wider than the view; when positive, the earliest part of the
            // block is overwritten in the same pass, so only events in its last screen width are
            // kept below.
            double missingRightBorder = newDataWidthInPixels - viewPortSizeInPixels.Width;
            if (missingRightBorder <= 0)
            {
                // Columns about to be filled lose their old events and missing marks; rounding up
                // leaves the column holding the carriage untouched. For example carriage 10.6 and
                // 200 pixels of data clear columns 11 to 210.
                int missingCLeft = (int)Math.Ceiling(carriagePositionInPixels);
                int missingCRight = (int)Math.Ceiling((carriagePositionInPixels + newDataWidthInPixels) % viewPortSizeInPixels.Width);
                int missingCLength = missingCRight - missingCLeft;
                if (missingCLength > 0)
                {
                    foreach (bool[] events in eventsChannels)
                        events.ArrSeg(missingCLeft, missingCLength).Clear();
                    columnsMissingState.ArrSeg(missingCLeft, missingCLength).Clear();
                }
                else if (missingCLength < 0)
                {
                    int rightLength = viewPortSizeInPixels.Width - missingCLeft;
                    foreach (bool[] events in eventsChannels)
                    {
                        events.ArrSeg(missingCLeft, rightLength).Clear();
                        events.ArrSeg(0, missingCRight).Clear();
                    }
                    columnsMissingState.ArrSeg(missingCLeft, rightLength).Clear();
                    columnsMissingState.ArrSeg(0, missingCRight).Clear();
                }
            }
            else
            {
                // A block at least one screen wide replaces every column.
                foreach (bool[] events in eventsChannels)
                    events.Clear();
                columnsMissingState.Clear();
            }

            // Each event offset is scaled by the sample rate into a sample index within the block
            // and then into a column after the carriage; for example 0.25 s at 1000 samples/s is
            // sample 250, 100 pixels at 0.4 pixels per sample, so column 110 from carriage 10.6.
            if (data.Data.EventsCount > 0)
            {
                for (int n = 0; n < data.Data.EventsCount; n++)
                {
                    StimulusInfo simulus = data.Data.EventsBuffer[n];
                    int eventOffset = (int)(simulus.Offset * samplesRateInSamplesPerSecond);
                    // Offsets outside the block and indices beyond the configured event channels
                    // are rejected with an exception.
                    if (eventOffset < 0 || eventOffset >= data.Data.SamplesCount)
                        throw new ArgumentException("Ошибка смещения события!");
                    if (simulus.Index < 0 || simulus.Index >= eventsChannels.Length)
                        throw new ArgumentException("Ошибка индекса события!");

                    double missingOffsetInPixels = eventOffset * sampleWidthInPixels;
                    // When missingRightBorder is negative every event passes; otherwise only those
                    // in the last screen width of the block are marked.
                    if (missingOffsetInPixels >= missingRightBorder)
                        eventsChannels[simulus.Index][(int)((carriagePositionInPixels + missingOffsetInPixels) % viewPortSizeInPixels.Width)] = true;
                }
            }

            // Sample events are placed with the same offset rules as stimulus events.
            if (data.Data.SampleEventsCount > 0)
            {
                for (int n = 0; n < data.Data.SampleEventsCount; n++)
                {
                    SampleEventInfo samplEvent = data.Data.SampleEventsBuffer[n];
                    int eventOffset = (int)(samplEvent.Offset * samplesRateInSamplesPerSecond);
                    if (eventOffset < 0 || eventOffset >= data.Data.SamplesCount)
                        throw new ArgumentException("Ошибка смещения события!");
                    if (samplEvent.Index < 0 || samplEvent.Index >= eventsChannels.Length)
                        throw new ArgumentException("Ошибка индекса события!");

                    double missingOffsetInPixels = eventOffset * sampleWidthInPixels;
                    if (missingOffsetInPixels >= missingRightBorder)
                        eventsChannels[samplEvent.Index][(int)((carriagePositionInPixels + missingOffsetInPixels) % viewPortSizeInPixels.Width)] = true;
                }
            }

            // Every channel starts at the same carriage position, which is only advanced once
            // after all channels have been written.
            if (curvesChannels.Count > 0)
            {
                // Splits the sample width into whole pixels and a fraction for the case where one
                // sample spans several columns.
                int xIntStep = (int)sampleWidthInPixels;
                double xFractStep = sampleWidthInPixels - xIntStep;

                for (int chanCnt = curvesChannels.Count - 1; chanCnt >= 0; chanCnt--)
                {
                    ChannelProperties channelProperties = curvesChannels[chanCnt];
                    // Buffer i belongs to configured channel i.
                    float[] chbuf = data.Data.ChannelsSamplesBuffers[chanCnt];

                    // Column pointer and fractional offset are copied per channel, so each channel
                    // starts from the same shared carriage.
                    int curvePtr = (int)carriagePositionInPixels;
                    double xFract = carriagePositionInPixels - curvePtr;

                    // Undivided channel: one value per base sample.
                    if (channelProperties.FreqDivider == 1)
                    {
                        int n = data.Data.SamplesCount;
                        // Per-channel counts are only checked when the caller supplies them.
                        if (data.Data.ChannelsSamplesCount != null && data.Data.ChannelsSamplesCount[chanCnt] != n)
                            throw new ArgumentException("Ошибка количества отсчётов канала!");

                        // A sample wider than one column is drawn as a flat run of columns; the
                        // fraction decides the run length, so at 2.5 pixels per sample the runs
                        // alternate 2, 3, 2, 3 columns.
                        if (sampleWidthInPixels > 1)
                        {
                            for (int bufCnt = 0; bufCnt < n; bufCnt++)
                            {
                                float sample = chbuf[bufCnt];

                                channelProperties.TotalMinMaxUpdate(sample);

                                int xInt = xIntStep;
                                xFract += xFractStep;
                                if (xFract >= 1)
                                {
                                    xFract -= 1;
                                    xInt++;
                                }
                                while (0 < xInt--)
                                {
                                    channelProperties.ColumnsMaxsInUnits[curvePtr] = sample;
                                    channelProperties.ColumnsMinsInUnits[curvePtr] = sample;
                                    curvePtr++;
                                    // Each time the pointer wraps to column 0 a sweep ends and the
                                    // channel's displayed range is replaced.
                                    if (curvePtr >= viewPortSizeInPixels.Width)
                                    {
                                        curvePtr = 0;
                                        channelProperties.TotalMinMaxWrap();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Several samples share a column: extremes collect in locals seeded
                            // from the carried accumulator, and a column is written each time the
                            // fractional position reaches 1. At 0.4 pixels per sample this gives
                            // columns of 3, 2, 3, 2 samples.
                            float newSampleMax = channelProperties.NewColumnMax;
                            float newSampleMin = channelProperties.NewColumnMin;
                            for (int bufCnt = 0; bufCnt < n; bufCnt++)
                            {
                                float sample = chbuf[bufCnt];

                                if (sample < newSampleMin)
                                    newSampleMin = sample;
                                if (sample > newSampleMax)
                                    newSampleMax = sample;

                                xFract += sampleWidthInPixels;
                                if (xFract >= 1)
                                {
                                    xFract -= 1;
                                    channelProperties.ColumnsMinsInUnits[curvePtr] = newSampleMin;
                                    channelProperties.ColumnsMaxsInUnits[curvePtr] = newSampleMax;
                                    channelProperties.TotalMinMaxUpdate(newSampleMin, newSampleMax);
                                    newSampleMin = Single.MaxValue;
                                    newSampleMax = Single.MinValue;

                                    curvePtr++;
                                    if (curvePtr >= viewPortSizeInPixels.Width)
                                    {
                                        curvePtr = 0;
                                        channelProperties.TotalMinMaxWrap();
                                    }
                                }
                            }
                            // The unfinished column is carried into the next call.
                            channelProperties.NewColumnMax = newSampleMax;
                            channelProperties.NewColumnMin = newSampleMin;
                        }
                    }
                    else
                    {
                        // Divided channel: chbuf holds one value per FreqDivider base samples, and
                        // cntBufSample counts how many have been read.
                        int cntBufSample = 0;
                        float bufSample = 0;

                        // Phase of the block within the hold period; for example divider 4 and
                        // first sample 1002 give 2, so the held value from FirstSampleState lasts
                        // 2 more steps and chbuf[0] is read at sample 1004.
                        uint divider = (uint)(data.Data.FirstSampleNumber % channelProperties.FreqDivider);
                        if (divider != 0)
                        {
                            bufSample = data.Data.FirstSampleState[chanCnt];
                            divider = channelProperties.FreqDivider - divider;
                        }

                        // Same column spreading as the undivided wide case, drawing the held value
                        // at each base-sample step.
                        if (sampleWidthInPixels > 1)
                        {
                            for (int n = data.Data.SamplesCount; n > 0; n--)
                            {
                                if (divider == 0)
                                {
                                    bufSample = chbuf[cntBufSample++];
                                    channelProperties.TotalMinMaxUpdate(bufSample);
                                    divider = channelProperties.FreqDivider;
                                }
                                divider--;

                                int xInt = xIntStep;
                                xFract += xFractStep;
                                if (xFract >= 1)
                                {
                                    xFract -= 1;
                                    xInt++;
                                }
                                while (0 < xInt--)
                                {
                                    channelProperties.ColumnsMaxsInUnits[curvePtr] = bufSample;
                                    channelProperties.ColumnsMinsInUnits[curvePtr] = bufSample;
                                    curvePtr++;
                                    if (curvePtr >= viewPortSizeInPixels.Width)
                                    {
                                        curvePtr = 0;
                                        channelProperties.TotalMinMaxWrap();
                                    }
                                }
                            }
                        }
                        else
                        {
                            float newSampleMax = channelProperties.NewColumnMax;
                            float newSampleMin = channelProperties.NewColumnMin;
                            // A value still being held from the previous block is counted into the
                            // current column.
                            if (divider != 0)
                            {
                                if (bufSample < newSampleMin)
                                    newSampleMin = bufSample;
                                if (bufSample > newSampleMax)
                                    newSampleMax = bufSample;
                            }

                            for (int n = data.Data.SamplesCount; n > 0; n--)
                            {
                                if (divider == 0)
                                {
                                    bufSample = chbuf[cntBufSample++];
                                    channelProperties.TotalMinMaxUpdate(bufSample);
                                    divider = channelProperties.FreqDivider;

                                    // After a column is written the accumulator keeps that
                                    // column's extremes until a new value arrives, so a column
                                    // with no new value repeats the previous range; the first new
                                    // value replaces the extremes instead of merging with them.
                                    if (channelProperties.NewColumnUpdate)
                                    {
                                        channelProperties.NewColumnUpdate = false;
                                        newSampleMin = bufSample;
                                        newSampleMax = bufSample;
                                    }
                                    else
                                    {
                                        if (bufSample < newSampleMin)
                                            newSampleMin = bufSample;
                                        if (bufSample > newSampleMax)
                                            newSampleMax = bufSample;
                                    }
                                }
                                divider--;

                                xFract += sampleWidthInPixels;
                                if (xFract >= 1)
                                {
                                    xFract -= 1;
                                    channelProperties.ColumnsMinsInUnits[curvePtr] = newSampleMin;
                                    channelProperties.ColumnsMaxsInUnits[curvePtr] = newSampleMax;
                                    channelProperties.TotalMinMaxUpdate(newSampleMin, newSampleMax);
                                    channelProperties.NewColumnUpdate = true;

                                    curvePtr++;
                                    if (curvePtr >= viewPortSizeInPixels.Width)
                                    {
                                        curvePtr = 0;
                                        channelProperties.TotalMinMaxWrap();
                                    }
                                }
                            }
                            channelProperties.NewColumnMax = newSampleMax;
                            channelProperties.NewColumnMin = newSampleMin;
                        }

                        // Checked after reading, because the number of values consumed depends on
                        // the phase and the divider.
                        if (data.Data.ChannelsSamplesCount != null && data.Data.ChannelsSamplesCount[chanCnt] != cntBufSample)
                            throw new ArgumentException("Ошибка количества отсчётов канала!");
                    }
                }
            }

            // For example carriage 10.6 plus 200 pixels ends at 210.6.
            carriagePositionInPixels = (carriagePositionInPixels + newDataWidthInPixels) % viewPortSizeInPixels.Width;
            // When the gap plus the block, with 2 pixels of margin, is narrower than the view,
            // only the columns between the old and new carriage are repainted; otherwise the whole
            // control is repainted.
            int invalidateRight = (int)(missingWidthInPixels + newDataWidthInPixels) + 2;
            if (invalidateRight < viewPortSizeInPixels.Width)
            {
                int carriagePosNew = (int)carriagePositionInPixels;
                int carriageDelta = carriagePosNew - carriagePositionOld;
                // A positive delta repaints the old carriage column through the new one, removing
                // the old carriage line; a negative delta means a wrap, so the right part and the
                // left part are repainted separately.
                if (carriageDelta > 0)
                    Invalidate(new Rectangle(carriagePositionOld, 0, carriageDelta + 1, viewPortSizeInPixels.Height));
                else if (carriageDelta < 0)
                {
                    Invalidate(new Rectangle(carriagePositionOld, 0, viewPortSizeInPixels.Width - carriagePositionOld, viewPortSizeInPixels.Height));
                    Invalidate(new Rectangle(0, 0, carriagePosNew + 1, viewPortSizeInPixels.Height));
                }
            }
            else
                Invalidate();
        }

        #endregion

        #region Переопределённые

        /// <summary>
        /// A left press is assigned in priority order: a channel axis within 5 pixels, checked from
        /// the last channel so later channels win where axes overlap, then the event strip, then
        /// scrolling of the view. A right press only records the first measuring corner.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                moveModeMouseLocationStart = e.Location;

                for (int chanIdx = curvesChannels.Count - 1; chanIdx >= 0; chanIdx--)
                {
                    ChannelProperties channelProperties = curvesChannels[chanIdx];
                    // Axis position on screen after the viewport offset.
                    float overPoint = channelProperties.ChannelPositionInPixels - viewPortPositionInPixels;
                    if (moveModeMouseLocationStart.Y >= overPoint - CHANNEL_SELECT_OVER && moveModeMouseLocationStart.Y <= overPoint + CHANNEL_SELECT_OVER)
                    {
                        movedChannel = channelProperties;
                        mouseDownChannelPosition = channelProperties.ChannelPositionInPixels;
                        // Repaints the axis row so it is redrawn with the bold pen.
                        Invalidate(new Rectangle(0, (int)overPoint, viewPortSizeInPixels.Width, 1));
                        break;
                    }
                }
                if (movedChannel == null)
                {
                    // The strip is hit-tested in unscrolled client coordinates, matching how
                    // OnPaint draws it.
                    if (moveModeMouseLocationStart.Y >= eventsPositionInPixels && moveModeMouseLocationStart.Y <= eventsPositionInPixels + eventsChannels.Length * EVENT_CHANNEL_HIGHT_IN_PIXELS)
                    {
                        isEventsGraphMoveMode = true;
                        mouseDownEventsPositionPosition = eventsPositionInPixels;
                    }
                    else
                    {
                        isViewPortMoveMode = true;
                        mouseDownViewPortPosition = viewPortPositionInPixels;
                        // Repaints the status area so the position text appears.
                        Invalidate(MESSAGE_RECT);
                    }
                }
            }
            if (e.Button == MouseButtons.Right)
                measureModeLocationStart = e.Location;
        }

        /// <summary>
        /// A left release ends whichever left drag is active and repaints what it changed. A right
        /// release either ends a measurement and erases its four lines and text, or, if the mouse
        /// did not move, opens the context menu at the pointer.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                if (isViewPortMoveMode)
                {
                    isViewPortMoveMode = false;
                    Invalidate(MESSAGE_RECT);
                }
                if (isEventsGraphMoveMode)
                {
                    isEventsGraphMoveMode = false;
                    Invalidate();
                }
                if (movedChannel != null)
                {
                    Invalidate(new Rectangle(0, (int)(movedChannel.ChannelPositionInPixels - viewPortPositionInPixels), viewPortSizeInPixels.Width, 1));
                    movedChannel = null;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                if (isMeasureMode)
                {
                    isMeasureMode = false;
                    // Each crosshair line is a one-pixel strip across the control, so four narrow
                    // rectangles cover both corners.
                    Invalidate(new Rectangle(measureModeLocationStart.X, 0, 1, viewPortSizeInPixels.Height));
                    Invalidate(new Rectangle(0, measureModeLocationStart.Y, viewPortSizeInPixels.Width, 1));
                    Invalidate(new Rectangle(measureModeLocationCurrent.X, 0, 1, viewPortSizeInPixels.Height));
                    Invalidate(new Rectangle(0, measureModeLocationCurrent.Y, viewPortSizeInPixels.Width, 1));

                    Invalidate(MESSAGE_RECT);
                }
                else
                {
                    isViewPortMoveMode = false;
                    isEventsGraphMoveMode = false;

                    Invalidate(MESSAGE_RECT);

                    contextMenuStrip1.Show(this, e.Location);
                }
            }
        }

        /// <summary>
        /// Every drag is computed from the offset to the press point; for example moving the mouse
        /// 10 pixels down lowers the viewport offset by 10, so the content follows the mouse, and a
        /// grabbed axis or the event strip moves down by 10.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (isViewPortMoveMode)
            {
                int delta = moveModeMouseLocationStart.Y - e.Location.Y;
                viewPortPositionInPixels = mouseDownViewPortPosition + delta;
                Invalidate();
            }
            if (isEventsGraphMoveMode)
            {
                eventsPositionInPixels = mouseDownEventsPositionPosition + e.Location.Y - moveModeMouseLocationStart.Y;
                Invalidate();
            }
            if (movedChannel != null)
            {
                int delta = moveModeMouseLocationStart.Y - e.Location.Y;
                movedChannel.ChannelPositionInPixels = mouseDownChannelPosition - delta;
                Invalidate();
            }
            // Any move with the right button held starts or updates the measurement; the old lines
            // are invalidated before the new point is stored and the new lines after, so both
            // positions repaint.
            if ((e.Button & MouseButtons.Right) != 0)
            {
                if (!isMeasureMode)
                {
                    isMeasureMode = true;
                    Invalidate(new Rectangle(measureModeLocationStart.X, 0, 1, viewPortSizeInPixels.Height));
                    Invalidate(new Rectangle(0, measureModeLocationStart.Y, viewPortSizeInPixels.Width, 1));
                }
                else
                {
                    Invalidate(new Rectangle(measureModeLocationCurrent.X, 0, 1, viewPortSizeInPixels.Height));
                    Invalidate(new Rectangle(0, measureModeLocationCurrent.Y, viewPortSizeInPixels.Width, 1));
                }

                measureModeLocationCurrent = e.Location;

                Invalidate(new Rectangle(measureModeLocationCurrent.X, 0, 1, viewPortSizeInPixels.Height));
                Invalidate(new Rectangle(0, measureModeLocationCurrent.Y, viewPortSizeInPixels.Width, 1));

                Invalidate(MESSAGE_RECT);
            }
        }

        /// <summary>
        /// Shows focus by swapping to the highlighted graph paper image and background colour,
        /// leaving no background image when graph paper is off.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (BackgroundImage != null)
                BackgroundImage = Resource1.GraphPaperBrownSelected;
            BackColor = SELECTED_COLOR;
        }

        /// <summary>
        /// Besides restoring the normal look, cancels every drag and any measurement and repaints
        /// the areas they changed.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (BackgroundImage != null)
                BackgroundImage = Resource1.GraphPaperBrown;
            BackColor = Color.White;

            if (isViewPortMoveMode)
            {
                isViewPortMoveMode = false;
                Invalidate(MESSAGE_RECT);
            }
            if (isEventsGraphMoveMode)
            {
                isEventsGraphMoveMode = false;
            }
            if (movedChannel != null)
            {
                Invalidate(new Rectangle(0, (int)(movedChannel.ChannelPositionInPixels - viewPortPositionInPixels), viewPortSizeInPixels.Width, 1));
                movedChannel = null;
            }
            if (isMeasureMode)
            {
                isMeasureMode = false;
                Invalidate(new Rectangle(measureModeLocationStart.X, 0, 1, viewPortSizeInPixels.Height));
                Invalidate(new Rectangle(0, measureModeLocationStart.Y, viewPortSizeInPixels.Width, 1));
                Invalidate(new Rectangle(measureModeLocationCurrent.X, 0, 1, viewPortSizeInPixels.Height));
                Invalidate(new Rectangle(0, measureModeLocationCurrent.Y, viewPortSizeInPixels.Width, 1));
                Invalidate(MESSAGE_RECT);
            }
        }

        /// <summary>
        /// The wheel scrolls the view by the raw Delta in pixels. While a channel or the view is
        /// being dragged it moves by one pixel per event instead, and the stored press point is
        /// shifted by the same amount so the next mouse move continues from the nudged position.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (e.Delta != 0)
            {
                int delta = e.Delta;
                if (movedChannel != null)
                {
                    delta = Math.Sign(delta);
                    moveModeMouseLocationStart.Offset(0, delta);
                    movedChannel.ChannelPositionInPixels -= delta;
                    Invalidate();
                }
                else
                {
                    if (isViewPortMoveMode)
                    {
                        delta = Math.Sign(delta);
                        moveModeMouseLocationStart.Offset(0, -delta);
                    }
                    viewPortPositionInPixels -= delta;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// If the carriage lies beyond the new width it restarts at column 0, which counts as a
        /// wrap; the sweep range is promoted only when its minimum is below its maximum. All column
        /// arrays are then resized to the new width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Size clientSize = ClientSize;

            if ((int)carriagePositionInPixels >= clientSize.Width)
            {
                carriagePositionInPixels = 0;

                foreach (ChannelProperties curvesChannel in curvesChannels)
                {
                    curvesChannel.NewColumnMax = Single.MinValue;
                    curvesChannel.NewColumnMin = Single.MaxValue;
                    if (curvesChannel.NewTotalMin < curvesChannel.NewTotalMax)
                    {
                        curvesChannel.TotalMin = curvesChannel.NewTotalMin;
                        curvesChannel.TotalMax = curvesChannel.NewTotalMax;
                    }
                    curvesChannel.NewTotalMin = Single.MaxValue;
                    curvesChannel.NewTotalMax = Single.MinValue;
                }
            }

            if (viewPortSizeInPixels.Width != clientSize.Width)
            {
                if (curvesChannels.Count > 0)
                {
                    foreach (ChannelProperties channelProperties in curvesChannels)
                    {
                        // Array.Resize keeps the leftmost columns; columns added on the right are
                        // filled with empty sentinels, and the event and missing arrays get new
                        // false entries.
                        Array.Resize(ref channelProperties.ColumnsMaxsInUnits, clientSize.Width);
                        Array.Resize(ref channelProperties.ColumnsMinsInUnits, clientSize.Width);
                        int lost = clientSize.Width - viewPortSizeInPixels.Width;
                        if (lost > 0)
                        {
                            channelProperties.ColumnsMaxsInUnits.ArrSeg(viewPortSizeInPixels.Width, lost).Fill(Single.MinValue);
                            channelProperties.ColumnsMinsInUnits.ArrSeg(viewPortSizeInPixels.Width, lost).Fill(Single.MaxValue);
                        }
                    }
                }
                for (int chanCnt = eventsChannels.Length - 1; chanCnt >= 0; chanCnt--)
                    Array.Resize(ref eventsChannels[chanCnt], clientSize.Width);
                Array.Resize(ref columnsMissingState, clientSize.Width);
            }
            viewPortSizeInPixels = clientSize;
        }

        /// <summary>
        /// Paints in layers: missing-column shading through Graphics, then through the device
        /// context the curves, axes and names, event strip, carriage line, measuring crosshair and
        /// status text. The shading comes first because Graphics cannot be used while its device
        /// context is held.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle clipRect = e.ClipRectangle;

            // Закрашивание пропущеных точек:
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(0x3F000000)))
            {
                Graphics g = e.Graphics;
                // Scans the clipped columns for runs of missing marks and fills each run with one
                // rectangle across the clip height.
                for (int x = clipRect.Left; x < clipRect.Right; x++)
                {
                    if (columnsMissingState[x])
                    {
                        int x1 = x++;
                        while (x < clipRect.Right && columnsMissingState[x]) x++;
                        g.FillRectangle(sb, x1, clipRect.Y, x - x1, clipRect.Height);
                    }
                }
            }

            // Рисование с помощью WinAPI
            IntPtr hdc = e.Graphics.GetHdc();
            // Pens are created for each paint and deleted in the finally block after the device
            // context is released.
            IntPtr penRed = WinGdiAPI.CreatePen(WinGdiAPI.PS_.SOLID, 1, 0xFF0000);
            IntPtr penRedBold = WinGdiAPI.CreatePen(WinGdiAPI.PS_.SOLID, 1, 0xBF);
            IntPtr penBlack = WinGdiAPI.CreatePen(WinGdiAPI.PS_.SOLID, 1, 0x000000);
            IntPtr penWhiteBold = WinGdiAPI.CreatePen(WinGdiAPI.PS_.SOLID, 1, 0x00BF00);
            try
            {
                if (curvesChannels.Count > 0)
                {
                    // Only the clipped column range is drawn.
                    int xRead = clipRect.Left;
                    int xWrite = clipRect.Right;

                    // Рисование кривых каналов:
                    foreach (ChannelProperties channelProperties in curvesChannels)
                    {
                        // A channel is skipped when its whole displayed range lies above or below
                        // the clip rectangle.
                        if (channelProperties.TotalBottomInPixels - viewPortPositionInPixels >= clipRect.Top &&
                            channelProperties.TotalTopInPixels - viewPortPositionInPixels <= clipRect.Bottom)
                        {
                            WinGdiAPI.SelectObject(hdc, penBlack);

                            int y0;
                            int y1;
                            // The column left of the clip is read so the first drawn segment can
                            // join it.
                            if (xRead > 0)
                            {
                                y0 = channelProperties.ColumnTopAt(xRead - 1);
                                y1 = channelProperties.ColumnBottomAt(xRead - 1);
                            }
                            else
                            {
                                // An inverted pair means there is no previous column to join.
                                y0 = Int32.MaxValue;
                                y1 = Int32.MinValue;
                            }
                            for (int x = xRead; x < xWrite; x++)
                            {
                                int yTop = channelProperties.ColumnTopAt(x);
                                int yBottom = channelProperties.ColumnBottomAt(x);

                                // Empty columns have top below bottom and are not drawn.
                                if (yTop <= yBottom)
                                {
                                    // When the previous column was drawn and lies wholly above or
                                    // below this one, this segment is stretched to touch it, so
                                    // the trace stays connected; for example previous 100 to 104
                                    // and current 110 to 112 draw 105 to 112.
                                    if (!(y0 > y1))
                                    {
                                        if (y0 > yBottom)
                                            yBottom = y0 - 1;
                                        else if (y1 < yTop)
                                            yTop = y1 + 1;
                                    }
                                    // One pixel is added to the end because LineTo does not draw
                                    // its end point.
                                    DrawLine(hdc, x, yTop - viewPortPositionInPixels, x, yBottom - viewPortPositionInPixels + 1);
                                }

                                // Empty columns are stored as well, so the trace does not join
                                // across them.
                                y0 = yTop;
                                y1 = yBottom;
                            }
                        }
                    }

                    // Рисование осей каналов:
                    WinGdiAPI.SetTextColor(hdc, 0xFF0000);
                    // Axes are drawn after all curves so they stay on top; each name is written at
                    // the left edge, 9 pixels above its axis.
                    foreach (ChannelProperties channelProperties in curvesChannels)
                    {
                        if (channelProperties == movedChannel)
                            WinGdiAPI.SelectObject(hdc, penRedBold);
                        else
                            WinGdiAPI.SelectObject(hdc, penRed);

                        int yAxis = (int)channelProperties.ChannelPositionInPixels - viewPortPositionInPixels;
                        DrawLine(hdc, xRead, yAxis, xWrite, yAxis);
                        WinGdiAPI.TextOut(hdc, 0, yAxis - 9, channelProperties.ChannelName, channelProperties.ChannelName.Length);
                    }
                }

                // The same pen draws the event strip and the carriage line.
                WinGdiAPI.SelectObject(hdc, penRedBold);
                // Рисование маркеров:
                if (eventsChannels.Length > 0)
                {
                    // Draws a separator at the top of each row and one below the last, skipping
                    // those above the clip and stopping once past its bottom.
                    int yPos = eventsPositionInPixels;
                    if (yPos < clipRect.Bottom && yPos + eventsChannels.Length * EVENT_CHANNEL_HIGHT_IN_PIXELS >= clipRect.Top)
                    {
                        yPos = eventsPositionInPixels;
                        for (int tickCnt = 0; tickCnt < eventsChannels.Length; tickCnt++)
                        {
                            if (yPos >= clipRect.Top)
                                DrawLine(hdc, clipRect.Left, yPos, clipRect.Right, yPos);
                            yPos += EVENT_CHANNEL_HIGHT_IN_PIXELS;
                            if (yPos >= clipRect.Bottom)
                                break;
                        }
                        if (yPos < clipRect.Bottom)
                            DrawLine(hdc, clipRect.Left, yPos, clipRect.Right, yPos);

                        // Ticks start one pixel below each row's top separator and end just above
                        // the next one.
                        yPos = eventsPositionInPixels;
                        yPos++;
                        for (int eventCnt = 0; eventCnt < eventsChannels.Length; eventCnt++)
                        {
                            if (yPos + EVENT_CHANNEL_HIGHT_IN_PIXELS - 1 > clipRect.Top)
                            {
                                bool[] events = eventsChannels[eventCnt];
                                for (int xCnt = clipRect.Left; xCnt < clipRect.Right; xCnt++)
                                    if (events[xCnt])
                                        DrawLine(hdc, xCnt, yPos, xCnt, yPos + EVENT_CHANNEL_HIGHT_IN_PIXELS - 1);
                            }
                            yPos += EVENT_CHANNEL_HIGHT_IN_PIXELS;
                            if (yPos >= clipRect.Bottom)
                                break;
                        }
                    }
                }

                // Рисование каретки:
                int xCross = (int)carriagePositionInPixels;
                // The carriage line is drawn only if its column is inside the clip.
                if (xCross >= clipRect.Left && xCross < clipRect.Right)
                    DrawLine(hdc, xCross, clipRect.Top, xCross, clipRect.Bottom);

                // Рисование режима измерения:
                if (isMeasureMode)
                {
                    // Two vertical and two horizontal lines across the whole control through both
                    // measuring corners.
                    WinGdiAPI.SelectObject(hdc, penWhiteBold);
                    int xCross1 = measureModeLocationStart.X;
                    DrawLine(hdc, xCross1, 0, xCross1, viewPortSizeInPixels.Height);
                    xCross1 = measureModeLocationCurrent.X;
                    DrawLine(hdc, xCross1, 0, xCross1, viewPortSizeInPixels.Height);
                    xCross1 = measureModeLocationStart.Y;
                    DrawLine(hdc, 0, xCross1, viewPortSizeInPixels.Width, xCross1);
                    xCross1 = measureModeLocationCurrent.Y;
                    DrawLine(hdc, 0, xCross1, viewPortSizeInPixels.Width, xCross1);
                }

                // Рисование строки состояния:
                if (isViewPortMoveMode || isMeasureMode)
                {
                    // Horizontal distance in time and its reciprocal as a frequency; for example
                    // 40 pixels at 0.0025 s per pixel give 0.1 s and 10 Hz.
                    double t = timeScaleInSecondsPerPixel * Math.Abs(measureModeLocationStart.X - measureModeLocationCurrent.X);
                    string freq;
                    if (t > 0)
                    {
                        double f = 1 / t;
                        if (f < 1e3)
                            freq = String.Format("{0:F3} Hz", f);
                        else if (f < 1e6)
                            freq = String.Format("{0:F3} kHz", f * 1e-3);
                        else
                            freq = String.Format("{0:F3} MHz", f * 1e-6);
                    }
                    else
                        freq = "";

                    string tUnit;
                    // The unit is chosen after rounding, so 0.9996 s shows as 1.000 sec instead of
                    // 999.600 ms, and 0.1 s shows as 100.000 ms.
                    if (Math.Round(t, 3) >= 1)
                        tUnit = "sec";
                    else if (Math.Round(t, 6) >= 1e-3)
                    {
                        tUnit = "ms";
                        t *= 1e3;
                    }
                    else if (Math.Round(t, 9) >= 1e-6)
                    {
                        tUnit = "us";
                        t *= 1e6;
                    }
                    else
                    {
                        tUnit = "ns";
                        t *= 1e9;
                    }

                    // Vertical distance as a value; for example 20 pixels at 0.00025 units per
                    // pixel give 0.005, shown as 5.000 with prefix m before the unit name.
                    double amp = measureAmplitudeScaleInUnitsPerPixel * Math.Abs(measureModeLocationStart.Y - measureModeLocationCurrent.Y);
                    string ampUnit;
                    if (Math.Round(amp, 3) >= 1)
                        ampUnit = "";
                    else if (Math.Round(amp, 6) >= 1e-3)
                    {
                        ampUnit = "m";
                        amp *= 1e3;
                    }
                    else if (Math.Round(amp, 9) >= 1e-6)
                    {
                        ampUnit = "u";
                        amp *= 1e6;
                    }
                    else
                    {
                        ampUnit = "n";
                        amp *= 1e9;
                    }

                    string message;
                    // The text shows the viewport position in millimetres while scrolling, the
                    // measurement while measuring, and both when both modes are active.
                    if (isViewPortMoveMode && isMeasureMode)
                        message = String.Format("Position: {0:F2} mm ({1:F3} {2}{3} x {4:F3} {5} {6})",
                            viewPortPositionInPixels / (double)PIXELS_PER_MILLIMETER, amp, ampUnit, measureAmplitudeUnit, t, tUnit, freq);
                    else if (isViewPortMoveMode)
                        message = String.Format("Position: {0:F2} mm", viewPortPositionInPixels / (double)PIXELS_PER_MILLIMETER);
                    else
                        message = String.Format("({0:F3} {1}{2} x {3:F3} {4} {5})", amp, ampUnit, measureAmplitudeUnit, t, tUnit, freq);

                    // Written at the origin, inside MESSAGE_RECT, which is what the mouse handlers
                    // invalidate.
                    WinGdiAPI.SetTextColor(hdc, 0);
                    WinGdiAPI.TextOut(hdc, 0, 0, message, message.Length);
                }
            }
            finally
            {
                // The device context is released before the pens are deleted.
                e.Graphics.ReleaseHdc(hdc);
                WinGdiAPI.DeleteObject(penRed);
                WinGdiAPI.DeleteObject(penRedBold);
                WinGdiAPI.DeleteObject(penBlack);
                WinGdiAPI.DeleteObject(penWhiteBold);
            }
        }

        /// <summary>
        /// Draws from the first point to just before the second, because LineTo leaves out its end
        /// point.
        /// </summary>
        private static void DrawLine(IntPtr hdc, int x1, int y1, int x2, int y2)
        {
            WinGdiAPI.MoveToEx(hdc, x1, y1, IntPtr.Zero);
            WinGdiAPI.LineTo(hdc, x2, y2);
        }

        #endregion

        /// <summary>
        /// Dispatches on the clicked item's index: 0 toggles graph paper, 1 scrolls to the top, 2
        /// moves the event strip to y 0, 3 is the separator, and index 4 and above centre channel
        /// index minus 4 vertically.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int viewPortPositionPervious = viewPortPositionInPixels;
            int clickedItem = ((ContextMenuStrip)sender).Items.IndexOf(e.ClickedItem);
            switch (clickedItem)
            {
                case 0:
                    // Same toggle as the ShowGraphPapper setter, choosing the image by focus
                    // state.
                    if (toolStripMenuItem_GraphPaper.Checked)
                    {
                        toolStripMenuItem_GraphPaper.Checked = false;
                        if (BackgroundImage != null)
                            BackgroundImage = null;
                    }
                    else
                    {
                        toolStripMenuItem_GraphPaper.Checked = true;
                        if (BackgroundImage == null)
                        {
                            if (Focused)
                                BackgroundImage = Resource1.GraphPaperBrownSelected;
                            else
                                BackgroundImage = Resource1.GraphPaperBrown;
                        }
                    }
                    break;
                case 1:
                    viewPortPositionInPixels = 0;
                    // Repaints only if the offset actually changed.
                    if (viewPortPositionPervious != viewPortPositionInPixels)
                        Invalidate();
                    break;
                case 2:
                    eventsPositionInPixels = 0;
                    Invalidate();
                    break;
                case 3:
                    break;
                default:
                    // Puts the axis at half the view height; for example axis 400 and height 240
                    // give offset 280, so the axis appears at y 120.
                    viewPortPositionInPixels = (int)(curvesChannels[clickedItem - 4].ChannelPositionInPixels - viewPortSizeInPixels.Height / 2f);
                    if (viewPortPositionPervious != viewPortPositionInPixels)
                        Invalidate();
                    break;
            }
        }

    }
}

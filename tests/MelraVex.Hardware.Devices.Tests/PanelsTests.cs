/*
 * Puts the WinForms module panels, a rectangle-selection control and SpectrumForm on screen with
 * Moq mocks behind them, drives them by control name and checks what reaches the module or what
 * the panel shows. find looks up a named control anywhere below a parent, click raises its Click,
 * and show docks a panel in a form and paints it. Setups that capture the panel's callbacks, for
 * monitoring data or control-panel events, let a test feed data into a panel synchronously, and
 * SetupAllProperties lets it read back what a panel wrote.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Devices.Controls;
using Moq;
using Xunit;

namespace MelraVex.Hardware.Devices.Tests
{
    /// <summary>Module panels over fake modules, shown under Xvfb.</summary>
    public class PanelsTests
    {
        /// <summary>
        /// The mocked Cap* and list members return ReadOnlyCollection, so arrays are wrapped to
        /// match.
        /// </summary>
        static ReadOnlyCollection<T> list<T>(params T[] items) => new ReadOnlyCollection<T>(items);

        /// <summary>
        /// Searches every descendant by Name; Single throws when the name is missing or appears
        /// twice, so a renamed control fails the test here.
        /// </summary>
        static T find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Calls the protected Control.OnClick through reflection, so Click handlers run
        /// synchronously on this thread for any control type, not only buttons.
        /// </summary>
        static void click(Control parent, string name) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(find<Control>(parent, name), new object[] { EventArgs.Empty });

        /// <summary>Shows the panel in a form and paints it.</summary>
        static Form show(Control control)
        {
            var form = new Form { Size = new Size(1200, 800) };
            control.Dock = DockStyle.Fill;
            control.Parent = form;
            // Show creates the window handles; Refresh paints at once and DoEvents drains pending
            // messages, so layout and paint code runs before the test goes on.
            form.Show();
            form.Refresh();
            Application.DoEvents();
            return form;
        }

        /// <summary>A two-channel amplifier with the given channels active; monitoring hands its data callback on.</summary>
        static Mock<IAmplifier> amplifier(int[] active, Action<AsyncAction<AmplifierMonitoringDataOld>> monitoringStarted)
        {
            var amp = new Mock<IAmplifier>();
            // SetupAllProperties makes every settable property keep what the panel writes, so the
            // panel's later reads see it.
            amp.SetupAllProperties();
            amp.Setup(a => a.ModuleDescription).Returns(new ModuleDescription("Amplifier"));
            amp.Setup(a => a.ActiveChannelsCountMax).Returns(8);
            amp.Setup(a => a.CapChannelsCount).Returns(2);
            // One ADC mode at 1000 with the given active channels; the test signals use the same
            // 1000 as samples per second.
            amp.Setup(a => a.CapAdcModes).Returns(list(new AdcModeDescription(1000, list(active))));
            amp.Setup(a => a.CapSupportedCalibrationFreq).Returns(list<float>());
            amp.Setup(a => a.CapImpedanceMeasureFreq).Returns(-1);
            amp.Setup(a => a.ActiveChannelsCreateArray()).Returns(active);
            amp.Setup(a => a.DbgAllImpedanceElectrodeNames).Returns(list("E1", "E2"));
            var ranges = list(0.001f, 0.01f);
            amp.Setup(a => a.Channels).Returns(list<IChannel>(new ChannelState(false, 0, true, ranges, ranges, ranges), new ChannelState(false, 1, true, ranges, ranges, ranges)));
            // The panel's data callback is handed to monitoringStarted, so the test can push
            // blocks into the panel itself.
            amp.Setup(a => a.MonitoringStart(It.IsAny<AsyncAction<AmplifierMonitoringDataOld>>(), It.IsAny<AsyncAction<DeviceErrorInfo>>(), It.IsAny<int>(), It.IsAny<int>()))
                .Callback((AsyncAction<AmplifierMonitoringDataOld> d, AsyncAction<DeviceErrorInfo> e, int p, int b) => monitoringStarted(d));
            return amp;
        }

        [Fact]
        public void AmplifierPanelShowsMonitoringAndAnalysesSpectrum()
        {
            AsyncAction<AmplifierMonitoringDataOld> monitoring = null;
            var amp = amplifier(new[] { 0, 1 }, d => monitoring = d);
            amp.Setup(a => a.CapEventChannelsCount).Returns(1);

            var panel = new AmplifierControl();
            using (show(panel))
            {
                panel.ModuleSet(amp.Object, true);
                // The module is switched on before the frequency job and monitoring start; FreqJob
                // stays disabled until its analysis has enough data.
                click(panel, "button_ModuleOnOff");
                click(panel, "button_FreqJob");
                Assert.False(find<Button>(panel, "button_FreqJob").Enabled);
                click(panel, "button_MonitoringStartStop");

                // 50 Hz sine on channel 0; the 2048-point analysis ends with the second block.
                for (int block = 0; block < 2; block++)
                {
                    var samples = new[] { new float[1024], new float[1024] };
                    // At 1000 samples per second 50 Hz repeats every 20 samples; block * 1024 + i
                    // keeps the phase running across both blocks.
                    for (int i = 0; i < 1024; i++) samples[0][i] = (float)Math.Sin(2 * Math.PI * 50 * (block * 1024 + i) / 1000);
                    var data = new SamplesStimulsDataEventArgs { ChannelsSamples = samples, SamplesCount = 1024, Stimuls = new[] { new StimulusInfo { Index = 0, Offset = 0.1 } }, StimulsCount = 1 };
                    monitoring(new AsyncActionArgs<AmplifierMonitoringDataOld>(default(SyncCancellationToken), new AmplifierMonitoringDataOld { Data = data }));
                }
                Assert.True(find<Button>(panel, "button_FreqJob").Enabled);
                panel.Refresh();

                // The second click on the same button stops monitoring, and Verify checks the stop
                // reached the module.
                click(panel, "button_MonitoringStartStop");
                amp.Verify(a => a.MonitoringStop());
                panel.ModuleClear();
            }
        }

        [Fact]
        public void AmplifierPanelAnalysesTheSpectrumOfTheOnlyActiveChannel()
        {
            AsyncAction<AmplifierMonitoringDataOld> monitoring = null;
            var amp = amplifier(new[] { 1 }, d => monitoring = d);

            var panel = new AmplifierControl();
            using (show(panel))
            {
                panel.ModuleSet(amp.Object, true);
                click(panel, "button_ModuleOnOff");
                // Device channel 1 is the first and only channel in the data.
                find<NumericUpDown>(panel, "numericUpDown_ChannelNumber").Value = 1;
                click(panel, "button_FreqJob");
                click(panel, "button_MonitoringStartStop");
                for (int block = 0; block < 2; block++)
                {
                    // One array per block for the one active channel; zeros are enough to finish
                    // the 2048-point analysis.
                    var data = new SamplesStimulsDataEventArgs { ChannelsSamples = new[] { new float[1024] }, SamplesCount = 1024, Stimuls = new StimulusInfo[0], StimulsCount = 0 };
                    monitoring(new AsyncActionArgs<AmplifierMonitoringDataOld>(default(SyncCancellationToken), new AmplifierMonitoringDataOld { Data = data }));
                }
                Assert.True(find<Button>(panel, "button_FreqJob").Enabled);
            }
        }

        [Fact]
        public void PhonoStimulatorPanelWritesItsSettingsToTheModule()
        {
            var stim = new Mock<IPhonoStimulator>();
            stim.SetupAllProperties();
            var common = new StimulatorCapabilities(100, 0.01, 1, 0.001, 0, true, true, -1, null, 0, 0, 0);
            var audio = new AudioStimulatorStateCapabilities(true, false, false, 120, 60);
            // Capabilities is declared on IStimulator, IAudioStimulator and IPhonoStimulator with
            // different types, so each interface's property is set up through As<T> to the
            // matching object.
            stim.As<IStimulator>().Setup(s => s.Capabilities).Returns(common);
            stim.As<IAudioStimulator>().Setup(s => s.Capabilities).Returns(new AudioStimulatorCapabilities(common, audio));
            stim.Setup(s => s.Capabilities).Returns(new PhonoStimulatorCapabilities(common, audio, new PhonoStimulatorStateCapabilities(0.0001, 0.001, 10, 20)));
            stim.Setup(s => s.ModuleDescription).Returns(new ModuleDescription("Phono"));

            var panel = new PhonoStimulatorControl();
            using (show(panel))
            {
                panel.ModuleSet(stim.Object, false);
                // Shared noise switch.
                Assert.True(find<CheckBox>(panel, "checkBox_NoiseEnable").Visible);

                click(panel, "button_Pattern2");
                // These are the values Pattern2 writes through properties that SetupAllProperties
                // keeps; doubles are compared to 9 decimal places.
                Assert.Equal(110, stim.Object.ValueMeanLeft);
                Assert.Equal(0.0002, stim.Object.PulseDurationNoMeanRight, 9);
                Assert.Equal(10, stim.Object.PulseCountMeanRight);
                Assert.Equal(0.1, stim.Object.StimulationPeriod, 9);
                Assert.Equal(StimulationSideEnum.Both, stim.Object.StimulationSide);

                // Checking the box writes NoiseEnable to the module directly.
                find<CheckBox>(panel, "checkBox_NoiseEnable").Checked = true;
                Assert.True(stim.Object.NoiseEnable);
            }
        }

        [Fact]
        public void DisplayPanelDrawsTheTestPicture()
        {
            var display = new Mock<IDisplay>();
            display.Setup(d => d.CapSizeInPixels).Returns(new XY(160, 120));
            display.Setup(d => d.ModuleDescription).Returns(new ModuleDescription("Display"));
            Color corner = Color.Empty;
            // The callback keeps the colour of pixel (2, 2) of the drawn bitmap, checked once the
            // form is gone.
            display.Setup(d => d.DrawImage(It.IsAny<Image>(), It.IsAny<Rectangle>(), GraphicsUnit.Pixel, It.IsAny<RectXY>()))
                .Callback((Image image, Rectangle src, GraphicsUnit u, RectXY dst) => corner = ((Bitmap)image).GetPixel(2, 2));

            var panel = new DisplayControl();
            using (show(panel))
            {
                panel.ModuleSet(display.Object, true);
                click(panel, "button_DrawTestPicture");
            }
            Assert.Equal(Color.White.ToArgb(), corner.ToArgb());
        }

        [Fact]
        public void MemoryPanelSavesAndShowsMemory()
        {
            var ram = new byte[32];
            var memory = new Mock<IMemory>();
            memory.Setup(m => m.CapSize).Returns(32);
            // Save and Load share the ram array, so the panel's Load reads back what its Save
            // wrote.
            memory.Setup(m => m.Save(It.IsAny<int>(), It.IsAny<ArraySegment<byte>>())).Callback((int a, ArraySegment<byte> b) => b.ToArray().CopyTo(ram, a));
            memory.Setup(m => m.Load(It.IsAny<int>(), It.IsAny<ArraySegment<byte>>())).Callback((int a, ArraySegment<byte> b) => Array.Copy(ram, a, b.Array, b.Offset, b.Count));
            var module = new Mock<INonvolatileMemory>();
            module.Setup(m => m.InterfacePlus).Returns(memory.Object);

            var panel = new NonvolatileMemoryControl();
            using (show(panel))
            {
                panel.ModuleSet(module.Object, true);
                find<NumericUpDown>(panel, "numericUpDown_SaveCount").Value = 4;
                find<RadioButton>(panel, "radioButton_0xAA").Checked = true;
                click(panel, "button_Save");
                click(panel, "button_Load");
                Assert.StartsWith("0000: AA AA AA AA 00", find<TextBox>(panel, "textBox_Load").Text);
            }
        }

        [Fact]
        public void RecordingManagerPanelListsExams()
        {
            var cfg = new Mock<IAmplifierMonitoringCfg>();
            cfg.Setup(c => c.Dbg_FactoryCfgControl()).Returns(new AmplifierCfgBaseControl());
            var manager = new Mock<IRecordingManager>();
            manager.Setup(m => m.Dbg_FactoryMonitoringCfg()).Returns(cfg.Object);
            manager.Setup(m => m.IsMemoryCard).Returns(true);
            manager.Setup(m => m.CapDateTimeYearMin).Returns(2000);
            manager.Setup(m => m.CapDateTimeYearMax).Returns(2099);
            manager.Setup(m => m.CapRecordMaxNumber).Returns(100);
            manager.Setup(m => m.CapTemplatePayloadMaxSize).Returns(64);
            manager.Setup(m => m.RecordingEnumerate()).Returns(new List<int> { 3, 7 });

            var panel = new RecordingManagerControl();
            using (show(panel))
            {
                panel.RecordingManagerSet(manager.Object, true);
                click(panel, "button_RecEnumerate");
                // ListBox items are boxed ints, so they are compared as objects.
                Assert.Equal(new object[] { 3, 7 }, find<ListBox>(panel, "listBox_RecList").Items.Cast<object>());
            }
        }

        [Fact]
        public void ControlPanelLogsItsEvents()
        {
            var cp = new Mock<IControlPanel>();
            AsyncAction<ControlPanelData> handler = null;
            // Start hands the panel's data callback to handler, so the test can raise a
            // control-panel event from this thread.
            cp.Setup(c => c.Start(It.IsAny<AsyncAction<ControlPanelData>>(), It.IsAny<AsyncAction<DeviceErrorInfo>>()))
                .Callback((AsyncAction<ControlPanelData> d, AsyncAction<DeviceErrorInfo> e) => handler = d);

            var panel = new ControlPanelControl();
            using (show(panel))
            {
                panel.ModuleSet(cp.Object, true);
                click(panel, "button_ControlPanel_StartStop");
                handler(new AsyncActionArgs<ControlPanelData>(default(SyncCancellationToken), new ControlPanelData(default(ControlPanelItemId), ControlPanelItemAction.PressOrRotate)));
                Assert.Contains("PressOrRotate", find<TextBox>(panel, "textBox_ControlPanel_Log").Text);
            }
        }

        class FirmwareItem : Update.Item
        {
            /// <summary>
            /// The item expects version "2.0" while GetCurrentState reports "1.0", so its row reads
            /// as needing an update; Flash only reports progress 100.
            /// </summary>
            public FirmwareItem() : base("MCU", "2.0") { }
            public override Update.State GetCurrentState() => new Update.State("1.0", true);
            public override void Flash(Action<int> progressHandler, Action<string> msgHandler) => progressHandler(100);
        }

        [Fact]
        public void UpdatePanelReadsTheFirmwareState()
        {
            var panel = new UpdateControl();
            panel.SetContent(new IUpdateModule[] { new FirmwareItem() });
            using (show(panel))
            {
                // The modal operation window is closed once the operation reports completion.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == "The operation is completed").ToList().ForEach(f => f.Close());
                timer.Start();
                click(panel, "button_GetState");
                timer.Stop();
                var row = find<ListView>(panel, "listView1").Items[0];
                // Sub-item 1 holds the version the item expects, sub-item 2 the state with the
                // current version.
                Assert.Equal("Need update (1.0)", row.SubItems[2].Text);
                Assert.Equal("2.0", row.SubItems[1].Text);
            }
        }

        [Fact]
        public void UpdatePanelWithoutContentOffersNoActions()
        {
            var panel = new UpdateControl();
            // null content leaves the action buttons disabled; clicking SelectNeedUpdate then has
            // to do nothing rather than throw.
            panel.SetContent(null);
            using (show(panel))
            {
                Assert.False(find<Button>(panel, "button_GetState").Enabled);
                click(panel, "button_SelectNeedUpdate");
            }
        }

        [Fact]
        public void RectangleSelectionShrinksWithTheControlToZeroSize()
        {
            using (var control = new RectangleSelectControl { Size = new Size(100, 80) })
            {
                // Shrinking the control to 0 × 0 takes the selection with it to an empty rectangle
                // at the origin.
                control.Size = new Size(0, 0);
                Assert.Equal(new Rectangle(0, 0, 0, 0), control.Rectangle);
            }
        }

        [Fact]
        public void SpectrumFormShowsTheSpectrumOfTheWrittenSamples()
        {
            using (var form = new SpectrumForm())
            {
                form.SetChannelParams(0, "ch", 1000);
                form.Show();
                find<NumericUpDown>(form, "numericUpDown_SamplesCount").Value = 256;
                click(form, "button_StartStop");
                // Reading starts before WriteData; 32 whole cosine cycles in 256 samples fall
                // exactly on one bin, 32, of a 256-point transform, and this one block gives one
                // transform.
                form.WriteData((SubArray<float>)Enumerable.Range(0, 256).Select(i => (float)Math.Cos(2 * Math.PI * 32 * i / 256)).ToArray());
                Assert.Equal("1", find<Label>(form, "label_TransformCounter").Text);
                form.Refresh();
            }
        }
    }
}

/*
 * Checks dialogs that are built from their resources. Create calls a dialog's single non-public
 * constructor by reflection. ShowAndClose shows the form, pumps pending messages, runs the test's
 * checks, and then closes and disposes it. Find looks up controls by name anywhere in the control
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MelraVex.Devices.ECG.Tests
{
    /// <summary>The WinForms dialogs built from their resources and shown (Xvfb).</summary>
    public class DialogTests
    {
        private static T Create<T>(params object[] args) where T : Form
        {
            // Single throws unless there is exactly one non-public instance constructor; args must
            // match its parameters in order and type.
            ConstructorInfo ctor = typeof(T).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single();
            return (T)ctor.Invoke(args);
        }

        private static C Find<C>(Form form, string name) where C : Control
        {
            // The true argument searches nested containers too; Single requires exactly one
            // control with that name, and the cast fails if the type differs.
            return (C)form.Controls.Find(name, true).Single();
        }

        private static void ShowAndClose(Form form, Action<Form> check)
        {
            // The using disposes the form even when a check throws and Close is never reached.
            using (form)
            {
                form.Show();
                // Processes queued window messages so that work posted by Show has run before the
                // checks read the controls.
                Application.DoEvents();
                check(form);
                form.Close();
            }
        }

        [Fact]
        public void DevicesDialogListsReceiversAndTransmitters()
        {
            // One receiver and one transmitter; the rows keep this order, and the first row is
            // selected.
            var devices = new List<IPSRadioDevice> { new PolySpectrumRadio("202"), new PolySpectrumRadioTransmitter("101") };
            ShowAndClose(Create<DialogPSRadio>(devices), f =>
            {
                ListView lv = Find<ListView>(f, "lv");
                Assert.Equal(new[] { "Устройство", "Тип", "Серийный номер" }, lv.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(new[] { "Приёмник", "202" }, new[] { lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[2].Text });
                Assert.Equal("Передатчик", lv.Items[1].SubItems[1].Text);
                Assert.True(lv.Items[0].Selected);
                Assert.Equal("Выбрать", Find<Button>(f, "selectButton").Text);
            });
        }

        [Fact]
        public void ReceiverSettingsDialogShowsTheStoredChannelAndRate()
        {
            // The stored channel is expected as the fifth of eight entries, and the 250 Hz mode as
            // index 0.
            var state = new PSRadioReceiverState { RadioChannel = PSRadioChannel.C_912_37, FreqMode = PSRadioFreqMode.Freq_250 };
            ShowAndClose(Create<DialogPSRReceiverSettings>(new PolySpectrumRadio("202"), state), f =>
            {
                Assert.Equal("Полиспектр-Радио [202]", f.Text);
                ComboBox channels = Find<ComboBox>(f, "channelBox");
                Assert.Equal(8, channels.Items.Count);
                Assert.Equal("Канал 5: 912,37 МГц", channels.SelectedItem);
                Assert.Equal(new object[] { "250 Гц", "500 Гц" }, Find<ComboBox>(f, "freqBox").Items.Cast<object>());
                Assert.Equal(0, Find<ComboBox>(f, "freqBox").SelectedIndex);
            });
        }

        [Fact]
        public void EscargotDialogShowsTheSerialRowOnlyInServiceModeWithWiFiAccess()
        {
            // With the first argument true the serial row is visible; with it false, below, the
            // form is 32 pixels shorter (236 against 204) and the SSID box is disabled.
            ShowAndClose(Create<DialogEscargotSettings>(true, "net", "secret", true), f =>
            {
                Assert.Equal(236, f.Height);
                Assert.Equal("net", Find<TextBox>(f, "ssidBox").Text);
                Assert.True(Find<MaskedTextBox>(f, "snBox").Visible);
            });
            ShowAndClose(Create<DialogEscargotSettings>(false, "", "", true), f =>
            {
                Assert.Equal(204, f.Height);
                Assert.False(Find<TextBox>(f, "ssidBox").Enabled);
                Assert.False(Find<MaskedTextBox>(f, "snBox").Visible);
            });
        }
    }
}

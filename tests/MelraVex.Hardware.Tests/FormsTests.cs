/*
 * Runs WinForms controls and forms on one shared STA thread and checks them through child controls
 * found by name. A static constructor starts that thread, which drains a queue of actions. Each
 * test passes its body to OnUiThread, which queues it, blocks until it has run and rethrows any
 * failure on the test thread. Timers on the same UI thread close modal forms and message boxes so
 * that blocking calls return.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MelraVex.Hardware.Tools.Visual;
using Xunit;

public class FormsTests
{
    /// <summary>
    /// Searches all descendants; Single throws unless exactly one control has the name.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    /// <summary>
    /// One UI thread for all tests: under Mono, WinForms' synchronization context stays bound to the
    /// first thread that used it.
    /// </summary>
    static readonly BlockingCollection<Action> UiActions = new BlockingCollection<Action>();

    static FormsTests()
    {
        // Nothing completes the queue, so the loop never ends; IsBackground lets the process exit
        // anyway.
        var thread = new Thread(() => { foreach (var action in UiActions.GetConsumingEnumerable()) action(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    static void OnUiThread(Action action)
    {
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            UiActions.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
        }
        // The original exception, such as a failed assertion, is kept as the inner exception.
        if (error != null) throw new Exception("UI thread failed", error);
    }

    [Fact]
    public void BitControlsKeepBitsAndNumbersInStep() => OnUiThread(() =>
    {
        using (var form = new Form())
        {
            var byteControl = new ByteControl();
            var ushortControl = new UshortControl();
            form.Controls.Add(byteControl);
            form.Controls.Add(ushortControl);
            form.Show();

            Find<CheckBox>(byteControl, "checkBox_D7").Checked = true;
            Find<CheckBox>(byteControl, "checkBox_D0").Checked = true;
            // D7 and D0 give 0x80 + 0x01 = 0x81. Setting the decimal box to 6 = 0b110 then sets D1
            // and D2 and clears the others.
            Assert.Equal(0x81, byteControl.Value);
            Assert.Equal(0x81, Find<NumericUpDown>(byteControl, "numericUpDown_ByteHex").Value);
            Find<NumericUpDown>(byteControl, "numericUpDown_Byte").Value = 6;
            Assert.Equal(6, byteControl.Value);
            Assert.Equal(new[] { false, true, true, false }, new[] { "D0", "D1", "D2", "D7" }.Select(d => Find<CheckBox>(byteControl, "checkBox_" + d).Checked));

            ushortControl.Value = 0x105;
            // 0x105 has bit 8 set; adding D15 gives 0x8000 + 0x105 = 0x8105.
            Assert.True(Find<CheckBox>(ushortControl, "checkBox_D8").Checked);
            Assert.Equal(0x105, Find<NumericUpDown>(ushortControl, "numericUpDown_UInt16Hex").Value);
            Find<CheckBox>(ushortControl, "checkBox_D15").Checked = true;
            Assert.Equal(0x8105, ushortControl.Value);
            Assert.Equal(0x8105, Find<NumericUpDown>(ushortControl, "numericUpDown_UInt16").Value);
        }
    });

    [Fact]
    public void ModalOperationFormRunsOperationAndShowsLog() => OnUiThread(() =>
    {
        string log = null;
        bool progressShown = true;
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        // ModalOperationRun blocks in a modal loop. This timer, running on the same thread, waits
        // for the completed title, reads the log and the progress panel, and closes the form so
        // the run returns.
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<ModalOperationForm>().FirstOrDefault();
            if (form == null || form.Text != "The operation is completed") return;
            timer.Stop();
            log = Find<TextBox>(form, "textBox_Log").Text;
            progressShown = Find<Panel>(form, "panel_Progress").Visible;
            form.Close();
        };
        timer.Start();
        ModalOperationForm.ModalOperationRun("Test", ProgressBarStyle.Continuous, null, (write, progress) =>
        {
            write("one");
            progress(100);
            write("two");
        });
        Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine, log);
        Assert.False(progressShown);
    });

    [Fact]
    public void NumericComboBoxKeepsNumberWhenTextIsNotANumber() => OnUiThread(() =>
    {
        // Closes the "Ошибка ввода!" message box that the rejected text brings up.
        using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
        using (var comboBox = new NumericComboBox())
        {
            timer.Tick += (s, e) =>
            {
                // Closes every open form whose type is named MessageBoxForm, which includes the
                // input-error box raised by the rejected text.
                foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.Close();
            };
            timer.Start();
            comboBox.Text = "25";
            // Text that is not a number is rejected, and the previous value 25 stays.
            comboBox.Text = "abc";
            Assert.Equal("25", comboBox.Text);
            Assert.Equal(25, comboBox.NumericValueGet());
        }
    });
}

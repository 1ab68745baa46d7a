/*
 * Opens an Escargot device in programming mode, reads its status and, when allowed, its WiFi
 * settings, then shows a modal settings dialog and writes back only the values the user changed.
 * SetupDevice is the single entry point: it builds the form through the private constructor, fills
 * the title, SD-card checkbox and serial-number box, and after OK writes the WiFi settings, the
 * serial number and the SD recording mode in that order. Once opened, the device is closed on
 * every path, and the previous cursor is restored before each message box. The result is true only
 * when OK was pressed and no write step threw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Devices
{
    public class DialogEscargotSettings : Form
    {
        bool serviceMode;

        /// <summary>
        /// Returns false on cancel, on any read or write failure, or when the device cannot be
        /// opened, each failure showing its own warning first. serviceMode only adds the
        /// serial-number box, and that box appears only when WiFi settings may be changed.
        /// </summary>
        public static bool SetupDevice(Escargot device, bool serviceMode = false)
        {
            // The saved cursor is put back on every exit path, including the early returns below.
            Cursor prev = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // открыть устройство в режиме конфигурирования
                device.Mode = ECGDeviceMode.Programming;
                // Mode is set before Open, so the device is opened for configuration; the finally
                // below closes it whatever path leaves this block.
                device.Open();
                try
                {
                    // получить состояние устройства
                    EscargotStatus status;
                    bool canChangeWiFiSettings = false;
                    string ssid = "";
                    string password = "";
                    // A failed status or WiFi read ends the call with false after the warning, and
                    // the outer finally still closes the device.
                    try
                    {
                        status = device.ReadStatus();
                        // WiFi settings, and with them the serial number, are editable only over
                        // Bluetooth and only while the device is neither monitoring nor recording
                        // to the SD card in either mode; for example, a Bluetooth device with
                        // SDCardRecording set gets disabled WiFi fields.
                        canChangeWiFiSettings = device.Port == ECGDevicePort.Bluetooth
                            && !(status.HasFlag(EscargotStatus.Monitoring)
                            || status.HasFlag(EscargotStatus.SDCardRecording)
                            || status.HasFlag(EscargotStatus.SDCardRecordingWhenConnectionLost));
                        if (canChangeWiFiSettings)
                            device.ReadWiFiSettings(out ssid, out password);
                    }
                    catch (Exception)
                    {
                        Cursor.Current = prev;
                        MessageBox.Show(Properties.Resources.str_UnableToReadSettings, Properties.Resources.str_Warning,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    finally
                    {
                        // Restores the cursor before the dialog is shown, so the user does not see
                        // the wait cursor while editing.
                        Cursor.Current = prev;
                    }
                    using (DialogEscargotSettings form = new DialogEscargotSettings(canChangeWiFiSettings, ssid, password, serviceMode))
                    {
                        // установка значений
                        form.Text = String.Format("{0} {1} ({2})",
                            Properties.Resources.str_Escargot, device.SerialNo, device.Port == ECGDevicePort.Bluetooth ? "BT" : "WiFi");
                        form.writeSDBox.Enabled = status.HasFlag(EscargotStatus.SDCardPresent);
                        // The checkbox reflects the recording flag that matches the link:
                        // SDCardRecording for Bluetooth and SDCardRecordingWhenConnectionLost for
                        // WiFi. The same pairing is used when the value is written back below.
                        form.writeSDBox.Checked = status.HasFlag(device.Port == ECGDevicePort.Bluetooth ?
                            EscargotStatus.SDCardRecording : EscargotStatus.SDCardRecordingWhenConnectionLost);
                        if (serviceMode)
                            form.snBox.Text = device.SerialNo;
                        // вывод диалога
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // записать параметры WiFi
                            if (canChangeWiFiSettings)
                            {
                                // Writes only when either field differs from what was read, so
                                // pressing OK without edits sends nothing to the device.
                                if (form.ssidBox.Text != ssid || form.passwordBox.Text != password)
                                {
                                    try
                                    {
                                        Cursor.Current = Cursors.WaitCursor;
                                        device.WriteWiFiSettings(form.ssidBox.Text, form.passwordBox.Text);
                                    }
                                    catch (Exception)
                                    {
                                        Cursor.Current = prev;
                                        MessageBox.Show(Properties.Resources.str_UnableToWriteWiFiSettings, Properties.Resources.str_Warning,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return false;
                                    }
                                }
                            }
                            // записать серийный номер
                            if (canChangeWiFiSettings & serviceMode && form.snBox.Text != device.SerialNo)
                            {
                                // Runs only with WiFi editing allowed, service mode on and changed
                                // text. uint.Parse throws on empty, non-digit or out-of-range
                                // text, which lands in the catch and returns false; a WiFi change
                                // written just before is kept.
                                try
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    device.WriteSerialNumber(uint.Parse(form.snBox.Text));
                                    MessageBox.Show(Properties.Resources.str_SerialNumberChanged, Properties.Resources.str_Warning,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                catch (Exception)
                                {
                                    Cursor.Current = prev;
                                    MessageBox.Show(Properties.Resources.str_UnableToWriteSerialNumber, Properties.Resources.str_Warning,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                            }
                            // включение / отключение записи на SD-карту
                            if (device.Port == ECGDevicePort.Bluetooth)
                            {
                                // The recording mode is sent only when a card is present and the
                                // checkbox differs from the current flag. Exceptions here are not
                                // caught locally; they reach the outer catch, which shows the
                                // connection warning and returns false.
                                if (status.HasFlag(EscargotStatus.SDCardPresent) &&
                                    form.writeSDBox.Checked != status.HasFlag(EscargotStatus.SDCardRecording))
                                    device.SetHolterMode(form.writeSDBox.Checked);
                            }
                            else
                            {
                                if (status.HasFlag(EscargotStatus.SDCardPresent) &&
                                    form.writeSDBox.Checked != status.HasFlag(EscargotStatus.SDCardRecordingWhenConnectionLost))
                                device.SetWiFiWriteSDMode(form.writeSDBox.Checked);
                            }
                            // Returning from inside the using and try blocks disposes the form and
                            // closes the device before the caller sees the result.
                            return true;
                        }
                    }
                }
                finally
                {
                    device.Close();
                }
            }
            catch (Exception)
            {
                // Catches a failed Open and anything not handled inside, including errors thrown
                // by Close.
                Cursor.Current = prev;
                // вывод сообщения об ошибке
                MessageBox.Show(Properties.Resources.str_UnableToConnectBluetoothDevice, Properties.Resources.str_Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = prev;
            }
            // Reached when the dialog is cancelled or after the outer catch.
            return false;
        }
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ssidBox;
        private System.Windows.Forms.TextBox passwordBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label snLabel;
        private System.Windows.Forms.MaskedTextBox snBox;
        private System.Windows.Forms.CheckBox writeSDBox;

        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private, so instances come only from SetupDevice, which passes the values it read. With
        /// WiFi editing off, the WiFi boxes stay disabled and empty, and the serial-number row is
        /// hidden whatever serviceMode says.
        /// </summary>
        private DialogEscargotSettings(bool canChangeWiFiSettings, string ssid, string password, bool serviceMode)
        {
            this.serviceMode = serviceMode;
            InitializeComponent();
            if (canChangeWiFiSettings)
            {
                ssidBox.Text = ssid;
                passwordBox.Text = password;
                snLabel.Visible = serviceMode;
                snBox.Visible = serviceMode;
            }
            else
            {
                ssidBox.Enabled = false;
                passwordBox.Enabled = false;
                snLabel.Visible = false;
                snBox.Visible = false;
            }
            // The taller height is used exactly when the serial-number row is visible, which
            // requires both flags to be true.
            Height = serviceMode && canChangeWiFiSettings ? 236 : 204;
        }

        /// <summary>
        /// Освобождение используемых ресурсов.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть освобожден; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogEscargotSettings));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ssidBox = new System.Windows.Forms.TextBox();
            this.passwordBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.snLabel = new System.Windows.Forms.Label();
            this.snBox = new System.Windows.Forms.MaskedTextBox();
            this.writeSDBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ssidBox
            // 
            resources.ApplyResources(this.ssidBox, "ssidBox");
            this.ssidBox.Name = "ssidBox";
            // 
            // passwordBox
            // 
            resources.ApplyResources(this.passwordBox, "passwordBox");
            this.passwordBox.Name = "passwordBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // snLabel
            // 
            resources.ApplyResources(this.snLabel, "snLabel");
            this.snLabel.Name = "snLabel";
            // 
            // snBox
            // 
            resources.ApplyResources(this.snBox, "snBox");
            this.snBox.Name = "snBox";
            // 
            // writeSDBox
            // 
            resources.ApplyResources(this.writeSDBox, "writeSDBox");
            this.writeSDBox.Name = "writeSDBox";
            this.writeSDBox.UseVisualStyleBackColor = true;
            // 
            // DialogEscargotSettings
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.writeSDBox);
            this.Controls.Add(this.snBox);
            this.Controls.Add(this.snLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ssidBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogEscargotSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

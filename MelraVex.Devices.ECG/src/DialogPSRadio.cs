/*
 * Lists connected POLYSPEKTRUM radio receivers and transmitters and shows them in one modal list
 * dialog that is used in two modes. SelectDevice collects the devices, may return a lone device
 * without showing anything, and otherwise returns the row the user picks; ConfigureDevices shows
 * the same list with only setup and close buttons. Both gather devices in a fixed order, receivers
 * then transmitters, and pass the list to the private constructor. The constructor fills the list
 * view in that same order, so a row index is also an index into devList. The setup and select
 * actions are enabled only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Components.ActionList;

namespace MelraVex.Devices
{
    /// <summary>
    /// Диалоговое окно выбора устройства приема / передачи сигналов POLYSPEKTRUM.
    /// </summary>
    public class DialogPSRadio : Form
    {
        /// <summary>
        /// Devices in display order. SelectedDevice relies on row i of lv being devList[i], so the
        /// list must not change after UpdateList fills the view.
        /// </summary>
        List<IPSRadioDevice> devList;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.ListView lv;
        private System.Windows.Forms.ColumnHeader deviceColumn;
        private System.Windows.Forms.ColumnHeader deviceTypeColumn;
        private System.Windows.Forms.ColumnHeader deviceSerial;
        private System.Windows.Forms.Button setupButton;
        private System.Windows.Forms.Button selectButton;
        private System.Windows.Forms.Button cancelButton;
        private MelraVex.Components.ActionList.ActionList actionList;
        private MelraVex.Components.ActionList.Action actionSetup;
        private System.Windows.Forms.Button closeButton;
        private MelraVex.Components.ActionList.Action actionSelect;

        /// <summary>
        /// Отобразить диалог выбора устройства.
        /// </summary>
        /// <param name="showRecievers"></param>
        /// <param name="showTransmitters"></param>
        /// <param name="showOneDevice"></param>
        public static IPSRadioDevice SelectDevice(
            bool showRecievers, bool showTransmitters, bool showOneDevice)
        {
            IPSRadioDevice result = null;
            List<IPSRadioDevice> devList = new List<IPSRadioDevice>();
            // сбор активных устройств      
            string[] sn;
            // приемники
            if (showRecievers)
            {
                // Each device family is queried separately, and its serial numbers become device
                // objects; a family with no serial numbers adds nothing.
                sn = PolySpectrumRadio.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadio(serialNo));
                sn = PolySpectrumRadioV.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioV(serialNo));
            }
            // передатчики
            if (showTransmitters)
            {
                sn = PolySpectrumRadioTransmitter.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioTransmitter(serialNo));
                sn = PolySpectrumRadioVTransmitter.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioVTransmitter(serialNo));
            }
            // отобразить диалог выбора / конфигурирования       
            if (devList.Count > 0)
            {
                // 1 устройство - выбрать
                if (showOneDevice && devList.Count == 1)
                    return devList[0];
                // 2 и более устройств - отобразить диалог выбора устройства
                using (DialogPSRadio dlg = new DialogPSRadio(devList))
                {
                    // The dialog is reached with a single device only when showOneDevice is false,
                    // and always with two or more. In this mode the close button is hidden, so the
                    // dialog ends either with OK from the select action or with Cancel.
                    dlg.closeButton.Hide();
                    // SelectedDevice is read before the using block disposes the form.
                    if (dlg.ShowDialog() == DialogResult.OK)
                        result = dlg.SelectedDevice;
                }
            }
            else
                MessageBox.Show(Properties.Resources.str_NoDeviceFound, Properties.Resources.str_Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The result is null when no device was found, the dialog was cancelled, or no row was
            // selected.
            return result;
        }

        /// <summary>
        /// Отобразить диалог конфигурирования устройства.
        /// </summary>
        /// <param name="showRecievers"></param>
        /// <param name="showTransmitters"></param>
        public static void ConfigureDevices(bool showRecievers, bool showTransmitters)
        {
            List<IPSRadioDevice> devList = new List<IPSRadioDevice>();
            // сбор подключенных устройств
            string[] sn;
            // приемники
            if (showRecievers)
            {
                sn = PolySpectrumRadio.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadio(serialNo));
                sn = PolySpectrumRadioV.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioV(serialNo));
            }
            // передатчики
            if (showTransmitters)
            {
                sn = PolySpectrumRadioTransmitter.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioTransmitter(serialNo));
                sn = PolySpectrumRadioVTransmitter.GetSerialNumbers();
                foreach (string serialNo in sn)
                    devList.Add(new PolySpectrumRadioVTransmitter(serialNo));
            }
            // отобразить диалог выбора / конфигурирования       
            if (devList.Count > 0)
            {
                using (DialogPSRadio dlg = new DialogPSRadio(devList))
                {
                    // In configuration mode, with select and cancel hidden, the close button takes
                    // cancel's place and becomes the Enter button. Its OK result is not used here.
                    dlg.selectButton.Hide();
                    dlg.cancelButton.Hide();
                    dlg.AcceptButton = dlg.closeButton;
                    dlg.closeButton.Location = dlg.cancelButton.Location;
                    dlg.ShowDialog();
                }
            }
            else
                MessageBox.Show(Properties.Resources.str_NoDeviceFound, Properties.Resources.str_Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// This required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DialogPSRadio(List<IPSRadioDevice> devList)
        {
            this.devList = devList;
            InitializeComponent();
            // UpdateList selects the first row, so a listed device is already selected when the
            // dialog opens.
            UpdateList();
        }

        /// <summary>
        /// Обновить список устройств.
        /// </summary>
        void UpdateList()
        {
            // Clearing and then refilling keeps the rows in devList order, one row per device with
            // type and serial-number columns.
            lv.Items.Clear();
            foreach (IPSRadioDevice dev in devList)
            {
                ListViewItem item = lv.Items.Add(dev.Name);
                item.SubItems.Add(dev.IsTransmitter ? Properties.Resources.str_Transmitter : Properties.Resources.str_Receiver);
                item.SubItems.Add(dev.SerialNo);
            }
            // выбор первого устройства
            if (lv.Items.Count > 0)
                lv.Items[0].Selected = true;
        }

        /// <summary>
        /// Выбранное устройство.
        /// </summary>
        internal IPSRadioDevice SelectedDevice
        {
            get
            {
                // MultiSelect is off, so at most one row is selected, and its Index maps straight
                // into devList.
                return lv.SelectedItems.Count > 0 ? devList[lv.SelectedItems[0].Index] : null;
            }
        }

        /// <summary>
        /// Конфигурировать выбранное устройство.
        /// </summary>
        private void actionSetup_Execute(object sender, EventArgs e)
        {
            // Setup runs on the chosen device while the list dialog stays open.
            SelectedDevice.Setup();
        }

        private void actionSetup_Update(object sender, EventArgs e)
        {
            // Enables the action only while a row is selected.
            actionSetup.Enabled = SelectedDevice != null;
        }

        private void lv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A visible select button marks select mode: there a double-click selects the device,
            // while in configuration mode it opens setup.
            if (selectButton.Visible)
                actionSelect.Perform();
            else
                actionSetup.Perform();
        }

        private void actionSelect_Execute(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void actionSelect_Update(object sender, EventArgs e)
        {
            actionSelect.Enabled = SelectedDevice != null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPSRadio));
            this.headerLabel = new System.Windows.Forms.Label();
            this.lv = new System.Windows.Forms.ListView();
            this.deviceColumn = new System.Windows.Forms.ColumnHeader();
            this.deviceTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.deviceSerial = new System.Windows.Forms.ColumnHeader();
            this.setupButton = new System.Windows.Forms.Button();
            this.selectButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.actionList = new MelraVex.Components.ActionList.ActionList(this.components);
            this.actionSetup = new MelraVex.Components.ActionList.Action(this.components);
            this.actionSelect = new MelraVex.Components.ActionList.Action(this.components);
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            resources.ApplyResources(this.headerLabel, "headerLabel");
            this.headerLabel.Name = "headerLabel";
            // 
            // lv
            // 
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.deviceColumn,
            this.deviceTypeColumn,
            this.deviceSerial});
            this.lv.FullRowSelect = true;
            this.lv.HideSelection = false;
            resources.ApplyResources(this.lv, "lv");
            this.lv.MultiSelect = false;
            this.lv.Name = "lv";
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            this.lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDoubleClick);
            // 
            // deviceColumn
            // 
            resources.ApplyResources(this.deviceColumn, "deviceColumn");
            // 
            // deviceTypeColumn
            // 
            resources.ApplyResources(this.deviceTypeColumn, "deviceTypeColumn");
            // 
            // deviceSerial
            // 
            resources.ApplyResources(this.deviceSerial, "deviceSerial");
            // 
            // setupButton
            // 
            this.actionList.SetAction(this.setupButton, this.actionSetup);
            resources.ApplyResources(this.setupButton, "setupButton");
            this.setupButton.Name = "setupButton";
            this.setupButton.UseVisualStyleBackColor = true;
            // 
            // selectButton
            // 
            this.actionList.SetAction(this.selectButton, this.actionSelect);
            resources.ApplyResources(this.selectButton, "selectButton");
            this.selectButton.Name = "selectButton";
            this.selectButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // actionList
            // 
            this.actionList.Actions.AddRange(new MelraVex.Components.ActionList.Action[] {
            this.actionSetup,
            this.actionSelect});
            this.actionList.ImageList = null;
            this.actionList.Tag = null;
            // 
            // actionSetup
            // 
            resources.ApplyResources(this.actionSetup, "actionSetup");
            this.actionSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.actionSetup.Tag = null;
            this.actionSetup.Visible = true;
            this.actionSetup.Execute += new System.EventHandler(this.actionSetup_Execute);
            this.actionSetup.Update += new System.EventHandler(this.actionSetup_Update);
            // 
            // actionSelect
            // 
            resources.ApplyResources(this.actionSelect, "actionSelect");
            this.actionSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.actionSelect.Tag = null;
            this.actionSelect.Visible = true;
            this.actionSelect.Execute += new System.EventHandler(this.actionSelect_Execute);
            this.actionSelect.Update += new System.EventHandler(this.actionSelect_Update);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // DialogPSRadio
            // 
            this.AcceptButton = this.selectButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.setupButton);
            this.Controls.Add(this.lv);
            this.Controls.Add(this.headerLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogPSRadio";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

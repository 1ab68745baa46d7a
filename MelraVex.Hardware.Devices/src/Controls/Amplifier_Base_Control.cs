/*
 * Hosts a WinForms panel that drives an amplifier object through four tabs: monitoring
 * configuration, live monitoring, impedance measurement and an extra device page. AmplifierIfc_Set
 * attaches the amplifier and builds or reuses the editor controls it supplies, and
 * AmplifierIfc_Clear detaches it. The Start/Stop handlers pass marshalled callbacks to the
 * amplifier so that data and errors reach the child controls on the UI thread. The monitoringIsRun
 * and impedanceIsRun flags record what is running, and toDefault uses them to reset the UI.
 * Monitoring configurations can be saved and loaded with BinaryFormatter, and CfgBinder limits
 * which types a loaded file may contain.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using MelraVex.Hardware.Common;

using MelraVex.Hardware;

using MelraVex.Hardware.Devices;
using MelraVex.Hardware.Devices.Controls;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MelraVex.Hardware.Devices.Controls
{
    public class Amplifier_Base_Control : UserControl
    {
        public Amplifier_Base_Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attaches an amplifier and asks it for a monitoring editor, an impedance display and an
        /// additional page. Each of the three follows the same rule. A control kept from an earlier
        /// attachment is reused when the new factory returns a control of the same runtime type,
        /// and the new duplicate is disposed. It is removed and disposed when the type differs or
        /// the factory returns null.
        /// </summary>
        public void AmplifierIfc_Set(IAmplifierBase1 value)
        {
            if (value == null) throw new ArgumentNullException();
            // Only one amplifier can be attached at a time, so AmplifierIfc_Clear must run before
            // attaching another.
            if (amplifierIfc != null) throw new InvalidOperationException();

            amplifierIfc = value;
            monitoringControl1.AllImpElectrodeNames = amplifierIfc.Dbg_ImpedanceElectrodesName;

            monitoringCfg = amplifierIfc.Dbg_FactoryMonitoringCfg();
            AmplifierCfgBaseControl monitoringCfgControl2 = monitoringCfg.Dbg_FactoryCfgControl();
            // Controls survive AmplifierIfc_Clear, so an earlier control can still be here. It is
            // dropped when the new amplifier offers none or offers a different type.
            if (monitoringCfgControl != null && (monitoringCfgControl2 == null || monitoringCfgControl.GetType() != monitoringCfgControl2.GetType()))
            {
                monitoringCfgControl.Parent = null;
                monitoringCfgControl.Dispose();
                monitoringCfgControl = null;
            }
            if (monitoringCfgControl2 != null)
            {
                if (monitoringCfgControl == null)
                {
                    monitoringCfgControl = monitoringCfgControl2;
                    monitoringCfgControl.Parent = panel_MonitoringCfg;
                }
                else monitoringCfgControl2.Dispose();
            }

            impedanceCfg = amplifierIfc.Dbg_FactoryImpedanceCfg();
            ImpedanceVisualizeBaseControl impedanceControl2 = amplifierIfc.Dbg_FactoryImpedanceVisualizeControl();
            if (impedanceControl != null && (impedanceControl2 == null || impedanceControl.GetType() != impedanceControl2.GetType()))
            {
                impedanceControl.Parent = null;
                impedanceControl.Dispose();
                impedanceControl = null;
            }
            if (impedanceControl2 != null)
            {
                if (impedanceControl == null)
                {
                    impedanceControl = impedanceControl2;
                    impedanceControl.Parent = panel_Impedance;
                    impedanceControl.Dock = DockStyle.Fill;
                }
                else impedanceControl2.Dispose();
            }
            // The Start button is enabled only when a display exists, and
            // button_Impedance_StartStop_Click relies on that to dereference impedanceControl
            // without a null check.
            button_Impedance_StartStop.Enabled = impedanceControl != null;

            InterfaceBaseControl amplifierAddControl2 = value.Dbg_FactoryAdditionalControl();
            if (amplifierAddControl != null && (amplifierAddControl2 == null || amplifierAddControl.GetType() != amplifierAddControl2.GetType()))
            {
                amplifierAddControl.Parent = null;
                amplifierAddControl.Dispose();
                amplifierAddControl = null;
            }
            if (amplifierAddControl2 != null)
            {
                if (amplifierAddControl == null)
                {
                    amplifierAddControl = amplifierAddControl2;
                    // The additional page is rebound to the new amplifier even when the existing
                    // control is reused.
                    amplifierAddControl.Interface_Set(amplifierIfc);
                    amplifierAddControl.Parent = tabPage_Additional;
                }
                else
                {
                    amplifierAddControl2.Dispose();
                    amplifierAddControl.Interface_Set(amplifierIfc);
                }
            }
        }

        /// <summary>
        /// Detaching does nothing if no amplifier is attached. Otherwise it stops the running UI
        /// state and unbinds the additional page. It keeps the child controls for possible reuse by
        /// the next AmplifierIfc_Set and returns the configuration panel to editable mode.
        /// </summary>
        public void AmplifierIfc_Clear()
        {
            if (amplifierIfc == null) return;
            if (amplifierAddControl != null) amplifierAddControl.Interface_Clear();
            toDefault();
            monitoringCfg = null;
            impedanceCfg = null;
            amplifierIfc = null;
            cfgChangeEnabled();
        }


        public void AfterSuccessfulModuleOn()
        {
            if (amplifierAddControl != null) amplifierAddControl.AfterSuccessfulModuleOn();
        }

        public void AfterModuleOff()
        {
            if (amplifierAddControl != null) amplifierAddControl.AfterModuleOff();
            // Only resets the UI state. The device is not told to stop here.
            toDefault();
        }

        /// <summary>
        /// Each reset runs only for an activity that is marked as running.
        /// </summary>
        private void toDefault()
        {
            if (impedanceIsRun) impedanceDefault();
            if (monitoringIsRun) monitoringDefault();
        }

        //--- Monitoring configuration

        private void button_MonitoringCfg_Click(object sender, EventArgs e)
        {
            // The same button toggles between two modes. While the panel is editable it applies
            // the configuration. While the panel is locked it unlocks it for changes.
            if (panel_MonitoringCfg.Enabled)
                monitoringCfgApply();
            else cfgChangeEnabled();
        }

        /// <summary>
        /// Copies the editor values into monitoringCfg and validates them, then configures the
        /// monitoring view. If there is no editor, the stored configuration is used as it is.
        /// Returns false and leaves the panel editable when validation gives a message. Loading is
        /// disabled while the configuration is applied, so a file can only be loaded in edit mode.
        /// </summary>
        private bool monitoringCfgApply()
        {
            if (monitoringCfgControl != null)
            {
                monitoringCfgControl.GetValue(monitoringCfg);
                string err = monitoringCfg.Dbg_Validate();
                if (err != null)
                {
                    MessageBox.Show(err);
                    return false;
                }
            }
            monitoringControl1.Configure(monitoringCfg.Dbg_CreateMonitoringInfo());

            button_MonitoringCfgApply.Text = "Change";
            panel_MonitoringCfg.Enabled = false;
            button_MonitoringCfgLoad.Enabled = false;
            return true;
        }

        private void cfgChangeEnabled()
        {
            button_MonitoringCfgApply.Text = "Apply";
            panel_MonitoringCfg.Enabled = true;
            button_MonitoringCfgLoad.Enabled = true;
        }

        //--- Monitoring

        private void monitoringDefault()
        {
            checkBox_AutoRestart.Enabled = true;
            numericUpDown_DataPeriod.Enabled = true;
            numericUpDown_BufferingInDataPeriods.Enabled = true;
            button_MonitoringCfgApply.Enabled = true;

            button_Monitoring_StartStop.Text = "Start";
            button_Monitoring_StartStop.BackColor = SystemColors.Control;
            monitoringIsRun = false;
        }

        private void button_Monitoring_StartStop_Click(object sender, EventArgs e)
        {
            if (monitoringIsRun)
            {
                // A failed stop is reported but the UI is still reset, so the control never stays
                // stuck in the running state.
                try { amplifierIfc.MonitoringStop(); }
                catch (DeviceErrorException err) { Helper.DeviceSyncError_Show(err, this, "Sync error"); }
                monitoringDefault();
            }
            else
            {
                // Capability checks come first. When the amplifier cannot measure impedance and
                // monitor at the same time, monitoring is refused while impedance runs.
                if (!amplifierIfc.CapMonitoringAndImpedanceSimultaneously && impedanceIsRun) { MessageBox.Show("It is impossible during the measurement of impedance!"); return; }
                // A configuration that is still being edited is applied before starting. Starting
                // is cancelled if validation fails.
                if (panel_MonitoringCfg.Enabled) { if (!monitoringCfgApply()) return; }

                monitoringControl1.WriteClear();

                // The checkbox value is captured once at start, and the checkbox is disabled while
                // running, so later clicks cannot change the behaviour of this session.
                var autoRestart = checkBox_AutoRestart.Checked;
 
                // errHndl is declared before it is assigned so the lambda can pass itself to the
                // restart call as the error callback of the next session.
                Action<DeviceErrorInfo> errHndl = null;
                errHndl =
                    (errInfo) =>
                    {
                        // With auto restart on, an error stops and restarts monitoring with the
                        // same settings. BeginInvoke defers this out of the error callback. Errors
                        // from the stop are ignored. If the restart throws, the error is shown and
                        // the UI returns to the stopped state.
                        if (autoRestart)
                        {
                            BeginInvoke(new Action(() =>
                            {
                                try{ amplifierIfc.MonitoringStop(); }catch (DeviceErrorException) { }

                                try { if (amplifierIfc.CapMonitoringOld) amplifierIfc.MonitoringStart(monitoringCfg, ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierMonitoringDataOld>(monitoringControl1.WriteData)), ThreadSynchronization.CreateWrapperForSynchronousInvoke2(errHndl), ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<MonitoringImpedanceData>(monitoringControl1.WriteImpedance)), (int)numericUpDown_DataPeriod.Value, (int)numericUpDown_BufferingInDataPeriods.Value);
                                      else amplifierIfc.MonitoringStart(monitoringCfg, ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierMonitoringData>(monitoringControl1.WriteData)), ThreadSynchronization.CreateWrapperForSynchronousInvoke2(errHndl), ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<MonitoringImpedanceData>(monitoringControl1.WriteImpedance)), (int)numericUpDown_DataPeriod.Value, (int)numericUpDown_BufferingInDataPeriods.Value); }
                                catch (DeviceErrorException err) { Helper.DeviceSyncError_Show(err, this, "Sync error"); monitoringDefault(); }
                            }));
                        }
                        else
                        {
                            // Without auto restart, monitoring stays marked as running. Only a
                            // critical error turns the button red before the shared async error
                            // handler runs.
                            if (errInfo.Descriptor.IsCritical) button_Monitoring_StartStop.BackColor = Color.Red;
                            Helper.DeviceAsyncError_Handle(errInfo, this, "Monitoring async error");
                        }
                    };

                try
                {
                    // Amplifiers with the older monitoring capability deliver
                    // AmplifierMonitoringDataOld and the others deliver AmplifierMonitoringData.
                    // Both calls pass the period in ms (1 to 1000, default 25) and the buffering
                    // in periods (2 to 1000, default 80).
                    if (amplifierIfc.CapMonitoringOld) 
                        amplifierIfc.MonitoringStart(monitoringCfg,
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierMonitoringDataOld>(monitoringControl1.WriteData)),
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(errHndl),
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<MonitoringImpedanceData>(monitoringControl1.WriteImpedance)),
                                                     (int)numericUpDown_DataPeriod.Value, (int)numericUpDown_BufferingInDataPeriods.Value);
                    else 
                        amplifierIfc.MonitoringStart(monitoringCfg, 
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierMonitoringData>(monitoringControl1.WriteData)), 
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(errHndl),
                                                     ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<MonitoringImpedanceData>(monitoringControl1.WriteImpedance)),
                                                     (int)numericUpDown_DataPeriod.Value, (int)numericUpDown_BufferingInDataPeriods.Value);
                }
                catch (DeviceErrorException err) { Helper.DeviceSyncError_Show(err, this, "Sync error"); return; }


                checkBox_AutoRestart.Enabled = false;
                numericUpDown_DataPeriod.Enabled = false;
                numericUpDown_BufferingInDataPeriods.Enabled = false;
                button_MonitoringCfgApply.Enabled = false;


                button_Monitoring_StartStop.Text = "Stop";
                button_Monitoring_StartStop.BackColor = Color.Lime;
                monitoringIsRun = true;
            }
        }

       //--- Impedance

        private void impedanceDefault()
        {
            // Called only while impedance is running, and impedanceControl is non-null then
            // because the Start button is enabled only with a display.
            impedanceControl.ImpedanceCfgChangeSetEnableState(true);
            button_Impedance_StartStop.Text = "Start";
            button_Impedance_StartStop.BackColor = SystemColors.Control;
            impedanceIsRun = false;
        }

        /// <summary>
        /// Impedance errors always turn the button red. Impedance has no auto restart.
        /// </summary>
        private void impedanceAsyncErrorHandler(DeviceErrorInfo args)
        {
            button_Impedance_StartStop.BackColor = Color.Red;
            Helper.DeviceAsyncError_Handle(args, this, "Impedance async error");
        }

        private void button_Impedance_StartStop_Click(object sender, EventArgs e)
        {
            if (impedanceIsRun)
            {
                try { amplifierIfc.ImpedanceStop(); }
                catch (DeviceErrorException err) { Helper.DeviceSyncError_Show(err, this, "Sync error"); }
                impedanceDefault();
            }
            else
            {
                // Mirrors the monitoring check in the other direction.
                if (!amplifierIfc.CapMonitoringAndImpedanceSimultaneously && monitoringIsRun) { MessageBox.Show("Impossible during monitoring!"); return; }

                // With a configuration object, the display's values are read into it, validated
                // and shown back before starting. With no configuration, null is passed to
                // ImpedanceStart and the display is only cleared.
                if (impedanceCfg != null)
                {
                    impedanceControl.ImpedanceCfgGet(impedanceCfg);
                    string err = impedanceCfg.Dbg_Validate();
                    if (err != null) { MessageBox.Show(err); return; }
                    impedanceControl.ImpedanceCfgApply(impedanceCfg);
                }
                else impedanceControl.ImpedanceClear();

                label_ImpedanceMeasureDuration.Text = string.Empty;

                try
                {
                    // These locals are captured by the data callback. Each callback shows the time
                    // since the previous result, or since start for the first one, and then resets
                    // time. For example, results arriving 2 s and then 3 s after start show
                    // 00:00:02 with count 1, then 00:00:01 with count 2.
                    int impMeasuringCounter = 0;
                    DateTime time = DateTime.Now;
                    // Amplifiers with complex impedance deliver AmplifierImpedanceComplexData and
                    // the others deliver AmplifierImpedanceData. Both are handled the same way.
                    if (amplifierIfc.CapImpedanceComplex)
                        amplifierIfc.ImpedanceStart(impedanceCfg,
                                                   ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierImpedanceComplexData>((args) =>
                                                   {
                                                       TimeSpan m = DateTime.Now - time;
                                                       ++impMeasuringCounter;
                                                       label_ImpedanceMeasureDuration.Text = string.Format("Last measure duration: {0}. Measuring count: {1}.", m, impMeasuringCounter);

                                                       impedanceControl.ImpedanceDisplay(args.Data);

                                                       time = DateTime.Now;
                                                   })),
                                                   ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<DeviceErrorInfo>(impedanceAsyncErrorHandler)));
                    else amplifierIfc.ImpedanceStart(impedanceCfg,
                                                       ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<AmplifierImpedanceData>((args) =>
                                                       {
                                                           TimeSpan m = DateTime.Now - time;
                                                           ++impMeasuringCounter;
                                                           label_ImpedanceMeasureDuration.Text = string.Format("Last measure duration: {0}. Measuring count: {1}.", m, impMeasuringCounter);

                                                           impedanceControl.ImpedanceDisplay(args.Data);

                                                           time = DateTime.Now;
                                                       })),
                                                       ThreadSynchronization.CreateWrapperForSynchronousInvoke2(new Action<DeviceErrorInfo>(impedanceAsyncErrorHandler)));

                }
                catch (DeviceErrorException err) { Helper.DeviceSyncError_Show(err, this, "Sync error"); return; }

                impedanceControl.ImpedanceCfgChangeSetEnableState(false);
                button_Impedance_StartStop.Text = "Stop";
                button_Impedance_StartStop.BackColor = Color.Lime;
                impedanceIsRun = true;
            }
        }

        /// <summary>
        /// Saves the editor's current values, not only the last applied ones, because GetValue
        /// first copies them into monitoringCfg.
        /// </summary>
        private void button_MonitoringCfgSave_Click(object sender, EventArgs e)
        {
            if (monitoringCfgControl == null) { MessageBox.Show("Not supported!!!"); return; }

            monitoringCfgControl.GetValue(monitoringCfg);
            string fName;
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "Cfg files (*.cfg)|*.cfg|All files (*.*)|*.*";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                fName = dlg.FileName;
            }
            FileStream cfgStream;
            // The open is wrapped separately so a file error is shown and the handler returns
            // before the using block.
            try { cfgStream = File.OpenWrite(fName); }
            catch (Exception err) { Helper.ExceptionShowMessageBox(err, "Error"); return; }

            using (cfgStream)
            {
                try { new BinaryFormatter().Serialize(cfgStream, monitoringCfg); }
                catch (Exception err) { Helper.ExceptionShowMessageBox(err, "Error"); return; }
            }
        }


        /// <summary>
        /// The loaded object is passed only to the editor through SetValue. monitoringCfg changes
        /// when the user next applies the configuration.
        /// </summary>
        private void button_MonitoringCfgLoad_Click(object sender, EventArgs e)
        {
            if (monitoringCfgControl == null) { MessageBox.Show("Not supported!!!"); return; }

            string fName;
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "Cfg files (*.cfg)|*.cfg|All files (*.*)|*.*";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                fName = dlg.FileName;
            }
            FileStream cfgStream;
            try { cfgStream = File.OpenRead(fName); }
            catch (Exception err) { Helper.ExceptionShowMessageBox(err, "Error"); return; }

            using (cfgStream)
            {
                IAmplifierCfg cfg;
                try 
                {
                    var formatter = new BinaryFormatter();
                    // The binder allows types from the assembly of the current configuration's
                    // class and from the assembly that defines IAmplifierCfg, plus the basic types
                    // accepted by isAllowed.
                    formatter.Binder = new CfgBinder(monitoringCfg.GetType().Assembly, typeof(IAmplifierCfg).Assembly);
                    // Any exception, including a binder rejection or a failed cast, is shown as a
                    // message and leaves the editor unchanged.
                    cfg = (IAmplifierCfg)formatter.Deserialize(cfgStream); 
                    monitoringCfgControl.SetValue(cfg);
                }
                catch (Exception err) { Helper.ExceptionShowMessageBox(err, "Error"); return; }
            }
        }



        /// <summary>
        /// Restricts deserialization to an allowed set of types and throws SerializationException
        /// for any other type named in the stream.
        /// </summary>
        private sealed class CfgBinder : SerializationBinder
        {
            private readonly Assembly[] allowedAssemblies;

            public CfgBinder(params Assembly[] allowedAssemblies) { this.allowedAssemblies = allowedAssemblies; }

            /// <summary>
            /// The type is first looked up by name in an allowed assembly whose full name matches
            /// exactly. Otherwise it is resolved from the combined name "type, assembly". A type
            /// that resolves by either path must still pass isAllowed.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = null;
                foreach (var a in allowedAssemblies)
                    if (a.FullName == assemblyName) { t = a.GetType(typeName); break; }
                if (t == null) t = Type.GetType(typeName + ", " + assemblyName);
                if (t == null || !isAllowed(t)) throw new SerializationException("Unexpected type in configuration file: " + typeName);
                return t;
            }

            /// <summary>
            /// Recursive type check. Arrays are judged by their element type, so int[][] reduces to
            /// int. Generic types from the core library are allowed only for
            /// System.Collections.Generic or Nullable&lt;&gt;, and only when every type argument is
            /// allowed. List&lt;int&gt; passes. A dictionary with a type argument outside these
            /// rules fails.
            /// </summary>
            private bool isAllowed(Type t)
            {
                if (t.IsArray) return isAllowed(t.GetElementType());
                if (Array.IndexOf(allowedAssemblies, t.Assembly) >= 0) return true;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan)) return true;
                if (t.IsGenericType && t.Assembly == typeof(object).Assembly && (t.Namespace == "System.Collections.Generic" || t.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    foreach (var a in t.GetGenericArguments()) if (!isAllowed(a)) return false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Configuration object from the amplifier that the editor reads and writes. It is null
        /// while no amplifier is attached.
        /// </summary>
        private IAmplifierMonitoringCfg monitoringCfg;
        /// <summary>
        /// Editor control supplied by the configuration. It is null when the configuration offers
        /// none, and then save and load report "Not supported!!!".
        /// </summary>
        private AmplifierCfgBaseControl monitoringCfgControl;
        /// <summary>
        /// True between a successful monitoring start and the next stop or reset.
        /// </summary>
        private bool monitoringIsRun;

        /// <summary>
        /// May be null, which starts impedance without a configuration.
        /// </summary>
        private IAmplifierImpedanceCfg impedanceCfg;
        /// <summary>
        /// Null when the amplifier offers no display, which keeps impedance Start disabled.
        /// </summary>
        private ImpedanceVisualizeBaseControl impedanceControl;
        private bool impedanceIsRun;


        /// <summary>
        /// Set by AmplifierIfc_Set and cleared by AmplifierIfc_Clear. The Start/Stop handlers
        /// dereference it unchecked.
        /// </summary>
        private IAmplifierBase1 amplifierIfc;
        private InterfaceBaseControl amplifierAddControl;

        private TabControl tabControl1;
        private TabPage tabPage_MonitoringCfg;
        private TabPage tabPage_Monitoring;
        private TabPage tabPage_Impedance;
        private TabPage tabPage_Additional;
        private MonitoringControl monitoringControl1;
        private Panel panel1;
        private Button button_Monitoring_StartStop;
        private Panel panel2;
        private Button button_Impedance_StartStop;
        private NumericUpDown numericUpDown_BufferingInDataPeriods;
        private Label label7;
        private NumericUpDown numericUpDown_DataPeriod;
        private Label label6;
        private Panel panel_MonitoringCfg;
        private Panel panel5;
        private Button button_MonitoringCfgApply;
        private Label label_ImpedanceMeasureDuration;
        private Panel panel_Impedance;
        private Button button_MonitoringCfgLoad;
        private Button button_MonitoringCfgSave;
        private CheckBox checkBox_AutoRestart;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one tab control holding the four pages. The data period range is 1 to
        /// 1000 ms with a default of 25, and buffering is 2 to 1000 periods with a default of 80.
        /// Impedance Start starts disabled until AmplifierIfc_Set finds a display.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl1 = new TabControl();
            tabPage_MonitoringCfg = new TabPage();
            panel_MonitoringCfg = new Panel();
            panel5 = new Panel();
            button_MonitoringCfgLoad = new Button();
            button_MonitoringCfgSave = new Button();
            button_MonitoringCfgApply = new Button();
            tabPage_Monitoring = new TabPage();
            monitoringControl1 = new MonitoringControl();
            panel1 = new Panel();
            numericUpDown_BufferingInDataPeriods = new NumericUpDown();
            label7 = new Label();
            numericUpDown_DataPeriod = new NumericUpDown();
            label6 = new Label();
            button_Monitoring_StartStop = new Button();
            tabPage_Impedance = new TabPage();
            panel_Impedance = new Panel();
            panel2 = new Panel();
            label_ImpedanceMeasureDuration = new Label();
            button_Impedance_StartStop = new Button();
            tabPage_Additional = new TabPage();
            checkBox_AutoRestart = new CheckBox();
            tabControl1.SuspendLayout();
            tabPage_MonitoringCfg.SuspendLayout();
            panel5.SuspendLayout();
            tabPage_Monitoring.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown_BufferingInDataPeriods).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown_DataPeriod).BeginInit();
            tabPage_Impedance.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage_MonitoringCfg);
            tabControl1.Controls.Add(tabPage_Monitoring);
            tabControl1.Controls.Add(tabPage_Impedance);
            tabControl1.Controls.Add(tabPage_Additional);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(895, 620);
            tabControl1.TabIndex = 0;
            //
            // tabPage_MonitoringCfg
            // 
            tabPage_MonitoringCfg.Controls.Add(panel_MonitoringCfg);
            tabPage_MonitoringCfg.Controls.Add(panel5);
            tabPage_MonitoringCfg.Location = new Point(4, 22);
            tabPage_MonitoringCfg.Name = "tabPage_MonitoringCfg";
            tabPage_MonitoringCfg.Padding = new Padding(3);
            tabPage_MonitoringCfg.Size = new Size(887, 594);
            tabPage_MonitoringCfg.TabIndex = 0;
            tabPage_MonitoringCfg.Text = "Monitoring configuration";
            tabPage_MonitoringCfg.UseVisualStyleBackColor = true;
            //
            // panel_MonitoringCfg
            // 
            panel_MonitoringCfg.AutoScroll = true;
            panel_MonitoringCfg.Dock = DockStyle.Fill;
            panel_MonitoringCfg.Location = new Point(3, 32);
            panel_MonitoringCfg.Name = "panel_MonitoringCfg";
            panel_MonitoringCfg.Size = new Size(881, 559);
            panel_MonitoringCfg.TabIndex = 3;
            //
            // panel5
            // 
            panel5.AutoSize = true;
            panel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel5.Controls.Add(button_MonitoringCfgLoad);
            panel5.Controls.Add(button_MonitoringCfgSave);
            panel5.Controls.Add(button_MonitoringCfgApply);
            panel5.Dock = DockStyle.Top;
            panel5.Location = new Point(3, 3);
            panel5.Name = "panel5";
            panel5.Size = new Size(881, 29);
            panel5.TabIndex = 2;
            //
            // button_MonitoringCfgLoad
            // 
            button_MonitoringCfgLoad.Location = new Point(165, 3);
            button_MonitoringCfgLoad.Name = "button_MonitoringCfgLoad";
            button_MonitoringCfgLoad.Size = new Size(75, 23);
            button_MonitoringCfgLoad.TabIndex = 1;
            button_MonitoringCfgLoad.Text = "Load";
            button_MonitoringCfgLoad.UseVisualStyleBackColor = true;
            button_MonitoringCfgLoad.Click += button_MonitoringCfgLoad_Click;
            // 
            // button_MonitoringCfgSave
            // 
            button_MonitoringCfgSave.Location = new Point(84, 3);
            button_MonitoringCfgSave.Name = "button_MonitoringCfgSave";
            button_MonitoringCfgSave.Size = new Size(75, 23);
            button_MonitoringCfgSave.TabIndex = 1;
            button_MonitoringCfgSave.Text = "Save";
            button_MonitoringCfgSave.UseVisualStyleBackColor = true;
            button_MonitoringCfgSave.Click += button_MonitoringCfgSave_Click;
            // 
            // button_MonitoringCfgApply
            // 
            button_MonitoringCfgApply.Location = new Point(3, 3);
            button_MonitoringCfgApply.Name = "button_MonitoringCfgApply";
            button_MonitoringCfgApply.Size = new Size(75, 23);
            button_MonitoringCfgApply.TabIndex = 0;
            button_MonitoringCfgApply.Text = "Apply";
            button_MonitoringCfgApply.UseVisualStyleBackColor = true;
            button_MonitoringCfgApply.Click += button_MonitoringCfg_Click;
            // 
            // tabPage_Monitoring
            // 
            tabPage_Monitoring.Controls.Add(monitoringControl1);
            tabPage_Monitoring.Controls.Add(panel1);
            tabPage_Monitoring.Location = new Point(4, 22);
            tabPage_Monitoring.Name = "tabPage_Monitoring";
            tabPage_Monitoring.Padding = new Padding(3);
            tabPage_Monitoring.Size = new Size(887, 594);
            tabPage_Monitoring.TabIndex = 1;
            tabPage_Monitoring.Text = "Monitoring";
            tabPage_Monitoring.UseVisualStyleBackColor = true;
            // 
            // monitoringControl1
            // 
            monitoringControl1.Dock = DockStyle.Fill;
            monitoringControl1.Location = new Point(3, 32);
            monitoringControl1.Name = "monitoringControl1";
            monitoringControl1.Size = new Size(881, 559);
            monitoringControl1.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.AutoSize = true;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(checkBox_AutoRestart);
            panel1.Controls.Add(numericUpDown_BufferingInDataPeriods);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(numericUpDown_DataPeriod);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(button_Monitoring_StartStop);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(881, 29);
            panel1.TabIndex = 1;
            // 
            // numericUpDown_BufferingInDataPeriods
            // 
            numericUpDown_BufferingInDataPeriods.Location = new Point(456, 3);
            numericUpDown_BufferingInDataPeriods.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDown_BufferingInDataPeriods.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            numericUpDown_BufferingInDataPeriods.Name = "numericUpDown_BufferingInDataPeriods";
            numericUpDown_BufferingInDataPeriods.Size = new Size(79, 20);
            numericUpDown_BufferingInDataPeriods.TabIndex = 30;
            numericUpDown_BufferingInDataPeriods.TextAlign = HorizontalAlignment.Right;
            numericUpDown_BufferingInDataPeriods.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(358, 7);
            label7.Name = "label7";
            label7.Size = new Size(92, 13);
            label7.TabIndex = 29;
            label7.Text = "Buffering, periods:";
            // 
            // numericUpDown_DataPeriod
            // 
            numericUpDown_DataPeriod.Location = new Point(273, 3);
            numericUpDown_DataPeriod.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDown_DataPeriod.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown_DataPeriod.Name = "numericUpDown_DataPeriod";
            numericUpDown_DataPeriod.Size = new Size(79, 20);
            numericUpDown_DataPeriod.TabIndex = 31;
            numericUpDown_DataPeriod.TextAlign = HorizontalAlignment.Right;
            numericUpDown_DataPeriod.Value = new decimal(new int[] { 25, 0, 0, 0 });
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(183, 7);
            label6.Name = "label6";
            label6.Size = new Size(84, 13);
            label6.TabIndex = 28;
            label6.Text = "Data period, ms:";
            // 
            // button_Monitoring_StartStop
            // 
            button_Monitoring_StartStop.Location = new Point(3, 3);
            button_Monitoring_StartStop.Name = "button_Monitoring_StartStop";
            button_Monitoring_StartStop.Size = new Size(75, 23);
            button_Monitoring_StartStop.TabIndex = 0;
            button_Monitoring_StartStop.Text = "Start";
            button_Monitoring_StartStop.UseVisualStyleBackColor = true;
            button_Monitoring_StartStop.Click += button_Monitoring_StartStop_Click;
            // 
            // tabPage_Impedance
            // 
            tabPage_Impedance.Controls.Add(panel_Impedance);
            tabPage_Impedance.Controls.Add(panel2);
            tabPage_Impedance.Location = new Point(4, 22);
            tabPage_Impedance.Name = "tabPage_Impedance";
            tabPage_Impedance.Padding = new Padding(3);
            tabPage_Impedance.Size = new Size(887, 594);
            tabPage_Impedance.TabIndex = 3;
            tabPage_Impedance.Text = "Impedance";
            tabPage_Impedance.UseVisualStyleBackColor = true;
            // 
            // panel_Impedance
            // 
            panel_Impedance.AutoScroll = true;
            panel_Impedance.Dock = DockStyle.Fill;
            panel_Impedance.Location = new Point(3, 32);
            panel_Impedance.Name = "panel_Impedance";
            panel_Impedance.Size = new Size(881, 559);
            panel_Impedance.TabIndex = 3;
            // 
            // panel2
            // 
            panel2.AutoSize = true;
            panel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel2.Controls.Add(label_ImpedanceMeasureDuration);
            panel2.Controls.Add(button_Impedance_StartStop);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new Size(881, 29);
            panel2.TabIndex = 2;
            // 
            // label_ImpedanceMeasureDuration
            // 
            label_ImpedanceMeasureDuration.AutoSize = true;
            label_ImpedanceMeasureDuration.Location = new Point(84, 8);
            label_ImpedanceMeasureDuration.Name = "label_ImpedanceMeasureDuration";
            label_ImpedanceMeasureDuration.Size = new Size(0, 13);
            label_ImpedanceMeasureDuration.TabIndex = 5;
            // 
            // button_Impedance_StartStop
            // 
            button_Impedance_StartStop.Enabled = false;
            button_Impedance_StartStop.Location = new Point(3, 3);
            button_Impedance_StartStop.Name = "button_Impedance_StartStop";
            button_Impedance_StartStop.Size = new Size(75, 23);
            button_Impedance_StartStop.TabIndex = 1;
            button_Impedance_StartStop.Text = "Start";
            button_Impedance_StartStop.UseVisualStyleBackColor = true;
            button_Impedance_StartStop.Click += button_Impedance_StartStop_Click;
            // 
            // tabPage_Additional
            // 
            tabPage_Additional.AutoScroll = true;
            tabPage_Additional.Location = new Point(4, 22);
            tabPage_Additional.Name = "tabPage_Additional";
            tabPage_Additional.Size = new Size(887, 594);
            tabPage_Additional.TabIndex = 4;
            tabPage_Additional.Text = "Additional";
            tabPage_Additional.UseVisualStyleBackColor = true;
            // 
            // checkBox_AutoRestart
            // 
            checkBox_AutoRestart.AutoSize = true;
            checkBox_AutoRestart.Location = new Point(84, 6);
            checkBox_AutoRestart.Name = "checkBox_AutoRestart";
            checkBox_AutoRestart.Size = new Size(80, 17);
            checkBox_AutoRestart.TabIndex = 32;
            checkBox_AutoRestart.Text = "Auto restart";
            checkBox_AutoRestart.UseVisualStyleBackColor = true;
            // 
            // Amplifier_Base_Control
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Name = "Amplifier_Base_Control";
            Size = new Size(895, 620);
            tabControl1.ResumeLayout(false);
            tabPage_MonitoringCfg.ResumeLayout(false);
            tabPage_MonitoringCfg.PerformLayout();
            panel5.ResumeLayout(false);
            tabPage_Monitoring.ResumeLayout(false);
            tabPage_Monitoring.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown_BufferingInDataPeriods).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown_DataPeriod).EndInit();
            tabPage_Impedance.ResumeLayout(false);
            tabPage_Impedance.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);

        }
    }
}

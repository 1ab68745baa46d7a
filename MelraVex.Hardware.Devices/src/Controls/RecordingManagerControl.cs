/*
 * A WinForms user control that drives an IRecordingManager: it lists, creates, deletes and
 * downloads exams, reads and writes the common template, shows memory figures, and starts, stops
 * or selects the current exam. A host attaches a manager with RecordingManagerSet, which also
 * enables the whole panel, and detaches it with RecordingManagerClear. The exam number box is the
 * shared input for the per-exam buttons, and picking an entry in the exam list sets it. Template
 * edits go through one configuration object that the hosted configuration control fills before
 * each write or create. Each device call is wrapped so that DeviceErrorException and IOException
 * end in a dialog rather than escaping the click handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Tools.Visual;


namespace MelraVex.Hardware.Devices.Controls
{
  public partial class RecordingManagerControl : UserControl
  {
    /// <summary>
    /// Null while no manager is attached. RecordingManagerSet refuses to replace a non-null value,
    /// so a host must call RecordingManagerClear before attaching another manager.
    /// </summary>
    IRecordingManager recordingManager;
    /// <summary>
    /// Editor built by the configuration object's factory and parented to panel_TemplateCfg. It
    /// stays alive after RecordingManagerClear and is only replaced inside RecordingManagerSet.
    /// </summary>
    AmplifierCfgBaseControl amplifierConfigurationControl;
    /// <summary>
    /// Configuration object the editor reads into and writes from. It is kept across detach and
    /// attach so that a manager whose factory yields the same configuration type reuses the
    /// existing editor.
    /// </summary>
    IAmplifierMonitoringCfg amplifierConfigurationTemp;


    #region Construction/destruction
    //------------------------------------------------------------------------------------------------
    //
    protected override void Dispose(bool disposing)
    {
      // The designer container is only created when components need it, so it may be null here.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    //
    public RecordingManagerControl()
    {
      InitializeComponent();
    }
    //
    #endregion Construction/destruction


    #region Private methods
    //------------------------------------------------------------------------------------------------
    //
    void MessageBoxShow_Exclamation( string message, string caption )
    {
      MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    void MessageBoxShow_Error( string message, string caption )
    {
      MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    DialogResult MessageBoxShow_Stop( string message, string caption )
    {
      return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
    }
    /// <summary>
    /// Dbg_Validate returns null for a valid configuration and a message otherwise. On a message
    /// the user sees it and the caller aborts, so nothing is sent to the device.
    /// </summary>
    bool checkCfg( IAmplifierMonitoringCfg cfg )
    {
      string msg = cfg.Dbg_Validate();
      if (msg != null)
      {
        MessageBoxShow_Exclamation(msg, "Configuration");
        return false;
      }

      return true;
    }
    //
    #endregion Private methods


    #region Public methods
    //------------------------------------------------------------------------------------------------
    //
    public void RecordingManagerSet( IRecordingManager recordingManager, bool moduleState )
    {
      // Attaching twice without a clear in between is rejected, so one manager owns the control at
      // a time.
      if (this.recordingManager != null)
        throw new InvalidOperationException();
      if (recordingManager == null)
        throw new ArgumentNullException();

      this.recordingManager = recordingManager;

      // A fresh configuration is requested on every attach, but it is only used when the editor
      // has to be rebuilt.
      IAmplifierMonitoringCfg cfg = recordingManager.Dbg_FactoryMonitoringCfg();

      // The old editor is discarded when the caller forces it with moduleState or when the new
      // configuration has another runtime type. Otherwise the editor and its entered values are
      // kept as they are. It is detached from its parent before disposal so it leaves the panel.
      if (amplifierConfigurationTemp != null && (moduleState || cfg.GetType() != amplifierConfigurationTemp.GetType()))
      {
        amplifierConfigurationTemp = null;
        amplifierConfigurationControl.Parent = null;
        amplifierConfigurationControl.Dispose();
        amplifierConfigurationControl = null;
      }

      // Also true on the first attach, when no editor exists yet. The payload maximum is only
      // refreshed here, so a reused editor keeps the limit set by the earlier manager.
      if (amplifierConfigurationTemp == null)
      {
        amplifierConfigurationTemp = cfg;
        amplifierConfigurationControl = amplifierConfigurationTemp.Dbg_FactoryCfgControl();
        amplifierConfigurationControl.Parent = panel_TemplateCfg;
        numericUpDown_PayloadSize.Maximum = (decimal)recordingManager.CapTemplatePayloadMaxSize;
      }

      // Managers that are not ambulatory monitors always get the impedance button. Monitors get it
      // only when they report the exam impedance capability.
      IAmbulatoryMonitor mon = recordingManager as IAmbulatoryMonitor;
      button_ExamLoadImp.Enabled = mon == null || mon.CapExamImpedace;

      // Both pickers span whole years: for example, a minimum year of 2000 and a maximum year of
      // 2099 give 01.01.2000 00:00:00 through 31.12.2099 23:59:59.
      dateTimePicker_ExamDeferredStart.MinDate = dateTimePicker_ExamAutoStop.MinDate = new DateTime(recordingManager.CapDateTimeYearMin, 01, 01, 0, 0, 0);
      dateTimePicker_ExamDeferredStart.MaxDate = dateTimePicker_ExamAutoStop.MaxDate = new DateTime(recordingManager.CapDateTimeYearMax, 12, 31, 23, 59, 59);
      numericUpDown_ExamNum.Maximum = recordingManager.CapRecordMaxNumber;
      // When IsMemoryCard is false the manager is cast straight to IAmbulatoryMonitor, so such a
      // manager must implement that interface.
      groupBox_Rec.Enabled = recordingManager.IsMemoryCard || ((IAmbulatoryMonitor)recordingManager).CapNewInterface;
      panel1.Enabled = true;
    }
    //
    public void RecordingManagerClear()
    {
      if (recordingManager == null)
        return;

      // The panel is disabled before the reference is dropped, so no button can reach a null
      // manager afterwards. The editor and configuration object are left in place for the next
      // attach.
      panel1.Enabled = false;

      recordingManager = null;
    }
    //
    public void RecordingManagerAmplifierConfigurationSetState( IAmplifierMonitoringCfg cfg )
    {
      // Needs a previous RecordingManagerSet, since the editor only exists after one.
      amplifierConfigurationControl.SetValue(cfg);
    }
    //
    public void RecordingManagerAmplifierConfigurationGetState( IAmplifierMonitoringCfg cfg )
    {
      // Copies the values entered in the editor into the caller's configuration object.
      amplifierConfigurationControl.GetValue(cfg);
    }
    //
    public int PayloadSize
    {
      get { return (int)numericUpDown_PayloadSize.Value; }
      // The NumericUpDown rejects values outside 0 to the manager's payload maximum, so an
      // out-of-range size throws instead of being clamped.
      set { numericUpDown_PayloadSize.Value = value; }
    }
    //
    public byte[] Payload // set only
    {
      // Only the length is used: null maps to 0, and the bytes themselves are not kept.
      set { numericUpDown_PayloadSize.Value = value == null ? 0 : value.Length; }
    }
    //
    #endregion Public methods


    private void button_RecEnumerate_Click(object sender, EventArgs e)
    {
      try
      {
        // The list is cleared only after enumeration succeeds, so a failed call leaves the
        // previous entries visible. The numbers are added as boxed ints, which Remove and the
        // selection handler rely on.
        System.Collections.Generic.List<int> recordingNumbs = recordingManager.RecordingEnumerate();
        listBox_RecList.Items.Clear();
        if (recordingNumbs.Count > 0)
          listBox_RecList.Items.AddRange(recordingNumbs.Cast<object>().ToArray());
      }
      catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
      catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Enumeration of exams"); }
    }


    private void button_RecReadTemplate_Click(object sender, EventArgs e)
    {
        try
        {
          // The record handle is made from the number currently in the exam number box, not from
          // the list selection.
          IRecord rec = recordingManager.CreateRecordInterface((int)numericUpDown_ExamNum.Value);
          ExamTemplate template = rec.TemplateRead();
          amplifierConfigurationControl.SetValue(template.AmplifierCfg);
          // A template without payload shows size 0. Only the payload length is brought back into
          // the editor.
          numericUpDown_PayloadSize.Value = template.Payload == null ? 0 : template.Payload.Length;
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Reading the exam template"); }
    }


    private void button_RecCalculateSize_Click(object sender, EventArgs e)
    {
        try
        {
          IRecord rec = recordingManager.CreateRecordInterface((int)numericUpDown_ExamNum.Value);
          // SizeCalculate is asked of the device, and its result is shown as a byte count.
          MessageBox.Show( string.Concat(rec.SizeCalculate().ToString(), " bytes"), "Counting the size of exam" );
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Counting the size of exam"); }
    }


    private void button_ExamDelete_Click(object sender, EventArgs e)
    {
      int recNumber = (int)numericUpDown_ExamNum.Value;
      // The try block is the body of the if, so nothing reaches the device unless the user
      // confirms with Yes.
      if (MessageBoxShow_Stop(string.Format("Are you sure you want to delete the exam number {0}?", recNumber), "Removal of the exam") == DialogResult.Yes)
        try
        {
            // A false result means the device had no such exam. The number is still removed from
            // the list afterwards, so a stale entry disappears either way.
            if( recordingManager.RecordingDelete(recNumber) == false )
                MessageBox.Show("Exam not found!");
            listBox_RecList.Items.Remove(recNumber);
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); return; }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Removal of the exam"); return; }
    }


    private void button_ExamsDeleteAll_Click(object sender, EventArgs e)
    {
      if (MessageBoxShow_Stop("Are you sure you want to delete all of the exam?", "Removal of all exams") == DialogResult.Yes)
        try
        {
            // The list is only cleared when the device call returns without an exception.
            recordingManager.RecordingDeleteAll();
            listBox_RecList.Items.Clear();
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); return; }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Removal of all exams"); return; }
    }


    private void button_RecCreateNew_Click(object sender, EventArgs e)
    {
        try
        {
            // The editor's current values are copied into the shared configuration before
            // validation, so what is checked is exactly what gets sent.
            amplifierConfigurationControl.GetValue(amplifierConfigurationTemp);
            if (!checkCfg(amplifierConfigurationTemp))
                return;
            int payloadSize = (int)numericUpDown_PayloadSize.Value;
            // The payload is a zero-filled buffer of the requested length; a size of 0 sends null.
            // For example, 16 sends 16 zero bytes.
            byte[] payload = payloadSize > 0 ? new byte[payloadSize] : null;
            int examNumber = recordingManager.ExamCreateNew(new ExamTemplate(amplifierConfigurationTemp, payload));
            // The number assigned by the device is appended; the list is sorted, so the entry
            // takes its place among the existing numbers.
            listBox_RecList.Items.Add(examNumber);
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Creating of the new exam"); }
    }


    private void button_TemplateRead_Click(object sender, EventArgs e)
    {
        string errorMessage = "Reading of common template";
        try
        {
            // A null template means the device holds no common template, which is reported rather
            // than treated as an error.
            ExamTemplate template = recordingManager.CommonTemplateRead();
            if (template == null)
                MessageBoxShow_Error("The template is not found!", errorMessage);
            else
            {
                amplifierConfigurationControl.SetValue(template.AmplifierCfg);
                numericUpDown_PayloadSize.Value = template.Payload == null ? 0 : template.Payload.Length;
            }
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, errorMessage); }
    }


    private void button_TemplateWrite_Click(object sender, EventArgs e)
    {
        try
        {
            // The same fill, validate and zero-filled payload steps as exam creation, but the
            // template is stored as the common one.
            amplifierConfigurationControl.GetValue(amplifierConfigurationTemp);
            if (!checkCfg(amplifierConfigurationTemp))
                return;
            int payloadSize = (int)numericUpDown_PayloadSize.Value;
            byte[] payload = payloadSize > 0 ? new byte[payloadSize] : null;
            recordingManager.CommonTemplateWrite(new ExamTemplate(amplifierConfigurationTemp, payload));
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Writing of the common template"); }
    }


    private void button_TemplateDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // False means there was no common template to delete.
            if (recordingManager.CommonTemplateDelete() == false)
              MessageBoxShow_Exclamation("The common template is not found!", "Deleting of the common template");
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Deleting of the common template"); }
    }


    private void button_IsMemoryAvailable_Click(object sender, EventArgs e)
    {
      try
      {
          // Reading IsMemoryAvailable reaches the device, which is why it is inside the same
          // exception handling as the other calls.
          MessageBox.Show(recordingManager.IsMemoryAvailable ? "Memory is available." : "Memory is not available.");
      }
      catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
      catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Error"); }
    }


    private void button_GetMemoryInfo_Click(object sender, EventArgs e)
    {
      try
      {
          ulong free, total;
          recordingManager.MemoryGetInfo( out free, out total);
          // The percentage comes from double division, so a total of 0 yields a non-finite value
          // instead of an exception. For example, 250,000 free out of 1,000,000 shows as 25.0%.
          textBox_MemoryInfo.Text = string.Format("{0:#,##0} / {1:#,###} ({2:F1}%)", free, total, 100.0 * free / total );
      }
      catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
      catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Getting information about memory"); }
    }


    private void button_RecLoad_Click(object sender, EventArgs e)
    {
        // проверка режима монитора
        IAmbulatoryMonitor mon = recordingManager as IAmbulatoryMonitor;
        // Non-monitor managers skip these checks. A monitor refuses loading while monitoring or
        // impedance measuring runs, unless it reports that it can do both at once.
        if (mon != null)
        {
            if (mon.MonitoringIsRun && !mon.CapLoadingAndMonitoringSimultaneously)
            {
                MessageBoxShow_Exclamation("It is impossible during the monitoring!", "Loading of the exam");
                return;
            }
            if (mon.ImpedanceIsRun && !mon.CapLoadingAndImpedanceSimultaneously)
            {
                MessageBoxShow_Exclamation("It is impossible during the impedance measuring!", "Loading of the exam");
                return;
            }
        }

        // чтение шаблона
        int recNumber = (int)numericUpDown_ExamNum.Value;
        // Created outside the try, so exceptions from CreateRecordInterface are not handled by the
        // catches below.
        IRecord rec = recordingManager.CreateRecordInterface(recNumber);
        ExamTemplate template;
        try
        {
            // If the template cannot be read the handler returns, and no loading starts.
            template = rec.TemplateRead();
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Loading of the exam"); return; }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Loading of the exam"); return; }

        // формирование имени
        StringBuilder sb = new StringBuilder();
        // The report starts with the template's configuration text and payload size; the load
        // callbacks append to the same builder.
        template.AmplifierCfg.Dbg_CreateText(sb);
        sb.AppendLine();
        sb.AppendFormat("The number of bytes of template additional data, bytes: {0}\r\n\r\n", template.Payload == null ? 0 : template.Payload.Length);

        // загрузка данных
        TimeSpan duration = new TimeSpan();
        // Stays false and the duration stays zero unless the load action finishes normally.
        bool result = false;
        // The token is cancelled from the modal form's click action, which lets the user stop a
        // running Load.
        using (CancellationTokenSource cts = new CancellationTokenSource())
        {
            ModalOperationForm.ModalOperationRun(string.Format("Loading of exam number {0:D4}", recNumber), ProgressBarStyle.Continuous,
              // ClickAction
              () =>
              {
                  cts.Cancel();
              },
              // Action
              (logWriteLine, progressUpdate) =>
              {
                  // загрузка исследования
                  bool isStart = false;
                  // True until the first data chunk of a portion arrives, so the end callback can
                  // tell an empty portion from one with data.
                  bool isStartPortion = true;
                  ulong firstSampleNumber = 0;
                  ulong nextSampleNumber = 0;
                  ulong missingSamples = 0;
                  bool sampleNumberError = false;
                  ulong impedanceMeasuringCnt = 0;
                  DateTime loadBegin = DateTime.Now;
                  result = rec.Load(1000, cts.Token,
                      // RecordPortionBeginAction
                      arg =>
                      {
                          // Portions must alternate begin, end: a second begin before an end
                          // throws, and an end or any data outside a portion also throws.
                          if (isStart)
                              throw new Exception(); // стоподстановка
                          isStart = true;
                          isStartPortion = true;
                          sb.AppendFormat("<Message about the portion begining\r\nDate and time = {0}\r\nDevice serial number = {1}\r\nDebug information =\r\n{2}>\r\n", arg.RecStartDateTime, arg.DeviceSerialNumber, arg.DbgText);
                      },
                      // RecordPortionEndCallback
                      arg =>
                      {
                          if (!isStart)
                              throw new Exception(); // стоподстановка
                          isStart = false;
                          sb.AppendFormat("<Message about the portion ending\r\nEnding cause= {0}\r\nDebug information =\r\n{1}>\r\n", arg.EndCause, arg.DbgText);
                          // Total samples is nextSampleNumber minus firstSampleNumber, so gaps are
                          // counted in it. The numbering error column prints the flag as true or
                          // false.
                          if (isStartPortion)
                              sb.Append("Loading result:\r\n   Data not received\r\n\r\n");
                          else
                              sb.AppendFormat("Loading result:\r\n   First sample number .............. {0}\r\n   Missing samples count ............ {1}\r\n   Numbering samples errors count ... {2}\r\n   Total samples count .............. {3}\r\n   Impedance measuring count ........ {4}\r\n\r\n",
                                  firstSampleNumber, missingSamples, sampleNumberError, nextSampleNumber - firstSampleNumber, impedanceMeasuringCnt);
                      },
                      // AmplifierMonitoringDataCallback
                      (ct, args) =>
                      {
                          if (!isStart)
                              throw new Exception(); // стоподстановка
                          // The first chunk of each portion resets the counters and sets the base
                          // sample number.
                          if (isStartPortion)
                          {
                              isStartPortion = false;
                              firstSampleNumber = args.Data.FirstSampleNumber;
                              missingSamples = 0;
                              sampleNumberError = false;
                              impedanceMeasuringCnt = 0;
                          }
                          else
                          {
                              // A chunk that starts before the expected number sets the error
                              // flag; otherwise any gap is added to the missing count. For
                              // example, after a chunk of 50 samples from 100 the next one is
                              // expected at 150: one at 160 adds 10 missing, one at 140 sets the
                              // flag.
                              if (args.Data.FirstSampleNumber < nextSampleNumber)
                                  sampleNumberError = true;
                              else
                                  missingSamples += args.Data.FirstSampleNumber - nextSampleNumber;
                          }
                          // The next expected number is the chunk start plus its sample count,
                          // checked against the following chunk.
                          nextSampleNumber = args.Data.FirstSampleNumber + (uint)args.Data.SamplesCount;
                      },
                      // MonitoringImpedanceDataCallback
                      (ct, args) =>
                      {
                          if (!isStart)
                              throw new Exception(); // стоподстановка
                          // Impedance measurements only bump a counter, and only inside an open
                          // portion.
                          impedanceMeasuringCnt++;
                      },
                      // ProgressUpdate
                      progressUpdate,
                      // LogWriteLine
                      msg =>
                      {
                          // Device messages go both into the final report and to the modal form's
                          // log.
                          sb.AppendFormat("\r\n<Error message  = {0}>\r\n\r\n", msg);
                          logWriteLine(msg);
                      }
                      );
                  // A portion still open after Load returns also throws, so every begin needs a
                  // matching end.
                  if (isStart)
                      throw new Exception(); // стоподстановка
                  duration = DateTime.Now - loadBegin;
              }
              );
        }
        // The report ends with the load result and elapsed time and is shown in a text dialog once
        // the modal operation has closed.
        sb.AppendFormat("No errors: {0}\r\nDownload time: {1}\r\n", result, duration);

        // отображение результатов
        TextForm.ShowDialod("The results of the exam download", sb.ToString());
    }


    private void button_ExamLoadImp_Click(object sender, EventArgs e)
    {
        // проверка режима монитора
        IAmbulatoryMonitor mon = recordingManager as IAmbulatoryMonitor;
        // Same guard as exam loading: a monitor refuses while monitoring or impedance measuring
        // runs, unless it supports doing both at once.
        if (mon != null)
        {
            if (mon.MonitoringIsRun && !mon.CapLoadingAndMonitoringSimultaneously)
            {
                MessageBoxShow_Exclamation("It is impossible during the monitoring!", "Loading of the exam");
                return;
            }
            if (mon.ImpedanceIsRun && !mon.CapLoadingAndImpedanceSimultaneously)
            {
                MessageBoxShow_Exclamation("It is impossible during the impedance measuring!", "Loading of the exam");
                return;
            }
        }

        int recNumber = (int)numericUpDown_ExamNum.Value;
        IRecord rec = recordingManager.CreateRecordInterface(recNumber);


        using (CancellationTokenSource cts = new CancellationTokenSource())
        {
            StringBuilder sb = new StringBuilder();
            // Numbers the measurement lines from 1 and is shared across callbacks, so it keeps
            // counting through the whole load.
            int i = 1;
            ModalOperationForm.ModalOperationRun(string.Format("Loading impedance of exam number {0:D4}", recNumber), ProgressBarStyle.Marquee,
              // ClickAction
              () =>
              {
                  cts.Cancel();
              },
              // Action
              (logWriteLine, progressUpdate) =>
              {
                  try
                  {
                      rec.LoadImpedance(cts.Token,
                          // LoadImpedanceDataHandler
                          (ct, arg) =>
                          {
                              // The builder is reused for each measurement, so it is cleared
                              // before each line. The counter is right-aligned to three
                              // characters.
                              sb.Clear();
                              sb.AppendFormat("{0,3} ", i++);
                              sb.Append(arg.MeasureDateTime.ToString());
                              sb.Append(" - ");
                              foreach (float? impValue in arg.Data)
                              {
                                  // A null value in a measurement is written as a question mark,
                                  // keeping the column order of the others.
                                  sb.Append(impValue.HasValue ? impValue.Value.ToString() : "?");
                                  sb.Append("| ");
                              }

                              logWriteLine(sb.ToString());
                              
                          }                          
                      );
                      // Written whenever LoadImpedance returns without an exception.
                      logWriteLine("Operation cancelled successfully");
                  }
                  catch (DeviceErrorException ex) { logWriteLine(Helper.ExceptionCreateMessageText(ex)); return;}
                  catch (IOException ex) { logWriteLine(Helper.ExceptionCreateMessageText(ex)); return;}
              }
              );
        }
    }


    private void button_ExamBegin_Click(object sender, EventArgs e)
    {
        // Only checked when both times are set. A single time is passed on without comparison.
        if (checkBox_ExamDeferredStart.Checked && checkBox_ExamAutoStop.Checked)
        {
          DateTime deferredStart = dateTimePicker_ExamDeferredStart.Value;
          DateTime autoStop = dateTimePicker_ExamAutoStop.Value;
          double durationMin = (autoStop - deferredStart).TotalMinutes;
          // The pickers show minutes only, so times in the same displayed minute count as equal.
          // For example, start 10:15:10 and stop 10:15:50 is rejected, while 10:15:50 to 10:16:10
          // is accepted because the minutes differ.
          if (durationMin <= 0 || (durationMin <= 1 && autoStop.Minute == deferredStart.Minute))
          {
            MessageBox.Show("The the stop time must be later than start time!");
            return;
          }
        }
        try
        {
          // An unchecked box sends null for that time, whatever its hidden picker still holds.
          recordingManager.ExamBegin((int)numericUpDown_ExamNum.Value,
                                     checkBox_ExamDeferredStart.Checked ? dateTimePicker_ExamDeferredStart.Value : (DateTime?)null,
                                     checkBox_ExamAutoStop.Checked ? dateTimePicker_ExamAutoStop.Value : (DateTime?)null);
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Exam recording starting"); }
    }


    private void button_ExamEnd_Click(object sender, EventArgs e)
    {
      try
      {
          // False means no exam was being recorded.
          if (recordingManager.ExamEnd() == false)
            MessageBox.Show("Exam is not begined!");
      }
      catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
      catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Exam recording stopping"); }
    }


    private void button_ExamGetInfo_Click(object sender, EventArgs e)
    {
      try
      {
          // Null means no current exam is set. A current exam that has not begun is shown by its
          // number only, without the start and stop times.
          CurrentExamInfo a = recordingManager.ExamGetInfo();
          if (a == null)
             MessageBox.Show("The current exam is not specified");
          else
          {
              if (!a.IsBegined)
                  MessageBox.Show($"Exam number .... {a.Number}");
              else
              {
                  MessageBox.Show($"Exam number .... {a.Number}\r\nDeffered start ... {a.DeferredStartDateTime}\r\nAuto Stop ........ {a.AutoStopDateTime}   \r\n");
              }
          }
      }
      catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
      catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Exam info"); }
    }

    private void checkBox_RecDeferredStart_CheckedChanged(object sender, EventArgs e)
    {
      // Only visibility changes; the picker keeps its value while hidden.
      dateTimePicker_ExamDeferredStart.Visible = checkBox_ExamDeferredStart.Checked;
    }

    private void checkBox_RecAutoStop_CheckedChanged(object sender, EventArgs e)
    {
      dateTimePicker_ExamAutoStop.Visible = checkBox_ExamAutoStop.Checked;
    }

    private void listBox_RecList_SelectedIndexChanged(object sender, EventArgs e)
    {
      object numb = listBox_RecList.SelectedItem;
      // Null when the selection is cleared, for example by Items.Clear. The stored boxed int is
      // unboxed straight into the exam number box, whose range of 1 to CapRecordMaxNumber still
      // applies.
      if (numb != null)
        numericUpDown_ExamNum.Value = (int)numb;
    }

    private void button_ExamSetCurrent_Click(object sender, EventArgs e)
    {
        try
        {
            // Makes the number in the box the device's current exam.
            recordingManager.ExamSetCurrent( (int)numericUpDown_ExamNum.Value );
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Error"); }
    }

    private void button_ExamResetCurrent_Click(object sender, EventArgs e)
    {
        try
        {
            // Passing null clears the current exam instead of naming one.
            recordingManager.ExamSetCurrent( null );
        }
        catch (DeviceErrorException ex) { Helper.DeviceSyncError_Show(ex, this, "Sync error"); }
        catch (IOException ex) { Helper.ExceptionShowMessageBox(ex, "Error"); }
    }
  }
}

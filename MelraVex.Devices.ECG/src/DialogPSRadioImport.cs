/*
 * Lets the user pick an ECG recording held in the transmitter's flash memory, download it block by
 * block, and return it as three float channels. ImportRecord marks the device active for the
 * dialog's lifetime and clears the flag in finally; the recording list comes from ReadRAT. The
 * import loop runs on the UI thread and pumps messages with Application.DoEvents, so the inProcess
 * flag keeps the other handlers from re-entering and lets Cancel stop the loop. After a complete
 * read, each channel is trimmed and has the mean of a central window subtracted.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
  /// <summary>
  /// Окно загрузки записи ЭКГ из циклического ОЗУ передатчика, сконфигурированного
  /// как полисоноаттный радиореандер.
  /// </summary>
  public class DialogPSRadioImport : Form
  {
    private PolySpectrumRadioTransmitter device; // устройство
    private bool inProcess; // флаг выполнения процедуры загрузки данных
    private PSRadioRecord psRadioRecord; // прочитанная запись

    // элементы управления
    private Button clearButton;
    private ProgressBar progressBar;
    private Button refreshButton;
    private ListBox recBox;
    private Button cancelButton;
    private Button importButton;
    private Label label2;
    private MelraVex.Components.ActionList.ActionList actionList;
    private MelraVex.Components.ActionList.Action actionImport;

    /// <summary>
    /// Функция вывода диалога выбора и загрузки записи из ОЗУ устройства.
    /// </summary>
    /// <param name="device">устройство</param>
    /// <returns>загруженная запись</returns>
    public static PSRadioRecord ImportRecord(PolySpectrumRadioTransmitter device)
    {
      PSRadioRecord result = null;
      // An already active device counts as in use: null is returned without opening the dialog.
      if (!device.Active)
      {
        try
        {
          device.Active = true;
          using (DialogPSRadioImport dialog = new DialogPSRadioImport(device))
            if (dialog.ShowDialog() == DialogResult.OK)
              result = dialog.psRadioRecord;
        }
        catch (Exception)
        {
          // Any exception, including one from ReadRAT in the constructor, lands here and leaves
          // result null.
          MessageBox.Show(Properties.Resources.str_PSRadioReadSettingsError,
            Properties.Resources.str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          device.Active = false;
        }
      }
      else
        MessageBox.Show(Properties.Resources.str_DeviceInUse, Properties.Resources.str_Warning,
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
      return result;
    }

    // контейнер компонент
    private System.ComponentModel.IContainer components = null;

    private DialogPSRadioImport(PolySpectrumRadioTransmitter device)
    {
      this.device = device;
      InitializeComponent();
      Text = String.Format(Properties.Resources.str_ImportRecordFormat, device.Name, device.SerialNo);
      // Needs device.Active already set by ImportRecord; otherwise the list stays empty.
      RefreshRecordList();
    }

    // заполнение списка доступных записей
    private void RefreshRecordList()
    {
      recBox.DataSource = null;
      if (device != null && device.Active)
      {
        Cursor.Current = Cursors.WaitCursor;
        FormMessage formMsg = FormMessage.ShowStatic(Properties.Resources.str_LoadingRecordList);
        try
        {
          recBox.DataSource = device.ReadRAT();
        }
        finally
        {
          formMsg.Dispose();
          Cursor.Current = Cursors.Default;
        }
      }
    }

    // Обработчики событий 
    #region EventHandlers 

    private void refreshButton_Click(object sender, EventArgs e)
    {
      //обновить список записей
      if (inProcess)
        return;
      RefreshRecordList();
    }

    private void clearButton_Click(object sender, EventArgs e)
    {
      // очистить память устройства
      if (inProcess)
        return;
      if (device.EraseFlash(true))
        RefreshRecordList();
    }

    private void actionImport_Execute(object sender, EventArgs e)
    {
      if (inProcess)
        return;
      // загрузить выбранную запись ЭКГ
      PSRRecordInfo recInfo = (PSRRecordInfo)recBox.Items[recBox.SelectedIndex];
      // создаем новую запись
      psRadioRecord = new PSRadioRecord();
      psRadioRecord.DeviceModel = device.Name;
      PSRadioTransmitterInfo info; info = new PSRadioTransmitterInfo();
      // A failed info read leaves the serial as "?" rather than stopping the import.
      psRadioRecord.DeviceSerial = device.ReadInfo(ref info) ? info.SerialNumber.ToString() : "?";
      psRadioRecord.Frequency = recInfo.Freq;
      psRadioRecord.Date = recInfo.Date;
      // читаем данные ЭКГ
      int block = recInfo.StartBlockNumber;
      byte[] buf = new byte[16896];
      inProcess = true;
      int[] samples = new int[Marshal.SizeOf(typeof(PSRDecodedFlashBlock))];
      int index = 0;
      psRadioRecord.Data = new float[3][];
      for (int v = 0; v < 3; v++)
        psRadioRecord.Data[v] = new float[recInfo.BlockCount * 8960];
      float value = 0;
      bool res = false;
      // The loop ends after the last block, when the user declines a retry, or when Cancel clears
      // inProcess during DoEvents.
      while (inProcess)
      {
        // On a failed read the user is asked; Yes retries the same block because block has not
        // been advanced, and No ends the loop with res false.
        if (device.ReadFlashBlock((ushort)block, buf))
        {
          PSRadioLib.DecodeFlashBlock(buf, samples);
          for (int j = 0; j < 896; j++)
          {
            // Each decoded frame is 24 ints starting at offset 10: ints 0 to 9 are channel 0, 10
            // to 19 channel 1, 20 one value for channel 2, and 23 the flags. Bit 0 leaves the
            // frame loop for this block only; the outer loop still goes on to the next block.
            if ((samples[10 + 24 * j + 23] & 1) != 0)
              break; // ошибка - завершение чтения
            else if ((samples[10 + 24 * j + 23] & 2) == 0)
            {
              // выборка ЭКГ - заполнение буфера
              float v = samples[10 + 24 * j + 20];
              // Channel 2 has one value per frame, so it is spread linearly from the previous
              // frame's value: with value 0 and v 50, a is 5 and the ten samples are 0, 5, ...,
              // 45, and the next frame starts from 50.
              float a = (v - value) / 10;
              for (int k = 0; k < 10; k++)
              {
                psRadioRecord.Data[0][index] = samples[10 + 24 * j + k]*PolySpectrumRadio.Discrete;
                psRadioRecord.Data[1][index] = samples[10 + 24 * j + k + 10]*PolySpectrumRadio.Discrete;
                psRadioRecord.Data[2][index] = (value + a * k) * PolySpectrumRadio.Discrete;
                index++;
              }
              value = v;
            }
            else
            {
              // маркер паузы - заполняем заглушкой ЭКГ
              for (int k = 0; k < 10; k++)
              {
                // A pause frame repeats the last sample, or zero at the very start, so the time
                // axis keeps its length.
                psRadioRecord.Data[0][index] = index > 0 ? psRadioRecord.Data[0][index - 1] : 0;
                psRadioRecord.Data[1][index] = index > 0 ? psRadioRecord.Data[1][index - 1] : 0;
                psRadioRecord.Data[2][index] = index > 0 ? psRadioRecord.Data[2][index - 1] : 0;
                index++;
              }
            }
          }
          // отображение прогресса загрузки
          block++;
          // Percent of blocks done, e.g. 3 of 12 blocks gives 25.
          progressBar.Value = Convert.ToInt32((float)(block - recInfo.StartBlockNumber) /
            (float)recInfo.BlockCount * 100);
          // Lets Cancel and other events run mid-load; the inProcess checks in the handlers stop
          // them from starting a second read.
          Application.DoEvents();
          if (block == recInfo.StartBlockNumber + recInfo.BlockCount)
          {
            // вся запись прочитана
            inProcess = false;
            res = true;
          }
        }
        else
        {
          // ошибка чтения блока
          if (MessageBox.Show(Properties.Resources.str_ReadBlockError, Properties.Resources.str_Warning, 
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            continue;
          else
            inProcess = false;
        }
      }
      if (res)
      {
        // удаляем лишний буфер, если случился обрыв записи при обмене
        for (int i = 0; i < psRadioRecord.Data.Length; i++)
        {
          // Frames skipped after an error flag leave index below the allocated length, so the
          // unused tail is cut off.
          if (index < psRadioRecord.Data[i].Length)
            Array.Resize(ref psRadioRecord.Data[i], index);
          DeleteTrend(psRadioRecord.Data[i]);
        }
      }
      // Setting DialogResult closes the modal dialog; only a full read gives OK, which
      // ImportRecord needs before it returns the record.
      DialogResult = res ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
    }

    // убрать константную составляющую
    private void DeleteTrend(float[] buffer)
    {
      // The mean covers up to 750 samples centred on the middle: for 10000 samples the window is
      // 4625 to 5374, for 500 samples it is the whole buffer, and an empty buffer is left
      // untouched.
      int start = buffer.Length/2 - 375;
      if (start < 0) start = 0;
      int end = start + 750;
      if (end > buffer.Length) end = buffer.Length;
      float average = 0;
      int count = 0;
      for (int i = start; i < end; i++)
      {
        average += buffer[i];
        count++;
      }
      if (count > 0)
      {
        average /= count;
        for (int i = 0; i < buffer.Length; i++)
          buffer[i] -= average;
      }
    }

    private void actionImport_Update(object sender, EventArgs e)
    {
      actionImport.Enabled = recBox.SelectedIndex > -1;
    }

    /// <summary>
    /// During a load this only stops the loop, which then sets DialogResult to Cancel itself;
    /// otherwise the dialog closes at once.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      // отмена
      if (inProcess)
        inProcess = false;
      else
        DialogResult = DialogResult.Cancel;
    }

    private void recBox_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // по выбранной записи - загрузить и закрыть окно
      actionImport.Perform();
    }
    #endregion EventHandlers

    // освобождение занятых ресурсов
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose (disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPSRadioImport));
      clearButton = new Button();
      progressBar = new ProgressBar();
      refreshButton = new Button();
      recBox = new ListBox();
      cancelButton = new Button();
      importButton = new Button();
      label2 = new Label();
      actionList = new MelraVex.Components.ActionList.ActionList(components);
      actionImport = new MelraVex.Components.ActionList.Action(components);
      SuspendLayout();
      // 
      // clearButton
      // 
      resources.ApplyResources(clearButton, "clearButton");
      clearButton.Name = "clearButton";
      clearButton.UseVisualStyleBackColor = true;
      clearButton.Click += new EventHandler(clearButton_Click);
      // 
      // progressBar
      // 
      resources.ApplyResources(progressBar, "progressBar");
      progressBar.Name = "progressBar";
      progressBar.Step = 5;
      progressBar.Style = ProgressBarStyle.Continuous;
      // 
      // refreshButton
      // 
      resources.ApplyResources(refreshButton, "refreshButton");
      refreshButton.Name = "refreshButton";
      refreshButton.UseVisualStyleBackColor = true;
      refreshButton.Click += new EventHandler(refreshButton_Click);
      // 
      // recBox
      // 
      resources.ApplyResources(recBox, "recBox");
      recBox.FormattingEnabled = true;
      recBox.Name = "recBox";
      recBox.MouseDoubleClick += new MouseEventHandler(recBox_MouseDoubleClick);
      // 
      // cancelButton
      // 
      resources.ApplyResources(cancelButton, "cancelButton");
      cancelButton.Name = "cancelButton";
      cancelButton.UseVisualStyleBackColor = true;
      cancelButton.Click += new EventHandler(cancelButton_Click);
      // 
      // importButton
      // 
      actionList.SetAction(importButton, actionImport);
      resources.ApplyResources(importButton, "importButton");
      importButton.Name = "importButton";
      importButton.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // actionList
      // 
      actionList.Actions.AddRange(new MelraVex.Components.ActionList.Action[] { actionImport });
      actionList.ImageList = null;
      actionList.Tag = null;
      // 
      // actionImport
      // 
      resources.ApplyResources(actionImport, "actionImport");
      actionImport.ImageTransparentColor = System.Drawing.Color.Magenta;
      actionImport.Tag = null;
      actionImport.Visible = true;
      actionImport.Execute += new EventHandler(actionImport_Execute);
      actionImport.Update += new EventHandler(actionImport_Update);
      // 
      // DialogPSRadioImport
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(clearButton);
      Controls.Add(progressBar);
      Controls.Add(refreshButton);
      Controls.Add(recBox);
      Controls.Add(cancelButton);
      Controls.Add(importButton);
      Controls.Add(label2);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "DialogPSRadioImport";
      ShowIcon = false;
      ShowInTaskbar = false;
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}

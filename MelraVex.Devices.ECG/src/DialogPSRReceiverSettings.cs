/*
 * Shows a modal dialog for choosing the receiver's radio channel and frequency mode, then writes
 * the choice back to the device. Setup reads the current state first and builds the dialog from
 * it. On OK it maps each combo box's selected index straight back to an enum value before calling
 * WriteState. Every failure path shows a warning and yields false.
 */
using System;
using System.Windows.Forms;

namespace MelraVex.Devices
{
  /// <summary>
  /// Окно настройки параметров радиоканала полиспектрального
  /// радиомагнитофона.
  /// </summary>
  public class DialogPSRReceiverSettings : Form
  {
    // элементы управления
    private GroupBox groupBox1;
    private ComboBox freqBox;
    private Label label2;
    private ComboBox channelBox;
    private Label label1;
    private Button okButton;
    private Button cancelButton;

    /// <summary>
    /// Функция вывода диалога настройки параметров радиоканала
    /// полиспектрального радиомагнитофона.
    /// </summary>
    /// <param name="device">устройство</param>
    /// <returns>в случае успеха - true, иначе - false
    /// </returns>
    public static bool Setup(PolySpectrumRadio device)
    {
      // считать параметры устройства
      PSRadioReceiverState state; state = new PSRadioReceiverState();
      // ReadState fills the struct through ref; if it fails, the dialog is never shown.
      if (!device.ReadState(ref state))
      {
        MessageBox.Show(Properties.Resources.str_PSRadioReadSettingsError,
          Properties.Resources.str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      bool result = false;
      using (DialogPSRReceiverSettings dialog = new DialogPSRReceiverSettings(device, state))
      {
        result = dialog.ShowDialog() == DialogResult.OK;
        if (result)
        {
          // задать параметры устройства
          state.RadioChannel = (PSRadioChannel)(byte)dialog.channelBox.SelectedIndex;
          state.FreqMode = (PSRadioFreqMode)(byte)dialog.freqBox.SelectedIndex;
          // Cancel and a failed write both end with result false.
          result = device.WriteState(state);
          if (!result)
            MessageBox.Show(Properties.Resources.str_PSRadioWriteSettingsError,
              Properties.Resources.str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      return result;
    }

    // контейнер компонент
    private System.ComponentModel.IContainer components = null;

    private DialogPSRReceiverSettings(PolySpectrumRadio device, PSRadioReceiverState state)
    {
      InitializeComponent();
      Text = String.Format("{0} [{1}]", device.Name, device.SerialNo);
      // сформируем списки для выбора текущих значений параметров
      string[] names = Enum.GetNames(typeof(PSRadioChannel));
      for (int i = 0; i < names.Length; i++)
      {
        // Each enum name must hold at least three underscore-separated parts; the second and third
        // go into the format string beside the 1-based channel number.
        string[] channelParams = names[i].Split('_');
        channelBox.Items.Add(String.Format(Properties.Resources.str_PSRadioFreqFormat, i + 1, channelParams[1], channelParams[2]));
      }
      // A stored value past the end of the list, e.g. 7 when only five items exist, falls back to
      // the first item instead of throwing.
      channelBox.SelectedIndex = channelBox.Items.Count <= (byte)state.RadioChannel ? 0 : (byte)state.RadioChannel;
      // Index 0 is 250 Hz and index 1 is 500 Hz, and that index is what Setup writes as the
      // frequency mode.
      freqBox.Items.Add(String.Format(Properties.Resources.str_HzFormat, 250));
      freqBox.Items.Add(String.Format(Properties.Resources.str_HzFormat, 500));
      freqBox.SelectedIndex = freqBox.Items.Count <= (byte)state.FreqMode ? 0 : (byte)state.FreqMode;
    }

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPSRReceiverSettings));
      groupBox1 = new GroupBox();
      freqBox = new ComboBox();
      label2 = new Label();
      channelBox = new ComboBox();
      label1 = new Label();
      okButton = new Button();
      cancelButton = new Button();
      groupBox1.SuspendLayout();
      SuspendLayout();
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(freqBox);
      groupBox1.Controls.Add(label2);
      groupBox1.Controls.Add(channelBox);
      groupBox1.Controls.Add(label1);
      resources.ApplyResources(groupBox1, "groupBox1");
      groupBox1.Name = "groupBox1";
      groupBox1.TabStop = false;
      // 
      // freqBox
      // 
      freqBox.DropDownStyle = ComboBoxStyle.DropDownList;
      freqBox.FormattingEnabled = true;
      resources.ApplyResources(freqBox, "freqBox");
      freqBox.Name = "freqBox";
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // channelBox
      // 
      channelBox.DropDownStyle = ComboBoxStyle.DropDownList;
      channelBox.FormattingEnabled = true;
      resources.ApplyResources(channelBox, "channelBox");
      channelBox.Name = "channelBox";
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // okButton
      // 
      okButton.DialogResult = DialogResult.OK;
      resources.ApplyResources(okButton, "okButton");
      okButton.Name = "okButton";
      okButton.UseVisualStyleBackColor = true;
      // 
      // cancelButton
      // 
      cancelButton.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(cancelButton, "cancelButton");
      cancelButton.Name = "cancelButton";
      cancelButton.UseVisualStyleBackColor = true;
      // 
      // DialogPSRReceiverSettings
      // 
      AcceptButton = okButton;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = cancelButton;
      Controls.Add(cancelButton);
      Controls.Add(okButton);
      Controls.Add(groupBox1);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "DialogPSRReceiverSettings";
      ShowIcon = false;
      ShowInTaskbar = false;
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ResumeLayout(false);
    }

    #endregion
  }
}

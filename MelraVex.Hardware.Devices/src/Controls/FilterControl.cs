/*
 * A one-row Windows Forms control for one filter channel: a label naming the channel type, an on
 * check box, low and high numeric boxes, and a rejector check box. Each public property except
 * ChannelType reads and writes its child control directly, so the control keeps no copy of those
 * values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls {
   internal class FilterControl : UserControl {
      private NumericUpDown numericUpDown_Hi;
      private NumericUpDown numericUpDown_Lo;
      private CheckBox checkBox_RejectorOn;
      private CheckBox checkBox_On;
      private Label label;
      private System.ComponentModel.IContainer components = null;

      public FilterControl() {
         InitializeComponent();
      }

      ChannelType _channelType = ChannelType.None;

      [System.ComponentModel.DefaultValue(typeof(ChannelType), "None")]
      public ChannelType ChannelType {
         get => _channelType;
         set {
            _channelType = value;
            // ChannelType.None clears the label; any other value shows its enum name.
            if (value == ChannelType.None)
               label.Text = string.Empty;
            else
               label.Text = value.ToString();
         }
      }

      [System.ComponentModel.Browsable(false)]
      public bool IsFilterOn {
         get => checkBox_On.Checked;
         set => checkBox_On.Checked = value;
      }

      [System.ComponentModel.Browsable(false)]
      public bool IsRejectorOn {
         get => checkBox_RejectorOn.Checked;
         set => checkBox_RejectorOn.Checked = value;
      }

      [System.ComponentModel.DefaultValue(typeof(decimal), "0")]
      public decimal FilterLo {
         // Both boxes accept 0 to 1,000,000 with three decimals, and NumericUpDown.Value throws
         // ArgumentOutOfRangeException for a value outside that range.
         get => numericUpDown_Lo.Value;
         set => numericUpDown_Lo.Value = value;
      }

      [System.ComponentModel.DefaultValue(typeof(decimal), "0")]
      public decimal FilterHi {
         get => numericUpDown_Hi.Value;
         set => numericUpDown_Hi.Value = value;
      }

      protected override void Dispose(bool disposing) {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         numericUpDown_Hi = new NumericUpDown();
         numericUpDown_Lo = new NumericUpDown();
         checkBox_RejectorOn = new CheckBox();
         checkBox_On = new CheckBox();
         label = new Label();
         ((System.ComponentModel.ISupportInitialize)numericUpDown_Hi).BeginInit();
         ((System.ComponentModel.ISupportInitialize)numericUpDown_Lo).BeginInit();
         SuspendLayout();
         // numericUpDown_Hi
         numericUpDown_Hi.DecimalPlaces = 3;
         numericUpDown_Hi.Location = new Point(200, 1);
         numericUpDown_Hi.Margin = new Padding(1);
         numericUpDown_Hi.Maximum = 1000000;
         numericUpDown_Hi.Name = "numericUpDown_Hi";
         numericUpDown_Hi.Size = new Size(82, 20);
         numericUpDown_Hi.TabIndex = 0;
         numericUpDown_Hi.TextAlign = HorizontalAlignment.Right;
         // numericUpDown_Lo
         numericUpDown_Lo.DecimalPlaces = 3;
         numericUpDown_Lo.Location = new Point(116, 1);
         numericUpDown_Lo.Margin = new Padding(1);
         numericUpDown_Lo.Maximum = 1000000;
         numericUpDown_Lo.Name = "numericUpDown_Lo";
         numericUpDown_Lo.Size = new Size(82, 20);
         numericUpDown_Lo.TabIndex = 0;
         numericUpDown_Lo.TextAlign = HorizontalAlignment.Right;
         // checkBox_RejectorOn
         checkBox_RejectorOn.AutoSize = true;
         checkBox_RejectorOn.Location = new Point(284, 4);
         checkBox_RejectorOn.Margin = new Padding(1);
         checkBox_RejectorOn.Name = "checkBox_RejectorOn";
         checkBox_RejectorOn.Size = new Size(15, 14);
         checkBox_RejectorOn.TabIndex = 1;
         checkBox_RejectorOn.UseVisualStyleBackColor = true;
         // checkBox_On
         checkBox_On.AutoSize = true;
         checkBox_On.Location = new Point(99, 4);
         checkBox_On.Margin = new Padding(1);
         checkBox_On.Name = "checkBox_On";
         checkBox_On.Size = new Size(15, 14);
         checkBox_On.TabIndex = 1;
         checkBox_On.UseVisualStyleBackColor = true;
         // label
         label.Location = new Point(1, 1);
         label.Margin = new Padding(1);
         label.Name = "label";
         label.Size = new Size(96, 20);
         label.TabIndex = 2;
         label.TextAlign = ContentAlignment.MiddleLeft;
         // FilterControl
         AutoScaleDimensions = new SizeF(6f, 13f);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(label);
         Controls.Add(checkBox_On);
         Controls.Add(checkBox_RejectorOn);
         Controls.Add(numericUpDown_Lo);
         Controls.Add(numericUpDown_Hi);
         Name = "FilterControl";
         Size = new Size(301, 22);
         ((System.ComponentModel.ISupportInitialize)numericUpDown_Hi).EndInit();
         ((System.ComponentModel.ISupportInitialize)numericUpDown_Lo).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }
   }
}

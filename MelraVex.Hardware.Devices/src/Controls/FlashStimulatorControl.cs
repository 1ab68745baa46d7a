/*
 * Adds a preset button to the inherited stimulator panel. When a module is set, it is kept as an
 * IFlashStimulator so the button's handler can check whether stimulation is running. moduleClear
 * drops that reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls {
   public class FlashStimulatorControl : StimulatorControl {
      private Button button_Pattern1;
      private System.ComponentModel.IContainer components = null;

      public FlashStimulatorControl() {
         InitializeComponent();
      }

      IFlashStimulator stimulatorInterface;

      protected override void moduleClear() {
         stimulatorInterface = null;
         base.moduleClear();
      }
      protected override void moduleSet(IModule module, bool moduleState) {
         base.moduleSet(module, moduleState);
         // The base call runs first, and the cast throws InvalidCastException for a module that is
         // not an IFlashStimulator.
         stimulatorInterface = (IFlashStimulator)module;
      }
      private void button_Pattern1_Click(object sender, EventArgs e) {
         // The count mode changes only while stimulation is stopped: endless if that option is
         // enabled, otherwise the maximum count in quantity mode.
         if (!stimulatorInterface.StimulationIsRun) {
            if (radioButton_Endless.Enabled)
               radioButton_Endless.Checked = true;
            else {
               numericUpDown_StimulsCount.Value = numericUpDown_StimulsCount.Maximum;
               radioButton_Quantity.Checked = true;
            }
         }
         // These values match the button text and apply whether or not stimulation is running.
         numericUpDownRich_Period.Value = 100;
         numericUpDownRich_Duration.Value = 10;
         sideSelectControl.Side = StimulationSideEnum.Both;
      }

      protected override void Dispose(bool disposing) {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         button_Pattern1 = new Button();
         ((System.ComponentModel.ISupportInitialize)numericUpDown_StimulsCount).BeginInit();
         panel_Next2.SuspendLayout();
         panel_Next1.SuspendLayout();
         SuspendLayout();
         // panel_Next2
         panel_Next2.AutoSize = true;
         panel_Next2.Controls.Add(button_Pattern1);
         panel_Next2.Size = new Size(527, 29);
         // panel_Next1
         panel_Next1.Size = new Size(593, 130);
         // button_Pattern1
         button_Pattern1.Location = new Point(3, 3);
         button_Pattern1.Name = "button_Pattern1";
         button_Pattern1.Size = new Size(521, 23);
         button_Pattern1.TabIndex = 50;
         button_Pattern1.Text = "1. Stimulus count: maximum; priod: 100 ms; stimulus duration: 10 ms; stimulation side: both";
         button_Pattern1.TextAlign = ContentAlignment.MiddleLeft;
         button_Pattern1.UseVisualStyleBackColor = true;
         button_Pattern1.Click += new EventHandler(button_Pattern1_Click);
         // FlashStimulatorControl
         AutoScaleDimensions = new SizeF(6f, 13f);
         Name = "FlashStimulatorControl";
         Size = new Size(616, 159);
         ((System.ComponentModel.ISupportInitialize)numericUpDown_StimulsCount).EndInit();
         panel_Next2.ResumeLayout(false);
         panel_Next1.ResumeLayout(false);
         panel_Next1.PerformLayout();
         ResumeLayout(false);
         PerformLayout();
      }
   }
}

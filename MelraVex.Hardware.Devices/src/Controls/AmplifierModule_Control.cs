/*
 * Windows Forms control that shows one amplifier child control over its whole area and passes
 * module binding through to it. When a module is set, the base class handles it first, then the
 * module's InterfacePlus is cast to IAmplifierBase1 and given to the child; clearing runs in the
 * reverse order.
 */
using System;
using System.ComponentModel;

namespace MelraVex.Hardware.Devices.Controls
{
    internal class AmplifierModule_Control : ModuleBaseControl
    {
        private Amplifier_Base_Control amplifierBaseControl1;
        /// <summary>
        /// Обязательная переменная конструктора
        /// </summary>
        private IContainer components = null;

        public AmplifierModule_Control()
        {
            InitializeComponent();
        }

        protected override void moduleSet(IModule module, Boolean moduleState)
        {
            base.moduleSet(module, moduleState);
            // An explicit cast, so an InterfacePlus that is not IAmplifierBase1 throws
            // InvalidCastException here, after the base has already taken the module.
            amplifierBaseControl1.AmplifierIfc_Set((IAmplifierBase1)module.InterfacePlus);
        }

        protected override void moduleClear()
        {
            // The child is cleared before the base, the reverse of moduleSet.
            amplifierBaseControl1.AmplifierIfc_Clear();
            base.moduleClear();
        }


        /// <summary>
        /// Returns true; the child is docked to Fill, so it follows any size given to this control.
        /// </summary>
        public override Boolean IsResizingAdapted { get { return true; } }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(Boolean disposing)
        {
            // InitializeComponent never assigns components, so only the base disposal does work
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.amplifierBaseControl1 = new Amplifier_Base_Control();
            this.SuspendLayout();
            // amplifierBaseControl1
            this.amplifierBaseControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.amplifierBaseControl1.Location = new System.Drawing.Point(0, 0);
            this.amplifierBaseControl1.Name = "amplifierBaseControl1";
            this.amplifierBaseControl1.Size = new System.Drawing.Size(479, 309);
            this.amplifierBaseControl1.TabIndex = 0;
            // AmplifierModuleControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.amplifierBaseControl1);
            this.Name = "AmplifierModuleControl";
            this.Size = new System.Drawing.Size(479, 309);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace MelraVex.Devices
{
    partial class SetupDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupDlg));
      this.button_OK = new System.Windows.Forms.Button();
      this.button_Cancel = new System.Windows.Forms.Button();
      this.button_Help = new System.Windows.Forms.Button();
      this.panel_Main = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // button_OK
      // 
      resources.ApplyResources(this.button_OK, "button_OK");
      this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button_OK.Name = "button_OK";
      this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
      // 
      // button_Cancel
      // 
      resources.ApplyResources(this.button_Cancel, "button_Cancel");
      this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Cancel.Name = "button_Cancel";
      // 
      // button_Help
      // 
      resources.ApplyResources(this.button_Help, "button_Help");
      this.button_Help.Name = "button_Help";
      // 
      // panel_Main
      // 
      resources.ApplyResources(this.panel_Main, "panel_Main");
      this.panel_Main.Name = "panel_Main";
      // 
      // SetupDlg
      // 
      this.AcceptButton = this.button_OK;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.button_Cancel;
      this.Controls.Add(this.panel_Main);
      this.Controls.Add(this.button_Help);
      this.Controls.Add(this.button_Cancel);
      this.Controls.Add(this.button_OK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetupDlg";
      this.ShowInTaskbar = false;
      this.TopMost = true;
      this.ResumeLayout(false);
    }
        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Help;
        private System.Windows.Forms.Panel panel_Main;
    }
}

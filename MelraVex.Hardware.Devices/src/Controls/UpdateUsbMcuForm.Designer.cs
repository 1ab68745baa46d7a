namespace MelraVex.Hardware.Devices.Controls
{
    partial class UpdateUsbMcuForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button_GetState = new System.Windows.Forms.Button();
            this.button_Update = new System.Windows.Forms.Button();
            this.label_ActualVersion = new System.Windows.Forms.Label();
            this.label_CurrentState = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_Description = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_GetState
            // 
            this.button_GetState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GetState.Location = new System.Drawing.Point(276, 105);
            this.button_GetState.Name = "button_GetState";
            this.button_GetState.Size = new System.Drawing.Size(75, 23);
            this.button_GetState.TabIndex = 0;
            this.button_GetState.Text = "Get state";
            this.button_GetState.UseVisualStyleBackColor = true;
            this.button_GetState.Click += new System.EventHandler(this.button_GetState_Click);
            // 
            // button_Update
            // 
            this.button_Update.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Update.Location = new System.Drawing.Point(357, 105);
            this.button_Update.Name = "button_Update";
            this.button_Update.Size = new System.Drawing.Size(75, 23);
            this.button_Update.TabIndex = 1;
            this.button_Update.Text = "Flash";
            this.button_Update.UseVisualStyleBackColor = true;
            this.button_Update.Click += new System.EventHandler(this.button_Update_Click);
            // 
            // label_ActualVersion
            // 
            this.label_ActualVersion.AutoSize = true;
            this.label_ActualVersion.Location = new System.Drawing.Point(115, 35);
            this.label_ActualVersion.Name = "label_ActualVersion";
            this.label_ActualVersion.Size = new System.Drawing.Size(0, 13);
            this.label_ActualVersion.TabIndex = 2;
            // 
            // label_CurrentState
            // 
            this.label_CurrentState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_CurrentState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_CurrentState.Location = new System.Drawing.Point(115, 66);
            this.label_CurrentState.Name = "label_CurrentState";
            this.label_CurrentState.Size = new System.Drawing.Size(317, 19);
            this.label_CurrentState.TabIndex = 3;
            this.label_CurrentState.Text = "Unknown";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Current state (ver.):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Actual version:";
            // 
            // label_Description
            // 
            this.label_Description.AutoSize = true;
            this.label_Description.Location = new System.Drawing.Point(115, 9);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(0, 13);
            this.label_Description.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(46, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Description:";
            // 
            // UpdateUsbMcuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 140);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_CurrentState);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label_Description);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_ActualVersion);
            this.Controls.Add(this.button_Update);
            this.Controls.Add(this.button_GetState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "UpdateUsbMcuForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update USB MCU firmware";
            this.Load += new System.EventHandler(this.UpdateUsbMcuForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_GetState;
        private System.Windows.Forms.Button button_Update;
        private System.Windows.Forms.Label label_ActualVersion;
        private System.Windows.Forms.Label label_CurrentState;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_Description;
        private System.Windows.Forms.Label label4;
    }
}

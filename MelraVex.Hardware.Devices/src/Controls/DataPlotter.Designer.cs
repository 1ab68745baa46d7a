namespace MelraVex.Hardware.Devices.Controls
{
    partial class DataPlotter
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_GraphPaper = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Begin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_EventsToTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_GraphPaper,
            this.toolStripMenuItem_Begin,
            this.toolStripMenuItem_EventsToTop,
            this.toolStripSeparator1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(239, 98);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripMenuItem_GraphPaper
            // 
            this.toolStripMenuItem_GraphPaper.Checked = true;
            this.toolStripMenuItem_GraphPaper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem_GraphPaper.Name = "toolStripMenuItem_GraphPaper";
            this.toolStripMenuItem_GraphPaper.Size = new System.Drawing.Size(238, 22);
            this.toolStripMenuItem_GraphPaper.Text = "Graph paper";
            // 
            // toolStripMenuItem_Begin
            // 
            this.toolStripMenuItem_Begin.Name = "toolStripMenuItem_Begin";
            this.toolStripMenuItem_Begin.Size = new System.Drawing.Size(238, 22);
            this.toolStripMenuItem_Begin.Text = "Go to the top";
            // 
            // toolStripMenuItem_EventsToTop
            // 
            this.toolStripMenuItem_EventsToTop.Name = "toolStripMenuItem_EventsToTop";
            this.toolStripMenuItem_EventsToTop.Size = new System.Drawing.Size(238, 22);
            this.toolStripMenuItem_EventsToTop.Text = "Move events to the upper edge";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(235, 6);
            // 
            // DataPlotter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(2, 0);
            this.Name = "DataPlotter";
            this.Size = new System.Drawing.Size(320, 240);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Begin;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_GraphPaper;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EventsToTop;
    }
}

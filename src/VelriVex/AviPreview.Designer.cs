namespace VelriVex
{
    partial class AviPreview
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
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.AVIstatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.FrameCounterLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ElapseTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ModeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.VideoPanel = new System.Windows.Forms.PictureBox();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.AVIstatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VideoPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.AVIstatusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.VideoPanel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(437, 338);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(437, 385);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Click += new System.EventHandler(this.toolStripContainer1_TopToolStripPanel_Click);
            // 
            // AVIstatusStrip
            // 
            this.AVIstatusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.AVIstatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.FrameCounterLabel,
            this.ElapseTimeLabel,
            this.ModeLabel});
            this.AVIstatusStrip.Location = new System.Drawing.Point(0, 0);
            this.AVIstatusStrip.Name = "AVIstatusStrip";
            this.AVIstatusStrip.Size = new System.Drawing.Size(437, 22);
            this.AVIstatusStrip.TabIndex = 0;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(45, 17);
            this.toolStripStatusLabel1.Text = "Frame";
            // 
            // FrameCounterLabel
            // 
            this.FrameCounterLabel.Name = "FrameCounterLabel";
            this.FrameCounterLabel.Size = new System.Drawing.Size(15, 17);
            this.FrameCounterLabel.Text = "0";
            // 
            // ElapseTimeLabel
            // 
            this.ElapseTimeLabel.Name = "ElapseTimeLabel";
            this.ElapseTimeLabel.Size = new System.Drawing.Size(77, 17);
            this.ElapseTimeLabel.Text = "Record time";
            // 
            // ModeLabel
            // 
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(48, 17);
            this.ModeLabel.Text = "Mode: ";
            // 
            // VideoPanel
            // 
            this.VideoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VideoPanel.Location = new System.Drawing.Point(0, 0);
            this.VideoPanel.Name = "VideoPanel";
            this.VideoPanel.Size = new System.Drawing.Size(437, 338);
            this.VideoPanel.TabIndex = 0;
            this.VideoPanel.TabStop = false;
            // 
            // AviPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "AviPreview";
            this.Size = new System.Drawing.Size(437, 385);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.AVIstatusStrip.ResumeLayout(false);
            this.AVIstatusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VideoPanel)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip AVIstatusStrip;
        private System.Windows.Forms.PictureBox VideoPanel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel FrameCounterLabel;
        private System.Windows.Forms.ToolStripStatusLabel ElapseTimeLabel;
        private System.Windows.Forms.ToolStripStatusLabel ModeLabel;
    }
}

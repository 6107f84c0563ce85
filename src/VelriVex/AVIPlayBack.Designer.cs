namespace VelriVex
{
    partial class AVIPlayBack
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
            _rePlay.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.AviPlayBackST = new System.Windows.Forms.StatusStrip();
            this.FrameStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TimeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.CBLoop = new System.Windows.Forms.CheckBox();
            this.TBFps = new System.Windows.Forms.TextBox();
            this.CBFps = new System.Windows.Forms.CheckBox();
            this.UDFrame = new System.Windows.Forms.NumericUpDown();
            this.PauseBtn = new System.Windows.Forms.Button();
            this.UsTB = new System.Windows.Forms.TextBox();
            this.MsTB = new System.Windows.Forms.TextBox();
            this.SecTB = new System.Windows.Forms.TextBox();
            this.MinTB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SetTimePosBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.VideoPanel = new System.Windows.Forms.PictureBox();
            this.VideoPanelCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aVIInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.AviPlayBackST.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UDFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoPanel)).BeginInit();
            this.VideoPanelCM.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.AviPlayBackST);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.CBLoop);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.TBFps);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.CBFps);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.UDFrame);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.PauseBtn);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.UsTB);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.MsTB);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.SecTB);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.MinTB);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label5);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label4);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label3);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label2);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.SetTimePosBtn);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.VideoPanel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(597, 424);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(597, 471);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // AviPlayBackST
            // 
            this.AviPlayBackST.Dock = System.Windows.Forms.DockStyle.None;
            this.AviPlayBackST.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FrameStatusLabel,
            this.TimeStatusLabel});
            this.AviPlayBackST.Location = new System.Drawing.Point(0, 0);
            this.AviPlayBackST.Name = "AviPlayBackST";
            this.AviPlayBackST.Size = new System.Drawing.Size(597, 22);
            this.AviPlayBackST.TabIndex = 0;
            // 
            // FrameStatusLabel
            // 
            this.FrameStatusLabel.Name = "FrameStatusLabel";
            this.FrameStatusLabel.Size = new System.Drawing.Size(38, 17);
            this.FrameStatusLabel.Text = "frame";
            // 
            // TimeStatusLabel
            // 
            this.TimeStatusLabel.Name = "TimeStatusLabel";
            this.TimeStatusLabel.Size = new System.Drawing.Size(41, 17);
            this.TimeStatusLabel.Text = "Timed";
            // 
            // CBLoop
            // 
            this.CBLoop.AutoSize = true;
            this.CBLoop.Enabled = false;
            this.CBLoop.Location = new System.Drawing.Point(326, 9);
            this.CBLoop.Name = "CBLoop";
            this.CBLoop.Size = new System.Drawing.Size(50, 17);
            this.CBLoop.TabIndex = 17;
            this.CBLoop.Text = "Loop";
            this.toolTip1.SetToolTip(this.CBLoop, "Loop video stream");
            this.CBLoop.UseMnemonic = false;
            this.CBLoop.UseVisualStyleBackColor = true;
            // 
            // TBFps
            // 
            this.TBFps.Enabled = false;
            this.TBFps.Location = new System.Drawing.Point(248, 7);
            this.TBFps.Name = "TBFps";
            this.TBFps.Size = new System.Drawing.Size(60, 20);
            this.TBFps.TabIndex = 16;
            this.TBFps.Text = "2.5";
            this.toolTip1.SetToolTip(this.TBFps, "Play speed in FPS");
            this.TBFps.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TBFps_KeyUp);
            // 
            // CBFps
            // 
            this.CBFps.AutoSize = true;
            this.CBFps.Location = new System.Drawing.Point(177, 9);
            this.CBFps.Name = "CBFps";
            this.CBFps.Size = new System.Drawing.Size(46, 17);
            this.CBFps.TabIndex = 15;
            this.CBFps.Text = "FPS";
            this.toolTip1.SetToolTip(this.CBFps, "Select play back frame rate");
            this.CBFps.UseVisualStyleBackColor = true;
            this.CBFps.CheckedChanged += new System.EventHandler(this.CBFps_CheckedChanged);
            // 
            // UDFrame
            // 
            this.UDFrame.Location = new System.Drawing.Point(54, 8);
            this.UDFrame.Name = "UDFrame";
            this.UDFrame.Size = new System.Drawing.Size(114, 20);
            this.UDFrame.TabIndex = 14;
            this.toolTip1.SetToolTip(this.UDFrame, "Current frame position in the AVI");
            this.UDFrame.ValueChanged += new System.EventHandler(this.UDFrame_ValueChanged);
            // 
            // PauseBtn
            // 
            this.PauseBtn.Location = new System.Drawing.Point(394, 31);
            this.PauseBtn.Name = "PauseBtn";
            this.PauseBtn.Size = new System.Drawing.Size(75, 23);
            this.PauseBtn.TabIndex = 13;
            this.PauseBtn.Text = "Pause";
            this.PauseBtn.UseVisualStyleBackColor = true;
            this.PauseBtn.Click += new System.EventHandler(this.PauseBtn_Click);
            // 
            // UsTB
            // 
            this.UsTB.Location = new System.Drawing.Point(269, 33);
            this.UsTB.Name = "UsTB";
            this.UsTB.Size = new System.Drawing.Size(39, 20);
            this.UsTB.TabIndex = 12;
            this.UsTB.Text = "0";
            // 
            // MsTB
            // 
            this.MsTB.Location = new System.Drawing.Point(200, 33);
            this.MsTB.Name = "MsTB";
            this.MsTB.Size = new System.Drawing.Size(39, 20);
            this.MsTB.TabIndex = 11;
            this.MsTB.Text = "0";
            // 
            // SecTB
            // 
            this.SecTB.Location = new System.Drawing.Point(129, 33);
            this.SecTB.Name = "SecTB";
            this.SecTB.Size = new System.Drawing.Size(39, 20);
            this.SecTB.TabIndex = 10;
            this.SecTB.Text = "0";
            // 
            // MinTB
            // 
            this.MinTB.Location = new System.Drawing.Point(54, 33);
            this.MinTB.Name = "MinTB";
            this.MinTB.Size = new System.Drawing.Size(39, 20);
            this.MinTB.TabIndex = 9;
            this.MinTB.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "min";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(99, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "sec";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(174, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "ms";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(245, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "us";
            // 
            // SetTimePosBtn
            // 
            this.SetTimePosBtn.Location = new System.Drawing.Point(326, 31);
            this.SetTimePosBtn.Name = "SetTimePosBtn";
            this.SetTimePosBtn.Size = new System.Drawing.Size(62, 23);
            this.SetTimePosBtn.TabIndex = 4;
            this.SetTimePosBtn.Text = "Set";
            this.SetTimePosBtn.UseVisualStyleBackColor = true;
            this.SetTimePosBtn.Click += new System.EventHandler(this.SetTimePosBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Frame";
            // 
            // VideoPanel
            // 
            this.VideoPanel.ContextMenuStrip = this.VideoPanelCM;
            this.VideoPanel.Location = new System.Drawing.Point(3, 60);
            this.VideoPanel.Name = "VideoPanel";
            this.VideoPanel.Size = new System.Drawing.Size(591, 361);
            this.VideoPanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.VideoPanel.TabIndex = 0;
            this.VideoPanel.TabStop = false;
            // 
            // VideoPanelCM
            // 
            this.VideoPanelCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aVIInfoToolStripMenuItem});
            this.VideoPanelCM.Name = "VideoPanelCM";
            this.VideoPanelCM.Size = new System.Drawing.Size(117, 26);
            // 
            // aVIInfoToolStripMenuItem
            // 
            this.aVIInfoToolStripMenuItem.Name = "aVIInfoToolStripMenuItem";
            this.aVIInfoToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aVIInfoToolStripMenuItem.Text = "AVI Info";
            this.aVIInfoToolStripMenuItem.Click += new System.EventHandler(this.aVIInfoToolStripMenuItem_Click);
            // 
            // AVIPlayBack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "AVIPlayBack";
            this.Size = new System.Drawing.Size(597, 471);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.AviPlayBackST.ResumeLayout(false);
            this.AviPlayBackST.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UDFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoPanel)).EndInit();
            this.VideoPanelCM.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip AviPlayBackST;
        private System.Windows.Forms.PictureBox VideoPanel;
        private System.Windows.Forms.ContextMenuStrip VideoPanelCM;
        private System.Windows.Forms.ToolStripMenuItem aVIInfoToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SetTimePosBtn;
        private System.Windows.Forms.TextBox UsTB;
        private System.Windows.Forms.TextBox MsTB;
        private System.Windows.Forms.TextBox SecTB;
        private System.Windows.Forms.TextBox MinTB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button PauseBtn;
        private System.Windows.Forms.ToolStripStatusLabel FrameStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel TimeStatusLabel;
        private System.Windows.Forms.NumericUpDown UDFrame;
        private System.Windows.Forms.CheckBox CBFps;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox TBFps;
        private System.Windows.Forms.CheckBox CBLoop;
    }
}

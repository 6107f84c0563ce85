namespace HelpAbout
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.LogoPB = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.AboutOkBtn = new System.Windows.Forms.Button();
            this.AboutSaveBtn = new System.Windows.Forms.Button();
            this.saveInfoDiag = new System.Windows.Forms.SaveFileDialog();
            this.textBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPB)).BeginInit();
            this.SuspendLayout();
            // 
            // LogoPB
            // 
            this.LogoPB.Image = ((System.Drawing.Image)(resources.GetObject("LogoPB.Image")));
            this.LogoPB.InitialImage = null;
            this.LogoPB.Location = new System.Drawing.Point(12, 12);
            this.LogoPB.Name = "LogoPB";
            this.LogoPB.Size = new System.Drawing.Size(48, 36);
            this.LogoPB.TabIndex = 0;
            this.LogoPB.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(66, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(204, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Copyright (C) 2010  Northwind Imaging Ltd";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "AVI Acquisitionner Version 1.0";
            // 
            // AboutOkBtn
            // 
            this.AboutOkBtn.Location = new System.Drawing.Point(149, 211);
            this.AboutOkBtn.Name = "AboutOkBtn";
            this.AboutOkBtn.Size = new System.Drawing.Size(75, 23);
            this.AboutOkBtn.TabIndex = 17;
            this.AboutOkBtn.Text = "OK";
            this.AboutOkBtn.UseVisualStyleBackColor = true;
            this.AboutOkBtn.Click += new System.EventHandler(this.AboutOkBtn_Click);
            // 
            // AboutSaveBtn
            // 
            this.AboutSaveBtn.Location = new System.Drawing.Point(230, 211);
            this.AboutSaveBtn.Name = "AboutSaveBtn";
            this.AboutSaveBtn.Size = new System.Drawing.Size(75, 23);
            this.AboutSaveBtn.TabIndex = 18;
            this.AboutSaveBtn.Text = "Save";
            this.AboutSaveBtn.UseVisualStyleBackColor = true;
            this.AboutSaveBtn.Click += new System.EventHandler(this.AboutSaveBtn_Click);
            // 
            // saveInfoDiag
            // 
            this.saveInfoDiag.FileName = "Blank Versions.txt";
            this.saveInfoDiag.InitialDirectory = "My Documents";
            this.saveInfoDiag.SupportMultiDottedExtensions = true;
            this.saveInfoDiag.Title = "Save Information";
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.SystemColors.Control;
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Location = new System.Drawing.Point(14, 53);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(300, 152);
            this.textBox.TabIndex = 19;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.AboutOkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 294);
            this.ControlBox = false;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.AboutSaveBtn);
            this.Controls.Add(this.AboutOkBtn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LogoPB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Text = "About AVI Acquisitionner";
            this.Load += new System.EventHandler(this.About_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPB)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox LogoPB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button AboutOkBtn;
        private System.Windows.Forms.Button AboutSaveBtn;
        private System.Windows.Forms.SaveFileDialog saveInfoDiag;
        private System.Windows.Forms.TextBox textBox;
    }
}

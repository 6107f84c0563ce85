namespace AVIacquisition
{
    partial class AviInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AviInfo));
            this.AVITB = new System.Windows.Forms.TextBox();
            this.QuitBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AVITB
            // 
            this.AVITB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            this.AVITB.Location = new System.Drawing.Point(12, 12);
            this.AVITB.Multiline = true;
            this.AVITB.Name = "AVITB";
            this.AVITB.ReadOnly = true;
            this.AVITB.Size = new System.Drawing.Size(307, 119);
            this.AVITB.TabIndex = 0;
            // 
            // QuitBtn
            // 
            this.QuitBtn.Location = new System.Drawing.Point(124, 150);
            this.QuitBtn.Name = "QuitBtn";
            this.QuitBtn.Size = new System.Drawing.Size(75, 23);
            this.QuitBtn.TabIndex = 1;
            this.QuitBtn.Text = "OK";
            this.QuitBtn.UseVisualStyleBackColor = true;
            this.QuitBtn.Click += new System.EventHandler(this.QuitBtn_Click);
            // 
            // AviInfo
            // 
            this.AcceptButton = this.QuitBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 201);
            this.ControlBox = false;
            this.Controls.Add(this.QuitBtn);
            this.Controls.Add(this.AVITB);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AviInfo";
            this.Text = "AVI Information";
            this.Load += new System.EventHandler(this.AviInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox AVITB;
        private System.Windows.Forms.Button QuitBtn;
    }
}

namespace welsaRio.DataSynchronizer.gui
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
            this.productLabel = new System.Windows.Forms.Label();
            this.clientVersionLabel = new System.Windows.Forms.Label();
            this.serverUrlLabel = new System.Windows.Forms.Label();
            this.serverVersionLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.AutoSize = true;
            this.productLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.productLabel.Location = new System.Drawing.Point(12, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(170, 16);
            this.productLabel.TabIndex = 0;
            this.productLabel.Text = "welsaRio Auto Uploader";
            // 
            // clientVersionLabel
            // 
            this.clientVersionLabel.AutoSize = true;
            this.clientVersionLabel.Location = new System.Drawing.Point(12, 40);
            this.clientVersionLabel.Name = "clientVersionLabel";
            this.clientVersionLabel.Size = new System.Drawing.Size(75, 13);
            this.clientVersionLabel.TabIndex = 1;
            this.clientVersionLabel.Text = "Client version:";
            // 
            // serverUrlLabel
            // 
            this.serverUrlLabel.AutoEllipsis = true;
            this.serverUrlLabel.Location = new System.Drawing.Point(12, 62);
            this.serverUrlLabel.Name = "serverUrlLabel";
            this.serverUrlLabel.Size = new System.Drawing.Size(330, 13);
            this.serverUrlLabel.TabIndex = 2;
            this.serverUrlLabel.Text = "Server:";
            // 
            // serverVersionLabel
            // 
            this.serverVersionLabel.AutoSize = true;
            this.serverVersionLabel.Location = new System.Drawing.Point(12, 84);
            this.serverVersionLabel.Name = "serverVersionLabel";
            this.serverVersionLabel.Size = new System.Drawing.Size(80, 13);
            this.serverVersionLabel.TabIndex = 3;
            this.serverVersionLabel.Text = "Server version:";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(276, 110);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(66, 25);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(354, 147);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.serverVersionLabel);
            this.Controls.Add(this.serverUrlLabel);
            this.Controls.Add(this.clientVersionLabel);
            this.Controls.Add(this.productLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About welsaRio Auto Uploader";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label productLabel;
        private System.Windows.Forms.Label clientVersionLabel;
        private System.Windows.Forms.Label serverUrlLabel;
        private System.Windows.Forms.Label serverVersionLabel;
        private System.Windows.Forms.Button okButton;
    }
}

namespace welsaRio.DataSynchronizer.gui
{
    partial class MainForm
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.immediateTabPage = new System.Windows.Forms.TabPage();
            this.directUploadList = new DirectUploadList();
            this.scheduledTabPage = new System.Windows.Forms.TabPage();
            this.scheduledUploadList = new ScheduledUploadList();
            this.tabControl.SuspendLayout();
            this.immediateTabPage.SuspendLayout();
            this.scheduledTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.immediateTabPage);
            this.tabControl.Controls.Add(this.scheduledTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1068, 341);
            this.tabControl.TabIndex = 0;
            // 
            // immediateTabPage
            // 
            this.immediateTabPage.Controls.Add(this.directUploadList);
            this.immediateTabPage.Location = new System.Drawing.Point(4, 22);
            this.immediateTabPage.Name = "immediateTabPage";
            this.immediateTabPage.Size = new System.Drawing.Size(1060, 315);
            this.immediateTabPage.TabIndex = 0;
            this.immediateTabPage.Text = "Immediate Uploads";
            this.immediateTabPage.UseVisualStyleBackColor = true;
            // 
            // directUploadList
            // 
            this.directUploadList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directUploadList.Location = new System.Drawing.Point(0, 0);
            this.directUploadList.Name = "directUploadList";
            this.directUploadList.Size = new System.Drawing.Size(1060, 315);
            this.directUploadList.TabIndex = 0;
            // 
            // scheduledTabPage
            // 
            this.scheduledTabPage.Controls.Add(this.scheduledUploadList);
            this.scheduledTabPage.Location = new System.Drawing.Point(4, 22);
            this.scheduledTabPage.Name = "scheduledTabPage";
            this.scheduledTabPage.Size = new System.Drawing.Size(1060, 315);
            this.scheduledTabPage.TabIndex = 1;
            this.scheduledTabPage.Text = "Scheduled Uploads";
            this.scheduledTabPage.UseVisualStyleBackColor = true;
            // 
            // scheduledUploadList
            // 
            this.scheduledUploadList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduledUploadList.Location = new System.Drawing.Point(0, 0);
            this.scheduledUploadList.Name = "scheduledUploadList";
            this.scheduledUploadList.Size = new System.Drawing.Size(1060, 315);
            this.scheduledUploadList.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1068, 341);
            this.Controls.Add(this.tabControl);
            this.MinimumSize = new System.Drawing.Size(1084, 380);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "welsaRio Auto Uploader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.immediateTabPage.ResumeLayout(false);
            this.scheduledTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage immediateTabPage;
        private DirectUploadList directUploadList;
        private System.Windows.Forms.TabPage scheduledTabPage;
        private ScheduledUploadList scheduledUploadList;
    }
}

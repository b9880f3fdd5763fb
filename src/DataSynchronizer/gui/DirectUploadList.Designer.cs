namespace welsaRio.DataSynchronizer.gui
{
    partial class DirectUploadList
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
            this.settingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.uploadToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.uploadNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.uploadListView = new UploadListView();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.settingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settingsToolStripButton.Image = welsaRio.Properties.Resources.Cog;
            this.settingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.settingsToolStripButton.Text = "Settings...";
            this.settingsToolStripButton.ToolTipText = "Settings";
            this.settingsToolStripButton.Click += new System.EventHandler(this.settingsButton_Clicked);
            // 
            // uploadToolStripButton
            // 
            this.uploadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.uploadToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadNewMenuItem,
            this.uploadSelectedMenuItem});
            this.uploadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uploadToolStripButton.Name = "uploadToolStripButton";
            this.uploadToolStripButton.Size = new System.Drawing.Size(58, 22);
            this.uploadToolStripButton.Text = "Upload";
            this.uploadToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.uploadToolStripButton.DropDownOpening += new System.EventHandler(this.uploadToolStripButton_DropDownOpening);
            this.uploadToolStripButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.selectedUploadToolStripButton_DropDownItemClicked);
            this.uploadToolStripButton.Click += new System.EventHandler(this.uploadToolStripButton_Click);
            // 
            // uploadNewMenuItem
            // 
            this.uploadNewMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.uploadNewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelFileToolStripMenuItem,
            this.textFileToolStripMenuItem});
            this.uploadNewMenuItem.Name = "uploadNewMenuItem";
            this.uploadNewMenuItem.Size = new System.Drawing.Size(180, 22);
            this.uploadNewMenuItem.Text = "New";
            this.uploadNewMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // excelFileToolStripMenuItem
            // 
            this.excelFileToolStripMenuItem.Name = "excelFileToolStripMenuItem";
            this.excelFileToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.excelFileToolStripMenuItem.Text = "Excel File...";
            this.excelFileToolStripMenuItem.Click += new System.EventHandler(this.excelFileToolStripMenuItem_Click);
            // 
            // textFileToolStripMenuItem
            // 
            this.textFileToolStripMenuItem.Name = "textFileToolStripMenuItem";
            this.textFileToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.textFileToolStripMenuItem.Text = "Text File...";
            this.textFileToolStripMenuItem.Click += new System.EventHandler(this.textFileToolStripMenuItem_Click);
            // 
            // uploadSelectedMenuItem
            // 
            this.uploadSelectedMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.uploadSelectedMenuItem.Name = "uploadSelectedMenuItem";
            this.uploadSelectedMenuItem.Size = new System.Drawing.Size(180, 22);
            this.uploadSelectedMenuItem.Text = "Selected";
            this.uploadSelectedMenuItem.ToolTipText = "Upload selected file.";
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripButton,
            this.uploadToolStripButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1052, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip";
            // 
            // uploadListView
            // 
            this.uploadListView.ContextMenuItemsCreator = null;
            this.uploadListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uploadListView.Location = new System.Drawing.Point(0, 25);
            this.uploadListView.Name = "uploadListView";
            this.uploadListView.SelectedIndex = -1;
            this.uploadListView.Size = new System.Drawing.Size(1052, 276);
            this.uploadListView.TabIndex = 2;
            this.uploadListView.Uploads = null;
            this.uploadListView.Load += new System.EventHandler(this.uploadListView_Load);
            // 
            // DirectUploadList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uploadListView);
            this.Controls.Add(this.toolStrip);
            this.Name = "DirectUploadList";
            this.Size = new System.Drawing.Size(1052, 301);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private UploadListView uploadListView;
        private System.Windows.Forms.ToolStripButton settingsToolStripButton;
        private System.Windows.Forms.ToolStripDropDownButton uploadToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem uploadNewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadSelectedMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
    }
}

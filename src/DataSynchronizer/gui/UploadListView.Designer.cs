namespace welsaRio.DataSynchronizer.gui
{
    partial class UploadListView
    {
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader name;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem uploadMenuItem;
		private System.Windows.Forms.ColumnHeader uploadTime;
		private System.Windows.Forms.ColumnHeader uploadResults;
		private System.Windows.Forms.ColumnHeader fileType;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.name = new System.Windows.Forms.ColumnHeader();
			this.uploadTime = new System.Windows.Forms.ColumnHeader();
			this.uploadResults = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.uploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileType = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.name,
				this.fileType,
				this.uploadTime,
				this.uploadResults});
			this.listView1.ContextMenuStrip = this.contextMenuStrip1;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.ShowItemToolTips = true;
			this.listView1.Size = new System.Drawing.Size(1300, 232);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// name
			// 
			this.name.Text = "File";
			this.name.Width = 300;
			// 
			// fileType
			// 
			this.fileType.DisplayIndex = 1;
			this.fileType.Text = "File Type";
			this.fileType.Width = 120;
			// 
			// uploadTime
			// 
			this.uploadTime.DisplayIndex = 2;
			this.uploadTime.Text = "Last Upload Time";
			this.uploadTime.Width = 200;
			// 
			// uploadResults
			// 
			this.uploadResults.DisplayIndex = 3;
			this.uploadResults.Text = "Last Upload Results";
			this.uploadResults.Width = 531;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			this.contextMenuStrip1.Size = new System.Drawing.Size(36, 4);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			// 
			// uploadMenuItem
			// 
			this.uploadMenuItem.Name = "uploadMenuItem";
			this.uploadMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// UploadListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView1);
			this.Name = "UploadListView";
			this.Size = new System.Drawing.Size(1300, 232);
			this.ResumeLayout(false);
		}
    }
}

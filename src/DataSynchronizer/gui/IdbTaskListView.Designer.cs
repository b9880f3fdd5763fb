namespace welsaRio.DataSynchronizer.gui
{
	partial class IdbTaskListView
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader name;
		private System.Windows.Forms.ColumnHeader file;
		private System.Windows.Forms.ColumnHeader fileType;
		private System.Windows.Forms.ColumnHeader status;
		private System.Windows.Forms.ColumnHeader schedule;
		private System.Windows.Forms.ColumnHeader lastRunTime;
		private System.Windows.Forms.ColumnHeader lastRunResult;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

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
			this.file = new System.Windows.Forms.ColumnHeader();
			this.fileType = new System.Windows.Forms.ColumnHeader();
			this.status = new System.Windows.Forms.ColumnHeader();
			this.schedule = new System.Windows.Forms.ColumnHeader();
			this.lastRunTime = new System.Windows.Forms.ColumnHeader();
			this.lastRunResult = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.name,
				this.file,
				this.fileType,
				this.status,
				this.schedule,
				this.lastRunTime,
				this.lastRunResult});
			this.listView1.ContextMenuStrip = this.contextMenuStrip1;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.ShowItemToolTips = true;
			this.listView1.Size = new System.Drawing.Size(1052, 276);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// name
			// 
			this.name.Text = "Name";
			this.name.Width = 150;
			// 
			// file
			// 
			this.file.Text = "File";
			this.file.Width = 150;
			// 
			// fileType
			// 
			this.fileType.Text = "Type";
			this.fileType.Width = 100;
			// 
			// status
			// 
			this.status.Text = "Status";
			this.status.Width = 70;
			// 
			// schedule
			// 
			this.schedule.Text = "Schedule";
			this.schedule.Width = 200;
			// 
			// lastRunTime
			// 
			this.lastRunTime.Text = "Last Run Time";
			this.lastRunTime.Width = 140;
			// 
			// lastRunResult
			// 
			this.lastRunResult.Text = "Last Run Result";
			this.lastRunResult.Width = 240;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			this.contextMenuStrip1.Size = new System.Drawing.Size(36, 4);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			// 
			// IdbTaskListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView1);
			this.Name = "IdbTaskListView";
			this.Size = new System.Drawing.Size(1052, 276);
			this.ResumeLayout(false);
		}
	}
}

namespace welsaRio.DataSynchronizer.gui
{
    partial class FixedPositionPanel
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
            this.label1 = new System.Windows.Forms.Label();
            this.columnGridView = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.start = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.end = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deleteButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.columnGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Define Columns:";
            // 
            // columnGridView
            // 
            this.columnGridView.AllowUserToResizeRows = false;
            this.columnGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.columnGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.dataType,
            this.start,
            this.end});
            this.columnGridView.Location = new System.Drawing.Point(9, 35);
            this.columnGridView.MaximumSize = new System.Drawing.Size(411, 150);
            this.columnGridView.MinimumSize = new System.Drawing.Size(411, 150);
            this.columnGridView.Name = "columnGridView";
            this.columnGridView.RowHeadersWidth = 30;
            this.columnGridView.Size = new System.Drawing.Size(411, 150);
            this.columnGridView.TabIndex = 1;
            this.columnGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.columnGridView_CellValidating);
            this.columnGridView.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.columnGridView_DefaultValuesNeeded);
            this.columnGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.columnGridView_EditingControlShowing);
            // 
            // columnName
            // 
            this.columnName.HeaderText = "columnName";
            this.columnName.Name = "columnName";
            this.columnName.Width = 200;
            // 
            // dataType
            // 
            this.dataType.HeaderText = "Data Type";
            this.dataType.Items.AddRange(new object[] {
            "String",
            "Number",
            "Datetime"});
            this.dataType.Name = "dataType";
            this.dataType.Width = 85;
            // 
            // start
            // 
            this.start.HeaderText = "Start";
            this.start.Name = "start";
            this.start.Width = 40;
            // 
            // end
            // 
            this.end.HeaderText = "End";
            this.end.Name = "end";
            this.end.Width = 40;
            // 
            // deleteButton
            // 
            this.deleteButton.CausesValidation = false;
            this.deleteButton.Image = welsaRio.Properties.Resources.trash;
            this.deleteButton.Location = new System.Drawing.Point(401, 7);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(22, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // FixedPositionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.columnGridView);
            this.Controls.Add(this.label1);
            this.Name = "FixedPositionPanel";
            this.Size = new System.Drawing.Size(423, 200);
            ((System.ComponentModel.ISupportInitialize)(this.columnGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView columnGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn start;
        private System.Windows.Forms.DataGridViewTextBoxColumn end;
        private System.Windows.Forms.Button deleteButton;
    }
}

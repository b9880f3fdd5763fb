namespace welsaRio.DataSynchronizer.gui
{
    partial class DelimitedPanel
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
            this.delimiterLabel = new System.Windows.Forms.Label();
            this.delimiterInput = new System.Windows.Forms.TextBox();
            this.textQualifierLabel = new System.Windows.Forms.Label();
            this.textQualifierInput = new System.Windows.Forms.TextBox();
            this.firstRowCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // delimiterLabel
            // 
            this.delimiterLabel.AutoSize = true;
            this.delimiterLabel.Location = new System.Drawing.Point(6, 14);
            this.delimiterLabel.Name = "delimiterLabel";
            this.delimiterLabel.Size = new System.Drawing.Size(50, 13);
            this.delimiterLabel.TabIndex = 0;
            this.delimiterLabel.Text = "Delimiter:";
            // 
            // delimiterInput
            // 
            this.delimiterInput.Location = new System.Drawing.Point(100, 11);
            this.delimiterInput.Name = "delimiterInput";
            this.delimiterInput.Size = new System.Drawing.Size(60, 20);
            this.delimiterInput.TabIndex = 1;
            // 
            // textQualifierLabel
            // 
            this.textQualifierLabel.AutoSize = true;
            this.textQualifierLabel.Location = new System.Drawing.Point(6, 44);
            this.textQualifierLabel.Name = "textQualifierLabel";
            this.textQualifierLabel.Size = new System.Drawing.Size(72, 13);
            this.textQualifierLabel.TabIndex = 2;
            this.textQualifierLabel.Text = "Text qualifier:";
            // 
            // textQualifierInput
            // 
            this.textQualifierInput.Location = new System.Drawing.Point(100, 41);
            this.textQualifierInput.Name = "textQualifierInput";
            this.textQualifierInput.Size = new System.Drawing.Size(60, 20);
            this.textQualifierInput.TabIndex = 3;
            // 
            // firstRowCheckBox
            // 
            this.firstRowCheckBox.AutoSize = true;
            this.firstRowCheckBox.Location = new System.Drawing.Point(9, 74);
            this.firstRowCheckBox.Name = "firstRowCheckBox";
            this.firstRowCheckBox.Size = new System.Drawing.Size(186, 17);
            this.firstRowCheckBox.TabIndex = 4;
            this.firstRowCheckBox.Text = "First row contains column names";
            this.firstRowCheckBox.UseVisualStyleBackColor = true;
            // 
            // DelimitedPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.firstRowCheckBox);
            this.Controls.Add(this.textQualifierInput);
            this.Controls.Add(this.textQualifierLabel);
            this.Controls.Add(this.delimiterInput);
            this.Controls.Add(this.delimiterLabel);
            this.Name = "DelimitedPanel";
            this.Size = new System.Drawing.Size(438, 128);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label delimiterLabel;
        private System.Windows.Forms.TextBox delimiterInput;
        private System.Windows.Forms.Label textQualifierLabel;
        private System.Windows.Forms.TextBox textQualifierInput;
        private System.Windows.Forms.CheckBox firstRowCheckBox;
    }
}

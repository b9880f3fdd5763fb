namespace welsaRio.DataSynchronizer.gui
{
    partial class RegExPanel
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
            this.regExLabel = new System.Windows.Forms.Label();
            this.regExInput = new System.Windows.Forms.TextBox();
            this.ignoreCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.sampleLabel = new System.Windows.Forms.Label();
            this.sampleInput = new System.Windows.Forms.TextBox();
            this.testButton = new System.Windows.Forms.Button();
            this.testResults = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // regExLabel
            // 
            this.regExLabel.AutoSize = true;
            this.regExLabel.Location = new System.Drawing.Point(6, 10);
            this.regExLabel.Name = "regExLabel";
            this.regExLabel.Size = new System.Drawing.Size(99, 13);
            this.regExLabel.TabIndex = 0;
            this.regExLabel.Text = "Regular expression:";
            // 
            // regExInput
            // 
            this.regExInput.Location = new System.Drawing.Point(110, 7);
            this.regExInput.Name = "regExInput";
            this.regExInput.Size = new System.Drawing.Size(220, 20);
            this.regExInput.TabIndex = 1;
            // 
            // ignoreCaseCheckBox
            // 
            this.ignoreCaseCheckBox.AutoSize = true;
            this.ignoreCaseCheckBox.Location = new System.Drawing.Point(340, 9);
            this.ignoreCaseCheckBox.Name = "ignoreCaseCheckBox";
            this.ignoreCaseCheckBox.Size = new System.Drawing.Size(83, 17);
            this.ignoreCaseCheckBox.TabIndex = 2;
            this.ignoreCaseCheckBox.Text = "Ignore case";
            this.ignoreCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // sampleLabel
            // 
            this.sampleLabel.AutoSize = true;
            this.sampleLabel.Location = new System.Drawing.Point(6, 38);
            this.sampleLabel.Name = "sampleLabel";
            this.sampleLabel.Size = new System.Drawing.Size(67, 13);
            this.sampleLabel.TabIndex = 3;
            this.sampleLabel.Text = "Sample line:";
            // 
            // sampleInput
            // 
            this.sampleInput.Location = new System.Drawing.Point(110, 35);
            this.sampleInput.Name = "sampleInput";
            this.sampleInput.Size = new System.Drawing.Size(220, 20);
            this.sampleInput.TabIndex = 4;
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(340, 33);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(75, 23);
            this.testButton.TabIndex = 5;
            this.testButton.Text = "Test";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // testResults
            // 
            this.testResults.Location = new System.Drawing.Point(9, 63);
            this.testResults.Multiline = true;
            this.testResults.Name = "testResults";
            this.testResults.ReadOnly = true;
            this.testResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.testResults.Size = new System.Drawing.Size(414, 55);
            this.testResults.TabIndex = 6;
            // 
            // RegExPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.testResults);
            this.Controls.Add(this.testButton);
            this.Controls.Add(this.sampleInput);
            this.Controls.Add(this.sampleLabel);
            this.Controls.Add(this.ignoreCaseCheckBox);
            this.Controls.Add(this.regExInput);
            this.Controls.Add(this.regExLabel);
            this.Name = "RegExPanel";
            this.Size = new System.Drawing.Size(438, 128);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label regExLabel;
        private System.Windows.Forms.TextBox regExInput;
        private System.Windows.Forms.CheckBox ignoreCaseCheckBox;
        private System.Windows.Forms.Label sampleLabel;
        private System.Windows.Forms.TextBox sampleInput;
        private System.Windows.Forms.Button testButton;
        private System.Windows.Forms.TextBox testResults;
    }
}

using welsaRio.DataSynchronizer.gui;

namespace welsaRio.DataSynchronizer {

    partial class TextConfigForm {

        private System.Windows.Forms.ComboBox splitTypeComboBox;
        private System.Windows.Forms.Label label1;
        private DelimitedPanel delimitedPanel;
        private FixedPositionPanel fixedPositionPanel;
        private RegExPanel regExPanel;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.LinkLabel columnLinkLabel;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.splitTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.columnLinkLabel = new System.Windows.Forms.LinkLabel();
            this.delimitedPanel = new DelimitedPanel();
            this.fixedPositionPanel = new FixedPositionPanel();
            this.regExPanel = new RegExPanel();
            this.SuspendLayout();
            // 
            // splitTypeComboBox
            // 
            this.splitTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.splitTypeComboBox.FormattingEnabled = true;
            this.splitTypeComboBox.Items.AddRange(new object[] {
                "Delimited",
                "Fixed Position",
                "Regular Expression"});
            this.splitTypeComboBox.Location = new System.Drawing.Point(12, 39);
            this.splitTypeComboBox.Name = "splitTypeComboBox";
            this.splitTypeComboBox.Size = new System.Drawing.Size(121, 21);
            this.splitTypeComboBox.TabIndex = 0;
            this.splitTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.splitTypeComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Configuration Type";
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(330, 288);
            this.saveButton.Name = "saveButton";
            this.saveButton.Padding = new System.Windows.Forms.Padding(2);
            this.saveButton.Size = new System.Drawing.Size(59, 25);
            this.saveButton.TabIndex = 8;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(394, 288);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Padding = new System.Windows.Forms.Padding(2);
            this.cancelButton.Size = new System.Drawing.Size(56, 25);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // columnLinkLabel
            // 
            this.columnLinkLabel.AutoSize = true;
            this.columnLinkLabel.Location = new System.Drawing.Point(12, 299);
            this.columnLinkLabel.Name = "columnLinkLabel";
            this.columnLinkLabel.Size = new System.Drawing.Size(89, 13);
            this.columnLinkLabel.TabIndex = 9;
            this.columnLinkLabel.TabStop = true;
            this.columnLinkLabel.Text = "Define columns...";
            this.columnLinkLabel.Click += new System.EventHandler(this.columnLinkLabel_Click);
            // 
            // delimitedPanel
            // 
            this.delimitedPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.delimitedPanel.Location = new System.Drawing.Point(12, 75);
            this.delimitedPanel.Name = "delimitedPanel";
            this.delimitedPanel.Size = new System.Drawing.Size(438, 128);
            this.delimitedPanel.TabIndex = 2;
            this.delimitedPanel.Visible = false;
            // 
            // fixedPositionPanel
            // 
            this.fixedPositionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fixedPositionPanel.Location = new System.Drawing.Point(12, 75);
            this.fixedPositionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.fixedPositionPanel.Name = "fixedPositionPanel";
            this.fixedPositionPanel.Size = new System.Drawing.Size(438, 200);
            this.fixedPositionPanel.TabIndex = 2;
            // 
            // regExPanel
            // 
            this.regExPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.regExPanel.Location = new System.Drawing.Point(12, 75);
            this.regExPanel.Margin = new System.Windows.Forms.Padding(0);
            this.regExPanel.Name = "regExPanel";
            this.regExPanel.Size = new System.Drawing.Size(438, 128);
            this.regExPanel.TabIndex = 2;
            this.regExPanel.Visible = false;
            // 
            // TextConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(463, 325);
            this.Controls.Add(this.columnLinkLabel);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.delimitedPanel);
            this.Controls.Add(this.fixedPositionPanel);
            this.Controls.Add(this.regExPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.splitTypeComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Text File Upload";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Shows a modal message with a "Don't display this dialog again" check box and remembers a ticked
 * box in the registry under the given name plus "Suppressed". After that, MaybeShow returns null
 * without showing anything. Otherwise it shows the dialog, records the suppression if the box is
 * ticked, disposes the form and returns its DialogResult.
 */
using System;
using System.Windows.Forms;

using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    public class SuppressibleMessageBox : Form
    {

        private System.Windows.Forms.Button yesBtn;
        private System.Windows.Forms.Button noBtn;
        private System.Windows.Forms.CheckBox suppressed;
        private System.Windows.Forms.Label message;
        private System.Windows.Forms.Button okBtn;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private, so instances come only from MaybeShow. Any button value other than YesNo,
        /// OKCancel included, gets the OK-only layout.
        /// </summary>
        private SuppressibleMessageBox(string text, string caption, MessageBoxButtons buttons)
        {
            InitializeComponent();
            this.message.Text = text;
            this.Text = caption;
            switch (buttons)
            {
                case MessageBoxButtons.YesNo:
                  {
                      this.yesBtn.Show();
                      this.noBtn.Show();
                      this.okBtn.Hide();
                      break;
                  }
                default:
                  {
                      this.yesBtn.Hide();
                      this.noBtn.Hide();
                      this.okBtn.Show();
                      break;
                  }
            }
        }

        private bool ShouldSuppress()
        {
            return this.suppressed.Checked;
        }

        private static bool IsSuppressed(String name)
        {
          // Only the presence of the value matters; its content is not read.
          return (String)RegUtil.GetRegistryValue(name + "Suppressed", true) != null;
        }

        public static object MaybeShow(string name, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK) { return MaybeShow(null, name, text, caption, buttons); }
        /// <summary>
        /// The return type is object so that a suppressed dialog gives null and a shown one gives a
        /// boxed DialogResult. Ticking the box with No also suppresses later showings, and the
        /// answer itself is not stored.
        /// </summary>
        public static object MaybeShow(IWin32Window owner, string name, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
          if (IsSuppressed(name)) { return null; }
          var dialog = new SuppressibleMessageBox(text, caption, buttons);
          var result = dialog.ShowDialog(owner);
          if (dialog.ShouldSuppress()) { RegUtil.SetRegistryValue(name + "Suppressed", "true", true); }
          dialog.Dispose();
          return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.yesBtn = new System.Windows.Forms.Button();
            this.noBtn = new System.Windows.Forms.Button();
            this.suppressed = new System.Windows.Forms.CheckBox();
            this.message = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.yesBtn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.yesBtn.DialogResult = DialogResult.Yes;
            this.yesBtn.Location = new System.Drawing.Point(358, 88);
            this.yesBtn.Name = "yesBtn";
            this.yesBtn.Size = new System.Drawing.Size(50, 23);
            this.yesBtn.TabIndex = 0;
            this.yesBtn.Text = "Yes";
            this.yesBtn.UseVisualStyleBackColor = true;
            this.noBtn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.noBtn.DialogResult = DialogResult.No;
            this.noBtn.Location = new System.Drawing.Point(426, 88);
            this.noBtn.Name = "noBtn";
            this.noBtn.Size = new System.Drawing.Size(47, 23);
            this.noBtn.TabIndex = 1;
            this.noBtn.Text = "No";
            this.noBtn.UseVisualStyleBackColor = true;
            this.suppressed.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.suppressed.AutoSize = true;
            this.suppressed.Location = new System.Drawing.Point(12, 92);
            this.suppressed.Name = "suppressed";
            this.suppressed.Size = new System.Drawing.Size(168, 17);
            this.suppressed.TabIndex = 2;
            this.suppressed.Text = "Don\'t display this dialog again.";
            this.suppressed.UseVisualStyleBackColor = true;
            this.message.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.message.Location = new System.Drawing.Point(12, 9);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(461, 67);
            this.message.TabIndex = 3;
            this.message.Text = "This is my stupid text";
            this.message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.okBtn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.okBtn.DialogResult = DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(423, 88);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(50, 23);
            this.okBtn.TabIndex = 4;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(490, 124);
            base.Controls.Add(this.message);
            base.Controls.Add(this.suppressed);
            base.Controls.Add(this.noBtn);
            base.Controls.Add(this.yesBtn);
            base.Controls.Add(this.okBtn);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SuppressibleMessageBox";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

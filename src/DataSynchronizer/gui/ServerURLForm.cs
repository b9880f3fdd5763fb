/*
 * Dialog that asks for the server URL. OK validates the text, warns if it does not use https,
 * checks the server through FileUploaderHelper.VerifyServerUrl, and only on success stores the URL
 * in the registry and closes. With KeyPreview on, Enter acts as OK and Escape closes the dialog.
 * Closing after the last attempt failed, or closing without saving when ExitOnClose is set, ends
 * the process with Environment.Exit(0).
 */
using welsaRio.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace welsaRio.DataSynchronizer.gui
{
    public class ServerURLForm : Form
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ServerURLForm));

        private Label serverURL;
        private TextBox serverUrlInput;
        private Label label1;
        private Button okButton;

        /// <summary>
        /// Set to true after a failed validation or a failed server check; OnFormClosing reads it
        /// to decide whether to end the process.
        /// </summary>
        private bool invalid = false;
        /// <summary>
        /// Set only after the URL is saved, so ServerURLForm_FormClosed can tell a save from a
        /// cancel.
        /// </summary>
        private bool closedOnSave = false;
        private bool exitOnClose = false;

        private System.ComponentModel.IContainer components = null;

        public ServerURLForm(String serverUrl = null)
        {
            InitializeComponent();

            Icon = welsaRio.Properties.Resources.Icon;

            if (serverUrl != null)
            {
                serverUrlInput.Text = serverUrl;
                // Places the caret at the start with no text selected.
                serverUrlInput.Select(0, 0);
            }
        }

        public bool ExitOnClose { get { return exitOnClose; } set { exitOnClose = value; } }

        private void okButton_Clicked(object sender, EventArgs e)
        {
            invalid = false;
            List<string> validationMsgs = this.validate();
            if (validationMsgs.Count > 0)
            {
                invalid = true;

                StringBuilder sb = new StringBuilder();
                foreach (string validationMsg in validationMsgs)
                {
                    sb.AppendLine(validationMsg);
                }
                MessageBox.Show(sb.ToString(), "Invalid URL");
                return;
            }

            invalid = false;
            // Scrubbing happens after validation; the https check, the server check and the
            // registry all use the scrubbed value.
            String serverUrl = MiscUtil.scrubServerUrl(serverUrlInput.Text);

            // A case-sensitive prefix check. Cancel returns and leaves the dialog open for
            // editing.
            if (!serverUrl.StartsWith("https://"))
            {
                DialogResult dr = MessageBox.Show("Your data will NOT be sent securely because you are not using the HTTPS protocol.", "Security Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }

            WindowsUtil.ShowHourGlassCursor();
            Dictionary<String, Object> results = uploader.FileUploaderHelper.VerifyServerUrl(serverUrl);
            int status = (int)results["status"];
            string message = (string)results["message"];
            WindowsUtil.ShowDefaultCursor();
            if (status == uploader.FileUploaderHelper.OK_STATUS)
            {
                // Written only after the server check returns OK_STATUS.
                RegUtil.SetRegistryValue(RegUtil.RV_URL, serverUrl, false);
                closedOnSave = true;
                this.Close();
            }
            else
            { 
                invalid = true;
                MessageBox.Show(message, "Invalid URL");
            }
        }

        private List<string> validate()
        {
            List<string> errs = new List<string>();

            string serverUrl = serverUrlInput.Text;

            // For empty input only this message is returned, and validateUrl is not called.
            if (serverUrl.Length == 0)
            {
                errs.Add("You must provide a server URL.");
                return errs;
            }

            // A null result means validateUrl found nothing wrong.
            string errorMessage = MiscUtil.validateUrl(serverUrl);
            if (errorMessage != null) {
                errs.Add("The server URL is invalid. " + errorMessage);
                return errs;
            }
            return errs;
        }

        private void ServerURLForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // KeyPreview lets the form see Enter even while the text box has focus.
                    okButton_Clicked(sender, e);
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// If the last OK attempt failed, closing ends the process at once with exit code 0. For
        /// example, pressing Enter on a bad URL and then Escape exits the program. Otherwise the
        /// close goes ahead and the flag is cleared.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.invalid)
            {
                Environment.Exit(0);
            }
            else
            {
                e.Cancel = false;
                base.OnFormClosing(e);
            }
            this.invalid = false;
        }

        /// <summary>
        /// With ExitOnClose set, closing without a successful save ends the process.
        /// </summary>
        private void ServerURLForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!closedOnSave && this.ExitOnClose)
            {
                Environment.Exit(0);
            }
        }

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
            this.serverURL = new System.Windows.Forms.Label();
            this.serverUrlInput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serverURL
            // 
            this.serverURL.AutoSize = true;
            this.serverURL.Location = new System.Drawing.Point(13, 73);
            this.serverURL.Name = "serverURL";
            this.serverURL.Size = new System.Drawing.Size(86, 17);
            this.serverURL.TabIndex = 4;
            this.serverURL.Text = "Server URL:";
            // 
            // serverUrlInput
            // 
            this.serverUrlInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.serverUrlInput.Location = new System.Drawing.Point(105, 73);
            this.serverUrlInput.Name = "serverUrlInput";
            this.serverUrlInput.Size = new System.Drawing.Size(265, 22);
            this.serverUrlInput.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(276, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Please enter the welsaRio server URL.";
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(295, 118);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Clicked);
            // 
            // ServerURLForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 153);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.serverUrlInput);
            this.Controls.Add(this.serverURL);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 198);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 198);
            this.Name = "ServerURLForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server URL";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ServerURLForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerURLForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

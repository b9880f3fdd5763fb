/*
 * Lets the user edit the server URL, username and password kept in the registry, and the number of
 * rows the Access Connectivity Engine reads to guess Excel column types. The constructor loads the
 * stored values, fills the row list and checks whether an ACE OLE DB provider is installed. A
 * one-second timer, started only by the download button, re-checks until a provider appears.
 * Saving validates the fields, warns about a new non-HTTPS URL, checks the credentials with the
 * server and only then writes the registry. The invalid flag carries a failed save into
 * OnFormClosing so the form stays open, and the paths that request no close clear the flag
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using welsaRio.Util;

using System.Threading;
using System.Diagnostics;

namespace welsaRio.DataSynchronizer.gui
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// Set when validation fails, the server rejects the credentials or the user cancels the
        /// HTTP warning. OnFormClosing reads it to cancel one close and then resets it.
        /// </summary>
        private bool invalid = false;

        /// <summary>
        /// URL loaded from the registry or last saved, compared with the text box to decide whether
        /// the HTTP warning and the About prompt apply; while it is null, any typed URL counts as
        /// changed.
        /// </summary>
        private String initialServerUrl = null;

        /// <summary>
        /// Polls the provider state after a download link is opened; it stops once a provider is
        /// found or the form closes.
        /// </summary>
        private System.Windows.Forms.Timer installTimer = new System.Windows.Forms.Timer();

        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox passwordInput;
        private System.Windows.Forms.Label passwordLbl;
        private System.Windows.Forms.TextBox usernameInput;
        private System.Windows.Forms.Label username;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox credentialsBox;
        private System.Windows.Forms.Label serverURL;
        private System.Windows.Forms.TextBox serverUrlInput;
        private System.Windows.Forms.Button aboutButton;
        private System.Windows.Forms.GroupBox providerBox;
        private System.Windows.Forms.Label noProvider;
        private System.Windows.Forms.Button installBtn;
        private System.Windows.Forms.Label typeDetermination;
        private System.Windows.Forms.ComboBox typeGuessRows;
        private System.Windows.Forms.FlowLayoutPanel noProviderPanel;
        private System.Windows.Forms.FlowLayoutPanel typeGuessPanel;
        private System.Windows.Forms.Label providerLabel;
        private System.ComponentModel.IContainer components = null;
        public SettingsForm()
        {
            InitializeComponent();
            Icon = welsaRio.Properties.Resources.Icon;

            String serverURL = (String)RegUtil.GetRegistryValue(RegUtil.RV_URL, false);
            if (serverURL != null)
            {
                serverUrlInput.Text = serverURL;
                initialServerUrl = serverURL;
                // Puts the caret at the start with no text selected.
                serverUrlInput.Select(0, 0);
            }

            String username = (String)RegUtil.GetRegistryValue(RegUtil.RV_USERNAME, false);
            if (username != null)
            {
                usernameInput.Text = username;
            }

            byte[] encryptedPassword = (byte[])RegUtil.GetRegistryValue(RegUtil.RV_ENCRYPTED_PASSWORD, false);
            if (encryptedPassword != null)
            {
                // Stored bytes are turned back into plain text so the masked box shows the saved
                // password.
                passwordInput.Text = CryptoUtil.DecryptToString(encryptedPassword);
            }

            ShowOrHideOLEDBProviderConfig();

            // Item values are the typeguessrows numbers: 1 to 16 and then 0 for all rows, 17 items
            // in total.
            List<RowsListItem> rowsList = new List<RowsListItem>();
            rowsList.Add(new RowsListItem(1, "First row"));
            for (int v = 2; v <= 16; v++)
            {
              rowsList.Add(new RowsListItem(v, "First " + v + " rows"));
            }
            rowsList.Add(new RowsListItem(0, "All rows"));

            typeGuessRows.Items.AddRange(rowsList.ToArray());
            // The combo shows RowsListItem.Display while SelectedItem keeps the numeric Value.
            typeGuessRows.DisplayMember = "Display";

            maybeSetTypeGuessRows();

            installTimer.Interval = 1000;
            // Each tick repeats both constructor checks; ShowOrHideOLEDBProviderConfig stops the
            // timer once a provider is found.
            installTimer.Tick += (object myObject, EventArgs myEventArgs) =>
            {
                ShowOrHideOLEDBProviderConfig();
                maybeSetTypeGuessRows();
            };
        }

        /// <summary>
        /// Selects the list item whose value matches the engine's typeguessrows setting. Nothing
        /// happens when no settings come back, and a value outside 0 to 16 leaves nothing selected.
        /// </summary>
        private void maybeSetTypeGuessRows()
        {
            var settings = MiscUtil.GetAceExcelEngineSettings();
            if (settings != null)
            {
              object typeguessrows;
              settings.TryGetValue("typeguessrows", out typeguessrows);
              // A missing key falls back to 8, so "First 8 rows" is selected.
              var rowsValue = typeguessrows != null ? (int)typeguessrows : 8;

              RowsListItem item = null;
              foreach (RowsListItem listItem in typeGuessRows.Items)
              {
                if ((int) listItem.Value == rowsValue) { item = listItem; break; }
              }
              typeGuessRows.SelectedItem = item;
            }
        }

        /// <summary>
        /// A non-blank provider description shows the row setting and the description and stops
        /// polling; otherwise the download panel replaces them.
        /// </summary>
        private void ShowOrHideOLEDBProviderConfig()
        {
            var oledbProvider = MiscUtil.FindACEProviderDescription();
            var hasOleDbProvider = !String.IsNullOrWhiteSpace(oledbProvider);
            if (hasOleDbProvider) {
                noProviderPanel.Hide();
                typeGuessPanel.Show();
                providerLabel.Text = oledbProvider;
                providerLabel.Show();
                installTimer.Stop();
            } else {
                noProviderPanel.Show();
                typeGuessPanel.Hide();
                providerLabel.Hide();
            }
        }

        /// <summary>
        /// The button's DialogResult also requests a close, so after a failed save the flag left
        /// set makes OnFormClosing cancel that close.
        /// </summary>
        private void saveButton_Clicked(Object sender, EventArgs e)
        {
            SaveSettings();
            if (!invalid)
            {
                installTimer.Stop();
                Close();
            }
        }

        /// <summary>
        /// Steps run in order: validation, HTTP warning, server check, registry writes. Nothing is
        /// stored unless the server returns OK_STATUS.
        /// </summary>
        private void SaveSettings()
        {
            invalid = false;
            List<String> validationErrors = validate();
            if (validationErrors.Count > 0)
            {
                invalid = true;
                StringBuilder errorMsg = new StringBuilder();
                foreach (String error in validationErrors)
                {
                    errorMsg.AppendLine(error);
                }

                MessageBox.Show(errorMsg.ToString(), "Invalid Setting");
            }
            else
            {
                invalid = false;
                String theServerUrl = MiscUtil.scrubServerUrl(serverUrlInput.Text);
                // The warning appears only when the scrubbed URL differs from the stored one, so
                // an http URL that was already accepted is saved again without a prompt; Cancel
                // counts as a failed save.
                if(!theServerUrl.Equals(initialServerUrl) && !theServerUrl.StartsWith("https://"))
                {
                    DialogResult httpWarningResult = MessageBox.Show("Your data will NOT be sent securely because you are not using the HTTPS protocol.", "Security Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (httpWarningResult == DialogResult.Cancel)
                    {
                        invalid = true;
                        return;
                    }
                }
                String userName = usernameInput.Text;
                String password = passwordInput.Text;
                //
                //  Ok to validate credentials.
                //
                WindowsUtil.ShowHourGlassCursor();
                // The credentials are checked by a POST verifyCredentials command, and the reply
                // must hold an int "status" and a string "message".
                Dictionary<String,Object> result = welsaRio.uploader.FileUploaderHelper.executeCmd(theServerUrl, null, "POST", "verifyCredentials", new Dictionary<String, Object> {
                  {"USER_NAME", userName },
                  {"PASSWORD", password }
                });
                int verifyStatus = (int)result["status"];
                String verifyMessage = (String)result["message"];
                WindowsUtil.ShowDefaultCursor();
                if (verifyStatus == welsaRio.uploader.FileUploaderHelper.OK_STATUS)
                {
                    //
                    //  Save credentials to Registry.
                    //
                    RegUtil.SetRegistryValue(RegUtil.RV_URL, theServerUrl, false);
                    RegUtil.SetRegistryValue(RegUtil.RV_USERNAME, userName, false);
                    RegUtil.SetRegistryValue(RegUtil.RV_ENCRYPTED_PASSWORD, CryptoUtil.Encrypt(password), false);

                    // The row setting is written only when a provider exists and an item is
                    // selected.
                    if (MiscUtil.FindACEProvider() != null)
                    {
                      RowsListItem i = (RowsListItem)typeGuessRows.SelectedItem;
                      if (i != null)
                      {
                        int v = (int)i.Value;
                        MiscUtil.SetAceExcelEngineSettings(new Dictionary<string, object> { { "typeguessrows", v } });
                      }
                    }
                    
                    // The saved URL becomes the new baseline for the HTTP warning and the About
                    // prompt.
                    initialServerUrl = theServerUrl;
                } else {
                    invalid = true;
                    MessageBox.Show(verifyMessage, "Invalid Settings");
                }
            }
        }

        /// <summary>
        /// With an unchanged URL the About form opens directly. A changed URL must be saved first,
        /// and answering No returns without opening it.
        /// </summary>
        private void aboutButton_Clicked(Object sender, EventArgs e)
        {
            // Check to see if settings have been changed
            bool changedSettings = !serverUrlInput.Text.Equals(initialServerUrl);

            if (changedSettings)
            {
                // Warn the user and prompt to save the settings
                DialogResult warningResult = MessageBox.Show("In order to obtain information about the server, " +
                    "your settings must be saved. Would you like to continue?",
                    "Saving Changes", MessageBoxButtons.YesNo);
                if (warningResult == DialogResult.Yes)
                {
                    SaveSettings();
                }
                else
                {
                    return;
                }
            }

            if (!invalid)
            {
                // if user wants to continue (i.e., not changing instance) then open about form
                AboutForm frmAbout = new AboutForm(changedSettings);
                frmAbout.ShowDialog(this);
            }
            // No close request follows this click, so the flag is cleared here.
            invalid = false;
        }

        /// <summary>
        /// Cancels exactly one close after a failed save and clears the flag so that the next close
        /// goes through. The base method, which raises FormClosing, runs only when the close is
        /// allowed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (invalid)
            {
                e.Cancel = true;
                invalid = false;
            }
            else
            {
                e.Cancel = false;
                installTimer.Stop();
                base.OnFormClosing(e);
            }

        }

        /// <summary>
        /// Returns at most one message, stopping at the first failing check in the order empty URL,
        /// URL format, username, password. An empty list means the input is valid.
        /// </summary>
        private List<String> validate()
        {
            List<String> errors = new List<String>();

            String url = serverUrlInput.Text;
            if (url.Length == 0)
            {
                errors.Add("You must provide a server URL.");
                return errors;
            }

            String err = MiscUtil.validateUrl(url);
            if (err != null)
            {
                errors.Add("The server URL is invalid. " + err);
                return errors;
            }

            if (usernameInput.Text.Length == 0)
            {
                errors.Add("You must provide a username.");
                return errors;
            }

            if (passwordInput.TextLength == 0)
            {
                errors.Add("You must provide a password.");
            }
            return errors;
        }

        /// <summary>
        /// KeyPreview lets the form see these keys before the focused control does. Enter takes the
        /// same save path as the button, and Escape requests a close.
        /// </summary>
        private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    saveButton_Clicked(sender, e);
                    // No close request follows a failed save here, so the flag is cleared.
                    invalid = false;
                    break;

                case Keys.Escape:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Opens the link stored under "link" through the shell and starts polling so the panel
        /// switches once the provider is installed.
        /// </summary>
        private void installBtn_Click(object sender, EventArgs e)
        {
            var ace = MiscUtil.GetBestACELink();
            Process.Start(ace["link"]);
            installTimer.Start();
        }

        /// <summary>
        /// Runs only on the first opening of the list in each form instance, because the handler
        /// unsubscribes itself.
        /// </summary>
        private void typeGuessRows_DropDown(object sender, EventArgs e)
        {
            MessageBox.Show("Changing this setting will modify the way ALL applications using the Access Connectivity Engine for Excel determine column types.", "Access Connectivity Engine Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            typeGuessRows.DropDown -= new EventHandler(typeGuessRows_DropDown); // It's a one shot event.
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
      this.saveButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.passwordInput = new System.Windows.Forms.TextBox();
      this.passwordLbl = new System.Windows.Forms.Label();
      this.usernameInput = new System.Windows.Forms.TextBox();
      this.username = new System.Windows.Forms.Label();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.credentialsBox = new System.Windows.Forms.GroupBox();
      this.serverURL = new System.Windows.Forms.Label();
      this.serverUrlInput = new System.Windows.Forms.TextBox();
      this.aboutButton = new System.Windows.Forms.Button();
      this.providerBox = new System.Windows.Forms.GroupBox();
      this.typeGuessPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.typeDetermination = new System.Windows.Forms.Label();
      this.typeGuessRows = new System.Windows.Forms.ComboBox();
      this.noProviderPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.noProvider = new System.Windows.Forms.Label();
      this.installBtn = new System.Windows.Forms.Button();
      this.providerLabel = new System.Windows.Forms.Label();
      this.tableLayoutPanel1.SuspendLayout();
      this.credentialsBox.SuspendLayout();
      this.providerBox.SuspendLayout();
      this.typeGuessPanel.SuspendLayout();
      this.noProviderPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // saveButton
      // 
      this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.saveButton.Location = new System.Drawing.Point(306, 303);
      this.saveButton.Margin = new System.Windows.Forms.Padding(2);
      this.saveButton.Name = "saveButton";
      this.saveButton.Size = new System.Drawing.Size(56, 25);
      this.saveButton.TabIndex = 3;
      this.saveButton.Text = "&Save";
      this.saveButton.UseVisualStyleBackColor = true;
      this.saveButton.Click += new System.EventHandler(this.saveButton_Clicked);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(377, 304);
      this.cancelButton.Margin = new System.Windows.Forms.Padding(2);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(56, 24);
      this.cancelButton.TabIndex = 4;
      this.cancelButton.Text = "&Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // passwordInput
      // 
      this.passwordInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.passwordInput.Location = new System.Drawing.Point(86, 36);
      this.passwordInput.Margin = new System.Windows.Forms.Padding(2);
      this.passwordInput.Name = "passwordInput";
      this.passwordInput.Size = new System.Drawing.Size(185, 20);
      this.passwordInput.TabIndex = 2;
      this.passwordInput.UseSystemPasswordChar = true;
      // 
      // passwordLbl
      // 
      this.passwordLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.passwordLbl.AutoSize = true;
      this.passwordLbl.Location = new System.Drawing.Point(2, 40);
      this.passwordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.passwordLbl.Name = "passwordLbl";
      this.passwordLbl.Size = new System.Drawing.Size(56, 13);
      this.passwordLbl.TabIndex = 2;
      this.passwordLbl.Text = "Password:";
      // 
      // usernameInput
      // 
      this.usernameInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.usernameInput.Location = new System.Drawing.Point(86, 5);
      this.usernameInput.Margin = new System.Windows.Forms.Padding(2);
      this.usernameInput.Name = "usernameInput";
      this.usernameInput.Size = new System.Drawing.Size(185, 20);
      this.usernameInput.TabIndex = 1;
      // 
      // username
      // 
      this.username.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.username.AutoSize = true;
      this.username.Location = new System.Drawing.Point(2, 8);
      this.username.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.username.Name = "username";
      this.username.Size = new System.Drawing.Size(58, 13);
      this.username.TabIndex = 3;
      this.username.Text = "Username:";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.90909F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.09091F));
      this.tableLayoutPanel1.Controls.Add(this.usernameInput, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.passwordLbl, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.passwordInput, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.username, 0, 0);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 24);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.23529F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.76471F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(273, 63);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // credentialsBox
      // 
      this.credentialsBox.Controls.Add(this.tableLayoutPanel1);
      this.credentialsBox.Location = new System.Drawing.Point(9, 48);
      this.credentialsBox.Margin = new System.Windows.Forms.Padding(2);
      this.credentialsBox.Name = "credentialsBox";
      this.credentialsBox.Padding = new System.Windows.Forms.Padding(2);
      this.credentialsBox.Size = new System.Drawing.Size(300, 97);
      this.credentialsBox.TabIndex = 2;
      this.credentialsBox.TabStop = false;
      this.credentialsBox.Text = "Credentials";
      // 
      // serverURL
      // 
      this.serverURL.AutoSize = true;
      this.serverURL.Location = new System.Drawing.Point(7, 19);
      this.serverURL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.serverURL.Name = "serverURL";
      this.serverURL.Size = new System.Drawing.Size(66, 13);
      this.serverURL.TabIndex = 1;
      this.serverURL.Text = "Server URL:";
      // 
      // serverUrlInput
      // 
      this.serverUrlInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.serverUrlInput.Location = new System.Drawing.Point(77, 16);
      this.serverUrlInput.Margin = new System.Windows.Forms.Padding(2);
      this.serverUrlInput.Name = "serverUrlInput";
      this.serverUrlInput.Size = new System.Drawing.Size(324, 20);
      this.serverUrlInput.TabIndex = 0;
      // 
      // aboutButton
      // 
      this.aboutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.aboutButton.BackColor = System.Drawing.SystemColors.Control;
      this.aboutButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.aboutButton.FlatAppearance.BorderSize = 0;
      this.aboutButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.aboutButton.Image = ((System.Drawing.Image)(resources.GetObject("aboutButton.Image")));
      this.aboutButton.Location = new System.Drawing.Point(13, 303);
      this.aboutButton.Name = "aboutButton";
      this.aboutButton.Size = new System.Drawing.Size(28, 29);
      this.aboutButton.TabIndex = 5;
      this.aboutButton.UseVisualStyleBackColor = false;
      this.aboutButton.Click += new System.EventHandler(this.aboutButton_Clicked);
      // 
      // providerBox
      // 
      this.providerBox.Controls.Add(this.typeGuessPanel);
      this.providerBox.Controls.Add(this.noProviderPanel);
      this.providerBox.Controls.Add(this.providerLabel);
      this.providerBox.Location = new System.Drawing.Point(12, 157);
      this.providerBox.Name = "providerBox";
      this.providerBox.Size = new System.Drawing.Size(389, 130);
      this.providerBox.TabIndex = 6;
      this.providerBox.TabStop = false;
      this.providerBox.Text = "OLE DB Provider";
      // 
      // typeGuessPanel
      // 
      this.typeGuessPanel.Controls.Add(this.typeDetermination);
      this.typeGuessPanel.Controls.Add(this.typeGuessRows);
      this.typeGuessPanel.Location = new System.Drawing.Point(20, 70);
      this.typeGuessPanel.Name = "typeGuessPanel";
      this.typeGuessPanel.Size = new System.Drawing.Size(313, 30);
      this.typeGuessPanel.TabIndex = 7;
      // 
      // typeDetermination
      // 
      this.typeDetermination.Location = new System.Drawing.Point(3, 0);
      this.typeDetermination.Name = "typeDetermination";
      this.typeDetermination.Size = new System.Drawing.Size(195, 23);
      this.typeDetermination.TabIndex = 2;
      this.typeDetermination.Text = "Column Type Determination Strategy: ";
      this.typeDetermination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // typeGuessRows
      // 
      this.typeGuessRows.FormattingEnabled = true;
      this.typeGuessRows.Location = new System.Drawing.Point(204, 3);
      this.typeGuessRows.Name = "typeGuessRows";
      this.typeGuessRows.Size = new System.Drawing.Size(103, 21);
      this.typeGuessRows.TabIndex = 3;
      this.typeGuessRows.DropDown += new System.EventHandler(this.typeGuessRows_DropDown);
      // 
      // noProviderPanel
      // 
      this.noProviderPanel.Controls.Add(this.noProvider);
      this.noProviderPanel.Controls.Add(this.installBtn);
      this.noProviderPanel.Location = new System.Drawing.Point(20, 47);
      this.noProviderPanel.Name = "noProviderPanel";
      this.noProviderPanel.Size = new System.Drawing.Size(346, 34);
      this.noProviderPanel.TabIndex = 7;
      // 
      // noProvider
      // 
      this.noProvider.Location = new System.Drawing.Point(3, 0);
      this.noProvider.Name = "noProvider";
      this.noProvider.Size = new System.Drawing.Size(245, 33);
      this.noProvider.TabIndex = 0;
      this.noProvider.Text = "No Microsoft Access Database Engine OLE DB Provider Installed";
      this.noProvider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // installBtn
      // 
      this.installBtn.Location = new System.Drawing.Point(254, 3);
      this.installBtn.Name = "installBtn";
      this.installBtn.Size = new System.Drawing.Size(75, 23);
      this.installBtn.TabIndex = 1;
      this.installBtn.Text = "Download...";
      this.installBtn.UseVisualStyleBackColor = true;
      this.installBtn.Click += new System.EventHandler(this.installBtn_Click);
      // 
      // providerLabel
      // 
      this.providerLabel.Location = new System.Drawing.Point(20, 22);
      this.providerLabel.Name = "providerLabel";
      this.providerLabel.Size = new System.Drawing.Size(353, 33);
      this.providerLabel.TabIndex = 0;
      this.providerLabel.Text = "Microsoft Office 12.0 Access Database Engine OLE DB Provider";
      this.providerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // SettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(444, 340);
      this.Controls.Add(this.providerBox);
      this.Controls.Add(this.aboutButton);
      this.Controls.Add(this.serverUrlInput);
      this.Controls.Add(this.serverURL);
      this.Controls.Add(this.credentialsBox);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.saveButton);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Application Settings";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsForm_KeyDown);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.credentialsBox.ResumeLayout(false);
      this.providerBox.ResumeLayout(false);
      this.typeGuessPanel.ResumeLayout(false);
      this.noProviderPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        #endregion
    }
    /// <summary>
    /// Pairs a value with a label for a combo box. Display falls back to the value's text, or to an
    /// empty string, when no label is given; for example, new RowsListItem(5) shows "5".
    /// </summary>
    internal class RowsListItem
    {
        private String display;
        private Object value;

        public RowsListItem(Object value, String display = null)
        {
            this.display = display;
            this.value = value;
        }

        public String Display
        {
            get { return display ?? (value != null ? value.ToString() : ""); }
        }

        public Object Value
        {
          get { return value; }
        }
    }
}
